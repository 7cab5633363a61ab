using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Networking;
using EldeRex.AndroidShared.Utilities;
using Fragment = Android.Support.V4.App.Fragment;

namespace EldeRex.Login {
    public class LoginFragment : Fragment, View.IOnClickListener, VelroFenEditTextEditorActionListener, VelroFenSpinnerListener {
        public override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);
            RetainInstance = true;

            _prefs = Preferences.Instance;
            Activity.Window.SetSoftInputMode(SoftInput.AdjustResize | SoftInput.StateAlwaysHidden);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            var contextThemeWrapper = new Android.Views.ContextThemeWrapper(Activity, 2131690107);
            var resultView = inflater.CloneInContext(contextThemeWrapper).Inflate(Resource.Layout.login, container, false);

            var layoutParams = new LinearLayout.LayoutParams(
                    Preferences.Instance.SmallScreen ? ViewGroup.LayoutParams.MatchParent : (int) UiDisplayUtil.DpToPx(280f),
                    ViewGroup.LayoutParams.WrapContent);
            layoutParams.Gravity = GravityFlags.Center;

            _baseUrlSpinner = resultView.FindViewById<XactSpinner>(Resource.Id.urlSpinner);
            _baseUrlSpinner.Title = "Jalterel API URL";
            _baseUrlSpinner.SetListener(this);
            _baseUrlSpinner.LayoutParameters = layoutParams;
#pragma warning disable 0618
			var listForUrls = (from o in Shared.Util.MobileLoginUtil.GetBaseUrls(false)
#pragma warning restore 0618
                                select o.Value).ToList();
            _baseUrlSpinner.SetOptions(listForUrls);
            _baseUrlSpinner.SetSelection(_prefs.BaseUrl);

            _baseUrlEditText = resultView.FindViewById<XactEditText>(Resource.Id.urlEditText);
            _baseUrlEditText.Title = "Custom Jalterel API URL";
            _baseUrlEditText.Text = _prefs.BaseUrl;
            _baseUrlEditText.AddOnEditorActionListener(this);
            _baseUrlEditText.LayoutParameters = layoutParams;

            _emailEditText = resultView.FindViewById<XactEditText>(Resource.Id.emailAddress);
            _emailEditText.OnClickTitle = OnClickEmailTitle;
            _emailEditText.InputFilters = new IInputFilter[] { new AndroidShared.InputFilters.NoWhiteSpaceInputFilter() };
            _emailEditText.Title = Shared.Res.RS.MOBILE_EMAIL;
            _emailEditText.AddOnEditorActionListener(this);
            _emailEditText.LayoutParameters = layoutParams;

            SetupLinks(resultView);

            var llButtons = resultView.FindViewById<ViewGroup>(Resource.Id.ll_buttons) as View;
            var lp = llButtons.LayoutParameters;
            lp.Width = Preferences.Instance.SmallScreen ? ViewGroup.LayoutParams.MatchParent : ViewGroup.LayoutParams.WrapContent;
            llButtons.LayoutParameters = lp;

            _loginBtn = resultView.FindViewById<TextView>(Resource.Id.loginBtn);
            _loginBtn.SetOnClickListener(this);
            _loginBtn.Text = Shared.Res.RS.LOGIN;

            _cancelBtn = resultView.FindViewById<TextView>(Resource.Id.cancelBtn);
            _cancelBtn.SetOnClickListener(this);
            _cancelBtn.Text = Shared.Res.RS.CANCEL;

            _progressIndicator = resultView.FindViewById(Resource.Id.progressIndicator);

            if (savedInstanceState != null) {
                _baseUrlSpinner.SetSelection(savedInstanceState.GetString(BaseUrlSpinnerKey));
                _baseUrlSpinner.Visibility = (ViewStates) Enum.Parse(
                        typeof(ViewStates),
                        savedInstanceState.GetString(BaseUrlSpinnerVisibilityKey));

                _baseUrlEditText.Text = savedInstanceState.GetString(BaseUrlEditTextKey);
                _baseUrlEditText.Visibility = (ViewStates) Enum.Parse(
                        typeof(ViewStates),
                        savedInstanceState.GetString(BaseUrlEditTextVisibilityKey));

                _emailEditText.Text = savedInstanceState.GetString(EmailKey);
            }

            return resultView;
        }

        private void SetupLinks(View view) {
            _agreementText = view.FindViewById<TextView>(Resource.Id.agreementText);
            var agreementSpan = new SpannableString(
                Shared.Res.RS.SIGN_IN_ACCEPT_CONDITIONS(Shared.Res.RS.LICENSE_AGREEMENT, Ixrerio.Data.Res.RS.PRIVACY_POLICY));
            ActionClickableSpan.AddSpanToText(agreementSpan, Shared.Res.RS.LICENSE_AGREEMENT, OnLicenseAgreementClicked);
            ActionClickableSpan.AddSpanToText(agreementSpan, Ixrerio.Data.Res.RS.PRIVACY_POLICY, OnPrivacyPolicyClicked);
            _agreementText.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
            _agreementText.SetText(agreementSpan, TextView.BufferType.Spannable);
        }

        public override void OnAttach(Context context) {
            base.OnAttach(context);

            var listener = context as ILoginWizardChildListener;
            if (listener != null) {
                _loginWizardChildListener = listener;
            }
        }

        public override void OnStart() {
            base.OnStart();
            _loginViewModel = Activity.GetViewModel<ViewModels.LoginViewModel>();
            _loginViewModel.OnUserInstanceSelectionError.Observe(this, HandleInstanceError);
            _loginViewModel.OnChangeInstanceRequested.Observe(this, ShowConfirmChangeInstanceDialog);
            _loginViewModel.OnDeleteRequested.Observe(this, ShowConfirmDeleteDialog);
            _loginViewModel.OnFailureMessage.Observe(this, HandleFailureMessage);
            _loginViewModel.OnGetInstancesFailure.Observe(this, OnSignInAndGetInstancesFailed);
            _loginViewModel.OnLoginCompleted.Observe(this, loginContext => {
                DismissProgress();
                _loginWizardChildListener.OnFinish(loginContext);
            });
            Shared.Logging.NavigationLogger.EnteredPage(Shared.Logging.NavigationPage.Login);
        }

        public override void OnStop() {
            base.OnStop();
            _loginViewModel.OnLoginCompleted.RemoveObservers(this);
            _loginViewModel.OnUserInstanceSelectionError.RemoveObservers(this);
            _loginViewModel.OnChangeInstanceRequested.RemoveObservers(this);
            _loginViewModel.OnDeleteRequested.RemoveObservers(this);
            _loginViewModel.OnFailureMessage.RemoveObservers(this);
            _loginViewModel.OnGetInstancesFailure.RemoveObservers(this);
            Shared.Logging.NavigationLogger.LeftPage(Shared.Logging.NavigationPage.Login);
        }

        public override void OnDetach() {
            base.OnDetach();
            _loginWizardChildListener = null;
        }

        public override void OnResume() {
            base.OnResume();

            RestoreDialogEventHandlers();
        }

        public override void OnSaveInstanceState(Bundle outState) {
            base.OnSaveInstanceState(outState);

            outState.PutString(BaseUrlEditTextKey, _baseUrlEditText.Text);
            outState.PutString(BaseUrlEditTextVisibilityKey, _baseUrlEditText.Visibility.ToString());

            outState.PutString(BaseUrlSpinnerKey, _baseUrlSpinner.GetSelectedItem());
            outState.PutString(BaseUrlSpinnerVisibilityKey, _baseUrlSpinner.Visibility.ToString());

            outState.PutString(EmailKey, _emailEditText.Text);
        }

        public override async void OnActivityResult(int requestCode, int resultCode, Intent data) {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == LoginRequestCode) {
                switch ((Result) resultCode) {
                    case Result.Ok:
                        var loginResponseResult = await _loginViewModel.ProcessLoginResponseAsync(data.Data?.ToString());
                        if (loginResponseResult.Success) {
                            await PerformLoginAsync();
                        } else {
                            ShowErrorMessage(Shared.Res.RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR);
                            DismissProgress();
                        }
                        break;
                    case Result.Canceled:
                        var cancelFromIncompatibleBrowser = data.GetBooleanExtra(
                            SSOManagementActivity.CancelFromIncompatibleBrowserKey, false);
                        if (cancelFromIncompatibleBrowser) {
                            var dialog = XactMessageDialogFragment.CreateDismissing(
                                null, Shared.Res.RS.INCOMPATIBLE_BROWSER_ERROR, Shared.Res.RS.OK, null);
                            dialog.Show(FragmentManager, IncompatibleBrowserDialogTag);
                        } else {
                            ShowErrorMessage(Shared.Res.RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR);
                        }

                        DismissProgress();
                        break;
                }
            } else if (requestCode == LogoutRequestCode) {
                // Whether success or cancel - we still want to logout
                FinishLogout();
            }
        }

        private void RestoreDialogEventHandlers() {
            var confirmLoginDialog = FragmentManager.FindFragmentByTag(SettingsPreventLoginDialogTag) as XactMessageDialogFragment;
            if (confirmLoginDialog != null) {
                confirmLoginDialog.OnPositiveButton = bundle => OnConfirmLoginSecurityBypass();
            }
            _confirmDeleteDialog = FragmentManager.FindFragmentByTag(ConfirmDeleteDialogTag) as XactMessageDialogFragment;
            if (_confirmDeleteDialog != null) {
                _confirmDeleteDialog.OnPositiveButton = bundle => _loginViewModel.OnDeletePreviousUsersDataConfirmed();
                _confirmDeleteDialog.OnNegativeButton = bundle => OnDeletePreviousUsersDataCancelled();
            }

            _confirmChangeInstanceDialog = FragmentManager.FindFragmentByTag(
                ChangeInstancesMessageDialogTag) as XactMessageDialogFragment;
            if (_confirmChangeInstanceDialog != null) {
                _confirmChangeInstanceDialog.OnPositiveButton = bundle => _loginViewModel.ChangeInstance();
                _confirmChangeInstanceDialog.OnNegativeButton = bundle => DismissProgress();
            }

            var updateRequireddialog = FragmentManager.FindFragmentByTag(
                UpdateRequiredDialogTag) as XactMessageDialogFragment;
            if (updateRequireddialog != null) {
                updateRequireddialog.OnPositiveButton = bundle => HandleUpdateConfirmed();
            }
        }

        //runs even if local login is triggered, for a user requiring auth
        private void UpdateBaseUrl(string url) {
            Preferences.Instance.BaseUrl = url;
            ApplicationUtil.SetApplicationEnvironment(Preferences.Instance.BaseUrl);
        }

        private void UpdateIdentityUrl(string url) {
            Preferences.Instance.SSOAuthorityUrl = url;
        }

        private void HandleFailureMessage(string message) {
            DismissProgress();
            ShowErrorMessage(message);
        }

        private void HandleInstanceError(ViewModels.Data.UserInstanceSelectionError instanceError) {
            DismissProgress();

            if (Shared.Networking.Config.CertificatePinningValidator.CertificatePinningFailed) {
                ShowCertificatePinningFailedDialog();
                return;
            }

            switch (instanceError.Status) {
                case Ixrerio.Data.NetworkingModels.InstanceStatus.LatchExpired:
                    HandleAccountExpired();
                    break;
                case Ixrerio.Data.NetworkingModels.InstanceStatus.NoLicense:
                    HandleNoMobileLicense();
                    break;
                default:
                    ShowErrorMessage(instanceError.Message);
                    break;
            }
        }

        private void ReportLoginProblem(Ixrerio.Data.NetworkingModels.LoginState state) {
            var message = Shared.Models.SignInModel.GetMessageForInstancesProblem(state);
            ShowErrorMessage(message);
        }

        private void ShowConfirmDeleteDialog() {
            if (_confirmDeleteDialog == null) {
                _confirmDeleteDialog = XactMessageDialogFragment.CreateDismissing(
                    Shared.Res.RS.WARNING,
                    Shared.Res.RS.DELETE_USER_DATA_CONFIRMATION,
                    Shared.Res.RS.OK,
                    Shared.Res.RS.CANCEL,
                    null,
                    null,
                    true);
            }
            _confirmDeleteDialog.OnPositiveButton = bundle => _loginViewModel.OnDeletePreviousUsersDataConfirmed();
            _confirmDeleteDialog.OnNegativeButton = bundle => OnDeletePreviousUsersDataCancelled();
            DialogFragmentPresenter.ShowAllowingStateLoss(
                FragmentManager,
                ConfirmDeleteDialogTag,
                _confirmDeleteDialog);
        }

        private void OnDeletePreviousUsersDataCancelled() {
            BeginLogout();
        }

        private void BeginLogout() {
            ShowProgress();
            var idToken = _loginViewModel.IdentityToken;

            _loginViewModel.GetLogoutUrlAsync(idToken).SafeContinueWith(result => {
                if (result.Success && Context != null) {
                    StartActivityForResult(
                        SSOManagementActivity.CreateStartingIntent(Context, result.Result), LogoutRequestCode);
                } else {
                    FinishLogout();
                }
            });
        }

        private void FinishLogout() {
            DismissProgress();
            new Shared.Models.SignOutModel(AndroidShared.Preferences.Instance).SignOut().SafeContinueWith();
        }

        private void ShowConfirmChangeInstanceDialog() {
            DismissProgress();

            if (_confirmChangeInstanceDialog == null) {
                _confirmChangeInstanceDialog = XactMessageDialogFragment.CreateDismissing(
                    "",
                    Shared.Res.RS.INSTANCE_CHANGE_PROMPT_MESSAGE,
                    Shared.Res.RS.OK,
                    Shared.Res.RS.CANCEL,
                    null,
                    null,
                    true);
                _confirmChangeInstanceDialog.OnPositiveButton = bundle => _loginViewModel.ChangeInstance();
                _confirmChangeInstanceDialog.OnNegativeButton = bundle => DismissProgress();
            }

            DialogFragmentPresenter.ShowAllowingStateLoss(
                FragmentManager,
                ChangeInstancesMessageDialogTag,
                _confirmChangeInstanceDialog);
        }

        private void ShowErrorMessage(string message) {
            _emailEditText?.ShowError(message);
        }

        private void HideKeyboard() {
            if (Activity == null || View == null) {
                return;
            }

            var im = Activity.GetSystemService(Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;
            im?.HideSoftInputFromWindow(View.WindowToken, 0);
        }

        private void LaunchUrl(string url) {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
            StartActivity(intent);
        }

        private async void OnNextClicked() {
            if (ValidateUrlEditText(_baseUrlEditText)) {
                UpdateBaseUrl(_baseUrlEditText.Text);
                UpdateIdentityUrl(Shared.Util.MobileLoginUtil.DefaultAuthorityUrl);
            } else {
                ShowErrorMessage(Shared.Res.RS.URL_INVALID);
                return;
            }

            _emailEditText.HideError();
            ShowProgress();

            _loginViewModel.ResetSsoUtil();

            var loginUrlResult = await _loginViewModel.GetLoginUrlAsync(_emailEditText.Text);

            //always set these, since we may route to default SSO and not know until url has been retrieved
            _loginViewModel.SetFederatedLogin(_emailEditText.Text);
            _loginViewModel.SetXidLogin(_emailEditText.Text);

            try {

                if (loginUrlResult.Success) {
                    StartActivityForResult(
                        SSOManagementActivity.CreateStartingIntent(Context, loginUrlResult.Result), LoginRequestCode);
                } else {
                    if (Shared.Networking.Config.CertificatePinningValidator.CertificatePinningFailed) {
                        ShowCertificatePinningFailedDialog();
                    } else if (loginUrlResult.Exception is Shared.Networking.Errors.NetworkTaskException && _loginViewModel.AllowLocalLogin == true) {
                        await _loginViewModel.LoginExistingUser(true);
                    } else if (!NetworkConnectionState.Instance.HasInternetConnection) {
                        ShowErrorMessage(Shared.Res.RS.SERVER_COMMUNICATION_ERROR_NO_INTERNET);
                    } else {
                        ShowErrorMessage(loginUrlResult.Result);
                    }

                    DismissProgress();
                }
            } catch (Exception ex) {
                Shared.IoC.IoCContainer.Instance.Resolve<Shared.Logging.IMobileLogger>()?.LogException(Shared.Logging.ExceptionLevel.Unexpected, ex);
                DismissProgress();
            }
        }

        private bool ValidateUrlEditText(XactEditText xet) {
            if (xet.Visibility == ViewStates.Visible) {
                xet.HideError();

                if (!Uri.TryCreate(xet.Text, UriKind.Absolute, out Uri uri) ||
                    uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) {
                    xet.ShowError("Invalid URL");
                    return false;
                }
            }

            return true;
        }

        public void HideBaseUrlError() {
            _baseUrlEditText.HideError();
            if (!ValidateUrlEditText(_baseUrlEditText)) {
                DismissProgress();
                return;
            }

            var isCustomUrl = _baseUrlEditText.Visibility == ViewStates.Visible;
            if (isCustomUrl)
                UpdateBaseUrl(_baseUrlEditText.Text);
        }

        public async Task PerformLoginAsync() {
            HideBaseUrlError();
            ShowProgress();
            HideKeyboard();
            await _loginViewModel.SignInAndGetInstancesAsync();
        }

        private void ShowProgress() {
            DialogFragmentPresenter.ShowAllowingStateLoss(FragmentManager, ProgressDialogTag,
                new TransparentProgressDialog(), true);
        }

        private void DismissProgress() {
            DialogFragmentPresenter.DismissAllowingStateLoss(FragmentManager, ProgressDialogTag);
        }

        private void ShowCertificatePinningFailedDialog() {
            var dialog = XactMessageDialogFragment.CreateDismissing(
                Shared.Res.RS.LOGIN,
                Shared.Res.RS.AN_ISSUE_RELATED_TO_YOUR_COMPANYS_SECURITY_SETTINGS,
                positiveButtonText: Shared.Res.RS.YES,
                negativeButtonText: Shared.Res.RS.NO);
            dialog.OnPositiveButton = bundle => OnConfirmLoginSecurityBypass();
            DialogFragmentPresenter.ShowAllowingStateLoss(
                FragmentManager,
                SettingsPreventLoginDialogTag,
                dialog);
        }

        private void OnConfirmLoginSecurityBypass() {
            Shared.Networking.Config.CertificatePinningValidator.IsCertificatePinningOverridden = true;
        }

        private void OnLicenseAgreementClicked() {
            var dialog = HelpFileDownloadDialog.Create(Ixrerio.Data.NetworkingModels.HelpFileDocs.LicenseAgreement);
            DialogFragmentPresenter.ShowAllowingStateLoss(FragmentManager, HelpFileDownloadDialogTag, dialog);
            Shared.Logging.AnalyticsLogging.FeatureLogging.LoginLogger.LicenseAgreementOpened();
        }

        private void OnPrivacyPolicyClicked() {
            LaunchUrl(Shared.Util.PrivacyPolicyUtil.GetPrivacyPolicyLink(System.Globalization.CultureInfo.CurrentUICulture));
            Shared.Logging.AnalyticsLogging.FeatureLogging.LoginLogger.PrivacyPolicyOpened();
        }

        private void OnSignInAndGetInstancesFailed(Ixrerio.Data.NetworkingModels.LoginState state) {
            DismissProgress();
            if (!NetworkConnectionState.Instance.IsNetworkConnectivityAvailable) {
                ShowErrorMessage(Shared.Res.RS.ERROR_NO_NETWORK);
                return;
            }

            if (Shared.Networking.Config.CertificatePinningValidator.CertificatePinningFailed) {
                ShowCertificatePinningFailedDialog();
                return;
            }

            switch (state) {
#if false // No version of LoginState holds the mobile server's CheckPassword step (015's IncorrectPassword is an error, reported below).
                case Ixrerio.Data.NetworkingModels.LoginState.CheckPassword:
                    _emailEditText?.HideError();
                    break;
#endif
                case Ixrerio.Data.NetworkingModels.LoginState.SoftwareUpdateNeeded:
                    HandleSoftwareUpdateNeeded();
                    break;
                case Ixrerio.Data.NetworkingModels.LoginState.NoInstanceFound:
                    HandleNoInstanceFound();
                    break;
                default:
                    ReportLoginProblem(state);
                    break;
            }
        }

        private void HandleSoftwareUpdateNeeded() {
            var updateNeededString = Shared.Res.RS.NEWER_VERSION_MSG;

            DialogGate.Instance.RegisterDialogMessage(updateNeededString);
            if (DialogGate.Instance.OKToDisplay(updateNeededString)) {
                var dialog = XactMessageDialogFragment.CreateDismissing(
                    Shared.Res.RS.NEWER_VERSION,
                    Shared.Res.RS.NEWER_VERSION_MSG,
                    Shared.Res.RS.OK,
                    "");
                dialog.OnPositiveButton = bundle => HandleUpdateConfirmed();
                DialogFragmentPresenter.ShowAllowingStateLoss(FragmentManager, UpdateRequiredDialogTag, dialog);
            }
        }

        private void HandleUpdateConfirmed() {
            var marketIntent = new Intent(Intent.ActionView);
            marketIntent.SetData(Android.Net.Uri.Parse($"market://details?id={Activity.PackageName}"));
            StartActivity(marketIntent);
        }

        private void HandleAccountExpired() {
            var dialog = XactMessageDialogFragment.CreateDismissing(
                Shared.Res.RS.ACCOUNT_EXPIRED,
                Shared.Res.RS.IF_YOU_HAVE_RECENTLY_RENEWED_YOUR_LICENSE,
                Shared.Res.RS.OK,
                "");
            DialogFragmentPresenter.ShowAllowingStateLoss(FragmentManager, MessageDialogTag, dialog);
            Shared.Logging.AnalyticsLogging.FeatureLogging.LoginLogger.AccountExpired();
        }

        private void HandleNoMobileLicense() {
            var dialog = XactMessageDialogFragment.CreateDismissing(
                Shared.Res.RS.MOBILE_LICENSE_REQUIRED,
                Shared.Res.RS.MOBILE_LICENSE_TO_PROCEED,
                Shared.Res.RS.LEARN_MORE,
                Shared.Res.RS.CANCEL);
            dialog.OnPositiveButton = bundle => ShowMobileLicenseExplanation();
            DialogFragmentPresenter.ShowAllowingStateLoss(FragmentManager, MessageDialogTag, dialog);
            Shared.Logging.AnalyticsLogging.FeatureLogging.LoginLogger.NoMobileLicense();
        }

        private void ShowMobileLicenseExplanation() {
            _loginWizardChildListener.ShowLoginHelp(LoginHelpFragment.HelpSection.MobileLicense);
        }

        private void HandleNoInstanceFound() {
            var dialog = XactMessageDialogFragment.CreateDismissing(
                Shared.Res.RS.INSTANCE_REQUIRED,
                Shared.Res.RS.ONLINE_INSTANCE_REQUIRED,
                Shared.Res.RS.LEARN_MORE,
                Shared.Res.RS.CANCEL);
            dialog.OnPositiveButton = bundle => ShowOnlineInstanceExplanation();
            DialogFragmentPresenter.ShowAllowingStateLoss(FragmentManager, OnlineInstanceRequiredDialogTag, dialog);
            Shared.Logging.AnalyticsLogging.FeatureLogging.LoginLogger.NoInstances();
        }

        private void ShowOnlineInstanceExplanation() {
            _loginWizardChildListener?.ShowLoginHelp(
                LoginHelpFragment.HelpSection.OnlineInstance);
        }

        #region View.IOnClickListener

        public void OnClick(View view) {
            switch (view.Id) {
                case Resource.Id.cancelBtn:
                    _loginWizardChildListener?.OnFinish(Shared.Models.LoginContext.Finish);
                    break;
                case Resource.Id.loginBtn:
                    OnNextClicked();
                    break;
            }
        }

        #endregion

        #region VelroFenEditTextEditorActionListner

        public void OnEditorAction(VelroFenEditText sender, ImeAction actionId) {
            switch (sender.GetId()) {
                case Resource.Id.urlEditText:
                    _emailEditText.RequestFocus();
                    break;
                case Resource.Id.emailAddress:
                    OnNextClicked();
                    break;
            }
        }

        public void OnClickEmailTitle(XactEditText view) {
            // Clicking on the email area is a way of revealing normal login
            if (view == _emailEditText) {
                _baseUrlSpinner.Visibility = ViewStates.Visible;
            }
        }
        #endregion

        #region VelroFenSpinnerListener
        public void OnItemSelected(XactSpinner view, string value, int position) {
            if (view == _baseUrlSpinner) {
                if (value == "Custom URL") {
                    _baseUrlEditText.Visibility = ViewStates.Visible;
                } else {
                    _baseUrlEditText.Text = value;
                    _baseUrlEditText.Visibility = ViewStates.Gone;
                    UpdateBaseUrl(value);
                    var authUrl = Shared.Util.MobileLoginUtil.DefaultAuthorityUrl;
                    UpdateIdentityUrl(authUrl);
                }
            }
        }

        public void OnDeselected(XactSpinner view) { }
        #endregion
        #region Properties

        private const string EmailKey = "Email";
        private const string BaseUrlEditTextKey = "BaseUrlEditText";
        private const string BaseUrlEditTextVisibilityKey = "BaseUrlEditTextVisibility";
        private const string BaseUrlSpinnerKey = "BaseUrlSpinner";
        private const string BaseUrlSpinnerVisibilityKey = "BaseUrlSpinnerVisibility";

        private const string UpdateRequiredDialogTag = "UpdateRequiredDialog";
        private const string ChangeInstancesMessageDialogTag = "ChangeInstancesMessageDialog";
        private const string ConfirmDeleteDialogTag = "ConfirmDeleteDialog";
        private const string HelpFileDownloadDialogTag = "HelpFileDownloadDialog";
        private const string SettingsPreventLoginDialogTag = "SettingsPreventLoginDialog";
        private const string ProgressDialogTag = "ProgressDialog";
        private const string MessageDialogTag = "MessageDialog";
        private const string IncompatibleBrowserDialogTag = "IncompatibleBrowserDialog";
        private const string OnlineInstanceRequiredDialogTag = "OnlineInstanceRequired";
        private const string PackageNameKey = "PackageName";

        private const int LoginRequestCode = 123;
        private const int LogoutRequestCode = 1234;

        private XactSpinner _baseUrlSpinner;

        private XactEditText _baseUrlEditText;

        private XactEditText _emailEditText;

        private TextView _agreementText;

        private TextView _loginBtn;

        private TextView _cancelBtn;

        private XactMessageDialogFragment _confirmDeleteDialog;

        private ILoginWizardChildListener _loginWizardChildListener;

        private XactMessageDialogFragment _confirmChangeInstanceDialog;

        private View _progressIndicator;

        private Preferences _prefs;

        private ViewModels.LoginViewModel _loginViewModel;

        #endregion
    }
}
