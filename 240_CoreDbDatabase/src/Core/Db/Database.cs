/*
 * Represents one named database on a Server and handles the per-driver work of checking for it,
 * creating it, running commands against it and reading query results into DataSets. The
 * constructor builds the full name and a connection string once, and keeps the string in
 * _connectionString. Every execute helper takes that string through NewConnection and opens and
 * closes its own connection. Methods that change the server's pooling or credentials rebuild the
 * string right away, so the next connection picks up the change. When a driver reports empty
 * strings or blobs as null, FillDataSet normalizes the results against the expected Column list,
 * either in place or by building a typed copy of the table. The class also writes and installs an
 * audit procedure and runs the Oracle grant procedures.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

using Core.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Mono.Data.Sqlite;
using Jalterel.Core.Project;

namespace Core.Db
{
    namespace Database
    {
        [Serializable]
        public partial class Database
        {
            /// <summary>
            /// Server that owns this database; it supplies the driver, the naming rules, the base
            /// connection string and the low-level open, close and execute calls.
            /// </summary>
            private readonly Server _server;
            [NotNull]
            private readonly string _name;
            /// <summary>
            /// Driver-specific full database name from Settings.ComposeDatabaseName; it is the file
            /// path or directory checked by the file-based Exists and Create paths, and the name
            /// used in create and alter statements.
            /// </summary>
            private readonly string _fullname;
            /// <summary>
            /// Cached connection string; it is rebuilt after pooling or credential changes, and
            /// Exists_DBMS restores it after its temporary pooling change.
            /// </summary>
            private string _connectionString;
            private readonly string _defaultOwner;


            /// <summary>
            /// Set only for Access, FoxPro and SQLite; for any other driver it stays null.
            /// </summary>
            private readonly string[] _databaseExtensions;
            /// <summary>
            /// Left null when the constructor gets a null or empty uncBase.
            /// </summary>
            private readonly string _uncBase;
            private readonly string _blobStorageBase;

            /// <summary>
            /// Stays empty for drivers other than Access and FoxPro, and also when the copy
            /// constructor is given null.
            /// </summary>
            private readonly string _provider = "";


            /// <summary>
            /// _server and _name must be assigned before ComposeConnectionString runs, because it
            /// reads Server and GetName; that is why they are set first after the driver switch.
            /// </summary>
            public Database([NotNull] Server server, [NotNull] string name, string defaultOwner, string uncBase, string blobStorageBase = null)
            {
                switch (server.Driver)
                {
                    case DriverEnum.Access:
                        _provider = "Microsoft.Jet.OLEDB.4.0";
                        _databaseExtensions = new[] { Settings.GetDatabaseExtension(server.Driver) };
                        break;
                    case DriverEnum.FoxPro:
                        _provider = "vfpoledb";
                        // FoxPro keeps its dictionary files next to the database file, so it gets
                        // three extensions instead of one.
                        _databaseExtensions = new[] { Settings.GetDatabaseExtension(server.Driver), ".dct", ".dcx" };
                        break;
                    case DriverEnum.SQLite:
                        _databaseExtensions = new[] { Settings.GetDatabaseExtension(server.Driver) };
                        break;
                }

                _server = server;
                _name = name;
                _connectionString = ComposeConnectionString();
                // The full name is built from the database-style server name and the
                // database-style database name, so it depends on the naming rules of the server's
                // driver.
                _fullname = Settings.ComposeDatabaseName(server.Driver, server.GetName(NameStyleEnum.Database), GetName(NameStyleEnum.Database));
                _defaultOwner = defaultOwner;
                if (!string.IsNullOrEmpty(uncBase))
                    _uncBase = uncBase;

                _blobStorageBase = blobStorageBase;
            }

            /// <summary>
            /// Copy constructor that shares the source's field values; with null it leaves every
            /// field at its default, apart from _provider, which the field initializer sets to
            /// empty.
            /// </summary>
            public Database([CanBeNull] Database database)
            {
                if (database != null)
                {
                    _server = database._server;
                    _name = database._name;
                    _fullname = database._fullname;
                    _connectionString = database._connectionString;
                    _defaultOwner = database._defaultOwner;
                    _databaseExtensions = database._databaseExtensions;
                    _provider = database._provider;

                    _uncBase = database._uncBase;
                    _blobStorageBase = database._blobStorageBase;
                }
            }


            public Server Server { get { return _server; } }


            public string DefaultOwner { get { return _defaultOwner; } }           


            internal string FullName { get { return _fullname; } }


            public string Identity { get { return _name; } }


            /// <summary>
            /// Server identity and database name joined with a dot, so a server "S1" and database
            /// "main" give "S1.main".
            /// </summary>
            public string FullIdentity { get { return _server.FullIdentity + "." + _name; } }


            public string UncBase { get { return _uncBase; } }


            public string BlobStorageBase { get { return _blobStorageBase; } }


            /// <summary>
            /// Formats the raw name with the server's rules for the requested style, such as
            /// quoting or letter case for database use.
            /// </summary>
            [NotNull]
            public string GetName(NameStyleEnum style)
            {
                return Server.GetName(_name, style);
            }

            /// <summary>
            /// Kept out of line so callers carry only a call, not the throw; it always throws with
            /// the unknown-driver resource message.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private static void ThrowUnknownDriverException()
            {
                throw new Exception(RS.UNKNOWN_DRIVER);
            }


            /// <summary>
            /// Picks the check by the driver's style: a directory for Files, a file for Container,
            /// and a trial connection for DBMS drivers. SQLite is DBMS-styled but is checked as a
            /// file. An unlisted style gives false.
            /// </summary>
            public bool Exists()
            {
                switch (Settings.DriverStyle(_server.Driver))
                {
                    case ServerStyle.Files: return Exists_Files();
                    case ServerStyle.Container: return Exists_Container();
                    case ServerStyle.DBMS:
                        if (_server.Driver == DriverEnum.SQLite)
                            return Exists_Container();
                        else
                            return Exists_DBMS();
                }
                return false;
            }


            /// <summary>
            /// Checks that a connection can be opened. Drivers outside the listed five throw
            /// through ThrowUnknownDriverException before any connection is tried.
            /// </summary>
            private bool Exists_DBMS()
            {
                bool ok = false;
                var driver = _server.Driver;
                switch (driver)
                {
                    case DriverEnum.DB2: ok = true; break;
                    case DriverEnum.SQLServer: ok = true; break;
                    case DriverEnum.SQLite: ok = true; break;
                    case DriverEnum.Oracle: ok = true; break;
                    case DriverEnum.PostgreSQL: ok = true; break;
                    default:
                        ThrowUnknownDriverException();
                        break;
                }

                if (ok)
                {
                    // The pooling change below rewrites _connectionString, so the old value is
                    // saved here and put back in finally; only the string is restored, not the
                    // server's pooling setting.
                    var connectionStringOld = _connectionString;
                    // Pooling is turned off except for Oracle, so the check opens a new physical
                    // connection and does not reuse a pooled one.
                    if (this.Server.Driver != DriverEnum.Oracle)
                        ChangePooling(false);
                    var connection = NewConnection();
                    connection.LogConnection = true;
                    try
                    {
                        // An XDbException while opening means the database is treated as missing;
                        // other exception types are not caught here and reach the caller.
                        _server.OpenConnection(connection, false);
                        return true;
                    }
                    catch (XDbException exception)
                    {
                        DBLogFile.Log("Database(" + _name + ").Exists() exception: '" + exception.Message + "'");
                        return false;
                    }
                    finally
                    {
                        _server.CloseConnection(connection);
                        _connectionString = connectionStringOld;
                    }
                }
                else
                    return false;
            }


            /// <summary>
            /// Container-style databases are one file at FullName.
            /// </summary>
            private bool Exists_Container()
            {
                return new FileInfo(FullName).Exists;
            }


            /// <summary>
            /// File-style databases are a directory at FullName.
            /// </summary>
            private bool Exists_Files()
            {
                return new DirectoryInfo(FullName).Exists;
            }


            /// <summary>
            /// Create follows the same style split as Exists. For DBMS drivers, DB2 runs the
            /// command-line tool, SQLite creates the file, Oracle and PostgreSQL only report
            /// whether the database already exists, and any other DBMS driver issues "create
            /// database". It returns true when the database exists afterwards.
            /// </summary>
            public bool Create()
            {
                switch (Settings.DriverStyle(_server.Driver))
                {
                    case ServerStyle.Files: return Create_Files();
                    case ServerStyle.Container: return Create_Container();
                    case ServerStyle.DBMS:
                        switch (_server.Driver)
                        {
                            case DriverEnum.DB2:
                                // Db2Create takes the reason by ref, but Create has nowhere to
                                // report it, so a local throwaway is passed.
                                string reason_ = "";
                                return Db2Create(ref reason_);
                            case DriverEnum.Oracle:
                                return OracleCreate();
                            case DriverEnum.PostgreSQL:
                                return PostgreSQLCreate();
                            case DriverEnum.SQLite:
                                return SQLiteCreate();
                            default:
                                return Create_DBMS();
                        }
                }
                return false;
            }
            /// <summary>
            /// Creates an empty SQLite file; if that throws, for example because the file is
            /// present or locked, the result is whatever Exists reports.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private bool SQLiteCreate()
            {
                try
                {
                    SqliteConnection.CreateFile(FullName);
                    return true;
                }
                catch
                {
                    return Exists();
                }
            }

            /// <summary>
            /// An empty FullName returns false before any statement is built.
            /// </summary>
            private bool Create_DBMS()
            {
                if (FullName.Length == 0)
                    return false;

                try
                {
                    var command = "create database " + FullName;
                    _server.ExecuteNonQuery(command, true);
                    // The result of the log-size adjustment does not affect Create's result.
                    AdjustLogFileMax();
                    return true;
                }
                catch (XDbException exception)
                {
                    // Only SQLState 42000 falls back to an existence check, so a failed create of
                    // a database that is already there can still report true; any other
                    // XDbException reports false.
                    if (exception.SQLState == "42000")
                        return Exists();
                    else
                        return false;
                }
            }

            /// <summary>
            /// Container-style drivers are never created here; Create returns false for them.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private bool Create_Container()
            {
                return false;
            }

            /// <summary>
            /// Directory.CreateDirectory also succeeds when the directory is already present, so
            /// this returns true for an existing directory.
            /// </summary>
            private bool Create_Files()
            {
                return Directory.CreateDirectory(FullName).Exists;
            }


            /// <summary>
            /// Only for SQL Server on an instance that Server.IsLocalInstance accepts: each log
            /// file is shrunk to 500 and capped at a 500 MB maximum size. It returns false when
            /// IsLocalInstance returns false or when any statement throws. Other DBMS drivers and
            /// non-DBMS styles return true without doing anything.
            /// </summary>
            public bool AdjustLogFileMax()
            {
                bool localInstance;
                if (!Server.IsLocalInstance(_server.GetName(NameStyleEnum.Database), out localInstance))
                    return false;

                var ok = true;
                if (Settings.DriverStyle(_server.Driver) == ServerStyle.DBMS)
                {
                    try
                    {
                        if (_server.Driver == DriverEnum.SQLServer)
                            foreach (var log in GetLogs())
                            {
                                // dbcc shrinkfile runs through this database's connection, because
                                // it acts on the files of the current database; the alter database
                                // that follows runs at server level.
                                var command = String.Format("dbcc shrinkfile ('{0}', {1})", log, 500);
                                ExecuteNonQuery(command, true);
                                command = String.Format("alter database {0} modify file (name = '{1}', maxsize = {2} MB)", FullName, log, 500);
                                _server.ExecuteNonQuery(command, true);
                            }
                    }
                    catch (Exception)
                    {
                        ok = false;
                    }
                }
                return ok;
            }

            /// <summary>
            /// Returns the logical names of the SQL Server log files, or an empty list for other
            /// drivers or on any error, which is only logged.
            /// </summary>
            private List<string> GetLogs()
            {
                var logs = new List<string>();
                if (Settings.DriverStyle(_server.Driver) == ServerStyle.DBMS)
                {
                    try
                    {
                        if (_server.Driver == DriverEnum.SQLServer)
                        {
                            // In sys.database_files, type 1 marks log files; the three-part name
                            // points the query at this database whatever database the connection
                            // opened.
                            var command = "select distinct name as name from " + FullName + ".sys.database_files as tbl where type = 1";
                            using (var connection = NewConnection())
                            {
                                using (var xcommand = _server.CreateCommand(connection, command))
                                {
                                    try
                                    {
                                        var dataset = new DataSet();
                                        // No Column list is passed, so FillDataSet only renames
                                        // the result to "tbl" and does not retype it.
                                        if (FillDataSet(dataset, "tbl", null, xcommand, true))
                                            foreach (DataRow row in dataset.Tables["tbl"].Rows)
                                                logs.Add(row["name"].ToString());
                                    }
                                    catch (XDbException exception)
                                    {
                                        DBLogFile.Log(exception.Message);
                                    }
                                    finally
                                    {
                                        // The parameters are cleared in finally, so the command
                                        // carries none of them when it is disposed.
                                        xcommand.Parameters.Clear();
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        DBLogFile.Log(exception.Message);
                    }
                }
                return logs;
            }


            /// <summary>
            /// Changes pooling on the shared Server, then rebuilds the cached string; without the
            /// rebuild, NewConnection would keep using the old pooling setting.
            /// </summary>
            internal void ChangePooling(bool usePooling)
            {
                _server.ChangePooling(usePooling);
                _connectionString = ComposeConnectionString();
            }


            /// <summary>
            /// The credentials are set on the Server, which may be shared with other Database
            /// objects; only this database's cached string is rebuilt here.
            /// </summary>
            public void OverrideUserAndPassword(string user, string password)
            {
                _server.OverrideUserAndPassword(user, password);
                _connectionString = ComposeConnectionString();
            }


            /// <summary>
            /// Restores the server's own credentials and rebuilds this database's cached string to
            /// match.
            /// </summary>
            public void ResetUserAndPassword()
            {
                _server.ResetUserAndPassword();
                _connectionString = ComposeConnectionString();
            }


            /// <summary>
            /// Runs a create statement and treats an object that already exists as success, so
            /// repeating it is harmless. Because ExecuteScalar swallows connection failures, those
            /// also end here with true.
            /// </summary>
            public bool ExecuteCreateCommand(string command, out string reason)
            {

                try
                {
                    ExecuteScalar(command, true);
                }
                catch (XDbException exception)
                {
                    // These two SQLState values mean the object is already present; any other
                    // XDbException fails, with its message as the reason.
                    if ((exception.SQLState != "Already Exists") && (exception.SQLState != "42710"))
                    {
                        reason = exception.Message;
                        return false;
                    }
                }
                reason = null;
                return true;
            }


            /// <summary>
            /// Runs a drop statement and treats SQLState 42S02 as success, so dropping something
            /// that is absent does not fail.
            /// </summary>
            public bool ExecuteDropCommand(string command, out string reason)
            {

                try
                {
                    ExecuteScalar(command, true);
                }
                catch (XDbException exception)
                {
                    if (exception.SQLState != "42S02")
                    {
                        reason = exception.Message;
                        return false;
                    }
                }
                reason = null;
                return true;
            }


            /// <summary>
            /// Asks the server for its current time and returns it as UTC. Drivers without a case
            /// below get the local machine's DateTime.UtcNow. A null result from SQL Server, Oracle
            /// or PostgreSQL throws FormatException.
            /// </summary>
            internal DateTime CurrentDateTime()
            {
                var utc = DateTime.UtcNow;
                switch (_server.Driver)
                {
                    // DB2 does the UTC conversion itself by subtracting CURRENT TIMEZONE;
                    // Convert.ToDateTime turns a null result into DateTime.MinValue instead of
                    // throwing.
                    case DriverEnum.DB2:
                        utc = DateTime.SpecifyKind(Convert.ToDateTime(ExecuteScalar(
                            "with t (utc_time) as (values(CURRENT TIMESTAMP - CURRENT TIMEZONE)) select utc_time from t fetch first row only", false)), DateTimeKind.Utc);
                        break;
                    case DriverEnum.SQLServer:
                        // The "as DateTime?" cast gives null both for a null result and for a
                        // result that is not a DateTime, and both throw below.
                        var x = ExecuteScalar("select GetUtcDate()", false) as DateTime?;
                        if (x == null)
                            throw new FormatException();
                        utc = DateTime.SpecifyKind(x.Value, DateTimeKind.Utc);
                        break;
                    case DriverEnum.SQLite:
                        // SQLite's CURRENT_TIMESTAMP is already UTC, so the value is only marked
                        // as UTC and not shifted.
                        utc = DateTime.SpecifyKind(Convert.ToDateTime(ExecuteScalar("select CURRENT_TIMESTAMP", false)), DateTimeKind.Utc);
                        break;
                    case DriverEnum.Oracle:
                        // The timestamp is returned as local time and is converted to UTC
                        var oStamp = ExecuteScalar("select CURRENT_TIMESTAMP from dual", false) as DateTime?;
                        if (oStamp == null)
                            throw new FormatException();
                        utc = DateTime.SpecifyKind(oStamp.Value, DateTimeKind.Local).ToUniversalTime();
                        break;
                    // PostgreSQL is handled like Oracle: the value is read as local machine time
                    // and converted to UTC on the client.
                    case DriverEnum.PostgreSQL:
                        var pStamp = ExecuteScalar("select CURRENT_TIMESTAMP", false) as DateTime?;
                        if (pStamp == null)
                            throw new FormatException();
                        utc = DateTime.SpecifyKind(pStamp.Value, DateTimeKind.Local).ToUniversalTime();
                        break;
                }
                return utc;
            }


            /// <summary>
            /// Runs one command through the DB2 command-line program and returns its standard
            /// output and exit code. A true result only means the process ran; callers must inspect
            /// output and exitCode themselves. Any exception returns false with the message and
            /// this database's name in reason.
            /// </summary>
            private bool Db2Execute(string command, out string output, out int exitCode, out string reason)
            {
                output = null;
                exitCode = -1;
                reason = null;

                try
                {
                    var commandApplication = "";
                    // Without the command-line program the method fails before any logging or
                    // process start.
                    if (!DB2_PE.GetCommandApplication(ref commandApplication))
                    {
                        reason = "Could not find DB2 command-line application";
                        return false;
                    }

                    // Redirect the output stream of the child process.
                    LogInfo info = LogBegin(command);

                    var proc = new Process
                    {
                        StartInfo =
                        {
                            UseShellExecute = false, CreateNoWindow = true, RedirectStandardOutput = true, RedirectStandardError = false, FileName = commandApplication,
                            Arguments = DB2_PE.PrepareCommand(command)
                        }
                    };
                    proc.Start();
                    // Do not wait for the child process to exit before
                    // reading to the end of its redirected stream.
                    // Read the output stream first and then wait.
                    output = proc.StandardOutput.ReadToEnd();
                    proc.WaitForExit();
                    exitCode = proc.ExitCode;
                    proc.Close();

                    // info is null when logging is off, and it is passed to LogEnd either way.
                    SQLLogFile.LogEnd(info, exitCode);
                }
                catch (Exception exception)
                {
                    reason = exception.Message + string.Format(" [{0}]", _name);
                    return false;
                }

                return true;
            }


            /// <summary>
            /// Applies the buffer, heap, log and lock-timeout settings to the new database. Output
            /// containing DB20000 counts as ready. The failure reason is set only when the tool
            /// also exits with a nonzero code.
            /// </summary>
            private bool Db2Configure(ref string reason)
            {
                // locktimeout needs to be more than 30 sec. or db2 might time out on systems that are actually working
                // Set log file size, the defaults aren't sufficient
                var configureDatabaseCommand = "update db cfg for " + _fullname + " using logfilsiz 8192 logprimary 10 logsecond 30 app_ctl_heap_sz 256 stmtheap 4096 applheapsz 1024 locktimeout 60";
                int exitCode;
                string output;

                if (!Db2Execute(configureDatabaseCommand, out output, out exitCode, out reason))
                    return false;

                // Success is judged by the marker in the text output, not by the exit code alone.
                var ready = output.IndexOf("DB20000") >= 0;
                if (!ready && (exitCode != 0))
                    reason = RS.CONFIGURE_DATABASE_FAILED(output);

                return ready;
            }

            /// <summary>
            /// Creates the database with the DB2 tool and then configures it. Output containing
            /// DB20000 or SQL1005 counts as ready, so a database that is already present is
            /// configured as well. Configuration runs only when creation counted as ready.
            /// </summary>
            private bool Db2Create(ref string reason)
            {
                var createDatabaseCommand = "create database " + _fullname;
                int exitCode;
                string output;

                if (!Db2Execute(createDatabaseCommand, out output, out exitCode, out reason))
                    return false;

                // If neither marker appears but the exit code is 0, the result is false and reason
                // keeps the value left by Db2Execute.
                var ready = (output.IndexOf("DB20000") >= 0) || (output.IndexOf("SQL1005") >= 0);

                if (!ready && (exitCode != 0))
                    reason = RS.CREATE_DATABASE_FAILED(output);

                if (ready)
                    ready = Db2Configure(ref reason);

                return ready;
            }


            /// <summary>
            /// Oracle databases are not created here; Create reports only whether one can already
            /// be reached.
            /// </summary>
            private bool OracleCreate()
            {
                return Exists();
            }

            /// <summary>
            /// PostgreSQL databases are likewise not created; the result is only the existence
            /// check.
            /// </summary>
            private bool PostgreSQLCreate()
            {
                return Exists();
            }


            /// <summary>
            /// The server's base connection string with the driver-specific database part appended;
            /// callers must rerun this after any change to the server's connection settings.
            /// </summary>
            private string ComposeConnectionString()
            { 
                return Server.ConnectionString + Settings.GetConnectionStringDatabase(Server.Driver, Server.GetName(NameStyleEnum.Database), GetName(NameStyleEnum.Database));
            }

           

            /// <summary>
            /// Returns null when ServerCommunicate logging is off, so callers have to accept a null
            /// LogInfo.
            /// </summary>
            private LogInfo LogBegin(string command)
            {
                if (!ServerCommunicate.IsLogging)
                    return null;
                return ServerCommunicate.LogBegin(command, GetName(NameStyleEnum.Database));
            }


           
            /// <summary>
            /// Hands the command to the server, which builds the adapter for its own driver.
            /// </summary>
            internal DbDataAdapter NewDataAdapter(XCommand selectCommand)
            {
                return _server.NewDataAdapter(selectCommand);
            }


            /// <summary>
            /// Overload that always takes the type-checking path before the drivers' empty-value
            /// normalization.
            /// </summary>
            internal bool FillDataSet([NotNull] DataSet dataSet, string tableName, [CanBeNull] IList<Column> columns, XCommand selectCommand)
            {
                return FillDataSet(dataSet, tableName, columns, selectCommand, false);
            }


            /// <summary>
            /// Fills the DataSet through the server, renames the adapter's default "Table" to
            /// tableName, and, when a Column list is given, fixes values and names to match it. It
            /// returns true on success; any exception goes to TestDatabaseException and the result
            /// is false.
            /// </summary>
            internal bool FillDataSet([NotNull] DataSet dataSet, string tableName, [CanBeNull] IList<Column> columns, XCommand selectCommand, bool willNotCastUseConvertTo)
            {
                try
                {
                    _server.FillDataSet(selectCommand, dataSet);
                    // DbDataAdapter names its first result table "Table"; if no table had that
                    // name, tableName must already exist or the column renaming below throws into
                    // the catch.
                    var table = dataSet.Tables["Table"];
                    if (table != null)
                        table.TableName = tableName;

                    if (columns == null)
                        return true;

                    var driver = _server.Driver;
                    // Only drivers that report empty values as null need their results adjusted;
                    // for the others, the values are left as the adapter returned them.
                    if (driver.EmptyIsNull())
                    {
                        // When the caller skips the check, or every column type already matches,
                        // the rows are fixed in place; otherwise a typed copy replaces the table.
                        if (willNotCastUseConvertTo || AllColumsMatchDataType(dataSet, tableName, columns))
                        {
                            DriverModifyDataSet(driver, dataSet, tableName, columns);
                        }
                        else
                        {
                            // The copy keeps the table name, so removing the old table and adding
                            // the copy leaves tableName pointing at the new one.
                            var copiedTable = DriverCopyAndModifyTable(driver, dataSet, tableName, columns);
                            if (copiedTable != null)
                            {
                                dataSet.Tables.Remove(dataSet.Tables[tableName]);
                                dataSet.Tables.Add(copiedTable);
                            }
                        }
                    }

                    // Renames by position: column i gets the database-style name of columns[i], so
                    // the query's select list must follow the Column list order. Extra result
                    // columns keep their names.
                    var dColumns = dataSet.Tables[tableName].Columns;
                    for (int i = 0; i < columns.Count; ++i)
                        dColumns[i].ColumnName = columns[i].GetName(NameStyleEnum.Database);
                    return true;
                }
                catch (Exception exception)
                {
                    // The server inspects the exception against the command's connection; the
                    // caller only sees false.
                    _server.ServerCommunication.TestDatabaseException(selectCommand.Connection, exception);
                    return false;
                }
            }

            /// <summary>
            /// True when each listed column's result type is accepted by ColumnTypesMatch for its
            /// expected type, compared by position. Any exception, such as fewer result columns
            /// than expected or a missing table, counts as a mismatch.
            /// </summary>
            private static bool AllColumsMatchDataType([NotNull] DataSet dataset, string tableName, [NotNull] IList<Column> columns)
            {
                try
                {
                    var t = dataset.Tables[tableName].Columns;
                    for (int i = 0; i < columns.Count; ++i)
                    {
                        if (!ColumnTypesMatch(columns[i].DataType, t[i].DataType))
                        {
                            return false;
                        }
                    }
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// Sorts the column indexes into string and blob sets and marks which of them are
            /// not-null. Each index lands in one set at most, because the blob test is reached only
            /// when the string test fails. All four sets come back empty when columns is null or
            /// the driver does not report empty as null.
            /// </summary>
            [NotNull]
            private static void DriverSpecialColumns(DriverEnum driver, [CanBeNull] IList<Column> columns, out SysDictionary<int> stringColumns, [NotNull] out SysDictionary<int> notNullStringColumns, out SysDictionary<int> blobColumns, [NotNull] out SysDictionary<int> notNullBlobColumns)
            {
                stringColumns = new SysDictionary<int>();
                notNullStringColumns = new SysDictionary<int>();
                blobColumns = new SysDictionary<int>();
                notNullBlobColumns = new SysDictionary<int>();

                // The out sets are created before this check, so callers can use them without null
                // checks.
                if (columns == null || !driver.EmptyIsNull())
                    return;

                for (var i = 0; i < columns.Count; ++i)
                {
                    bool emptyIsNull;
                    // IsEmptyIsNullString reports whether the column is such a string, and its out
                    // value says whether the column allows nulls; a false out value puts the index
                    // in the not-null set as well.
                    if (columns[i].IsEmptyIsNullString(driver, out emptyIsNull))
                    {
                        stringColumns.Add(i);
                        if (!emptyIsNull)
                        {
                            notNullStringColumns.Add(i);
                        }
                    }
                    else if (columns[i].IsEmptyIsNullBlob(driver, out emptyIsNull))
                    {
                        blobColumns.Add(i);
                        if (!emptyIsNull)
                        {
                            notNullBlobColumns.Add(i);
                        }
                    }
                }
            }

            /// <summary>
            /// Fixes the rows of the named table in place: strings that come back as a single space
            /// or as DBNull become empty strings, and missing blobs in not-null columns become
            /// empty byte arrays. A missing table, or no special columns at all, leaves the data
            /// untouched.
            /// </summary>
            private static void DriverModifyDataSet(DriverEnum driver, [NotNull] DataSet dataset, string tableName, [CanBeNull] IList<Column> columns)
            {
                var table = dataset.Tables[tableName];
                if (table == null)
                    return;

                // Updates dataset to match the expected values. Historically this is "" instead of DBNull
                SysDictionary<int> stringColumns;
                SysDictionary<int> notNullStringColumns;
                SysDictionary<int> blobColumns;
                SysDictionary<int> notNullBlobColumns;

                DriverSpecialColumns(driver, columns, out stringColumns, out notNullStringColumns, out blobColumns, out notNullBlobColumns);

                // Returns before the row loop when no column needs fixing, so the rows are not
                // read at all.
                if (stringColumns.Count == 0 && blobColumns.Count == 0)
                    return;

                foreach (DataRow row in table.Rows)
                {
                    // Empty and Null store "" / string.Empty
                    foreach (var i in stringColumns)
                    {
                        // Not-null columns store empty as the driver's single space, so " " is
                        // turned back into ""; nullable string columns only have DBNull replaced.
                        // For example, a not-null value " " becomes "" and a nullable DBNull
                        // becomes "".
                        if (notNullStringColumns.Contains(i))
                        {
                            if (row[i].ToString() == " ")
                                row[i] = string.Empty;  // query '' returns single space
                        }
                        else if (row[i] == DBNull.Value)
                            row[i] = string.Empty;
                    }
                    // Empty and Null store == byte[0]
                    foreach (var i in blobColumns)
                    {
                        // Only not-null blob columns are fixed; a nullable blob column keeps its
                        // null.
                        if (notNullBlobColumns.Contains(i) && (IDbUtils.ObjectToBlob(row[i]) == null))
                            row[i] = new byte[0];
                    }
                }
            }

            /// <summary>
            /// Returns a typed copy of the named table, or null when the data set has no such table.
            /// </summary>
            [CanBeNull]
            private static DataTable DriverCopyAndModifyTable(DriverEnum driver, [NotNull] DataSet dataset, string tableName, [NotNull] IList<Column> columns)
            {
                // Updates dataset to match the expected values. Historically this is "" instead of DBNull
                var table = dataset.Tables[tableName];
                if (table == null)
                    return null;

                // Builds a new table with the expected system types, so values that failed the
                // type check get converted instead of kept in the adapter's types.
                var columnCopy = new DataTable(table.TableName);
                for (var j = 0; j < table.Columns.Count; j++)
                {
                    // Result columns beyond the Column list get int as their type; the row loop
                    // never fills them, so they stay DBNull.
                    var t = typeof(int);
                    if (columns.Count > j)
                        t = GetSystemType(columns[j].DataType);
                    columnCopy.Columns.Add(table.Columns[j].ColumnName, t);
                }

                SysDictionary<int> stringColumns;
                SysDictionary<int> notNullStringColumns;
                SysDictionary<int> blobColumns;
                SysDictionary<int> notNullBlobColumns;

                DriverSpecialColumns(driver, columns, out stringColumns, out notNullStringColumns, out blobColumns, out notNullBlobColumns);

                // Only the first columns.Count values of each row are copied; a data type that is
                // not handled in the switch leaves the new cell at DBNull.
                foreach (DataRow row in table.Rows)
                {
                    var newRow = columnCopy.NewRow();
                    for (var i = 0; i < columns.Count; i++)
                    {
                        // DBNull is handled before any conversion: it becomes an empty byte array
                        // for a not-null blob column and stays DBNull everywhere else.
                        if (row[i] == DBNull.Value)
                        {
                            if (blobColumns.Contains(i) && notNullBlobColumns.Contains(i))
                                newRow[i] = new byte[0];
                            else
                                newRow[i] = DBNull.Value;
                            continue;
                        }

                        // Empty and Null store "" / string.Empty
                        if (stringColumns.Contains(i))
                        {
                            // The single-space fix is written back into the source row, so the
                            // String conversion below reads the corrected value.
                            if (notNullStringColumns.Contains(i))
                            {
                                if (row[i].ToString() == " ")
                                    row[i] = string.Empty;  // query '' returns single space
                            }
                            else if (row[i] == DBNull.Value)
                                row[i] = string.Empty;
                        }

                        // Each value is converted to the type GetSystemType chose for the column.
                        // Boolean values are copied unchanged because Boolean columns are typed as
                        // string.
                        switch (columns[i].DataType)
                        {
                            case Column.DataTypeEnum.Blob:
                                var bValue = IDbUtils.ObjectToBlob(row[i]);
                                if (blobColumns.Contains(i) && notNullBlobColumns.Contains(i) && (bValue == null))
                                    bValue = new byte[0];
                                newRow[i]  = bValue;
                                break;
                            case Column.DataTypeEnum.Boolean:
                                newRow[i]  = row[i];
                                break;
                            case Column.DataTypeEnum.DateTime:
                                newRow[i]  = IDbUtils.ObjectToDateTime(row[i]);
                                break;
                            case Column.DataTypeEnum.Decimal:
                                newRow[i]  = IDbUtils.ObjectToDouble(row[i]);
                                break;
                            case Column.DataTypeEnum.Double:
                                newRow[i]  = IDbUtils.ObjectToDouble(row[i]);
                                break;
                            case Column.DataTypeEnum.Integer:
                                newRow[i]  = IDbUtils.ObjectToInteger(row[i]);
                                break;
                            case Column.DataTypeEnum.Long:
                                newRow[i]  = IDbUtils.ObjectToLong(row[i]);
                                break;
                            case Column.DataTypeEnum.String:
                            case Column.DataTypeEnum.XDateTime:
                                // XDateTime values are stored as strings, the same as String
                                // values.
                                newRow[i] = IDbUtils.ObjectToString(row[i], true);
                                break;
                            default:
                                break;
                        }
                    }
                    columnCopy.Rows.Add(newRow);
                }
                return columnCopy;
            }

            /// <summary>
            /// Maps a column data type to the .NET type used for its copied DataColumn. Boolean and
            /// XDateTime map to string, and any unlisted type maps to int.
            /// </summary>
            public static Type GetSystemType(Column.DataTypeEnum type)
            {
                switch (type)
                {
                    case Column.DataTypeEnum.Blob: return typeof(byte[]);
                    case Column.DataTypeEnum.String: return typeof(string);
                    case Column.DataTypeEnum.XDateTime: return typeof(string);
                    case Column.DataTypeEnum.Boolean: return typeof(string);
                    case Column.DataTypeEnum.DateTime: return typeof(DateTime);
                    case Column.DataTypeEnum.Decimal: return typeof(decimal);
                    case Column.DataTypeEnum.Double: return typeof(double);
                    case Column.DataTypeEnum.Integer: return typeof(int);
                    case Column.DataTypeEnum.Long: return typeof(long);
                    default:
                        break;
                }
                return typeof(int);
            }

            /// <summary>
            /// Decides by full type name whether a result column's .NET type can stand for the
            /// expected data type without conversion. For example, Integer accepts Int32 or Int64
            /// and Long accepts Int64 or Decimal; Boolean accepts only String. Unlisted types never
            /// match.
            /// </summary>
            public static bool ColumnTypesMatch(Column.DataTypeEnum xwType, Type sysType)
            {
                var match = false;
                switch (xwType)
                {
                    case Column.DataTypeEnum.Blob:
                        switch (sysType.ToString())
                        {
                            case "System.Byte[]":
                                match = true;
                                break;
                        }
                        break;
                    case Column.DataTypeEnum.Boolean:
                        switch (sysType.ToString())
                        {
                            case "System.String":
                                match = true;
                                break;
                        }
                        break;
                    case Column.DataTypeEnum.DateTime:
                        switch (sysType.ToString())
                        {
                            case "System.DateTime":
                                match = true;
                                break;
                        }
                        break;
                    case Column.DataTypeEnum.XDateTime:
                        switch (sysType.ToString())
                        {
                            case "System.String":
                                match = true;
                                break;
                        }
                        break;
                    // Decimal also accepts Double and Single, so numeric results of either
                    // precision skip the typed copy.
                    case Column.DataTypeEnum.Decimal:
                        switch (sysType.ToString())
                        {
                            case "System.Decimal":
                            case "System.Double":
                            case "System.Single":
                                match = true;
                                break;
                        }
                        break;
                    case Column.DataTypeEnum.Double:
                        switch (sysType.ToString())
                        {
                            case "System.Double":
                            case "System.Decimal":
                                match = true;
                                break;
                        }
                        break;
                    case Column.DataTypeEnum.Integer:
                        switch (sysType.ToString())
                        {
                            case "System.Int32":
                            case "System.Int64":
                                match = true;
                                break;
                        }
                        break;
                    case Column.DataTypeEnum.Long:
                        switch (sysType.ToString())
                        {
                            case "System.Int64":
                            case "System.Decimal":
                                match = true;
                                break;
                        }
                        break;
                    case Column.DataTypeEnum.String:
                        switch (sysType.ToString())
                        {
                            case "System.String":
                                match = true;
                                break;
                        }
                        break;
                    default:
                        break;
                }
                return match;
            }


            /// <summary>
            /// Each call creates a new connection from the cached string; the caller owns it and
            /// must open and close it.
            /// </summary>
            internal XConnection NewConnection()
            {
                return Server.NewConnection(_connectionString);
            }


            /// <summary>
            /// Execute a command which returns non void. 
            /// Uses ExecuteScalar in ADO.NET
            /// </summary>
            internal object ExecuteScalar(string command, bool layoutChange)
            {
                // A connection failure is swallowed and leaves null, so callers cannot tell it
                // from a null result; every other XDbException is rethrown. The connection is
                // closed in finally in both cases.
                object returned = null;
                using (var connection = NewConnection())
                {
                    using (var xcommand = _server.CreateCommand(connection, command))
                    {
                        try
                        {
                            _server.OpenConnection(connection);
                            returned = Server.ExecuteScalar(xcommand, layoutChange);
                        }
                        catch (XDbException exception)
                        {
                            // A connection failure is ignored, because the user might have failed to login
                            // or his network connection failed
                            if (!exception.IsConnectionFailure)
                                throw;
                        }
                        finally
                        {
                            _server.CloseConnection(connection);
                        }
                    }
                }
                return returned;
            }


            /// <summary>
            /// Execute a procedure that doesn't return results
            /// </summary>
            internal int ExecuteNonQuery(string command, bool layoutChange)
            {
                // Unlike ExecuteScalar, every exception reaches the caller; the connection is
                // still closed in finally.
                int returned;
                using (var connection = NewConnection())
                {
                    using (var xcommand = _server.CreateCommand(connection, command))
                    {
                        try
                        {
                            _server.OpenConnection(connection);
                            returned = Server.ExecuteNonQuery(xcommand, layoutChange);
                        }
                        finally
                        {
                            _server.CloseConnection(connection);
                        }
                    }
                }
                return returned;
            }


            /// <summary>
            /// Execute a procedure that doesn't return results, support multple parameters
            /// </summary>
            internal int ExecuteProcedure(string command, object[] args, bool layoutChange)
            {
                // Runs a stored procedure and returns the driver's affected-row count, which
                // TryRunExecuteProcedure compares with -1.
                int returned;
                using (var connection = NewConnection())
                {
                    using (var xcommand = _server.CreateCommand(connection, command))
                    {
                        // StoredProcedure mode makes command the procedure name rather than SQL
                        // text.
                        xcommand.Command.CommandType = CommandType.StoredProcedure;

                        // Only string arguments become parameters, in order, each described as a
                        // string column "x" as long as the value; non-string arguments are
                        // skipped.
                        if (args != null)
                        {
                            var parameters = xcommand.Command.Parameters;
                            foreach (var arg in args)
                            {
                                var stringArg = arg as string;
                                if (stringArg != null)
                                {
                                    string newName;
                                    Table.ParameterizeValue(stringArg, _server.Driver, new Column("x", Column.DataTypeEnum.String, true, stringArg.Length, 0, false, true, null, "", false, false, false, StringCaseEnum.Unknown, false, false), parameters, null, out newName);
                                }
                            }
                        }
                        try
                        {
                            _server.OpenConnection(connection);
                            returned = Server.ExecuteNonQuery(xcommand, layoutChange);
                        }
                        finally
                        {
                            _server.CloseConnection(connection);
                        }
                    }
                }
                return returned;
            }
            /// <summary>
            /// Writes the script to filename before running it; a write failure returns false
            /// without running anything. A null or empty filename skips the write.
            /// </summary>
            internal bool ExecuteCreateCommand(string command, string filename, out string reason)
            {
                if (!string.IsNullOrEmpty(filename))
                    try
                    {
                        File.WriteAllText(filename, command);
                    }
                    catch (Exception exception)
                    {
                        reason = exception.Message;
                        return false;
                    }
                // The overload fills reason; on success it is reset to null below.
                if (!ExecuteCreateCommand(command, out reason))
                    return false;
                reason = null;
                return true;
            }


            /// <summary>
            /// Installs update_audit_table on online drivers and saves the script it ran to the
            /// data path first. Offline drivers succeed without doing anything. Online drivers
            /// other than Oracle and PostgreSQL fail with an unsupported-driver reason.
            /// </summary>
            public bool CreateAuditProcedure(out string reason)
            {
                var style = Server.Driver;
                if (!style.IsOnline())
                {
                    reason = null;
                    return true;
                }

                string command = null;
                switch (style)
                {
                    case DriverEnum.Oracle:
                        command = GetOracleAuditProcedureCommand();
                        break;
                    case DriverEnum.PostgreSQL:
                        command = GetPostgreSQLAuditProcedureCommand();
                        break;
                }

                if (command == null)
                {
                    reason = String.Format("Unsupported driver {0} in CreateAuditProcedure", style);
                    return false;
                }

                // The file name is fixed, so each run overwrites the previous script.
                var filename = Path.Combine(Paths.DataCorePath, String.Format("Script_Audit_Procedure.sql"));

                return ExecuteCreateCommand(command, filename, out reason);
            }


            /// <summary>
            /// Oracle procedure that upserts one audit row per instance, user, profile, table and
            /// type: it counts matching rows, inserts with the UTC time as text when none exist,
            /// and otherwise updates the modified time. Null inputs become '&lt;null&gt;', or
            /// '&lt;&gt;' for the profile. The user is trimmed unless it is a single space.
            /// </summary>
            private static string GetOracleAuditProcedureCommand()
            {
                return ("create or replace\r\n" + "procedure update_audit_table\r\n" + "(\r\n" + "  inInstance in char\r\n" + ", inProfile in nchar\r\n" + ", inTable in char\r\n" + ", inType in nvarchar2\r\n" +
                                  ", inUser in nvarchar2\r\n" + ") as \r\n" + "begin\r\n" + "  declare\r\n" + "    now varchar2(20);\r\n" + "    howMany integer;\r\n" + "    nnInstance char(16);\r\n" +
                                  "    nnProfile char(2);\r\n" + "    nnTable char(32);\r\n" + "    nnType char(64);\r\n" + "    nnUser nvarchar2(256);\r\n" + "  begin\r\n" +
                                  "    now := to_char(sys_extract_utc(current_timestamp),'YYYY-MM-DD\"T\"HH24:MI:SS\"Z\"');\r\n" + "    nnInstance := nvl(inInstance, '<null>');\r\n" +
                                  "    nnProfile := nvl(inProfile, '<>');\r\n" + "    nnTable := nvl(inTable, '<null>');\r\n" + "    nnType := nvl(inType, '<null>');\r\n" +
                                  "    nnUser := nvl(inUser, '<null>');\r\n" + "    if nnUser <> ' ' then\r\n" + "        nnUser := trim(nnUser);\r\n" + "    end if;\r\n" +
                                  "    select count(1) into howMany from \"AUDIT\" where instance = nnInstance and user_code = nnUser and profile = nnProfile and \"TABLE\" = nnTable and type = nnType;\r\n" +
                                  "    if howMany = 0 then\r\n" + "      insert into \"AUDIT\" (\"INSTANCE\",\"PROFILE\",\"TABLE\",\"TYPE\",\"MODIFIED\",\"USER_CODE\") values " +
                                  "(nnInstance, nnProfile, nnTable, nnType, now, nnUser);\r\n" + "    else\r\n" + "      update \"AUDIT\" set modified = now where instance = nnInstance and user_code = nnUser " +
                                  "and profile = nnProfile and \"TABLE\" = nnTable and type = nnType;\r\n" + "    end if;\r\n" + "  end;\r\n" + "end update_audit_table;");
            }

            /// <summary>
            /// PostgreSQL function with the same upsert logic as the Oracle procedure. Its insert
            /// names no columns, so the values must follow the audit table's column order:
            /// instance, profile, table, type, modified, user_code.
            /// </summary>
            private static string GetPostgreSQLAuditProcedureCommand()
            {
                return ("create or replace\r\n" + "function update_audit_table\r\n" + "(\r\n" + "  in \"in_instance\" character\r\n" + ", in \"in_profile\" character\r\n" + ", in \"in_table\" character\r\n" +
                                  ", in \"in_type\" character varying\r\n" + ", in \"in_user\" character varying\r\n" + ")\r\n" + "returns void\r\n" + "language 'plpgsql'\r\n" + "as\r\n" +
                                  "$body$\r\n" + "  declare\r\n" + "    now character varying(20);\r\n" + "    how_many integer;\r\n" + "    nn_instance character(16);\r\n" +
                                  "    nn_profile character(2);\r\n" + "    nn_table character(32);\r\n" + "    nn_type character(64);\r\n" + "    nn_user character varying(256);\r\n" +
                                  "  begin\r\n" + "    now := to_char(current_timestamp at time zone 'utc','YYYY-MM-DD\"T\"HH24:MI:SS\"Z\"');\r\n" +
                                  "    nn_instance := coalesce(in_instance, '<null>');\r\n" + "    nn_profile := coalesce(in_profile, '<>');\r\n" + "    nn_table := coalesce(in_table, '<null>');\r\n" +
                                  "    nn_type := coalesce(in_type, '<null>');\r\n" + "    nn_user := coalesce(in_user, '<null>');\r\n" + "    if nn_user <> ' ' then\r\n" + "        nn_user := trim(nn_user);\r\n" +
                                  "    end if;\r\n" + "    select count(1) into how_many from \"audit\" where instance = nn_instance and user_code = nn_user and profile = nn_profile and \"table\" = nn_table and type = nn_type;\r\n" +
                                  "    if how_many = 0 then\r\n" + "      insert into \"audit\" values (nn_instance, nn_profile, nn_table, nn_type, now, nn_user);\r\n" + "    else\r\n" +
                                  "      update \"audit\" set modified = now where instance = nn_instance and user_code = nn_user and profile = nn_profile and \"table\" = nn_table and type = nn_type;\r\n" + "    end if;\r\n" +
                                  "  end;\r\n" + "$body$;");
            }
			
            /// <summary>
            /// Returns true without work unless the build's Online setting is not its default or
            /// the driver is online. On Oracle the main grants procedure must succeed. The
            /// read-only grants run afterwards, but their failure does not change the result,
            /// because reason is reset to null.
            /// </summary>
            public bool RunUpdateGrantsIfNeeded(out string reason)
            {
                if (!(BuildType.Online != default(Core.Data.BuildOnlineEnum) || this.Server.Driver.IsOnline()))
                {
                    reason = null;
                    return true; // ok
                }

                switch (this.Server.Driver)
                {
                    case DriverEnum.Oracle:
                        const string grants = "grants_and_synonyms";
                        var parameters = new object[] { "y" };
                        if (!TryRunExecuteProcedure(grants, parameters, false, false, out reason))
                            return false;

                        const string grants_ro = "grants_and_synonyms_ro";
                        // The read-only procedure gets the lower-cased login with "app" replaced
                        // by "qa", so a user "MYAPP" yields "myqa", followed by "y".
                        parameters = new object[] { this.Server.User.ToLower().Replace("app", "qa"), "y" };
                        TryRunExecuteProcedure(grants_ro, parameters, false, false, out reason);
                        break;

                    case DriverEnum.PostgreSQL:
                        break;
                }

                reason = null;
                return true;
            }


            /// <summary>
            /// Runs a stored procedure and counts only a return of -1 as success. Any other value
            /// fails, with the procedure name and value in reason. An XDbException whose SQLState
            /// is "1013" is treated as a timeout and retried with no limit when retryOnTimeout is
            /// set; other exceptions fail with their message.
            /// </summary>
            internal bool TryRunExecuteProcedure(string procedure, object[] parameters, bool retryOnTimeout, bool layoutChange, out string reason)
            {
                for (;;)
                {
                    try
                    {
                        var returned = ExecuteProcedure(procedure, parameters, layoutChange);
                        if (returned != -1)
                        {
                            reason = string.Format("'{0}' Failed (return value {1} != -1)", procedure, returned);
                            return false;
                        }
                        reason = null;
                        return true;
                    }
                    catch (XDbException x)
                    {
                        var isTimeout = x.SQLState == "1013";
                        if (retryOnTimeout && isTimeout)
                            continue;

                        reason = string.Format("'{0}' Failed (exception '{1}')", procedure, x.Message);
                        return false;
                    }
                    catch (Exception x)
                    {
                        // Non-database exceptions are never retried: the loop breaks and false is
                        // returned with this reason.
                        reason = string.Format("'{0}' Failed (exception '{1}')", procedure, x.Message);
                    }

                    break;
                }
                return false;
            }

        }
    }
}
