/*
 * Holds the constructors and the lifecycle operations of a database. Exists, Create, Drop, Backup
 * and Restore first switch on the driver style (Files, Container or DBMS) and then on the driver,
 * with SQLite handled as a file even though it has DBMS style. Names and connection strings are
 * composed once in the constructor. Only _connectionString changes afterwards:
 * AlterConnectionString rebuilds it, and Exists_DBMS swaps it briefly. The DB2 paths reuse the
 * command-line helpers Db2ForceApplications and Db2Execute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.CompilerServices;
using ADOX;
using Core.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys;
using Microsoft.Win32;
using ADODB;

namespace Core.Db.Database
{	
	#region CONSTRUCTORS

	public partial class Database 
	{
        /// <summary>
        /// Sets the provider and file extensions per driver first. _server and _name must be
        /// assigned before ComposeConnectionString and ComposeDatabaseName, because both read them.
        /// Drivers other than Access, FoxPro and SQLite leave _databaseExtensions null.
        /// </summary>
        public Database([NotNull]Db.Database.Server server, [NotNull]string name, string defaultOwner, string uncBase, string blobStorageBase = null)
		{
			switch ( server.Driver )
			{
				case Server.DriverEnum.Access:
					_provider = "Microsoft.Jet.OLEDB.4.0";
					_databaseExtensions = new [] { server.DatabaseExtension };
					break;

				case Server.DriverEnum.FoxPro:
					_provider = "vfpoledb";
					_databaseExtensions = new [] { server.DatabaseExtension, ".dct", ".dcx" };
					break;

                case Server.DriverEnum.SQLite:
                    _databaseExtensions = new[] { server.DatabaseExtension };
                    break;
            }

			_server = server;
			_name = name;
			_connectionString = ComposeConnectionString();
			_fullname = ComposeDatabaseName();
			_defaultOwner = defaultOwner;

			// A non-empty UNC base turns on impersonation, which NewImpersonationContext then
			// uses.
			if ( ! string.IsNullOrEmpty( uncBase ) )
			{
				_uncBase = uncBase;
				_impersonateUser = true;
			}

			_blobStorageBase = blobStorageBase;
		}

        /// <summary>
        /// Copies every field of the source. AllowForcingConnectionsToClose is not copied. A null
        /// source leaves all fields at their defaults, including a null _server.
        /// </summary>
        public Database([CanBeNull]Database database)
		{
			if ( database != null )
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
				_impersonateUser = database._impersonateUser;
			}
		}
	}

	#endregion CONSTRUCTORS

	public partial class Database
	{
		#region OPERATIONS

		public Server Server
		{
			get { return _server; }
		}

		public string DefaultOwner
		{
			get { return _defaultOwner; }
		}

		/// <summary>
		/// Formats the raw _name through the server's naming rules for the given style.
		/// </summary>
		[NotNull]
		public string GetName(NameStyleEnum style)
		{
			return Server.GetName( _name, style );
		}

		/// <summary>
		/// Container style opens an ADODB connection with the provider string and reads table names
		/// from the ADOX catalog. DBMS style runs a per-driver catalog query that aliases the
		/// column to "name". Files style and unknown styles return an empty array.
		/// </summary>
		internal string[] GetActualTables()
		{
			string[] tables = new string[0];
			switch ( Server.DriverStyle( _server.Driver ) )
			{
				case Server.StyleEnum.Container:
				{
					var connection = new ADODB.Connection();
					try
					{
						string providerString = ComposeProviderString();
						connection.Open( providerString, "", "", 0 );
						var catalog = new ADOX.Catalog();
						catalog.ActiveConnection = connection;
						int count = catalog.Tables.Count;
						tables = new string[ count ];
						for ( int i = 0;  i < count;  i ++ )
						{
							tables[ i ] = catalog.Tables[ i ].Name;
						}
					}
					finally
					{
						connection.Close();
					}
				}
					break;

				case Server.StyleEnum.DBMS:
				{
					string query = "";
					switch ( _server.Driver )
					{
						case Server.DriverEnum.DB2:
						{
							// An empty owner or "dbo" (compared case-insensitively) falls back to
							// the connected user. For example, DefaultOwner "dbo" with User
							// "appuser" gives creator = 'APPUSER'. The value is upper-cased and
							// its quotes doubled before it goes into the literal.
							string owner = string.IsNullOrEmpty( DefaultOwner ) || string.Compare( DefaultOwner, "dbo", true ) == 0
								? Server.User
								: DefaultOwner;
							query = "select name as name from sysibm.systables as tbl where type = 'T' AND creator = '" + owner.ToUpper().Replace( "'", "''" ) + "'";
						}
							break;

						case Server.DriverEnum.SQLServer:
							// dtproperties is excluded here, as is SQLite's internal
							// sqlite_sequence table below.
							query = "select name as name from dbo.sysobjects as tbl where (objectproperty(id, 'IsUserTable') = 1 AND name != 'dtproperties')";
							break;

						case Server.DriverEnum.SQLite:
							query = "select name as name from sqlite_master as tbl where type = 'table' and name != 'sqlite_sequence'";
							break;

						case Server.DriverEnum.Oracle:
							query = "select TABLE_NAME as name from user_tables tbl";
							break;
					}

					using ( XConnection connection = NewConnection() )
					using ( XCommand command = _server.CreateCommand( connection, query ) )
					{
						try
						{
							var dataSet = new DataSet();
							// Passing true skips the Oracle type rebuild, so names come back as
							// plain strings.
							FillDataSet( dataSet, "tbl", null, command, true );
							DataRowCollection rows = dataSet.Tables[ "tbl" ].Rows;
							int count = rows.Count;
							tables = new string[ count ];
							for ( int i = 0;  i < count;  i ++ )
							{
								tables[ i ] = rows[ i ][ "name" ].ToString();
							}
						}
						catch ( XDbException exception )
						{
							DBLogFile.Log( exception.Message );
						}
						finally
						{
							command.Parameters.Clear();
						}
					}
				}
					break;
			}
			return tables;
		}

		internal string FullName
		{
			get { return _fullname; }
		}

		/// <summary>
		/// Only SQLite and Oracle treat schema, table and column names as case-sensitive.
		/// </summary>
		internal bool CaseSensitive		// the database scheme, the tables, and the column names
		{
			get
			{
				switch ( _server.Driver )
				{
					case Server.DriverEnum.SQLite:
					case Server.DriverEnum.Oracle:
						return true;

					default:
						return false;
				}
			}
		}

		public string Identity       { get { return _name; } }
		/// <summary>
		/// Example: server identity "srv1" and name "ixrerio_shared" give "srv1.ixrerio_shared".
		/// </summary>
		public string FullIdentity   { get { return _server.FullIdentity + "." + _name; } }

		public string UncBase
		{
			get { return _uncBase; }
		}

		public string BlobStorageBase
		{
			get { return _blobStorageBase; }
		}

		/// <summary>
		/// Gates forcing DB2 applications closed before a drop, backup or restore, unless
		/// DebugMode.BuildMaster is set.
		/// </summary>
		public bool AllowForcingConnectionsToClose { get; set; }

		// Generating a production database name (product owned).
		/// <summary>
		/// Generating a production database name (product owned)
		/// </summary>
		public static string GetDefaultDatabaseName(bool shared, bool historical)
		{
			string productName = "ixrerio";
			switch ( BuildType.Product )
			{
				case BuildProductEnum.G6:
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
		/// Orders by server, then full name, then connection string, then default owner, returning
		/// the first nonzero result. The string comparisons use culture-sensitive CompareTo.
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

		/// <summary>
		/// Always throws an Exception carrying RS.UNKNOWN_DRIVER.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ThrowUnknownDriverException()
		{
			throw new Exception( RS.UNKNOWN_DRIVER );
		}

		/// <summary>
		/// Files style checks for the folder, and Container style and SQLite check for the file.
		/// Other DBMS drivers count as existing only if a connection opens, and unknown styles give
		/// false.
		/// </summary>
		public bool Exists()
		{
            Server.StyleEnum style = Server.DriverStyle(_server.Driver);
            switch (style)
			{
                case Server.StyleEnum.Files:
                    return Exists_Files();

                case Server.StyleEnum.Container:
				    return Exists_Container();

				case Server.StyleEnum.DBMS:
				{
				    if (_server.Driver == Server.DriverEnum.SQLite)
				        return Exists_Container();

				    return Exists_DBMS();
				}
				default:
					break;
			}

			return false;
		}

		/// <summary>
		/// Any driver other than DB2, SQL Server, SQLite or Oracle throws. Opening succeeds means
		/// the database exists, an XDbException is logged and gives false, and any other exception
		/// propagates after finally runs.
		/// </summary>
		private bool Exists_DBMS()
		{
			bool connect = false;
			switch ( _server.Driver )
			{
				case Server.DriverEnum.DB2:
					connect = true;
					break;

				case Server.DriverEnum.SQLServer:
					connect = true;
					break;

				case Server.DriverEnum.SQLite:
                    connect = true;
                    break;

				case Server.DriverEnum.Oracle:
					connect = true;
					break;

                default:
					ThrowUnknownDriverException();
					break;
			}
			if ( connect )
			{
				string oldConnectionString = _connectionString;

				if ( _server.Driver != Server.DriverEnum.Oracle )
				{
					// Rebuilds the connection string with pooling off. Only _connectionString is
					// restored in finally; the change AlterConnectionString makes on _server is
					// not undone here.
					AlterConnectionString( false );
				}

				XConnection connection = NewConnection();
				connection.LogConnection = true;
				try
				{
					_server.OpenConnection( connection, false );
					// The finally block still runs after this return, so the connection is closed
					// and the string restored before the caller sees true.
					return true;
				}
				catch ( XDbException exception )
				{
					DBLogFile.Log( "Database(" + _name + ").Exists() exception: '" + exception.Message + "'" );
				}
				finally
				{
					_server.CloseConnection( connection );
					_connectionString = oldConnectionString;
				}
			}
			return false;
		}

		private bool Exists_Container()
		{
			var file = new FileInfo( FullName );
			return file.Exists;
		}

		private bool Exists_Files()
		{
			var directory = new DirectoryInfo( FullName );
			return directory.Exists;
		}

		/// <summary>
		/// DB2 discards the reason text. SQLite goes to SQLiteCreate, which always returns false.
		/// Other DBMS drivers such as SQL Server use Create_DBMS, and unknown styles give false.
		/// </summary>
		public bool Create()
		{
            Server.StyleEnum style = Server.DriverStyle(_server.Driver);
            switch (style)
			{
				case Server.StyleEnum.Files:
					return Create_Files();

                case Server.StyleEnum.Container:
					return Create_Container();

				case Server.StyleEnum.DBMS:
					switch ( _server.Driver )
					{
						case Server.DriverEnum.DB2:
						{
							string reason = "";
							return Db2Create( ref reason );
						}

						case Server.DriverEnum.Oracle:
							return OracleCreate();

                        case Server.DriverEnum.SQLite:
                            return SQLiteCreate();

                        default:
							return Create_DBMS();
					}
			}

			return false;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SQLiteCreate()
        {
            return false;
        }

		/// <summary>
		/// An empty FullName gives false. The create runs through the server rather than through
		/// this database's connection, and AdjustLogFileMax's result is ignored. A non-XDbException
		/// propagates.
		/// </summary>
		private bool Create_DBMS()
		{
			if ( FullName.Length == 0 )
			{
				return false;
			}

			try
			{
				string command = "create database " + FullName;
				_server.ExecuteNonQuery( command, true );
				AdjustLogFileMax();
				return true;
			}
			catch ( XDbException exception )
			{
				if ( exception.SQLState == "42000" )
				{
					// DB2:  002008N  Database "EAGLE_8_3780_CV4417" already exists on database directory.
					return Exists();
				}
			}
			return false;
		}

		/// <summary>
		/// ADOX Catalog.Create builds the container file from the provider string. Errors are
		/// logged and give false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool Create_Container()
		{
			try
			{
				var catalog = new Catalog();
				catalog.Create( ComposeProviderString() );
				return true;
			}
			catch ( Exception exception )
			{
				DBLogFile.Log( exception.Message );
			}
			return false;
		}

		/// <summary>
		/// Directory.CreateDirectory also succeeds when the folder already exists.
		/// </summary>
		private bool Create_Files()
		{
			var directory = Directory.CreateDirectory( FullName );
			return directory.Exists;
		}

		/// <summary>
		/// DB2 discards its reason, Oracle always fails, and SQLite deletes its file the same way
		/// containers do.
		/// </summary>
		public bool Drop()
		{
            Server.StyleEnum style = Server.DriverStyle(_server.Driver);
            switch (style)
			{
				case Server.StyleEnum.Files:
					return Drop_Files();

				case Server.StyleEnum.Container:
					return Drop_Container();

                case Server.StyleEnum.DBMS:
                    switch (_server.Driver)
					{
						case Server.DriverEnum.DB2:
						{
							string reason;
							return Db2Drop( out reason );
						}

						case Server.DriverEnum.Oracle:
						{
							string reason = "";
							return OracleDrop( ref reason );
						}

                        case Server.DriverEnum.SQLite:
                            return Drop_Container();

                        default:
							return Drop_DBMS();
					}
			}
			return false;
		}

		/// <summary>
		/// Pooled connections to the database are cleared first, because SQL Server refuses to drop
		/// a database that is in use. SQLState 42S02 counts as success, and other XDbExceptions are
		/// logged and give false.
		/// </summary>
		private bool Drop_DBMS()
		{
			if ( _server.Driver == Server.DriverEnum.SQLServer )
			{
				SqlConnection.ClearAllPools();
			}

			try
			{
				_server.ExecuteNonQuery( "drop database " + FullName, true );
				return true;
			}
			catch ( XDbException exception )
			{
				if ( exception.SQLState == "42S02" )
				{
					// No db
					return true;
				}

				DBLogFile.Log( exception.Message );
			}
			return false;
		}

		/// <summary>
		/// Deletes one file per extension, for example folder "C:\Data", name "east" and FoxPro
		/// extensions ".dbf", ".dct" and ".dcx" give three files. It returns true only if no
		/// deletion reported Fail, and with an empty name each path is the folder itself.
		/// </summary>
		private bool Drop_Container()
		{
			int failures = 0;
			int extensions = _databaseExtensions.Length;
			for ( int i = 0;  i < extensions;  i ++ )
			{
                string path = _server.GetName(NameStyleEnum.UnadornedEnvironmentVariableFolderPath);
				string fileName = GetName( NameStyleEnum.UnadornedEnvironmentVariableFolderPath );
				if ( fileName.Length > 0 )
				{
					path += @"\" + fileName + _databaseExtensions[i];
				}
			    if (SysFile.SafeDeleteFile(path) == SysFile.SafeDeleteFileStatus.Fail)
			    {
			        failures ++;
			    }
			}
			return failures == 0;
		}

		/// <summary>
		/// Deletes the folder recursively. A missing folder gives true, and any exception gives
		/// false.
		/// </summary>
		private bool Drop_Files()
		{
			try
			{
				if ( Directory.Exists( FullName ) )
				{
					Directory.Delete( FullName, true );
				}
				return true;
			}
			catch ( Exception )
			{
			}
			return false;
		}

		/// <summary>
		/// Only DBMS-style drivers are handled, and exceptions from the helpers become reason with
		/// the database name appended.
		/// </summary>
		public bool Backup(string path, out string reason)
		{
            Server.StyleEnum style = Server.DriverStyle(_server.Driver);
            if (style == Server.StyleEnum.DBMS)
			{
				try
				{
					switch ( _server.Driver )
					{
						case Server.DriverEnum.SQLServer:
							return Backup_SqlServer( path, out reason );

                        case Server.DriverEnum.SQLite:
                            return Backup_SQLite( path, out reason );

						case Server.DriverEnum.DB2:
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
			string fileName = Path.Combine( path, this.GetName( NameStyleEnum.UnadornedEnvironmentVariableFolderPath ) + ".bak" );

			string command = string.Format
			(
				"backup database {0} to disk = '{1}' with init", 
				FullName,
				fileName.Replace( "'", "''" )
			);
			// "with init" overwrites any backup sets already in that file. Errors reach Backup's
			// catch.
			_server.ExecuteNonQuery( command, false );

			reason = string.Empty;
			return true;
		}

		/// <summary>
		/// Copies each database file next to a ".bak" twin, overwriting it, for example
		/// "C:\Data\east.db" to "D:\Bak\east.db.bak". The first failure stops the loop, and files
		/// already copied stay.
		/// </summary>
		private bool Backup_SQLite([NotNull]string path, [CanBeNull]out string reason)
		{
            string location = _server.GetName(NameStyleEnum.UnadornedEnvironmentVariableFolderPath);
			string tableName = GetName( NameStyleEnum.UnadornedEnvironmentVariableFolderPath );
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

		/// <summary>
		/// Can force applications closed first, as Db2Drop does. The backup succeeds only when the
		/// output contains "Backup successful", and otherwise reason is the whole output plus the
		/// name.
		/// </summary>
		private bool Backup_DB2(string path, out string reason)
		{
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

			if ( output.IndexOf( "Backup successful" ) == -1 )
			{
				reason = output + string.Format( " [{0}]", _name );
				return false;
			}
			return true;
		}

		/// <summary>
		/// The SQLite and DB2 restores ignore filename and read from path alone.
		/// </summary>
		public bool Restore(string path, string filename, out string reason)
		{
            Server.StyleEnum style = Server.DriverStyle(_server.Driver);
            if (style == Server.StyleEnum.DBMS)
			{
				try
				{
					switch ( _server.Driver )
					{
						case Server.DriverEnum.SQLServer:
							return Restore_SqlServer( path, filename, out reason );

                        case Server.DriverEnum.SQLite:
                            return Restore_SQLite( path, out reason );

						case Server.DriverEnum.DB2:
							return Restore_DB2( path, out reason );

						default:
							reason = "Restore not implemented";
							return false;
					}
				}
				catch ( Exception exception )
				{
					reason = exception.Message + string.Format( " [{0}]", _name );
					return false;
				}
			}
			reason = "Restore not implemented";
			return false;
		}

		/// <summary>
		/// Proceeds only when IsLocalInstance returns true, and the local flag itself is not used.
		/// Without filename, the file is path plus name plus ".bak". An explicit filename replaces
		/// it and, when it ends in ".bak" in any case, supplies the logical name, for example
		/// "east_copy.bak" gives "east_copy".
		/// </summary>
		private bool Restore_SqlServer(string path, string filename, out string reason)
		{
			bool local;
			if ( !  Core.Db.Database.Server.IsLocalInstance( _server.GetName( NameStyleEnum.UnadornedEnvironmentVariableDatabase ), out local ) )
			{
				reason = "Cannot restore from local machine to remote instance";
				return false;
			}

			string databaseName = GetName( NameStyleEnum.UnadornedEnvironmentVariableDatabase );
			string fileName = Path.Combine( path, this.GetName( NameStyleEnum.UnadornedEnvironmentVariableFolderPath ) + ".bak" );
			if ( ! string.IsNullOrEmpty( filename ) )
			{
				fileName = Path.Combine( path, filename );
				if ( filename.ToLower().EndsWith( ".bak" ) )
				{
					databaseName = filename.Substring( 0, filename.Length - 4 );
				}
			}

			// Move clauses are added only for an explicit filename and a known default data path.
			// They relocate the data file and the "_log" file to this database's name under that
			// path, which is joined without an added separator.
			string to = string.Empty;
			if ( ! string.IsNullOrEmpty( filename ) )
			{
				string dataPath = _server.GetDefaultDataFilePath();
				if ( ! string.IsNullOrEmpty( dataPath ) )
				{
                    string databaseName2 = GetName(NameStyleEnum.UnadornedEnvironmentVariableDatabase);
					string logicalName = databaseName.Replace( "'", "''" );
					string physicalName = ( dataPath + databaseName2 ).Replace( "'", "''" );
					to = string.Format( ",  move '{0}' to '{1}.mdf',  move '{2}_log' to '{3}_log.ldf'", logicalName, physicalName, logicalName, physicalName );
				}
			}

			string command = string.Format
			(
				"restore database {0} from disk = '{1}' with  replace" + to, 
				FullName, 
				fileName.Replace( "'", "''" )
			);
			_server.ExecuteNonQuery( command, false );

			// "with replace" overwrites an existing database, after which the log file limits are
			// applied again.
			AdjustLogFileMax();
			reason = string.Empty;
			return true;
		}

		/// <summary>
		/// Mirrors Backup_SQLite, copying each "&lt;name&gt;&lt;ext&gt;.bak" from path back over
		/// the live file.
		/// </summary>
		private bool Restore_SQLite([NotNull]string path, [CanBeNull]out string reason)
		{
            string location = _server.GetName(NameStyleEnum.UnadornedEnvironmentVariableFolderPath);
			string tableName = GetName( NameStyleEnum.UnadornedEnvironmentVariableFolderPath );
			string name = location;
			string fromPath = path;
			if ( tableName.Length > 0 )
			{
				name += @"\" + tableName;
				fromPath += @"\" + tableName;
			}

			foreach ( string extension in _databaseExtensions )
			{
				string toName = name + extension;
				string fromName = fromPath + extension + ".bak";
				try
				{
					System.IO.File.Copy( fromName, toName, true );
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

		private bool Restore_DB2(string path, out string reason)
		{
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
			string command = string.Format( "restore database {0} from '{1}' replace existing without prompting", FullName, path );
			if ( ! Db2Execute( command, out output, out exitCode, out reason ) )
			{
				return false;
			}

			// Either success phrase is accepted, and otherwise the whole output plus the name
			// becomes reason.
			if ( output.IndexOf( "completed successfully" ) == -1 && output.IndexOf( "Restore is successful" ) == -1 )
			{
				reason = output + string.Format( " [{0}]", _name );
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns false when IsLocalInstance fails. For SQL Server, each log file is shrunk toward
		/// 500 and then capped at 500 MB. Any exception gives false, and non-SQL-Server or non-DBMS
		/// databases give true without any change.
		/// </summary>
		public bool AdjustLogFileMax()
		{
			bool local;
			if ( ! Core.Db.Database.Server.IsLocalInstance( _server.GetName( NameStyleEnum.UnadornedEnvironmentVariableDatabase ), out local ) )
			{
				return false;
			}

			bool success = true;
			Server.StyleEnum style = Server.DriverStyle( _server.Driver );
			if ( style == Server.StyleEnum.DBMS )
			{
				try
				{
					if ( _server.Driver == Server.DriverEnum.SQLServer )
					{
						foreach ( string log in GetLogs() )
						{
							string logName = log.Replace( "'", "''" );
							string command = string.Format( "dbcc shrinkfile ('{0}', {1})", logName, 500 );
							// The shrink runs over this database's own connection, because dbcc
							// shrinkfile acts on the current database, while the alter goes
							// through the server.
							ExecuteNonQuery( command, true );

							command = string.Format( "alter database {0} modify file (name = '{1}', maxsize = {2} MB)", FullName, logName, 500 );
							_server.ExecuteNonQuery( command, true );
						}
					}
				}
				catch ( Exception )
				{
					success = false;
				}
			}
			return success;
		}

		/// <summary>
		/// Reads the log file names (type 1 in sys.database_files) for SQL Server only. Errors are
		/// logged, and the list comes back empty.
		/// </summary>
		private List<string> GetLogs()
		{
			var logs = new List<string>();
			Server.StyleEnum style = Server.DriverStyle( _server.Driver );
			if ( style == Server.StyleEnum.DBMS )
			{
				try
				{
					if ( _server.Driver == Server.DriverEnum.SQLServer )
					{
						string query = "select distinct name as name from " + FullName + ".sys.database_files as tbl where type = 1";
						using ( XConnection connection = NewConnection() )
						using ( XCommand command = _server.CreateCommand( connection, query ) )
						{
							try
							{
								var dataSet = new DataSet();
								if ( FillDataSet( dataSet, "tbl", null, command, true ) )
								{
									foreach ( DataRow row in dataSet.Tables[ "tbl" ].Rows )
									{
										logs.Add( row[ "name" ].ToString() );
									}
								}
							}
							catch ( XDbException exception )
							{
								DBLogFile.Log( exception.Message );
							}
							finally
							{
								command.Parameters.Clear();
							}
						}
					}
				}
				catch ( Exception exception )
				{
					DBLogFile.Log( exception.Message );
				}
			}
			return logs;
		}

		/// <summary>
		/// The server must rebuild its base string first, because ComposeConnectionString appends
		/// to it.
		/// </summary>
		internal void AlterConnectionString(bool usePooling)
		{
			_server.AlterConnectionString( usePooling );
			_connectionString = ComposeConnectionString();
		}
		#endregion OPERATIONS
	}
}
