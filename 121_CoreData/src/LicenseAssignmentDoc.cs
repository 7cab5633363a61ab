/*
 * Wraps one XML element tagged LicenseAssignment and exposes its userID attribute as UserID. The
 * parent-taking constructor creates the element under another document, and the peer constructor
 * and Assign copy through the XactDoc base.
 */
using Core.Sys;

namespace Core.Data
{
    public class LicenseAssignmentDoc : XactDoc
    {
        static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LicenseAssignment");
        static readonly XMLTag ATTR_USER_ID = XMLTagStrings.GetTag("userID");

        public static int UNLIMITED_LICENSES = -1;

        public LicenseAssignmentDoc() : base(TAG_ID) { }

        public LicenseAssignmentDoc(LicenseAssignmentDoc peer) : base(peer) { }

        public LicenseAssignmentDoc(XactDoc parent) : base(parent, TAG_ID) { }

        protected override XMLTag EleTag { get { return TAG_ID; } }

        /// <summary>
        /// Reads and writes the userID attribute directly on the element; LicenseAssignmentsDoc
        /// compares this value to find, replace and trim entries.
        /// </summary>
        public string UserID { get { return ReadString(ATTR_USER_ID); } set { Write(ATTR_USER_ID, value); } }

        public void Assign(LicenseAssignmentDoc peer)
        {
            base.Assign(peer);
        }

    }
}
