/*
 * Asks how many user licenses to use, bounded by the model's MaxUsers. An install count passed in
 * from setup can settle this without user input. IsSetupComplete accepts that count once while
 * UseSetup is on, and both ShowDialogIfNeeded and Initialized act on its answer to skip or
 * auto-confirm the dialog. Users exposes NumUsers as a plain int with change notification for the
 * view. OK accepts only a nonzero count within MaxUsers before closing with true.
 */
using System.Windows.Controls;
using Core.Data;
using Core.MP.VelmeRo.Model;
using Core.Data.Res;

using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.MP.ViewModel;

namespace Core.MP.VelmeRo.Presenter
{
    public class UsersDialogPresenter : PresenterDialog<UsersDialogModel>
    {
        [NotNull]
        private ButtonListModel _buttonList;

        [NotNull]
        public ButtonListModel ButtonList
        {
            get { return _buttonList; }
            [NotNull] set
            {
                _buttonList = value;
                OnChange("ButtonList");
            }
        }

        /// <summary>
        /// Install count from setup; null means none was given, which makes IsSetupComplete return
        /// false.
        /// </summary>
        private int? _setupNumberOfInstalls;

        public int Users
        {
            get { return _model.NumUsers.Value; }
            set
            {
                _model.NumUsers = new LicenseCount(value);
                OnChange("Users");
            }
        }

        public int MaxUsersCount
        {
            get { return _model.MaxUsers.Value; }
        }

        [NotNull]
        public string For
        {
            get
            {
                string result = RS.FOR;
                result += " ";
                result += Product;
                result += ":";
                return result;
            }
        }

        [NotNull]
        internal string Product
        {
            get { return _model.Product; }
        }

        [NotNull]
        internal LicenseCount MaxUsers
        {
            get { return _model.MaxUsers; }
        }

        /// <summary>
        /// Controlled in OKClick()
        /// </summary>
        [NotNull]
        public LicenseCount NumUsers { get { return _model.NumUsers; } set { _model.NumUsers = value; } }
        
        internal bool UseSetup { get { return _model.UseSetup; } set { _model.UseSetup = value; } }

        public UsersDialogPresenter([NotNull] UsersDialogModel model, int? setupNumberOfInstalls)
            : base(model)
        {
            _setupNumberOfInstalls = setupNumberOfInstalls;
            _buttonList = new ButtonListModel
            {
                ListOrientation = Orientation.Horizontal
            };

            _buttonList.CreateButton(new ButtonController(true, RS.OK, OKClick) {IsDefault = true});
            _buttonList.CreateButton(new ButtonController(true, RS.CANCEL, CancelClick) {IsCancel = true});
            OnChange("ButtonList");

        }

        /// <summary>
        /// IsSetupComplete resets NumUsers to one unless setup supplies a valid count; pushing it
        /// through Users refreshes the view, and a valid setup count confirms at once via OKClick.
        /// </summary>
        public override void Initialized()
        {
            bool isSetupComplete = IsSetupComplete();
            Users = NumUsers.Value;
            if (isSetupComplete)
                OKClick();
        }
        /// <summary>
        /// Any other thread, except for the main one will not be able to update the UI.
        /// It might throw exception, or (somehow) not update the UI.
        /// No runtime validation is available for this at the moment.
        /// </summary>
        public bool ShowDialogIfNeeded()
        {
            // IsSetupComplete clears UseSetup, so the flag is saved here and put back before
            // returning false.
            bool useSetup = UseSetup;
            if (IsSetupComplete())
            {
                string reason;
                if (ValidateAll(NumUsers, out reason))
                {
                    DialogResult = true;
                    return true;
                }
                // In silent runs the rejection reason is logged; otherwise it is dropped and the
                // caller just gets false.
                if (ApplicationData.Silent)
                {
                    Log.WriteLog(LogLevel.Error, reason);
                }
            }
            UseSetup = useSetup; // Restore in case it was changed
            return false;
        }

        /// <summary>
        /// Always resets NumUsers to one first. UseSetup is consumed, so a second call returns
        /// false. A setup count is accepted only when it is nonzero and not above MaxUsers; e.g. 10
        /// against a maximum of 5 fails and NumUsers stays one.
        /// </summary>
        internal bool IsSetupComplete()
        {
            NumUsers = LicenseCount.One;
            if (UseSetup)
            {
                UseSetup = false;
                bool result = true;
                if (_setupNumberOfInstalls == null)
                {
                    result = false;
                }
                else
                {
                    LicenseCount numUsers = new LicenseCount(_setupNumberOfInstalls.Value);
                    if (numUsers.IsZero || numUsers.Compare(MaxUsers) > 0)
                    {
                        result = false;
                    }
                    else
                    {
                        NumUsers = numUsers;
                    }
                }
                return result;
            }
            return false;
        }

        /// <summary>
        /// Checks the upper bound before zero, and stores the count in NumUsers only when both
        /// checks pass.
        /// </summary>
        internal bool ValidateAll([NotNull] LicenseCount numUsers, [CanBeNull] out string reason)
        {
            reason = null;
            if (numUsers.Compare(MaxUsers) > 0)
            {
                reason = RS.LICENSES_EXCEEDS_AVAILABLE(numUsers.Value, MaxUsers.Value);
                return false;
            }
            if (numUsers.IsZero)
            {
                reason = RS.ZERO_LICENSES_NOT_ALLOWED;
                return false;
            }

            NumUsers = numUsers;
            return true;
        }

        #region Control Events Handling
        private void OKClick()
        {
            string reason;
            // Validates the count entered through Users; on failure the warning is shown and the
            // dialog stays open.
            if (!ValidateAll(new LicenseCount(Users), out reason))
            {
                SendWarning(reason);
                return;
            }
            DialogResult = true;
            CloseWindow();
        }

        private void CancelClick()
        {
            DialogResult = false;
            CloseWindow();
        }
        #endregion
    }
}
