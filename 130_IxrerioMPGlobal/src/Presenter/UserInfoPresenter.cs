/*
 * Drives the add or edit user dialog: its properties wrap a UserInfoModel, raise change
 * notifications and record field errors, while commands handle OK, Cancel, help, security-group
 * selection and password change. OK checks the chosen security groups, may fill login details from
 * a lookup result, validates fields, then runs a chain of async lookups that each either record a
 * duplicate error or hand the same completion callback to the next, ending in the model's save.
 * The completion callback closes the dialog on success or shows an error. Close unhooks the
 * collection and picker handlers attached while the dialog was open.
 */
using EmailFormatting = Core.Data.EmailFormatting;
using InstanceType = Core.Data.InstanceType;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Security;
using System.Windows;
using System.Windows.Input;
using Core.Data;
using Core.Interface.ITables;
using static Core.MP.Model.MessageBoxModel;
using static Core.MP.Model.SmartListModel;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.ContentsScope;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Model.SecurityGroups;
using Ixrerio.MP.Global.Presenter.SecurityGroups;
using Ixrerio.MP.Global.ViewModel;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.Global.Presenter {
   /// <summary>
   /// Presenter for the add/edit user dialog. OK runs a chain of async checks before saving:
   /// security groups exist, then (online, add only) email is unique, then the Fendanex login, then
   /// the user code, then the alternate login. Each step either records an error and stops or calls
   /// the next one.
   /// </summary>
   public class UserInfoPresenter : PresenterDialog<UserInfoModel> {
      /// <summary>
      /// Property names passed to OnChange and SetErrors, so each must match the bound property
      /// name exactly for the view to see the change or the field error.
      /// </summary>
      private const string ALTERNATENAME_PROP_NAME = "AlternateName";
      private const string EMAIL_PROP_NAME = "Email";
      private const string ENABLE_OK_BUTTON = "EnableOkButton";
      private const string IS_GENERATED_EMAIL_ENABLED = "IsGenerateEmailEnabled";
      private const string SEND_EMAIL = "SendEmail";
      private const string USERID_PROP_NAME = "UserID";
      private const string USERNAME_PROP_NAME = "UserName";
      private const string XID_LOGIN_PROP_NAME = "XidLogin";
      private const string PHONE_PROP_NAME = "Phone";
      private const string ERRORMESSAGE_PROP_NAME = "ErrorMessage";
      private const string USERTITLE_PROP_NAME = "UserTitle";

      /// <summary>
      /// Created on first read of ContentsScopeViewModel, so it stays null if that property is
      /// never read; Close only cleans it up when it exists.
      /// </summary>
      private ContentsScopeRegistrationViewModel _contentsScopeViewModel;
      private readonly string _emailAddressLbl;
      private bool _enableOkButton;
      private string _errorMessage;
      private readonly string _generateEmailLbl;
      private bool _isGenerateEmailEnabled;
      private bool _sendEmail;
      private bool _isBusy;
      private readonly string _nameLbl;
      /// <summary>
      /// Set to false in the constructor; add-mode email checks, OK button rules and field
      /// visibility all branch on it.
      /// </summary>
      private readonly bool _online;
      private readonly string _phoneNumberLbl;
      private readonly string _securityGroupsLbl;
      /// <summary>
      /// Kept after the picker opens so Close can remove the WindowClosedEvent handler attached to
      /// it.
      /// </summary>
      private SecurityGroupSLPresenter _sgPresenter;
      private readonly string _ssoUsernameLbl;
      /// <summary>
      /// Copied from the model's IsSolveLio; ShowSSOUsername needs it to show the alternate login
      /// field.
      /// </summary>
      private readonly bool _solveLio;
      private readonly string _temporaryPasswordLbl;
      private readonly string _jalterelIDLbl;
      private readonly string _fendanexIDLbl;
      private string _cancelStr;
      private ICommand _cancelCmd;
      private ICommand _okCmd;


      /// <summary>
      /// The view supplies these handlers; some are raised through SysAction.RunAction and
      /// ViewLoaded calls ShowWarning directly.
      /// </summary>
      public event Action<string> ShowWarning;
      public event Action<string, MessageBoxDialogClosed> ShowYesNoCancel;
      public event Action FocusSecurityGroup;
      public event Action<SecurityGroupSLPresenter> ShowSecurityGroupSL;


      private void AddErrorMessage(string error) {
         // Errors pile up one per line: from empty, adding "A" gives "A", then adding "B" gives
         // "A\nB".
         _errorMessage = string.IsNullOrEmpty(_errorMessage) ? error : string.Format("{0}\n{1}", _errorMessage, error);
         OnChange(ERRORMESSAGE_PROP_NAME);
      }

      private void BeginSaveAfterChecks(Action<bool> onComplete) {
         IsBusy = true;
         // The onComplete passed down the whole check chain is handed to the model, which reports
         // whether the save worked.
         _model.SaveFieldsToUserRecord(onComplete);
         IsBusy = false;
      }


      private void CancelCommandHandler() {
         Close(false);
      }

      private void CheckAltLogin(Action<bool> onComplete) {
         // In add mode the existing value stays empty, so any non-empty alternate name is looked
         // up.
         string existingAltLogin = string.Empty;
         if (_model.IsEdit) {
            existingAltLogin = _model.UserRecord.AlternateLogin;
         }
         // The comparison ignores case, so editing "jdoe" to "JDOE" counts as unchanged and goes
         // straight to saving without a lookup.
         if (string.Compare(existingAltLogin, _model.AlternateName, StringComparison.InvariantCultureIgnoreCase) != 0) {
            _model.State.CoreTables.User.LoginExistsAsync(_model.State.InstanceType, UserLoginTypeEnum.Alternate, _model.AlternateName, exists => {
               if (exists) {
                  // A duplicate stops the chain without calling onComplete, so IsBusy is cleared
                  // here instead of by the save callback.
                  IsBusy = false;
                  // The error goes on the field when the field is shown, otherwise into the
                  // dialog-wide ErrorMessage so it is still visible.
                  if (ShowSSOUsername == Visibility.Visible) {
                     SetErrors(ALTERNATENAME_PROP_NAME, new List<string>(new[] { RS.USER_INFORMATION_ALTERNATE_LOGIN_ALREADY_EXISTS }));
                     OnChange(ALTERNATENAME_PROP_NAME);
                  } else {
                     AddErrorMessage(RS.USER_INFORMATION_ALTERNATE_LOGIN_ALREADY_EXISTS);
                  }
               } else {
                  // Last check passed; saving begins.
                  BeginSaveAfterChecks(onComplete);
               }
            });
         } else {
            BeginSaveAfterChecks(onComplete);
         }
      }

      private void CheckCode(Action<bool> onComplete) {
         string existingUserID = string.Empty;
         if (_model.IsEdit) {
            existingUserID = _model.UserRecord.Code;
         }
         // An unchanged code skips the lookup and moves on to the alternate-login check.
         if (string.Compare(existingUserID, _model.UserID, StringComparison.InvariantCultureIgnoreCase) != 0) {
            // When online and adding, the code lookup and the alternate-login check are both
            // skipped and saving starts directly.
            if (_online && !IsEdit) {
               BeginSaveAfterChecks(onComplete);
               return;
            }

            _model.State.CoreTables.User.ExistsAsync(_model.UserID, exists => {
               if (exists) {
                  IsBusy = false;
                  if (ShowJalterelID == Visibility.Visible) {
                     SetErrors(USERID_PROP_NAME, new List<string>(new[] { RS.USER_INFORMATION_CODE_ALREADY_EXISTS }));
                     OnChange(USERID_PROP_NAME);
                  } else {
                     AddErrorMessage(RS.USER_INFORMATION_CODE_ALREADY_EXISTS);
                  }
                  // Unlike the other duplicate branches, this one reports failure, so the caller's
                  // callback runs and shows the error while the dialog stays open.
                  onComplete(false);
               } else {
                  // Only the visible field carries errors, so an earlier duplicate error is
                  // cleared there once the code is free.
                  if (ShowJalterelID == Visibility.Visible) {
                     SetErrors(USERID_PROP_NAME, null);
                  }
                  CheckAltLogin(onComplete);
               }
            });
         } else {
            CheckAltLogin(onComplete);
         }
      }


      private void CheckFendanexId([NotNull] Action<bool> onComplete) {
         string existingFendanexId = string.Empty;
         if (_model.IsEdit) {
            existingFendanexId = _model.UserRecord.XidLogin;
         }
         // An empty login or one unchanged from the stored record (ignoring case) skips both
         // lookups.
         if (!string.IsNullOrEmpty(XidLogin) && string.Compare(existingFendanexId, XidLogin, StringComparison.InvariantCultureIgnoreCase) != 0) {
            // Two lookups are nested: first by the state's instance type, then across all instance
            // types, with the second result list appended to the first.
            _model.State.CoreTables.User.GetByLoginAsync(_model.State.InstanceType, UserLoginTypeEnum.Xid, XidLogin, (retrievedUsers, allUserRecs) => {
               _model.State.CoreTables.User.GetByLoginAsync(InstanceType.All, UserLoginTypeEnum.Xid, XidLogin, (retrievedUsers2, secondUserRecs) => {
                  foreach (UserRecord userRec in secondUserRecs) {
                     allUserRecs.Add(userRec);
                  }
                  foreach (UserRecord userRec in allUserRecs) {
                     // A record only counts as a duplicate when its Instance matches the current
                     // state's instance; matches in other instances are allowed.
                     if (userRec.Instance == _model.State.Instance) {
                        IsBusy = false;
                        if (ShowFendanexID == Visibility.Visible) {
                           SetErrors(XID_LOGIN_PROP_NAME, new List<string>(new[] { "Fendanex ID already exists" }));
                           OnChange(XID_LOGIN_PROP_NAME);
                        } else {
                           AddErrorMessage("Fendanex ID already exists");
                        }
                        // Returns without calling onComplete, so the dialog stays open with the
                        // error shown and IsBusy cleared above.
                        return;
                     }
                  }
                  // No match in either list, so the user code check comes next.
                  CheckCode(onComplete);
               });
            });
         } else {
            CheckCode(onComplete);
         }
      }


      private void ClearErrorMessage() {
         _errorMessage = string.Empty;
         OnChange(ERRORMESSAGE_PROP_NAME);
      }


      private void Close(bool dialogAccepted) {
         // Cleaned up only if ContentsScopeViewModel was ever read.
         if (_contentsScopeViewModel != null) {
            _contentsScopeViewModel.CleanUpMemory();
         }
         _model.DialogAccepted = dialogAccepted;
         ((INotifyCollectionChanged)_model.SecurityGroupsTranslated).CollectionChanged -= SecurityGroupsOnCollectionChanged;
         if (_sgPresenter != null) {
            _sgPresenter.WindowClosedEvent -= SecurityGroupClosed;
         }
         CloseWindow();
      }

      private static bool FindRecord(string email, IEnumerable<UserRecord> recs, int instance) {
         bool found = false;
         // Returns true on the first record whose email matches, ignoring case under the current
         // culture, and whose Instance equals the given one; an empty sequence gives false.
         foreach (UserRecord rec in recs) {
            if (string.Compare(rec.Email, email, StringComparison.CurrentCultureIgnoreCase) == 0) {
               if (rec.Instance == instance) {
                  found = true;
                  break;
               }
            }
         }
         return found;
      }

      private void XIDExists([NotNull] Action<bool, UserLookupResponse> OnComplete) {
         // Reports the lookup as not completed with a null response, so the caller's else branch
         // runs.
         OnComplete(false, null);
      }

      /// <summary>
      /// Both branches close the dialog as accepted on success. On failure the error is shown and the
      /// dialog stays open. IsBusy is cleared afterwards.
      /// </summary>
      private void SaveModelAndEmail() {
         SaveModel(success => {
            if (SendEmail) {
               if (success) {
                  Close(true);
               } else {
                  ShowError("The user you attempted to add did not have valid credentials:\n" + Error);
               }
            } else {
               if (success) {
                  Close(true);
               } else {
                  ShowError("The user you attempted to add did not have valid credentials:\n" + Error);
               }
            }
            IsBusy = false;
         });
      }

      /// <summary>
      /// Entry point of the OK chain; ErrorMessage is cleared first so messages from an earlier
      /// attempt don't pile up with new ones.
      /// </summary>
      private void OkCommandHandler() {
         IsBusy = true;
         ClearErrorMessage();
         // Checks every selected security group code against the application's roles, with "--"
         // passed the same way as in SecurityGroupSLCommandHandler.
         _model.State.CoreTables.Role.AllExistsAsync(_model.State.Application, "--", _model.SecurityGroups.ToArray(), (allExist, notExistList) => {
            if (allExist) {
               // Lookup runs when online and either adding, or editing with SendEmail on and no
               // Fendanex login yet; offline, saving starts directly.
               if (_online && (!IsEdit || (SendEmail && string.IsNullOrWhiteSpace(XidLogin)))) {
                  XIDExists((operationCompleted, userLookupResponse) => {
                     // The && keeps the response from being read when the lookup reports not
                     // completed, since its response may then be null.
                     if (operationCompleted && userLookupResponse.Success) {
                        XidUser user = userLookupResponse.User;
                        Xid = user.Xid;
                        XidLogin = user.Login;
                        // The name is replaced only when both parts are present, e.g. "Ana" and
                        // "Ruiz" give "Ana Ruiz"; one missing part keeps the typed name.
                        if (!string.IsNullOrEmpty(user.FirstName) && !string.IsNullOrEmpty(user.LastName)) {
                           UserName = string.Format("{0} {1}", user.FirstName, user.LastName);
                        }
                        if (!string.IsNullOrEmpty(user.Phone)) {
                           Phone = user.Phone;
                        }
                        SaveModelAndEmail();
                     } else {
                        SaveModelAndEmail();
                     }

                  });
               } else {
                  SaveModelAndEmail();
               }
            }

            // Runs whether or not the groups all exist, after any save chain has been started;
            // only the first missing group is named in the warning.
            if (notExistList.Length > 0) {
               SysAction.RunAction(ShowWarning, Core.Data.Res.RS.SECURITY_GROUP_NOT_FOUND_(notExistList[0]));
            }
            SysAction.RunAction(FocusSecurityGroup);
            // When groups are missing no save chain runs, so IsBusy is cleared here; otherwise the
            // save callback or a failing check clears it.
            if (!allExist) {
               IsBusy = false;
            }
         });
      }

      private void OnChangePassword() {
         // Builds the password-change URL and hands it to the system to open.
         string url = Urls.GetURL(UrlEnum.ChangeXm8Password, UrlPrefixEnum.Content);
         string appPath;
         App.LaunchAppForFile(url, out appPath);
      }

      private void SaveModel([NotNull] Action<bool> onComplete) {
         // Failed validation reports failure at once, before any remote lookup, so the caller
         // shows the error and keeps the dialog open.
         if (!Validate()) {
            OnChange(string.Empty);
            onComplete(false);
            return;
         }

         IsBusy = true;

         // Email uniqueness is only checked when online and adding, since the email field is only
         // shown and enabled then.
         if (_online && !IsEdit) {
            _model.State.CoreTables.User.GetByLoginAsync(_model.State.InstanceType, UserLoginTypeEnum.Email, Email, (success, recs) => {
               if (success) {
                  // Matches are limited to the current instance, so the same email in another
                  // instance does not block the add.
                  bool found = FindRecord(Email, recs, _model.State.Instance);
                  if (found) {
                     List<string> errList = new List<string>();
                     if (ShowEmailAddress == Visibility.Visible) {
                        errList.Add(RS.USER_INFORMATION_EMAIL_ALREADY_EXISTS);
                        SetErrors(EMAIL_PROP_NAME, errList);
                     } else {
                        AddErrorMessage(RS.USER_INFORMATION_EMAIL_ALREADY_EXISTS);
                     }

                     // Reports failure so the caller's callback shows the error and clears IsBusy.
                     onComplete(false);
                  } else {
                     CheckFendanexId(onComplete);
                  }
               } else {
                  // The failure goes into ErrorMessage and the chain stops here without calling
                  // onComplete.
                  AddErrorMessage("Remote call GetByLoginAsync failed.  Check internet connection");
               }
            });
         } else {
            CheckFendanexId(onComplete);
         }
      }

      private void SecurityGroupClosed(SecurityGroupSLModel sgSLModel) {
         // A cancelled picker leaves the current groups untouched.
         if (sgSLModel.DialogAccepted) {
            ObservableCollection<string> newCodes = _model.SecurityGroups;
            ObservableCollection<string> newDesc = _model.SecurityGroupsTranslated;
            // Codes and display names are rebuilt together in the same order, so index i in one
            // matches index i in the other; each change to the display list runs VerifyOKButton,
            // so the OK state follows the new selection.
            newCodes.Clear();
            newDesc.Clear();
            foreach (SecurityGroupRow sgRec in sgSLModel.SelectedSecurityGroups) {
               newCodes.Add(sgRec.Code);
               newDesc.Add(_model.State.Translator.SecurityGrpCodeToDisplay(sgRec.Code));
            }
         }
      }

      private void SecurityGroupsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs) {
         VerifyOKButton();
      }

      private void SecurityGroupSLCommandHandler() {
         IXm8State appInfo = _model.State;
         Ixrerio.Interface.ITables.Translator tr = appInfo.Translator;
         List<string> codes = new List<string>();
         // The picker takes codes, so the displayed names are translated back before opening it.
         foreach (string sgTranslated in _model.SecurityGroupsTranslated) {
            codes.Add(tr.SecurityGrpCodeFromDisplay(sgTranslated));
         }

         // The picker is read-only if the dialog locks security groups or the current user lacks
         // SecurityGroupAdmin; either one is enough.
         SLFlags flags = SLFlags.ShowCheckBoxes | SLFlags.AllowCancel;
         if (SecurityGroupsReadOnly) {
            flags |= SLFlags.SL_READ_ONLY;
         }
         if (!appInfo.IsAvailable(AvailableEnum.SecurityGroupAdmin)) {
            flags |= SLFlags.SL_READ_ONLY;
         }

         List<RolesSelectionItem> rolesDir = appInfo.CoreTables.Role.GetSelectionItems(_model.State.Application, new List<string> { "--" });
         ObservableCollection<RolesSelectionItem> observableDir = new ObservableCollection<RolesSelectionItem>(rolesDir);

         SecurityGroupSLModel sgSLModel = new SecurityGroupSLModel(appInfo, flags, codes, observableDir);

         _sgPresenter = new SecurityGroupSLPresenter(sgSLModel);
         // SecurityGroupClosed copies the result back when the picker closes; Close removes this
         // handler.
         _sgPresenter.WindowClosedEvent += SecurityGroupClosed;
         SysAction.RunAction<SecurityGroupSLPresenter>(ShowSecurityGroupSL, _sgPresenter);
      }

      private void SetStateOfFields() {
         // Defaults for a fully editable dialog; the checks below can only restrict them.
         ShowSecurityGroups = true;
         ShowOKButton = true;
         CancelButtonText = RS.CANCEL;
         if (_model.IsReadOnly) {
            NameReadOnly = true;
            AlternateNameReadOnly = true;
            TitleReadOnly = true;
            SecurityGroupsReadOnly = true;
            FendanexIdReadOnly = true;

            // In read-only mode OK stays only when editing one's own account, and Cancel becomes
            // Close.
            ShowOKButton = _model.IsEditingCurrentUserAccount;
            CancelButtonText = RS.CLOSE;
         }

         if (!_model.AllowSecurityGroupChanges) {
            SecurityGroupsReadOnly = true;
         }

         // The "SUPER" code hides the security groups section whatever the other settings.
         if ("SUPER" == _model.UserRecord.Code) {
            ShowSecurityGroups = false;
         }

         // The code can only be typed when adding; adding starts with SendEmail on, while editing
         // works out whether generate-email can be used.
         IsCodeEnabled = !_model.IsEdit;
         if (!_model.IsEdit) {
            SendEmail = true;
         } else {
            SetGenerateEmailEnabled();
         }
      }


      private static void ValidateEmail() {
      }

      private bool ValidateUserID() {
         List<string> errList = new List<string>();
         // Only emptiness decides the return value; a too-long code still returns true but its
         // error is recorded through SetErrors below.
         bool b = string.IsNullOrEmpty(UserID);

         if (b) {
            // With the field hidden the empty-code error goes to ErrorMessage, and errList stays
            // empty, so SetErrors clears the field's errors.
            if (ShowJalterelID == Visibility.Visible) {
               errList.Add(RS.USER_INFORMATION_CODE_EMPTY);
            } else {
               AddErrorMessage(RS.USER_INFORMATION_CODE_EMPTY);
            }
         } else {
            // Codes longer than 8 characters are flagged, e.g. "ABCDEFGHI" (9) gets the length
            // error.
            if (UserID.Length > 8) {
               errList.Add(Core.Data.Res.RS.CODE_ALREADY_EXCEEDS_MAXIMUM_LENGTH);
            }
         }
            
         // Always called, so a valid code clears errors left from an earlier value.
         SetErrors(USERID_PROP_NAME, errList);
         return !b;
      }

      private void SetGenerateEmailEnabled() {
         // A Fendanex login disables generate-email; otherwise it follows ShowGenerateEmail, which
         // also needs edit mode, so it is only enabled when editing a user without a login.
         if (XidLogin.Length > 0) {
            IsGenerateEmailEnabled = false;
         } else {
            IsGenerateEmailEnabled = ShowGenerateEmail == Visibility.Visible;
         }
      }

      private bool ValidateFendanexID() {
         List<string> errList = new List<string>();
         // An empty login is allowed; a non-empty one must pass the email format check.
         if (!string.IsNullOrEmpty(XidLogin)) {
            if (!EmailFormatting.ValidateEmail(XidLogin)) {
               errList.Add(FendanexIDLbl + " is not an email address");
            }
         }

         // Always replaces the field's errors, so fixing the value removes the old message.
         SetErrors(XID_LOGIN_PROP_NAME, errList);
         return errList.Count == 0;
      }

      private void VerifyOKButton() {
         // Editing only needs at least one security group.
         if (IsEdit) {
            EnableOkButton = SecurityGroupsTranslated.Count > 0;
         } else {
            // Adding needs a code and a group, plus an email when online or a non-empty password
            // when offline; e.g. offline with code "JD", one group and an empty password leaves OK
            // disabled.
            bool minimalRequirements = !string.IsNullOrEmpty(_model.UserID) && SecurityGroupsTranslated.Count > 0;
            if (_online) {
               EnableOkButton = minimalRequirements && !string.IsNullOrEmpty(_model.Email);
            } else {
               EnableOkButton = minimalRequirements && _model.EncryptedPassword.Length > 0;
            }
         }
      }
      #region Public members

      public UserInfoPresenter([NotNull] UserInfoModel model)
         : base(model) {
         // Commands are created before SetStateOfFields so they exist whatever state the fields
         // end up in.
         CommandOk = new RelayCommand(OkCommandHandler);
         CommandCancel = new RelayCommand(CancelCommandHandler);
         CommandHelp = new RelayCommand(ShowHelp);
         SecuritySLCommand = new RelayCommand(SecurityGroupSLCommandHandler);
         ChangePasswordCommand = new RelayCommand(OnChangePassword);

         _online = false;
         _solveLio = _model.IsSolveLio;

         // Runs after _online and _solveLio are set, because the visibility properties it reads
         // depend on them.
         SetStateOfFields();

         // Every change to the displayed groups re-runs VerifyOKButton; Close removes this
         // handler.
         _model.SecurityGroupsTranslated.CollectionChanged += SecurityGroupsOnCollectionChanged;

         // Put Static Strings here.
         _emailAddressLbl = RS.IXRERIO_EMAIL_ADDRESS;
         _generateEmailLbl = RS.IXRERIO_GENERATE_EMAIL;
         _nameLbl = RS.IXRERIO_NAME;
         _phoneNumberLbl = RS.IXRERIO_PHONE_NUMBER;
         _securityGroupsLbl = RS.USER_INFORMATION_LABEL_SECURITY_GROUPS;
         _ssoUsernameLbl = RS.IXRERIO_SSO_USERNAME;
         _temporaryPasswordLbl = RS.IXRERIO_TEMPORARY_PASSWORD;
         _jalterelIDLbl = RS.XS_USER + ":";
         _fendanexIDLbl = RS.IXRERIO_FENDANEX_ID;

         // Starts ErrorMessage as an empty string rather than null.
         ClearErrorMessage();
      }

      public override void Initialized() {
         // Passes the four events the view must supply to TestEventList.
         TestEventList(ShowWarning, ShowYesNoCancel, FocusSecurityGroup, ShowSecurityGroupSL);
      }

      public virtual bool Validate() {
         // The return values of the checks below are not used; the result comes only from
         // HasErrors after they have set their field errors.
         if (_online) {
            ValidateEmail();
         }
         ValidateFendanexID();
         ValidateUserID();

         return !HasErrors;
      }

      public void ViewLoaded() {
         // One warning is raised for each group the model flagged as invalid, then the OK button
         // state is worked out for the first time.
         int startCount = _model.InvalidSecurityGroups.Count;
         if (startCount > 0) {
            IList<string> inv = _model.InvalidSecurityGroups;
            for (int i = 0; i < startCount; i++) {
               ShowWarning(RS.SECURITY_GROUP_NOT_VALID(inv[i]));
            }
         }
         VerifyOKButton();
      }

      #endregion

      #region Presenter Interface Members

      [NotNull]
      public ObservableCollection<string> AllSecurityGroups {
         get {
            return _model.AllSecurityGroups;
         }
      }

      [NotNull]
      public ObservableCollection<string> AllSecurityGroupsTranslated {
         get {
            return _model.AllSecurityGroupsTranslated;
         }
      }

      public string AlternateName {
         get {
            return _model.AlternateName;
         }

         set {
            _model.AlternateName = value;
            // Typing a new value clears any duplicate-login error left from the last OK.
            SetErrors(ALTERNATENAME_PROP_NAME, null);
            OnChange(ALTERNATENAME_PROP_NAME);
         }
      }

      public bool AlternateNameReadOnly {
         get;
         private set;
      }

      [NotNull]
      public string CancelButtonText {
         get {
            return _cancelStr;
         }
         private set {
            _cancelStr = value;
         }
      }

      [NotNull]
      public RelayCommandBase ChangePasswordCommand {
         get;
         private set;
      }

      [NotNull]
      public ICommand CommandCancel {
         get {
            return _cancelCmd;
         }
         private set {
            _cancelCmd = value;
         }
      }

      [NotNull]
      public ICommand CommandHelp {
         get;
         private set;
      }

      [NotNull]
      public ICommand CommandOk {
         get {
            return _okCmd;
         }
         private set {
            _okCmd = value;
         }
      }

      public ContentsScopeRegistrationViewModel ContentsScopeViewModel {
         get {
            // Email and code are captured when first read; later edits to them do not reach the
            // created view model.
            return _contentsScopeViewModel ?? (_contentsScopeViewModel = new ContentsScopeRegistrationViewModel(_model.State) {
               RegisterEmail = Email,
               UserCode = UserID
            });
         }
      }

      public bool EnableUserID {
         get {
            // Online, the code can only be entered when adding; offline it is always enabled.
            if (_online) {
               return !IsEdit;
            }
            return true;
         }
      }

      public string Email {
         get {
            return _model.Email;
         }
         set {
            _model.Email = value;
            // Each email edit re-runs VerifyOKButton, since adding online needs a non-empty email.
            ValidateEmail();
            VerifyOKButton();
            OnChange(EMAIL_PROP_NAME);
         }
      }

      public string EmailAddressLbl {
         get {
            return _emailAddressLbl;
         }
      }

      public bool EnableEmail {
         get {
            return !IsEdit;
         }
      }

      public bool EnableOkButton {
         get {
            return _enableOkButton;
         }
         set {
            // Notifies only on a real change, so repeated VerifyOKButton calls don't flood the
            // view.
            if (value != _enableOkButton) {
               _enableOkButton = value;
               OnChange(ENABLE_OK_BUTTON);
            }
         }
      }

      public string ErrorMessage {
         get {
            return _errorMessage;
         }
      }

      public string GenerateEmailLbl {
         get {
            return _generateEmailLbl;
         }
      }

      public bool IsCodeEnabled {
         get;
         private set;
      }

      public bool IsBusy {
         get {
            return _isBusy;
         }

         set {
            // Notifies on every set, even when the value is unchanged.
            _isBusy = value;
            OnChange("IsBusy");
         }
      }

      public bool IsContentsScopeVisible {
         get {
            // Shown only when editing, the current state's code equals this user's code or the
            // state allows UserAuthAdminList, and contents scope is available.
            bool isSameCode = (_model.State.UserCode == UserID) || _model.State.IsAvailable(AvailableEnum.UserAuthAdminList);

            return _model.IsEdit && isSameCode && ContentsScopeUtil.IsContentsScopeAvailable(_model.State);
         }
      }

      public bool IsEdit {
         get {
            return _model.IsEdit;
         }
      }

      public bool IsOnline {
         get {
            return _online;
         }
      }

      public string NameLbl {
         get {
            return _nameLbl;
         }
      }

      public bool NameReadOnly {
         get;
         private set;
      }

      public SecureString EncryptedPassword {
         get {
            return _model.EncryptedPassword;
         }
         set {
            _model.EncryptedPassword = value;
            // Offline adding needs a non-empty password, so each change re-runs VerifyOKButton.
            VerifyOKButton();
         }
      }

      public string Phone {
         get {
            return _model.Phone;
         }
         set {
            _model.Phone = value;
            OnChange(PHONE_PROP_NAME);
         }
      }

      public string PhoneNumberLbl {
         get {
            return _phoneNumberLbl;
         }
      }

      public bool ReadOnlyUserID {
         get {
            return !EnableUserID;
         }
      }

      [NotNull]
      public ObservableCollection<string> SecurityGroups {
         get {
            return _model.SecurityGroups;
         }
      }

      [NotNull]
      public ObservableCollection<string> SecurityGroupsTranslated {
         get {
            return _model.SecurityGroupsTranslated;
         }
      }

      public string SecurityGroupsLbl {
         get {
            return _securityGroupsLbl;
         }
      }

      public bool SecurityGroupsReadOnly {
         get;
         private set;
      }

      [NotNull]
      public ICommand SecuritySLCommand {
         get;
         private set;
      }

      public bool SendEmail {
         get {
            return _sendEmail;
         }

         set {
            if (value != _sendEmail) {
               _sendEmail = value;
               OnChange(SEND_EMAIL);
            }
         }
      }

      public Visibility ShowEmailAddress {
         get {
            // Shown only when adding online, so a duplicate-email error in any other case goes
            // into ErrorMessage.
            if (_model.IsEdit || !_online) {
               return Visibility.Collapsed;
            }
            return Visibility.Visible;
         }
      }

      public Visibility ShowGenerateEmail {
         get {
            // Shown only in edit mode for a user with no Fendanex login.
            if (!_model.IsEdit || !string.IsNullOrEmpty(XidLogin)) {
               return Visibility.Collapsed;
            }
            return Visibility.Visible;
         }
      }

      public bool IsGenerateEmailEnabled {
         get {
            return _isGenerateEmailEnabled;
         }
         set {
            if (value != _isGenerateEmailEnabled) {
               _isGenerateEmailEnabled = value;
               OnChange(IS_GENERATED_EMAIL_ENABLED);
            }
         }
      }

      public Visibility ShowName {
         get {
            return Visibility.Collapsed;
         }
      }

      public bool AllowEditXID {
         get {
            return !_model.IsReadOnly;
         }
      }

      public bool ShowOKButton {
         get;
         private set;
      }

      public Visibility ShowPhoneNumber {
         get {
            return Visibility.Collapsed;
         }
      }

      public bool ShowSecurityGroups {
         get;
         private set;
      }

      public Visibility ShowSSOUsername {
         get {
            // Shown only when editing with SolveLio on; otherwise alternate-login errors go into
            // ErrorMessage.
            if (!_model.IsEdit || !_solveLio) {
               return Visibility.Collapsed;
            }
            return Visibility.Visible;
         }
      }

      public Visibility ShowTemporaryPassword {
         get {
            // Shown only when adding offline, matching VerifyOKButton's need for a password in
            // that case.
            if (_online || _model.IsEdit) {
               return Visibility.Collapsed;
            }
            return Visibility.Visible;
         }
      }

      public Visibility ShowJalterelID {
         get {
            // The code field is shown only when adding; while editing, code errors go into
            // ErrorMessage.
            if (_model.IsEdit) {
               return Visibility.Collapsed;
            }
            return Visibility.Visible;
         }
      }

      public Visibility ShowFendanexID {
         get {
            // The Fendanex field is shown only when editing; while adding, Fendanex errors go into
            // ErrorMessage.
            if (!_model.IsEdit) {
               return Visibility.Collapsed;
            }
            return Visibility.Visible;
         }
      }

      public string SSOUsernameLbl {
         get {
            return _ssoUsernameLbl;
         }
      }

      public string Title {
         get {
            // The edit title includes the current Fendanex login.
            return IsEdit ? string.Format("{0} ({1})", RS.IXRERIO_EDIT_USER, XidLogin) : RS.IXRERIO_ADD_USER;
         }
      }

      public string TemporaryPasswordLbl {
         get {
            return _temporaryPasswordLbl;
         }
      }

      public bool TitleReadOnly {
         get;
         private set;
      }

      [NotNull]
      public string UserID {
         get {
            return _model.UserID;
         }

         set {
            _model.UserID = value;
            ValidateUserID();
            OnChange(USERID_PROP_NAME);
         }
      }

      [NotNull]
      public string UserName {
         get {
            return _model.UserName;
         }

         set {
            _model.UserName = value;
            OnChange(USERNAME_PROP_NAME);
         }
      }

      [NotNull]
      public string UserTitle {
         get {
            return _model.UserTitle;
         }

         set {
            _model.UserTitle = value;
            OnChange(USERTITLE_PROP_NAME);
         }
      }

      [NotNull]
      public string CompanyLbl {
         get {
            return RS.IXRERIO_COMPANY_ID;
         }
      }

      public string JalterelIDLbl {
         get {
            return _jalterelIDLbl;
         }
      }

      [NotNull]
      public string XactNetAddress {
         get {
            return _model.XactNetAddress;
         }
      }

      public string FendanexIDLbl {
         get {
            return _fendanexIDLbl;
         }
      }

      public bool FendanexIdReadOnly {
         get;
         private set;
      }

      public string XidLogin {
         get {
            return _model.XidLogin;
         }
         set {
            // Each login edit validates the format, re-runs the OK button rule and updates
            // generate-email enablement before notifying the view.
            _model.XidLogin = value;
            ValidateFendanexID();
            VerifyOKButton();
            SetGenerateEmailEnabled();
            OnChange(XID_LOGIN_PROP_NAME);
         }
      }

      /// <summary>
      /// Not bound to the view; set from the lookup result in OkCommandHandler.
      /// </summary>
      private long Xid {
         get {
            return _model.Xid;
         }
         set {
            _model.Xid = value;
         }
      }
      #endregion

      public string EmailSubscriptionLbl {
         get {
            return Core.Data.Res.RS.EMAIL_SUBSCRIPTION;
         }
      }

      public string NewReleaseTxt {
         get {
            return Core.Data.Res.RS.NEW_RELEASE_COMMA_TIPS_AND_TRICKS_NOTIFICATIONS;
         }
      }

      public string DowntimeTxt {
         get {
            return Core.Data.Res.RS.DOWNTIME_AND_SYSTEM_ALERTS;
         }
      }

      [NotNull]
      public bool SubscribeToProductInfoEmail {
         get {
            return _subscribeToProductInfoEmail;
         }
         set {
            if (_subscribeToProductInfoEmail != value) {
               _subscribeToProductInfoEmail = value;
               // Uses the expression overload of OnChange rather than a name constant.
               OnChange(() => SubscribeToProductInfoEmail);
            }
         }
      }

      [NotNull]
      public bool SubscribeToSystemAlertEmail {
         get {
            return _subscribeToSystemAlertEmail;
         }
         set {
            if (_subscribeToSystemAlertEmail != value) {
               _subscribeToSystemAlertEmail = value;
               OnChange(() => SubscribeToSystemAlertEmail);
            }
         }
      }

      bool _subscribeToProductInfoEmail;
      bool _subscribeToSystemAlertEmail;

      public bool IsFieldEnabled {
         get {
            // A user can always change their own attributes.
            if (_model.IsEditingCurrentUserAccount) {
               return true;
            } else {
               // If a user can be edited, they are allowed to change these attributes.
               return !_model.IsReadOnly;
            }
         }
      }
   }
}
