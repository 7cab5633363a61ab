using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;
using RS = Core.Data.Res.RS;

namespace Core.Db.Database
{
    /// <summary>
    /// Backup of a database, which this version's Database lacks and the update steps of
    /// TableManagerCollection call, joined from 055_CoreDbDatabase/src/Database.c.cs (with the
    /// DB2 helpers it calls, from Database.b.cs), and Compare, which TableManagerCollection uses to
    /// tell distinct databases apart.
    /// </summary>
    public partial class Database
    {
		/// <summary>
		/// Generating a production database name (product owned). Joined from
		/// 055_CoreDbDatabase/src/Database.c.cs for the first-time setup (129) and the Database
		/// Wizard (155); 055's G6 is Global here.
		/// </summary>
		public static string GetDefaultDatabaseName(bool shared, bool historical)
		{
			string productName = "ixrerio";
			switch ( BuildType.Product )
			{
				case BuildProductEnum.Global:
					productName = "global";
					break;
				case BuildProductEnum.XA:
					productName = "rm";
					break;
				case BuildProductEnum.XM:
					productName = "sf";
					break;
			}

			string database;
			// Support databases are shared between builds
			if ( shared )
			{
				database = "_shared";
			}
			else
			{
				// Historical databases are maintained along with sourcing databases
				database = string.Format( "_{0}", BuildNo.MAJOR_VERSION );
				if ( historical )
				{
					database += string.Format( "_{0}", BuildNo.MINOR_VERSION );
				}
			}
			return productName + database;
		}

		/// <summary>
		/// Only SQL Server, SQLite and DB2 are handled; exceptions become false with the database
		/// name appended to the reason.
		/// </summary>
		public bool Backup(string path, out string reason)
		{
            ServerStyle style = Core.Sys.Settings.DriverStyle(_server.Driver);
            if (style == ServerStyle.DBMS)
			{
				try
				{
					switch ( _server.Driver )
					{
						case DriverEnum.SQLServer:
							return Backup_SqlServer( path, out reason );

                        case DriverEnum.SQLite:
                            return Backup_SQLite( path, out reason );

						case DriverEnum.DB2:
							return Backup_DB2( path, out reason );

						default:
							reason = "Backup not implemented";
							return false;
					}
				}
				catch ( Exception exception )
				{
					reason = exception.Message + string.Format( " [{0}]", _name );
					return false;
				}
			}
			reason = "Backup not implemented";
			return false;
		}

		private bool Backup_SqlServer(string path, out string reason)
		{
			// The file is named after the database, e.g. path "D:\Bak" and name "ixrerio_shared" give
			// "D:\Bak\ixrerio_shared.bak".
			string fileName = Path.Combine( path, this.GetName( NameStyleEnum.Database ) + ".bak" );

			string command = string.Format
			(
				"backup database {0} to disk = '{1}' with init", 
				FullName,
				fileName.Replace( "'", "''" )
			);
			_server.ExecuteNonQuery( command, false );

			reason = string.Empty;
			return true;
		}

		private bool Backup_SQLite([NotNull]string path, [CanBeNull]out string reason)
		{
            string location = _server.GetName(NameStyleEnum.Database);
			string tableName = GetName( NameStyleEnum.Database );
			string name = location;
			string toPath = path;
			if ( ! string.IsNullOrEmpty( tableName ) )
			{
				name += @"\" + tableName;
				toPath += @"\" + tableName;
			}

			foreach ( string extension in _databaseExtensions )
			{
				string fromName = name + extension;
				// Each file gets ".bak" appended after its own extension, e.g. "East.db" becomes
				// "East.db.bak" under the target path; Restore_SQLite expects the same layout.
				string toName = toPath + extension + ".bak";
				try
				{
                    System.IO.File.Copy(fromName, toName, true);
				}
				catch ( Exception exception )
				{
					reason = exception.Message;
					return false;
				}
			}

			reason = null;
			return true;
		}

		private bool Backup_DB2(string path, out string reason)
		{
			// Open DB2 applications block backup, so they are forced off first, but only when
			// forcing is allowed.
			if ( AllowForcingConnectionsToClose || DebugMode.BuildMaster )
			{
				bool notExist;
				if ( ! Db2ForceApplications( out notExist, out reason ) )
				{
					return false;
				}
			}

			string output;
			int exitCode;
			string command = string.Format( "backup database {0} to '{1}'", FullName, path );
			if ( ! Db2Execute( command, out output, out exitCode, out reason ) )
			{
				return false;
			}

			// DB2 output text, not the exit code, decides success.
			if ( output.IndexOf( "Backup successful" ) == -1 )
			{
				reason = output + string.Format( " [{0}]", _name );
				return false;
			}
			return true;
		}
    
		public bool AllowForcingConnectionsToClose { get; set; }

		private bool Db2ListApplications(out string[] applicationIDs, out bool notExist, out string reason)
		{
			notExist = false;
			applicationIDs = null;

			// Uses the full name, unlike GetActualTables, which goes through the connection.
			string command = "list applications for database " + _fullname;
			string output;
			int exitCode;
			if ( ! Db2Execute( command, out output, out exitCode, out reason ) )
			{
				return false;
			}

			bool success;
			// SQL1013N means no such database and SQL1611W means no applications; both are
			// successes.
			if ( output.IndexOf( "SQL1013N" ) >= 0 )
			{
				// The database does not exist
				notExist = true;
				success = true;
			}
			else if ( output.IndexOf( "SQL1611W" ) >= 0 )
			{
				// No applications are connected
				applicationIDs = new string[0];
				success = true;
			}
			else
			{
				var ids = new List<string>();
				int start = 0;
				int length = 0;
				bool inTable = false;
				foreach ( string rawLine in output.Split( '\n' ) )
				{
					string line = rawLine.Replace( "\f", string.Empty ).Replace( "\r", string.Empty );
					if ( line.Length == 0 )
					{
						if ( inTable )
						{
							break;
						}
						continue;
					}

					if ( line.StartsWith( "-" ) )
					{
						// The dashed separator line gives the column bounds; the third column is taken
						int first = line.IndexOf( ' ', 1 );
						if ( first > 0 )
						{
							int second = line.IndexOf( ' ', first + 1 );
							if ( second > first )
							{
								int third = line.IndexOf( ' ', second + 1 );
								if ( third > second )
								{
									start = second + 1;
									length = third - second - 1;
									inTable = true;
								}
							}
						}
					}
					else if ( inTable )
					{
						ids.Add( line.Substring( start, length ).Trim() );
					}
				}
				applicationIDs = ids.ToArray();
				// Unrecognised output that yields no IDs is treated as a failure.
				success = applicationIDs.Length > 0;
			}

			if ( ! success && exitCode != 0 )
			{
				reason = RS.LIST_APPLICATIONS_FAILED;
			}
			return success;
		}

		private bool Db2ForceApplications(out bool notExist, out string reason)
		{
			string[] applicationIDs;
			if ( ! Db2ListApplications( out applicationIDs, out notExist, out reason ) )
			{
				return false;
			}

			if ( notExist || applicationIDs.Length == 0 )
			{
				return true;
			}

			// Example: IDs 12 and 15 give "force application (12,15)".
			string command = "force application (" + string.Join( ",", applicationIDs ) + ")";
			string output;
			int exitCode;
			if ( ! Db2Execute( command, out output, out exitCode, out reason ) )
			{
				return false;
			}

			bool success = output.IndexOf( "DB20000" ) >= 0;
			if ( ! success && exitCode != 0 )
			{
				reason = RS.FORCE_APPLICATIONS_FAILED;
			}

			if ( success )
			{
				// Wait for the forced applications to disappear
				bool released = false;
				// Forcing is asynchronous, so the list is polled up to five times, one second
				// apart, about five seconds in total.
				for ( int attempt = 0;  attempt < 5;  attempt ++ )
				{
					Thread.Sleep( 1000 );
					if ( Db2ListApplications( out applicationIDs, out notExist, out reason ) )
					{
						released = applicationIDs.Length == 0;
						if ( released )
						{
							break;
						}
					}
				}

				if ( ! released )
				{
					reason = RS.FORCE_APPLICATIONS_FAILED;
					return false;
				}
			}
			return success;
		}

		/// <summary>
		/// Orders by server, then full name, connection string and default owner; a null
		/// _defaultOwner on this instance throws.
		/// </summary>
		public int Compare(Database database)
		{
			var result = _server.Compare(database._server);
			if ( result != 0 )
			{
				return result;
			}

			result = _fullname.CompareTo( database._fullname );
			if ( result != 0 )
			{
				return result;
			}

			result = _connectionString.CompareTo( database._connectionString );
			if ( result != 0 )
			{
				return result;
			}

			result = _defaultOwner.CompareTo( database._defaultOwner );
			if ( result != 0 )
			{
				return result;
			}
			return result;
		}
    
        // Joined from 055's Database.d.cs for Ixrerio.Db.Tables' PreviousDatabase: closing a
        // previous database (for SQL Server every pool in the process is cleared; other drivers
        // keep nothing open), and the remote database name a previous install kept in the registry.
        private const string REGISTRY_SERVER = @"Software\SolveLio\Claims Systems\AdminDownload";

        public void Disconnect()
        {
            if (Server.Driver == DriverEnum.SQLServer)
            {
                System.Data.SqlClient.SqlConnection.ClearAllPools();
            }
        }

        /// <summary>
        /// The previous value wins; the current value is only the fallback when it is absent.
        /// </summary>
        public static bool GetPreviousRemoteDatabaseName(out string databaseName)
        {
            databaseName = Core.Sys.Registry.GetValue(RegistryRootEnum.LocalMachine, REGISTRY_SERVER, "Previous Region Path");
            if (databaseName != null)
            {
                return true;
            }
            databaseName = Core.Sys.Registry.GetValue(RegistryRootEnum.LocalMachine, REGISTRY_SERVER, "Region Path");
            return databaseName != null;
        }

		// Joined from 055's Database.b.cs and Database.c.cs for the Database Wizard (155) and the
		// collection's drop and restore steps: IsEmpty, Drop and Restore. A file database (SQLite,
		// a container) is the file FullName names, as Create makes it; the SQL Server and DB2
		// drops and restores are not joined (their server tools are not on these machines) and
		// fail with their reason.
		public bool IsEmpty()
		{
			if (!Exists())
				return true;
			using (XConnection connection = NewConnection())
			{
				_server.OpenConnection(connection);
				try
				{
					var schema = ((System.Data.Common.DbConnection)connection.Connection).GetSchema("Tables");
					return schema.Rows.Count == 0;
				}
				finally
				{
					_server.CloseConnection(connection);
				}
			}
		}

		public bool Drop()
		{
			switch (Core.Sys.Settings.DriverStyle(_server.Driver))
			{
				case ServerStyle.Files:
					try
					{
						// Recursive delete; a missing folder counts as success.
						if (Directory.Exists(FullName))
							Directory.Delete(FullName, true);
						return true;
					}
					catch (Exception)
					{
					}
					return false;

				case ServerStyle.Container:
					return DropFile();

				case ServerStyle.DBMS:
					if (_server.Driver == DriverEnum.SQLite)
						return DropFile();
					string reason;
					return ExecuteDropCommand("drop database " + FullName, out reason);
			}
			return false;
		}

		private bool DropFile()
		{
			if (_server.Driver == DriverEnum.SQLite)
				Mono.Data.Sqlite.SqliteConnection.ClearAllPools();
			return SysFile.SafeDeleteFile(FullName) != SysFile.SafeDeleteFileStatus.Failed;
		}

		/// <summary>
		/// Only SQLite's file copy (the layout Backup_SQLite writes: each file with ".bak" after its
		/// extension) is joined; other drivers fail with their reason.
		/// </summary>
		public bool Restore(string path, string filename, out string reason)
		{
			if (_server.Driver != DriverEnum.SQLite)
			{
				reason = "Restore not implemented";
				return false;
			}
			try
			{
				Mono.Data.Sqlite.SqliteConnection.ClearAllPools();
				foreach (string extension in _databaseExtensions)
				{
					string fromName = Path.Combine(path, GetName(NameStyleEnum.Database)) + extension + ".bak";
					System.IO.File.Copy(fromName, FullName, true);
				}
				reason = string.Empty;
				return true;
			}
			catch (Exception exception)
			{
				reason = exception.Message + string.Format(" [{0}]", GetName(NameStyleEnum.Database));
				return false;
			}
		}
    }
}

namespace Core.Db.Database
{
    /// <summary>
    /// Settings.Set(Database), with which the Database Wizard (155) stores its choice; joined from
    /// 055_CoreDbDatabase/src/Core.Db.Database.cs (055's older copy of Core.Sys's Settings, which
    /// cannot name Core.Db.Database). 055's Short name style is Database here.
    /// </summary>
    public static class SettingsDatabaseExtensions
    {
        public static void Set(this Settings settings, Database database)
        {
            settings.Driver   = database.Server.Driver;
            settings.Server   = database.Server.GetName(NameStyleEnum.Database);
            settings.Port     = database.Server.Port;
            settings.User     = database.Server.User;
            settings.Password = database.Server.Password;
            settings.Database = database.GetName(NameStyleEnum.Database);
            settings.Owner    = database.DefaultOwner;
            settings.UncBase  = database.UncBase;
        }
    }
}
