/*
 * Runs the login window as a state machine over LoginViewState values. DoChangeState handles each
 * requested state, often through a child presenter, and SetCurrentLoginState records the state and
 * raises change notifications for the view flags. The constructor stores its inputs in static
 * members, so each new presenter replaces the shared state of the previous one. It also publishes
 * its Do* methods through static delegates, so other code can move the flow forward without
 * holding a reference. The interactive path runs login, then instance choice, then profile choice,
 * then sync. SilentSync runs the same steps without user input, and LoginMode.SyncBeforeUninstall
 * starts a separate backup-before-uninstall flow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using Core.Analytics.Windows;
using Core.Busi;
using Core.Data;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Shared.Data;
using Shared.IoC;
using Shared.Models;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Config;
using Shared.Networking.Message;
using Shared.SyncData;
using Shared.Util;
using TinyMessenger;
using Jalterel.Core.Project;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.Res;
using Ixrerio.Db.Windows.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Proj.Model;
using ProfileSyncResult = Shared.SyncData.ProfileSyncTask.ProfileSyncResult;
using LoginResult = Ixrerio.MP.Proj.Model.LoginResult;
using InstanceSettings = Ixrerio.MP.Global.Model.InstanceSettings;
using RelayCommand = Core.Sys.Windows.RelayCommand;
using ApplicationRegionEnum = Core.Data.ApplicationRegionEnum;
using ApplicationEnvironmentEnum = Core.Data.ApplicationEnvironmentEnum;

namespace Ixrerio.MP.Proj.Presenter.Login
{
	public class LoginPresenter : PresenterBase
	{
		/// <summary>
		/// Token for the ConnectionMessage subscription made in the constructor; Close disposes it.
		/// </summary>
		private TinyMessageSubscriptionToken _connectionToken;

		private string _setupInstanceLink;

		private string _eServiceWebsite;

		private readonly SSOData _commandLineSSOData;

		/// <summary>
		/// Static cache behind SyncFile. Nothing here resets it, so it keeps the user code read
		/// from DeviceSettings on first access for the rest of the process.
		/// </summary>
		private static DesktopSyncDataFile _syncFile;

		/// <summary>
		/// Callback handed on to the forced-update and login-control presenters; it may be null
		/// when the caller passes none.
		/// </summary>
		private readonly Func<bool, bool, bool> _closeProjects;

		private CompanyInstancesPresenter _companyInstancesPresenter;

		private ChooseInstancePresenter _chooseInstancePresenter;

		private ChooseProfilePresenter _chooseProfilePresenter;

		private DontSeeInstancePresenter _dontSeeInstancePresenter;

		private DontSeeProfilePresenter _dontSeeProfilePresenter;

		private ForcedUpdatePresenter _forcedUpdatePresenter;

		private LoginControlPresenter _loginControlPresenter;

		private LoginSSOPresenter _loginSSOPresenter;

		private MigrationNoticePresenter _migrationNoticePresenter;

		private CreateInstancePresenter _createInstancePresenter;

		private readonly IXm8State _xm8State28;

		/// <summary>
		/// Each child presenter is created on first read and then reused. Those that take callbacks
		/// call back into this presenter, e.g. choosing an instance continues in
		/// PickLoginProfilesAsync.
		/// </summary>
		public CompanyInstancesPresenter CompanyInstancesPresenter => _companyInstancesPresenter ?? (_companyInstancesPresenter = new CompanyInstancesPresenter(_xm8State28));

		public ChooseInstancePresenter ChooseInstancePresenter => _chooseInstancePresenter ?? (_chooseInstancePresenter = new ChooseInstancePresenter(() => PickLoginProfilesAsync()));

		/// <summary>
		/// The bool the profile chooser passes becomes the forceOfflineLogin argument of
		/// SyncGlobalDataAsync.
		/// </summary>
		public ChooseProfilePresenter ChooseProfilePresenter => _chooseProfilePresenter ?? (_chooseProfilePresenter = new ChooseProfilePresenter((bool a) => SyncGlobalDataAsync(a)));

		public DontSeeInstancePresenter DontSeeInstancePresenter => _dontSeeInstancePresenter ?? (_dontSeeInstancePresenter = new DontSeeInstancePresenter(_xm8State28, new RelayCommand(delegate
		{
			OpenLink(SetupInstanceLink);
		})));

		public DontSeeProfilePresenter DontSeeProfilePresenter => _dontSeeProfilePresenter ?? (_dontSeeProfilePresenter = new DontSeeProfilePresenter(new RelayCommand(delegate
		{
			OpenLink(EServiceWebsite);
		})));

		public ForcedUpdatePresenter ForcedUpdatePresenter => _forcedUpdatePresenter ?? (_forcedUpdatePresenter = new ForcedUpdatePresenter(_closeProjects, DownloadForcedUpdateCommand));

		public LoginControlPresenter LoginControlPresenter => _loginControlPresenter ?? (_loginControlPresenter = new LoginControlPresenter(_closeProjects, _commandLineSSOData));

		/// <summary>
		/// The SSO command switches the view to LoggingIn. Building this presenter also builds
		/// LoginControlPresenter, because its failure handler is passed in.
		/// </summary>
		public LoginSSOPresenter LoginSSOPresenter => _loginSSOPresenter ?? (_loginSSOPresenter = new LoginSSOPresenter(new RelayCommand(delegate
		{
			IsLoggingIn = true;
		}), LoginControlPresenter.SSOLoginFailureHandled));

		public MigrationNoticePresenter MigrationNoticePresenter => _migrationNoticePresenter ?? (_migrationNoticePresenter = new MigrationNoticePresenter());

		/// <summary>
		/// Assigned in the constructor before anything reads it; many members use it without a null
		/// check.
		/// </summary>
		public SyncProgressPresenter SyncProgressPresenter { get; set; }

		public CreateInstancePresenter CreateInstancePresenter => _createInstancePresenter ?? (_createInstancePresenter = new CreateInstancePresenter(_xm8State28));

		public MultiUserSyncUninstallPresenter MultiUserSyncUninstallPresenter { get; set; }

		public static bool LogoutOfSSONeeded { get; set; }

		/// <summary>
		/// Static member, so LoginControlPresenter here is the type and SSOLoginType is read from
		/// it. The result is true when an SSO logout is pending and the login type is not the
		/// embedded browser, or in reauthentication mode.
		/// </summary>
		public static bool ForceNoTopmost
		{
			get
			{
				if (LogoutOfSSONeeded && LoginControlPresenter.SSOLoginType != SSOLoginType.EmbeddedBrowser)
				{
					return true;
				}
				return LoginMode == LoginMode.Reauthentication;
			}
		}

		public ICommand DownloadForcedUpdateCommand { get; set; }

		/// <summary>
		/// These delegates are set by SetupInternalStaticMethods to this instance's Do* methods.
		/// Close sets ChangeState, DownloadProfileDataAsync, InstanceSyncComplete, ShowErrorAsync
		/// and SyncFailedAsync back to null, so callers outside an open presenter must check them.
		/// </summary>
		internal static Func<LoginViewState, Task> ChangeState { get; set; }

		internal static Func<Task> DownloadProfileDataAsync { get; set; }

		internal static Action<bool> InstanceSyncComplete { get; set; }

		internal static Action<LoginResult> UninstallSyncComplete { get; set; }

		internal static Func<Task<bool>> ShowSkipSyncMessage { get; set; }

		internal static Func<string, string, MessageBoxAutoId, Task> ShowErrorAsync { get; set; }

		internal static Func<ProfileSyncResult, Task> SyncFailedAsync { get; set; }

		internal static DesktopLoginModel DesktopLoginModel { get; set; }

		internal static DesktopUpdateModel DesktopUpdateModel { get; set; }

		internal static DeviceSettings DeviceSettings => DeviceSettings.Instance;

		public static Dispatcher Dispatcher { get; set; }

		internal static InstanceSettings InstanceSettings => InstanceSettings.Instance;

		internal static InstanceModel InstanceModel { get; set; }

		internal static bool IsSyncingGlobalData { get; set; }

		internal static string LastProfile { get; set; }

		internal static CloudSyncData.SituationTypes LastSituation { get; set; }

		internal static bool LocalLogin { get; set; }

		/// <summary>
		/// True if SkipSyncIfAble is set; otherwise true only in simple mode, that is data
		/// migration or reauthentication.
		/// </summary>
		internal static bool SkippingSync
		{
			get
			{
				if (!SkipSyncIfAble)
				{
					return SimpleMode;
				}
				return true;
			}
		}

		public static bool StopDraggingWindow { get; set; }

		internal static DesktopSyncDataFile SyncFile => _syncFile ?? (_syncFile = new DesktopSyncDataFile(Xm8State, DeviceSettings.UserCode));

		internal static UserDeviceSettings UserDeviceSettings => UserDeviceSettings.Instance;

		public static IXm8State Xm8State => GlobalXm8StateWrapper.Xm8State;

        public static Action RegisterCrudQueueIfNecessary { get; set; }

		/// <summary>
		/// The setter writes both the login control and DeviceSettings, so the entered ID is kept
		/// beyond this window.
		/// </summary>
		public string XidLogin
		{
			get
			{
				return LoginControlPresenter.XidLogin;
			}
			set
			{
				LoginControlPresenter.XidLogin = value;
				DeviceSettings.Instance.FendanexID = value;
			}
		}

		public static bool BackgroundSync { get; private set; }

		public static bool LoginClosed { get; private set; }

		/// <summary>
		/// Evaluated on every read against a newly created WindowsUserAssociationsTable.
		/// </summary>
		public bool CanLoginOffline => DesktopLoginModel.GetCanLoginOffline(new WindowsUserAssociationsTable());

		public LoginResult DialogResult
		{
			get
			{
				return DesktopLoginModel.DialogResult;
			}
			set
			{
				DesktopLoginModel.DialogResult = value;
			}
		}

		public bool ForcedUpdateAwaitingInstall => SyncProgressPresenter.ForcedUpdateAwaitingInstall;

		/// <summary>
		/// Write-only; the value is forwarded to the login control, which shows the trouble state.
		/// </summary>
		private bool HadTroubleLoggingIn
		{
			set
			{
				LoginControlPresenter.HadTroubleLoggingIn = value;
			}
		}

		public static bool IsDataMigMode => LoginMode == LoginMode.DataMigration;

		public static bool IsReauthMode => LoginMode == LoginMode.Reauthentication;

		/// <summary>
		/// Every check must pass: a login model exists, the instance ID is non-zero and equals the
		/// last instance, and the entered ID matches the stored one ignoring case. Example:
		/// instance 42 with last 42, "A@x" versus "a@X" gives true; instance 0 always gives false.
		/// </summary>
		private static bool IsSameUserAndInstance
		{
			get
			{
				if (DesktopLoginModel != null && InstanceSettings.InstanceId != 0 && InstanceSettings.InstanceId == UserDeviceSettings.LastInstance)
				{
					return string.Compare(DesktopLoginModel.LoginModel.XidLogin, UserDeviceSettings.FendanexID, StringComparison.OrdinalIgnoreCase) == 0;
				}
				return false;
			}
		}

		public static bool IsUninstallSyncMode => LoginMode == LoginMode.SyncBeforeUninstall;

		public static LoginMode LoginMode { get; private set; }

		public LoginViewState LoginViewState { get; private set; }

		public Action<bool> OnInstanceSyncComplete { get; set; }

		public static Action OnSingleSignOnComplete { get; set; }

		public Action<LoginResult> OnUninstallSyncComplete { get; set; }

		public Func<Task<bool>> OnShowSkipSyncMessage { get; set; }

		public Func<Task<bool>> OnShowSkipLocalBackSyncMessage { get; set; }

		/// <summary>
		/// True in DataMigration and Reauthentication modes only.
		/// </summary>
		public static bool SimpleMode
		{
			get
			{
				if (LoginMode != LoginMode.DataMigration)
				{
					return LoginMode == LoginMode.Reauthentication;
				}
				return true;
			}
		}

		public static bool SkipSyncIfAble { get; set; }

		public Action<LoginViewState> StateChanged { get; set; }

		public static string CloudAccessSupportPhoneNumber => EnvironmentConfigReader.GetHelpSettingDoc((int)Xm8State.CompanyType).SupportPhone;

		public string EServiceWebsite
		{
			get
			{
				return _eServiceWebsite;
			}
			set
			{
				_eServiceWebsite = value;
				OnChange(() => EServiceWebsite);
			}
		}

		public string ForgotPasswordLink { get; set; }

		public string SetupInstanceLink
		{
			get
			{
				return _setupInstanceLink;
			}
			set
			{
				_setupInstanceLink = value;
				OnChange(() => SetupInstanceLink);
			}
		}

		/// <summary>
		/// Window title built from the application display name and the localized login text.
		/// </summary>
		public string Text => $"{ApplicationData.GetApplicationForDisplay()} - {Core.Data.Res.RS.LOGIN}";

		public bool IsChoosingInstance
		{
			get
			{
				return LoginViewState == LoginViewState.ChoosingInstance;
			}
			set
			{
				if (value)
				{
					SetCurrentLoginState(LoginViewState.ChoosingInstance);
				}
			}
		}

		public bool IsChoosingProfile
		{
			get
			{
				return LoginViewState == LoginViewState.ChoosingProfile;
			}
			set
			{
				if (value)
				{
					SetCurrentLoginState(LoginViewState.ChoosingProfile);
				}
			}
		}

		public bool IsForcedUpdate
		{
			get
			{
				return LoginViewState == LoginViewState.ForcedUpdate;
			}
			set
			{
				if (value)
				{
					SetCurrentLoginState(LoginViewState.ForcedUpdate);
				}
			}
		}

		public bool IsLoggingIn
		{
			get
			{
				return LoginViewState == LoginViewState.LoggingIn;
			}
			set
			{
				if (value)
				{
					SetCurrentLoginState(LoginViewState.LoggingIn);
				}
			}
		}

		public bool IsSingleSignOn
		{
			get
			{
				return LoginViewState == LoginViewState.SingleSignOn;
			}
			set
			{
				if (value)
				{
					SetCurrentLoginState(LoginViewState.SingleSignOn);
				}
			}
		}

		public bool IsMigrationNotice
		{
			get
			{
				return LoginViewState == LoginViewState.MigrationNotice;
			}
			set
			{
				if (value)
				{
					SetCurrentLoginState(LoginViewState.MigrationNotice);
				}
			}
		}

		public bool IsSyncing
		{
			get
			{
				return LoginViewState == LoginViewState.Syncing;
			}
			set
			{
				if (value)
				{
					SetCurrentLoginState(LoginViewState.Syncing);
				}
			}
		}

		public bool ShowDontSeeInstance
		{
			get
			{
				return LoginViewState == LoginViewState.DontSeeInstance;
			}
			set
			{
				if (value)
				{
					SetCurrentLoginState(LoginViewState.DontSeeInstance);
				}
			}
		}

		public bool ShowCreateInstance
		{
			get
			{
				return LoginViewState == LoginViewState.CreateInstance;
			}
			set
			{
				if (value)
				{
					SetCurrentLoginState(LoginViewState.CreateInstance);
				}
			}
		}

		public bool ShowCompanyInstances
		{
			get
			{
				return LoginViewState == LoginViewState.CompanyInstances;
			}
			set
			{
				if (value)
				{
					SetCurrentLoginState(LoginViewState.CompanyInstances);
				}
			}
		}

		public bool ShowDontSeeProfile
		{
			get
			{
				return LoginViewState == LoginViewState.DontSeeProfile;
			}
			set
			{
				if (value)
				{
					SetCurrentLoginState(LoginViewState.DontSeeProfile);
				}
			}
		}

		public bool ShowMultiUserUninstallSync
		{
			get
			{
				return LoginViewState == LoginViewState.MultiUserUninstallSync;
			}
			set
			{
				if (value)
				{
					SetCurrentLoginState(LoginViewState.MultiUserUninstallSync);
				}
			}
		}

		/// <summary>
		/// Passed to the forced-update task started in DownloadForcedUpdate and cancelled in Close.
		/// </summary>
		private readonly CancellationTokenSource _updateToken = new CancellationTokenSource();

		/// <summary>
		/// The order of steps matters. The region and environment overrides are applied before the
		/// help URLs are requested. SyncProgressPresenter exists before anything uses it. LoginMode
		/// and the static delegates are set before HandleSyncBeforeUninstall, because its
		/// single-user path calls ChangeState(Syncing), and DoChangeState checks LoginMode to pick
		/// the uninstall branch. If the delegates were not set yet, ChangeState would be null and
		/// the ?. call would do nothing.
		/// </summary>
		public LoginPresenter(DesktopLoginModel desktopLoginModel, DesktopUpdateModel desktopUpdateModel, LoginMode mode, Func<bool, bool, bool> closeProjects = null, IXm8State xm8State28 = null, SSOData ssoData = null, bool logoutOfSSO = false)
		{
			LogoutOfSSONeeded = logoutOfSSO;
			_xm8State28 = xm8State28;
			_commandLineSSOData = ssoData;
			BackgroundSync = false;
			LoginClosed = false;
			DesktopLoginModel = desktopLoginModel;
			// Region and environment override values from the login model are cast to the Core
			// enums. The help URLs then arrive asynchronously, so the link properties can be null
			// until their callbacks run.
			SetupRegionAndEnvironment();
			DesktopLoginModel.LoginModel.XidLogin = UserDeviceSettings.FendanexID;
			SyncProgressPresenter = new SyncProgressPresenter(SyncProfileDataAsync, () => ChooseProfilePresenter.SelectedProfileCodes);
			DesktopUpdateModel = desktopUpdateModel;
			LoginMode = mode;
			_closeProjects = closeProjects;
			InitializeCommands();
			SetupInternalStaticMethods();
			if (mode == LoginMode.SyncBeforeUninstall)
			{
				HandleSyncBeforeUninstall();
			}
			// Connection messages update the shared connection state via HandleConnectionMessage
			// for as long as the token lives.
			_connectionToken = IoCContainer.Instance.Resolve<ITinyMessengerHub>().Subscribe<ConnectionMessage>(HandleConnectionMessage);
			IoCContainer.Instance.Resolve<INetworkFactory>().Configuration.ShouldLogAllRequests = DebugMode.ShouldLogAllRequests;
		}

		private void SetupRegionAndEnvironment()
		{
			ApplicationRegion.OverrideApplicationRegion((ApplicationRegionEnum)DesktopLoginModel.LoginModel.RegionOverride);
			ApplicationEnvironment.OverrideApplicationEnvironment((ApplicationEnvironmentEnum)DesktopLoginModel.LoginModel.EnvironmentOverride);
			SetHelpUrls();
		}

		/// <summary>
		/// More than one user opens the multi-user list. Exactly one user puts that user's ID into
		/// the login control and goes straight to Syncing. Zero users leaves the view state
		/// unchanged. In every case SSO is forced to the embedded browser.
		/// </summary>
		private void HandleSyncBeforeUninstall()
		{
			int numUsersForSyncBeforeUninstall = GetNumUsersForSyncBeforeUninstall();
			LoginControlPresenter.SSOLoginType = SSOLoginType.EmbeddedBrowser;
			if (numUsersForSyncBeforeUninstall > 1)
			{
				ShowMultiUserUninstallSync = true;
			}
			else if (numUsersForSyncBeforeUninstall == 1)
			{
				XidLogin = MultiUserSyncUninstallPresenter.Users[0].FendanexId;
				LoginControlPresenter.Refresh();
				ChangeState?.Invoke(LoginViewState.Syncing);
			}
		}

		/// <summary>
		/// Builds the uninstall-sync model with HandleSyncUninstallResult as its completion
		/// callback and routes its progress text and percentage to the progress view. The checked
		/// cast truncates fractions, so 42.7 becomes 42, and it throws for values outside the int
		/// range.
		/// </summary>
		private int GetNumUsersForSyncBeforeUninstall()
		{
			SyncBeforeUninstallModel syncModel = new SyncBeforeUninstallModel(HandleSyncUninstallResult, false)
			{
				UpdateProgressPresenterInfo = delegate(string newInfo)
				{
					SyncProgressPresenter.ProgressPresenter.CurrentInfo = newInfo;
				},
				UpdateDownloadProgress = new Progress<float>(delegate(float progress)
				{
					SyncProgressPresenter.ProgressPresenter.Value = checked((int)progress);
				})
			};
			// One skip command is shared by the progress view, the login control and the
			// multi-user view. It continues only when the confirmation returns true. It backs up
			// all users if the multi-user list is showing, otherwise only the current user, and
			// then goes to Syncing.
			RelayCommand skipUninstallCommand = new RelayCommand(async delegate
			{
				// This resolves to DoShouldSkipUninstallBackup, which returns false without an
				// OnShowSkipSyncMessage handler, so skipping needs a view handler.
				if (ShowSkipSyncMessage != null && await ShowSkipSyncMessage())
				{
					if (ShowMultiUserUninstallSync)
					{
						syncModel.BackupAllUsersLocally = true;
					}
					else
					{
						syncModel.BackupCurrentUserLocally = true;
					}
					await DoChangeState(LoginViewState.Syncing);
				}
			});
			SyncProgressPresenter.SkipUninstallSyncCommand = skipUninstallCommand;
			LoginControlPresenter.SkipUninstallSyncCommand = skipUninstallCommand;
			MultiUserSyncUninstallPresenter = new MultiUserSyncUninstallPresenter(syncModel)
			{
				SkipUninstallSyncCommand = skipUninstallCommand
			};
			return MultiUserSyncUninstallPresenter.Users.Count;
		}

		/// <summary>
		/// LostInternetConnection shows a notice and then carries on to the mapping below, ending
		/// as Failed. Deauthenticated returns to the login view with the stored ID and reports
		/// nothing. Otherwise the code shows the backup notice if needed. If users remain after a
		/// successful result, it goes back to the list for the next user; if not, it reports the
		/// mapped result.
		/// </summary>
		private void HandleSyncUninstallResult()
		{
			SyncBeforeUninstallResult result = MultiUserSyncUninstallPresenter.SyncBeforeUninstallModel.Result;
			if (result == SyncBeforeUninstallResult.LostInternetConnection)
			{
				ShowMessageBox(MessageType.Info, RS.FAILED_TO_SYNC_DATA_WITH_CLOUD, new MessageBoxInfo
				{
					Title = RS.CONNECTION_INTERRUPTED
				}, MessageBoxAutoId.Login_LoginView_SyncFailedDueToLostConnection);
			}
			if (result == SyncBeforeUninstallResult.Deauthenticated)
			{
				IsLoggingIn = true;
				XidLogin = DeviceSettings.Instance.FendanexID;
			}
			else
			{
				if (MultiUserSyncUninstallPresenter.SyncBeforeUninstallModel.CurrentUserHadFailedEstimatesBackedUp)
				{
					ShowMessageBox(MessageType.Info, RS.SOME_DATA_NOT_SYNCED_SAVED("C:/ProgramData/Fendanex/Jalterel-Desktop-Backup"), new MessageBoxInfo
					{
						Title = RS.SYNC_INCOMPLETE
					}, MessageBoxAutoId.Login_LoginView_SyncFailedEstimatesBackedUp);
				}
				if (MultiUserSyncUninstallPresenter.HasUnfinishedUsers && SyncBeforeUninstallModel.IsSuccessResult(result))
				{
					ShowMultiUserUninstallSync = true;
				}
				else
				{
					ChangeState(LoginViewState.LoggingIn);
					// Results not named in the switch keep this initial Success.
					LoginResult result2 = LoginResult.Success;
					switch (result)
					{
					case SyncBeforeUninstallResult.Success:
						result2 = LoginResult.Success;
						break;
					case SyncBeforeUninstallResult.SuccessBackedUpLocally:
						result2 = LoginResult.SuccessWithErrors;
						break;
					case SyncBeforeUninstallResult.Aborted:
						result2 = LoginResult.Abort;
						break;
					case SyncBeforeUninstallResult.LostInternetConnection:
						result2 = LoginResult.Failed;
						break;
					}
					DoUninstallSyncComplete(result2);
				}
			}
		}

		/// <summary>
		/// Binds the static entry points to this instance; any later presenter rebinds them to
		/// itself.
		/// </summary>
		private void SetupInternalStaticMethods()
		{
			ChangeState = DoChangeState;
			DownloadProfileDataAsync = DoDownloadProfileDataAsync;
			InstanceSyncComplete = DoInstanceSyncComplete;
			UninstallSyncComplete = DoUninstallSyncComplete;
			ShowSkipSyncMessage = DoShouldSkipUninstallBackup;
			ShowErrorAsync = DoShowErrorAsync;
			SyncFailedAsync = DoSyncFailedAsync;
		}

		/// <summary>
		/// Each URL is fetched for the current state and stored when its callback runs.
		/// EServiceWebsite and SetupInstanceLink raise change notifications; ForgotPasswordLink
		/// does not.
		/// </summary>
		private void SetHelpUrls()
		{
			Core.Busi.Urls.GetUrlAsync(UrlEnum.Xid_Recovery, UrlPrefixEnum.None, Xm8State, delegate(string url)
			{
				ForgotPasswordLink = url;
			});
			Core.Busi.Urls.GetUrlAsync(UrlEnum.LoginSetupHelp, UrlPrefixEnum.None, Xm8State, delegate(string url)
			{
				SetupInstanceLink = url;
			});
			Core.Busi.Urls.GetUrlAsync(UrlEnum.EService, UrlPrefixEnum.None, Xm8State, delegate(string url)
			{
				EServiceWebsite = url;
			});
		}

		private void InitializeCommands()
		{
			DownloadForcedUpdateCommand = new RelayCommand(DownloadForcedUpdate);
		}

		/// <summary>
		/// Reading these properties builds any child presenter not yet created, so all three are
		/// instantiated if needed and then closed. If a profile was used, its last-modified data is
		/// saved for both values of the flag before the static delegates are cleared.
		/// </summary>
		public void Close()
		{
			_connectionToken?.Dispose();
			LoginControlPresenter?.Close();
			ChooseInstancePresenter?.Close();
			ChooseProfilePresenter?.Close();
			_updateToken?.Cancel();
			if (!LastProfile.IsNullOrEmpty())
			{
				SyncFile.SaveUpdatedLastModified(LastProfile, false, LastSituation);
				SyncFile.SaveUpdatedLastModified(LastProfile, true, LastSituation);
			}
			ChangeState = null;
			DownloadProfileDataAsync = null;
			InstanceSyncComplete = null;
			ShowErrorAsync = null;
			SyncFailedAsync = null;
			LoginClosed = true;
		}

		/// <summary>
		/// Retries login once a second while it fails and the login control is still waiting for
		/// the environment URL or the production-version check. The loop ends on success, when
		/// neither wait flag is set, or after the hundredth failed attempt. Only that last case
		/// sets Failed; the other two go on to the sync.
		/// </summary>
		public async Task SilentSync(string xid, string password, int instanceId, string profilesToSync)
		{
			LoginControlPresenter.XidLogin = xid;
			LoginControlPresenter.Password = password;
			int maxAttempts = 100;
			int numAttempts = 0;
			while (!(await LoginControlPresenter.LoginWithUsernamePasswordAsync()) && (LoginControlPresenter.WaitingForEnvironmentUrlUpdate || LoginControlPresenter.CheckingProdVersionEnabled) && ++numAttempts < maxAttempts)
			{
				Thread.Sleep(1000);
			}
			if (numAttempts >= maxAttempts)
			{
				Log.WriteLog(LogLevel.Error, "Setting of URL took way too long-over 10 seconds");
				DialogResult = LoginResult.Failed;
			}
			else
			{
				await SilentSyncAlreadyLoggedInAsync(instanceId, profilesToSync);
			}
		}

		/// <summary>
		/// Marks the sync as a background one and falls back to the chooser's selected instance
		/// when none is given. It stops if the instance can't be selected, then selects profiles
		/// and downloads global data, switching the view to Syncing through the callback.
		/// </summary>
		public async Task SilentSyncAlreadyLoggedInAsync(int? instanceId = null, string profilesToSync = null, bool skipInstanceChecking = false)
		{
			BackgroundSync = true;
			Log.WriteLog(LogLevel.Debug, "Starting silent sync.");
			if (!instanceId.HasValue)
			{
				instanceId = ChooseInstancePresenter.SelectedInstance;
			}
			if (!(await SetupInstanceForSilentSync(instanceId.Value, skipInstanceChecking)))
			{
				return;
			}
			await SetupProfilesForSilentSync(profilesToSync);
			await SyncProgressPresenter.DownloadGlobalDataAsync(instanceId.Value, delegate
			{
				IsSyncing = true;
			});
			Log.WriteLog(LogLevel.Debug, "Finished silent sync.");
		}

		/// <summary>
		/// An empty list is seeded with the device's current instance, marked as last, so the
		/// device's own instance can match. Example: empty list, device instance 7, request 7, and
		/// the seeded item is selected and loaded. skipInstanceChecking returns true even when no
		/// ID matches.
		/// </summary>
		private async Task<bool> SetupInstanceForSilentSync(int instanceId, bool skipInstanceChecking = false)
		{
			if (ChooseInstancePresenter.InstanceList.Count == 0)
			{
				ChooseInstancePresenter.InstanceList.Add(new InstanceItem(DeviceSettings.InstanceId, DeviceSettings.InstanceName)
				{
					IsLastInstance = true
				});
			}
			bool instanceValid = skipInstanceChecking;
			foreach (InstanceItem instanceItem in ChooseInstancePresenter.InstanceList)
			{
				if (instanceItem.ID == instanceId)
				{
					ChooseInstancePresenter.SelectedInstanceItem = instanceItem;
					await ChooseInstancePresenter.SelectInstanceAsync();
					instanceValid = true;
					break;
				}
			}
			if (instanceValid)
			{
				return true;
			}
			Log.WriteLog(LogLevel.Debug, $"Instance with ID of {instanceId} not found. Exiting.");
			return false;
		}

		/// <summary>
		/// If no profile has been synced yet, the list is downloaded first. The codes are split on
		/// commas and lowercased but not trimmed, so pass "abc,def" rather than "abc, def". A null
		/// or blank argument means all profiles. If the user already selected profiles, only those
		/// stay candidates. Selection only ever adds; nothing is deselected here.
		/// </summary>
		private async Task SetupProfilesForSilentSync(string profilesToSync = null)
		{
			ProfileHelper profileHelper = new ProfileHelper(DeviceSettings, Xm8State);
			if (!profileHelper.SyncedProfileNames.Any())
			{
				await DownloadProfileListAsync(profileHelper);
			}
			List<string> profilesToSyncList = null;
			if (!string.IsNullOrWhiteSpace(profilesToSync))
			{
				profilesToSyncList = new List<string>(profilesToSync.ToLower().Split(','));
			}
			bool hasSelectedProfile = ChooseProfilePresenter.HasSelectedProfile;
			bool syncAll = profilesToSyncList == null;
			foreach (ProfileCollectionItem profile in ChooseProfilePresenter.ProfileList)
			{
				if ((!hasSelectedProfile || profile.IsSelected) && (syncAll || profilesToSyncList.Contains(profile.Code.ToLower())))
				{
					profile.IsSelected = true;
				}
			}
		}

		/// <summary>
		/// Missing ID or name, including an empty name, fall back to DeviceSettings. The headers,
		/// auth cookie and logging flag go into the shared network configuration used by later
		/// requests, and the instance is registered with analytics first.
		/// </summary>
		public static void UpdateCommonHeaders(int? instanceId = default(int?), string instanceName = null)
		{
			if (!instanceId.HasValue)
			{
				instanceId = DeviceSettings.InstanceId;
			}
			if (string.IsNullOrEmpty(instanceName))
			{
				instanceName = DeviceSettings.InstanceName;
			}
			CommonHeaders commonHeaders = new CommonHeaders
			{
				CultureCode = DeviceSettings.CultureCode,
				DeviceId = DeviceSettings.InstallId,
				InstanceId = instanceId.Value
			};
			DesktopAnalytics.AddInstanceId(instanceId.Value, instanceName);
			INetworkFactory networkFactory = IoCContainer.Instance.Resolve<INetworkFactory>();
			networkFactory.Configuration.CommonHeaders = commonHeaders;
			networkFactory.Configuration.AuthCookie = DeviceSettings.Instance.AuthCookie;
			networkFactory.Configuration.ShouldLogAllRequests = DebugMode.ShouldLogAllRequests;
			RegisterCrudQueueIfNecessary?.Invoke();
		}

		private static void HandleConnectionMessage(ConnectionMessage message)
		{
			InternetConnection.Current.HasPreferredConnection = message.Content;
		}

		/// <summary>
		/// A null action is ignored. Without a dispatcher the action runs inline; with one it is
		/// queued at Loaded priority and the await lasts until it has run.
		/// </summary>
		internal static async Task CallDispatcherAsync([NotNull] Action myAction)
		{
			if (myAction != null)
			{
				if (Dispatcher == null)
				{
					myAction();
				}
				else
				{
					await Dispatcher.BeginInvoke(myAction, DispatcherPriority.Loaded);
				}
			}
		}

		/// <summary>
		/// The async delegate makes StartNew return a nested task that nobody awaits. The token
		/// only prevents the start if Close cancels it before the task runs.
		/// </summary>
		private void DownloadForcedUpdate()
		{
			Task.Factory.StartNew(async delegate
			{
				await DoChangeState(LoginViewState.DownloadingUpdate);
			}, _updateToken.Token);
		}

		/// <summary>
		/// Fetches the installed profiles of the current instance, sorts them by name, and flags
		/// each one as synced or not before handing the list to the chooser with its success and
		/// failure callbacks.
		/// </summary>
		private async Task DownloadProfileListAsync(ProfileHelper profileHelper)
		{
			INetworkErrorBridge<IProfileApi> codeApi = NetworkApi.Resolve<IProfileApi>();
			List<ProfileCollectionItem> profileList;
			try
			{
				profileList = (from prof in await codeApi.Execute((IProfileApi api) => api.GetInstalledProfiles(DeviceSettings.InstanceId))
					orderby prof.Name
					let code = prof.Code
					select new ProfileCollectionItem(code, prof.Name, profileHelper.HasProfileBeenSynced(code))).ToList();
				await ChooseProfilePresenter.UpdateProfileListAsync(profileList, OnChoosingProfileSuccess, OnChoosingProfileFailure);
			}
			catch
			{
				// A failed profile-list download clears the global-sync flag and reports the
				// profile failure, so the picker is never shown.
				IsSyncingGlobalData = false;
				await OnChoosingProfileFailure();
			}
		}

		/// <summary>
		/// On success the user is set with an empty profile code. Local and data-migration logins
		/// go straight to single-profile login, with data migration first syncing the user record.
		/// Online logins download global data for the selected instance. On failure the message is
		/// shown and the login control is told the login failed.
		/// </summary>
		private async Task LoginOfflineCompletedAsync(bool success, string message)
		{
			if (success)
			{
				string errorMsg;
				Xm8State.SetUserAndProfile(DeviceSettings.UserCode, "", out errorMsg);
				if (LocalLogin || IsDataMigMode)
				{
					if (IsDataMigMode)
					{
						await DesktopLoginModel.LoginModel.SyncUserRecordAsync();
					}
					await LoginWithJustOneProfileAsync();
				}
				else
				{
					await SyncProgressPresenter.DownloadGlobalDataAsync(ChooseInstancePresenter.SelectedInstance, delegate
					{
						IsSyncing = true;
					});
				}
			}
			else
			{
				LoginControlPresenter.LoginResultText = message;
				HadTroubleLoggingIn = true;
				LoginControlPresenter.LoginComplete(false);
			}
		}

		/// <summary>
		/// Local or skipped-sync logins report instance completion before setting the user. Other
		/// logins go through the static DownloadProfileDataAsync delegate.
		/// </summary>
		internal async Task LoginWithJustOneProfileAsync()
		{
			if (LocalLogin || SkippingSync)
			{
				InstanceSyncComplete(obj: true);
				Xm8State.SetUserAndProfile(DeviceSettings.UserCode, "", out var _);
			}
			else
			{
				await DownloadProfileDataAsync();
			}
		}

		private void OnChoosingProfileSuccess()
		{
			IsChoosingProfile = true;
		}

		/// <summary>
		/// Shows the profile error with an empty title, then ends the instance flow as failed.
		/// </summary>
		private async Task OnChoosingProfileFailure()
		{
			await DoShowErrorAsync(string.Empty, RS.PROFILE_ERROR_MESSAGE);
			DoInstanceSyncComplete(result: false);
		}

		/// <summary>
		/// Null or empty URLs, such as help links not yet fetched, are ignored.
		/// </summary>
		private static void OpenLink(string url)
		{
			if (!string.IsNullOrEmpty(url))
			{
				string filePath;
				Core.Sys.App.LaunchAppForFile(url, out filePath);
			}
		}

		/// <summary>
		/// The picker opens only when there are several valid profiles and either the profile list
		/// is empty, or some profiles are unsynced and this is a different user or instance.
		/// Example: codes A and B, only A synced, different user, so the picker opens. With a
		/// single valid code the login always goes straight on.
		/// </summary>
		private async Task PickLoginProfilesAsync()
		{
			if (LocalLogin)
			{
				await SyncGlobalDataAsync(forceOfflineLogin: true);
				return;
			}
			ProfileHelper profileHelper = new ProfileHelper(DeviceSettings, Xm8State);
			if (!profileHelper.SyncedProfileNames.Any())
			{
				await DownloadProfileListAsync(profileHelper);
				return;
			}
			string[] validProfileCodes = profileHelper.ValidProfileCodes;
			bool allProfilesHaveBeenSynced = validProfileCodes.All((string profile) => profileHelper.HasProfileBeenSynced(profile));
			if (validProfileCodes.Length > 1 && ((!allProfilesHaveBeenSynced && !IsSameUserAndInstance) || InstanceSettings.ProfileList.Count == 0))
			{
				await ChooseProfilePresenter.BuildProfileListAsync(OnChoosingProfileSuccess, OnChoosingProfileFailure);
			}
			else
			{
				await LoginWithJustOneProfileAsync();
			}
		}

		/// <summary>
		/// The state changes at once on the calling thread. The progress reset, flag notifications
		/// and StateChanged run synchronously on the dispatcher. If Dispatcher is null, the state
		/// still changes but none of those run. The listed flags are all raised because only one
		/// can be true, and the others must turn false.
		/// </summary>
		private void SetCurrentLoginState(LoginViewState state)
		{
			LoginViewState = state;
			StopDraggingWindow = true;
			Dispatcher?.Invoke(delegate
			{
				SyncProgressPresenter.ResetProgress();
				OnChange("ShowDontSeeInstance");
				OnChange("ShowCreateInstance");
				OnChange("ShowCompanyInstances");
				OnChange("ShowDontSeeProfile");
				OnChange("IsLoggingIn");
				OnChange("IsSyncing");
				OnChange("IsChoosingInstance");
				OnChange("IsChoosingProfile");
				OnChange("IsSingleSignOn");
				OnChange("IsForcedUpdate");
				OnChange("LoginViewState");
				OnChange("ShowMultiUserUninstallSync");
				SysAction.RunAction(StateChanged, LoginViewState);
			});
		}

		/// <summary>
		/// LocalLogin is reset first. Offline mode selects the saved instance and succeeds only if
		/// offline login is possible. Example: CanLoginOffline false gives success false and
		/// LOGIN_FAILED, which the login control then shows. Without offline mode the result is
		/// success with an empty message, which follows the online path.
		/// </summary>
		private async Task SyncGlobalDataAsync(bool forceOfflineLogin)
		{
			LocalLogin = false;
			bool success = true;
			string message = string.Empty;
			if (forceOfflineLogin)
			{
				Xm8State.SetInstance(InstanceSettings.InstanceId);
				LocalLogin = (success = CanLoginOffline);
				message = (LocalLogin ? string.Empty : Shared.Res.RS.LOGIN_FAILED);
			}
			await LoginOfflineCompletedAsync(success, message);
		}

		/// <summary>
		/// If every selected profile is already synced, including the case of an empty selection,
		/// the sync is skipped; otherwise the Syncing state runs.
		/// </summary>
		private async Task SyncProfileDataAsync(List<string> selectedProfileCodes)
		{
			if (selectedProfileCodes.All((string profile) => InstanceSettings.IsProfileSynced(profile)))
			{
				await LoginWithJustOneProfileAsync();
			}
			else
			{
				await ChangeState(LoginViewState.Syncing);
			}
		}

		/// <summary>
		/// Every state that doesn't throw is logged as a page navigation at the end, Complete
		/// included. Case order has no effect; Complete after default still matches.
		/// </summary>
		private async Task DoChangeState(LoginViewState state)
		{
			switch (state)
			{
			case LoginViewState.LoggingIn:
			{
				LoginControlPresenter.IsLoggingInAsync = false;
				// Read before SetCurrentLoginState overwrites the previous state.
				bool cameFromDontSeeInstance = LoginViewState == LoginViewState.DontSeeInstance;
				SetCurrentLoginState(LoginViewState.LoggingIn);
				if (cameFromDontSeeInstance)
				{
					LoginControlPresenter.HandleLogout();
				}
				else if (!(string.IsNullOrEmpty(DeviceSettings.SSOToken) && string.IsNullOrEmpty(DesktopLoginModel.LoginModel.OidcTokensResult?.AccessToken)) && !LoginControlPresenter.HadReauthenticationUserError)
				{
					await LoginControlPresenter.LoginAsync(DesktopLoginModel.SignInWithToken());
				}
				break;
			}
			case LoginViewState.DontSeeInstance:
				DontSeeInstancePresenter.Refresh();
				ShowDontSeeInstance = true;
				break;
			case LoginViewState.CreateInstance:
				ShowCreateInstance = true;
				break;
			// Shows the progress view in instance-creation mode and lets its timer drive instance
			// creation.
			case LoginViewState.CheckingInstanceStatus:
				IsSyncing = true;
				SyncProgressPresenter.IsCreatingInstance = true;
				await SyncProgressPresenter.CreateInstanceTimerAsync((Action onComplete) => CreateInstancePresenter.CreateInstanceAsync(onComplete));
				break;
			case LoginViewState.DontSeeProfile:
				ShowDontSeeProfile = true;
				break;
			case LoginViewState.CompanyInstances:
			{
				CompanyInstancesPresenter.Refresh();
				ShowCompanyInstances = true;
				await CompanyInstancesPresenter.BuildInstanceListAsync();
				break;
			}
			case LoginViewState.ChoosingInstance:
				await ChooseInstancePresenter.LoadInstanceModuleAsync(delegate
				{
					LoginControlPresenter.LoginResultText = SignInModel.GetMessageForInstancesProblem(LoginState.NoProductionVersions);
					HadTroubleLoggingIn = true;
				}, delegate
				{
					IsChoosingInstance = true;
					LoginControlPresenter.LoginComplete(true);
				});
				break;
			case LoginViewState.ChoosingProfile:
				await PickLoginProfilesAsync();
				break;
			case LoginViewState.Syncing:
				IsSyncing = true;
				SyncProgressPresenter.IsCreatingInstance = false;
				// In uninstall mode the backup or sync runs on a background task that is not
				// awaited. Its result arrives through HandleSyncUninstallResult, and the break
				// skips the profile download.
				if (LoginMode == LoginMode.SyncBeforeUninstall)
				{
					if (MultiUserSyncUninstallPresenter.SyncBeforeUninstallModel.BackupAllUsersLocally)
					{
						Task.Run(async delegate
						{
							await MultiUserSyncUninstallPresenter.SyncBeforeUninstallModel.BackupAllUsersToDiskAsync();
						});
					}
					else
					{
						Task.Run(async delegate
						{
							await MultiUserSyncUninstallPresenter.SyncBeforeUninstallModel.DoSyncBeforeUninstallAsync(DeviceSettings.Instance.FendanexID, MultiUserSyncUninstallPresenter.SyncBeforeUninstallModel.BackupCurrentUserLocally); // forceLocalSync: true - the model has no such parameter (its third is callFinishedAction)
						});
					}
					break;
				}
				await DoDownloadProfileDataAsync();
				break;
			case LoginViewState.ForcedUpdate:
				IsForcedUpdate = true;
				break;
			case LoginViewState.DownloadingUpdate:
			{
				IsSyncing = true;
				SyncProgressPresenter.IsDownloadingUpdate = true;
				SyncProgressPresenter.IsCreatingInstance = false;
				// Available versions are fetched first, and the forced-update handler runs the
				// download with them.
				List<VersionInformation> versions = await DesktopUpdateModel.GetAvailableVersions();
				await SyncProgressPresenter.HandleForcedUpdateAsync(() => ChooseInstancePresenter.DownloadDesktopUpdateAsync(versions));
				break;
			}
			case LoginViewState.MigrationNotice:
				IsMigrationNotice = true;
				break;
			case LoginViewState.MultiUserUninstallSync:
				MultiUserSyncUninstallPresenter.Refresh();
				ShowMultiUserUninstallSync = true;
				break;
			case LoginViewState.SingleSignOn:
				IsSingleSignOn = true;
				// A pending SSO logout suppresses the automatic SSO login.
				if (!LogoutOfSSONeeded)
				{
					LoginSSOPresenter.Login();
				}
				break;
			default:
				throw new ArgumentOutOfRangeException("state", state, null);
			case LoginViewState.Complete:
				break;
			}
			LoginAnalyticsHelper.LogPageNavigation(state);
		}

		/// <summary>
		/// Downloads the selected profiles and lets the progress view toggle the chooser's syncing
		/// flag.
		/// </summary>
		private async Task DoDownloadProfileDataAsync()
		{
			await SyncProgressPresenter.DownloadProfileDataAsync(ChooseProfilePresenter.SelectedProfileCodes, delegate(bool val)
			{
				ChooseProfilePresenter.IsSyncingProfileData = val;
			});
		}

		/// <summary>
		/// A successful result records the selected instance as the last one. The callback is
		/// captured now and run later on the dispatcher from a pool task, so it runs after this
		/// method returns.
		/// </summary>
		private void DoInstanceSyncComplete(bool result)
		{
			SetCurrentLoginState(LoginViewState.Complete);
			if (result)
			{
				UserDeviceSettings.LastInstance = ChooseInstancePresenter.SelectedInstance;
			}
			Action<bool> onComplete = OnInstanceSyncComplete;
			if (onComplete != null)
			{
				Task.Run(async delegate
				{
					await CallDispatcherAsync(delegate
					{
						onComplete(result);
					});
				});
			}
		}

		/// <summary>
		/// Runs the uninstall callback on the dispatcher from a pool task, after this method
		/// returns.
		/// </summary>
		private void DoUninstallSyncComplete(LoginResult result)
		{
			Task.Run(async delegate
			{
				await CallDispatcherAsync(delegate
				{
					OnUninstallSyncComplete?.Invoke(result);
				});
			});
		}

		private async Task<bool> DoShouldSkipUninstallBackup()
		{
			return (OnShowSkipSyncMessage != null) ? (await OnShowSkipSyncMessage()) : false;
		}

		/// <summary>
		/// Nothing is shown when both title and error are empty.
		/// </summary>
		private async Task DoShowErrorAsync(string title, string error, MessageBoxAutoId autoId = MessageBoxAutoId.NeedToAutoFillRequiredInfo)
		{
			if (!error.IsNullOrEmpty() || !title.IsNullOrEmpty())
			{
				await CallDispatcherAsync(delegate
				{
					ShowMessageBox(MessageType.Info, error, new MessageBoxInfo
					{
						Title = title
					}, autoId);
				});
			}
		}

		/// <summary>
		/// If the progress view is closing, the flow just ends as failed. UnableToComplete with an
		/// offline copy of the current instance switches to offline login. Otherwise the synced
		/// flags are cleared in one batch; a failure during the global sync also logs the user out.
		/// An error is shown except for the enum's zero value and SyncSkipped, and the flow ends as
		/// failed.
		/// </summary>
		private async Task DoSyncFailedAsync(ProfileSyncResult result)
		{
			if (SyncProgressPresenter.ShouldClose)
			{
				DoInstanceSyncComplete(result: false);
				return;
			}
			InstanceSettings.LastSyncFailed = true;
			if (result == ProfileSyncResult.UnableToComplete && InstanceSettings.GetOfflineInstance(InstanceSettings.InstanceId, out InstanceItem _))
			{
				await SyncGlobalDataAsync(forceOfflineLogin: true);
				return;
			}
			InstanceSettings.PerformBatchChange(delegate
			{
				if (IsSyncingGlobalData)
				{
					DesktopLoginModel.LoginModel.IsLoggedIn = false;
					InstanceSettings.ClearGlobalDataSynced();
				}
				InstanceSettings.ProfileDataSynced = false;
			});
			if (result != 0 && result != ProfileSyncResult.SyncSkipped)
			{
				await DoShowErrorAsync(string.Empty, SyncDataModel.GetMessageForFailureResult(result));
			}
			DoInstanceSyncComplete(result: false);
		}
	}
}
