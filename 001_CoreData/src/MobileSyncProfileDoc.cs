/*
 * Contained XactDoc for one MOBILE_SYNC_PROFILE element, keyed by its profile attribute. It has
 * Tables and Users child documents, each created on first read with this document as owner and
 * cleared by DestroySubElements. Merge folds another profile's children into this one only when
 * both carry the same Profile.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    public class MobileSyncProfileDoc : XactDocContained, IMobileSyncDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MOBILE_SYNC_PROFILE");

        private static readonly XMLTag ATTR_PROFILE = XMLTagStrings.GetTag("profile");
        private static readonly XMLTag ATTR_LAST_MODIFIED_LONG = XMLTagStrings.GetTag("LastModifiedTicks");

        private MobileSyncTablesDoc _tables;
        private MobileSyncUsersDoc _users;


        public MobileSyncProfileDoc() : base(TAG_ID) { }

        #region Overrides

        protected override XMLTag EleTag => TAG_ID;
        #endregion


        [NotNull]
        public string Profile => ReadString(ATTR_PROFILE);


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

        [NotNull]
        public MobileSyncUsersDoc Users
        {
            get
            {
                if (_users == null)
                {
                    _users = new MobileSyncUsersDoc(this);
                }
                return _users;
            }
        }

        /// <summary>
        /// Drops both cached children so their properties build new ones on the next read.
        /// </summary>
        protected override void DestroySubElements()
        {
            _tables = null;
            _users = null;
        }

        /// <summary>
        /// The key is the profile attribute, so two documents with equal profiles produce equal
        /// keys.
        /// </summary>
        [NotNull]
        public override string GetKey()
        {
            return Profile;
        }

        /// <summary>
        /// Returns false and changes nothing when the profiles differ. Otherwise it merges Tables
        /// first, discarding that call's result, then Users, and returns only the Users merge
        /// result.
        /// </summary>
        public bool Merge([NotNull] MobileSyncProfileDoc doc)
        {
            if (Profile != doc.Profile)
            {
                return false;
            }

            Tables.Merge(doc.Tables);
            return Users.Merge(doc.Users);
        }
    }
}
