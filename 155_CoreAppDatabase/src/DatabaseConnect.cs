/*
 * Connects the application to its database, asking the user to change the setup until connection
 * and table creation succeed or the user stops. Connect runs passes that call
 * ConnectTableManagerCollection, check the existing-database policy and then call CreateTables.
 * When a pass asks for a change of setup, ChangeSetup shows a DataLocation dialog seeded by
 * GetDefaultSettings and the loop runs again. ChangeSetup writes _existingDatabase,
 * _restoredDatabase and _aborted; the next pass reads the first two, and the Aborted and
 * RestoredDatabase properties expose the results to the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


using Core.Interface.IDatabase;
using Core.Data;
using Core.Data.Res;
using Core.Db.Database;
using Core.Sys;
using Core.UI;
using static Core.UI.MessageBoxOld;

namespace Core.App.Database
{	
	using Database = Core.Db.Database.Database;
	using DriverEnum = Core.Sys.DriverEnum;

	public class DatabaseConnect
	{		
		public DatabaseConnect(string dataPath, bool remote, bool isTypicalInstall, ExistingDatabaseEnum existingDatabaseAction, IWin32Window owner, IDynamicProgress prog)
		{
			_dataPath = dataPath;
			_remote = remote;
			_isTypicalInstall = isTypicalInstall;
			_existingDatabaseAction = existingDatabaseAction;
			_owner = owner;
			_prog = prog;
		}

		public bool Aborted => _aborted;

		public bool RestoredDatabase => _restoredDatabase;
															
		/// <summary>
		/// Returns true only when one pass connects, meets the existing-database policy and creates
		/// tables. Each pass ends with a change request: Ask shows the reason and lets the user
		/// choose, Yes opens ChangeSetup, and No ends the loop. The loop continues only while
		/// ChangeSetup returns OK. With forceUI, the first pass (tries == 0) skips connecting and
		/// goes straight to the setup dialog.
		/// </summary>
		public bool Connect(ref TableManagerCollection tableManagerCollection, DatabaseSetupValues setupValues, bool forceUI)
		{
			bool ok = false;
			bool changeSetupUI = true;
			// Silent is written back to this captured value only when the loop succeeds.
			bool soSilent = ApplicationData.Silent;
			int tries = 0;

			while (!ok && changeSetupUI)
			{
				changeSetupUI = false;
				
				string reason = "";
																
				int changeSetupRequest = ConnectDataChangeAsk;

				if (forceUI && tries == 0)
				{
					changeSetupRequest = ConnectDataChangeYes;
				}
				else
				{
					ok = ConnectTableManagerCollection(tableManagerCollection, tries, out reason, out changeSetupRequest);

					// don't prompt if we need to recreate
					if (ok)
					{
						switch (_existingDatabaseAction)
						{
							case ExistingDatabaseEnum.Allowed: break;

							case ExistingDatabaseEnum.NotAllowed:
								{
									// Oracle is exempt from the NotAllowed rule. _existingDatabase
									// starts true, so under NotAllowed a successful connect before
									// any dialog has run still forces the setup dialog.
									if (_existingDatabase && tableManagerCollection.Settings.Driver != DriverEnum.Oracle)
									{
										changeSetupRequest = ConnectDataChangeYes;
										ok = false;
									}
								}
								break;

							case ExistingDatabaseEnum.Required:
								{
									if (!_existingDatabase)
									{
										changeSetupRequest = ConnectDataChangeYes;
										ok = false;
									}
								}
								break;
						}
					}

					// tables
					if (ok && !_restoredDatabase)
					{
						ok = CreateTables(tableManagerCollection, out reason, out changeSetupRequest);
					}
				}

				// format message
				if (changeSetupRequest == ConnectDataChangeAsk)
				{
					string message = RS.ERROR_TRYING_TO_LOCATE_DATA(reason);
					// Button2 makes No the default. Any other result leaves the request at Ask,
					// which is neither Yes nor No, so the loop ends.
					var stret = YesNoQuestionNoParent(message, MessageBoxDefaultButton.Button2);

					switch (stret)
					{
						case DialogResult.Yes: changeSetupRequest = ConnectDataChangeYes; break;
						case DialogResult.No: changeSetupRequest = ConnectDataChangeNo; break;
					}
				}
								
				if (changeSetupRequest == ConnectDataChangeYes)
				{									
					changeSetupUI = ChangeSetup(setupValues);
				}

				// ConnectTableManagerCollection uses this count so that missing settings open the
				// dialog without a prompt only on the first pass.
				++tries;
			}

			if (ok)
			{
				ApplicationData.Silent = soSilent;

				return true;
			}			

			return false;
		}

		/// <summary>
		/// Succeeds only if the collection connects and every table manager verifies its tables.
		/// tableName is passed by ref through each call, so the reason names whatever the last call
		/// left in it.
		/// </summary>
		bool ConnectTableManagerCollection(TableManagerCollection tableManagerCollection, int numTries, out string reason, out int changeSetup)
		{
			TableManager.ConnectFailureEnum failure;

			reason = "";
			changeSetup = ConnectDataChangeNo;

			bool ok = false;

			string tableName = "";
						
			if (tableManagerCollection.Connect(_dataPath, _remote, out failure, ref tableName))
			{			
				bool goodTables = true;
				
				foreach (ITableManager tt in tableManagerCollection.TableManagers)
				{
					var tv = (TableManager)tt;
					if (!tv.CheckAndVerifyAllTables(ref tableName))
					{
						goodTables = false;
					}
				}

				if (goodTables)
				{
					changeSetup = ConnectDataChangeNo;
					ok = true;
				}
				else
				{
					reason = RS.CDB_UI_BAD_TABLE(tableName);
				}
			}
			else
			{
				switch(failure)
				{
					case TableManager.ConnectFailureEnum.DatabaseDoesntExist: reason = RS.DATABASE_DOES_NOT_EXIST(tableName); break;
					// On the first pass, missing settings request the setup dialog directly with
					// no message. On later passes a reason is set, but the request stays No.
					case TableManager.ConnectFailureEnum.SettingsNotLoaded: if (numTries == 0) { changeSetup = ConnectDataChangeYes; } else { reason = RS.COULD_NOT_LOAD_SETTINGS(tableName); } break;
					case TableManager.ConnectFailureEnum.ServerNotConnected: reason = RS.COULD_NOT_CONNECT_TO_SERVER(tableName); break;
				}
			}

			return ok;
		}

		/// <summary>
		/// Each field comes from setupValues when that value is non-empty; otherwise a default is
		/// used. Password is always null. Server defaults to a value only for typical local
		/// installs. User defaults to Server.AdminUser only for typical local installs on the
		/// Win32Windows platform, and is empty in every other case.
		/// </summary>
		Settings GetDefaultSettings(DatabaseSetupValues setupValues)
		{
			var ret = new Settings(_dataPath, _remote);

			if (setupValues != null && !string.IsNullOrEmpty(setupValues.Driver))
			{
				ret.Driver = Settings.TextToDriver(setupValues.Driver);
			}
			else
			{
				// if user can't choose, at least force to GetAllowedDrivers
				var allowedDrivers = GetAllowedDrivers();
				// For example, a Pro build with no DebugMode flags allows only DB2, so DB2 is
				// forced.
				ret.Driver = allowedDrivers.Length == 1 ? allowedDrivers[0] : Server.GetDefaultDriver();
			}

			if (setupValues != null && !string.IsNullOrEmpty(setupValues.Server))
			{
				ret.Server = setupValues.Server;
			}
			else
			{		
				ret.Server = _isTypicalInstall && !_remote ? Server.GetDefaultServer(ret.Driver) : "";
			}

			if (setupValues != null && !string.IsNullOrEmpty(setupValues.User))
			{
				ret.User = setupValues.User;
			}
			else
			{
				ret.User = _isTypicalInstall && !_remote ? Environment.OSVersion.Platform == PlatformID.Win32Windows ? Server.AdminUser : "" : "";
			}
			ret.Password = null;

			if (setupValues != null && !string.IsNullOrEmpty(setupValues.Database))
			{
				ret.Database = setupValues.Database;
			}
			else
			{				
				bool shared = setupValues != null ? setupValues.Shared : false;
				ret.Database = Database.GetDefaultDatabaseName(shared, VersionData.IsHistoricalVersion);
			}

			if (setupValues != null && !string.IsNullOrEmpty(setupValues.Owner))
			{
				ret.Owner = setupValues.Owner;
			}
			else
			{
				ret.Owner = String.Empty;
			}

			return ret;
		}

		/// <summary>
		/// Pro builds allow DB2 and other builds allow SQLServer; DebugMode flags add SQLite, DB2
		/// or Oracle. The list order is SQLServer, SQLite, DB2, Oracle, and a driver can appear at
		/// most once.
		/// </summary>
		static DriverEnum[ ] GetAllowedDrivers()
		{
			bool allowMDB = false;
			bool allowFiles = false;
			bool allowDB2 = false;
			bool allowOracle = false;

			List<DriverEnum> ret;

			switch(BuildType.Product)
			{
				case BuildProductEnum.Pro: allowDB2 = true; break;
				default: allowMDB = true; break;
			}

			ret = new List<DriverEnum>();
			if (allowMDB)
			{
				ret.Add(DriverEnum.SQLServer);
			}
			if (allowFiles || DebugMode.AllowSQLite)
			{
				ret.Add(DriverEnum.SQLite);
			}
			if (allowDB2 || DebugMode.AllowDB2)
			{
				ret.Add(DriverEnum.DB2);
			}
			if (allowOracle || DebugMode.AllowOracle)
			{
				ret.Add(DriverEnum.Oracle);
			}
			
			return ret.ToArray();
		}
		
		/// <summary>
		/// Shows the DataLocation dialog only if it is needed and copies its outcome:
		/// _existingDatabase is the inverse of CreatedDatabase. Returns true only for OK, which
		/// tells Connect to try again.
		/// </summary>
		bool ChangeSetup(DatabaseSetupValues setupValues)
		{
			Settings defaultSettings = GetDefaultSettings(setupValues);

			DialogResult res;
			using (DataLocation dataLocation = new DataLocation())
			{
				dataLocation.Initialize(_dataPath, _remote, _isTypicalInstall, _existingDatabaseAction, defaultSettings,  setupValues, GetAllowedDrivers(), _prog);

				// typical setups never need to display the UI				
				res = dataLocation.ShowIfNeeded(_owner);

				_existingDatabase = !dataLocation.CreatedDatabase;
				_restoredDatabase = dataLocation.RestoredDatabase;
			}	
			
			// Abort and Cancel mark the run as aborted. Other results that are not OK end the loop
			// without setting this flag.
			_aborted = res == DialogResult.Abort || res == DialogResult.Cancel;

			// so that window disappears before continuing
			Application.DoEvents();

			return res == DialogResult.OK;
		}

		/// <summary>
		/// When any table fails, the result is Ask with a reason listing the failed tables and then
		/// the tables whose layout differed, one tab-indented name per line. The headings get an
		/// "s" suffix when more than one table is listed.
		/// </summary>
		static bool CreateTables(TableManagerCollection tableManagerCollection, out string reason, out int changeSetup)
		{
			changeSetup = ConnectDataChangeNo;
			reason = null;

			List<TableResult> failed = new List<TableResult>();
			List<Table> wrongLayout = new List<Table>();

			bool ok = tableManagerCollection.CreateAllTables(failed, wrongLayout, null, true, false);

			if (!ok)
			{							
				changeSetup = ConnectDataChangeAsk;

				var s = new System.Text.StringBuilder(64);

				if (failed.Count > 0)
				{					
					s.Append(RS.THE_FOLLOWING_TABLE_COULD_NOT_BE_CREATED(failed.Count > 1 ? "s" : ""));
					foreach(var tr in failed)
					{
						s.AppendFormat("\t{0}\r\n", tr.Table.GetName(NameStyleEnum.Database));
					}
				}

				if (wrongLayout.Count > 0)
				{		
					s.Append(RS.THE_FOLLOWING_TABLE_EXISTED_BUT_HAD_A_DIFFERENT_LAYOUT(wrongLayout.Count > 1 ? "s" : ""));
					foreach(var t in wrongLayout)
					{
						s.AppendFormat("\t{0}\r\n", t.GetName(NameStyleEnum.Database));
					}
				}

				reason = s.ToString();
			}

			return ok;
		}

		#region Member Data

		/// <summary>
		/// These are the change-request values passed between the helpers and Connect.
		/// </summary>
		const int ConnectDataChangeAsk = 0;
		const int ConnectDataChangeYes = 1;
		const int ConnectDataChangeNo = -1;

		readonly string _dataPath = "";
		private bool _existingDatabase = true;

		readonly bool _remote;
		readonly bool _isTypicalInstall;
		readonly ExistingDatabaseEnum _existingDatabaseAction;

		bool _restoredDatabase;
		bool _aborted;
		private readonly IWin32Window _owner;
		private readonly IDynamicProgress _prog;

		#endregion
	}
}
