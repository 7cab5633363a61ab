/*
 * Container element tagged VENDORS that holds PricingTaskVendorDoc children. The parent
 * constructor attaches it under a given node, and the peer constructor copies an existing one.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data
{
    public class PricingTaskVendorsDoc : XactDocContainer<PricingTaskVendorDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("VENDORS");

        public PricingTaskVendorsDoc() : base(TAG_NAME) { }

        public PricingTaskVendorsDoc( PricingTaskVendorsDoc peer )
            : base( peer ) { }

        public PricingTaskVendorsDoc( [NotNull]XactDoc parent )
            : base( parent, TAG_NAME ) { }

        protected override XMLTag EleTag {
            get { return TAG_NAME; }
        }
    }
}
