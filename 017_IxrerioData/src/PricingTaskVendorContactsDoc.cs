/*
 * Container element tagged CONTACTS that holds PricingTaskVendorContactDoc children.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data
{
    public class PricingTaskVendorContactsDoc : XactDocContainer<PricingTaskVendorContactDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CONTACTS");

        public PricingTaskVendorContactsDoc() : base(TAG_NAME) { }

        public PricingTaskVendorContactsDoc( PricingTaskVendorContactsDoc peer )
            : base( peer ) { }

        /// <summary>
        /// PricingTaskVendorDoc.Contacts uses this constructor to create the container under that
        /// vendor.
        /// </summary>
        public PricingTaskVendorContactsDoc( [NotNull]XactDoc parent )
            : base( parent, TAG_NAME ) { }

        protected override XMLTag EleTag {
            get { return TAG_NAME; }
        }
    }
}
