/*
 * Carries out support actions on a SQL Server database and on the local machine. Progress goes to
 * a shared TextBox, and most actions are recorded through SessionLog.AddSessionAction. Database
 * edits go through RunSQLCommands, which opens the shared DBConnection, runs a list of statements
 * in one named transaction and echoes a message after each one. It returns a transcript that ends
 * in "Action Succeeded" when it commits. Server and machine tasks build cmd lines instead, usually
 * starting with the PATH line from GetPathForSQLTools, and run them through RunBatchCommands in a
 * hidden cmd process. Several helpers open the connection without checking its state, so it must
 * be closed between calls.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Diagnostics;
using System.Text;
using System.Collections;
using Microsoft.Win32;

namespace GarroNia
{
	/// <summary>
	/// Support actions run against the connected database and the local machine.
	/// </summary>
	public class SupportTools
	{
		/// <summary>
		/// Numbers the named transactions. It starts at 1 and goes up once for every RunSQLCommands
		/// or RunSQLCommand call, so no two transactions from this instance share a name.
		/// </summary>
		private int _transNumber = 1;
		/// <summary>
		/// The single connection used by every database helper here. Each helper opens it for its
		/// own work and closes it afterwards, and RunSQLCommands and RunSQLCommand call Open
		/// without checking state.
		/// </summary>
		private readonly DBConnection _connection;
		/// <summary>
		/// Written only through WriteOutput, which drops old lines so the text never exceeds this
		/// box's MaxLength.
		/// </summary>
		private readonly TextBox _outputTextBox;
		/// <summary>
		/// Folders handed to the EstimateToDT dialog and read back after it closes, so the last
		/// values carry over to the next use of this instance. Both start empty.
		/// </summary>
		private string _estimatesPath = "";
		private string _dataTransferPath = "";

		/// <summary>
		/// Stores both references as given, with no checks; a null argument shows up only when a
		/// method first uses it.
		/// </summary>
		public SupportTools(TextBox outputTB, DBConnection connection)
		{
			_connection = connection;
			_outputTextBox = outputTB;
		}

		#region database connection tools

		/// <summary>
		/// Changes Key Code in this DB
		/// </summary>
		/// <param name="parent">The parent window.</param>
		public void ChangeKeyCode(IWin32Window parent)
		{
			// GetNewKeyCode returns string.Empty when the dialog is not closed with OK, and the
			// user may also enter nothing. In either case nothing is changed or logged.
			string newKeyCode = GetNewKeyCode( parent );

			if ( string.IsNullOrEmpty( newKeyCode ) ) return;

			// The three updates share one transaction. The new key is written with its single
			// quotes doubled, then the stored serial number and user address are blanked. If any
			// statement fails, all three are rolled back.
			string[] sqlStrings = new string[]
				{
					string.Format("update ini_files set [value] = '{0}' where [file] = 'xcentral.ini' and section = 'User' and [key] = 'CD Key'", EscapeSqlLiteral(newKeyCode)),
					"update ini_files set value = '' where [file] = 'xcentral.ini' and section = 'Install' and [key] = 'Serial Number'",
					"update ini_files set value = '' where [file] = 'xcentral.ini' and section = 'User' and [key] = 'Address'",
				};
			// Echo lines match the statements by index: the first prints after the key update and
			// the last after the address is cleared.
			string[] echoStrings = new string[]
				{
					"Changing key code",
					"Clearing registration info...",
					"Finished changing key code",
				};

			// The transcript returned by RunSQLCommands, including any rollback report, becomes
			// the logged detail.
			SessionLog.AddSessionAction( "Change Key Code", RunSQLCommands( sqlStrings, echoStrings ) );
		}

		/// <summary>
		/// Shows the KeyCode dialog modally over parent and returns its NewKeyCode only after OK.
		/// The using block disposes the dialog on both paths, including the early return inside it.
		/// </summary>
		private string GetNewKeyCode(IWin32Window parent)
		{
			using ( KeyCode key = new KeyCode() )
				if ( key.ShowDialog( parent ) == DialogResult.OK )
					return key.NewKeyCode;

			return string.Empty;
		}

		/// <summary>
		/// Clears all saved locks from database
		/// </summary>
		public void ClearLocks()
		{
			string[] sqlStrings;
			// IsShared picks the lock table: shared_locks for shared connections, locks otherwise.
			// Only that one table is emptied.
			if ( _connection.IsShared )
			{
				sqlStrings = new string[]
					{
						"delete from shared_locks"
					};
			}
			else
			{
				sqlStrings = new string[]
					{
						"delete from locks"
					};
			}
			string[] echoStrings = new string[]
				{
					"Finished clearing locks"
				};

			SessionLog.AddSessionAction( "Clear Locks", RunSQLCommands( sqlStrings, echoStrings ) );
		}

		/// <summary>
		/// Cleans up some issues with the inventory table
		/// </summary>
		public void RepairNullInvItems()
		{
			// Removes inventory rows with id 0, then turns null descriptions into empty strings,
			// all in one transaction.
			string[] sqlStrings = new string[]
				{
					"delete from inventory where [id] = 0",
					"update inventory set [description] = '' where [description] is null"
				};
			// The first echo line prints after the delete and "." after the update. A line is
			// printed only when a statement with the same index succeeds.
			string[] echoStrings = new string[]
				{
					"Checking Inventory Table",
					".",
					"Finished Checking Inventory Table"
				};

			// The transcript is shown in the output pane only; this action makes no SessionLog
			// entry.
			RunSQLCommands( sqlStrings, echoStrings );
		}

		/// <summary>
		/// Resets the sa database password
		/// </summary>
		/// <param name="serverName">Database server name</param>
		public void ResetDBPassword(string serverName)
		{
			// The first line puts the registered SQL client tool folders on cmd's PATH so osql can
			// be found. The second runs sp_password for the sa login over Windows authentication
			// (-E). Double quotes are stripped from the server name so the quoted -S value stays
			// intact.
			string[] runCommandLines =
				{
					GetPathForSQLTools(),
					string.Format("osql -S\"{0}\" -E -Q \"exec sp_password NULL, SA_PASSWORD_PLACEHOLDER, sa\"", EscapeCommandArgument(serverName))
				};
			WriteOutput("Resetting Database Password...");
			SessionLog.AddSessionAction( "Reset Database Password", RunBatchCommands( runCommandLines ) );
			// Printed as soon as RunBatchCommands returns. The osql output and any error lines,
			// echoed above it, show what actually happened.
			WriteOutput("Password reset!");
		}

		/// <summary>
		/// Resets the XactContents
		/// </summary>
		public void ResetXactContents()
		{
			// Is28 is checked before anything else. No table and no file is touched, and the
			// refusal is both shown and logged.
			if (_connection.Is28)
			{
				WriteOutput("Not supported for Jalterel v28.  Use \"Remove XactContents Database\" from the Jalterel Services menu.");
				SessionLog.AddSessionAction("Reset XactContents", "Not supported for Jalterel v28.  Use \"Remove XactContents Database\" from the Jalterel Services menu.");
				return;
			}

			string[] sqlStrings;
			string[] echoStrings;
			
			// When Is253OrAbove is true, the MILSearch folder on disk is removed before any SQL
			// runs. If that fails, the database is left unchanged and the reason is shown but not
			// logged.
			if ( _connection.Is253OrAbove )
			{
				string reason;
				if (!DeleteMILSearchFolder(out reason))
				{
					WriteOutput(string.Format("MIL search folder could not be removed.  Reason: '{0}'", reason));
					return;
				}

				// Four statements: delete the MILSearchIndexName record, blank the MILLastSession
				// description, delete the MILDownloadBlocked flag, and remove smart objects in box
				// 'I' with type 71.
				sqlStrings = new string[]
				{
					"delete from global_data where [type] = 'MILSearchIndexName'",
					"update global_data set [description] = '' where [type] = 'MILLastSession'",
					"delete from instance_data where [type] = 'MILDownloadBlocked'",
					"delete from smart_objects where [box] = 'I' and [type] in (71)"
				};
				// The echo lines match the statements by index, and "." entries only mark
				// progress. An echo line without a statement at its index never prints.
				echoStrings = new string[]
					{
						"MIL Download Record Cleared\r\nClearing MIL Tables",
						".",
						".",
						".",
						"Finished Clearing MIL Data Tables"
					};
			}
			else
			{
				// In this branch MIL data lives in separate tables, each emptied with TRUNCATE
				// TABLE. All of them share one transaction, so a failure on any statement rolls
				// back the whole reset, truncates included.
				sqlStrings = new string[]
					{
						"update global_data set [description] = '' where [type] = 'MILLastSession'",
						"truncate table mil_attribute_headers",
						"truncate table mil_attribute_values",
						"truncate table mil_brand_types",
						"truncate table mil_depreciation_schedules",
						"truncate table mil_item_attributes",
						"truncate table mil_item_hierarchy",
						"truncate table mil_manufacturers",
						"truncate table mil_mstr_item_list",
						"truncate table mil_mstr_vendors",
						"truncate table mil_price_sources",
						"truncate table mil_retired_items",
						"truncate table mil_retired_item_attributes",
						"truncate table mil_store_areas",
						"truncate table mil_store_items",
						"truncate table mil_synonyms",
						"truncate table mil_vendor_stores",
						"delete from instance_data where [type] = 'MILDownloadBlocked'",
						"delete from smart_objects where [box] = 'I' and [type] in (71)"
					};
				echoStrings = new string[]
					{
						"MIL Download Record Cleared\r\nClearing MIL Tables",
						".",
						".",
						".",
						".",
						".",
						".",
						".",
						".",
						".",
						".",
						".",
						".",
						".",
						".",
						".",
						".",
						".",
						".",
						"Finished Clearing MIL Data Tables"
					};
			}

			// One log entry records the whole reset together with its transcript or rollback
			// report.
			SessionLog.AddSessionAction( "Reset XactContents", RunSQLCommands( sqlStrings, echoStrings ) );
		}

		/// <summary>
		/// Cleans up lost jobs in inbox
		/// </summary>
		public void InboxCleanup()
		{
			// InboxCleanupForm does the work. This method only shows it modally with BoxType.Inbox
			// and an empty third argument, then logs the action whatever happened in the form.
			using ( InboxCleanupForm form = new InboxCleanupForm(_connection, InboxCleanupForm.BoxType.Inbox, "") )
				form.ShowDialog();

			SessionLog.AddSessionAction( "Inbox Cleanup" );
		}

		public void OutboxCleanup()
		{
			// Same flow as InboxCleanup, with BoxType.Outbox.
			using ( InboxCleanupForm form = new InboxCleanupForm(_connection, InboxCleanupForm.BoxType.Outbox, "") )
				form.ShowDialog();

			SessionLog.AddSessionAction( "Outbox Cleanup" );
		}

		/// <summary>
		/// Deletes all smart object records and results in the DB
		/// </summary>
		public void DeleteAllSmartObjects()
		{
			// Both tables are exported to XML in the temp backup folder before the deletes. The
			// backups are written outside the transaction and stay even if the deletes roll back.
			// Their tableName.xml names let ImportTable load them back.
			WriteOutput("Backing up Smart Objects and associated files\r\n");
			BackupTable("smart_objects");
			BackupTable("smart_object_files");

			// The marker is formatted into the query as {0} and its length (5) as {2}. The {1}
			// slot gets "1=1", which matches every row.
			const string isIventoryIndicator = "Slot=";
			// Deletes status-3 inventory rows whose id follows "Slot=" in a box-I smart object's
			// properties. It must run before the truncates while those properties still exist.
			// Example: properties "A=1\tSlot=42\tB=2" (length 15). The marker is at 5, so the id
			// starts at 10. right() keeps 6 characters, "42\tB=2". Appending a tab makes the first
			// tab fall at 3, so the length is 2 and substring gives "42", which is cast to 42.
			string[] sqlStrings = new string[]
				{
					// reads the integer that follows "Slot=" up to the next tab (or the end of the properties)
					string.Format("delete from inventory where [status] = 3 and id in ({0})", 
						string.Format(
								"select cast(substring(properties, charindex('{0}', properties) + {2}, charindex(char(9), right(properties, len(properties) - charindex('{0}', properties) + 1 - {2}) + char(9)) - 1) as int) from smart_objects where {1} and [properties] like '%Slot=%' and [box] = 'I'", 
								isIventoryIndicator, 
								"1=1",
								isIventoryIndicator.Length
						)
					),
					"TRUNCATE TABLE smart_objects",
					"TRUNCATE TABLE smart_object_files"
				};
			// The echo lines follow the inventory delete and the two truncates in that order.
			string[] echoStrings = new string[]
				{
					"Finished deleting inventory items associated with smart objects",
					"Finished deleting smart objects",
					"Finished deleting smart object files"
				};

			SessionLog.AddSessionAction( "Delete All Smart Objects", RunSQLCommands( sqlStrings, echoStrings ) );
		}

		
		public void DeleteSelectEstimates(IWin32Window parent)
		{
			// Each row returned in SelectedRows is passed on by its first three entries.
			// DeleteEstimate takes these as instance, profile and name. Cancelling the dialog
			// deletes nothing.
			using ( SelectDBItem selDBItem = new SelectDBItem( _connection, "Select Estimates to delete", "Delete", "select instance, profile, name, est_type, user_code, created, modified, description, grand_total, asgn_name, xn_id from estimates", "instance", "profile", "name" ) )
			{
				if ( selDBItem.ShowDialog( parent ) == DialogResult.OK )
					foreach ( string[] estimate in selDBItem.SelectedRows )
					{
						// Each estimate is deleted in its own transaction and gets its own log
						// entry. A failure on one leaves the earlier deletions committed.
						DeleteEstimate(estimate[0], estimate[1], estimate[2]);
					}
			}
		}

		/// <summary>
		/// Deletes an estimate from the DB
		/// </summary>
		/// <param name="instance">Instance num</param>
		/// <param name="profile">Profile ID</param>
		/// <param name="name">Estimate name</param>
		private void DeleteEstimate(string instance, string profile, string name)
		{
			// All three values are compared as quote-escaped string literals, so one call removes
			// every row matching that instance, profile and name.
			string[] sqlStrings = new string[]
				{
					string.Format("delete from estimates where [instance] = '{0}' and [profile] = '{1}' and [name] = '{2}'", EscapeSqlLiteral(instance), EscapeSqlLiteral(profile), EscapeSqlLiteral(name)),
				};
			string[] echoStrings = new string[]
				{
					string.Format("Removing estimate {0}...", name),
				};

			SessionLog.AddSessionAction( "Delete Estimate", RunSQLCommands( sqlStrings, echoStrings ) );
		}

		/// <summary>
		/// Deletes any shared price lists (from MIL Workbook) from the DB
		/// </summary>
		public void DeleteSharedPLs()
		{
			// Is28 databases match shared price lists by display_name. In LIKE, _ matches any one
			// character, so '7X_%' matches names of at least three characters that start with 7X.
			if (_connection.Is28)
			{
				string[] sqlStrings = new string[]
					{
						"delete from global_data where [type] = 'PLSplitDoc'",
						"delete from smart_objects where [directory] = 'OUTBOX' and [display_name] like '7X_%'"
					};
				string[] echoStrings = new string[]
					{
						"Removing shared price lists...",
						"Finished removing shared price lists"
					};

				SessionLog.AddSessionAction( "Delete Shared PLs", RunSQLCommands( sqlStrings, echoStrings ) );
				return;
			}
			
			// When neither Is28 nor Is25 is true, the match is on an ItemName=7X entry inside
			// properties. When Is25 is true and Is28 is false, nothing runs and nothing is logged.
			if (!_connection.Is25)
			{
				string[] sqlStrings = new string[]
					{
						"delete from global_data where [type] = 'PLSplitDoc'",
						"delete from smart_objects where [directory] = 'OUTBOX' and [properties] like '%ItemName=7X_%'"
					};
				string[] echoStrings = new string[]
					{
						"Removing shared price lists...",
						"Finished removing shared price lists"
					};

				SessionLog.AddSessionAction( "Delete Shared PLs", RunSQLCommands( sqlStrings, echoStrings ) );
			}
		}

		/// <summary>
		/// Imports a table from an .xml file into a table
		/// </summary>
		public void ImportTable( IWin32Window parent )
		{
			string xmlFile;

			// Nothing happens unless Misc.GetFileName reports that a file was chosen.
			if (Misc.GetFileName(parent, null, "Choose table file to import", ".xml", out xmlFile))
			{
				// The file name without its extension, lowercased, is taken as the target table.
				// This matches the tableName.xml names that OutputTable writes, so orders.xml
				// loads into orders.
				string tableName = Path.GetFileNameWithoutExtension(xmlFile).ToLower();

				string[] tables = _connection.GetAllTables();

				bool isTablePresent = false;

				// Compares case-insensitively against every table on the connection. An unknown
				// name stops here, before any backup or truncate.
				for (int i = 0; i < tables.Length; i++)
				{
					if (tables[i].ToLower() == tableName)
					{
						isTablePresent = true;
						break;
					}
				}

				if (!isTablePresent)
				{
					WriteOutput("Table was not found in database.  Cannot import.");
					SessionLog.AddSessionAction("Import Table : Failed - table {0} not found in database", tableName);
					return;
				}

				string results = string.Format("Results for exporting table {0}", tableName);

				DataSet ds = new DataSet();
				// ReadSchema uses the schema that OutputTable embeds with WriteSchema, so column
				// types come from the file. Only the first table in the file is imported.
				ds.ReadXml( xmlFile, XmlReadMode.ReadSchema );

				WriteOutput(results);
				WriteOutput("Backing up table data...\r\n");
				// The current rows are exported before they are replaced, so they can still be
				// recovered from the temp backup folder.
				BackupTable(tableName);

				// The truncate runs in its own transaction through RunSQLCommands. Its transcript
				// ends with "Action Succeeded" only after a commit, and that ending decides
				// whether the import goes ahead.
				string truncateResult = RunSQLCommands(new string[]{string.Format("truncate table {0}", tableName)}, new string[]{string.Format("Clearing Table {0}",tableName)});
				results += truncateResult;
				if (!truncateResult.EndsWith("Action Succeeded"))
				{
					SessionLog.AddSessionAction( "Import Table", results );
					return;
				}

				// The bulk copy uses the same SqlConnection, which RunSQLCommands has closed
				// again. It is opened here only for the copy and closed on both the success and
				// the error path.
				using (SqlBulkCopy sqlImport = new SqlBulkCopy(_connection.Connection))
				{
					// The destination is always in the dbo schema.
					sqlImport.DestinationTableName = "dbo." + tableName;
					try
					{
						_connection.Connection.Open();
						sqlImport.WriteToServer(ds.Tables[0]);
						_connection.Connection.Close();
					}
					catch (Exception ex)
					{
						if (_connection.Connection.State == System.Data.ConnectionState.Open)
							_connection.Connection.Close();
						// If the copy fails after the truncate, the table is left empty. The rows
						// it held are in the backup written above.
						results += string.Format("\r\nImport failed: {0}", ex.Message);
						MessageBox.Show(ex.Message);
					}
					sqlImport.Close();
				}
				SessionLog.AddSessionAction( "Import Table", results );
			}
		}

		/// <summary>
		/// Exports a table to xml
		/// </summary>
		/// <param name="tableName"></param>
		/// <param name="outputPath"></param>
		/// <param name="sessionAction"></param>
		private void OutputTable(string tableName, string outputPath, string sessionAction)
		{
			// The target is tableName.xml in outputPath. An older file with that name is renamed,
			// never overwritten.
			string xmlOutputFile = Path.Combine(outputPath, tableName + ".xml");

			string results = string.Format( "Results for exporting table {0}", tableName );
			WriteOutput(results);

			if (File.Exists(xmlOutputFile))
			{
				// Takes the first free numbered name. Example: with orders.xml and orders1.xml
				// present, counter 1 is taken and counter becomes 2, so orders.xml moves to
				// orders2.xml and a new orders.xml is written.
				int counter = 1;

				string newName = Path.Combine( outputPath, string.Format("{0}{1}.xml", tableName, counter) );

				while (File.Exists(newName))
				{
					newName = Path.Combine( outputPath, string.Format("{0}{1}.xml", tableName, ++counter) );
				}

				File.Move(xmlOutputFile, newName);
				string temp = string.Format("Existing table file {0} copied to {1}\r\n", xmlOutputFile, newName);
				results += temp;
				WriteOutput(temp);
			}

			// Fill opens the connection if it is closed and closes it again afterwards. The rows
			// go into a DataTable named after the table, and WriteSchema embeds the schema that
			// ImportTable reads back.
			SqlDataAdapter da = new SqlDataAdapter( string.Format("SELECT * from {0}",tableName), _connection.Connection );
			DataSet ds = new DataSet();
			da.Fill(ds, tableName);
			ds.WriteXml(xmlOutputFile, XmlWriteMode.WriteSchema );
			SessionLog.AddSessionAction( sessionAction, results );
		}

		/// <summary>
		/// Exports a table to xml
		/// </summary>
		public void ExportTable( IWin32Window parent )
		{
			// OutputTable runs only when the dialog closes with OK, using the table and folder
			// chosen in it. The dialog is not disposed here.
			ExportTable expTable = new ExportTable(_connection);

			if (expTable.ShowDialog(parent) == DialogResult.OK)
			{
				OutputTable(expTable.SelectedTable, expTable.OutputPath, "Export Table");
			}
		}

		/// <summary>
		/// Exports a backup of a table to an .xml file in the Garronia temp directory, renaming any previous
		/// backup with the same name
		/// </summary>
		/// <param name="tableName">Name of table to be exported</param>
		internal void BackupTable( string tableName )
		{
			// Backups go to %TEMP%\GarroNia, which is created on first use. Repeated backups of
			// the same table pile up as numbered files.
			string outputPath = Path.Combine(Path.GetTempPath(), "GarroNia");

			// GetTempPath depends on the current user, so backups made under different accounts
			// end up in different folders.
			if (!Directory.Exists(outputPath))
			{
				Directory.CreateDirectory(outputPath);
			}

			OutputTable(tableName, outputPath, "Backup Table");
		}
		#endregion

		/// <summary>
		/// Calls the file validation
		/// </summary>
		/// <param name="parent">reference to parent dialog</param>
		public void FileValidator(IWin32Window parent)
		{
			// Compare mode checks against the CORE file in the connection's Software folder. The
			// results are read only after the modal dialog closes, then shown and logged.
			FVOpts opts = new FVOpts();
			opts.Compare = true;
			opts.CompFile = Path.Combine(_connection.Software, "CORE");

			using ( FileValidator fv = new FileValidator() )
			{
				fv.Init(opts);
				fv.ShowDialog(parent);

				string results = fv.GetResults();
				WriteOutput(results);
				SessionLog.AddSessionAction( "File Validator", results );
			}
		}

		#region DBService functions

		/// <summary>
		/// Attaches a detached database
		/// </summary>
		/// <param name="dbFile">*.mdf file to be attached</param>
		/// <param name="dbLogFile">*.ldf file to be attached</param>
		/// <param name="serverName">server name</param>
		/// <param name="dbName">new database name</param>
		public void AttachDatabase(string dbFile, string dbLogFile, string serverName, string dbName)
		{
			// Both files must exist as seen from this machine. Each missing file gets its own
			// message, then one failure entry is logged and nothing runs.
			if (!File.Exists(dbFile) || !File.Exists(dbLogFile))
			{
				if (!File.Exists(dbFile))
				{
					WriteOutput( "Selected database file not found\r\n");
				}
				if (!File.Exists(dbLogFile))
				{
					WriteOutput( "Selected database log file not found\r\n" );
				}
				SessionLog.AddSessionAction( "Attach Database : Failed - Selected files not found" );
				return;
			}
			// Double quotes are removed first so the -Q value stays one quoted string, then single
			// quotes are doubled so each value stays inside its T-SQL literal. Doing it in this
			// order keeps both escapes intact.
			string[] runCommandLines =
				{
					GetPathForSQLTools(),
					string.Format("osql -S\"{0}\" -E -Q \"exec sp_attach_db '{1}', '{2}', '{3}'\"", EscapeCommandArgument(serverName), EscapeSqlLiteral(EscapeCommandArgument(dbName)), EscapeSqlLiteral(EscapeCommandArgument(dbFile)), EscapeSqlLiteral(EscapeCommandArgument(dbLogFile)))
				};
			WriteOutput("Attaching Database...");
			SessionLog.AddSessionAction( "Attach Database", RunBatchCommands( runCommandLines ) );
			WriteOutput("Database file operation complete");
		}

		/// <summary>
		/// Attaches a single file detached database
		/// </summary>
		/// <param name="dbFile">*.mdf file to be attached</param>
		/// <param name="serverName">server name</param>
		/// <param name="dbName">new database name</param>
		public void AttachSingleFileDatabase(string dbFile, string serverName, string dbName)
		{
			// Only the .mdf file is checked; sp_attach_single_file_db attaches a database from its
			// data file alone.
			if (!File.Exists(dbFile))
			{
				WriteOutput( "Selected database file not found\r\n" );
				SessionLog.AddSessionAction( "Attach Single File Database : Failed - Database file not found" );
				return;
			}
			// Escaped the same way as AttachDatabase: quotes stripped for cmd, then single quotes
			// doubled for T-SQL.
			string[] runCommandLines =
				{
					GetPathForSQLTools(),
					string.Format("osql -S\"{0}\" -E -Q \"exec sp_attach_single_file_db '{1}', '{2}'\"", EscapeCommandArgument(serverName), EscapeSqlLiteral(EscapeCommandArgument(dbName)), EscapeSqlLiteral(EscapeCommandArgument(dbFile)))
				};
			WriteOutput("Attaching Database...");
			SessionLog.AddSessionAction( "Attach Single File Database", RunBatchCommands( runCommandLines ) );
			WriteOutput("Database file operation complete");
		}

		/// <summary>
		/// Detaches the specified DB
		/// </summary>
		/// <param name="serverName">server name</param>
		/// <param name="dbName">database name</param>
		public void DetachDatabase(string serverName, string dbName)
		{
			// The 'true' passed to sp_detach_db is its skip-checks argument, so statistics are not
			// updated before the detach.
			string[] runCommandLines =
				{
					GetPathForSQLTools(),
					string.Format("osql -S\"{0}\" -E -Q \"exec sp_detach_db '{1}', 'true'\"", EscapeCommandArgument(serverName), EscapeSqlLiteral(EscapeCommandArgument(dbName)))
				};
			WriteOutput("Detaching Database...");
			SessionLog.AddSessionAction( "Detach Database", RunBatchCommands( runCommandLines ) );
			WriteOutput("Database file operation complete");

		}

		/// <summary>
		/// Pairs a path with the exclusive stream CanDeleteFolder opened on it, so the caller can
		/// close each stream just before deleting that file.
		/// </summary>
		private class FileAndStream
		{
			public readonly string Filename;
			public readonly FileStream Stream;
			public FileAndStream( string filename, FileStream stream )
			{
				Filename = filename;
				Stream = stream;
			}
		}

		/// <summary>
		/// Opens every file under path, subfolders included, for read-write with FileShare.None; an
		/// open fails if another handle is open. On success the streams stay open in lockedFiles
		/// and the caller must close them. On the first failure, every stream opened so far is
		/// closed, reason gets the exception message, and false is returned.
		/// </summary>
		private static bool CanDeleteFolder( string path, ArrayList lockedFiles, out string reason )
		{
			foreach ( string filename in Directory.GetFiles( path, "*.*", SearchOption.AllDirectories ) )
			{
				try
				{
					FileStream stream = File.Open( filename, FileMode.Open, FileAccess.ReadWrite, FileShare.None );
					lockedFiles.Add( new FileAndStream(filename, stream ) );
				}
				catch ( Exception e )
				{
					foreach ( FileAndStream item in lockedFiles )
					{
						item.Stream.Close();
						item.Stream.Dispose();
					}

					reason = e.Message;
					return false;
				}
			}

			reason = null;
			return true;
		}

		/// <summary>
		/// Deletes the MILSearch folder
		/// </summary>
		/// <param name="reason">Failure reason (null on success)</param>
		/// <returns>true if the folder was successfully deleted</returns>
		private bool DeleteMILSearchFolder(out string reason)
		{
			// The folder is ixrerio\data\MILSearch under the connection's Location. If it does not
			// exist the method succeeds, with nothing to delete and nothing logged.
			string milSearchPath = Path.Combine( _connection.Location, @"ixrerio\data\MILSearch" );

			try
			{
				if ( Directory.Exists( milSearchPath ) )
				{
					ArrayList lockedFiles = new ArrayList();
					if ( !CanDeleteFolder( milSearchPath, lockedFiles, out reason ) )
						return false;

					// Each held stream is closed just before its file is deleted, so files are
					// released one at a time.
					foreach ( FileAndStream item in lockedFiles )
					{
						item.Stream.Close();
						item.Stream.Dispose();
						File.Delete( item.Filename );
					}
					
					// The recursive delete then removes the emptied folder tree. An exception here
					// or in the steps above is turned into reason with a false result instead of
					// being thrown.
					Directory.Delete( milSearchPath, true );
					SessionLog.AddSessionAction( "MILSearch folder removed" );
				}
			}
			catch ( Exception e )
			{
				reason = e.Message;
				return false;
			}

			reason = null;
			return true;
		}

		/// <summary>
		/// Drops a database completely
		/// </summary>
		/// <param name="serverName">server name</param>
		/// <param name="dbName">database to be dropped</param>
		public void DropDatabase(string serverName, string dbName)
		{
			// The name sits inside square brackets, so after double quotes are stripped,
			// EscapeSqlIdentifier doubles any ] in it.
			string[] runCommandLines =
				{
					GetPathForSQLTools(), 
					string.Format("osql -S\"{0}\" -E -Q \"drop database [{1}]\"", EscapeCommandArgument(serverName), EscapeSqlIdentifier(EscapeCommandArgument(dbName)))
				};
			WriteOutput("Dropping Database...");
			SessionLog.AddSessionAction( "Drop Database", RunBatchCommands( runCommandLines ) );
			WriteOutput("Drop Database operation complete");
		}

		/// <summary>
		/// Displays a list of databases on the server
		/// </summary>
		/// <param name="serverName"></param>
		public void GetDBList (string serverName)
		{
			// -w 400 widens osql's output lines and -h-1 turns off column headers, so each
			// database prints as a single row.
			string[] runCommandLines =
				{ 
					GetPathForSQLTools(), 
					string.Format("osql -w 400 -h-1 -S\"{0}\" -E -Q \"exec sp_databases\"", EscapeCommandArgument(serverName)) 
				};
			WriteOutput("Generating database List...");
			SessionLog.AddSessionAction( "Database List", RunBatchCommands( runCommandLines ) );
			WriteOutput("Database List complete");
		}
		#endregion
		
		#region estimate tools

		/// <summary>
		/// Move estimate archives to data transfer folder
		/// </summary>
		public void EstimateToDT()
		{
			// The dialog gets this instance and the last folders used. Whatever paths it holds on
			// close are kept for next time, whether or not it was cancelled.
			using ( EstimateToDT et = new EstimateToDT( _connection, this) )
			{
				et.DataTransferPath = _dataTransferPath;
				et.EstimatesPath = _estimatesPath;
				et.ShowDialog();

				_dataTransferPath = et.DataTransferPath;
				_estimatesPath = et.EstimatesPath;
			}
		}
		#endregion
		#region connection tools

		public void FixDualLicenseProfile()
		{
			// Deletes every LiveProfileVersions row in shared_instance_data in one transaction.
			string[] sqlStrings = new string[]
				{
					"delete from shared_instance_data where type = 'LiveProfileVersions'"
				};
			string[] echoStrings = new string[]
				{
					"Multiple Version Install profiles fixed",
				};

			SessionLog.AddSessionAction( "Fix Live Versions", RunSQLCommands( sqlStrings, echoStrings ) );
		}

		/// <summary>
		/// Calls Jalterel to do forced Net Connect command
		/// </summary>
		/// <param name="corePath">Path to Jalterel root</param>
		public void ForcedXactNetConnect(string corePath)
		{
			// Checked first so that cd /d never runs against a missing folder; x.exe -connect is
			// then run from corePath.
			if (!Directory.Exists(corePath))
			{
				WriteOutput( "Unable to locate Jalterel software path.  Action failed." );
				SessionLog.AddSessionAction( "Forced XactNet Connect : Failed - Software path not found" );
				return;
			}
			string[] runCommandLines =
				{
					string.Format("cd /d {0}",corePath), 
					"x.exe -connect"
				};
			WriteOutput("Opening connection to XactNet...");
			SessionLog.AddSessionAction( "Forced XactNet Connect", RunBatchCommands( runCommandLines ) );
			// Printed once the cmd process has ended and its output has been read.
			WriteOutput("Connection to XactNet is closed");
		}

		/// <summary>
		/// Reinstalls SQL Express to a new location on drive
		/// </summary>
		/// <param name="batchFilePath">path to XE install batch file</param>
		/// <param name="newInstallPath">new location for new database structure</param>
		public void RedirectSQLExpressInstall(string batchFilePath, string newInstallPath)
		{
			// The working folder is the batch file's own folder. Only the batch file's first line
			// is used, with INSTALLSQLDIR added as a quoted property. Example: "setup.exe /qb"
			// becomes setup.exe /qb INSTALLSQLDIR="D:\Data".
			FileInfo fi = new FileInfo(batchFilePath);
			string workingDir = fi.DirectoryName;
			string installCmd = GetInstallCommand(batchFilePath);
			installCmd += String.Format(" INSTALLSQLDIR=\"{0}\"", newInstallPath);
			string[] runCommandLines =
				{
					string.Format("cd /d {0}",workingDir), 
					installCmd
				};
			SessionLog.AddSessionAction( "Redirect SQL Express Install", RunBatchCommands( runCommandLines ) );
		}

		/// <summary>
		/// Restarts the SQL Express service
		/// </summary>
		public void RestartSqlExpressService()
		{
			// cmd runs these lines in order, so start is issued only after NET stop returns, and
			// the echo lines mark each step in the output.
			string[] runCommandLines =
				{
					"NET stop MSSQL$FENDANEX",
					"Echo Server Stopped",
					"NET start MSSQL$FENDANEX",
					"Echo Server Restarted"
				};
			SessionLog.AddSessionAction( "Restart SQL Express Service", RunBatchCommands( runCommandLines ) );
		}
		/// <summary>
		/// Restarts the MSDE service
		/// </summary>
		public void RestartMSDEService()
		{
			// Same stop and start sequence for the MSSQLSERVER service. It is logged under the
			// same action name as RestartSqlExpressService.
			string[] runCommandLines =
				{
					"NET stop MSSQLSERVER",
					"Echo Server Stopped",
					"NET start MSSQLSERVER",
					"Echo Server Restarted"
				};
			SessionLog.AddSessionAction( "Restart SQL Express Service", RunBatchCommands( runCommandLines ) );
		}

		/// <summary>
		/// Displays the installation's key code, address and port settings
		/// </summary>
		public void GetInstallationInfo()
		{
			// The connection is opened here without a state check and closed in finally. A query
			// error is written into the report instead of being thrown.
			StringBuilder response = new StringBuilder();

			_connection.Connection.Open();
			
			try
			{
				// Matches keys containing CD Key, Address or Port in any file and section, so one
				// key can show up several times.
				string sqlStr = "SELECT i.section, i.[key], i.value FROM ini_files i WHERE i.[key] LIKE '%CD Key%' OR i.[key] LIKE '%Address%' OR i.[key] LIKE '%Port%'";
				
				SqlCommand sqlCmd = new SqlCommand( sqlStr, _connection.Connection );
				
				DataTable dt = new DataTable("Data");
				SqlDataAdapter da = new SqlDataAdapter(sqlCmd);

				da.Fill(dt);

				response.Append( "Section\t\tKey\t\tValue\r\n" );
				// A line of 75 underscores separates the blocks of the report.
				response.Append( '_', 75 );
				response.Append( "\r\n\r\n" );

				foreach (DataRow dr in dt.Rows)
				{
					response.AppendFormat( "{0}\t\t{1}:\t\t{2}\r\n", dr[0], dr[1], dr[2] );
				}
				response.Append( '_', 75 );
				response.Append( "\r\n\r\n" );
			}
			catch (Exception ex)
			{
				response.AppendFormat( "Error reading data from shared database: {0}\r\n\r\n", ex.Message );
			}
			finally
			{
				if (_connection.Connection.State == System.Data.ConnectionState.Open)
					_connection.Connection.Close();
			}

			// This fixed block of addresses and port is added whether the query succeeded or
			// failed.
			response.Append( "\r\nSuggested IP Addresses for XactNet connection are:\r\n203.0.113.11\r\n203.0.113.12\r\n203.0.113.13\r\n203.0.113.14\r\n203.0.113.15\r\n203.0.113.16\r\n\r\nSuggested port is 18710\r\n" );
			response.Append( '_', 75 );
			response.Append( "\r\n\r\n" );
			WriteOutput(response.ToString());
			// The log entry puts the query text in front of the report.
			SessionLog.AddSessionAction( "Get Installation Info", "SELECT i.section, i.[key], i.value FROM ini_files i WHERE i.[key] LIKE '%CD Key%' OR i.[key] LIKE '%Address%' OR i.[key] LIKE '%Port%'\r\n" + response );
		}

		/// <summary>
		/// Reads the key code, address and connection type from the User section of instance 0's
		/// xcentral.ini through sharedConnection. A key with no row leaves its out value null. Keys
		/// are matched case-insensitively, and a later duplicate overwrites an earlier one. An
		/// error returns false with the exception message, and only a successful read is logged.
		/// </summary>
		private static bool GetConnectionInfo(DBConnection sharedConnection, out string cdKey, out string xactNetAddress, out string connect, out string reason)
		{
			cdKey = null;
			xactNetAddress = null;
			connect = null;

			string sqlStr = String.Format( "SELECT i.[key], i.[value] FROM [ini_files] i WHERE i.[instance] = 0 AND i.[file] = 'xcentral.ini' AND i.[section] = 'User' AND i.[key] in ('{0}', '{1}', '{2}')", "CD Key", "Address", "Connect" );

			try
			{
				// Fill opens sharedConnection when it is closed and closes it again, so no
				// explicit Open is needed here.
				SqlCommand sqlCmd = new SqlCommand( sqlStr, sharedConnection.Connection );
				DataTable dt = new DataTable("Data");
				SqlDataAdapter da = new SqlDataAdapter(sqlCmd);
				da.Fill(dt);
				foreach (DataRow dr in dt.Rows)
				{
					string key = dr["key"] as string;
					string value = dr["value"] as string;
					if ( string.Compare( key, "CD Key", true ) == 0 )
					{
						cdKey = value;
					}
					else if ( string.Compare( key, "Address", true ) == 0 )
					{
						xactNetAddress = value;
					}
					else if ( string.Compare( key, "Connect", true ) == 0 )
					{
						connect = value;
					}
				}
			}
			catch ( Exception ex )
			{
				reason = ex.Message;
				return false;
			}
			
			SessionLog.AddSessionAction( "Get Installation Info", sqlStr );
			reason = null;
			return true;
		}

		/// <summary>
		/// Looks up the expiration date of the current profile with the given id in instance 0. The
		/// first row wins, and no rows leaves the date null. A column value that is not a string
		/// also gives null because of the as cast. Errors set reason and are not logged.
		/// </summary>
		private static void GetExpirationDate(int id, DBConnection sharedConnection, out string expirationDate, out string reason)
		{
			expirationDate = null;

			string sqlStr = String.Format( "SELECT i.[expiration_date] FROM [installed_profiles] i WHERE i.[instance] = 0 AND i.[current] = 'Y' AND i.[id] = '{0}'", id );

			try
			{
				SqlCommand sqlCmd = new SqlCommand( sqlStr, sharedConnection.Connection );
				DataTable dt = new DataTable("Data");
				SqlDataAdapter da = new SqlDataAdapter(sqlCmd);
				da.Fill(dt);
				foreach (DataRow dr in dt.Rows)
				{
					expirationDate = dr["expiration_date"] as string;
					break;
				}
			}
			catch ( Exception ex )
			{
				reason = ex.Message;
				return;
			}
			
			SessionLog.AddSessionAction( "Get Expiration Date", sqlStr );
			reason = null;
		}
		
		#endregion
		#region Connection Tools - InOneTransaction
		/// <summary>
		/// Resets XM to first time open by resetting InitializedUsers in global_data
		/// </summary>
		public void ResetSecurity()
		{
			// RunSQLCommand returns the row count from Fill, or -1 if the query fails. So only a
			// successful query with at least one InitializedUsers row takes the first branch; a
			// failed query leads to truncating users.
			bool isInitialized = RunSQLCommand("select * from global_data where type = 'InitializedUsers'") > 0;
			string[] sqlStrings;
			string[] echoStrings;

			if (isInitialized)
			{
				sqlStrings = new string[]
					{
						"delete from global_data where type = 'InitializedUsers'",
					};
				echoStrings = new string[]
					{
						"InitializedUsers cleared",
					};

			}
			else
			{
				sqlStrings = new string[]
					{
						"TRUNCATE TABLE users",
					};
				echoStrings = new string[]
					{
						"Users table reset",
					};
			}
			SessionLog.AddSessionAction( "Reset Security", RunSQLCommands( sqlStrings, echoStrings ) );
		}

		/// <summary>
		/// Reads the InstanceSettings document, and when its root carries sysModified, asks for
		/// confirmation while showing the lock reason and licence details. On Yes it restamps
		/// sysModified, removes the lock attributes and writes the repacked document back. The
		/// primary connection is opened if closed and always closed in finally.
		/// </summary>
		public void ResetLastModifiedDate(DBConnection sharedConnection, IWin32Window parent)
		{
			////////////////////////////
			// read the value from the instance_data table
			////////////////////////////
			string sqlStr = String.Format(
				"SELECT data FROM instance_data WHERE code = '' AND type = 'InstanceSettings'" );

			if ( _connection.Connection.State != System.Data.ConnectionState.Open )
			{
				_connection.Connection.Open();
			}

			try
			{
				SqlCommand sqlCmd = new SqlCommand( sqlStr, _connection.Connection );
				DataTable dt = new DataTable( "Data" );
				SqlDataAdapter da = new SqlDataAdapter( sqlCmd );

				int rowsReturned = da.Fill( dt );
				// Exactly one row is required. Zero rows or several rows end the method without
				// any change.
				if ( rowsReturned != 1 || dt.Rows.Count == 0 )
				{
					WriteOutput( "Reset system datetime conflict - can't get the data from the selected profile\r\n" );
					SessionLog.AddSessionAction( "Reset system datetime conflict", "can't get the data from the selected profile" );
					return;
				}

				DataRow dr = dt.Rows[0];
				try
				{
					XactZip zip = new XactZip();
					string reason;
					// The data column must be a byte array; any other type throws and is reported
					// by the inner catch as a failed reset.
					if ( !zip.Load( (byte[]) dr[0], out reason ) )
					{
						WriteOutput( "Reset system datetime conflict - load data failed\r\n" );
						SessionLog.AddSessionAction( "Reset system datetime conflict", "load data failed\r\n" );
						return;
					}
					byte[] originalDoc = zip.UncompressedIfOnlyOneHeader();
					zip.Close( false ); // don't save changes

					// If the loaded data has no document bytes, the method ends with nothing
					// written, shown or logged.
					if ( null != originalDoc && 0 < originalDoc.Length )
					{
						System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
						doc.LoadXml( XactZip.ByteArrayToString( originalDoc ) );
						System.Xml.XmlNode root = doc.DocumentElement;
						// Only a root named INSTANCE_SETTINGS_DOC is handled. Any other root ends
						// the method with nothing shown or logged.
						if ( null != root && root.LocalName == "INSTANCE_SETTINGS_DOC" )
						{
							System.Xml.XmlAttributeCollection attributes = root.Attributes;
							if ( null != attributes )
							{
								System.Xml.XmlAttribute xmlAttributeSysModified = attributes.GetNamedItem( "sysModified" ) as System.Xml.XmlAttribute;
								// Without sysModified the document is reported as needing no
								// reset. With it, the operator sees the details assembled below
								// before anything changes.
								if ( null != xmlAttributeSysModified )
								{
									string customMessage = "Conflict may only be reset in certain legitimate cases.\nUse the information below to verify before continuing:";

									string cdKey;
									string xactNetAddress;
									string connect;
									// These reads go through sharedConnection while the primary
									// connection stays open. If this lookup fails, the method
									// stops and nothing is written.
									if ( !GetConnectionInfo( sharedConnection, out cdKey, out xactNetAddress, out connect, out reason ) )
									{
										WriteOutput( "Reset system datetime conflict - get connection info failed\r\n" );
										SessionLog.AddSessionAction( "Reset system datetime conflict", "get connection info failed\r\n" );
										return;
									}

									string expirationDateJalterel;
									// The caller asks for expiration dates by profile id, labelled
									// below as Jalterel and XactRemodel. If a lookup fails, its
									// date stays null and that line is left out of the prompt.
									GetExpirationDate( 1, sharedConnection, out expirationDateJalterel, out reason );
									
									string expirationDateXactRemodel;
									GetExpirationDate( 86, sharedConnection, out expirationDateXactRemodel, out reason );

									System.Xml.XmlAttribute xmlAttributeIsSysDateLocked = attributes.GetNamedItem( "sysDateLockedReason" ) as System.Xml.XmlAttribute;
									// The lock reason comes from sysDateLockedReason and shows as
									// empty when that attribute is missing. The same attribute
									// object is removed later if the reset goes ahead.
									string value = xmlAttributeIsSysDateLocked == null ? string.Empty : xmlAttributeIsSysDateLocked.Value;
									customMessage += string.Format( "\n\nLock Reason:\n{0}", value );

									customMessage += string.Format( "\n\nProduct Key Code: {0}", cdKey );
									customMessage += string.Format( "\nXactNet Address: {0}", xactNetAddress );
									customMessage += string.Format( "\nConnection Type: {0}", connect );
									if ( !string.IsNullOrEmpty( expirationDateJalterel ) )
										customMessage += string.Format( "\nJalterel Expiration Date: {0}", expirationDateJalterel );
									if ( !string.IsNullOrEmpty( expirationDateXactRemodel ) )
										customMessage += string.Format( "\nXactRemodel Expiration Date: {0}", expirationDateXactRemodel );

									customMessage += "\n\nAre you sure you want to continue with the reset?";

									// Yes is the default button. Any other answer leaves the
									// document untouched and logs nothing.
									DialogResult result = MessageBox.Show( parent, customMessage, "Reset system datetime conflict", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1 );

									if ( result == DialogResult.Yes )
									{
										////////////////////////////
										// set sysModified to current date 
										////////////////////////////
										// xml date should be:
										// "sysModified": "2004-07-21T03:53:53Z",
										string stringForDateTimeAction;
										System.Xml.XmlAttribute xmlAttributeSysModifiedBy = attributes.GetNamedItem( "sysModifiedBy" ) as System.Xml.XmlAttribute;
										// Documents that carry sysModifiedBy get a UTC stamp, in
										// which "u" gives "2004-07-21 03:53:53Z" and the space
										// becomes T. They are also marked as modified by GarroNia.
										// Other documents get local time in the "s" form, with no
										// Z.
										if ( null != xmlAttributeSysModifiedBy )
										{
											stringForDateTimeAction = System.DateTime.UtcNow.ToString( "u" ).Replace( " ", "T" );
											xmlAttributeSysModifiedBy.Value = "GarroNia";
										}
										else
										{
											stringForDateTimeAction = System.DateTime.Now.ToString( "s" );
										}
										xmlAttributeSysModified.Value = stringForDateTimeAction;

										////////////////////////////
										// remove the datesLocked attributes
										////////////////////////////
										System.Xml.XmlAttribute xmlAttributeIsSysDatesLocked = attributes.GetNamedItem( "isSysDateLocked" ) as System.Xml.XmlAttribute;
										// isSysDateLocked and sysDateLockedReason are each removed
										// only if present, so a document missing one of them is
										// still updated.
										if ( null != xmlAttributeIsSysDatesLocked )
										{
											attributes.Remove( xmlAttributeIsSysDatesLocked );
										}
										if ( null != xmlAttributeIsSysDateLocked )
										{
											attributes.Remove( xmlAttributeIsSysDateLocked );
										}

										////////////////////////////
										// save the updated doc back to the DB
										////////////////////////////
										XactZip zip2 = new XactZip();
										// The edited XML is packed as a single entry named
										// XACTDOC.XML and saved to bytes, the same single-entry
										// form read above.
										zip2.AddFile( "XACTDOC.XML", XactZip.StringToByteArray( doc.OuterXml ) );
										byte[] newDoc;
										zip2.SaveToByteArray( false, out newDoc );
										zip2.Close( false );

										// The packed document is passed as a VarBinary parameter
										// sized to its exact length instead of being written into
										// the statement text.
										System.Data.SqlClient.SqlParameter param = new System.Data.SqlClient.SqlParameter( "@P0", System.Data.SqlDbType.VarBinary );
										param.Value = newDoc;
										param.Size = newDoc.Length;

										// Rewrites instance 0's InstanceSettings row with an empty
										// code and also blanks its description. It runs on the
										// primary connection, which is still open from the read.
										sqlStr = String.Format( "UPDATE instance_data SET code='',description='',data=@P0 WHERE instance=0 AND type='InstanceSettings' AND code=''" );
										try
										{
											sqlCmd = new SqlCommand( sqlStr, _connection.Connection );
											sqlCmd.Parameters.Add( param );
											sqlCmd.ExecuteNonQuery();
										}
										catch
										{
											WriteOutput( "Reset system datetime conflict - date reset failed\r\n" );
											SessionLog.AddSessionAction( "Reset system datetime conflict", "date reset failed" );
											return;
										}

										WriteOutput( "Reset system datetime conflict - date reset successfully\r\n" );
										SessionLog.AddSessionAction( "Reset system datetime conflict", "date reset successfully" );
									}
								}
								else
								{
									WriteOutput( "Reset system datetime conflict - no need to reset\r\n" );
									SessionLog.AddSessionAction( "Reset system datetime conflict", "no need to reset" );
								}
							}
						}
					}
				}
				catch
				{
					WriteOutput( "Reset system datetime conflict - date reset failed\r\n" );
					SessionLog.AddSessionAction( "Reset system datetime conflict", "date reset failed" );
				}
			}
			catch
			{
				WriteOutput( "Reset system datetime conflict - date reset failed\r\n" );
				SessionLog.AddSessionAction( "Reset system datetime conflict", "date reset failed" );
			}
			finally
			{
				if ( _connection.Connection.State == System.Data.ConnectionState.Open )
				{
					_connection.Connection.Close();
				}
			}
		}

		/// <summary>
		/// Sets last_connection to the current UTC time in every config row whose version has a
		/// major number above 26, then recomputes XD_CRC and stores the repacked document. Each row
		/// adds one line to the report, which finally shows and logs even after an error.
		/// </summary>
		public void ResetLastConnectionDate()
		{
			////////////////////////////
			// read the value from the config table
			////////////////////////////
			string sqlStr = String.Format(
				"SELECT doc, version FROM config WHERE instance='0'" );

			if ( _connection.Connection.State != System.Data.ConnectionState.Open )
			{
				_connection.Connection.Open();
			}

			string resetResults = string.Empty;

			try
			{
				SqlCommand sqlCmd = new SqlCommand( sqlStr, _connection.Connection );
				DataTable dt = new DataTable( "Data" );
				SqlDataAdapter da = new SqlDataAdapter( sqlCmd );

				int rowsReturned = da.Fill( dt );
				// An empty table ends early. finally still runs, so a report with no detail lines
				// is also shown and logged.
				if ( rowsReturned == 0 || dt.Rows.Count == 0 )
				{
					WriteOutput( "Reset last connection date - no configurations to reset\r\n" );
					SessionLog.AddSessionAction( "Reset last connection date", "no configurations to reset" );
					return;
				}

				foreach ( DataRow dr in dt.Rows )
				{
					// A row with no version gets a failure line without a name and is skipped.
					if ( DBNull.Value == dr[1] || null == dr[1] )
					{
						resetResults += "load data failed for unknown version\r\n";
						continue;
					}
					bool success = false;
					string version = dr[1].ToString();
					// The major number is the text before the first dot. Example: "28.1" gives
					// index 2 and 28, which passes. "26.5" gives 26 and is reported as failed.
					// "28" has no dot, so index is -1 and it fails as well.
					int index = version.IndexOf('.');
					int iVersion;
					if (   index > 0
						&& int.TryParse( version.Substring(0,index), out iVersion )
						&& iVersion > 26 )
					{
						try
						{
							XactZip zip = new XactZip();
							string reason;
							if ( zip.Load( (byte[]) dr[0], out reason ) )
							{
								// Rows with no document bytes, or whose root is not CONFIG, fall
								// through with success still false.
								byte[] config = zip.UncompressedIfOnlyOneHeader();
								zip.Close( false ); // don't save changes

								if ( null != config && 0 < config.Length )
								{
									System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
									doc.LoadXml( XactZip.ByteArrayToString( config ) );
									System.Xml.XmlNode root = doc.DocumentElement;
									if ( null != root && root.LocalName == "CONFIG" )
									{
										System.Xml.XmlAttributeCollection attributes = root.Attributes;
										if ( null != attributes )
										{
											// UTC in sortable form with T, for example
											// 2004-07-21T03:53:53Z. last_connection is updated if
											// present and appended if not.
											string dateTimeString = System.DateTime.UtcNow.ToString( "u" ).Replace( " ", "T" );
											System.Xml.XmlAttribute xmlAttributeLastConnection = attributes.GetNamedItem( "last_connection" ) as System.Xml.XmlAttribute;
											if ( null != xmlAttributeLastConnection )
											{
												xmlAttributeLastConnection.Value = dateTimeString;
											}
											else
											{
												xmlAttributeLastConnection = doc.CreateAttribute( "last_connection" );
												xmlAttributeLastConnection.Value = dateTimeString;
												attributes.Append( xmlAttributeLastConnection );
											}

											// remove the CRC value so we can recalc it
											System.Xml.XmlAttribute xmlAttributeXdCrc = attributes.GetNamedItem( "XD_CRC" ) as System.Xml.XmlAttribute;
											if ( null != xmlAttributeXdCrc )
												attributes.Remove( xmlAttributeXdCrc );

											Document document = new Document();
											// The serialized XML is parsed into a Document, and
											// HeadElement.GetCRC gives the unsigned checksum
											// stored as decimal text.
											document.ReadFromBuffer( XactZip.StringToByteArray( doc.OuterXml ) );
											uint crc = document.HeadElement.GetCRC();
											xmlAttributeXdCrc = doc.CreateAttribute( "XD_CRC" );
											xmlAttributeXdCrc.Value = crc.ToString();
											attributes.Append( xmlAttributeXdCrc );

											////////////////////////////
											// save the updated doc back to the DB
											////////////////////////////
											XactZip zip2 = new XactZip();
											zip2.AddFile( "XACTDOC.XML", XactZip.StringToByteArray( doc.OuterXml ) );
											byte[] newConfig;
											zip2.SaveToByteArray( false, out newConfig );
											zip2.Close( false ); // don't save changes

											System.Data.SqlClient.SqlParameter param = new System.Data.SqlClient.SqlParameter( "@P0", System.Data.SqlDbType.VarBinary );
											param.Value = newConfig;
											param.Size = newConfig.Length;

											// Each row is written back by its own version through
											// parameters, so only that configuration row changes.
											sqlStr = "UPDATE config SET doc=@P0 WHERE instance=0 AND version=@P1";
											try
											{
												sqlCmd = new System.Data.SqlClient.SqlCommand( sqlStr, _connection.Connection );
												sqlCmd.Parameters.Add( param );
												sqlCmd.Parameters.AddWithValue( "@P1", version );
												sqlCmd.ExecuteNonQuery();
												resetResults += string.Format( "last connection date reset succeeded for {0}\r\n", version );
												success = true;
											}
											catch
											{
											}
										}
									}
								}
							}
						}
						catch
						{
						}
					}

					// success stays false when any step above stops early or throws, since those
					// exceptions are swallowed. So each row with a version adds exactly one
					// succeeded or failed line.
					if ( !success )
						resetResults += string.Format( "last connection date reset failed for {0}\r\n", version );

				}
			}
			catch
			{
				// An error outside the per-row handling, such as in the query itself, adds one
				// general failure line.
				resetResults += "last connection date reset failed\r\n";
			}
			finally
			{
				if ( _connection.Connection.State == System.Data.ConnectionState.Open )
				{
					_connection.Connection.Close();
				}
				WriteOutput( "Reset last connection date -\r\n" + resetResults );
				SessionLog.AddSessionAction( "Reset last connection date", resetResults );
			}
		}
		
		/// <summary>
		/// Has Jalterel return its licenses
		/// </summary>
		public bool ReturnLicenses()
		{
			// Needs a core folder inside the connection's Software path. Returns false without
			// running anything when it is missing, and true once x.exe has run, whatever it
			// printed.
			string xactDir = Path.Combine( _connection.Software, "core" );
			if ( !Directory.Exists( xactDir ) )
			{
				WriteOutput( "Unable to locate Jalterel software path.  Cannot return licenses." );
				SessionLog.AddSessionAction( "Return Licenses : Failed - Software path not found" );
				return false;
			}
			string[] runCommandLines =
				{
					string.Format("cd /d {0}",xactDir), 
					"x.exe -return_licenses"
				};
			WriteOutput("Returning licenses...");
			SessionLog.AddSessionAction( "Return Licenses", RunBatchCommands( runCommandLines ) );
			WriteOutput("Return licenses complete.");
			return true;
		}

		public void SwitchToXATest()
		{
			// Four updates in one transaction: the IP Address and Port entries in the XactNet
			// section, then the serial number and user address cleared.
			string[] sqlStrings = new string[]
				{
					"update ini_files set value = '203.0.113.54' where [file] = 'xcentral.ini' and section = 'XactNet' and [key] = 'IP Address'",
					"update ini_files set value = '9730' where [file] = 'xcentral.ini' and section = 'XactNet' and [key] = 'Port'",
					"update ini_files set value = '' where [file] = 'xcentral.ini' and section = 'Install' and [key] = 'Serial Number'",
					"update ini_files set value = '' where [file] = 'xcentral.ini' and section = 'User' and [key] = 'Address'"
				};
			string[] echoStrings = new string[]
				{
					"Updating IPs...",
					"Updating port...",
					"Clearing registration info...",
					"Finished switching to XA Test"
				};

			SessionLog.AddSessionAction( "Switch to XA Test", RunSQLCommands( sqlStrings, echoStrings ) );
		}

		public void SwitchToXAProd()
		{
			// Same steps as SwitchToXATest, with the production port and a single comma-separated
			// string of addresses.
			string[] sqlStrings = new string[]
				{
					"update ini_files set value = '203.0.113.11,203.0.113.12,203.0.113.13,203.0.113.14,203.0.113.15,203.0.113.16' where [file] = 'xcentral.ini' and section = 'XactNet' and [key] = 'IP Address'",
					"update ini_files set value = '18710' where [file] = 'xcentral.ini' and section = 'XactNet' and [key] = 'Port'",
					"update ini_files set value = '' where [file] = 'xcentral.ini' and section = 'Install' and [key] = 'Serial Number'",
					"update ini_files set value = '' where [file] = 'xcentral.ini' and section = 'User' and [key] = 'Address'"
				};
			string[] echoStrings = new string[]
				{
					"Updating IPs...",
					"Updating port...",
					"Clearing registration info...",
					"Finished switching to XA Prod"
				};

			SessionLog.AddSessionAction( "Switch to XA Prod", RunSQLCommands( sqlStrings, echoStrings ) );
		}

		/// <summary>
		/// Pings the enterprise network
		/// </summary>
		public void TroubleshootConnectionPing()
		{
			StringBuilder response = new StringBuilder();
			WriteOutput("Testing: Ping XactNet...");
			// -l 1440 sends 1440-byte packets and -n 10 sends ten echo requests, so the test takes
			// several seconds.
			string[] runCommandLines =
				{
					"Ping comm1.vendor.example -l 1440 -n 10"
				};
			response.Append(RunBatchCommands( runCommandLines ));
			SessionLog.AddSessionAction( "Troubleshoot XactNet Connection - Ping", response.ToString() );
			WriteOutput("Finished Troubleshooting XactNet Connection - Ping\r\n");
		}

		/// <summary>
		/// Runs a trace route to the enterprise network
		/// </summary>
		public void TroubleshootConnectionTraceRT()
		{
			StringBuilder response = new StringBuilder();
			WriteOutput("Testing: traceroute...");
			// Tracert lines reach the pane through GetCmdOutput as they are read, and the full
			// text is logged.
			string[] runCommandLines =
				{
					"Tracert comm1.vendor.example"
				};
			response.Append(RunBatchCommands( runCommandLines ));
			SessionLog.AddSessionAction( "Troubleshoot XactNet Connection - TraceRT", response.ToString() );
			WriteOutput("Finished Troubleshooting XactNet Connection - TraceRT\r\n");
		}		
		#endregion

		#region Helper functions
		// Reads the install command from the first line of the batch file
		private static string GetInstallCommand(string batchFileName)
		{
			// Returns the batch file's first line, or null for an empty file. The using block
			// closes the reader on every path.
			using(StreamReader reader = new StreamReader(batchFileName))
			{
				string command = reader.ReadLine();
				reader.Close();
				return command;
			}
		}

		/// <summary>
		/// Doubles single quotes so the value stays inside a '...' T-SQL literal; for example
		/// O'Neil becomes O''Neil. Null stays null.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Doubles closing brackets for use inside [...] names, so a]b becomes a]]b. Null stays
		/// null.
		/// </summary>
		private static string EscapeSqlIdentifier(string value)
		{
			return value == null ? null : value.Replace("]", "]]");
		}

		/// <summary>
		/// Removes every double quote, so a"b becomes ab and the value cannot close a quoted cmd or
		/// osql argument early. Null stays null.
		/// </summary>
		private static string EscapeCommandArgument(string value)
		{
			return value == null ? null : value.Replace("\"", "");
		}

		/// <summary>
		/// Runs CMD.exe and feeds commands to it
		/// </summary>
		/// <param name="commands">List of strings representing commands to be run</param>
		/// <returns>String containing results from commands</returns>
		private string RunBatchCommands(string[] commands)
		{
			// Starts a hidden cmd with standard input, output and error redirected. It writes
			// every line to cmd's input and closes the input before reading anything back.
			Process myProc = new Process();
			ProcessStartInfo psi = new ProcessStartInfo("cmd");
			psi.UseShellExecute = false;
			psi.RedirectStandardInput = true;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardError = true;
			psi.CreateNoWindow = true;
			myProc.StartInfo = psi;
			myProc.Start();
			
			StreamWriter writer = myProc.StandardInput;
			StreamReader reader = myProc.StandardOutput;
			StreamReader errorReader = myProc.StandardError;
			
			// put the system folders on the path
			writer.WriteLine("set path=%SystemRoot%\\system32;%SystemRoot%;%PATH%");
			
			// Put in provided batch commands
			foreach (string cmd in commands)
			{
				writer.WriteLine(cmd);
			}

			writer.Flush();
			// Closing the input ends cmd's session after the last line. Without it, output would
			// never reach end-of-stream and the reads below would not finish.
			writer.Close();
		
			StringBuilder tempStr = new StringBuilder();
			// Standard output is read to the end first, then standard error. The returned text is
			// both combined, with errors last.
			tempStr.Append(GetCmdOutput(commands, reader));
			tempStr.Append(GetCmdErrorLines(errorReader));
			
			return tempStr.ToString();
		}

		/// <summary>
		/// Takes the output from the batch file and writes everything 
		/// except the commands, then returns everything in a string
		/// </summary>
		/// <param name="commands">List of commands written to command line batch file</param>
		/// <param name="reader">StreamReader for receiving output from the batch process</param>
		/// <returns>All output read, as a string</returns>
		private string GetCmdOutput(string[] commands, TextReader reader)
		{
			StringBuilder fullOutput = new StringBuilder();
			
			// cmd echoes a prompt with each command it reads. Lines before the first one that
			// contains commands[0] (case-insensitive) are kept in the result but not shown. If no
			// line contains it, everything is kept and nothing is shown.
			string tempStr = reader.ReadLine();			

			// the lines before the first command are kept but not shown
			while (tempStr != null)
			{
				// first command has been found, break
				if (tempStr.ToLower().IndexOf(commands[0].ToLower()) >= 0)
				{
					break;
				}
				// not found yet, so add to output without showing it
				fullOutput.AppendFormat("{0}\r\n", tempStr);
				tempStr = reader.ReadLine();
			}
			while (tempStr != null)
			{
				// look for commands in the read line, and don't show them
				bool foundCommand = false;
				// A line containing any of the command texts, such as cmd's echo of that command,
				// is kept but not shown.
				for (int i = 0; i < commands.Length; i++)
				{
					if (tempStr.ToLower().IndexOf(commands[i].ToLower())>=0)
					{
						foundCommand = true;
						break;
					}
				}
				// add to output, and show it as well as long we didn't find a command
				string temp = string.Format("{0}\r\n", tempStr);
				fullOutput.Append(temp);
				// Reading one line ahead means the last line of output is never shown, although it
				// is still returned.
				string tempStr2 = reader.ReadLine();
				if (!foundCommand && (tempStr2 != null))
				{
					WriteOutput(temp);
				}
				tempStr = tempStr2;
			}
			return fullOutput.ToString();
		}

		/// <summary>
		/// Takes the output from the batch file and returns errors as a string.
		/// </summary>
		/// <param name="reader">StreamReader for reading output from the batch file</param>
		/// <returns>Errors encountered as a string, error message preceding output</returns>
		private string GetCmdErrorLines(TextReader reader)
		{
			// The header is added only when there is at least one error line. The text, possibly
			// empty, is always passed to WriteOutput, so an empty result still adds a blank line.
			StringBuilder fullOutput = new StringBuilder();

			string tempStr = reader.ReadLine();
			if (tempStr != null)
			{
				fullOutput.Append("Errors running command:\r\n");
			}

			while (tempStr != null)
			{
				fullOutput.AppendFormat("{0}\r\n", tempStr);
				tempStr = reader.ReadLine();
			}
			WriteOutput(fullOutput.ToString());
			return fullOutput.ToString();
		}

		/// <summary>
		/// Runs multiple batch commands in a transaction against the provided connection
		/// </summary>
		/// <param name="queries">A string array of queries to run against a database</param>
		/// <param name="echoStatements">Output corresponding with the queries entered</param>
		/// <returns>string of output</returns>
		private string RunSQLCommands(string[] queries, string[] echoStatements)
		{
			// Each transaction gets its own name, "GarroNia 1", "GarroNia 2", and so on, from a
			// counter shared with RunSQLCommand. Rollback uses the same name.
			string tMsg = "GarroNia {0}";
			// The first call on a new instance uses "GarroNia 1". The counter goes up before any
			// database work, so a call that fails still uses up its number.
			string transMessage = string.Format(tMsg, _transNumber++);
			StringBuilder rtnString = new StringBuilder();
			// Open is called without a state check, so the connection must be closed on entry;
			// finally closes it again.
			_connection.Connection.Open();

			// start transaction
			SqlTransaction myTrans = _connection.Connection.BeginTransaction(transMessage);

			try
			{
				// run commands
				for (int i = 0; i < queries.Length; i++)
				{
					string query = queries[i];

					SqlCommand sqlCmd = new SqlCommand(query, _connection.Connection, myTrans);
					DataTable dt = new DataTable("Data");
					SqlDataAdapter da = new SqlDataAdapter(sqlCmd);
					// Fill runs each statement, including ones that return no rows, inside the
					// transaction. The rows it loads are discarded.
					da.Fill(dt);

					// print echo statements
					if (echoStatements.Length > i && echoStatements[i] != null)
					{
						string temp = string.Format("{0}\r\n", echoStatements[i]);
						WriteOutput(temp);
						rtnString.Append(temp);
					}
				}

				// if we got this far without an exception, commit
				myTrans.Commit();
				// Only a full commit ends the transcript with "Action Succeeded". ImportTable
				// checks for exactly this ending.
				WriteOutput("Action Succeeded");
				rtnString.Append("Action Succeeded");
			}
			catch(SqlException sqlErr)
			{
				// if we got an error, inform the message box object and roll back
				string errs = "SQL Errors Encountered\r\n";
				// The errors are numbered from 1 and their messages are joined without separators,
				// as in "1: first2: second".
				for (int i = 0; i < sqlErr.Errors.Count; i++)
				{
					errs += string.Format("{0}: {1}", i+1, sqlErr.Errors[i].Message);
				}
				errs += string.Format("\r\n\r\nRolling Back Transaction...");
				WriteOutput(errs);
				rtnString.Append(errs);

				try
				{
					// The rollback uses the transaction's name. Success adds Succeeded and a
					// failure adds its message. Exceptions that are not SqlException are not
					// caught here; they reach the caller after finally closes the connection.
					myTrans.Rollback(transMessage);
					string info = string.Format("Succeeded\r\n");
					WriteOutput(info);
					rtnString.AppendFormat( info, new object[]{} );
				}
				catch (Exception exp)
				{
					string info = string.Format("Failed: {0}\r\n", exp.Message);
					WriteOutput(info);
					rtnString.Append(info);
				}
			}
			finally
			{
				if (_connection.Connection.State == System.Data.ConnectionState.Open)
					_connection.Connection.Close();
			}

			return rtnString.ToString();
		}

		/// <summary>
		/// Runs a single batch commands in a transaction against the provided connection
		/// </summary>
		/// <param name="query">A query to run against a database</param>
		/// <returns>integer - number of rows returned by query</returns>
		private int RunSQLCommand(string query)
		{
			// Returns the number of rows Fill loaded, or -1 when the statement fails, whether or
			// not the rollback then succeeds.
			int rtnVal = -1;
			string tMsg = "GarroNia {0}";
			string transMessage = string.Format(tMsg, _transNumber++);
			_connection.Connection.Open();

			// start transaction
			SqlTransaction myTrans = _connection.Connection.BeginTransaction(transMessage);

			try
			{
				// run command
				SqlCommand sqlCmd = new SqlCommand(query, _connection.Connection, myTrans);
				DataTable dt = new DataTable("Data");
				SqlDataAdapter da = new SqlDataAdapter(sqlCmd);
				rtnVal = da.Fill(dt);

				// if we got this far without an exception, commit
				myTrans.Commit();
			}
			catch
			{
				try
				{
					myTrans.Rollback(transMessage);
				}
				catch 
				{
					return rtnVal;
				}
			}
			finally
			{
				if (_connection.Connection.State == System.Data.ConnectionState.Open)
					_connection.Connection.Close();
			}

			return rtnVal;
		}
		

		/// <summary>
		/// Writes message to the output window
		/// </summary>
		/// <param name="message">String representing message</param>
		public void WriteOutput(string message)
		{
			// make sure message ends with newline characters
			if (!message.EndsWith("\r\n"))
			{
				// Every message ends with CRLF so the trimming below can always cut at a line
				// boundary.
				message = message + "\r\n";
			}

			// handle the case where the incoming message is larger than the max length
			int maxLength = _outputTextBox.MaxLength;
			if (message.Length > maxLength)
			{
				// A message longer than the box keeps only its tail. Example: with MaxLength 10
				// and a 25-character message, the search for CRLF starts at index 15 and the text
				// after the first CRLF found is kept. The CRLF added above guarantees a match.
				int index = message.IndexOf("\r\n",message.Length - maxLength) + 2;
				message = message.Substring(index);
			}

			// if we need to make room, remove as many lines as necessary to do so
			if (_outputTextBox.TextLength + message.Length > maxLength)
			{
				// Removes whole old lines. Example: 95 characters in a 100-character box plus a
				// 10-character message is 5 over. Everything up to and including the first CRLF at
				// or after index 5 is dropped.
				int index = 
					_outputTextBox.Text.IndexOf("\r\n",(_outputTextBox.TextLength + message.Length - maxLength)) + 2;
				_outputTextBox.Text = _outputTextBox.Text.Substring(index) + message;
			}
			else
			{
				_outputTextBox.Text += message;
			}

			// scroll to bottom
			_outputTextBox.SelectionStart = _outputTextBox.TextLength;
			_outputTextBox.Refresh();
			_outputTextBox.ScrollToCaret();
		}

		/// <summary>
		/// Opens a subkey of HKEY_LOCAL_MACHINE and returns null when it does not exist. The caller
		/// owns the returned key and must close it.
		/// </summary>
		internal static RegistryKey OpenLocalMachineKey( string path, bool writable )
		{
			return Registry.LocalMachine.OpenSubKey( path, writable );
		}

		/// <summary>
		/// Builds one set path= line listing the binn folders of the SQL client tools registered
		/// for versions 80, 90 and 100, followed by %path%. Each key is closed after its SQLPath is
		/// read, and a missing key or value leaves that entry empty.
		/// </summary>
		private string GetPathForSQLTools()
		{
			string setCommand = "set path=";
			string sqlServerPath2000 = string.Empty;
			string sqlServerPath2005 = string.Empty;
			string sqlServerPath2008 = string.Empty;

			RegistryKey hklm = OpenLocalMachineKey( @"SOFTWARE\Microsoft\Microsoft SQL Server\80\Tools\ClientSetup", false );
			if (hklm!=null)
			{
				object o = hklm.GetValue("SQLPath");
				if (o != null)
				{
					sqlServerPath2000 = Path.Combine( o.ToString(), "binn");
				}
				hklm.Close();
			}

			hklm = OpenLocalMachineKey( @"SOFTWARE\Microsoft\Microsoft SQL Server\90\Tools\ClientSetup", false );
			if (hklm!=null)
			{
				object o = hklm.GetValue("SQLPath");
				if (o != null)
				{
					sqlServerPath2005 = Path.Combine( o.ToString(), "binn");
				}
				hklm.Close();
			}

			hklm = OpenLocalMachineKey( @"SOFTWARE\Microsoft\Microsoft SQL Server\100\Tools\ClientSetup", false );
			if ( hklm != null )
			{
				object o = hklm.GetValue( "SQLPath" );
				if ( o != null )
				{
					sqlServerPath2008 = Path.Combine( o.ToString(), "binn" );
				}
				hklm.Close();
			}

			// IsMSDE puts the oldest tools first, otherwise the newest come first. cmd uses the
			// first folder that holds osql. Example: only 2005 and 2008 tools, not MSDE, gives set
			// path=<2008 path>\binn;<2005 path>\binn;%path%.
			if (_connection.IsMSDE)
			{
				if (sqlServerPath2000.Length > 0)
				{
					setCommand = setCommand + sqlServerPath2000 + ";";
				}
				if (sqlServerPath2005.Length > 0)
				{
					setCommand = setCommand + sqlServerPath2005 + ";";
				}
				if ( sqlServerPath2008.Length > 0 )
				{
					setCommand = setCommand + sqlServerPath2008 + ";";
				}

			}
			else
			{
				if (sqlServerPath2008.Length > 0)
				{
					setCommand = setCommand + sqlServerPath2008 + ";";
				}
				if ( sqlServerPath2005.Length > 0 )
				{
					setCommand = setCommand + sqlServerPath2005 + ";";
				}
				if (sqlServerPath2000.Length > 0)
				{
					setCommand = setCommand + sqlServerPath2000 + ";";
				}
			}

			// cmd expands %path% when the line runs, keeping the existing search path after the
			// tool folders. With no tools registered the line is just set path=%path%.
			setCommand += "%path%";

			return setCommand;
		}

		#endregion
	}
}
