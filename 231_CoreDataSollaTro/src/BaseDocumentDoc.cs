/*
 * Shared base for attached documents such as images. It stores a guid, file name, description and
 * external flag as attributes, and keeps the file content under an external-file data tag.
 * Subclasses choose the element tag through the constructor and may set _fileType, which the
 * data-file helpers pass along. SetFile records a name and embedded bytes; SetExternalFile reuses
 * it with no bytes and then marks the document external.
 */
using Core.Sys;

namespace Core.Data.SollaTro
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public abstract class BaseDocumentDoc : XactDocContained
    {
        private static readonly XMLTag ATTR_GUID = XMLTagStrings.GetTag("guid");
        private static readonly XMLTag ATTR_FILE_NAME = XMLTagStrings.GetTag("fileName");
        private static readonly XMLTag ATTR_DESCRIPTION = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag ATTR_DATA = XMLTagStrings.GetExternalFileTag("data");
        private static readonly XMLTag ATTR_EXTERNAL = XMLTagStrings.GetTag("ext");

        /// <summary>
        /// Holds the tag given at construction or copied from a peer; EleTag returns it, so each
        /// instance keeps the tag it was built with.
        /// </summary>
        private XMLTag _tag;

        /// <summary>
        /// Stays at its default unless a subclass constructor assigns it, as ImageDoc does;
        /// SetDataFile and GetDataFile read it.
        /// </summary>
        protected ExtFileType _fileType;

        protected BaseDocumentDoc(XMLTag tag)
            : base(tag)
        {
            _tag = tag;
        }

        protected BaseDocumentDoc([NotNull] BaseDocumentDoc peer)
            : base(peer)
        {
            _tag = peer._tag;
        }

        public string Guid
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_GUID);
            }
            set
            {
                Write(ATTR_GUID, value);
            }
        }

        /// <summary>
        /// Read-only here; only SetFile, directly or through SetExternalFile, writes the file name.
        /// </summary>
        public string FileName
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_FILE_NAME);
            }
        }

        public string Description
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_DESCRIPTION);
            }
            set
            {
                Write(ATTR_DESCRIPTION, value);
            }
        }

        /// <summary>
        /// Read-only; SetFile fills it by storing the bytes as an attachment, and clears it when
        /// given null.
        /// </summary>
        public byte[] Data
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadByteArray(ATTR_DATA);
            }
        }

        public bool External
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadBool(ATTR_EXTERNAL);
            }
            set
            {
                Write(ATTR_EXTERNAL, value);
            }
        }

        #region Overrides of XDoc

        protected override XMLTag EleTag
        {
            get
            {
                return _tag;
            }
        }

        #endregion

        #region Methods

        public void SetDataFile(string fileName)
        {
            SetXssFile(ATTR_DATA, fileName, "", _fileType);
        }

        public string GetDataFile(bool create)
        {
            return GetXssFile(ATTR_DATA, "", create, _fileType);
        }

        public void SetFile(string fileName, byte[] data)
        {
            Write(ATTR_FILE_NAME, fileName);
            // Null bytes clear the data attribute; otherwise the bytes are stored with the
            // extension taken from fileName, so "scan.pdf" gives "pdf".
            if (data == null)
            {
                Write(ATTR_DATA, null, null, false);
            }
            else
            {
                WriteAttachment(ATTR_DATA, data, SysFile.GetFileExtWithOutLeadingPeriod(fileName));
            }
            External = false;
        }
        public void SetExternalFile(string internalFileName)
        {
            SetFile(internalFileName, null);
            // Must come after SetFile, which always resets External to false.
            External = true;
        }
        #endregion
    }
}
