/*
 * Manages the storage filename of a single attached document. The getters funnel into GetXssFile.
 * When the file reference's XssFileName is already set, GetXssFile returns it. Otherwise it
 * returns null or asks the file reference to produce a name, depending on the create flag.
 * SetAttachmentFile writes the name directly. GetExtFileIDWithoutPrefix strips the shared EXT
 * prefix from the legacy ID, and callers use the result in generated report names.
 */
using System;

using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class AttachedDocumentExtensions
    {
        public static void CopyTo(this IAttachedDocument source, IAttachedDocument dest)
        {
            dest.ID = source.ID;
            dest.Filename = source.Filename;
            dest.FileSize = source.FileSize;
            // The file reference is copied through its own CopyTo into the destination's existing
            // reference rather than assigned.
            source.FileReference.CopyTo(dest.FileReference, true);
            dest.MemorializedType = source.MemorializedType;
            dest.Title = source.Title;
        }

        /// <summary>
        /// only returns a filename of an attachment if there already is one
        /// </summary>
        public static string GetExistingAttachmentFile(this IAttachedDocument source, IAttachmentPathProvider attachmentPathProvider)
        {
            return GetXssFile(source, false, attachmentPathProvider);
        }

        /// <summary>
        /// returns a filename of an existing attachment, or if none exists creates a new one
        /// </summary>
        public static string CreateAttachmentFile(this IAttachedDocument source, string fileExtWithoutLeadingPeriod, IAttachmentPathProvider attachmentPathProvider)
        {
            return GetXssFile(source, true, attachmentPathProvider);
        }

        public static string CreateNewAttachmentFile(this IAttachedDocument source, string fileExtWithoutLeadingPeriod, IAttachmentPathProvider attachmentPathProvider)
        {
            // Asks the file reference for a new XSS filename before the lookup. The return value
            // here is discarded, and the name returned to the caller comes from GetXssFile.
            source.FileReference.GetNewXssFilename(attachmentPathProvider);
            return GetXssFile(source, true, attachmentPathProvider);
        }

        public static void SetAttachmentFile(this IAttachedDocument source, string xssFilename)
        {
            SetXssFile(source, xssFilename);
        }

        public static string GetExtFileIDWithoutPrefix(this IAttachedDocument source)
        {
            string extFileId = source.FileReference.LegacyID;
            // Example: a legacy ID of EXT1234 yields 1234, while 1234 is returned unchanged.
            if(extFileId.StartsWith(AttachedDocumentsConstants.DOC_NAME_EXT_FILE_PREFIX))
            {
                return extFileId.Substring(AttachedDocumentsConstants.DOC_NAME_EXT_FILE_PREFIX.Length);
            }
            return extFileId;
        }

        private static string GetXssFile(IAttachedDocument source, bool create, IAttachmentPathProvider attachmentPathProvider)
        {
            // An existing name wins over the create flag, so repeated create calls return the same
            // name.
            if(string.IsNullOrEmpty(source.FileReference.XssFileName) == false)
            {
                return source.FileReference.XssFileName;
            }
            if(create == false)
            {
                return null;
            }
            return source.FileReference.GetOrCreateXSSFilename(attachmentPathProvider);
        }

        private static void SetXssFile(IAttachedDocument source, string xssFilename)
        {
            source.FileReference.XssFileName = xssFilename;
        }
    }
}
