/*
 * A license element that gets its key from its integer sequence attribute, exposed as SuiteID, and
 * that owns one child users document. The child is created on first access with this license as
 * its parent, and is dropped again when the document's sub-elements are destroyed.
 */
using Core.Sys;

namespace Core.Data.XactNet
{
    public class XactNetLicenseDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XactNetLicense");

        private static readonly XMLTag ATTR_SEQUENCE = XMLTagStrings.GetTag("sequence");


        private XactNetLicenseUsersDoc _licenseUsers;

        public XactNetLicenseDoc()
            : base(TAG_ID)
        {
        }

        public XactNetLicenseDoc(XactNetLicenseDoc peer)
            : base(peer)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        public int SuiteID
        {
            get { return ReadInt(ATTR_SEQUENCE); }
            set { Write(ATTR_SEQUENCE, value); }
        }


        public XactNetLicenseUsersDoc XactNetLicenseUsers
        {
            get
            {
                if (_licenseUsers == null)
                    _licenseUsers = new XactNetLicenseUsersDoc(this);
                return _licenseUsers;
            }
            // The setter never stores the given object; it passes it to Assign on this license's
            // own child, so that the child keeps its parent link.
            set
            {
                if (_licenseUsers == null)
                    _licenseUsers = new XactNetLicenseUsersDoc(this);
                _licenseUsers.Assign(value);
            }
        }


        public void Assign(XactNetLicenseDoc peer)
        {
            base.Assign(peer);
        }

        protected override void DestroySubElements()
        {
            // Clearing the cache means the next get builds a new child tied to this parent.
            _licenseUsers = null;
        }

        public override string GetKey()
        {
            return SuiteID.ToString();
        }
    }
}
