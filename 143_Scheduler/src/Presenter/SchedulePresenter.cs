/*
 * Presenter behind the scheduler dialog and tray timer: it decides whether this process should
 * run, then starts scheduled connect and backup jobs. InitialSetup runs once at startup. It reads
 * command-line switches, connects to the database, takes the shared "STE"/"USE" lock, checks
 * versions, loads timer settings and picks a user. It may hand control to an already running
 * instance. After that, ProcessTimer is called on each tick. It reloads the settings and, when the
 * day and start time match, runs the connect client or the backup engine through StartTimerEvent.
 * Settings live in the static _doc and are written back to per-machine instance data through
 * SaveDoc.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Ixrerio.UI.DataTransfer;
using Core.Sys;
using Core.UI;
using Core.Win32;
using Core.Interface.ITables;
using Core.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using Ixrerio.App.FieldApp;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Core.Busi.XactNet;
using Core.MP.XactNet.Model;
using Core.MP.XactNet.Presenter;
using Core.UI.XactNet;
using Core.Busi;
using Core.Busi.VelmeRo;
using Core.MP.VelmeRo.Model;
using Core.UI.VelmeRo;
using Process = System.Diagnostics.Process;

namespace Scheduler.Presenter
{
	/// <summary>
	/// Raises DisplayMessage, WriteLog and CloseSchedule for the view, and checks each event for
	/// null before raising it, so having no subscriber is allowed.
	/// </summary>
	public class SchedulePresenter : PresenterDialog<Scheduler.Model.ScheduleModel>
	{
		public delegate void SchedulerMessageDelegate(MessageType msgType, string reason);
		public event SchedulerMessageDelegate DisplayMessage;
		public delegate void SchedulerLogDelegate(string reason);
		public event SchedulerLogDelegate WriteLog;
		public delegate void SchedulerCloseDelegate();
		public event SchedulerCloseDelegate CloseSchedule;

		/// <summary>
		/// Command-line switches; they are compared after ToLower, so any casing matches.
		/// </summary>
		private const string KILL = "/kill";
		private const string SHOW_IN_TRAY = "/hidden";

		/// <summary>
		/// Window message IDs passed between running Timer processes: one tells an instance to
		/// quit, the other ends a run and carries the /later flag as wParam.
		/// </summary>
		private const int XC_QUIT_TIMER_MSG = 11026;
		private const int XC_END_TIMER_RUN_MSG = 11025;

		/// <summary>
		/// Static, so every presenter in the process shares one settings collection; LoadDoc
		/// refills it and SaveDoc persists it.
		/// </summary>
		private readonly static TimerSettingsDoc _doc = new TimerSettingsDoc();
		/// <summary>
		/// Last seen login-allowed state, used by IsLoginAllowed to log only when the state
		/// changes.
		/// </summary>
		private static Boolean _lastLoginAllowed = true;
		private bool _startInTray = false;
		/// <summary>
		/// Re-entry guards, set for the duration of a connect or backup and cleared in finally.
		/// </summary>
		private bool _connecting = false;
		private bool _backingup = false;
		/// <summary>
		/// Snapshots of the settings taken right after the first LoadDoc in InitialSetup, before
		/// command-line overrides change them.
		/// </summary>
		private static Core.Data.TimerSettingDoc _origXnetDoc = null;
		private static Core.Data.TimerSettingDoc _origBkDoc = null;
		/// <summary>
		/// Set by /later in CheckCommandLineOverrides and forwarded to a running instance; cleared
		/// once it has been forwarded.
		/// </summary>
		private static bool _laterMode = false;
		/// <summary>
		/// User code from "/user &lt;code&gt;"; when null, SetUser picks an admin or the first
		/// user, and the startup registry value omits the switch.
		/// </summary>
		private static string _user;

		private XWDateTime _connectTime;
		private XWDateTime _backupTime;
		private SolidColorBrush _startTimeColor;
		private SolidColorBrush _connectDayOfWeekColor;
		private SolidColorBrush _connectionOperationsColor;
		private SolidColorBrush _backupTimeColor;
		private SolidColorBrush _backupDayOfWeekColor;
		private SolidColorBrush _pathColor;

		/// <summary>
		/// The base constructor sets the model first, so the color brushes are set by the
		/// time-property setters.
		/// </summary>
		public SchedulePresenter(Scheduler.Model.ScheduleModel model)
			: base(model)
		{
			this.InitializeTimes();
		}

		public override void Initialized()
		{
		}

		#region initialize functions
		/// <summary>
		/// Goes through the property setters so the color brushes and change notifications start
		/// from the empty-time state.
		/// </summary>
		private void InitializeTimes()
		{
			this.ConnectTime = new XWDateTime();
			this.BackupTime = new XWDateTime();
		}
		#endregion

		#region properties
		/// <summary>
		/// Pass-through properties; the state, tables and working setting docs are stored on the
		/// model, not on the presenter.
		/// </summary>
		public IXm8State Xm8State
		{
			get { return _model.Xm8State; }
			set { _model.Xm8State = value; }
		}

		public Xm8Tables Xm8Tbls
		{
			get { return _model.Xm8Tbls; }
			set { _model.Xm8Tbls = value; }
		}

		public TimerSettingsDoc TimerDoc
		{
			get
			{
				return _doc;
			}
		}

		public TimerSettingDoc XNetSettingDoc
		{
			get { return _model.XNetSettingDoc; }
			set { _model.XNetSettingDoc = value; }
		}

		public TimerSettingDoc BKSettingDoc
		{
			get { return _model.BKSettingDoc; }
			set { _model.BKSettingDoc = value; }
		}

		public TimerSettingDoc OrigXnetSettingDoc
		{
			get { return _origXnetDoc; }
			set { _origXnetDoc = value; }
		}

		public TimerSettingDoc OrigBKSettingDoc
		{
			get { return _origBkDoc; }
			set { _origBkDoc = value; }
		}

		public bool StartInTray
		{
			get { return _startInTray; }
			set { _startInTray = value; }
		}

		public string DataXferbackupPath
		{
			get { return _model.DataXferbackupPath; }
			set { _model.DataXferbackupPath = value; }
		}

		/// <summary>
		/// Get or set the connect time
		/// </summary>
		public XWDateTime ConnectTime
		{
			get
			{
				if (_connectTime == null)
				{
					_connectTime = new XWDateTime();
				}
				return this._connectTime;
			}
			set
			{
				this._connectTime = value;
				if (this._connectTime == null || this._connectTime.IsEmpty)
				{
					this.StartTimeColor = Brushes.Red;
				}
				else
				{
					this.StartTimeColor = Brushes.LightSteelBlue;
				}
				this.OnChange(() => ConnectTime);
			}
		}

		/// <summary>
		/// Same pattern as ConnectTime, driving BackupTimeColor instead.
		/// </summary>
		public XWDateTime BackupTime
		{
			get
			{
				if (_backupTime == null)
				{
					_backupTime = new XWDateTime();
				}
				return this._backupTime;
			}
			set
			{
				this._backupTime = value;
				if ((this._backupTime == null) || this._backupTime.IsEmpty)
				{
					this.BackupTimeColor = Brushes.Red;
				}
				else
				{
					this.BackupTimeColor = Brushes.LightSteelBlue;
				}
				this.OnChange(() => BackupTime);
			}
		}

		public SolidColorBrush StartTimeColor
		{
			get { return this._startTimeColor; }
			set
			{
				this._startTimeColor = value;
				this.OnChange("StartTimeColor");
			}
		}

		public SolidColorBrush ConnectDayOfWeekColor
		{
			get { return this._connectDayOfWeekColor; }
			set
			{
				this._connectDayOfWeekColor = value;
				this.OnChange("ConnectDayOfWeekColor");
			}
		}

		public SolidColorBrush ConnectionOperationsColor
		{
			get { return this._connectionOperationsColor; }
			set
			{
				this._connectionOperationsColor = value;
				this.OnChange("ConnectionOperationsColor");
			}
		}

		public SolidColorBrush BackupTimeColor
		{
			get { return this._backupTimeColor; }
			set
			{
				this._backupTimeColor = value;
				this.OnChange("BackupTimeColor");
			}
		}

		public SolidColorBrush BackupDayOfWeekColor
		{
			get { return this._backupDayOfWeekColor; }
			set
			{
				this._backupDayOfWeekColor = value;
				this.OnChange("BackupDayOfWeekColor");
			}
		}

		public SolidColorBrush PathColor
		{
			get { return this._pathColor; }
			set
			{
				this._pathColor = value;
				this.OnChange("PathColor");
			}
		}


		public string SendPricingFeedbackMsg
		{
			get
			{
				return Ixrerio.Data.Res.RS.SEND_PRICING_FEEDBACK;
			}
		}
		#endregion

		/// <summary>
		/// A result of zero means code and data versions match. Otherwise the raw reason goes to
		/// the log first. The user then sees a fixed message: older server when the comparison is
		/// positive, newer server when it is negative.
		/// </summary>
		internal bool TestVersion(IXm8State xm8State)
		{
			string reason = null;
			long verCmp;

			verCmp = Utils.CompareCodeToDataVersion(xm8State, true, out reason);

			if (verCmp == 0)
			{
				return (true);
			}
			else
			{
				if (WriteLog != null)
				{
					this.WriteLog(reason);
				}
				if (this.DisplayMessage != null)
				{
					if (verCmp > 0)
					{
						reason = Core.Data.Res.RS.SERVER_HAS_OLDER_VERSION_CONTACT_ADMINISTRATOR;
					}
					else
					{
						reason = Core.Data.Res.RS.SERVER_HAS_NEWER_VERSION_CONTACT_ADMINISTRATOR;
					}
					this.DisplayMessage(MessageType.SeriousErrorNoParent, reason);
				}
				return (false);
			}
		}

		/// <summary>
		/// Returns false whenever this process should not continue: on /kill, on a bad or missing
		/// password without /hidden, on database, lock, initialize or version failures, on a failed
		/// user change, or after handing the run to an existing instance. Any exception also yields
		/// false. The steps run in order for a reason: LoadDoc must precede the snapshots, and
		/// CheckCommandLineOverrides must precede SetUser, because it sets _user.
		/// </summary>
		public bool InitialSetup(ref string reasion)
		{
			string reason;
			AppDatabase xm8Db = null;

			try
			{
				if (!ApplicationData.SetApplicationInfo(ApplicationEnum.Timer, SystemInformation.ComputerName, out reason))
				{
					if (this.DisplayMessage != null)
					{
						this.DisplayMessage(MessageType.SeriousErrorNoParent, reason);
					}
					return false;
				}

				// Window handles of all processes named "Timer"; entries are zero for processes
				// without a main window.
				IntPtr[] handles = GetProcessHandlesByName("Timer");

				bool startingTimerInTray = false;

				string[] args = Environment.GetCommandLineArgs();
				foreach (string arg in args)
				{
					switch (arg.ToLower())
					{
						// /kill posts the quit message to every Timer process that has a window
						// and stops this process without touching the database.
						case KILL:
							if (handles != null)
							{
								foreach (IntPtr handle in handles)
								{
									if (handle.ToInt32() > 0)
									{
										User32.PostMessage(handle, XC_QUIT_TIMER_MSG, IntPtr.Zero, IntPtr.Zero);
									}
								}
							}
							return (false);
						case SHOW_IN_TRAY:
							startingTimerInTray = true;
							break;
						default:
							break;
					}
				}

				// A tray start (/hidden) skips the password check; the check is for interactive
				// starts.
				if ((startingTimerInTray == false) && (CheckPassword() == false))
				{
					if (this.DisplayMessage != null)
					{
						reason = Ixrerio.Data.Res.RS.XC_PLEASE_RUN_THE_TIMER_THROUGH_APP(ApplicationData.GetApplicationForDisplay());
						this.DisplayMessage(MessageType.SeriousErrorNoParent, reason);
					}
					return false;
				}


				xm8Db = new AppDatabase();
				if (!xm8Db.Connect(false, null, AppDatabase.GenericDynamicProgressDelegates, out reason))
				{
					// A tray start fails silently, with no message box.
					if (startingTimerInTray)
					{
						return false;
					}
					if (this.DisplayMessage != null)
					{
						this.DisplayMessage(MessageType.SeriousErrorNoParent, Ixrerio.Data.Res.RS.XC_UNABLE_TO_CONNECT_TO_THE_DATABASE);
					}
					return false;
				}
				else
				{
					this.Xm8State = (IXm8State)xm8Db.Xm8State;
					this.Xm8Tbls = (Xm8Tables)xm8Db.Xm8Tables;

					//Make sure we can connect again
					if (this.Xm8State == null)
					{
						if (this.DisplayMessage != null)
						{
							this.DisplayMessage(MessageType.SeriousErrorNoParent, Ixrerio.Data.Res.RS.XC_UNABLE_TO_CONNECT_TO_THE_DATABASE);
						}
						return false;
					}

					//Lock the database for use
					string[] reasons;
					// Permanent lock held for the life of the process; UnlockTable releases it.
					// Failure means maintenance holds the database.
					if (!xm8Db.Xm8Tables.CoreTables.Shared.SharedLocks.Lock("STE", "USE", LockTypeEnum.Permanent, null, out reasons))
					{
						if (this.DisplayMessage != null)
						{
							this.DisplayMessage(MessageType.InfoNoParent, "Unable to launch application. Database Maintenance in progress.");
						}
						return false;
					}

					if (!xm8Db.Initialize(false, Paths.DataPath, false, AppDatabase.GenericDynamicProgressDelegates, out reason) && this.DisplayMessage != null)
					{
						this.DisplayMessage(MessageType.SeriousErrorNoParent, reason);
						return false;
					}

					if (!TestVersion(Xm8State))
					{
						//already had a deleagte thrown
						return false;
					}

					// The Orig* copies are taken before CheckCommandLineOverrides can add
					// operations.
					this.LoadDoc(xm8Db.Xm8Tables.Core);
					this.OrigXnetSettingDoc = new TimerSettingDoc(this.XNetSettingDoc);
					this.OrigBKSettingDoc = new TimerSettingDoc(this.BKSettingDoc);

					this.CheckCommandLineOverrides(); 


					// Change USER if requested
					if (!SetUser(this.Xm8State, out reason) && this.DisplayMessage != null)
					{
						this.DisplayMessage(MessageType.SeriousErrorNoParent, reason);
						return false;
					}

					// Only the first running instance with a window is told to end its run, with the
					// /later state passed as wParam (1 or 0). This instance then exits.
					IntPtr runningHandle = IntPtr.Zero;
					if (handles != null)
					{
						runningHandle = Array.Find(handles, h => h.ToInt32() > 0);
					}
					if (runningHandle != IntPtr.Zero)
					{
						IntPtr laterFlag = new IntPtr(_laterMode ? 1 : 0);
						User32.SendMessage(runningHandle, XC_END_TIMER_RUN_MSG, laterFlag, IntPtr.Zero);
						_laterMode = false; // reset so we don't try to save when presenter closes
						return false;
					}
					else if (startingTimerInTray)
					{
						this.StartInTray = true;
					}
				}
			}
			catch
			{
				return false;
			}

			return (true);
		}

		/// <summary>
		/// Uses _user when given; otherwise the first user flagged IsAdmin, or, if none is an
		/// admin, the first record. An empty or unreadable user table fails with a not-found
		/// reason.
		/// </summary>
		private static bool SetUser([NotNull] IXm8State xm8State, [CanBeNull] out string reason)
		{
			var userCode = _user;
			if (userCode == null)
			{
				List<UserRecord> allUsers;
				if (!xm8State.CoreTables.User.GetRecs(out allUsers) || allUsers == null || allUsers.Count == 0)
				{
					reason = Ixrerio.Data.Res.RS.USER_NOT_FOUND_IN_LOCAL_DATABASE("");
					return false;
				}

				// find admin user
				foreach (UserRecord user in allUsers)
				{
					if (user.IsAdmin)
					{
						userCode = user.Code;
						break;
					}
				}

				if (userCode == null)
				{
					userCode = allUsers[0].Code;	// default to first user
				}
			}
			return xm8State.ChangeUser(userCode, out reason);
		}

		public void UnlockTable()
		{
			if (Xm8Tbls != null)
			{
				Xm8Tbls.CoreTables.Shared.SharedLocks.Unlock("STE", "USE");
			}
		}


		#region registry stuff
		/// <summary>
		/// Probes registry write access as well as reading the value. It rewrites the entry with
		/// the current startup command, then deletes it again if it was absent before. hasAccess
		/// becomes true only if the read, the write and any delete all succeed; an exception leaves
		/// it false. The return value reports whether a non-blank entry existed beforehand.
		/// </summary>
		public bool IsAppRegisteredForStartup(ref bool hasAccess)
		{
			hasAccess = false;
			bool start = false;
			try
			{
				string value = Core.Sys.Registry.GetValue(RegistryRootEnum.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", "XW Scheduler");
				start = (value != null && value.Trim().Length > 0);

				Core.Sys.Registry.SetValue(RegistryRootEnum.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", "XW Scheduler", GetStartupRegistryValue());
				if (!start) //clean it up!
				{
					Core.Sys.Registry.DeleteValue(RegistryRootEnum.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", "XW Scheduler");
				}
				hasAccess = true;
			}
			catch { /* no rights to registry! */ }

			return start;
		}

		/// <summary>
		/// Builds the startup command: the quoted executable path followed by /hidden, so startup
		/// runs in the tray without a password. When _user is set, " /user &lt;code&gt;" is
		/// appended.
		/// </summary>
		[NotNull]
		private static string GetStartupRegistryValue()
		{
			var value = String.Format("\"{0}\" {1}", Application.ExecutablePath, SHOW_IN_TRAY);
			if (_user != null)
			{
				value = String.Format("{0} /user {1}", value, _user);
			}
			return value;
		}
		#endregion

		#region try to do the scheduled job
		/// <summary>
		/// This function gets called whenever the timer get fired. That is every 
		/// second from the scheduler.
		/// </summary>
		public void ProcessTimer(IWin32Window owner, out string error)
		{
			error = String.Empty;
			bool lockedTable = false;

			try
			{
				string[] reasons;

				lockedTable = Xm8State.CoreTables.Shared.SharedLocks.Lock("STE", "USE",
																		 LockTypeEnum.Permanent, null, out reasons);

				if (!lockedTable)
				{
					// Conflict with Database Maintenance
					return;
				}

				if (!TestVersion(Xm8State))
				{
					//Only throw the close delagate if something catastrophic is happening
					if (this.CloseSchedule != null)
					{
						this.CloseSchedule();
					}
					return;
				}

				if (!IsLoginAllowed(Xm8State))
				{
					return;
				}

				//Always load Doc
				this.LoadDoc(Xm8State.CoreTables);

				// What day is it?
				string CurDay = "";
				DateTime curDate = DateTime.Now;
				// Days entries must use these exact three-letter names, including "Thr" for
				// Thursday.
				switch (curDate.DayOfWeek)
				{
					case DayOfWeek.Sunday:
						CurDay = "Sun";
						break;
					case DayOfWeek.Monday:
						CurDay = "Mon";
						break;
					case DayOfWeek.Tuesday:
						CurDay = "Tue";
						break;
					case DayOfWeek.Wednesday:
						CurDay = "Wed";
						break;
					case DayOfWeek.Thursday:
						CurDay = "Thr";
						break;
					case DayOfWeek.Friday:
						CurDay = "Fri";
						break;
					case DayOfWeek.Saturday:
						CurDay = "Sat";
						break;
				}

				//Connect
				string tevError;
				if (this.XNetSettingDoc.Days.Exists(CurDay) && StartTimeMatch(curDate, XNetSettingDoc))
				{
					// Resets retry state only on the first matching tick of a new date.
					// LastAttemptComplete then stops the other ticks inside the match window from
					// rerunning the job.
					UpdateLastAttempt(curDate, XNetSettingDoc);
					this.StartTimerEvent(owner, XNetSettingDoc, out tevError);
					if (!String.IsNullOrEmpty(tevError))
					{
						error = "LordeVex Connection error: " + tevError;
					}
				}

				//Backup
				if (this.BKSettingDoc.Days.Exists(CurDay) && StartTimeMatch(curDate, BKSettingDoc))
				{
					UpdateLastAttempt(curDate, BKSettingDoc);
					this.StartTimerEvent(owner, BKSettingDoc, out tevError);
					if (!String.IsNullOrEmpty(tevError))
					{
						error += "Backup error: " + tevError;
					}
				}
			}
			finally
			{
				if (lockedTable)
				{
					Xm8State.CoreTables.Shared.SharedLocks.Unlock("STE", "USE");
				}
			}

		}

		/// <summary>
		/// Only the first start time is checked, and seconds are ignored on the schedule side.
		/// Example: a schedule of 08:30 gives a gap of 45 seconds at 08:30:45, which matches. At
		/// 08:31:00 the gap is exactly 60 seconds, which is not under a minute, so it does not
		/// match. Together with 08:29:01 onward this makes a window just under two minutes wide.
		/// </summary>
		private static bool StartTimeMatch(DateTime curDate, TimerSettingDoc doc)
		{
			Core.Data.TimerStartTimeDoc currTime;
			if (doc.StartTimes.GetFirst(out currTime))
			{
				DateTime docTime = new DateTime(1900, 1, 1, currTime.Hour, currTime.Minute, 0);
				TimeSpan span = new TimeSpan(0, 1, 0);

				//1 minute late or early is acceptable
				if ((curDate.TimeOfDay - docTime.TimeOfDay).Duration() < span)
				{
					return true;
				}
			}

			return false;

		}

		/// <summary>
		/// Returns false on re-entry, missing privilege, lock failure, a failed connection lock, or
		/// a dialog that does not return true. It returns true when there is nothing to do or after
		/// the run and the follow-up launch. With alreadyLocked, the caller owns the "STE"/"USE"
		/// lock, so this method neither takes nor releases it.
		/// </summary>
		public bool StartConnectClient(IWin32Window owner, bool alreadyLocked, out string error)
		{
			error = null;

			// Blocks a second call while one is running, such as a tick arriving while the modal
			// dialog is open.
			if (_connecting)
			{
				return false;
			}

			if (!Xm8State.IsAvailable(AvailableEnum.XactNet))
			{
				error = Ixrerio.Data.Res.RS.IXRERIO_INSUF_PRIV;
				return false;
			}

			string[] reasons;

			if (!alreadyLocked)
			{
				if (!Xm8State.CoreTables.Shared.SharedLocks.Lock("STE", "USE",
																LockTypeEnum.Permanent, null, out reasons))
				{
					error = "Unable to connect to LordeVex. Database Maintenance in progress.";
					return (false);
				}
			}

			_connecting = true;

			try
			{
				// Feedback needs the Feedback operation, and is dropped when PndExz is available
				// or the company type is express. Example: operations {Feedback} on another
				// company type give doFeedback and doSend true with doReceive false, so the
				// protocol is upload only.
				bool doFeedback = !(Xm8State.IsAvailable(AvailableEnum.PndExz) || Xm8State.CompanyType == CompanyTypeEnum.CompanyExpress) && XNetSettingDoc.Operations.Exists("Feedback");
				bool doSend = XNetSettingDoc.Operations.Exists("Send") || doFeedback;
				bool doReceive = XNetSettingDoc.Operations.Exists("Receive");

				if (!doSend && !doReceive)
				{
					//Nothing to do return true because it's OK to continue if more scheduling is needed
					return true;
				}

				UploadDownloadStyleEnum uploadDownload = doReceive ? UploadDownloadStyleEnum.Both : UploadDownloadStyleEnum.Upload;
				ProtocolParams protocol = new ProtocolParams(LicenseStyleEnum.Install, RegisterStyleEnum.Skip, InventoryStyleEnum.Skip, uploadDownload);

				XfrXactNet data = new XfrXactNet(Xm8State);
				ConnectionResults connectionResults = new ConnectionResults();
				connectionResults.ConnectionDelegates.NeedToShutdownFunction = NeedToShutdown;

				ConnectionParams connectionParams = new ConnectionParams(protocol, OutboxFlagEnum.Default,
					RequestForUsersEnum.All, SmartObjectTypeEnum.Unknown, "");
				var client = data.GetClient(ClientStyleEnum.Normal, connectionParams, connectionResults);
				var standardView = new StandardClientView();
				standardView.Initialize(client);

				client.SurpressUI = true;
				string reason = null;
				if (client.AddConnectionLock(false, out reason))
				{
					//we don't need to worry about the proper userCode here, since the Use Table lock should be enough
					var smartObjectTable = Xm8State.CoreTables.SmartObject;

					//Remember the send status of all items
					var itemsCache = smartObjectTable.GetSelectionItems("O", null);

					//Then mark items to be sent or not
					try
					{
						//Clear the connect Later time
						string userCode;
						XactDoc doc;
						// Clears the Later time both in stored instance data and in the in-memory
						// xNet doc, so a deferred connect is not replayed.
						if (Xm8State.CoreTables.InstanceData.Get(InstanceDataType.TimerSettings, System.Environment.MachineName, out userCode, out doc))
						{
							TimerSettingsDoc localSettingData = new TimerSettingsDoc();
							localSettingData.CloneReferenceFrom(doc);
							TimerSettingDoc tevTmrSetDoc;
							if (localSettingData.Get("xNet", out tevTmrSetDoc))
							{
								tevTmrSetDoc.Later = new XWDateTime();
								XNetSettingDoc.Later = new XWDateTime();
								Xm8State.CoreTables.InstanceData.AddOrUpdate(true, InstanceDataType.TimerSettings, System.Environment.MachineName, "", localSettingData);
							}
						}

						if (!doSend)
						{
							MarkAllToSendOrNot(Xm8State.CoreTables, false);
						}
						else
						{
							// The conditional is equivalent to passing doFeedback itself.
							MarkToSend(doFeedback ? XNetSettingDoc.Operations.Exists("Feedback") : false,
										XNetSettingDoc.Operations.Exists("Send"), Xm8State.CoreTables);
						}

						// If the dialog does not return true, the item send flags are restored and
						// this method returns from inside the try, so LaunchIxrerio is not
						// called.
						if (standardView.ShowDialog(false) != true)
						{
							RestoreItemSendStatus(Xm8State.CoreTables, itemsCache);
							return (false);
						}
					}
					finally
					{
						// The connection lock is released before send flags are restored and
						// before the follow-up process is launched.
						client.RemoveConnectionLock(false);
					}

					RestoreItemSendStatus(Xm8State.CoreTables, itemsCache);

					// Blocks until the launched process exits.
					LaunchIxrerio();
					return true;
				}

				return false;
			}
			finally
			{
				if (!alreadyLocked)
				{
					Xm8State.CoreTables.Shared.SharedLocks.Unlock("STE", "USE");
				}
				_connecting = false;
			}
		}


		/// <summary>
		/// Checks, in order, re-entry, the backup path from Xm8State.InstanceSettings (which must
		/// be non-empty and an existing directory), then privilege, then the lock. The engine's
		/// DoBackupSend result is returned, and the lock and flag are released in finally.
		/// </summary>
		public bool StartBackupClient(IWin32Window owner, bool alreadyLocked, out string error)
		{
			error = null;

			if (_backingup)
			{
				return (false);
			}

			string serverPath = Xm8State.InstanceSettings.DataXferbackupPath;
			if (serverPath.Length == 0 || !Directory.Exists(serverPath))
			{
				error = "Backup path is not valid.";
				return false;
			}

			if (!Xm8State.IsAvailable(AvailableEnum.DataTransferBackupRestore))
			{
				error = Ixrerio.Data.Res.RS.IXRERIO_INSUF_PRIV;
				return false;
			}

			string[] reasons;

			if (!alreadyLocked)
			{
				if (!Xm8State.CoreTables.Shared.SharedLocks.Lock("STE", "USE",
																LockTypeEnum.Permanent, null, out reasons))
				{
					error = "Unable to launch backup. Database Maintenance in progress.";
					return (false);
				}
			}

			_backingup = true;

			try
			{
				XfrDelegates delegates = new XfrDelegates();
				XfrBackupEngine backup = new XfrBackupEngine(this._model.DataXferbackupPath, null,
					Xm8State, delegates, null, true);

				return (backup.DoBackupSend(null));
			}
			finally
			{
				if (!alreadyLocked)
				{
					Xm8State.CoreTables.Shared.SharedLocks.Unlock("STE", "USE");
				}
				_backingup = false;
			}
		}



		#endregion


		/// <summary>
		/// Checked writes the startup command; unchecked deletes the entry only if present.
		/// Registry failures, such as missing rights, surface through DisplayMessage instead of
		/// throwing.
		/// </summary>
		public void UpdateSchedulerRegistry(bool startupChecked)
		{
			try
			{
				if (startupChecked)
				{
					Core.Sys.Registry.SetValue(RegistryRootEnum.LocalMachine,
							@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run",
							"XW Scheduler", GetStartupRegistryValue());
				}
				else if (Core.Sys.Registry.GetValue(RegistryRootEnum.LocalMachine,
							@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run",
							"XW Scheduler") != null)
					Core.Sys.Registry.DeleteValue(RegistryRootEnum.LocalMachine,
						@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run",
						"XW Scheduler");
			}
			catch (System.Exception ex)
			{
				if (DisplayMessage != null)
				{
					DisplayMessage(MessageType.SeriousErrorNoParent,
						Ixrerio.Data.Res.RS.XC_UNABLE_TO_SET_SCHEDULER(ex.Message));
				}
			}
		}


		/// <summary>
		/// Stores the whole shared collection under this machine's name, then saves instance
		/// settings; the returned reason is not used.
		/// </summary>
		public void SaveDoc()
		{
			Xm8State.CoreTables.InstanceData.AddOrUpdate(null, InstanceDataType.TimerSettings, System.Environment.MachineName, "", _doc);
			string reason;
			this.Xm8State.SaveInstanceSettings(out reason);
		}

		/// <summary>
		/// Removes the existing entry for the same SettingType before adding a copy, so repeated
		/// saves replace rather than append. An empty SettingType skips the removal. A copy is
		/// stored so later edits to the caller's doc do not leak in.
		/// </summary>
		public void SaveDoc(TimerSettingDoc doc)
		{
			if (doc.SettingType.Length != 0)
			{
				_doc.Remove(doc.SettingType);
			}
			_doc.Add(new Core.Data.TimerSettingDoc(doc));
			this.SaveDoc();
		}



		//**************
		//Static Helper functions

		#region static Procs (helpers)

		private static IntPtr[] GetProcessHandlesByName(string name)
		{
			// Null when no process has that name; callers check for null before iterating.
			IntPtr[] Handles = null;

			Process[] proc = Process.GetProcessesByName(name);
			if (proc.Length > 0)
			{
				Handles = new IntPtr[proc.Length];
				for (int i = 0; i < proc.Length; i++)
				{
					Handles[i] = proc[i].MainWindowHandle;
				}
			}

			return Handles;
		}

		/// <summary>
		/// The password must be the first argument after the executable path, which
		/// GetCommandLineArgs places at index 0.
		/// </summary>
		private static bool CheckPassword()
		{
			string[] args = Environment.GetCommandLineArgs();
			return args.Length > 1 && args[1] == ApplicationData.CommandLineTimerPassword;
		}

		/// <summary>
		/// The date is compared as a yyyyMMdd string; a different date resets retries to 0, clears
		/// completion and saves.
		/// </summary>
		private void UpdateLastAttempt(DateTime curDate, TimerSettingDoc doc)
		{
			string currdDate = curDate.ToString("yyyyMMdd");

			if (currdDate != doc.LastAttemptDate)
			{
				doc.LastAttemptDate = currdDate;
				doc.LastAttemptRetries = 0;
				doc.LastAttemptComplete = false;
				this.SaveDoc(doc);
			}
		}

		private void SaveLastAttemptCompleted(TimerSettingDoc doc)
		{
			doc.LastAttemptComplete = true;
			doc.LastAttemptRetries = 0;
			this.SaveDoc(doc);
		}

		/// <summary>
		/// Does nothing once the attempt for the day is complete. A successful xNet connect marks
		/// completion and runs RefreshXNet; a failure increments LastAttemptRetries, and at 3 the
		/// attempt is marked complete anyway. A failed backup does not count retries. Setting types
		/// other than "xNet" and "backup" are ignored.
		/// </summary>
		private void StartTimerEvent(IWin32Window owner, TimerSettingDoc doc, out string error)
		{
			error = null;

			if (doc.LastAttemptComplete == false)
			{
				if (doc.SettingType == "xNet")
				{
					if (!Core.Busi.XactNet.XactNetUtils.IsRegistered(Xm8State))
					{
						error = Ixrerio.Data.Res.RS.COMPANY_NOT_REGISTERED;
						return;
					}
					// Passes alreadyLocked true because ProcessTimer holds the "STE"/"USE" lock
					// for this tick.
					if (this.StartConnectClient(owner, true, out error))
					{
						this.SaveLastAttemptCompleted(doc);
						RefreshXNet();
					}
					else
					{
						doc.LastAttemptRetries++;
					}
					if (doc.LastAttemptRetries >= 3)
					{
						this.SaveLastAttemptCompleted(doc);
					}
				}
				else if (doc.SettingType == "backup")
				{
					if (this.StartBackupClient(owner, true, out error))
					{
						this.SaveLastAttemptCompleted(doc);
					}
				}
			}
		}


		// Check if the command line is asking for feedback, receive, or send
		private void CheckCommandLineOverrides()
		{
			bool shouldSave = false;
			string[] args = Environment.GetCommandLineArgs();
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i].ToLower())
				{
					case "/feedback":
						if (!XNetSettingDoc.Operations.Exists("Feedback"))
						{
							this.XNetSettingDoc.Operations.Add(new TimerOperationDoc("Feedback"));
							shouldSave = true;
						}
						break;
					case "/send":
						if (!XNetSettingDoc.Operations.Exists("Send"))
						{
							this.XNetSettingDoc.Operations.Add(new TimerOperationDoc("Send"));
							shouldSave = true;
						}
						break;
					case "/receive":
						if (!XNetSettingDoc.Operations.Exists("Receive"))
						{
							this.XNetSettingDoc.Operations.Add(new TimerOperationDoc("Receive"));
							shouldSave = true;
						}
						break;
					case "/later":
						_laterMode = true;
						break;
					case "/user":
						if ((i + 1) < args.Length)
						{
							i++;
							_user = args[i];
						}
						break;
					default:
						// ignore everything else
						break;
				}
			}

			if (shouldSave)
			{
				SaveDoc(this.XNetSettingDoc);
			}
		}

		/// <summary>
		/// The default is added to the shared _doc, and a separate copy is returned, so edits to
		/// the working doc reach _doc only through SaveDoc(doc).
		/// </summary>
		private static TimerSettingDoc SetSettingDefault(string type)
		{
			// Create a new doc
			TimerSettingDoc newDoc = new TimerSettingDoc();

			newDoc.SettingType = type;
			newDoc.LastAttemptDate = "19000101";
			newDoc.LastAttemptRetries = 0;
			newDoc.LastAttemptComplete = false;
			_doc.Add(newDoc);

			return new TimerSettingDoc(newDoc);
		}

		/// <summary>
		/// Blocking: the caller does not return until the launched process exits.
		/// </summary>
		private static void LaunchIxrerio()
		{
			Process MyIxrerio = XWApplications.LaunchJalterel("-a /silent");
			MyIxrerio.WaitForExit();
		}

		/// <summary>
		/// Launches a refresh only when a process named "x" is running, then waits for it to exit.
		/// </summary>
		private static void RefreshXNet()
		{
			Process[] procs = Process.GetProcessesByName("x");
			if (procs.Length > 0)
			{
				Process MyxNet = XWApplications.LaunchJalterel("/refresh");
				MyxNet.WaitForExit();
			}
		}

		/// <summary>
		/// Sets the exit code now and defers CloseSchedule to the next idle moment; the handler
		/// unsubscribes itself first, so it fires once.
		/// </summary>
		private void NeedToShutdown(ShutdownInfo shutdownInfo)
		{
			Environment.ExitCode = shutdownInfo.GetShutdownExitCode();
			Application.Idle += Application_Idle_Shutdown;
		}


		/// <summary>
		/// Mark all items to be sent or not
		/// </summary>
		private static void MarkAllToSendOrNot(ICoreTables coreTables, bool send)
		{
			var smartObjectTable = coreTables.SmartObject;
			var itemsCache = smartObjectTable.GetSelectionItems("O", null);
			SmartObjectRecord rec = null;

			if (itemsCache != null)
			{
				try
				{
					foreach (var item in itemsCache)
					{
						if ((item.Send == false && send == true) || (item.Send == true && send == false))
						{
							if (smartObjectTable.Get(item.Stamp, out rec))
							{
								rec.Send = send;
								smartObjectTable.Update(rec.Stamp, rec);
							}
						}
					}
				}
				catch //Just let it fall through so schedule keeps working
				{
				}
			}
		}

		/// <summary>
		/// For each current item, finds the snapshot entry with the same Stamp and writes back its
		/// original flag. Items absent from the snapshot keep their current flag.
		/// </summary>
		private static void RestoreItemSendStatus(ICoreTables coreTables, List<SmartObjectSelectionItem> origItems)
		{
			var smartObjectTable = coreTables.SmartObject;
			var itemsCache = smartObjectTable.GetSelectionItems("O", null);
			SmartObjectRecord rec = null;

			if (itemsCache != null)
			{
				try
				{
					foreach (var item in itemsCache)
					{
						foreach (var origItem in origItems)
						{
							if (item.Stamp == origItem.Stamp)
							{
								if (!smartObjectTable.Get(item.Stamp, out rec))
								{
									break;
								}
								rec.Send = origItem.Send;
								smartObjectTable.Update(rec.Stamp, rec);
								break;
							}
						}
					}
				}
				catch //Just let it fall through so schedule keeps working
				{
				}
			}
		}

		/// <summary>
		/// Only items already flagged to send are considered, so nothing new is added. Example:
		/// with feedback true and send false, a flagged Feedback item stays flagged and every other
		/// flagged item is cleared.
		/// </summary>
		private static void MarkToSend(bool feedback, bool send, ICoreTables coreTables)
		{
			var smartObjectTable = coreTables.SmartObject;
			var itemsCache = smartObjectTable.GetSelectionItems("O", null);
			SmartObjectRecord rec = null;

			if (itemsCache != null)
			{
				try
				{
					foreach (var item in itemsCache)
					{
						if (item.Send == true)
						{
							var type = item.Type;
							var shouldSend = (feedback && (type == SmartObjectTypeEnum.Feedback)) ||
											 (send && (type != SmartObjectTypeEnum.Feedback));
							if (smartObjectTable.Get(item.Stamp, out rec))
							{
								rec.Send = shouldSend;
								smartObjectTable.Update(rec.Stamp, rec);
							}
						}
					}
				}
				catch //Just let it fall through so schedule keeps working
				{
				}
			}
		}

		/// <summary>
		/// Login is blocked while the permanent "STE"/"LOG" lock is held. Since the stored state
		/// starts true, the first log line appears only when the lock is first seen set.
		/// </summary>
		private bool IsLoginAllowed(IXm8State xm8State)
		{
			bool loginAllowed = !(xm8State.CoreTables.Shared.SharedLocks.IsLocked("STE", "LOG", LockTypeEnum.Permanent));
			if (loginAllowed != _lastLoginAllowed)
			{
				// changed

				if (this.WriteLog != null)
				{
					var reason = loginAllowed ? "Program update lock has been cleared" : "Program update lock is set";
					this.WriteLog(reason);
				}

				_lastLoginAllowed = loginAllowed;
			}
			return (loginAllowed);
		}

		private void Application_Idle_Shutdown(object sender, EventArgs e)
		{
			Application.Idle -= Application_Idle_Shutdown;

			if (CloseSchedule != null)
			{
				CloseSchedule();
			}
		}



		/// <summary>
		/// When instance data exists, its contents are cloned into _doc. A missing xNet entry gets
		/// the four default operations with no days or start times, so it never matches in
		/// ProcessTimer until configured. A missing backup entry gets a plain default. With no
		/// instance data at all, both defaults are created. The working docs are copies, never the
		/// objects inside _doc.
		/// </summary>
		public void LoadDoc(ICoreTables coreTables)
		{
			XactDoc doc;
			string userCode;
			if (coreTables.InstanceData.Get(InstanceDataType.TimerSettings, System.Environment.MachineName, out userCode, out doc))
			{

				_doc.CloneReferenceFrom(doc);
				Core.Data.TimerSettingDoc settingDoc;

				if (!_doc.Get("xNet", out settingDoc))
				{
					this.XNetSettingDoc = SetSettingDefault("xNet");
					this.XNetSettingDoc.Operations.RemoveAll();
					this.XNetSettingDoc.Operations.Add(new TimerOperationDoc("Feedback"));
					this.XNetSettingDoc.Operations.Add(new TimerOperationDoc("Receive"));
					this.XNetSettingDoc.Operations.Add(new TimerOperationDoc("Send"));
					this.XNetSettingDoc.Operations.Add(new TimerOperationDoc("Backup"));
					this.XNetSettingDoc.Days.RemoveAll();
					this.XNetSettingDoc.StartTimes.RemoveAll();
				}
				else
				{
					this.XNetSettingDoc = new TimerSettingDoc(settingDoc);
				}

				//Backup Settings
				if (!_doc.Get("backup", out settingDoc))
				{
					this.BKSettingDoc = SetSettingDefault("backup");
				}
				else
				{
					this.BKSettingDoc = new TimerSettingDoc(settingDoc);
				}
			}
			else
			{
				// No instance data yet, use the default settings.

				this.XNetSettingDoc = SetSettingDefault("xNet");
				this.BKSettingDoc = SetSettingDefault("backup");
			}
		}

		#endregion



	}
}
