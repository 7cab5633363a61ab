/*
 * Drives a dialog that links the current user to a Fendanex ID, checked through an Xid web
 * service. SetShowOptions picks which fields and links are shown, and those same flags decide what
 * OnOkClicked validates and which of its two paths runs. On the email path the login is looked up
 * and, when RespawnDialog is set, a second presenter that shares the same model is raised to ask
 * for the password. Its OK is forwarded through this presenter's OkClicked. On the password path
 * the user is authorized, then two async user queries check for an existing link in the current
 * instance before OkClicked is raised and the window closes.
 */
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model.App;
using System;
using System.DirectoryServices.AccountManagement;
using System.Linq.Expressions;
using InstanceType = Core.Data.InstanceType;

namespace Ixrerio.MP.Proj.Presenter.App
{
    /// <summary>
    /// _model, SendWarning, OnChange and CloseWindow are not declared here, so they come from the
    /// PresenterDialog base.
    /// </summary>
    public class AssociateFendanexIdPresenter : PresenterDialog<AssociateFendanexIdModel>
    {
        /// <summary>
        /// Each constant is the change-notification name raised by the property with the same name,
        /// so renaming a property means renaming its constant too.
        /// </summary>
        private const string SHOW_FENDANEX_ID_LBL = "ShowFendanexIDLbl";
        private const string SHOW_FENDANEX_ID_LBL_AUTO_LOGIN = "ShowFendanexIDLblAutoLogin";
        private const string SHOW_PASSWORD_LBL = "ShowPasswordLbl";
        private const string SHOW_FENDANEX_ID = "ShowFendanexID";
        private const string SHOW_FENDANEX_ID_LINK_LABEL = "ShowFendanexIDLinkLabel";
        private const string SHOW_EMAIL = "ShowEmail";
        private const string SHOW_PASSWORD = "ShowPassword";
        private const string SHOW_PASSWORD_LINK_LABEL = "ShowPasswordLinkLabel";
        private const string SHOW_DO_NOT_KNOW_FENDANEX_ID = "ShowDoNotKnowFendanexID";

        /// <summary>
        /// Holds the presenter created on the email path so OkClickedFunction can detach from its
        /// OkClicked event.
        /// </summary>
        private AssociateFendanexIdPresenter _newPresenter;

        #region Public members
        /// <summary>
        /// When this is null, a successful email lookup does not open a second dialog and falls
        /// through to SendWarning(response.Message).
        /// </summary>
        public Action<AssociateFendanexIdPresenter> RespawnDialog;
        public RelayCommandBase OkCommand { get; private set; }
        public RelayCommandBase CancelCommand { get; private set; }
        public RelayCommandBase GetFendanexIdCommand { get; private set; }
        public RelayCommandBase ForgotPasswordCommand { get; private set; }
        public RelayCommandBase DoNotKnowXIDCommand { get; private set; }
        public event Action<AssociateFendanexIdModel, string> OkClicked;
        public event Action CancelClicked;
        #endregion Public members

        #region Constructor
        public AssociateFendanexIdPresenter(AssociateFendanexIdModel model)
            : base(model)
        {
            // OK takes a string parameter, so the view passes the password in as the command
            // argument rather than binding it to a property.
            OkCommand = new RelayCommand<string>(OnOkClicked);
            CancelCommand = new RelayCommand(OnCancelClicked);
            GetFendanexIdCommand = new RelayCommand(OnGetFendanexIdClicked);
            ForgotPasswordCommand = new RelayCommand(OnForgotPasswordClicked);
            DoNotKnowXIDCommand = new RelayCommand(OnDoNotKnowXIDClicked);
        }

        #endregion Constructor

        #region Overrides

        /// <summary>
        /// Sets nothing, so every Show flag stays false until SetShowOptions is called, and with
        /// all false OnOkClicked validates nothing and takes neither path.
        /// </summary>
        public override void Initialized()
        {
            return;
        }
        #endregion //Overrides

        #region Implementation
        /// <summary>
        /// Checks run in the order ID, email, password, each only if its field is shown, and the
        /// first failure warns and returns. The ID uses IsNullOrWhiteSpace but email and password
        /// use IsNullOrEmpty, so a whitespace-only email or password passes.
        /// </summary>
        private void OnOkClicked(string password)
        {
            if (ShowFendanexID && string.IsNullOrWhiteSpace(FendanexId))
            {
                SendWarning(RS.USER_INFORMATION_XID_EMPTY);
                return;
            }

            if (ShowEmail && string.IsNullOrEmpty(Email))
            {
                SendWarning(RS.USER_INFORMATION_EMAIL_EMPTY);
                return;
            }

            if (ShowPassword && string.IsNullOrEmpty(password))
            {
                SendWarning(Shared.Res.RS.PASSWORD_REQUIRED);
                return;
            }

            string url = Urls.Combine(Urls.GetURL(UrlEnum.Xid_WebServices), "/xid/external/doExtRequest");

            XidClient xidClient = new XidClient(url, Cultures.Current, false, false);

            // ShowEmail is tested first, so if both ShowEmail and ShowPassword are true only the
            // email lookup runs.
            if (ShowEmail)
            {
                UserLookupResponse response = xidClient.UserLookupByEmail(Email);

                if (response.Success)
                {
                    // Writing through the property stores the login in the shared model, which is
                    // where the respawned presenter reads FendanexId for AuthorizeUser.
                    FendanexId = response.User.Login;

                    if (RespawnDialog != null)
                    {

                        // The new presenter shares this presenter's model instance. Only ShowEmail
                        // and ShowPassword are set, so its other flags stay false, its OK checks
                        // only the password, and it takes the ShowPassword path.
                        _newPresenter = new AssociateFendanexIdPresenter(_model);
                        _newPresenter.ShowEmail = false;
                        _newPresenter.ShowPassword = true;
                        // Chains the second dialog's OK back to this presenter. The return skips
                        // the warning and leaves this window open until OkClickedFunction closes
                        // it.
                        _newPresenter.OkClicked += OkClickedFunction;

                        RespawnDialog(_newPresenter);
                        return;
                    }
                }

                SendWarning(response.Message);
            }
            else if (ShowPassword)
            {
                AuthorizeUserResponse response = xidClient.AuthorizeUser(FendanexId, password);

                if (response.Success)
                {
                    // determine if user already has fendanex ID associated to him
                    _model.Xm8State.CoreTables.User.GetByLoginAsync(_model.Xm8State.InstanceType,UserLoginTypeEnum.Xid,FendanexId,
                        (didRetrieveUsers, allUserRecs) =>
                        {
                            // Runs inside the first callback, so the Admin query starts only after
                            // the current-instance-type query returns, and its records are
                            // appended to the first result list.
                            _model.Xm8State.CoreTables.User.GetByLoginAsync(InstanceType.Admin, UserLoginTypeEnum.Xid,FendanexId,(didRetrieveUsers2, secondUserRecs) =>
                            {
                                foreach (var secondUserRec in secondUserRecs)
                                {
                                    allUserRecs.Add(secondUserRec);
                                }

                                foreach (var r in allUserRecs)
                                {
                                    // A record whose Instance equals the current one means the ID
                                    // is already linked here. The dialog then warns and stays
                                    // open, leaving Response and IsOkClicked unchanged.
                                    if (r.Instance == _model.Xm8State.Instance)
                                    {
                                        SendWarning(Core.Data.Res.RS.XID_ALREADY_EXISTS);
                                        // user already exist
                                        return;
                                    }
                                }

                                // Response and IsOkClicked are stored before OkClicked is raised
                                // so handlers can read them from the model they receive.
                                _model.Response = response;
                                _model.IsOkClicked = true;

                                SysAction.RunAction(OkClicked, _model, password);
                                CloseWindow();
                            });
                        }
                    );
                }
                else
                {
                     SendWarning(response.Message);
                }
            }
        }

        /// <summary>
        /// Runs when the respawned presenter's OK succeeds. It detaches first, re-raises this
        /// presenter's OkClicked with the same model and password, then closes this first window
        /// (the second has already closed itself).
        /// </summary>
        private void OkClickedFunction(AssociateFendanexIdModel model, string password)
        {
            _newPresenter.OkClicked -= OkClickedFunction;
            SysAction.RunAction(OkClicked, model, password);
            CloseWindow();
        }

        /// <summary>
        /// IsOkClicked is reset to false so anyone reading the model after the dialog sees a
        /// cancel, even if an earlier attempt had set it.
        /// </summary>
        private void OnCancelClicked()
        {
            _model.IsOkClicked = false;

            SysAction.RunAction(CancelClicked);
            CloseWindow();
        }

        /// <summary>
        /// Opens the account-creation page. For CompanyTypeEnum.Hired3 it appends the current
        /// Windows account's email when there is one, so a base URL U becomes U?e=name@host.
        /// </summary>
        private void OnGetFendanexIdClicked()
        {
            string url = Urls.GetURL(UrlEnum.Xid_Account_Creation, UrlPrefixEnum.WWW);
            if (_model.Xm8State.CompanyType == CompanyTypeEnum.Hired3)
            {
                string email = UserPrincipal.Current.EmailAddress;
                if (!string.IsNullOrWhiteSpace(email))
                    url = url + "?e=" + email;
            }
            string UriLaunched;
            bool urlLaunchResult = Core.Sys.App.LaunchAppForFile(url, out UriLaunched);
        }

        private void OnForgotPasswordClicked()
        {
            // Opens the recovery page, and the launch result is not used.
            string url = Urls.GetURL(UrlEnum.Xid_Recovery, UrlPrefixEnum.WWW);
            bool urlLaunchResult = Core.Sys.App.LaunchAppForFile(url, out _);
        }

        #endregion Impelementation
        #region Properties
        /// <summary>
        /// FendanexId and Email hold no state of their own. They read and write the model and raise
        /// a change for every set, while the flag properties below raise only when the value
        /// actually changes.
        /// </summary>
        public string FendanexId
        {
            get
            {
                return _model.FendanexId;
            }
            set
            {
                _model.FendanexId = value;
                OnChange(() => FendanexId);
            }
        }
        public string Email
        {
            get
            {
                return _model.Email;
            }
            set
            {
                _model.Email = value;
                OnChange(() => Email);
            }
        }

        private bool _showFendanexIDLbl;
        public bool ShowFendanexIDLbl
        {
            get { return _showFendanexIDLbl; }
            set
            {
                if (value != _showFendanexIDLbl)
                {
                    _showFendanexIDLbl = value;
                    OnChange(SHOW_FENDANEX_ID_LBL);
                }
            }
        }

        private bool _showFendanexIDLblAutoLogin;
        public bool ShowFendanexIDLblAutoLogin
        {
            get { return _showFendanexIDLblAutoLogin; }
            set
            {
                if (value != _showFendanexIDLblAutoLogin)
                {
                    _showFendanexIDLblAutoLogin = value;
                    OnChange(SHOW_FENDANEX_ID_LBL_AUTO_LOGIN);
                }
            }
        }

        private bool _showPasswordLbl;
        public bool ShowPasswordLbl
        {
            get { return _showPasswordLbl; }
            set
            {
                if (value != _showPasswordLbl)
                {
                    _showPasswordLbl = value;
                    OnChange(SHOW_PASSWORD_LBL);
                }
            }
        }

        private bool _showFendanexID;
        public bool ShowFendanexID
        {
            get { return _showFendanexID; }
            set
            {
                if (value != _showFendanexID)
                {
                    _showFendanexID = value;
                    OnChange(SHOW_FENDANEX_ID);
                }
            }
        }

        private bool _showFendanexIDLinkLabel;
        public bool ShowFendanexIDLinkLabel
        {
            get { return _showFendanexIDLinkLabel; }
            set
            {
                if (value != _showFendanexIDLinkLabel)
                {
                    _showFendanexIDLinkLabel = value;
                    OnChange(SHOW_FENDANEX_ID_LINK_LABEL);
                }
            }
        }

        private bool _showEmail;
        public bool ShowEmail
        {
            get { return _showEmail; }
            set
            {
                if (value != _showEmail)
                {
                    _showEmail = value;
                    OnChange(SHOW_EMAIL);
                }
            }
        }

        private bool _showPassword;
        public bool ShowPassword
        {
            get { return _showPassword; }
            set
            {
                if (value != _showPassword)
                {
                    _showPassword = value;
                    OnChange(SHOW_PASSWORD);
                }
            }
        }

        private bool _showPasswordLinkLabel;
        public bool ShowPasswordLinkLabel
        {
            get { return _showPasswordLinkLabel; }
            set
            {
                if (value != _showPasswordLinkLabel)
                {
                    _showPasswordLinkLabel = value;
                    OnChange(SHOW_PASSWORD_LINK_LABEL);
                }
            }
        }

        private bool _showDoNotKnowFendanexID;
        public bool ShowDoNotKnowFendanexID
        {
            get { return _showDoNotKnowFendanexID; }
            set
            {
                if (value != _showDoNotKnowFendanexID)
                {
                    _showDoNotKnowFendanexID = value;
                    OnChange(SHOW_DO_NOT_KNOW_FENDANEX_ID);
                }
            }
        }
        public string Code { get; set; }

        private void OnDoNotKnowXIDClicked()
        {
            // Nothing is launched when no helper is configured for this URL key.
            UrlHelper urlHelper = Urls.GetUrlHelper(UrlEnum.FendanexIdDontKnowURL);
            if (urlHelper != null)
            {
                string url = urlHelper.ToString();
                string UriLaunched;
                bool urlLaunchResult = Core.Sys.App.LaunchAppForFile(url, out UriLaunched);
            }
        }


        /// <summary>
        /// Chooses one of four layouts. Without auto-login it shows ID and password with both
        /// links, and isDesktop is ignored. With auto-login on desktop it shows ID and password
        /// with the auto-login label and the don't-know link. With auto-login off desktop, the
        /// first window shows email only and the next shows password only. For example,
        /// SetShowOptions(false, true) gives the email-only step, whose OK runs the lookup.
        /// </summary>
        public void SetShowOptions(bool isDesktop, bool IsAutoLogin, bool isFirstWindow = true)
        {
            if (!IsAutoLogin)
            {
                ShowFendanexIDLbl = true;
                ShowFendanexIDLblAutoLogin = false;
                ShowPasswordLbl = false;
                ShowFendanexID = true;
                ShowFendanexIDLinkLabel = true;
                ShowEmail = false;
                ShowPassword = true;
                ShowPasswordLinkLabel = true;
                ShowDoNotKnowFendanexID = false;
            }
            else
            {
                if (isDesktop)
                {
                    ShowFendanexIDLbl = false;
                    ShowFendanexIDLblAutoLogin = true;
                    ShowPasswordLbl = false;
                    ShowFendanexID = true;
                    ShowFendanexIDLinkLabel = false;
                    ShowEmail = false;
                    ShowPassword = true;
                    ShowPasswordLinkLabel = false;
                    ShowDoNotKnowFendanexID = true;
                }
                else
                {
                    if (isFirstWindow)
                    {
                        ShowFendanexIDLbl = false;
                        ShowFendanexIDLblAutoLogin = false;
                        ShowPasswordLbl = false;
                        ShowFendanexID = false;
                        ShowFendanexIDLinkLabel = false;
                        ShowEmail = true;
                        ShowPassword = false;
                        ShowPasswordLinkLabel = false;
                        ShowDoNotKnowFendanexID = false;
                    }
                    else
                    {
                        // ID is hidden here, so OnOkClicked skips the ID check and authorizes with
                        // whatever FendanexId the model already holds.
                        ShowFendanexIDLbl = false;
                        ShowFendanexIDLblAutoLogin = false;
                        ShowPasswordLbl = true;
                        ShowFendanexID = false;
                        ShowFendanexIDLinkLabel = false;
                        ShowEmail = false;
                        ShowPassword = true;
                        ShowPasswordLinkLabel = true;
                        ShowDoNotKnowFendanexID = false;
                    }
                }
            }
        }

        /// <summary>
        /// Only fills Email when the email field is shown, so it has effect only after
        /// SetShowOptions has chosen the email layout.
        /// </summary>
        public void SetDefaultEmail()
        {
            if (ShowEmail)
                Email = UserPrincipal.Current.EmailAddress;
        }
        #endregion Properties
    }
}
