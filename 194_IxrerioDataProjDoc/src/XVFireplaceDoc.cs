using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Represents a single fireplace
    /// </summary>
    [ClassCertified(
        NoMonetaryCalculations = true)]
    public class XVFireplaceDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FIREPLACE");

        private static readonly XMLTag ATTR_FIREPLACE_TYPES = XMLTagStrings.GetTag("fireplaceTypes");
        private static readonly XMLTag ATTR_OPTION_GROUPS = XMLTagStrings.GetTag("optionGroups");
        private static readonly XMLTag ATTR_OPTION_DESCS = XMLTagStrings.GetTag("optionDescs");
        private static readonly XMLTag ATTR_OPTION_TAGS = XMLTagStrings.GetTag("optionTags");
        private static readonly XMLTag ATTR_OPTION_VALUES = XMLTagStrings.GetTag("optionValues");
        private static readonly XMLTag ATTR_FIREPLACE_TYPE = XMLTagStrings.GetTag("fireplaceType");
        private static readonly XMLTag ATTR_MORE_DETAIL_SHOWING = XMLTagStrings.GetTag("moreDetailShowing");
        /// <summary>
        /// XVFireplacesDoc sorts and finds fireplaces by this index.
        /// </summary>
        private static readonly XMLTag ATTR_FIREPLACE_INDEX = XMLTagStrings.GetTag("fireplaceIndex");


        /// <summary>
        /// Creates fireplace doc
        /// </summary>
        public XVFireplaceDoc() : base(TAG_NAME) { }

        /// <summary>
        /// Constructor - copy peer
        /// </summary>
        public XVFireplaceDoc(XVFireplaceDoc peer)
            : base((XactDoc)peer) { }

        /// <summary>
        /// Constructor, create XML under parent doc
        /// </summary>
        public XVFireplaceDoc(XactDoc parent)
            : base(parent, TAG_NAME) { }

        /// <summary>
        /// A virtual function to return tag name of the object's
        /// element. This value must match the xml spec docs.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Assign internal data from peer
        /// </summary>
        public void Assign(XVFireplaceDoc peer)
        {
            base.Assign((XactDoc)peer);
        }

        /// <summary>
        /// Property
        /// </summary>
        public string FireplaceTypes
        {
            set { base.Write(ATTR_FIREPLACE_TYPES, value); }
            get { return base.ReadString(ATTR_FIREPLACE_TYPES); }
        }


        /// <summary>
        /// Property
        /// </summary>
        public string OptionGroups
        {
            set { base.Write(ATTR_OPTION_GROUPS, value); }
            get { return base.ReadString(ATTR_OPTION_GROUPS); }
        }


        /// <summary>
        /// Property
        /// </summary>
        public string OptionDescs
        {
            set { base.Write(ATTR_OPTION_DESCS, value); }
            get { return base.ReadString(ATTR_OPTION_DESCS); }
        }

        /// <summary>
        /// Property
        /// </summary>
        public string OptionTags
        {
            set { base.Write(ATTR_OPTION_TAGS, value); }
            get { return base.ReadString(ATTR_OPTION_TAGS); }
        }

        /// <summary>
        /// Property
        /// </summary>
        public string OptionValues
        {
            set { base.Write(ATTR_OPTION_VALUES, value); }
            get { return base.ReadString(ATTR_OPTION_VALUES); }
        }

        /// <summary>
        /// Property
        /// </summary>
        public string FireplaceType
        {
            set { base.Write(ATTR_FIREPLACE_TYPE, value); }
            get { return base.ReadString(ATTR_FIREPLACE_TYPE); }
        }

        /// <summary>
        /// Property
        /// </summary>
        public bool MoreDetailShowing
        {
            // The value is stored as a boolean attribute and read back with ReadBool.
            set { base.Write(ATTR_MORE_DETAIL_SHOWING, value); }
            get { return base.ReadBool(ATTR_MORE_DETAIL_SHOWING); }
        }

        /// <summary>
        /// Property
        /// </summary>
        public int FireplaceIndex
        {
            set { base.Write(ATTR_FIREPLACE_INDEX, value); }
            get { return base.ReadInt(ATTR_FIREPLACE_INDEX); }
        }

    }
}
