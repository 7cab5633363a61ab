/*
 * Maintains a project's list of attached documents. It copies the list, adds files whose bytes are
 * written to storage through a caller-supplied addToXSS callback, registers files already in
 * storage, replaces a file's content, and looks items up by ID or name. Each add path takes the
 * next ID (highest existing ID plus one), creates an item through CreateItem, gives it a storage
 * filename, and then gives it a display name made unique against the names in Items. The Add
 * overloads cascade to the byte-array overload taking a MemorializedTypeEnum. AddOrUpdate chooses
 * between that path and Update by matching the display name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// The report-name format strings take the external file ID without its prefix as {0} and the
    /// extension as {1}, e.g. Customer Copy 1234.pdf.
    /// </summary>
    public class AttachedDocumentsConstants
    {
        /// <summary>
        /// This prefix is expected at the start of a file reference's legacy ID, and
        /// GetExtFileIDWithoutPrefix removes it.
        /// </summary>
        public const string DOC_NAME_EXT_FILE_PREFIX = "EXT";

        public const string PDF_EXT = "PDF";

        public const string CUST_COPY_FORMAT_STR = "Customer Copy {0}.{1}";

        public const string CHANGE_REPORT_FORMAT_STR = "Changes Report {0}.{1}";

        public const string CONTENTS_AGE_FORMAT_STR = "Contents Age Report {0}.{1}";

        public const string _englishLastModifiedStr = "Date:     ";

        public const string _spanishLastModifiedStr = "Fecha:     ";
    }

    public static class AttachedDocumentsExtensions
    {
        public const string PDF_EXTENSION = "pdf";

        //--------------------------------------------------------------------------
        public static void CopyTo(this IAttachedDocuments source, IAttachedDocuments dest)
        {
            //details
            dest.Items.Clear();
            // Destination items are cleared first and rebuilt through dest.CreateItem. The
            // destination therefore holds its own instances in source order, keeping the source
            // IDs.
            foreach(IAttachedDocument item in source.Items)
            {
                IAttachedDocument new_item = dest.CreateItem();
                item.CopyTo(new_item);
                dest.Items.Add(new_item);
            }
        }

        //--------------------------------------------------------------------------
        public static bool Add(this IAttachedDocuments source, string filePath, string name, bool enforceFileSizeLimit, out int newDocID, out string reason, Action<string, byte[]> addToXSS, byte[] byteArray, IAttachmentPathProvider attachmentPathProvider)
        {
            string newFileName;
            return Add(source, filePath, name, enforceFileSizeLimit, out newDocID, out newFileName, out reason, addToXSS, byteArray, attachmentPathProvider);
        }

        public static bool Add(this IAttachedDocuments source, string fileName, string name, bool enforceFileSizeLimit, out int newDocID, out string newFileName, out string reason, Action<string, byte[]> addToXSS, byte[] byteArray, IAttachmentPathProvider attachmentPathProvider)
        {
            // The file name argument only supplies the display name when name is empty. The stored
            // content always comes from byteArray.
            return AddInternal(source, fileName, name, enforceFileSizeLimit, out newDocID, out newFileName, out reason, addToXSS, byteArray, attachmentPathProvider);
        }

        private static bool AddInternal(this IAttachedDocuments source, string fileName, string name, bool enforceFileSizeLimit, out int newDocID, out string reason,Action<string, byte[]> addToXSS, byte[] byteArray, IAttachmentPathProvider attachmentPathProvider)
        {
            string newFileName;
            return AddInternal(source, fileName, name, enforceFileSizeLimit, out newDocID, out newFileName, out reason, addToXSS, byteArray, attachmentPathProvider);
        }

        private static bool AddInternal(this IAttachedDocuments source, string file, string name, bool enforceFileSizeLimit, out int newDocID, out string newFileName, out string reason, Action<string, byte[]> addToXSS, byte[] byteArray, IAttachmentPathProvider attachmentPathProvider)
        {
            // The explicit name wins. For example, name empty and file a.jpg gives a.jpg.
            string documentFullName = string.IsNullOrEmpty(name) ? file : name;

            //we do support adding ANY file type now
            reason = string.Empty;

            // Goes through the byte-array Add with MemorializedTypeEnum.NONE, so reason stays
            // empty and the result is always true.
            bool added = source.Add(byteArray, documentFullName, out newDocID, out newFileName, addToXSS, attachmentPathProvider);
            return added;
        }

        //--------------------------------------------------------------------------
        public static bool Add(this IAttachedDocuments source, byte[] byteArray, string name, out int newDocID, Action<string, byte[]> addToXSS, IAttachmentPathProvider attachmentPathProvider)
        {
            string newFileName;
            return Add(source, byteArray, name, MemorializedTypeEnum.NONE, out newDocID, out newFileName, addToXSS, attachmentPathProvider);
        }

        //--------------------------------------------------------------------------
        public static bool Add(this IAttachedDocuments source, byte[] byteArray, string name, out int newDocID, out string newFileName, Action<string, byte[]> addToXSS, IAttachmentPathProvider attachmentPathProvider)
        {
            return Add(source, byteArray, name, MemorializedTypeEnum.NONE, out newDocID, out newFileName, addToXSS, attachmentPathProvider);
        }

        //--------------------------------------------------------------------------
        public static bool Add(this IAttachedDocuments source, byte[] byteArray, string name, MemorializedTypeEnum memorializedType, out int newDocID, out string newFileName, Action<string, byte[]> addToXSS, IAttachmentPathProvider attachmentPathProvider)
        {
            // The ID is computed before the new item joins Items. The item is already in Items
            // when its storage file and display name are set.
            newDocID = GetNextAvailableId(source);
            IAttachedDocument newDoc = source.CreateItem();
            newDoc.FileSize = byteArray.Length;
            newDoc.ID = newDocID;
            newDoc.MemorializedType = memorializedType;
            source.Items.Add(newDoc);
            string assetIDStr;
            // Memorialized documents are stored with the pdf extension. Plain attachments take the
            // extension from their name.
            if(memorializedType != MemorializedTypeEnum.NONE)
            {
                assetIDStr = newDoc.CreateAttachmentFile(PDF_EXTENSION, attachmentPathProvider);
            }
            else
            {
                string fileIDStr, xactFormatFileExt;
                GetExtensionAndFileName(name, out fileIDStr, out xactFormatFileExt);
                // The split extension keeps its leading period, so periods are removed before the
                // call. For example, photo.jpg gives .jpg and then jpg, and a name without a
                // period gives an empty extension.
                assetIDStr = newDoc.CreateAttachmentFile(xactFormatFileExt.Replace(".", ""), attachmentPathProvider);
            }
            // The callback writes the bytes under the storage name. If it throws, the new item
            // remains in Items because it was added earlier.
            addToXSS(assetIDStr, byteArray);

            string newName;
            if(memorializedType != MemorializedTypeEnum.NONE)
            {
                // For memorialized types, name is a format string. {0} gets the legacy ID without
                // EXT and {1} gets pdf, so CUST_COPY_FORMAT_STR with legacy ID EXT1234 becomes
                // Customer Copy 1234.pdf before it is made unique.
                newName = CreateUniqueName(source, string.Format(name, newDoc.GetExtFileIDWithoutPrefix(), PDF_EXTENSION));
            }
            else
            {
                newName = CreateUniqueName(source, name);
            }
            newFileName = newDoc.Filename = newName;
            return true;
        }

        //--------------------------------------------------------------------------
        public static bool AddAlreadyInXss(this IAttachedDocuments source, int fileLength, string name, string xssFilename, out int newDocID)
        {
            // Registers content already written to storage. addToXSS is not involved, so the
            // caller supplies the existing storage filename and the byte length.
            newDocID = GetNextAvailableId(source);
            IAttachedDocument newDoc = source.CreateItem();
            newDoc.FileSize = fileLength;
            newDoc.ID = newDocID;
            newDoc.MemorializedType = MemorializedTypeEnum.NONE;
            source.Items.Add(newDoc);
            newDoc.SetAttachmentFile(xssFilename);
            newDoc.Filename = CreateUniqueName(source, name);
            return true;
        }

        //--------------------------------------------------------------------------
        public static void AddAlreadyInXss(this IAttachedDocuments source, IAttachedDocument oldDoc, out int newDocID, out string newFileName, IAttachmentPathProvider attachmentPathProvider)
        {
            // Creates a second entry that points at another document's existing storage filename,
            // without copying any bytes. If the old document has no storage name, null is set.
            newDocID = GetNextAvailableId(source);
            IAttachedDocument newDoc = source.CreateItem();//new instance
            source.CreateItem();
            newDoc.FileSize = oldDoc.FileSize;
            newDoc.ID = newDocID;
            newDoc.MemorializedType = oldDoc.MemorializedType;
            newDoc.Title = oldDoc.Title;
            newDoc.SetAttachmentFile(oldDoc.GetExistingAttachmentFile(attachmentPathProvider));
            string newName;
            // Customer copies and change reports get a name rebuilt from the old legacy ID, e.g.
            // Changes Report 1234.pdf. Other types reuse the old display name, which then gets a
            // numeric suffix if it is already in Items.
            if(oldDoc.MemorializedType == MemorializedTypeEnum.CUSTOMER_COPY)
            {
                newName = string.Format(AttachedDocumentsConstants.CUST_COPY_FORMAT_STR, oldDoc.GetExtFileIDWithoutPrefix(), PDF_EXTENSION);
            }
            else if(oldDoc.MemorializedType == MemorializedTypeEnum.CHANGE_REPORT)
            {
                newName = string.Format(AttachedDocumentsConstants.CHANGE_REPORT_FORMAT_STR, oldDoc.GetExtFileIDWithoutPrefix(), PDF_EXTENSION);
            }
            else
            {
                newName = oldDoc.Filename;
            }
            newFileName = newDoc.Filename = CreateUniqueName(source, newName);
            // The item is added only after naming, so its own Filename cannot clash in
            // CreateUniqueName.
            source.Items.Add(newDoc);
        }

        //--------------------------------------------------------------------------
        public static bool AddOrUpdate(this IAttachedDocuments source, string filePath, string name, bool enforceFileSizeLimit, out int id, out string reason, Action<string, byte[]> addToXSS, byte[] byteArray, IAttachmentPathProvider attachmentPathProvider)
        {
            id = 1;

            // filepath could already be in the format name.extension!!!
            string fileName = GetFileNameFromPath(filePath);
            // The extension keeps its leading period, e.g. .pdf. Update receives it when the file
            // is already attached.
            string extension, nameNoExtension;
            GetExtensionAndFileName(fileName, out nameNoExtension, out extension);

            // Matching is by exact, case-sensitive display name: the explicit name if given,
            // otherwise the file name. A.pdf does not match a.pdf.
            IAttachedDocument isAlreadyAttached = source.IsFileAlreadyAttached(string.IsNullOrEmpty(name) ? fileName : name);
            if(isAlreadyAttached != null)
            {
                // On a match, the existing ID is returned and only the stored content is replaced.
                // The display name and list position stay as they are.
                id = System.Convert.ToInt32(isAlreadyAttached.ID);
                return source.Update(isAlreadyAttached, filePath, out reason, addToXSS, byteArray, extension, attachmentPathProvider);
            }

            return AddInternal(source, fileName, name, enforceFileSizeLimit, out id, out reason, addToXSS, byteArray, attachmentPathProvider);
        }

        //--------------------------------------------------------------------------
        private static string CreateUniqueName(this IAttachedDocuments source, string currentName)
        {
            // Tries the name as given, then fileName_N plus the extension for N = 1, 2 and so on
            // until a name is unused. For example, with photo.jpg and photo_1.jpg present,
            // photo.jpg becomes photo_2.jpg. A name with no period gets the suffix at its end.
            HashSet<String> uniqueList = new HashSet<string>();
            foreach(IAttachedDocument d in source.Items)
            {
                uniqueList.Add(d.Filename);
            }
            string extension, fileName;
            GetExtensionAndFileName(currentName, out fileName, out extension);
            string newName = currentName;
            int nextNumber = 1;
            while(uniqueList.Contains(newName))
            {
                // The extension already carries its period, so the format adds none. F0 prints the
                // counter with no decimals.
                newName = string.Format("{0}_{1:F0}{2}", fileName, nextNumber, extension);
                nextNumber++;
            }
            return newName;
        }

        //--------------------------------------------------------------------------
        public static void RemoveById(this IAttachedDocuments source, int id)
        {
            IAttachedDocument item = source.GetById(id);
            source.Items.Remove(item);
        }

        //--------------------------------------------------------------------------
        public static bool Update(this IAttachedDocuments source, int id, string filePath, out string reason, Action<string, byte[]> addToXSS, byte[] byteArray, string extension, IAttachmentPathProvider attachmentPathProvider)
        {
            // Returns false with an empty reason when no item has this ID. Otherwise it delegates
            // to the document overload.
            IAttachedDocument repDoc = source.GetById(id);
            if (repDoc == null)
            {
                reason = string.Empty;
                return false;
            }
            return source.Update(repDoc, filePath, out reason, addToXSS, byteArray, extension, attachmentPathProvider);
        }

        //--------------------------------------------------------------------------
        public static bool Update(this IAttachedDocuments source, IAttachedDocument doc, string file, out string reason, Action<string, byte[]> addToXSS, byte[] byteArray, string extension, IAttachmentPathProvider attachmentPathProvider)
        {
            // A new storage filename is requested for the document and the bytes are written there
            // through the callback. The document's ID and display name are untouched, and the
            // result is always true with a null reason.
            string assetIDStr = doc.CreateNewAttachmentFile(extension, attachmentPathProvider);
            addToXSS(assetIDStr, byteArray);
            reason = null;
            return true;
        }

        //--------------------------------------------------------------------------
        public static IAttachedDocument GetById(this IAttachedDocuments source, int id)
        {
            // Returns the first item with a matching ID, or null when there is none. IDs stay
            // distinct across these add paths because each takes the highest ID plus one.
            return source.Items.FirstOrDefault(x => x.ID == id);
        }

        //--------------------------------------------------------------------------
        private static IAttachedDocument IsFileAlreadyAttached(this IAttachedDocuments source, string filename)
        {
            return source.Items.FirstOrDefault(x => string.CompareOrdinal(x.Filename, filename) == 0);
        }

        //--------------------------------------------------------------------------
        private static void GetExtensionAndFileName(string fullName, out string fileName, out string extension)
        {
            // Splits at the last period and keeps the period in the extension. a.b.pdf gives a.b
            // and .pdf, while readme gives readme and an empty extension.
            int sepPosition = fullName.LastIndexOf('.');
            if(sepPosition < 0)
            {
                extension = string.Empty;
                fileName = fullName;
                return;
            }
            extension = fullName.Substring(sepPosition);
            fileName = fullName.Substring(0, sepPosition);
        }
        //--------------------------------------------------------------------------
        private static int GetNextAvailableId(this IAttachedDocuments source)
        {
            int maxID = 0;
            // Any() guards Max, which throws on an empty sequence. An empty list yields ID 1, and
            // IDs 1 and 4 yield 5, so gaps are never refilled.
            if(source.Items.Any())
            {
                maxID = source.Items.Max(x => x.ID);
            }
            return maxID + 1;
        }

        private static string GetFileNameFromPath(string filePath)
        {
            // LastIndexOf returns -1 when there is no backslash, so Substring(0) keeps the whole
            // string. C:\x\a.pdf gives a.pdf. Forward slashes are not treated as separators.
            int separatorPosition = filePath.LastIndexOf('\\');
            return filePath.Substring(separatorPosition + 1);
        }
    }
}
