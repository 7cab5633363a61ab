/*
 * Runs a dialog for editing a user's code and list of security groups, held in a
 * UserRolesInfoModel. The constructor wires the commands and sets the read-only and edit flags
 * from the model. The view reports through the events declared here, which are passed to
 * TestEventList when the presenter is initialized. OK starts a chain of async callbacks: it checks
 * that the groups exist, validates, checks that a new code is unique, then saves and closes with
 * the result. A separate selection dialog can replace the model's security group list when it is
 * accepted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using GalaSoft.MvvmLight.Messaging;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Core.Sys;
using Ixrerio.Interface.ITables;
using static Core.MP.Model.SmartListModel;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Model.SecurityGroups;
using Ixrerio.MP.Global.Presenter.SecurityGroups;

namespace Ixrerio.MP.Global.Presenter
{
    public class UserRolesInfoPresenter : PresenterDialog<UserRolesInfoModel>
    {
        #region PropertyNames
        private const string USERCODE_PROP_NAME = "UserCode";
        private const string USERROLES_PROP_NAME = "UserRoles";
        #endregion

        #region Events
        public event Action<string> ShowWarning;
        public event Action FocusSecurityGroup;
        public event Action<SecurityGroupSLPresenter> ShowSecurityGroupSL;
        public event Action<string, Core.MP.Model.MessageBoxModel.MessageBoxDialogClosed> ShowYesNoCancel;
        #endregion

        public override void Initialized()
        {
            TestEventList( ShowWarning, ShowYesNoCancel, FocusSecurityGroup, ShowSecurityGroupSL );
        }

        /// <summary>
        /// Raises one warning per entry in InvalidSecurityGroups, in list order; for example, two
        /// invalid groups give two warnings, and an empty list gives none.
        /// </summary>
        public void ViewLoaded()
        {
            int numInvalid = _model.InvalidSecurityGroups.Count;
            if (numInvalid > 0)
            {
                IList<string> invalidSecurityGroups = _model.InvalidSecurityGroups;
                for (int i = 0; i < numInvalid; i++)
                {
                    ShowWarning(RS.SECURITY_GROUP_NOT_VALID(invalidSecurityGroups[i]));
                }
            }
        }

        public UserRolesInfoPresenter([NotNull] UserRolesInfoModel model) : base(model)
        {
            CommandOk = new RelayCommand( OkCommandHandler );
            CommandCancel = new RelayCommand( CancelCommandHandler );
            CommandHelp = new RelayCommand( ShowHelp );
            SecuritySLCommand = new RelayCommand( SecurityGroupSLCommandHandler );
            // Runs after the commands are created and reads IsReadOnly and IsEdit from the model,
            // so those must be set before the presenter is built.
            SetStateOfFields();
        }

        /// <summary>
        /// In read-only mode the OK button is hidden and Cancel is relabelled Close. The code field
        /// is editable only for a new record, because SaveModel checks code uniqueness only when
        /// IsEdit is false.
        /// </summary>
        private void SetStateOfFields()
        {
            ShowOKButton = true;
            CancelButtonText = RS.CANCEL;
            if (_model.IsReadOnly)
            {
                NameReadOnly = true;
                TitleReadOnly = true;
                
                ShowOKButton = false;
                CancelButtonText = RS.CLOSE;
            }
            IsCodeEnabled = !_model.IsEdit;
        }

        #region Exposing properties

        public string UserCode
        {
            [NotNull]
            get { return _model.UserCode; }
            // The code is validated on every assignment, so an empty code shows its error right
            // away, not only on OK.
            set 
            {
                _model.UserCode = value;
                ValidateUserRolesCode();
                OnChange(USERCODE_PROP_NAME);
            }
        }

        public UserRolesDoc UserRoles
        {
        	[NotNull]
        	get { return _model.UserRolesRecord.Roles; }
        	[NotNull]
        	set 
        	{ 
        		_model.UserRolesRecord.Roles = value;
                OnChange(USERROLES_PROP_NAME);
        	}
        }

        public ObservableCollection<string> SecurityGroups
        {
            [NotNull]
            get { return _model.SecurityGroups; }
        }

        public ObservableCollection<string> AllSecurityGroups
        {
            [NotNull]
            get { return _model.AllSecurityGroups; }
        }

        private bool _isBusy;
        /// <summary>
        /// Set to true before each async call and cleared in its callback, so the view can show
        /// progress while waiting.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;
                OnChange( "IsBusy" );
            }
        }

        public ICommand CommandOk { [NotNull] get; [NotNull] private set; }

        public ICommand CommandCancel { [NotNull] get; [NotNull] private set; }

        public ICommand CommandHelp { [NotNull] get; [NotNull] private set; }

        public ICommand SecuritySLCommand { [NotNull] get; [NotNull] private set; }

        public bool NameReadOnly
        {
            get;
            private set;
        }

        public bool TitleReadOnly
        {
            get;
            private set;
        }

        public bool ShowOKButton
        {
            get;
            private set;
        }

        private bool _isCodeEnabled;
        public bool IsCodeEnabled
        {
            get { return _isCodeEnabled; }
            // Only assigned in the constructor, so the setter raises no change notification.
            private set { _isCodeEnabled = value; }
        }

        public string CancelButtonText
        {
            [NotNull]
            get;
            [NotNull]
            private set;
        }
        #endregion

        #region Command handlers

        /// <summary>
        /// Sends "--" and the current group codes to AllExistsAsync. If some are missing, only the
        /// first is reported; for example, with A, B and C where B and C are missing, the warning
        /// names B. Focus then moves to the group field.
        /// </summary>
        private void OkCommandHandler()
        {
            IsBusy = true;
            _model.State.CoreTables.Role.AllExistsAsync( _model.State.Application, "--", _model.SecurityGroups.ToArray(), 
                (allExist, notExistList) =>
                {
                    IsBusy = false;
                    if (allExist)
                    {
                        SaveModel();
                    }
                    else
                    {
                        if (notExistList.Length > 0)
                        {
                            SysAction.RunAction(ShowWarning, Core.Data.Res.RS.SECURITY_GROUP_NOT_FOUND_(notExistList[0]));
                        }
                        SysAction.RunAction(FocusSecurityGroup);
                    }
                } 
                );
        }

        private void SaveModel()
        {
            // OnChange with an empty name is the INotifyPropertyChanged way to refresh every
            // binding, so all validation errors appear at once.
            if (!Validate())
            {
                OnChange(string.Empty);
                return;
            }
            // Existing records skip the uniqueness check because their code field is disabled. The
            // return after the async call stops the save from also running synchronously.
            if (!_model.IsEdit)
            {
                IsBusy = true;
                _model.State.CoreTables.UserRoles
                    .CheckExistsAsync(_model.UserCode,
                        exists =>
                        {
                            IsBusy = false;
                            if (exists)
                            {
                                SetErrors(USERCODE_PROP_NAME, new List<string> { RS.USER_INFORMATION_CODE_ALREADY_EXISTS });
                                OnChange(USERCODE_PROP_NAME);
                            }
                            else
                            {
                                BeginSaveAfterChecks();
                            }
                        });
                return;
            }
            BeginSaveAfterChecks();
        }

        private void BeginSaveAfterChecks()
        {
            // IsBusy stays true here because the dialog closes in the callback, with the saved
            // flag as its result.
            IsBusy = true;
            _model.SaveFieldsToUserRolesRecord(
                saved =>
                {
                    Close(saved);
                }
                );
        }


        private void CancelCommandHandler()
        {
            Close(false);
        }

        private void Close(bool dialogAccepted)
        {
            // The result is stored on the model before the window closes, so code that reads the
            // model after closing sees whether the dialog was accepted.
            _model.DialogAccepted = dialogAccepted;
            CloseWindow();
        }

        /// <summary>
        /// HasErrors also covers errors set outside these two checks. ValidateUserRolesCode
        /// replaces the code's error list, so an earlier "already exists" error is cleared on the
        /// next validation.
        /// </summary>
        public virtual bool Validate()
        {
        	ValidateUserRolesCode();
            ValidateUserRoles();
            return !HasErrors;
        }
        
        private void SecurityGroupSLCommandHandler()
        {
            var state = _model.State;
            var translator = state.Translator;
            var initSelectionCodes = new List<string>();
            // Group entries are turned into codes with SecurityGrpCodeFromDisplay so the selection
            // dialog can preselect them.
            foreach (var code in _model.SecurityGroups)
            {
                initSelectionCodes.Add(translator.SecurityGrpCodeFromDisplay(code));
            }
            var flags = SLFlags.CanSelect;

            // Uses the same "--" argument as the existence check in OkCommandHandler.
            var items = state.CoreTables.Role.GetSelectionItems(state.Application, new List<string> { "--" });
            var sgSLModel = new SecurityGroupSLModel(state, flags, initSelectionCodes, new ObservableCollection<RolesSelectionItem>(items));
            var presenter = new SecurityGroupSLPresenter(sgSLModel);
            // SecurityGroupClosed receives the selection model when that window closes.
            presenter.WindowClosedEvent += this.SecurityGroupClosed;
            SysAction.RunAction(ShowSecurityGroupSL, presenter );
        }

        private void SecurityGroupClosed(SecurityGroupSLModel sgSLModel)
        {
            if (sgSLModel.DialogAccepted)
            {
                // The bound collection is cleared and refilled in place rather than replaced, so
                // views keep observing the same instance. If the dialog is cancelled, the list is
                // left unchanged.
                var collection = _model.SecurityGroups;
                collection.Clear();
                foreach (SecurityGroupRow sgRow in sgSLModel.SelectedSecurityGroups)
                {
                    collection.Add(sgRow.Code);
                }
            }
        }
        #endregion

        #region Validation

        private bool ValidateUserRolesCode()
        {
            // A null or empty code is the only error. Passing an empty list to SetErrors clears
            // any earlier errors for the code.
            var errors = new List<string>();
            string code = UserCode;
            if (String.IsNullOrEmpty(code))
                errors.Add(RS.USER_INFORMATION_CODE_EMPTY);
            SetErrors(USERCODE_PROP_NAME, errors);
            return errors.Count == 0;
        }

        public bool ValidateUserRoles()
        {
            return true;
        }
        #endregion
    }
}
