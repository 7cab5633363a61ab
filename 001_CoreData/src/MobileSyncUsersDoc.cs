using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    /// <summary>
    /// Container of per-user sync docs keyed by user name, with merging of incoming user lists.
    /// </summary>
    public class MobileSyncUsersDoc : XactDocContainer<MobileSyncUserDoc>
    {
        #region XML Element and Attribute Names

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MOBILE_SYNC_USERS");

        #endregion

        /// <summary>
        /// Constructs an empty MobileSyncUsersDoc.
        /// </summary>
        /// <param name="parent">XactDoc that the MobileSyncUsers element belongs to</param>
        public MobileSyncUsersDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        #region XactDoc Overrides

        /// <summary>
        /// finds XML element tag relating to this doc
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        #endregion

        /// <summary>
        /// Merge in the new users.
        /// </summary>
        /// <param name="doc">document with the new user details</param>
        /// <returns>false if we could not merge all the users</returns>
        public bool Merge(MobileSyncUsersDoc doc)
        {
            // Counts failed user merges so the remaining users still get merged before the method
            // reports failure.
            int errors = 0;
            foreach (MobileSyncUserDoc uDoc in doc)
            {
                // check if doc's user exists in this doc
                MobileSyncUserDoc suDoc;
                if (!Get(uDoc.User, out suDoc))
                {
                    // we didn't know this user, so add the whole thing
                    suDoc = new MobileSyncUserDoc(uDoc);
                    Add(suDoc);
                }
                else
                {
                    // ok, that user existed, do the merge.
                    if (!suDoc.Merge(uDoc))
                    {
                        ++errors;
                    }
                }
            }
            return errors == 0;
        }
    }
}
