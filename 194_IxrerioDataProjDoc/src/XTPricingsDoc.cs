/*
 * Keeps a set of pricing documents under one XML tag and looks up a pricing by valuation type,
 * creating and adding a new one when none matches.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    public class XTPricingsDoc : XactDocContainer<XTPricingDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XT_PRICINGS_DOC");

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        public XTPricingsDoc() : base(TAG_NAME) { }
        public XTPricingsDoc(XactDocContainer<XTPricingDoc> peer) : base(peer) { }
        public XTPricingsDoc( XactDoc parent ) : base(parent, TAG_NAME) { }

        /// <summary>
        /// Returns the first match in enumeration order; on a miss, the new document is added to
        /// this container, so a repeated call with the same index finds it instead of adding
        /// another.
        /// </summary>
        public XTPricingDoc GetPricingByValType(int valTypeIndex)
        {
            foreach (XTPricingDoc doc in this)
            {
                if (doc.ValuationType == valTypeIndex)
                {
                    return doc;
                }
            }

            XTPricingDoc obj = new XTPricingDoc();
            obj.ValuationType = valTypeIndex;
            
            this.Add(obj);
            return obj;
        }

    }
}
