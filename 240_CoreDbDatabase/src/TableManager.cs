/*
 * Connects a named collection of tables to a database built from Settings, then checks whether the
 * stored layout and data versions are behind AppLayoutVersion. Connect builds the Server and
 * Database, confirms the database exists, and hands off to CheckLayoutVersion. CheckLayoutVersion
 * caches one result per database identity and collection name, shared by all instances. When an
 * update is needed, TryCheckLayoutVersion either runs layout and data steps one version at a time
 * through the overridable UpdateLayout, or writes them to a SQL script or a pending text file
 * beside the settings file. Versions and the update marker live in the settings XML, or in the
 * database when overrides supply a shared-locks table and version-table handlers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Jalterel.Core.Project;

/*
    Table Manager Class
        used to manage application table collections
*/

namespace Core.Db.Database
{
    [Serializable]
    public partial class TableManager : Core.Interface.IDatabase.ITableManager
    {
        /// <summary>
        /// Outcome codes set by Connect and turned into text by FormatConnectionError. NoError is
        /// the only success value. Codes with no case there, such as LayoutUpdatePending,
        /// GenericFailure and UserDismiss, fall to the default branch and return additionalInfo
        /// unchanged.
        /// </summary>
        public enum ConnectFailureEnum
        {
            NoError,
            /// <summary>
            /// Set when the version dictionary could not be read; additionalInfo then carries the
            /// reader's reason.
            /// </summary>
            SettingsNotLoaded,
            /// <summary>
            /// additionalInfo carries the server name from settings.
            /// </summary>
            ServerNotConnected,
            /// <summary>
            /// additionalInfo carries the database name in database style.
            /// </summary>
            DatabaseDoesntExist,
            /// <summary>
            /// The update could not go ahead or failed: the update marker was already set, a step
            /// failed, or a file could not be deleted or written.
            /// </summary>
            LayoutNotUpdated,
            /// <summary>
            /// Layout changes were written to a SQL script and not run; additionalInfo names the
            /// script and the database.
            /// </summary>
            LayoutScripted,
            /// <summary>
            /// Data changes were written to a text file awaiting approval; the check returns false
            /// with this code.
            /// </summary>
            LayoutUpdatePending,
            // Named by 031 (Ixrerio.App.FieldApp: AppDatabase), which no version of the enum held; added at the end, no number moved.
            GenericFailure,
            // Named by 107 (Ixrerio.App.Helper's Xact: a remote connect the user dismissed), which no version of the enum held; added at the end, no number moved.
            UserDismiss
        }

        /* Table Manager Delegates
        */

        public delegate void LayoutUpdateEventHandler(object sender, AfterLayoutUpdateEventArgs e);

        /* Table Manager Attributes
        */
        protected Settings _settings;
        /// <summary>
        /// Replaced on each Connect; the copy constructor gives the copy its own Database object.
        /// </summary>
        protected Database _database;
        /// <summary>
        /// Key for this collection in the settings blocks, in version codes such as 'name.Layout',
        /// and in the elevated-user registry value name.
        /// </summary>
        private String _name;

        /// <summary>
        /// Invoked by OnAfterLayoutUpdate after layout or data versions advance.
        /// </summary>
        private LayoutUpdateEventHandler LayoutUpdateEvent;

        /// <summary>
        /// Static, so it is shared by every manager and thread. It maps
        /// 'databaseIdentity|collectionName' to the last check result. A stored true skips later
        /// checks, while a stored false makes the next Connect run the check again.
        /// </summary>
        private static readonly ConcurrentDictionary<String, bool> _checkLayoutVersions = new ConcurrentDictionary<string,bool>();

        /// <summary>
        /// Optional table names that FilteredTableArray passes to InitTableArray; null means no
        /// filter.
        /// </summary>
        private String[] _tableSubset;

        /* Table Manager Accessors
        */
        public virtual int AppLayoutVersion { get { return 0; } }

        public String Name
        {
            get { return _name; }
        }
        public Database Database
        {
            get { return _database; }
        }
        /// <summary>
        /// Each read calls InitTableArray again and turns its list into a new array.
        /// </summary>
        public Table[] TableArray 
        { 
            get
            {
                return InitTableArray(null, false).ToArray();
            }
        }
        /// <summary>
        /// Same as TableArray but limited to the names in _tableSubset.
        /// </summary>
        public Table[] FilteredTableArray 
        { 
            get
            {
                return InitTableArray(_tableSubset, false).ToArray();
            }
        }

        #region Jalterel.Core.Project.Impl
        /// <summary>
        /// Raises LayoutUpdateEvent with the version range just applied; layout is true for layout
        /// steps and false for data steps.
        /// </summary>
        private void OnAfterLayoutUpdate(int oldVersion, int newVersion, bool layout)
        {
            // The delegate is copied to a local so that a handler removed between the null check
            // and the call cannot leave the call on null.
            var d = LayoutUpdateEvent;
            if (d != null)
            {
                d(this, new AfterLayoutUpdateEventArgs(oldVersion, newVersion, layout));
            }
        }
        #endregion

        /* Table Manager Accessors
        */
        public virtual TableManager[] TableManagerArray { get { return new TableManager[] { this }; } }

        /* Table Manager Constructors
        */ 
        public TableManager(String name, Database database = null) 
        {
            // Settings stay null until Connect, so members that read _settings, such as the
            // version and marker helpers, need Connect first.
            _name = name;
            _database = database;
        }

        public TableManager(TableManager tableManager)
        {
            _name = tableManager._name;
            // New Database and Settings objects are built from the source's ones, so the copy does
            // not hold the same instances.
            _database = tableManager._database == null ? null : new Database(tableManager._database);
            _settings = tableManager._settings == null ? null : new Settings(tableManager._settings);
            _tableSubset = null;
            if (tableManager._tableSubset != null)
            {
                // The subset is copied element by element, so changing one manager's array leaves
                // the other's untouched.
                _tableSubset = new string[tableManager._tableSubset.Length];
                tableManager._tableSubset.CopyTo(_tableSubset, 0);
            }
        }

        /* Table Manager virtual methods
        */

        /// <summary>
        /// Used to get a list of all Tables managed by this TableManager.
        /// </summary>
        /// <param name="subset">If null, returns all Tables, if a  list of one or more table names, returns a list of just those Tables.  (TableManagers that operate on two databases can use this to decide what database a given table is in)</param>
        /// <param name="onlyOpenedTables">If true, returns only the list of Tables that were open at the time of the call.</param>
        protected virtual List<Table> InitTableArray(String[] subset, bool onlyOpenedTables) 
        {
            // The base returns null, so TableArray and FilteredTableArray throw when ToArray is
            // called on a manager that does not override this.
            return null;
        }

        /// <summary>
        /// Updates layout from the specified version to AppLayoutVersion.  
        /// If the manager only manages a portion of the database defined by the underlying layout version, it doesn't need to override this.
        /// If descriptionsOnly is not null, fills descriptionsOnly with a list of strings describing what changes were made.
        /// </summary>
        /// <param name="layoutVersion"></param>
        /// <param name="updateLayout"></param>
        /// <param name="descriptionsOnly"></param>
        /// <returns>true on success or false on failure.</returns>
        public virtual bool UpdateLayout(
            int layoutVersion, 
            bool updateLayout, 
            List<String> descriptionsOnly, 
            out String reason,
            [CanBeNull] List<String> warnings
            )
        {
            // The base runs no step and reports failure with a null reason. A manager whose
            // AppLayoutVersion is above the stored version, and that does not override this,
            // therefore fails at the first step in ApplyLayoutChanges and ApplyDataChanges.
            reason = null;
            return false;
        }

        /* Table Manager methods
        */ 

        /// <summary>
        /// Connects to the database specified in settings.  Replaces the current instance settings and database.
        /// </summary>
        internal bool Connect(
            Settings settings, 
            bool tryConnect,
            bool usePooling,
            bool checkRegistry,
            bool allowOnlineLayoutUpdates,
            out ConnectFailureEnum reason,
            out String additionalInfo,
            [CanBeNull] List<String> warnings
            )
        {
            // success starts true, so when tryConnect is false or the database already exists,
            // control goes straight to the layout check.
            bool success = true;
            // Settings are replaced before anything can fail, so later version and marker reads
            // use these settings even after a failed connect.
            _settings = settings;
            var databaseName = settings.Database;
            reason = ConnectFailureEnum.NoError;
            additionalInfo = null;
            ComputerSettings computerSettings = null;
            // Per-machine settings are looked up by this computer's name, with a second lookup
            // under an empty-string key when that fails. If the collection is null,
            // computerSettings stays null.
            if (settings.ComputerSettingsCollection != null
                && !settings.ComputerSettingsCollection.TryGetValue(Environment.MachineName, out computerSettings))
            {
                settings.ComputerSettingsCollection.TryGetValue("", out computerSettings);
            }
            var server = new Server(
                settings.Driver, 
                settings.Server,
                settings.Port,
                settings.User,
                settings.Password,
                usePooling,
                computerSettings
                );
            _database = new Database(server, databaseName, settings.Owner, settings.UncBase, settings.DataPath);
            // Existence is checked only when tryConnect is true. A failed first check then probes
            // the server to tell an unreachable server from a missing database.
            if (tryConnect && !_database.Exists())
            {
                success = false;
                bool hostExists;
                String reason2;
                if (!server.CanConnect(out hostExists, out reason2))
                {
                    reason = ConnectFailureEnum.ServerNotConnected;
                    additionalInfo = settings.Server;
                }
                else
                {
                    if (hostExists)
                    {
                        // Exists is asked a second time after CanConnect succeeds, so a database
                        // that answers on the retry counts as connected.
                        if (_database.Exists())
                        {
                            success = true;
                        }
                        else
                        {
                            reason = ConnectFailureEnum.DatabaseDoesntExist;
                            additionalInfo = _database.GetName(Core.Interface.IDatabase.NameStyleEnum.Database);
                        }
                    }
                    else
                    {
                        // When CanConnect succeeds but hostExists comes back false, the result is
                        // also reported as a missing database.
                        reason = ConnectFailureEnum.DatabaseDoesntExist;
                        additionalInfo = _database.GetName(Core.Interface.IDatabase.NameStyleEnum.Database);
                    }
                }
            }
            // The layout check runs only after a good connect, and its reason and additionalInfo
            // replace the values set above.
            if (success)
            {
                success = CheckLayoutVersion(allowOnlineLayoutUpdates, out reason, out additionalInfo, warnings);
            }
            return success;
        }

        /// <summary>
        /// The base returns null, which makes IsUpdating and SetUpdating fall back to the Updating
        /// flag in the settings XML.
        /// </summary>
        protected virtual ISharedLocks GetSharedLocksTable()
        {
            return null;
        }

        /// <summary>
        /// Cached version dictionary. A null from the base makes GetDatabaseVersionDictionary build
        /// one from the selection handler, if one is supplied.
        /// </summary>
        protected virtual DatabaseVersionDictionary GetDatabaseVersionDictionary()
        {
            return null;
        }
        /// <summary>
        /// Receives the dictionary built from the version rows. The base discards it, so with no
        /// override every read rebuilds the dictionary.
        /// </summary>
        protected virtual void SetDatabaseVersionDictionary(DatabaseVersionDictionary dictionary)
        {
        }

        /// <summary>
        /// Returns the version rows. Each item's Code has the form 'name.type' and its Desc holds
        /// the version number as text.
        /// </summary>
        public delegate bool VersionTableGetSelectionItemsHandler(out List<DatabaseVersionSelectionItem> items, out string reason);
        /// <summary>
        /// A null from the base means no version rows are read, and versions come from the settings
        /// XML.
        /// </summary>
        protected virtual VersionTableGetSelectionItemsHandler GetVersionTableGetSelectionItemsFunction()
        {
            return null;
        }

        /// <summary>
        /// Writes one version row, identified by a code built by FormatDatabaseVersionCode.
        /// </summary>
        public delegate bool VersionTableUpdateHandler(string code, int version, out string reason);
        /// <summary>
        /// A non-null handler makes SetLayoutVersion and SetDataVersion write to the version rows
        /// instead of the settings XML. It also makes GetLayoutVersion and GetDataVersion write
        /// back any missing value.
        /// </summary>
        protected virtual VersionTableUpdateHandler GetVersionTableUpdateFunction()
        {
            return null;
        }

        /// <summary>
        /// Returns true with a null dictionary when there is no cache and no selection handler,
        /// which tells callers to use settings-based versions. It returns false only when the
        /// handler fails or a row cannot be split or parsed.
        /// </summary>
        private bool GetDatabaseVersionDictionary(out DatabaseVersionDictionary dictionary, out string reason)
        {
            dictionary = GetDatabaseVersionDictionary();
            if (dictionary != null)
            {
                reason = null;
                return true;
            }
            var items2Function = GetVersionTableGetSelectionItemsFunction();
            if (items2Function == null)
            {
                reason = null;
                return true;
            }
            List<DatabaseVersionSelectionItem> items;
            if (!items2Function(out items, out reason)) return false;
            dictionary = new DatabaseVersionDictionary();
            // Each row fills one field of its collection's entry. For example, Code
            // 'Orders.Layout' with Desc '12' sets LayoutVersion 12 on entry 'Orders'. Types other
            // than Layout and Data are ignored.
            foreach (var i in items)
            {
                try
                {
                    String name;
                    String type;
                    if (!SplitDatabaseVersionCode(i.Code, out name, out type, out reason)) return false;
                    var info = dictionary.GetNotNull(name);
                    // Int32.Parse throws on a non-numeric Desc; the catch turns that into a false
                    // return carrying the exception message.
                    var versionVal = Int32.Parse(i.Desc);
                    switch (type)
                    {
                        case "Layout":
                            info.LayoutVersion = versionVal;
                            break;
                        case "Data":
                            info.DataVersion = versionVal;
                            break;
                    }
                }
                catch (Exception e)
                {
                    reason = e.Message;
                    return false;
                }
            }
            // Only a fully parsed dictionary reaches the cache setter; any failure returns before
            // this.
            SetDatabaseVersionDictionary(dictionary);
            reason = null;
            return true;
        }

        /// <summary>
        /// An update counts as in progress when an exclusive 'DB'/'UPDATE' lock is held, if a
        /// shared-locks table exists, and otherwise when the Updating flag in settings is set.
        /// </summary>
        private bool IsUpdating()
        {
            var sharedLocks = GetSharedLocksTable();
            if (sharedLocks == null)
            {
                return _settings.Updating;
            }
            return sharedLocks.IsLocked("DB", "UPDATE", LockTypeEnum.Exclusive);
        }

        /// <summary>
        /// Sets or clears the update marker in the same store that IsUpdating reads. On the
        /// settings path the whole XML file is saved at once, and the save result is returned.
        /// </summary>
        private bool SetUpdating(bool updating, out string reason)
        {
            var sharedLocks = GetSharedLocksTable();
            if (sharedLocks == null)
            {
                _settings.Updating = updating;
                return _settings.SaveToXml(out reason);
            }
            if (updating)
            {
                String[] locks;
                // When the lock fails, locks holds the current holders, which are joined into the
                // reason. Holders 'a' and 'b' give "locked by 'a,b'".
                if (!sharedLocks.Lock("DB", "UPDATE", LockTypeEnum.Exclusive, null, out locks))
                {
                    reason = String.Format("Database Update locked by '{0}'", String.Join(",", locks));
                    return false;
                }
            }
            else if (!sharedLocks.Unlock("DB", "UPDATE"))
            {
                reason = "Database Update locked not cleared";
                return false;
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// info stays null when no dictionary exists; otherwise it is this collection's entry,
        /// fetched by Name through GetNotNull.
        /// </summary>
        private bool GetDatabaseVersionInfo(out DatabaseVersionInfo info, out string reason)
        {
            info = null;
            DatabaseVersionDictionary dictionary;
            if (!GetDatabaseVersionDictionary(out dictionary, out reason)) return false;
            if (dictionary != null)
            {
                info = dictionary.GetNotNull(Name);
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// The per-collection settings block, looked up by the manager's name and application
        /// layout version.
        /// </summary>
        private TableCollectionInfo GetTableCollectionInfo(TableManager manager)
        {
            return _settings.GetTableCollectionInfo(manager.Name, manager.AppLayoutVersion);
        }

        /// <summary>
        /// The version from the rows is used first. Without one, the settings value is used and,
        /// when a version table handler exists, written back to the rows so later reads find it.
        /// The reason from that write is not used.
        /// </summary>
        private int GetLayoutVersion(DatabaseVersionInfo info)
        {
            if (info?.LayoutVersion != null)
            {
                return info.LayoutVersion.Value;
            }
            var version = GetTableCollectionInfo(this).LayoutVersion;
            if (GetVersionTableUpdateFunction() != null)
            {
                String reason;
                this.SetLayoutVersion(version, out reason);
            }
            return version;
        }

        /// <summary>
        /// Same order as GetLayoutVersion, but a missing data version defaults to AppLayoutVersion,
        /// so a database with no data row needs no data update.
        /// </summary>
        private int GetDataVersion(DatabaseVersionInfo info)
        {
            if (info?.DataVersion != null)
            {
                return info.DataVersion.Value;
            }
            var version = AppLayoutVersion;
            if (GetVersionTableUpdateFunction() != null)
            {
                String reason;
                this.SetDataVersion(version, out reason);
            }
            return version;
        }

        /// <summary>
        /// Builds 'name.type'; for example, name Orders and type Data give 'Orders.Data'.
        /// SplitDatabaseVersionCode reverses it.
        /// </summary>
        private static String FormatDatabaseVersionCode(String name, String type)
        {
            return String.Format("{0}.{1}", name, type);
        }

        private static bool SplitDatabaseVersionCode(string code, out string name, out string type, out string reason)
        {
            name = null;
            type = null;
            // Empty parts are dropped, so 'Orders..Data' still splits into two parts. A name that
            // contains a dot gives three parts and is rejected.
            var strings = code.Split(new [] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            if (strings.Length != 2)
            {
                reason = "Invalid DatabaseVersion code format";
                return false;
            }
            name = strings[0];
            type = strings[1];
            reason = null;
            return true;
        }

        /// <summary>
        /// Without a version table handler, the new version goes into the settings block and the
        /// whole XML is saved. With one, the row is written first, and the cached entry is updated
        /// only after the write succeeds.
        /// </summary>
        private bool SetLayoutVersion(int version, out string reason)
        {
            var vtuHandler = GetVersionTableUpdateFunction();
            if (vtuHandler == null)
            {
                GetTableCollectionInfo(this).LayoutVersion = version;
                return _settings.SaveToXml(out reason);
            }
            DatabaseVersionInfo info;
            // The entry is fetched before the write so it can be kept in step with the row.
            if (!GetDatabaseVersionInfo(out info, out reason)) return false;
            var code = FormatDatabaseVersionCode(Name, "Layout");
            if (!vtuHandler(code, version, out reason)) return false;
            info.LayoutVersion = version;
            reason = null;
            return true;
        }

        /// <summary>
        /// Mirrors SetLayoutVersion for the data version, using the 'Data' suffix.
        /// </summary>
        private bool SetDataVersion(int version, out string reason)
        {
            var vtuHandler = GetVersionTableUpdateFunction();
            if (vtuHandler == null)
            {
                GetTableCollectionInfo(this).DataVersion = version;
                return _settings.SaveToXml(out reason);
            }
            DatabaseVersionInfo info;
            if (!GetDatabaseVersionInfo(out info, out reason)) return false;
            var code = FormatDatabaseVersionCode(Name, "Data");
            if (!vtuHandler(code, version, out reason)) return false;
            info.DataVersion = version;
            reason = null;
            return true;
        }

        /// <summary>
        /// Registry value name; for example, collection 'Orders' at application version 12 gives
        /// 'Orders.12', so each application version reads its own credentials.
        /// </summary>
        private String GetElevatedUserKey()
        {
            return String.Format("{0}.{1}", Name, AppLayoutVersion);
        }

        /// <summary>
        /// Errors are swallowed, so this cleanup, which runs from TryCheckLayoutVersion's finally
        /// block, never throws.
        /// </summary>
        private void RemoveElevatedUser()
        {
            try
            {
                Registry.DeleteRegistryValue(null, GetElevatedUserKey());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns false with hasElevatedUser false when no value is stored. hasElevatedUser turns
        /// true as soon as a value is found, even if decryption then fails, so the caller still
        /// deletes the value. Any exception gives false.
        /// </summary>
        private bool GetElevatedUser(out string user, out string password, out bool hasElevatedUser)
        {
            user = null;
            password = null;
            hasElevatedUser = false;
            try
            {
                var encrypted = Registry.GetRegistryValue(null, GetElevatedUserKey());
                if (String.IsNullOrEmpty(encrypted))
                {
                    return false;
                }
                hasElevatedUser = true;
                if (!DecryptElevatedUser(encrypted, out user, out password))
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Decodes the Base64 text, decrypts it through Server.Decrypt, and expects exactly one '|'
        /// between user and password. Any other part count, for example a password that contains
        /// '|', returns false with both outputs null.
        /// </summary>
        internal static bool DecryptElevatedUser(string encrypted, out string user, out string password)
        {
            user = null;
            password = null;
            var decrypted = Server.Decrypt(Convert.FromBase64String(encrypted));
            var strings = decrypted.Split(new[] { '|' });
            if (strings.Length != 2) return false;
            user = strings[0];
            password = strings[1];
            return true;
        }

        /// <summary>
        /// Decides whether steps may run directly. A not-online build with a not-online driver
        /// returns true and keeps the credentials unchanged. Otherwise direct updates need
        /// allowOnlineLayoutUpdates and a stored elevated user, whose credentials replace the
        /// database's until ResetUserAndPassword.
        /// </summary>
        private bool SetElevatedUserIfNeeded(bool allowOnlineLayoutUpdates, out bool hasElevatedUser)
        {
            if (BuildType.Online == Core.Data.BuildOnlineEnum.NotOnline && !Core.Sys.DriverEnumExtensions.IsOnline(_database.Server.Driver))
            {
                hasElevatedUser = false;
                return true;
            }
            // Online without permission: returns false, so TryCheckLayoutVersion writes a script
            // and a pending file instead of running steps.
            if (!allowOnlineLayoutUpdates)
            {
                hasElevatedUser = false;
                return false;
            }
            String user;
            String password;
            if (!GetElevatedUser(out user, out password, out hasElevatedUser))
            {
                return false;
            }
            OverrideUserAndPassword(user, password);
            return true;
        }

        /// <summary>
        /// Diagnostics that run only when DebugMode.LogDatabase is set; they dump the version
        /// sources behind an update. Exceptions are swallowed so logging cannot fail the connect.
        /// </summary>
        private void LogLayoutVersionSources(int layoutVersion, int dataVersion)
        {
            if (!DebugMode.LogDatabase)
            {
                return;
            }
            String reason;
            DatabaseVersionDictionary dictionary;
            String xml = null;
            try
            {
                DBLogFile.Log("================================================================================");
                DBLogFile.Log("Tables need updated:");
                DBLogFile.Log(String.Format("\tCollection={0}; Application version={1}; Database layout version={2}; Database data version={3}", Name, AppLayoutVersion, layoutVersion, dataVersion));
                DBLogFile.Log(String.Format("\r\nDatabase dictionary:"));
                // Calls the dictionary reader again, so when a selection handler exists but
                // nothing is cached, this reads the version rows a second time.
                if (!GetDatabaseVersionDictionary(out dictionary, out reason))
                {
                    DBLogFile.Log(String.Format("\tGetDatabaseVersionDictionary returned false.  Reason: '{0}'", reason));
                }
                else if (dictionary == null)
                {
                    DBLogFile.Log(String.Format("\tGetDatabaseVersionDictionary returned true, but dictionary is null."));
                }
                else if (dictionary.Count == 0)
                {
                    DBLogFile.Log(String.Format("\tdictionary.Count == 0"));
                }
                else
                {
                    foreach (var kv in dictionary)
                    {
                        DBLogFile.Log(String.Format("\tdictionary[{0}] = {1}", kv.Key, kv.Value));
                    }
                }
                DBLogFile.Log(String.Format("\r\nConfig.xml settings:"));
                // Logs the current settings as XML text, indented one level.
                if (!_settings.SaveToXmlString(out xml, out reason))
                {
                    DBLogFile.Log(String.Format("\tSaveToXmlString returned false.  Reason: '{0}'", reason));
                }
                else
                {
                    DBLogFile.Log(SysString.Indent(xml, 1));
                }
                DBLogFile.Log("================================================================================");
            }
            catch
            {
            }
        }

        private bool CheckLayoutVersion(bool allowOnlineLayoutUpdates, out ConnectFailureEnum reason, out string additionalInfo, [CanBeNull] List<String> warnings)
        {
            // The key joins the database identity and the collection name with '|'. Only a cached
            // true skips the check; a false is stored, but the next call runs the check again.
            var key = String.Format("{0}|{1}", Database.Identity, Name);
            bool result;
            if (_checkLayoutVersions.TryGetValue(key, out result) && result)
            {
                reason = ConnectFailureEnum.NoError;
                additionalInfo = null;
                return true;
            }
            result = TryCheckLayoutVersion(allowOnlineLayoutUpdates, out reason, out additionalInfo, warnings);
            _checkLayoutVersions[key] = result;
            return result;
        }

        private bool TryCheckLayoutVersion(bool allowOnlineLayoutUpdates, out ConnectFailureEnum reason, out string additionalInfo, [CanBeNull] List<String> warnings)
        {
            // A settings block created empty (LoadStatus FromEmpty) returns true without any
            // version checks.
            if (GetTableCollectionInfo(this).LoadStatus == TableCollectionInfo.LoadStatusEnum.FromEmpty)
            {
                reason = ConnectFailureEnum.NoError;
                additionalInfo = null;
                return true;
            }
            DatabaseVersionInfo versionInfo;
            if (!GetDatabaseVersionInfo(out versionInfo, out additionalInfo))
            {
                reason = ConnectFailureEnum.SettingsNotLoaded;
                return false;
            }
            // Both versions are compared with AppLayoutVersion. For example, layout 10, data 12
            // and application 12 mean only the layout needs work.
            var layoutVersion = GetLayoutVersion(versionInfo);
            var dataVersion = GetDataVersion(versionInfo);
            var layoutNeedsUpdate = layoutVersion < AppLayoutVersion;
            var dataNeedsUpdate = dataVersion < AppLayoutVersion;
            if (!layoutNeedsUpdate && !dataNeedsUpdate)
            {
                reason = ConnectFailureEnum.NoError;
                additionalInfo = null;
                return true;
            }
            LogLayoutVersionSources(layoutVersion, dataVersion);
            // The run stops while the update marker is set, reporting LayoutNotUpdated with
            // 'Update in progress'.
            if (IsUpdating())
            {
                reason = ConnectFailureEnum.LayoutNotUpdated;
                additionalInfo = "Update in progress";
                return false;
            }
            var updateUpdating = false;
            bool hasElevatedUser;
            // true means steps run directly; false means the layout becomes a SQL script and the
            // data a pending file. updateData always equals updateUser here.
            var updateUser = SetElevatedUserIfNeeded(allowOnlineLayoutUpdates, out hasElevatedUser);
            var updateData = updateUser;
            try
            {
                // The marker is set only for direct updates; script and pending-file generation do
                // not take it.
                if (updateUser || updateData)
                {
                    // updateUpdating records that this run set the marker, so the finally block
                    // clears only a marker it set.
                    updateUpdating = SetUpdating(true, out additionalInfo);
                    if (!updateUpdating)
                    {
                        reason = ConnectFailureEnum.LayoutNotUpdated;
                        return false;
                    }
                }
                var sendMail = false;
                var messageBody = (String) null;   
                if (layoutNeedsUpdate)
                {
                    if (!updateUser)
                    {
                        // GenerateSqlScript returns false with LayoutScripted once a script is
                        // written, so a scripted layout ends the check before the data is looked
                        // at.
                        if (!GenerateSqlScript(layoutVersion, out reason, out additionalInfo, warnings))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        String reason2;
                        // Runs every layout step from layoutVersion up to AppLayoutVersion against
                        // the database, storing the version after each step.
                        if (!ApplyLayoutChanges(layoutVersion, null, out reason2, warnings))
                        {
                            reason = ConnectFailureEnum.LayoutNotUpdated;
                            additionalInfo = reason2;
                            return false;
                        }
                    }
                }
                if (dataNeedsUpdate)
                {
                    if (!updateData)
                    {
                        // Collects data step descriptions without running them. A non-empty list
                        // is written to a file and returned as true with LayoutUpdatePending.
                        if (!GenerateDataUpdateFile(dataVersion, out reason, out additionalInfo, warnings))
                        {
                            // generating pending file failed
                            return false;
                        }
                        if (reason == ConnectFailureEnum.LayoutUpdatePending)
                        {
                            sendMail = true;
                            // messageBody starts null and String.Format renders null as empty, so
                            // the text begins with a newline followed by the file message.
                            messageBody = String.Format("{0}\n{1}", messageBody, additionalInfo);
                        }
                    }
                    else
                    {
                        String reason2;
                        if (!ApplyDataChanges(dataVersion, null, out reason2, warnings))
                        {
                            reason = ConnectFailureEnum.LayoutNotUpdated;
                            additionalInfo = reason2;
                            return false;
                        }
                    }
                }
                // Pending data changes end in a false return, so the caller does not treat the
                // database as current. CheckLayoutVersion then caches false, and the next Connect
                // checks again.
                if (sendMail)
                {
                    reason = ConnectFailureEnum.LayoutUpdatePending;
                    additionalInfo = messageBody;
                    return false;
                }
                reason = ConnectFailureEnum.NoError;
                additionalInfo = null;
                return true;
            }
            finally
            {
                // Cleanup runs on every exit. Stored elevated credentials are deleted once found,
                // the database's own credentials are restored, and the update marker is cleared if
                // this run set it.
                if (hasElevatedUser)
                {
                    RemoveElevatedUser();
                }
                ResetUserAndPassword();
                if (updateUpdating)
                {
                    string s;
                    this.SetUpdating(false, out s);
                }
            }
        }

        /// <summary>
        /// Both helpers pass through to the current Database, so they need Connect to have created
        /// it.
        /// </summary>
        internal void OverrideUserAndPassword(String user, String password)
        {
            _database.OverrideUserAndPassword(user, password);
        }

        internal void ResetUserAndPassword()
        {
            _database.ResetUserAndPassword();
        }

        /// <summary>
        /// Writes the layout steps to SqlScript_&lt;name&gt;_&lt;from&gt;_to_&lt;to&gt;.sql beside
        /// the settings file. For example, collection Orders going from 10 to 12 gives
        /// SqlScript_Orders_10_to_12.sql. The static ServerCommunicate settings that send SQL to
        /// the file are restored in finally; being static, they also apply to any other database
        /// work during the call.
        /// </summary>
        private bool GenerateSqlScript(int layoutVersion, out ConnectFailureEnum reason, out string additionalInfo, [CanBeNull] List<String> warnings)
        {
            var oldSqlScriptFilename = ServerCommunicate.SqlScriptFilename;
            var sqlScriptFilename = Path.Combine(
                Path.GetDirectoryName(_settings.Filename),
                String.Format("SqlScript_{0}_{1}_to_{2}.sql", this.Name, layoutVersion, AppLayoutVersion)
                );
            // An earlier script with the same name is removed first; only a failed delete stops
            // the run.
            if (SysFile.SafeDeleteFile(sqlScriptFilename) == SysFile.SafeDeleteFileStatus.Failed)
            {
                reason = ConnectFailureEnum.LayoutNotUpdated;
                additionalInfo = String.Format("Could not delete file '{0}'", sqlScriptFilename);
                return false;
            }
            ServerCommunicate.SqlScriptFilename = sqlScriptFilename;
            var oldGenerateSqlOnly = ServerCommunicate.GenerateSQLOnly;
            ServerCommunicate.GenerateSQLOnly = true;
            try
            {
                String reason2;
                if (!ApplyLayoutChanges(layoutVersion, null, out reason2, warnings))
                {
                    reason = ConnectFailureEnum.LayoutNotUpdated;
                    additionalInfo = String.Format("Could not write all layout changes to file '{0}'.  Reason '{1}'", ServerCommunicate.SqlScriptFilename, reason2);
                    return false;
                }
                // A script file exists only if some step produced SQL. In that case trailer lines
                // are appended and the method returns false with LayoutScripted. With no file, no
                // SQL was needed, and it returns true.
                if (File.Exists(ServerCommunicate.SqlScriptFilename))
                {
                    var extraSql = new List<string>
                    {
                        "",
                        "-------------------------------------------------------------------------------",
                        "-- Run the following update command only if all preceeding statements succeeded",
                        "-------------------------------------------------------------------------------"
                    };
                    // The commented version update targets the shared instance table for the
                    // 'Shared' collection and the global data table for every other name.
                    if (Name == "Shared")
                    {
                        extraSql.Add(String.Format("-- update shared_instance_data set description = '{0}' where instance = 0 and type = 'DatabaseVersion' and code = '{1}.Layout';", AppLayoutVersion, Name));
                    }
                    else
                    {
                        extraSql.Add(String.Format("-- update global_data set description = '{0}' where base_instance = 0 and type = 'DatabaseVersion' and code = '{1}.Layout';", AppLayoutVersion, Name));
                    }
                    extraSql.Add("");
                    extraSql.Add("-----------------------------------------------------------------------------------");
                    extraSql.Add("-- You need to run the following only once (after running all other update scripts)");
                    extraSql.Add("-----------------------------------------------------------------------------------");
                    extraSql.Add("-- execute grants_and_synonyms('y');");
                    // The read-only grant user is the settings user in lower case with 'app'
                    // replaced by 'qa'; for example, 'AppUser' becomes 'qauser'.
                    extraSql.Add(String.Format("-- execute grants_and_synonyms_ro('{0}','y');", _settings.User.ToLower().Replace("app", "qa")));
                    File.AppendAllLines(ServerCommunicate.SqlScriptFilename, extraSql.ToArray());
                    reason = ConnectFailureEnum.LayoutScripted;
                    additionalInfo = String.Format("Run '{0}' on database '{1}' to update the layout", ServerCommunicate.SqlScriptFilename, _settings.Database);
                    return false;
                }
            }
            finally
            {
                ServerCommunicate.GenerateSQLOnly = oldGenerateSqlOnly;
                ServerCommunicate.SqlScriptFilename = oldSqlScriptFilename;
            }
            reason = ConnectFailureEnum.NoError;
            additionalInfo = null;
            return true;
        }

        /// <summary>
        /// Asks ApplyDataChanges for descriptions only and writes them to
        /// Data_&lt;name&gt;_&lt;from&gt;_to_&lt;to&gt;.txt beside the settings file. A non-empty
        /// list returns true with LayoutUpdatePending; an empty one writes no file and returns true
        /// with NoError.
        /// </summary>
        private bool GenerateDataUpdateFile(int dataVersion, out ConnectFailureEnum reason, out string additionalInfo, [CanBeNull] List<String> warnings)
        {
            var filename = Path.Combine(
                Path.GetDirectoryName(_settings.Filename),
                String.Format("Data_{0}_{1}_to_{2}.txt", this.Name, dataVersion, AppLayoutVersion)
                );
            if (SysFile.SafeDeleteFile(filename) == SysFile.SafeDeleteFileStatus.Failed)
            {
                reason = ConnectFailureEnum.LayoutNotUpdated;
                additionalInfo = String.Format("Could not delete file '{0}'", filename);
                return false;
            }
            try
            {
                var list = new List<String>();
                String reason2;
                if (!ApplyDataChanges(dataVersion, list, out reason2, warnings))
                {
                    reason = ConnectFailureEnum.LayoutNotUpdated;
                    additionalInfo = String.Format("Could not determine changes for '{0}'.  Reason '{1}'", filename, reason2);
                    return false;
                }
                if (list.Count > 0)
                {
                    File.WriteAllLines(filename, list);
                    reason = ConnectFailureEnum.LayoutUpdatePending;
                    additionalInfo = String.Format("Pending changes need to be approved '{0}'", filename, _settings.Filename, Name, AppLayoutVersion);
                    return true;
                }
            }
            catch (Exception e)
            {
                reason = ConnectFailureEnum.LayoutNotUpdated;
                additionalInfo = String.Format("Could not write to file '{0}'.  Reason: '{1}'", filename, e.Message);
                return false;
            }
            reason = ConnectFailureEnum.NoError;
            additionalInfo = null;
            return true;
        }

        /// <summary>
        /// Runs UpdateLayout once per version, from layoutVersion up to AppLayoutVersion. A failed
        /// step stops the loop, while a failed version save is recorded and the loop goes on. The
        /// out reason is set in finally from all recorded reasons, joined by CRLF.
        /// </summary>
        private bool ApplyLayoutChanges(int layoutVersion, List<String> descriptionsOnly, out string reason, [CanBeNull] List<String> warnings)
        {
            var reasons = new List<String>();
            var ver = layoutVersion;
            try 
            {
                // For example, starting at 10 with application version 12, steps 10 and 11 run,
                // and the stored version becomes 11 and then 12.
                while (ver < AppLayoutVersion)
                {
                    if (!this.UpdateLayout(ver, true, descriptionsOnly, out reason, warnings))
                    {
                        reasons.Add(reason);
                        break;
                    }
                    ver = ver + 1;
                    // Versions are stored only when the changes really ran: not in description
                    // mode and not while a SQL script is being written.
                    if (descriptionsOnly == null && !ServerCommunicate.GenerateSQLOnly 
                        && !this.SetLayoutVersion(ver, out reason))
                    {
                        reasons.Add(reason);
                    }
                }
                // Grants and the event run once after at least one step succeeded, even if a later
                // step failed.
                if (ver > layoutVersion && descriptionsOnly == null && !ServerCommunicate.GenerateSQLOnly)
                {
                    if (!this.Database.RunUpdateGrantsIfNeeded(out reason))
                    {
                        reasons.Add(reason);
                    }
                    OnAfterLayoutUpdate(layoutVersion, ver, true);
                }
            }
            catch (Exception x)
            {
                // An exception returns false; the finally block still builds the reason, including
                // the exception message.
                reasons.Add(x.Message);
                return false;
            }
            finally
            {
                reason = reasons.Count == 0 ? null : String.Join("\r\n", reasons.ToArray());
            }
            return (reasons.Count == 0);
        }

        /// <summary>
        /// Same loop as ApplyLayoutChanges, but it passes updateLayout false and tracks data
        /// versions; no grants are run afterwards.
        /// </summary>
        private bool ApplyDataChanges(int dataVersion, List<String> descriptionsOnly, out string reason, [CanBeNull] List<String> warnings)
        {
            var reasons = new List<String>();
            var ver = dataVersion;
            try
            {
                while (ver < AppLayoutVersion)
                {
                    if (!this.UpdateLayout(ver, false, descriptionsOnly, out reason, warnings))
                    {
                        reasons.Add(reason);
                        break;
                    }
                    ver = ver + 1;
                    if (descriptionsOnly == null && !ServerCommunicate.GenerateSQLOnly
                        && !this.SetDataVersion(ver, out reason))
                    {
                        reasons.Add(reason);
                    }
                }
                if (ver > dataVersion && descriptionsOnly == null && !ServerCommunicate.GenerateSQLOnly)
                {
                    OnAfterLayoutUpdate(dataVersion, ver, false);
                }
            }
            catch (Exception x)
            {
                reasons.Add(x.Message);
                return false;
            }
            finally
            {
                reason = reasons.Count == 0 ? null : String.Join("\r\n", reasons.ToArray());
            }
            return (reasons.Count == 0);
        }

        /* Table Manager static methods
        */ 
        protected static void AddTable([NotNull] List<Table> tables, [NotNull] Table table, List<String> subset)
        {
            // Adds the table when no subset is given or its database-style name is in the list.
            // List.Contains compares exact strings.
            if (subset == null || subset.Contains(table.GetName(Core.Interface.IDatabase.NameStyleEnum.Database)))
            {
                tables.Add(table);
            }
        }


        /// <summary>
        /// A null table counts as success. When Create fails, the table goes to diffLayout if it
        /// already exists, and otherwise to failed with an empty message; either way the method
        /// returns false.
        /// </summary>
        internal static bool CreateOneTable([CanBeNull] Table table, [NotNull] List<TableResult> failed, [NotNull] List<Table> diffLayout)
        {
            if (table != null && !table.Create())
            {
                if (table.Exists())
                {
                    diffLayout.Add(table);
                }
                else
                {
                    failed.Add(new TableResult(table,String.Empty));
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Maps a connect result to its message text; codes with no case return additionalInfo
        /// unchanged.
        /// </summary>
        public static string FormatConnectionError(ConnectFailureEnum reason, string additionalInfo)
        {
            switch (reason)
            {
                case ConnectFailureEnum.NoError:
                    return RS.CONNECTION_ERROR_NO_ERROR(additionalInfo);
                case ConnectFailureEnum.SettingsNotLoaded:
                    return RS.CONNECTION_ERROR_SETTINGS_NOT_LOADED(additionalInfo);
                case ConnectFailureEnum.ServerNotConnected:
                    return RS.CONNECTION_ERROR_SERVER_NOT_CONNECTED(additionalInfo);
                case ConnectFailureEnum.DatabaseDoesntExist:
                    return RS.CONNECTION_ERROR_DATABASE_DOESNT_EXIST(additionalInfo);
                case ConnectFailureEnum.LayoutNotUpdated:
                    return RS.CONNECTION_ERROR_LAYOUT_NOT_UPDATED(additionalInfo);
                case ConnectFailureEnum.LayoutScripted:
                    return RS.CONNECTION_ERROR_LAYOUT_SCRIPTED(additionalInfo);
                default:
                    return additionalInfo;
            }
        }
    }
}
