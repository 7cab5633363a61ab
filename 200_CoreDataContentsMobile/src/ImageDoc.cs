/*
 * Represents one IMAGE element: a FileDoc whose file type is set to Image, so FileDoc's data-file
 * calls treat the attachment as an image, plus a DateAdded timestamp.
 */
using Core.Sys;

namespace Core.Data.ContentsMobile
{
    public class ImageDoc : FileDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IMAGE");

        private static readonly XMLTag DATE_ADDED = XMLTagStrings.GetTag("dateAdded");

        public ImageDoc()
            : base(TAG_NAME)
        {
            // Set after the base constructor returns and before SetDataFile or GetDataFile can be
            // called; the copy constructor sets it the same way.
            _fileType = ExtFileType.Image;
        }

        public ImageDoc([NotNull] ImageDoc peerDoc)
            :base(peerDoc)
        {
            _fileType = ExtFileType.Image;
        }

        protected override XMLTag EleTag => TAG_NAME;

        /// <summary>
        /// Indicates when this image was added to contents.
        /// </summary>
        public XWDateTime DateAdded
        {
            get { return ReadDateTime(DATE_ADDED); }
            set { Write(DATE_ADDED, value);      }
        }

        public void Assign([NotNull] ImageDoc peer)
        {
            base.Assign(peer);
        }
    }
}
