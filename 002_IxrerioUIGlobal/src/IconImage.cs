/*
 * Keeps an icon picture as re-encoded bytes, together with its name and the kind of change last
 * made to it. Both constructors pass the incoming picture through XImage.ConvertToStdPhoto, keep
 * only the resulting bytes, and mark the icon New or None from the caller's flag. Later edits go
 * through the setters. A differing name, a different byte array or any write to Deleted each
 * overwrites ChangeType, so only the most recent kind of change is kept. RotateImage decodes the
 * stored bytes, rotates them and writes them back through ImageBytes.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Core.Sys.Drawing;

namespace Ixrerio.UI.Global
{
    public class IconImage
    {
        #region Constants
        /// <summary>
        /// Passed to XImage.ConvertToStdPhoto as both size arguments.
        /// </summary>
        private const int CEILING = 400;
        #endregion

        #region Private Fields
        private byte[] _imageBytes;
        private string _name;
        private string _oldName;
        private bool _deleted;
        #endregion

        #region Public Properties

        public string Name
        {
            get { return _name; }
            set
            {
                if(string.Compare(_name, value) != 0)
                {
                    // OldName is not touched here, so it keeps the name from construction unless
                    // it is set separately.
                    ChangeType = ChangeType.Rename;
                    _name = value;
                }
            }
        }

        public byte[] ImageBytes
        {
            get { return _imageBytes; }
            set
            {
                // This compares array references, so assigning a new array with identical contents
                // still counts as a Rotate.
                if(_imageBytes != value)
                {
                    ChangeType = ChangeType.Rotate;
                    _imageBytes = value;
                }
            }
        }

        public ChangeType ChangeType { get; private set; }

        public string OldName
        {
            get { return _oldName; }
            set { _oldName = value; }
        }

        public bool Deleted
        {
            get { return _deleted; }
            set
            {
                // Any assignment sets ChangeType to Delete, whether the value is true or false.
                ChangeType = ChangeType.Delete;
                _deleted = value;
            }
        }
        #endregion

        #region Constructors

        public IconImage(byte[] imageBytes, string name, bool newImage)
        {
            ChangeType = ChangeType.None;

            if(newImage)
            {
                ChangeType = ChangeType.New;
            }

            _name = name;
            _oldName = name;

            // GDI+ needs the source stream to stay open while an Image read from it is in use, so
            // the stream is disposed last.
            using(MemoryStream ms = new MemoryStream(imageBytes))
            {
                using(Image img = Image.FromStream(ms))
                {
                    using(Image newImg = XImage.ConvertToStdPhoto(img, CEILING, CEILING))
                    {
                        _imageBytes = XImage.GetByteArrayFromImage(newImg);
                    }
                }
            }
        }

        public IconImage(Image img, string name, bool newImage)
        {
            ChangeType = ChangeType.None;

            if(newImage)
            {
                ChangeType = ChangeType.New;
            }

            _name = name;
            _oldName = name;

            using(Image newImg = XImage.ConvertToStdPhoto(img, CEILING, CEILING))
            {
                _imageBytes = XImage.GetByteArrayFromImage(newImg);
            }
        }
        #endregion

        #region Public Methods

        public void RotateImage(RotateFlipType rotateFlipType)
        {
            using(MemoryStream ms = new MemoryStream(ImageBytes))
            {
                using(Image tmpImg = Image.FromStream(ms))
                {
                    tmpImg.RotateFlip(rotateFlipType);
                    // This goes through the setter with a new array, so ChangeType becomes Rotate.
                    ImageBytes = XImage.GetByteArrayFromImage(tmpImg);
                }
            }
        }
        #endregion
    }
}
