/*
 * Represents one user's entry in the mobile sync XML, keyed by its user attribute and holding a
 * lazily created container of per-table sync entries. Merge refuses a document for a different
 * user. Otherwise it passes the whole table container to MobileSyncTablesDoc.Merge, which copies
 * in tables it lacks and merges tables it already has by name.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    /// <summary>
    /// XML element for the backup tables stored for a user.
    /// </summary>
    public class MobileSyncUserDoc : XactDocContained, IMobileSyncDoc
    {
        #region XML Element and Attribute Names

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MOBILE_SYNC_USER");
        private static readonly XMLTag ATTR_USER = XMLTagStrings.GetTag("user");
        private static readonly XMLTag ATTR_LAST_MODIFIED_LONG = XMLTagStrings.GetTag("LastModifiedTicks");

        #endregion

        /// <summary>
        /// Cached child wrapper. It is built on the first read of Tables and cleared in
        /// DestroySubElements, so the next read builds it again against the current element.
        /// </summary>
        private MobileSyncTablesDoc _tables;

        /// <summary>
        /// Construct an empty MobileSyncUserDoc.
        /// </summary>
        public MobileSyncUserDoc()
            : base(TAG_ID)
        {
        }

        /// <summary>
        /// Copy constructor used by MobileSyncUsersDoc.Merge when it adds a user it did not hold
        /// yet; the base class does the copying.
        /// </summary>
        public MobileSyncUserDoc([NotNull] MobileSyncUserDoc peer)
            : base(peer)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Username for whom this doc is applicable.
        /// </summary>
        [NotNull]
        public string User
        {
            get { return ReadString(ATTR_USER); }
        }

        /// <summary>
        /// Table for this user.
        /// </summary>
        [NotNull]
        public MobileSyncTablesDoc Tables
        {
            get
            {
                if (_tables == null)
                {
                    _tables = new MobileSyncTablesDoc(this);
                }
                return _tables;
            }
        }

        #region XactDocContainer Overrides

        protected override void DestroySubElements()
        {
            _tables = null;
        }

        [NotNull]
        public override string GetKey()
        {
            // MobileSyncUsersDoc looks users up by this key when merging, so entries with equal
            // user names are merged rather than added twice.
            return User;
        }

        #endregion

        #region IMobileSyncDoc Members

        public bool Merge([NotNull] MobileSyncUserDoc doc)
        {
            if (User != doc.User)
            {
                return false;
            }

            // MobileSyncTablesDoc.Merge returns nothing, so once the user names match this method
            // reports success.
            Tables.Merge(doc.Tables);
            return true;
        }

        #endregion
    }
}
