/*
 * Caches data for one user, identified by identity, instance and user code: a UserRecord, its
 * privileges and nine per-user documents. Each item is kept as a pair: a working value and an
 * original. The internal Set methods always assign both members of the pair together. Reset clears
 * every pair through those same setters and then drops the privileges.
 */
using Core.Data;
using Core.Data.Res;
using Core.Data.XCMil;
using Core.Sys;
using Core.Sys.NoRes;

namespace Core.Interface.ITables
{
    public class UserCache : CacheBase
    {
        #region Private Locals

        private int _instance;
        private string _identity;

        #endregion

        /// <summary>
        /// Stays null until it is assigned from outside. ResetPrivileges and Reset set it back to
        /// null.
        /// </summary>
        public AppPrivDictionary<PrivilegeEnum> _privileges;
        public UserRecord _userRecord;
        public UserRecord _origUserRecord; // Copy of original data for optimistic concurrency check

        public SmartListsDoc _smartListsDoc;
        public SmartListsDoc _origSmartListsDoc; // Copy of original data for optimistic concurrency check

        public LastUsedProjectsDoc _lastUsedProjectsDoc;
        public LastUsedProjectsDoc _origLastUsedProjectsDoc;

        public UserLastUsedDoc _userLastUsedDoc;
        public UserLastUsedDoc _origUserLastUsedDoc;

        public XcoSmartListsDoc _xcoCcSmartListsDoc;
        public XcoSmartListsDoc _origXcoCcSmartListsDoc; // Copy of original data for optimistic concurrency check

        public XcoSmartListsDoc _xcoEwSmartListsDoc;
        public XcoSmartListsDoc _origXcoEwSmartListsDoc; // Copy of original data for optimistic concurrency check

        /// <summary>
        /// May be null, for example after Reset, and the original copy below may be null as well.
        /// </summary>
        [CanBeNull]
        public XCSearchOptionsDoc _xcSearchOptionsDoc;

        [CanBeNull]
        public XCSearchOptionsDoc _origXCSearchOptionsDoc;

        public DialogsDoc _dialogsDoc;
        public DialogsDoc _origDialogsDoc;

        public SL2sDoc _sL2sDoc;
        public SL2sDoc _origSL2sDoc;

        public XCUserDataDoc _xcUserDataDoc;
        public XCUserDataDoc _origXCUserDataDoc;

        #region Properties

        private int Instance
        {
            // Instance and Identity are write-only and only store into the private fields above.
            set { _instance = value; }
        }

        private string Identity
        {
            set { _identity = value; }
        }

        public string UserCode { get; private set; }

        #endregion

        /// <summary>
        /// Stores the three identifiers. All cached data stays null until the Set methods are
        /// called.
        /// </summary>
        public UserCache(string identity, int instance, string userCode)
        {
            Instance = instance;
            Identity = identity;
            UserCode = userCode;
        }

        #region Methods

        /// <summary>
        /// Keeps the given record as the working copy and builds a separate original object through
        /// the UserRecord copy constructor, so the two do not share a reference. Passing null
        /// clears both.
        /// </summary>
        internal void SetUserRecord(UserRecord rec)
        {
            _userRecord = rec;
            _origUserRecord = _userRecord != null ? new UserRecord(_userRecord) : null;
        }

        internal void SetSmartListsDoc(SmartListsDoc doc)
        {
            _smartListsDoc = doc;
            // SetOrigXactDoc receives the original field by reference, so it can assign that field
            // itself. Every Set method below follows the same pattern.
            SetOrigXactDoc(_smartListsDoc, ref _origSmartListsDoc);
        }

        internal void SetLastUsedProjectsDoc(LastUsedProjectsDoc doc)
        {
            _lastUsedProjectsDoc = doc;
            SetOrigXactDoc(_lastUsedProjectsDoc, ref _origLastUsedProjectsDoc);
        }

        internal void SetUserLastUsedDoc(UserLastUsedDoc doc)
        {
            _userLastUsedDoc = doc;
            SetOrigXactDoc(_userLastUsedDoc, ref _origUserLastUsedDoc);
        }

        internal void SetXcoCcSmartListsDoc(XcoSmartListsDoc doc)
        {
            _xcoCcSmartListsDoc = doc;
            SetOrigXactDoc(_xcoCcSmartListsDoc, ref _origXcoCcSmartListsDoc);
        }

        internal void SetXcoEwSmartListsDoc(XcoSmartListsDoc doc)
        {
            _xcoEwSmartListsDoc = doc;
            SetOrigXactDoc(_xcoEwSmartListsDoc, ref _origXcoEwSmartListsDoc);
        }

        internal void SetXCSearchOptionsDoc(XCSearchOptionsDoc doc)
        {
            _xcSearchOptionsDoc = doc;
            SetOrigXactDoc(_xcSearchOptionsDoc, ref _origXCSearchOptionsDoc);
        }

        internal void SetDialogsDoc(DialogsDoc doc)
        {
            _dialogsDoc = doc;
            SetOrigXactDoc(_dialogsDoc, ref _origDialogsDoc);
        }

        internal void SetSL2sDoc(SL2sDoc doc)
        {
            _sL2sDoc = doc;
            SetOrigXactDoc(_sL2sDoc, ref _origSL2sDoc);
        }

        internal void SetXCUserDataDoc(XCUserDataDoc doc)
        {
            _xcUserDataDoc = doc;
            SetOrigXactDoc(_xcUserDataDoc, ref _origXCUserDataDoc);
        }

        /// <summary>
        /// With userData true, passes null through all ten setters so the working and original
        /// copies are cleared together. With false, only the privileges are cleared and the
        /// documents stay cached.
        /// </summary>
        internal void Reset(bool userData)
        {
            if (userData)
            {
                SetUserRecord(null);
                SetSmartListsDoc(null);
                SetLastUsedProjectsDoc(null);
                SetUserLastUsedDoc(null);
                SetXcoCcSmartListsDoc(null);
                SetXcoEwSmartListsDoc(null);
                SetXCSearchOptionsDoc(null);
                SetDialogsDoc(null);
                SetSL2sDoc(null);
                SetXCUserDataDoc(null);
            }

            ResetPrivileges();
        }

        internal void ResetPrivileges()
        {
            _privileges = null;
        }

        #endregion
    }

    /// <summary>
    /// Carries the old and new user codes given to its constructor in read-only fields.
    /// </summary>
    public class UserChangingEventArgs
    {
        private readonly string _oldUser;
        private readonly string _newUser;

        /// <param name="oldUser">User code of old user</param>
        /// <param name="newUser">User code of new user</param>
        public UserChangingEventArgs(string oldUser, string newUser)
        {
            _oldUser = oldUser;
            _newUser = newUser;
        }
    }
}
