/*
 * Declares what a driver backend must supply: creating, opening and closing connections, building
 * and running commands for scalar, non-query, reader and DataSet results, turning exceptions into
 * database errors, building insert commands and checking that a server can be reached. Connections
 * and commands are passed as the XConnection and XCommand wrappers.
 */
using System;
using System.Data;
using System.Data.Common;
using Core.Sys.NoRes;

namespace Core.Db.Database
{
    public interface IServerCommunicate
    {
        XConnection NewConnection(XConnectionString connection);
        void OpenConnection(XConnection connection);
        void OpenConnection(XConnection connection, bool testException);
        void CloseConnection(XConnection connection);

        XCommand CreateCommand(XConnection conn, string commandText);

        object ExecuteScalar(XCommand command, bool layoutChange);

        int ExecuteNonQuery(XCommand command, bool layoutChange);
        /// <summary>
        /// This overload takes a connection description and raw SQL text instead of an XCommand, so
        /// the implementation has to obtain its own connection.
        /// </summary>
        int ExecuteNonQuery(XConnectionString connection, string command, bool layoutChange);

        IDataReader ExecuteReader(XCommand command, CommandBehavior behavior);

        DbDataAdapter NewDataAdapter(XCommand selectCommand);
        int FillDataSet(XCommand selectCommand, [NotNull] DataSet dataSet);

        void TestDatabaseException(XConnection connection, Exception exception);
        void BuildInsertCommand(IDataAdapter adapter, XConnection conn, string quotePrefix, string quoteSuffix);

        bool CanConnect(XConnectionString connection, string name, out bool serviceRestart, out string reason);
    }
}
