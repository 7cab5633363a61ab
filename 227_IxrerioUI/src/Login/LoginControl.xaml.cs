/*
 * Drives the login form: on first load it focuses the user-id box if it is empty, and Initialize
 * hooks login completion so that a failed login refocuses that box. Clicking Next logs an
 * analytics event and then validates the user id and the URL in turn, resetting the presenter's
 * XidValid and UrlValid flags before each refresh and reading them afterwards. If either check
 * fails, the offending box is focused and DialogResult is set to Error; otherwise the presenter
 * continues the login. In data-migration mode a replacement brush resource is added to the
 * control.
 */
namespace Ixrerio.UI.Login
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using MP.Proj.Model;
    using MP.Proj.Presenter.Login;
    using Core.Sys;
    using Core.Analytics.Windows.AnalyticsLogging.FeatureLogging;

    /// <summary>
    /// Interaction logic for LoginControl.xaml
    /// </summary>
    public partial class LoginControl : LoginControlWrapper
    {
        public LoginControl()
        {
            InitializeComponent();

            Loaded += LoginControl_Loaded;
        }

        private void LoginControl_Loaded(object sender, RoutedEventArgs e)
        {
            //  Focus on the user id control, unless there is a value there already.

            if (string.IsNullOrEmpty(Presenter.XidLogin)) 
                _xidLogin.Focus();

            // Unsubscribing means the focus logic runs only on the first Loaded event, since WPF
            // can raise Loaded again when the control is re-added to the visual tree.
            Loaded -= LoginControl_Loaded;
        }

        /// <summary>
        /// Internal Initialize
        /// </summary>
        /// <param name="presenter"></param>
        internal override void Initialize(LoginControlPresenter presenter)
        {
            base.Initialize(presenter);

            //NOTE: This is not a constant resource as the data is used during refresh
            if (LoginPresenter.IsDataMigMode)
            {
                // A resource added here under this key overrides any inherited brush with the same
                // key for this control's subtree.
                Resources.Add("PrimaryHueDarkBrush", GetTricklerBrush());
            }

            //  Hook the login complete action so we can do refocusing of the user id control.

            Presenter.OnLoginComplete += LoginCompleted;
        }

        public override void CleanUpControl()
        {
            base.CleanUpControl();
            // Assigning null removes every handler attached to OnLoginComplete, not only
            // LoginCompleted.
            if (Presenter != null)
                Presenter.OnLoginComplete = null;
        }

        /// <summary>
        /// Empty input passes with no error; only non-empty text that Presenter.ValidateUserId
        /// rejects fails. For example, "" returns true, while text the presenter rejects returns
        /// false with the valid-email message. isWarning stays false.
        /// </summary>
        private bool CheckUser(
            string stringToCheck,
            out string errorText,
            out bool isWarning)
        {
            errorText = "";
            isWarning = false;
            if (string.IsNullOrEmpty(stringToCheck))
            {
                return true;
            }
            if (!Presenter.ValidateUserId(stringToCheck))
            {
                errorText = Ixrerio.Data.Res.RS.ENTER_VALID_EMAIL;
                return false;
            }
            return true;
        }

        private bool CheckUrl(
            string stringToCheck,
            out string errorText,
            out bool isWarning)
        {
            errorText = "";
            isWarning = false;
            if (string.IsNullOrEmpty(stringToCheck))
            {
                Presenter.UrlValid = false;
                errorText = Ixrerio.Data.Res.RS.ECS_ERR_INVALID_URL;
                return false;
            }
            Uri uri;
            if (!Uri.TryCreate(stringToCheck, UriKind.Absolute, out uri))
            {
                Presenter.UrlValid = false;
                errorText = Ixrerio.Data.Res.RS.ECS_ERR_INVALID_URL;
                return false;
            }
            else
            {
                Presenter.UrlValid = true;
                return true;
            }
        }

        internal void FocusUserId(
            bool selectAll)
        {
            _xidLogin.Focus();
            // Selecting all text lets the user overwrite a rejected id by typing.
            if (selectAll)
                _xidLogin.SelectAll();
        }

        /// <summary>
        /// Logs the click and submits the login
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NextClick(object sender, EventArgs e)
        {
            var log = LoginAnalyticsLogger.Instance;

            log.LogEvent(LoginAnalyticsHelper.GetNavPage(LoginViewState.Login), 
                Core.Analytics.Windows.AnalyticsString.Login.LoginDescription.NextClicked);
            
            SubmitSsoLogin();
        }

        private void LoginCompleted(bool result)
        {
            // Only a failed login refocuses the box, with its text selected.
            if(!result)
                FocusUserId(true);
        }
        private void SubmitSsoLogin()
        {
            // Both flags are reset before the refresh, and XidValid is read right after it, so a
            // false value left over from an earlier attempt cannot block this one.
            Presenter.XidValid = true;
            Presenter.LoginResultText = "";
            _xidLogin.RefreshValidation(true);

            if (!Presenter.XidValid)
            {
                _xidLogin.Focus();
                Presenter.DialogResult = LoginResult.Error;
            }
            else
            {
                Presenter.UrlValid = true;
                _url.RefreshValidation();
                // In reauth mode an invalid URL is ignored and login continues.
                if (!LoginSubPresenter.IsReauthMode && !Presenter.UrlValid)
                {
                    //  Put the focus in the URL box if there is a problem.
                    _url.Focus();
                    Presenter.DialogResult = LoginResult.Error;
                }
                else
                    Presenter.ContinueLoginAfterValidation(); 
            }
        }
    }

    public class LoginControlWrapper : LoginSubView<LoginControlPresenter>, IHeaderedView {}
}
