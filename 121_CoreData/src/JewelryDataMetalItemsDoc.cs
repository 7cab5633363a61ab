/*
 * Wraps the METAL_TYPES collection of JewelryDataMetalItemDoc children, with add, remove, count
 * and GetFirst/GetNext iteration. GetProngHeadMetalTypesForMetalType walks the children to map a
 * metal type's enum value to its prong head metal type list.
 */
using System;
using Core.Sys;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class JewelryDataMetalItemsDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag(@"METAL_TYPES");

        public JewelryDataMetalItemsDoc() : base(TAG_NAME) {}

        public JewelryDataMetalItemsDoc(JewelryDataMetalItemsDoc peer) : base(peer) {}

        public JewelryDataMetalItemsDoc(XactDoc parent) : base(parent, TAG_NAME) {}

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public void Assign(JewelryDataMetalItemsDoc peer)
        {
            base.Assign(peer);
        }

        public void Add(JewelryDataMetalItemDoc doc)
        {
            AppendChild(doc);
        }

        public void Remove(JewelryDataMetalItemDoc doc)
        {
            RemoveChild(doc);
        }

        public bool GetFirst(JewelryDataMetalItemDoc doc)
        {
            return GetFirstChild(doc);
        }

        /// <summary>
        /// Each step loads a newly allocated doc, so the loop variable in callers gets replaced
        /// with each call. nextDoc is null once no sibling follows.
        /// </summary>
        public bool GetNext(JewelryDataMetalItemDoc doc, out JewelryDataMetalItemDoc nextDoc)
        {
            JewelryDataMetalItemDoc newDoc = new JewelryDataMetalItemDoc();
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

        /// <summary>
        /// The first child whose EnumValue equals metalType under String.Compare supplies the
        /// array. A true result only means a metal type matched, not that its list has entries.
        /// null with false means no metal type matched.
        /// </summary>
        public bool GetProngHeadMetalTypesForMetalType([NotNull]string metalType, [CanBeNull] out String[] prongHeadMetalTypes)
        {
            JewelryDataMetalItemDoc jewelryTempDoc = new JewelryDataMetalItemDoc();        
            if(GetFirst(jewelryTempDoc))
            {
                do
                {
                    if (String.Compare(metalType, jewelryTempDoc.EnumValue) == 0) //compare enum value with metal type
                    {
                        prongHeadMetalTypes = jewelryTempDoc.ProngHeadMetalTypes;
                        return true;
                    }
                } while (GetNext(jewelryTempDoc, out jewelryTempDoc));
            }

            prongHeadMetalTypes = null;
            return false;
        }
    }
}
