/*
 * Plain data holder for one texture: name, image and normal-map bytes, size, ID, the Internal flag
 * and repeat style, with copy helpers and a debug string.
 */
namespace Sketch.Sys
{
    public class TextureDoc
    {
        #region Constants
        public const int MaxPhotoNameLength = 32;
        #endregion

        #region Properties
        public string Name { get; set; }
        public byte[] Image { get; set; }
        public byte[] NormalMap { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int ID { get; set; }
        public bool Internal { get; set; }
        public int RepeatStyle { get; set; }
        #endregion

        #region Constructors
        public TextureDoc()
        { }

        public TextureDoc(TextureDoc peer)
        {
            Assign(peer);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Copies field by field; the Image and NormalMap arrays are shared with peer rather than
        /// duplicated, so editing their bytes affects both objects.
        /// </summary>
        public void Assign(TextureDoc peer)
        {
            Name = peer.Name;
            Image = peer.Image;
            NormalMap = peer.NormalMap;
            Width = peer.Width;
            Height = peer.Height;
            ID = peer.ID;
            Internal = peer.Internal;
            RepeatStyle = peer.RepeatStyle;
        }

        /// <summary>
        /// Gives the same result as the copy constructor.
        /// </summary>
        public TextureDoc Copy()
        {
            TextureDoc doc = new TextureDoc();
            doc.Assign(this);
            return doc;
        }

        /// <summary>
        /// For Name Oak, ID 7 and size 256x128 this returns "TextureDoc: Oak, 7 (256x128)".
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                string.Format("TextureDoc: {0}, {1} ({2}x{3})", Name, ID, Width, Height)
                );
        }
        #endregion
    }
}
