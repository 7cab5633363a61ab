/*
 * Provides per-call connection helpers, registry name lookups and impersonation setup.
 * ExecuteScalar and ExecuteNonQuery each open a fresh connection from _connectionString and close
 * it in finally, so no connection outlives a call.
 */
using System.Data.SqlClient;
using Core.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys;
using Path=System.IO.Path;

namespace Core.Db.Database
{
	public partial class Database
	{
		/// <summary>
		/// DB2 does nothing. SQL Server clears every SqlConnection pool in the process, not only
		/// this database's.
		/// </summary>
		public void Disconnect()
		{
			if ( _server.Driver == Server.DriverEnum.DB2 )
			{
				return;
			}

			if ( _server.Driver == Server.DriverEnum.SQLServer )
			{
				SqlConnection.ClearAllPools();
			}
		}

		internal XConnection NewConnection()
		{
			return this.Server.NewConnection( _connectionString );
		}

		internal object ExecuteScalar(string command)
		{
			object value = null;
            using (XConnection connection = NewConnection())
            using (XCommand xCommand = _server.CreateCommand(connection, command))
            {
                try
                {
                    _server.OpenConnection(connection);
                    value = this.Server.ExecuteScalar(xCommand);
                }
                catch (XDbException exception)
                {
                    // A connection failure returns null instead of throwing, so callers such as
                    // CurrentDateTime must handle null.
                    if (!exception.IsConnectionFailure)
                    {
                        throw;
                    }
                    // Silently discard a connection failure here
                }
                finally
                {
                    _server.CloseConnection(connection);
                }
            }

			return value;
		}

		/// <summary>
		/// Has no catch, so every exception propagates after the connection is closed.
		/// </summary>
		internal int ExecuteNonQuery(string command, bool layoutChange)// throws
		{
			int rows;
            using (XConnection connection = NewConnection())
            using (XCommand xCommand = _server.CreateCommand(connection, command))
            {
                try
                {
                    _server.OpenConnection(connection);
                    rows = this.Server.ExecuteNonQuery(xCommand, layoutChange);
                }
                finally
                {
                    _server.CloseConnection(connection);
                }
            }

			return rows;
		}

		/// <summary>
		/// "Previous Region Path" takes priority, and "Region Path" is the fallback.
		/// </summary>
		public static bool GetPreviousRemoteDatabaseName(out string databaseName)
		{
			databaseName = Sys.Registry.GetValue(RegistryRootEnum.LocalMachine, REGISTRY_SERVER, "Previous Region Path");
			if ( databaseName != null )
			{
				return true;
			}
			return GetRemoteDatabaseName( out databaseName );
		}

		internal static bool GetRemoteDatabaseName(out string databaseName)
		{
            databaseName = Sys.Registry.GetValue(RegistryRootEnum.LocalMachine, REGISTRY_SERVER, "Region Path");
            return databaseName != null;
		}

		/// <summary>
		/// Real credentials are used only when a UNC base was given and the server has an
		/// impersonation user. Otherwise the context gets nulls.
		/// </summary>
		[NotNull]
		internal ImpersonationContext NewImpersonationContext()
		{
			if ( _impersonateUser && ! string.IsNullOrEmpty( this.Server.ImpUser ) )
			{
				return new ImpersonationContext( this.Server.ImpUser, this.Server.DecryptedImpPassword() );
			}
			return new ImpersonationContext( null, null );
		}
	}
}
