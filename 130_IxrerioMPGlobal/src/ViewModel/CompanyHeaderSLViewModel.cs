/*
 * Runs a paged, searchable list of company headers. Paging, search text and sort direction go to a
 * CompanyHeaderDataHandler, which loads data asynchronously and hands rows back through its
 * completion event. Each selection change enables or disables commands by checking whether a row's
 * ProfileCode is in the set of profiles allowed to edit. Add and edit open a presenter through
 * OpenAddEditCompanyHeader and, once it closes, ask the handler to refresh; delete and duplicate
 * call asynchronous table methods and then refresh. In dialog mode, OK, Cancel and select-none
 * unsubscribe from the handler and report the result through FinishWithViewModel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Model.Messages;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.MP.Global.ViewModel
{
    public class CompanyHeaderSLViewModel : XactSmartListViewModelBase<CompanyHeaderPagedSlRow>
    {
        #region Fields
        /// <summary>
        /// Debounce intervals in milliseconds: 300 once the search text has 3 or more characters,
        /// 1000 for shorter or null text, and both are multiplied by SLOW_SEARCH_MULTIPLIER when
        /// SlowSearch is set, giving for example 3000 ms for short text.
        /// </summary>
        private const int SEARCH_WAIT = 300;
        private const int SHORT_TEXT_SEARCH_WAIT = 1000;
        private const int SLOW_SEARCH_MULTIPLIER = 3;
 
        /// <summary>
        /// Provides the profile-name lookups and the company header table used for delete and
        /// duplicate.
        /// </summary>
        private IXm8State _state;
        /// <summary>
        /// Null means the open add/edit presenter is adding; a row means it is editing that row.
        /// Set just before the presenter opens and read in AddEditCompanyHeaderClosed.
        /// </summary>
        private CompanyHeaderPagedSlRow _rowEditing;
        /// <summary>
        /// Each row's ProfileCode is checked against this set to decide whether delete, duplicate
        /// and edit are allowed for that row.
        /// </summary>
        private readonly HashSet<string> _profilesAllowingEdit;
        /// <summary>
        /// Passed to the data handler when it is created; the view model itself does not read it
        /// again.
        /// </summary>
        private readonly List<String> _selectedProfiles;
        private CompanyHeaderDataHandler _dataHandler;
        private bool _isDialog;
        private readonly bool _isViewOnly;
        private string _editViewContent;

        /// <summary>
        /// _isTiming and _lastTimeStamp hold the debounce state shared by SearchTextChanged and
        /// TextChangeDelaySearch.
        /// </summary>
        private bool _isTiming;
        private DateTime _lastTimeStamp;
        /// <summary>
        /// Copied into the query parameters by UpdateRowData.
        /// </summary>
        private bool _decending;
        #endregion

        #region Events
        public Action<bool> CloseWindow;

        /// <summary>
        /// Raised through SysAction.RunAction with the presenter for both add and edit, so the host
        /// can show the add/edit window.
        /// </summary>
        public event Action<CompanyHeaderPresenter> OpenAddEditCompanyHeader;

        protected override void UpdateRowData(Action onComplete = null)
        {
            var queryParams = DataHandler.GetPagedQueryParams();
            queryParams.SearchString = SearchTBText;
            // FirstRow is 1-based: with page 3 and 50 rows per page, (3 - 1) * 50 + 1 = 101.
            queryParams.FirstRow = (PagingModule.PageIndex - 1) * PagingModule.MaxRowsPerPage + 1;
            queryParams.MaxRows = PagingModule.MaxRowsPerPage;
            queryParams.Descending = _decending;
            // The request is asynchronous; the rows arrive later in
            // SLDataHandlerOnGetPagedDataCompleted.
            DataHandler.GetPagedData(queryParams);
            base.UpdateRowData(); //Don't call onComplete until we get the update from database
        }

        /// <summary>
        /// Asks the handler for a refresh with reason ClearParams and no rows.
        /// </summary>
        public void OnRefreshLists()
        {
            DataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.ClearParams, null);
        }
        #endregion

        #region Constructor
        public CompanyHeaderSLViewModel(IXm8State state, HashSet<string> profilesAllowingEdit, List<string> selectedProfiles = null)
            :this(state, profilesAllowingEdit, selectedProfiles, false)
        { }

        /// <summary>
        /// The order matters: the commands exist before anything can change the selection, and the
        /// handler is created and subscribed before the first UpdateRowData, which reads
        /// DataHandler.
        /// </summary>
        public CompanyHeaderSLViewModel(IXm8State state, HashSet<string> profilesAllowingEdit, List<String> selectedProfiles, bool isViewOnly)
        {
            IsViewOpen = true;
            _state = state;
            HasPaging = true;
            PagingModule.MaxRowsPerPage = 50;
            _isViewOnly = isViewOnly;
            _selectedProfiles = selectedProfiles;
            _profilesAllowingEdit = profilesAllowingEdit;
            EditViewContent = RS.EWD2_VIEW;
            // A view-only list shows Close instead of Cancel and never creates SelectNoneCommand,
            // so that command stays null.
            if (_isViewOnly)
            {
                CancelCloseText = RS.CLOSE;
            }
            else
            {
                CancelCloseText = RS.CANCEL;
                SelectNoneCommand = new RelayCommand(OnSelectNone);
            }
   
            // Add, edit, delete and duplicate options appear only when the list is editable and at
            // least one profile allows edits.
            bool showAddEditDelete = !_isViewOnly && profilesAllowingEdit != null && profilesAllowingEdit.Count > 0;
            AllowDuplicateOpt = showAddEditDelete;
            AllowAddEditDelete = AllowDuplicateOpt;
            OtherOptEnabled = true;

            InitializeCommands();
            _dataHandler = new CompanyHeaderDataHandler(_state, _selectedProfiles);
            _dataHandler.GetPagedDataCompleted += SLDataHandlerOnGetPagedDataCompleted;
            _dataHandler.RefreshPagedData += SLDataHandlerOnRefreshPagedData;
            _dataHandler.BusyStatusChanged += DataHandler_BusyStatusChanged;

            // Starts the first page load.
            UpdateRowData();
        }

        /// <summary>
        /// Commands that depend on the selection start disabled; OnSelectionChanged turns them on.
        /// </summary>
        private void InitializeCommands()
        {
            AddCommand = new RelayCommand(OnAddCompanyHeader);
            CancelCommand = new RelayCommand(OnCancel);
            DeleteCommand = new RelayCommand(OnDeleteCompanyHeader) { IsEnabled = false };
            DuplicateCommand = new RelayCommand(OnDuplicateCommand) { IsEnabled = false };
            EditCommand = new RelayCommand(OnEditCompanyHeader) { IsEnabled = false };
            OkCommand = new RelayCommand(OnOk) { IsEnabled = false };
     
            PrintOptCommand = new RelayCommand<object>(OnPrintClick);
            PrintPreviewOptCommand = new RelayCommand<object>(OnPrintPreviewClick);
            ExcelOptCommand = new RelayCommand<object>(OnExcelClick);
            SelectAllOptCommand = new RelayCommand(OnSelectAllClick);
            PublishCommand = new RelayCommand(OnPublishCompanyHeaders);

            // ItemChosenCommand routes to OnItemChosen.
            ItemChosenCommand = new RelayCommand(OnItemChosen); //Double-click or Enter-key
        }

        /// <summary>
        /// In an editable dialog, choosing an item finishes with it as the result; otherwise it
        /// opens the edit window, which is view-only when the profile is not editable.
        /// </summary>
        private void OnItemChosen()
        {
            if (_isDialog && !_isViewOnly) //Finish
                OkCommand.Execute(null);
            else
                EditCommand.Execute(null);
        }

        /// <summary>
        /// Mirrors the handler's busy state into IsBusy.
        /// </summary>
        private void DataHandler_BusyStatusChanged(object sender, BusyStatusEventArgs e)
        {
            IsBusy = e.IsBusy;
        }

        /// <summary>
        /// OK and Edit need exactly one selected row, and OK is also off in view-only mode. Delete
        /// needs only one row in an editable profile, because OnDeleteCompanyHeader skips the rest.
        /// </summary>
        protected override void OnSelectionChanged()
        {
            var rows = SelectedRows;
            if (rows == null || rows.Count == 0)
            {
                EditCommand.IsEnabled = DeleteCommand.IsEnabled = OkCommand.IsEnabled = DuplicateCommand.IsEnabled = false;
            }
            else
            {
                var first = rows.First() as CompanyHeaderPagedSlRow;
                var count = rows.Count();
                OkCommand.IsEnabled = count == 1 && !_isViewOnly;
                EditCommand.IsEnabled = count == 1;
                DeleteCommand.IsEnabled = !_isViewOnly && _profilesAllowingEdit != null && rows.Any(r => _profilesAllowingEdit.Contains(((CompanyHeaderPagedSlRow)r).ProfileCode));
                if (first != null && !_isViewOnly)
                {
                    DuplicateCommand.IsEnabled = count == 1 && _profilesAllowingEdit != null && _profilesAllowingEdit.Contains(first.ProfileCode);
                    // The label reads Edit when several rows are selected or the first row's
                    // profile is editable, otherwise View; for example, two rows from non-editable
                    // profiles still show Edit while Delete stays disabled.
                    EditViewContent = (count > 1 || (_profilesAllowingEdit != null && _profilesAllowingEdit.Contains(first.ProfileCode))) ? RS.EWD2_EDIT : RS.VIEW_MENU;
                }
                else
                {
                    DuplicateCommand.IsEnabled = false;
                    EditViewContent = RS.VIEW_MENU;
                }
            }

            // The base runs after the command states are updated.
            base.OnSelectionChanged();
        }

        public IEnumerable<Object> GetSelectedItems()
        {
            return SelectedRows.Cast<Object>();
        }

        private void SLDataHandlerOnRefreshPagedData(object sender, RefreshPagedDataEventArgs refreshPagedDataEventArgs)
        {
            var queryParams = DataHandler.GetPagedQueryParams();
            queryParams.SearchString = SearchTBText;
            queryParams.FirstRow = (PagingModule.PageIndex - 1) * PagingModule.MaxRowsPerPage + 1;
            queryParams.MaxRows = PagingModule.MaxRowsPerPage;
            DataHandler.GetPagedData(queryParams);
        }
        /// <summary>
        /// Replaces the whole page. The selection is cleared first so it holds no rows that have
        /// left the list, and TotalRows becomes the paging module's item count.
        /// </summary>
        private void SLDataHandlerOnGetPagedDataCompleted(object sender, GetPagedDataCompletedEventArgs getPagedDataCompletedEventArgs)
        {
            SelectedRows.Clear();
            _rows.Clear();
            _rows.AddRange(getPagedDataCompletedEventArgs.ReturnRows.Cast<CompanyHeaderPagedSlRow>());
            PagingModule.ItemCount = getPagedDataCompletedEventArgs.QueryParams.TotalRows;
        }

        #region Command Handlers
        public RelayCommandBase AddCommand { get; set; }
        public RelayCommandBase CancelCommand { get; set; }
        public RelayCommandBase OkCommand { get; private set; }
        public RelayCommandBase DeleteCommand { get; private set; }
        public RelayCommandBase DuplicateCommand { get; private set; }
        public RelayCommandBase EditCommand { get; private set; }
        public RelayCommand<Object> PrintOptCommand { get; private set; }
        public RelayCommand<Object> PrintPreviewOptCommand { get; private set; }
        public RelayCommand<Object> ExcelOptCommand { get; private set; }
        public RelayCommand SelectAllOptCommand { get; private set; }
        public RelayCommand PublishCommand { get; private set; }
        public RelayCommand ItemChosenCommand { get; private set; }
        public RelayCommand SelectNoneCommand { get; private set; }
        
        public string SelectNoneText { get { return Core.Data.Res.RS.SL_NO_SELECTION; } }
        #endregion
        public CompanyHeaderDataHandler DataHandler { get { return _dataHandler; } }
        /// <summary>
        /// Single selection in dialog mode, extended selection otherwise.
        /// </summary>
        public SelectionMode SelectionMode { get { return IsDialog ? SelectionMode.Single : SelectionMode.Extended; } }
        /// <summary>
        /// The sort column is stored on the data handler, not in this view model.
        /// </summary>
        public override String SortColumn
        {
            get
            {
                return DataHandler.SortColumn;
            }
            set
            {
                DataHandler.SortColumn = value;
                OnChange("SortColumn");
            }
        }
        /// <summary>
        /// Setting the direction reloads the current page at once.
        /// </summary>
        public override bool SortDecending
        {
            get
            {
                return _decending;
            }
            set
            {
                _decending = value;
                UpdateRowData();
                OnChange("SortDecending");
            }
        }
        [CanBeNull]
        public string CancelCloseText { get; private set; }

        public bool ExcelExists { get { return ExcelUtils.ExcelExists; } }
        public string EditViewContent { get { return _editViewContent; } private set { _editViewContent = value; OnChange("EditViewContent"); } }
        private bool _isViewOpen;
        public bool IsViewOpen { get { return _isViewOpen; } set { _isViewOpen = value; OnChange("IsViewOpen"); } }
        public bool HasPublish { get { return false; } }
        /// <summary>
        /// The OK button shows only in a dialog that is not view-only.
        /// </summary>
        public bool ShowOKButton { get { return _isDialog && !_isViewOnly; } }
        public bool IsDialog { get { return _isDialog; } set { _isDialog = value; OnChange("IsDialog"); } }
        public bool AllowDuplicateOpt { get; set; }
        public bool AllowAddEditDelete { get; set; }
        private bool _otherOptEnabled;
        public bool OtherOptEnabled { get { return _otherOptEnabled; } set { _otherOptEnabled = value; OnChange("OtherOptEnabled"); } }

        /// <summary>
        /// Set when the database is too slow for search-while-typing; it multiplies the debounce
        /// interval.
        /// </summary>
        public bool SlowSearch { get; set; }
        #endregion

        #region Methods
        protected override void SearchTextChanged()
        {
            // Typing while the timer already runs only pushes the timestamp forward, so the search
            // fires once after the user pauses. A null search text never starts the timer.
            if (_isTiming || SearchTBText == null)
            {
                _lastTimeStamp = DateTime.Now;
                return;
            }
            else if (!_isTiming)
            {
                _lastTimeStamp = DateTime.Now;
                _isTiming = true;
                // The handler runs on every rendered frame until the quiet interval has passed.
                CompositionTarget.Rendering += TextChangeDelaySearch;
            }
        }
        /// <summary>
        /// Measures the time since the last keystroke against an interval chosen from the current
        /// text on each frame: "ab" waits 1000 ms, "abc" waits 300 ms, or 900 ms with SlowSearch.
        /// </summary>
        private void TextChangeDelaySearch(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            double ms = (now - _lastTimeStamp).TotalMilliseconds;
            var interval = (SearchTBText == null || SearchTBText.Length < 3) ? SHORT_TEXT_SEARCH_WAIT : SEARCH_WAIT;
            if (SlowSearch) //In some cases, the database has too much resistance to search while typing
                interval *= SLOW_SEARCH_MULTIPLIER;
            
            if (ms > interval)
            {
                // A new search goes back to page 1, because the earlier page index may be past the
                // end of the new results.
                PagingModule.PageIndex = 1;
                UpdateRowData();
                _isTiming = false;
                // Unsubscribes so polling stops until the next keystroke starts the timer again.
                CompositionTarget.Rendering -= TextChangeDelaySearch;
            }
        }

        #region CompanyHeaderSL methods
        /// <summary>
        /// Does nothing unless the dialog was accepted. An edit updates Code and Name on the
        /// existing row in place and then refreshes with Modify. An add builds a new row, including
        /// the profile display name, and passes it to the refresh with Add.
        /// </summary>
        private void AddEditCompanyHeaderClosed(CompanyHeaderModel model)
        {
            if (model.DialogAccepted)
            {
                if (_rowEditing != null) //Was Edit
                {
                    _rowEditing.Code = model.Code;
                    _rowEditing.Name = model.Name;
                    DataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.Modify, null);
                }
                else //Was Add
                {
                    string profileCode = model.ProfileCode;
                    String profileDescrip = _state.CoreTables.ProfileMethods.GetProfileName(profileCode);
                    var newRow = new CompanyHeaderPagedSlRow(model.Name, model.Code, profileDescrip, profileCode);
                    DataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.Add, new List<IPagedSmartListRow> {newRow});
                }
            }
        }
 
        /// <summary>
        /// Builds company header keys from each selected row's Profile and Code, plus a list of
        /// their profile codes. When publishing ends, it shows the success text or the message
        /// returned.
        /// </summary>
        private void OnPublishCompanyHeaders()
        {
            ObservableCollection<CompanyHeaderKey> eData = new ObservableCollection<CompanyHeaderKey>(SelectedRows.Cast<CompanyHeaderPagedSlRow>().Select(r => new CompanyHeaderKey(r.Profile, r.Code)));
            ObservableCollection<string> profiles = new ObservableCollection<string>(SelectedRows.Cast<CompanyHeaderPagedSlRow>().Select(r => r.ProfileCode));
            SmartObjectService dataTransferService = new SmartObjectService(_state);
            dataTransferService.PublishCompanyHeaders(profiles, eData, true, true, (s, r) => ShowInfoWithNoParent(s ? Ixrerio.Data.Res.RS.PUBLISH_SUCCEEDED : r) );
        }

        /// <summary>
        /// The new header defaults to the profile of the first selected row if that profile is
        /// editable; otherwise the model's default stays.
        /// </summary>
        private void OnAddCompanyHeader()
        {
            string profile = string.Empty;
            if (_profilesAllowingEdit != null && _profilesAllowingEdit.Count > 0 && _selectedRows != null && _selectedRows.Count > 0)
            {
                //Try to default this to current Profile, if it's allowed
                var profileWithFocus = (_selectedRows.First() as CompanyHeaderPagedSlRow).ProfileCode;
                if (_profilesAllowingEdit.Contains(profileWithFocus))
                    profile = profileWithFocus;
            }
            CompanyHeaderModel model = new CompanyHeaderModel(_state, _profilesAllowingEdit.ToList());
            if (!string.IsNullOrEmpty(profile))
                model.ProfileCode = profile;
            
            var presenter = new CompanyHeaderPresenter(model);
            presenter.WindowClosedEvent += AddEditCompanyHeaderClosed;
            // Clearing _rowEditing makes AddEditCompanyHeaderClosed treat the result as an add.
            _rowEditing = null;
            SysAction.RunAction(OpenAddEditCompanyHeader, presenter);
        }

        /// <summary>
        /// Cancel does something only in dialog mode.
        /// </summary>
        private void OnCancel()
        {
            if (IsDialog)
            {
                FinishWithDialog(null, false);
                IsViewOpen = false;
            }
        }
        /// <summary>
        /// Splits the selection into rows whose profile is not editable, whose profile names are
        /// joined with ", " into one error, and keys to delete; rows with an empty ProfileCode are
        /// kept for deletion. For example, rows from an editable profile A and a non-editable
        /// profile B show an error naming B, then ask to confirm deleting A's row.
        /// </summary>
        private void OnDeleteCompanyHeader()
        {
            string excluded = string.Empty;
            var keys = new List<CompanyHeaderKey>();
            if (_profilesAllowingEdit != null && _selectedRows != null)
            {
                foreach(var row in _selectedRows)
                {
                    var dataRow = row as CompanyHeaderPagedSlRow;
                    if (!string.IsNullOrEmpty(dataRow.ProfileCode) && !_profilesAllowingEdit.Contains(dataRow.ProfileCode))
                    {
                        if (excluded.Length != 0) excluded += ", ";
                        excluded += _state.CoreTables.ProfileMethods.GetProfileName(dataRow.ProfileCode);
                    }
                    else
                        keys.Add(new CompanyHeaderKey(dataRow.ProfileCode, dataRow.Code));
                }
            }
            if (excluded.Length != 0)
                ShowError(RS.PROFILE_DOESNT_ALLOW_MODIFYING_LIST(excluded));
            if (keys.Count > 0)
            {
                AskYesNoQuestion(RS.DELETE_SELECTED_ITEMS, answer =>
                    {
                        if (answer)
                            _state.Xm8Tables.CompanyHeader.DeleteListAsync(keys, deleted => DataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.Delete, null));
                    });
            }            
        }
        /// <summary>
        /// Duplicates the first selected row and adds the returned item to the list as a new row
        /// through an Add refresh.
        /// </summary>
        private void OnDuplicateCommand()
        {
            var row = _selectedRows == null ? null : _selectedRows.FirstOrDefault() as CompanyHeaderPagedSlRow;
            if (row == null)
                return;
            _state.Xm8Tables.CompanyHeader.DuplicateAsync(row.ProfileCode, row.Code, item =>
                {
                    var newRow = new CompanyHeaderPagedSlRow(item.Name, item.Code, 
                        _state.CoreTables.ProfileMethods.GetProfileName(item.Profile),
                        item.Profile);
                    var rows = new List<IPagedSmartListRow>(){newRow};
                    DataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.Add, rows);
                });
        }

        /// <summary>
        /// Only Name and Code are copied into the document given to the edit model.
        /// </summary>
        private void OnEditCompanyHeader()
        {
            CompanyHeaderPagedSlRow row = _selectedRows == null ? null : _selectedRows.FirstOrDefault() as CompanyHeaderPagedSlRow;
            if (row == null)
                return;
            var companyHeaderDoc = new CompanyHeaderDoc
                {
                    Name = row.Name,
                    Code = row.Code
                };
            //If we can't edit this profile, pass in an empty list so the user can only view
            CompanyHeaderModel model = new CompanyHeaderModel(row.ProfileCode, companyHeaderDoc, _state, 
                             (_isViewOnly || _profilesAllowingEdit == null) ? new List<String>() : _profilesAllowingEdit.ToList());
            var presenter = new CompanyHeaderPresenter(model);
            presenter.WindowClosedEvent += AddEditCompanyHeaderClosed;
            // Setting _rowEditing makes AddEditCompanyHeaderClosed update this row instead of
            // adding one.
            _rowEditing = row;
            SysAction.RunAction(OpenAddEditCompanyHeader, presenter);
        }

        /// <summary>
        /// Pressing OK with nothing selected acts like select-none.
        /// </summary>
        private void OnOk()
        {
            if (_selectedRows != null && _selectedRows.Count > 0)
            {
                FinishWithDialog(_selectedRows.Cast<CompanyHeaderPagedSlRow>(), false);
                IsViewOpen = false;
            }
            else
                OnSelectNone();
        }

        /// <summary>
        /// Busy is turned on and off around the print message. Its third argument is false here and
        /// true in preview, which is the only difference between the two.
        /// </summary>
        private void OnPrintClick(Object grid)
        {
            DataHandler.ChangeBusy(true);
            PrintServiceMessenger.PrintMessenger.Send(new PrintMessage(grid, "Company Header", false, false));
            DataHandler.ChangeBusy(false);
        }

        private void OnPrintPreviewClick(Object grid)
        {
            DataHandler.ChangeBusy(true);
            PrintServiceMessenger.PrintMessenger.Send(new PrintMessage(grid, "Company Header", true, false));
            DataHandler.ChangeBusy(false);
        }

        private void OnExcelClick(Object grid)
        {
            DataHandler.ChangeBusy(true);
            PrintServiceMessenger.PrintMessenger.Send(new ToExcelMessage(grid, false));
            DataHandler.ChangeBusy(false);
        }

        /// <summary>
        /// Notifications are suppressed while the selection is cleared and refilled with every row
        /// on the current page, which is all that _rows holds.
        /// </summary>
        private void OnSelectAllClick()
        {
            _selectedRows.SuppressNotifications();
            _selectedRows.Clear();
            _selectedRows.AddRange(_rows.Cast<ISmartListRow>());
            _selectedRows.StopSuppressingNotifications();
        }

        /// <summary>
        /// Ends the dialog with no rows and wasNonSelected set to true, then closes the view.
        /// </summary>
        private void OnSelectNone()
        {
            FinishWithDialog(null, true);
            IsViewOpen = false;
        }

        /// <summary>
        /// Anything has happened to leave this screen - unregister from listeners and tell dlg to close.
        /// </summary>
        private void FinishWithDialog(IEnumerable<CompanyHeaderPagedSlRow> rows, bool wasNonSelected)
        {
            // Every finish path unsubscribes, even outside dialog mode, so afterwards this view
            // model no longer receives data or busy updates.
            _dataHandler.RefreshPagedData -= SLDataHandlerOnRefreshPagedData;
            _dataHandler.GetPagedDataCompleted -= SLDataHandlerOnGetPagedDataCompleted;
            _dataHandler.BusyStatusChanged -= DataHandler_BusyStatusChanged;
            // The result is passed on only in dialog mode.
            if (IsDialog)
            {
                var args = new SmartListFinishedEventArgs<CompanyHeaderPagedSlRow>(rows, wasNonSelected);
                FinishWithViewModel(args);
            }
        }
        #endregion
        #endregion
    }
}
