/*
 * Attached image document that adds a name, the person who took it and the date taken to the
 * shared document fields. It sets its file type to image, and the base data-file helpers pass that
 * type along.
 */
using Core.Sys;

namespace Core.Data.SollaTro
{
    public partial class ImageDoc : BaseDocumentDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IMAGE");
        private static readonly XMLTag IMAGE_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag TAKEN_BY = XMLTagStrings.GetTag("takenBy");
        private static readonly XMLTag DATE_TAKEN = XMLTagStrings.GetTag("dateTaken");

        public ImageDoc()
            : base(TAG_NAME)
        {
            // Both constructors set the file type, because the base copy constructor copies only
            // the tag, not _fileType.
            _fileType = ExtFileType.Image;
        }

        public ImageDoc(ImageDoc peer)
            : base(peer)
        {
            _fileType = ExtFileType.Image;
        }

        /// <summary>
        /// Returns the fixed IMAGE tag instead of the base's stored tag; in practice they match,
        /// because both constructors lead to TAG_NAME being stored.
        /// </summary>
        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        public string Name
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                // The image name is a separate attribute from the base FileName, so setting one
                // does not change the other.
                return ReadString(IMAGE_NAME);
            }
            set
            {
                Write(IMAGE_NAME, value);
            }
        }

        public string TakenBy
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadString(TAKEN_BY);
            }
            set
            {
                Write(TAKEN_BY, value);
            }
        }

        public XWDateTime DateTaken
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDateTime(DATE_TAKEN);
            }
            set
            {
                Write(DATE_TAKEN, value);
            }
        }

        public void Assign(ImageDoc peer)
        {
            base.Assign(peer);
        }
    }
}
