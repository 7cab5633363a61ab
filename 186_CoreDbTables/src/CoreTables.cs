/*
 * Gathers the core database tables behind one manager. Each table wrapper is created on first
 * property read, bound to this manager, and kept in step with the current instance, base instance
 * and profile code, part of which lives in a SharedTables object. Setting Instance, BaseInstance
 * or ProfileCode pushes the new values into the opened tables through Setup, and an instance
 * change also looks up base instance, product and type through a process-wide cache. The copy
 * constructors clone opened tables, shared tables, selection state and event subscribers into a
 * new manager. UpdateLayout moves the stored schema forward one version at a time, and other
 * members unpack MIL search index archives or swap in a user-roles table opened under other
 * credentials.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Core.Busi;
using Core.Data;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using static Core.Data.Res.RS;
using TableManager = Core.Db.Database.TableManager;

namespace Core.Db.Tables
{
    /// <summary>
    /// Marked for both binary and data-contract serialization; it gets its connection and table
    /// iteration from TableManager and exposes each table twice, as a concrete *Table property and
    /// as an interface property returning the same object.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CoreTables : TableManager, ICoreTables
    {
        public static int dbLengthProfile = 2;
        // Named by Ixrerio.Db.Tables (115, as 241's copy holds it): the profile column is of fixed
        // width, as this version's own profile columns are.
        public static bool dbFixedProfileLength = true;
        public const int dbLengthUser = 256;

        internal const int dbMILDefaultPrecision = 18;
        internal const int dbMILDefaultScale = 8;

        /// <summary>
        /// File name and key under which CheckSFLayoutVersion reads, and UpdateSFLayoutVersion
        /// writes, the stored data version in the ini table, inside the section the caller names
        /// (this manager's Name in UpdateLayout).
        /// </summary>
        public const string INI_FILE_FILE = "config.xml";
        public const string INI_FILE_KEY_DATA_VERSION = "DataVersion";

        /// <summary>
        /// Process-wide caches, used by all managers outside an online server build; ListsCache and
        /// ProfileCache choose between these and the per-manager pair below.
        /// </summary>
        private static readonly IdentityListsCache _listsCache =
            new IdentityListsCache();
        private static readonly IdentityProfileItemCache _profileCache =
            new IdentityProfileItemCache();
        /// <summary>
        /// Shared by all managers in the process and keyed by instance number; an entry holds base
        /// instance, product and type and stays until ClearInstanceCache runs, so later changes to
        /// instance data are not seen before then.
        /// </summary>
        private static readonly Dictionary<int, InstanceInfo> _instanceInfoCache =
            new Dictionary<int, InstanceInfo>();

        /// <summary>
        /// None means not loaded yet; the InstanceProduct getter then triggers a lookup.
        /// </summary>
        private BuildProductEnum _instanceProduct;

        /// <summary>
        /// The cast of -1 is a "not loaded" sentinel checked by the InstanceType getter;
        /// SetInstanceProductAndType replaces it.
        /// </summary>
        private InstanceType _instanceType = (InstanceType)(-1);

        /// <summary>
        /// Per-manager caches, returned instead of the static ones when the build runs as an online
        /// server, so each manager keeps its own cached items there.
        /// </summary>
        private readonly IdentityListsCache _listsCache1 =
            new IdentityListsCache();

        private readonly IdentityProfileItemCache _profileCache1 =
            new IdentityProfileItemCache();

        /// <summary>
        /// Current profile code; null until SetProfile runs, and pushed into profile tables by
        /// Setup.
        /// </summary>
        private string _profileCode;
        /// <summary>
        /// Holds the Instance and BaseInstance values and the config, ini file, installed profile
        /// and shared profile tables; the caller may hand the same object to several managers,
        /// while the copy constructors make a copy unless one is passed.
        /// </summary>
        private readonly SharedTables _sharedTables;
        private ProfileMethods _profileMethods;

        #region Table Properties

        /// <summary>
        /// Each table field stays null until its *Table property creates it; a non-null field means
        /// the table is opened, which InitTableArray with onlyOpenedTables true, SetupTables and
        /// the copy constructor rely on.
        /// </summary>
        private Audit _audit;
        private BillingData _billingData;
        private BlobFiles _blobFiles;
        private GlobalData _globalData;
        private InstanceData _instanceData;
        private Inventory _inventory;
        private Lists _lists;
        private Locks _locks;
        private Notifications _notifications;
        private Phase _phase;
        private Profile _profile;
        private ProfileLists _profileLists;
        private ProgramUpdate _programUpdate;
        private ReportDefinition _reportDefinition;
        private ReportTemplate _reportTemplate;
        private ReportTemplateDoc _reportTemplateDoc;
        /// <summary>
        /// Set once any report table property creates its table; the copy constructor copies report
        /// tables only when the source has this set, and then sets it on the copy.
        /// </summary>
        private bool _reportMembersUsed;
        private Role _role;
        private SmartObject _smartObject;
        private SmartObjectFile _smartObjectFile;
        private User _user;
        private UserData _userData;
        private UserRoles _userRoles;
        private XpertAlias _xpertAlias;
        private SketchSymbols _sketchSymbols;
        private SecurityMaster _securityMaster;
        #endregion

        /// <summary>
        /// Table used for role edits: this manager's own UserRolesTable, or one from a separate
        /// connection made by SetUserRolesModifyCredentials. SetupTables keeps it on the current
        /// instance and profile.
        /// </summary>
        private UserRoles _userRolesModify;

        /// <summary>
        /// Starts with no opened tables and uses the given shared tables object as is, without
        /// copying it.
        /// </summary>
        public CoreTables(SharedTables sharedTables)
            : base("Core")
        {
            _sharedTables = sharedTables;
        }

        /// <summary>
        /// Passing null makes the other constructor copy the source's shared tables, if it has any.
        /// </summary>
        public CoreTables([NotNull]CoreTables manager)
            :this(manager, null)
        {
        }

        /// <summary>
        /// Builds a copy: unless sharedTables is given the source's shared tables are copied, each
        /// table the source has opened is rebuilt from the source's table and bound to this
        /// manager, and selection state and subscribers are carried over. Tables the source never
        /// opened stay unopened here.
        /// </summary>
        public CoreTables([NotNull]CoreTables manager, SharedTables sharedTables)
            : base(manager)
        {
            _sharedTables = sharedTables ?? (manager._sharedTables == null ? null : new SharedTables(manager._sharedTables));
            SetupAudit(manager);
            SetupBillingData(manager);
            SetupBlobFiles(manager);
            SetupGlobalData(manager);
            SetupInstanceData(manager);
            SetupInventory(manager);
            SetupLists(manager);
            SetupLocks(manager);
            SetupNotifications(manager);
            SetupPhase(manager);
            SetupProfile(manager);
            SetupProfileLists(manager);
            SetupProgramUpdate(manager);
            SetupRole(manager);
            SetupSketchSymbols(manager);
	        SetupSecurityMaster(manager);
            SetupSmartObject(manager);
            SetupSmartObjectFile(manager);
            SetupUser(manager);
            SetupUserData(manager);
            SetupUserRoles(manager);
            SetupXpertAlias(manager);
            // Each report setup method still checks its own field, so a source that used only one
            // report table gives the copy only that one.
            if (manager._reportMembersUsed)
            {
                SetupReportDefinition(manager);
                SetupReportTemplate(manager);
                SetupReportTemplateDoc(manager);
                _reportMembersUsed = true;
            }
            _profileCode = manager._profileCode;
            _instanceProduct = manager._instanceProduct;
            _instanceType = manager._instanceType;
            // Delegates are immutable, so the copy starts with the same subscribers, but handlers
            // added or removed later on either manager affect only that manager.
            _instanceChanging = manager._instanceChanging;
            _profileChanging = manager._profileChanging;
        }

        /// <summary>
        /// Interface form of ConstructCopy; both give the copy its own copy of the shared tables.
        /// </summary>
        public ICoreTables ConstructICopy()
        {
            return new CoreTables(this);
        }

        /// <summary>
        /// Raised before the new value is stored, only when the value actually changes and at least
        /// one handler is attached.
        /// </summary>
        private event CoreTablesDelegates.InstanceChangingHandler _instanceChanging;
        private event CoreTablesDelegates.ProfileChangingHandler _profileChanging;

        /// <summary>
        /// Handlers added here are carried into copies made afterwards, so those copies raise to
        /// them too.
        /// </summary>
        public void AddInstanceChangingHandler(CoreTablesDelegates.InstanceChangingHandler handler) { _instanceChanging += handler; }
        public void RemoveInstanceChangingHandler(CoreTablesDelegates.InstanceChangingHandler handler) { _instanceChanging -= handler; }
        public void AddProfileChangingHandler(CoreTablesDelegates.ProfileChangingHandler handler) { _profileChanging += handler; }
        public void RemoveProfileChangingHandler(CoreTablesDelegates.ProfileChangingHandler handler) { _profileChanging -= handler; }

        #region Recovery Copy

        /// <summary>
        /// Each SetupX wraps the source's table in a new table object built from it and points that
        /// object at this manager; a table the source never opened is skipped, so no connection is
        /// made for it.
        /// </summary>
        private void SetupAudit([NotNull]CoreTables manager)
        {
            if (manager._audit != null) { _audit = new Audit(manager.AuditTable) { CoreTables = this }; }
        }
        private void SetupBillingData([NotNull]CoreTables manager)
        {
            if (manager._billingData != null) { _billingData = new BillingData(manager.BillingDataTable) { CoreTables = this }; }
        }
        private void SetupBlobFiles([NotNull]CoreTables manager)
        {
            if (manager._blobFiles != null) { _blobFiles = new BlobFiles(manager.BlobFilesTable) { CoreTables = this }; }
        }
        private void SetupGlobalData([NotNull]CoreTables manager)
        {
            if (manager._globalData != null) { _globalData = new GlobalData(manager.GlobalDataTable) { CoreTables = this }; }
        }
        private void SetupInstanceData([NotNull]CoreTables manager)
        {
            if (manager._instanceData != null) { _instanceData = new InstanceData(manager.InstanceDataTable) { CoreTables = this }; }
        }
        private void SetupInventory([NotNull]CoreTables manager)
        {
            if (manager._inventory != null) { _inventory = new Inventory(manager.InventoryTable) { CoreTables = this }; }
        }
        private void SetupLists([NotNull]CoreTables manager)
        {
            if (manager._lists != null) { _lists = new Lists(manager.ListsTable) { CoreTables = this }; }
        }
        private void SetupLocks([NotNull]CoreTables manager)
        {
            if (manager._locks != null) { _locks = new Locks(manager.LocksTable) { CoreTables = this }; }
        }
        private void SetupNotifications([NotNull]CoreTables manager)
        {
            if (manager._notifications != null) { _notifications = new Notifications(manager.NotificationsTable) { CoreTables = this }; }
        }
        private void SetupPhase([NotNull]CoreTables manager)
        {
            if (manager._phase != null) { _phase = new Phase(manager.PhaseTable) { CoreTables = this }; }
        }
        private void SetupProfile([NotNull]CoreTables manager)
        {
            if (manager._profile != null) { _profile = new Profile(manager.ProfileTable) { CoreTables = this }; }
        }
        private void SetupProfileLists([NotNull]CoreTables manager)
        {
            if (manager._profileLists != null) { _profileLists = new ProfileLists(manager.ProfileListsTable) { CoreTables = this }; }
        }
        private void SetupProgramUpdate([NotNull]CoreTables manager)
        {
            if (manager._programUpdate != null) { _programUpdate = new ProgramUpdate(manager.ProgramUpdateTable) { CoreTables = this }; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupReportDefinition([NotNull]CoreTables manager)
        {
            if (manager._reportDefinition != null) { _reportDefinition = new ReportDefinition(manager.ReportDefinitionTable) { CoreTables = this }; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupReportTemplate([NotNull]CoreTables manager)
        {
            if (manager._reportTemplate != null) { _reportTemplate = new ReportTemplate(manager.ReportTemplateTable) { CoreTables = this }; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupReportTemplateDoc([NotNull]CoreTables manager)
        {
            if (manager._reportTemplateDoc != null) { _reportTemplateDoc = new ReportTemplateDoc(manager.ReportTemplateDocTable) { CoreTables = this }; }
        }
        private void SetupRole([NotNull]CoreTables manager)
        {
            if (manager._role != null) { _role = new Role(manager.RoleTable) { CoreTables = this }; }
        }
        private void SetupSketchSymbols([NotNull]CoreTables manager)
        {
            if (manager._sketchSymbols != null) { _sketchSymbols = new SketchSymbols(manager.SketchSymbolsTable) { CoreTables = this }; }
        }
        private void SetupSecurityMaster([NotNull]CoreTables manager)
        {
            if (manager._securityMaster != null) { _securityMaster = new SecurityMaster(manager.SecurityMasterTable) { CoreTables = this }; }
        }
        private void SetupSmartObject([NotNull]CoreTables manager)
        {
            if (manager._smartObject != null) { _smartObject = new SmartObject(manager.SmartObjectTable) { CoreTables = this }; }
        }
        private void SetupSmartObjectFile([NotNull]CoreTables manager)
        {
            if (manager._smartObjectFile != null) { _smartObjectFile = new SmartObjectFile(manager.SmartObjectFileTable) { CoreTables = this }; }
        }
        private void SetupUser([NotNull]CoreTables manager)
        {
            if (manager._user != null) { _user = new User(manager.UserTable) { CoreTables = this }; }
        }
        private void SetupUserData([NotNull]CoreTables manager)
        {
            if (manager._userData != null) { _userData = new UserData(manager.UserDataTable) { CoreTables = this }; }
        }
        private void SetupUserRoles([NotNull]CoreTables manager)
        {
            if (manager._userRoles != null) { _userRoles = new UserRoles(manager.UserRolesTable) { CoreTables = this }; }
        }
        private void SetupXpertAlias([NotNull]CoreTables manager)
        {
            if (manager._xpertAlias != null) { _xpertAlias = new XpertAlias(manager.XpertAliasTable) { CoreTables = this }; }
        }
        #endregion

        /// <summary>
        /// Deletes the instance's shared records first; the core tables are touched only if that
        /// succeeds. A failure in the core part returns false after the shared records are already
        /// gone.
        /// </summary>
        public bool DeleteInstanceRecords(int instance)
        {
            bool ok = Shared.DeleteInstanceRecords(instance);
            if (ok)
            { ok = DeleteInstanceRecordsFromTables(instance); }
            return ok;
        }

        /// <summary>
        /// Pushes the current selection into a table by its type; the checks are independent, so a
        /// table matching several types gets each matching value. Values are read at call time, so
        /// SetupTables has to run after Instance, BaseInstance or ProfileCode change.
        /// </summary>
        public void Setup([NotNull]Table table)
        {
            ProfileTable profileTable = table as ProfileTable;
            if (profileTable != null)
            { profileTable.Profile = ProfileCode; }

            BaseInstanceProfileTable baseInstanceProfileTable = table as BaseInstanceProfileTable;
            if (baseInstanceProfileTable != null)
            { baseInstanceProfileTable.Profile = ProfileCode; }

            InstanceTable instanceTable = table as InstanceTable;
            if (instanceTable != null)
            { instanceTable.Instance = Instance; }

            BaseInstanceTable baseInstanceTable = table as BaseInstanceTable;
            if (baseInstanceTable != null)
            { baseInstanceTable.BaseInstance = BaseInstance; }

            // Inventory gets the base instance here by its own type, on top of anything it gets as
            // a BaseInstanceTable.
            Inventory inventoryTable = table as Inventory;
            if (inventoryTable != null)
            { inventoryTable.BaseInstance = BaseInstance; }
        }

        /// <summary>
        /// No shared tables object is passed, so the copy gets its own copy of this manager's
        /// shared tables.
        /// </summary>
        public override TableManager ConstructCopy()
        {
            var f = new CoreTables(this);
            return f;
        }

        /// <summary>
        /// With onlyOpenedTables false every *Table property is read, which creates each table,
        /// including the three report ones, and so sets _reportMembersUsed; with true only tables
        /// already created are listed. The subset names are copied into a list, or left null, and
        /// handed to AddTable with each table.
        /// </summary>
        protected override List<Table> InitTableArray(string[] subset, bool onlyOpenedTables)
        {
            var set = (subset == null) ? null : new List<string>(subset);

            var list = new List<Table>();
            if ((!onlyOpenedTables) || (_audit != null)) { AddTable(list, AuditTable, set); }
            if ((!onlyOpenedTables) || (_billingData != null)) { AddTable(list, BillingDataTable, set); }
            if ((!onlyOpenedTables) || (_blobFiles != null)) { AddTable(list, BlobFilesTable, set); }
            if ((!onlyOpenedTables) || (_globalData != null)) { AddTable(list, GlobalDataTable, set); }
            if ((!onlyOpenedTables) || (_instanceData != null)) { AddTable(list, InstanceDataTable, set); }
            if ((!onlyOpenedTables) || (_inventory != null)) { AddTable(list, InventoryTable, set); }
            if ((!onlyOpenedTables) || (_lists != null)) { AddTable(list, ListsTable, set); }
            if ((!onlyOpenedTables) || (_locks != null)) { AddTable(list, LocksTable, set); }
            if ((!onlyOpenedTables) || (_notifications != null)) { AddTable(list, NotificationsTable, set); }
            if ((!onlyOpenedTables) || (_phase != null)) { AddTable(list, PhaseTable, set); }
            if ((!onlyOpenedTables) || (_profile != null)) { AddTable(list, ProfileTable, set); }
            if ((!onlyOpenedTables) || (_profileLists != null)) { AddTable(list, ProfileListsTable, set); }
            if ((!onlyOpenedTables) || (_programUpdate != null)) { AddTable(list, ProgramUpdateTable, set); }
            if ((!onlyOpenedTables) || (_reportDefinition != null)) { AddTable(list, ReportDefinitionTable, set); }
            if ((!onlyOpenedTables) || (_reportTemplateDoc != null)) { AddTable(list, ReportTemplateDocTable, set); }
            if ((!onlyOpenedTables) || (_reportTemplate != null)) { AddTable(list, ReportTemplateTable, set); }
            if ((!onlyOpenedTables) || (_role != null)) { AddTable(list, RoleTable, set); }
            if ((!onlyOpenedTables) || (_smartObject != null)) { AddTable(list, SmartObjectTable, set); }
            if ((!onlyOpenedTables) || (_smartObjectFile != null)) { AddTable(list, SmartObjectFileTable, set); }
            if ((!onlyOpenedTables) || (_user != null)) { AddTable(list, UserTable, set); }
            if ((!onlyOpenedTables) || (_userData != null)) { AddTable(list, UserDataTable, set); }
            if ((!onlyOpenedTables) || (_userRoles != null)) { AddTable(list, UserRolesTable, set); }
            if ((!onlyOpenedTables) || (_xpertAlias != null)) { AddTable(list, XpertAliasTable, set); }
            if ((!onlyOpenedTables) || (_sketchSymbols != null)) { AddTable(list, SketchSymbolsTable, set); }
            if ((!onlyOpenedTables) || (_securityMaster != null)) { AddTable(list, SecurityMasterTable, set); }

            return list;
        }

        /// <summary>
        /// Returns nineteen table names read from the static layouts without opening any table;
        /// Audit, BillingData, BlobFiles, Notifications, ProfileLists and SketchSymbols are not
        /// among them, so this list differs from the one InitTableArray builds.
        /// </summary>
        public virtual string[] AllTableNames()
        {
            string[] names = new string[]
                             {
                               Core.Db.Tables.GlobalData.GetLayout().TableName,
                               Core.Db.Tables.InstanceData.GetLayout().TableName,
                               Core.Db.Tables.Inventory.GetLayout().TableName,
                               Core.Db.Tables.Lists.GetLayout().TableName,
                               Core.Db.Tables.Locks.GetLayout().TableName,
                               Core.Db.Tables.Phase.GetLayout().TableName,
                               Core.Db.Tables.Profile.GetLayout().TableName,
                               Core.Db.Tables.ProgramUpdate.GetLayout().TableName,
                               Core.Db.Tables.ReportDefinition.GetLayout().TableName,
                               Core.Db.Tables.ReportTemplateDoc.GetLayout().TableName,
                               Core.Db.Tables.ReportTemplate.GetLayout().TableName,
                               Core.Db.Tables.Role.GetLayout().TableName,
                               Core.Db.Tables.SmartObject.GetLayout().TableName,
                               Core.Db.Tables.SmartObjectFile.GetLayout().TableName,
                               Core.Db.Tables.User.GetLayout().TableName,
                               Core.Db.Tables.UserData.GetLayout().TableName,
                               Core.Db.Tables.UserRoles.GetLayout().TableName,
                               Core.Db.Tables.XpertAlias.GetLayout().TableName,
                               Core.Db.Tables.SecurityMaster.GetLayout().TableName,
                             };
            return names;
        }

        /// <summary>
        /// The profile-table mode decides first. No refuses profile tables, Only accepts nothing but
        /// them. All other cases fall through to the base check.
        /// </summary>
        protected override bool CanUpdateTable(Table table)
        {
            bool profileTable = table is ProfileTable;
            switch (_updateProfileTables)
            {
                case UpdateProfileTables.No:
                    if (profileTable) { return false; }
                    break;

                case UpdateProfileTables.Only:
                    // The base check refuses every table in this mode, so only profile tables pass.
                    if (profileTable) { return true; }
                    break;
            }

            // Reached by non-profile tables in any mode and by profile tables in every mode other
            // than No and Only.
            if (!base.CanUpdateTable(table))
            { return false; }

            return true;
        }

        /// <summary>
        /// Opens every table through InitTableArray and copies the profile in each ProfileTable; it
        /// keeps going after a failure and returns false if any table failed to copy.
        /// </summary>
        public bool CopyProfile(int fromInstance, int toInstance, [NotNull]string fromProfile, [NotNull]string toProfile)
        {
            bool ok = true;
            foreach (var table in InitTableArray(null, false))
            {
                ProfileTable profileTable = table as ProfileTable;
                if ((profileTable != null) && (!profileTable.CopyProfile(fromInstance, toInstance, fromProfile, toProfile)))
                { ok = false; }
            }
            return ok;
        }

        #region ICoreTables Members

        /// <summary>
        /// Reading each property creates any table not yet opened, so this call opens all listed
        /// tables and marks the report tables as used. Notifications is not in this array, though
        /// InitTableArray includes it.
        /// </summary>
        public ITable[] GetAllTables()
        {
            return new ITable[]
                   {
                   this.Audit, this.BillingData, this.BlobFilesTable, 
                   this.GlobalData, this.InstanceData, this.Inventory, 
                   this.Lists, this.Locks, this.Phase, this.Profile, 
                   this.ProfileLists, this.ProgramUpdate, this.ReportDefinition, 
                   this.ReportTemplateDoc, this.ReportTemplate, this.Role, this.SmartObject, this.SmartObjectFile, 
                   this.User, this.UserData, this.UserRoles, this.XpertAlias,
                   this.SketchSymbols, this.SecurityMaster
                   }; 
        }

        /// <summary>
        /// Static counterpart of AllTableNames: the same nineteen layouts in the same order, usable
        /// without a manager or a connection.
        /// </summary>
        public static TableLayout[] GetAllTableLayouts()
        {
            return new TableLayout[]
                   { 
                   Core.Db.Tables.GlobalData.GetLayout(), Core.Db.Tables.InstanceData.GetLayout(), Core.Db.Tables.Inventory.GetLayout(), 
                   Core.Db.Tables.Lists.GetLayout(), Core.Db.Tables.Locks.GetLayout(), Core.Db.Tables.Phase.GetLayout(), 
                   Core.Db.Tables.Profile.GetLayout(), Core.Db.Tables.ProgramUpdate.GetLayout(), 
                   Core.Db.Tables.ReportDefinition.GetLayout(), Core.Db.Tables.ReportTemplateDoc.GetLayout(),
                   Core.Db.Tables.ReportTemplate.GetLayout(), Core.Db.Tables.Role.GetLayout(), 
                   Core.Db.Tables.SmartObject.GetLayout(), Core.Db.Tables.SmartObjectFile.GetLayout(), 
                   Core.Db.Tables.User.GetLayout(), Core.Db.Tables.UserData.GetLayout(), 
                   Core.Db.Tables.UserRoles.GetLayout(), Core.Db.Tables.XpertAlias.GetLayout(),
                   Core.Db.Tables.SecurityMaster.GetLayout()
                   };
        }

        /// <summary>
        /// This overload passes true for excludeDisallowedVersions; both join the shared installed
        /// profile table against this manager's profile table.
        /// </summary>
        public IEnumerable<JoinedProfileRecord> GetInstalledProfileRecs(ApplicationEnum app, bool excludeSystem, bool excludeExpired)
        { return InstalledProfileTable.GetJoin(Profile, app, excludeSystem, excludeExpired, true); }

        public IEnumerable<JoinedProfileRecord> GetInstalledProfileRecs(ApplicationEnum app, bool excludeSystem, bool excludeExpired, bool excludeDisallowedVersions)
        { return InstalledProfileTable.GetJoin(Profile, app, excludeSystem, excludeExpired, excludeDisallowedVersions); }
        /// <summary>
        /// Answered by the installed profile table in the shared tables, given this manager's
        /// profile table to work from.
        /// </summary>
        [NotNull]
        public string[] GetValidProfiles()
        {
            return InstalledProfileTable.GetValidProfiles(Profile);
        }

        public void GetValidProfilesAsync(Action<ObservableCollection<string>> onComplete)
        {
            InstalledProfileTable.GetValidProfilesAsync(Profile, onComplete);
        }

        public string[] GetCDKeyFeatures()
        {
            return InstalledProfileTable.GetCDKeyFeatures(Profile);
        }

        /// <summary>
        /// Runs the query on the calling thread and calls onComplete before returning; with a null
        /// callback no query runs at all.
        /// </summary>
        public void GetCDKeyFeaturesAsync(Action<IList<string>> onComplete)
        {
            if (onComplete != null)
                onComplete(GetCDKeyFeatures());
        }

        public IEnumerable<JoinedProfileRecord> GetValidProfileRecs()
        { return InstalledProfileTable.GetValidProfileRecs(Profile, true); }

        public IEnumerable<JoinedProfileRecord> GetValidProfileRecs(bool excludeDisallowedVersions)
        { return InstalledProfileTable.GetValidProfileRecs(Profile, excludeDisallowedVersions); }

        /// <summary>
        /// Defaults excludeDisallowedVersions to true, as the synchronous overload does.
        /// </summary>
        public void GetInstalledProfileRecsAsync(ApplicationEnum app, bool excludeSystem, bool excludeExpired, Action<ObservableCollection<JoinedProfileRecord>> OnComplete)
        {
            GetInstalledProfileRecsAsync(app, excludeSystem, excludeExpired, true, OnComplete);
        }
        public void GetInstalledProfileRecsAsync(ApplicationEnum app, bool excludeSystem, bool excludeExpired, bool excludeDisallowedVersions, Action<ObservableCollection<JoinedProfileRecord>> OnComplete)
        {
            InstalledProfile.GetJoinAsync(Profile, app, excludeSystem, excludeExpired, excludeDisallowedVersions, OnComplete);
        }

        public void GetValidProfileRecsAsync(Action<ObservableCollection<JoinedProfileRecord>> OnComplete)
        {
            InstalledProfile.GetValidProfileRecsAsync(Profile, true, OnComplete);
        }

        #endregion

        #region Unzip Support

        /// <summary>
        /// Unzips the files in order and stops at the first failure. With replace true each archive
        /// goes straight into path; otherwise path/recurse is deleted first and each archive goes
        /// into its own folder, e.g. path idx and file in/a.zip give idx/recurse/a.zip. Null
        /// entries are skipped. Returns true when no archive failed, with reason left empty.
        /// </summary>
        private static bool UnzipAllFiles(bool replace, [NotNull] string path, [NotNull]string[] files, [CanBeNull] IDynamicProgress prog, [CanBeNull]out string reason)
        {
            reason = "";
            int reasons = 0;

            // Progress runs from 0 to the number of files and is ended both on the early return
            // below and after the loop.
            ProgressHelpers.Begin(prog, CORE_TBL_UNZIP, files.Length);
            if (!replace)
            {
                try
                {
                    string recursePath = System.IO.Path.Combine(path, "recurse");
                    // Removing the old recurse tree first keeps folders from an earlier run out of
                    // the result; a failure here returns before any archive is opened.
                    if (System.IO.Directory.Exists(recursePath))
                    {
                        System.IO.Directory.Delete(recursePath, true);
                    }
                }
                catch (Exception e)
                {
                    reason = e.Message;
                    ProgressHelpers.End(prog);
                    return false;
                }
            }

            for (int i = 0; i < files.Length; i++)
            {
                string zipfile = files[i];
                if (zipfile != null)
                {
                    var zf = new System.IO.FileInfo(zipfile);
                    ProgressHelpers.CurrentItem(prog, zf.Name);
                    string p = replace ? path : System.IO.Path.Combine(System.IO.Path.Combine(path, "recurse"), zf.Name);
                    XactZip xact = new XactZip();
                    string reason_;
                    if (!xact.UnzipAll(zf.FullName, p, false, out reason_))
                    {
                        // Because of the break below, at most one failure is recorded, so reason
                        // holds that one archive's message.
                        if (reason.Length > 0)
                            reason += "\n";
                        reason += reason_;
                        reasons++;
                        break;
                    }
                    // Progress follows the array position, so a skipped null entry is counted once
                    // the next archive finishes, e.g. [null, a.zip] ends at 2.
                    ProgressHelpers.SetValue(prog, i + 1);
                }
            }
            ProgressHelpers.End(prog);

            return (reasons == 0);
        }

        #endregion

        /// <summary>
        /// Installs MIL search index archives one department at a time. An empty file list returns
        /// true at once. Each file is attempted in turn unless one throws; the result is false if
        /// any unzip failed, reason holds the message from the last unzip run, and an exception
        /// returns false with its message.
        /// </summary>
        public bool UpdateMILNew([NotNull]string[] files, IDynamicProgress prog, string session, [NotNull]string country, [NotNull]string luceneVersion, out string reason)
        {
            reason = "";
            if (files.Length == 0)
            {
                return true;
            }

            try
            {
                // The department search root folder is created if missing before any file is
                // handled.
                var paths = new XCMilPaths(GlobalXCMILSearch.MILSearch.XCMILPaths);
                if (!System.IO.Directory.Exists(paths.LuceneIndexDepartmentSearchPath))
                {
                    System.IO.Directory.CreateDirectory(paths.LuceneIndexDepartmentSearchPath);
                }

                bool ok = true;
                foreach (string file in files)
                {
                    // Reset per file so a department from the previous file never carries over.
                    paths.Department = "";
                    // The department is the text after the last underscore, e.g. idx_us_HR.zip
                    // gives HR; Split returns at least one element, so a name with no underscore
                    // is used whole, and a null name gives an empty department.
                    var parts = (System.IO.Path.GetFileNameWithoutExtension(file) ?? "").Split('_');
                    if (parts.Length > 0)
                    { paths.Department = parts[parts.Length - 1] ?? ""; }

                    string luceneIndexSearch;
                    // Files whose department search path cannot be resolved are skipped without
                    // changing ok or reason.
                    if (paths.GetLuceneIndexSearchPath(out luceneIndexSearch))
                    {
                        if (!System.IO.Directory.Exists(luceneIndexSearch))
                        {
                            System.IO.Directory.CreateDirectory(luceneIndexSearch);
                        }

                        //  Add semi permanent marker file
                        using (System.IO.File.Create(System.IO.Path.Combine(luceneIndexSearch, "MIL_IN_PROGRESS.TXT"))) { }

                        // This is a separate call for each department, so we do need to explicitly get the 
                        // department and setup the paths. We should be passed a .zip file that can be unzipped directly.
                        string[] aFile = new string[] { file };
                        // Replace true unzips straight into the department folder without clearing
                        // it; ok &= keeps earlier failures while later files still run, but reason
                        // is overwritten by each call.
                        ok &= UnzipAllFiles(true, luceneIndexSearch, aFile, prog, out reason);

                        // Delete semi permanent marker file
                        SysFile.SafeDeleteFile(System.IO.Path.Combine(luceneIndexSearch, "MIL_IN_PROGRESS.TXT"));
                    }
                }
                return ok;
            }
            catch (Exception er)
            {
                reason = er.Message;
                return false;
            }
        }

        #region Instance, profile, baseInstance selection methods

        /// <summary>
        /// Stored in the shared tables, so managers sharing them see the same value; opened tables
        /// are set up again only when the value differs from the last one this manager set up with,
        /// which starts at -1.
        /// </summary>
        public int BaseInstance
        {
            get { return Shared.BaseInstance; }
            set
            {
                Shared.BaseInstance = value;
                if (_lastSetupBaseInstance != value)
                {
                    SetupTables();
                    _lastSetupBaseInstance = value;
                }
            }
        }

        /// <summary>
        /// Handlers see old and new values before the change; then the shared value is stored,
        /// opened tables are set up again if the instance differs from the last one used, and
        /// InstanceChanged loads base instance, product and type, which can set up tables a second
        /// time through BaseInstance. InstanceChanged runs even when the value is unchanged.
        /// </summary>
        public int Instance
        {
            get { return Shared.Instance; }
            set
            {
                if ((Instance != value) && (_instanceChanging != null))
                {
                    _instanceChanging(this, new InstanceChangingEventArgs(Shared.Instance, value));
                }

                Shared.Instance = value;
                if (_lastSetupInstance != value)
                {
                    SetupTables();
                    _lastSetupInstance = value;
                }
                InstanceChanged();
            }
        }

        /// <summary>
        /// While no product is loaded the getter runs InstanceChanged for the current instance,
        /// which may also change BaseInstance; if the product is still None afterwards, the build's
        /// own product is returned. The setter stores the value without any lookup.
        /// </summary>
        public BuildProductEnum InstanceProduct
        {
            get
            {
                if (_instanceProduct == BuildProductEnum.None) { InstanceChanged(); }
                return (_instanceProduct != BuildProductEnum.None)
                           ? _instanceProduct
                           : BuildType.Product;
            }
            set { _instanceProduct = value; }
        }

        public InstanceType InstanceType
        {
            get
            {
                // An offline build with no loaded type reports Full. Otherwise the value may
                // still be the -1 sentinel.
                if ((BuildType.Online == BuildOnlineEnum.NotOnline) &&
                    (_instanceType == (InstanceType)(-1)))
                { return InstanceType.Full; }
                return _instanceType;
            }
        }

        public string Identity
        {
            get { return Database.Identity; }
        }

        /// <summary>
        /// Reads the current instance's info from the static cache, loading it from this manager's
        /// instance data table on a miss, then applies it. Lookup and insert share one lock so two
        /// threads cannot both add the same key; applying the values happens outside the lock.
        /// </summary>
        private void InstanceChanged()
        {
            InstanceInfo info;

            // Cache lookup is not thread safe
            lock (_instanceInfoCache)
            {
                if (!_instanceInfoCache.TryGetValue(Instance, out info))
                {
                    int baseInstance;
                    BuildProductEnum instanceProduct;
                    InstanceType instanceType;
                    GetInstanceInfo(Instance, InstanceDataTable, out baseInstance, out instanceProduct,
                                    out instanceType);
                    info = new InstanceInfo(baseInstance, instanceProduct, instanceType);
                    _instanceInfoCache.Add(Instance, info);
                }
            }

            BaseInstance = info.BaseInstance;
            SetInstanceProductAndType(info.InstanceProduct, info.InstanceType);
        }
        /// <summary>
        /// Clears the process-wide cache, so each manager re-reads instance info the next time its
        /// instance is applied.
        /// </summary>
        public void ClearInstanceCache()
        {
            lock (_instanceInfoCache)
            {
                _instanceInfoCache.Clear();
            }
        }
        /// <summary>
        /// Points the given table at the requested instance only for the read and restores its
        /// previous instance in finally, so the caller's table is left as it was even if the read
        /// throws.
        /// </summary>
        public static void GetInstanceInfo(int instance, InstanceData instanceDataTable,
            out int baseInstance, out BuildProductEnum instanceProduct, out InstanceType instanceType)
        {
            int oldInstance = instanceDataTable.Instance;
            instanceDataTable.Instance = instance;
            try
            {
                CoreState.GetInstanceInfo(instanceDataTable, out baseInstance, out instanceProduct, out instanceType);
            }
            finally
            {
                instanceDataTable.Instance = oldInstance;
            }
        }

        /// <summary>
        /// Stores both values directly, with no event, lookup or table set up.
        /// </summary>
        public void SetInstanceProductAndType(BuildProductEnum instanceProduct, InstanceType instanceType)
        {
            _instanceProduct = instanceProduct;
            _instanceType = instanceType;
        }

        /// <summary>
        /// Last values this manager set up its tables with; the -1 and "-1" starting values make
        /// the first selection trigger a set up unless it equals them.
        /// </summary>
        private int _lastSetupBaseInstance = -1;
        private int _lastSetupInstance = -1;
        private string _lastSetupProfile = "-1";

        /// <summary>
        /// Only tables already opened are passed through here; the roles table for edits is set up
        /// as well, since it can belong to another connection and is not in this manager's table
        /// list.
        /// </summary>
        private void SetupTables()
        {
            foreach (Table table in InitTableArray(null, true))
            {
                if (table != null) { Setup(table); }
            }
            if (_userRolesModify != null) { Setup(_userRolesModify); }
        }

        public string ProfileCode
        {
            get { return _profileCode; }
            set { SetProfile(value); }
        }

        /// <summary>
        /// Raises the profile changing event with old and new codes when they differ and handlers
        /// exist, then stores the code. Null is accepted and, being different from the "-1" start
        /// value, also triggers a set up of the opened tables.
        /// </summary>
        public void SetProfile([CanBeNull]string profileCode)
        {
            if ((ProfileCode != profileCode) && (_profileChanging != null))
            {
                _profileChanging(this, new ProfileChangingEventArgs(_profileCode, profileCode));
            }

            _profileCode = profileCode;
            if (_lastSetupProfile != profileCode)
            {
                SetupTables();
                _lastSetupProfile = profileCode;
            }
        }
        #endregion

        #region ICoreTables Properties

        public ISharedTables Shared { get { return _sharedTables; } }
        public SharedTables SharedTables { get { return _sharedTables; } }
        
        /// <summary>
        /// Shared managers come first and this manager last, so callers walking the array reach
        /// shared tables before core tables. Requires a shared tables object; with none, this
        /// getter throws.
        /// </summary>
        public override TableManager[] TableManagerArray
        {
            get
            {
                var managers = new List<TableManager>();
                var sharedManagers = _sharedTables.TableManagerArray;
                if (sharedManagers != null) { managers.AddRange(sharedManagers); }
                managers.Add(this);
                return managers.ToArray();
            }
        }

        /// <summary>
        /// Created on first use and kept for this manager's life; the copy constructors do not
        /// carry it over, so a copy builds its own.
        /// </summary>
        public ProfileMethods ProfileMethods
        {
            get { return _profileMethods ?? (_profileMethods = new ProfileMethods(this)); }
        }

        /// <summary>
        /// Outside online server builds every manager shares the static caches; on an online server
        /// each manager uses its own pair.
        /// </summary>
        internal IdentityListsCache ListsCache
        { get { return (BuildType.Online != BuildOnlineEnum.OnlineServer) ? _listsCache : _listsCache1; } }

        internal IdentityProfileItemCache ProfileCache
        { get { return (BuildType.Online != BuildOnlineEnum.OnlineServer) ? _profileCache : _profileCache1; } }

        /// <summary>
        /// Each *Table property creates its table on first read with this manager's database and
        /// binds it to this manager; the field is then reused, and its being set counts as the
        /// table being opened elsewhere in this class.
        /// </summary>
        [NotNull]
        public Audit AuditTable
        { get { return _audit ?? (_audit = new Audit(_database, null, this)); } }

        [NotNull]
        public BillingData BillingDataTable
        { get { return _billingData ?? (_billingData = new BillingData(_database, null, this)); } }

        [NotNull]
        public BlobFiles BlobFilesTable
        { get { return _blobFiles ?? (_blobFiles = new BlobFiles(_database, null, this)); } }

        /// <summary>
        /// Config, ini file, installed profile and shared profile tables come from the shared
        /// tables; this class neither creates nor copies them itself.
        /// </summary>
        [NotNull]
        public Config ConfigTable { get { return _sharedTables.ConfigTable; } }

        [NotNull]
        public GlobalData GlobalDataTable
        { get { return _globalData ?? (_globalData = new GlobalData(_database, null, this)); } }

        [NotNull]
        public InstanceData InstanceDataTable
        { get { return _instanceData ?? (_instanceData = new InstanceData(_database, null, this)); } }

        [NotNull]
        public IniFile IniFileTable { get { return _sharedTables.IniFileTable; } }

        [NotNull]
        public InstalledProfile InstalledProfileTable { get { return _sharedTables.InstalledProfileTable; } }

        [NotNull]
        public Inventory InventoryTable
        { get { return _inventory ?? (_inventory = new Inventory(_database, null, this)); } }
 
        [NotNull]
        public Lists ListsTable
        { get { return _lists ?? (_lists = new Lists(_database, null, this)); } }

        [NotNull]
        public Locks LocksTable
        { get { return _locks ?? (_locks = new Locks(_database, null, this)); } }

        [NotNull]
        public Notifications NotificationsTable
        { get { return _notifications ?? (_notifications = new Notifications(_database, null, this)); } }

        [NotNull]
        public Phase PhaseTable
        { get { return _phase ?? (_phase = new Phase(_database, null, this)); } }

        [NotNull]
        public Profile ProfileTable
        { get { return _profile ?? (_profile = new Profile(_database, null, this)); } }

        [NotNull]
        public ProfileLists ProfileListsTable
        { get { return _profileLists ?? (_profileLists = new ProfileLists(_database, null, this)); } }

        [NotNull]
        public ProgramUpdate ProgramUpdateTable
        { get { return _programUpdate ?? (_programUpdate = new ProgramUpdate(_database, null, this)); } }
        
        /// <summary>
        /// Report tables also set _reportMembersUsed when created, which decides whether copies of
        /// this manager get report tables.
        /// </summary>
        [NotNull]
        public ReportDefinition ReportDefinitionTable
        {
            get
            {
                if (_reportDefinition == null)
                {
                    _reportDefinition = new ReportDefinition(_database, null, this);
                    _reportMembersUsed = true;
                }
                return _reportDefinition;
            }
        }

        [NotNull]
        public ReportTemplateDoc ReportTemplateDocTable
        {
            get
            {
                if (_reportTemplateDoc == null)
                {
                    _reportTemplateDoc = new ReportTemplateDoc(_database, null, this);
                    _reportMembersUsed = true;
                }
                return _reportTemplateDoc;
            }
        }

        [NotNull]
        public ReportTemplate ReportTemplateTable
        {
            get
            {
                if (_reportTemplate == null)
                {
                    _reportTemplate = new ReportTemplate(_database, null, this);
                    _reportMembersUsed = true;
                }
                return _reportTemplate;
            }
        }

        [NotNull]
        public Role RoleTable
        { get { return _role ?? (_role = new Role(_database, null, this)); } }

        [NotNull]
        public SharedProfile SharedProfileTable
        { get { return _sharedTables.SharedProfileTable; } }

        [NotNull]
        public SmartObject SmartObjectTable
        { get { return _smartObject ?? (_smartObject = new SmartObject(_database, null, this)); } }

        [NotNull]
        public SmartObjectFile SmartObjectFileTable
        { get { return _smartObjectFile ?? (_smartObjectFile = new SmartObjectFile(_database, null, this)); } }

        [NotNull]
        public User UserTable
        { get { return _user ?? (_user = new User(_database, null, this)); } }

        [NotNull]
        public UserData UserDataTable
        { get { return _userData ?? (_userData = new UserData(_database, null, this)); } }

        [NotNull]
        public UserRoles UserRolesTable
        { get { return _userRoles ?? (_userRoles = new UserRoles(_database, null, this)); } }

        [NotNull]
        public XpertAlias XpertAliasTable
        { get { return _xpertAlias ?? (_xpertAlias = new XpertAlias(_database, null, this)); } }

        [NotNull]
        public SketchSymbols SketchSymbolsTable
        { get { return _sketchSymbols ?? (_sketchSymbols = new SketchSymbols(_database, null, this)); } }

        [NotNull]
        public SecurityMaster SecurityMasterTable
        { get { return _securityMaster ?? (_securityMaster = new SecurityMaster(_database, null, this)); } }
        #endregion

        #region ICoreTables Properties

        /// <summary>
        /// Interface properties return the same objects as the *Table properties, so reading one
        /// opens its table just as the concrete property does.
        /// </summary>
        [NotNull]
        public IAudit Audit
        { get { return AuditTable; } }

        [NotNull]
        public IBillingData BillingData
        { get { return BillingDataTable; } }

        [NotNull]
        public IBlobFiles BlobFiles
        { get { return BlobFilesTable; } }

        [NotNull]
        public IConfig Config
        { get { return ConfigTable; } }

        [NotNull]
        public IGlobalData GlobalData
        { get { return GlobalDataTable; } }

        [NotNull]
        public IInstanceData InstanceData
        { get { return InstanceDataTable; } }

        [NotNull]
        public IIniFile IniFile
        { get { return IniFileTable; } }

        [NotNull]
        public IInstalledProfile InstalledProfile
        { get { return InstalledProfileTable; } }

        [NotNull]
        public IInventory Inventory
        { get { return InventoryTable; } }

        [NotNull]
        public ILists Lists
        { get { return ListsTable; } }

        [NotNull]
        public ILocks Locks
        { get { return LocksTable; } }

        // Named by Shared's NotificationModel, 103's notifications presenter and 144's CommunicationHelper.
        [NotNull]
        public INotifications Notifications
        { get { return NotificationsTable; } }

        [NotNull]
        public IPhase Phase
        { get { return PhaseTable; } }

        [NotNull]
        public IProfile Profile
        { get { return ProfileTable; } }

        [NotNull]
        public IProfileLists ProfileLists
        { get { return ProfileListsTable; } }

        [NotNull]
        public IProgramUpdate ProgramUpdate
        { get { return ProgramUpdateTable; } }

        [NotNull]
        public IReportDefinition ReportDefinition
        { get { return ReportDefinitionTable; } }

        [NotNull]
        public IReportTemplateDoc ReportTemplateDoc
        { get { return ReportTemplateDocTable; } }

        [NotNull]
        public IReportTemplate ReportTemplate
        { get { return ReportTemplateTable; } }

        [NotNull]
        public IRole Role
        { get { return RoleTable; } }

        [NotNull]
        public ISmartObject SmartObject
        { get { return SmartObjectTable; } }

        [NotNull]
        public ISmartObjectFile SmartObjectFile
        { get { return SmartObjectFileTable; } }

        [NotNull]
        public IUser User
        { get { return UserTable; } }

        [NotNull]
        public IUserData UserData
        { get { return UserDataTable; } }

        [NotNull]
        public IUserRoles UserRoles
        { get { return UserRolesTable; } }

        [NotNull]
        public IXpertAlias XpertAlias
        { get { return XpertAliasTable; } }

        [NotNull]
        public ISketchSymbols SketchSymbols
        { get { return SketchSymbolsTable; } }

        [NotNull]
        public ISecurityMaster SecurityMaster
        { get { return SecurityMasterTable; } }
        #endregion

        /// <summary>
        /// Version UpdateLayout must reach to report success; a step added after the last one needs
        /// this value raised as well, or the final comparison fails.
        /// </summary>
        public virtual int CurrentLayoutVersion
        { get { return 33; } }

        /// <summary>
        /// Only on Firebird with updateData, a section and a table: reads the stored data version
        /// and raises layoutVersion to it when higher. E.g. layoutVersion 20 and a stored 25 give
        /// 25 for both; a stored 15 leaves layoutVersion 20 and originalVersion 15. Other drivers,
        /// a missing value or an unparsable one leave originalVersion 0.
        /// </summary>
        public static void CheckSFLayoutVersion(
            ref int layoutVersion,
            bool updateLayout, bool updateData,
            [CanBeNull]string iniFileSection,
            DriverEnum driver,
            [CanBeNull]IIniFile tbl,
            out int originalVersion)
        {
            originalVersion = 0;
            if (driver == DriverEnum.Firebird)
            {
                if (updateData && (iniFileSection != null) && (tbl != null))
                {
                    string value;
                    if (tbl.Get(INI_FILE_FILE, iniFileSection, INI_FILE_KEY_DATA_VERSION, out value) &&
                        int.TryParse(value, out originalVersion) &&
                        (originalVersion > layoutVersion))
                    {
                        layoutVersion = originalVersion;
                    }
                }
            }
        }
        /// <summary>
        /// Writes the reached version under the same conditions, and only when it differs from the
        /// value read at the start; e.g. read 25 and reached 33 writes "33", read 33 and reached 33
        /// writes nothing. A failed write returns false with a reason; otherwise reason is null.
        /// </summary>
        public static bool UpdateSFLayoutVersion(
            int layoutVersion,
            bool updateLayout, bool updateData,
            [CanBeNull]string iniFileSection,
            DriverEnum driver,
            [CanBeNull]IIniFile tbl,
            int originalVersion,
            [CanBeNull]out string reason)
        {
            if (driver == DriverEnum.Firebird)
            {
                if (updateData && (iniFileSection != null) && (tbl != null) && (layoutVersion != originalVersion))
                {
                    if (!tbl.AddOrUpdate(null,
                        INI_FILE_FILE, iniFileSection,
                        INI_FILE_KEY_DATA_VERSION, layoutVersion.ToString()))
                    {
                        reason = COULD_NOT_ADD_TO_TABLE;
                        return false;
                    }
                }
            }
            reason = null;
            return true;
        }
    
        /// <summary>
        /// Raises the stored schema to CurrentLayoutVersion. On Firebird a higher version recorded
        /// in the ini table is taken as the start, so steps already applied are skipped; each later
        /// step runs once in order and the reached version is written back at the end.
        /// </summary>
        public virtual bool UpdateLayout(ref int layoutVersion, bool updateLayout, bool updateData, out string reason)
        {
            int originalVersion;
            CheckSFLayoutVersion(
                ref layoutVersion,
                updateLayout, updateData, Name, Database.Server.Driver, IniFile,
                out originalVersion);

            if (layoutVersion < CurrentLayoutVersion)
            {
                // The remote check comes before any step, so a remote server below the current
                // version is left unchanged.
                if (Database.Server.IsRemote)
                {
                    reason = REMOTE_SERVER_LAYOUT_UPDATE_NOT_ALLOWED;
                    return false;
                }
            }

            // Unless the stored current version equals the literal checked here, versions below 6
            // go straight to 6; when it matches, no step runs and the method ends by returning
            // false.
            if (layoutVersion < 6)
            {
                if (Data.VersionData.CurrentVersionStoredValue != "28.300") { layoutVersion = 6; }
            }
            // Each block upgrades one version and adds one, so blocks run one after another within
            // one call; a failure returns with layoutVersion left at the failed step, which the
            // caller sees through ref.
            if (layoutVersion == 6)
            {
                if (!ReportTemplateTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason))
                { return false; }
                layoutVersion++;
            }
            if (layoutVersion == 7)
            {
                if (!UserRolesTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }
            if (layoutVersion == 8)
            {
                if (!RoleTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }
            // This step creates the audit table rather than altering one, and a failed create
            // gives its own reason.
            if (layoutVersion == 9)
            {
                if (!AuditTable.Create())
                {
                    reason = COULD_NOT_CREATE_TABLE;
                    return false;
                }
                layoutVersion++;
            }
            if (layoutVersion == 10)
            {
                if (!InventoryTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }
            if (layoutVersion == 11)
            {
                if (!InstanceDataTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }
            if (layoutVersion == 12)
            {
                if (!SmartObjectTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }
            if (layoutVersion == 13)
            {
                if (!SmartObjectTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }
            if (layoutVersion == 14)
            {
                if (!SmartObjectTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }
            if (layoutVersion == 15)
            {
                if (!RoleTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }
            if (layoutVersion == 16)
            {
                if (!UserTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }
            if (layoutVersion == 17)
            {
                if (!RoleTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }
            if (layoutVersion == dbMILDefaultPrecision)
            {
                if (!UserTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }
            if (layoutVersion == 19)
            {
                if (!InstanceDataTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }
            // Four tables are updated in order; if a later one fails, earlier ones are already
            // changed but the version stays 20, so a rerun repeats all four.
            if (layoutVersion == 20)
            {
                if (!UserTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                if (!UserDataTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                if (!UserRolesTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                if (!SmartObjectTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }
            if (layoutVersion == 21)
            {
                if (!BillingDataTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }
            if (layoutVersion == 22)
            {
                if (!InstanceDataTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }

            if (layoutVersion == 23)
            {
                if (!RoleTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }

            if (layoutVersion == 24)
            {
                if (!GlobalDataTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }
            if (layoutVersion == 25)
            {
                if (!ReportTemplateTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }
            if (layoutVersion == 26)
            {
                if (!RoleTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }
            if (layoutVersion == 27)
            {
                if (!SmartObjectTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }

            if (layoutVersion == 28)
            {
                if (!RoleTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }
            if (layoutVersion == 29)
            {
                if (!UserTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }
            if (layoutVersion == 30)
            {
                if (!UserTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }

            if (layoutVersion == 31)
            {
                if (!SketchSymbolsTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }

            if (layoutVersion == 32)
            {
                if (!UserTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason)) { return false; }
                layoutVersion++;
            }
            
            // Reached only when no step failed; success then needs the reached version to equal
            // CurrentLayoutVersion, so a start above 33 returns false.
            if (!UpdateSFLayoutVersion(
                layoutVersion,
                updateLayout, updateData, Name, Database.Server.Driver, IniFile, originalVersion,
                out reason))
            {
                return false;
            }
            return (layoutVersion == CurrentLayoutVersion);
        }

        #region ModifyUserRoles

        /// <summary>
        /// Keeps any table already chosen; otherwise uses this manager's own roles table when its
        /// CanModify allows, and reports whether a table is set.
        /// </summary>
        public bool SetUserRolesModifyIfAllowed()
        {
            if ((_userRolesModify == null) && (UserRolesTable.CanModify()))
            { _userRolesModify = UserRolesTable; }
            return (_userRolesModify != null);
        }

        /// <summary>
        /// Clears the current choice first, so any failure leaves no roles table for edits.
        /// Connects with the given user and encrypted password on a copy of this manager's
        /// settings, and keeps that connection's roles table only if it can modify it.
        /// </summary>
        public bool SetUserRolesModifyCredentials(string user, string password, out string reason)
        {
            reason = null;
            _userRolesModify = null;

            var credentials = new Settings(_settings) { User = user, Password = Server.Encrypt(password) };
            string database = null;
            TableManager.ConnectFailureEnum connectFailure;
            // A separate manager set with its own fresh shared tables, so the login does not
            // disturb this manager's connection or selection.
            var tableManagers = new CoreTableManagers(new CoreTables(new SharedTables()));
            if (!tableManagers.Connect(credentials, out connectFailure, ref database, null, true, true))
            {
                reason = COULD_NOT_AUTHENTICATE;
                return false;
            }

            // The new manager gets this profile code so the permission check runs against the same
            // profile.
            tableManagers.Core.ProfileCode = ProfileCode;
            if (!tableManagers.Core.UserRolesTable.CanModify())
            {
                reason = INSUF_PRIV;
                return false;
            }
            _userRolesModify = tableManagers.Core.UserRolesTable;
            // Pushes this manager's profile, instance and base instance into the table from the
            // other connection; later selection changes reach it through SetupTables.
            Setup(_userRolesModify);
            return true;
        }

        public IUserRoles UserRolesModify
        { get { return _userRolesModify; } }
        #endregion

        /// <summary>
        /// Explicit interface member that forwards to the base class copy unchanged.
        /// </summary>
        bool ICoreTables.CopyInstance(int fromInstance, int toInstance) { return base.CopyInstance(fromInstance, toInstance); }
    }
}
