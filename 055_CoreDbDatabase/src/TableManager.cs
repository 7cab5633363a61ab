/*
 * Connects a named group of database tables to its server and database, and brings the table
 * layout and data up to the version the manager declares. Connect builds the Server and Database,
 * then compares the stored layout and data versions with CurrentLayoutVersion. When they are
 * behind, it writes an SQL script and then applies each version step through the overridable
 * UpdateLayout. Other methods verify, create, import and count tables, copy or delete instance
 * records, and update from XML files with a backup and restore around the update. Most of them
 * work on the list that InitTableArray returns, filtered by TableSubset where they pass it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using Core.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys;
using IDbCommand=System.Data.IDbCommand;

#pragma warning disable 1591

namespace Core.Db.Database
{
    [Serializable]
    public class TableManager : ITableManager
    {
        /// <summary>
        /// Outcome codes that Connect and GenerateSqlScript report; FormatConnectionError turns
        /// each code into message text together with the extra detail string.
        /// </summary>
        public enum ConnectFailureEnum
        {
            NoError,
            SettingsNotLoaded,
            ServerNotConnected,
            DatabaseDoesntExist,
            LayoutNotUpdated,
            /// <summary>
            /// Set when the layout changes were written to a script file that has to be run by
            /// hand.
            /// </summary>
            LayoutScripted,
        }

        // Class members
        protected Settings _settings;
        /// <summary>
        /// Assigned by Connect or by the copy constructor; the other database operations here read
        /// it directly.
        /// </summary>
        protected Database _database;
        private string _name;
        /// <summary>
        /// Names of the tables to work on, matched against HandleINTERNAL names by AddTable; null
        /// means every table.
        /// </summary>
        private string[] _tableSubset;
        internal bool PreparedToLoad;
        /// <summary>
        /// Read by CanUpdateTable; only the five-argument Update sets it, and it puts the value
        /// back to All after the call.
        /// </summary>
        protected UpdateProfileTables _updateProfileTables;
        protected bool _updateBaseInstanceTables;

        public TableManager(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Builds a new Database and Settings from the source's objects and gives the copy its own
        /// array of subset names, so a later change to one manager's subset array does not touch
        /// the other's.
        /// </summary>
        public TableManager(TableManager tableManager)
        {
            _name = tableManager._name;
            _database = tableManager._database == null ? null :  new Database(tableManager._database);
            _settings = tableManager._settings == null ? null : new Settings(tableManager._settings);
            _tableSubset = null;
            if (tableManager._tableSubset != null) {
                _tableSubset = new string[tableManager._tableSubset.Length];
                tableManager._tableSubset.CopyTo(_tableSubset, 0);
            }
        }

        public virtual TableManager ConstructCopy()
        {
            return null;
        }

        /// <summary>
        /// Returns the tables to work on, filtered by subset when one is given; this base version
        /// returns null, and the callers here use the result without a null check.
        /// </summary>
        protected virtual List<Table> InitTableArray(string[] subset, bool onlyOpenedTables)
        {
            return null;
        }

        public virtual string[] AllTableNames()
        {
            return null;
        }

        /// <summary>
        /// The base returns 0, so stored versions of 0 or more never count as behind and Connect
        /// makes no update.
        /// </summary>
        public virtual int CurrentLayoutVersion
        {
            get { return 0; }
        }

        /// <summary>
        /// ApplyLayoutChanges and ApplyDataChanges call this in a loop with version passed by ref;
        /// they only stop once version reaches CurrentLayoutVersion or a call returns false, so an
        /// override that returns true moves version forward.
        /// </summary>
        public virtual bool UpdateLayout(ref int layoutVersion, bool updateLayout, bool updateData, out string reason)
        {
            reason = null;
            return false;
        }


        /// <summary>
        /// Returns true when the database can be used at the current layout; otherwise reason and
        /// additionalInfo say why. When tryConnect is false the existence check is skipped, and the
        /// method goes straight to the version check.
        /// </summary>
        internal bool Connect(Settings settings, bool tryConnect, out ConnectFailureEnum reason, out string additionalInfo,
                              bool usePooling, bool checkRegistry)
        {
            // Sets _settings, _database
            bool retVal = true;
            _settings = settings;

            string profileDatabase = settings.Database;

            // On a Workstation build, a workstation whose IsWorkStation flag differs from
            // settings.Remote takes the database name from GetRemoteDatabaseName when that call
            // succeeds, in place of the profile's name.
            if (checkRegistry &&
                BuildType.Product == BuildProductEnum.Workstation &&
                ApplicationData.IsWorkStation != settings.Remote) {
                string registryDatabase;
                if (Database.GetRemoteDatabaseName(out registryDatabase))
                    profileDatabase = registryDatabase;    // Use registry instead of profile
            }

            reason = ConnectFailureEnum.NoError;
            additionalInfo = null;

            Server server = new Server(settings.Driver, settings.Server, settings.Remote, settings.Port, settings.User, settings.Password,
                                     settings.ImpUser, settings.ImpPassword, usePooling);

            _database = new Database(server, profileDatabase, settings.Owner, settings.UncBase, settings.DataPath);

            if (tryConnect && !_database.Exists())
            {
                retVal = false;

                bool serverConnect;
                string serverError;
                // Three outcomes: CanConnect failing gives ServerNotConnected with the server
                // name; a server that connects gets one more existence check; a server that cannot
                // connect reports the database as missing.
                if (!server.CanConnect(out serverConnect, out serverError))
                {
                    reason = ConnectFailureEnum.ServerNotConnected;
                    additionalInfo = settings.Server;
                }
                else if (serverConnect)
                {
                    if (_database.Exists())
                    {
                        retVal = true;
                    }
                    else
                    {
                        reason = ConnectFailureEnum.DatabaseDoesntExist;
                        additionalInfo = _database.GetName(NameStyleEnum.PhysicalConnect);
                    }
                }
                else
                {
                    reason = ConnectFailureEnum.DatabaseDoesntExist;
                    additionalInfo = _database.GetName(NameStyleEnum.PhysicalConnect);
                }
            }

            if (retVal)
            {
                // See if we need to update the layout
                TableCollectionInfo info = _settings.GetTableCollectionInfo(this);

                // Data versions are also compared with CurrentLayoutVersion. Example: stored
                // LayoutVersion 3, DataVersion 3, current 5 gives a script, layout steps 3 to 5,
                // then data steps 3 to 5.
                if (info.LayoutVersion < CurrentLayoutVersion ||            // Layout changed?
                    info.DataVersion < CurrentLayoutVersion)                // New mask data?
                {
                    // The Updating flag stops a second Connect from starting an update while one
                    // is marked as running in these settings.
                    if (_settings.Updating)
                    {
                        reason = ConnectFailureEnum.LayoutNotUpdated;
                        additionalInfo = "Update in progress";
                        return false;
                    }

                    // The flag is written to the settings file before any change is made; the
                    // finally block below clears it and saves again on every exit, early returns
                    // included.
                    _settings.Updating = true;

                    if (!_settings.SaveToXml(out additionalInfo))
                    {
                        reason = ConnectFailureEnum.LayoutNotUpdated;
                        return false;
                    }

                    string message;
                    string message2;
                    string message3;

                    // need to catch exceptions because the layout might cause the problem (by referring to a table that doesn't exist)
                    try
                    {
                        // Part of layout change might be new search masks - do that first

                        if (info.LayoutVersion < CurrentLayoutVersion)
                        {
                            // A false result here stops Connect before any layout change runs
                            // against the database, and the reason and detail come from
                            // GenerateSqlScript.
                            if (!GenerateSqlScript(info, out reason, out additionalInfo))
                                return false;

                            retVal = ApplyLayoutChanges(info, out message);
                            if (!retVal)
                            {
                                reason = ConnectFailureEnum.LayoutNotUpdated;
                                additionalInfo = message;
                            }
                        }

                        // Data steps run only after the layout steps have all succeeded.
                        if (retVal && info.DataVersion < CurrentLayoutVersion) // Do data after layout...
                        {
                            retVal = ApplyDataChanges(info, out message2);
                            if (!retVal)
                            {
                                reason = ConnectFailureEnum.LayoutNotUpdated;
                                additionalInfo = message2;
                            }
                        }
                    }
                    finally
                    {
                        _settings.Updating = false;
                        _settings.SaveToXml(out message3);
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Needs _database, which Connect or the copy constructor sets.
        /// </summary>
        internal void AlterConnectionString(bool usePooling)
        {
            _database.AlterConnectionString(usePooling);
        }

        /// <summary>
        /// Runs the layout steps once in SQL-only mode to write them to a script file. For the
        /// Oracle driver, a failed delete, a failed step, or a script file that now exists makes
        /// this return false. For other drivers the method carries on and ends with NoError and
        /// true.
        /// </summary>
        private bool GenerateSqlScript(TableCollectionInfo info, out ConnectFailureEnum reason, out string additionalInfo)
        {
            bool nono = _database.Server.Driver == Server.DriverEnum.Oracle;   // Only allow Oracle to find errors

            // The shared script name and SQL-only flag are static, so both are saved here and put
            // back in the finally block.
            string preSqlScriptFilename = ServerCommunicate.SqlScriptFilename;

            // SAVE SQL TO .SQL FILE - Put file in same folder sas settings
            string fq = Path.Combine(Path.GetDirectoryName(_settings.Filename),
                       string.Format("SqlScript_{0}_{1}_to_{2}.sql",
                                     info.Name, info.LayoutVersion, CurrentLayoutVersion));

            // Handle existing
            if (SysFile.SafeDeleteFile(fq) == SysFile.SafeDeleteFileStatus.Failed)
            {
                reason = ConnectFailureEnum.LayoutNotUpdated;
                additionalInfo = string.Format("Could not delete file '{0}'", fq);
                if (nono)
                    return false;
            }

            ServerCommunicate.SqlScriptFilename = fq;

            bool preGenerateSQLOnly = ServerCommunicate.GenerateSQLOnly;

            ServerCommunicate.GenerateSQLOnly = true;

            try
            {
                string message;
                // While GenerateSQLOnly is true, ApplyLayoutChanges does not save the version to
                // the settings, so the real run later starts from the same stored version.
                if (!ApplyLayoutChanges(info, out message))
                {
                    reason = ConnectFailureEnum.LayoutNotUpdated;
                    additionalInfo = string.Format("Could not write all layout changes to file '{0}'.  Reason '{1}'", ServerCommunicate.SqlScriptFilename, message);
                    if (nono)
                        return false;
                }

                // The file only exists if some step wrote statements, so the Oracle path stops
                // with LayoutScripted and leaves the layout for the user to apply.
                if (File.Exists(ServerCommunicate.SqlScriptFilename))
                {
                    reason = ConnectFailureEnum.LayoutScripted;
                    additionalInfo = 
                        string.Format(
                            "Run '{0}' on database '{1}' to update the layout then edit '{2}' and set the LayoutVersion for '{3}' to '{4}'",
                            ServerCommunicate.SqlScriptFilename, _settings.Database, _settings.Filename, info.Name,
                            CurrentLayoutVersion);

                    if (nono)
                        return false;
                }
            }
            finally
            {
                ServerCommunicate.GenerateSQLOnly = preGenerateSQLOnly;
                ServerCommunicate.SqlScriptFilename = preSqlScriptFilename;
            }

            reason = ConnectFailureEnum.NoError;
            additionalInfo = null;
            return true;
        }

        /// <summary>
        /// Steps the layout from the stored version to CurrentLayoutVersion one UpdateLayout call
        /// at a time.
        /// </summary>
        private bool ApplyLayoutChanges(TableCollectionInfo info, out string reason)
        {
            reason = null;

            bool retVal = true;

            int version = info.LayoutVersion;       // In case someone does something funny, never go back

            while (version < CurrentLayoutVersion && retVal != false)
            {
                try
                {
                    retVal = UpdateLayout(ref version, true, false, out reason);
                }
                finally
                {
                    // The finally block records each step that moved the version forward, even
                    // when UpdateLayout throws, so the stored version matches the work done. A
                    // failed save ends the loop.
                    if (!ServerCommunicate.GenerateSQLOnly && version > info.LayoutVersion)
                    {
                        info.LayoutVersion = version;
                        if (!_settings.SaveToXml(out reason))
                            retVal = false;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Same stepping as ApplyLayoutChanges for data. It has no SQL-only check, since only
        /// Connect calls it, outside script generation.
        /// </summary>
        private bool ApplyDataChanges(TableCollectionInfo info, out string reason)
        {
            reason = null;

            bool retVal = true;

            int version = info.DataVersion;         // In case someone does something funny, never go back

            while (version < CurrentLayoutVersion && retVal != false)
            {
                try
                {
                    retVal = UpdateLayout(ref version, false, true, out reason);
                }
                finally
                {
                    if (version > info.DataVersion)
                    {
                        info.DataVersion = version;
                        if (!_settings.SaveToXml(out reason))
                            retVal = false;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Creates every table in the filtered list that does not exist yet. If one cannot be
        /// created, or an existing table's layout differs, it returns false and appends the
        /// physical names to additionalInfo. Layout differences are listed but not changed.
        /// </summary>
        public bool CheckAndVerifyAllTables(ref string additionalInfo)
        {
            bool retVal = true;

            Table.BeginForeach();
            List<Table> notExist = new List<Table>();
            List<Table> diffLayout = new List<Table>();
            if (!VerifyAllTables(notExist, diffLayout, null, false, false)) {
                foreach (Table tbl in notExist) {
                    if (!tbl.Create()) {
                        additionalInfo += tbl.GetName(NameStyleEnum.PhysicalConnect) + ", ";
                        retVal = false;
                    }
                }
                // Layout differences are listed only when every missing table was created.
                if (retVal && diffLayout.Count > 0) {
                    foreach (Table tbl in diffLayout) {
                        additionalInfo += tbl.GetName(NameStyleEnum.PhysicalConnect) + ", ";

                    }
                    retVal = false;
                }
                // Removes the trailing separator, so "A, B, " becomes "A, B"; Trim also strips
                // commas or spaces at the start of any text the caller passed in.
                if (!retVal && additionalInfo != null)
                    additionalInfo = additionalInfo.Trim(',', ' ');
            }
            Table.EndForeach();

            return retVal;
        }

        /// <summary>
        /// A null subset adds every table; otherwise the table's HandleINTERNAL name has to be in
        /// the list.
        /// </summary>
        protected static void AddTable([NotNull] List<Table> tables, [NotNull] Table table, List<string> subset)
        {
            if (subset == null || subset.Contains(table.GetName(NameStyleEnum.HandleINTERNAL)))
                tables.Add(table);
        }

        /// <summary>
        /// A missing table goes into notExist without a layout check; a present table with a
        /// different layout goes into diffLayout; null is ignored.
        /// </summary>
        private static void VerifyOneTable([CanBeNull] Table table, [NotNull] List<Table> notExist, [NotNull] List<Table> diffLayout)
        {
            if (table != null)
            {
                if (!table.Exists())
                {
                    notExist.Add(table);
                    return;
                }
                if (!table.CheckLayout())
                {
                    diffLayout.Add(table);
                    return;
                }
            }
        }

        /// <summary>
        /// Clears both lists, then checks each table in the subset while reporting progress. It
        /// returns false early when a stop flag matches the first table found missing or with a
        /// changed layout. Otherwise it returns true only when both lists stay empty.
        /// </summary>
        private bool VerifyAllTables([NotNull] List<Table> notExist, [NotNull] List<Table> diffLayout,
                                     [CanBeNull] IDynamicProgress prog, bool stopOnFirstNotExist, bool stopOnFirstLayoutDifference)
        {
            notExist.Clear();
            diffLayout.Clear();

            List<Table> tables = InitTableArray(_tableSubset, false);

            int i = 0;
            ProgressHelpers.Begin(prog, RS.VERIFYING_TABLES, tables.Count);
            try
            {
                Table.BeginForeach();
                foreach (Table table in tables) {
                  ProgressHelpers.CurrentItem(prog, table.GetName(NameStyleEnum.PhysicalConnect));
                  VerifyOneTable(table, notExist, diffLayout);
                  ProgressHelpers.SetValue(prog, ++i);

                  if ((notExist.Count > 0 && stopOnFirstNotExist) ||
                      (diffLayout.Count > 0 && stopOnFirstLayoutDifference)) {
                      ProgressHelpers.End(prog);
                      return false;
                  }
                }
                Table.EndForeach();
            }
            finally
            {
                ProgressHelpers.End(prog);
            }

            return notExist.Count == 0 && diffLayout.Count == 0;
        }

        /// <summary>
        /// When Create fails, a table that exists afterwards counts as a layout difference, and one
        /// that still does not exist is reported as failed with an empty message.
        /// </summary>
        internal static bool CreateOneTable([CanBeNull] Table table, [NotNull] List<TableResult> failed, [NotNull] List<Table> diffLayout)
        {
            if (table != null)
            {
                if (!table.Create())
                {
                    if (table.Exists())
                        diffLayout.Add(table);
                    else
                        failed.Add(new TableResult(table, String.Empty));
                    return false;
                }
            }

            return true;
        }

        internal static bool DropOneTable([CanBeNull] Table table, [NotNull] List<Table> failed)
        {
            if (table != null)
            {
                if (!table.Drop())
                {
                    failed.Add(table);
                    // Returns false only when the drop fails; null input returns true.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// With onlyIfEmpty, a table that already holds valid rows is skipped and counts as
        /// success. Otherwise it imports from path with the table's pre-write function and records
        /// the import message on failure.
        /// </summary>
        internal static bool LoadOneTable([NotNull] IVirtualDirectory path, bool wipeFirst, bool onlyIfEmpty, Table table, IDynamicProgress prog, [NotNull] List<TableResult> failed)
        {
            if (table != null)
            {
                if (onlyIfEmpty && table.Count(null, Table.FilterEnum.ValidOnly) > 0)
                    return true;

                string message;
                PreWriteResultEnum[] preWriteResults;
                bool retVal = table.Import(path, wipeFirst, true, false, table.GetPreWriteFunctionForUpdate(),
                                           out preWriteResults, prog, out message);
                if (!retVal)
                    failed.Add(new TableResult(table, message));

                return retVal;
            }

            return true;
        }

        /// <summary>
        /// True as soon as any table in the subset has a valid row; an empty subset gives false.
        /// </summary>
        public bool HasData()
        {
            List<Table> tables = InitTableArray(_tableSubset, false);

            foreach (Table table in tables) {
                if (table.Count(null, Table.FilterEnum.ValidOnly) > 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Goes over all tables, ignoring the subset, and acts only on those that implement
        /// IInstanceTable. It keeps going after a failure and returns false if any deletion failed.
        /// </summary>
        protected bool DeleteInstanceRecordsFromTables(int instance)
        {
            bool retVal = true;

            List<Table> tables = InitTableArray(null, false);
            foreach (Table table in tables) {
                IInstanceTable instTable = table as IInstanceTable;
                if (instTable != null)
                    if (!instTable.DeleteInstanceRecords(instance))
                        retVal = false;
            }

            return retVal;
        }


        /// <summary>
        /// Same pattern as DeleteInstanceRecordsFromTables: every instance table copies its own
        /// rows, and one failure makes the result false without stopping the others.
        /// </summary>
        public bool CopyInstance(int fromInstance, int toInstance)
        {
            bool retVal = true;			

            List<Table> tables = InitTableArray(null, false);          
            foreach (Table table in tables) {
                IInstanceTable instTable = table as IInstanceTable;
                if (instTable != null)
                    if (!instTable.CopyInstance(fromInstance, toInstance))
                        retVal = false;
            }
            return retVal;
        }


        public static string FormatConnectionError(ConnectFailureEnum reason, string additionalInfo)
        {
            switch (reason) {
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
            }

            // A value outside the listed codes returns the detail text unchanged.
            return additionalInfo;
        }

        /// <summary>
        /// Creates the "backup" subfolder under path when it is missing, so callers can rely on the
        /// folder existing.
        /// </summary>
        private static string GetUpdateBackupPath(string path)
        {
            string backupPath = Path.Combine(path, "backup");

            if (!Directory.Exists(backupPath))
                Directory.CreateDirectory(backupPath);

            return backupPath;
        }

        /// <summary>
        /// Exports every table that has an update file in path into the backup folder before an
        /// update. The Oracle driver skips this, and having nothing to update counts as success.
        /// </summary>
        internal bool PreUpdate([NotNull] string path, IDynamicProgress prog, out string reason)
        {
            if (_database.Server.Driver == Server.DriverEnum.Oracle)
            {
                reason = String.Empty;
                return true;
            }

            // Passing all as true includes tables that CanUpdateTable would exclude, so the backup
            // covers every table an update file names.
            Table[] tables = GetUpdateTables(new RealDirectory(path), true);
            if (tables.Length == 0)
            {
                reason = String.Empty;
                return true;
            }

            return UpdateBackup(tables, GetUpdateBackupPath(path), prog, out reason);
        }

        /// <summary>
        /// After a failed update, imports the backups back and reports a fatal restore error if
        /// that fails. After a good update, removeBackup deletes the backup folder with its
        /// contents and returns any exception message. The Oracle driver skips both steps.
        /// </summary>
        internal bool PostUpdate([NotNull] string path, bool updateFailed, bool removeBackup, IDynamicProgress prog,
                                 out string reason)
        {
            reason = "";
            if (_database.Server.Driver == Server.DriverEnum.Oracle)
                return true;

            if (updateFailed)
            {
                Table[] tables = GetUpdateTables(new RealDirectory(path), true);
                if (tables.Length == 0)
                    return true;

                string message = "";
                if (!UpdateRestore(tables, GetUpdateBackupPath(path), prog, ref message))
                {
                    reason += RS.CDB_FATAL_RESTORE_ERROR(message);
                    return false;
                }
            }
            else if (removeBackup)
            {
                try
                {
                    Directory.Delete(GetUpdateBackupPath(path), true);
                }
                catch (Exception e)
                {
                    reason = e.Message;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The two fields are read by CanUpdateTable through GetUpdateTables during the inner call;
        /// afterwards they return to false and All.
        /// </summary>
        public bool Update(IVirtualDirectory path, IDynamicProgress prog, UpdateProfileTables updateProfileTables,
            bool includeBaseInstanceTables, out string reason)
        {
            _updateProfileTables = updateProfileTables;
            _updateBaseInstanceTables = includeBaseInstanceTables;
            bool result = Update(path, prog, out reason);
            _updateBaseInstanceTables = false;
            _updateProfileTables = UpdateProfileTables.All;
            return result;
        }

        /// <summary>
        /// Applies update files from path in two passes: deletes from the last table to the first,
        /// then adds from the first to the last. After the first failure, the remaining tables are
        /// skipped but progress still advances, and reason keeps the failing table's message.
        /// </summary>
        public bool Update([NotNull] IVirtualDirectory path, IDynamicProgress prog, out string reason)
        {
            reason = "";
            bool retVal = true;
            Table[] tables = GetUpdateTables(path, false);
            if (tables.Length == 0)
                return true;

            ProgressHelpers.Begin(prog, RS.CDB_DELETE, tables.Length);
            try {
                for (int i = tables.Length - 1; i >= 0; i--) {
                    ProgressHelpers.CurrentItem(prog, tables[i].GetName(NameStyleEnum.PhysicalConnect));
                    if (retVal) {
                        // Each table starts its delete pass with an empty record of deletes done.
                        tables[i].UpdateDeletesDone = new SysDictionary<string>();
                        retVal = tables[i].UpdateDeletes(path, tables[i].GetPreWriteFunctionForUpdate(), prog, out reason);
                    }
                    ProgressHelpers.SetValue(prog, tables.Length - i);
                }
            }
            finally {
                ProgressHelpers.End(prog);
            }

            ProgressHelpers.Begin(prog, RS.CDB_ADD, tables.Length);
            try {
                for (int i = 0; i < tables.Length; i++)    {
                    ProgressHelpers.CurrentItem(prog, tables[i].GetName(NameStyleEnum.PhysicalConnect));
                    if (retVal)
                        retVal = tables[i].UpdateAdds(path, out reason);
                    ProgressHelpers.SetValue(prog, i + 1);
                }
            }
            finally {
                // Clears the per-table caches the update used, whether the passes succeeded or
                // threw.
                foreach (Table tbl in tables)     {
                    tbl.UpdateDeletesDone = null;
                    tbl.ExistingKeysForUpdate = null;
                }
                ProgressHelpers.End(prog);
            }

            return retVal;
        }

        /// <summary>
        /// Exports each table into an existing folder and stops at the first failed export, leaving
        /// its reason.
        /// </summary>
        private static bool UpdateBackup([NotNull] Table[] tables, [NotNull] string path, IDynamicProgress prog,
                                         out string reason)
        {
            reason = "";
            bool retVal = true;

            if (!Directory.Exists(path))
            {
                reason = RS.CDB_DIR_NOT_EXIST(path);
                return false;
            }

            ProgressHelpers.Begin(prog, RS.CDB_EXPORT, tables.Length);
            try {
                for (int i = 0; i < tables.Length; i++) 
                {
                    ProgressHelpers.CurrentItem(prog, tables[i].GetName(NameStyleEnum.PhysicalConnect));
                    List<string> dependencyOrder = new List<string>();
                    retVal =
                        tables[i].Export(path, false, ExportStyleEnum.TableStackNoCheckIfExist, true, false, ref dependencyOrder, out reason);
                    if (!retVal)
                        break;
                    ProgressHelpers.SetValue(prog, i + 1);
                }
            }
            finally {
                ProgressHelpers.End(prog);
            }

            return retVal;
        }

        /// <summary>
        /// Imports the backups from the last table to the first, wiping each table first. It stops
        /// at the first failure and adds that message to reason on a new line.
        /// </summary>
        private static bool UpdateRestore([NotNull] Table[] tables, [NotNull] string path, IDynamicProgress prog, ref string reason)
        {
            bool retVal = true;

            if (!Directory.Exists(path))
            {
                reason = RS.CDB_DIR_NOT_EXIST(path);
                return false;
            }

            ProgressHelpers.Begin(prog, RS.CDB_RESTORE, tables.Length);
            try {
                for (int i = tables.Length - 1; i >= 0; i--)
                {
                    ProgressHelpers.CurrentItem(prog, tables[i].GetName(NameStyleEnum.PhysicalConnect));
                    string message;
                    PreWriteResultEnum[] preWriteResult;
                    retVal = tables[i].Import(new RealDirectory(path), true, false, false, null, out preWriteResult, null, out message);
                    if (!retVal)
                    {
                        reason = String.IsNullOrEmpty(reason) ? message : reason + "\n" + message;
                        break;
                    }
                    ProgressHelpers.SetValue(prog, tables.Length - i);
                }
            }
            finally
            {
                ProgressHelpers.End(prog);
            }

            return retVal;
        }

        // Virtuals because certain tables cannot truly be profile tables...

        protected virtual bool CanUpdateTable(Table table)
        {
            // The BaseInstance setting makes every table return false here.
            if (_updateProfileTables == UpdateProfileTables.BaseInstance)
                return false;
            if (table is BaseInstanceTable && !_updateBaseInstanceTables)
                return false;
            return true;
        }

        /// <summary>
        /// Includes a table when path holds its "&lt;HandleEXTERNAL name&gt;_data.xml" file or its
        /// delete-keys file plus ".xml", e.g. "Orders_data.xml" for a table named Orders. A missing
        /// path gives an empty array.
        /// </summary>
        private Table[] GetUpdateTables([NotNull] IVirtualDirectory path, bool all)
        {
            List<Table> tables = InitTableArray(_tableSubset, false);
            List<Table> updateTables = new List<Table>();
            if (path.Exists())
            {
                foreach (Table tbl in tables)
                {
                    if (all ||
                        CanUpdateTable(tbl))
                    {
                        IVirtualFile xmlPath = path.SubFile(tbl.GetName(NameStyleEnum.HandleEXTERNAL) + "_data.xml");
                        if (xmlPath.Exists())
                            updateTables.Add(tbl);
                        else
                        {
                            string deleteKeyPath = tbl.GetDeleteKeysDataTableName();
                            xmlPath = path.SubFile(deleteKeyPath + ".xml");
                            if (xmlPath.Exists())
                                updateTables.Add(tbl);
                        }
                    }
                }
            }

            return updateTables.ToArray();
        }

        // Properties
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        internal Settings Settings
        {
            get { return _settings; }
        }

        public Database Database
        {
            get { return _database; }
        }

        /// <summary>
        /// Each read builds a new array of all tables, ignoring the subset.
        /// </summary>
        public IEnumerable<ITable> Tables
        {
            get { return TableArray; }
        }

        public Table[] TableArray
        {
            get { return InitTableArray(null, false).ToArray(); }
        }

        public Table[] FilteredTableArray
        {
            // Like TableArray but filtered by TableSubset.
            get { return InitTableArray(_tableSubset, false).ToArray(); }
        }

        public ITableManagerCollection TableManagerCollection
        {
            get { return new TableManagerCollection(TableManagerArray); }
        }

        /// <summary>
        /// The base manager lists only itself.
        /// </summary>
        public virtual TableManager[] TableManagerArray
        {
            get {
                return new TableManager[] {this};
            }
        }

        public string[] TableSubset
        {
            get { return _tableSubset; }
            set { _tableSubset = value; }
        }
    }
}

#pragma warning restore 1591
