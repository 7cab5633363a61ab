/*
 * Backs a dialog that imports a transfer either into a new project or into an existing one. The
 * constructor creates the commands, picks new or existing mode, and runs a first search on the
 * claim number. It also builds a sorted profile list. Later changes to the search text start a
 * debounced, paged, asynchronous query against the estimate table, and its results fill Projects.
 * Each property that feeds the OK rule recomputes whether OK is enabled. OK may first ask for
 * confirmation. StartImport then hands the profile code, project name and price list key to
 * OnAcceptAndShouldClose, and the callback from that delegate either closes the view or shows the
 * returned message.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Threading;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;
using Core.MP.ViewModel;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Windows;
using Ixrerio.Busi;
using Core.Sys.NoRes;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.Res;
using Core.Sys.XactDocs;
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Core.Busi.SmartObjects;
using System.IO.Compression;
using System.IO;
using System.Data;
// RelayCommand stands in Core.Sys and in Core.Sys.Windows; this view model means the WPF one (Core.Sys.Windows.MVVM).
using RelayCommand = Core.Sys.Windows.RelayCommand;

namespace  Ixrerio.MP.Global.ViewModel
{
    public class XCTransferImportViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        string _insuredName;
        string _claimNumber;
        string _newProjectText;
        string _projectSearchText;

        /// <summary>
        /// True while a one-shot debounce timer is pending, so further keystrokes push that timer
        /// back instead of creating another. TextChangedDelaySearch clears it when the delayed
        /// search runs.
        /// </summary>
        bool _isTiming;
        /// <summary>
        /// Debounce delays in milliseconds: SEARCH_WAIT for text of three or more characters,
        /// SHORT_TEXT_SEARCH_WAIT for shorter text, each multiplied when SlowSearch is set. For
        /// example, "ab" waits 1000 ms, or 3000 ms with SlowSearch.
        /// </summary>
        private const int SEARCH_WAIT = 300;
        private const int SHORT_TEXT_SEARCH_WAIT = 1000;
        private const int SLOW_SEARCH_MULTIPLIER = 3;

        #region Properties


        /// <summary>
        /// Used by SetOKCommandEnableState to get back onto the UI thread. When it is null, the
        /// update runs on whichever thread calls it.
        /// </summary>
        public Dispatcher Dispatcher { get; set; }

        #region Display

        public string InsuredName
        {
            // Empty or null values show fallback text, and InsuredNameFontStyle switches to italic
            // in the same case.
            get
            {
                if (!String.IsNullOrEmpty(_insuredName))
                    return _insuredName;
                else
                    return "No Insured Name Found";
            }
            set
            {
                _insuredName = value;
                OnChange("InsuredName");
            }
        }
        public string ClaimNumber
        {
            get
            {
                if (!String.IsNullOrEmpty(_claimNumber))
                    return _claimNumber;
                else
                    return "No Claim Number Found";
            }
            set
            {
                _claimNumber = value;
                OnChange("ClaimNumber");
            }
        }

        public string NewProjectNameText
        {
            get
            {
                return _newProjectText;
            }
            set
            {
                _newProjectText = value;
                OnChange("NewProjectNameText");
                SetOKCommandEnableState();
            }
        }

        public string ProjectSearchText
        {
            get
            {
                return _projectSearchText;
            }
            set
            {
                _projectSearchText = value;
                OnChange("ProjectSearchText");
                // Every assignment goes through the search path, including the constructor's
                // initial claim number.
                SearchTextChanged();
            }
        }

        public bool SlowSearch { get; set; }

        #endregion

        #region Radio Buttons

        private bool _isNewProject;
        public bool IsNewProject
        {
            get
            {
                return _isNewProject;
            }
            set
            {
                _isNewProject = value;
                OnChange("IsNewProject");

                SetOKCommandEnableState();
            }
        }

        private bool _isExistingProject;
        public bool IsExistingProject
        {
            get
            {
                return _isExistingProject;
            }
            set
            {
                _isExistingProject = value;
                OnChange("IsExistingProject");
                SetOKCommandEnableState();
                // Switching into existing-project mode searches at once with the current text,
                // without the timer. UpdateRowData itself skips the query if it matches the last
                // one.
                if (value)
                    UpdateRowData();
            }
        }

        private bool _canCreateNewEstimate;
        public bool CanCreateNewEstimate
        {
            get
            {
                return _canCreateNewEstimate;
            }
            set
            {
                _canCreateNewEstimate = value;
                OnChange("CanCreateNewEstimate");
            }
        }

        #endregion


        public ObservableCollection<ProfileItem> Profiles
        {
            get { return _profiles; }
            set
            {
                _profiles = value;
                OnChange("Profiles");
            }
        }
        ObservableCollection<Ixrerio.Data.ProfileItem> _profiles;

        public Ixrerio.Data.ProfileItem SelectedProfile
        {
            get { return _selectedProfile; }
            set
            {
                _selectedProfile = value;
                OnChange("SelectedProfile");
                SetOKCommandEnableState();
            }
        }
        Ixrerio.Data.ProfileItem _selectedProfile;

        public ObservableCollection<EstimateSelectionItem> Projects
        {
            get
            {
                // Until a result arrives, the getter returns a new empty collection so bindings
                // never see null. That instance is not stored, so anything added to it is lost.
                if (_projects == null) 
                    return new ObservableCollection<Ixrerio.Interface.ITables.EstimateSelectionItem>();

                return _projects;
            }
            set
            {
                _projects = value;
                OnChange("Projects");
            }
        }
        ObservableCollection<EstimateSelectionItem> _projects;

        public EstimateSelectionItem SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                
                SetOKCommandEnableState();

                OnChange("SelectedItem");
            }
        }
        EstimateSelectionItem _selectedItem;

        public bool IsFilterSearchingBusy
        {
            get
            {
                return _isFilterSearchingBusy;
            }
            set
            {
                _isFilterSearchingBusy = value;
                OnChange("IsFilterSearchingBusy");
            }
        }
        bool _isFilterSearchingBusy;

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnChange("IsBusy");
            }
        }
        bool _isBusy;

        public bool IsViewOpen
        {
            get { return _isViewOpen; }
            set
            {
                _isViewOpen = value;
                OnChange("IsViewOpen");
            }
        }
        bool _isViewOpen;

        public string PriceList
        {
            get
            {
                return _pricelist;
            }
            set
            {
                // Only a real change re-evaluates OK and raises the notification.
                if (_pricelist != value)
                {
                    _pricelist = value;
                    SetOKCommandEnableState();
                    OnChange("PriceList");
                }
            }
        }

        public string PriceListCulture
        {
            get
            {
                return _pricelistCulture;
            }
            set
            {
                if (_pricelistCulture != value)
                {
                    _pricelistCulture = value;
                    SetOKCommandEnableState();
                    OnChange("PriceList");
                }
            }
        }

        /// <summary>
        /// OK is enabled in new-project mode when a profile, a non-empty name and a price list are
        /// all present, or in existing-project mode when a row is selected. For example, new mode
        /// with a name but no price list stays disabled. The culture is not part of the rule.
        /// </summary>
        private void SetOKCommandEnableState()
        {
            if (OkCommand == null)
                return;

            // Calls from other threads, such as the search callback or the timer, are re-queued on
            // the dispatcher. They then complete asynchronously rather than before this method
            // returns.
            if (Dispatcher != null && !Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(SetOKCommandEnableState));
                return;
            }

            (OkCommand as RelayCommand).IsEnabled =
                (_isNewProject && _selectedProfile != null && !String.IsNullOrEmpty(_newProjectText) && !String.IsNullOrEmpty(_pricelist))
                || (_isExistingProject && _selectedItem != null);
        }

        public FontStyle InsuredNameFontStyle
        {
            get
            {
                if (!String.IsNullOrEmpty(_insuredName))
                    return FontStyles.Normal;
                else
                    return FontStyles.Italic;
            }
        }

        public FontStyle ClaimNumberFontStyle
        {
            get
            {
                if (!String.IsNullOrEmpty(_claimNumber))
                    return FontStyles.Normal;
                else
                    return FontStyles.Italic;
            }
        }

        #endregion

        #region Commands
        string _pricelist;
        string _pricelistCulture;

        public ICommand OkCommand
        {
            get;
            set;
        }

        public ICommand CancelCommand
        {
            get;
            set;
        }

        public ICommand ShowPriceListCommand
        {
            get;
            set;
        }

        #endregion

        #region Paging Module

        SmartListPagingModule _pagingModule;

        public SmartListPagingModule PagingModule
        {
            get
            {
                // Created on first use with 50 rows per page, and given
                // PagingModuleUpdatePageIndex as its callback.
                if (_pagingModule == null)
                    _pagingModule = new SmartListPagingModule(new Action(PagingModuleUpdatePageIndex)) { MaxRowsPerPage = 50, ItemCount = 0 };
                return _pagingModule;
            }
        }

        public bool HasPaging
        {
            get { return true; }
        }

        #endregion

        #region SearchTimer

        public bool DelaySearching { get; set; }

        /// <summary>
        /// DelaySearching is still false while the constructor runs, so the initial claim-number
        /// search runs immediately. Once it is true, searches are debounced.
        /// </summary>
        protected void SearchTextChanged()
        {
            if (!DelaySearching)
            {
                TextChangedDelaySearch(null);
                return;
            }

            // While a timer is pending, it is restarted with the wait computed when it started; a
            // period of -1 keeps it one-shot. Text that grows past three characters therefore does
            // not shorten the pending wait.
            if (_isTiming || ProjectSearchText == null)
            {
                if (_timer != null)
                    _timer.Change(_waitTime, -1);
            }
            else if (!_isTiming && IsExistingProject)
            {
                _isTiming = true;
                _waitTime = ProjectSearchText.Length >= 3 ? SEARCH_WAIT : SHORT_TEXT_SEARCH_WAIT;
                if (SlowSearch)
                    _waitTime *= SLOW_SEARCH_MULTIPLIER;
                // The timer callback runs on a thread pool thread, so the delayed search starts
                // off the UI thread.
                _timer = new Timer(new TimerCallback(TextChangedDelaySearch), null, _waitTime, -1);
            }
        } 

        /// <summary>
        /// New text always restarts at page 1. If already on page 1, the query runs directly;
        /// otherwise setting PageIndex leaves the reload to the paging module's callback.
        /// </summary>
        void TextChangedDelaySearch(object state)
        {
            if (PagingModule.PageIndex == 1)
                UpdateRowData();
            else
                PagingModule.PageIndex = 1;

            _isTiming = false;
        }

        void PagingModuleUpdatePageIndex()
        {
            // Forces the query even when the text and offset match the last search, and passes
            // UpdateRowDataComplete as the completion.
            UpdateRowData(UpdateRowDataComplete, true);
        }

        /// <summary>
        /// The first row is derived from the page: page 3 with 50 rows per page gives (3 - 1) * 50
        /// = 100. Unless forced, the query is skipped when the text and first row equal the last
        /// search. _lastSearch is recorded before the async call, so repeated calls during a
        /// pending query do not issue it again.
        /// </summary>
        protected virtual void UpdateRowData(Action onComplete = null, bool forceRefresh = false)
        {
            int firstRow = (this.PagingModule.PageIndex - 1) * this.PagingModule.MaxRowsPerPage;
            if (_lastSearch == null || forceRefresh || _lastSearch.SearchString != _projectSearchText ||
                _lastSearch.FirstRow != firstRow)
            {
                this.IsFilterSearchingBusy = true;
                EstimatePagedQueryParams searchParams = new EstimatePagedQueryParams();
                searchParams.SearchString = _projectSearchText;
                searchParams.FirstRow = firstRow;
                searchParams.MaxRows = this.PagingModule.MaxRowsPerPage;
                _lastSearch = searchParams;
                _xm8State.Xm8Tables.Estimate.GetFilterSelectionItemsAsync(_lastSearch, (IEnumerable<Ixrerio.Interface.ITables.EstimateSelectionItem> items, Ixrerio.Interface.ITables.EstimatePagedQueryParams param) =>
                {
                    // A response is applied only if it still matches the current text and page
                    // offset. Stale responses are dropped and leave IsFilterSearchingBusy to the
                    // newer query.
                    if (param.SearchString == _projectSearchText && param.FirstRow == (PagingModule.PageIndex - 1) * PagingModule.MaxRowsPerPage)
                    {
                        PagingModule.ItemCount = param.TotalRows;
                        Projects = new ObservableCollection<EstimateSelectionItem>(items);
                        // A single match switches to existing mode and selects it. The
                        // IsExistingProject setter then calls UpdateRowData, which finds the
                        // identical search and does nothing.
                        if (Projects.Count == 1)
                        {
                            IsExistingProject = true;
                            SelectedItem = Projects[0];
                        }
                        IsFilterSearchingBusy = false;
                        onComplete.RunAction();
                    }
                });
            }
        }

        #endregion

        private Ixrerio.Interface.ITables.IXm8State _xm8State;

        /// <summary>
        /// Commands are created first so the setters below can update OK. With canCreateNewEstimate
        /// false, the dialog starts in existing mode, and that setter already runs a search.
        /// </summary>
        public XCTransferImportViewModel(string insuredName, string claimNumber, Ixrerio.Interface.ITables.IXm8State state, bool canCreateNewEstimate = true)
        {
            this.OkCommand = new RelayCommand(OnOk) { IsEnabled = false };
            this.CancelCommand = new RelayCommand(OnCancel);
            this.ShowPriceListCommand = new RelayCommand(this.OnShowPriceList);

            _xm8State = state;

            this.CanCreateNewEstimate = canCreateNewEstimate;
            this.IsNewProject = canCreateNewEstimate;
            this.IsExistingProject = !canCreateNewEstimate;

            InsuredName = insuredName;
            ClaimNumber = claimNumber;

            ProjectSearchText = claimNumber;

            var profileMethods = _xm8State.CoreTables.ProfileMethods;
            var validCodes = _xm8State.CoreTables.GetValidProfiles();
            // Each valid profile code is paired with its display name, and the list is sorted by
            // display name.
            Profiles = new ObservableCollection<ProfileItem>(validCodes
                .Select(code => new { code, profile = new ProfileItem(profileMethods.GetProfileName(code), code)})
                .OrderBy((a) => { return a.profile != null ? a.profile.DisplayName : String.Empty; })
                .Select((a) => { return a.profile; }));
            // Enabled only after setup, so the searches triggered above were not delayed.
            DelaySearching = true;
        }

        private void OnOk()
        {
            // Importing into a checked-out or closed project first asks for OK/Cancel
            // confirmation. Cancel does nothing.
            if ( IsExistingProject)
            {
                if (SelectedItem.ProjectStatus == Ixrerio.Data.ProjDoc.ProjectStatus.CheckedOut || SelectedItem.ProjectStatus == Ixrerio.Data.ProjDoc.ProjectStatus.Closed)
                {
                    MessageBoxInfo info = new MessageBoxInfo() { ClosedEvent = (result, model) => { if (result == Result.Ok) StartImport(); } };
                    ShowMessageBox(MessageType.OkCancel, RS.SMOBJ_ACCEPT_WILL_CHANGE_STATUS("", SelectedItem.Name ?? "<null>"), info, default(MessageBoxAutoId));
                }
                else
                    StartImport();
            }
            else
                StartImport();
        }

        /// <summary>
        /// Runs off the UI thread. New mode uses the typed name, the chosen profile (or the first
        /// profile if none is chosen) and a price list key. Existing mode uses the row's name and
        /// profile and passes a null key. The delegate reports back a message: null or empty means
        /// success.
        /// </summary>
        private void StartImport()
        {
            ThreadPool.QueueUserWorkItem((state) =>
            {
                IsBusy = true;
                var projectName = String.Empty;
                var profileCode = String.Empty;
                Jalterel.Core.Pricelist.PLKey newPricelistKey = null;

                if (IsNewProject)
                {
                    projectName = NewProjectNameText;
                    profileCode = SelectedProfile != null ? SelectedProfile.ProfileCode : Profiles[0].ProfileCode;
                    newPricelistKey = new Jalterel.Core.Pricelist.PLKey(_pricelist, _pricelistCulture);
                }
                else if (IsExistingProject)
                {
                    projectName = SelectedItem.Name;
                    profileCode = SelectedItem.Profile;
                }

                this.OnAcceptAndShouldClose.RunAction(profileCode, projectName, newPricelistKey, (result) =>
                {
                    // Success work is marshalled to the UI thread: it updates the recent-projects
                    // list, refreshes the project views, and closes the dialog through IsViewOpen.
                    DispatcherManager.BeginInvoke(new Action(() =>
                    {
                        if (String.IsNullOrEmpty(result))
                        {
                            _xm8State.LastUsedProjectsDoc.UpdateRecentProjectsList(profileCode, projectName);
                            JalterelMessage.Instance().RefreshProjectSL();
                            JalterelMessage.Instance().RefreshCurrentSmartObjectBox();
                            IsViewOpen = false;
                        }
                        else
                            ShowMessageBox(MessageType.Info, result, null, default(MessageBoxAutoId));
                    }));

                    // Cleared right after queuing the UI work, so it can become false before that
                    // work runs.
                    IsBusy = false;
                });
            });
        }

        private void OnCancel()
        {
            IsViewOpen = false;
        }

        #region Events

        public Action CloseWindowEvent;

        public Action<bool> WindowClosed;

        /// <summary>
        /// Arguments are the profile code, the project name, the price list key (null for existing
        /// projects), and a callback that receives an error message.
        /// </summary>
        public Action<string, string, Jalterel.Core.Pricelist.PLKey, Action<string>> OnAcceptAndShouldClose;

        public Action<string, Action<Stream>> OpenSaveDialog;

        public Action UpdateRowDataComplete;

        public Action<Ixrerio.Interface.ITables.IXm8State> ShowSelectPricelist;

        Timer _timer;
        int _waitTime;

        #endregion
        /// <summary>
        /// Parameters of the most recently issued query, used to skip duplicate searches.
        /// </summary>
        EstimatePagedQueryParams _lastSearch;
        private void OnShowPriceList()
        {
            ShowSelectPricelist.RunAction(this._xm8State);
        }
    }
}
