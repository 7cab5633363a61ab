/*
 * Presents the statements preference page, where the user and profile opening and closing
 * statements are chosen through a statement smart-list dialog. Each of the four commands calls
 * LaunchStatementSmartList with a request tag. If read-only state and UseProfileDefinedStatements
 * allow it, profiles are fetched asynchronously from Xm8State, and SetupStatementsSLDialog then
 * builds the dialog, wires its delete and close events and hands it to
 * ShowStatementSmartListDialog. When the dialog closes, StatementSmartListClosed writes the chosen
 * statement name to the property matching the tag. ModelStatementSLPresenter and the delete
 * handler are replaced on every launch, and the close handler reads whichever ones are current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Core.Data;
using Ixrerio.Data;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.Preferences;
using System.Windows.Input;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.MP.Proj.ViewModel;

namespace Ixrerio.MP.Proj.Presenter.Preferences
{
    public class StatementsPresenter : PreferencePagePresenter<StatementsModel>
    {
        /************************************
        *********** Construction ***********
        ***********************************/
        public StatementsPresenter(StatementsModel model)
            : base(model)
        {
            UserDefaultOpeningStatementButtonCommand = new RelayCommand(() => ChangeUserOpeningStatementDefault());
            UserDefaultClosingStatementButtonCommand = new RelayCommand(() => ChangeUserClosingStatementDefault());
            ProfileDefaultOpeningStatementButtonCommand = new RelayCommand(() => ChangeProfileOpeningStatementDefault());
            ProfileDefaultClosingStatementButtonCommand = new RelayCommand(() => ChangeProfileClosingStatementDefault());

            // The profile smart-list presenter exists only when the model supplies its model;
            // otherwise the property stays null.
            if (model.ProfileDefinedStatementsSmartListModel != null)
                ProfileDefinedStatementsSmartListPresenter = new ProfileDefinedStatementsSLPresenter(model.ProfileDefinedStatementsSmartListModel);
        }
        
        /************************************
        ************ Initialized ***********
        ***********************************/
        public override void Initialized()
        {
        }

        #region PROPERTIES
        //*********
        // Commands
        //*********
        public ICommand UserDefaultOpeningStatementButtonCommand { get; private set; }

        public ICommand UserDefaultClosingStatementButtonCommand { get; private set; }

        public ICommand ProfileDefaultOpeningStatementButtonCommand { get; private set; }

        public ICommand ProfileDefaultClosingStatementButtonCommand { get; private set; }

        private void ChangeUserOpeningStatementDefault()
        {
            LaunchStatementSmartList(USER_OPENING_STATEMENT);
        }

        private void ChangeUserClosingStatementDefault()
        {
            LaunchStatementSmartList(USER_CLOSING_STATEMENT);
        }

        private void ChangeProfileOpeningStatementDefault()
        {
            LaunchStatementSmartList(PROFILE_OPENING_STATEMENT);
        }

        private void ChangeProfileClosingStatementDefault()
        {
            LaunchStatementSmartList(PROFILE_CLOSING_STATEMENT);
        }

        //*********
        // Controls
        //*********
        /*** Input Controls ***/
        private bool _enableInputControls = true;
        [DefaultValue(true)]
        public bool EnableInputControls
        {
            get { return _enableInputControls; }
            set { _enableInputControls = value; }
        }

        /****************
         ** Properties **
         ***************/
        public bool ReadOnly
        {
            get { return _model.ReadOnly; }
        }

        public bool ClosingStatementVisible
        {
            get { return _model.AllowClosingStatementChanges; }
        }

        public bool ModifyModelOpeningStatementEnabled { get { return _model.ModifyModelOpeningStatementEnabled; } }

        public bool SystemPanelVisible { get { return _model.SystemPanelVisible; } }

        /// <summary>
        /// These tags are stored in the dialog model's Tag and matched again on close to decide
        /// which of the four statements receives the selection.
        /// </summary>
        protected const string USER_OPENING_STATEMENT = "usrOpen";
        protected const string USER_CLOSING_STATEMENT = "usrClose";
        protected const string PROFILE_OPENING_STATEMENT = "profOpen";
        protected const string PROFILE_CLOSING_STATEMENT = "profClose";

        public bool UseProfileDefinedStatements
        {
            get { return _model.UseProfileDefinedStatements; }
            set
            {
                // Writes and notifies only on a real change, raising a second notice for the
                // user-statements visibility as well.
                if (value != _model.UseProfileDefinedStatements)
                {
                    _model.UseProfileDefinedStatements = value;
                    OnChange("UseProfileDefinedStatements");
                    OnChange("UserStatementsVisible");
                }
            }
        }

        public ProfileDefinedStatementsSLPresenter ProfileDefinedStatementsSmartListPresenter { get; private set; }
        
        public string OpeningStatement
        {
            // An empty or null model value is shown as Strings.NoneString, so after the property
            // is set to null the getter returns that text rather than null. The other three
            // statement getters follow the same rule.
            get { return string.IsNullOrEmpty(_model.OpeningStatement) ? Strings.NoneString : _model.OpeningStatement; }
            set
            {
                _model.OpeningStatement = value;
                OnChange("OpeningStatement");
            }
        }

        public string ClosingStatement
        {
            get { return string.IsNullOrEmpty(_model.ClosingStatement) ? Strings.NoneString : _model.ClosingStatement; }
            set
            {
                _model.ClosingStatement = value;
                OnChange("ClosingStatement");
            }
        }

        public bool UserDefinedStatementsVisible { get { return _model.UserDefinedStatementsVisible; } }

        public string UserOpeningStatement
        {
            get { return string.IsNullOrEmpty(_model.UserOpeningStatement) ? Strings.NoneString : _model.UserOpeningStatement; }
            set
            {
                _model.UserOpeningStatement = value;
                OnChange("UserOpeningStatement");
            }
        }

        public string UserClosingStatement
        {
            get { return string.IsNullOrEmpty(_model.UserClosingStatement) ? Strings.NoneString : _model.UserClosingStatement; }
            set
            {
                _model.UserClosingStatement = value;
                OnChange("UserClosingStatement");
            }
        }
        #endregion

		/// <summary>
        /// Launches a statement smart list based on the type passed in.
        /// It is incumbent upon the caller to check rights so that the owning presenter rights can piggyback.
        /// For example the user defined statements cannot be edited if the project is in read only mode, it would
        /// be checked prior to the call.
        /// </summary>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private void LaunchStatementSmartList(string requestingTypeIdentifier)
        {
            // User statements can be changed only when not read-only and profile statements are
            // off; profile statements need not read-only and profile statements on. For example,
            // "usrOpen" while UseProfileDefinedStatements is true leaves launch false and nothing
            // happens; an unknown tag also launches nothing.
            bool launch = false;
            switch (requestingTypeIdentifier)
            {
                case USER_OPENING_STATEMENT:
                case USER_CLOSING_STATEMENT:
                    if (!ReadOnly && !UseProfileDefinedStatements)  // in read-only mode model is all we get
                        launch = true;
                    break;
                    
                case PROFILE_OPENING_STATEMENT:
                case PROFILE_CLOSING_STATEMENT:
                    if (!ReadOnly && UseProfileDefinedStatements)  // in read-only mode model is all we get
                        launch = true;
                    break;
            }

            if (launch)
            {
                // The dialog is built only after the profile list arrives, inside the callback,
                // with the request tag captured so the later close handler knows which statement
                // to set.
                _model.Xm8State.GetProfilesWithAvailableAsync(AvailableEnum.Statements, delegate(List<string> profiles) { SetupStatementsSLDialog(requestingTypeIdentifier, profiles); });
            }
        }


        public Action<ModelStatementSLDialogPresenter> ShowStatementSmartListDialog;

        public Action StartLoadingStatementsSL;

        internal ModelStatementSLDialogPresenter ModelStatementSLPresenter;

        private Action<List<ModelOpeningStatementKey>> _statementSLItemsDeleted;

        /// <summary>
        /// Builds the dialog model with the fetched profiles and current ReadOnly flag, tags it
        /// with the request type, creates the dialog presenter and passes it to
        /// ShowStatementSmartListDialog. The model is also returned to the caller.
        /// </summary>
        internal ModelStatementSLDialogModel SetupStatementsSLDialog(string requestType, List<string> profiles)
        {
            var modelStatementModel = new ModelStatementSLDialogModel(_model.Xm8State, null, profiles, true, ReadOnly) { Tag = requestType };

            ModelStatementSLPresenter = new ModelStatementSLDialogPresenter(modelStatementModel);

            // When statements are deleted in the dialog, any of the four displayed statement
            // values equal to a deleted Name is set to null, which makes its getter show
            // Strings.NoneString. The handler is kept in a field so the close handler can remove
            // the same delegate instance.
            _statementSLItemsDeleted = deletedStatementList =>
            {
                foreach (ModelOpeningStatementKey selectedRow in deletedStatementList)
                {
                    if (selectedRow.Name == UserClosingStatement)
                    {
                        UserClosingStatement = null;
                    }
                    if (selectedRow.Name == UserOpeningStatement)
                    {
                        UserOpeningStatement = null;
                    }
                    if (selectedRow.Name == OpeningStatement)
                    {
                        OpeningStatement = null;
                    }
                    if (selectedRow.Name == ClosingStatement)
                    {
                        ClosingStatement = null;
                    }
                }
            };
            ModelStatementSLPresenter.StatementSLViewModel.StatementsDeleted += _statementSLItemsDeleted;

            ModelStatementSLPresenter.WindowClosedEvent += StatementSmartListClosed;

            SysAction.RunAction(ShowStatementSmartListDialog, ModelStatementSLPresenter);

            return modelStatementModel;
        }

        private void StatementSmartListClosed(ModelStatementSLDialogModel slModel)
        {
            // Reads ModelStatementSLPresenter rather than anything passed in, so it relies on that
            // field still referring to the dialog being closed.
            ModelStatementPagedSLViewModel pagedViewModel = ModelStatementSLPresenter.StatementSLViewModel;
            ModelStatementSLPresenter.StatementSLViewModel.StatementsDeleted -= _statementSLItemsDeleted;
            // Only an accepted dialog with a Tag changes a statement; a cancelled dialog leaves
            // all four untouched.
            if (pagedViewModel.DialogAccepted && slModel.Tag != null)
            {
                string reqType = slModel.Tag as string;
                
                string statementText;
                // No selected rows is treated like the None link: the statement becomes
                // Ixrerio.Data.Res.RS.REP_UI_NONE instead of reading a row. Otherwise only the
                // first selected row counts, so accepting with two rows selected under "profClose"
                // sets ClosingStatement to the first row's Name.
                bool preventDefault = pagedViewModel.SelectedRows.Count == 0;
                if (pagedViewModel.WasNoneLinkClicked || preventDefault)
                {
                    statementText = Ixrerio.Data.Res.RS.REP_UI_NONE;
                }
                else
                {
                    ModelStatementRow smartRow = pagedViewModel.SelectedRows[0] as ModelStatementRow;

                    statementText = smartRow.Name;
                }

                switch (reqType)
                {
                    case USER_OPENING_STATEMENT:
                        UserOpeningStatement = statementText;
                        break;

                    case USER_CLOSING_STATEMENT:
                        UserClosingStatement = statementText;
                        break;

                    case PROFILE_OPENING_STATEMENT:
                        OpeningStatement = statementText;
                        break;

                    case PROFILE_CLOSING_STATEMENT:
                        ClosingStatement = statementText;
                        break;
                }
            }
        }

    }
}
