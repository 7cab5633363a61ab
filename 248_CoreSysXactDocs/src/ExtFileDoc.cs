/*
 * Typed accessors over an XactDoc element that describes an external file. Each property reads or
 * writes one tag of the document through the base ReadString, ReadInt, ReadBool and Write helpers,
 * so the values live in the document and not in fields. One constructor creates an element under
 * the external-file tag, and the other builds from a peer instance. FileType and IsUsePath can
 * only be written.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;

namespace Core.Sys.XactDocs
{
    internal sealed class ExtFileDoc : XactDoc
    {
        public ExtFileDoc() : base(DOC_TAG_EXT_FILE) { }
        public ExtFileDoc([NotNull] ExtFileDoc peer) : base(peer) { }

        [NotNull]
        public string ID
        {
            get
            {
                return ReadString(DOC_TAG_EXT_FILE_ID);
            }
            set
            {
                Write(DOC_TAG_EXT_FILE_ID, value);
            }
        }

        [NotNull]
        public string FileName
        {
            get
            {
                return ReadString(DOC_TAG_EXT_FILE_NAME);
            }
            set
            {
                Write(DOC_TAG_EXT_FILE_NAME, value);
            }
        }

        /// <summary>
        /// Write-only: the type string is stored but never read back here. FileTypeEnum keeps the
        /// type as an int under a separate tag.
        /// </summary>
        public string FileType
        {
            set
            {
                Write(DOC_TAG_EXT_FILE_TYPE, value);
            }
        }

        internal int RefCount
        {
            get { return ReadInt(DOC_TAG_EXT_FILE_REF_COUNT); }
            set { Write(DOC_TAG_EXT_FILE_REF_COUNT, value); }
        }

        internal bool Archived
        {
            get
            {
                return ReadBool(DOC_TAG_EXT_FILE_ARCHIVED);
            }
            set 
            { 
                Write(DOC_TAG_EXT_FILE_ARCHIVED, value); 
            }
        }

        internal bool Adjusted
        {
            get
            {
                return ReadBool(DOC_TAG_EXT_FILE_ADJUSTED);
            }
            set
            {
                Write(DOC_TAG_EXT_FILE_ADJUSTED, value);
            }
        }

        internal bool IsUsePath
        {
            set
            {
                Write(DOC_TAG_EXT_FILE_USE_PATH, value);
            }
        }

        /// <summary>
        /// The upload flag and XSSFileName use separate tags, so setting one does not update the
        /// other.
        /// </summary>
        internal bool IsXSSUploaded
        {
            get
            {
                return ReadBool(DOC_TAG_EXT_FILE_XSS_UPLOADED);
            }
            set
            {
                Write(DOC_TAG_EXT_FILE_XSS_UPLOADED, value);
            }
        }

        internal string XSSFileName
        {
            get
            {
                return ReadString(DOC_TAG_EXT_FILE_XSS_FILENAME);
            }
            set
            {
                Write(DOC_TAG_EXT_FILE_XSS_FILENAME, value);
            }
        }
        internal bool DoNotDataTransfer
        {
            get
            {
                return ReadBool(DOC_TAG_EXT_FILE_DO_NOT_DATA_TRANSFER);
            }
            set
            {
                Write(DOC_TAG_EXT_FILE_DO_NOT_DATA_TRANSFER, value);
            }

        }

        internal bool SkipCollection
        {
            get { return ReadBool(DOC_TAG_EXT_FILE_SKIP_COLLECTION); }
            set { Write(DOC_TAG_EXT_FILE_SKIP_COLLECTION, value); }
        }

        /// <summary>
        /// Stored as the enum's int value and cast back on read, so an int with no matching
        /// ExtFileType member comes back as an unnamed enum value instead of failing.
        /// </summary>
        internal ExtFileType FileTypeEnum
        {
            get
            {
                return (ExtFileType)ReadInt(DOC_TAG_EXT_FILE_TYPE_ENUM);
            }
            set
            {
                Write(DOC_TAG_EXT_FILE_TYPE_ENUM, (int)value);
            }
        }

        //
        // Protected
        //

        protected override XMLTag EleTag
        {
            // Reports the same external-file tag that the default constructor passes to the base.
            get { return DOC_TAG_EXT_FILE; }
        }
    };
}
