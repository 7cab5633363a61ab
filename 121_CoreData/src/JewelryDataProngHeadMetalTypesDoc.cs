/*
 * Wraps the PRONG_HEAD_METAL_TYPES collection of JewelryDataProngHeadMetalTypeDoc children, which
 * JewelryDataCompanyDoc exposes as ProngHeadMetalTypes. It offers add, remove, count and a
 * GetFirst/GetNext walk. Unlike the item and metal collections it has no lookup by enum value, so
 * callers iterate over the children themselves.
 */
using Core.Sys;

namespace Core.Data 
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class JewelryDataProngHeadMetalTypesDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag(@"PRONG_HEAD_METAL_TYPES");

        public JewelryDataProngHeadMetalTypesDoc() : base(TAG_NAME) {}

        public JewelryDataProngHeadMetalTypesDoc([NotNull] JewelryDataProngHeadMetalTypesDoc peer) : base(peer) {}

        public JewelryDataProngHeadMetalTypesDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) {}

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public void Assign([NotNull] JewelryDataProngHeadMetalTypesDoc peer)
        {
            base.Assign(peer);
        }

        public void Add([NotNull] JewelryDataProngHeadMetalTypeDoc doc)
        {
            AppendChild(doc);
        }

        public void Remove([NotNull] JewelryDataProngHeadMetalTypeDoc doc)
        {
            RemoveChild(doc);
        }

        public bool GetFirst([NotNull] JewelryDataProngHeadMetalTypeDoc doc)
        {
            return GetFirstChild(doc);
        }

        /// <summary>
        /// Returns the following child in a newly allocated doc, or null with false at the end. A
        /// loop passes each returned doc back in to reach the next one, as the lookups in the other
        /// collection docs do.
        /// </summary>
        public bool GetNext([NotNull] JewelryDataProngHeadMetalTypeDoc doc, [CanBeNull] out JewelryDataProngHeadMetalTypeDoc nextDoc)
        {
            JewelryDataProngHeadMetalTypeDoc newDoc = new JewelryDataProngHeadMetalTypeDoc();
            if (GetNextChild(doc, newDoc))
            {
                nextDoc = newDoc;
                return true;
            }

            nextDoc = null;
            return false;
        }

        public int Count
        {
            get { return GetChildCount(); }
        }
    }
}
