using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data
{
    /// <summary>
    /// A Factor Item Filter Doc
    /// </summary>
    public class FactorItemFilterDoc : XactDocContained
    {
        /// <summary>
        /// Element and attribute names under which a filter is stored.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FACTOR_ITEM_FILTER");
        private static readonly XMLTag ATTR_IS_DEFAULT = XMLTagStrings.GetTag("isDefault");
        private static readonly XMLTag ATTR_FILTER = XMLTagStrings.GetTag("filter");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        public FactorItemFilterDoc() : base(TAG_NAME)
        {
        }

        public FactorItemFilterDoc([NotNull]FactorItemFilterDoc peer):base(peer)
        {
        }
        /// <summary>
        /// Gets or sets whether the item is the default item
        /// </summary>
        public bool IsDefault
        {
            // Nothing here stops more than one filter being marked as default.
            get { return ReadBool(ATTR_IS_DEFAULT); }
            set { Write(ATTR_IS_DEFAULT, value); }
        }
        /// <summary>
        /// The filter string to use when searching by this filter
        /// </summary>
        public string Filter
        {
            get { return ReadString(ATTR_FILTER); }
            set { Write(ATTR_FILTER, value); }
        }
        /// <summary>
        /// The name of the filter group
        /// </summary>
        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }
    }
}
