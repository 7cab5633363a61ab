using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;
using Core.Sys;
using System;
using Ixrerio.Interface.ITables;
using System.Collections.Generic;
using System.Linq;
using Shared.Interfaces;
using Core.Interface.ITables;
using Shared.Logging;
using Core.Data;
using Core.Sys.Zip;
using Core.Sys.NoRes;
using System.IO;
using Core.Busi;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Core.Sys.XactDocs;

namespace Shared.Xm8Operations
{
    /// <summary>
    /// Holds the tables for the operations.
    /// </summary>
    public abstract class BaseXm8SyncTableOperations : IXm8SyncTableOperations
    {
        // ReSharper disable InconsistentNaming
        private const string InstanceTable = "INSTANCE_DATA";
        // ReSharper restore InconsistentNaming

        private const int SyncInMemoryLimit = 5000000;//5mb
        /// <summary>
        /// The offsets tag each profile or type table with its source collection; the scheme
        /// assumes no collection holds 100 or more tables, or indexes would spill into the next
        /// range.
        /// </summary>
        private const int Xm8Offset = 0;
        private const int CoreOffset = 100;
        private const int SharedOffset = 200;

        /// <summary>
        /// The state object for IXRERIO
        /// </summary>
        protected readonly IXm8State _xm8State;
        public IXm8State Xm8State => _xm8State;
        private string _oldProfileCode;
        private SysDictionary<string> _instanceTables;
        /// <summary>
        /// The lazy getters rebuild every collection at once, so reading any one of them fills all
        /// four.
        /// </summary>
        private SysDictionary<string> InstanceTables
        {
            get
            {
                if (_instanceTables == null)
                {
                    BuildCollectionOfTableTypes();
                }

                return _instanceTables;
            }
        }

        private SysDictionary<string> _baseInstanceTables;
        private SysDictionary<string> BaseInstanceTables
        {
            get
            {
                if (_baseInstanceTables == null)
                {
                    BuildCollectionOfTableTypes();
                }

                return _baseInstanceTables;
            }
        }

        private Dictionary<string, ITable> _tables;
        private Dictionary<string, ITable> Tables
        {
            get
            {
                if (_tables == null)
                {
                    BuildCollectionOfTableTypes();
                }

                return _tables;
            }
        }

        private Dictionary<string, int> _profileAndTypeTables;
        protected Dictionary<string, int> ProfileAndTypeTables
        {
            get
            {
                if (_profileAndTypeTables == null)
                {
                    BuildCollectionOfTableTypes();
                }

                return _profileAndTypeTables;
            }
        }

        private bool _profileChanged;

        protected BaseXm8SyncTableOperations(IXm8State xm8State)
        {
            _xm8State = xm8State;
        }

        /// <summary>
        /// Imports the given cloud sync object.
        /// </summary>
        public bool ImportSyncedObject(CloudSyncObject syncObject, byte[] dataBytes)
        {
            // The import is only skipped when both names are empty; a missing table name with a
            // data type still reaches ImportSyncTable, where ToUpper would throw on null and be
            // logged as an exception.
            if (string.IsNullOrEmpty(syncObject.DataTypeName) && string.IsNullOrEmpty(syncObject.TableName))
            {
                return false;
            }

            return ImportSyncTable(dataBytes, syncObject.TableName, syncObject.DataTypeName, syncObject.SyncSituation);
        }

        /// <summary>
        /// Imports the table specified by table and type name pulling information specific to the situation whether it be local or shared.
        /// </summary>
        private bool ImportSyncTable(byte[] tableBytes, string tableName, string dataType, int syncSituation)
        {
            string reason = null;
            var ret = false;
            var xZip = new XactZip();
            ITable table = null;

            try
            {
                if (xZip.Load(tableBytes, out reason))
                {

                    // Plain tables are looked up directly, while profile and type tables are
                    // fetched fresh from their source collection by stored index.
                    if (Tables.TryGetValue(tableName.ToUpper(), out table) ||
                        GetProfileTypeTable(tableName,out table))//try to get from dictionary of single tables - non profile and type table 
                    {
                        table = GetTableForImport(table, (CloudSyncData.SituationTypes) syncSituation, dataType);
                       
                        var impOption = new ImportOptions(false, false, false, false, true, true);
                        PreWriteDataRow tableHook = table.GetPreWriteFunctionForUpdate();
                        // Payloads over 5,000,000 bytes are unzipped to a temporary directory
                        // instead of being imported from memory.
                        ret = tableBytes.Length > SyncInMemoryLimit ?
                              ImportSyncTableFromDisk(xZip, table, impOption, tableHook, out reason) : 
                              ImportSyncTableFromMemory(xZip, table, impOption, tableHook, out reason);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFailure(tableName, dataType, " due to an exception", ex.Message);
            }
            finally
            {
                // The zip is closed whether the import succeeded or threw, and any failure,
                // including a table name that was not found, is logged with its reason.
                xZip.Close(true);
                
                if (!ret)
                {
                    LogFailure(tableName, dataType, "", reason);
                }
            }

            return ret;
        }

        /// <summary>
        /// Needed to cast to child interfaces instead of just passing them
        /// </summary>
        private void CastTable(ITable table, out IXidTable xidTable, out IUserTable userTable, out ITypeTable typeTable)
        {
            xidTable = table as IXidTable;
            userTable = table as IUserTable;
            typeTable = table as ITypeTable;
        }

        /// <summary>
        /// Sets the table state according to the situation.  Sets the proper xid, user, and type filters on the table.
        /// </summary>
        private ITable GetTableForImport(ITable table, CloudSyncData.SituationTypes situation, string dataType)
        {
            // ReplaceData and MergeData are the shared project situations; they also count as
            // current-user situations.
            var sharedProject = situation == CloudSyncData.SituationTypes.ReplaceData
                || situation == CloudSyncData.SituationTypes.MergeData;

            var currentUser = situation == CloudSyncData.SituationTypes.Replace
                              || situation == CloudSyncData.SituationTypes.Merge
                              || sharedProject;

            var clearUser = situation == CloudSyncData.SituationTypes.Archive
                               || situation == CloudSyncData.SituationTypes.Unarchive;


            ITable newTable = table;
            
            CastTable(newTable, out var xidTable, out var userTable, out var typeTable);
            
            // Filtered tables are copied before filters are set, so the shared table instances
            // held in the state are never altered.
            if ((xidTable != null || userTable != null || typeTable != null))
            {
                newTable = newTable.ConstructCopy();
                CastTable(newTable, out xidTable, out userTable, out typeTable);
            }

            //Set the xid for non user tables or for a shared project
            if (xidTable != null && (userTable == null || sharedProject))
            {
                var hasInstance = xidTable.XidXorInstance;
                List<long> xids = null;
                if (currentUser)
                {
                    if (hasInstance)
                    {
                        // Instance tables are re-copied for instance 0 under the current user; the
                        // cast is repeated because the copy may implement a different set of
                        // interfaces.
                        newTable = (newTable as IInstanceTable)?.ConstructICopy(0);

                        CastTable(newTable, out xidTable, out userTable, out typeTable);
                    }

                    xids = new List<long>
                    {
                        _xm8State.UserXid
                    };
                }
                else if (clearUser || hasInstance)
                {
                    // Archive, unarchive and other instance imports are filtered to xid 0; any
                    // remaining situation leaves the xid filter off.
                    xids = new List<long> {0};
                }

                if (xidTable != null)
                {
                    xidTable.FilterToXidDuringImport = xids != null;
                    xidTable.SetXids(xids);
                }
            }

            //Set the user
            if (userTable != null && !sharedProject)
            {
                List<string> users = null;
                if (currentUser)
                {
                    users = new List<string>
                    {
                        _xm8State.UserCode
                    };
                }
                else if (clearUser)
                {
                    // Archived data has no owner, so it is filtered to the empty user code.
                    users = new List<string> {string.Empty};
                }

                userTable.FilterToUserDuringImport = users != null;
                userTable.SetUsers(users);
            }
            
            //Sets the type - it is not dependent on the situation
            if (typeTable != null)
            {
                List<string> types = null;
                if (!string.IsNullOrEmpty(dataType))
                {
                    types = new List<string> {dataType};
                }

                // With no data type given, the type filter is turned off and all types are
                // imported.
                typeTable.FilterToTypeDuringImport = types != null;
                typeTable.SetTypes(types);
            }

            // Only installed profile tables also filter by instance.
            if (newTable is IInstalledProfile)
            {
                newTable.FilterLevel = FilterLevelEnum.Type | FilterLevelEnum.Profile
                    | FilterLevelEnum.User | FilterLevelEnum.Instance;
            }
            else
            {
                newTable.FilterLevel = FilterLevelEnum.Type | FilterLevelEnum.Profile
                    | FilterLevelEnum.User;
            }

            return newTable;
        }

        private static void LogFailure(string tableName, string dataType, string exception, string error)
        {
            Log.WriteLog(LogLevel.Warning, $"Import of table '{tableName}' and data type '{dataType}' failed{exception}. {error}");
        }


        /// <summary>
        /// Imports a sync table
        /// </summary>
        /// <param name="xZip">The data containing the table</param>
        /// <param name="table">The table being imported into</param>
        /// <param name="options">Options for the import</param>
        /// <param name="preWrite">Function to use checks on whether a row should be imported</param>
        private static bool ImportSyncTableFromMemory([NotNull] XactZip xZip, [NotNull] ITable table, ImportOptions options, PreWriteDataRow preWrite, out string reason)
        {
            return table.Import(new Core.Sys.XactZipDirectory(xZip), options, preWrite, out _, null, out reason);
        }

        /// <summary>
        /// Imports a sync table
        /// </summary>
        /// <param name="xZip">The data containing the table</param>
        /// <param name="table">The table being imported into</param>
        /// <param name="options">Options for the import</param>
        /// <param name="preWrite">Function to use checks on whether a row should be imported</param>
        private bool ImportSyncTableFromDisk([NotNull] XactZip xZip, [NotNull] ITable table, ImportOptions options, PreWriteDataRow preWrite, out string reason)
        {
            // A GUID folder name keeps concurrent imports from sharing a directory; the folder is
            // removed even when the unzip or import fails.
            var tempPath = Path.Combine(Paths.GetTempPath(_xm8State.Instance), Guid.NewGuid().ToString());

            try
            {
                if (xZip.Unzip(tempPath, out reason))
                {
                    return table.Import(new RealDirectory(tempPath), options, preWrite, out _, null, out reason);
                }
            }
            finally
            {
                SysDirectory.SafeDeleteDirectory(tempPath, true);
            }

            return false;
        }

        private void BuildCollectionOfTableTypes()
        {
            _instanceTables = new SysDictionary<string>();
            _baseInstanceTables = new SysDictionary<string>();
            _tables = new Dictionary<string, ITable>();
            _profileAndTypeTables = new Dictionary<string, int>();
            AddTablesToCollection(_xm8State.Xm8Tables.GetAllTables(), Xm8Offset);
            AddTablesToCollection(_xm8State.CoreTables.GetAllTables(),CoreOffset);
            AddTablesToCollection(_xm8State.CoreTables.Shared.GetAllTables(),SharedOffset);
            // The instance data table is removed from the instance set so that
            // SortProfilesSyncObjects can put it first, on its own.
            _instanceTables.Remove(InstanceTable);
        }

        /// <summary>
        /// Iterate over the tables and add their names to the lookup collections
        /// </summary>
        private void AddTablesToCollection(ITable[] tables, int offset)
        {
            var count = tables.Length;
            for (var i = 0; i < count; ++i)
            {
                var table = tables[i];
                // A table is a base instance table only if it does not also implement the instance
                // interface; every table goes into exactly one of the two sets.
                var isBase = table is IBaseInstanceTable && !(table is IInstanceTable);
                var tableName = table.GetName(NameStyleEnum.Database).ToUpper();

                if (isBase)
                {
                    BaseInstanceTables.Add(tableName);
                }
                else
                {
                    InstanceTables.Add(tableName);
                }

                if (table is ITypeDbTable || table is IProfileDbTable)
                {
                    // Profile and type tables keep only an offset index; Add throws if two
                    // collections contain the same upper-cased name.
                    _profileAndTypeTables.Add(tableName, offset + i);
                }
                else
                {
                    _tables.Add(tableName, table);
                }
            }
        }
        private bool GetProfileTypeTable(string tableName, out ITable table)
        {
            var upperTableName = tableName.ToUpper();
            // This reads the field directly, so it relies on BuildCollectionOfTableTypes having
            // already run; ImportSyncTable guarantees that by first reading the Tables property.
            if (!_profileAndTypeTables.TryGetValue(upperTableName, out var index))
            {
                table = null;
                return false;
            }

            if (index >= SharedOffset)
            {
                table = _xm8State.CoreTables.Shared.GetAllTables()[index - SharedOffset];
            }
            else if (index >= CoreOffset)
            {
                table = _xm8State.CoreTables.GetAllTables()[index - CoreOffset];
            }
            else
            {
                table = _xm8State.Xm8Tables.GetAllTables()[index];
            }

            return table != null;
        }

        /// <summary>
        /// Attempt to update a user in the user table and if it does not exist add it.
        /// </summary>
        private static bool UpdateOrAddUserRecToTable(UserRecord userRec, ref bool newUser, IUser userTbl)
        {
            // A failed update is taken to mean that the user does not exist yet, so the record is
            // then added.
            if (!userTbl.Update(userRec.Code, userRec))
            {
                //update failed so it doesn't exist - add it
                if (!userTbl.Add(userRec))
                {
                    return false;
                }

                newUser = true;
            }

            return true;
        }

        /// <summary>
        /// Sets the ixrerio state with the user code and profile code.  Adds a project filter record if the user is new.
        /// </summary>
        private bool ResetXm8StateAccordingToUserRec(UserRecord userRec, IPreferences preferences, bool newUser, string profileCode)
        {
            // The state is only reset, and the preference only stored, when both the user and the
            // profile could be set.
            if (_xm8State.SetUserAndProfile(userRec.Code, profileCode, out _))
            {
                _xm8State.ResetAll();
                if (newUser)
                {
                    _xm8State.CoreTables.UserData
                        .AddOrUpdate(
                            exists: null, 
                            user: _xm8State.UserCode,
                            type: UserDataType.ProjectFilter,
                            code: "local",
                            desc: string.Empty,
                            doc: new ProjFilterDoc());
                }

                preferences.UserCode = userRec.Code;
                return true;
            }

            return false;
        }

        private static void AddFilteredSyncObjects(List<CloudSyncObject> syncObjects, SysDictionary<string> filter, ref List<CloudSyncObject> filtered)
        {
            foreach (var tableSync in syncObjects.Select(sync => new {sync, name = sync.TableName})
                .Where(v => !string.IsNullOrEmpty(v.name))
                .Where(v => filter.Contains(v.name.ToUpper()))
                .Select(v => v.sync))
            {
                // The filters overlap, so duplicates are skipped and earlier placement takes
                // precedence.
                if (!filtered.Contains(tableSync))
                {
                    filtered.Add(tableSync);
                }
            }
        }

        /// <summary>
        /// Changes the profile to the given profile code, and stores the old profile to use when uploading.
        /// </summary>
        public bool ChangeProfile(string profileCode)
        {
            // The previous profile is recorded even when the change fails; RevertProfile then does
            // nothing because the changed flag stays false.
            _oldProfileCode = _xm8State.ProfileCode;
            _profileChanged = _xm8State.ChangeProfile(profileCode, out _);
            return _profileChanged;
        }

        /// <summary>
        /// Returns back to the old profile only if the profile is changed.
        /// </summary>
        public void RevertProfile()
        {
            if (!_profileChanged)
            {
                return;
            }
            
            _profileChanged = false;
            _xm8State.ChangeProfile(_oldProfileCode, out _);
        }

        /// <summary>
        /// Returns true if the passed in profile is the current profile set in the state object.
        /// </summary>
        public bool IsCurrentProfile(string profile)
        {
            return profile == _xm8State.ProfileCode;
        }

        /// <summary>
        /// Updates or adds the user record and sets the passed in profile code to the user.  
        /// If the user is new a project filter record is added.
        /// </summary>
        public bool SaveUserRecord(UserRecord userRec, IPreferences preferences, string profileCode)
        {
            if (userRec == null)
            {
                return false;
            }
            var newUser = false;
            var userTbl = _xm8State.CoreTables.User;

            //Update or add the user to the user table.
            if (!UpdateOrAddUserRecToTable(userRec, ref newUser, userTbl))
            {
                return false;
            }

            return ResetXm8StateAccordingToUserRec(userRec, preferences, newUser, profileCode);
        }

        /// <summary>
        /// Sorts the given table sync objects so that the ones that should go first are that way,
        /// </summary>
        public List<CloudSyncObject> SortProfilesSyncObjects(List<CloudSyncObject> syncObjects,
            out List<CloudSyncObject> baseInstanceObjects)
        {
            baseInstanceObjects = new List<CloudSyncObject>();

            if (syncObjects == null)
            {
                return new List<CloudSyncObject>();
            }

            var filteredSync = new List<CloudSyncObject>();
            var syncObjs = syncObjects;
            var instanceFilter = new SysDictionary<string>
            {
                InstanceTable
            };

            // The instance data table always comes first, followed by the instance tables; base
            // instance tables are returned separately through the out list.
            AddFilteredSyncObjects(syncObjs, instanceFilter, ref filteredSync);

            // The counts are compared to return early once every object has been placed.
            if (syncObjects.Count == filteredSync.Count)
            {
                return filteredSync;
            }

            AddFilteredSyncObjects(syncObjects, InstanceTables, ref filteredSync);

            if (syncObjects.Count == filteredSync.Count)
            {
                return filteredSync;
            }

            AddFilteredSyncObjects(syncObjects, BaseInstanceTables, ref baseInstanceObjects);

            return filteredSync;
        }
        /// <summary>
        /// A custom delete method that is in these child classes
        /// </summary>
        public abstract void ClearUserProfileData();

        /// <summary>
        /// The instance cache is cleared before switching so that no cached rows from the previous
        /// instance remain.
        /// </summary>
        public void ResetInstance(int instance)
        {
            Xm8State.CoreTables.ClearInstanceCache();
            Xm8State.SetInstance(instance);
        }
    }
}
