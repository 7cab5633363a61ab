/*
 * Backs the project reports preferences card, binding the opening statement, closing statement and
 * company header to ProjectPreferencesModel. On construction and on Refresh it requests in the
 * background the profiles for which MP_EMPL and MD_STAT_EDT are available. It then fills the
 * choice dictionaries from a freshly built statement dialog model and company header view model.
 * The three commands open a statement or header list through the ShowStatementSl and
 * OpenCompanyHeaderSl events. When that list closes, the choices are rebuilt from its rows and the
 * picked entry is written to the model, raising a change for its property.
 */
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Data.Preferences.ProjectPreferences;
using Ixrerio.MP.ControlCenter.Model.Preferences;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Jalterel.Core.Project;
using Core.Data;
using Core.Sys.Windows;
using Core.Data.Res;

namespace Ixrerio.MP.ControlCenter.Presenter.Preferences.ProjectPreferences
{
    public class ProjectReportsChildPresenter : ProjectPreferencesChildPresenterBase
    {
        #region Fields

        /// <summary>
        /// Choice lists for the bound pickers: headers map code to name, and statements map name to
        /// itself. Each is replaced whole through its property setter rather than edited in place.
        /// </summary>
        Dictionary<string, string> _possibleCompanyHeaders;
        Dictionary<string, string> _possibleOpeningStatements;
        Dictionary<string, string> _possibleClosingStatements;
        /// <summary>
        /// Opening and Closing travel as the statement dialog model's Tag, so the close handler
        /// knows which statement property to set.
        /// </summary>
        const string Opening = "opening";
        const string Closing = "closing";
        /// <summary>
        /// Profiles for which MP_EMPL is available, filled by an asynchronous callback. It stays
        /// null until that callback runs, and OnShowCompanyHeader uses the null to decide whether
        /// to wait.
        /// </summary>
        HashSet<string> _profilesAllowingEdit;
        /// <summary>
        /// Profiles for which MD_STAT_EDT is available, handed to each statement dialog model built
        /// here; null until its callback runs.
        /// </summary>
        List<string> _profilesWithAllowingEditingStatements;

        /// <summary>
        /// The dialog most recently opened by SetupStatementsSlDialog. Its close handler reads the
        /// view model from here, so opening another dialog replaces it.
        /// </summary>
        ModelStatementSLDialogPresenter _statementSlDialogPresenter;

        #endregion Fields

        #region Events

        public event System.Action<ModelStatementSLDialogPresenter> ShowStatementSl;
        public event System.Action<object> OpenCompanyHeaderSl;

        public RelayCommand ShowCompanyHeaderCommand { get; private set; }
        public RelayCommand OpeningStatementSlCommand { get; private set; }
        public RelayCommand ClosingStatementSlCommand { get; private set; }

        #endregion Events

        #region Properties

        public string OpeningStatement
        {
            get
            {
                return Model.OpeningStatement;
            }
            set
            {
                Model.OpeningStatement = value;
                OnChange("OpeningStatement");
            }
        }

        /// <summary>
        /// Visible only when MD_CLOS is available in the current state.
        /// </summary>
        public bool ClosingStatementVisible => Xm8State.IsAvailable(AvailableEnum.MD_CLOS);

        public string ClosingStatement
        {
            get
            {
                return Model.ClosingStatement;
            }
            set
            {
                Model.ClosingStatement = value;
                OnChange("ClosingStatement");
            }
        }

        /// <summary>
        /// Created empty on first read so a binding never gets null; the setter swaps in a whole
        /// new dictionary and raises a change.
        /// </summary>
        public Dictionary<string, string> PossibleOpeningStatements
        {
            get { return _possibleOpeningStatements ?? (_possibleOpeningStatements = new Dictionary<string, string>()); }
            set
            {
                _possibleOpeningStatements = value;
                OnChange(nameof(PossibleOpeningStatements));
            }
        }

        public Dictionary<string, string> PossibleClosingStatements
        {
            get { return _possibleClosingStatements ?? (_possibleClosingStatements = new Dictionary<string, string>()); }
            set
            {
                _possibleClosingStatements = value;
                OnChange(nameof(PossibleClosingStatements));
            }
        }

        public Dictionary<string, string> PossibleCompanyHeaders
        {
            get { return _possibleCompanyHeaders ?? (_possibleCompanyHeaders = new Dictionary<string, string>()); }
            set
            {
                _possibleCompanyHeaders = value;
                OnChange(nameof(PossibleCompanyHeaders));
            }
        }

        public string CompanyHeader
        {
            get
            {
                return Model.CompanyHeader;
            }
            set
            {
                Model.CompanyHeader = value;
                OnChange("CompanyHeader");
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Commands exist before any list is filled, and the lists are filled here so the pickers
        /// have choices from the start.
        /// </summary>
        public ProjectReportsChildPresenter(ProjectPreferencesModel model) : base(model)
        {
            SetupCommands();
            PopulatePossibleData();
        }

        #endregion Constructor

        #region Private Methods

        private void PopulatePossibleData()
        {
            // Each profile lookup is started only while its field is still null. The populate
            // calls below do not wait for it and use whatever the field holds at that moment.
            if (_profilesAllowingEdit == null)
            {
                Xm8State.GetProfilesWithAvailableAsync(AvailableEnum.MP_EMPL, profiles =>
                {
                    _profilesAllowingEdit = new HashSet<string>(profiles);
                });
            }

            PopulatePossibleCompanyHeaders();

            if (_profilesWithAllowingEditingStatements == null)
            {
                _model.Xm8State.GetProfilesWithAvailableAsync(AvailableEnum.MD_STAT_EDT, (profiles) =>
                {
                    _profilesWithAllowingEditingStatements = profiles;
                });
            }

            PopulatePossibleStatements();
        }

        private void SetupCommands()
        {
            this.ShowCompanyHeaderCommand = new RelayCommand(this.OnShowCompanyHeader);
            this.OpeningStatementSlCommand = new RelayCommand(() => SetupStatementsSlDialog(Opening));
            this.ClosingStatementSlCommand = new RelayCommand(() => SetupStatementsSlDialog(Closing));
        }

        void PopulatePossibleStatements(ModelStatementSLDialogPresenter modelStatementViewModel = null)
        {
            // Rows come from the closed dialog when one is passed, otherwise from a new dialog
            // model tagged Opening; only each row's Name is used.
            var bdat = (modelStatementViewModel ?? GetStatementsDialogModel(Opening)).StatementSLViewModel.ListData;


            // Names are split by personal and firm sharing, and each side has duplicate names
            // removed. The statement rows here keep no sharing (no IsSharedString), so every name is
            // taken as the firm's and no personal copy is found to delete.
            List<string> personal = new List<string>();
            List<string> firm = bdat.Select(row => row.Name).Distinct().ToList();

            foreach (var repeatedKey in personal.Intersect(firm))
            {
                Xm8State.Xm8Tables.ModelOpeningStatement.Delete(Xm8State.ProfileCode, repeatedKey);
            }

            // Union drops names already present, so ToDictionary never meets a duplicate key;
            // names A, B, A give {A: A, B: B}.
            var possibleStatements =
                personal
                .Union(firm)
                .ToDictionary((name) => name,
                              (name) => name);

            // One dictionary instance backs both pickers, so the opening and closing choices are
            // always the same set.
            PossibleOpeningStatements = possibleStatements;
            PossibleClosingStatements = possibleStatements;

            // Asks again for the MD_STAT_EDT profiles if the earlier request has not yet filled
            // the field.
            if (_profilesWithAllowingEditingStatements == null)
            {
                _model.Xm8State.GetProfilesWithAvailableAsync(AvailableEnum.MD_STAT_EDT, (profiles) =>
                {
                    _profilesWithAllowingEditingStatements = profiles;
                });
            }
        }

        private ModelStatementSLDialogPresenter GetStatementsDialogModel(string statementType)
        {

            // The Tag carries Opening or Closing through to ModelStatementSlClosed, which routes
            // the selection by it.
            var dialogModel = new ModelStatementSLDialogModel(_model.Xm8State, null, _profilesWithAllowingEditingStatements, true, false)
            {
                Tag = statementType
            };

            var presenter = new ModelStatementSLDialogPresenter(dialogModel);

            return presenter;
        }

        void SetupStatementsSlDialog(string statementType)
        {
            // Kept in a field because the closed event passes only the dialog model, and the
            // handler also needs the presenter's view model.
            _statementSlDialogPresenter = GetStatementsDialogModel(statementType);
            _statementSlDialogPresenter.WindowClosedEvent += ModelStatementSlClosed;

            // With no subscriber to ShowStatementSl no dialog is shown, so the close handler never
            // runs.
            ShowStatementSl?.Invoke(_statementSlDialogPresenter);
        }

        private void ModelStatementSlClosed(ModelStatementSLDialogModel model)
        {
            var viewModel = _statementSlDialogPresenter.StatementSLViewModel;

            // The choices are rebuilt from the dialog's own rows every time (the paged list here does not tell
            // whether its data changed), which may also delete duplicate personal entries.
            PopulatePossibleStatements(_statementSlDialogPresenter);

            // Choices are refreshed even on cancel, but only an accepted dialog that carries a tag
            // changes a statement.
            if (viewModel.DialogAccepted && model.Tag != null)
            {
                string text = model.Tag as string;
                string selectedOption;
                if (viewModel.WasNoneLinkClicked)
                {
                    // The None link stores the localized none text as the statement, not an empty
                    // string.
                    selectedOption = Ixrerio.Data.Res.RS.REP_UI_NONE;
                }
                else
                {
                    // Accepted with nothing selected leaves the current statement as it was.
                    if (viewModel.SelectedRows.Count == 0) return;

                    // Only the first selected row counts; a row of another type gives null, which
                    // is then stored as the statement.
                    selectedOption = (viewModel.SelectedRows[0] as ModelStatementRow)?.Name;
                }
                // A tag other than Opening or Closing changes nothing.
                switch (text)
                {
                    case Opening:
                        OpeningStatement = selectedOption;
                        break;

                    case Closing:
                        ClosingStatement = selectedOption;
                        break;
                }
            }
        }

        void PopulatePossibleCompanyHeaders(CompanyHeaderSLViewModel companyViewModel = null)
        {
            // Rows come from the finished list when one is passed, otherwise from a new view model
            // built for the current profile.
            var bdat = (companyViewModel ?? GetCompanyHeaderViewModel()).Rows;

            var personal = new Dictionary<string, string>();
            var firm = new Dictionary<string, string>();

            // The header rows here keep no sharing (no IsSharedString), so every header is taken as the firm's.
            foreach (var row in bdat)
            {
                // The first row for a code wins, so Add never throws on a repeated code; rows (H1,
                // Main) then (H1, Alt) give H1 → Main.
                if (!firm.ContainsKey(row.Code))
                {
                    firm.Add(row.Code, row.Name);
                }
            }

            foreach (var key in firm.Keys)
            {
                if (personal.ContainsKey(key))
                {
                    personal.Remove(key);
                    Xm8State.Xm8Tables.CompanyHeader.Delete(Xm8State.ProfileCode, key);
                    personal.Add(key, firm[key]);
                }
                else
                {
                    personal.Add(key, firm[key]);
                }
            }

            // The result maps each header code to its name and replaces the whole choice
            // dictionary.
            PossibleCompanyHeaders = personal;
        }

        CompanyHeaderSLViewModel GetCompanyHeaderViewModel()
        {
            // Built with the MP_EMPL profiles as currently known and the current profile code as
            // the only entry of its profile list.
            return new CompanyHeaderSLViewModel(Xm8State, _profilesAllowingEdit, new List<string> { Xm8State.ProfileCode });
        }

        void OnShowCompanyHeader()
        {
            // While the MP_EMPL profiles are unknown, the command is disabled so repeated clicks
            // cannot queue more lookups. The callback then opens the list and re-enables the
            // command.
            if (_profilesAllowingEdit == null)
            {
                ShowCompanyHeaderCommand.IsEnabled = false;
                Xm8State.GetProfilesWithAvailableAsync(AvailableEnum.MP_EMPL, profiles =>
                {
                    _profilesAllowingEdit = new HashSet<string>(profiles);
                    DoShowCompanyHeader();
                    ShowCompanyHeaderCommand.IsEnabled = true;
                });
            }
            else
            {
                DoShowCompanyHeader();
            }
        }

        private void DoShowCompanyHeader()
        {
            var viewModel = new CompanyHeaderSLViewModel(Xm8State, _profilesAllowingEdit, new List<string> { Xm8State.ProfileCode });
            // Paging is turned off, and the finished handler is attached before the view model
            // goes out through OpenCompanyHeaderSl.
            viewModel.HasPaging = false;

            viewModel.ViewModelFinished += HandleCompanyHeaderFinished;
            OpenCompanyHeaderSl?.Invoke(viewModel);
        }

        void HandleCompanyHeaderFinished(object sender, SmartListFinishedEventArgs<CompanyHeaderPagedSlRow> e)
        {
            var viewModel = sender as CompanyHeaderSLViewModel;
            if (viewModel != null)
            {
                // Unsubscribed first so the handler runs once per opened list. The choices are
                // rebuilt before the selection is read, so the fallback below checks against
                // current codes.
                viewModel.ViewModelFinished -= HandleCompanyHeaderFinished;
                // Repopulated every time: the view model here does not tell whether its data changed.
                PopulatePossibleCompanyHeaders(viewModel);
            }

            if (e.WasNoneSelected)
            {
                // An empty header code stands for none chosen.
                CompanyHeader = ""; // Reset to NONE
            }
            else if (e.SelectedRows != null)
            {
                // Only the first selected row's code is kept.
                var data = e.SelectedRows.First();
                CompanyHeader = data.Code;
            }
            else if (viewModel != null)
            {
                // With no selection, the current header survives only if its code is still a
                // choice. For example, if header H2 was removed in the list, no H2 key remains and
                // the header becomes empty.
                CompanyHeader = !string.IsNullOrEmpty(CompanyHeader) && PossibleCompanyHeaders.ContainsKey(CompanyHeader) ? CompanyHeader : "";
            }
        }

        #endregion Private Methods

        #region Overrides

        /// <summary>
        /// Requests any profile list still missing, rebuilds all choices, then raises a change
        /// notification with no property name.
        /// </summary>
        public override void Refresh()
        {
            PopulatePossibleData();
            OnChange();
        }

        #endregion Overrides
    }
}
