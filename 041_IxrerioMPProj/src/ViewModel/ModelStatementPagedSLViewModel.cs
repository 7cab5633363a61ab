namespace Ixrerio.MP.Proj.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using Core.Busi;
    using Core.Data;
    using Core.Data.Enums;
    using Core.Interface.ITables;
    using Core.MP.Model.UI.Extended;
    using Core.MP.ViewModel;
    using Core.Sys;
    using GalaSoft.MvvmLight.Command;
    using Ixrerio.Busi.DataTransfer;
    using Ixrerio.Data;
    using Ixrerio.Data.Res;
    using Ixrerio.Data.SmartListRows;
    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.Global.Model.Messages;
    using Ixrerio.MP.Proj.Model;
    using Ixrerio.MP.Proj.Presenter;
    using RelayCommand = GalaSoft.MvvmLight.Command.RelayCommand;

    public class ModelStatementPagedSLViewModel : XactSmartListViewModelBase<ModelStatementRow>
    {
        #region Constants and Fields

        /// <summary>
        /// Time to wait until executing after stopping the search (single keystroke)
        /// </summary>
        private const int SEARCH_WAIT = 300;

        /// <summary>
        /// Time to wait until executing after stopping the search (two or less keystrokes)
        /// </summary>
        private const int SHORT_TEXT_SEARCH_WAIT = 1000;

        /// <summary>
        /// Multiplies the wait time when the SlowSearch flag is true.
        /// </summary>
        private const int  SLOW_SEARCH_MULTIPLIER = 3;

        /// <summary>
        /// Opens the manage model statement window.
        /// </summary>
        public Action<ManageModelStatementPresenter> OpenManageModelStatement;

        /// <summary>
        /// Closes the window with the dialog result.
        /// </summary>
        public Action<bool> CloseWindow;

        /// <summary>
        /// Tracks whether the smartlist is in the process of searching by text.
        /// </summary>
        private bool _isTiming;

        /// <summary>
        /// tracks the last time that we triggered a data request based on a user search change.
        /// </summary>
        private DateTime _lastTimeStamp;

        /// <summary>
        /// interally tracks whether we are in the deleting process
        /// </summary>
        private bool _deleting;

        /// <summary>
        /// Tracks whether this smartlist is part of a composite view(dialog)
        /// </summary>
        private bool _isDialog;

        /// <summary>
        /// The row that the subwindow adds 
        /// </summary>
        private ModelStatementRow _rowAdding;

        /// <summary>
        /// The row that the subwindow edits. 
        /// </summary>
        private ModelStatementRow _rowEditing;

        /// <summary>
        /// is this a readonly edit
        /// </summary>
        private bool _readOnlyEdit;

        /// <summary>
        /// What is the content of the edit/view
        /// </summary>
        private string _editBtnContent;

        /// <summary>
        /// Tracks the information to be deleted while working.
        /// </summary>
        private List<IPagedSmartListRow> _toDelete;

        /// <summary>
        /// Raised when statements are deleted.
        /// </summary>
        public event Action<List<ModelOpeningStatementKey>> StatementsDeleted;

        /// <summary>
        /// Action that notifies a selection changed has occurred
        /// </summary>
        public event Action SelectionChanged;

        private bool _sortDecending = false;

        private bool _sendListOptEnabled;

        private bool _otherOptEnabled;

        private bool _allowDuplicateOpt;

        private bool _allowNoneItem;

        private bool _isReadOnly;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelStatementPagedSLViewModel" /> class.
        /// </summary>
        /// <param name="state">
        /// Application state (no db dependency)
        /// </param>
        /// <param name="profileFilterAndLookup">
        /// a dictionary of profileIDs to profilenames (ProfileID-ProfileName)
        /// not null if the profile filter control is visible 
        /// When IE == null (no profile filtering), profiles only see their own statements
        /// </param>
        /// <param name="profilesAllowingEdit">
        /// a list of profiles with rights to save any model stmnt </param>
        /// <param name="isDialog">
        /// a flag indicating this grid is a dialog.
        /// </param>
        /// <param name="showNoneItem">
        /// shows a none link
        /// </param>
        /// <param name="isReadOnly"></param>
        public ModelStatementPagedSLViewModel(
            [NotNull]IXm8State state, 
            [CanBeNull]Dictionary<string, string> profileFilterAndLookup, 
            [CanBeNull]List<string> profilesAllowingEdit,
            bool isDialog, 
            bool showNoneItem, 
            bool isReadOnly
            )
        {
            _isReadOnly = isReadOnly;
            this.State = state;
            this.InitializeCommands();
            this.EditContent = RS.EWD2_VIEW;
            this.ProfileNamesToUsedNamesMap = new Dictionary<string, HashSet<string>>();

            this.ProfilesAllowingEdit = profilesAllowingEdit;
            this.ProfileFilterAndLookup = profileFilterAndLookup;
            _isDialog = isDialog;

            this.AllowView = _isReadOnly;
            this.AllowOkCancelHelp = isDialog && !isReadOnly;
            this.PrintOptCommand = new Core.Sys.RelayCommand<object>(this.OnPrintClick);
            this.PrintPreviewOptCommand = new Core.Sys.RelayCommand<object>(this.OnPrintPreviewClick);
            this.ExcelOptCommand = new Core.Sys.RelayCommand<object>(this.OnExcelClick);

            // Editing counts as allowed when at least one profile grants edit rights.
            bool allowEdit = ProfilesAllowingEdit != null && ProfilesAllowingEdit.Count > 0;
            // Duplicate needs edit rights and a list that is not read-only.
            AllowDuplicateOpt = isReadOnly ? false : allowEdit;
            // Add, edit and delete also need duplicate rights. On top of that, either the profile
            // filter must be present, or the current profile must be one of the editable profiles.
            AllowAddEditDelete = (AllowDuplicateOpt) &&
                    (ProfileFilterAndLookup != null || (allowEdit && ProfilesAllowingEdit.Contains(this.State.ProfileCode)));
            AllowNoneItem = showNoneItem;

            this.SelectAllOptCommand = new RelayCommand(this.OnSelectAllClick);
            this.DuplicateOptCommand = new RelayCommand(
                this.OnDuplicateClick, 
                () =>
                    {
                        // Duplicate works on exactly one row, and that row's profile must allow
                        // editing.
                        if (this.SelectedRows.Count != 1)
                        {
                            return false;
                        }

                        return this.SelectedRows.Any(r => { return ProfilesAllowingEdit.Contains((r as ModelStatementRow).ProfileCode); });
                    });
            this.PrintOptCommand = new Core.Sys.RelayCommand<object>(this.OnPrintClick);
            this.PrintPreviewOptCommand = new Core.Sys.RelayCommand<object>(this.OnPrintPreviewClick);
            this.ExcelOptCommand = new Core.Sys.RelayCommand<object>(this.OnExcelClick);

            if (AllowNoneItem)
            {
                this.SelectNoneOptCommand = new RelayCommand(this.OnSelectNoneClick);
            }

            // The profile column only helps when more than one profile can appear in the list.
            this.ShowProfileCol = profileFilterAndLookup != null && profileFilterAndLookup.Count > 1;
            this.SLDataHandler = new ModelStatementDataHandler(this.ProfileFilterAndLookup, this.State);
            this.SLDataHandler.GetPagedDataCompleted += this.SLDataHandlerOnGetPagedDataCompleted;
            this.SLDataHandler.RefreshPagedData += this.SLDataHandlerOnRefreshPagedData;
            this.SLDataHandler.BusyStatusChanged += SLDataHandler_BusyStatusChanged;

            this.OtherOptEnabled = true;
            // Commands re-query their can-execute state now, because the permission flags have
            // only just been set.
            this.OkBtnCommand.RaiseCanExecuteChanged();
            this.DeleteBtnCommand.RaiseCanExecuteChanged();
            this.EditBtnCommand.RaiseCanExecuteChanged();
            this.ViewBtnCommand.RaiseCanExecuteChanged();
            this.SearchTBText = null;
            HasPaging = true;
            // Page size is set before the first query, so the first request already asks for 20
            // rows.
            this.PagingModule.MaxRowsPerPage = 20;
            // This is the first data load. Its results arrive through
            // SLDataHandlerOnGetPagedDataCompleted.
            this.UpdateRowData();
        }

        #endregion 

        #region Properties


        /// <summary>
        /// Gets the list of commands supported by this page - add/edit/delete
        /// </summary>
        public RelayCommand OkBtnCommand { get; private set; }

        /// <summary>
        /// Gets the list of commands supported by this page - add/edit/delete
        /// </summary>
        public RelayCommand CancelBtnCommand { get; private set; }

        /// <summary>
        /// Gets the list of commands supported by this page - add/edit/delete
        /// </summary>
        public RelayCommand AddBtnCommand { get; private set; }

        /// <summary>
        /// Gets the list of commands supported by this page - add/edit/delete
        /// </summary>
        public RelayCommand EditBtnCommand { get; private set; }

        /// <summary>
        /// Gets the list of commands supported by this page - add/edit/delete
        /// </summary>
        public RelayCommand DeleteBtnCommand { get; private set; }

        /// <summary>
        /// Gets the list of commands supported by this page - add/edit/delete
        /// </summary>
        public RelayCommand ViewBtnCommand { get; private set; }

        /// <summary>
        /// Gets the list of commands supported by this page - add/edit/delete
        /// </summary>
        public RelayCommand PublishCommand { get; private set; }

        /// <summary>
        /// Gets the list of commands supported by this page - add/edit/delete
        /// </summary>
        public RelayCommand ItemChosenCommand { get; private set; }

        /// <summary>
        /// Gets the list of commands supported by this page - add/edit/delete
        /// </summary>
        public RelayCommand SelectNoneOptCommand { get; private set; }

        /// <summary>
        /// Gets the list of commands supported by this page - add/edit/delete
        /// </summary>
        public RelayCommand SelectAllOptCommand { get; private set; }

        /// <summary>
        /// Gets the list of commands supported by this page - add/edit/delete
        /// </summary>
        public RelayCommand DuplicateOptCommand { get; private set; }

        /// <summary>
        /// Gets the list of commands supported by this page - add/edit/delete
        /// </summary>
        public Core.Sys.RelayCommand<object> PrintOptCommand { get; private set; }

        /// <summary>
        /// Gets the list of commands supported by this page - add/edit/delete
        /// </summary>
        public Core.Sys.RelayCommand<object> PrintPreviewOptCommand { get; private set; }


        /// <summary>
        /// Gets the list of commands supported by this page - add/edit/delete
        /// </summary>
        public Core.Sys.RelayCommand<object> ExcelOptCommand { get; private set; }

        /// <summary>
        /// Gets or sets whether this page is operating in slow search mode (where the wait before searching is longer).
        /// </summary>
        /// <remarks>
        /// Used by the filter for the appliation statement filter.
        /// </remarks>
        public bool SlowSearch { get; set; }

        /// <summary>
        /// Gets the state.
        /// </summary>
        internal IXm8State State { get; set; }

        /// <summary>
        /// Gets or sets the list of profiles that this user can add and edit statements for.
        /// </summary>
        public List<string> ProfilesAllowingEdit { get; set; }

        /// <summary>
        /// Gets or sets the dictionary of profiles to lookup (Key is a profile id, the value is the profile name).
        /// </summary>
        internal Dictionary<string, string> ProfileFilterAndLookup { get; set; }

         /// <summary>
        /// Gets or sets _profile names to used names map.
        /// </summary>
        public Dictionary<string, HashSet<string>> ProfileNamesToUsedNamesMap { get; set; }

        /// <summary>
        /// Gets the grid handler
        /// </summary>
        [NotNull]
        public ModelStatementDataHandler SLDataHandler { get; private set; }

        /// <summary>
        /// Gets or sets the grids sort column
        /// </summary>
        public override string SortColumn
        {
            get
            {
                return this.SLDataHandler.SortColumn;
            }

            set
            {
                this.SLDataHandler.SortColumn = value;
                OnChange("SortColumn");
            }
        }

        /// <summary>
        /// Gets or sets whether we are sorting ascending (0) or descending(1)
        /// </summary>
        public override bool SortDecending
        {
            get
            {
                return _sortDecending;
            }

            set
            {
                _sortDecending = value;
                UpdateRowData();
                OnChange("SortDecending");
            }
        }

        /// <summary>
        /// When the search text changes, we initialize the search process.
        /// </summary>
        protected override void SearchTextChanged()
        {
            // This is a debounce. While a wait is running, each keystroke only moves the timestamp
            // forward, so the search fires once typing has paused for the whole wait period.
            if (_isTiming)
            {
                _lastTimeStamp = DateTime.Now;
            }
            else
            {
                // Clearing the text to null only stamps the time and starts no wait, so no search
                // runs for a null text.
                if (SearchTBText == null)
                {
                    _lastTimeStamp = DateTime.Now;
                    return;
                }

                // subscribe if not timing
                if (!_isTiming)
                {
                    // The Rendering event fires once per WPF frame, which gives a cheap poll on
                    // the UI thread. It stays subscribed only while _isTiming is true, and
                    // TextChangeDelaySearch removes it once the search fires.
                    CompositionTarget.Rendering += TextChangeDelaySearch;
                    _lastTimeStamp = DateTime.Now;
                    _isTiming = true;
                }
            }
        }

        /// <summary>
        /// Delay to see if the search string has stopped changing, then we will search...
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void TextChangeDelaySearch(object sender, EventArgs e)
        {
            // This runs every frame while a search is pending. It fires once the time since the
            // last keystroke is longer than the wait for the current text length.
            DateTime time = DateTime.Now;
            double elapsedTime = (time - _lastTimeStamp).TotalMilliseconds;
            // Short texts match many rows, so the wait is longer for them. Under 3 characters the
            // wait is 1000 ms, and at 3 or more it is 300 ms. With SlowSearch on, these become
            // 3000 ms and 900 ms.
            int searchWait = SearchTBText != null && SearchTBText.Length >= 3 ? SEARCH_WAIT : SHORT_TEXT_SEARCH_WAIT;
            if (SlowSearch)
            {
                searchWait = searchWait * SLOW_SEARCH_MULTIPLIER;
            }

            if (elapsedTime > searchWait)
            {
                // This check stops a second search in the same frame burst after the handler has
                // already unsubscribed.
                if (_isTiming)
                {
                    // unsubscribe
                    CompositionTarget.Rendering -= TextChangeDelaySearch;

                    // A new search text gives a new result set, so paging goes back to the first
                    // page. Otherwise the old page index could point past the new results.
                    PagingModule.PageIndex = 1;
                    UpdateRowData();                     

                    _isTiming = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating if this smart list is a target of a composition dialog (flags whether a profile select happened).
        /// </summary>
        public bool DialogAccepted { get; internal set; }

        /// <summary>
        /// Gets or sets whether the none button was clicked.
        /// </summary>
        public bool WasNoneLinkClicked { get; internal set; }

        /// <summary>
        /// Returns the list of rows to view
        /// </summary>
        public ObservableCollection<ModelStatementRow> ListData
        {
            get
            {
                return this.SLDataHandler.ListData;
            }
        }

        /// <summary>
        /// updates the row data
        /// </summary>
        protected override void UpdateRowData(Action onComplete = null)
        {
            // grab the defaults
            PagedQueryParams e = this.SLDataHandler.GetPagedQueryParams();

            // update the specifics
            e.SearchString = this.SearchTBText;
            // Row numbers sent to the data handler start at 1. With 20 rows per page, page 1
            // starts at row 1 and page 3 starts at row 41.
            e.FirstRow = ((this.PagingModule.PageIndex - 1) * this.PagingModule.MaxRowsPerPage) + 1;
            e.MaxRows = this.PagingModule.MaxRowsPerPage;
            e.Descending = _sortDecending;

            this.SLDataHandler.GetPagedData(e);
            base.UpdateRowData();
        }

        /// <summary>
        /// Was the send list option requested, if so, it will end up having to arrive here...
        /// </summary>
        public bool SendListOptEnabled
        {
            get
            {
                return _sendListOptEnabled;
            }

            set
            {
                _sendListOptEnabled = value;
                this.OnChange("SendListOptEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating that other is enabled.
        /// </summary>
        public bool OtherOptEnabled
        {
            get
            {
                return _otherOptEnabled;
            }

            set
            {
                _otherOptEnabled = value;
                this.OnChange("OtherOpt");
            }
        }

        /// <summary>
        /// Gets or sets whether we allow duplication
        /// </summary>
        public bool AllowDuplicateOpt
        {
            get
            {
                return _allowDuplicateOpt;
            }

            set
            {
                _allowDuplicateOpt = value;
                if (DuplicateOptCommand != null)
                {
                    DuplicateOptCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether we allow add, edit and delete
        /// </summary>
        public bool AllowAddEditDelete { get; set; }

         /// <summary>
        /// Gets or sets whether we allow the ok/cancle help buttons
        /// </summary>
        public bool AllowOkCancelHelp { get; set; }

        public bool AllowView { get; set; }

        /// <summary>
        /// Gets or sets whether this control allows one to select no statement
        /// </summary>
        public bool AllowNoneItem
        {
            get
            {
                return _allowNoneItem;
            }

            private set
            {
                _allowNoneItem = value;
                if (DuplicateOptCommand != null)
                {
                    DuplicateOptCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Gets the select none text
        /// </summary>
        public string SelectNoneText
        {
            get
            {
                return RS.NO_STATEMENT;
            }
        }

        /// <summary>
        /// Gets whether the close button is shown
        /// </summary>
        public bool ShowClose
        {
            get
            {
                return !AllowOkCancelHelp && _isDialog;
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating that the profile statement selection smartlist should include a column with profiles.
        /// </summary>
        /// <remarks>
        /// This property can be set on xaml.
        /// </remarks>
        public bool ShowProfileCol { get; set; }

        /// <summary>
        /// Gets a value indicating whether excel exists.
        /// </summary>
        public bool ExcelExists
        {
            get
            {
                return ExcelUtils.ExcelExists;
            }
        }

        /// <summary>
        /// Gets or sets whether we display the send to other options.
        /// </summary>
        public bool HasPublish
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the dup header.
        /// </summary>
        public string DuplicateHeader
        {
            get
            {
                return Core.Data.Res.RS.DUPLICATE_MENU;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the commands.
        /// </summary>
        private void InitializeCommands()
        {
            // Ok accepts zero selected rows so the dialog can close with "no statement". More than
            // one row is refused.
            this.OkBtnCommand = new RelayCommand(this.OnOkClick, () => this.SelectedRows != null && this.SelectedRows.Count <= 1);
            this.CancelBtnCommand = new RelayCommand(this.OnCancelClick);
            this.AddBtnCommand = new RelayCommand(this.OnAddClick);
            this.EditBtnCommand = new RelayCommand(this.OnEditClick, () => this.SelectedRows != null && this.SelectedRows.Count == 1);
            // Delete is enabled when at least one selected row belongs to an editable profile.
            // Rows from other profiles are filtered out later in OnDeleteClick.
            this.DeleteBtnCommand = new RelayCommand(this.OnDeleteClick, () => this.SelectedRows != null && this.SelectedRows.Count > 0 && ProfilesAllowingEdit != null && this.SelectedRows.Any(r=>{return ProfilesAllowingEdit.Contains((r as ModelStatementRow).ProfileCode);} ));
            this.ViewBtnCommand = new RelayCommand(this.OnViewClick, () => this.SelectedRows != null && this.SelectedRows.Count == 1);
            this.PublishCommand = new RelayCommand(this.OnPublishCommand);
            this.ItemChosenCommand = new RelayCommand(this.OnItemChosen);
        }

        /// <summary>
        /// Handles the item chosen command
        /// </summary>
        private void OnItemChosen()
        {
            // A double-click or other chosen item accepts the pick when the list is an Ok/Cancel
            // dialog. Otherwise it opens the edit or view window.
            if (this.AllowOkCancelHelp)
            {
                this.OkBtnCommand.Execute(null);
            }
            else
            {
                this.EditBtnCommand.Execute(null);
            }
        }

        /// <summary>
        /// Updates the content of the edit button (might be view instead).
        /// </summary>
        public string EditContent
        {
            get
            {
                return _editBtnContent;
            }

            set
            {
                _editBtnContent = value;
                OnChange("EditContent");
            }
        }

        /// <summary>
        /// Handles the click of a send list to button
        /// </summary>
        private void OnPublishCommand()
        {
            var pmc = new ObservableCollection<string>(SelectedRows.Cast<ModelStatementRow>().Select(r => r.ProfileCode));
            var all = new ObservableCollection<ModelOpeningStatementKey>(SelectedRows.Cast<ModelStatementRow>().Select(r => new ModelOpeningStatementKey(r.ProfileCode, r.Name)));
            var ss = new SmartObjectService(State);
            ss.PublishModelStatements(pmc, all, true, true, (s, r) =>
            {
                this.ShowInfoWithNoParent(s ? RS.PUBLISH_SUCCEEDED : r);
            });
        }

        /// <summary>
        /// Handle click of ok button
        /// </summary>
        private void OnOkClick()
        {
            this.CloseAndCleanUp(true);
        }

        /// <summary>
        /// Handle click of cancel button
        /// </summary>
        private void OnCancelClick()
        {
            this.CloseAndCleanUp(false);
        }

        /// <summary>
        /// Data has finished updating 
        /// </summary>
        /// <param name="deletedKeys"> the list of keys that were updated, if this null, that means a workflow or delete issue occurred </param>
        private void DeleteRowsComplete(List<ModelOpeningStatementKey> deletedKeys)
        {
            // A null key list means the delete did not complete. The rows stay, and the guard is
            // left for the caller to reset.
            if (deletedKeys == null)
            {
                return;
            }

            List<ModelStatementRow> deleted = new List<ModelStatementRow>();
            // Each returned key removes at most one row, namely the first copied row with the same
            // profile and name.
            foreach (ModelOpeningStatementKey modelStmntKey in deletedKeys)
            {
                foreach (ModelStatementRow row in this._toDelete)
                {
                    if (row.ProfileCode != modelStmntKey.Profile)
                    {
                        continue;
                    }

                    if (row.Name != modelStmntKey.Name)
                    {
                        continue;
                    }

                    deleted.Add(row);
                    break;
                }
            }

            foreach (ModelStatementRow row in deleted)
            {
                string name = row.Name ?? string.Empty;
                // Freeing the name lets a later add or rename in that profile reuse it. A null
                // profile or name is treated as an empty string to match how the map is keyed.
                if (ProfileNamesToUsedNamesMap.ContainsKey(row.ProfileCode ?? string.Empty))
                {
                    ProfileNamesToUsedNamesMap[row.ProfileCode ?? string.Empty].Remove(name);
                }

                this.ListData.Remove(row);
            }

            this._deleting = false;
            this._toDelete = null;
        }

        /// <summary>
        /// Returns a name that no loaded statement in the given profile uses. Only the rows on the
        /// current page are checked.
        /// </summary>
        public string GetNewName(string profile, string name)
        {
            SysDictionary<string> names = new SysDictionary<string>();
            foreach (var statement in ListData)
            {
                if (statement.ProfileCode != profile)
                {
                    continue;
                }
                names.Add(statement.Name ?? string.Empty);
            }

            string newCode = name;
            // Keeps calling IncrementCode on the candidate until it no longer clashes. The name is
            // returned unchanged when it is already free.
            while (names.Contains(newCode))
            {
                SysString.IncrementCode(ref newCode, 32);
            }

            return newCode;
        }

        /// <summary>
        /// Called by the statement filter SL and the dialog to clear and let the parent know it is done.. also the 
        /// smartlist calls this
        /// </summary>
        /// <param name="dialogResult"> the result flag </param>
        public void CloseAndCleanUp(bool dialogResult)
        {
            CleanUp();
            // DialogAccepted is assigned before CloseWindow runs, so the window's handler reads
            // the final result. Event handlers are detached first so a closing list takes no
            // further data callbacks.
            SysAction.RunAction(this.CloseWindow, this.DialogAccepted = dialogResult);
        }

        /// <summary>
        /// selects or clears the selection of all rows
        /// </summary>
        /// <param name="selected">
        /// the bool value to set to
        /// </param>     
        public void SelectDeSelectAll(bool selected)
        {
            // SelectedRows and _selectedRows are cleared and filled separately. Select-all adds
            // every row of the loaded page only.
            this.SelectedRows.Clear();       
            if (selected)
            {
                this._selectedRows.AddRange(this.Rows);
            }
            
            this.OnChange("SelectedRows");
        }

        public IEnumerable<object> GetSelectedItems()
        {
            return SelectedRows;
        }

        /// <summary>
        /// Handles the busy status changes
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event data
        /// </param>
        private void SLDataHandler_BusyStatusChanged(object sender, BusyStatusEventArgs e)
        {
            this.IsBusy = e.IsBusy;    
        }

        /// <summary>
        /// handles the refresh event from the grid handler
        /// </summary>
        /// <param name="sender">
        /// </param>
        private void SLDataHandlerOnRefreshPagedData(object sender, RefreshPagedDataEventArgs refreshPagedDataEventArgs)
        {
            UpdateRowData();
        }

        /// <summary>
        /// Handles the got rows event.
        /// </summary>
        /// <param name="sender">
        /// </param>
        private void SLDataHandlerOnGetPagedDataCompleted(object sender, GetPagedDataCompletedEventArgs getPagedDataCompletedEventArgs)
        {
            // Each completed query replaces the page's rows rather than adding to them.
            this._rows.Clear();
            this._rows.AddRange(getPagedDataCompletedEventArgs.ReturnRows.Cast<ModelStatementRow>());

            // The pager uses the server's total row count, not the page size, to compute the
            // number of pages.
            PagingModule.ItemCount = getPagedDataCompletedEventArgs.QueryParams.TotalRows;
        }

        /// <summary>
        /// Handles a selection change.
        /// </summary>
        protected override void OnSelectionChanged()
        {
            this.DeleteBtnCommand.RaiseCanExecuteChanged();
            this.OkBtnCommand.RaiseCanExecuteChanged();
            this.EditBtnCommand.RaiseCanExecuteChanged();
            this.ViewBtnCommand.RaiseCanExecuteChanged();

            if (this.SelectedRows.Any())
            {
                var ISelectedRows = this.SelectedRows;
                // One selected row from a profile without edit rights turns the button into View
                // for the whole selection. Edit is shown only when every row is editable and the
                // list is not read-only. With nothing selected, the label stays as it was.
                if (ProfilesAllowingEdit == null || ISelectedRows.Any(r => { return !ProfilesAllowingEdit.Contains((r as ModelStatementRow).ProfileCode); }))
                {
                    EditContent = RS.EWD2_VIEW;
                }
                else if (!_isReadOnly)
                {
                    EditContent = RS.EWD2_EDIT;
                }
            }

            // Sending the list only makes sense when rows are loaded.
            this.SendListOptEnabled = ListData.Count > 0;

            // Notify the outside world of this
            Action selChangedAction = this.SelectionChanged;
            if (selChangedAction != null)
            {
                selChangedAction();
            }

            base.OnSelectionChanged();
        }

        /// <summary>
        /// Handles the add of a statement
        /// </summary>
        private void OnAddClick()
        {
            this._rowEditing = null;
            var vm = new ManageModelStatementModel(this.State, ProfileFilterAndLookup, ProfileNamesToUsedNamesMap, ProfilesAllowingEdit);
            this.ShowStatement(vm);
        }

        /// <summary>
        /// Handles the edit of a statement
        /// </summary>
        private void OnEditClick()
        {
            _readOnlyEdit = false;
            this.OnEditViewClick();
        }

        /// <summary>
        /// Handles the deleting of the selected statements
        /// </summary>
        private void OnDeleteClick()
        {
            // Guards against a second delete starting while the confirmation or the asynchronous
            // delete is still pending.
            if (this._deleting)
            {
                return;
            }

            _deleting = true;
            // A copy of the selection is kept, because RefreshData clears SelectedRows before
            // DeleteRowsComplete matches the deleted keys back to rows.
            this._toDelete = new List<IPagedSmartListRow>(this.SelectedRows.Cast<IPagedSmartListRow>());

            var rowsDeleted = new ObservableCollection<ModelStatementRow>();
            var keys = new List<ModelOpeningStatementKey>();

            string excludedProfileNames = string.Empty;
            if (ProfilesAllowingEdit != null)
            {
                foreach (ModelStatementRow row in this._toDelete)
                {
                    // Rows whose profile lacks edit rights are not deleted. Their profile names
                    // are gathered once each for a single warning. Rows with an empty profile code
                    // are still deleted.
                    if (!string.IsNullOrEmpty(row.ProfileCode) && !ProfilesAllowingEdit.Contains(row.ProfileCode))
                    {
                        if (!excludedProfileNames.Contains(row.ProfileCode))
                        {
                            // Without a profile lookup, the warning lists empty names.
                            string profileName = this.ProfileFilterAndLookup == null ? string.Empty : this.ProfileFilterAndLookup[row.ProfileCode];
                            if (excludedProfileNames.Length > 0)
                            {
                                excludedProfileNames += ", ";
                            }
                            
                            excludedProfileNames += profileName;
                        }

                        continue;
                    }
                    keys.Add(new ModelOpeningStatementKey(row.ProfileCode, row.Name));
                    rowsDeleted.Add(row);
                }
            }

            // The warning does not stop the delete. The question below still runs for the keys
            // that remain allowed.
            if (excludedProfileNames.Length > 0)
            {
                this.SendWarning(RS.PROFILE_DOESNT_ALLOW_MODIFYING_LIST(excludedProfileNames)); 
                _deleting = false;
            }

            if (this.State != null)
            {
                this.AskYesNoQuestion(
                    RS.DELETE_SELECTED_ITEMS, 
                    answerIsYes =>
                    {
                        if (answerIsYes)
                        {
                            // Runs when the asynchronous delete returns. Local rows and the
                            // used-name map are updated first. Listeners are then told which keys
                            // were requested, and the page is reloaded.
                            Action<List<ModelOpeningStatementKey>> action = listOfKeys =>
                                {
                                    this.DeleteRowsComplete(listOfKeys);
                                    SysAction.RunAction(this.StatementsDeleted, keys);
                                    if (this.ListData.Count > 0)
                                    {
                                        this.SendListOptEnabled = true;
                                    }

                                    // The page is reloaded after removing the rows, so the paging
                                    // and total counts match the server again.
                                    this.RefreshData(RefreshPagedDataEventArgs.RefreshReason.ItemsRemoved, rowsDeleted, -1);
                                    this._deleting = false;
                                };
                            this.State.Xm8Tables.ModelOpeningStatement.DeleteListAsync(keys, action);
                        }
                        else
                        {
                            // A "no" answer releases the delete guard, since no callback will
                            // come.
                            this._deleting = false;
                        }
                    });
            }
        }

        /// <summary>
        /// Handles the view of the currently selected model statement
        /// </summary>
        private void OnViewClick()
        {
            _readOnlyEdit = true;
            this.OnEditViewClick();
        }   

        private void OnEditViewClick()
        {
            if (this.SelectedRows.Count == 0)
            {
                return;
            }

            // Only the first selected row is opened, even when several are selected.
            this._rowEditing = this.SelectedRows[0] as ModelStatementRow;

            IXm8State state = this.State;
            //Change  Profile if Profile doesn't match
            if (state.ProfileCode != this._rowEditing.ProfileCode)
            {
                state.ChangeProfileAsync(this._rowEditing.ProfileCode, OnEditDataProfileCorrect);
            }
            else
            {
                OnEditDataProfileCorrect(null);
            }
        }

        /// <summary>
        /// Profile is now correct, open the edit window now
        /// </summary>
        /// <param name="error">any errors regarding changing from incorrect to correct profile</param>
        private void OnEditDataProfileCorrect(string error)
        {
            // A null or empty error means the profile is correct, and the statement text is
            // fetched. Any other value is shown and nothing opens.
            if (string.IsNullOrEmpty(error))
            {
                // The row's profile and name are read again when the text arrives. A change to
                // _rowEditing in between would change which statement opens.
                this.State.Xm8Tables.ModelOpeningStatement.GetAsync(this._rowEditing.ProfileCode, this._rowEditing.Name, (text) => EditDataFinishedLoading(_rowEditing.ProfileCode,_rowEditing.Name, text));
            }
            else
            {
                this.ShowError(error);
            }
        }

        private void EditDataFinishedLoading(string profile, string name, string text)
        {
            var vm = new ManageModelStatementModel(name, profile, State, ProfileFilterAndLookup, ProfileNamesToUsedNamesMap, ProfilesAllowingEdit);
            // The window is read-only for View, and also for a profile that lacks edit rights,
            // even when Edit was chosen.
            vm.ReadOnly = _readOnlyEdit || (ProfilesAllowingEdit != null && !ProfilesAllowingEdit.Contains(profile));

            var presenter = new ManageModelStatementPresenter(vm);
            presenter.RtfText = text;
            presenter.WindowClosedEvent += this.ManageModelStatementClosed;
            SysAction.RunAction(this.OpenManageModelStatement, presenter);
        }

        /// <summary>
        /// Handles the duplicate of the currently selected statement as select
        /// </summary>
        private void OnDuplicateClick()
        {
            // Duplicate needs exactly one selected row, matching its can-execute rule.
            if (this._selectedRows.Count != 1)
            {
                return;
            }

            ModelStatementRow row = (ModelStatementRow)this._selectedRows[0];
            string profile = row.ProfileCode;
            string name = row.Name;

            // whatever the new name is, increment it and move it.
            string newCode = this.GetNewName(profile, name);

            // The new name is worked out before the rights check, but nothing is written when the
            // profile lacks edit rights.
            if (ProfilesAllowingEdit != null && !string.IsNullOrEmpty(profile) && !ProfilesAllowingEdit.Contains(profile))
            {
                string profileName = this.ProfileFilterAndLookup == null ? string.Empty : this.ProfileFilterAndLookup[profile];
                this.SendWarning(RS.PROFILE_DOESNT_ALLOW_MODIFYING_LIST(profileName));
                return;
            }

            IModelOpeningStatement tbl = State.Xm8Tables.ModelOpeningStatement;
            // The source text is loaded first, then saved under the new name in the same profile.
            // Both steps are asynchronous and nested in this order.
            tbl.GetAsync(profile, name, rtrnText =>
            {
                ModelOpeningStatementRecord osr = new ModelOpeningStatementRecord(rtrnText, DateTime.Now);
                tbl.AddAsync(profile, new ModelStatement() { Name = newCode, Detail = osr.Text },
                    rtrnMdlSttmnt =>
                    {
                        this._rowAdding = new ModelStatementRow(newCode, profile, "");
                        // _rowAdding lets the refresh select the new copy once the page is
                        // reloaded.
                        RefreshData(RefreshPagedDataEventArgs.RefreshReason.ItemsAdded, this._rowAdding);
                    });
            });
        }

        /// <summary>
        /// Handles the print of selected rowa
        /// </summary>
        private void OnPrintClick(object grid)
        {
            // The busy flag is raised around the print request. It is cleared as soon as Send
            // returns.
            this.SLDataHandler.ChangeBusy(true);
            PrintServiceMessenger.PrintMessenger.Send(new PrintMessage(grid, "Model Statements", false, false));
            this.SLDataHandler.ChangeBusy(false);
        }

        /// <summary>
        /// Handles the print preview of selected rows
        /// </summary>
        private void OnPrintPreviewClick(object grid)
        {
            this.SLDataHandler.ChangeBusy(true);
            PrintServiceMessenger.PrintMessenger.Send(new PrintMessage(grid, "Model Statements", true, false));
            this.SLDataHandler.ChangeBusy(false);
        }

        /// <summary>
        /// Handles the export of selected rows to excel
        /// </summary>
        private void OnExcelClick(object grid)
        {
            this.SLDataHandler.ChangeBusy(true);
            PrintServiceMessenger.PrintMessenger.Send(new ToExcelMessage(grid, false));
            this.SLDataHandler.ChangeBusy(false);
        }

        /// <summary>
        /// Handles the selection of no statement.
        /// </summary>
        private void OnSelectNoneClick()
        {
            // Clearing the selection first makes Ok return no row. WasNoneLinkClicked tells the
            // caller the empty result was chosen on purpose.
            this.SelectDeSelectAll(false);
            this.WasNoneLinkClicked = true;
            this.OnOkClick();
        }

        /// <summary>
        /// Handle select all/none
        /// </summary>
        private void OnSelectAllClick()
        {
            this.SelectDeSelectAll(true);
        }

        /// <summary>
        /// Cleans up the model
        /// </summary>
        public void CleanUp()
        {
            // Detaching from the data handler stops late query results from touching a closed
            // list. Dropping OpenManageModelStatement means no edit window can open from it again.
            if (SLDataHandler != null)
            {
                this.SLDataHandler.GetPagedDataCompleted -= this.SLDataHandlerOnGetPagedDataCompleted;
                this.SLDataHandler.RefreshPagedData -= this.SLDataHandlerOnRefreshPagedData;
                this.SLDataHandler.BusyStatusChanged -= SLDataHandler_BusyStatusChanged;
            }

            this.OpenManageModelStatement = null;
        }
        
        /// <summary>
        /// refreshes the data
        /// </summary>
        public void RefreshData()
        {
            this.RefreshData(RefreshPagedDataEventArgs.RefreshReason.All, null, -1);
        }

        /// <summary>
        /// args to refresh
        /// </summary>
        /// <param name="args">
        /// The args.
        /// </param>
        public void RefreshData(RefreshPagedDataEventArgs.RefreshReason reason, ModelStatementRow args)
        {
            this.RefreshData(RefreshPagedDataEventArgs.RefreshReason.All, new ObservableCollection<ModelStatementRow>() { args }, -1);
        }

        /// <summary>
        /// refreshes the data
        /// </summary>
        public void RefreshData(RefreshPagedDataEventArgs.RefreshReason reason, ObservableCollection<ModelStatementRow> args, int startRow)
        {
            // The old selection is dropped before reloading. Afterwards only the added or edited
            // row is selected again.
            SelectedRows.Clear();
            SLDataHandler.Refresh(reason, args);
            switch (reason)
            {
                case RefreshPagedDataEventArgs.RefreshReason.ItemsAdded:
                    RefreshDataComplete(ref _rowAdding);
                    break;
                case RefreshPagedDataEventArgs.RefreshReason.ItemsEdited:
                    RefreshDataComplete(ref _rowEditing);
                    break;
            }
        }

        /// <summary>
        /// Selects every loaded row whose name and profile match the changed row. The field passed
        /// by ref is then set to null so a later refresh does not select it again.
        /// </summary>
        private void RefreshDataComplete(ref ModelStatementRow changedRow)
        {
            if (changedRow != null)
            {
                foreach (ModelStatementRow row in ListData)
                {
                    if (row.Name == changedRow.Name && row.Profile == changedRow.Profile)
                    {
                        SelectedRows.Add(row);
                    }
                }
            }

            changedRow = null;
        }


        /// <summary>
        /// The presenter reports back through ManageModelStatementClosed. It is only shown if the
        /// host has set OpenManageModelStatement.
        /// </summary>
        private void ShowStatement(ManageModelStatementModel statementModel)
        {
            var presenter = new ManageModelStatementPresenter(statementModel);
            presenter.WindowClosedEvent += this.ManageModelStatementClosed;
            SysAction.RunAction(this.OpenManageModelStatement, presenter);
        }

        /// <summary>
        /// Runs when the add or edit window closes, and only acts when it saved. _rowEditing being
        /// set means an edit; otherwise the save was a new statement.
        /// </summary>
        private void ManageModelStatementClosed(RtfEditorDialogModel rtfmodel)
        {
            // Closing without saving leaves _rowEditing and _rowAdding as they were until the next
            // add, edit or refresh clears them.
            if (rtfmodel.SaveOccurred)
            {
                var newname = rtfmodel.OriginalName;

                if (_rowEditing != null)
                {
                    // The edited row takes the name the dialog returns, so the reselect after the
                    // refresh matches it.
                    _rowEditing.Name = newname;
                    RefreshData(RefreshPagedDataEventArgs.RefreshReason.ItemsEdited, _rowEditing);
                }
                else
                {
                    var profileName = (string)rtfmodel.ComboBoxSelectedItem ?? string.Empty;
                    // Without a profile lookup, new statements go to the current profile.
                    // Otherwise the profile code is found from the display name picked in the
                    // dialog, and it is null when no name matches.
                    var profile = ProfileFilterAndLookup == null ? this.State.ProfileCode : ProfileFilterAndLookup.Where(keyValuePair => keyValuePair.Value == profileName).Select(
                        keyValuePair => { return keyValuePair.Key; }).FirstOrDefault();
                    _rowAdding = new ModelStatementRow(newname, profileName, profile);
                    RefreshData(RefreshPagedDataEventArgs.RefreshReason.ItemsAdded, _rowAdding);
                }
            }
        } 
        #endregion
    }
}
