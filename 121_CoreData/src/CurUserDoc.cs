/*
 * Wraps one XML element tagged CURUSERDOC that holds five attributes: application ID, user ID,
 * computer name, lock file and a logged-in flag. Each property reads or writes its attribute
 * through the XactDoc helpers on every access, so this object caches no values.
 */
using Core.Sys;

namespace Core.Data
{
    public class CurUserDoc : XactDoc
    {
        internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("CURUSERDOC");
        internal static readonly XMLTag ATTR_APP_ID = XMLTagStrings.GetTag("appID");
        internal static readonly XMLTag ATTR_USER_ID = XMLTagStrings.GetTag("userID");
        internal static readonly XMLTag ATTR_COMPUTER_NAME = XMLTagStrings.GetTag("computerName");
        internal static readonly XMLTag ATTR_LOCK_FILE = XMLTagStrings.GetTag("lockFile");
        internal static readonly XMLTag ATTR_LOGGED_IN = XMLTagStrings.GetTag("loggedIn");

        /// <summary>
        /// The three constructors create a standalone element, copy from a peer, or create an
        /// element under a parent document. Those other than the peer copy pass the CURUSERDOC tag
        /// explicitly.
        /// </summary>
        public CurUserDoc()
            : base(TAG_ID)
        {
        }

        public CurUserDoc(CurUserDoc peer)
            : base(peer)
        {
        }

        public CurUserDoc(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        public void Assign(CurUserDoc peer)
        {
            base.Assign(peer);
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        public int AppID
        {
            get { return ReadInt(ATTR_APP_ID); }
            set { Write(ATTR_APP_ID, value); }
        }

        public string UserID
        {
            get { return ReadString(ATTR_USER_ID); }
            set { Write(ATTR_USER_ID, value); }
        }

        public string ComputerName
        {
            get { return ReadString(ATTR_COMPUTER_NAME); }
            set { Write(ATTR_COMPUTER_NAME, value); }
        }

        public string LockFile
        {
            get { return ReadString(ATTR_LOCK_FILE); }
            set { Write(ATTR_LOCK_FILE, value); }
        }

        public bool LoggedIn
        {
            get { return ReadBool(ATTR_LOGGED_IN); }
            set { Write(ATTR_LOGGED_IN, value); }
        }
    }
}
