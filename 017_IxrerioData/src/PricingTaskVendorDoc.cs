/*
 * One VENDOR element with a name, an instance number and a billing id stored as attributes, plus a
 * CONTACTS child container. The container is created on first access with this vendor as parent
 * and then cached.
 */
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data
{
    public class PricingTaskVendorDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("VENDOR");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_INSTANCE = XMLTagStrings.GetTag("instance");
        private static readonly XMLTag ATTR_BILLING_ID = XMLTagStrings.GetTag("billingId");

        public PricingTaskVendorDoc() : base(TAG_NAME) { }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        public int Instance
        {
            get { return ReadInt(ATTR_INSTANCE); }
            set { Write(ATTR_INSTANCE, value); }
        }

        public string BillingId
        {
            get { return ReadString(ATTR_BILLING_ID); }
            set { Write(ATTR_BILLING_ID, value); }
        }

        private PricingTaskVendorContactsDoc _contacts;

        public PricingTaskVendorContactsDoc Contacts
        {
            get { return _contacts ?? (_contacts = new PricingTaskVendorContactsDoc(this)); }
            // Goes through the Contacts getter first, so setting before any read still creates the
            // container, then copies the given contacts into it.
            set { Contacts.Assign(value); }
        }
    }
}
