using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CefSharp;
using CSharpAnalytics.Activities;
using GalaSoft.MvvmLight.Command;
using Shared.Data;
using Shared.Models;
using Shared.Networking.Errors;
using Jalterel.Core.Project;
using Ixrerio.Busi.Windows;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.Res;
using Ixrerio.Db.Windows.Tables;
using Ixrerio.MP.Global.SingleSignOn;
using Ixrerio.MP.Proj.Model;
using Core.Analytics.Windows;
using System.Net;
using Core.Analytics.Windows.AnalyticsLogging.FeatureLogging;
using Core.Analytics.Windows.AnalyticsString;
using Core.Busi;
using Core.Data;
using Core.Data.EnvironmentConfig;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Windows;
using Shared.Networking.Api;
using ApplicationRegionEnum = Core.Data.ApplicationRegionEnum;
using ApplicationEnvironmentEnum = Core.Data.ApplicationEnvironmentEnum;
using LoginResult = Ixrerio.MP.Proj.Model.LoginResult;
using Mail = Core.Sys.Mail;
using RelayCommand = GalaSoft.MvvmLight.Command.RelayCommand;
using AnalyticsString = Core.Analytics.Windows.AnalyticsString;

namespace Ixrerio.MP.Proj.Presenter.Login
{
    public class LoginControlPresenter : LoginSubPresenter
    {
        private const string UrlDebugValue = "URL";
        private const string XmlDebugValue = "XML";
        private bool _showEasterEgg;
        private bool _hadTroubleLoggingIn;
        private bool _isLoggingInAsync;
        private bool _isLoggingInIdentityServer;
        private bool _isLoggingOutOfIdentityServer;
        private bool _urlValid;
        private bool _xidValid;
        private bool _licenseAgreementDownloaded;
        private bool _isDownloadingLicenseAgreementAsync;
        private bool _hadReauthenticationUserError;
        private string _loginResultText;

        private string _ssoLoginInfo;
        private Tuple<ApplicationRegionEnum, EnvironmentDoc, string> _selectedRegionEnvironment;
        private SSOClientDoc _clientDoc;
        private readonly List<String> _systemTimeErrors = new List<string>() { "IDX10223", "IDX10222" };
        private readonly Func<bool, bool, bool> _closeProjects;
        private readonly System.Threading.CancellationTokenSource _loginToken = new System.Threading.CancellationTokenSource();

        public Action<LoginResult> CloseLogin;

        public ICommand CloseAppCommand { get; private set; }
        public ICommand NextCommand { get; set; }
        public ICommand SkipUninstallSyncCommand { get; set; }
        public ICommand LaunchPrivacyNoticeUrlCommand { get; set; }
        public ICommand ShowLicenseAgreementCommand { get; set; }

        public ObservableCollection<Tuple<ApplicationRegionEnum, EnvironmentDoc, string>> RegionEnvironmentOptions
        {
            get;
        } = new ObservableCollection<Tuple<ApplicationRegionEnum, EnvironmentDoc, string>>();

        private static bool NotYetSynced => !DeviceSettings.HasPerformedInitialSync;

        private static bool EasterEggDebugFlagExists => !String.IsNullOrEmpty(DebugMode.RegionalOverrides);

        private static bool EasterEggEditable => NotYetSynced && EasterEggDebugFlagExists;

        private static bool ShowAllRegions => EasterEggDebugFlagExists;

        public static bool AllowChangingRegionEnvironment => NotYetSynced;

        public static bool AllowChangingApiUrl => EasterEggEditable && ShowApiUrl;

        public static bool AllowChangingEnvironmentConfigXml => EasterEggEditable && ShowConfigXml;

        /// <summary>
        /// Both checks need RegionalOverrides to be non-null. Callers on the AllowChanging path
        /// reach them only after EasterEggEditable has passed.
        /// </summary>
        public static bool ShowConfigXml => DebugMode.RegionalOverrides.Equals(XmlDebugValue);

        public static bool ShowApiUrl => DebugMode.RegionalOverrides.Equals(UrlDebugValue);

        private bool FailedVersionUpdateCheck { get; set; }
        public bool ShowEasterEgg
        {
            get { return _showEasterEgg; }
            set
            {
                _showEasterEgg = value;
                OnChange(nameof(ShowEasterEgg));
            }
        }

        public Tuple<ApplicationRegionEnum, EnvironmentDoc, string> SelectedRegionEnvironment
        {
            get { return _selectedRegionEnvironment; }
            set { SetSelectedRegionEnvironment(value); }
        }

        /// <summary>
        /// The override is accepted only when it is an existing file and overrides are editable.
        /// Otherwise the options are reloaded from the default config.
        /// </summary>
        public String Xml
        {
            get { return DesktopLoginModel.LoginModel.EnvironmentConfigXmlOverride; }
            set
            {
                if (AllowChangingEnvironmentConfigXml && File.Exists(value))
                {
                    DesktopLoginModel.LoginModel.EnvironmentConfigXmlOverride = value;
                    Core.Busi.Urls.CustomEnvironmentConfigLocation = value;
                    RefreshRegionEnvironmentProperties();
                }
                else if (AllowChangingEnvironmentConfigXml)
                {
                    LoadRegionEnvironmentOptionsAsync(true);
                }

                OnChange(() => Xml);
            }
        }

        private String _url;
        /// <summary>
        /// The entered text is always kept for display, but only an absolute URI becomes the login
        /// model's base URL.
        /// </summary>
        public String Url
        {
            get { return _url; }
            set
            {
                _url = value;
                Uri result;
                if (Uri.TryCreate(value, UriKind.Absolute, out result))
                {
                    DesktopLoginModel.LoginModel.BaseUrl = value;
                }
                OnChange(() => Url);
            }
        }

        public bool XidValid
        {
            get { return _xidValid; }
            set
            {
                _xidValid = value;
                OnChange(() => XidValid);
            }
        }

        public bool UrlValid
        {
            get { return _urlValid; }
            set
            {
                _urlValid = value;
                OnChange(() => UrlValid);
            }
        }

        public static SSOLoginType SSOLoginType { get; set; }

        private static bool CanLoginOffline => DesktopLoginModel.GetCanLoginOffline(new WindowsUserAssociationsTable());

        public LoginResult DialogResult
        {
            get { return DesktopLoginModel.DialogResult; }
            set { DesktopLoginModel.DialogResult = value; }
        }

        /// <summary>
        /// Any trouble marks both the login id and the URL as invalid for the view.
        /// </summary>
        public bool HadTroubleLoggingIn
        {
            get { return _hadTroubleLoggingIn; }
            set
            {
                _hadTroubleLoggingIn = value;
                XidValid = !value;
                UrlValid = !value;
                OnChange(() => HadTroubleLoggingIn);
            }
        }

        public bool HasResultText => !LoginResultText.IsNullOrEmpty();

        public bool IsDownloadingLicenseAgreementAsync
        {
            get { return _isDownloadingLicenseAgreementAsync; }
            set
            {
                _isDownloadingLicenseAgreementAsync = value;
                OnChange(nameof(IsDownloadingLicenseAgreementAsync));
            }
        }

        public bool IsLoggingInAsync
        {
            get { return _isLoggingInAsync; }
            set
            {
                _isLoggingInAsync = value;
                OnChange(nameof(IsLoggingInAsync));
                OnChange(nameof(LoginEnabled));
                OnChange(nameof(ShowProgress));
            }
        }

        public bool ShowProgress => IsLoggingInAsync || IsWaitingOnIdentityServerInput;

        private bool _isUsingDefaultBrowser = true;

        private bool IsUsingDefaultBrowser
        {
            get { return _isUsingDefaultBrowser; }
            set
            {
                _isUsingDefaultBrowser = value;
                OnChange(nameof(ShowLoggingInIdentityServerText));
                OnChange(nameof(ShowLoggingOutIdentityServerText));
            }
        }

        public bool ShowLoggingInIdentityServerText => IsUsingDefaultBrowser && IsLoggingInIdentityServer && String.IsNullOrEmpty(SSOLoginInfo);

        public bool ShowLoggingOutIdentityServerText => IsUsingDefaultBrowser && IsLoggingOutOfIdentityServer && String.IsNullOrEmpty(SSOLoginInfo);

        public bool IsLoggingInIdentityServer
        {
            get { return _isLoggingInIdentityServer; }
            set
            {
                _isLoggingInIdentityServer = value;
                OnChange(nameof(IsLoggingInIdentityServer));
                OnChange(nameof(IsWaitingOnIdentityServerInput));
                OnChange(nameof(ShowLoggingInIdentityServerText));
                OnChange(nameof(ShowNextBtn));
                OnChange(nameof(XidLoginEnabled));
                OnChange(nameof(ShowProgress));
            }
        }

        public bool IsLoggingOutOfIdentityServer
        {
            get { return _isLoggingOutOfIdentityServer; }
            set
            {
                _isLoggingOutOfIdentityServer = value;
                OnChange(nameof(IsLoggingOutOfIdentityServer));
                OnChange(nameof(IsWaitingOnIdentityServerInput));
                OnChange(nameof(ShowLoggingOutIdentityServerText));
                OnChange(nameof(ShowNextBtn));
                OnChange(nameof(ShowProgress));
                OnChange(nameof(XidLoginEnabled));
            }
        }

        public bool IsWaitingOnIdentityServerInput => IsLoggingInIdentityServer || IsLoggingOutOfIdentityServer;

        public bool ShowNextBtn => !IsWaitingOnIdentityServerInput && !HadReauthenticationUserError;

        public bool HadReauthenticationUserError
        {
            get { return _hadReauthenticationUserError; }
            set
            {
                _hadReauthenticationUserError = value;
                OnChange(nameof(HadReauthenticationUserError));
                OnChange(nameof(ShowNextBtn));
            }
        }

        public bool LoginEnabled => !IsLoggingInAsync && !XidLogin.IsNullOrEmpty();

        public bool XidLoginEnabled => !IsReauthMode && !IsUninstallSyncMode && !IsWaitingOnIdentityServerInput;

        public string LoginResultText
        {
            get { return _loginResultText; }
            set
            {
                _loginResultText = value;
                OnChange(nameof(LoginResultText));
                OnChange(nameof(HasResultText));
            }
        }

        public string SSOLoginInfo
        {
            get { return _ssoLoginInfo; }
            set
            {
                _ssoLoginInfo = value;
                OnChange(nameof(SSOLoginInfo));
                OnChange(nameof(ShowLoggingInIdentityServerText));
                OnChange(nameof(ShowLoggingOutIdentityServerText));
            }
        }

        public Action<bool> OnLoginComplete { get; set; }

        public string Password
        {
            get { return DesktopLoginModel.LoginModel.Password; }
            set
            {
                DesktopLoginModel.LoginModel.Password = value;
                OnChange(nameof(Password));
                OnChange(nameof(LoginEnabled));
            }
        }

        public string XidLogin
        {
            get { return DesktopLoginModel.LoginModel.XidLogin; }
            set
            {
                DesktopLoginModel.LoginModel.XidLogin = value;
                LoginResultText = "";
                OnChange(nameof(XidLogin));
                OnChange(nameof(LoginEnabled));
            }
        }

        /// <summary>
        /// Region options load first; single sign-on setup and SSO data handling run only after the
        /// options and the prod version check are done.
        /// </summary>
        public LoginControlPresenter(Func<bool, bool, bool> closeProjects, SSOData ssoData)
        {
            LoadRegionEnvironmentOptionsAsync(false, () =>
            {
                SetupSingleSignOn();
                HandleSSOSetup(ssoData);
            });
            InitializeCommands();
            _closeProjects = closeProjects;
        }

        private void HandleSSOSetup(SSOData ssoData)
        {
            if (LoginPresenter.LogoutOfSSONeeded)
            {
                HandleLogout();
                return;
            }

            InitializeSSOData(ssoData);
        }

        /// <summary>
        /// Runs on a worker thread. The logout flags are reset even if logout fails, and the busy
        /// indicator is always cleared.
        /// </summary>
        public void HandleLogout()
        {
            Task.Factory.StartNew(async () =>
            {
                try
                {
                    IsLoggingOutOfIdentityServer = true;

                    if (!HandleEmbeddedBrowserLogout())
                    {
                        await LogoutFromSSOAsync();
                    }

                    LoginPresenter.LogoutOfSSONeeded = false;
                    DeviceSettings.SSOLoggedIn = false;
                    DeviceSettings.SSOIdentityToken = string.Empty;
                    LoginPresenter.OnSingleSignOnComplete();
                }
                finally
                {
                    IsLoggingOutOfIdentityServer = false;
                }
            });
        }

        /// <summary>
        /// Returns null when no logout URL could be obtained. In that case no browser is opened.
        /// </summary>
        private async Task<DataResult> LogoutFromSSOAsync()
        {
            var logoutUrlResult = await SingleSignOnUtilities.Instance.GetLogoutUrlAsync(DesktopLoginModel.LoginModel);

            if (!logoutUrlResult.Success)
            {
                return null;
            }

            Process.Start(logoutUrlResult.Result);
            return await SingleSignOnUtilities.Instance.GetSingleSignOnResult();
        }

        /// <summary>
        /// Returns false when logout must go through the default browser: the type is
        /// DefaultBrowser, or it is Unknown and this Windows user has an alternate id on record.
        /// Otherwise the embedded browser session is ended locally by clearing the token and
        /// cookies.
        /// </summary>
        private static bool HandleEmbeddedBrowserLogout()
        {
            var userAssociationTable = new WindowsUserAssociationsTable();
            if (SSOLoginType == SSOLoginType.DefaultBrowser || SSOLoginType == SSOLoginType.None && !string.IsNullOrEmpty(userAssociationTable.GetAlternateId(Environment.UserName)))
            {
                return false;
            }
            DeviceSettings.SSOIdentityToken = string.Empty;
            ClearCookie();
            return true;
        }

        /// <summary>
        /// Signs in straight away with tokens handed over from the embedded browser. Nothing
        /// happens when ssoData is null.
        /// </summary>
        private void InitializeSSOData(SSOData ssoData)
        {
            if (ssoData != null)
            {
                DeviceSettings.PerformBatchChange(async () =>
                {
                    DataResult userResult = await SingleSignOnUtilities.Instance.GetFendanexIdAsync(ssoData.SSOToken);
                    if (ProcessUserResult(userResult))
                    {
                        DeviceSettings.FendanexID = XidLogin = userResult.Result;
                        DesktopLoginModel.LoginModel.OidcTokensResult = new OidcTokensResult
                        {
                            AccessToken = ssoData.SSOToken,
                            RefreshToken = ssoData.SSORefreshToken
                        };
                        SSOLoginType = SSOLoginType.EmbeddedBrowser;
                        await LoginAsync(DesktopLoginModel.SignInWithToken(false));
                    }
                });
            }
        }

        private bool ProcessUserResult(DataResult userResult)
        {
            if (!userResult.Success)
            {
                HadTroubleLoggingIn = true;
                LoginResultText = userResult.Result;
                return false;
            }
            return true;
        }

        private void InitializeCommands()
        {
            CloseAppCommand = new RelayCommand(CloseApp);
            LaunchPrivacyNoticeUrlCommand = new RelayCommand(() =>
            {
                Core.Busi.Urls.GetUrlAsync(UrlEnum.PrivacyNotice, UrlPrefixEnum.None, Xm8State, Core.Busi.Urls.OpenUrl);
                LoginAnalyticsLogger.Instance.LogEvent(LoginAnalyticsHelper.GetNavPage(LoginViewState.LoggingIn), AnalyticsString.Login.LoginDescription.PrivacyAgreement);
            });
            NextCommand = new RelayCommand(PerformSsoLogin);
            ShowLicenseAgreementCommand = new RelayCommand(ShowLicenseAgreement);
        }

        private static string GetDisplayText(ApplicationRegionEnum rId, ApplicationEnvironmentEnum eId)
        {
            return ApplicationRegion.ApplicationRegionToString(rId) + " - " +
                   ApplicationEnvironment.ApplicationEnvironmentToString(eId);
        }

        private static string GetDisplayText(Tuple<ApplicationRegionEnum, EnvironmentDoc, string> item) => item?.Item3 ?? string.Empty;

        private static EnvironmentDoc GetEnvironment(Tuple<ApplicationRegionEnum, EnvironmentDoc, string> item) => item?.Item2;

        private static ApplicationEnvironmentEnum GetEnvironmentEnum(EnvironmentDoc doc) => ApplicationEnvironment.StringToApplicationEnvironment(doc?.Code);
        private static ApplicationEnvironmentEnum GetEnvironmentEnum(Tuple<ApplicationRegionEnum, EnvironmentDoc, string> item) => GetEnvironmentEnum(GetEnvironment(item));

        private static string GetEnvironmentString(Tuple<ApplicationRegionEnum, EnvironmentDoc, string> item)
            => ApplicationEnvironment.ApplicationEnvironmentToString(GetEnvironmentEnum(item));

        private static ApplicationRegionEnum GetRegionEnum(RegionDoc doc) => ApplicationRegion.KeyToApplicationRegion(doc?.ID);
        private static ApplicationRegionEnum GetRegionEnum(Tuple<ApplicationRegionEnum, EnvironmentDoc, string> item) => item?.Item1 ?? ApplicationRegionEnum.Unknown;

        private static string GetRegionKey(Tuple<ApplicationRegionEnum, EnvironmentDoc, string> item) => ApplicationRegion.ApplicationRegionToKey(GetRegionEnum(item));

        /// <summary>
        /// Selections are compared by display text, so two tuples with the same text count as equal
        /// and a repeat set does nothing. Null has empty text, so setting null while nothing is
        /// selected is also ignored. The overrides are written even for null (Unknown), but the
        /// global region and environment and the config reader change only for a real selection.
        /// </summary>
        private void SetSelectedRegionEnvironment(Tuple<ApplicationRegionEnum, EnvironmentDoc, string> environment)
        {
            if (GetDisplayText(_selectedRegionEnvironment).Equals(GetDisplayText(environment)))
            {
                return;
            }

            _selectedRegionEnvironment = environment;
            DesktopLoginModel.LoginModel.RegionOverride = (int)GetRegionEnum(environment);
            DesktopLoginModel.LoginModel.EnvironmentOverride = (int)GetEnvironmentEnum(environment);
            if (_selectedRegionEnvironment != null)
            {
                ApplicationRegion.OverrideApplicationRegion(GetRegionEnum(environment));
                ApplicationEnvironment.OverrideApplicationEnvironment(GetEnvironmentEnum(environment));
                EnvironmentConfigReader.Initialize(EnvironmentConfigReader.ConfigDoc, GetRegionKey(environment), GetEnvironmentString(environment));
            }
            OnChange(() => SelectedRegionEnvironment);

            // Before the first sync, the server and then the SSO authority URL are fetched for the
            // new environment. WaitingForEnvironmentUrlUpdate blocks sign-in until the inner
            // callback finishes.
            if (_selectedRegionEnvironment != null && NotYetSynced)
            {
                WaitingForEnvironmentUrlUpdate = true;
                Core.Busi.Urls.GetUrlAsync(UrlEnum.ServerUrl, UrlPrefixEnum.None, Xm8State, url =>
                {
                    Url = url;
                    Core.Busi.Urls.GetUrlAsync(UrlEnum.SingleSignOn, UrlPrefixEnum.None, Xm8State, singleSignOn =>
                    {
                        WaitingForEnvironmentUrlUpdate = false;
                        DeviceSettings.SSOAuthorityUrl = singleSignOn;
                    });
                });
            }

            SetupSingleSignOn();

            SysAction.RunAction(SelectedRegionEnvironmentChanged);
        }

        public Action SelectedRegionEnvironmentChanged;

        private void SetupSingleSignOn()
        {
            if (EnvironmentConfigReader.TryGetSingleSignOnClient(out var clientDoc))
            {
                _clientDoc = clientDoc;
                SingleSignOnUtilities.UpdateInstance(clientDoc);
            }
        }

        public volatile bool WaitingForEnvironmentUrlUpdate;
        public volatile bool WaitingForSSOUrlUpdate;
        public volatile bool CheckingProdVersionEnabled;
        public override void Refresh()
        {
            base.Refresh();
            OnChange(nameof(XidLogin));
        }

        internal void Close()
        {
            _loginToken?.Cancel();
        }

        private void CloseApp()
        {
            var allowClosing = false;
            if (_closeProjects(false, true))
            {
                allowClosing = true;
                CloseLogin(LoginResult.Abort);
            }
            LoginAnalyticsLogger.Instance.LogEvent(LoginAnalyticsHelper.GetNavPage(LoginViewState.LoggingIn), AnalyticsString.Login.LoginDescription.CloseAppClicked, allowClosing);
        }

        public void ContinueLoginAfterValidation()
        {
            if (ShowApiUrl && !Url.IsNullOrEmpty())
            {
                NextCommand?.Execute(null);
                return;
            }

            Core.Busi.Urls.GetUrlAsync(UrlEnum.ServerUrl, UrlPrefixEnum.None, Xm8State, url =>
            {
                Url = url;
                NextCommand?.Execute(null);
            });
        }

        /// <summary>
        /// Decides what happens after sign-in. Failures and offline logins without a connection get
        /// a message. A reauthentication either resyncs or, if the last instance is lost, restarts
        /// the app. Everything else moves to instance selection.
        /// </summary>
        private async Task HandleLoginCompletedAsync(SignInResult result)
        {
            LoginResultText = "";

            LoginPresenter.IsSyncingGlobalData = false;
            var offlineLoginsEnabled = CanLoginOffline;
            // With offline logins available, a network error is not shown here, because LocalLogin
            // below lets the user continue offline.
            if (result.HasNetworkError && !offlineLoginsEnabled)
            {
                LoginResultText = result.NetworkError == NetworkTaskException.ErrorType.LostInternet ? NetworkTaskException.GetMessageForNetworkError(result.NetworkError) : SignInModel.GetMessageForInstancesProblem(result.State);
                HadTroubleLoggingIn = true;
            }

            // Only NetworkConnection and NoNetwork count as connection errors for offline login;
            // other network errors do not.
            var hasConnectionError = result.HasNetworkError && (result.NetworkError == NetworkTaskException.ErrorType.LostInternet || result.NetworkError == NetworkTaskException.ErrorType.NoInternet);
            LocalLogin = hasConnectionError && offlineLoginsEnabled;
            LoginAnalyticsLogger.Instance.LogOfflineLogin(hasConnectionError, offlineLoginsEnabled);
            // InstancesProblem is tolerated only in Authentication mode, where an empty instance
            // list is still allowed through to the next screen.
            if (LocalLogin || result.State == LoginState.Success || result.State == LoginState.NoInstanceFound && LoginPresenter.LoginMode == LoginMode.Reauthentication)
            {
                if (IsReauthMode)
                {
                    // During reauthentication the user must still reach the instance in use.
                    // Otherwise the app restarts so another instance can be chosen.
                    if (!HasAccessToLastUsedInstance())
                    {
                        LoginAnalyticsLogger.Instance.LogEvent(AnalyticsString.Login.LoginNavigationPage.LoggingIn,  AnalyticsString.Login.LoginDescription.LostInstanceAccess, InstanceSettings.InstanceId);
                        LoginComplete(false);
                        ShowMessageBox(
                            MessageType.Error,
                            RS.LOG_IN_AGAIN_AND_SELECT_INSTANCE,
                            new MessageBoxInfo { Title = RS.CURRENT_INSTANCE_UNAVAILABLE },
                            MessageBoxAutoId.Login_LoginView_CurrentInstanceUnavailable);
                        ApplicationData.Restart = true;
                        CloseApp();
                    }
                    else
                    {
                        await DesktopLoginModel.LoginModel.SyncUserRecordAsync();
                        LoginPresenter.InstanceSyncComplete(true);
                    }
                    return;
                }
                // A single instance blocked by IP range is reported as an IP range problem instead
                // of opening instance selection.
                var notInIpRange = DesktopLoginModel.Instances.Count == 1 && DesktopLoginModel.Instances[0].Status == InstanceStatus.InvalidIpRange;
                if (LocalLogin || DesktopLoginModel.Instances.Count > 0 || (DesktopLoginModel.Instances.Count == 0 && LoginPresenter.LoginMode == LoginMode.Reauthentication))
                {
                    if (!notInIpRange)
                    {
                        HadTroubleLoggingIn = false;
                        await LoginPresenter.ChangeState(LoginViewState.ChoosingInstance);

                        // ChangeState can set HadTroubleLoggingIn again, which is why it was reset
                        // just before. Set again here, it means no profiles were found for the
                        // instance.
                        if (HadTroubleLoggingIn)
                        {
                            LoginAnalyticsLogger.Instance.LogEvent(AnalyticsString.Login.LoginNavigationPage.LoggingIn, AnalyticsString.Login.LoginDescription.NoProfilesAssociatedWithInstance);
                            LoginResultText = RS.NO_PROFILES_FOUND;
                            LoginComplete(false);
                        }
                        return;
                    }
                }
                if (result.State == LoginState.InvalidIpRange || notInIpRange)
                {
                    LoginResultText = SignInModel.GetMessageForInstancesProblem(LoginState.InvalidIpRange);
                }
                else
                {
                    LoginResultText = SignInModel.GetMessageForInstancesProblem(LoginState.NoInstanceFound);
                }

                HadTroubleLoggingIn = true;
                LoginComplete(false);
            }
            else
            {
                if (string.IsNullOrWhiteSpace(LoginResultText))
                    LoginResultText = SignInModel.GetMessageForInstancesProblem(result.State);

                HadTroubleLoggingIn = true;
                LoginComplete(false);
            }
        }

        /// <summary>
        /// Offline, access is checked against the instances cached for offline use. Online, the
        /// instance must be listed and Active.
        /// </summary>
        private static bool HasAccessToLastUsedInstance()
        {
            if (LocalLogin)
            {
                return UserDeviceSettings.GetInstancesAvailableOffline().Exists(x => x.ID == InstanceSettings.InstanceId);
            }

            return DesktopLoginModel.Instances.Exists(x => x.Id == InstanceSettings.InstanceId && x.Status == InstanceStatus.SuccessCurrentPlatform);
        }

        /// <summary>
        /// async void: the caller is not awaited and exceptions are not observed. A saved config
        /// override is applied right away unless forceRefresh is set; the reader is then reloaded,
        /// with the options rebuilt again in its callback.
        /// </summary>
        private async void LoadRegionEnvironmentOptionsAsync(bool forceRefresh, Action onComplete = null)
        {
            if (!forceRefresh && !string.IsNullOrEmpty(Xml))
            {
                Core.Busi.Urls.CustomEnvironmentConfigLocation = Xml;
                RefreshRegionEnvironmentProperties();
            }

            Core.Busi.Urls.LoadEnvironmentConfigReaderAsync(Xm8State, result => RefreshRegionEnvironmentProperties(), forceRefresh);
            await EnsureProdVersionIsEnabledAsync();

            onComplete?.Invoke();
        }

        /// <summary>
        /// Runs only before the first sync and only without the debug override flag. Returns true
        /// when this build may use Prod and false after falling back to Beta. A failure during the
        /// check is remembered in FailedVersionUpdateCheck and reported as true, so the check is
        /// retried at sign-in instead of blocking here.
        /// </summary>
        private async Task<bool> EnsureProdVersionIsEnabledAsync()
        {
            if (DeviceSettings.HasPerformedInitialSync || EasterEggDebugFlagExists)
            {
                return true;
            }

            try
            {
                // CanLogin refuses to start a sign-in while this flag is set, because the
                // selection is being switched to Prod and back.
                CheckingProdVersionEnabled = true;
                var versionOnProd = await GetVersionInformationOnProdAsync();
                if (VersionIsUnreleased(versionOnProd))
                {
                    DefaultToBetaEnvironmentAndRemoveProdAsync();
                }
                else
                {
                    SelectEnvironment(GetBetaOrProd());
                    return true;
                }
            }
            catch
            {
                FailedVersionUpdateCheck = true;
                return true;
            }
            finally
            {
                CheckingProdVersionEnabled = false;
            }

            return false;
        }

        /// <summary>
        /// Unreleased means the service answered but gave no file name. A null answer, such as when
        /// Prod was absent, counts as released.
        /// </summary>
        private bool VersionIsUnreleased(VersionInformation versionInfo) => versionInfo != null && string.IsNullOrEmpty(versionInfo?.FileName);

        private Tuple<ApplicationRegionEnum, EnvironmentDoc, string> GetBetaOrProd()
        {
            var desiredEnvironment = ApplicationEnvironment.GetUncachedApplicationEnvironmentFromFirstTimeIniPath(Paths.SoftwareCorePath) == ApplicationEnvironmentEnum.Beta ? ApplicationEnvironmentEnum.Beta : ApplicationEnvironmentEnum.Prod;
            return RegionEnvironmentOptions.First(x => GetEnvironmentEnum(x.Item2) == desiredEnvironment);
        }

        private void SelectEnvironment(Tuple<ApplicationRegionEnum, EnvironmentDoc, string> regionEnvironment)
        {
            if (!SelectedRegionEnvironment.Equals(regionEnvironment))
            {
                SelectedRegionEnvironment = regionEnvironment;
            }
        }

        /// <summary>
        /// Switches the selection to Prod just long enough to ask the update service about this
        /// build, then restores the earlier choice in the finally block, even on failure. Returns
        /// null when no Prod option exists, and EnsureProdVersionIsEnabledAsync then treats null as
        /// released.
        /// </summary>
        private async Task<VersionInformation> GetVersionInformationOnProdAsync()
        {
            var previousEnvironmentSelection = SelectedRegionEnvironment;
            VersionInformation versionFromUpdateService = null;
            var prodIsAvailable = SelectProdEnvironment();

            if (prodIsAvailable)
            {
                try
                {
                    versionFromUpdateService = await NetworkApi.Resolve<IUpdateApi>().Execute(api => api.GetVersion(ApplicationData.Version));
                }
                finally
                {
                    SelectedRegionEnvironment = previousEnvironmentSelection;
                }
            }

            return versionFromUpdateService;
        }

        private bool SelectProdEnvironment()
        {
            var prodRegionEnvironment = RegionEnvironmentOptions.FirstOrDefault(x => GetEnvironmentEnum(x.Item2) == ApplicationEnvironmentEnum.Prod);
            if (prodRegionEnvironment != null)
            {
                if (!SelectedRegionEnvironment.Equals(prodRegionEnvironment))
                {
                    SelectedRegionEnvironment = prodRegionEnvironment;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs on the dispatcher because it edits the bound options collection. Beta is selected
        /// before Prod is removed so the selection never points at a removed item. First() throws
        /// if either environment is missing from the list.
        /// </summary>
        private async void DefaultToBetaEnvironmentAndRemoveProdAsync()
        {
            await CallDispatcherAsync(() =>
            {
                var betaRegionEnvironment = RegionEnvironmentOptions.First(x => GetEnvironmentEnum(x.Item2) == ApplicationEnvironmentEnum.Beta);
                SelectedRegionEnvironment = betaRegionEnvironment;
                var prodRegionEnvironment = RegionEnvironmentOptions.First(x => GetEnvironmentEnum(x.Item2) == ApplicationEnvironmentEnum.Prod);

                RegionEnvironmentOptions.Remove(prodRegionEnvironment);
                ShowMessageBox(
                    MessageType.Error,
                    RS.JALTEREL_ONLY_CONNECT_TO_BETA,
                    new MessageBoxInfo { Title = RS.JALTEREL_VERSION_NOT_ON_PROD },
                    MessageBoxAutoId.Login_LoginView_VersionNotAvailableOnProd);
            });
        }

        /// <summary>
        /// Runs only when login settings logging is enabled. The password is never written. Any
        /// failure is swallowed so logging cannot break sign-in.
        /// </summary>
        private static void LogDeviceDataAndLoginInfo()
        {
            if (!DebugMode.LogLoginSettings) return;

            try
            {
                var json = "Login Data\n";
                json += "{\n";
                json += "\"xidLogin\": \"" + DeviceSettings.FendanexID + "\"\n";
                json += "\"password\": \"[Your Password Here]\"\n";
                json += "\"deviceId\": \"" + DeviceSettings.InstallId + "\"\n";
                json += "\"deviceName\": \"" + DeviceSettings.DeviceName + "\"\n";
                json += "\"operatingSystem\": \"" + DeviceSettings.DeviceOSVersion + "\"\n";
                json += "\"platform\": \"2\"\n";
                json += "\"appVersion\": \"" + DeviceSettings.AppVersion + "\"\n";
                json += "}";

                Log.WriteLog(LogLevel.Info, json);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Repeated clicks are ignored while a download is running. The flag is cleared on the
        /// worker thread once the file has been opened or found missing.
        /// </summary>
        private void ShowLicenseAgreement()
        {
            if (IsDownloadingLicenseAgreementAsync)
            {
                return;
            }

            IsDownloadingLicenseAgreementAsync = true;
            DownloadLicenseAgreement();

            Task.Run(() =>
            {
                var fileInfo = LicenseAgreementUtils.GetEulaFileInfo();
                if (fileInfo != null)
                {
                    Core.Sys.App.LaunchAppForFile(fileInfo.FullName, "Open", out var error);
                }

                IsDownloadingLicenseAgreementAsync = false;
            });

            LoginAnalyticsLogger.Instance.LogEvent(LoginAnalyticsHelper.GetNavPage(LoginViewState.LoggingIn), AnalyticsString.Login.LoginDescription.LicenseAgreement);
        }

        /// <summary>
        /// In reauthentication the stored federated email is checked, not the typed login. Returns
        /// true only for a connection failure, after it has been handled as a failed network
        /// sign-in.
        /// </summary>
        private async Task<bool> HandleAcr()
        {
            var activity = LoginAnalyticsLogger.Instance.GetAutoTimedActivity(AnalyticsString.Login.LoginNavigationPage.LoggingIn, AnalyticsString.Login.LoginDescription.GetAcr);
            var emailToCheckForAcr = LoginPresenter.IsReauthMode && !string.IsNullOrEmpty(DeviceSettings.FederatedEmail) ? DeviceSettings.FederatedEmail : XidLogin;
            SSOLoginInfo = RS.PREPARING_LOGIN;
            var acrResult = await SingleSignOnUtilities.Instance.TryGetAcrFromEmail(emailToCheckForAcr, DeviceSettings.SSOAuthorityUrl);
            DesktopAnalytics.EndAndLogAutoTimed(activity);
            SSOLoginInfo = string.Empty;

            if (!acrResult.Success && acrResult.Exception is NetworkTaskException exception
               && exception.Error == NetworkTaskException.ErrorType.LostInternet)
            {
                LoginResultText = acrResult.Result;
                await HandleLoginCompletedAsync(new SignInResult(NetworkTaskException.ErrorType.LostInternet));
                return true;
            }

            HandleAcrResult(acrResult);
            return false;
        }

        private void HandleAcrResult(DataResult acrResult)
        {
            if (acrResult.Success)
            {
                if (!string.IsNullOrEmpty(acrResult.Result))
                {
                    DesktopLoginModel.LoginModel.FederatedLogin = XidLogin;
                    DesktopLoginModel.Acr = acrResult.Result;
                    DesktopAnalytics.LogFeatureUsed(AnalyticsString.Login.LoginNavigationPage.LoggingIn, AnalyticsString.Login.LoginDescription.UserIsFederated);
                }
                else
                {
                    DesktopAnalytics.LogFeatureUsed(AnalyticsString.Login.LoginNavigationPage.LoggingIn, AnalyticsString.Login.LoginDescription.UserNotFederated);
                }
            }

            if (!acrResult.Success)
            {
                Log.WriteLog(LogLevel.Debug, $"GetAcr failed: SSOAuthorityUrl: {DeviceSettings.SSOAuthorityUrl} Result: {acrResult.Result} HasException: {acrResult.HasException} Exception Message: {acrResult.Exception?.Message}");
            }
        }

        private async Task<DataResult> GetLoginUrl()
        {
            var mode = LoginPresenter.LoginMode == LoginMode.Reauthentication ? SSOMode.Reauthentication : SSOMode.Login;

            return await SingleSignOnUtilities.Instance.GetLoginUrl(DesktopLoginModel.LoginModel, DesktopLoginModel.Acr, XidLogin,
                mode, true);
        }

        /// <summary>
        /// Ignored while an identity server sign-in is already running. Proxy credentials are
        /// checked on the UI thread before the background work starts. _url must already hold an
        /// absolute URI, or new Uri throws.
        /// </summary>
        private void PerformSsoLogin()
        {
            if (IsLoggingInIdentityServer)
            {
                return;
            }

            if (WebProxyExt.CheckProxyNeeded(new Uri(_url), WebRequest.GetSystemWebProxy().GetProxy)
                && !WebProxyExt.ValidateDefaultProxy()
                && !WebProxyExt.ValidateProxy())
            {
                WebProxyExt.SetProxyCredentialsFromUI();
            }

            Task.Factory.StartNew(async () =>
            {
                try
                {
                    DeviceSettings.FendanexID = XidLogin;
                    IsLoggingInIdentityServer = true;

                    // True means HandleAcr already finished a network-failure path, so the SSO
                    // flow stops here.
                    if (await HandleAcr())
                    {
                        IsLoggingInIdentityServer = false;
                        return;
                    }

                    SSOLoginInfo = RS.CONNECTING;
                    var loginUrlResult = await GetLoginUrl();
                    SSOLoginInfo = string.Empty;

                    if (!loginUrlResult.Success)
                    {
                        LoginResultText = Shared.Res.RS.LOGIN_FAILED;
                        return;
                    }

                    // False means the embedded browser state has taken over, so the default
                    // browser is not launched.
                    if (!await UseDefaultBrowserForSso(loginUrlResult))
                    {
                        return;
                    }
                    IsUsingDefaultBrowser = true;

                    Process.Start(loginUrlResult.Result);
                    var result = await SingleSignOnUtilities.Instance.GetSingleSignOnResult();
                    // Notified before the result is checked, so it runs on failure as well as
                    // success.
                    LoginPresenter.OnSingleSignOnComplete();
                    if (SSOLoginFailureHandled(result))
                    {
                        return;
                    }

                    AutoTimedEventActivity loginActivity = LoginAnalyticsLogger.Instance.GetAutoTimedActivity(AnalyticsString.Login.LoginNavigationPage.LoggingIn, AnalyticsString.Login.LoginDescription.TimeToLogin);
                    await LoginAsync(DesktopLoginModel.SignInWithToken(false));
                    DesktopAnalytics.EndAndLogAutoTimed(loginActivity);
                }
                finally
                {
                    IsLoggingInIdentityServer = false;
                }
            }, _loginToken.Token);
        }

        /// <summary>
        /// A successful SSO result still fails during reauthentication when a different user signed
        /// in.
        /// </summary>
        public bool SSOLoginFailureHandled(DataResult result)
        {
            var isWrongUser = LoginPresenter.IsReauthMode && DesktopLoginModel.GetIsWrongUserAfterReauthentication();
            if (!result.Success || isWrongUser)
            {
                SetLoginFailedResultFromSSO(result, isWrongUser);
                return true;
            }

            return false;
        }

        private void SetLoginFailedResultFromSSO(DataResult result, bool isWrongUser)
        {
            HadTroubleLoggingIn = true;
            LoginResultText = Shared.Res.RS.LOGIN_FAILED;
            var errorMessage = result.Result;
            // Token validation errors with these codes point to a wrong system clock, so a clock
            // message replaces the generic one. A wrong-user message set below takes priority over
            // both.
            foreach (var errorMessageParameter in _systemTimeErrors)
            {
                if (errorMessage?.Contains(errorMessageParameter) == true)
                {
                    LoginResultText = RS.SSO_FAILURE_SYSTEM_TIME_NEEDS_UPDATING;
                    LoginAnalyticsLogger.Instance.LogEvent(AnalyticsString.Login.LoginNavigationPage.LoggingIn, AnalyticsString.Login.LoginDescription.SystemTimeSsoError);
                }
            }

            if (isWrongUser)
            {
                LoginResultText = RS.ACTIVE_SESSION_IN_PROGRESS_CLOSE;
                LoginAnalyticsLogger.Instance.LogEvent(AnalyticsString.Login.LoginNavigationPage.LoggingIn, AnalyticsString.Login.LoginDescription.WrongUser);
                HadReauthenticationUserError = true;
            }
        }

        private static void ClearCookie()
        {
#if false // the embedded browser's cookie store (CefSharp's Cef.GetGlobalCookieManager) is not in this tree's stand-in
            try
            {
                Cef.GetGlobalCookieManager().DeleteCookies(DeviceSettings.SSOAuthorityUrl, "");
            }
            catch (Exception)
            {
                // ignored
            }
#endif
        }

        private void UpdateSSOInstanceWithRegistry()
        {
#if false // no version of Core.Sys.Registry holds the UseEmbeddedBrowserForSSO setting (its value name is unknown)
            if (SingleSignOnUtilities.Instance != null && Registry.UseEmbeddedBrowserForSSO)
            {
                SSOLoginType = SSOLoginType.EmbeddedBrowser;
            }
#endif
        }

        /// <summary>
        /// Uninstall sync and non-federated users (empty Acr) use the embedded single sign-on view;
        /// cookies are cleared first. The third clause adds no case beyond the empty-Acr test.
        /// Returns true only when the default browser should be launched.
        /// </summary>
        private async Task<bool> UseDefaultBrowserForSso(DataResult loginDataResult)
        {
            var redirect = "";

            UpdateSSOInstanceWithRegistry();

            if (LoginPresenter.IsUninstallSyncMode || string.IsNullOrEmpty(DesktopLoginModel.Acr) || (SSOLoginType == SSOLoginType.EmbeddedBrowser && string.IsNullOrEmpty(DesktopLoginModel.Acr)))
            {
                DesktopLoginModel.LoginUrl = loginDataResult;
                ClearCookie();

                Log.WriteLog("Changing state to the Single Sign On Browser");
                Log.WriteLog($"{nameof(LoginPresenter.IsUninstallSyncMode)}: {LoginPresenter.IsUninstallSyncMode} {nameof(redirect)}: {redirect} {nameof(SSOLoginType)}: {SSOLoginType}");
                IsUsingDefaultBrowser = false;
                await LoginPresenter.ChangeState(LoginViewState.SingleSignOn);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The user association is recorded only on success. The callback runs on the dispatcher.
        /// </summary>
        internal void LoginComplete(bool result)
        {
            if (result)
            {
                new WindowsUserAssociationsTable().AddOrUpdateCurrentUserRecord(DeviceSettings.FendanexID, DesktopLoginModel.LoginModel.FederatedLogin);
            }
            IsLoggingInAsync = false;
            if (OnLoginComplete != null)
                Task.Run(async () => { await CallDispatcherAsync(() => OnLoginComplete(result)); });

        }

        private bool CanLogin()
        {
            return !IsLoggingInAsync && !WaitingForSSOUrlUpdate && !WaitingForEnvironmentUrlUpdate && !CheckingProdVersionEnabled;
        }

        /// <summary>
        /// The download starts in the background and is not awaited, so an older local copy may be
        /// opened first. The flag is only set after a successful update.
        /// </summary>
        private void DownloadLicenseAgreement()
        {
            if (!_licenseAgreementDownloaded)
            {
                Task.Run(async () =>
                {
                    await LicenseAgreementUtils.UpdateLicenseAgreementIfNeededAsync();
                    _licenseAgreementDownloaded = true;
                });
            }
        }

        public async Task<bool> LoginWithUsernamePasswordAsync()
        {
            return await LoginAsync(DesktopLoginModel.SignInWithUsernamePassword());
        }

        private bool HandleWritePermissions()
        {
            if (!DesktopLoginModel.HasWritePermission(Paths.DataPath) ||
                !DesktopLoginModel.HasWritePermission(Paths.DataCorePath)) // no Paths.DatabasePath in this tree: the data core folder the Core database writes to
            {
                LoginAnalyticsLogger.Instance.LogEvent(AnalyticsString.Login.LoginNavigationPage.LoggingIn, AnalyticsString.Login.LoginDescription.DiskWriteError);
                ShowMessageBox(
                    MessageType.Error,
                    Shared.Res.RS.CANNOT_SAVE_TO_FILE_SYSTEM(Paths.DataPath),
                    new MessageBoxInfo { Title = RS.UNABLE_TO_WRITE },
                    MessageBoxAutoId.Login_LoginView_MissingWritePermissions);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Repeats a version check that failed during startup before signing in. Item1 false means
        /// sign-in must stop: either the environment URL is still being fetched, or this build is
        /// not on Prod, in which case LoginComplete(false) has already run. A second failure turns
        /// into a NetworkConnection result so the offline path can take over. In that case
        /// signInAction is never awaited.
        /// </summary>
        private async Task<Tuple<bool, SignInResult>> HandleVersionUpdateCheck(Task<SignInResult> signInAction)
        {
            SignInResult result = null;
            if (FailedVersionUpdateCheck)
            {
                FailedVersionUpdateCheck = false;
                var versionIsUpToDate = await EnsureProdVersionIsEnabledAsync();

                // Falling back to Beta starts a URL refresh, and signing in before it finishes
                // would reach the previous server.
                if (WaitingForEnvironmentUrlUpdate)
                {
                    IsLoggingInAsync = false;
                    return new Tuple<bool, SignInResult>(false, null);
                }

                if (FailedVersionUpdateCheck)
                {
                    result = new SignInResult(NetworkTaskException.ErrorType.LostInternet);
                }
                else if (!versionIsUpToDate)
                {
                    LoginComplete(false);
                    return new Tuple<bool, SignInResult>(false, null);
                }
            }

            if (!FailedVersionUpdateCheck)
            {
                result = await signInAction;
            }
            return new Tuple<bool, SignInResult>(result != null, result);
        }

        /// <summary>
        /// Returns false without any UI change when another sign-in or a URL, SSO or version update
        /// is in progress, or when the data folders cannot be written.
        /// </summary>
        public async Task<bool> LoginAsync(Task<SignInResult> signInAction)
        {
            if (!CanLogin() || !HandleWritePermissions())
            {
                return false;
            }
            IsLoggingInAsync = true;
            DeviceSettings.FendanexID = XidLogin;

            SSOLoginInfo = Shared.Res.RS.LOGGING_IN;
            var handleVersionResult = await HandleVersionUpdateCheck(signInAction);
            SSOLoginInfo = string.Empty;

            var result = handleVersionResult.Item2;
            if (!handleVersionResult.Item1)
            {
                // handleVersionResult.Item2 may be null here. This return is what keeps the code
                // below from dereferencing it.
                return false;
            }

            // Connection failures go straight to completion handling, where offline sign-in may
            // take over. An AppVersionProblem sends the user to the forced update screen.
            if (result.NetworkError == NetworkTaskException.ErrorType.LostInternet)
            {
                LogDeviceDataAndLoginInfo();
                await HandleLoginCompletedAsync(result);
            }
            else if (result.State == LoginState.SoftwareUpdateNeeded)
            {
                await LoginPresenter.ChangeState(LoginViewState.ForcedUpdate);
            }
            else
            {
                if (!await HandleLoginResult(result))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// On success, auth info is saved before anything else. Reauthentication with a mandatory
        /// update goes to the forced update screen, and uninstall sync goes to syncing. Both return
        /// false, and the licence agreement is not downloaded.
        /// </summary>
        private async Task<bool> HandleLoginResult(SignInResult result)
        {
            LogDeviceDataAndLoginInfo();

            if (result.State == LoginState.Success)
            {
                DesktopLoginModel.LoginModel.SaveAuthInfoToPreferences();
                IsLoggingInAsync = false;

                if (LoginPresenter.LoginMode == LoginMode.Reauthentication)
                {
                    var mandatoryUpdates = from update in await DesktopUpdateModel.GetAvailableVersions()
                        where update.Mandatory
                        select update;

                    if (mandatoryUpdates.Any())
                    {
                        await LoginPresenter.ChangeState(LoginViewState.ForcedUpdate);
                        return false;
                    }
                }

                UserDeviceSettings.UpdateAvailableInstances(
                    (from item in DesktopLoginModel.Instances
                     where item.Status == InstanceStatus.SuccessCurrentPlatform
                     select item.Id).ToList()
                );

                if (LoginPresenter.LoginMode == LoginMode.SyncBeforeUninstall)
                {
                    await LoginPresenter.ChangeState(LoginViewState.Syncing);
                    return false;
                }
                else
                {
                    await HandleLoginCompletedAsync(result);
                }
            }
            else
            {
                await HandleLoginCompletedAsync(result);
            }
            DownloadLicenseAgreement();

            return true;
        }

        /// <summary>
        /// Rebuilds the region/environment list from the loaded config. The selection is cleared
        /// first so the loop can re-pick it. A stored device override wins only when overrides are
        /// allowed; an Unknown override falls back to the application's current region or
        /// environment. Without the debug flag, only the current region and only Beta and Prod are
        /// listed.
        /// </summary>
        private void RefreshRegionEnvironmentProperties()
        {
            RegionEnvironmentOptions.Clear();
            SelectedRegionEnvironment = null;
            var rId = ApplicationRegionEnum.Unknown;
            var eId = ApplicationEnvironmentEnum.Unknown;
            if (AvailableOverrides.AllowOverrides())
            {
                rId = (ApplicationRegionEnum)DeviceSettings.RegionOverride;
                eId = (ApplicationEnvironmentEnum)DeviceSettings.EnvironmentOverride;
            }
            rId = rId == ApplicationRegionEnum.Unknown ?  ApplicationRegion.GetApplicationRegion() : rId;
            eId = eId == ApplicationEnvironmentEnum.Unknown ?  ApplicationEnvironment.GetApplicationEnvironment() : eId;
            foreach (var region in EnvironmentConfigReader.Regions.ToList())
            {
                var rIdRegion = GetRegionEnum(region);
                if (!ShowAllRegions && rIdRegion != rId)
                {
                    continue;
                }

                foreach (var environment in region.Environments.ToList())
                {
                    var eIdEnvironment = GetEnvironmentEnum(environment);
                    if (!EasterEggDebugFlagExists && eIdEnvironment != ApplicationEnvironmentEnum.Beta && eIdEnvironment != ApplicationEnvironmentEnum.Prod)
                    {
                        continue;
                    }

                    var item = new Tuple<ApplicationRegionEnum, EnvironmentDoc, string>(rIdRegion, environment,
                        GetDisplayText(rIdRegion, eIdEnvironment));
                    RegionEnvironmentOptions.Add(item);

                    if (rIdRegion == rId && eIdEnvironment == eId)
                    {
                        SelectedRegionEnvironment = item;
                    }
                }
            }

            // When nothing matched the current region and environment, the first option is
            // selected. First() throws if the filtering left the list empty.
            if (SelectedRegionEnvironment == null)
            {
                SelectedRegionEnvironment = RegionEnvironmentOptions.First();
            }

            // The selection may have changed the config's client, so single sign-on is set up
            // again afterwards.
            SetupSingleSignOn();
        }

        public bool ValidateUserId(string userId)
        {
            return Mail.IsEmailValid(userId);
        }
    }
}
