/*
 * Builds a PITEM element describing one palette entry for a pricelist item. Description, component
 * code, item type and sketch group can only be written. Category, selector and ID can also be read
 * back. The ID goes through the base class's ID attribute helpers using the fixed prefix from
 * ID_Prefix.
 */
using System;

using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

using Jalterel.Core.Pricelist;

namespace Core.Data
{
    [Serializable]
    public class PaletteItemDoc : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PITEM");

        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag ATTR_CAT = XMLTagStrings.GetTag("cat");
        private static readonly XMLTag ATTR_SEL = XMLTagStrings.GetTag("sel");
        private static readonly XMLTag ATTR_ITEM_ID = XMLTagStrings.GetTag("itemId");
        private static readonly XMLTag ATTR_ACT = XMLTagStrings.GetTag("act");
        private static readonly XMLTag ATTR_HAS_REMOVE = XMLTagStrings.GetTag("hrm");
        private static readonly XMLTag ATTR_PL_ITEM_SKETCH_GROUP = XMLTagStrings.GetTag("sg");
        private static readonly XMLTag ATTR_ITEM_TYPE = XMLTagStrings.GetTag("itemType");
        private static readonly XMLTag ATTR_COMP_CODE = XMLTagStrings.GetTag("compCode");

        public PaletteItemDoc() : base(TAG_ID) {}

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }


        /// <summary>
        /// Write-only: nothing in this class reads the sg attribute back.
        /// </summary>
        public int SketchGroup
        {
            set { Write(ATTR_PL_ITEM_SKETCH_GROUP, value); }
        }

        /// <summary>
        /// The item ID as known by the pricelist
        /// </summary>
        public string ID
        {
            get { return ReadIDAttributeString(ID_Prefix); }
            set { WriteIDAttribute(ID_Prefix, value); }
        }

        /// <summary>
        /// Both the getter and the setter of ID use this prefix, so an ID is read back under the
        /// same prefix it was written with.
        /// </summary>
        public static string ID_Prefix
        {
            get  { return "PITM"; }
        }

        /// <summary>
        /// Category the item is under
        /// </summary>
        public string Category
        {
            get  { return ReadString(ATTR_CAT); }
            set { Write(ATTR_CAT, value); }
        }

        /// <summary>
        /// Selector the item is under
        /// </summary>
        public string Selector
        {
            get { return ReadString(ATTR_SEL); }
            set { Write(ATTR_SEL, value); }
        }

        public string Desc
        {
            set { Write(ATTR_DESC, value); }
        }

        public string CompCode
        {
            set { Write(ATTR_COMP_CODE, value); }
        }

        public ItemTypeEnum ItemType
        {
            // Stored as the enum's integer value, not its name.
            set { Write(ATTR_ITEM_TYPE, (int)value); }
        }
    }
}
