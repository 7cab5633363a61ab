/*
 * Manages seven shared repository tables behind one TableManager. Each table is created on first
 * access through its *Table property and counts as opened from then on. Setting Instance or
 * BaseInstance pushes the new number into every opened table through SetupTables and Setup. The
 * copy constructor clones only the tables the source has opened. SharedTableManagers wraps a
 * SharedTables in a TableManagerCollection and keeps a typed reference to it. UpdateLayout
 * migrates the layout one step at a time from version 0 to CurrentLayoutVersion.
 */
namespace Core.Db.Tables {
  using System.Collections.Generic;
  using Core.Data;
  using Core.Db.Database;
  using Core.Interface.ITables;
  using Core.Interface.IDatabase;
  using Core.Sys;

  //=====================================================================================================
  // The shared table managers - holds the shared table manager.
  //=====================================================================================================

  public class SharedTableManagers : TableManagerCollection {

    //---------------------------------------------------------------------------------------------------

    private SharedTables _sharedTables;
    /// <summary>
    /// Stays null if the collection holds no SharedTables manager.
    /// </summary>
    public SharedTables Shared { get { return _sharedTables; } }

    //---------------------------------------------------------------------------------------------------

    public SharedTableManagers(SharedTables sharedTables)
      : base(new TableManager[] { sharedTables }) {
      // Runs after the base constructor has filled TableManagers, so Shared points at the manager
      // this collection actually holds.
      AssignLocalCopies();
    }

    //---------------------------------------------------------------------------------------------------

    public SharedTableManagers(SharedTableManagers sharedTms)
      : base(sharedTms) {
      // Searches again after copying, so Shared refers to this collection's own entry and not to
      // the source collection's field.
      AssignLocalCopies();
    }

    private void AssignLocalCopies() {
      // Every entry is cast to TableManager, so an entry of another ITableManager type throws
      // InvalidCastException. If several SharedTables are present, the last one found is kept.
      foreach (ITableManager tm in TableManagers) {
        TableManager t = (TableManager)tm;

        SharedTables sharedTables = t as SharedTables;
        if (sharedTables != null) {
          _sharedTables = sharedTables;
          continue;
        }
      }
    }
  }

  //=====================================================================================================
  // The shared table manager - contains all the repository tables.
  //=====================================================================================================

#pragma warning disable CS0067
  [System.Serializable]
  public class SharedTables : TableManager, ISharedTables {

    #region Private Data

    /// <summary>
    /// Repository numbers handed to tables by Setup. This class gives them no meaning of its own.
    /// </summary>
    private int _instance;
    private int _baseInstance;

    private Config _config;
    private IniFile _iniFile;
    private InstalledProfile _installedProfile;
    private ProfileVersions _profileVersions;
    private SharedInstanceData _sharedInstanceData;
    private SharedLocks _sharedLocks;
    private SharedProfile _sharedProfile;

    /// <summary>
    /// Per-object caches that the cache properties return in OnlineServer builds instead of the
    /// static ones declared below.
    /// </summary>
    private readonly IdentityRowsCache _iniFilesCache1 = new IdentityRowsCache();
    private readonly InstallProfileRecordListCache _installedProfileCache1 =
      new InstallProfileRecordListCache();
    private readonly InstalledProfileCacheItemCache _installedProfileJoinCache1 =
      new InstalledProfileCacheItemCache();
    private readonly Dictionary<string,ProfileVersionsRecord[]> _profileVersionsCache1 =
      new Dictionary<string,ProfileVersionsRecord[]>();


    #endregion
    #region Construction

    public SharedTables()
      : base("Shared") {
    }

    /// <summary>
    /// Only tables the source has opened are cloned. The rest stay null here and are created fresh
    /// on first access.
    /// </summary>
    public SharedTables([NotNull] SharedTables manager)
      : base(manager) {
      SetupConfig(manager);
      SetupIniFile(manager);
      SetupInstalledProfile(manager);
      SetupProfileVersions(manager);
      SetupSharedInstanceData(manager);
      SetupSharedLocks(manager);
      SetupSharedProfile(manager);
      // The fields are copied directly, which bypasses the property setters. SetupTables does not
      // run and the _lastSetup markers stay -1, so the next assignment of either property runs
      // SetupTables even if the value is unchanged.
      this._instance = manager._instance;
      this._baseInstance = manager._baseInstance;
    }

    public ISharedTables ConstructICopy() {
      return new SharedTables(this);
    }

    /// <summary>
    /// A -1 sentinel, so the first assignment of any value other than -1 pushes numbers into the
    /// opened tables.
    /// </summary>
    private int _lastSetupBaseInstance = -1;
    private int _lastSetupInstance = -1;

    /// <summary>
    /// Each Setup method clones the source's table through that table's copy constructor and then
    /// points the clone back at this manager, not at the source.
    /// </summary>
    private void SetupConfig([NotNull] SharedTables manager) {
      if (manager._config != null) {
        // _config was checked above, so ConfigTable returns the existing table here and creates
        // nothing.
        _config = new Config(manager.ConfigTable);
        _config.SharedTables = this;
      }
    }

    private void SetupIniFile([NotNull] SharedTables manager) {
      if (manager._iniFile != null) {
        _iniFile = new IniFile(manager.IniFileTable);
        _iniFile.SharedTables = this;
      }
    }

    private void SetupInstalledProfile([NotNull] SharedTables manager) {
      if (manager._installedProfile != null) {
        _installedProfile = new InstalledProfile(manager.InstalledProfileTable);
        _installedProfile.SharedTables = this;
      }
    }

    private void SetupProfileVersions([NotNull] SharedTables manager) {
      if (manager._profileVersions != null) {
        _profileVersions = new ProfileVersions(manager.ProfileVersionsTable);
        _profileVersions.SharedTables = this;
      }
    }

    private void SetupSharedInstanceData([NotNull] SharedTables manager) {
      if (manager._sharedInstanceData != null) {
        _sharedInstanceData = new SharedInstanceData(manager.SharedInstanceDataTable);
        _sharedInstanceData.SharedTables = this;
      }
    }

    private void SetupSharedLocks([NotNull] SharedTables manager) {
      if (manager._sharedLocks != null) {
        _sharedLocks = new SharedLocks(manager.SharedLocksTable);
        _sharedLocks.SharedTables = this;
      }
    }

    private void SetupSharedProfile([NotNull] SharedTables manager) {
      if (manager._sharedProfile != null) {
        _sharedProfile = new SharedProfile(manager.SharedProfileTable);
        _sharedProfile.SharedTables = this;
      }
    }

    #endregion

    public bool DeleteInstanceRecords(int instance) {
      return DeleteInstanceRecordsFromTables(instance);
    }

    //-----------------------------------------------------------------------------------------------------

    bool ISharedTables.CopyInstance(int fromInstance, int toInstance) {
      // Explicit interface implementation that forwards to the base TableManager copy.
      return base.CopyInstance(fromInstance, toInstance);
    }

    //-----------------------------------------------------------------------------------------------------

    public void Setup([NotNull] Table table) {

      // The two type checks are independent, so a table that matches both types receives both
      // numbers.
      InstanceTable instanceTable = table as InstanceTable;
      if (instanceTable != null)
        instanceTable.Instance = _instance;

      BaseInstanceTable baseInstanceTable = table as BaseInstanceTable;
      if (baseInstanceTable != null)
        baseInstanceTable.BaseInstance = _baseInstance;
    }

    #region TableManager

    //-----------------------------------------------------------------------------------------------------

    public override TableManager ConstructCopy() {
      return new SharedTables(this);
    }

    //-----------------------------------------------------------------------------------------------------

    protected override List<Table> InitTableArray(string[] subset, bool onlyOpenedTables) {
      // A null subset means no name filter is passed to AddTable.
      List<string> subsetList = (subset == null ? null : new List<string>(subset));

      List<Table> tables = new List<Table>();

      // With onlyOpenedTables false, every table is added through its property, which creates any
      // table not yet opened. With true, only tables whose field is already set are added.
      if (!onlyOpenedTables || (_config != null))
        AddTable(tables, ConfigTable, subsetList);

      if (!onlyOpenedTables || (_iniFile != null))
        AddTable(tables, IniFileTable, subsetList);

      if (!onlyOpenedTables || (_installedProfile != null))
        AddTable(tables, InstalledProfileTable, subsetList);

      if (!onlyOpenedTables || (_profileVersions != null))
        AddTable(tables, ProfileVersionsTable, subsetList);

      if (!onlyOpenedTables || (_sharedInstanceData != null))
        AddTable(tables, SharedInstanceDataTable, subsetList);

      if (!onlyOpenedTables || (_sharedLocks != null))
        AddTable(tables, SharedLocksTable, subsetList);

      if (!onlyOpenedTables || (_sharedProfile != null))
        AddTable(tables, SharedProfileTable, subsetList);

      return tables;
    }

    //-----------------------------------------------------------------------------------------------------

    public virtual string[] AllTableNames() {
      // Only the static layouts are read, so no table objects are created.
      return new string[] {Core.Db.Tables.Config.GetLayout().TableName,  
                           Core.Db.Tables.IniFile.GetLayout().TableName,  
                           Core.Db.Tables.InstalledProfile.GetLayout().TableName,  
                           Core.Db.Tables.ProfileVersions.GetLayout().TableName,  
                           Core.Db.Tables.SharedInstanceData.GetLayout().TableName,  
                           Core.Db.Tables.SharedLocks.GetLayout().TableName,  
                           Core.Db.Tables.SharedProfile.GetLayout().TableName  
      };
    }

    /// <summary>
    /// Goes through the interface properties, so every unopened table is created by this call.
    /// </summary>
    public ITable[] GetAllTables() {
      return new ITable[] 
                           {   Config, 
                             IniFile,
                             InstalledProfile,
                             ProfileVersions,
                             SharedInstanceData,
                             SharedLocks,
                             SharedProfile
                           };
    }

    /// <summary>
    /// GetActualVersion converts a stored version string into an actual version.
    /// </summary>
    /// <param name="storedVersion">the string version stored in the database.</param>
    /// <param name="isHistorical">passes back a flag that that the stored version is a specific historical
    /// point in time.</param>
    /// <returns>An actual version string. The version string might be resolved from the ini file if a
    /// mapping is found, otherwise the actual version will be the same as the input version string.
    /// </returns>
    public string GetActualVersion(string storedVersion, out bool isHistorical) {
      // Historical versions are returned as converted. Others are looked up in the "Actual
      // Versions" section of versions.ini, keyed by the converted value, and replaced only when a
      // mapping is found.
      string actual = VersionData.StoredVersionToActual(storedVersion, out isHistorical);
      string result;
      if (!isHistorical && IniFile.Get("versions.ini", "Actual Versions", actual, out result))
        actual = result;
      return actual;
    }

    /// <summary>used to store and copy repository instance numbers. Constants have NO meaning to this object.
    /// ITableManager defined properties</summary>
    public int BaseInstance {
      get { return _baseInstance; }
      set {
        // The value is stored before the comparison. Assigning the value that was last set up does
        // no table work.
        _baseInstance = value;

        if (_lastSetupBaseInstance != value) {
          SetupTables();
          _lastSetupBaseInstance = value;
        }
      }
    }

    public int Instance {
      get { return _instance; }
      set {
        // Same pattern as BaseInstance, tracked with its own marker.
        _instance = value;

        if (_lastSetupInstance != value) {
          SetupTables();
          _lastSetupInstance = value;
        }
      }
    }

    //---------------------------------------------------------------------------------------------------

    private void SetupTables() {
      // Only opened tables are visited. Tables created later get their numbers through another
      // path, or not at all, since this one skips them.
      foreach (Table table in InitTableArray(null, true)) {
        if (table != null)
          Setup(table);
      }
    }

    #endregion

    #region MainTable Caches

    /// <summary>
    /// Static caches shared by every SharedTables object in the process. Builds other than
    /// OnlineServer use these.
    /// </summary>
    private static readonly IdentityRowsCache _iniFilesCache = new IdentityRowsCache();
    private static readonly InstallProfileRecordListCache _installedProfileCache = new InstallProfileRecordListCache();
    private static readonly InstalledProfileCacheItemCache _installedProfileJoinCache = new InstalledProfileCacheItemCache();
    private static readonly Dictionary<string,ProfileVersionsRecord[]> _profileVersionsCache = new Dictionary<string,ProfileVersionsRecord[]>();

    //---------------------------------------------------------------------------------------------------

    public IdentityRowsCache IniFilesCache { get { return BuildType.Online == BuildOnlineEnum.OnlineServer ? _iniFilesCache1 : _iniFilesCache; } }
    /// <summary>
    /// In an OnlineServer build each SharedTables object uses its own cache. Other builds share the
    /// static caches, so data cached by one object is visible to all.
    /// </summary>
    internal InstallProfileRecordListCache InstalledProfileCache { get { return BuildType.Online == BuildOnlineEnum.OnlineServer ? _installedProfileCache1 : _installedProfileCache; } }
    internal InstalledProfileCacheItemCache InstalledProfileJoinCache { get { return BuildType.Online == BuildOnlineEnum.OnlineServer ? _installedProfileJoinCache1 : _installedProfileJoinCache; } }
    internal Dictionary<string,ProfileVersionsRecord[]> ProfileVersionsCache { get { return BuildType.Online == BuildOnlineEnum.OnlineServer ? _profileVersionsCache1 : _profileVersionsCache; } }

    #endregion

    #region Tables

    [NotNull]
    public Config ConfigTable {
      get {
        // Lazy creation with a null owner and this manager. A non-null field is what
        // InitTableArray and the Setup methods treat as opened.
        return _config = _config ?? new Config(_database, null, this);
      }
    }

    [NotNull]
    public IniFile IniFileTable {
      get {
        return _iniFile = _iniFile ?? new IniFile(_database, null, this);
      }
    }

    [NotNull]
    public InstalledProfile InstalledProfileTable {
      get {
        return _installedProfile = _installedProfile ?? new InstalledProfile(_database, null, this);
      }
    }

    [NotNull]
    public ProfileVersions ProfileVersionsTable {
      get {
        return _profileVersions = _profileVersions ?? new ProfileVersions(_database, null, this);
      }
    }

    [NotNull]
    public SharedInstanceData SharedInstanceDataTable {
      get {
        return _sharedInstanceData = _sharedInstanceData ?? new SharedInstanceData(_database, null, this);
      }
    }

    [NotNull]
    public SharedLocks SharedLocksTable {
      get {
        return _sharedLocks = _sharedLocks ?? new SharedLocks(_database, null, this);
      }
    }

    [NotNull]
    public SharedProfile SharedProfileTable {
      get {
        return _sharedProfile = _sharedProfile ?? new SharedProfile(_database, null, this);
      }
    }

    //---------------------------------------------------------------------------------------------------

    #region Interfaces

    [NotNull]
    public IConfig Config { get { return ConfigTable; } }
    [NotNull]
    public IIniFile IniFile { get { return IniFileTable; } }
    [NotNull]
    public IInstalledProfile InstalledProfile { get { return InstalledProfileTable; } }
    [NotNull]
    public IProfileVersions ProfileVersions { get { return ProfileVersionsTable; } }
    [NotNull]
    public ISharedInstanceData SharedInstanceData { get { return SharedInstanceDataTable; } }
    [NotNull]
    public ISharedLocks SharedLocks { get { return SharedLocksTable; } }
    [NotNull]
    public ISharedProfile SharedProfile { get { return SharedProfileTable; } }
#endregion
    #endregion

    #region Table Layouts

    /// <summary>
    /// Version 2 is reached through the two steps in UpdateLayout: 0 to 1, then 1 to 2.
    /// </summary>
    public virtual int CurrentLayoutVersion { get { return 2; } }

    public virtual bool UpdateLayout(ref int layoutVersion, bool updateLayout, bool updateData, out string reason) {

      reason = null;

      // Step 0 to 1 builds every table and adds the base-instance column to each
      // BaseInstanceTable. With updateLayout false, the version still advances without schema
      // changes.
      if (layoutVersion == 0) {
        if (updateLayout) {
          foreach (Table table in InitTableArray(null, false)) {
            BaseInstanceTable baseInstanceTable = table as BaseInstanceTable;
            // On failure, reason comes from AddBaseInstanceColumn and layoutVersion stays at 0, so
            // the step is attempted again on the next call.
            if ((baseInstanceTable != null) && (!baseInstanceTable.AddBaseInstanceColumn(out reason)))
              return false;
          }
        }
        ++layoutVersion;
      }

      if (layoutVersion == 1) {
        // Step 1 to 2 is delegated entirely to InstalledProfile. On failure layoutVersion stays at
        // 1.
        if (!InstalledProfileTable.UpdateLayout(layoutVersion, updateLayout, updateData, out reason))
          return false;
        ++layoutVersion;
      }

      // Starting from 0 the value goes 0, 1, 2 and the method returns true. A starting value above
      // 2 or below 0 skips both steps and yields false.
      return (layoutVersion == CurrentLayoutVersion);
    }

    #endregion
  }
#pragma warning restore CS0067
}
