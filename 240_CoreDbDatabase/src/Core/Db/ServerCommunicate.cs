/*
 * Wraps ADO.NET access behind driver-neutral XConnection and XCommand objects and dispatches by
 * DriverEnum across five drivers, of which SQL Server and SQLite build provider objects here. A
 * typical call path is NewConnection, which normalises the connection string and picks a provider,
 * then OpenConnection with retries, CreateCommand, one of the Execute or Fill methods, and
 * CloseConnection. Each execute step pairs a LogBegin with a LogEnd in a finally block and routes
 * failures through TestDatabaseException, so callers see XDbException for provider errors. Static
 * settings on ServerCommunicate are shared by every instance: GenerateSQLOnly diverts
 * layout-changing statements to a script file, and a registered callback receives statement text.
 * SQLLogFile lazily decides whether to open the SQL log, and TableLayout precomputes column and
 * index positions for one table.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using Mono.Data.Sqlite;
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Runtime.CompilerServices;
using Core.Data;
using Core.Sys;
using Core.Sys.NoRes;
using Jalterel.Core.Project;
using Core.Data.Res;
using System.IO;

namespace Core.Db
{
    namespace Database
    {
        /// <summary>
        /// Being a MarshalByRefObject lets an instance be called through a proxy from another
        /// application domain, while all configuration it reads is static and so shared by every
        /// instance in the process.
        /// </summary>
        [Serializable]
        public class ServerCommunicate :
            MarshalByRefObject,
            IServerCommunicate         
        {
            /// <summary>
            /// Receives "DATABASE: command" text from LogBegin before a statement runs; a non-null
            /// value alone makes IsLogging true, so setting it also turns on building of log text.
            /// </summary>
            static ExecutingSQL _executingSQLFunction;
            /// <summary>
            /// Copied into CommandTimeout when CreateCommand runs, so a change affects only
            /// commands created afterwards; the connect timeout written into connection strings is
            /// the separate 20 seconds added by NewConnection.
            /// </summary>
            public static int ConnectionTimeoutSeconds = 600;
            /// <summary>
            /// When true, ExecuteScalar and ExecuteNonQuery calls flagged as layoutChange are not
            /// executed; their text is appended to SqlScriptFilename instead.
            /// </summary>
            public static bool GenerateSQLOnly { get; set; }

            /// <summary>
            /// Null or empty means diverted layout statements are dropped without being written
            /// anywhere.
            /// </summary>
            public static string SqlScriptFilename { get; set; }

            public delegate void ExecutingSQL(string text);

            // Joined from 055's ServerCommunicate.cs: the Database Wizard's Delegates (155) hook the
            // SQL display here.
            public static ExecutingSQL ExecutingSQLFunction
            {
                // Write-only; setting null switches the callback off, and IsLogging then depends
                // on the log file alone.
                set { _executingSQLFunction = value; }
            }
   
            public XConnection NewSqlConnection(
                XConnectionString conn)
            {
                // The connection string is used as given; the trailing semicolon and timeout are
                // added by NewConnection, so direct callers of this method get neither.
                XConnection ret = new XConnection(
                    conn.Driver
                    , new SqlConnection(conn.ConnectionString));
                return ret;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [NotNull]
            public XConnection NewSQLiteConnection(
                [NotNull]
                XConnectionString conn)
            {
                XConnection ret = new XConnection(
                    conn.Driver
                    , new SqliteConnection(conn.ConnectionString));
                return ret;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public XConnection NewDB2Connection(
                XConnectionString conn)
            {
                XConnection ret = null;
                return ret;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public XConnection NewOracleConnection(
                XConnectionString conn)
            {
                XConnection ret = null;
                return ret;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public XConnection NewPostgreSQLConnection(
                XConnectionString conn)
            {
                XConnection ret = null;
                return ret;
            }

            public XConnection NewConnection(
                XConnectionString connection)
            {
                // ensure connection string ends with a semicolon
                XConnectionString conn = new XConnectionString(connection);
                if (!conn.ConnectionString.EndsWith(";"))
                    conn.ConnectionString += ';';
                // PostgreSQL uses the keyword Timeout while the other drivers use Connection
                // Timeout; the test is an exact-case substring search, so a lower-case "connection
                // timeout=" is not seen and a second entry is appended.
                string value = (connection.Driver == DriverEnum.PostgreSQL)
                    ? "Timeout="
                    : "Connection Timeout=";

                // Example: "Data Source=a.db" becomes "Data Source=a.db;" and then, with no
                // timeout present, "Data Source=a.db;Connection Timeout=20;". When a timeout is
                // already present, seconds stays empty and the string keeps its own value.
                string seconds = string.Empty;
                if (!conn.ConnectionString.Contains(value))
                    seconds = value + "20;";

                XConnection ret = null;
                try
                {
                    switch (connection.Driver)
                    {
                        case DriverEnum.SQLServer:
                            conn.ConnectionString += seconds;
                            ret = NewSqlConnection(conn);
                            break;
                        case DriverEnum.SQLite:
                            conn.ConnectionString += seconds;
                            ret = NewSQLiteConnection(conn);
                            break;
                        // The DB2 branch is the one case that does not append the timeout text.
                        case DriverEnum.DB2:
                            ret = NewDB2Connection(conn);
                            break;

                        case DriverEnum.Oracle:
                            conn.ConnectionString += seconds;
                            ret = NewOracleConnection(conn);
                            break;

                        case DriverEnum.PostgreSQL:
                            conn.ConnectionString += seconds;
                            ret = NewPostgreSQLConnection(conn);
                            break;
                    }
                }
                catch (XDbException e)
                {
                    // Only XDbException is caught here, logged with the password removed, and
                    // swallowed, so ret stays null and null is returned; other exception types
                    // leave the method before the log line below.
                    DBLogFile.Log(
                        "New Connection(" + LogTextFromConnectionString(conn.ConnectionString) + ") exception: '"
                        + e.Message + "'");
                }
                // ret?.ID keeps this log line from throwing when no connection was made; it prints
                // the caller's original string, again without the password.
                DBLogFile.Log(
                    string.Format("New connection created with ID {0}. ({1})'",
                        ret?.ID,
                        LogTextFromConnectionString(connection.ConnectionString)));
                return ret;
            }

            static string LogTextFromConnection(XConnection connection)
            {
                return LogTextFromConnectionString(connection.Connection.ConnectionString);
            }

            /// <summary>
            /// Removes the first exact-case "Password=" entry and its value through the next
            /// semicolon. Example: "Server=s;Password=abc;User=u" gives "Server=s;User=u"; when no
            /// semicolon follows, everything from "Password=" on is cut, and a null string returns
            /// null.
            /// </summary>
            static string LogTextFromConnectionString(string connectionString)
            {
                if (connectionString == null)
                    return connectionString;
                int pwd = connectionString.IndexOf("Password=");
                if (0 <= pwd)
                {
                    int next = connectionString.IndexOf(';', pwd + "Password=".Length);
                    if (next < 0)
                        connectionString = connectionString.Substring(0, pwd);
                    else
                        connectionString = connectionString.Substring(0, pwd)
                            + connectionString.Substring(next + 1);
                }
                return connectionString;
            }

            /// <summary>
            /// Opens with up to maxTries attempts: tries starts at 1 and is raised before each
            /// attempt, so the retry test after a failure holds for the first maxTries - 1
            /// failures. Example with maxTries 3: attempts run with tries at 2, 3 and 4, and only
            /// the failure at 4 is reported. A maxTries below 1 makes no attempt and returns
            /// without error.
            /// </summary>
            void OpenConnection(XConnection connection, bool testException, int maxTries, int secondsBetweenTries)
            {
                int tries = 1;
                while (tries <= maxTries)
                {
                    tries = checked(tries + 1);
                    bool openSuccessful = false;
                    // A LogInfo is built only for connections with LogConnection set, and even
                    // then is null when logging is off; the SQLLogFile calls below accept null.
                    LogInfo logInfo = (!connection.LogConnection)
                        ? null
                        : LogBegin(string.Format("connection #{0} opening '{1}'",
                            connection.ID,
                            LogTextFromConnection(connection)),
                                DatabaseFromConnection(connection.Connection));
                    try
                    {
                        connection.Open();
                        openSuccessful = true;
                        // The break leaves through the finally block, so LogEnd still records the
                        // success before the loop ends.
                        break;
                    }
                    catch (Exception e)
                    {
                        SQLLogFile.LogException(logInfo, e);
                        if (tries <= maxTries)
                        {
                            if (0 < secondsBetweenTries)
                            {
                                // maybe the server is being started by some other piece of
                                // code, so let's wait and try again - there's no way to know
                                Thread.Sleep(checked(secondsBetweenTries * 1000));
                            }
                            // continue skips the reporting below, but the finally block still logs
                            // this failed attempt as unsuccessful.
                            continue;
                        }
                        // After the last attempt the failure is either mapped by driver, which
                        // throws for each of the five listed drivers, or its message is wrapped in
                        // a plain XDbException, the form TryConnect catches to read a reason.
                        if (testException)
                            TestDatabaseException(connection, e);
                        else
                            throw new XDbException(e.Message);
                    }
                    finally
                    {
                        SQLLogFile.LogEnd(logInfo, openSuccessful);
                    }
                }
                return;
            }

            public void OpenConnection(XConnection connection)
            {
                // Three attempts ten seconds apart: a server that never answers costs two
                // 10-second sleeps plus three connect timeouts before the mapped exception is
                // thrown.
                OpenConnection(connection, true, 3, 10);
            }

            public void OpenConnection(XConnection connection, bool testException)
            {
                // Two attempts with no pause between them; TryConnect passes false so the final
                // failure arrives as XDbException carrying the provider's message.
                OpenConnection(connection, testException, 2, 0);
            }

            public void CloseConnection(XConnection connection)
            {
                bool closeSuccessful = false;
                // Logged only when LogConnection is set, matching OpenConnection, so open and
                // close entries appear in pairs for the same connection.
                LogInfo logInfo = (!connection.LogConnection)
                    ? null
                    : LogBegin(string.Format("connection #{0} closing",
                        connection.ID),
                            DatabaseFromConnection(connection.Connection));
                try
                {
                    connection.Close();
                    closeSuccessful = true;
                }
                catch (Exception e)
                {
                    SQLLogFile.LogException(logInfo, e);
                    // A close failure is mapped through the same driver dispatch as statement
                    // errors, so it reaches the caller as an exception rather than being ignored.
                    TestDatabaseException(connection, e);
                }
                finally
                {
                    SQLLogFile.LogEnd(logInfo, closeSuccessful);
                }
            }

            public XCommand CreateCommand(
                XConnection conn,
                string commandText)
            {
                XCommand ret = conn.CreateCommand();
                // Every command gets the shared static timeout at creation; set CommandTimeout
                // afterwards to override it for a single command.
                ret.CommandTimeout = ConnectionTimeoutSeconds;
                ret.CommandText = commandText;
                return ret;
            }

            public object ExecuteScalar(XCommand command, bool layoutChange)
            {
                // Diverted statements never reach the provider; the caller receives null here, the
                // same value a query with no result gives, and -1 from ExecuteNonQuery.
                if (layoutChange && GenerateSQLOnly)
                {
                    LogLayoutChange(command.CommandText);
                    return null;
                }
                // LogBegin returns null when logging is off, and the later LogException and LogEnd
                // calls then do nothing.
                LogInfo logInfo = LogBegin(command);
                object ret = null;
                try
                {
                    ret = command.Command.ExecuteScalar();
                }
                catch (Exception e)
                {
                    SQLLogFile.LogException(logInfo, e);
                    // The finally block logs the result, null after a failure, before the mapped
                    // exception leaves the method.
                    TestDatabaseException(command.Connection, e);
                }
                finally
                {
                    SQLLogFile.LogEnd(logInfo, ret);
                }
                return ret;
            }

            public int ExecuteNonQuery(
                XCommand command,
                bool layoutChange)
            {
                if (layoutChange && GenerateSQLOnly)
                {
                    LogLayoutChange(command.CommandText);
                    return -1;
                }
                LogInfo logInfo = LogBegin(command);
                int ret = 0;
                try
                {
                    // ret is the count the provider reports for the statement, and it is what
                    // LogEnd records as the result.
                    ret = command.Command.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    SQLLogFile.LogException(logInfo, e);
                    TestDatabaseException(command.Connection, e);
                }
                finally
                {
                    SQLLogFile.LogEnd(logInfo, ret);
                }
                return ret;
            }

            public int ExecuteNonQuery(
                XConnectionString connection,
                string command,
                bool layoutChange)
            {
                // The connection and command exist only for this call: opened with three tries,
                // closed in the finally even when the statement fails, then disposed by the using
                // blocks. A layout change diverted by GenerateSQLOnly still opens a connection
                // here, because OpenConnection runs before that check.
                using (XConnection conn = NewConnection(connection))
                using (XCommand cmd = CreateCommand(conn, command))
                {
                    try
                    {
                        OpenConnection(conn);
                        return ExecuteNonQuery(cmd, layoutChange);
                    }
                    finally
                    {
                        CloseConnection(conn);
                    }
                }
            }

            public IDataReader ExecuteReader(
                XCommand command,
                CommandBehavior behavior)
            {
                // LogEnd runs as soon as the reader is returned, so the logged time covers
                // starting the query but not reading its rows; the caller owns the reader and must
                // close it.
                LogInfo logInfo = LogBegin(command);
                IDataReader ret = null;
                try
                {
                    ret = command.Command.ExecuteReader(behavior);
                }
                catch (Exception e)
                {
                    SQLLogFile.LogException(logInfo, e);
                    TestDatabaseException(command.Connection, e);
                }
                finally
                {
                    SQLLogFile.LogEnd(logInfo, ret);
                }
                return ret;
            }

            internal static bool IsLogging
            {
                get
                {
                    // Lets callers skip building log strings, such as parameter lists, when
                    // neither the callback nor the log file would use them.
                    return _executingSQLFunction != null || SQLLogFile.IsLogging;
                }
            }

            internal static LogInfo LogBegin(
                string command,
                string database)
            {
                // database.ToUpper needs a non-null database name; DatabaseFromConnection supplies
                // one from the connection string or the connection's Database property.
                if (!IsLogging)
                    return null;
                if (_executingSQLFunction != null)
                    _executingSQLFunction(database.ToUpper() + ": " + command);
                // With only the callback set, the callback still runs but SQLLogFile.LogBegin
                // returns null, so nothing is timed or written to the file.
                return SQLLogFile.LogBegin(command, database.ToUpper());
            }

            static void LogLayoutChange(string command)
            {
                if (string.IsNullOrEmpty(SqlScriptFilename))
                    return;
                // Example: "CREATE TABLE t (a int)" is written as "CREATE TABLE t (a int);" plus a
                // newline; text already ending in "/" gets no semicolon added.
                File.AppendAllText(SqlScriptFilename,
                    string.Format("{0}{1}{2}",
                        command,
                        command.EndsWith("/") ? "" : ";",
                        Environment.NewLine));
            }

            /// <summary>
            /// Converts a failure into what callers see: SQL Server and SQLite provider exceptions
            /// become an XDbException filled in by the driver-specific setter, and any other
            /// exception is rethrown as the same object. A driver value outside the five cases
            /// returns without throwing.
            /// </summary>
            public void TestDatabaseException(
                [NotNull]
                XConnection connection,
                [NotNull]
                Exception exception)
            {
                switch (connection.Driver)
                {
                    case DriverEnum.SQLServer:
                        TestDatabaseException_SQLServer(connection, exception);
                        break;
                    case DriverEnum.SQLite:
                        TestDatabaseException_SQLite(connection, exception);
                        break;
                    case DriverEnum.DB2:
                        TestDatabaseException_DB2(connection, exception);
                        break;
                    case DriverEnum.Oracle:
                        TestDatabaseException_Oracle(connection, exception);
                        break;
                    case DriverEnum.PostgreSQL:
                        TestDatabaseException_PostgreSQL(connection, exception);
                        break;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            static void TestDatabaseException_SQLServer(
                XConnection connection,
                Exception exception)
            {
                if (exception is SqlException)
                {
                    // The new XDbException is passed both the exception and the connection, so the
                    // setter can add connection details to the error.
                    XDbException dbException = new XDbException(exception);
                    dbException.SetException_SQLServer(exception, connection);
                    throw dbException;
                }
                throw exception;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            static void TestDatabaseException_SQLite(
                [NotNull]
                XConnection connection,
                [NotNull]
                Exception exception)
            {
                if (exception is SqliteException)
                {
                    XDbException dbException = new XDbException(exception);
                    dbException.SetException_SQLite(exception, connection);
                    throw dbException;
                }
                throw exception;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            static void TestDatabaseException_DB2(
                XConnection connection,
                Exception exception)
            {
                throw exception;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            static void TestDatabaseException_Oracle(
                XConnection connection,
                Exception exception)
            {
                throw exception;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            static void TestDatabaseException_PostgreSQL(
                XConnection connection,
                Exception exception)
            {
                throw exception;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            static DbDataAdapter NewSqlServerAdapter(XCommand selectCommand)
            {
                // The cast needs the XCommand to wrap a SqlCommand; a command created on another
                // provider throws InvalidCastException here.
                DbDataAdapter adapter = new SqlDataAdapter((SqlCommand)selectCommand.Command);
                return adapter;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [NotNull]
            static DbDataAdapter NewSQLiteAdapter(
                [NotNull]
                XCommand selectCommand)
            {
                // The cast needs the XCommand to wrap a SqliteCommand, the same condition
                // FillDataSetOnDroid relies on.
                DbDataAdapter adapter = new SqliteDataAdapter((SqliteCommand)selectCommand.Command);
                return adapter;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            static DbDataAdapter NewDB2Adapter(XCommand selectCommand)
            {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            static DbDataAdapter NewOracleAdapter(XCommand selectCommand)
            {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            static DbDataAdapter NewPostgreSQLAdapter(XCommand selectCommand)
            {
                return null;
            }

            /// <summary>
            /// Only the SQL Server and SQLite branches return an adapter; the other drivers and
            /// unmatched values give null. The caller owns the adapter and must dispose it, as
            /// FillDataSet does.
            /// </summary>
            public DbDataAdapter NewDataAdapter(XCommand selectCommand)
            {
                DbDataAdapter adapter = null;
                switch (selectCommand.Driver)
                {
                    case DriverEnum.SQLServer:
                        adapter = NewSqlServerAdapter(selectCommand);
                        break;
                    case DriverEnum.SQLite:
                        adapter = NewSQLiteAdapter(selectCommand);
                        break;
                    case DriverEnum.DB2:
                        adapter = NewDB2Adapter(selectCommand);
                        break;
                    case DriverEnum.Oracle:
                        adapter = NewOracleAdapter(selectCommand);
                        break;
                    case DriverEnum.PostgreSQL:
                        adapter = NewPostgreSQLAdapter(selectCommand);
                        break;
                }
                return adapter;
            }

            public int FillDataSet(
                XCommand selectCommand,
                [NotNull]
                DataSet dataSet)
            {
                // SQL Server fills through a data adapter; every other driver uses the SQLite
                // reader path, so a command that does not wrap a SqliteCommand fails at the cast inside.
                LogInfo logInfo = LogBegin(selectCommand);
                // ret is the row count from Fill or FillDataSetOnDroid, and it stays 0 in the log
                // line when the fill fails.
                int ret = 0;
                DbDataAdapter adapter = null;
                try
                {
                    if (selectCommand.Driver == DriverEnum.SQLServer)
                    {
                        adapter = NewDataAdapter(selectCommand);
                        ret = adapter.Fill(dataSet);
                    }
                    else
                        ret = FillDataSetOnDroid(ref dataSet, selectCommand);
                }
                catch (Exception e)
                {
                    SQLLogFile.LogException(logInfo, e);
                    TestDatabaseException(selectCommand.Connection, e);
                }
                finally
                {
                    // adapter is assigned only on the SQL Server path.
                    adapter?.Dispose();
                    SQLLogFile.LogEnd(logInfo, ret);
                }
                return ret;
            }

            // restores the connection to the open/closed state it had before filling
            public int FillDataSetOnDroid(ref DataSet dataset, XCommand selectCommand)
            {
                XConnection conn = selectCommand.Connection;
                // Only ConnectionState.Open counts as open; any other state, such as Broken, leads
                // to Open being called here and to Close after the fill.
                bool wasConnectionOpen = conn.Connection.State == ConnectionState.Open;

                if (!wasConnectionOpen)
                    conn.Open();

                // The command must wrap a SqliteCommand; the whole result is read into memory
                // before the method returns.
                SqliteDataReader reader = ((SqliteCommand)selectCommand.Command).ExecuteReader();
                // Each call adds a new table named "Table", and DataSet.Tables.Add throws
                // DuplicateNameException when one with that name is already present, so the
                // DataSet must arrive without it.
                DataTable table = new DataTable("Table");
                // The schema comes from the field types the reader reports, and each column takes
                // the reader's column name.
                for (int col = 0; col < reader.FieldCount; col = checked(col + 1))
                {
                    DataColumn dc = new DataColumn();
                    Type fieldType = reader.GetFieldType(col);
                    dc.DataType = fieldType;
                    dc.ColumnName = reader.GetName(col);
                    table.Columns.Add(dc);
                }

                int rows = 0;
                while (reader.Read())
                {
                    DataRow dr = table.NewRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // Null fields are skipped, leaving the new row's default for that column,
                        // which is DBNull unless the column has its own default value.
                        if (reader.IsDBNull(i)) continue;

                        // The field type is read again for every value and matched to its typed
                        // getter; only the listed CLR types are handled, and any other type stops
                        // the fill with XDbException.
                        Type type = reader.GetFieldType(i);
                        string columnName = table.Columns[i].ColumnName;
                        if (type == typeof(string))
                            dr[columnName] = reader.GetString(i);
                        else if (type == typeof(short))
                            dr[columnName] = reader.GetInt16(i);
                        else if (type == typeof(int))
                            dr[columnName] = reader.GetInt32(i);
                        else if (type == typeof(long))
                            dr[columnName] = reader.GetInt64(i);
                        else if (type == typeof(bool))
                            dr[columnName] = reader.GetBoolean(i);
                        else if (type == typeof(byte))
                            dr[columnName] = reader.GetByte(i);
                        else if (type == typeof(char))
                            dr[columnName] = reader.GetChar(i);
                        else if (type == typeof(DateTime))
                            dr[columnName] = reader.GetDateTime(i);
                        else if (type == typeof(decimal))
                            dr[columnName] = reader.GetDecimal(i);
                        else if (type == typeof(double))
                            dr[columnName] = reader.GetDouble(i);
                        else if (type == typeof(float))
                            dr[columnName] = reader.GetFloat(i);
                        else if (type == typeof(Guid))
                            dr[columnName] = reader.GetGuid(i);
                        else if (type == typeof(byte[]))
                        {
                            // Two-step read: GetBytes with a null buffer returns the field length,
                            // then a second call copies the data. Example: a 5-byte blob gives
                            // fieldSize 5, a 5-element array and one read of 5 bytes from offset
                            // 0.
                            long fieldSize = reader.GetBytes(i, 0L, null, 0, 0);
                            byte[] fieldValue = new byte[fieldSize];
                            reader.GetBytes(i, 0L, fieldValue, 0, (int)fieldSize);
                            dr[columnName] = fieldValue;
                        }
                        else
                            throw new XDbException($"FillDataSetOnDroid needs to handle type '{type}'");
                    }
                    table.Rows.Add(dr);
                    rows++;
                }

                // The table joins the DataSet only after all rows are in, so a DataSet holds no
                // partly filled table when reading stops with an exception.
                dataset.Tables.Add(table);
                reader.Close();

                if (!wasConnectionOpen)
                    conn.Close(); // needs to be closed now it's filled

                // The row count matches what DbDataAdapter.Fill returns on the SQL Server path.
                return rows; // count of rows added to dataset
            }

            public void BuildInsertCommand(
                [NotNull]
                IDataAdapter adapter,
                [NotNull]
                XConnection conn,
                [NotNull]
                string quotePrefix,
                [NotNull]
                string quoteSuffix)
            {
                // A command builder derives an INSERT from the adapter's select command, quoting
                // identifiers with the given prefix and suffix, such as "[" and "]". The adapter
                // must match the driver's provider, or the cast in the helper throws; Oracle and
                // PostgreSQL helpers are not given the quote strings, and an unlisted driver
                // throws DRIVER_NOT_SUPPORTED.
                switch (conn.Driver)
                {
                    case DriverEnum.SQLServer:
                        BuildInsertCommand_SQLServer(adapter, conn, quotePrefix, quoteSuffix);
                        break;
                    case DriverEnum.SQLite:
                        BuildInsertCommand_SQLite(adapter, conn, quotePrefix, quoteSuffix);
                        break;
                    case DriverEnum.DB2:
                        BuildInsertCommand_DB2(adapter, conn, quotePrefix, quoteSuffix);
                        break;
                    case DriverEnum.Oracle:
                        BuildInsertCommand_Oracle(adapter, conn);
                        break;
                    case DriverEnum.PostgreSQL:
                        BuildInsertCommand_PostgreSQL(adapter, conn);
                        break;
                    default:
                        throw new XDbException(RS.DRIVER_NOT_SUPPORTED);
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            static void BuildInsertCommand_SQLServer(
                IDataAdapter adapter,
                XConnection conn,
                string quotePrefix,
                string quoteSuffix)
            {
                SqlDataAdapter adapter1 = (SqlDataAdapter)adapter;
                SqlCommandBuilder builder = new SqlCommandBuilder(adapter1)
                { QuotePrefix = quotePrefix, QuoteSuffix = quoteSuffix };
                // GetInsertCommand needs the adapter's SelectCommand to be set, since the builder
                // reads the table and columns from it.
                adapter1.InsertCommand = builder.GetInsertCommand();
                // The generated command is tied to this XConnection's provider connection, which
                // must be a SqlConnection for the cast to succeed.
                adapter1.InsertCommand.Connection = (SqlConnection)conn.Connection;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            static void BuildInsertCommand_SQLite(
                [NotNull]
                IDataAdapter adapter,
                [NotNull]
                XConnection conn,
                [NotNull]
                string quotePrefix,
                [NotNull]
                string quoteSuffix)
            {
                SqliteDataAdapter adapter1 = (SqliteDataAdapter)adapter;
                SqliteCommandBuilder builder = new SqliteCommandBuilder(adapter1)
                { QuotePrefix = quotePrefix, QuoteSuffix = quoteSuffix };
                adapter1.InsertCommand = builder.GetInsertCommand();
                // The connection is attached through a cast to SqliteConnection, which must match
                // the XConnection's provider object.
                adapter1.InsertCommand.Connection = (SqliteConnection)conn.Connection;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            static void BuildInsertCommand_DB2(
                IDataAdapter adapter,
                XConnection conn,
                string quotePrefix,
                string quoteSuffix)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            static void BuildInsertCommand_Oracle(
                IDataAdapter adapter,
                XConnection conn)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            static void BuildInsertCommand_PostgreSQL(
                IDataAdapter adapter,
                XConnection conn)
            {
            }

            /// <summary>
            /// Succeeds only when name is an existing directory, leaving reason null. An empty name
            /// gives SERVER_NAME_IS_EMPTY, and a missing folder gives a reason holding its full
            /// path; a file path also fails, because DirectoryInfo.Exists is false for files.
            /// </summary>
            bool CanConnectToPath(
                [CanBeNull]
                string name,
                [CanBeNull]
                out string reason)
            {
                if (string.IsNullOrEmpty(name))
                {
                    reason = RS.SERVER_NAME_IS_EMPTY;
                    return false;
                }
                var dir = new DirectoryInfo(name);
                if (!dir.Exists)
                {
                    reason = RS.COULD_NOT_NAVIGATE_TO_PATH(dir.FullName);
                    return false;
                }

                reason = null;
                return true;
            }

            public bool CanConnect(
                XConnectionString connection,
                string name,
                out bool serviceRestart,
                out string reason)
            {
                serviceRestart = false;
                // The driver's server style picks the check: file and container styles test a
                // folder, while a DBMS driver falls through to the per-driver rules below.
                switch (Settings.DriverStyle(connection.Driver))
                {
                    case ServerStyle.Files:
                        return CanConnectToPath(name, out reason);
                    case ServerStyle.Container:
                        return CanConnectToPath(name, out reason);
                    case ServerStyle.DBMS:
                        switch (connection.Driver)
                        {
                            // For DB2, Oracle and PostgreSQL, only whether the client is installed
                            // is checked; no connection is attempted.
                            case DriverEnum.DB2:
                                bool db2Installed = DB2_PE.IsInstalled();
                                reason = db2Installed ? null : RS.DRIVER_NOT_INSTALLED;
                                return db2Installed;
                            case DriverEnum.Oracle:
                                bool oracleInstalled = ORACLE.IsInstalled();
                                reason = oracleInstalled ? null : RS.DRIVER_NOT_INSTALLED;
                                return oracleInstalled;

                            case DriverEnum.PostgreSQL:
                                bool postGresInstalled = PostgreSQL.IsInstalled();
                                reason = postGresInstalled ? null : RS.DRIVER_NOT_INSTALLED;
                                return postGresInstalled;
                            case DriverEnum.SQLite:
                                // is a file path, let the standard file stuff handle it
                                return CanConnectToPath(name, out reason);

                            default:
                                // SQL Server, and any driver that reaches this default, gets a
                                // real open attempt through TryConnect.
                                if (TryConnect(connection, out reason))
                                    return true;
                                // When the first attempt fails and name is a local SQL Server
                                // instance, the service is started and exactly one more attempt is
                                // made, whose reason replaces the first; otherwise the first
                                // attempt's reason is returned with false.
                                if ((connection.Driver == DriverEnum.SQLServer)
                                    && Server.IsLocalInstance(name, out bool owned))
                                {
                                    // is local, start the service and try again
                                    MSDE.StartService(name);
                                    return TryConnect(connection, out reason);
                                }
                                return false;
                        }
                    default:
                        reason = RS.DRIVER_NOT_SUPPORTED;
                        return false;
                }
            }

            public bool TryConnect(
                XConnectionString connection,
                out string reason)
            {
                bool ret = false;
                // On success reason is the empty string, not null as in CanConnectToPath, so
                // callers comparing against null must allow for both.
                reason = string.Empty;
                XConnection conn = null;
                try
                {
                    conn = NewConnection(connection);
                    // Setting LogConnection makes the open and close attempts below write log
                    // entries, so failed connection tests show up in the SQL log.
                    conn.LogConnection = true;
                    // OpenConnection with false reports failure as XDbException, which the catch
                    // below turns into reason; exceptions of other types leave the method after
                    // the finally block runs.
                    OpenConnection(conn, false);
                    ret = true;
                }
                catch (XDbException exception)
                {
                    reason = exception.Message;
                }
                finally
                {
                    // The connection is closed and disposed even when opening failed, so a test
                    // never leaves a connection behind.
                    if (conn != null)
                    {
                        CloseConnection(conn);
                        conn.Dispose();
                    }
                }
                return ret;
            }

            /// <summary>
            /// Pulls the database name for log lines from the connection string, trying exact-case
            /// "DATABASE=" and then "Data Source=". Example: "Data Source=C:\db\a.db;Version=3;"
            /// gives "C:\db\a.db".
            /// </summary>
            static string DatabaseFromConnection(
                IDbConnection connection)
            {
                string ret = string.Empty;
                string connectionString = connection.ConnectionString;
                string keyword = "DATABASE=";
                int start = connectionString.IndexOf(keyword);
                if (0 > start)
                {
                    keyword = "Data Source=";
                    start = connectionString.IndexOf(keyword);
                }
                if (0 <= start)
                {
                    start += keyword.Length;
                    int end = connectionString.IndexOf(';', start);
                    // The value needs a following semicolon; a keyword whose entry is last and
                    // unterminated yields an empty result and falls back to connection.Database.
                    if (0 <= end)
                        ret = connectionString.Substring(start, end - start);
                }
                if (0 == ret.Length)
                    ret = connection.Database;
                return ret;
            }

            static LogInfo LogBegin(XCommand command)
            {
                // The early return keeps parameter text from being built when nothing would record
                // it.
                if (!IsLogging)
                    return null;

                StringBuilder sb = new StringBuilder();
                foreach (IDataParameter dataParameter in command.Command.Parameters)
                {
                    if (0 != sb.Length)
                        sb.Append("; ");
                    // Example: parameters @id = 5 and @name = x give "@id='5'; @name='x'", added
                    // after the command text as " Parameters: ..." in the logged entry.
                    sb.AppendFormat("{0}='{1}'", dataParameter.ParameterName, dataParameter.Value);
                }
                return LogBegin(
                    command.CommandText
                        + ((0 != sb.Length)
                            ? string.Format(" Parameters: {0}", sb)
                            : ""),
                    DatabaseFromConnection(command.Connection.Connection));
            }
        } // end class ServerCommunicate

        /// <summary>
        /// Process-wide SQL timing log: IsLogging decides once whether to open the file, LogBegin
        /// creates a LogInfo per statement, and LogException and LogEnd fill it and write one line.
        /// </summary>
        public class SQLLogFile
        {
            /// <summary>
            /// Guards the one-time decision in IsLogging so that threads racing the first call open
            /// at most one InProcLog.
            /// </summary>
            static readonly object _lockObject = new object();
            static Data.InProcLog _logFile = null;
            private static bool i = false;
            public static bool ForceLogging
            {
                get { return i; }
            }
            /// <summary>
            /// Stays false until ForceLogging or DebugMode is initialized, so IsLogging calls made
            /// before that recheck each time and return false, and their statements are not logged.
            /// </summary>
            public static bool _initialized = false;

            /// <summary>
            /// Used internally to determine whether to times SQL statements for either logging or database function
            /// </summary>
            internal static bool IsLogging
            {
                get
                {
                    lock (_lockObject)
                    {
                        if (!_initialized)
                        {
                            // The decision waits for DebugMode to be initialized, since LogSQL is
                            // only read once it is ready.
                            if (ForceLogging || Data.DebugMode.IsInitialized)
                            {
                                if (ForceLogging || Data.DebugMode.LogSQL)
                                {
                                    string logDirSubFolder = null;
                                    // simulate desktop by spreading files among subfolders, but only for online
                                    TimeSpan timeDelete = new TimeSpan(7, 0, 0, 0);
                                    // Online builds write into a "Sql" subfolder and pass 2 days
                                    // as the delete age instead of 7.
                                    if (Data.BuildType.Online != Core.Data.BuildOnlineEnum.NotOnline)
                                    {
                                        logDirSubFolder = "Sql";
                                        timeDelete = new TimeSpan(2, 0, 0, 0);
                                    }
                                    _logFile = new Data.InProcLog();
                                    _logFile.Open("Sql.log", logDirSubFolder, null, timeDelete);
                                }
                                // Set even when LogSQL is off, which makes the decision final:
                                // turning LogSQL on later does not open the file in this process.
                                _initialized = true;
                            }
                        }
                    }
                    // Read outside the lock; _logFile is only assigned inside the lock above,
                    // once.
                    return _logFile != null;
                }
            }
            internal static LogInfo LogBegin(
                string command,
                string databaseName)
            {
                if (!IsLogging)
                    return null;
                // The LogInfo carries the command and database name to LogEnd, which also reads
                // its Start time.
                return new LogInfo(command, databaseName);
            }

            /// <summary>
            /// Call <see cref="LogBegin"/>, store result and test if null before calling <see cref="LogException"/> or <see cref="LogEnd"/>
            /// </summary>
            internal static void LogException(LogInfo logInfo, Exception exception)
            {
                if (logInfo == null)
                    return;
                // The exception is only stored here; it is written out by LogEnd as part of the
                // statement's single log line.
                logInfo.Exception = exception;
            }

            internal static void LogEnd(LogInfo logInfo, object result)
            {
                // called onto logInfo may be null
                if (logInfo == null)
                    return;
                // Example for a statement taking 1.5 seconds: the elapsed field reads
                // "0000001.500", days, hours, minutes and seconds followed by milliseconds.
                TimeSpan et = DateTime.Now.Subtract(logInfo.Start);
                Log(string.Format("{0} {1} {2}: {3} result: {4}{5}",
                    logInfo.Start.ToString("yyyyMMdd.HHmmss"),
                    string.Format("{0:0}{1:00}{2:00}{3:00}.{4:000}", et.Days, et.Hours, et.Minutes, et.Seconds, et.Milliseconds),
                    logInfo.DatabaseName,
                    logInfo.Command,
                    (result == null) ? "null" : result.ToString(),
                    (logInfo.Exception == null)
                        ? ""
                        : string.Format(" exception: ({0})", logInfo.Exception.Message)));
            }

            private static void Log(string message)
            {
                if (!IsLogging)
                    return;

                // Rechecked here so a call cannot write to a log file that was never opened.
                _logFile.WriteLog(LogLevel.Message, message);
            }
        } // end class SQLLogFile

        /// <summary>
        /// Describes one table's columns and indexes; the constructor records positions once, and
        /// -1 in a position field means the table has no such column or index.
        /// </summary>
        [Serializable]
        public class TableLayout
        {
            [NotNull]
            readonly string _tableName;
            [NotNull]
            readonly Column[] _columns;
            [NotNull]
            readonly Index[] _indexes;

            readonly bool _hasBlobs;
            readonly bool _hasFileSysBlobs;
            readonly int _primaryIndex = -1;
            readonly int _identityCol = -1;
            readonly int _lastUpdatedCol = -1;

            public TableLayout(
                [NotNull] string tableName,
                [NotNull] Column[] columns,
                [CanBeNull] Index[] indexes)
            {
                _tableName = tableName;
                _columns = columns;
                // A null index list becomes an empty array, so Indexes and the loops below never
                // see null.
                _indexes = (indexes) ?? new Index[0];

                int count = _columns.Length;
                // When several columns are marked identity or last-updated, the last one in column
                // order is the one recorded.
                for (int ix = 0; count > ix; ix = checked(ix + 1))
                {
                    Column column = _columns[ix];
                    if (Column.DataTypeEnum.Blob == column.DataType)
                    {
                        _hasBlobs = true;
                        if (0 != column.ExportExtension.Length)
                            _hasFileSysBlobs = true;
                    }

                    if (column.Identity == true)
                    {
                        _identityCol = ix;
                    }
                    if (column.IsLastUpdatedColumn == true)
                    {
                        _lastUpdatedCol = ix;
                    }
                }
                count = _indexes.Length;
                for (int ix = 0; ix < count; ix = checked(ix + 1))
                {
                    // When several indexes are marked primary, the last one in the array wins.
                    if (_indexes[ix].Primary)
                        _primaryIndex = ix;
                }
            }

            [NotNull]
            public int[] IndexColumns(int indexIndex)
            {
                // Maps each column of the chosen index to its position in Columns by
                // database-style name. Example: columns Id, Name, Code and an index on Code, Id
                // give [2, 0].
                Column[] indexColumns = _indexes[indexIndex].Columns;
                int[] ret = new int[indexColumns.Length];
                for (int ix = 0; ix < indexColumns.Length; ix = checked(ix + 1))
                {
                    string column = indexColumns[ix].GetName(Interface.IDatabase.NameStyleEnum.Database);
                    for (int jx = 0; jx < _columns.Length; jx = checked(jx + 1))
                    {
                        if (_columns[jx].GetName(Interface.IDatabase.NameStyleEnum.Database) == column)
                        {
                            // A name with no match leaves 0 in its slot, the same value as a match
                            // on the first column.
                            ret[ix] = (int)jx;
                            break;
                        }
                    }
                }
                return ret;
            }

            [CanBeNull]
            internal Index PrimaryIndex
            {
                get
                {
                    // Null when the constructor found no primary index.
                    if (0 > _primaryIndex)
                        return null;
                    return _indexes[_primaryIndex];
                }
            }


            [NotNull]
            public int[] PrimaryIndexColumns()
            {
                if (0 <= _primaryIndex)
                    return IndexColumns(_primaryIndex);
                // A table without a primary index gives an empty array, never null.
                return new int[0];
            }


            [NotNull]
            public int[] BlobColumns()
            {
                // Positions are collected in ascending column order.
                List<int> columns = new List<int>();
                for (int ix = 0; ix < _columns.Length; ix = checked(ix + 1))
                {
                    if (_columns[ix].DataType == Column.DataTypeEnum.Blob)
                        columns.Add(ix);
                }
                return columns.ToArray();
            }


            [NotNull]
            public string TableName { get { return _tableName; } }
            [NotNull]
            public Column[] Columns { get { return _columns; } }
            public Index[] Indexes { get { return _indexes; } }
            public bool HasBlobs { get { return _hasBlobs; } }
            public int IdentityCol { get { return _identityCol; } }
            public int LastUpdatedCol { get { return _lastUpdatedCol; } }
        } // end class TableLayout
    } // end namespace Database
} // end namespace Core.Db
