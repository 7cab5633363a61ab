/*
 * Manages the set of core tables for one database and keeps the current profile, instance and base
 * instance in step across every table it has opened. Each table is created the first time its
 * property is read and then kept in a private field. A null field means the table is not open yet,
 * and that decides what the copy constructor copies and what SetupTables reconfigures. Setting
 * Instance looks up the base instance, product and type through a process-wide cache and then sets
 * BaseInstance, so callers set the profile and instance before reading InstanceProduct or
 * InstanceType. UpdateLayout applies one layout version step at a time, sending each step to the
 * tables it alters and returning any failure through an out reason.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Core.Data;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;

namespace Core.Db.Tables
{
    /// <summary>
    ///     Table collection for Jalterel core tables. This namespace and the root namespaces of the other table collections
    ///     are the only namespaces with dependencies on Database that can be used in
    ///     the interface libraries.
    /// </summary>
    [Serializable, DataContract]
    // ReSharper disable once InconsistentNaming
    public class CoreTables : TableManager, ICoreTables
    {
        #region Construction

        /// <summary>
        /// Creates a manager with no tables open yet. The sharedTables object backs Shared,
        /// BaseInstance, Instance and the forwarded tables such as IniFile and InstalledProfile.
        /// The base class receives the name "Core" and the optional database.
        /// </summary>
        public CoreTables(SharedTables sharedTables, Database.Database database = null)
            : base("Core", database)
        {
            _sharedTables = sharedTables;
        }

        /// <summary>
        /// Copies a manager along with a new copy of its shared tables, because passing null makes
        /// the two-argument constructor build a new SharedTables from the source's.
        /// </summary>
        public CoreTables([NotNull] CoreTables manager)
            : this(manager, null)
        {
        }

        /// <summary>
        /// Copies a manager but opens in the copy only the tables already open in the source, and
        /// makes this manager the owner of each copied table.
        /// </summary>
        public CoreTables([NotNull] CoreTables manager, SharedTables sharedTables)
            : base(manager)
        {
            // An explicitly passed sharedTables takes precedence. Otherwise the source's shared
            // tables are copied through the SharedTables copy constructor, and a source without
            // shared tables gives a copy without them.
            _sharedTables = sharedTables ?? (manager._sharedTables == null ? null : new SharedTables(manager._sharedTables));
            // Each Setup call checks the source's backing field directly, so tables never opened
            // in the source stay closed here and are created lazily later. Reading manager.XTable
            // inside each guarded branch only returns the table that already exists.
            SetupBlobFiles(manager);
            SetupBlobPaths(manager);
            SetupGlobalData(manager);
            SetupInstanceData(manager);
            SetupLists(manager);
            SetupLocks(manager);
            SetupNotifications(manager);
            SetupPhase(manager);
            SetupProfile(manager);
            SetupProfileLists(manager);
            SetupRole(manager);
            SetupSketchSymbols(manager);
            SetupUser(manager);
            SetupUserData(manager);
            SetupXpertAlias(manager);
            // The report template tables are copied only when the source has marked them as used.
            // The mark is carried over, so copies of this copy also copy them.
            if (manager._reportMembersUsed)
            {
                SetupReportTemplate(manager);
                SetupReportTemplateDoc(manager);
                _reportMembersUsed = true;
            }

            // Do not set Profile and Instance here, leave these at their default (null and -1) and instead set BaseInstance
            // now, and Profile and Instance the first time they are used but after they are set by the calling library (for
            // example, Interview). This way, if the calling library only changes these properties, especially Layout, for
            // example when decrypting a report, the database and table layouts are correct (Layout is passed to the database
            // when the database and tables are initialized). Though this is a bit more work, we must do this because the
            // selected profile and instance could change lower in the call hierarchy.
            _profileCode = manager._profileCode;
            // A product of zero means not yet deduced, so copying the deduced product and type
            // means InstanceProduct and InstanceType on the copy do not repeat a lookup the source
            // already made.
            _instanceProduct = manager._instanceProduct;
            _instanceType = manager._instanceType;

            // The changing handlers are shared with the source, not duplicated, so instance and
            // profile changes on the copy notify the same subscribers as the source.
            _instanceChanging = manager._instanceChanging;
            _profileChanging = manager._profileChanging;
        }

        /// <summary>
        /// Exposes the one-argument copy constructor through ICoreTables, so the result gets its
        /// own copy of the shared tables.
        /// </summary>
        public ICoreTables ConstructICopy()
        {
            return new CoreTables(this);
        }

        /// <summary>
        /// This method and the other Setup helpers follow one pattern: if the source's table is
        /// open, build a copy from it and set its CoreTables to this manager instead of the source.
        /// </summary>
        private void SetupBlobFiles([NotNull] CoreTables manager)
        {
            if (manager._blobFiles != null)
                _blobFiles = new BlobFiles(manager.BlobFilesTable) { CoreTables = this };
        }

        private void SetupBlobPaths([NotNull] CoreTables manager)
        {
            if (manager._blobPaths != null)
                _blobPaths = new BlobPaths(manager.BlobPathsTable) { CoreTables = this };
        }

        private void SetupGlobalData([NotNull] CoreTables manager)
        {
            if (manager._globalData != null)
                _globalData = new GlobalData(manager.GlobalDataTable) { CoreTables = this };
        }

        private void SetupInstanceData([NotNull] CoreTables manager)
        {
            if (manager._instanceData != null)
                _instanceData = new InstanceData(manager.InstanceDataTable) { CoreTables = this };
        }

        private void SetupLists([NotNull] CoreTables manager)
        {
            if (manager._lists != null)
                _lists = new Lists(manager.ListsTable) { CoreTables = this };
        }

        private void SetupLocks([NotNull] CoreTables manager)
        {
            if (manager._locks != null)
                _locks = new Locks(manager.LocksTable) { CoreTables = this };
        }

        private void SetupNotifications([NotNull] CoreTables manager)
        {
            if (manager._notifications != null)
                _notifications = new Notifications(manager.NotificationsTable) { CoreTables = this };
        }

        private void SetupPhase([NotNull] CoreTables manager)
        {
            if (manager._phase != null)
                _phase = new Phase(manager.PhaseTable) { CoreTables = this };
        }

        private void SetupProfile([NotNull] CoreTables manager)
        {
            if (manager._profile != null)
                _profile = new Profile(manager.ProfileTable) { CoreTables = this };
        }

        private void SetupProfileLists([NotNull] CoreTables manager)
        {
            if (manager._profileLists != null)
                _profileLists = new ProfileLists(manager.ProfileListsTable) { CoreTables = this };
        }

        /// <summary>
        /// NoInlining keeps this helper and SetupReportTemplateDoc as separate methods at run time.
        /// They are reached only when the source has used its report template tables.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupReportTemplate([NotNull] CoreTables manager)
        {
            if (manager._reportTemplate != null)
                _reportTemplate = new ReportTemplate(manager.ReportTemplateTable) { CoreTables = this };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupReportTemplateDoc([NotNull] CoreTables manager)
        {
            if (manager._reportTemplateDoc != null)
                _reportTemplateDoc = new ReportTemplateDoc(manager.ReportTemplateDocTable) { CoreTables = this };
        }

        private void SetupRole([NotNull] CoreTables manager)
        {
            if (manager._role != null)
                _role = new Role(manager.RoleTable) { CoreTables = this };
        }

        private void SetupSketchSymbols([NotNull] CoreTables manager)
        {
            if (manager._sketchSymbols != null)
                _sketchSymbols = new SketchSymbols(manager.SketchSymbolsTable) { CoreTables = this };
        }

        private void SetupUser([NotNull] CoreTables manager)
        {
            if (manager._user != null)
                _user = new User(manager.UserTable) { CoreTables = this };
        }

        private void SetupUserData([NotNull] CoreTables manager)
        {
            if (manager._userData != null)
                _userData = new UserData(manager.UserDataTable) { CoreTables = this };
        }

        private void SetupXpertAlias([NotNull] CoreTables manager)
        {
            if (manager._xpertAlias != null)
                _xpertAlias = new XpertAlias(manager.XpertAliasTable) { CoreTables = this };
        }

        /// <summary>
        /// Pushes the current profile code, instance and base instance into a table according to
        /// the table types it derives from. Each check is separate, so a table matching several
        /// types receives every matching value, and a table matching none is left unchanged.
        /// </summary>
        public void Setup([NotNull] Table table)
        {
            if (table is ProfileTable)
                ((ProfileTable)table).Profile = ProfileCode;
            if (table is BaseInstanceProfileTable)
                ((BaseInstanceProfileTable)table).Profile = ProfileCode;
            if (table is InstanceTable)
                ((InstanceTable)table).Instance = Instance;
            if (table is BaseInstanceTable)
                ((BaseInstanceTable)table).BaseInstance = BaseInstance;
        }

        #endregion Construction

        #region Tables

        /// <summary>
        /// Builds the table list used by the base class. With onlyOpenedTables true, only tables
        /// whose backing field is set are included. With false, every table property is read, which
        /// opens every table.
        /// </summary>
        protected override List<Table> InitTableArray(string[] subset, bool onlyOpenedTables)
        {
            // The subset names are copied into a list for AddTable, and a null subset stays null.
            var set = (subset == null ? null : new List<string>(subset));
            var t = new List<Table>();
            if (!onlyOpenedTables || _blobFiles != null)
                AddTable(t, BlobFilesTable, set);
            if (!onlyOpenedTables || _blobPaths != null)
                AddTable(t, BlobPathsTable, set);
            if (!onlyOpenedTables || _globalData != null)
                AddTable(t, GlobalDataTable, set);
            if (!onlyOpenedTables || _instanceData != null)
                AddTable(t, InstanceDataTable, set);
            if (!onlyOpenedTables || _lists != null)
                AddTable(t, ListsTable, set);
            if (!onlyOpenedTables || _locks != null)
                AddTable(t, LocksTable, set);
            if (!onlyOpenedTables || _notifications != null)
                AddTable(t, NotificationsTable, set);
            if (!onlyOpenedTables || _phase != null)
                AddTable(t, PhaseTable, set);
            if (!onlyOpenedTables || _profile != null)
                AddTable(t, ProfileTable, set);
            if (!onlyOpenedTables || _profileLists != null)
                AddTable(t, ProfileListsTable, set);
            // Reading ReportTemplateDocTable or ReportTemplateTable here also sets
            // _reportMembersUsed. A full list with onlyOpenedTables false therefore marks the
            // report tables as used for later copies.
            if (!onlyOpenedTables || _reportTemplateDoc != null)
                AddTable(t, ReportTemplateDocTable, set);
            if (!onlyOpenedTables || _reportTemplate != null)
                AddTable(t, ReportTemplateTable, set);
            if (!onlyOpenedTables || _role != null)
                AddTable(t, RoleTable, set);
            if (!onlyOpenedTables || _user != null)
                AddTable(t, UserTable, set);
            if (!onlyOpenedTables || _userData != null)
                AddTable(t, UserDataTable, set);
            if (!onlyOpenedTables || _xpertAlias != null)
                AddTable(t, XpertAliasTable, set);
            if (!onlyOpenedTables || _sketchSymbols != null)
                AddTable(t, SketchSymbolsTable, set);
            return t;
        }

        /// <summary>
        ///     May not include all tables if not all are open, which is unlikely to occur.
        /// </summary>
        public ITable[] GetAllTables()
        {
            // Each interface property reads its table getter, which opens any table not yet open.
            // The array is filled with lazily created tables, and reading it also marks the report
            // template tables as used.
            return new ITable[]
                {
                    this.BlobPaths, this.BlobFiles, this.GlobalData, this.InstanceData, this.Lists, this.Locks,
                    this.Notifications, this.Phase, this.Profile, this.ProfileLists, this.ReportTemplateDoc, this.ReportTemplate,
                    this.Role, this.User, this.UserData, this.XpertAlias, this.SketchSymbols
                };
        }

        #endregion Tables

        #region IProfileRecords

        /// <summary>
        ///     Installed profiles joined in memory with the profile table for the central database or directory, in which case
        ///     excludeSystem and excludeExpired are ignored.
        /// </summary>
        public IEnumerable<JoinedProfileRecord> GetInstalledProfileRecs(ApplicationEnum app, bool excludeSystem,
                                                                        bool excludeExpired, bool excludeDisallowedVersions = true)
        {
            // The join is done by the shared InstalledProfile table, with this manager's Profile
            // table as the other side of the join.
            return InstalledProfileTable.GetJoin(Profile, app, excludeSystem, excludeExpired, excludeDisallowedVersions);
        }

        /// <summary>
        ///     If Installed profiles for the current application only in alphabetical order by code. Fields with value been
        ///     removed set to been empty.
        /// </summary>
        /// <returns>[NotNull]</returns>
        [NotNull]
        public string[] GetValidProfiles()
        {
            return InstalledProfileTable.GetValidProfiles(Profile);
        }

        /// <summary>
        ///     For the current profile and application, the installed profiles and associated profile information joined in
        ///     memory, in alphabetical order by code. Fields with value been
        ///     removed set to been empty.
        /// </summary>
        /// <returns>[NotNull]</returns>
        public IEnumerable<JoinedProfileRecord> GetValidProfileRecs()
        {
            return InstalledProfileTable.GetValidProfileRecs(Profile, true);
        }

        public void GetInstalledProfileRecsAsync(ApplicationEnum app, bool excludeSystem, bool excludeExpired,
                                                 Action<ObservableCollection<JoinedProfileRecord>> onComplete)
        {
            // Keeps the default of excluding disallowed versions, matching the optional parameter
            // of the synchronous GetInstalledProfileRecs.
            GetInstalledProfileRecsAsync(app, excludeSystem, excludeExpired, true, onComplete);
        }

        public void GetInstalledProfileRecsAsync(ApplicationEnum app, bool excludeSystem, bool excludeExpired, bool excludeDisallowedVersions,
                                                 Action<ObservableCollection<JoinedProfileRecord>> onComplete)
        {
            // The result arrives through onComplete instead of a return value, so the collection
            // is not available when this method returns.
            InstalledProfile.GetJoinAsync(Profile, app, excludeSystem, excludeExpired, excludeDisallowedVersions, onComplete);
        }

        #endregion IProfileRecords ITables

        #region Instance

        /// <summary>
        ///     Must always be set to the proper value, including setting it to the current instance's value manually, if the
        ///     instance is changed, otherwise InstanceProduct and InstanceType are wrong.
        /// </summary>
        public int BaseInstance
        {
            // The value is stored in the shared tables object, so every CoreTables built on the
            // same SharedTables instance sees the same base instance.
            get { return Shared.BaseInstance; }
            set
            {
                Shared.BaseInstance = value;
                // Tables are reconfigured only when the value differs from the last one pushed.
                // _lastSetupBaseInstance starts at -1, so the first set of any other value, for
                // example 0, runs SetupTables.
                if (_lastSetupBaseInstance != value)
                {
                    SetupTables();
                    _lastSetupBaseInstance = value;
                }
            }
        }

        /// <summary>
        ///     Instance must be set on InstanceTable objects or else calling GetNextId or GetCount will fail on the first
        ///     table used with that instance.
        /// </summary>
        public int Instance
        {
            get { return Shared.Instance; }
            set
            {
                // The changing event fires before the shared value changes and carries the old and
                // new instance. It fires only when the value really differs and a handler is
                // attached.
                if (Instance != value && _instanceChanging != null)
                    _instanceChanging(this, new InstanceChangingEventArgs(Shared.Instance, value));
                Shared.Instance = value;
                // Uses the same guard as BaseInstance: open tables receive the new instance only
                // when it differs from the last value pushed, starting from -1.
                if (_lastSetupInstance != value)
                {
                    SetupTables();
                    _lastSetupInstance = value;
                }
                // Runs even when the instance is unchanged, refreshing the base instance, product
                // and type. Setting BaseInstance inside it can run SetupTables a second time.
                InstanceChanged();
            }
        }

        /// <summary>
        ///     The product for the specified instance, or DB for Online.
        /// </summary>
        public BuildProductEnum InstanceProduct
        {
            get
            {
                // A zero product means the instance lookup has not run yet, so InstanceChanged
                // runs here on demand for the current Instance.
                if (_instanceProduct == 0) // if not yet deduced
                    InstanceChanged();
                // If the product is still zero after the lookup, the build's own product is
                // returned.
                return _instanceProduct != 0
                           ? _instanceProduct
                           : BuildType.Product;
            }
        }

        /// <summary>
        ///     The type for the specified instance, or New for Online.
        ///     Instance must be set before accessing this property or else it may be incorrect.
        /// </summary>
        public InstanceType InstanceType
        {
            get
            {
                // When BuildType.Online is zero and the type is still NONE, New is returned.
                // Otherwise the stored type is returned as it is, without the lookup that
                // InstanceProduct runs.
                return BuildType.Online == 0 && _instanceType == InstanceType.NONE
                           ? InstanceType.New
                           : _instanceType;
            }
        }

        public string Identity { get { return Database.Identity; } }

        /// <summary>
        /// Resolves the base instance, product and type for the current Instance. The instance data
        /// table is read only on the first request for each instance number.
        /// </summary>
        private void InstanceChanged()
        {
            InstanceInfo instanceInfo;
            // The cache is static, so every CoreTables in the process shares it, and access is
            // guarded by locking on the dictionary itself. ClearInstanceCache must be called
            // before changed instance data can be read again.
            lock (_instanceInfoCache)
            {
                if (!_instanceInfoCache.TryGetValue(Instance, out instanceInfo))
                {
                    int baseInstance;
                    BuildProductEnum instanceProduct;
                    InstanceType instanceType;
                    GetInstanceInfo(Instance, InstanceDataTable, out baseInstance, out instanceProduct, out instanceType);
                    instanceInfo = new InstanceInfo(baseInstance, instanceProduct, instanceType);
                    // Only the first result for each instance is stored. Later calls for that
                    // instance reuse it until the cache is cleared.
                    _instanceInfoCache.Add(Instance, instanceInfo);
                }
            }
            // Assigning through the property rather than the field sends the base instance to the
            // open tables when it differs.
            BaseInstance = instanceInfo.BaseInstance;
            SetInstanceProductAndType(instanceInfo.InstanceProduct, instanceInfo.InstanceType);
        }

        public void ClearInstanceCache()
        {
            lock (_instanceInfoCache)
            {
                _instanceInfoCache.Clear();
            }
        }

        /// <summary>
        /// Reads instance information for any instance number by pointing the given table at that
        /// instance only for the length of the lookup.
        /// </summary>
        public static void GetInstanceInfo(int instance, InstanceData instanceDataTable, out int baseInstance,
                                           out BuildProductEnum instanceProduct, out InstanceType instanceType)
        {
            // The table's current instance is saved so it can be restored after the lookup.
            var instanceSave = instanceDataTable.Instance;
            instanceDataTable.Instance = instance;
            try
            {
                CoreState.GetInstanceInfo(instanceDataTable, out baseInstance, out instanceProduct, out instanceType);
            }
            finally
            {
                // Restored in finally so the table returns to its previous instance even if the
                // lookup throws.
                instanceDataTable.Instance = instanceSave;
            }
        }

        /// <summary>
        /// Stores the values without touching any table or the cache. A later Instance set or
        /// InstanceChanged call overwrites them.
        /// </summary>
        public void SetInstanceProductAndType(BuildProductEnum instanceProduct, InstanceType instanceType)
        {
            _instanceProduct = instanceProduct;
            _instanceType = instanceType;
        }

        private void SetupTables()
        {
            // Passing a null subset and true for onlyOpenedTables limits this to tables already
            // open, so it never creates a table.
            foreach (Table o in InitTableArray(null, true))
                if (o != null)
                    Setup(o);
        }

        #endregion Instance

        #region Profile

        /// <summary>
        ///     ProfileCode to use. If not set, this instance cannot be used until it is, null is ok.
        /// </summary>
        public string ProfileCode
        {
            get { return _profileCode; }
            set { SetProfile(value); }
        }

        public void SetProfile([CanBeNull] string profileCode)
        {
            // Raises the profile changing event before the change, with the old and new code. It
            // fires only when the code really changes and a handler is attached.
            if (ProfileCode != profileCode && _profileChanging != null)
                _profileChanging(this, new ProfileChangingEventArgs(_profileCode, profileCode));
            _profileCode = profileCode;
            // _lastSetupProfile starts as "-1", so the first call with any other code, including
            // null, pushes the profile into the open tables. After that, tables are updated only
            // when the code changes.
            if (_lastSetupProfile != profileCode)
            {
                SetupTables();
                _lastSetupProfile = profileCode;
            }
        }

        #endregion Profile

        #region Tables

        public ISharedTables Shared { get { return _sharedTables; } }

        public override TableManager[] TableManagerArray
        {
            get
            {
                var list = new List<TableManager>();
                // The shared tables' managers come first and this manager is added last. A null
                // array from the shared tables adds nothing.
                var tableManagerArray = _sharedTables.TableManagerArray;
                if (tableManagerArray != null)
                    list.AddRange(tableManagerArray);
                list.Add(this);
                return list.ToArray();
            }
        }

        public ProfileMethods ProfileMethods
        {
            // Created on first use and kept for the life of this manager.
            get { return _profileMethods ?? (_profileMethods = new ProfileMethods(this)); }
        }

        internal IdentityListsCache ListsCache
        {
            // When BuildType.Online equals BuildOnlineEnum.Yes, each manager uses its own lists
            // cache. Otherwise every manager in the process shares the static one.
            get { return BuildType.Online == BuildOnlineEnum.Yes ? _listsCache1 : _listsCache; }
        }

        internal IdentityProfileItemCache ProfileCache
        {
            // Makes the same choice as ListsCache, between this manager's profile cache and the
            // static one.
            get { return BuildType.Online == BuildOnlineEnum.Yes ? _profileCache1 : _profileCache; }
        }

        /// <summary>
        /// Backing field of ProfileCode. The copy constructor copies it directly, without raising
        /// the changing event or running SetupTables.
        /// </summary>
        private string _profileCode;
        /// <summary>
        /// Zero means not yet deduced, which makes InstanceProduct run the instance lookup.
        /// </summary>
        private BuildProductEnum _instanceProduct;
        /// <summary>
        /// Stays NONE until a lookup or SetInstanceProductAndType sets it. InstanceType turns NONE
        /// into New when BuildType.Online is zero.
        /// </summary>
        private InstanceType _instanceType = InstanceType.NONE;
        private readonly SharedTables _sharedTables;
        private ProfileMethods _profileMethods;
        private readonly IdentityListsCache _listsCache1 = new IdentityListsCache();
        private readonly IdentityProfileItemCache _profileCache1 = new IdentityProfileItemCache();
        /// <summary>
        /// Raised by the Instance and ProfileCode setters before a change. The copy constructor
        /// shares them with copies.
        /// </summary>
        private CoreTablesDelegates.InstanceChangingHandler _instanceChanging;
        private CoreTablesDelegates.ProfileChangingHandler _profileChanging;
        /// <summary>
        /// These fields hold the last values pushed into the open tables. The initial -1 and "-1"
        /// make the first real assignment run SetupTables.
        /// </summary>
        private int _lastSetupBaseInstance = -1;
        private int _lastSetupInstance = -1;
        private string _lastSetupProfile = "-1";

        /// <summary>
        /// Static caches shared by every manager. ListsCache and ProfileCache choose between these
        /// and the per-manager ones based on the build type.
        /// </summary>
        private static readonly IdentityListsCache _listsCache = new IdentityListsCache();
        private static readonly IdentityProfileItemCache _profileCache = new IdentityProfileItemCache();
        /// <summary>
        /// Maps an instance number to its base instance, product and type. InstanceChanged fills it
        /// and ClearInstanceCache empties it.
        /// </summary>
        private static readonly Dictionary<int, InstanceInfo> _instanceInfoCache = new Dictionary<int, InstanceInfo>();

        /// <summary>
        /// Set once when the type is initialized, from BuildType.Online: 36 when it is zero, 2
        /// otherwise. As a public static field it can be reassigned at run time.
        /// </summary>
        public static int dbLengthProfile = BuildType.Online == 0 ? 36 : 2;
        /// <summary>
        /// True exactly when BuildType.Online is nonzero, the opposite condition from the length of
        /// 36 above.
        /// </summary>
        public static bool dbFixedProfileLength = BuildType.Online != 0;

        #region Tables access properties, effectively defining the set of table member variables

        /// <summary>
        /// A null field means the table is not open. The copy constructor, InitTableArray with
        /// onlyOpenedTables and SetupTables all depend on this.
        /// </summary>
        private BlobFiles _blobFiles;
        private BlobPaths _blobPaths;
        private GlobalData _globalData;
        private InstanceData _instanceData;
        private Lists _lists;
        private Locks _locks;
        private Notifications _notifications;
        private Phase _phase;
        private Profile _profile;
        private ProfileLists _profileLists;
        private ReportTemplate _reportTemplate;
        private ReportTemplateDoc _reportTemplateDoc;
        /// <summary>
        /// Set whenever either report template getter is read. The copy constructor copies the
        /// report template tables only when it is set.
        /// </summary>
        private bool _reportMembersUsed;
        private Role _role;
        private User _user;
        private UserData _userData;
        private XpertAlias _xpertAlias;
        private SketchSymbols _sketchSymbols;

        [NotNull] public BlobFiles BlobFilesTable
        {
            // Each getter below opens its table on first access against this manager's database,
            // passing this manager as owner, and keeps it for later reads.
            get { return _blobFiles ?? (_blobFiles = new BlobFiles(_database, null, this)); }
        }

        [NotNull] public BlobPaths BlobPathsTable
        {
            get { return _blobPaths ?? (_blobPaths = new BlobPaths(_database, null, this)); }
        }

        [NotNull] public GlobalData GlobalDataTable
        {
            get { return _globalData ?? (_globalData = new GlobalData(_database, null, this)); }
        }

        [NotNull] public InstanceData InstanceDataTable
        {
            get { return _instanceData ?? (_instanceData = new InstanceData(_database, null, this)); }
        }

        [NotNull] public IniFile IniFileTable
        {
            // Forwarded to the shared tables instead of stored here. This getter and the other
            // shared-table getters are not part of InitTableArray and are not copied field by
            // field.
            get { return _sharedTables.IniFileTable; }
        }

        [NotNull] public InstalledProfile InstalledProfileTable
        {
            get { return _sharedTables.InstalledProfileTable; }
        }

        [NotNull] public Lists ListsTable
        {
            get { return _lists ?? (_lists = new Lists(_database, null, this)); }
        }

        [NotNull] public Locks LocksTable
        {
            get { return _locks ?? (_locks = new Locks(_database, null, this)); }
        }

        [NotNull] public Notifications NotificationsTable
        {
            get { return _notifications ?? (_notifications = new Notifications(_database, null, this)); }
        }

        [NotNull] public Phase PhaseTable
        {
            get { return _phase ?? (_phase = new Phase(_database, null, this)); }
        }

        [NotNull] public Profile ProfileTable
        {
            get { return _profile ?? (_profile = new Profile(_database, null, this)); }
        }

        [NotNull] public ProfileLists ProfileListsTable
        {
            get { return _profileLists ?? (_profileLists = new ProfileLists(_database, null, this)); }
        }

        [NotNull] public ReportTemplateDoc ReportTemplateDocTable
        {
            get
            {
                // Unlike the other getters, this one and ReportTemplateTable set
                // _reportMembersUsed on every read, even when the table already exists.
                var tm = (_reportTemplateDoc ?? (_reportTemplateDoc = new ReportTemplateDoc(_database, null, this)));
                _reportMembersUsed = true;
                return tm;
            }
        }

        [NotNull] public ReportTemplate ReportTemplateTable
        {
            get
            {
                var tm = _reportTemplate ?? (_reportTemplate = new ReportTemplate(_database, null, this));
                _reportMembersUsed = true;
                return tm;
            }
        }

        [NotNull] public Role RoleTable
        {
            get { return _role ?? (_role = new Role(_database, null, this)); }
        }

        [NotNull] public SharedProfile SharedProfileTable
        {
            get { return _sharedTables.SharedProfileTable; }
        }

        [NotNull] public User UserTable
        {
            get { return _user ?? (_user = new User(_database, null, this)); }
        }

        [NotNull] public UserData UserDataTable
        {
            get { return _userData ?? (_userData = new UserData(_database, null, this)); }
        }

        [NotNull] public XpertAlias XpertAliasTable
        {
            get { return _xpertAlias ?? (_xpertAlias = new XpertAlias(_database, null, this)); }
        }

        [NotNull] public SketchSymbols SketchSymbolsTable
        {
            get { return _sketchSymbols ?? (_sketchSymbols = new SketchSymbols(_database, null, this)); }
        }

        /// <summary>
        /// Interface views over the concrete getters, so reading any of them opens the table just
        /// as the matching Table property does.
        /// </summary>
        [NotNull] public IBlobFiles BlobFiles { get { return BlobFilesTable; } }
        [NotNull] public IBlobPaths BlobPaths { get { return BlobPathsTable; } }
        [NotNull] public IGlobalData GlobalData { get { return GlobalDataTable; } }
        [NotNull] public IInstanceData InstanceData { get { return InstanceDataTable; } }
        [NotNull] public IIniFile IniFile { get { return IniFileTable; } }
        [NotNull] public IInstalledProfile InstalledProfile { get { return InstalledProfileTable; } }
        [NotNull] public ILists Lists { get { return ListsTable; } }
        [NotNull] public ILocks Locks { get { return LocksTable; } }
        [NotNull] public INotifications Notifications { get { return NotificationsTable; } }
        [NotNull] public IPhase Phase { get { return PhaseTable; } }
        [NotNull] public IProfile Profile { get { return ProfileTable; } }
        [NotNull] public IProfileLists ProfileLists { get { return ProfileListsTable; } }
        [NotNull] public IReportTemplateDoc ReportTemplateDoc { get { return ReportTemplateDocTable; } }
        [NotNull] public IReportTemplate ReportTemplate { get { return ReportTemplateTable; } }
        [NotNull] public IRole Role { get { return RoleTable; } }
        [NotNull] public IUser User { get { return UserTable; } }
        [NotNull] public IUserData UserData { get { return UserDataTable; } }
        [NotNull] public IXpertAlias XpertAlias { get { return XpertAliasTable; } }
        [NotNull] public ISketchSymbols SketchSymbols { get { return SketchSymbolsTable; } }

        #endregion Tables access properties, effectively defining the set of table member variables
        #endregion Tables

        #region DatabaseVersionTable

        /// <summary>
        /// Starts null and is read and replaced by the base class through the get and set overrides
        /// below.
        /// </summary>
        public DatabaseVersionDictionary DatabaseVersionDictionary;

        protected override ISharedLocks GetSharedLocksTable()
        {
            // Returns a copy of the shared locks table built with argument 0. If the copy does not
            // implement ISharedLocks, the as cast gives null.
            return ((Shared.SharedLocks).ConstructICopy(0) as ISharedLocks);
        }

        protected override DatabaseVersionDictionary GetDatabaseVersionDictionary()
        {
            return DatabaseVersionDictionary;
        }

        protected override void SetDatabaseVersionDictionary(DatabaseVersionDictionary dictionary)
        {
            DatabaseVersionDictionary = dictionary;
        }

        protected override VersionTableGetSelectionItemsHandler GetVersionTableGetSelectionItemsFunction()
        {
            // Gives the base class the methods that read and write the database version entries in
            // global data.
            return VersionTableGetSelectionItems;
        }

        protected override VersionTableUpdateHandler GetVersionTableUpdateFunction()
        {
            return VersionTableAddOrUpdate;
        }

        #endregion DatabaseVersionTable

        #region Layout Functions

        /// <summary>
        /// Returned as this application's layout version. UpdateLayout has a case for every step
        /// from 6 to 63, and any other step goes to its default case, except steps below 6 when
        /// BuildType.Online is zero.
        /// </summary>
        public override int AppLayoutVersion { get { return 64; } }

        public GlobalData GetZeroInstanceGlobalDataTable()
        {
            // Works on a copy so the base instance of this manager's own GlobalData table stays
            // unchanged while the copy is set to base instance 0.
            var copy = (GlobalDataTable.ConstructCopy() as GlobalData);
            copy.BaseInstance = 0;
            return copy;
        }

        public bool VersionTableGetSelectionItems(out List<DatabaseVersionSelectionItem> items, out string reason)
        {
            items = null;
            // Database version entries are always read at base instance 0, whatever instance this
            // manager is on.
            var list = GetZeroInstanceGlobalDataTable().GetSelectionItems(GlobalDataType.DatabaseVersion);
            // A null list fails with a reason. An empty list succeeds with an empty items list.
            if (list == null)
            {
                reason = Core.Data.Res.RS.COULD_NOT_GET_TYPE_CODE(GlobalDataType.DatabaseVersion, "<all>");
                return false;
            }
            items = new List<DatabaseVersionSelectionItem>();
            foreach (var item in list)
                items.Add(new DatabaseVersionSelectionItem { Code = item.Code, Desc = item.Desc });
            reason = null;
            return true;
        }

        public bool VersionTableAddOrUpdate(string code, int version, out string reason)
        {
            // Writes one code and version pair into global data at base instance 0. On failure,
            // the reason names the code.
            if (!GetZeroInstanceGlobalDataTable().AddOrUpdateDatabaseVersion(code, version))
            {
                reason = Core.Data.Res.RS.COULD_NOT_MODIFY_TYPE_CODE(GlobalDataType.DatabaseVersion, code);
                return false;
            }
            reason = null;
            return true;
        }

        public override bool UpdateLayout(int layoutVersion, bool updateLayout, List<string> descriptionsOnly, out string reason,
                                          [CanBeNull] List<string> warnings)
        {
            // When BuildType.Online is zero, steps below 6 succeed without doing anything.
            // Otherwise they fall through to the default case and fail.
            if (layoutVersion < 6 && BuildType.Online == 0)
            {
                reason = null;
                return true;
            }
            switch (layoutVersion)
            {
                case 6: // ReportTemplate.Format
                    if (!ReportTemplate.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                // These steps alter no core table and succeed without doing anything.
                case 7:
                case 9:
                case 10:
                case 12:
                case 13:
                case 14:
                case 27:
                case 34:
                case 39:
                case 41:
                case 48:
                case 50:
                    break;

                case 8: // Role.Estimate
                    if (!Role.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 11: // InstanceData.SoftwareVersion
                    if (!InstanceDataTable.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 15:
                    if (!Role.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 16:
                    if (!User.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 17:
                    if (!Role.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 18:
                    if (!User.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 19:
                    if (!InstanceData.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 20:
                    if (!User.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    // Step 20 alters two tables in order: User first, then UserData. UserData is
                    // not reached if User fails.
                    if (!UserData.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 21:
                    // BillingData has no field or getter in this manager. A new instance is built
                    // just for this step and for step 44, so it never appears in InitTableArray
                    // and is never copied.
                    if (!new BillingData(_database, null, this).UpdateLayout(layoutVersion, updateLayout, descriptionsOnly,
                                                                             out reason))
                        return false;
                    break;

                case 22:
                    if (!InstanceData.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 23:
                    if (!Role.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 24:
                    if (!GlobalData.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 25:
                    if (!ReportTemplate.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 26:
                    if (!Role.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 28:
                    if (!Role.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 29:
                    if (!User.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 30:
                    if (!User.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 31:
                    if (!SketchSymbols.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 32:
                    if (!User.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 33:
                    if (!Role.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 35:
                    if (!Locks.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 36:
                    // Step 36 adds last-updated columns to every table of this manager instead of
                    // calling one table.
                    if (!AddLastUpdatedColumns(layoutVersion, updateLayout, descriptionsOnly, this, out reason))
                        return false;
                    break;

                case 37:
                    if (!Role.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 38:
                    if (!Role.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 40: // InstanceData.DesignHomeProduct
                    // Step 40 updates five tables in order: GlobalData, InstanceData, Lists,
                    // ProfileLists, UserData. If Lists fails, GlobalData and InstanceData have
                    // already been updated and the step returns false with the reason from Lists.
                    if (!GlobalData.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    if (!InstanceData.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    if (!Lists.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    if (!ProfileLists.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    if (!UserData.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 42:
                    if (!User.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 43: // Notifications.Time
                    if (!Notifications.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 44: // BillingData.Time
                    if (!new BillingData(_database, null, this).UpdateLayout(layoutVersion, updateLayout, descriptionsOnly,
                                                                             out reason))
                        return false;
                    break;

                case 45: // BlobFiles.MajorVersion
                    if (!BlobFiles.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 46: // Locks for user access
                    if (!Locks.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 47:
                    if (!User.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 49: // Notifications.NotificationType
                    if (!Notifications.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 51:
                    if (!User.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 52: // InstanceData.ServerLayoutVersion
                    if (!InstanceData.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 53: // ProfileLists foreign key indexes
                    if (!ProfileLists.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 54:
                    if (!User.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 55: // AppData.DisplayToolTips
                    if (!UserData.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 56: // PasswordConfirm
                    if (!User.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 57:
                    if (!InstanceData.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 58:
                    if (!Role.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 59:
                    if (!UserData.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 60:
                    // Runs only when updateLayout is true; with false the step succeeds and
                    // records no descriptions. Each tuple pairs a table with the index of the
                    // column to widen: column 2 of Role and column 1 of ProfileLists.
                    if (updateLayout && !IncreaseProfileColumnLengths(new[] {
                        new Tuple<Table, int>(RoleTable, 2),
                        new Tuple<Table, int>(ProfileListsTable, 1)
                    }, descriptionsOnly, out reason))
                        return false;
                    break;

                case 61:
                    if (!InstanceData.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 62:
                    // In both step 62 and step 63, BlobPaths is updated before BlobFiles.
                    if (!BlobPaths.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    if (!BlobFiles.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                case 63:
                    if (!BlobPaths.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    if (!BlobFiles.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                default:
                    // Any step without a case, such as 64, fails here.
                    reason = "Layout mismatch in code";
                    return false;
            }
            // Reached only after every call for the step has succeeded.
            reason = null;
            return true;
        }

        /// <remarks>
        ///     Before calling, conditionally ensure the profile column is Profile.MaxCodeChars long and also, if Xpert, that
        ///     Profile.VersionList is Profile.BoolLength long.
        /// </remarks>
        public static bool IncreaseProfileColumnLengths(IEnumerable<Tuple<Table, int>> tableTuples, List<string> descriptionsOnly,
                                                        out string reason)
        {
            // Stops at the first tuple that fails, and tables earlier in the sequence stay
            // changed.
            foreach (var tt in tableTuples)
                if (!IncreaseProfileColumnLength(tt.Item1, tt.Item2, descriptionsOnly, out reason))
                    return false;
            reason = null;
            return true;
        }

        /// <summary>
        /// Widens one column by dropping the indexes that contain it, altering the column, and
        /// recreating those same indexes. When descriptionsOnly is set, it only records what it
        /// would do.
        /// </summary>
        private static bool IncreaseProfileColumnLength(Table table, int columnIndex, List<string> descriptionsOnly, out string reason)
        {
            // When BuildType.Online is nonzero, nothing is done and the call succeeds.
            if (BuildType.Online != 0)
            {
                reason = null;
                return true;
            }
            var column = table.Layout.Columns[columnIndex];
            var indexes = table.Layout.Indexes;
            // ReSharper disable once PossibleNullReferenceException
            var indexList = new List<int>();
            // Collects the position of every index that contains the column, compared by
            // reference. The break adds each index only once even if it lists the column twice.
            // For example, a column used in indexes 0 and 2 gives [0, 2].
            for (var iIndex = 0; iIndex < indexes.Length; iIndex++)
            {
                foreach (var c in indexes[iIndex].Columns)
                    if (c == column)
                    {
                        indexList.Add(iIndex);
                        break;
                    }
            }
            var indexIndexes = indexList.ToArray();

            // A non-null descriptionsOnly list switches to describing only: one drop line per
            // index, then the alter and create descriptions, and the table is not touched.
            if (descriptionsOnly != null)
            {
                foreach (var iIndex in indexIndexes)
                {
                    var index = table.Layout.Indexes[iIndex];
                    descriptionsOnly.Add($"Drop index {index.GetName(NameStyleEnum.Name)}");
                }
                descriptionsOnly.Add(table.AlterColumnDescription(columnIndex));
                descriptionsOnly.Add(table.CreateIndexesDescription(indexIndexes, true));
            }
            else
            {
                // Indexes are dropped before the column is altered and recreated afterwards at the
                // same positions found above. Any failure stops the method at that point with its
                // reason.
                foreach (var iIndex in indexIndexes)
                {
                    var dropIndex = table.Layout.Indexes[iIndex];
                    if (!table.DropIndex(dropIndex))
                    {
                        reason = $"Could not drop index {dropIndex.GetName(NameStyleEnum.Name)}";
                        return false;
                    }
                }
                if (!table.AlterColumn(columnIndex, out reason))
                    return false;
                if (!table.CreateIndexes(indexIndexes, false, out reason))
                    return false;
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Adds each table's last-updated column, given by Layout.LastUpdatedCol, where -1 means
        /// the table has none. Nothing happens when updateLayout is false, and a non-null
        /// descriptionsOnly list only receives descriptions.
        /// </summary>
        public static bool AddLastUpdatedColumns(int layoutVersion, bool updateLayout,
                                                 List<string> descriptionsOnly, TableManager tm,
                                                 out string reason)
        {
            if (updateLayout)
            {
                if (descriptionsOnly != null)
                {
                    foreach (var table in tm.TableArray)
                        if (table.Layout.LastUpdatedCol != -1)
                            descriptionsOnly.Add(table.AddNewColumnsDescription(new[] { table.Layout.LastUpdatedCol }));
                }
                else if (!DoAddLastUpdatedColumns(tm, out reason))
                    return false;
            }
            reason = null;
            return true;
        }

        private static bool DoAddLastUpdatedColumns(TableManager tm, out string reason)
        {
            // The audit procedure is created once in the database before any table gets its column
            // and audit trigger.
            if (!tm.Database.CreateAuditProcedure(out reason))
                return false;

            // For each table the column is added before the trigger. The first failure stops the
            // loop, and earlier tables stay changed.
            foreach (var table in tm.TableArray)
                if (table.Layout.LastUpdatedCol != -1)
                {
                    if (!table.AddNewColumns(new[] { table.Layout.LastUpdatedCol }, out reason))
                        return false;
                    if (!table.CreateAuditTrigger(out reason))
                        return false;
                }
            reason = null;
            return true;
        }

        public static bool CreateAuditTrigger(Table table, string triggersFilename, string insertsFilename, out string reason)
        {
            // Returns the table's own audit trigger result and reason.
            return table.CreateAuditTrigger(out reason);
        }

        public static string CreateAuditTriggerDescription(Table table)
        {
            // Returns the table's own description of the audit trigger it would create.
            return table.CreateAuditTriggerDescription();
        }

        #endregion Layout Functions
    }
}
