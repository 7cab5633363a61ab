/*
 * Represents one licensed user as an XML element held in a container, with id, name and xid
 * attributes read and written through the base document. GetKey supplies the user id as the
 * entry's key, so two users with the same id share one key.
 */
namespace Core.Data.XactNet
{
    using Sys;

    public class XactNetLicenseUserDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID        = XMLTagStrings.GetTag("XactNetLicenseUser");
        private static readonly XMLTag ATTR_USER_ID  = XMLTagStrings.GetTag("id");
        private static readonly XMLTag ATTR_USER_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_XID       = XMLTagStrings.GetTag("xid");

        public XactNetLicenseUserDoc() 
            : base(XactNetLicenseUserDoc.TAG_ID)
        {
        }

        public XactNetLicenseUserDoc(XactNetLicenseUserDoc peer) 
            : base(peer)
        {
        }

        protected override XMLTag EleTag
        {
            get { return XactNetLicenseUserDoc.TAG_ID; }
        }

        public string UserID
        {
            get { return ReadString(XactNetLicenseUserDoc.ATTR_USER_ID); }
            set { Write    (XactNetLicenseUserDoc.ATTR_USER_ID, value); }
        }

        public string UserName
        {
            get { return ReadString(XactNetLicenseUserDoc.ATTR_USER_NAME); }
            set { Write    (XactNetLicenseUserDoc.ATTR_USER_NAME, value); }
        }

        /// <summary>
        /// Stored as a 64-bit number and read through ReadLong rather than as text.
        /// </summary>
        public long Xid
        {
            get { return ReadLong(XactNetLicenseUserDoc.ATTR_XID); }
            set { Write    (XactNetLicenseUserDoc.ATTR_XID, value); }
        }

        public void Assign(XactNetLicenseUserDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// The key is the raw UserID string, so any change to a user's id also changes the key it
        /// is found under.
        /// </summary>
        public override string GetKey()
        {
            return UserID;
        }
    }
}
