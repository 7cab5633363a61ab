/*
 * Container element for licensed-user entries, each keyed by its user id. The constructors create
 * it standalone, copy it from a peer, or attach it under a parent document with the same tag.
 */
namespace Core.Data.XactNet
{
    using Sys;

    public class XactNetLicenseUsersDoc : XactDocContainer<XactNetLicenseUserDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XactNetLicenseUsers");

        public XactNetLicenseUsersDoc() 
            : base(XactNetLicenseUsersDoc.TAG_ID)
        {
        }

        public XactNetLicenseUsersDoc(XactNetLicenseUsersDoc peer) 
            : base(peer)
        {
        }

        public XactNetLicenseUsersDoc(XactDoc parent) 
            : base(parent, XactNetLicenseUsersDoc.TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return XactNetLicenseUsersDoc.TAG_ID; }
        }

        /// <summary>
        /// Typed overload that restricts copying to another user container.
        /// </summary>
        public void Assign(XactNetLicenseUsersDoc peer)
        {
            base.Assign(peer);
        }
    }
}
