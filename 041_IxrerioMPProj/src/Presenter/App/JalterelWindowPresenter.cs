/*
 * Presenter for the main application window. It wires the control presenter's close, restart,
 * culture and config events and the JalterelMessage title and shutdown events. A fast init timer
 * waits for AppDatabase, then once restores timed backups, runs a pending external command or, on
 * first run, an automatic assignment transfer. External commands come from a registry value and go
 * to the estimate manager or to refresh messages. OnClosing asks the estimate and price-list
 * managers to close unless a forced shutdown already did, then saves layout and the UI document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Threading;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PLData;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.App;

namespace Ixrerio.MP.Proj.Presenter.App
{
	public class JalterelWindowPresenter : PresenterDialog<JalterelWindowModel>
	{
		#region Ctors/Initialization

		public Action SaveWindowInfo { get; set; }

		public JalterelWindowPresenter(JalterelWindowModel model, XfrDelegates xfrDelegates)
			: base(model)
		{
			// TimeSpan(long) counts 100-nanosecond ticks, so 1000L is 0.1 ms; the timer fires
			// almost at once and keeps firing until InitTimerTicked finds AppDatabase set and
			// stops it.
			_initTimer = new DispatcherTimer
							{
								IsEnabled = true,
								Interval = new TimeSpan(1000L),
							};
			_initTimer.Tick += InitTimerTicked;

			// Retry timer of 3000 ticks (0.3 ms); it is not enabled here and only TryRunExternal
			// starts it, after a failure.
			_extComCrashTimer = new DispatcherTimer
									{
										Interval = new TimeSpan(3000L)
									};
			_extComCrashTimer.Tick += ExtComCrashTimerTicked;

			// By default a close saves layout and UI document; RestartJalterel may switch this off
			// for one close.
			_saveCurrentUiOnClosing = true;

			XfrDelegates = xfrDelegates;
			_jalterelControlPresenter = new JalterelControlPresenter(model.JalterelModel);
			_jalterelControlPresenter.CloseJalterelEvent += CloseJalterel;
			_jalterelControlPresenter.RestartJalterelEvent += RestartJalterel;
			_jalterelControlPresenter.SetCultureEvent += SetCulture;
			_jalterelControlPresenter.ConfigRecsEvent += ConfigRecs;

			JalterelMessage.Instance().SetTitleTextEvent += UpdateTitle;
			JalterelMessage.Instance().ShutDownEvent += ShutDown;
		}

		/// <summary>
		/// Cleared by the init tick that passes the backup check, so the automatic assignment
		/// transfer is tried at most once, and not when an external command was pending.
		/// </summary>
		private bool _firstTime = true;

		private readonly JalterelControlPresenter _jalterelControlPresenter;

		public XfrDelegates XfrDelegates { get; private set; }

		public override void Initialized()
		{
		}

		public override void DialogClosed()
		{
			// Every handler attached in the constructor is detached here, including the ones on
			// the JalterelMessage singleton, so the closed window is not kept alive or called
			// later.
			_extComCrashTimer.Tick -= ExtComCrashTimerTicked;
			_jalterelControlPresenter.ConfigRecsEvent -= ConfigRecs;
			_jalterelControlPresenter.CleanUpPresenter();
			JalterelMessage.Instance().ShutDownEvent -= ShutDown;
			_jalterelControlPresenter.CloseJalterelEvent -= CloseJalterel;
			JalterelMessage.Instance().SetTitleTextEvent -= UpdateTitle;
			_jalterelControlPresenter.RestartJalterelEvent -= RestartJalterel;
			_jalterelControlPresenter.SetCultureEvent -= SetCulture;

			SaveWindowInfo = null;

			base.DialogClosed();
		}

		public override bool OnClosing()
		{
			// A refusal from a child manager cancels the close and sets _closeRefused for
			// RestartJalterel; a forced shutdown skips the check because ShutDown already
			// force-closed the children.
			if (!_forceShutDown && !CloseChildren(false))
			{
				_closeRefused = true;
				return false;
			}
			// The force flag lasts one close, so a later normal close asks the children again.
			_forceShutDown = false;
			if (_saveCurrentUiOnClosing)
			{
				_jalterelControlPresenter.SaveLayout();
				SaveUIDoc();
			}
			// The UI document is written to user data on every accepted close, even when
			// _saveCurrentUiOnClosing is false; only the layout save and SaveUIDoc depend on that
			// flag.
			Xm8State.CoreTables.UserData.AddOrUpdate(
				null,
				Xm8State.UserCode,
				UserDataType.XmUIDocument,
				_model.UIDoc);
            _jalterelControlPresenter.ControlCenterPresenter.LeaveAndSavePreferencesIfInitializedAsync(null);
			// Dropped so that ConfigRecs does nothing after the window closes.
			CheckConfig = null;
			return base.OnClosing();
		}

		#endregion Ctors/Initialization

		#region Properties

		public IAppDatabase AppDatabase
		{
			get { return _model.AppDatabase; }
		}

		[NotNull]
		private JalterelUIDoc UIDoc
		{
			get { return _model.UIDoc; }
		}

		[NotNull]
		public IXm8State Xm8State
		{
			get { return _model.Xm8State; }
		}

		[NotNull]
		public JalterelControlPresenter JalterelControlPresenter
		{
			get { return _jalterelControlPresenter; }
		}

		[NotNull]
		public string Title
		{
			get { return _model.Title; }
		}

		public WindowInfo WindowInfo
		{
			get
			{
				return _model.UIDoc.WinInfo;
			}
			set
			{
				_model.UIDoc.WinInfo = value;
			}
		}

		#endregion Properties

		#region Exposed Methods

		public VoidDelegate CheckConfig;

		#endregion Exposed Methods

		#region Internal Methods

		private void SaveUIDoc()
		{
			UIDoc.Initialized = true;
			SysAction.RunAction(SaveWindowInfo);
		}

		/// <summary>
		/// Estimates are asked first; if they refuse, price lists are never asked and false is
		/// returned. forceClose goes to both managers.
		/// </summary>
		private bool CloseChildren(bool forceClose)
		{
			if (!ControlCenterSingleton.Instance.EstimateManager.Close(forceClose))
				return false;
			if (!ControlCenterSingleton.Instance.PriceListManager.Close(forceClose))
				return false;
			return true;
		}

		/// <summary>
		/// Returns false when autoLoadWindow is set and the user's version history already holds
		/// this version, or when no global what's-new entry exists for it. Example: autoLoadWindow
		/// false with a global entry gives true even for a version already seen.
		/// </summary>
		public bool ShouldNewFeaturesShow(
			string version,
			bool autoLoadWindow)
		{
			if (autoLoadWindow &&
				Xm8State.CoreTables.UserData.Exists(Xm8State.UserCode, UserDataType.XmUIVersionHistory, version))
			{
				return false;
			}
			if (!Xm8State.CoreTables.GlobalData.Exists(GlobalDataType.WhatsNewFeatures, version))
			{
				return false;
			}
			return true;
		}

		private void SetCulture(string culture)
		{
			_model.SelectingCulture = culture;
		}

		private void UpdateTitle()
		{
			OnChange("Title");
		}

		private void ConfigRecs()
		{
			var handler = CheckConfig;
			if (handler != null)
				handler();
		}

		/// <summary>
		/// Closes with Reset as dialog result, saving the current UI only if saveCurrentUI is true.
		/// If _closeRefused is set once CloseJalterel returns, the earlier result and save flag are
		/// put back so a later ordinary close behaves as before.
		/// </summary>
		private void RestartJalterel(bool saveCurrentUI)
		{
			var previousResult = _model.DialogResult;
			var previousSave = _saveCurrentUiOnClosing;
			_closeRefused = false;
			_model.DialogResult = Result.Reset;
			_saveCurrentUiOnClosing = saveCurrentUI;
			CloseJalterel();
			if (_closeRefused)
			{
				_model.DialogResult = previousResult;
				_saveCurrentUiOnClosing = previousSave;
			}
		}

		/// <summary>
		/// Clears the force flag so that OnClosing asks the child managers before closing.
		/// </summary>
		private void CloseJalterel()
		{
			_forceShutDown = false;
			CloseWindow();
		}

		#endregion Internal Methods

		#region Closing/Shutting Down

		private bool _forceShutDown;
		private bool _closeRefused;
        private bool _saveCurrentUiOnClosing;
		private readonly DispatcherTimer _initTimer;
		private int _extComCrashCount;
		private readonly DispatcherTimer _extComCrashTimer;

		/// <summary>
		/// Children are force-closed first; only if that succeeds are the restart flags set and the
		/// window closed, with _forceShutDown telling OnClosing not to ask them again.
		/// </summary>
		private void ShutDown(bool restart)
		{
			if (CloseChildren(true))
			{
				if (restart)
				{
					ApplicationData.Restart = true;
					ApplicationData.RestartArgs = string.Empty;
				}
				_forceShutDown = true;
				CloseWindow();
			}
		}

		#endregion Closing/Shutting Down

		#region External Command And Backups

		/// <summary>
		/// Stops first so each failure yields a single retry; TryRunExternal restarts the timer if
		/// the retry fails too.
		/// </summary>
		private void ExtComCrashTimerTicked(object sender, EventArgs eventArgs)
		{
			_extComCrashTimer.Stop();
			TryRunExternal();
		}

		private void InitTimerTicked(object sender, EventArgs eventArgs)
		{
			// Without a database nothing is done and the timer keeps ticking.
			if (_model.AppDatabase == null) return;
			// Detaching and stopping make everything below run only once.
			_initTimer.Tick -= InitTimerTicked;
			_initTimer.Stop();

			// Check Timed Back Ups
			string backupPath = Paths.BackupPath;
			// Backups are examined only when the folder holds at least one file; a shutdown
			// request from the communication view model then ends the tick before external
			// commands.
			if (Directory.Exists(backupPath) && Directory.GetFiles(backupPath).Length > 0)
			{
				DoBackup();

				var xnctrl = ControlCenterSingleton.Instance.XnetCommunication as Ixrerio.MP.XactNet.ViewModels.XnetCommunicationViewModel;
				if (xnctrl != null && xnctrl.CheckForShutDown())
					return;
			}

			// Check External Commands
			if (_model.ExternalCommand)
			{
				// The flag is cleared before running, so the command is not picked up a second
				// time.
				_firstTime = false;
				_model.ExternalCommand = false;
				TryRunExternal();

				var xnctrl = ControlCenterSingleton.Instance.XnetCommunication as Ixrerio.MP.XactNet.ViewModels.XnetCommunicationViewModel;
				if (xnctrl != null)
					xnctrl.CheckForShutDown();
			}
			else if (_firstTime)
			{
				_firstTime = false;
				if (Xm8State.IsAvailable(AvailableEnum.AutomaticAssignmentTransfer))
				{
					var control = ControlCenterSingleton.Instance.XnetCommunication as Ixrerio.MP.XactNet.ViewModels.XnetCommunicationViewModel;
					if (control != null)
						control.ProcessAssignment();
				}
			}
		}

		private void TryRunExternal()
		{
			try
			{
				RunExternalCommand();

				_extComCrashCount = 0;
			}
			catch (Exception e)
			{
				_extComCrashCount++;
				// After the fourth failure in a row the count resets and the exception propagates;
				// failures one to three are logged and retried by the crash timer, and any success
				// resets the count.
				if (_extComCrashCount > 3)
				{
					_extComCrashCount = 0;
					throw;
				}
				Log.LogException(e);
				_extComCrashTimer.Start();
			}
		}

		/// <summary>
		/// Reads the registry value named Command, shaped cmd or cmd?name=value&amp;name=value.
		/// Example: "newproj?file=f&amp;type=2" has '?' at 7, so cmd is "newproj" and parsing
		/// starts at 8; the pairs give file f and type 2, and with no profile given the current
		/// profile is used. Unknown commands and names are ignored.
		/// </summary>
		private void RunExternalCommand()
		{
			string commandLine = Registry.GetRegistryValue("", "Command");
			if (!string.IsNullOrEmpty(commandLine))
			{
				// Removed before it runs, so each stored command is carried out at most once.
				Registry.DeleteRegistryValue("", "Command");
				int pos;
				string cmd;
				int index = commandLine.IndexOf('?');
				if (index == -1)
				{
					cmd = commandLine;
					pos = commandLine.Length;
				}
				else
				{
					cmd = commandLine.Substring(0, index);
					pos = index + 1;
				}
				if (cmd == "newproj")
				{
					string fileName = string.Empty;
					string profileCode = "XX";
					int projType = 0;
					// Each pass takes the name up to the next '=' and the value up to the next '&'
					// or the end; when no '=' remains, parsing stops.
					while (pos < commandLine.Length)
					{
						index = commandLine.IndexOf('=', pos);
						if (index >= 0)
						{
							string param = commandLine.Substring(pos, index - pos);
							pos = index + 1;
							index = commandLine.IndexOf('&', pos);
							string value;
							if (index < 0)
								value = commandLine.Substring(pos);
							else
								value = commandLine.Substring(pos, index - pos);
							pos = index < 0 ? commandLine.Length : index + 1;
							if (param == "file")
								fileName = value;
							else if (param == "profile")
								profileCode = Xm8State.CoreTables.ProfileMethods.GetProfileCode(value);
							else if (param == "type" && value != null)
								SysConvert.StringToInt(value, out projType);
						}
						else
							pos = commandLine.Length;
					}
					// "XX" is the starting value, so it remains when no profile parameter arrived
					// or the lookup returned it; the user's current profile is then used.
					if (profileCode == "XX")
						profileCode = Xm8State.ProfileCode;
					ControlCenterSingleton.Instance.EstimateManager.OpenNewProject(
						projType,
						profileCode,
						fileName,
						string.Empty,
						(ValuationType)Xm8State.UserSettings.AutoCreateValuationType);
				}
				else if (cmd == "openproj")
				{
					string name = string.Empty;
					var type = (ProjectType)(-1);
					string profileCode = "XX";
					while (pos < commandLine.Length)
					{
						index = commandLine.IndexOf('=', pos);
						if (index >= 0)
						{
							string param = commandLine.Substring(pos, index - pos);
							pos = index + 1;
							index = commandLine.IndexOf('&', pos);
							string value;
							if (index < 0)
								value = commandLine.Substring(pos);
							else
								value = commandLine.Substring(pos, index - pos);
							pos = index < 0 ? commandLine.Length : index + 1;
							if (param == "name")
								name = value;
							else if (param == "profile")
								profileCode = Xm8State.CoreTables.ProfileMethods.GetProfileCode(value);
						}
						else
							pos = commandLine.Length;
					}
					if (profileCode == "XX")
						profileCode = Xm8State.ProfileCode;
					ControlCenterSingleton.Instance.EstimateManager.OpenProjectAsync(
						profileCode,
						name,
						type,
						(ValuationType)(-1),
						string.Empty,
						Xm8State.UserCode,
						false,
						false,
						EWDestination.Docking,
						(wasAdded, reason) => { });
				}
				else if (cmd == "refresh")
				{
					JalterelMessage.Instance().RefreshXactNet();
					JalterelMessage.Instance().RefreshProjectSL();
				}
			}
		}

		/// <summary>
		/// Both kinds of backup are restored before one combined message is shown; either list may
		/// be null.
		/// </summary>
		private void DoBackup()
		{
			List<ProjBackupData> projBackups = CheckForTimedBackupsForEstimate();
			List<PLBackupData> plBackups = CheckForTimedBackupsForPriceList();
			ShowBackupInfo(projBackups, plBackups);
		}

		// ReSharper disable MemberCanBePrivate.Global
		public List<PLBackupData> CheckForTimedBackupsForPriceList()
		{
			// Returns null when the backup folder is missing or empty or holds no *.pbk files;
			// otherwise it returns what PLBackup.RestoreTimedBackups gives, warning with any
			// reason.
			string backupPath = Paths.BackupPath;
			if (!Directory.Exists(backupPath))
				return null;

			string[] files = Directory.GetFiles(backupPath);
			int count = files.Length;
			var plBackups = count > 0 ? CheckForTimedBackupsFromFilesForPL(backupPath) : null;
			return plBackups;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private List<PLBackupData> CheckForTimedBackupsFromFilesForPL(string backupPath)
		{
			string[] pbkFiles = Directory.GetFiles(backupPath, "*.pbk");
			int pbkCount = pbkFiles.Length;
			var plBackups = pbkCount > 0 ? RestoreTimedBackupsForPL(pbkFiles) : null;
			return plBackups;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private List<PLBackupData> RestoreTimedBackupsForPL(string[] files)
		{
			string reason;
			List<PLBackupData> plBackups = PLBackup.RestoreTimedBackups(Xm8State, files, out reason);
			if (!string.IsNullOrEmpty(reason))
				SendWarning(reason);
			return plBackups;
		}

		private List<ProjBackupData> CheckForTimedBackupsForEstimate()
		{
			string backupPath = Paths.BackupPath;
			if (!Directory.Exists(backupPath))
				return null;

			string[] files = Directory.GetFiles(backupPath);
			var projBackups = files.Length > 0
				? CheckForTimedBackupsFromFilesForEstimate(backupPath)
				: null;
			return projBackups;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private List<ProjBackupData> CheckForTimedBackupsFromFilesForEstimate(string backupPath)
		{
			string[] ebkFiles = Directory.GetFiles(backupPath, "*.ebk");
			int ebkCount = ebkFiles.Length;
			var projBackups = ebkCount > 0 ? RestoreTimedBackupsForEstimate(ebkFiles) : null;
			return projBackups;
		}

		/// <summary>
		/// Same pattern for *.ebk estimate backups; here the restore may also ask the user yes/no
		/// questions.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List<ProjBackupData> RestoreTimedBackupsForEstimate(string[] files)
		{
			string reason;
			var projBackups = WBackup.RestoreTimedBackups(Xm8State, files, out reason, AskYesNoQuestion);
			if (!string.IsNullOrEmpty(reason))
				SendWarning(reason);
			return projBackups;
		}

		private void ShowBackupInfo(List<ProjBackupData> projBackups, List<PLBackupData> plBackups)
		{
			EnumDbUIList<ValuationType> valTypeList;

			// Profile names prefix estimate lines only when at least one valid profile exists.
			bool noActiveProfiles = Xm8State.CoreTables.GetValidProfiles().Length < 1;
			int count = 0;
			var sb = new StringBuilder();
			if (plBackups != null && plBackups.Count > 0)
			{
				foreach (PLBackupData plBackupData in plBackups)
				{
					sb.AppendFormat("{0} - {1}\n", RS.XM_UI_CC_PL, plBackupData.PLName);
					count++;
				}
			}
			if (projBackups != null && projBackups.Count > 0)
			{
				// Assigned only here, and used only by the Valuation case inside this branch.
				valTypeList = (new ProjInfoDoc()).ValuationTypeList;

				foreach (ProjBackupData projBackupData in projBackups)
				{
					if (noActiveProfiles == false)
					{
						sb.AppendFormat(
							"{0} - ",
							Xm8State.CoreTables.ProfileMethods.GetProfileName(projBackupData.ProfileCode));
					}
					string type;
					switch (projBackupData.ProjType)
					{
						default:
							type = string.Empty;
							break;
						case ProjectType.Standard:
							type = RS.ESTIMATE;
							break;
						case ProjectType.Valuation:
							type = valTypeList.GetDisplayText(projBackupData.ValType) + " " + RS.VALUATION_SHORT;
							break;
						case ProjectType.WorkOrder:
							type = RS.GLOBAL_WORKORDER;
							break;
						case ProjectType.FemaFlood:
							type = RS.GLOBAL_FEMA_FLOOD;
							break;
					}
					sb.AppendFormat("{0} - {1}\n", type, projBackupData.ProjName);
					count++;
				}
			}
			// With nothing restored no question is asked. Otherwise two price lists and one
			// estimate, for example, give three lines between the restored and open texts.
			if (count > 0)
			{
				sb.Insert(0, RS.TIMED_BAK_RESTORED);
				sb.Append(RS.TIMED_BAK_OPEN);
				if (AskYesNoQuestion(sb.ToString()))
					OpenBackups(projBackups, plBackups);
			}
		}

		private void OpenBackups(List<ProjBackupData> projBackups, List<PLBackupData> plBackups)
		{
			// Created once on first use by the ?? assignment and shared by every OpenProjectAsync
			// call below; it warns only when the project was added and a reason came back.
			Action<bool, string> failed = null;
			if (plBackups != null && plBackups.Count > 0)
			{
				foreach (PLBackupData plBackupData in plBackups)
					ControlCenterSingleton.Instance.PriceListManager.OpenWriter(plBackupData.PLName);
			}
			if (projBackups != null && projBackups.Count > 0)
			{
				foreach (ProjBackupData projBackupData in projBackups)
				{
					ControlCenterSingleton.Instance.EstimateManager.OpenProjectAsync(
						projBackupData.ProfileCode,
						projBackupData.ProjName,
						projBackupData.ProjType,
						projBackupData.ValType,
						string.Empty,
						Xm8State.UserCode,
						false,
						false,
						EWDestination.Docking,
						failed ?? (failed = (wasAdded, reason) =>
						{
							if (wasAdded && !string.IsNullOrEmpty(reason))
								SendWarning(reason);
						}));
				}
			}
			// ReSharper restore MemberCanBePrivate.Global
		}
		#endregion External Command And Backups
	}
}
