/*
 * Keeps the state of one user on one core-tables instance: the user record, several user data
 * documents and per-application privileges. All of it lives in a UserCache that GlobalUserCaches
 * supplies by identity, instance and user code. Readers return the cached value or load it through
 * CacheBase.LoadXactDoc. Save methods pass the cached documents to CacheBase.SaveXactDoc together
 * with an AddOrUpdate wrapper, which writes to CoreTables.UserData under a key built by
 * AddOrUpdateUserDataDoc. Changing the user or the instance swaps the whole cache through
 * SetCaches.
 */
using Core.Compat.Messaging;
using Core.Data;
using Core.Data.XCMil;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;
using System;
using System.Collections.Generic;

namespace Core.Interface.ITables
{
    /// <summary>
    /// Data that pertains to a specific user instance.
    /// </summary>
    public class UserStateBase
        : IBaseState
    {
        #region Public Nested Classes

        /// <summary>
        /// This is the shape of each saver that TrySave runs: it returns false and sets reason when
        /// its write fails.
        /// </summary>
        public delegate bool SaveFunctionHandler(out string reason);

        #endregion

        #region Public Members

        /// <summary>
        /// Supplies the instance, identity, user table, user data and locks used here. The copy
        /// constructor gives the copy the result of the peer's CoreTables.ConstructICopy rather
        /// than the peer's object.
        /// </summary>
        public readonly ICoreTables CoreTables;

        #endregion

        #region Private Members

        /// <summary>
        /// Raised only from SetCaches, and only when the user code actually changes; while this is
        /// null, nobody is notified.
        /// </summary>
        private CoreStateDelegates.UserChangingHandler _userChanging;

        #endregion

        #region Private Members

        private bool? _isContents;
        /// <summary>
        /// Decides how GetUserDataDoc and AddOrUpdateUserDataDoc key each type. Instance keys by
        /// instance and user code with xid 0, Xid keys by xid alone, and Both uses a best-match
        /// lookup. A type missing from the table is treated as Instance.
        /// </summary>
        public static readonly Dictionary<UserDataType, InstanceOrXidEnum> UserDataTypeToInstanceOrXidEnum = new()
        {
            {UserDataType.SmartListInfo, InstanceOrXidEnum.Instance},
            {UserDataType.LastUsedProjects, InstanceOrXidEnum.Instance},
            {UserDataType.LastUsed, InstanceOrXidEnum.Instance},
            {UserDataType.XcoCcSlInfo, InstanceOrXidEnum.Instance},
            {UserDataType.XcoEwSlInfo, InstanceOrXidEnum.Instance},
            {UserDataType.XactContentsSearchOptions, InstanceOrXidEnum.Instance},
            {UserDataType.SmartListDialogInfo, InstanceOrXidEnum.Instance},
            {UserDataType.SmartList2Info, InstanceOrXidEnum.Instance},
            {UserDataType.XactCentralUserData, InstanceOrXidEnum.Instance},
            {UserDataType.EstimateFilterCriteria, InstanceOrXidEnum.Instance}
        };

        /// <summary>
        /// Static, so it applies to every UserStateBase in the process. When it is non-empty and
        /// found in the user table, GetAppPrivileges builds privileges from that user's record
        /// instead of this one's.
        /// </summary>
        private static string? _userCodeOverride;


        #endregion

        #region Public Properties

        public bool IsRemote { get; set; }

        #endregion

        #region Construction

        public UserStateBase(ICoreTables coreTables)
        {
            CoreTables = coreTables;

            // UserCache is still null here, so the previous code is null and no change event is
            // raised; the cache is fetched with a null user code.
            SetCaches(null);
        }

        public UserStateBase([NotNull] UserStateBase peer)
        {
            CoreTables = peer.CoreTables?.ConstructICopy();
            _isContents = peer._isContents;
            IsRemote = peer.IsRemote;
            
            // Besides fetching the cache by identity, instance and code, SetUser makes the peer's
            // user code the lock default owner on the copied tables.
            SetUser(peer.UserCache.UserCode);

            _userChanging = peer._userChanging; // after SetUser which would cause event to be sent.
        }

        /// <summary>
        /// Handlers run before UserCache is replaced, so anything they read through the sender
        /// still comes from the previous user's cache. The cache is fetched again even when the
        /// code is unchanged, which is how SetInstance picks up the new instance.
        /// </summary>
        internal void SetCaches(string? userCode)
        {
            var prevUserCode = UserCache?.UserCode;

            if (userCode != prevUserCode)
            {
                _userChanging?.Invoke(this, new UserChangingEventArgs(prevUserCode, userCode));
            }

            UserCache = GlobalUserCaches.Get(Identity, Instance, userCode);
        }

        public IBaseState ConstructICopy()
        {
            return new UserStateBase(this);
        }

        #endregion

        #region ICoreState Members

        public int Instance => CoreTables.Instance;

        /// <summary>
        /// CoreTables.Instance must change first, because SetCaches reads Instance when fetching
        /// the cache; the reverse order would bind the old instance's cache. Example: user JSMITH
        /// moving to instance 5 gets the cache for (identity, 5, JSMITH), and since the code is
        /// unchanged, no event is raised.
        /// </summary>
        public void SetInstance(int instance)
        {
            CoreTables.Instance = instance;

            SetCaches(UserCache.UserCode);
        }

        public int BaseInstance => CoreTables.BaseInstance;

        public BuildProductEnum InstanceProduct => CoreTables.InstanceProduct;

        public InstanceType InstanceType => CoreTables.InstanceType;

        public string UserCode => UserCache.UserCode;

        /// <summary>
        /// Reading this loads the user record if it isn't cached yet; a null record gives 0.
        /// </summary>
        public long UserXid => UserRecord?.Xid ?? 0;

        public string Identity => CoreTables.Identity;

        internal UserCache UserCache { get; private set; }

        /// <summary>
        /// Falls back to LoadUserRecord, which hands what it reads to UserCache.SetUserRecord.
        /// </summary>
        public UserRecord UserRecord => UserCache._userRecord ?? LoadUserRecord();

        // Used for the Last Used (Map of) Price Lists control.
        public UserLastUsedDoc UserLastUsedDoc => UserCache._userLastUsedDoc ?? LoadUserLastUsedDoc();

        // xc search options
        [NotNull]
        public XCSearchOptionsDoc XCSearchOptions
        {
            // The final new instance covers a null from LoadXCSearchOptionsDoc, whose return type
            // allows it, so this property never returns null.
            get => UserCache._xcSearchOptionsDoc ?? LoadXCSearchOptionsDoc() ?? new XCSearchOptionsDoc();
        }

        // xc user data
        public XCUserDataDoc XCUserData => UserCache._xcUserDataDoc ?? LoadXCUserDataDoc();

        public bool IsRemoteClientServer => false;

        public bool HasValuations => CoreTables.ProfileMethods.HasAnyValuations;

        #endregion

        #region Public Methods

        /// <summary>
        /// An unlisted type gets Instance scoping, the same style every entry of the initial table
        /// uses.
        /// </summary>
        public static InstanceOrXidEnum InstanceStyleFromUserDataType(UserDataType type)
        {
            if (UserDataTypeToInstanceOrXidEnum.TryGetValue(type, out InstanceOrXidEnum value))
            {
                return value;
            }

            return InstanceOrXidEnum.Instance;
        }

        /// <summary>
        /// Returns null when no record matches or when the stored data can't be turned back into a
        /// doc. FromData's reason is dropped, so callers can't tell the two cases apart.
        /// </summary>
        public static XactDoc? GetUserDataDoc(UserStateBase userState, UserDataType type)
        {
            var userData = userState.CoreTables.UserData;

            InstanceOrXidEnum instanceOrXid = InstanceStyleFromUserDataType(type);
            UserDataData userDataData;
            // Both scope asks for the best-matching record across instance, xid and user code
            // rather than an exact key.
            if (instanceOrXid == InstanceOrXidEnum.Both)
            {
                // find best match instance data
                if (!userData.GetBestMatch(new UserDataFilter(userState.Instance, userState.UserXid, true, userState.UserCode, type, string.Empty), out userDataData))
                {
                    return null;
                }
            }
            else
            {
                // Fields outside the scope are zeroed or emptied. Example: Instance scope with
                // instance 3 and user JSMITH gives the key (3, 0, JSMITH, type, empty); Xid scope
                // with xid 42 gives (0, 42, empty, type, empty).
                int instance = instanceOrXid == InstanceOrXidEnum.Instance ? userState.Instance : 0;
                long xid = instanceOrXid == InstanceOrXidEnum.Xid ? userState.UserXid : 0;
                string userCode = instanceOrXid == InstanceOrXidEnum.Instance ? userState.UserCode : string.Empty;

                if (!userData.Get(new UserDataKey(instance, xid, userCode, type, string.Empty), out userDataData))
                {
                    return null;
                }
            }

            var userDataRecord = new UserDataRecord();
            if (!userDataRecord.FromData(userDataData, out string _))
            {
                return null;
            }

            return userDataRecord.Doc;
        }

        /// <summary>
        /// Builds the key with the same scoping rules as GetUserDataDoc, so a saved doc is found
        /// again by it. It then tells AddOrUpdate whether a record exists and under which key;
        /// existingKey stays null when nothing exists. A doc that can't be converted by ToData
        /// makes this return false, and ToData's reason is dropped.
        /// </summary>
        public static bool AddOrUpdateUserDataDoc(UserStateBase userState, UserDataType type, XactDoc? doc)
        {
            var userData = userState.CoreTables.UserData;

            var instanceOrXid = InstanceStyleFromUserDataType(type);
            int instance = instanceOrXid == InstanceOrXidEnum.Instance ? userState.Instance : 0;
            long xid = instanceOrXid == InstanceOrXidEnum.Xid ? userState.UserXid : 0;
            string userCode = instanceOrXid == InstanceOrXidEnum.Instance ? userState.UserCode : string.Empty;

            UserDataKey recordKey = new UserDataKey(instance, xid, userCode, type, string.Empty);
            UserDataKey? existingKey = null;
            bool exists = false;

            if (instanceOrXid == InstanceOrXidEnum.Both)
            {
                exists = userData.BestMatchExists(new UserDataFilter(userState.Instance, userState.UserXid, true, userState.UserCode, type, string.Empty), out existingKey);
                if (exists)
                {
                    // Using the matched key makes the update overwrite the record the best match
                    // found, rather than adding one under the exact key.
                    recordKey = existingKey;
                }
            }
            else
            {
                // Any count above zero means a record already sits under the exact key.
                exists = userData.Count(recordKey.ToFilter() as UserDataFilter, 1) > 0;
                if (exists)
                {
                    existingKey = recordKey;
                }
            }

            UserDataRecord userDataRecord = new UserDataRecord(new UserData2SelectionItem(recordKey), doc);
            if (!userDataRecord.ToData(out UserDataData userDataData, out string reason))
            {
                return false;
            }

            return userData.AddOrUpdate(exists, existingKey, userDataData);
        }

        /// <summary>
        /// Each AddOrUpdate wrapper binds one UserCache slot to its data type so that it fits the
        /// parameterless function SaveXactDoc takes. Each Save method passes the current doc, its
        /// original slot by reference and a display name.
        /// </summary>
        private bool AddOrUpdateSmartListsDoc()
        {
            return AddOrUpdateUserDataDoc(this, UserDataType.SmartListInfo, UserCache._smartListsDoc);
        }

        protected bool SaveSmartListsDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(UserCache._smartListsDoc, ref UserCache._origSmartListsDoc, AddOrUpdateSmartListsDoc, "SmartLists Doc", out reason);
        }

        private bool AddOrUpdateLastUsedProjectsDoc()
        {
            return AddOrUpdateUserDataDoc(this, UserDataType.LastUsedProjects, UserCache._lastUsedProjectsDoc);
        }

        // called by Control Center
        internal bool SaveLastUsedProjectsDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(UserCache._lastUsedProjectsDoc, ref UserCache._origLastUsedProjectsDoc, AddOrUpdateLastUsedProjectsDoc, "Last Used Projects Doc", out reason);
        }

        private XactDoc? GetUserLastUsedDoc()
        {
            return GetUserDataDoc(this, UserDataType.LastUsed);
        }

        private static UserLastUsedDoc GetDefaultUserLastUsedDoc()
        {
            // Used when no last-used record is stored: the default country is USA.
            return new UserLastUsedDoc
            {
                Country = CountryType.USA
            };
        }

        private bool AddOrUpdateUserLastUsedDoc()
        {
            return AddOrUpdateUserDataDoc(this, UserDataType.LastUsed, UserCache._userLastUsedDoc);
        }

        internal UserLastUsedDoc LoadUserLastUsedDoc()
        {
            return CacheBase.LoadXactDoc(GetUserLastUsedDoc, GetDefaultUserLastUsedDoc, ref UserCache._userLastUsedDoc, ref UserCache._origUserLastUsedDoc);
        }

        // called by Control Center.
        public bool SaveUserLastUsedDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(UserCache._userLastUsedDoc, ref UserCache._origUserLastUsedDoc, AddOrUpdateUserLastUsedDoc, "User Last Used Doc", out reason);
        }

        private bool AddOrUpdateXcoCcSmartListsDoc()
        {
            return AddOrUpdateUserDataDoc(this, UserDataType.XcoCcSlInfo, UserCache._xcoCcSmartListsDoc);
        }

        internal bool SaveXcoCcSmartListsDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(UserCache._xcoCcSmartListsDoc, ref UserCache._origXcoCcSmartListsDoc, AddOrUpdateXcoCcSmartListsDoc, "XactContents Control Center SmartLists Doc", out reason);
        }

        private bool AddOrUpdateXcoEwSmartListsDoc()
        {
            return AddOrUpdateUserDataDoc(this, UserDataType.XcoEwSlInfo, UserCache._xcoEwSmartListsDoc);
        }

        internal bool SaveXcoEwSmartListsDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(UserCache._xcoEwSmartListsDoc, ref UserCache._origXcoEwSmartListsDoc, AddOrUpdateXcoEwSmartListsDoc, "XactContents Estimate Writer SmartLists Doc", out reason);
        }
        
        [CanBeNull]
        private XactDoc? GetXCSearchOptionsDoc()
        {
            return GetUserDataDoc(this, UserDataType.XactContentsSearchOptions);
        }

        [NotNull]
        private static XCSearchOptionsDoc GetDefaultXCSearchOptionsDoc()
        {
            return new XCSearchOptionsDoc();
        }

        private bool AddOrUpdateXCSearchOptionsDoc()
        {
            return AddOrUpdateUserDataDoc(this, UserDataType.XactContentsSearchOptions, UserCache._xcSearchOptionsDoc);
        }

        internal XCSearchOptionsDoc? LoadXCSearchOptionsDoc()
        {
            return CacheBase.LoadXactDoc(GetXCSearchOptionsDoc, GetDefaultXCSearchOptionsDoc, ref UserCache._xcSearchOptionsDoc, ref UserCache._origXCSearchOptionsDoc);
        }

        // called by XactContents.
        internal bool SaveXCSearchOptionsDoc([CanBeNull] out string reason)
        {
            return CacheBase.SaveXactDoc(UserCache._xcSearchOptionsDoc, ref UserCache._origXCSearchOptionsDoc, AddOrUpdateXCSearchOptionsDoc, "XactContents Search Options Doc", out reason);
        }

        private bool AddOrUpdateDialogsDoc()
        {
            return AddOrUpdateUserDataDoc(this, UserDataType.SmartListDialogInfo, UserCache._dialogsDoc);
        }

        // called by Control Center
        internal bool SaveDialogsDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(UserCache._dialogsDoc, ref UserCache._origDialogsDoc, AddOrUpdateDialogsDoc, "Dialogs Doc", out reason);
        }

        private bool AddOrUpdateSL2sDoc()
        {
            return AddOrUpdateUserDataDoc(this, UserDataType.SmartList2Info, UserCache._sL2sDoc);
        }

        // called by Control Center
        internal bool SaveSL2sDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(UserCache._sL2sDoc, ref UserCache._origSL2sDoc, AddOrUpdateSL2sDoc, "SmartList2s Doc", out reason);
        }

        private XactDoc? GetXCUserDataDoc()
        {
            return GetUserDataDoc(this, UserDataType.XactCentralUserData);
        }

        private static XCUserDataDoc GetDefaultXCUserDataDoc()
        {
            return new XCUserDataDoc();
        }

        private bool AddOrUpdateXCUserDataDoc()
        {
            return AddOrUpdateUserDataDoc(this, UserDataType.XactCentralUserData, UserCache._xcUserDataDoc);
        }

        private XCUserDataDoc LoadXCUserDataDoc()
        {
            return CacheBase.LoadXactDoc(GetXCUserDataDoc, GetDefaultXCUserDataDoc, ref UserCache._xcUserDataDoc, ref UserCache._origXCUserDataDoc);
        }

        private bool SaveXCUserDataDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(UserCache._xcUserDataDoc, ref UserCache._origXCUserDataDoc, AddOrUpdateXCUserDataDoc, "XactContents User Data Doc", out reason);
        }

        /// <summary>
        /// There are three outcomes. No user code gives a blank record; a code missing from the
        /// user table gives a new record holding only that code; otherwise the stored record is
        /// used. Every case goes to UserCache.SetUserRecord before returning.
        /// </summary>
        private UserRecord LoadUserRecord()
        {
            UserRecord userRecord;
            string? userCode = UserCache.UserCode;
            if (userCode == null)
            {
                userRecord = new UserRecord();
            }
            else if (!CoreTables.User.Get(userCode, out userRecord))
            {
                // read the settings from the record in memory or a new one if none
                userRecord = new UserRecord { Code = userCode };
            }

            UserCache.SetUserRecord(userRecord);
            return userRecord;
        }

        /// <summary>
        /// Writes only a record that was loaded and no longer equals the original copy. An unread
        /// or unchanged record returns true without touching the table and leaves reason null. An
        /// existing user is updated; otherwise the record is added.
        /// </summary>
        public bool SaveUserRecord(out string reason)
        {
            reason = null!;
            UserRecord? userRecord = UserCache._userRecord;

            if (userRecord != null && !userRecord.Equals(UserCache._origUserRecord))
            {
                IUser user = CoreTables.User;
                // write/update the instance user record.
                if (user.Exists(userCode: UserCache.UserCode)
                    ? !user.Update(UserCache.UserCode, userRecord)
                    : !user.Add(userRecord))
                {
                    reason = $@"Could not save {"User Record"}";
                    return false;
                }

                UserCache.SetUserRecord(userRecord);
            }
            return true;
        }
        
        public static string? UserCodeOverride => _userCodeOverride;

        /// <summary>
        /// Privileges are memoized per application in UserCache, and the dictionary is created on
        /// first use. The company type is not part of the key, so a second call for the same app
        /// with a different company type gets the first call's result from this cache.
        /// </summary>
        internal TestablePrivileges<PrivilegeEnum> GetAppPrivileges(ApplicationEnum app, CompanyTypeEnum companyType)
        {
            AppPrivDictionary<PrivilegeEnum>? privDict = UserCache._privileges;
            if (privDict == null)
            {
                privDict = new AppPrivDictionary<PrivilegeEnum>();
                UserCache._privileges = privDict;
            }

            if (privDict.TryGetValue(app, out TestablePrivileges<PrivilegeEnum>? privs))
            {
                return privs;
            }

            UserRecord userRec = UserRecord;
            
            // The override is only consulted when the app is not yet cached. An override code
            // missing from the user table falls back to this user's record.
            if (!string.IsNullOrEmpty(UserCodeOverride) && CoreTables != null && CoreTables.User.Get(UserCodeOverride, out var userRecordOverride))
            { 
                userRec = userRecordOverride!;
            }
            
            var s = UserStateBasePrivilegeLoader.LoadPrivileges(app, companyType, CoreTables, userRec);
            
            privDict[app] = s;
            return s;
        }

        /// <summary>
        /// Never sets result back to true, so one failure sticks, and each failure reason is
        /// appended followed by a newline. Example: failures A then B leave reason as A, newline,
        /// B, newline.
        /// </summary>
        public static void TrySave([NotNull] SaveFunctionHandler function, ref bool result, ref string reason)
        {
            if (!function(out string failReason))
            {
                result = false;
                reason += $"{failReason}\n";
            }
        }

        // returns false if any part fails write operation.
        public bool Save(bool userData, bool clearAfterSave, out string? reason)
        {
            // Every saver runs even after one fails, so reason can gather several messages; it
            // stays empty when all of them succeed.
            reason = string.Empty;
            bool result = true;

            if (userData)
            {
                TrySave(SaveUserRecord, ref result, ref reason);
                TrySave(SaveSmartListsDoc, ref result, ref reason);
                TrySave(SaveLastUsedProjectsDoc, ref result, ref reason);
                TrySave(SaveUserLastUsedDoc, ref result, ref reason);
                TrySave(SaveDialogsDoc, ref result, ref reason);
                TrySave(SaveSL2sDoc, ref result, ref reason);
                TrySave(SaveXCSearchOptionsDoc, ref result, ref reason);
                TrySave(SaveXCUserDataDoc, ref result, ref reason);
            }
            
            // The two Xco smart-list docs are saved whatever the userData flag says.
            TrySave(SaveXcoCcSmartListsDoc, ref result, ref reason);
            TrySave(SaveXcoEwSmartListsDoc, ref result, ref reason);

            if (clearAfterSave)
            {
                // Runs whether or not the saves succeeded, with the same userData flag.
                Reset(userData);
            }
            return result;
        }

        public void Reset(bool userData)
        {
            UserCache.Reset(userData);
        }

        public void ResetAll()
        {
            Reset(true);
        }

        /// <summary>
        /// The lock default owner is set before SetCaches so that both follow the same code; a null
        /// code is passed through to both.
        /// </summary>
        public void SetUser(string? userCode)
        {
            CoreTables.Locks.DefaultOwner = userCode;

            SetCaches(userCode);
        }
        #endregion
    }
}
