/*
 * One CONTACT element that holds a vendor contact's email address as an attribute, read and
 * written through the base class.
 */
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data
{
    public class PricingTaskVendorContactDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CONTACT");
        private static readonly XMLTag ATTR_EMAIL = XMLTagStrings.GetTag("email");

        public PricingTaskVendorContactDoc() : base(TAG_NAME) { }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public string Email
        {
            // Reads the attribute on every call, because nothing is cached in a field.
            get { return ReadString(ATTR_EMAIL); }
            set { Write(ATTR_EMAIL, value); }
        }
    }
}
