/*
 * Wraps one PRONG_HEAD_METAL_TYPE element, the child type of JewelryDataProngHeadMetalTypesDoc,
 * holding an enum value and its display text. Each property reads or writes a single string
 * attribute with no existence check.
 */
using System;
using Core.Sys;

namespace Core.Data 
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class JewelryDataProngHeadMetalTypeDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag(@"PRONG_HEAD_METAL_TYPE");
        private static readonly XMLTag ATTR_ENUM_VALUE = XMLTagStrings.GetTag(@"enumValue");
        private static readonly XMLTag ATTR_DISPLAY_VALUE = XMLTagStrings.GetTag(@"displayValue");

        /// <summary>
        /// There are three ways to construct this doc, as in the other docs: tag only, copy of a
        /// peer, or child under a parent.
        /// </summary>
        public JewelryDataProngHeadMetalTypeDoc() : base(TAG_NAME) {}

        public JewelryDataProngHeadMetalTypeDoc([NotNull] JewelryDataProngHeadMetalTypeDoc peer) : base(peer) {}

        public JewelryDataProngHeadMetalTypeDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) {}

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public void Assign([NotNull] JewelryDataProngHeadMetalTypeDoc peer)
        {
            base.Assign(peer);
        }

        [NotNull] public String EnumValue
        {
            get { return ReadString(ATTR_ENUM_VALUE); }
            set { Write(ATTR_ENUM_VALUE, value); }
        }

        [NotNull] public String DisplayValue
        {
            get { return ReadString(ATTR_DISPLAY_VALUE); }
            set { Write(ATTR_DISPLAY_VALUE, value); }
        }
    }
}
