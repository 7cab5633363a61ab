/*
 * Models a list of default group sizes. A container element holds one entry per size, and each
 * entry keeps its width, height, length, name and default flag as attributes read and written
 * through the base document helpers. Each entry also owns a wall-openings child element, reached
 * through a lazily built wrapper.
 */
namespace Ixrerio.Data.ProjDoc
{
    using Core.Sys;

    /// <summary>
    /// Holds the default sizes available for groups.
    /// </summary>
    public class DefaultGroupSizesDoc : XactDocContainer<DefaultGroupSizeDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("GROUP_DEFAULTS");
        
        public DefaultGroupSizesDoc(): base(TAG_ID)
        {
        }

        public DefaultGroupSizesDoc(DefaultGroupSizesDoc peer): base(peer)
        {
        }

        public DefaultGroupSizesDoc(XactDoc parent): base(parent, TAG_ID)
        {
        }
    }

    public class DefaultGroupSizeDoc : XactDocContained
    {
        /// <summary>
        /// Cached wrapper for the wall-openings child. The WallOpenings getter creates it with this
        /// entry as parent, and DestroySubElements clears it.
        /// </summary>
        private DimMissingWallsDoc _wallOpenings;

        // ATTRIBUTES

        private static readonly XMLTag ATTR_WIDTH = XMLTagStrings.GetTag("width");
        private static readonly XMLTag ATTR_HEIGHT = XMLTagStrings.GetTag("height");
        private static readonly XMLTag ATTR_LENGTH = XMLTagStrings.GetTag("length");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_DEFAULT = XMLTagStrings.GetTag("isdefault");
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("GROUP_DEFAULT");

        public DefaultGroupSizeDoc(): base(TAG_ID)
        {
        }

        public DefaultGroupSizeDoc(DefaultGroupSizeDoc peer): base(peer)
        {
        }

        protected override void DestroySubElements()
        {
            // Clearing the cache makes the next WallOpenings read build a new wrapper instead of
            // reusing the old one.
            _wallOpenings = null;
            base.DestroySubElements();
        }

        public double Width
        {
            get { return ReadDouble(ATTR_WIDTH); }
            set { Write(ATTR_WIDTH, value); }
        }

        public double Height
        {
            get { return ReadDouble(ATTR_HEIGHT); }
            set { Write(ATTR_HEIGHT, value); }
        }

        public double Length
        {
            get { return ReadDouble(ATTR_LENGTH); }
            set { Write(ATTR_LENGTH, value); }
        }

        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        public DimMissingWallsDoc WallOpenings
        {
            get { return _wallOpenings ?? (_wallOpenings = new DimMissingWallsDoc(this)); }
            // The setter copies the value's content into this entry's own wrapper through Assign,
            // creating the wrapper first if needed. The wrapper reference itself is kept.
            set { WallOpenings.Assign(value); }
        }

        public bool IsDefault
        {
            get { return ReadBool(ATTR_DEFAULT); }
            set { Write(ATTR_DEFAULT, value); }
        }
    }
}
