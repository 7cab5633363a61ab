/*
 * Typed view of an external-file document record. Each property stores its value in the base
 * XactDoc under its own tag constant through the base ReadString, ReadInt, ReadBool and Write
 * calls, so the class keeps no fields of its own.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Jalterel.Core.Project;

namespace Core.Sys.GarraLix
{
    internal sealed class ExtFileDoc : XactDoc
    {
        /// <summary>
        /// The new document is created with the same tag that EleTag returns.
        /// </summary>
        public ExtFileDoc() : base(DOC_TAG_EXT_FILE)
        { }
        /// <summary>
        /// Builds from another ExtFileDoc through the base peer constructor; no field of this class
        /// needs copying because all values live in the base.
        /// </summary>
        public ExtFileDoc([NotNull] ExtFileDoc peer) : base(peer)
        { }

        [NotNull]
        public string ID
        {
            get { return ReadString(DOC_TAG_EXT_FILE_ID); }
            set { Write(DOC_TAG_EXT_FILE_ID, value); }
        }

        [NotNull]
        public string FileName {
            get { return ReadString(DOC_TAG_EXT_FILE_NAME); }
            set { Write(DOC_TAG_EXT_FILE_NAME, value); }
        }

        public string FileType
        {
            get { return ReadString(DOC_TAG_EXT_FILE_TYPE); }
            set { Write(DOC_TAG_EXT_FILE_TYPE, value); }
        }

        internal int RefCount
        {
            get { return ReadInt(DOC_TAG_EXT_FILE_REF_COUNT); }
            set { Write(DOC_TAG_EXT_FILE_REF_COUNT, value); }
        }

        internal bool Archived
        {
            get { return ReadBool(DOC_TAG_EXT_FILE_ARCHIVED); }
            set { Write(DOC_TAG_EXT_FILE_ARCHIVED, value); }
        }

        internal bool Adjusted
        {
            get { return ReadBool(DOC_TAG_EXT_FILE_ADJUSTED); }
            set { Write(DOC_TAG_EXT_FILE_ADJUSTED, value); }
        }

        internal bool IsUsePath
        {
            get { return ReadBool(DOC_TAG_EXT_FILE_USE_PATH); }
            set { Write(DOC_TAG_EXT_FILE_USE_PATH, value); }
        }

        internal bool IsXSSUploaded
        {
            get { return ReadBool(DOC_TAG_EXT_FILE_XSS_UPLOADED); }
            set { Write(DOC_TAG_EXT_FILE_XSS_UPLOADED, value); }
        }
        internal string XSSFileName
        {
            get { return ReadString(DOC_TAG_EXT_FILE_XSS_FILENAME); }
            set { Write(DOC_TAG_EXT_FILE_XSS_FILENAME, value); }
        }

        internal bool DoNotDataTransfer
        {
            get { return ReadBool(DOC_TAG_EXT_FILE_DO_NOT_DATA_TRANSFER); }
            set { Write(DOC_TAG_EXT_FILE_DO_NOT_DATA_TRANSFER, value); }
        }

        internal bool SkipCollection
        {
            get { return ReadBool(DOC_TAG_EXT_FILE_SKIP_COLLECTION); }
            set { Write(DOC_TAG_EXT_FILE_SKIP_COLLECTION, value); }
        }

        /// <summary>
        /// The enum is stored as its int value, so a stored int with no matching ExtFileType member
        /// comes back as an undefined enum value rather than failing.
        /// </summary>
        internal ExtFileType FileTypeEnum
        {
            get { return (ExtFileType)ReadInt(DOC_TAG_EXT_FILE_TYPE_ENUM); }
            set { Write(DOC_TAG_EXT_FILE_TYPE_ENUM, (int)value); }
        }

        /// <summary>
        /// Matches the tag passed to the base constructor.
        /// </summary>
        protected override XMLTag EleTag => DOC_TAG_EXT_FILE;
    }
}
