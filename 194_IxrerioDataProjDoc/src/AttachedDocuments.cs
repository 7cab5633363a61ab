/*
 * Keeps the files attached to a project as AttachedDocument children, each with a numeric ID, a
 * file name, its bytes and a customer-copy flag. Every add path ends in the private byte-array
 * Add, which takes the next ID, appends the element, stores the bytes with an extension, and then
 * gives it a name not used by any other attachment. AddOrUpdate finds an existing attachment by
 * name and replaces its bytes instead of adding a new one. AddCustomerCopy adds a PDF only when it
 * differs from the latest customer copy. Lookups are linear scans with GetFirst and GetNext.
 */
using Core.Data;
using Core.Sys;
using System.Collections.Generic;
using System.IO;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class AttachedDocuments : XactDocContainer<AttachedDocument>
    {
        static readonly Core.Sys.XMLTag TAG_NAME = Core.Sys.XMLTagStrings.GetTag("ATTACHED_DOCS");
        /// <summary>
        /// Passed to PdfCompare as prefixes of token text to skip when customer copies are
        /// compared.
        /// </summary>
        static readonly string _englishLastModifiedStr = "Date:     ";
        static readonly string _spanishLastModifiedStr = "Fecha:     ";
        /// <summary>
        /// Customer-copy name: the value of GetExtFileIDWithoutPrefix followed by .pdf, inserted
        /// after the fixed text.
        /// </summary>
        const string CUST_COPY_FORMAT_STR = "Customer Copy {0}{1}";

        #region Constructors and Destructors

        public AttachedDocuments() : base(TAG_NAME)
        {
        }

        public AttachedDocuments(Core.Sys.XMLTag tagName) : base(tagName)
        {
        }

        /// <summary>
        /// The copy constructor
        /// </summary>
        /// <param name="peer"></param>
        public AttachedDocuments(AttachedDocuments peer) : base(peer)
        {
        }

        public AttachedDocuments(Core.Sys.XactDoc parent) : base(parent, TAG_NAME)
        {
        }
        #endregion // Constructors and Destructors

        protected override Core.Sys.XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        #region Public Methods

        public int NextAvailID
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                // Starting at 0 makes an empty container yield 1. With IDs 2, 7 and 3 the loop
                // keeps 7 and returns 8, and freed IDs below the maximum are never handed out
                // again.
                int id = 0;
                // One scratch element acts as the cursor, passed as both the current and the
                // target of GetNextChild.
                AttachedDocument doc = new AttachedDocument();

                if (this.GetFirstChild(doc))
                {
                    do
                    {
                        int tmpId = doc.ID;
                        if (tmpId > id)
                            id = tmpId;
                    }
                    while (this.GetNextChild(doc, doc));
                }

                return ++id; // next available ID is +1 of latest one used
            }
        }

        /// <summary>
        /// adds Doc from File Path
        ///   returns false and reason if there is a problem with file (doesn't exist, etc.)
        /// </summary>
        public bool Add(string filePath, string name, bool enforceFileSizeLimit, out int newDocID, out string reason)
        {
            string throwAwayFileName;
            return Add(filePath, name, enforceFileSizeLimit, out newDocID, out throwAwayFileName, out reason);
        }

        public bool Add(string filePath, string name, bool enforceFileSizeLimit, out int newDocID, out string newFileName, out string reason)
        {
            newDocID = 0;
            // Set up front so the out value is defined on the early false return; a successful add
            // overwrites it with the unique name.
            newFileName = Path.GetFileName(filePath);
            // A missing file returns false with a not-found reason before any read. Any exception
            // while reading or adding becomes false with the access-failure reason instead of
            // propagating.
            if (File.Exists(filePath) == false)
            {
                reason = Ixrerio.Data.Res.RS.IXRERIO_FILE_DOES_NOT_EXIST(filePath);
                return false;
            }

            try
            {
                FileInfo info = new FileInfo(filePath);
                return AddInternal(info, name, enforceFileSizeLimit, out newDocID, out newFileName, out reason);
            }
            catch
            {
                reason = Ixrerio.Data.Res.RS.EWD2_CANT_ACCESS_MIL_TEMPLATE(filePath);
                return false;
            }
        }



        public bool Add([NotNull]FileInfo file, string name, bool enforceFileSizeLimit, out int newDocID, out string reason)
        {
            string throwAwayFileName;
            return Add(file, name, enforceFileSizeLimit, out newDocID, out throwAwayFileName, out reason);
        }

        public bool Add([NotNull]FileInfo file, string name, bool enforceFileSizeLimit, out int newDocID, out string newFileName, out string reason)
        {
            // Defaults to the file's own name; a successful add replaces it with the unique name
            // chosen.
            newFileName = file.Name;
            try
            {
                return AddInternal(file, name, enforceFileSizeLimit, out newDocID, out newFileName, out reason);
            }
            catch
            {
                newDocID = 0;
                reason = Ixrerio.Data.Res.RS.EWD2_CANT_ACCESS_MIL_TEMPLATE(file.Name);
                return false;
            }
        }

        private bool AddInternal([NotNull]FileInfo file, string name, bool enforceFileSizeLimit, out int newDocID, out string reason)
        {
            string throwAwayFileName;
            return AddInternal(file, name, enforceFileSizeLimit, out newDocID, out throwAwayFileName, out reason);
        }

        private bool AddInternal([NotNull]FileInfo file, string name, bool enforceFileSizeLimit, out int newDocID, out string newFileName, out string reason)
        {
            // read the file into a buffer

            byte[] byteArray = Core.Sys.SysFile.ReadAllBytes(file);
            // A non-empty name overrides the file's own name, so file scan01.pdf with name
            // Invoice.pdf is stored as Invoice.pdf. The reason is empty on this path because the
            // byte-array Add always returns true.
            string fileName = (!string.IsNullOrEmpty(name)) ? name : file.Name;
            reason = string.Empty;

            return Add(byteArray, fileName, out newDocID, out newFileName);
        }

        public bool Add(byte[] byteArray, string name, out int newDocID)
        {
            string throwAwayFileName;
            return Add(byteArray, name, false, out newDocID, out throwAwayFileName);
        }

        public bool Add(byte[] byteArray, string name, out int newDocID, out string newFileName)
        {
            return Add(byteArray, name, false, out newDocID, out newFileName);
        }

        private bool Add(byte[] byteArray, string name, bool isCustCopy, out int newDocID, out string newFileName)
        {
            // create the attached doc
            newDocID = NextAvailID;
            // The ID comes from a full scan done before this element is appended, so it is one
            // above the current maximum. FileSize is the byte count.
            AttachedDocument doc = new AttachedDocument()
            {
                FileSize = byteArray.Length,
                ID = newDocID,
                IsCustomerCopy = isCustCopy,
            };

            // The element is appended before it is named, so CreateUniqueName also walks this new
            // element when it collects names.
            this.Add(doc);
            // Customer copies always get the pdf extension, since AddCustomerCopy passes an empty
            // name; other files take the extension of the given name.
            doc.SetAttachment(byteArray, isCustCopy ? SysFile.GetFileExtWithOutLeadingPeriod(".pdf") : SysFile.GetFileExtWithOutLeadingPeriod(name));

            // rename it
            newFileName = doc.Filename = CreateUniqueName(isCustCopy ? 
                string.Format(CUST_COPY_FORMAT_STR, doc.GetExtFileIDWithoutPrefix(), ".pdf")
                : name);
            // The chosen name goes both to the element and to the out value, and this path always
            // succeeds.
            return true;
        }

        /// <summary>
        /// adds or updates the file if it exists
        /// Returns false and reason if there is a problem with the file
        /// it checks if the file exists (and that the name is there too)
        /// it checks for a readable file
        /// </summary>
        public bool AddOrUpdate(string filePath, string name, bool enforceFileSizeLimit, out int id, out string reason)
        {
            // Stays -1 when the file does not exist.
            id = -1;
            if (File.Exists(filePath) == false)
            {
                reason = Ixrerio.Data.Res.RS.IXRERIO_FILE_DOES_NOT_EXIST(filePath);
                return false;
            }

            try
            {
                FileInfo info = new FileInfo(filePath);

                AttachedDocument doc;

                // Matches on the given name when there is one, otherwise the file name, with a
                // case-sensitive ordinal comparison. A match keeps its ID and file name, and only
                // its bytes and extension are replaced.
                if (IsFileAlreadyAttached((string.IsNullOrEmpty(name)) ? info.Name : name, out doc))
                {
                    id = doc.ID;
                    return Update(doc, filePath, out reason);
                }

                // No match, so the file is added as new: it gets the next ID and, where needed, a
                // suffixed name.
                return AddInternal(info, name, enforceFileSizeLimit, out id, out reason);
            }
            catch
            {
                reason = Ixrerio.Data.Res.RS.EWD2_CANT_ACCESS_MIL_TEMPLATE(filePath);
                return false;
            }
        }

        /// <summary>
        /// Returns the name unchanged when no attachment uses it. Otherwise it inserts _1, _2 and
        /// so on before the extension until the name is free, so with report.pdf and report_1.pdf
        /// present, report.pdf becomes report_2.pdf. Case handling follows SysSortedList.Contains.
        /// </summary>
        private string CreateUniqueName(string currentName)
        {
            // LIST OF NAMES - sorted order
            SysSortedList<string> nameList = new SysSortedList<string>();
            AttachedDocument doc;

            if (GetFirst(out doc))
            {
                do
                {
                    nameList.AddIfNotExists(doc.Filename);
                } while (GetNext(ref doc));
            }

            // CREATE A UNIQUE NAME
            string filename = Path.GetFileNameWithoutExtension(currentName);
            string ext = Path.GetExtension(currentName);
            string outName = currentName;
            int num = 1;

            while (nameList.Contains(outName))
            {
                // F0 prints num as a plain integer. The suffix is always added to the original
                // base name, giving a_2.txt rather than a_1_2.txt.
                outName = string.Format("{0}_{1:F0}{2}", filename, num, ext);
                num++;
            }

            return outName;
        }

        /// <summary>
        /// Returns false when the file is missing, when it equals the latest customer copy, or when
        /// reading or comparing throws. It returns true only when a new customer copy was appended.
        /// </summary>
        public bool AddCustomerCopy(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return false;
            }

            try
            {
                //ignore if no changes
                if (DifferentThanLastAddedCustomerCopy(filePath))
                {
                    int newDocID;
                    string reason;
                    // An empty name together with the customer-copy flag makes the byte-array Add
                    // build the name from the customer-copy format with .pdf. The last out
                    // variable receives the new file name.
                    return Add(SysFile.ReadAllBytes(filePath), "", true, out newDocID, out reason);
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        private bool DifferentThanLastAddedCustomerCopy(string fileName)
        {
            AttachedDocument doc;
            // Walks backward from the last attachment and stops at the first customer copy met,
            // which is the most recently appended one.
            if (GetLast(out doc))
            {
                do
                {
                    if (doc.IsCustomerCopy)
                    {
                        break;
                    }
                } while (GetPrev(ref doc));

                // A null doc or a non-customer element left where the walk ended both mean no
                // earlier customer copy exists, so the new file counts as different.
                if (doc == null || !doc.IsCustomerCopy)
                {
                    return true;
                }

                // PDFs that are equal apart from the skipped token prefixes return false, so no
                // repeat copy is added.
                return !PdfsAreEqual(doc.Attachment, fileName);
            }
            // An empty container has no earlier copy, so the file counts as different.
            return true;
        }

        internal static bool PdfsAreEqual(byte[] pdf1, string fileName)
        {
            // The stored bytes are compared with the candidate file at the path, and token text
            // starting with either label is skipped.
            PdfCompare compare = new PdfCompare(pdf1, fileName) 
                { SkipTokenTextThatStartsWithList = new List<string>() { _englishLastModifiedStr, _spanishLastModifiedStr } };
            return compare.AreEqual();
        }

        /// <summary>
        /// Removes the given doc
        /// </summary>
        /// <param name="id"></param>
        public void Remove(int id)
        {
            AttachedDocument doc;
            // An unknown ID leaves the container unchanged.
            if (Get(id, out doc))
            {
                base.Remove(doc);
            }
        }

        /// <summary>
        /// An unknown id returns false without changing any document.
        /// </summary>
        public bool Update(int id, string filePath, out string reason)
        {
            AttachedDocument doc;
            if (!Get(id, out doc))
            {
                // The reason is empty here, unlike the file-path methods, which return a resource
                // message.
                reason = string.Empty;
                return false;
            }
            return Update(doc, filePath, out reason);
        }

        public bool Update(AttachedDocument doc, string file, out string reason)
        {
            // update the current doc
            byte[] byteArray = Core.Sys.SysFile.ReadAllBytes(file);
            // Reads the whole file and replaces the stored bytes and extension, while the ID and
            // file name stay as they were. Nothing here catches a read failure, so it reaches the
            // caller unless the call comes through AddOrUpdate, which catches it.
            string extension = SysFile.GetFileExtWithOutLeadingPeriod(file);
            doc.SetAttachment(byteArray, extension);

            // The reason is null on this success path but empty on the AddInternal path.
            reason = null;
            return true;
        }

        public bool Get(int id, out AttachedDocument doc)
        {
            // Linear scan that returns the first element carrying the ID.
            if (GetFirst(out doc))
            {
                do
                {
                    if (doc.ID == id)
                    {
                        return true;
                    }
                } while (GetNext(ref doc));
            }
            return false;
        }

        private bool IsFileAlreadyAttached(string filename, out AttachedDocument doc)
        {
            // Returns the first attachment whose file name equals the given one exactly, so
            // Photo.jpg and photo.jpg do not match.
            if (GetFirst(out doc))
            {
                do
                {
                    if (string.CompareOrdinal(filename, doc.Filename) == 0)
                    {
                        return true;
                    }
                } while (GetNext(ref doc));
            }
            return false;
        }
        #endregion // Public Methods
    }
}
