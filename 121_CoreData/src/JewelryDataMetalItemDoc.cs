/*
 * Wraps one METAL_TYPE element: an enum value, its display text, and a comma-separated list of
 * prong head metal types that is read back as a string array. JewelryDataMetalItemsDoc finds these
 * items by EnumValue to get that list.
 */
using System;
using Core.Sys;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class JewelryDataMetalItemDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag(@"METAL_TYPE");
        private static readonly XMLTag ATTR_ENUM_VALUE = XMLTagStrings.GetTag(@"enumValue");
        private static readonly XMLTag ATTR_DISPLAY_VALUE = XMLTagStrings.GetTag(@"displayValue");
        private static readonly XMLTag ATTR_PRONG_HEAD_METAL_TYPES = XMLTagStrings.GetTag(@"prongHeadMetalTypes");

        public JewelryDataMetalItemDoc() : base(TAG_NAME) {}

        public JewelryDataMetalItemDoc(JewelryDataMetalItemDoc peer) : base(peer) {}

        public JewelryDataMetalItemDoc(XactDoc parent) : base(parent, TAG_NAME) {}

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public void Assign(JewelryDataMetalItemDoc peer)
        {
            base.Assign(peer);
        }

        public String EnumValue
        {
            get { return ReadString(ATTR_ENUM_VALUE); }
            set {Write(ATTR_ENUM_VALUE, value);}
        }

        public String DisplayValue
        {
            get { return ReadString(ATTR_DISPLAY_VALUE); }
            set {Write(ATTR_DISPLAY_VALUE, value);}
        }

        public bool ProngHeadMetalTypesExist()
        {
            return AttributeExists(ATTR_PRONG_HEAD_METAL_TYPES);
        }

        /// <summary>
        /// Splits on commas without checking that the attribute exists, so ProngHeadMetalTypesExist
        /// is how to tell a missing list from a stored one. Setting {"a","b"} stores "a,b".
        /// </summary>
        [CanBeNull] public string[] ProngHeadMetalTypes
        {
            get { return ReadString(ATTR_PRONG_HEAD_METAL_TYPES).Split(new[]{','}); }
            set { Write(ATTR_PRONG_HEAD_METAL_TYPES, string.Join(",", value)); }
        }
    }
}
