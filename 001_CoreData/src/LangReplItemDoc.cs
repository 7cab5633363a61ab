/*
 * Reads one ITEM element, keyed by its original item code, with a replacement selector in sel.
 * OrigCatPlusNewSel combines the two: it keeps the category part of the original code and swaps in
 * the new selector. It uses the Item helpers to split and rebuild the codes.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist.Extensions;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    // ReSharper disable once InconsistentNaming
    public partial class LangReplItemDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME         = XMLTagStrings.GetTag("ITEM");
        private static readonly XMLTag ATTR_ORIG        = XMLTagStrings.GetTag("orig");
        private static readonly XMLTag ATTR_ITEM_SEL    = XMLTagStrings.GetTag("sel");

        private static readonly XMLTag ATTR_ORIG_DESC   = XMLTagStrings.GetTag("origDesc");
        private static readonly XMLTag ATTR_DESC        = XMLTagStrings.GetTag("desc");

        private static readonly XMLTag ATTR_ORIG_DEFN_NOTES = XMLTagStrings.GetTag("origDefnNotes");
        private static readonly XMLTag ATTR_DEFN_NOTES  = XMLTagStrings.GetTag("defnNotes");

        public LangReplItemDoc()
        : base (TAG_NAME)
        { }

        /// <summary>
        /// Drops the _itemActs reference when the base tears down sub-elements.
        /// </summary>
        protected override void DestroySubElements() {_itemActs = null;}
        protected override XMLTag EleTag {get {return TAG_NAME;}}
        public override string GetKey() {return OrigCode;}

        [NotNull] public string OrigCode {get {return ReadString (ATTR_ORIG);}}
        [NotNull] public string Selector {get {return ReadString (ATTR_ITEM_SEL);}}
        [NotNull] public string OrigCatPlusNewSel
        {
            get
            {
                // Example: if ExtractCodePieces splits OrigCode into category C and selector S,
                // and sel holds N, the result is BuildCode(C, N). S is extracted but not used.
                string newSel = Selector;
                string origCat, origSel;
                Item.ExtractCodePieces (OrigCode, out origCat, out origSel);
                return Item.BuildCode (origCat, newSel);
            }
        }
    }
}
