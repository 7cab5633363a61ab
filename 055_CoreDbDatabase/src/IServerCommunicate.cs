/*
 * Declares the database operations a server communication object must offer. It has separate
 * constructors for SQL, DB2 and Oracle connections plus a generic one, each built from an
 * XConnectionString, and calls to open and close them. It creates commands and runs them as
 * scalar, non-query or reader calls, and fills DataSets through data adapters. It also builds
 * insert commands, tests exceptions against a connection, and checks whether a connection can be
 * made. Some calls take a prepared XCommand, while their twins take a connection string with
 * command text.
 */
using System;
using System.Data;
using System.Data.Common;
using System.ServiceProcess;
using System.Data.SqlClient;
using IBM.Data.DB2;
using Oracle.DataAccess.Client;

using Core.Sys;
using Core.Win32;
using Core.Data;
using Core.Interface.IDatabase;
namespace Core.Db.Database {
public interface IServerCommunicate {
	XConnection NewSqlConnection(XConnectionString connection);
	XConnection NewDB2Connection(XConnectionString connection);
	XConnection NewOracleConnection(XConnectionString connection);
	XConnection NewConnection(XConnectionString connection);
	void OpenConnection(XConnection connection);
	void OpenConnection(XConnection connection, bool testException);
	void CloseConnection(XConnection connection);
	XCommand CreateCommand(XConnection conn, string commandText);
	Object ExecuteScalar(XCommand command);
	Object ExecuteScalar(XConnectionString connection, string command);
	int ExecuteNonQuery(XCommand command, bool layoutChange);
	int ExecuteNonQuery(XConnectionString connection, string command, bool layoutChange);
	IDataReader ExecuteReader(XCommand command, CommandBehavior behavior);
	DbDataAdapter NewDataAdapter(XCommand selectCommand);
	int FillDataSet(XCommand selectCommand, [NotNull] DataSet dataSet);
	void TestDatabaseException(XConnection connection, Exception exception);
	void BuildInsertCommand(IDataAdapter adapter, XConnection conn, string quotePrefix, string quoteSuffix);
	bool CanConnect(XConnectionString connection, string name, out bool serviceRestart, out string reason);
	bool TryConnect(XConnectionString connection, out string reason);
}
}
