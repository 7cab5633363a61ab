/*
 * Holds a sketch symbol's title, description and ID, together with thumbnail bytes that fall back
 * to a default thumbnail.
 */
using Sketch.Interface;

namespace Ixrerio.Busi
{
    public class SymbolObject
    {
        private byte[] _thumbnail;
        /// <summary>
        /// Starts empty, so there is no fallback until SetDefaultThumb supplies bytes.
        /// </summary>
        private byte[] _defaultThumb = new byte[] {};

        public SymbolObject(ISymbolBase symbol)
        {
            // Builds from an ISymbolBase with an empty description, casting its Id to uint.
            InitialSetup(symbol.Name, "", (uint) symbol.Id);
        }

        public SymbolObject(string title, string description, uint ID)
        {
            InitialSetup(title, description, ID);
        }

        private void InitialSetup(string title, string description, uint ID)
        {
            Title = title;
            Description = description;
            this.ID = ID; //the id of the symbol, which maps to data file ids (0-255)
        }

        public SymbolObject()
        {
            //if you used this constructor, make sure to populate Title, Descrption and id
        }

        public string Title { get; set; }
        public string Description { get; set; }
        public uint ID { get; set; }

        public byte[] ThumbnailBytes
        {
            get
            {
                // Returns the symbol's own thumbnail when it is non-empty. Otherwise it adopts a
                // non-empty default, keeping it in _thumbnail. If neither applies, it returns
                // _thumbnail unchanged, which may be null or empty.
                if (_thumbnail != null && _thumbnail.Length > 0)
                    return _thumbnail;

                if (_defaultThumb.Length > 0)
                    _thumbnail = _defaultThumb;

                return _thumbnail;
            }
            set { _thumbnail = value; }
        }

        public void SetDefaultThumb(byte[] dThumb)
        {
            _defaultThumb = dThumb;
        }
    }
}
