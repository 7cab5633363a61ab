/*
 * Turns the XwCommandLine parameters into launch actions and reports back whether the main
 * application should start. The constructor reads the parameters into a flag set and a few string
 * settings. Run hands off to DoRun, which handles GarroNia and Reconfigure itself, runs the
 * uninstall pre-checks in DoPostServicePack, and otherwise calls LaunchSpecialRun.
 * LaunchSpecialRun connects to the tables, initializes the database, and then runs either the
 * individual actions or a progress-form sequence of backup, restore, update check, license return
 * and database drop. Outcomes come back through Result, the launchJalterel out parameter and the
 * two delete-directory properties, while a static dictionary of service-pack update states is
 * shared with the static PostAcceptSmartObject callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using Core.Busi;
using Core.Data;
using Core.Data.XactNet;
using Core.Busi.XactNet;
using Core.Busi.SmartObjects;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Core.MP.Model;
using Core.MP.XactNet.Model;
using Core.MP.XactNet.Presenter;
using Ixrerio.App.FieldApp;
using Ixrerio.Busi;
using Security = Ixrerio.Busi.Security;
using Ixrerio.Busi.DataTransfer;
using Core.UI.XactNet;
using Ixrerio.MP.Proj.Model.App;
using Ixrerio.MP.Proj.Presenter.App;
using Ixrerio.UI;
using Ixrerio.UI.DataTransfer;
using Ixrerio.UI.Setup;
using Ixrerio.UI.XactNet;
using Ixrerio.MP.Proj;
using System.Diagnostics;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Db.Tables;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Win32;

namespace Ixrerio.App.Helper
{
	public class LaunchSpecial
	{
		/// <summary>
		/// Init runs here, so the flags reflect the parameters present when the object is built,
		/// and Run can be called straight after construction.
		/// </summary>
		public LaunchSpecial() {
			Init();
		}
		/// <summary>
		/// Values held in _result. Several steps only do work while _result is NO_ERROR, so any
		/// other value makes the later steps skip.
		/// </summary>
		internal const int NO_ERROR = 0;
		public const int ERROR = -1;
		/// <summary>
		/// Set only by DoAutomatic, when smart object acceptance fails but no service-pack state
		/// has been recorded as Failed.
		/// </summary>
		internal const int WARNING = -35;
		/// <summary>
		/// Set when the user agrees to continue an uninstall with the data left in place, and by
		/// Run when a shutdown is requested.
		/// </summary>
		internal const int DONT_DELETE_DIR = 1;

		/// <summary>
		/// Filled in by DropDatabase from StandardVersionInfo. It decides whether the shared config
		/// database is dropped or only this version's shared records are removed.
		/// </summary>
		public bool IsOnlyStandardVersion {
			get;
			private set;
		}
		/// <summary>
		/// Set only by DropDatabase, on a workstation with no error; null otherwise.
		/// </summary>
		public string DeleteDataDir {
			get;
			private set;
		}
		/// <summary>
		/// Set when the uninstall should remove the local data folder: in CheckDataInUse on Ignore,
		/// in VerifyReturnLicenses for a workstation choice, and in DropDatabase on success.
		/// </summary>
		public string DeleteLocalDataDir {
			get;
			private set;
		}
		public int Result {
			get { return _result;}
		}
		/// <summary>
		/// Value-only parameters such as TransferPath or CheckBaseVersion add no flag, so a command
		/// line with only those gives false here.
		/// </summary>
		public bool IsLaunchSpecial {
			get { return (_flags != LaunchFlags.None);}
		}

		/// <summary>
		/// Read from ApplicationData on every access rather than cached.
		/// </summary>
		public static bool Uninstalling {
			get { return (ApplicationData.Uninstalling);}
		}

	/// <summary>
	/// Each member is a distinct power of two, so any combination fits in _flags. Some parameters
	/// map to differently named members: Update sets UpdateVersion, SmartUpdate sets Update, and
	/// SmartUpdateRevision sets SmartUpdate.
	/// </summary>
	[Flags]
		private enum LaunchFlags {
			None				=  0,
			TransferOut			=  1,
			TransferIn			=  2,
			ReturnLicenses		=  4,
			DropDatabase		=  8,
			SetWorkstation		= 16,
			SetTypical			= 32,
			Automatic			= 64,
			Update				= 128,
			SmartUpdate			= 256,
			UpdateVersion		= 512,
			Connect				= 1024,
			InstallNewProfiles	= 2048,
			ShowMessage			= 4096,
			CheckForUpdates		= 8192,
			Reconfigure			= 16384,
			RunLatchProtocol	= 32768,
			AcceptInbox			= 65536,
			SendOutbox			= 131072,
			GarroNia			= 262144,
		}

		/// <summary>
		/// Parsed as an integer by SmartUpdate; a non-numeric value makes SmartUpdate fail.
		/// </summary>
		string _smartUpdateRevision = string.Empty;
		/// <summary>
		/// Empty means no path was given. CheckTransferOutPath and TransferIn may fill it in later.
		/// </summary>
		string _transferPath = string.Empty;
		/// <summary>
		/// Comma-separated profile codes. Several parameters write it, so the one enumerated last
		/// wins.
		/// </summary>
		string _profiles = string.Empty;
		/// <summary>
		/// Passed on to ProfileVersionManager.CheckForUpdates as the base version.
		/// </summary>
		string _baseVersion = string.Empty;
		string _message = string.Empty;
		LaunchFlags _flags = LaunchFlags.None;
		/// <summary>
		/// Holds full paths only of files that existed when the parameters were read. When
		/// non-empty, TransferIn restores from these instead of _transferPath.
		/// </summary>
		List<string> _xfrFiles = new List<string>();
		int _result = NO_ERROR;
		/// <summary>
		/// Held open with FileShare.None from StartLock until DeInit, so no other process can open
		/// the lock file in that time.
		/// </summary>
		FileStream _lockStream = null;
		/// <summary>
		/// Non-null only after a successful TryInitialize, and cleared again by a successful
		/// DropDatabase. DeInit calls DeInitDatabase only while it is set.
		/// </summary>
		private AppDatabase _database = null;
		Security _security = null;
		/// <summary>
		/// Non-null only when the Automatic parameter was present. Null or empty turns off all the
		/// service-pack bookkeeping.
		/// </summary>
		string _spVersionIfServicePacking = null;
		/// <summary>
		/// The managers connected by CanConnect. DropDatabase uses them after the database has been
		/// initialized.
		/// </summary>
		Xm8TableManagers _xm8TMs = null;
		/// <summary>
		/// Set by CanConnect. When false, its finally block clears the flags that need installed
		/// profiles.
		/// </summary>
		bool _hasProfiles = false;



		#region "Initialization/De-initialization"
			/// <summary>
			/// Pairs a flag with the text shown in StepsForm. DoSteps switches on Flag to pick the
			/// action, so the list order is the run order.
			/// </summary>
			private class StepItem
			{
				internal readonly LaunchFlags Flag;
				internal readonly string DisplayText;

				internal StepItem(LaunchFlags flag, string displayText) {
					this.Flag = flag;
					this.DisplayText = displayText;
				}
			}

			/// <summary>
			/// Resets the fields, then ORs in one flag per recognised parameter; parameters not
			/// listed in the switch are ignored. Parameters that carry a value use only the first
			/// one and do nothing with an empty list.
			/// </summary>
			private void Init() {
				_smartUpdateRevision = string.Empty;
				_transferPath = string.Empty;
				_flags = LaunchFlags.None;
				foreach (KeyValuePair<ParameterID, List<string>> kvp in XwCommandLine.Parameters) {
					switch (kvp.Key) {
					case ParameterID.AcceptInbox:
						_flags |= LaunchFlags.AcceptInbox;
						break;
					case ParameterID.Automatic:
						_flags |= LaunchFlags.Automatic;
						break;
					case ParameterID.SendOutbox:
						_flags |= LaunchFlags.SendOutbox;
						break;
					case ParameterID.Connect:
						_flags |= LaunchFlags.Connect;
						break;
					case ParameterID.Update:
						_flags |= LaunchFlags.UpdateVersion;
						break;
					case ParameterID.TransferOut:
						_flags |= LaunchFlags.TransferOut;
						break;
					case ParameterID.TransferIn:
						_flags |= LaunchFlags.TransferIn;
						break;
					case ParameterID.ReturnLicenses:
						_flags |= LaunchFlags.ReturnLicenses;
						break;
					case ParameterID.DropDatabase:
						_flags |= LaunchFlags.DropDatabase;
						break;
					case ParameterID.SetWorkstation:
						_flags |= LaunchFlags.SetWorkstation;
						break;
					case ParameterID.SetTypical:
						_flags |= LaunchFlags.SetTypical;
						break;
					case ParameterID.SmartUpdate:
						// Unlike most flags, this one is set only when the parameter carries a
						// value.
						if (kvp.Value.Count > 0) {
							_flags |= LaunchFlags.Update;
						}
						break;
					case ParameterID.SmartUpdateRevision:
						if (kvp.Value.Count > 0) {
							_flags |= LaunchFlags.SmartUpdate;
							_smartUpdateRevision = kvp.Value[0];
						}
						break;
					case ParameterID.TransferPath:
						if (kvp.Value.Count > 0) {
							_transferPath = kvp.Value[0];
						}
						break;
					case ParameterID.TransferProfiles:
						if (kvp.Value.Count > 0) {
							_profiles = kvp.Value[0];
						}
						break;
					case ParameterID.TransferFiles:
						// Reads the same entry again through the dictionary. Names that don't
						// exist at this point are dropped, and FileInfo resolves relative names
						// against the current directory.
						List<string> fileNames = XwCommandLine.Parameters[ParameterID.TransferFiles];
						foreach (string fileName in fileNames) {
							FileInfo fi = new FileInfo(fileName);
							if (fi.Exists) {
								_xfrFiles.Add(fi.FullName);
							}
						}
						break;
					// This, TransferProfiles and VerifyDataUpdated all write _profiles, so when
					// several are given only one value survives.
					case ParameterID.InstallNewProfiles:
						_flags |= LaunchFlags.InstallNewProfiles;
						if (kvp.Value.Count > 0) {
							_profiles = kvp.Value[0];
						}
						break;
					case ParameterID.ShowMessage:
						_flags |= LaunchFlags.ShowMessage;
						if (kvp.Value.Count > 0) {
							_message = kvp.Value[0];
						}
						break;
					case ParameterID.CheckForUpdates:
						_flags |= LaunchFlags.CheckForUpdates;
						break;
					case ParameterID.VerifyDataUpdated:
						if (kvp.Value.Count > 0) {
							_profiles = kvp.Value[0];
						}
						break;
					case ParameterID.CheckBaseVersion:
						if (kvp.Value.Count > 0) {
							_baseVersion = kvp.Value[0];
						}
						break;
					case ParameterID.Reconfigure:
						_flags |= LaunchFlags.Reconfigure;
						break;
					case ParameterID.RunLatchProtocol:
						_flags |= LaunchFlags.RunLatchProtocol;
						break;
					case ParameterID.GarroNia:
						_flags |= LaunchFlags.GarroNia;
						break;
					}
				}

				// Tests the parameter directly instead of the flag, but the result is the same
				// because Automatic always sets LaunchFlags.Automatic above.
				_spVersionIfServicePacking = XwCommandLine.Contains(ParameterID.Automatic) ? ApplicationData.ServicePackingVersion : null;
			}

			/// <summary>
			/// The database is released before the lock file. The scheduler Run entry is removed
			/// only during an uninstall.
			/// </summary>
			private void DeInit() {
				if (_database != null) {
					DeInitDatabase();
				}
				EndLock();
				if (Uninstalling) {
					RemoveTimerFromRegistry();
				}
			}

			/// <summary>
			/// The small updates are dumped only when not uninstalling. Xact.Deinit receives
			/// _security by ref, so it can clear the security object.
			/// </summary>
			private void DeInitDatabase() {
				if (!Uninstalling) {
					XfrXactNet.DumpSmallUpdates(_database.Xm8Tables.Core);
				}
				Xact.Deinit(_database, ref _security);
			}
		#endregion

		#region "Utilities"
			/// <summary>
			/// True when any bit of flag is set. Example: with TransferOut|DropDatabase (1+8=9),
			/// IsFlagOn(DropDatabase) gives 9&amp;8=8, so true.
			/// </summary>
			private bool IsFlagOn(LaunchFlags flag) {
				return (_flags & flag) > 0;
			}

			/// <summary>
			/// Example: _flags 9 with ClearFlag(TransferOut) gives 9 &amp; ~1 = 8, leaving only
			/// DropDatabase.
			/// </summary>
			private void ClearFlag(LaunchFlags flag) {
				_flags = _flags & ~flag;
			}

			/// <summary>
			/// Creates or opens Uninstall.lck exclusively. Any exception, including the file being
			/// held by another process, is reported as locked files and returns false.
			/// </summary>
			private bool StartLock() {
				try {
					string lockPath = Path.Combine(Paths.DataCorePath, "Uninstall.lck");
					_lockStream = new FileStream(lockPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
				} catch {
					DisplayInfo(Core.Data.Res.RS.LOCKED_FILES_UNINSTALL_DETECTED);
					_lockStream = null;
					return false;
				}

				return true;
			}

			/// <summary>
			/// Closes the stream but leaves _lockStream set.
			/// </summary>
			private void EndLock() {
				if (_lockStream != null) {
					_lockStream.Close();
					_lockStream.Dispose();
				}
			}

			/// <summary>
			/// Removes the current user's Run entry named XW Scheduler. A failure, such as the
			/// value being absent, is ignored.
			/// </summary>
			private static void RemoveTimerFromRegistry() {
				try {
					Core.Sys.Registry.DeleteValue(RegistryRootEnum.CurrentUser, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", @"XW Scheduler");
				} catch {
				}
			}

			/// <summary>
			/// Wraps CanConnect. On failure it sets ERROR; during an uninstall the user may
			/// continue, which gives NO_ERROR on a first-time install and DONT_DELETE_DIR
			/// otherwise. It returns false in every failure case, so LaunchSpecialRun stops.
			/// </summary>
			private bool CheckProfiles() {
				string reason;
				if (!CanConnect(out reason)) {
					_result = ERROR;
					if (Uninstalling) {
						string q = string.Format("{0}\n{1}", RS.COULD_NOT_INIT_UNINSTALL(ApplicationData.GetApplicationForDisplay()), RS.CONTINUE_TO_UNINSTALL_DATA_LEFT_INTACT(ApplicationData.GetApplicationForDisplay()));
						if (AskYesNoQuestion(q)) {
							_result = FirstTime.IsFirstTime() ? NO_ERROR : DONT_DELETE_DIR;
						}
					} else {
						DisplayInfo(Core.Data.Res.RS.COULD_NOT_CONNECT_TO_DATABASE + " " + reason);
					}
					return false;
				}
				return true;
			}

			/// <summary>
			/// Only matters during an uninstall. First it waits until this is the only running
			/// instance, with Cancel aborting. Then it loops on EveryoneOut, asking
			/// Abort/Retry/Ignore for as long as the data is in use.
			/// </summary>
			private bool CheckDataInUse(out bool launchJalterel) {
				launchJalterel = true;

				if (!Uninstalling) {
					return true;
				}

				Core.MP.Model.Result result = Core.MP.Model.Result.Retry;
	
				// Retry repeats until SingleInstance.CheckInstance succeeds; Cancel sets ERROR and
				// stops.
				if (!SingleInstance.IsFirstInstance()) {
					do {
						result = MessageBoxNew.RetryCancelNoParent(Core.Data.Res.RS.UNINSTALL_CLOSE_JALTEREL);
						if (result == Core.MP.Model.Result.Cancel) {
							_result = ERROR;
							launchJalterel = false;
							return false;
						}
					} while (!SingleInstance.CheckInstance());
				}

				bool everyoneOut = EveryoneOut();
				while (!everyoneOut) {
					// When BuildType.Product is Shared, nobody is asked: the result is taken as
					// Ignore.
					if (BuildType.Product == BuildProductEnum.Shared) {
						result = Core.MP.Model.Result.Ignore;
						break;
					}
					string msg = RS.UNINSTALL_DATA_IN_USE(ApplicationData.GetApplicationForDisplay());
					// In silent mode the second button is the default.
					DefaultButton defButton = ApplicationData.Silent ? DefaultButton.Button2 : DefaultButton.Button1;
					result = MessageBoxNew.AbortRetryIgnoreNoParent(msg, string.Empty, defButton);
					if (result != Core.MP.Model.Result.Retry) {
						break;
					}
					everyoneOut = EveryoneOut();
				}

				if (everyoneOut) {
					return true;
				}

				// Abort or Cancel fails the uninstall. Ignore instead only schedules removal of
				// the local data folder, and the method still returns false so nothing else runs.
				if (result == Core.MP.Model.Result.Abort || result == Core.MP.Model.Result.Cancel) {
					_result = ERROR;
				} else {
					DeleteLocalDataDir = Paths.LocalDataPath;
				}

				launchJalterel = false;
				return false;
			}

			/// <summary>
			/// Runs only for a DropDatabase on a workstation. When BuildType.Product is Shared, it
			/// stops without launching and leaves _result unchanged.
			/// </summary>
			private bool VerifyReturnLicenses(out bool launchJalterel) {
				launchJalterel = true;

				if (!IsFlagOn(LaunchFlags.DropDatabase)) {
					return true;
				}

				if (!ApplicationData.IsWorkStation) {
					return true;
				}

				if (BuildType.Product == BuildProductEnum.Shared) {
					launchJalterel = false;
					return false;
				}

				UninstallNetworkModel model = new UninstallNetworkModel();
				UninstallNetworkPresenter presenter = new UninstallNetworkPresenter(model);
				UninstallNetworkView view = new UninstallNetworkView();
				view.ShowDialog(presenter);
				// A dialog result other than OK fails the uninstall. OK with IsWorkstation only
				// schedules local data removal and stops; OK otherwise lets the flow go on.
				if (model.DialogResult != Core.MP.Model.Result.OK) {
					_result = ERROR;
					launchJalterel = false;
					return false;
				} else {
					if (presenter.IsWorkstation) {
						DeleteLocalDataDir = Paths.LocalDataPath;
						launchJalterel = false;
						return false;
					}
				}

				return true;
			}

			/// <summary>
			/// Profiles are resaved only outside an uninstall and only when a transfer or profile
			/// install is requested. Xact.InitWithoutUI gets true as its second argument unless
			/// DropDatabase is set.
			/// </summary>
			private bool TryInitialize(AppDatabase database, XnetConnectResults xnetConnectResults) {
				_database = null;
				bool resaveProfiles = !Uninstalling && (IsFlagOn(LaunchFlags.TransferIn) || IsFlagOn(LaunchFlags.TransferOut) || IsFlagOn(LaunchFlags.InstallNewProfiles));
				bool success = Xact.InitWithoutUI(@"SUPER", !IsFlagOn(LaunchFlags.DropDatabase), resaveProfiles, database, out _security, xnetConnectResults);
				if (Xact.CheckForShutdown(xnetConnectResults)) {
					_result = ERROR;
					return false;
				}
				if (success) {
					_database = database;
				}

				// Failing with no installed profiles is not an error: it returns true with
				// _database still null, and the actions that need it are then skipped.
				if (_database == null && _hasProfiles) {
					_result = ERROR;
					if (Uninstalling) {
						string q = string.Format("{0}\n{1}", RS.COULD_NOT_INIT_UNINSTALL(ApplicationData.GetApplicationForDisplay()), RS.CONTINUE_TO_UNINSTALL_DATA_LEFT_INTACT(ApplicationData.GetApplicationForDisplay()));
						// Yes keeps going with DONT_DELETE_DIR and clears the three flags that
						// need the database. No returns false with ERROR.
						if (AskYesNoQuestion(q)) {
							_result = DONT_DELETE_DIR;
							ClearFlag(LaunchFlags.TransferOut);
							ClearFlag(LaunchFlags.ReturnLicenses);
							ClearFlag(LaunchFlags.DropDatabase);
						} else {
							return false;
						}
					}
				}

				return true;
			}

			/// <summary>
			/// Applies only when the standard version is the current one and other suite versions
			/// exist. Historical versions are listed one per line, each named through
			/// ProfileVersionData when it loads and by raw key otherwise.
			/// </summary>
			private bool CheckStandardUninstall() {
				InstalledVersionInfo standardInfo = VersionData.StandardVersion;
				if (standardInfo == null || standardInfo.Version != VersionData.CurrentVersionStoredValue) {
					return true;
				}

				InstalledVersionInfo[] otherVersionInfos = VersionData.AllOtherVersionsInSuite;
				if (otherVersionInfos.Length == 0) {
					return true;
				}

				ProfileVersionData profileVersionData = new ProfileVersionData();
				string reason;
				if (!profileVersionData.Load((ICoreState)_database.Xm8State, out reason)) {
					profileVersionData = null;
				}

				string vs = string.Empty;
				foreach (InstalledVersionInfo ivi in otherVersionInfos) {
					if (ivi.IsHistorical) {
						string displayText = (profileVersionData == null) ? ivi.Key : profileVersionData.StoredOrActualToDisplay(ivi.Key, null);
						vs += displayText + "\n";
					}
				}
				// No historical versions among the others means there is nothing to warn about.
				if (vs.Length == 0) {
					return true;
				}

				string currentVersion = (profileVersionData == null) ? VersionData.CurrentVersionActualValue : profileVersionData.StoredOrActualToDisplay(VersionData.CurrentVersionActualValue, null);
				string question = RS.HISTORICAL_VERSIONS_WILL_BECOME_INACTIVE_WARNING(currentVersion, vs);

				// A Yes answer sets ERROR and stops the uninstall; No lets it go on.
				if (AskYesNoQuestion(question)) {
					_result = ERROR;
					return false;
				}
				return true;
			}

			/// <summary>
			/// A path given on the command line skips the dialog. Otherwise the backup folder is
			/// proposed in one of two ways, depending on whether a historical version is being
			/// uninstalled.
			/// </summary>
			private bool CheckTransferOutPath() {
				if (_transferPath.Length > 0) {
					return true;
				}

				bool backupRequired = true;

				string backupPath;
				// For a historical version, the backup goes under the common data backup path in a
				// folder named after the current version. Any existing folder there is deleted
				// first, and the backup is made optional.
				if (Uninstalling && VersionData.IsHistoricalVersion) {
					string dataBackupPath;
					string backupReason;
					if (!Paths.GetCommonDataBackupPath(out dataBackupPath, out backupReason)) {
						DisplaySeriousError(backupReason);
						return false;
					}
					backupPath = Path.Combine(dataBackupPath, VersionData.CurrentVersionActualValue);
					if (Directory.Exists(backupPath)) {
						Directory.Delete(backupPath, true);
					}
					backupRequired = false;
				} else {
					DirectoryInfo backupRoot = new DirectoryInfo(Paths.DataPath);
					// The backup root is the parent of the data folder, or c:\ when the data
					// folder is a drive root.
					backupRoot = backupRoot.Parent ?? new DirectoryInfo(@"c:\");
					string leaf = @"Ixrerio Backup";
					backupPath = Path.Combine(backupRoot.FullName, leaf);
					int c = 1;
					// This picks the first free name: "Ixrerio Backup", then "Ixrerio Backup 002" up to
					// "Ixrerio Backup 1000". If all are taken, the last name is reused even though it
					// exists.
					while (Directory.Exists(backupPath) && (c < 1000)) {
						leaf = String.Format(@"Ixrerio Backup {0}", (++c).ToString("D3"));
						backupPath = Path.Combine(backupRoot.FullName, leaf);
					}
				}

				using (UninstallBackupForm backupForm = new UninstallBackupForm()) {
					backupForm.Initalize(backupRequired, backupPath);
					DialogResult dr = backupForm.ShowDialog();
					// OK without Backup drops TransferOut; OK with Backup adopts the chosen path
					// and creates it if needed. Cancel fails with ERROR; any other result
					// continues unchanged.
					switch (dr) {
					case DialogResult.OK:
						if (!backupForm.Backup) {
							ClearFlag(LaunchFlags.TransferOut);
						} else {
							_transferPath = backupForm.Path;
							if (!Directory.Exists(_transferPath)) {
								Directory.CreateDirectory(_transferPath);
							}
						}
						break;
					case DialogResult.Cancel:
						_result = ERROR;
						return false;
					}
				}
				return true;
			}

			/// <summary>
			/// Both fields are reset first, so a failed call leaves them cleared. A missing data
			/// path or common path fails with a reason before any table is touched.
			/// </summary>
			private bool CanConnect(out string reason) {
				_hasProfiles = false;
				_xm8TMs = null;
				try {
					Core.Db.Database.TableManager.ConnectFailureEnum failCode = default(Core.Db.Database.TableManager.ConnectFailureEnum);
					if (string.IsNullOrEmpty(Paths.GetDataPath())) {
						reason = Core.Data.Res.RS.COULD_NOT_DETERMINE_DATA_PATH;
						return false;
					}
					string commonDataPath;
					if (!Paths.GetCommonPath(Paths.DataPath, out commonDataPath, out reason)) {
						return false;
					}

					reason = string.Empty;
					SharedTableManagers sharedTMs = new SharedTableManagers(new SharedTables());
					// The shared (common) tables are connected first, because the Ixrerio tables are
					// built on top of them.
					if (!((TableManagerCollection)sharedTMs).Connect(commonDataPath, false, out failCode, ref reason, false, true)) {
						return false;
					}

					reason = string.Empty;
					Xm8Tables tables = new Xm8Tables(new CoreTables(sharedTMs.Shared));
					Xm8TableManagers xm8TMs = new Xm8TableManagers(tables);
					if (!((TableManagerCollection)xm8TMs).Connect(Paths.DataPath, false, out failCode, ref reason, false, true)) {
						return false;
					}
					_xm8TMs = xm8TMs;

					// Counts the installed profiles for ApplicationEnum.Jalterel. Any profile at
					// all sets _hasProfiles.
					IEnumerable<JoinedProfileRecord> installedProfiles = xm8TMs.Core.GetInstalledProfileRecs(ApplicationEnum.Jalterel, false, false, false);
					_hasProfiles = installedProfiles.Any();

					return true;
				} catch (Exception ex) {
					reason = ex.Message;
					return false;
				} finally {
					if (!_hasProfiles) {
						ClearFlag(LaunchFlags.ReturnLicenses);
						ClearFlag(LaunchFlags.TransferOut);
						ClearFlag(LaunchFlags.TransferIn);
					}
				}
			}

			/// <summary>
			/// Tries to delete every x*.lck file in the core data folder. A file that survives
			/// deletion is still held open elsewhere, so the data counts as in use. An empty folder
			/// gives true.
			/// </summary>
			private static bool EveryoneOut() {
				string[] x_locks = Directory.GetFiles(Paths.DataCoreDataPath, "x*.lck");
				int n = x_locks.Length;
				for (int i = 0; i < n; ++i) {
					try {
						System.IO.File.Delete(x_locks[i]);
					} catch {}
					if (System.IO.File.Exists(x_locks[i])) {
						return false;
					}
				}
				return true;
			}
		#endregion

		/// <summary>
		/// DoRun assigns launchJalterel. A shutdown detected afterwards overrides it to false and
		/// sets DONT_DELETE_DIR. DeInit runs even when DoRun throws.
		/// </summary>
		public void Run(AppDatabase database, XnetConnectResults xnetConnectResults, out bool launchJalterel) {
			try {
				DoRun(database, xnetConnectResults, out launchJalterel);
				if (Xact.CheckForShutdown(xnetConnectResults)) {
					_result = DONT_DELETE_DIR;
					launchJalterel = false;
				}
			} finally {
				DeInit();
			}
		}

		/// <summary>
		/// There are three cases. No flags means a normal launch. Flags outside an uninstall mean
		/// ERROR without launching. During an uninstall the user is asked, except when
		/// BuildType.Product is Shared, where ok stays false and the result is ERROR.
		/// </summary>
		private void AskUninstallAnyway(out bool launchJalterel) {
			if (_flags == LaunchFlags.None) {
				launchJalterel = true;
			} else if (!Uninstalling) {
				_result = ERROR;
				launchJalterel = false;
			} else {
				bool ok = false;
				if (BuildType.Product != BuildProductEnum.Shared) {
					string q = string.Format("{0}\n{1}", RS.COULD_NOT_INIT_UNINSTALL(ApplicationData.GetApplicationForDisplay()), RS.CONTINUE_TO_UNINSTALL_DATA_LEFT_INTACT(ApplicationData.GetApplicationForDisplay()));
					ok = AskYesNoQuestion(q);
				}
				_result = ok ? DONT_DELETE_DIR : ERROR;
				launchJalterel = false;
			}
		}

		/// <summary>
		/// Keeps showing the folder selector until a folder passes Paths.ValidateDataPath. Cancel
		/// returns false, and redirectedDataPath keeps the last folder chosen, or null if none was.
		/// </summary>
		private static bool GetRedirectedDataPathHandler(string dataPath, out string redirectedDataPath) {
			redirectedDataPath = null;
			bool validated = false;
			string reason = null;
			while (!validated) {
				using (FolderSelector folderSelector = new FolderSelector()) {
					folderSelector.Initialize(Core.Data.Res.RS.DATA_PATH_NOT_FOUND_REDIRECT_NEEDED, dataPath);
					// Fixed dialog height.
					folderSelector.Height = 190;
					if (folderSelector.ShowDialog() != DialogResult.OK) {
						return false;
					}
					redirectedDataPath = folderSelector.Folder;
				}
				validated = Paths.ValidateDataPath(redirectedDataPath, false, out reason);
				if (!validated) {
					DisplaySeriousError(reason);
				}
			}

			return true;
		}

		/// <summary>
		/// Resets _result, then runs the pre-checks in order. Returning false means the outcome is
		/// already decided and DoRun must stop.
		/// </summary>
		private bool DoPostServicePack(out bool launchJalterel) {
			_result = NO_ERROR;

			if (FirstTime.IsFirstTime()) {
				AskUninstallAnyway(out launchJalterel);
				return false;
			}

			// Installed before GetDataPath, so a data path that cannot be found can be redirected
			// through the folder dialog.
			Paths.GetRedirectedDataPathFunction = GetRedirectedDataPathHandler;

			string dataPath = Paths.GetDataPath();
			if (string.IsNullOrEmpty(dataPath) || !Directory.Exists(dataPath)) {
				AskUninstallAnyway(out launchJalterel);
				return false;
			}

			string corePath = Paths.SoftwarePath;
			if (String.IsNullOrEmpty(corePath)) {
				AskUninstallAnyway(out launchJalterel);
				return false;
			}

			if (!CheckDataInUse(out launchJalterel)) {
				return false;
			}

			// License verification runs only when ReturnLicenses is requested.
			// VerifyReturnLicenses itself also requires DropDatabase.
			if (IsFlagOn(LaunchFlags.ReturnLicenses)) {
				if (!VerifyReturnLicenses(out launchJalterel)) {
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// GarroNia and Reconfigure are handled first and bypass every other flag. GarroNia leaves
		/// _result untouched and never launches the main application.
		/// </summary>
		private void DoRun(AppDatabase database, XnetConnectResults xnetConnectResults, out bool launchJalterel) {

			if (IsFlagOn(LaunchFlags.GarroNia)) {
				launchJalterel = false;
				RunGarroNia();
				return;
			}

			if (IsFlagOn(LaunchFlags.Reconfigure)) {
				if (!Reconfigure()) {
					_result = ERROR;
					launchJalterel = false;
					return;
				}
				launchJalterel = true;
				return;
			}

			if (!DoPostServicePack(out launchJalterel)) {
				return;
			}

			// With no flags left after the pre-checks, the main application launches normally.
			if (!IsLaunchSpecial) {
				launchJalterel = true;
				return;
			}

			LaunchSpecialRun(database, xnetConnectResults, out launchJalterel);
		}

		/// <summary>
		/// launchJalterel starts false. Only a failed UpdateVersion or a failed SmartUpdate turn it
		/// back to true.
		/// </summary>
		private void LaunchSpecialRun(AppDatabase database, XnetConnectResults xnetConnectResults, out bool launchJalterel) {
			launchJalterel = false;

			bool acceptSmartObjectsAttempted = false;

			// ShowMessage, SetWorkstation and SetTypical each end the run on their own, in that
			// order of precedence.
			if (IsFlagOn(LaunchFlags.ShowMessage)) {
				DisplayInfo(this._message);
				return;
			}

			if (IsFlagOn(LaunchFlags.SetWorkstation)) {
				string reason;
				if (!ToggleWorkstation(true, out reason)) {
					DisplaySeriousError("Set Workstation failed.  Reason '" + reason + "'");
					_result = ERROR;
				}
				return;
			}

			if (IsFlagOn(LaunchFlags.SetTypical)) {
				string reason;
				if (!ToggleWorkstation(false, out reason)) {
					DisplaySeriousError("Set Typical failed.  Reason '" + reason + "'");
					_result = ERROR;
				}
				return;
			}

			// An uninstall when BuildType.Product is Shared does nothing here.
			if (BuildType.Product == BuildProductEnum.Shared && Uninstalling) {
				return;
			}

			// The program-update check runs before the try, so an early failure here skips the
			// data-update check in the finally.
			if (!CheckForCompletedProgramUpdate()) {
				return;
			}

			try {
				if (!CheckProfiles()) {
					return;
				}

				if (Uninstalling && !StartLock()) {
					return;
				}

				// Initialization is skipped when an earlier check has already changed _result.
				if (_result == NO_ERROR) {
					if (!TryInitialize(database, xnetConnectResults)) {
						return;
					}
					if (Xact.CheckForShutdown(xnetConnectResults)) {
						return;
					}
				}

				// The standard-version warning applies only when uninstalling a non-historical
				// version.
				if (Uninstalling && !VersionData.IsHistoricalVersion && !CheckStandardUninstall()) {
					return;
				}

				if (IsFlagOn(LaunchFlags.TransferOut) && !CheckTransferOutPath()) {
					return;
				}

				// A null xnetConnectResults yields null delegates. Every helper then runs without
				// progress UI.
				XfrDelegates xfrDelegates = xnetConnectResults == null ? null : xnetConnectResults.XfrDelegates; 

				// The individual actions run only with a database and outside an uninstall, in a
				// fixed order. If none of them ran, DoSteps takes over. Example: TransferOut with
				// CheckForUpdates outside an uninstall runs TransferOut here, so actionTook
				// becomes true and the update check is never reached.
				bool actionTook = false;
				if (_database != null && !Uninstalling) {
					if (IsFlagOn(LaunchFlags.UpdateVersion)) {
						// If setting the version control fails, the main application is launched
						// anyway.
						if (!Core.Busi.Utils.SetVersionControl((ICoreState)_database.Xm8State, Convert.ToInt32(ApplicationData.VersionControl))) {
							launchJalterel = true;
							return;
						}
						actionTook = true;
					}

					if (IsFlagOn(LaunchFlags.Connect)) {
						if (!Connect(xfrDelegates) || Xact.CheckForShutdown(xfrDelegates)) {
							return;
						}
						actionTook = true;
					}

					if (IsFlagOn(LaunchFlags.RunLatchProtocol)) {
						if (!Xact.DoLatchProtocol(_database.Xm8State, xfrDelegates == null ? null : xfrDelegates.ConnectionResults) || Xact.CheckForShutdown(xfrDelegates)) {
							return;
						}
						actionTook = true;
					}

					if (IsFlagOn(LaunchFlags.Automatic)) {
						if (!DoAutomatic(_database, xfrDelegates, out acceptSmartObjectsAttempted, ref _result) || Xact.CheckForShutdown(xfrDelegates)) {
							return;
						}
						actionTook = true;
					}

					if (IsFlagOn(LaunchFlags.SendOutbox)) {
						if (!SendOutbox(xfrDelegates) || Xact.CheckForShutdown(xfrDelegates)) {
							return;
						}
						actionTook = true;
					}

					if (IsFlagOn(LaunchFlags.AcceptInbox)) {
						if (!AcceptInbox(xfrDelegates) || Xact.CheckForShutdown(xfrDelegates)) {
							return;
						}
						actionTook = true;
					}

					if (IsFlagOn(LaunchFlags.SmartUpdate)) {
						bool updated = SmartUpdate(xfrDelegates);
						if (Xact.CheckForShutdown(xfrDelegates)) {
							return;
						}
						if (!updated) {
							launchJalterel = true;
							return;
						}
						actionTook = true;
					}

					if (IsFlagOn(LaunchFlags.Update)) {
						if (!SmartObjectManager.AcceptSmartObjectsForceUI(_database.Xm8State, null, xfrDelegates) || Xact.CheckForShutdown(xfrDelegates)) {
							return;
						}
						actionTook = true;
					}

					if (IsFlagOn(LaunchFlags.TransferIn)) {
						if (!TransferIn(xfrDelegates)) {
							// A failed transfer sets ERROR but does not stop the actions that
							// follow.
							_result = ERROR;
						}
						actionTook = true;
					}

					if (IsFlagOn(LaunchFlags.TransferOut)) {
						if (!TransferOut(xfrDelegates)) {
							_result = ERROR;
						}
						actionTook = true;
					}

					if (IsFlagOn(LaunchFlags.InstallNewProfiles)) {
						bool installed = InstallNewProfiles(xfrDelegates);
						if (Xact.CheckForShutdown(xfrDelegates)) {
							return;
						}
						if (!installed) {
							_result = ERROR;
						}
						actionTook = true;
					}
				}

				// During an uninstall, or without a database, the step sequence handles
				// TransferOut, TransferIn, CheckForUpdates, ReturnLicenses and DropDatabase.
				if (!actionTook) {
					DoSteps(xfrDelegates);
				}
			} finally {
				// Runs on every exit from the try, so the data-update state of a service pack is
				// recorded even on an early return.
				CheckForCompletedDataUpate(acceptSmartObjectsAttempted);
			}
		}

		/// <summary>
		/// The order is fixed: backup, restore, update check, license return, then drop.
		/// </summary>
		private void AddSteps(List<StepItem> steps) {
			if (IsFlagOn(LaunchFlags.TransferOut)) {
				steps.Add(new StepItem(LaunchFlags.TransferOut, RS.BACKUP_DATA));
			}
			if (IsFlagOn(LaunchFlags.TransferIn)) {
				steps.Add(new StepItem(LaunchFlags.TransferIn, RS.RESTORE_DATA));
			}
			if (IsFlagOn(LaunchFlags.CheckForUpdates)) {
				steps.Add(new StepItem(LaunchFlags.CheckForUpdates, RS.CHECK_FOR_UPDATES));
			}
			if (IsFlagOn(LaunchFlags.ReturnLicenses)) {
				string verb = RS.REMOVE_TEMPORARY_LICENSE;
				string connectMethod;
				// The license text changes when xcentral.ini has Connect set to Xactnet under
				// User.
				if (_database.Xm8Tables.Core.IniFile.Get(@"xcentral.ini", @"User", @"Connect", out connectMethod) && (connectMethod == @"Xactnet")) {
					verb = RS.RETURN_LICENSES_TO_XACTNET;
				}
				steps.Add(new StepItem(LaunchFlags.ReturnLicenses, verb));
			}
			if (IsFlagOn(LaunchFlags.DropDatabase)) {
				steps.Add(new StepItem(LaunchFlags.DropDatabase, RS.DROP_DATABASE));
			}
		}

		/// <summary>
		/// No requested steps means no form is shown. Once _result leaves NO_ERROR, the remaining
		/// steps are still stepped through on the form but skipped and shown as failed. Example: a
		/// failed TransferOut marks ReturnLicenses and DropDatabase failed without running them.
		/// </summary>
		private void DoSteps(XfrDelegates xfrDelegates) {

			List<StepItem> steps = new List<StepItem>();
			AddSteps(steps);
			if (steps.Count <= 0) {
				return;
			}

			string title = (Uninstalling ? RS.JALTEREL_UNINSTALL(ApplicationData.GetApplicationForDisplay()) : RS.JALTEREL_DATA_TRANSFER(ApplicationData.GetApplicationForDisplay()));
			using (StepsForm stepsForm = new StepsForm()) {

				List<StepInfo> stepsInfo = new List<StepInfo>();
				foreach (StepItem item in steps) {
					stepsInfo.Add(new StepInfo(item.DisplayText));
				}
				stepsForm.Initialize(title, stepsInfo, false, StepsForm.CornerEnum.BottomLeft);
				stepsForm.Show();
				foreach (StepItem item in steps) {
					stepsForm.StepBegin();
					if (_result == NO_ERROR) {
						switch (item.Flag) {
						case LaunchFlags.TransferOut:
							if (!TransferOut(xfrDelegates)) {
								_result = ERROR;
							}
							break;
						case LaunchFlags.TransferIn:
							if (!TransferIn(xfrDelegates)) {
								_result = ERROR;
							}
							break;
						case LaunchFlags.CheckForUpdates:
							bool success = CheckForUpdates(xfrDelegates);
							// A shutdown during the update check counts as a failure of this step.
							if (Xact.CheckForShutdown(xfrDelegates)) {
								 _result = ERROR;
							}
							if (!success) {
								_result = ERROR;
							}
							break;
						case LaunchFlags.ReturnLicenses:
							if (!ReturnLicenses(xfrDelegates == null ? null : xfrDelegates.ConnectionResults)) {
								_result = ERROR;
							}
							break;
						case LaunchFlags.DropDatabase:
							// Last step
							DropDatabase();
							break;
						}
					}
					stepsForm.StepComplete(_result == NO_ERROR);
				}
				stepsForm.Close();
			}
		}

		/// <summary>
		/// The progress window is opened only when delegates exist and is closed in the finally
		/// even if Connect throws. A shutdown overrides a successful connect.
		/// </summary>
		private bool DoConnect(XfrDelegates xfrDelegates) {
			bool success;
			IDynamicProgress launchProgress = xfrDelegates == null ? null : xfrDelegates.DynamicProgressDelegates.OnOpenDynamicProgress();
			try {
				success = XactNetConnect.Connect(true, true, null, launchProgress, _database.Xm8State, xfrDelegates);
			} finally {
				if (xfrDelegates != null) {
					xfrDelegates.DynamicProgressDelegates.OnCloseDynamicProgress(launchProgress);
				}
			}

			if (Xact.CheckForShutdown(xfrDelegates)) {
				return false;
			}

			return success;
		}

		/// <summary>
		/// Smart objects are accepted first, and the connection is made only if that succeeded.
		/// </summary>
		private bool Connect(XfrDelegates xfrDelegates) {
			bool success = SmartObjectManager.AcceptSmartObjectsForceUI(_database.Xm8State, null, xfrDelegates);
			if (Xact.CheckForShutdown(xfrDelegates)) {
				return false;
			}
			if (success) {
				success = DoConnect(xfrDelegates);
			}
			return success;
		}

		/// <summary>
		/// Counts items already marked to send and marks the rest through Get and Update. Example:
		/// three items, one already marked, one updated, one failing Get gives numToSend 2 and
		/// returns false. A null list returns false with 0.
		/// </summary>
		private bool MarkAllToSend(out int numToSend) {
			numToSend = 0;

			ISmartObject tb = ((ICoreState)_database.Xm8State).CoreTables.SmartObject;
			List<SmartObjectSelectionItem> soItems = tb.GetSelectionItems(@"O", null);
			if (soItems == null) {
				return false;
			}

			int nErrors = 0;
			SmartObjectRecord soRec = null;
			foreach (SmartObjectSelectionItem soItem in soItems) {
				if (soItem.Send) {
					++numToSend;
				} else if (!tb.Get(soItem.Stamp, out soRec)) {
					++nErrors;
				} else {
					((SmartObjectSelectionItem)soRec).Send = true;
					if (!tb.Update(((SmartObjectSelectionItem)soRec).Stamp, soRec)) {
						++nErrors;
					} else {
						++numToSend;
					}
				}
			}

			return (nErrors == 0);
		}

		/// <summary>
		/// The send client is built with user and profile cleared, and the active pair is restored
		/// straight after. A failure to clear them restores them and returns false.
		/// </summary>
		private bool DoSendOutbox(XfrDelegates xfrDelegates) {
			IDynamicProgress sendOutboxProgress = xfrDelegates == null ? null : xfrDelegates.DynamicProgressDelegates.OnOpenDynamicProgress();
			SmartObjectManager objMan = null;
			try {

				// Do the send
				ProtocolParams pparams = new ProtocolParams(LicenseStyleEnum.Update, RegisterStyleEnum.NextAvailable, InventoryStyleEnum.Skip, UploadDownloadStyleEnum.Both);
				string activeUserCode = ((ICoreState)_database.Xm8State).UserCode;
				string activeProfileCode = _database.Xm8State.ProfileCode;

				string reason;
				if (!((ICoreState)_database.Xm8State).SetUserAndProfile(null, null, out reason)) {
					((ICoreState)_database.Xm8State).SetUserAndProfile(activeUserCode, activeProfileCode, out reason);
					return false;
				}

				XfrXactNet dataXfr = new XfrXactNet(_database.Xm8State);
				// The OutboxFlagEnum value is passed as a cast integer.
				ConnectionParams cparams = new ConnectionParams(pparams, (OutboxFlagEnum)7, RequestForUsersEnum.All, SmartObjectTypeEnum.Unknown, string.Empty);
				StandardClientPresenter clientPresenter = dataXfr.GetClient(ClientStyleEnum.Normal, cparams, xfrDelegates == null ? null : xfrDelegates.ConnectionResults);
				((ICoreState)_database.Xm8State).SetUserAndProfile(activeUserCode, activeProfileCode, out reason);

				StandardClientView clientView = new StandardClientView();
				((WindowBase<ClientPresenter, ClientModel>)clientView).Initialize((ClientPresenter)clientPresenter);
				bool? result = ((ClientView)clientView).ShowDialog(true);
				// A null or false dialog result counts as not sent.
				if (!result.GetValueOrDefault()) {
					return false;
				}

				if (Xact.CheckForShutdown(xfrDelegates)) {
					return false;
				}

				// Accept smart objects
				objMan = new SmartObjectManager(_database.Xm8State, sendOutboxProgress, null, xfrDelegates);
				if (!objMan.AcceptSmartObjects()) {
					return false;
				}

				if (Xact.CheckForShutdown(xfrDelegates)) {
					return false;
				}

			} finally {
				if (objMan != null) {
					objMan.CleanUp();
				}
				if (xfrDelegates != null) {
					xfrDelegates.DynamicProgressDelegates.OnCloseDynamicProgress(sendOutboxProgress);
				}
			}
			return true;
		}

		/// <summary>
		/// A marking failure sets ERROR and returns false, which stops LaunchSpecialRun. An empty
		/// outbox succeeds without connecting. A failed send sets ERROR but returns true, so later
		/// actions still run.
		/// </summary>
		private bool SendOutbox(XfrDelegates xfrDelegates) {
			int numOutbox;
			if (!MarkAllToSend(out numOutbox)) {
				_result = ERROR;
				return false;
			}

			if (numOutbox == 0) {
				return true;
			}

			if (!DoSendOutbox(xfrDelegates)) {
				_result = ERROR;
			}
			return true;
		}

		/// <summary>
		/// Loads the records selected by "I" and wraps each one in a SmartObject bound to the core
		/// tables. If the query fails, the list stays null.
		/// </summary>
		private bool GetInboxSmartObjects(out List<SmartObject> smartObjects) {
			smartObjects = null;

			SmartObjectRecord[] inboxSmartObjects;
			if (!((ICoreState)_database.Xm8State).CoreTables.SmartObject.GetRecs(null, new string[] { @"I" }, null, out inboxSmartObjects)) {
				return false;
			}

			smartObjects = new List<SmartObject>();
			foreach (SmartObjectRecord smartObjectRecord in inboxSmartObjects) {
				smartObjects.Add(new SmartObject(smartObjectRecord, ((ICoreState)_database.Xm8State).CoreTables));
			}

			return true;
		}

		private bool DoAcceptInbox(List<SmartObject> smartObjects, XfrDelegates xfrDelegates) {
			// Not considered a failure
			if (smartObjects.Count == 0) {
				return true;
			}

			IDynamicProgress acceptProgress = xfrDelegates == null ? null : xfrDelegates.DynamicProgressDelegates.OnOpenDynamicProgress();
			SmartObjectManager objMan = null;
			try {
				// Accept the inbox.
				objMan = new SmartObjectManager(_database.Xm8State, acceptProgress, null, xfrDelegates);
				bool result = ((SmartObjectManagerBusi)objMan).AcceptSmartObjects(smartObjects);
				if (Xact.CheckForShutdown(xfrDelegates)) {
					return false;
				}
				return result;
			} finally {
				if (objMan != null) {
					objMan.CleanUp();
				}
				if (xfrDelegates != null) {
					xfrDelegates.DynamicProgressDelegates.OnCloseDynamicProgress(acceptProgress);
				}
			}
		}

		/// <summary>
		/// Either failure sets ERROR and returns false, which ends LaunchSpecialRun's action chain.
		/// </summary>
		private bool AcceptInbox(XfrDelegates xfrDelegates) {
			List<SmartObject> smartObjects;
			if (!GetInboxSmartObjects(out smartObjects)) {
				_result = ERROR;
				return false;
			}

			if (!DoAcceptInbox(smartObjects, xfrDelegates)) {
				_result = ERROR;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Public and static, so it can run against any database. It has two phases: requesting
		/// pending inventory updates, then accepting smart objects. Failures are reported through
		/// the ref result, not the return value.
		/// </summary>
		public static bool DoAutomatic(AppDatabase database, XfrDelegates xfrDelegates, out bool acceptSmartObjectsAttempted, ref int result) {

			IDynamicProgress launchProgress = xfrDelegates == null ? null : xfrDelegates.DynamicProgressDelegates.OnOpenDynamicProgress();
			try {
				InventoryRecord[] recs;
				if (database.Xm8Tables.CoreTables.Inventory.GetPendingUpdates(out recs)) {
					List<InventoryRecord> dirty = new List<InventoryRecord>();
					XWDateTime threshold = new XWDateTime(true);
					foreach (InventoryRecord inventoryRecord in recs) {
						string header = ((InventorySelectionItem)inventoryRecord).GetHeader();
						if (!String.IsNullOrEmpty(header)) {
							SmartObject so = new SmartObject();
							so.ReadDownloadedHeader(header);
							string cd = so.Properties.GetValue(PropertyID.CorrelationDate);
							// Only eight-character correlation values are read, split as four
							// digits of year, two of month and two of day. Headers that are
							// missing or shorter are skipped.
							if (!String.IsNullOrEmpty(cd) && (cd.Length == 8)) {
								XWDateTime dt = new XWDateTime(Convert.ToInt32(cd.Substring(0, 4)), Convert.ToInt32(cd.Substring(4, 2)), Convert.ToInt32(cd.Substring(6, 2)));
								if (dt < threshold) {
									dirty.Add(inventoryRecord);
								}
							}
						}
					}
					if (dirty.Count > 0) {
						string reason;
						// The connect result is ignored; the method goes on to acceptance either
						// way.
						if (VelmeRoUtils.CreateRequests(dirty, database.Xm8Tables.CoreTables.Inventory, (ICoreState)database.Xm8State, out reason)) {
							XactNetConnect.Connect(true, true, null, launchProgress, database.Xm8State, xfrDelegates);
						}
					}
				}
			
				SmartObjectManager objMan = new SmartObjectManager(database.Xm8State, launchProgress, null, xfrDelegates);
				// Failed acceptance becomes ERROR when any recorded service-pack state is Failed,
				// and WARNING otherwise.
				if (!objMan.AcceptSmartObjects()) {
					int skipped = 0;
					foreach (DynamicProgressStateEnum state in _servicePackUpdatesRecorded.Values) {
						if (state == DynamicProgressStateEnum.Failed) {
							++skipped;
						}
					}
					result = (skipped > 0) ? ERROR : WARNING;
				}
				objMan.CleanUp();
				// Set only after acceptance has been tried, so an exception before this point
				// leaves no out value in effect.
				acceptSmartObjectsAttempted = true;

				if (Xact.CheckForShutdown(xfrDelegates)) {
					return false;
				}
			} finally {
				if (xfrDelegates != null) {
					xfrDelegates.DynamicProgressDelegates.OnCloseDynamicProgress(launchProgress);
				}
			}

			return true;
		}

		/// <summary>
		/// Runs only while service packing. It decides the data sub-step of the service pack: an
		/// earlier recorded state wins, otherwise a workstation that attempted acceptance counts as
		/// success.
		/// </summary>
		private void CheckForCompletedDataUpate(bool acceptSmartObjectsAttempted) {
			if (string.IsNullOrEmpty(_spVersionIfServicePacking)) {
				return;
			}

			PatcherUIData patcherUIData = new PatcherUIData();
			string key = GetServicePackUpdateKey(_spVersionIfServicePacking, PatcherUISubStepEnum.Data);
			if (!_servicePackUpdatesRecorded.ContainsKey(key)) {
				if (acceptSmartObjectsAttempted && ApplicationData.IsWorkStation) {
    				patcherUIData.SetSubState(_spVersionIfServicePacking, PatcherUISubStepEnum.Data, DynamicProgressStateEnum.Succeeded, null);
					_servicePackUpdatesRecorded.Add(key, DynamicProgressStateEnum.Succeeded);
				}
			}

			DynamicProgressStateEnum state;
			if (_servicePackUpdatesRecorded.TryGetValue(key, out state)) {
				if (state == DynamicProgressStateEnum.Succeeded) {
					// A success is marked finished only when the data version has reached the
					// target, meaning the comparison is zero or more.
					int comp = ServicePackData.CompareCurrentToTarget();
					if (comp >= 0) {
						// Valid if data version is greater than or equal to the sp version
						((DynamicProgressData)patcherUIData).SetFinished(true);						
					}
				}
				return;
			}

			// No recorded state and no attempt on a workstation means the data update is recorded
			// as Failed, with the log file attached.
			patcherUIData.SetSubState(_spVersionIfServicePacking, PatcherUISubStepEnum.Data, DynamicProgressStateEnum.Failed, Core.Data.Log.Filename);
			_servicePackUpdatesRecorded.Add(key, DynamicProgressStateEnum.Failed);
		}

		/// <summary>
		/// The program update succeeded only if the current version equals the service-pack version
		/// exactly. A mismatch records Failed with a log path of the form
		/// &lt;version&gt;.program.log in the local data folder, sets ERROR and returns false.
		/// </summary>
		private bool CheckForCompletedProgramUpdate() {
			if (string.IsNullOrEmpty(_spVersionIfServicePacking)) {
				return true;
			}

			bool success = (VersionData.CompareVersions(_spVersionIfServicePacking, VersionData.CurrentVersionActualValue) == 0);
			string failedNote = success ? null : Path.Combine(Paths.LocalDataPath, _spVersionIfServicePacking + ".program.log");
			DynamicProgressStateEnum state = success ? DynamicProgressStateEnum.Succeeded : DynamicProgressStateEnum.Failed;

			PatcherUIData patcherUIData = new PatcherUIData();
			string key = GetServicePackUpdateKey(_spVersionIfServicePacking, PatcherUISubStepEnum.Program);
			if (!_servicePackUpdatesRecorded.ContainsKey(key)) {
				patcherUIData.SetSubState(_spVersionIfServicePacking, PatcherUISubStepEnum.Program, state, failedNote);
				_servicePackUpdatesRecorded.Add(key, state);
			}

			if (state == DynamicProgressStateEnum.Failed) {
				_result = ERROR;
				return false;
			}

			// After a program success the data sub-step is shown as in progress, and
			// CheckForCompletedDataUpate settles it later.
			patcherUIData.SetSubState(_spVersionIfServicePacking, PatcherUISubStepEnum.Data, DynamicProgressStateEnum.InProgress, null);
			return true;
		}

		/// <summary>
		/// Static, so states persist across instances and are shared with the static callbacks.
		/// Keys take the form version|step. Every write first checks ContainsKey, so the first
		/// state recorded for a key is kept.
		/// </summary>
		private static readonly Dictionary<string, DynamicProgressStateEnum> _servicePackUpdatesRecorded = new Dictionary<string, DynamicProgressStateEnum>();

		/// <summary>
		/// Public entry for the post-accept callback. On success, reason is always null.
		/// </summary>
		public static bool PostAcceptSmartObject(PostAcceptSmartObjectArgs args, out string reason) {
			if (!PostAcceptServicePackSmartObject(args, out reason)) {
				return false;
			}

			reason = null;
			return true;
		}

		/// <summary>
		/// For version v and the Program step this gives "v|Program", using the enum member name.
		/// </summary>
		private static string GetServicePackUpdateKey(string spVersion, PatcherUISubStepEnum step) {
			return string.Format(@"{0}|{1}", spVersion, step);
		}

		/// <summary>
		/// Smart objects in slot 0, DBSchema objects and objects without NewVersionNbr pass through
		/// untouched. For the rest, an ObjectType starting with P in any case marks a program
		/// update, while anything else, including a missing type, marks a data update.
		/// </summary>
		private static bool PostAcceptServicePackSmartObject(PostAcceptSmartObjectArgs args, out string reason) {
			if (args.SmartObject.Slot == 0 || args.SmartObject.Type == SmartObjectTypeEnum.DBSchema) {
				reason = null;
				return true;
			}

			string spVersion = args.SmartObject.Properties.GetValue(PropertyID.NewVersionNbr);
			if (string.IsNullOrEmpty(spVersion)) {
				reason = null;
				return true;
			}

			string objType = args.SmartObject.Properties.GetValue(PropertyID.ObjectType);
			bool isDataUpdate = (objType == null || !objType.ToUpper().StartsWith(@"P"));

			bool result = args.Result;
			reason = args.Reason;
			PatcherUISubStepEnum step = isDataUpdate ? PatcherUISubStepEnum.Data : PatcherUISubStepEnum.Program;
			string key = GetServicePackUpdateKey(spVersion, step);
			PatcherUIData patcherUIData = new PatcherUIData();
			// Only a successful, attempted, non-skipped data update runs the post-data-update work
			// and records its state. Successful program updates record nothing here.
			if (result && args.Attempted && !args.SmartObject.Skipped) {
				if (isDataUpdate) {
					if (!Xact.DoPostDataUpdate(args.Xm8State, out reason)) {
						result = false;
					}

					if (!_servicePackUpdatesRecorded.ContainsKey(key)) {
						DynamicProgressStateEnum state = result ? DynamicProgressStateEnum.Succeeded : DynamicProgressStateEnum.Failed;
						patcherUIData.SetSubState(spVersion, step, state, result ? null : Core.Data.Log.Filename);
						_servicePackUpdatesRecorded.Add(key, state);
					}
				}
			}

			if (result && args.Attempted) {
				reason = null;
				return true;
			}

			// Reached when the object failed or was not attempted. Either way Failed is recorded,
			// yet the return still echoes result, so a successful object that was not attempted
			// returns true with Failed stored.
			if (!_servicePackUpdatesRecorded.ContainsKey(key)) {
				patcherUIData.SetSubState(spVersion, step, DynamicProgressStateEnum.Failed, Core.Data.Log.Filename);
				_servicePackUpdatesRecorded.Add(key, DynamicProgressStateEnum.Failed);
			}

			return result;
		}

		/// <summary>
		/// The executable is looked up relative to the current directory and started without
		/// waiting for it.
		/// </summary>
		private static void RunGarroNia() {
			if (File.Exists(@"GarroNia.exe")) {
				Process process = new Process { StartInfo = new ProcessStartInfo(@"GarroNia.exe") };
				process.Start();
			} else {
				DisplaySeriousError(string.Format(@"File {0} was not found", @"GarroNia.exe"));
			}
		}

		/// <summary>
		/// Proceeds only with the debug setting enabled, a non-historical version, no other suite
		/// versions beside the current standard one, and user confirmation. After that every
		/// cleanup step runs even if earlier ones fail, and any failure makes the result false.
		/// </summary>
		private static bool Reconfigure() {
			if (!DebugMode.AllowReconfigure) {
				DisplayInfo("You must set the AllowReconfigure registry value if you want to reconfigure");
				return false;
			}

			if (VersionData.IsHistoricalVersion) {
				DisplaySeriousError("Reconfigure hasn't been implemented for Multiple License installs");
				return false;
			}

			InstalledVersionInfo standardInfo = VersionData.StandardVersion;
			if (standardInfo != null && standardInfo.Version == VersionData.CurrentVersionStoredValue) {
				if (VersionData.AllOtherVersionsInSuite.Length > 0) {
					// Can't reconfigure if there is more than one version installed
					DisplaySeriousError("Reconfigure hasn't been implemented for Multiple License configurations");
					return false;
				}
			}

			if (!AskYesNoQuestion("Are you sure you want to reconfigure?")) {
				return false;
			}

			string corePath = Paths.SoftwareCorePath;

			string dataPath = Paths.GetDataPath();
			string commonDataPath = null;
			SharedTableManagers sharedTMs = null;
			Xm8TableManagers xm8TMs = null;
			// Connection failures only null the managers, which makes the matching drop below
			// skip.
			if (!string.IsNullOrEmpty(dataPath)) {
				string reason = string.Empty;
				string commonPathReason;
				Core.Db.Database.TableManager.ConnectFailureEnum failCode = default(Core.Db.Database.TableManager.ConnectFailureEnum);
				if (!Paths.GetCommonPath(dataPath, out commonDataPath, out commonPathReason)) {
					commonDataPath = null;
				} else {
					sharedTMs = new SharedTableManagers(new SharedTables());
					if (!((TableManagerCollection)sharedTMs).Connect(commonDataPath, false, out failCode, ref reason, false, true)) {
						sharedTMs = null;
					}
				}

				// The Ixrerio tables are built on new empty shared tables, not on the connected ones,
				// so dropping them touches only the data-path databases.
				Xm8Tables xm8Tables = new Xm8Tables(new CoreTables(new SharedTables()));
				xm8TMs = new Xm8TableManagers(xm8Tables);
				if (!((TableManagerCollection)xm8TMs).Connect(dataPath, false, out failCode, ref reason, false, true)) {
					xm8TMs = null;
				}
			}

			int nErrors = 0;

			// SmallUpdate.* folders are removed, and so are matching files except .exe ones. Any
			// exception stops this cleanup and counts one error.
			if (corePath != null) {
				try {
					foreach (string dirPath in Directory.GetDirectories(corePath, @"SmallUpdate.*")) {
						Directory.Delete(dirPath, true);
					}
					foreach (string filePath in Directory.GetFiles(corePath, @"SmallUpdate.*")) {
						if (!filePath.EndsWith(@".exe", System.StringComparison.CurrentCultureIgnoreCase)) {
							File.Delete(filePath);
						}
					}
				} catch (Exception exc) {
					++nErrors;
					DisplaySeriousError(exc.Message);
				}
			}

			if (sharedTMs != null) {
				List<Database> dropped = new List<Database>();
				if (!((TableManagerCollection)sharedTMs).DropAllDatabases(false, dropped, null, false)) {
					string names = string.Empty;
					foreach (Database db in dropped) {
						names += string.Format(@"{0},", db.Identity);
					}
					++nErrors;
					// The trailing comma is trimmed from the list of database identities.
					DisplaySeriousError(@"Could not drop database(s) " + names.TrimEnd(new[] { ',' }));
				}
			}

			if (xm8TMs != null) {
				List<Database> dropped = new List<Database>();
				if (!((TableManagerCollection)xm8TMs).DropAllDatabases(false, dropped, null, false)) {
					string names = string.Empty;
					foreach (Database db in dropped) {
						names += string.Format(@"{0},", db.Identity);
					}
					++nErrors;
					DisplaySeriousError(@"Could not drop database(s) " + names.TrimEnd(new[] { ',' }));
				}
			}

			if (commonDataPath != null) {
				try {
					if (Directory.Exists(commonDataPath)) {
						Directory.Delete(commonDataPath, true);
					}
				} catch (Exception ex) {
					++nErrors;
					DisplaySeriousError(string.Format(@"Could not delete directory '{0}'.\nReason: {1}", commonDataPath, ex.Message));
				}
			}

			if (dataPath != null) {
				try {
					if (Directory.Exists(dataPath)) {
						Directory.Delete(dataPath, true);
					}
				} catch (Exception ex) {
					++nErrors;
					DisplaySeriousError(string.Format(@"Could not delete directory '{0}'.\nReason: {1}", dataPath, ex.Message));
				}
			}

			// A true entry keeps any value whose name starts with the key; a false entry keeps
			// only an exact, case-insensitive match. Example: InstallCustomActionX is kept,
			// Software is kept, Software2 is deleted.
			Dictionary<string, bool> safeData = new Dictionary<string, bool> {
				{@"COMP_T", false},
				{@"Install_Lang", false},
				{@"Product_Code", false},
				{@"Product_Version", false},
				{@"Software", false},
				{@"InstallCustomAction", true},
				{@"Measurement System", false}
			};
			try {
				string[] rvNames = Core.Sys.Registry.GetRegistryValueNames(null);
				foreach(string rvName in rvNames) {
					bool skipIt = false;
					foreach(KeyValuePair<string, bool> safeValue in safeData) {
						if (rvName.StartsWith(safeValue.Key, StringComparison.CurrentCultureIgnoreCase)) {
							if (safeValue.Value) {
								skipIt = true;
								break;
							}
							if (string.Compare(rvName, safeValue.Key, true) == 0) {
								skipIt = true;
								break;
							}
						}
					}
					if (skipIt) {
						continue;
					}
					Core.Sys.Registry.DeleteRegistryValue(null, rvName);
				}
				// Every subkey is deleted after the values.
				string[] kpNames = Core.Sys.Registry.GetRegistrySubKeyNames(null);
				foreach (string kpName in kpNames) {
					Core.Sys.Registry.DeleteRegistryPath(null, kpName);
				}
			} catch (Exception exc) {
				++nErrors;
				DisplaySeriousError(exc.Message);
			}

			return nErrors == 0;
		}

		/// <summary>
		/// A revision that is not an integer returns false without spawning, and LaunchSpecialRun
		/// then launches the main application.
		/// </summary>
		private bool SmartUpdate(XfrDelegates xfrDelegates) {
			int revision;
			if (SysConvert.StringToInt(_smartUpdateRevision, out revision)) {
				bool success = Xm8FirstTime.SpawnUpdate(revision, _database.Xm8State, null, xfrDelegates);
				if (Xact.CheckForShutdown(xfrDelegates)) {
					return false;
				}
				return success;
			}
			return false;
		}

		/// <summary>
		/// Needs _xm8TMs from CanConnect. IsOnlyStandardVersion is loaded before the drop, because
		/// the shared cleanup below depends on it.
		/// </summary>
		private void DropDatabase() {

			bool success = false;
			if (_xm8TMs != null) {
				Xm8State xm8State = new Xm8State((IXm8Tables)_xm8TMs.Ixrerio);
				StandardVersionInfo svi = new StandardVersionInfo();
				if (svi.Load(((CoreState)xm8State).CoreTables)) {
					IsOnlyStandardVersion = svi.IsOnlyStandardVersion;
				}
				success = ((global::Core.Db.Database.Table)_xm8TMs.Ixrerio.Estimate).Database.Drop(); // 242's ITable holds no IDatabase; the tables are 240's Table
			}
			if (!success) {
				string msg = string.Format("{0}\n{1}", RS.COULD_NOT_DROP_DATABASE_UNINSTALL, RS.CONTINUE_TO_UNINSTALL_DATA_LEFT_INTACT(ApplicationData.GetApplicationForDisplay()));
				// Yes continues the uninstall with the data left in place; No fails it.
				_result = AskYesNoQuestion(msg) ? DONT_DELETE_DIR : ERROR;
				return;
			}

			// Cleared so that DeInit does not try to deinitialize a dropped database.
			_database = null;
			// Only drop if this is the last version
			ISharedTables shared = _xm8TMs.Ixrerio == null ? null : _xm8TMs.Ixrerio.Core.Shared;
			if (shared != null) {
				// The shared config database is dropped only when this is the only standard
				// version. Otherwise only this version's shared records are removed.
				if (IsOnlyStandardVersion) {
					if (!((global::Core.Db.Database.Table)shared.Config).Database.Drop()) {
						// Not an error
					}
				} else {
					FirstTime.RemoveSharedRecords(VersionData.CurrentVersionStoredValue, shared);
				}
			}

			// The folders are scheduled for deletion only without an error. The data folder is
			// included only on a workstation.
			if (_result == NO_ERROR) {
				if (ApplicationData.IsWorkStation) {
					DeleteDataDir = Paths.DataPath;
				}
				DeleteLocalDataDir = Paths.LocalDataPath;
			}
		}

		/// <summary>
		/// Profiles are split on commas without removing empty entries. Null means no profile list
		/// is passed.
		/// </summary>
		private bool TransferOut(XfrDelegates xfrDelegates) {
			string[] profileList = null;
			if (!String.IsNullOrEmpty(_profiles)) {
				profileList = _profiles.Split(new [] { ',' });
			}

			XfrBackupEngine engine = new XfrBackupEngine(_transferPath, profileList, _database.Xm8State, xfrDelegates, null, false);
			return engine.DoBackupSend(null);
		}

		private bool TransferIn(XfrDelegates xfrDelegates) {
			// With no path and no files, it falls back to an Ixrerio Backup folder inside the data
			// folder. If none exists, it returns false.
			if (_transferPath.Length == 0 && _xfrFiles.Count == 0) {
				DirectoryInfo di = new DirectoryInfo(Paths.DataPath);
				DirectoryInfo last = null;
				// This matches only the exact "Ixrerio Backup" name, so at most one folder is found.
				// The name comparison picks the greatest of any matches.
				DirectoryInfo[] subDirs = di.GetDirectories(@"Ixrerio Backup");
				for (int i = 0; i < subDirs.Length; ++i) {
					DirectoryInfo sub = subDirs[i];
					if (last == null || string.Compare(sub.Name, last.Name) > 0) {
						last = sub;
					}
				}
				if (last != null) {
					_transferPath = last.FullName;
				}
			}

			if (_transferPath.Length == 0 && _xfrFiles.Count == 0) {
				return false;
			}

			String[] profileList = null;
			if (!String.IsNullOrEmpty(_profiles)) {
				profileList = _profiles.Split(new [] { ',' });
			}

			int nErrors = 0;
			// Explicit files take precedence over the path. Every file is restored even after a
			// failure, and the result is true only if all succeed.
			if (_xfrFiles.Count > 0) {
				foreach (string path in _xfrFiles) {
					if (!BackupRestoreOne(path, profileList, xfrDelegates)) {
						++nErrors;
					}
				}
			} else if (!BackupRestoreOne(_transferPath, profileList, xfrDelegates)) {
				++nErrors;
			}
			return (nErrors == 0);
		}

		private bool BackupRestoreOne(string path, string[] profileList, XfrDelegates xfrDelegates) {
			XfrBackupEngine engine = new XfrBackupEngine(path, profileList, _database.Xm8State, xfrDelegates, null, false);
			return engine.DoBackupRestore(null, null);
		}

		/// <summary>
		/// Without profiles it does nothing and succeeds. Here empty entries are removed, so
		/// ",A,,B" yields A and B.
		/// </summary>
		private bool CheckForUpdates(XfrDelegates xfrDelegates) {
			if (!String.IsNullOrEmpty(_profiles)) {
				string[] profileList = _profiles.Split(new [] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				string reason;
				bool success = ProfileVersionManager.CheckForUpdates(new List<String>(profileList), _baseVersion, _database.Xm8State, out reason, xfrDelegates);
				if (Xact.CheckForShutdown(xfrDelegates)) {
					return false;
				}
				if (!success) {
					DisplayWarning(reason);
					return false;
				}
			}
			return true;
		}

		private bool ReturnLicenses(Core.Busi.VelmeRo.ConnectionResults connectionResults) {
			using (GetInst getInst = new GetInst((ICoreState)_database.Xm8State)) {
				// A zero return from RunGetInst means success. On failure or shutdown the user
				// decides: Yes counts as success, No as failure.
				bool success = (getInst.RunGetInst(null, InstallFlags.PreferCache | InstallFlags.UninstallQuery, null, null, connectionResults) == 0);
				if (!success || (connectionResults != null && connectionResults.ShutdownInfo.Shutdown)) {
					return AskYesNoQuestion(RS.UNABLE_TO_RETURN_LICENCES_UNINSTALL);
				}
			}
			return true;
		}


		private bool InstallNewProfiles(XfrDelegates xfrDelegates) {
			int nInstalled;
			// The installed count is not used; only success and shutdown matter.
			bool success = XactNetConnect.InstallNewProfiles(this._profiles, _database.Xm8State, null, out nInstalled, xfrDelegates);
			if (Xact.CheckForShutdown(xfrDelegates)) {
				return false;
			}
			return success;
		}

		/// <summary>
		/// An empty Location is allowed, but a missing one fails. Location_Original keeps the first
		/// value ever stored. Example: with Location P, SetWorkstation stores P as the original and
		/// clears Location; a later SetTypical finds it empty, keeps the original P, and writes P
		/// back.
		/// </summary>
		private static bool ToggleWorkstation(bool workstation, out string reason) {
			string location = Core.Sys.Registry.GetRegistryValue(string.Empty, @"Location");
			if (location == null) {
				reason = @"Could not determine data location from 'Location' registry entry";
				return false;
			}

			string originalLocation = Core.Sys.Registry.GetRegistryValue(string.Empty, @"Location_Original");
			if (string.IsNullOrEmpty(originalLocation)) {
				// If there was no mod, keep the original value
				originalLocation = location;
			}
			if (string.IsNullOrEmpty(originalLocation)) {
				reason = @"Could not determine original data location from either 'Location' or 'Location_Original' registry entries";
				return false;
			}

			string originalCommonPath;
			if (!Paths.GetCommonPath(originalLocation, out originalCommonPath, out reason)) {
				return false;
			}

			if (!Core.Sys.Registry.SetRegistryValue(string.Empty, @"Location_Original", originalLocation)) {
				reason = @"Could not set 'Location_Original' value in registry";
				return false;
			}

			if (!Core.Sys.Registry.SetRegistryValue(string.Empty, @"Location", workstation ? string.Empty : originalLocation)) {
				reason = @"Could not set 'Location' value in registry";
				return false;
			}

			SetupIni ini = new SetupIni(true);
			// HaveRemoteServer is the inverse of workstation.
			if (!ini.SetBoolValue(@"HaveRemoteServer", !workstation)) {
				reason = @"Could not set 'Have Remote Server' value in FT.INI";
				return false;
			}

			// The settings are switched for the data location and then for its common path; the
			// first failure stops the switch.
			if (!Core.Sys.Settings.UseSwappedOrOriginal(originalLocation, workstation, out reason)) {
				return false;
			}

			if (!Core.Sys.Settings.UseSwappedOrOriginal(originalCommonPath, workstation, out reason)) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Any answer other than Yes, including closing the box, counts as No.
		/// </summary>
		private static bool AskYesNoQuestion(string question) {
			return (MessageBoxNew.YesNoQuestionNoParent(question) == Core.MP.Model.Result.Yes);
		}

		/// <summary>
		/// These message helpers all show their boxes without a parent window.
		/// </summary>
		private static void DisplayInfo(string info) {
			MessageBoxNew.InfoNoParent(info);
		}

		private static void DisplayWarning(string warning) {
			MessageBoxNew.WarningNoParent(warning);
		}

		private static void DisplaySeriousError(string error) {
			MessageBoxNew.SeriousErrorNoParent(error);
		}
	}
}
