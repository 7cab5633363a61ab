/*
 * Wraps SQL Server, DB2, Oracle and SQLite behind one set of calls that create, open and close
 * connections, run commands, fill data sets and build insert commands, choosing the provider from
 * the driver enum on each call. Failures from a provider go through TestDatabaseException, which
 * rethrows them, wrapping each provider exception in an XDbException. Commands and connection
 * events are logged through LogBegin/SQLLogFile, and an optional static callback also sees each
 * statement. Static settings such as the command timeout, GenerateSQLOnly and the script filename
 * are shared by every instance.
 */
using System;
using System.Runtime.CompilerServices;
using Core.Sys;

namespace Core.Db.Database
{
  [Serializable]
  public class ServerCommunicate : MarshalByRefObject, IServerCommunicate 
  {
    #region Public

    /// <summary>
    /// Used as CommandTimeout for every command made by CreateCommand, not as the connection
    /// timeout; changing it affects only commands created afterwards.
    /// </summary>
    public static int ConnectionTimeoutSeconds = 600;     // 10 minutes.

    /// <summary>
    /// When true, ExecuteNonQuery calls flagged as layout changes are written to SqlScriptFilename
    /// instead of being run.
    /// </summary>
    public static bool GenerateSQLOnly { get; set; }
    public static string SqlScriptFilename { get; set; }

    #region New connections

    public XConnection NewSqlConnection(XConnectionString conn)
    {
      // The connection string is passed to the provider exactly as prepared by NewConnection,
      // including any appended timeout.
      return new XConnection(conn.Driver, new System.Data.SqlClient.SqlConnection(conn.ConnectionString), conn.IsRemote);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [NotNull]
    public XConnection NewSQLiteConnection([NotNull] XConnectionString conn)
    {
      return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public XConnection NewDB2Connection(XConnectionString conn)
    {
      // NoInlining keeps the provider types in their own method body, so the JIT resolves them
      // only when this branch is first called.
      return new XConnection(conn.Driver, new IBM.Data.DB2.DB2Connection(conn.ConnectionString), conn.IsRemote);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public XConnection NewOracleConnection(XConnectionString conn)
    {
      return new XConnection(conn.Driver, new Oracle.DataAccess.Client.OracleConnection(conn.ConnectionString), conn.IsRemote);
    }

    public XConnection NewConnection(XConnectionString connection)
    {
      // Appends go to this new XConnectionString rather than to the caller's argument. Example:
      // "Server=x" becomes "Server=x;" and then, for SQL Server, "Server=x;Connection
      // Timeout=20;"; DB2 gets only the trailing semicolon.
      var conn = new XConnectionString(connection);
      if (!conn.ConnectionString.EndsWith(";"))
      {
        conn.ConnectionString = conn.ConnectionString + ";";
      }
      
      XConnection conn2 = null;
      try
      {
      	// Switches on the caller's driver; an unlisted driver leaves conn2 null.
      	switch (connection.Driver)
      	{
      		case Server.DriverEnum.SQLServer:
      			conn.ConnectionString = conn.ConnectionString + "Connection Timeout=20;";
      			conn2 = NewSqlConnection(conn);
      			break;
      		case Server.DriverEnum.SQLite:
            conn.ConnectionString = conn.ConnectionString + "Connection Timeout=20;";
            conn2 = NewSQLiteConnection(conn);
      			break;
      		case Server.DriverEnum.DB2:
      			conn2 = NewDB2Connection(conn);
      			break;
      		case Server.DriverEnum.Oracle:
      			conn.ConnectionString = conn.ConnectionString + "Connection Timeout=20;";
      			conn2 = NewOracleConnection(conn);
      			break;
      	}
      }
      catch (XDbException se)
      {
        DBLogFile.Log("New Connection(" + LogTextFromConnectionString(conn.ConnectionString) + ") exception: '" + se.Message + "'");
      }

      return conn2;
    }

    #endregion // New connections

    /// <summary>
    /// Builds log text from a live connection, removing the password with
    /// LogTextFromConnectionString.
    /// </summary>
    private static string LogTextFromConnection(XConnection connection)
    {
      return LogTextFromConnectionString(connection.Connection.ConnectionString);
    }

    /// <summary>
    /// Removes the first "Password=" entry, matched case-sensitively, up to and including its
    /// semicolon. Example: "Server=a;Password=x;Db=b;" becomes "Server=a;Db=b;"; if no semicolon
    /// follows, everything from "Password=" on is dropped.
    /// </summary>
    private static string LogTextFromConnectionString(string t)
    {
    	var idx = t.IndexOf("Password=");
    	if (idx >= 0)
    	{
    		var semi = t.IndexOf(';', idx + "Password=".Length);
    		if (semi < 0)
    		{
    			t = t.Substring(0, idx);
    		}else
    		{
    			t = t.Substring(0, idx) + t.Substring(semi + 1);
    		}
    	}
      return t;
    }

    /// <summary>
    /// Tries to open up to maxTries times, logging each attempt as its own entry. Only the last
    /// failure is handled: it goes to TestDatabaseException when testException is true, otherwise
    /// it is rethrown as an XDbException carrying the original message.
    /// </summary>
    private void OpenConnection(XConnection connection, bool testException, int maxTries, int secondsBetweenTries)
    {
      for (var tries = 1; tries <= maxTries; ++tries)
      {
        bool success = false;
        var log = connection.LogConnection ? LogBegin(
          String.Format("connection #{0} opening '{1}'", connection.ID, LogTextFromConnection(connection)), DatabaseFromConnection(connection.Connection)) : null;
        try
        {
          connection.Open();
          // Set before return so the finally block records this attempt as successful.
          success = true;
          return;
        }
        catch (Exception ex)
        {
          SQLLogFile.LogException(log, ex);
          if (tries < maxTries)
          {
            if (secondsBetweenTries > 0)
            {
              // Sleeps only between attempts, never after the last one; with 3 tries and 10
              // seconds that is at most 20 seconds of waiting.
              System.Threading.Thread.Sleep(secondsBetweenTries * 1000);
            }
            continue;
          }
          if (testException)
          {
            TestDatabaseException(connection, ex);
          }
          else
          {
            throw new XDbException(ex.Message);
          }
        } finally
        {
          SQLLogFile.LogEnd(log, success);
        }
      }
    }

    public void OpenConnection(XConnection connection)
    {
      // Default for normal use: 3 attempts, 10 seconds apart, with provider-specific exception
      // handling.
      OpenConnection(connection, true, 3, 10);
    }

    public void OpenConnection(XConnection connection, bool testException)
    {
      // Quick check: 2 attempts with no wait; TryConnect passes false so the failure arrives as an
      // XDbException it can catch.
      OpenConnection(connection, testException, 2, 0);
    }

    /// <summary>
    /// A failure on close is logged and passed to TestDatabaseException, which rethrows it for the
    /// supported drivers.
    /// </summary>
    public void CloseConnection(XConnection connection)
    {
      bool success = false;
      var log = connection.LogConnection ? LogBegin(
          String.Format("connection #{0} closing", connection.ID), DatabaseFromConnection(connection.Connection)) : null;
      try
      {
        connection.Close();
        success = true;
      }
      catch (Exception ex)
      {
        SQLLogFile.LogException(log, ex);
        TestDatabaseException(connection, ex);
      }
      finally
      {
        SQLLogFile.LogEnd(log, success);
      }
    }

    #region Executing DB commands

    public XCommand CreateCommand(XConnection conn, string commandText)
    {
      XCommand comm = conn.CreateCommand();
      comm.CommandTimeout = ServerCommunicate.ConnectionTimeoutSeconds;
      comm.CommandText = commandText;
      return comm;
    }

    /// <summary>
    /// Returns null if the provider returns null; errors are logged and then rethrown through
    /// TestDatabaseException.
    /// </summary>
    public object ExecuteScalar(XCommand command)
    {
      var log = LogBegin(command);      
      object res = null;
      try
      {
        res = command.Command.ExecuteScalar();
      }
      catch (Exception ex)
      {
        SQLLogFile.LogException(log, ex);
        TestDatabaseException(command.Connection, ex);
      }
      finally
      {
        SQLLogFile.LogEnd(log, res);
      }

      return res;
    }

    /// <summary>
    /// Opens a throwaway connection, runs the scalar and always closes it. An XDbException marked
    /// as a connection failure is swallowed and null is returned; any other XDbException is
    /// rethrown.
    /// </summary>
    public object ExecuteScalar(XConnectionString connection, string command)
    {
      object res = null;
      using (var conn = NewConnection(connection))
      {
        using (var comm = CreateCommand(conn, command))
        {
          try
          {
            OpenConnection(conn);
            res = ExecuteScalar(comm);
          }
          catch (XDbException se)
          {
            if (!se.IsConnectionFailure)
            {
              throw;
            }
          }
          finally
          {
            CloseConnection(conn);
          }
        }
      }

      return res;
    }

    /// <summary>
    /// With layoutChange and GenerateSQLOnly both set, the statement is only appended to the script
    /// file and 0 is returned without touching the database.
    /// </summary>
    public int ExecuteNonQuery(XCommand command, bool layoutChange)
    {
      if (layoutChange && GenerateSQLOnly)
      {
        LogLayoutChange(command.CommandText);
        return 0;
      }

      var log = LogBegin(command);
      int rowsAffected = 0;
      try
      {
        rowsAffected = command.Command.ExecuteNonQuery(); 
      }
      catch (Exception ex)
      {
        SQLLogFile.LogException(log, ex);
        TestDatabaseException(command.Connection, ex);
      }
      finally
      {
        SQLLogFile.LogEnd(log, rowsAffected);
      }

      return rowsAffected;
    }

    /// <summary>
    /// Unlike the scalar overload, connection failures are not swallowed here. The connection is
    /// still opened even when the statement ends up only in the script file.
    /// </summary>
    public int ExecuteNonQuery(XConnectionString connection, string command, bool layoutChange)
    {
      using (var conn = NewConnection(connection))
      {
        using (var comm = CreateCommand(conn, command))
        {
          try
          {
            OpenConnection(conn);
            return ExecuteNonQuery(comm, layoutChange);
          }
          finally
          {
            CloseConnection(conn);
          }
        }
      }
    }

    /// <summary>
    /// The reader is returned open; the caller owns it and the command's connection must stay open
    /// while it is read, unless the chosen behavior says otherwise.
    /// </summary>
    public System.Data.IDataReader ExecuteReader(XCommand command, System.Data.CommandBehavior behavior)
    {
      var log = LogBegin(command);
      System.Data.IDataReader reader = null;
      try
      {
        reader = command.Command.ExecuteReader(behavior);
      }
      catch (Exception ex)
      {
        SQLLogFile.LogException(log, ex);
        TestDatabaseException(command.Connection, ex);
      }
      finally
      {
        SQLLogFile.LogEnd(log, reader);
      }

      return reader;
    }

    #endregion // Executing DB commands

    #region logging

    /// <summary>
    /// True when either the callback is set or the SQL log file is logging, so LogBegin does work
    /// if either one wants the statement.
    /// </summary>
    internal static bool IsLogging
    {
      get { return _executingSQLFunction != null || SQLLogFile.IsLogging; }
    }

    /// <summary>
    /// Returns null when nothing is logging; callers pass that null on to
    /// SQLLogFile.LogException/LogEnd. The database name is upper-cased for both the callback text
    /// and the log entry.
    /// </summary>
    internal static LogInfo LogBegin(string command, string database)
    {
      if (!IsLogging)
      {
        return null;
      }

      if (_executingSQLFunction != null)
      {
        _executingSQLFunction(database.ToUpper() + ": " + command);
      }

      return SQLLogFile.LogBegin(command, database.ToUpper());
    }

    /// <summary>
    /// Example: "CREATE TABLE T (A INT)" is written as "CREATE TABLE T (A INT);" followed by a
    /// newline; text ending in "/" gets no semicolon. With no filename set, the statement is
    /// dropped.
    /// </summary>
    private static void LogLayoutChange(string command)
    {
      if (String.IsNullOrEmpty(SqlScriptFilename))
      {
        return;
      }
      System.IO.File.AppendAllText(SqlScriptFilename, command + (command.EndsWith("/") ? "" : ";") + Environment.NewLine);
    }

    #endregion // logging

    #region Callbacks

    public delegate void ExecutingSQL(string text);

    /// <summary>
    /// Static and write-only, so one callback serves every instance; setting it to null turns the
    /// callback off.
    /// </summary>
    public static ExecutingSQL ExecutingSQLFunction
    {
      set { _executingSQLFunction = value; }
    }

    #endregion // Callbacks

    /// <summary>
    /// Unlisted drivers fall through and return without throwing, so callers that expect a throw
    /// continue in that case.
    /// </summary>
    public void TestDatabaseException([NotNull] XConnection connection, [NotNull] Exception exception)
    {
      switch (connection.Driver)
      {
      	case Server.DriverEnum.SQLServer:
      		TestDatabaseException_SQLServer(connection, exception);
      		break;
      	case Server.DriverEnum.SQLite:
      		TestDatabaseException_SQLite(connection, exception);
      		break;
      	case Server.DriverEnum.DB2:
      		TestDatabaseException_DB2(connection, exception);
      		break;
      	case Server.DriverEnum.Oracle:
      		TestDatabaseException_Oracle(connection, exception);
      		break;					
      }
    }

    #endregion // Public

    #region Private

    private static ExecutingSQL _executingSQLFunction;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void TestDatabaseException_SQLServer(XConnection connection, Exception exception)
    {
      // Non-provider exceptions are rethrown as they are; only SqlException is wrapped.
      var exSql = exception as System.Data.SqlClient.SqlException;
      if (exSql == null)
      {
        throw exception;
      }

      var xEx = new XDbException(exception);
      // SetException_SQLServer fills the wrapper from the exception and connection; whatever it
      // returns, xEx is thrown, so this method never returns normally.
      if (!xEx.SetException_SQLServer(exception, connection))
      {
        throw xEx;
      }

      throw xEx;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void TestDatabaseException_SQLite([NotNull] XConnection connection, [NotNull] Exception exception)
    {
      throw exception;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void TestDatabaseException_DB2(XConnection connection, Exception exception)
    {
      // Same pattern as the SQL Server handler: a non-DB2 exception is rethrown, a DB2Exception is
      // always thrown wrapped in an XDbException.
      var exDb2 = exception as IBM.Data.DB2.DB2Exception;
      if (exDb2 == null)
      {
        throw exception;
      }

      var xEx = new XDbException(exception);
      if (!xEx.SetException_DB2(exception, connection))
      {
        throw xEx;
      }

      throw xEx;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void TestDatabaseException_Oracle(XConnection connection, Exception exception)
    {
      // Same pattern for Oracle: a non-Oracle exception is rethrown, an OracleException is always
      // thrown wrapped in an XDbException.
      var exOra = exception as Oracle.DataAccess.Client.OracleException;
      if (exOra == null)
      {
        throw exception;
      }

      var xEx = new XDbException(exception);
      if (!xEx.SetException_Oracle(exception, connection))
      {
        throw xEx;
      }

      throw xEx;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static System.Data.Common.DbDataAdapter NewSqlServerAdapter(XCommand selectCommand)
    {
      // The cast requires the command to come from a SQL Server connection; otherwise it throws
      // InvalidCastException.
      return new System.Data.SqlClient.SqlDataAdapter((System.Data.SqlClient.SqlCommand)selectCommand.Command);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [NotNull] 
    private static System.Data.Common.DbDataAdapter NewSQLiteAdapter([NotNull] XCommand selectCommand)
    {
      return null;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static System.Data.Common.DbDataAdapter NewDB2Adapter(XCommand selectCommand)
    {
      return new IBM.Data.DB2.DB2DataAdapter((IBM.Data.DB2.DB2Command)selectCommand.Command);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static System.Data.Common.DbDataAdapter NewOracleAdapter(XCommand selectCommand)
    {
      return new Oracle.DataAccess.Client.OracleDataAdapter((Oracle.DataAccess.Client.OracleCommand)selectCommand.Command);
    }
    
    /// <summary>
    /// Picks the adapter type from the command's driver; an unlisted driver returns null.
    /// </summary>
    public System.Data.Common.DbDataAdapter NewDataAdapter(XCommand selectCommand)
    {
      System.Data.Common.DbDataAdapter adapter = null;
      switch (selectCommand.Driver)
      {
      	case Server.DriverEnum.SQLServer:
      		adapter = NewSqlServerAdapter(selectCommand);
      		break;
      	case Server.DriverEnum.SQLite:
      		adapter = NewSQLiteAdapter(selectCommand);
      		break;
      	case Server.DriverEnum.DB2:
      		adapter = NewDB2Adapter(selectCommand);
      		break;
      	case Server.DriverEnum.Oracle:
      		adapter = NewOracleAdapter(selectCommand);
      		break;
      }
      
      return adapter;      
    }

    /// <summary>
    /// Returns the row count reported by Fill. The adapter exists only for this call and is
    /// disposed in finally, whether Fill succeeds or not.
    /// </summary>
    public int FillDataSet(XCommand selectCommand, [NotNull] System.Data.DataSet dataSet)
    {
      var log = LogBegin(selectCommand);
      var rowsUpdated = 0;
      System.Data.Common.DbDataAdapter adapter = null;
      try
      {
        adapter = NewDataAdapter(selectCommand);
        rowsUpdated = adapter.Fill(dataSet);
      }
      catch (Exception ex)
      {
        SQLLogFile.LogException(log, ex);
        TestDatabaseException(selectCommand.Connection, ex);
      }
      finally
      {
        if (adapter != null) 
        {
          adapter.Dispose();
        }
        SQLLogFile.LogEnd(log, rowsUpdated);
      }
      return rowsUpdated;
    }

    /// <summary>
    /// The adapter must belong to the provider matching conn.Driver, because each helper casts it
    /// to that provider's adapter type. Oracle ignores the quote strings.
    /// </summary>
    public void BuildInsertCommand([NotNull] System.Data.IDataAdapter adapter, [NotNull] XConnection conn, [NotNull] string quotePrefix, [NotNull] string quoteSuffix)
    {
      switch (conn.Driver)
      {
      	case Server.DriverEnum.SQLServer:
      		BuildInsertCommand_SQLServer(adapter, conn, quotePrefix, quoteSuffix);
      		break;
      	case Server.DriverEnum.SQLite:
      		BuildInsertCommand_SQLite(adapter, conn, quotePrefix, quoteSuffix);
      		break;
      	case Server.DriverEnum.DB2:
      		BuildInsertCommand_DB2(adapter, conn, quotePrefix, quoteSuffix);
      		break;
      	case Server.DriverEnum.Oracle:
      		BuildInsertCommand_Oracle(adapter, conn);
      		break;
      	default:
      		throw new XDbException(Core.Data.Res.RS.DRIVER_NOT_SUPPORTED);
      }
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void BuildInsertCommand_SQLServer(System.Data.IDataAdapter adapter, XConnection conn, string quotePrefix, string quoteSuffix)
    {
      var dataAdapter = (System.Data.SqlClient.SqlDataAdapter)adapter;
      // The command builder derives the insert statement from the adapter's SelectCommand, using
      // the given quote characters around identifiers.
      var cb = new System.Data.SqlClient.SqlCommandBuilder(dataAdapter)
        {                                     
          QuotePrefix = quotePrefix,
          QuoteSuffix = quoteSuffix
        };

      dataAdapter.InsertCommand = cb.GetInsertCommand();
      // Sets the connection explicitly so the insert runs on the caller's connection.
      dataAdapter.InsertCommand.Connection = (System.Data.SqlClient.SqlConnection)conn.Connection;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void BuildInsertCommand_SQLite([NotNull] System.Data.IDataAdapter adapter, [NotNull] XConnection conn, [NotNull] string quotePrefix, [NotNull] string quoteSuffix)
    {
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void BuildInsertCommand_DB2(System.Data.IDataAdapter adapter, XConnection conn, string quotePrefix, string quoteSuffix)
    {
      var dataAdapter = (IBM.Data.DB2.DB2DataAdapter)adapter;
      var cb = new IBM.Data.DB2.DB2CommandBuilder(dataAdapter) { QuotePrefix = quotePrefix, QuoteSuffix = quoteSuffix, };

      // As for SQL Server, the insert is generated from the DB2 adapter's select command and then
      // tied to the caller's connection.
      dataAdapter.InsertCommand = cb.GetInsertCommand();
      dataAdapter.InsertCommand.Connection = (IBM.Data.DB2.DB2Connection)conn.Connection;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void BuildInsertCommand_Oracle(System.Data.IDataAdapter adapter, XConnection conn)
    {
      var dataAdapter = (Oracle.DataAccess.Client.OracleDataAdapter)adapter;
      var cb = new Oracle.DataAccess.Client.OracleCommandBuilder(dataAdapter);

      dataAdapter.InsertCommand = cb.GetInsertCommand();
      dataAdapter.InsertCommand.Connection = (Oracle.DataAccess.Client.OracleConnection)conn.Connection;
    }

    /// <summary>
    /// Succeeds only for a non-empty name that is an existing directory; on success reason is set
    /// to null.
    /// </summary>
    private bool CanConnectToPath([CanBeNull] string name, [CanBeNull] out string reason)
    {
      if (String.IsNullOrEmpty(name))
      {
        reason = Core.Data.Res.RS.SERVER_NAME_IS_EMPTY;
        return false;
      }

      var path = new System.IO.DirectoryInfo(name);
      if (!path.Exists)
      {
        reason = Core.Data.Res.RS.COULD_NOT_NAVIGATE_TO_PATH(path.FullName);
        return false;
      }

      reason = null;
      return true;

    }

    /// <summary>
    /// serviceRestart is false on every path shown. DB2 and Oracle report only whether their client
    /// is installed, without opening a connection, and SQLite, files and container styles only
    /// check that a directory exists.
    /// </summary>
    public bool CanConnect(XConnectionString connection, string name, out bool serviceRestart, out string reason)
    {
      switch (Server.DriverStyle(connection.Driver))
      {
      	case Server.StyleEnum.DBMS:
      		serviceRestart = false;
      		switch (connection.Driver)
      		{
      			case Server.DriverEnum.DB2:
      				bool isInstalled = DB2_PE.IsInstalled();
      				reason = isInstalled ? null : Core.Data.Res.RS.DRIVER_NOT_INSTALLED;
      				return isInstalled;
      			case Server.DriverEnum.Oracle:
      				bool IsInstalled_Oracle = ORACLE.IsInstalled();
      				reason = IsInstalled_Oracle ? null : Core.Data.Res.RS.DRIVER_NOT_INSTALLED;
      				return IsInstalled_Oracle;
      			case Server.DriverEnum.SQLite:
      				return CanConnectToPath(name, out reason);
      			default:
      				// Other DBMS drivers try a real connection first; only SQL Server on a local
      				// instance gets one retry after MSDE.StartService, and every other failure
      				// returns false with TryConnect's reason.
      				if (TryConnect(connection, out reason))
      				{
      					return true;
      				}
      				
      				bool local;
      				if (connection.Driver != Server.DriverEnum.SQLServer || !Server.IsLocalInstance(name, out local))
      				{
      					return false;
      				}
      				
      				MSDE.StartService(name);
      				return TryConnect(connection, out reason);
      		}
      	case Server.StyleEnum.Files:
      		serviceRestart = false;
      		return CanConnectToPath(name, out reason);
      	case Server.StyleEnum.Container:
      		serviceRestart = false;
      		return CanConnectToPath(name, out reason);
      	default:
      		reason = Core.Data.Res.RS.DRIVER_NOT_SUPPORTED;
      		serviceRestart = false;
      		return false;
      }
    }

    /// <summary>
    /// reason starts as an empty string and holds the XDbException message on failure; other
    /// exception types are not caught here.
    /// </summary>
    public bool TryConnect(XConnectionString connection, out string reason)
    {
      var res = false;
      reason = String.Empty;
      XConnection conn = null;
      try
      {
        conn = NewConnection(connection);
        // Forces connection logging for this probe, whatever the default is.
        conn.LogConnection = true;
        OpenConnection(conn, false);
        res = true;
      }
      catch (XDbException se)
      {
        reason = se.Message;
      }
      finally
      {
        // Closes and disposes the probe connection even when opening failed.
        if (conn != null)
        {
          CloseConnection(conn);
          conn.Dispose();
        }
      }
      return res;
    }

    /// <summary>
    /// Takes the text after "DATABASE=" (case-sensitive), or else after "Data Source=", up to the
    /// next semicolon. Example: "Data Source=srv;User=u;" gives "srv". With no match or no closing
    /// semicolon, it falls back to connection.Database.
    /// </summary>
    private static string DatabaseFromConnection(System.Data.IDbConnection connection)
    {
      var res = String.Empty;

      var t = connection.ConnectionString;
      var idx1 = "DATABASE=";
      var idx2 = t.IndexOf(idx1);
      if (idx2 < 0)
      {
        idx1 = "Data Source=";
        idx2 = t.IndexOf(idx1);
      }
      if (idx2 >= 0)
      {
        idx2 += idx1.Length;

        var idx3 = t.IndexOf(';', idx2);
        if (idx3 >= 0)
        {
          res = t.Substring(idx2, idx3 - idx2);
        }
      }
      if (res.Length == 0)
      {
        // SQLite and others require this.
        res = connection.Database;
      }

      return res;
    }

    // Convenience.
    private static LogInfo LogBegin(XCommand command)
    {
      if (IsLogging)
      {
        return LogBegin(command.CommandText, DatabaseFromConnection(command.Connection.Connection));
      }

      return null;
    }

    #endregion // Private
  }
}
