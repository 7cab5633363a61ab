/*
 * Backs the security setup page: password length, expiration days, grace logins and retention
 * count, each with model-supplied minimum and maximum values for the bound controls. The password
 * option is chosen through the ChoiceMade command, which takes a PasswordOptions value. The
 * PassOpt, PassReq and PassNot properties give the view those enum values to pass as command
 * parameters. Option changes go to the model, and the three option flags are re-announced only
 * when the model reports a change. A failure while saving the mobile password requirement is shown
 * through ShowError.
 */
using System;
using System.Collections.ObjectModel;
using Core.Data;
using System.Windows.Input;
using Core.Sys;
using System.ComponentModel;

using Ixrerio.MP.Proj.Model.Preferences.System;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Presenter.Preferences.System
{
    public class SystemSecuritySetupPresenter : PreferencePagePresenter<SystemSecuritySetupModel>
    {

        /// <summary>
        /// Exposes the enum constants so view bindings can pass them as the ChoiceMade parameter.
        /// </summary>
        public SecurityMasterDoc.PasswordOptions PassOpt {
            get { return SecurityMasterDoc.PasswordOptions.PWD_OPT_OPTION; }
        }
        public SecurityMasterDoc.PasswordOptions PassReq {
            get { return SecurityMasterDoc.PasswordOptions.PWD_OPT_REQUIRED; }
        }
        public SecurityMasterDoc.PasswordOptions PassNot {
            get { return SecurityMasterDoc.PasswordOptions.PWD_OPT_NOT_USED; }
        }
        public ICommand ChoiceMade { get; private set; }

        #region Read-Only, IsOnline property
        private bool _enableInputControls = true;

        [DefaultValue(true)]
        public bool EnableInputControls
        {
            get { return _enableInputControls; }
            set { _enableInputControls = value; }
        } 
        #endregion Read-Only

        #region Constructor

        public SystemSecuritySetupPresenter(SystemSecuritySetupModel model) : base(model) {
            // Typed command; its parameter must be a PasswordOptions value.
            ChoiceMade = new RelayCommand<SecurityMasterDoc.PasswordOptions>(ChoosePasswordOption);
        }

        #endregion
        #region PreferencePagePresenter Implementation

        public override void Initialized()
        {
        }

        #endregion
        #region Exposed Properties

        public int PassLength
        {
            get {
                return _model.PassLength;
            }

            set
            {
                // The value passes through unchanged; MinPassLength and MaxPassLength are only
                // exposed to the view, not checked here. The same holds for the other three
                // numeric settings.
                _model.PassLength = value;
                OnChange("PassLength");
            }
        }

        public int MinPassLength
        {
            get { return _model.MinPassLength; }
        }

        public int MaxPassLength
        {
            get { return _model.MaxPassLength; }
        }

        public int DaysPassExp
        {
            get { return _model.DaysPassExp; }

            set
            {
                _model.DaysPassExp = value;
                OnChange("DaysPassExp");
            }
        }

        public int MinDaysPassExp
        {
            get { return _model.MinDaysPassExp; }
        }

        public int MaxDaysPassExp
        {
            get { return _model.MaxDaysPassExp; }
        }

        public int GraceLogin
        {
            get { return _model.GraceLogin; }

            set
            {
                _model.GraceLogin = value;
                OnChange("GraceLogin");
            }
        }

        public int MinGraceLogin
        {
            get { return _model.MinGraceLogin; }
        }

        public int MaxGraceLogin
        {
            get { return _model.MaxGraceLogin; }
        }

        public int PassRetain
        {
            get { return _model.PassRetain; }

            set
            {
                _model.PassRetain = value;
                OnChange("PassRetain");
            }
        }

        public int MinPassRetain
        {
            get { return _model.MinPassRetain; }
        }

        public int MaxPassRetain
        {
            get { return _model.MaxPassRetain; }
        }

        public bool PassRequired
        {
            get { return _model.PassRequired; }
        }

        public bool PassOptional
        {
            get { return _model.PassOptional; }
        }

        public bool PassNotUsed
        {
            get { return _model.PassNotUsed; }
        }

        /// <summary>
        /// This and the other visibility flags on this page are constant true.
        /// </summary>
        public bool NewUserLoginVisible
        {
            get {
                return true;
            }
        }

        public bool NewUserLoginAllowed
        {
            get { return _model.NewUserLoginAllowed; }

            set
            {
                _model.NewUserLoginAllowed = value;
                OnChange("NewUserLoginAllowed");
            }
        }

        public bool PasswordForMobileVisible {
            get { return true; }
        }

        public bool PasswordForMobileRequired
        {
            get { return _model.PasswordForMobileRequired; }

            set
            {
                // If the model setter throws, the exception message is appended to
                // RS.FAILED_TO_SAVE_SETTINGS and shown. OnChange fires either way, so the control
                // re-reads whatever value the model holds.
                try
                {
                    _model.PasswordForMobileRequired = value;
                }
                catch (Exception e)
                {
                    ShowError(RS.FAILED_TO_SAVE_SETTINGS + " " + e.Message);
                }
                OnChange("PasswordForMobileRequired");
            }
        }


        public bool DefaultSecurityGroupsVisible
        {
            get
            {
                return true;
            }
        }

        public ObservableCollection<String> SelectedSecurityGroups
        {
            get { return _model.SelectedSecurityGroups; }
        }

        public ObservableCollection<String> DefaultSecurityGroupList
        {
            get { return _model.DefaultSecurityGroupList; }
        }
        #endregion

        /// <summary>
        /// When ChangePasswordOption returns false no notification fires. Otherwise all three flags
        /// are re-announced, since choosing one option changes the others as well.
        /// </summary>
        private void ChoosePasswordOption(SecurityMasterDoc.PasswordOptions option) {
            if (_model.ChangePasswordOption(option)) {
                OnChange("PassRequired");
                OnChange("PassOptional");
                OnChange("PassNotUsed");
            }
        }
    }
}
