/*
 * Copies the fields of an external file reference. It also supplies the reference's attachment
 * file name from an IAttachmentPathProvider, either reusing the stored name or asking for a new
 * one.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Pricelist.Extensions
{
    public static class ExtFileReferenceExtensions
    {
        public static void CopyTo(this IExtFileReference source, IExtFileReference dest, bool copyToIncludeExternalId = true)
        {
            // True by default here because we are doing dx->dx.
            // When building IDX dx->idx, we generally don't want this property copied.

            if (copyToIncludeExternalId)
                dest.LegacyID = source.LegacyID;

            dest.IsArchived = source.IsArchived;
            dest.XssFileName = source.XssFileName;
        }

        /// <summary>
        /// Asks the provider only when XssFileName is null or empty and stores the result, so
        /// repeated calls return the same name.
        /// </summary>
        public static string GetOrCreateXSSFilename(this IExtFileReference self, IAttachmentPathProvider attachmentPathProvider)
        {
            if (string.IsNullOrEmpty(self.XssFileName))
            {
                self.XssFileName = attachmentPathProvider.GetAttachmentPath();
            }

            return self.XssFileName;
        }

        /// <summary>
        /// Unlike GetOrCreateXSSFilename, this always replaces any stored name with a fresh path
        /// from the provider.
        /// </summary>
        public static string GetNewXssFilename(this IExtFileReference self, IAttachmentPathProvider attachmentPathProvider)
        {
            self.XssFileName = attachmentPathProvider.GetAttachmentPath();
            return self.XssFileName;
        }
    }
}
