/*
 * Implements the driver-specific half of the database operations: creating triggers, reading the
 * server clock, running DB2 administration through its command-line tool, composing names and
 * connection strings, and filling DataSets. DB2 create, drop and configure all send text commands
 * through Db2Execute, which returns the tool's captured standard output; each caller then decides
 * success by searching that output for message codes. Db2Drop first calls Db2ForceApplications,
 * which calls Db2ListApplications before forcing and again while polling afterwards. FillDataSet
 * renames the adapter's result table and, for Oracle, either patches string columns in place or
 * rebuilds the whole table with converted types when ColumnTypesMatch finds a mismatch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ADODB;
using Core.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys;
using Oracle.DataAccess.Client;

namespace Core.Db.Database
{
	public partial class Database
	{
		/// <summary>
		/// Runs the trigger text through ExecuteScalar. An XDbException whose SQLState is exactly
		/// "Already Exists" still counts as success. Any other XDbException returns false with its
		/// message in reason, and other exception types propagate. ExecuteScalar discards
		/// connection-failure exceptions, so such a failure also reaches the true return.
		/// </summary>
		public bool CreateTrigger( string trigger, out string reason )
		{
			try
			{
				this.ExecuteScalar( trigger );
			}
			catch ( XDbException exception )
			{
				if ( exception.SQLState != "Already Exists" )
				{
					reason = exception.Message;
					return false;
				}
			}
			reason = null;
			return true;
		}

		/// <summary>
		/// Reports true when GetActualTables yields null or no names. GetActualTables starts from
		/// an empty array, so any driver style it does not query, such as Files, always reports
		/// empty.
		/// </summary>
		public bool IsEmpty()
		{
			string[] tables = GetActualTables();
			return tables == null || tables.Length == 0;
		}

		/// <summary>
		/// Asks the DB2, SQL Server, SQLite or Oracle server for its own clock, and falls back to
		/// the local DateTime.Now for any other driver. If ExecuteScalar returns null after a
		/// discarded connection failure, Convert.ToDateTime(null) gives DateTime.MinValue rather
		/// than throwing.
		/// </summary>
		internal DateTime CurrentDateTime()
		{
			DateTime now = DateTime.Now;
			switch ( _server.Driver )
			{
				case Server.DriverEnum.DB2:
				{
					object scalar = ExecuteScalar( "select CURRENT TIMESTAMP from sysibm.systables fetch first row only" );
					now = Convert.ToDateTime( scalar );
				}
					break;

				case Server.DriverEnum.SQLServer:
				{
					object scalar = ExecuteScalar( "select GetDate()" );
					now = Convert.ToDateTime( scalar );
				}
					break;

                case Server.DriverEnum.SQLite:
                {
                    object scalar = ExecuteScalar("select datetime('now','localtime')");
                    now = Convert.ToDateTime(scalar);
                }
					break;

				case Server.DriverEnum.Oracle:
				{
					object scalar = ExecuteScalar( "select SYSTIMESTAMP from dual" );
					now = Convert.ToDateTime( scalar );
				}
					break;
			}

			return now;
		}

		/// <summary>
		/// Resolves the command-line application through DB2_PE and runs it hidden with the
		/// prepared command as arguments. It returns true whenever the process ran, whatever the
		/// exit code, so callers must inspect output and exitCode. Any exception becomes reason
		/// with the database name appended, and exitCode then stays -1.
		/// </summary>
		private bool Db2Execute(string command, out string output, out int exitCode, out string reason)
		{
			output = null;
			exitCode = -1;
			reason = null;
			try
			{
				string application = "";
				if ( ! DB2_PE.GetCommandApplication( ref application ) )
				{
					reason = "Could not find DB2 command-line application";
					return false;
				}

				LogInfo logInfo = LogBegin( command );

				var process = new Process();
				process.StartInfo.UseShellExecute = false;
				process.StartInfo.CreateNoWindow = true;
				process.StartInfo.RedirectStandardOutput = true;
				// Standard error is not captured, so callers search only standard output for
				// message codes.
				process.StartInfo.RedirectStandardError = false;
				process.StartInfo.FileName = application;
				process.StartInfo.Arguments = DB2_PE.PrepareCommand( command );

				process.Start();
				// The output is read to the end before WaitForExit. Waiting first could block
				// forever if the child fills the redirected pipe buffer.
				output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				exitCode = process.ExitCode;
				process.Close();

				SQLLogFile.LogEnd( logInfo, exitCode );
			}
			catch ( Exception exception )
			{
				reason = exception.Message + string.Format( " [{0}]", _name );
				return false;
			}
			return true;
		}

		/// <summary>
		/// Reads the list of connected application IDs. If the output contains SQL1013N, notExist
		/// is set and applicationIDs stays null. If it contains SQL1611W, the result is an empty
		/// array. Otherwise the table is parsed, and the call succeeds only if at least one ID was
		/// found. reason is replaced by RS.LIST_APPLICATIONS_FAILED only on failure with a nonzero
		/// exit code.
		/// </summary>
		private bool Db2ListApplications(out string[] applicationIDs, out bool notExist, out string reason)
		{
			notExist = false;
			applicationIDs = null;

			string command = "list applications for database " + _fullname;
			string output;
			int exitCode;
			if ( ! Db2Execute( command, out output, out exitCode, out reason ) )
			{
				return false;
			}

			bool success;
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
					// Form feeds and carriage returns are stripped so that column offsets measured
					// on the separator line line up with the data rows.
					string line = rawLine.Replace( "\f", string.Empty ).Replace( "\r", string.Empty );
					// A blank line before the table is skipped, while a blank line after the
					// separator ends the table.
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
									// Example: for the separator "------ ---- ------ ---", the
									// spaces fall at first = 6, second = 11 and third = 18, giving
									// start = 12 and length = 6, which is exactly the third dashed
									// run.
									start = second + 1;
									length = third - second - 1;
									inTable = true;
								}
							}
						}
					}
					else if ( inTable )
					{
						// A data row shorter than start + length makes Substring throw
						// ArgumentOutOfRangeException, which is not caught in this method.
						ids.Add( line.Substring( start, length ).Trim() );
					}
				}
				applicationIDs = ids.ToArray();
				// A table that has a separator but no data rows counts as failure, not as an empty
				// list.
				success = applicationIDs.Length > 0;
			}

			if ( ! success && exitCode != 0 )
			{
				reason = RS.LIST_APPLICATIONS_FAILED;
			}
			return success;
		}

		/// <summary>
		/// Lists the applications, then forces them all at once with a single "force application
		/// (id1,id2,...)" command. A missing database or an empty list returns true without forcing
		/// anything. The force counts only if the output contains DB20000.
		/// </summary>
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
				// Polls at most five times, one second apart, so the worst case adds about five
				// seconds and five list commands. A failed list call is simply retried, and its
				// reason can be overwritten later.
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
		/// Forcing connections closed happens only when AllowForcingConnectionsToClose or
		/// DebugMode.BuildMaster is set. If the force step finds the database does not exist, the
		/// drop is skipped and reported as success.
		/// </summary>
		private bool Db2Drop(out string reason)
		{
			if ( AllowForcingConnectionsToClose || DebugMode.BuildMaster )
			{
				bool notExist;
				if ( ! Db2ForceApplications( out notExist, out reason ) )
				{
					return false;
				}
				if ( notExist )
				{
					return true;
				}
			}

			string command = "drop database " + _fullname;
			string output;
			int exitCode;
			if ( ! Db2Execute( command, out output, out exitCode, out reason ) )
			{
				return false;
			}

			// Output containing DB20000 or SQL1013 counts as success. Unlike the other DB2
			// helpers, reason is set on any failure, whatever the exit code.
			bool success = output.IndexOf( "DB20000" ) >= 0 || output.IndexOf( "SQL1013" ) >= 0;
			if ( ! success )
			{
				reason = RS.DROP_DATABASE_FAILED( output );
			}
			return success;
		}

		/// <summary>
		/// Applies a fixed set of configuration parameters to the database, and succeeds only when
		/// the output contains DB20000. Db2Create calls it only after a successful create.
		/// </summary>
		private bool Db2Configure(ref string reason)
		{
			string command = "update db cfg for " + _fullname + " using logfilsiz 8192 logprimary 10 logsecond 30 app_ctl_heap_sz 256 stmtheap 4096 applheapsz 1024 locktimeout 60";
			string output;
			int exitCode;
			if ( ! Db2Execute( command, out output, out exitCode, out reason ) )
			{
				return false;
			}

			bool success = output.IndexOf( "DB20000" ) >= 0;
			if ( ! success && exitCode != 0 )
			{
				reason = RS.CONFIGURE_DATABASE_FAILED( output );
			}
			return success;
		}

		/// <summary>
		/// Output containing DB20000 or SQL1005 counts as a successful create, after which
		/// Db2Configure must also succeed. The incoming reason is always overwritten, because
		/// Db2Execute assigns it as an out parameter.
		/// </summary>
		private bool Db2Create(ref string reason)
		{
			string command = "create database " + _fullname;
			string output;
			int exitCode;
			if ( ! Db2Execute( command, out output, out exitCode, out reason ) )
			{
				return false;
			}

			bool success = output.IndexOf( "DB20000" ) >= 0 || output.IndexOf( "SQL1005" ) >= 0;
			if ( ! success && exitCode != 0 )
			{
				reason = RS.CREATE_DATABASE_FAILED( output );
			}

			if ( success )
			{
				success = Db2Configure( ref reason );
			}
			return success;
		}

		/// <summary>
		/// Always fails with RS.CDB_NOT_IMP.
		/// </summary>
		private static bool OracleDrop(ref string reason)
		{
			reason = RS.CDB_NOT_IMP;
			return false;
		}

		/// <summary>
		/// Creates nothing. It succeeds only when Exists() can already open a connection to the
		/// database.
		/// </summary>
		private bool OracleCreate()
		{
			return Exists();
		}

		/// <summary>
		/// Joins the server folder with the name and the server's extension, for example "C:\Data",
		/// "east" and ".mdb" give "C:\Data\east.mdb". An empty name returns the folder alone.
		/// </summary>
		[NotNull]
		private string GetContainerFilename()
		{
			string location = _server.GetName( NameStyleEnum.UnadornedEnvironmentVariableFolderPath );
			string name = GetName( NameStyleEnum.UnadornedEnvironmentVariableFolderPath );
			if ( string.IsNullOrEmpty( name ) )
			{
				return location;
			}
			return Path.Combine( location, name + _server.DatabaseExtension );
		}

		/// <summary>
		/// Files style gives a folder path with no extension, Container style and SQLite give a
		/// file path, other DBMS drivers give the bare name, and unknown styles give null. The
		/// constructor stores the result in _fullname, which Exists, Create, Drop and the DB2
		/// commands all use.
		/// </summary>
		private string ComposeDatabaseName()
		{
			switch ( Server.DriverStyle( _server.Driver ) )
			{
				case Server.StyleEnum.Files:
				{
					string location = _server.GetName( NameStyleEnum.UnadornedEnvironmentVariableFolderPath );
					string name = GetName( NameStyleEnum.UnadornedEnvironmentVariableFolderPath );
					if ( string.IsNullOrEmpty( name ) )
					{
						return location;
					}
					return location + @"\" + name;
				}

				case Server.StyleEnum.Container:
					return GetContainerFilename();

				case Server.StyleEnum.DBMS:
					if ( _server.Driver == Server.DriverEnum.SQLite )
					{
						return GetContainerFilename();
					}
					return GetName( NameStyleEnum.UnadornedEnvironmentVariableDatabase );

				default:
					return null;
			}
		}

		/// <summary>
		/// Appends a driver-specific key directly to the server's base connection string, with no
		/// separator inserted. Access adds "DBQ=", FoxPro adds "SourceDb=", and SQLite adds "Data
		/// Source=", each with a file path. DB2, SQL Server and Oracle add the bare name, Codebase
		/// uses the base string unchanged, and unlisted drivers get null.
		/// </summary>
		private string ComposeConnectionString()
		{
			string connectionString = null;
			switch ( _server.Driver )
			{
				case Server.DriverEnum.Access:
					connectionString = _server.ConnectionString + "DBQ=" + ComposeDatabaseName() + ";";
					break;

				case Server.DriverEnum.FoxPro:
				case Server.DriverEnum.FoxProForCodebase:
					connectionString = _server.ConnectionString + "SourceDb=" + ComposeDatabaseName() + ";";
					break;

				case Server.DriverEnum.Codebase:
					connectionString = _server.ConnectionString;
					break;

				case Server.DriverEnum.DB2:
				case Server.DriverEnum.SQLServer:
					connectionString = _server.ConnectionString + "DATABASE=" + GetName( NameStyleEnum.UnadornedEnvironmentVariableDatabase ) + ";";
					break;

				case Server.DriverEnum.SQLite:
					connectionString = _server.ConnectionString + "Data Source=" + ComposeDatabaseName() + ";";
					break;

				case Server.DriverEnum.Oracle:
					connectionString = _server.ConnectionString + "Data Source=" + GetName( NameStyleEnum.UnadornedEnvironmentVariableDatabase ) + ";";
					break;
			}
			return connectionString;
		}

		/// <summary>
		/// Builds the OLE DB string used by ADODB and ADOX. _provider is set only for Access and
		/// FoxPro, so other drivers get "provider=;".
		/// </summary>
		internal string ComposeProviderString()
		{
			return "provider=" + _provider + ";data source=" + ComposeDatabaseName() + ";";
		}

		/// <summary>
		/// Returns null when logging is off, and Db2Execute then passes that null to
		/// SQLLogFile.LogEnd.
		/// </summary>
		private LogInfo LogBegin(string command)
		{
			if ( ! ServerCommunicate.IsLogging )
			{
				return null;
			}

			return ServerCommunicate.LogBegin
			(
				command,
                GetName(NameStyleEnum.UnadornedEnvironmentVariableServerInstance)
			);
		}

		internal DbDataAdapter NewDataAdapter(XCommand selectCommand)
		{
			return _server.NewDataAdapter( selectCommand );
		}

		/// <summary>
		/// The adapter fills a table named "Table", which is renamed to tableName. Exceptions at
		/// any step go to TestDatabaseException and make the method return false, so true means
		/// every step finished.
		/// </summary>
		internal bool FillDataSet([NotNull]DataSet dataSet, string tableName, [CanBeNull]IList<Column> columns, XCommand selectCommand, bool willNotCastUseConvertTo)
		{
			bool processed = false;
			try
			{
				_server.FillDataSet( selectCommand, dataSet );
				var dataTable = dataSet.Tables[ "Table" ];
                if (dataTable != null)
                    dataTable.TableName = tableName;

				if ( _server.Driver == Server.DriverEnum.Oracle )
				{
					// Without a cast request, without a column list, or when every type already
					// matches, string cells are only patched in place. Otherwise the table is
					// rebuilt with converted types.
					if ( willNotCastUseConvertTo || columns == null || AllColumsMatchDataType( dataSet, tableName, columns ) )
					{
						OracleModifyDataSet( dataSet, tableName, columns );
					}
					else
					{
						// The converted table from the copy replaces the original table in the
						// caller's DataSet.
						DataSet copy = OracleCopyAndModifyDataSet( dataSet, tableName, columns );
						DataTable converted = copy.Tables[ tableName ];
						if ( converted != null )
						{
							// A DataTable can belong to only one DataSet, so it is removed from
							// the copy before being added to the caller's DataSet.
							copy.Tables.Remove( converted );
							dataSet.Tables.Remove( tableName );
							dataSet.Tables.Add( converted );
						}
					}
				}

				if ( columns != null )
				{
					// Columns are renamed by position, so the list must follow the select order. A
					// list longer than the result makes the indexer throw, and FillDataSet then
					// returns false.
					for ( int i = 0;  i < columns.Count; i++ )
					{
						dataSet.Tables[ tableName ].Columns[ i ].ColumnName 
							= columns[ i ].GetName( NameStyleEnum.DefaultWithoutEnvironmentVariables );
					}
				}
				processed = true;
			}
			catch ( Exception exception )
			{
				_server.ServerCommunication.TestDatabaseException( selectCommand.Connection, exception );
			}
			return processed;
		}
		/// <summary>
		/// Does no Oracle handling or column renaming. If the adapter produced no "Table", the null
		/// dereference is caught and the method returns false.
		/// </summary>
		internal bool FillDataSet([NotNull]DataSet dataSet, string tableName, XCommand selectCommand )
		{
			try
			{
				_server.FillDataSet( selectCommand, dataSet );
				dataSet.Tables[ "Table" ].TableName = tableName;
			}
			catch ( Exception exception )
			{
				_server.ServerCommunication.TestDatabaseException( selectCommand.Connection, exception );
				// Returns false once an exception has been passed to the exception handler.
				return false;
			}
			return true;
		}

		/// <summary>
		/// Passes false for willNotCastUseConvertTo, so Oracle results may be rebuilt with
		/// converted types.
		/// </summary>
		internal bool FillDataSet([NotNull]DataSet dataSet, string tableName, [CanBeNull]IList<Column> columns, XCommand selectCommand )
		{
			return FillDataSet( dataSet, tableName, columns, selectCommand, false );
		}
		
		/// <summary>
		/// Compares declared and actual types by index. Any exception, such as a missing table or
		/// fewer result columns than the list, counts as a mismatch, which sends FillDataSet down
		/// the copy path.
		/// </summary>
		private static bool AllColumsMatchDataType([NotNull]DataSet dataset, string tableName, [NotNull]IList<Column> columns)
		{
			try
			{
				DataTable tab = dataset.Tables[tableName];
				for ( int i = 0; i < columns.Count; i ++ )
				{
					if ( ! ColumnTypesMatch( columns[ i ].DataType, tab.Columns[ i ].DataType ) )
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
		/// Returns the indexes for which IsOracleString is true. The out set holds the subset whose
		/// notNull flag came back false.
		/// </summary>
		[NotNull]
		private static SysDictionary<int> OracleStringColumns([CanBeNull]IList<Column> columns, [NotNull]out SysDictionary<int> notNullStringColumns)
		{
			var stringColumns = new SysDictionary<int>();
			notNullStringColumns = new SysDictionary<int>();

			if ( columns != null )
			{
				for ( int i = 0;  i < columns.Count;  i ++ )
				{
					bool notNull;
					if ( columns[ i ].IsOracleString( Server.DriverEnum.Oracle, out notNull ) )
					{
						stringColumns.Add( i );
						if ( ! notNull )
						{
							notNullStringColumns.Add( i );
						}
					}
				}
			}
			return stringColumns;
		}

		/// <summary>
		/// For indexes in the out set, a cell whose text is a single space becomes "". For the
		/// other string indexes, DBNull becomes "". A missing table or an empty column list changes
		/// nothing.
		/// </summary>
		private static void OracleModifyDataSet([NotNull]DataSet dataset, string tableName, [CanBeNull]IList<Column> columns)
		{
			DataTable tab = dataset.Tables[ tableName ];
			if ( tab != null )
			{
				SysDictionary<int> notNullStringColumns;
				SysDictionary<int> stringColumns = OracleStringColumns( columns, out notNullStringColumns );
				if ( stringColumns.Count > 0 )
				{
					foreach ( DataRow row in tab.Rows )
					{
						foreach ( int i in stringColumns )
						{
							if ( notNullStringColumns.Contains( i ) )
							{
								if ( row[ i ].ToString() == " " )
								{
									row[ i ] = "";
								}
							}
							else if ( row[ i ] == DBNull.Value )
							{
								row[ i ] = "";
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// Builds a new DataSet with the same name, holding one table of the same name. Each column
        /// takes the type GetSystemType gives for the same position in the list.
        /// </summary>
        [NotNull]
		private static DataSet OracleCopyAndModifyDataSet([NotNull]DataSet dataset, string tableName, [NotNull]IList<Column> columns)
		{
			var resultCell = new DataSet( dataset.DataSetName );
			DataTable tab = dataset.Tables[ tableName ];
			if ( tab != null )
			{
				var result = new DataTable( tab.TableName );

				// create columns for result
				for ( int i = 0;  i < tab.Columns.Count;  i ++ )
				{
					DataColumn column = tab.Columns[ i ];
					// Result columns beyond the end of the list are typed int and are never
					// filled.
					Type type = typeof(int);
					if ( columns.Count > i )
					{
						type = GetSystemType( columns[ i ].DataType );
					}
					result.Columns.Add( column.ColumnName, type );
				}
				SysDictionary<int> notNullStringColumns;
				SysDictionary<int> stringColumns = OracleStringColumns( columns, out notNullStringColumns );

				resultCell.Tables.Add( result );
				foreach ( DataRow source in tab.Rows )
				{
					DataRow dest = result.NewRow();

					for ( int i = 0;  i < columns.Count;  i ++ )
					{
						// Null source cells are copied as DBNull before any conversion is tried.
						if ( source[ i ] == DBNull.Value )
						{
							dest[ i ] = DBNull.Value;
							continue;
						}

						if ( stringColumns.Contains( i ) )
						{
							if ( notNullStringColumns.Contains( i ) )
							{
								if ( source[ i ].ToString() == " " )
								{
									// The blanking is written back into the source row, so the
									// converter below sees "".
									source[ i ] = "";
								}
							}
							else if ( source[ i ] == DBNull.Value )
							{
								source[ i ] = "";
							}
						}

						switch ( columns[ i ].DataType )
						{
							case Column.DataTypeEnum.Blob:
								dest[ i ] = IDbUtils.ObjectToBlob( source[ i ] );
								break;

							case Column.DataTypeEnum.Boolean:
								// Booleans are copied unconverted into a column that GetSystemType
								// types as string.
								dest[ i ] = source [ i ];
								break;

							case Column.DataTypeEnum.DateTime:
								dest[ i ] = IDbUtils.ObjectToDateTime( source[ i ] );
								break;

							case Column.DataTypeEnum.Decimal:
								dest[ i ] = IDbUtils.ObjectToDouble( source[ i ] );
								break;

							case Column.DataTypeEnum.Double:
								dest[ i ] = IDbUtils.ObjectToDouble( source[ i ] );
								break;

							case Column.DataTypeEnum.Integer:
								dest[ i ] = IDbUtils.ObjectToInteger( source[ i ] );
								break;

							case Column.DataTypeEnum.Long:
								dest[ i ] = IDbUtils.ObjectToLong( source[ i ] );
								break;

							case Column.DataTypeEnum.String:
							case Column.DataTypeEnum.XDateTime:
								dest[ i ] = IDbUtils.ObjectToString( source[ i ], true );
								break;

							// An unlisted type leaves the cell unset, and a new DataRow cell stays
							// DBNull when the row is added.
							default:
								continue;
						}
					}
					result.Rows.Add( dest );
				}
			}
			return resultCell;
		}

		/// <summary>
		/// Maps a column type to its .NET type. Boolean and XDateTime both map to string, and any
		/// unlisted value maps to int.
		/// </summary>
		public static Type GetSystemType(Column.DataTypeEnum type)		// throws
		{
			Type systemType;
			switch ( type )
			{
				case Column.DataTypeEnum.Blob:
					systemType = typeof(byte[]);
					break;
				case Column.DataTypeEnum.Boolean:
					systemType = typeof(string);
					break;
				case Column.DataTypeEnum.DateTime:
					systemType = typeof(DateTime);
					break;
				case Column.DataTypeEnum.Decimal:
					systemType = typeof( decimal );
					break;
				case Column.DataTypeEnum.Double:
					systemType = typeof(double);
					break;
				case Column.DataTypeEnum.Integer:
					systemType = typeof( int );
					break;
				case Column.DataTypeEnum.Long:
					systemType = typeof( long );
					break;
				case Column.DataTypeEnum.String:
				case Column.DataTypeEnum.XDateTime:
					systemType = typeof(string);
					break;

				default:
					systemType = typeof( int );
					break;
			}
			return systemType;
		}

		/// <summary>
		/// Compares by the type's full name. Integer accepts Int32 or Int64, Long accepts Int64 or
		/// Decimal, Decimal accepts Decimal, Double or Single, and Double accepts Double or
		/// Decimal. Boolean, XDateTime and String require String, and any unlisted enum value gives
		/// false. A null sysType throws, which AllColumsMatchDataType turns into false.
		/// </summary>
		public static bool ColumnTypesMatch(Column.DataTypeEnum xwType, Type sysType)		// throws
		{
			bool matches = false;
			switch ( xwType )
			{
				case Column.DataTypeEnum.Blob:
					if ( sysType.ToString() == "System.Byte[]" )
					{
						matches = true;
					}
					break;

				case Column.DataTypeEnum.Boolean:
					if ( sysType.ToString() == "System.String" )
					{
						matches = true;
					}
					break;

				case Column.DataTypeEnum.DateTime:
					if ( sysType.ToString() == "System.DateTime" )
					{
						matches = true;
					}
					break;

				case Column.DataTypeEnum.XDateTime:
					if ( sysType.ToString() == "System.String" )
					{
						matches = true;
					}
					break;

				case Column.DataTypeEnum.Decimal:
					switch ( sysType.ToString() )
					{
						case "System.Decimal":
						case "System.Double":
						case "System.Single":
							matches = true;
							break;
					}
					break;

				case Column.DataTypeEnum.Double:
					switch ( sysType.ToString() )
					{
						case "System.Double":
						case "System.Decimal":
							matches = true;
							break;
					}
					break;

				case Column.DataTypeEnum.Integer:
					switch ( sysType.ToString() )
					{
						case "System.Int32":
						case "System.Int64":
							matches = true;
							break;
					}
					break;

				case Column.DataTypeEnum.Long:
					switch ( sysType.ToString() )
					{
						case "System.Int64":
						case "System.Decimal":
							matches = true;
							break;
					}
					break;

				case Column.DataTypeEnum.String:
					if ( sysType.ToString() == "System.String" )
					{
						matches = true;
					}
					break;
			}
			return matches;
		}
	}
}
