/*
 * Runs the one-time setup of this application on a workstation. It records the data and local-data
 * paths in the registry, takes an exclusive lock file in the data core folder so only one install
 * configures the same data at a time, and connects to the shared and product databases. It then
 * runs a fixed series of steps: core and licence configuration, unpacking packaged files, loading
 * initial records and post-finish cleanup. Each step method runs twice, first with stepsOnly true
 * to collect checklist titles for a StepsForm, then with false to do the work while the form
 * tracks progress. It can also find a previous install, transfer its data and licences, and
 * uninstall it while keeping its shortcuts.
 */
#region Imports

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Core.Busi;
using Core.Busi.XactNet;
using Core.Data;
using Core.Data.Res;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Core.UI.XactNet;

using IWshRuntimeLibrary;

using Ixrerio.App.FieldApp;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;

using TableManager = Core.Db.Database.TableManager;

#endregion

namespace Ixrerio.App.Helper
{
	/// <summary>
	/// Subclasses supply steps by overriding DataLocationSetup, LoadInitialRecords, PostFinished
	/// and FailureCleanup. The base versions succeed without doing anything, except PostFinished,
	/// which handles removal of the previous install.
	/// </summary>
	public class FirstTime : IDisposable
	{
		/// <summary>
		/// Combined with a suffix in GetFirstTimeRegistryKey to form the registry value whose
		/// presence marks setup as done.
		/// </summary>
		private const string FT_KEY_NAME = "FT";
		private const string CORE_DATA_DIR = @"Core\Data";
		/// <summary>
		/// Opened with FileShare.None, so a second process configuring the same data cannot open it
		/// while the first holds it.
		/// </summary>
		private const string UPDATE_LCK_FILE = "UPDATE_FT.lck";
		private const string X_EXE_FILENAME = @"x.exe";

		#region Fields

		/// <summary>
		/// Static so callers can read it through DontLogin() after the instance is gone. It is set
		/// at the end of ProcessFirstTime.
		/// </summary>
		private static bool _dontLogin;

		/// <summary>
		/// Created lazily by Connect. Once it is non-null, Connect returns true without
		/// reconnecting, so every later step shares this one connection.
		/// </summary>
		protected IXm8State _xm8State;
		protected readonly IWin32Window _parent;

		/// <summary>
		/// Exists only between OpenChecklist and CloseChecklist. StepBegin and StepComplete
		/// dereference it, so a step may run with stepsOnly false only inside that window.
		/// </summary>
		private StepsForm _stepsForm;
		private ConnectionResults _connectionResults;
		private bool _dataFound;

		/// <summary>
		/// Set by DataTransferPreviousData. CleanupPreviousInstall reads it to decide whether the
		/// previous install may be removed.
		/// </summary>
		private bool _backupSucceeded;
		/// <summary>
		/// Empty when there is no usable previous install. DoCore and CheckConfig read its Length,
		/// so CheckForPreviousData must assign it before either runs.
		/// </summary>
		private string _previousDataPath;
		private ApplicationVersionEnum _previousAppVersion;

		/// <summary>
		/// Titles gathered during the stepsOnly pass. Their order must match the order of StepBegin
		/// calls in the real pass, because the form advances through them in sequence.
		/// </summary>
		private readonly List<string> _steps = new List<string>();
		private FirstTimeIni _firstTimeIni;
		/// <summary>
		/// A null value means the ini setting has not been read yet.
		/// </summary>
		private bool? _ignoreBackupFailure;

		protected readonly DynamicProgressDelegates DynamicProgressDelegates;
		/// <summary>
		/// Saved so CloseChecklist can restore them. They are captured only while still null, so a
		/// second OpenChecklist cannot record its own handlers as the originals.
		/// </summary>
		private OpenDynamicProgressHandler _originalOpenDynamicProgressHandler;
		private CloseDynamicProgressHandler _originalCloseDynamicProgressHandler;

		/// <summary>
		/// Holds "Yes" or "No" once CheckForPreviousData has run. TestCopyPrevious throws while it
		/// is still null.
		/// </summary>
		private string _usePriorVersion;
		private ApplicationData.BoolEnum _debugWannaCopy;

		/// <summary>
		/// Stored-version key of the previous major version. It is used to look up the previous
		/// install's config, installed profiles and versions.ini entries.
		/// </summary>
		private readonly string PREVIOUS_DATA_STORED_VERSION =
			VersionData.FormatVersionStoredValue("27", Core.Data.BuildNo.BASE_MINOR_VERSION, false);

		#endregion // Fields

		#region Constructor

		public FirstTime(IWin32Window parent, DynamicProgressDelegates dynamicProgressDelegates)
		{
			_parent = parent;
			DynamicProgressDelegates = dynamicProgressDelegates;
		}

		#endregion // Constructor

		#region Dispose

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Only the checklist form is released here. The lock stream passed by reference belongs to
		/// the caller.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing && _stepsForm != null && !_stepsForm.IsDisposed)
			{
				_stepsForm.Dispose();
				_stepsForm = null;
			}
		}

		#endregion // Dispose

		#region Other functions

		/// <summary>
		/// Returns true only when the user cancels. Each *.lck file under dataPath\Core\Data is
		/// probed by opening it exclusively; a failure means another process holds it, and the user
		/// is asked to retry or cancel. After a retry the whole folder is rescanned once the
		/// current pass ends. Returns false when the folder is missing or no lock is held.
		/// </summary>
		private static bool DataInUse(IWin32Window parent, string dataPath)
		{
			string corePath = dataPath + Path.DirectorySeparatorChar + CORE_DATA_DIR + Path.DirectorySeparatorChar;
			string dataCorePath = corePath;
			if (!Directory.Exists(dataCorePath))
				return false;
			bool tryAgain = true;

			while (tryAgain)
			{
				tryAgain = false;

				string[] lckFiles = Directory.GetFiles(dataCorePath, "*.lck");

				int filesCount = lckFiles.Length;
				if (filesCount > 0)
				{
					FileStream fs;

					for (int counter = 0; counter < filesCount; ++counter)
					{
						try
						{
							// The file is only probed and closed at once; no lock is kept.
							fs = new FileStream(lckFiles[counter], FileMode.Open, FileAccess.ReadWrite, FileShare.None);
							fs.Close();
							fs.Dispose();
						}
						catch
						{
							// Silent mode is turned off when the process was started by the
							// wrapper, so the prompt is shown. The finally block restores it even
							// if the message box throws.
							bool savedSilent = ApplicationData.Silent;
							if (XwCommandLine.IsStartedByXiWrapper())
								ApplicationData.Silent = false;

							try
							{
								string msg = RS.PREV_VER_DATA_IN_USE(lckFiles[counter]);

								if (MessageBoxOld.RetryCancel(parent, msg) == DialogResult.Cancel)
									return true;

								tryAgain = true;
							}
							finally
							{
								ApplicationData.Silent = savedSilent;
							}
						}
					}
				}
			}

			return false;
		}

		public static bool DontLogin()
		{
			return _dontLogin;
		}

		private static string GetFirstTimeRegistryKey()
		{
			return FT_KEY_NAME + "_IXRERIO";
		}

		/// <summary>
		/// Any stored value, even an empty one, counts as done. Only a missing value means first
		/// time.
		/// </summary>
		public static bool IsFirstTime()
		{
			string regkey = GetFirstTimeRegistryKey();
			string value = Registry.GetRegistryValue("", regkey);
			return value == null;
		}

		/// <summary>
		/// After writing "1", the value is read back through IsFirstTime. Only when it reads back
		/// does the method mark the setup ini as Loaded and delete the unpacked XML data folder.
		/// Connect and UnpackageAllFiles both test that Loaded flag. The return value reflects only
		/// the registry write.
		/// </summary>
		private static bool SetFirstTimeDone()
		{
			string regkey = GetFirstTimeRegistryKey();
			bool siValue = Registry.SetRegistryValue("", regkey, "1");

			if (siValue && !IsFirstTime())
			{
				var setupIni = new SetupIni(false);
				setupIni.SetBoolValue("Loaded", true);

				RemoveUnpackagedFiles();
			}

			return siValue;

		}

		/// <summary>
		/// Waits until the update lock file can be opened exclusively, creating it if absent, and
		/// then closes it again, so the lock is not held on return. An IOException means another
		/// process holds the file and leads to the waiting loop. Any other exception is reported
		/// and returns false.
		/// </summary>
		private static bool WaitForLockFile(IWin32Window parent, string dataPath, string localDataPath)
		{
			string corePath = Paths.GetDataCorePath(dataPath);
			string dataCorePath = corePath;
			string updateLockFilePath = Path.Combine(dataCorePath, UPDATE_LCK_FILE);
			FileStream firstTimeLockStream;

			try
			{
				firstTimeLockStream = new FileStream(updateLockFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
				firstTimeLockStream.Close();
				firstTimeLockStream.Dispose();
				return true;
			}
			catch (IOException)
			{
			}
			catch (Exception exc)
			{
				MessageBoxOld.SeriousError(parent, exc.Message);
				return false;
			}

			// Reached only after an IOException on the first attempt.
			if (!Directory.Exists(dataCorePath))
			{
				MessageBoxOld.SeriousError(parent, RS.CANNOT_NAVIGATE_TO_DATA_PATH(dataCorePath));
				return false;
			}

			//////////////
			// must sync from network

			if (string.Compare(dataPath, localDataPath, true) == 0)
			{
				MessageBoxOld.SeriousError(parent, RS.LOCKED_FILES_CONFIG_DETECTED);
				return false;
			}

			bool retVal = true;
			using (var progressForm = new ProgressForm())
			{
				progressForm.Reset(RS.PROG_BAR_PROCESSING, null);

				progressForm.TopMost = true;
				progressForm.ShowProcessedCount = false;
				progressForm.ManualCancel = true; // Close button refused because we have a cancel button
				progressForm.TopMost = true;
				progressForm.FormBorderStyle = FormBorderStyle.FixedDialog;
				progressForm.StartPosition = FormStartPosition.CenterScreen;
				progressForm.Show(parent);

				progressForm.ChangeStep(RS.FIRST_TIME_WAITING, 60); // says "Waiting for another install to unlock files..."
				var start = new XWDateTime(true);

				// Polls once a second until the file opens, the user cancels, or a non-IO error
				// occurs. Application.DoEvents keeps the form responsive so its cancel button can
				// set DialogResult.
				for (; ; )
				{
					try
					{
						firstTimeLockStream = new FileStream(updateLockFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
						firstTimeLockStream.Close();
						firstTimeLockStream.Dispose();
						break;
					}
					catch (IOException)
					{
					}
					catch (Exception exc)
					{
						MessageBoxOld.SeriousError(parent, exc.Message);
						retVal = false;
						break;
					}

					if (progressForm.DialogResult == DialogResult.Cancel)
					{
						retVal = false;
						break;
					}

					Application.DoEvents();
					Thread.Sleep(1000);
					XWDateTime now = new XWDateTime(true);
					TimeSpan delta = now.Subtract(start);
					// The bar restarts every minute. For example, after 125 seconds, 125 % 60 = 5,
					// so the bar sits at step 5 of 60.
					int divideBySixty = (int)delta.TotalSeconds % 60; // Want to go from 0 - 60
					progressForm.StepTo(divideBySixty, divideBySixty, 60);
				}
				progressForm.Close();
			}
			return retVal;
		}

		/// <summary>
		/// Unlike WaitForLockFile, the stream stays open and is handed back, so the lock lasts
		/// until EndLock. Any failure, including an IOException, is reported as an install holding
		/// locked files.
		/// </summary>
		private static bool StartLock(IWin32Window parent, string file, out FileStream stream)
		{
			try
			{
				stream = new FileStream(file, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
				return true;
			}
			catch
			{
				MessageBoxOld.SeriousError(parent, RS.LOCKED_FILES_INSTALL_DETECTED);
				stream = null;
				return false;
			}
		}

		/// <summary>
		/// A null stream is accepted, so this can be called whether or not a lock was taken.
		/// </summary>
		private static void EndLock(FileStream stream)
		{
			if (stream != null)
			{
				stream.Close();
				stream.Dispose();
			}
		}

		#endregion // Other functions

		#region FirstTimeIni

		/// <summary>
		/// Loaded once on first access and reused afterwards. The file path that Load returns is
		/// not used.
		/// </summary>
		public FirstTimeIni FirstTimeIni
		{
			get
			{
				if (_firstTimeIni == null)
				{
					_firstTimeIni = new FirstTimeIni();
					string ftIniFilePath;
					_firstTimeIni.Load(out ftIniFilePath);
				}

				return _firstTimeIni;
			}
		}

		/// <summary>
		/// Only an explicit Yes in the ini gives true; No and Unknown both give false. The result
		/// is cached after the first read.
		/// </summary>
		public bool IgnoreBackupFailure
		{
			get
			{
				if (!_ignoreBackupFailure.HasValue)
				{
					_ignoreBackupFailure = FirstTimeIni.GetBoolEnum(FirstTimeIni.IgnoreBackupFailure) == Core.Data.ApplicationData.BoolEnum.Yes;
				}

				return _ignoreBackupFailure.Value;
			}
		}

		#endregion // FirstTimeIni

		#region Public

		public string PreviousDataPath
		{
			get { return _previousDataPath; }
		}

		public ApplicationVersionEnum PreviousAppVersion
		{
			get { return _previousAppVersion; }
		}

		public bool DataFound
		{
			get { return _dataFound; }
		}

		public IWin32Window Parent
		{
			get { return _parent; }
		}

		#endregion // Public

		#region Previous versions functions

		/// <summary>
		/// Every product build yields exactly one key, so the array always has one element.
		/// </summary>
		private static string[] PreviousVersionRegistryKeys
		{
			get
			{
				var keys = new List<string>();
				switch (BuildType.Product)
				{
					case BuildProductEnum.Remodelers:
						keys.Add("Software\\Fendanex\\XactRemodel27");
						break;
					case BuildProductEnum.UK:
						keys.Add("Software\\Fendanex\\JalterelUK27");
						break;
					default:
						keys.Add("Software\\Fendanex\\Jalterel27");
						break;
				}
				return keys.ToArray();
			}
		}

		#endregion

		#region Check for connection

		/// <summary>
		/// Created once. Its delegates route shutdown requests to NeedToShutdown and status text to
		/// the checklist form.
		/// </summary>
		private ConnectionResults ConnectionResults
		{
			get
			{
				if (_connectionResults == null)
				{
					_connectionResults = new ConnectionResults();
					_connectionResults.ConnectionDelegates.NeedToShutdownFunction = NeedToShutdown;
					_connectionResults.ConnectionDelegates.ConnectionStatusFunction = ConnectionStatus;
				}

				return _connectionResults;
			}
		}

		/// <summary>
		/// Status text is dropped when no checklist is open.
		/// </summary>
		private void ConnectionStatus(string status)
		{
			if (_stepsForm != null)
				_stepsForm.Item = status;
		}

		#endregion // Check for connection

		#region Getting started helpers

		private string GetHelpPath()
		{
			if (!string.IsNullOrEmpty(FirstTimeIni.AlternateHelpPath))
				return FirstTimeIni.AlternateHelpPath;

			return Core.Data.Paths.DataXM8Path;
		}

		/// <summary>
		/// Unzips help files for all cultures synchronously. When the ini says No it does nothing
		/// and returns true. Yes and Unknown both unzip. ProcessFirstTime runs the real pass only
		/// if this returns true.
		/// </summary>
		private bool StartHelpThread()
		{
			if (FirstTimeIni.GetBoolEnum(FirstTimeIni.UnzipHelps) == ApplicationData.BoolEnum.No)
				return true;

			string softwarePath = Core.Data.Paths.SoftwareCorePath;
			string helpDataPath = GetHelpPath();

			DataZip dz = new DataZip();

			string reason;
			if (!dz.UnzipAllCulturesHelpFiles(softwarePath, helpDataPath, out reason))
			{
				string msg = RS.COULD_NOT_UNZIP_HELP(reason ?? "<null>");
				MessageBoxOld.SeriousError(_parent, msg);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Takes the first value of the code-location command-line parameter. newPath is empty when
		/// the parameter is absent or has no values.
		/// </summary>
		private static bool CheckForOptionalLocationPath(out string newPath)
		{
			List<string> parameterValues;

			if (XwCommandLine.Parameters.TryGetValue(ParameterID.CodeLocation, out parameterValues) && parameterValues != null &&
					parameterValues.Count > 0)
			{
				newPath = parameterValues[0];
				return true;
			}

			newPath = string.Empty;
			return false;
		}

		/// <summary>
		/// A positive result is shown by callers as the server holding an older version, a negative
		/// one as newer. A failed connection also yields 0. Because Connect reuses an existing
		/// _xm8State, dataPath has no effect once a connection exists.
		/// </summary>
		private int CompareCodeToDataVersion([NotNull] string dataPath)
		{
			bool abort;

			if (!Connect(dataPath, out abort))
			{
				return 0;
			}

			string reason;
			int result = Core.Busi.Utils.CompareCodeToDataVersion(_xm8State, false, out reason);

			return result;
		}


		/// <summary>
		/// The named mutex is machine-wide. If another process holds it for more than one second,
		/// this returns false without configuring. An AbandonedMutexException, raised when the
		/// previous holder ended without releasing it, also returns false.
		/// </summary>
		public bool DoFirstTimeSingleInstance(bool keepLockFile, ref FileStream firstTimeLockStream, XfrDelegates xfrDelegates)
		{
			const string FIRST_TIME_MUTEX_NAME = "{ED356F44-5184-4464-B565-B696C45EB741} - Ixrerio First Time";

			using (var firstTime = new Mutex(false, FIRST_TIME_MUTEX_NAME))
			{
				try
				{
					if (!firstTime.WaitOne(1000, false))
					{
						return false;
					}

					return DoFirstTime(keepLockFile, ref firstTimeLockStream, xfrDelegates);
				}
				catch (AbandonedMutexException) // Happens when process ends unexpectedly
				{
					return false;
				}
			}
		}

		private bool DoFirstTime(bool keepLockFile, ref FileStream firstTimeLockStream, XfrDelegates xfrDelegates)
		{
			string optionalPath;

			// On a true first run, a code-location parameter is refused, because that mode only
			// validates an existing configuration.
			if (IsFirstTime())
			{
				if (CheckForOptionalLocationPath(out optionalPath))
				{
					MessageBoxOld.Warning(_parent, RS.UNABLE_TO_RUN_INIT_SETUP);
					return false;
				}
			}

			// Check for network typical
			if (!CheckForNetworkTypical())
			{
				return false;
			}

			string dataCorePath;
			try
			{
				// Reading DataCorePath can throw when paths are unresolved. In that case the
				// application is told to exit.
				dataCorePath = Core.Data.Paths.DataCorePath;
			}
			catch (Exception exc)
			{
				MessageBoxOld.SeriousError(_parent, exc.Message);
				Application.Exit();
				return false;
			}

			string updateLockFilePath = Path.Combine(dataCorePath, UPDATE_LCK_FILE);

			if (!GetRegistryPaths(_parent))
				return false;

			// With a code location, the method only checks that config.xml exists there and that
			// code and data versions match. It then returns without running the first-time steps.
			if (CheckForOptionalLocationPath(out optionalPath))
			{
				try
				{
					optionalPath = Path.Combine(optionalPath, "CORE");
				}
				catch
				{
					string etext = Core.Data.Res.RS.PATH_ERROR_DRIVE_MAPPING(optionalPath);
					MessageBoxOld.Warning(_parent, etext);
					return false;
				}

				string optionalConfig = Path.Combine(optionalPath, "config.xml");

				if (!File.Exists(optionalConfig))
				{
					MessageBoxOld.Warning(_parent, RS.UNABLE_TO_RUN_INIT_SETUP);
					return false;
				}

				int result = CompareCodeToDataVersion(Core.Data.Paths.DataPath);

				if (result != 0)
				{
					MessageBoxOld.SeriousError(
						_parent,
						result > 0 ? RS.SERVER_HAS_OLDER_VERSION : RS.SERVER_HAS_NEWER_VERSION_MUST_UPDATE_WORKSTATION);
					return false;
				}

				return true;
			}

			// A lock already held by the caller means there is nothing to wait for.
			if (firstTimeLockStream == null)
			{
				if (!WaitForLockFile(_parent, Core.Data.Paths.DataPath, Core.Data.Paths.LocalDataPath))
				{
					return false;
				}
			}

			if (IsFirstTime())
			{
				var result = ProcessFirstTime(keepLockFile, ref firstTimeLockStream, updateLockFilePath, out bool tryAgain, xfrDelegates);
				if (!result)
				{
					// tryAgain is set when the user chose to retry after cancelling the data
					// location wizard. Deleting Location and LocalData makes
					// CheckForNetworkTypical ask for paths again in the recursive call. The lock
					// stream passed on is whatever ProcessFirstTime left, which is null unless
					// keepLockFile was true. The recursion repeats for as long as the user keeps
					// retrying.
					if (tryAgain)
					{
						Registry.DeleteRegistryValue("", "Location");
						Registry.DeleteRegistryValue("", "LocalData");

						result = DoFirstTime(keepLockFile, ref firstTimeLockStream, xfrDelegates);
						return result;
					}
				}

				return result;
			}

			return true;
		}

		private bool ProcessFirstTime(bool keepLockFile, ref FileStream firstTimeLockStream, string updateLockFilePath, out bool tryAgain, XfrDelegates xfrDelegates)
		{
			tryAgain = false;

			// The lock taken here is held across all the steps and released below unless
			// keepLockFile is set.
			if (firstTimeLockStream == null)
			{
				FileStream stream;
				if (StartLock(_parent, updateLockFilePath, out stream))
				{
					if (stream != null)
					{
						firstTimeLockStream = stream;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			// Steps
			_steps.Clear();

			// Returns false only when the user cancelled the connection retry prompt. A quiet
			// connection failure lets setup continue.
			if (!CheckForExistingData())
			{
				return false;
			}

			// Must run before DoCore, because DoCore and CheckConfig read _previousDataPath.
			CheckForPreviousData(Core.Data.Paths.GetDataPath());

			// Dry pass: each call with true only adds a title through AddStep, building the list
			// OpenChecklist shows.
			bool stepsOnly = true;
			bool restoredDatabase;
			DataLocationSetup(stepsOnly, out restoredDatabase);
			DoCore(true);
			UnpackageAllFiles(0, restoredDatabase, true);
			LoadInitialRecords(true);
			PostFinished(true, xfrDelegates);

			// Open checklist

			OpenChecklist();

			bool savedFtIni = StartHelpThread();

			if (savedFtIni)
			{
				stepsOnly = false;
				// A false result here means the data location wizard was cancelled. In silent mode
				// the question defaults to its second button.
				savedFtIni = DataLocationSetup(stepsOnly, out restoredDatabase);

				if (!savedFtIni)
				{
					string msg = RS.CANCELLED_DB_CONN_WIZARD;
					DialogResult result = MessageBoxOld.YesNoQuestion(_parent, msg, ApplicationData.Silent ? MessageBoxDefaultButton.Button2 : 0);
					if (result == DialogResult.Yes)
					{
						tryAgain = true;
					}
				}
			}

			// Each step runs only if every earlier one succeeded. The first failure skips the rest
			// and leads to FailureCleanup.
			if (savedFtIni)
				savedFtIni = DoCore(stepsOnly);

			if (savedFtIni)
				savedFtIni = UnpackageAllFiles((int)_xm8State.CompanyType, restoredDatabase, stepsOnly);

			if (savedFtIni)
				savedFtIni = LoadInitialRecords(stepsOnly);

			// The done marker is written before PostFinished, so a later failure there still
			// leaves setup marked as done.
			if (savedFtIni)
				savedFtIni = SetFirstTimeDone();

			if (savedFtIni)
				savedFtIni = PostFinished(stepsOnly, xfrDelegates);

			if (!savedFtIni)
			{
				FailureCleanup();
			}

			// Complete

			if (!keepLockFile)
			{
				EndLock(firstTimeLockStream);
				firstTimeLockStream = null;
			}

			// Close checklist

			CloseChecklist();

			if (!savedFtIni || Xact.CheckForShutdown(xfrDelegates))
			{
				_dontLogin = true;
				return false;
			}

			// Only an explicit No suppresses login; Yes and Unknown both allow it.
			_dontLogin = FirstTimeIni.GetBoolEnum(FirstTimeIni.LoginAfterConfiguring) == ApplicationData.BoolEnum.No;

			// Enable QA
			switch (FirstTimeIni.GetBoolEnum(FirstTimeIni.EnableQaAgent))
			{
				case Core.Data.ApplicationData.BoolEnum.Yes:
					Core.Data.QaAgent.IsEnabled = true;
					break;
				case Core.Data.ApplicationData.BoolEnum.No:
					Core.Data.QaAgent.IsEnabled = false;
					break;
			}

			return true;
		}

		/// <summary>
		/// The dry pass adds one title. The real pass checks previous-data locks and connects. It
		/// then records version entries, post-connect and post-data-update versions and the data
		/// version, and loads profiles if none exist. Finally it runs CheckConfig for licences,
		/// prepares folders and copies URL overrides from the ini. Some failures return at once
		/// without calling StepComplete.
		/// </summary>
		private bool DoCore(bool stepsOnly)
		{
			bool savedFtIni = true;
			bool noError;
			string reason = default;
			if (stepsOnly)
			{
				// Configure Core
				AddStep(RS.CONFIGURE_LICENSE_INFORMATION);
			}
			else
			{
				StepBegin();

				// Validate lck files
				if ((_previousDataPath.Length > 0) && DataInUse(_parent, _previousDataPath))
				{
					savedFtIni = false;
				}

				// Validate connection
				if (savedFtIni && !Connect(Core.Data.Paths.DataPath, out noError))
				{
					MessageBoxOld.SeriousError(_parent, RS.UNABLE_CONNECT_DB);
					savedFtIni = false;
				}

				if (savedFtIni)
				{
					if (!Xact.ValidateSysDateTime(_parent, _xm8State))
						return false;

					// Add new active versions

					if (!VersionData.IsHistoricalVersion)
					{
						IIniFile iniFile = _xm8State.CoreTables.Shared.IniFile;
						if (iniFile != null)
						{
							if (iniFile.Count("versions.ini", "Actual Versions", VersionData.CurrentVersionStoredValue, 1) == 0)
							{
								if (!iniFile.AddOrUpdate(
										false,
										"versions.ini", "Actual Versions", VersionData.CurrentVersionStoredValue,
										VersionData.CurrentVersionActualValue))
								{
									reason = Ixrerio.Data.Res.RS.COULD_NOT_UPDATE_VERSION_IN_TABLE(
										_xm8State.CoreTables.Shared.IniFile.GetName(
											   NameStyleEnum.Display));
									MessageBoxOld.SeriousError(_parent, reason);
									return false;
								}
							}
						}
					}

					// Post connect

					var setupIni = new SetupIni(false);
					// The post-connect version is written to both the local and the shared setup
					// ini. The post-data-update version below goes only to the local one.
					if (!setupIni.SetPostConnectVersion(VersionData.CurrentVersionActualValue, Xact.GetPostConnectVersion(false), out reason))
					{
						MessageBoxOld.SeriousError(_parent, reason);
						return false;
					}

					var setupShareIni = new SetupIni(true);
					if (!setupShareIni.SetPostConnectVersion(VersionData.CurrentVersionActualValue, Xact.GetPostConnectVersion(true), out reason))
					{
						MessageBoxOld.SeriousError(_parent, reason);
						return false;
					}

					// Post data update

					if (!setupIni.SetPostDataUpdateVersion(VersionData.CurrentVersionActualValue, Xact.PostDataUpdateVersion, out reason))
					{
						MessageBoxOld.SeriousError(_parent, reason);
						return false;
					}

					// Data version

					if (!Core.Busi.Utils.SetDataVersion(Convert.ToInt32(BuildNo.MINOR_VERSION), _xm8State.CoreTables))
					{
						reason = Ixrerio.Data.Res.RS.COULD_NOT_UPDATE_VERSION_IN_TABLE(
							_xm8State.CoreTables.GlobalData.GetName(NameStyleEnum.Display));
						MessageBoxOld.SeriousError(_parent, reason);
						return false;
					}

					// Get profiles
					var profileTable = _xm8State.CoreTables.Profile;
					if (profileTable != null)
					{
						// When no profiles exist for this application, the profile table is
						// unzipped to the local XML folder, imported, and the folder deleted. The
						// folder is deleted even when the import fails, but not when unzipping
						// fails. When profiles already exist, they are synced from the shared
						// tables instead.
						if (profileTable.Count(-1, (int)ApplicationEnum.Ixrerio) == 0)
						{
							reason = string.Empty;
							var xmlTableDir = Core.Data.Paths.LocalDataXm8XMLDataPath;
							var zip = new DataZip();

							if (!zip.UnzipProfileTable(Core.Data.Paths.SoftwareCorePath, xmlTableDir, ref reason))
							{
								string msg = RS.UNABLE_EXTRACT_PROFILE_DATA(reason);
								MessageBoxOld.SeriousError(_parent, msg);
								savedFtIni = false;
							}

							// Load profiles
							if (savedFtIni)
							{
								var dir = new RealDirectory(xmlTableDir);
								PreWriteResultEnum[] results = null;
								savedFtIni = profileTable.Import(dir, new Core.Interface.IDatabase.ImportOptions(true, true, true), null, out results, null, out reason);

								Directory.Delete(xmlTableDir, true);

								if (!savedFtIni)
								{
									string msg = RS.UNABLE_LOAD_PROFILE_DATA(reason);
									MessageBoxOld.SeriousError(_parent, msg);
								}
							}
						}
						else
						{
							profileTable.SyncWithShared();
						}
					}
				}

				if (savedFtIni)
					savedFtIni = CheckConfig();

				// Setup XCentral folders
				if (savedFtIni)
					try
					{
						SetupXCentralFolders(_xm8State.Instance);
					}
					catch (Exception exc)
					{
						MessageBoxOld.SeriousError(_parent, exc.Message);
					}

				if (savedFtIni)
				{
					// Overrides

					foreach (UrlEnum url in Enum.GetValues(typeof(UrlEnum)))
					{
						if (url != UrlEnum.Unknown)
						{
							bool force = url == UrlEnum.SalesLastDitchHTTP; // Needs to add "https://" if it was not added already.
							CopyFirstTimeUrl(url, force);
						}
					}
				}

				StepComplete(savedFtIni);
			}

			return savedFtIni;
		}

		/// <summary>
		/// An empty or missing ini value leaves the stored URL untouched. With forceHttp, a value
		/// that has no scheme gets the https prefix.
		/// </summary>
		private void CopyFirstTimeUrl(UrlEnum urlType, bool forceHttp)
		{
			string url = FirstTimeIni.GetUrl(urlType);
			if (!string.IsNullOrEmpty(url))
			{
				if (forceHttp && !UrlHelper.HasScheme(url))
				{
					url = @"https://" + url;
				}
				Core.Data.Urls.PutURL(urlType, url);
			}
		}

		private static void SetupXCentralFolders(int instance)
		{
			// Create directory if it doesn't exist
			string result = Paths.DataXCentralPath;
			result = Paths.GetInboxPath(instance);
			result = Paths.GetOutboxPath(instance);
		}

		/// <summary>
		/// Always false for builds other than this product. A value already stored in the shared
		/// setup ini wins. Otherwise the first-time ini decides, and Unknown makes the user choose,
		/// defaulting to No. The result is written back to the shared setup ini so the question is
		/// asked only once.
		/// </summary>
		protected bool HaveRemoteServer()
		{
			if (BuildType.Product != BuildProductEnum.Fusion)
				return false;

			string value = null;
			string reason = null;

			SetupIni siServiceTotalIni = new SetupIni(true);
			if (siServiceTotalIni.GetValue("HaveRemoteServer", ref value, out reason))
				return value == "Yes";

			var have = FirstTimeIni.GetBoolEnum(FirstTimeIni.HaveRemoteDatabase);
			if (have == ApplicationData.BoolEnum.Unknown)
			{
				have = ApplicationData.BoolEnum.No;
				if (MessageBoxOld.YesNoQuestion(
						_parent, RS.NEED_SETUP_CONNECTION_REMOTE_SERVER, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					have = ApplicationData.BoolEnum.Yes;
				}
			}

			siServiceTotalIni.SetBoolValue("HaveRemoteServer", have == ApplicationData.BoolEnum.Yes);

			return have == ApplicationData.BoolEnum.Yes;
		}

		protected void AddStep(string step)
		{
			_steps.Add(step);
		}

		protected void StepBegin()
		{
			_stepsForm.StepBegin();
		}

		protected void StepComplete(bool succeeded)
		{
			_stepsForm.StepComplete(succeeded);
		}

		/// <summary>
		/// Builds the form from the titles gathered in the dry pass. It swaps the dynamic progress
		/// delegates so that progress opened during the steps, as in UnpackageAllFiles, reports
		/// into the steps form.
		/// </summary>
		private void OpenChecklist()
		{
			string applicationName = ApplicationData.GetApplicationForDisplay();

			string title = RS._CONFIGURATION(applicationName);
			var stepInfos = new List<StepInfo>();
			for (int nStep = 0; nStep < _steps.Count; ++nStep)
			{
				stepInfos.Add(new StepInfo(_steps[nStep]));
			}

			_stepsForm = new StepsForm();
			_stepsForm.Initialize(title, stepInfos, true, StepsForm.CornerEnum.TopRight);
			_stepsForm.ShowIfNeeded();

			if (_originalOpenDynamicProgressHandler == null)
				_originalOpenDynamicProgressHandler = DynamicProgressDelegates.OpenDynamicProgressFunction;

			if (_originalCloseDynamicProgressHandler == null)
				_originalCloseDynamicProgressHandler = DynamicProgressDelegates.CloseDynamicProgressFunction;

			DynamicProgressDelegates.OpenDynamicProgressFunction = OpenDynamicProgress;
			DynamicProgressDelegates.CloseDynamicProgressFunction = CloseDynamicProgress;
		}

		/// <summary>
		/// Restores the saved delegates before disposing the form. _stepsForm must be non-null
		/// here.
		/// </summary>
		private void CloseChecklist()
		{
			DynamicProgressDelegates.OpenDynamicProgressFunction = _originalOpenDynamicProgressHandler;
			DynamicProgressDelegates.CloseDynamicProgressFunction = _originalCloseDynamicProgressHandler;

			_stepsForm.CloseIfShowing();
			_stepsForm.Dispose();
			_stepsForm = null;
		}

		private IDynamicProgress OpenDynamicProgress()
		{
			return _stepsForm;
		}

		/// <summary>
		/// Nothing is closed, because the steps form is closed and disposed by CloseChecklist.
		/// </summary>
		private static void CloseDynamicProgress(IDynamicProgress prog)
		{
		}

		#endregion // Getting started helpers

		/// <summary>
		/// Only the first licence document is examined. It counts when at least one licence is
		/// allowed.
		/// </summary>
		private static bool ConfigHasLicenses([NotNull] ConfigDoc doc)
		{
			LicenseDoc licenseDoc;
			if (doc.Licenses.GetFirst(out licenseDoc))
			{
				if (licenseDoc.Allowed.AtLeastOne)
					return true;
			}

			return false;
		}

		private bool CurrentInstallHasLicenses()
		{
			ConfigDoc configDoc;
			return _xm8State.CoreTables.Shared.Config.Get(out configDoc) && ConfigHasLicenses(configDoc);
		}

		/// <summary>
		/// Succeeds at once when the current install is already licensed. Otherwise, if the
		/// previous install had licences, its data may be transferred and its configuration copied.
		/// When its configuration is not copied, a blank xcentral.ini is created and the licence
		/// setup form is run.
		/// </summary>
		private bool CheckConfig()
		{
			string reason = null;

			if (CurrentInstallHasLicenses())
			{
				return true;
			}

			bool previousInstallHasLicenses = false;
			if (_previousDataPath.Length > 0)
			{
				previousInstallHasLicenses = PreviousInstallHasLicenses();
			}

			// A failed data transfer aborts before any configuration is copied.
			if (previousInstallHasLicenses && WannaCopyData() && !DataTransferPreviousData(out reason))
			{
				MessageBoxOld.SeriousError(_parent, RS.CANNOT_BACKUP_PREVIOUS_DATA(reason));
				return false;
			}

			bool savedFtIni = true;

			if (previousInstallHasLicenses && WannaCopyConfiguration())
			{
				IIniFile iniFile = _xm8State.CoreTables.Shared.IniFile;

				var originalSettings = new PreviousInstallSettings();

				bool copiedPreviousSettings = false;
				bool movedLicensesOver = false;
				bool addedMajorUpgradeRecord = false;

				string savedErrorReason = null;
				try
				{
					// Each flag records a completed change so the finally block can undo exactly
					// what was done.
					copiedPreviousSettings = CopyPreviousInstallSettings(false, originalSettings, out reason);
					if (!copiedPreviousSettings)
					{
						savedFtIni = false;
						savedErrorReason = RS.CANNOT_COPY_CONFIG(reason);
					}

					if (savedFtIni)
					{
						movedLicensesOver = _xm8State.MoveLicensesBetweenInstalls(_previousDataPath, PREVIOUS_DATA_STORED_VERSION, false, true, out reason);
						if (!movedLicensesOver)
						{
							savedFtIni = false;
							savedErrorReason = RS.CANNOT_COPY_CONFIG(reason);
						}

						string versionSection;
						// Recorded so profile management knows which actual version is being
						// upgraded from.
						if (iniFile.Get("versions.ini", "Actual Versions", PREVIOUS_DATA_STORED_VERSION, out versionSection))
						{
							ManageProfilesData.UpgradingFromActualVersion = versionSection;
						}
					}

					if (savedFtIni)
					{
						// The major-upgrade record is added only if none exists for the previous
						// version. So the undo below removes it only when this run added it.
						if (iniFile.Count("versions.ini", "Major Upgrade", PREVIOUS_DATA_STORED_VERSION, 1) == 0)
						{
							addedMajorUpgradeRecord = iniFile.AddOrUpdate(false, "versions.ini", "Major Upgrade", PREVIOUS_DATA_STORED_VERSION, VersionData.CurrentVersionStoredValue);
						}
					}

					if (savedFtIni)
					{
						// Cleared so InstallType is worked out again now that licences have moved.
						_xm8State.ClearInstallType();

						// With previous licenses, we might as well try connecting
						if (_xm8State.InstallType == InstallTypeEnum.Ixrerio)
						{
							Core.Sys.ProgressHelpers.Begin(_stepsForm, RS.CONNECTING_TO_LORDEVEX, int.MaxValue);
							try
							{
								using (var client = new Core.UI.VelmeRo.StandardClient())
								{
									var protocol = new ProtocolParams(LicenseStyleEnum.Remote, RegisterStyleEnum.Confirm, InventoryStyleEnum.Skip, UploadDownloadStyleEnum.Quick);
									var connectionParams = new ConnectionParams(protocol, OutboxFlagEnum.FailOnData, RequestForUsersEnum.RequestFormForUsername, SmartObjectTypeEnum.Unknown, "");

									client.Initialize(Core.MP.VelmeRo.Model.ClientStyleEnum.SimpleLicenseWorkflow, connectionParams, _xm8State, ConnectionResults);
									savedFtIni = client.ShowDialog(_parent, false);
								}

								// A shutdown request fails the copy without setting an error
								// reason.
								if (BaseClient.CheckForShutdown(_parent, ConnectionResults))
								{
									savedFtIni = false;
								}
								else if (!savedFtIni)
								{
									savedErrorReason = RS.CANNOT_COPY_CONFIG(Ixrerio.Data.Res.RS.ERROR_COMMUNICATING_WITH_XACTNET);
								}
							}
							finally
							{
								Core.Sys.ProgressHelpers.End(_stepsForm);
							}
						}
					}

					if (savedFtIni)
					{
						if (!Xact.CheckVersionProfile(_xm8State))
						{
							savedErrorReason = RS.CANT_REGISTER_WRONG_VERSION(ApplicationData.SalesPhoneNumber);
							savedFtIni = false;
						}
					}
				}
				finally
				{
					// On failure, changes are undone in reverse order: the major-upgrade record,
					// then the licences moved back (undo flag true), then the copied settings. The
					// error is shown after that.
					if (!savedFtIni)
					{
						if (addedMajorUpgradeRecord)
							iniFile.Delete("versions.ini", "Major Upgrade", PREVIOUS_DATA_STORED_VERSION);

						if (movedLicensesOver)
							_xm8State.MoveLicensesBetweenInstalls(_previousDataPath, PREVIOUS_DATA_STORED_VERSION, true, true, out reason);

						if (copiedPreviousSettings)
							CopyPreviousInstallSettings(true, originalSettings, out reason);

						MessageBoxOld.SeriousError(_parent, savedErrorReason);
					}
				}
			}
			else
			{
				// Create xcentral.ini

				if (!CreateXCentralIni())
					return false;

				// Do getinst

				Core.Sys.ProgressHelpers.Begin(_stepsForm, RS.CONNECTING_TO_LORDEVEX, int.MaxValue);
				try
				{
					savedFtIni = CallGetInst(ConnectionResults);

					if (BaseClient.CheckForShutdown(_parent, ConnectionResults))
						return false;
				}
				finally
				{
					Core.Sys.ProgressHelpers.End(_stepsForm);
				}
			}

			return savedFtIni;
		}

		public void NeedToShutdown(ShutdownInfo shutdownInfo)
		{
		}

		/// <summary>
		/// Acts only when xcentral.ini has no records at all. It writes an empty CD key, network
		/// address and Connect value, and clears the cached company and install types so they are
		/// read again. Every write is attempted even after a failure, and any failure shows one
		/// warning.
		/// </summary>
		private bool CreateXCentralIni()
		{
			bool retVal = true;
			var coreIniFile = _xm8State.CoreTables.IniFile;
			if (coreIniFile.Count("xcentral.ini", null, null, 1) == 0)
			{
				if (!coreIniFile.AddOrUpdate(false, "xcentral.ini", "User", "CD Key", ""))
				{
					retVal = false;
				}

				_xm8State.ClearCompanyType();

				if (!IniFileRecord.SetXactNetAddress(_xm8State.CoreTables, "", false))
				{
					retVal = false;
				}

				if (!coreIniFile.AddOrUpdate(false, "xcentral.ini", "User", "Connect", ""))
				{
					retVal = false;
				}

				_xm8State.ClearInstallType();

				if (!retVal)
				{
					MessageBoxOld.Warning(_parent, RS.ERR_44019);
				}
			}

			return retVal;
		}

		/// <summary>
		/// UseSetup is forced on for the form and restored in the finally block. The recommended
		/// install count comes from the ini; empty gives null, and a non-numeric value makes
		/// Convert.ToInt32 throw. A non-zero result deletes the config and every installed profile
		/// record.
		/// </summary>
		private bool CallGetInst(ConnectionResults connectionResults)
		{
			var origUseSetup = connectionResults.UseSetup;
			connectionResults.UseSetup = true;
			try
			{
				using (var getInstForm = new Core.UI.VelmeRo.GetInst(_xm8State))
				{
					int? numberInstalls = null;
					string recommendedInstalls = FirstTimeIni.NumberofInstalls;
					if (recommendedInstalls.Length > 0)
						numberInstalls = Convert.ToInt32(recommendedInstalls);

					int nResult = getInstForm.RunGetInst(_parent, Core.Data.XactNet.InstallFlags.None, FirstTimeIni.Profiles, numberInstalls, connectionResults);

					if (BaseClient.CheckForShutdown(_parent, connectionResults))
						return false;

					if (nResult != 0)
					{
						MessageBoxOld.Warning(_parent, RS.LICENSE_CONFIG_APP_FAILED);

						// Configuring licenses failed; undo these changes.
						_xm8State.CoreTables.Config.Delete();
						_xm8State.CoreTables.InstalledProfile.Delete(-1);
						return false;
					}
				}
			}
			finally
			{
				connectionResults.UseSetup = origUseSetup;
			}

			return true;
		}

		/// <summary>
		/// The real pass unpacks, in order: core files into local data, core data files, profile
		/// folders, Xm8 files and Xcentral files. XML data is unpacked only when this is not a
		/// multi-machine setup and Loaded is not yet set. After that, the profile table is removed
		/// from the unpacked XML data.
		/// </summary>
		public bool UnpackageAllFiles(int companyType, bool restoredDatabase, bool stepsOnly)
		{
			bool retVal = true;
			string reason = null;

			if (stepsOnly)
			{
				AddStep(RS.UNPACKAGE_FILES);
			}
			else
			{
				StepBegin();

				if (!string.IsNullOrEmpty(Core.Data.Paths.GetDataPath()))
				{
					retVal = GetRegistryPaths(_parent);
				}

				if (retVal)
				{
					string companyTypeStr = companyType.ToString();

					int counter = 0;
					// The first failure retries silently; later failures ask. For example, attempt
					// 1 fails and the loop repeats, attempt 2 fails and prompts, Retry leads to
					// attempt 3, and Cancel ends with false.
					while (true)
					{
						++counter;

						var dz = new DataZip();
						// While the checklist is open, the delegates return the steps form, so
						// unzip progress shows there.
						var progress = DynamicProgressDelegates == null ? null : DynamicProgressDelegates.OnOpenDynamicProgress();
						try
						{
							dz.Progress = progress;

							string softwarePath = Core.Data.Paths.SoftwareCorePath;

							retVal = dz.UnzipCoreFiles(softwarePath, Core.Data.Paths.LocalDataPath, companyTypeStr, out reason);

							if (retVal)
								retVal = dz.UnzipCoreDataFiles(softwarePath, Core.Data.Paths.DataPath, companyTypeStr, out reason);

							if (retVal)
								retVal = CreateProfileFolders();

							if (retVal)
								retVal = dz.UnzipXm8Files(softwarePath, Core.Data.Paths.DataPath, companyTypeStr, out reason);

							if (retVal)
								retVal = dz.UnzipXcentralFiles(softwarePath, Core.Data.Paths.DataPath, out reason);

							if (retVal && !XwCommandLine.Contains(ParameterID.MultiMachineSetup))
							{
								var siDatabaseIni = new SetupIni(false);

								if (!siDatabaseIni.IsValueYes("Loaded"))
								{
									retVal = dz.UnzipXmlDataFiles(restoredDatabase, softwarePath,
																														Core.Data.Paths.LocalDataXm8XMLDataPath,
																														companyTypeStr, out reason);

									if (retVal)
									{
										retVal = DataZip.RemoveProfileTable(Core.Data.Paths.LocalDataXm8XMLDataPath, ref reason);
									}
								}
							}

							// When helps are not unzipped, only the alternate help folder is
							// created if it is missing. GetHelpPath returns that alternate path
							// here, and errors are ignored.
							if (retVal && FirstTimeIni.GetBoolEnum(FirstTimeIni.UnzipHelps) == ApplicationData.BoolEnum.No)
							{
								// Create alternate data path

								try
								{
									if (!string.IsNullOrEmpty(FirstTimeIni.AlternateHelpPath))
									{
										if (!Directory.Exists(FirstTimeIni.AlternateHelpPath))
										{
											string realHelpDataPath = GetHelpPath();
											if (realHelpDataPath != null)
											{
												Directory.CreateDirectory(realHelpDataPath);
											}
										}
									}
								}
								catch
								{ }
							}
						}
						finally
						{
							if (DynamicProgressDelegates != null)
								DynamicProgressDelegates.OnCloseDynamicProgress(progress);
						}

						if (retVal)
							break;

						if (counter > 1)
						{
							string msg = RS.UNABLE_UNPACKAGE_DATA_FILES(reason);

							if (MessageBoxOld.RetryCancel(_parent, msg) != DialogResult.Retry)
								break;
						}
					}
				}
				StepComplete(retVal);
			}

			return retVal;
		}

		private static void RemoveUnpackagedFiles()
		{
			string dataPath = Core.Data.Paths.LocalDataXm8XMLDataPath;
			if (Directory.Exists(dataPath))
				Directory.Delete(dataPath, true);
		}

		/// <summary>
		/// Fails when any of the three registry paths is missing or its directory does not exist.
		/// The error shown names the first failing check.
		/// </summary>
		private static bool GetRegistryPaths(IWin32Window owner)
		{
			if (Core.Data.Paths.GetSoftwarePath() == null ||
					Core.Data.Paths.GetDataPath() == null ||
					Core.Data.Paths.GetLocalDataPath() == null)
			{
				string etext = Ixrerio.Data.Res.RS.IXRERIO_UNABLE_TO_FIND_REGISTRY_KEYS;
				MessageBoxOld.SeriousError(owner, etext);
				return false;
			}

			if (!Directory.Exists(Core.Data.Paths.DataPath))
			{
				string etext = RS.CANNOT_NAVIGATE_TO_DATA_PATH(Core.Data.Paths.DataPath);
				MessageBoxOld.SeriousError(owner, etext);
				return false;
			}

			if (!Directory.Exists(Core.Data.Paths.SoftwarePath))
			{
				string etext = RS.CANNOT_NAVIGATE_TO_SOFTWARE_PATH(Core.Data.Paths.SoftwarePath);
				MessageBoxOld.SeriousError(owner, etext);
				return false;
			}

			if (!Directory.Exists(Core.Data.Paths.LocalDataPath))
			{
				string etext = RS.CANNOT_NAVIGATE_TO_LOCAL_DATA_PATH(Core.Data.Paths.LocalDataPath);
				MessageBoxOld.SeriousError(owner, etext);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns true at once when a connection already exists, whatever dataPath is. Each
		/// attempt connects the shared tables at the common path derived from dataPath, then the
		/// product tables at dataPath on top of them. On failure it returns quietly with abort
		/// false when the paths are unknown, local and data paths are the same, or Loaded is not
		/// yet set. Otherwise it offers Retry; Cancel sets abort to true.
		/// </summary>
		private bool Connect([NotNull] string dataPath, out bool abort)
		{
			abort = false;

			if (_xm8State != null)
			{
				return true;
			}

			string reason;
			TableManager.ConnectFailureEnum connectFailure;
			SharedTableManagers sharedTableManagers;
			bool retVal;
			string etext;

			do
			{
				// Reset
				reason = "";
				connectFailure = TableManager.ConnectFailureEnum.NoError;
				sharedTableManagers = new SharedTableManagers(new SharedTables());
				retVal = false;

				string commonDataPath;
				if (Core.Data.Paths.GetCommonPath(dataPath, out commonDataPath, out var baseReason))
				{
					retVal = sharedTableManagers.Connect(commonDataPath, false, out connectFailure, ref reason, true, true);
				}

				var tableManagers = new Xm8TableManagers(new CoreTables(sharedTableManagers.Shared));

				if (retVal)
				{
					retVal = tableManagers.Connect(dataPath, false, out connectFailure, ref reason, true, true);
				}

				if (retVal)
				{
					_xm8State = new Xm8State(tableManagers.Ixrerio);
					return true;
				}

				// Couldn't connect to the main shared database...
				if (Core.Data.Paths.GetLocalDataPath() == null || Core.Data.Paths.GetDataPath() == null ||
						string.Compare(Core.Data.Paths.LocalDataPath, Core.Data.Paths.DataPath, true) == 0 ||
							!new Core.Data.SetupIni(false).IsValueYes("Loaded"))
				{
					return false;
				}

				// The reason from resolving the common path is preferred over the connection
				// error.
				var realReason = baseReason ?? TableManager.FormatConnectionError(connectFailure, reason);
				etext = RS.UNABLE_CONNECT_DATABASE(realReason);
			} while (MessageBoxOld.RetryCancel(_parent, etext) != DialogResult.Cancel);

			abort = true;
			return false;
		}

		/// <summary>
		/// _dataFound is set only after a successful connection and counts this application's
		/// profiles. The result is false only when the user cancelled.
		/// </summary>
		private bool CheckForExistingData()
		{
			bool abort;
			string dataPath = Core.Data.Paths.DataPath;

			if (Connect(dataPath, out abort))
			{
				_dataFound = (_xm8State.CoreTables.Profile.Count(-1, (int)ApplicationEnum.Ixrerio) > 0);
			}

			return !abort;
		}

		protected virtual bool DataLocationSetup(bool stepsOnly, out bool restoredDatabase)
		{
			restoredDatabase = false;
			return true;
		}

		protected virtual bool LoadInitialRecords(bool stepsOnly)
		{
			return true;
		}

		/// <summary>
		/// When an uninstall string exists and the ini says Yes, uninstalling is its own checklist
		/// step. Otherwise the real pass still calls CleanupPreviousInstall without force, which
		/// may uninstall after a successful backup. The string may be null there, which
		/// DoUninstallPrevious treats as success. The method always returns true.
		/// </summary>
		protected virtual bool PostFinished(bool stepsOnly, XfrDelegates xfrDelegates)
		{
			string uninstallString;
			if (WantToUninstallPrevious(out uninstallString))
			{
				if (stepsOnly)
				{
					AddStep(RS.UNINSTALL_PREVIOUS_VERSION);
				}
				else
				{
					StepBegin();
					bool retVal = CleanupPreviousInstall(true, uninstallString);
					StepComplete(retVal);
				}
			}
			else if (!stepsOnly)
			{
				CleanupPreviousInstall(false, uninstallString);
			}

			return true;
		}

		protected virtual void FailureCleanup()
		{
		}

		#region Upgrade/transfer previous data

		/// <summary>
		/// Counts only this application's profiles whose code is not "00".
		/// </summary>
		private bool IsRealProfile(int id)
		{
			ProfileRecord profileRec;
			if (_xm8State.CoreTables.Profile.Get(id, out profileRec))
			{
				if (profileRec.Application == ApplicationEnum.Ixrerio && profileRec.Code != "00")
					return true;
			}

			return false;
		}

		/// <summary>
		/// The xcentral.ini Connect value must match the network value, case-insensitively.
		/// Config.Version is switched to the previous stored version only for the read and restored
		/// in the finally block. The result is true only when the previous version has a licensed
		/// config and at least one real installed profile.
		/// </summary>
		private bool PreviousInstallHasLicenses()
		{
			string connectToUseXactNet;
			if (!_xm8State.CoreTables.IniFile.Get("xcentral.ini", "User", "Connect", out connectToUseXactNet))
			{
				// No xcentral.ini -- GetInst was never run and licenses will need to be activated.
				return false;
			}

			if (String.Compare(connectToUseXactNet, "Xactnet", true) != 0)
			{
				// User explicitly set he wants no connection. No need to bring licenses over.
				return false;
			}

			// Check configuration

			var shared = _xm8State.CoreTables.Shared;

			int configuredCount = 0;
			string saved = shared.Config.Version;
			shared.Config.Version = PREVIOUS_DATA_STORED_VERSION;
			ConfigDoc configDoc;
			try
			{
				if (shared.Config.Get(out configDoc) && ConfigHasLicenses(configDoc))
				{
					++configuredCount;
				}
			}
			finally
			{
				shared.Config.Version = saved;
			}

			// Check installations.

			int installedCount = 0;
			InstalledProfileRecord[] installedProfileRecords = shared.InstalledProfile.Get(PREVIOUS_DATA_STORED_VERSION, -1);
			if (installedProfileRecords != null)
			{
				foreach (var ipRecord in installedProfileRecords)
				{
					if (IsRealProfile(ipRecord.ID))
					{
						++installedCount;
						break;
					}
				}
			}

			return configuredCount > 0 && installedCount > 0;
		}

		/// <summary>
		/// Undo deletes the installed profiles of the current version; otherwise those of the
		/// previous version are copied to the current one.
		/// </summary>
		private bool CopyInstalledProfiles(bool undo)
		{
			var coreTables = _xm8State.CoreTables;
			var shared = coreTables.Shared;

			if (undo)
			{
				// Remove new ones
				if (!shared.InstalledProfile.Delete(VersionData.CurrentVersionStoredValue, -1))
				{
					return false;
				}
			}
			else
			{
				// Copy old ones
				if (!shared.InstalledProfile.CopyVersion(PREVIOUS_DATA_STORED_VERSION, VersionData.CurrentVersionStoredValue))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// The previous stored version comes from registry data for the previous data path. Failing
		/// that, the largest actual-version section in its setup is mapped through the profile
		/// version data. Every installed profile without a live entry gets one at that version. The
		/// original document is copied into originalSettings, so an undo call needs a prior
		/// non-undo call.
		/// </summary>
		private bool UpdateLiveProfileVersions(bool undo, PreviousInstallSettings originalSettings)
		{
			string previousStoredVersion;

			string prevProgramFilesPath, prevLocalAppDataPath;
			if (!MigrateEngine.GetRegistryInfoForDataPath(
						_previousDataPath,
						out prevProgramFilesPath,
						out prevLocalAppDataPath,
						out previousStoredVersion))
			{
				// Stays null if no section is found or the version data fails to load, which makes
				// the method return false.
				previousStoredVersion = null;
				string sectionActualVersion;
				if (SetupIni.GetLargestActualVersionSection(_previousDataPath, out sectionActualVersion))
				{
					var versionData = new ProfileVersionData();
					string reason;
					if (versionData.Load(_xm8State, out reason) &&
						!versionData.GetStoredVersionForActualVersion(sectionActualVersion, out previousStoredVersion))
					{
						previousStoredVersion = null;
					}
				}
			}

			if (previousStoredVersion == null)
			{
				return false;
			}

			var shared = _xm8State.CoreTables.Shared;
			var sharedInstanceData = shared.SharedInstanceData;

			LiveProfileVersionsDoc newDoc;
			if (undo)
			{
				newDoc = originalSettings.LpvDoc;
			}
			else
			{
				newDoc = CoreState.GetLiveProfileVersionsDoc(sharedInstanceData);
				originalSettings.LpvDoc = new LiveProfileVersionsDoc(newDoc); // Save for undo later

				// Add in new ones if they don't exist
				LiveProfileDoc doc;
				foreach (var iprRec in shared.InstalledProfile.Get(null, -1))
				{
					doc = newDoc.GetProfileDoc(iprRec.ID);
					if (doc == null)
					{
						doc = new LiveProfileDoc { ID = iprRec.ID };
						doc.SetStoredVersion(previousStoredVersion, true);
						newDoc.LiveProfiles.Add(doc);
					}
				}
			}

			if (!CoreState.UpdateLiveProfileVersionsDoc(newDoc, sharedInstanceData))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Connects first; a failed connection is the only case that sets a reason. Profile copying
		/// runs before the live profile versions.
		/// </summary>
		private bool CopyPreviousInstallSettings(bool undo, PreviousInstallSettings originalSettings, out string reason)
		{
			bool abort;
			if (!Connect(Core.Data.Paths.DataPath, out abort))
			{
				reason = RS.UNABLE_CONNECT_DB;
				return false;
			}

			if (!CopyInstalledProfiles(undo))
			{
				reason = null;
				return false;
			}

			if (!UpdateLiveProfileVersions(undo, originalSettings))
			{
				reason = null;
				return false;
			}

			reason = null;
			return true;
		}

		/// <summary>
		/// An ini value of No answers false without checking the prior-version flag. Yes and
		/// Unknown both defer to the flag set by CheckForPreviousData.
		/// </summary>
		private bool TestCopyPrevious(string key)
		{
			ApplicationData.BoolEnum copyPrevious = FirstTimeIni.GetBoolEnum(key);

			// FT.ini mutes the question?
			if (copyPrevious == ApplicationData.BoolEnum.No)
				return false;

			if (_usePriorVersion == null)
			{
				throw new Exception("_usePriorVersion is null");
			}

			return _usePriorVersion == "Yes";
		}

		protected bool WannaCopyData()
		{
			return TestCopyPrevious(FirstTimeIni.CopyPreviousData);
		}

		private bool WannaCopyConfiguration()
		{
			return TestCopyPrevious(FirstTimeIni.CopyPreviousConfiguration);
		}

		/// <summary>
		/// The previous install is ignored for this product build, for historical versions, or when
		/// the ini refuses both copying data and copying configuration.
		/// </summary>
		private bool IgnorePreviousInstall()
		{
			if (BuildType.Product == BuildProductEnum.Fusion)
				return true;

			if (VersionData.IsHistoricalVersion) // going historical, won't import previous
				return true;

			return (FirstTimeIni.GetBoolEnum(FirstTimeIni.CopyPreviousData) == ApplicationData.BoolEnum.No &&
							FirstTimeIni.GetBoolEnum(FirstTimeIni.CopyPreviousConfiguration) == ApplicationData.BoolEnum.No);
		}

		#region Previous version registry paths

		/// <summary>
		/// The path must exist, contain ft.ini, and report exactly the previous version this
		/// product build expects. Otherwise reason explains why and appVersion is Unknown.
		/// </summary>
		private static bool ValidatePreviousInstallLocation(string path, out ApplicationVersionEnum appVersion, out string reason)
		{
			appVersion = ApplicationVersionEnum.Unknown;
			reason = null;

			if (!Directory.Exists(path))
			{
				reason = RS.COULD_NOT_NAV_DIR(path);
				return false;
			}

			string fiTestFile = Path.Combine(path, "ft.ini");

			if (!File.Exists(fiTestFile))
			{
				reason = RS.COULD_NOT_FIND_FILE("ft.ini");
				return false;
			}

			if (!PreviousDatabase.GetOldApplicationVersion(path, out appVersion, out reason))
				return false;

			if (appVersion != AppVersionForProduct)
			{
				reason = RS.VERSION_CANNOT_COPY_CONFIG(
					path, ApplicationData.AppVersionToName(appVersion));
				appVersion = ApplicationVersionEnum.Unknown;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reads Location under the given base key and accepts it only if it passes validation.
		/// </summary>
		private static bool HasVersion(string baseReg, out string previousDataPath, out ApplicationVersionEnum appVersion)
		{
			previousDataPath = "";

			appVersion = ApplicationVersionEnum.Unknown;

			bool retVal = false;

			string dataPath = Registry.GetValue(RegistryRootEnum.CurrentUser, baseReg, "Location");
			if (dataPath != null)
			{
				string reason;
				if (ValidatePreviousInstallLocation(dataPath, out appVersion, out reason))
				{
					previousDataPath = dataPath;
					retVal = true;
				}
			}

			return retVal;
		}

		#endregion // Previous version registry paths

		#region Previous version determination

		/// <summary>
		/// Values saved in the setup ini at dataPath are used first; a relative path there is
		/// resolved against dataPath. If they are missing, the previous install is searched for in
		/// the registry and then in the ini path, and the results are saved back relative to
		/// dataPath so later calls reuse them. In both cases old timer processes of the previous
		/// version are told to end.
		/// </summary>
		private void CheckForPreviousData(string dataPath)
		{
			_previousDataPath = string.Empty;
			_previousAppVersion = ApplicationVersionEnum.Unknown;

			SetupIni siConfigIni = null;

			// First, check SIConfig.ini.
			if (!string.IsNullOrEmpty(dataPath))
			{
				siConfigIni = new SetupIni(dataPath);
			}
			string result = null;
			string reason = null;
			bool found = false;
			bool versionFound = false;

			if (siConfigIni != null)
			{
				found = siConfigIni.GetValue("PreviousDataPath", ref result, out reason);

				if (found && !string.IsNullOrEmpty(result))
				{
					if (!Path.IsPathRooted(result))
					{
						result = Path.GetFullPath(Path.Combine(dataPath, result));
					}
					_previousDataPath = result;
				}

				// result is reused, so the version read overwrites the path read above.
				versionFound = siConfigIni.GetValue("PreviousDataVersion", ref result, out reason);

				if (versionFound)
				{
					_previousAppVersion = ApplicationData.NameToAppVersion(result);
				}
			}

			if (found && versionFound)
			{
				// Validate stored vars
				CheckPreviousDataVersion();

				// A version cleared to zero by CheckPreviousDataVersion turns off use of the prior
				// version.
				if ((int)_previousAppVersion == 0)
				{
					_usePriorVersion = "No";
				}
				else
				{
					_usePriorVersion = "Yes";
				}
			}
			else
			{
				// Didn't find SIConfig.ini or one of the variables in it.
				// Need to check things out.

				if (IgnorePreviousInstall())
				{
					_usePriorVersion = "No";
				}
				else
				{
					string[] registryKeys = PreviousVersionRegistryKeys;

					bool done = false;
					foreach (string key in registryKeys)
					{
						done = HasVersion(key, out _previousDataPath, out _previousAppVersion);
						if (done)
						{
							break;
						}
					}

					if (done && !DebugAskWannaCopy(_previousDataPath, _previousAppVersion))
					{
						done = false;
						_previousDataPath = string.Empty;
						_previousAppVersion = ApplicationVersionEnum.Unknown;
					}

					// Falls back to the previous data path given in the ini when no registry key
					// gives a valid install.
					if (!done)
						done = HasPreviousData(out _previousDataPath, out _previousAppVersion);

					_usePriorVersion = done ? "Yes" : "No";
				}

				// Validate stored vars found
				CheckPreviousDataVersion();

				// Save stored values
				if (siConfigIni != null)
				{
					string path = (string.IsNullOrEmpty(_previousDataPath) ? string.Empty : Core.Data.Paths.GetRelativePath(dataPath, _previousDataPath));
					siConfigIni.SetValue("PreviousDataPath", path, out reason);
					siConfigIni.SetValue("PreviousDataVersion", ApplicationData.AppVersionToName(_previousAppVersion), out reason);
				}
			}

			// Stop timer
			string versionBaseReg;
			// Both the older and the newer timer executable are started with /kill whenever they
			// exist under the previous software core folder.
			foreach (string timerBase in PreviousVersionRegistryKeys)
			{
				versionBaseReg = Registry.GetValue(RegistryRootEnum.CurrentUser, timerBase, "Software");
				if (!string.IsNullOrEmpty(versionBaseReg))
				{
					var timerPath = Path.Combine(Path.Combine(versionBaseReg, "core"), "timer.exe");
					if (File.Exists(timerPath))
					{
						Process.Start(timerPath, "/kill");
					}

					// Timer might be old or new.
					timerPath = Path.Combine(Path.Combine(versionBaseReg, "core"), "XCDownloadApplet.exe");
					if (File.Exists(timerPath))
					{
						Process.Start(timerPath, "/kill");
					}
				}
			}
		}

		/// <summary>
		/// The listed previous versions cannot be transferred, so both the path and the version are
		/// cleared for them.
		/// </summary>
		private void CheckPreviousDataVersion()
		{
			// If the transfer doesn't support the previous version:
			// Clear it
			switch (_previousAppVersion)
			{
				case ApplicationVersionEnum.CMS2FS_60:
				case ApplicationVersionEnum.CMS2FS_65:
				case ApplicationVersionEnum.CMS2FS_70:
				case ApplicationVersionEnum.CMS2FS_75:
				case ApplicationVersionEnum.CMS2FS_80:
				case ApplicationVersionEnum.CMS2FS_81:
					{
						_previousDataPath = string.Empty;
						_previousAppVersion = ApplicationVersionEnum.Unknown;
					}
					break;
			}
		}

		private bool DebugAskWannaCopy(string previousDataPath, ApplicationVersionEnum previousAppVersion)
		{
			_debugWannaCopy = ApplicationData.BoolEnum.Yes;

			return _debugWannaCopy == ApplicationData.BoolEnum.Yes;
		}

		/// <summary>
		/// Uses the ini path only when it is non-empty and passes the same validation as the
		/// registry paths.
		/// </summary>
		private bool HasPreviousData(out string previousDataPath, out ApplicationVersionEnum previousAppVersion)
		{
			previousDataPath = "";
			previousAppVersion = ApplicationVersionEnum.Unknown;

			string ftIniValue = FirstTimeIni.PreviousInstallDataPath;

			if (ftIniValue.Length > 0)
			{
				string reason;
				if (ValidatePreviousInstallLocation(ftIniValue, out previousAppVersion, out reason))
				{
					previousDataPath = ftIniValue;
					return true;
				}
			}

			return false;
		}

		#endregion // Previous version determination

		#region Masquerade as workstation data

		/// <summary>
		/// Returns No when the previous install's local data equals its data path, and Yes when
		/// they differ. It returns Unknown when the previous install is ignored, is not found, or
		/// has no LocalData value. The setup form receives this value.
		/// </summary>
		private ApplicationData.BoolEnum IsPreviousInstallNetworkType()
		{
			string previousDataPath;
			ApplicationVersionEnum previousAppVersion;

			if (!IgnorePreviousInstall())
			{
				foreach (string regBase in PreviousVersionRegistryKeys)
				{
					if (HasVersion(regBase, out previousDataPath, out previousAppVersion))
					{
						if (!DebugAskWannaCopy(previousDataPath, previousAppVersion))
						{
							return ApplicationData.BoolEnum.Unknown;
						}

						string localDataPath = Registry.GetValue(RegistryRootEnum.CurrentUser, regBase, "LocalData");
						if (localDataPath != null)
						{
							bool same = Core.Data.Paths.PathComparision(localDataPath, previousDataPath) == 0;

							return (same ? ApplicationData.BoolEnum.No : ApplicationData.BoolEnum.Yes);
						}
					}
				}
			}

			return ApplicationData.BoolEnum.Unknown;
		}

		/// <summary>
		/// Copies files recursively. Files already in the destination are never overwritten, and
		/// the first failure stops the copy and sets reason.
		/// </summary>
		private static bool MergeDirectory(string fromPath, string toPath, out string reason)
		{
			reason = null;

			try
			{
				// Copy files
				foreach (string filePath in Directory.GetFiles(fromPath))
				{
					string newToPath = Path.Combine(toPath, Path.GetFileName(filePath));
					if (!File.Exists(newToPath))
					{
						File.Copy(filePath, newToPath);
					}
				}

				// Copy directories
				foreach (string dirPath in Directory.GetDirectories(fromPath))
				{
					DirectoryInfo dir = new DirectoryInfo(dirPath);

					string newToPath = Path.Combine(toPath, dir.Name);

					if (!MergeDirectory(dirPath, newToPath, out reason))
						return false;
				}
			}
			catch (Exception exc)
			{
				reason = exc.Message;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Runs the previous install's x.exe with transfer-out arguments into a backup folder named
		/// after the actual version. A folder already there is moved to .bak, and a fresh one is
		/// created. Afterwards the .bak contents are merged back without overwriting, and the .bak
		/// is deleted if the merge succeeds. If the registry lookup fails but the path came from
		/// the ini, this succeeds without a transfer.
		/// </summary>
		private bool DataTransferPreviousData(out string reason)
		{
			_backupSucceeded = false;

			string programFilesPath, localDataPath, previousStoredVersion;
			if (!MigrateEngine.GetRegistryInfoForDataPath(_previousDataPath, out programFilesPath, out localDataPath, out previousStoredVersion))
			{
				if (!string.IsNullOrEmpty(FirstTimeIni.PreviousInstallDataPath) &&
						(Core.Data.Paths.PathComparision(_previousDataPath, FirstTimeIni.PreviousInstallDataPath) == 0))
				{
					reason = null;
					return true;
				}
				else
				{
					reason = RS.COULD_NOT_DETERMINE_PREVIOUS_INSTALL_SOFTWARE_PATH;
					return false;
				}
			}

			string xExePath = Path.Combine(Path.Combine(programFilesPath, "core"), X_EXE_FILENAME);

			if (!File.Exists(xExePath))
			{
				reason = RS.CORE_TBL_CANT_LOCATE(xExePath);
				return false;
			}

			bool noError;
			string curActualVersion = _xm8State.CoreTables.Shared.GetActualVersion(previousStoredVersion, out noError);
			// Falls back to the stored version when it has no actual version, so the folder still
			// gets a name.
			if (string.IsNullOrEmpty(curActualVersion))
				curActualVersion = previousStoredVersion;

			string commonDataBackupPath;
			if (!Paths.GetCommonDataBackupPath(out commonDataBackupPath, out reason))
			{
				return false;
			}

			string backupToPath = Path.Combine(commonDataBackupPath, curActualVersion);

			string backupOfOriginalPath = backupToPath + ".bak";

			try
			{
				// Move away anything that's hanging out there
				if (Directory.Exists(backupToPath))
				{
					if (Directory.Exists(backupOfOriginalPath))
						Directory.Delete(backupOfOriginalPath, true);

					Directory.Move(backupToPath, backupOfOriginalPath);
				}

				Directory.CreateDirectory(backupToPath);
			}
			catch (Exception exc)
			{
				reason = exc.Message;
				return false;
			}

			var processStartInfo = new ProcessStartInfo(xExePath) { WorkingDirectory = programFilesPath, UseShellExecute = false };
			VersionData.ElevateIfNeeded(processStartInfo, curActualVersion);

			processStartInfo.Arguments = "/transfer_out /transfer_path \"" + backupToPath + "\"" + XWApplications.SilentArgument;
			int exitCode = -1;

			ProgressHelpers.Begin(_stepsForm, Ixrerio.Data.Res.RS.BACKUP_DATA, int.MaxValue);
			try
			{
				Process xOutChild = Process.Start(processStartInfo);
				xOutChild.WaitForExit();
				exitCode = xOutChild.ExitCode;
				// Only exit code 0 counts as a successful backup. If the process fails to start,
				// exitCode stays -1.
				_backupSucceeded = (exitCode == 0);
			}
			catch
			{
			}
			finally
			{
				ProgressHelpers.End(_stepsForm);
			}

			try
			{
				// Merge anything that was there back
				string mergeReason;
				if (Directory.Exists(backupOfOriginalPath) && MergeDirectory(backupOfOriginalPath, backupToPath, out mergeReason))
				{
					Directory.Delete(backupOfOriginalPath, true);
				}
			}
			catch
			{
			}

			// On failure the result is IgnoreBackupFailure, and reason is set only when the
			// failure is not ignored.
			if (!_backupSucceeded && !IgnoreBackupFailure)
			{
				reason = RS.X_TRANSFER_OUT_FAILED(exitCode, processStartInfo.Arguments);
			}

			if (!_backupSucceeded)
			{
				return IgnoreBackupFailure;
			}

			return true;
		}

		/// <summary>
		/// Maps the previous version to its installer product code. Any other version gives null,
		/// which means there is nothing to uninstall.
		/// </summary>
		private string GetPreviousInstallGuid()
		{
			switch (_previousAppVersion)
			{
				case ApplicationVersionEnum.CMS2FS_83:
					return "{00271000-8116-4423-99E0-4A5D07E678E8}";
				case ApplicationVersionEnum.CMS2FS_99:
					return BuildProductEnum.UK == BuildType.Product ? "{00278000-8116-4423-99E0-4A5D07E678E8}" : "{00270000-8116-4423-99E0-4A5D07E678E8}";
			}

			return null;
		}

		private string GetPreviousUninstallString()
		{
			string previousInstallGuid = GetPreviousInstallGuid();

			if (string.IsNullOrEmpty(previousInstallGuid))
			{
				return null;
			}

			// Read from the machine-wide Uninstall key. A missing value gives null.
			string key = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\" + previousInstallGuid;
			return Registry.GetValue(RegistryRootEnum.LocalMachine, key, "UninstallString");
		}

		private bool WantToUninstallPrevious(out string uninstallString)
		{
			uninstallString = GetPreviousUninstallString();

			if (string.IsNullOrEmpty(uninstallString))
				return false;

			// Unknown is treated as No, so only an explicit Yes uninstalls.
			var wantUninstall = FirstTimeIni.GetBoolEnum(FirstTimeIni.UninstallPrevious);

			// Error => don't uninstall
			if (wantUninstall == ApplicationData.BoolEnum.Unknown)
				wantUninstall = ApplicationData.BoolEnum.No;

			return wantUninstall == ApplicationData.BoolEnum.Yes;
		}

		/// <summary>
		/// Names the one previous version each product build can migrate from.
		/// </summary>
		private static ApplicationVersionEnum AppVersionForProduct
		{
			get
			{
				switch (BuildType.Product)
				{
					case BuildProductEnum.Remodelers:
						return ApplicationVersionEnum.CMS2FS_83;
					case BuildProductEnum.UK:
						return ApplicationVersionEnum.CMS2FS_99;
				}

				return ApplicationVersionEnum.CMS2FS_99;
			}
		}

		/// <summary>
		/// Acts only on the product's expected previous version. Without force, it uninstalls only
		/// after a successful backup or when backup failures are ignored.
		/// </summary>
		private bool CleanupPreviousInstall(bool forceUninstall, string uninstallString)
		{
			if (_previousAppVersion != AppVersionForProduct)
				return true;

			if (!forceUninstall &&
					!_backupSucceeded &&
					!IgnoreBackupFailure)
			{
				return true;
			}

			// Uninstall old
			if (!DoUninstallPrevious(uninstallString, _previousDataPath))
			{
				return false;
			}

			return true;
		}

		#endregion // Masquerade as workstation data

		#region Undo

		/// <summary>
		/// Config.Version is switched to storedVersion only to delete that version's config, then
		/// restored in the finally block.
		/// </summary>
		internal static bool RemoveSharedRecords(string storedVersion, ISharedTables sharedTables)
		{
			// Remove these new ones
			if (!sharedTables.InstalledProfile.Delete(storedVersion, -1))
			{
				return false;
			}

			// Remove config
			string saved = sharedTables.Config.Version;
			sharedTables.Config.Version = storedVersion;
			try
			{
				sharedTables.Config.Delete();
			}
			finally
			{
				sharedTables.Config.Version = saved;
			}

			return true;
		}

		#endregion // Undo

		#region Shortcuts

		/// <summary>
		/// Resolves the special folder name through the Windows Script Host and scans every .lnk
		/// below it. Shortcuts whose target starts with softwarePath, ignoring case, are copied
		/// beside themselves with backupExt appended. Only shortcuts copied successfully join the
		/// list. Any exception abandons this folder silently.
		/// </summary>
		private static void BackupShortcutsInSpecialFolder(string specialFolder, List<FileInfo> files, string softwarePath, string backupExt)
		{
			try
			{
				object sp = specialFolder;
				IWshShell3 script = new WshShellClass();

				string folderPath = script.SpecialFolders.Item(ref sp) as string;

				if (folderPath != null && Directory.Exists(folderPath))
				{
					DirectoryInfo dir = new DirectoryInfo(folderPath);

					FileInfo[] shortcuts = dir.GetFiles("*.lnk", SearchOption.AllDirectories);

					IWshShortcut shortcut;

					foreach (FileInfo shortcutFileInfo in shortcuts)
					{
						shortcut = (IWshShortcut)script.CreateShortcut(shortcutFileInfo.FullName);
						if (shortcut.TargetPath.StartsWith(softwarePath, StringComparison.CurrentCultureIgnoreCase))
						{
							if (BackupShortcut(shortcutFileInfo, backupExt))
							{
								files.Add(shortcutFileInfo);
							}
						}
					}
				}
			}
			catch
			{
			}
		}

		private static bool BackupShortcut(FileInfo file, string backupExt)
		{
			try
			{
				var backupFileInfo = new FileInfo(file.FullName + backupExt);

				File.Copy(file.FullName, backupFileInfo.FullName, true);
			}
			catch
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Copies the backup over the shortcut and then deletes the backup. A failure leaves the
		/// backup in place and returns false.
		/// </summary>
		private static bool RestoreShortcut(FileInfo file, string backupExt)
		{
			try
			{
				var backupFileInfo = new FileInfo(file.FullName + backupExt);

				File.Copy(backupFileInfo.FullName, file.FullName, true);

				backupFileInfo.Delete();
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Covers the per-user and all-users desktop and start menu.
		/// </summary>
		internal static void BackupShortcuts(List<FileInfo> files, string softwarePath, string backupExt)
		{
			string[] specialFolders = { "Desktop", "AllUsersDesktop", "StartMenu", "AllUsersStartMenu" };

			foreach (string specialFolder in specialFolders)
			{
				BackupShortcutsInSpecialFolder(specialFolder, files, softwarePath, backupExt);
			}
		}

		internal static void RestoreShortcuts(List<FileInfo> files, string backupExt)
		{
			try
			{
				foreach (FileInfo file in files)
				{
					RestoreShortcut(file, backupExt);
				}
			}
			catch
			{
			}
		}

		#endregion // Shortcuts

		#region Uninstall previous

		/// <summary>
		/// The uninstaller may delete shortcuts that point into the shared software folder.
		/// Matching shortcuts are copied aside with a .ixrerio extension first and restored afterwards,
		/// even if uninstall fails or throws.
		/// </summary>
		private static bool DoUninstallPrevious([CanBeNull] string uninstallString, [CanBeNull] string previousDataPath)
		{
			// Nothing to uninstall counts as success.
			if (string.IsNullOrEmpty(uninstallString))
				return true;

			var files = new List<FileInfo>();

			BackupShortcuts(files, Core.Data.Paths.SoftwarePath, ".ixrerio");

			try
			{
				if (!UninstallPrevious(uninstallString, previousDataPath))
					return false;
			}
			finally
			{
				RestoreShortcuts(files, ".ixrerio");
			}

			return true;
		}

		/// <summary>
		/// For an msiexec string, the prefix is found case-insensitively and removed. The rest gets
		/// /qn when silent or /qb- otherwise, plus properties that keep data and licences;
		/// NODROPDATABASE is added unless the previous data exists and this is not a workstation.
		/// Any other string runs as-is with no arguments. Success means exit code 0.
		/// </summary>
		private static bool UninstallPrevious([CanBeNull] string uninstallString, [CanBeNull] string previousDataPath)
		{
			if (uninstallString == null)
				return false;

			string commandLine = "";
			if (uninstallString.ToLower().StartsWith("msiexec.exe"))
			{
				// Launch while there's still data. Can't delete registry records of standard install this way.
				if (ApplicationData.IsWorkStation &&
						!string.IsNullOrEmpty(previousDataPath))
				{
					string commonDataPathForProgressLog;
					string localDataPathForProgressLog;
					string unused;
					if (MigrateEngine.GetRegistryInfoForDataPath(
								previousDataPath,
								out commonDataPathForProgressLog,
								out localDataPathForProgressLog,
								out unused))
					{
						SysFile.SafeDeleteDirectory(localDataPathForProgressLog, true);
					}
				}


				bool isCommandLine = !string.IsNullOrEmpty(previousDataPath) && Directory.Exists(previousDataPath) && (!ApplicationData.IsWorkStation);
				string silent = ApplicationData.Silent ? " /qn" : " /qb-";

				// The rest of the string keeps its original case, because ToLower was used only
				// for the prefix test.
				commandLine +=
					uninstallString.Substring("msiexec.exe".Length).Trim() +
					silent +
					" NOBACKUPDATA=1" +
					" NORETURNLICENSES=1" +
					(isCommandLine ? string.Empty : " NODROPDATABASE=1");

				uninstallString = "msiexec.exe";
			}

			bool retVal = true;
			var processStartInfo = new ProcessStartInfo(uninstallString, commandLine);
			Process uninstallChild = Process.Start(processStartInfo);
			uninstallChild.WaitForExit();

			retVal = (uninstallChild.ExitCode == 0);
			
			return retVal;
		}

		/// <summary>
		/// Fails when the software path is not in the registry. When Location and LocalData both
		/// exist it returns true without asking. Otherwise SetupNetworkPath chooses the paths, and
		/// LocalData is written before Location.
		/// </summary>
		private bool CheckForNetworkTypical()
		{
			string dataPath, localDataPath;

			string registrySoftwarePath = Core.Data.Paths.GetSoftwarePath();
			if (registrySoftwarePath != null)
			{
				dataPath = Registry.GetRegistryValue("", "Location");
				localDataPath = Registry.GetRegistryValue("", "LocalData");

				if (dataPath == null || localDataPath == null)
				{
					// Is first time; need to setup data paths
					if (!SetupNetworkPath(out localDataPath, out dataPath))
					{
						return false;
					}
					// Else have local data and data
				}
				else
				{
					return true; // Not first time; half setup registry
				}
			}
			else
			{
				MessageBoxOld.SeriousError(_parent, RS.UNABLE_FIND_REGISTRY_KEY);
				return false;
			}

			// First time... 
			// Have local data and data path

			// Set local data path
			if (!Registry.SetRegistryValue("", "LocalData", localDataPath))
			{
				MessageBoxOld.SeriousError(_parent, RS.UNABLE_TO_SET_LOCAL_DATA_REG_KEY);
				return false;
			}

			// Set data path
			if (!Registry.SetRegistryValue("", "Location", dataPath))
			{
				MessageBoxOld.SeriousError(_parent, RS.UNABLE_TO_SET_DATA_REG_KEY);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Used by the setup form as the default for the common path. It runs CheckForPreviousData,
		/// which changes _previousDataPath and _usePriorVersion and writes the setup ini at
		/// dataPath.
		/// </summary>
		private string GetCommonDataPathDefault(string dataPath)
		{
			CheckForPreviousData(dataPath);

			string commonDataPath, productPath;
			if (!string.IsNullOrEmpty(_previousDataPath) &&
					Core.Data.Paths.GetCommonPath(_previousDataPath, out commonDataPath, out productPath))
			{
				return commonDataPath;
			}

			return null;
		}

		/// <summary>
		/// Only historical versions are checked. It connects to the shared tables at commonPath and
		/// refuses when the standard version's actual version is not newer than this one; for
		/// example, equal versions compare as 0 and are refused.
		/// </summary>
		private bool CheckForNewerStandardVersion(string commonPath)
		{
			string reason;
			TableManager.ConnectFailureEnum connectFailure = TableManager.ConnectFailureEnum.NoError;

			if (VersionData.IsHistoricalVersion)
			{
				reason = "";
				var sharedTableManagers = new SharedTableManagers(new SharedTables());
				bool noError = sharedTableManagers.Connect(commonPath, false, out connectFailure, ref reason, true, true);

				if (!noError)
				{
					MessageBoxOld.SeriousError(_parent, RS.UNABLE_CONNECT_DB);
					return false;
				}

				InstalledVersionInfo standardVersion = VersionData.StandardVersion;

				bool noError1;
				var actualVersion = sharedTableManagers.Shared.GetActualVersion(standardVersion.Version, out noError1);

				if (VersionData.CompareVersions(actualVersion, VersionData.CurrentVersionActualValue) <= 0)
				{
					var versionDataDoc = CoreState.GetVersionDataDoc(sharedTableManagers.Shared.SharedInstanceData);
					MessageBoxOld.Warning(
						_parent, RS.CANNOT_CONFIGURE_NEWER_HISTORICAL_VERSION(
							VersionData.ActualVersionToDisplay(
								actualVersion, versionDataDoc),
							VersionData.ActualVersionToDisplay(
								VersionData.CurrentVersionActualValue, versionDataDoc)));
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Historical versions derive defaults from the configured standard version. Each path
		/// becomes a sibling named ProductDirName under the parent of the standard's path. Other
		/// versions take defaults from the ini. The form repeats while the chosen data folder holds
		/// a different application version.
		/// </summary>
		private bool SetupNetworkPath(out string localDataPath, out string dataPath)
		{
			localDataPath = "";
			dataPath = "";

			var tempValues = new NetworkTypicalFormValues();

			if (VersionData.IsHistoricalVersion)
			{
				InstalledVersionInfo standardVersion = VersionData.StandardVersion;
				if (standardVersion == null)
				{
					MessageBoxOld.Warning(_parent, RS.CANNOT_CONFIGURE_HISTORICAL_WITHOUT_CONFIGURED_STANDARD);
					return false;
				}

				string standardProgramFilesDir, standardLocalDataPath, standardDataPath;
				if (!Core.Data.Paths.GetConfigurationPaths(
						standardVersion.BaseRegistryKey,
						out standardProgramFilesDir,
						out standardLocalDataPath,
						out standardDataPath))
				{
					MessageBoxOld.Warning(_parent, RS.CANNOT_CONFIGURE_HISTORICAL_WITHOUT_CONFIGURED_STANDARD);
					return false;
				}
				else if (string.IsNullOrEmpty(standardLocalDataPath))
				{
					var specialFolder = Environment.SpecialFolder.CommonApplicationData;
					string commonApplicationDataPath = Environment.GetFolderPath(specialFolder);
					var standardCommonDataPath = Path.Combine(commonApplicationDataPath, Core.Data.Paths.VersionDirName);
					standardLocalDataPath = Path.Combine(standardCommonDataPath, Core.Data.Paths.ProductDirName);

					// When the standard's data path equals its program files folder, the data path
					// takes the derived local data path.
					if (standardProgramFilesDir == standardDataPath)
					{
						standardDataPath = standardLocalDataPath;
					}
				}

				var localDataDir = new DirectoryInfo(standardLocalDataPath);
				if (localDataDir.Parent != null)
				{
					tempValues.LocalDataPath = Path.Combine(localDataDir.Parent.FullName, Core.Data.Paths.ProductDirName);
				}

				var dataDir = new DirectoryInfo(standardDataPath);
				if (dataDir.Parent != null)
				{
					tempValues.DataPath = Path.Combine(dataDir.Parent.FullName, Core.Data.Paths.ProductDirName);
				}

				string commonDataPath, productPath;

				if (Core.Data.Paths.GetCommonPath(standardDataPath, out commonDataPath, out productPath))
				{
					tempValues.CommonPath = commonDataPath;
				}

				if (!CheckForNewerStandardVersion(tempValues.CommonPath))
				{
					return false;
				}
			}
			else
			{
				string dir = FirstTimeIni.LocalDataPath;
				if (dir.Length > 0)
				{
					tempValues.LocalDataPath = dir;
				}

				dir = FirstTimeIni.DataPath;
				if (dir.Length > 0)
				{
					tempValues.DataPath = dir;
				}

				dir = FirstTimeIni.CommonPath;
				if (dir.Length > 0)
				{
					tempValues.CommonPath = dir;
				}

				dir = FirstTimeIni.OptionalNetworkDataPath;
				if (dir.Length > 0)
				{
					tempValues.OptionalNetworkPath = dir;
				}
			}

			if (string.IsNullOrEmpty(tempValues.CommonPath))
			{
				tempValues.CommonPathDefaultFunction = GetCommonDataPathDefault;
			}

			bool bTryAgain;
			do
			{
				bTryAgain = false;

				using (var dataPaths = new NetworkTypicalForm())
				{
					dataPaths.Initialize();

					DialogResult result = dataPaths.ShowIfNeeded(null, tempValues, IsPreviousInstallNetworkType());
					if (result != DialogResult.OK)
					{
						return false; //This breaks the loop because we would choose the x (close window) or the cancel to not use the Network Binary at that time
					}

					dataPath = dataPaths.DataPath;
					localDataPath = dataPaths.LocalDataPath;
				}

				// Cleared so a repeated dialog does not prefill the rejected paths.
				tempValues.DataPath = "";
				tempValues.LocalDataPath = "";

				string message;

				// Validate data path

				string[] files = Directory.GetFiles(dataPath, "*.*", SearchOption.AllDirectories);
				int nFiles = files.Length;

				// Checked only when data and local data differ and the data folder, counting all
				// subfolders, holds more than one file.
				if (string.Compare(dataPath, localDataPath, true) != 0)
				{
					if (nFiles > 1)
					{
						if (!WaitForLockFile(_parent, dataPath, localDataPath))
							return false;

						string reason = null;
						ApplicationVersionEnum appVersion = ApplicationVersionEnum.Unknown;
						if (!PreviousDatabase.GetOldApplicationVersion(dataPath, out appVersion, out reason))
						{
							string etext = RS.INVALID_NET_DATA_PATH(reason);
							MessageBoxOld.SeriousError(_parent, etext);
							return false;
						}

						if (appVersion != ApplicationData.CurrentAppVersion)
						{
							message = RS.PROG_CONFIG_NOT_MATCH_DATA(
								ApplicationData.CurrentAppVersion, appVersion);
							MessageBoxOld.SeriousError(_parent, message);
							bTryAgain = true;
						}
						else
						{
							// Code newer than the data ends setup instead of asking again.
							int result = CompareCodeToDataVersion(dataPath);
							if (result > 0)
							{
								string msg = RS.PROG_INSTALL_NOT_MATCH_DATA;
								MessageBoxOld.SeriousError(_parent, msg);
								return false;
							}
						}
					}
				}
			}
			while (bTryAgain);

			return true;
		}

		#endregion // Uninstall previous

		/// <summary>
		/// For each valid, non-system installed profile of this application, creates the profile
		/// folder and requests its estimate, price list, system and Xpert paths. Any exception
		/// makes the method return false.
		/// </summary>
		private bool CreateProfileFolders()
		{
			string xm8ProfilePath;

			try
			{
				// Create IXRERIO profile folder
				xm8ProfilePath = Paths.DataXM8ProfilesPath;

				IEnumerable<JoinedProfileRecord> profileRecs = _xm8State.CoreTables.GetInstalledProfileRecs(ApplicationEnum.Ixrerio, false, false, false);

				foreach (var profileRec in profileRecs)
				{
					if (profileRec.IsValid(false) && !profileRec.Profile.IsSystemProfile)
					{
						var dirName = _xm8State.CoreTables.ProfileMethods.GetProfileFolder(profileRec.Profile.Code);
						var profileDir = Path.Combine(xm8ProfilePath, dirName);
						SysFile.CreateDirectoryIfNotExist(profileDir, true);
						Paths.GetEstimatePath(profileDir);
						Paths.GetPriceListPath(profileDir);
						Paths.GetSystemPath(profileDir);
						Paths.GetXpertPath(profileDir);
					}
				}
			}
			catch
			{
				return false;
			}

			return true;
		}

		#endregion // Upgrade/transfer previous data
	}
}
