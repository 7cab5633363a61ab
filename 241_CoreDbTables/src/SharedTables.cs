/*
 * Manages the six shared tables (IniFile, InstalledProfile, ProfileVersions, SharedInstanceData,
 * SharedLocks, SharedProfile) as one TableManager named "Shared". Each table object is created
 * lazily by its *Table property. The copy constructor copies a table only when the source manager
 * had already created it. Setting Instance or BaseInstance pushes the new number into every table
 * already opened, through SetupTables and Setup. UpdateLayout applies layout steps one case at a
 * time, and the base class reads and writes database version entries through a copy of the
 * SharedInstanceData table made by ConstructICopy(0).
 */
using Core.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Db.Database;
using Core.Sys;
using Core.Sys.NoRes;
using System;
using System.Collections.Generic;
using Jalterel.Core.Project;

namespace Core.Db.Tables
{
    [Serializable]
    public class SharedTables : TableManager, ISharedTables
    {
        /// <summary>
        /// The current instance and base instance numbers. Setup copies them into instance and
        /// base-instance tables, and the copy constructor takes them from the source manager.
        /// </summary>
        private int _instance, _baseInstance;
        /// <summary>
        /// Each cache has a static twin shared by every SharedTables object and a per-object twin
        /// suffixed 1. The properties further down return the static one unless BuildType.Online
        /// equals BuildOnlineEnum.Online.
        /// </summary>
        private static readonly IdentityRowsCache _iniFilesCache = new IdentityRowsCache();
        private readonly IdentityRowsCache _iniFilesCache1 = new IdentityRowsCache();
        /// <summary>
        /// Table objects stay null until the matching *Table property is first read. InitTableArray
        /// with onlyOpenedTables set treats null as not opened.
        /// </summary>
        private IniFile _iniFile;
        private static readonly InstallProfileRecordListCache _installedProfileCache = new InstallProfileRecordListCache();
        private readonly InstallProfileRecordListCache _installedProfileCache1 = new InstallProfileRecordListCache();
        private static readonly InstalledProfileCacheItemCache _installedProfileJoinCache = new InstalledProfileCacheItemCache();
        private readonly InstalledProfileCacheItemCache _installedProfileJoinCache1 = new InstalledProfileCacheItemCache();
        private InstalledProfile _installedProfile;
        private static readonly Dictionary<string, ProfileVersionsRecord[]> _profileVersionsCache = new Dictionary<string, ProfileVersionsRecord[]>();
        private readonly Dictionary<string, ProfileVersionsRecord[]> _profileVersionsCache1 = new Dictionary<string, ProfileVersionsRecord[]>();
        private ProfileVersions _profileVersions;
        private SharedInstanceData _sharedInstanceData;
        private SharedLocks _sharedLocks;
        private SharedProfile _sharedProfile;
        /// <summary>
        /// Held only for the base class, which uses GetDatabaseVersionDictionary and
        /// SetDatabaseVersionDictionary; the copy constructor does not copy it.
        /// </summary>
        private DatabaseVersionDictionary _databaseVersionDictionary;
        /// <summary>
        /// The last values for which SetupTables ran. Starting at -1 means the first assignment of
        /// any other value, including 0, runs SetupTables.
        /// </summary>
        private int _lastSetupBaseInstance = -1;
        private int _lastSetupInstance = -1;

        /// <summary>
        /// Creates a manager with no tables opened; database may be null and is passed to the base
        /// together with the name "Shared".
        /// </summary>
        public SharedTables([CanBeNull] Database.Database database = null)
            : base("Shared", database)
        { }

        /// <summary>
        /// Only tables the source has already opened get a new table object, built from the source
        /// table and pointed back at this manager; the instance numbers are copied afterwards.
        /// </summary>
        public SharedTables([NotNull] SharedTables manager) : base(manager)
        {
            SetupIniFile(manager);
            SetupInstalledProfile(manager);
            SetupProfileVersions(manager);
            SetupSharedInstanceData(manager);
            SetupSharedLocks(manager);
            SetupSharedProfile(manager);

            // These are assigned to the fields directly, not through the properties, so
            // SetupTables does not run and the last-setup markers stay at -1.
            _instance = manager._instance;
            _baseInstance = manager._baseInstance;
        }

        /// <summary>
        /// Every Setup* helper follows the same pattern. If the source field is set, it builds a
        /// copy from the source's table and sets SharedTables so the copy refers to this manager
        /// rather than to the source.
        /// </summary>
        private void SetupIniFile([NotNull] SharedTables manager)
        {
            if (manager._iniFile != null)
            {
                _iniFile = new IniFile(manager.IniFileTable)
                           {
                               SharedTables = this
                           };
            }
        }

        private void SetupInstalledProfile([NotNull] SharedTables manager)
        {
            if (manager._installedProfile != null)
            {
                _installedProfile = new InstalledProfile(manager.InstalledProfileTable)
                                    {
                                        SharedTables = this
                                    };
            }
        }

        private void SetupProfileVersions([NotNull] SharedTables manager)
        {
            if (manager._profileVersions != null)
            {
                _profileVersions = new ProfileVersions(manager.ProfileVersionsTable)
                                   {
                                       SharedTables = this
                                   };
            }
        }

        private void SetupSharedInstanceData([NotNull] SharedTables manager)
        {
            if (manager._sharedInstanceData != null)
            {
                _sharedInstanceData = new SharedInstanceData(manager.SharedInstanceDataTable)
                                      {
                                          SharedTables = this
                                      };
            }
        }

        private void SetupSharedLocks([NotNull] SharedTables manager)
        {
            if (manager._sharedLocks != null)
            {
                _sharedLocks = new SharedLocks(manager.SharedLocksTable)
                               {
                                   SharedTables = this
                               };
            }
        }

        private void SetupSharedProfile([NotNull] SharedTables manager)
        {
            if (manager._sharedProfile != null)
            {
                _sharedProfile = new SharedProfile(manager.SharedProfileTable)
                                 {
                                     SharedTables = this
                                 };
            }
        }

        /// <summary>
        /// A table that is both an InstanceTable and a BaseInstanceTable receives both numbers, and
        /// a table that is neither is left unchanged.
        /// </summary>
        public void Setup([NotNull] Table table)
        {
            if (table is InstanceTable instanceTable)
            {
                instanceTable.Instance = _instance;
            }

            if (table is BaseInstanceTable baseInstanceTable)
            {
                baseInstanceTable.BaseInstance = _baseInstance;
            }
        }

        /// <summary>
        /// Collects tables for the base class in a fixed order. With onlyOpenedTables true, only
        /// tables whose field is already set are included. With false, each *Table property is
        /// read, which creates any missing table. subset is copied into a list for AddTable, and a
        /// null subset stays null.
        /// </summary>
        protected override List<Table> InitTableArray(string[] subset, bool onlyOpenedTables)
        {
            List<string> list = subset == null
                                    ? null
                                    : new List<string>(subset);

            var tables = new List<Table>();

            if (!onlyOpenedTables || _iniFile != null)
                AddTable(tables, IniFileTable, list);

            if (!onlyOpenedTables || _installedProfile != null)
                AddTable(tables, InstalledProfileTable, list);

            if (!onlyOpenedTables || _profileVersions != null)
                AddTable(tables, ProfileVersionsTable, list);

            if (!onlyOpenedTables || _sharedInstanceData != null)
                AddTable(tables, SharedInstanceDataTable, list);

            if (!onlyOpenedTables || _sharedLocks != null)
                AddTable(tables, SharedLocksTable, list);

            if (!onlyOpenedTables || _sharedProfile != null)
                AddTable(tables, SharedProfileTable, list);

            return tables;
        }

        /// <summary>
        /// Reads all six tables through their interface properties, so calling this opens every
        /// table not yet created.
        /// </summary>
        public ITable[] GetAllTables()
        {
            return new ITable[]
                   {
                       IniFile,
                       InstalledProfile,
                       ProfileVersions,
                       SharedInstanceData,
                       SharedLocks,
                       SharedProfile
                   };
        }


        /// <summary>
        /// The value is stored every time, but SetupTables runs only when it differs from the last
        /// value set up; for example, setting 3 twice in a row runs SetupTables once.
        /// </summary>
        public int BaseInstance
        {
            get { return _baseInstance; }
            set
            {
                _baseInstance = value;
                if (_lastSetupBaseInstance != value)
                {
                    SetupTables();
                    _lastSetupBaseInstance = value;
                }
            }
        }

        /// <summary>
        /// Works the same way as BaseInstance, with its own last-setup marker, so changing one
        /// number does not trigger setup for the other.
        /// </summary>
        public int Instance
        {
            get { return _instance; }
            set
            {
                _instance = value;
                if (_lastSetupInstance != value)
                {
                    SetupTables();
                    _lastSetupInstance = value;
                }
            }
        }

        /// <summary>
        /// Passing true means only tables already opened are visited, and no table is created here.
        /// </summary>
        private void SetupTables()
        {
            List<Table> tables = InitTableArray(null, true);

            foreach (Table table in tables)
            {
                if (table != null)
                    Setup(table);
            }
        }

        /// <summary>
        /// The choice between the static and per-object cache is made on every read, so a change of
        /// BuildType.Online changes which cache later callers see.
        /// </summary>
        public IdentityRowsCache IniFilesCache => BuildType.Online != BuildOnlineEnum.Online ? _iniFilesCache : _iniFilesCache1;

        internal InstallProfileRecordListCache InstalledProfileCache => BuildType.Online != BuildOnlineEnum.Online ? _installedProfileCache : _installedProfileCache1;

        internal InstalledProfileCacheItemCache InstalledProfileJoinCache => BuildType.Online != BuildOnlineEnum.Online ? _installedProfileJoinCache : _installedProfileJoinCache1;

        internal Dictionary<string, ProfileVersionsRecord[]> ProfileVersionsCache => BuildType.Online != BuildOnlineEnum.Online ? _profileVersionsCache : _profileVersionsCache1;

        /// <summary>
        /// Creates the table on first read with the manager's database, null as second argument and
        /// this manager, then keeps it for later reads.
        /// </summary>
        [NotNull]
        public IniFile IniFileTable => _iniFile ?? (_iniFile = new IniFile(_database, null, this));
        [NotNull]
        public InstalledProfile InstalledProfileTable => _installedProfile ?? (_installedProfile = new InstalledProfile(_database, null, this));
        [NotNull]
        public ProfileVersions ProfileVersionsTable => _profileVersions ?? (_profileVersions = new ProfileVersions(_database, null, this));
        [NotNull]
        public SharedInstanceData SharedInstanceDataTable => _sharedInstanceData ?? (_sharedInstanceData = new SharedInstanceData(_database, null, this));
        [NotNull]
        public SharedLocks SharedLocksTable => _sharedLocks ?? (_sharedLocks = new SharedLocks(_database, null, this));
        [NotNull]
        public SharedProfile SharedProfileTable => _sharedProfile ?? (_sharedProfile = new SharedProfile(_database, null, this));

        /// <summary>
        /// These are interface views of the same objects, so reading any of them also opens its
        /// table.
        /// </summary>
        [NotNull]
        public IIniFile IniFile => IniFileTable;

        [NotNull]
        public IInstalledProfile InstalledProfile => InstalledProfileTable;

        [NotNull]
        public IProfileVersions ProfileVersions => ProfileVersionsTable;

        [NotNull]
        public ISharedInstanceData SharedInstanceData => SharedInstanceDataTable;

        [NotNull]
        public ISharedLocks SharedLocks => SharedLocksTable;

        [NotNull]
        public ISharedProfile SharedProfile => SharedProfileTable;

        /// <summary>
        /// UpdateLayout has one case for each step from 0 up to one below this value, and any other
        /// number fails.
        /// </summary>
        public override int AppLayoutVersion => 6; //0 Initial
                                                   //1 InstalledProfile.HasBeenSelected added in ver 1.9.0.0
                                                   //2 SHARED_LOCKS table added in Beta2 (issue#38)
                                                   //3 LAST_UPDATED functionality added IN (1.10.0rc2 / 1.11.0beta16? iss#86)
                                                   //4 7/29/14 iss 123 new table SharedInstanceData instead of staticdata
                                                   //5 12/21/15 SharedLocks layout update

        protected override ISharedLocks GetSharedLocksTable()
        {
            // Gives the base class a copy of the shared locks table made by ConstructICopy(0); the
            // as cast yields null if that copy is not an ISharedLocks.
            ISharedLocks copy = this.SharedLocks.ConstructICopy(0) as ISharedLocks;
            return copy;
        }

        protected override DatabaseVersionDictionary GetDatabaseVersionDictionary()
        {
            return _databaseVersionDictionary;
        }

        protected override void SetDatabaseVersionDictionary(DatabaseVersionDictionary dictionary)
        {
            _databaseVersionDictionary = dictionary;
        }

        /// <summary>
        /// The base class receives this delegate and the update one below. Both work on the
        /// SharedInstanceData copy returned by GetZeroInstanceSharedInstanceDataTable.
        /// </summary>
        protected override VersionTableGetSelectionItemsHandler GetVersionTableGetSelectionItemsFunction()
        {
            return VersionTableGetSelectionItems;
        }

        protected override VersionTableUpdateHandler GetVersionTableUpdateFunction()
        {
            return VersionTableAddOrUpdate;
        }

        /// <summary>
        /// A fresh copy is built on each call; the as cast gives null if ConstructICopy returns a
        /// different type.
        /// </summary>
        public SharedInstanceData GetZeroInstanceSharedInstanceDataTable()
        {
            return this.SharedInstanceData.ConstructICopy(0) as SharedInstanceData;
        }

        /// <summary>
        /// Turns every DatabaseVersion entry into a code and description pair. A null list from the
        /// table returns false with a reason and items left null. An empty list returns true with
        /// an empty items list.
        /// </summary>
        private bool VersionTableGetSelectionItems(out List<DatabaseVersionSelectionItem> items, out string reason)
        {
            items = null;

            List<SharedInstanceDataSelectionItem> list = GetZeroInstanceSharedInstanceDataTable().GetSelectionItems(SharedInstanceDataType.DatabaseVersion);
            if (list == null)
            {
                reason = RS.COULD_NOT_GET_TYPE_CODE(SharedInstanceDataType.DatabaseVersion, "<all>");
                return false;
            }

            items = new List<DatabaseVersionSelectionItem>();
            foreach (SharedInstanceDataSelectionItem item in list)
            {
                items.Add(new DatabaseVersionSelectionItem
                          {
                              Code = item.Code,
                              Desc = item.Desc
                          });
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Writes the version number for code; on failure, reason names the type and the code, and
        /// false is returned.
        /// </summary>
        private bool VersionTableAddOrUpdate(string code, int version, out string reason)
        {
            if (!GetZeroInstanceSharedInstanceDataTable().AddOrUpdateDatabaseVersion(code, version))
            {
                reason = RS.COULD_NOT_MODIFY_TYPE_CODE(SharedInstanceDataType.DatabaseVersion, code);
                return false;
            }

            reason = null;
            return true;
        }



        /// <summary>
        /// Applies one layout step. Case 0 adds the base instance column to every
        /// BaseInstanceTable. Cases 1, 2, 4 and 5 delegate to one table's own UpdateLayout. Case 3
        /// calls CoreTables.AddLastUpdatedColumns for this manager. When descriptionsOnly is not
        /// null, case 0 only records a description. On success, reason is null.
        /// </summary>
        public override bool UpdateLayout(int layoutVersion, bool updateLayout, List<string> descriptionsOnly, out string reason, [CanBeNull] List<string> warnings)
        {
            switch (layoutVersion)
            {
                case 0:
                    // With updateLayout false, case 0 changes nothing and still returns true.
                    if (updateLayout)
                    {
                        if (descriptionsOnly != null)
                        {
                            descriptionsOnly.Add("Add " + TableLayout.BASE_INSTANCE_COLUMN + " column to all " + typeof(BaseInstanceTable).Name + " tables");
                        }
                        else
                        {
                            // Passing false opens every table first, so all six are checked even
                            // if none has been used yet. The first failure stops the loop and
                            // returns its reason.
                            foreach (Table table in InitTableArray(null, false))
                            {
                                var bIT = table as BaseInstanceTable;
                                if (bIT != null)
                                {
                                    if (!bIT.AddBaseInstanceColumn(out reason))
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                    break;
                case 1:
                    if (!this.InstalledProfile.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;
                case 2:
                    if (!this.SharedLocks.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;
                case 3:
                    if (!CoreTables.AddLastUpdatedColumns(layoutVersion, updateLayout, descriptionsOnly, this, out reason))
                        return false;
                    break;
                case 4:
                    if (!this.SharedInstanceData.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;
                // Shared locks get a second layout step here, separate from the one at case 2.
                case 5:
                    if (!this.SharedLocks.UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason))
                        return false;
                    break;

                // A version outside 0 to 5 means the code and the stored layout number disagree.
                default:
                    reason = "Layout mismatch in code";
                    return false;
            }

            reason = null;
            return true;
        }
    }
}
