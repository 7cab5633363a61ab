/*
 * Base presenter for a control-center project list. It holds the rows, the selection, the filter
 * chips and the search text, and merges the chips, the user scope and the search text into one
 * ProjFilterDoc that becomes CurrentFilter. It also deletes cloud projects, asking for a rejection
 * reason first when any selected row is an assignment, and it tracks which rows are syncing so it
 * can drive the dashboard's sync button. Most state lives in the shared ProjectsModel. Changes to
 * bound collections are marshalled through the synchronization context captured at construction.
 * Derived classes supply Projects and override the empty hooks for deletion, search actions and
 * search suggestions.
 */
using Core.Analytics;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.ExtensionMethods;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Sys.XactDocs;
using Shared.Data;
using Shared.Networking.Errors;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings.Data;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjMerge;
using Ixrerio.Busi.Windows;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Db.Windows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Data;
using Ixrerio.MP.ControlCenter.Menu;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.ControlCenter.Presenter.ActionBar;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter.MergeWizard;
using Ixrerio.MP.Low.Model;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;
using Ixrerio.MP.Proj.Queue;
using Ixrerio.MP.XactNet.Model;
using Ixrerio.MP.XactNet.Presenter;
using RS = Ixrerio.Data.Res.RS;
using SmartObjectInfoModel = Ixrerio.MP.VelmeRo.Model.SmartObjectInfoModel;
using OperationMode = Ixrerio.MP.VelmeRo.Model.OperationMode;

namespace Ixrerio.MP.ControlCenter.Presenter
{
    public abstract class ProjectsPresenter : PresenterBase, IDisposable, ISaveData
    {
        /// <summary>
        /// GetFilterResults returns at most this many chips. The same number also limits how many
        /// chips flagged ExistingFilter it will take.
        /// </summary>
        public const int MaxNumFilterResults = 3;
        public const int MaxNumSuggestedResults = 6;

        public ActionItemPresenter ActionItems { get; set; } = new ActionItemPresenter();

        /// <summary>
        /// True only while Dispose runs, whereas _disposed stays true afterwards. Either flag makes
        /// the CurrentFilter setter ignore writes.
        /// </summary>
        private bool _isDisposing;
        private bool _disposed;
        protected bool _deletingProjects;
        protected BaseActionBarAction _deleteAction;
        private ObservableCollection<FilterChipItem> _selectedFilters = new ObservableCollection<FilterChipItem>();
        private ObservableCollection<FilterChipItem> _possibleFilters = new ObservableCollection<FilterChipItem>();
        private ObservableCollection<FilterChipItem> _searchResults = new ObservableCollection<FilterChipItem>();
        private List<FilterChipItem> _searchActionItems = new List<FilterChipItem>();
        /// <summary>
        /// Held around every change to SearchResults in PerformSearch and UpdateCombinedFilter,
        /// including inside the callbacks sent to the UI context. Suggestion callbacks can arrive
        /// while a search is rebuilding the list.
        /// </summary>
        private readonly object _searchResultLock = new object();
        /// <summary>
        /// Chips from the most recent suggestion callback. UpdateCombinedFilter keeps them so it
        /// can later remove exactly these chips from SearchResults, and PerformSearch appends them
        /// after the filter-chip matches.
        /// </summary>
        private List<FilterChipItem> _suggestedSearchResults = new List<FilterChipItem>();

        protected ProjectsModel _model;
        private FiltersDropdownPresenter _filtersDropDownPresenter;
        /// <summary>
        /// Guids of rows seen during the current sync session, with no duplicates.
        /// AddCurrentlySyncingProject adds to it, and RemoveCurrentlySyncingProject clears it once
        /// no row is syncing.
        /// </summary>
        private readonly List<string> _projectSyncSessionList;

        public Action SaveLayout { get; set; }
        public CheckedOutProjectModel CkpModel => CheckedOutProjectModel.Instance;
        /// <summary>
        /// Captured in the constructor, so the presenter must be created on the UI thread. The
        /// later Send calls rely on it to change bound collections on that thread.
        /// </summary>
        protected readonly SynchronizationContext _uiContext;

        public abstract ObservableCollection<ProjectGridRow> Projects { get; set; }
        public event Action<SmartObjectInfoPresenter> ShowSmartObjectInfoView;

        public Action<ProjectFilterPresenter> ShowProjectFilterDialog { get; set; }

        /// <summary>
        /// Looks in the syncing dictionary first, because a syncing row may no longer sit in
        /// Projects, and then falls back to a linear search of Projects. Returns null for a null or
        /// empty guid or when neither source has the row.
        /// </summary>
        protected ProjectGridRow GetRowFromGuid(string guid)
        {
            if (guid.IsNullOrEmpty())
                return null;

            ProjectGridRow result;
            if (!CurrentlySyncingProjects.TryGetValue(guid, out result))
                return Projects.FirstOrDefault(projectGridRow => projectGridRow.Guid.Equals(guid));
            return result;
        }
        /// <summary>
        /// Progress comes in as a fraction and the row stores a percentage, so 0.25 becomes 25. The
        /// row is also switched to determinate display, and unknown guids are ignored.
        /// </summary>
        protected void SetProgressOnRow(string guid, double progress)
        {
            var row = GetRowFromGuid(guid);
            if (row == null)
                return;
            row.IsIndeterminate = false;
            row.Progress = progress * 100;
        }
        public DashboardPresenter DashboardPresenter { get; protected set; }
        /// <summary>
        /// Backed by the shared model, so other holders of that model see the same dictionary. The
        /// constructor replaces it with a new, empty dictionary.
        /// </summary>
        public ConcurrentDictionary<string, ProjectGridRow> CurrentlySyncingProjects
        {
            get => _model.CurrentlySyncingProjects;
            set => _model.CurrentlySyncingProjects = value;
        }

        /// <summary>
        /// Falls back to PageSize when the model holds zero or a negative value. For example, a
        /// stored 0 with a PageSize of 50 reads as 50.
        /// </summary>
        protected int TotalMaxProjects
        {
            get => _model.TotalMaxProjects <= 0 ? PageSize : _model.TotalMaxProjects;
            set => _model.TotalMaxProjects = value;
        }
        public EstimateOrderByEnum OrderBy
        {
            get => _model.OrderBy;
            set => _model.OrderBy = value;
        }
        public bool SortAscending
        {
            get => _model.SortAscending;
            set => _model.SortAscending = value;
        }
        protected bool FilterLoaded
        {
            get => _model.FilterLoaded;
            set => _model.FilterLoaded = value;
        }
        public int PageSize
        {
            get => _model.PageSize;
            set => _model.PageSize = value;
        }
        /// <summary>
        /// Writes are dropped while the presenter is disposing or after it has been disposed, so a
        /// late filter change can't reach the model.
        /// </summary>
        public virtual ProjFilterDoc CurrentFilter
        {
            get => _model.CurrentFilter;
            set
            {
                if (_disposed || _isDisposing)
                    return;
                _model.CurrentFilter = value;
            }
        }
        public bool IsRefreshing
        {
            get => _model.IsRefreshing;
            set => _model.IsRefreshing = value;
        }
        protected IXm8State Xm8State => _model.Xm8State;
        public Action<FilterChipItem, Action> UpdateChipValueWithFilterDoc { get; set; }
        public Action<Action> SearchAction { get; set; }
        public Action EstimateSearchAction { get; set; }
        /// <summary>
        /// This getter and the matching getters below recreate an empty collection when the field
        /// is null, so readers never get null. The setters replace the whole collection and raise a
        /// change so bindings pick up the new instance.
        /// </summary>
        public ObservableCollection<FilterChipItem> SearchResults
        {
            get => _searchResults ?? (_searchResults = new ObservableCollection<FilterChipItem>());
            set
            {
                _searchResults = value;
                OnChange(() => SearchResults);
            }
        }

        public List<FilterChipItem> SearchActionItems
        {
            get => _searchActionItems ?? (_searchActionItems = new List<FilterChipItem>());
            set
            {
                _searchActionItems = value;
                OnChange(() => SearchActionItems);
            }
        }

        public ObservableCollection<FilterChipItem> PossibleFilters
        {
            get => _possibleFilters ?? (_possibleFilters = new ObservableCollection<FilterChipItem>());
            set
            {
                _possibleFilters = value;
                OnChange(() => PossibleFilters);
            }
        }
        public ObservableCollection<FilterChipItem> SelectedFilters
        {
            get => _selectedFilters ?? (_selectedFilters = new ObservableCollection<FilterChipItem>());
            set
            {
                _selectedFilters = value;
                OnChange(() => SelectedFilters);
            }
        }
        private string _searchText;
        public string SearchText
        {
            get => _searchText;
            set
            {
                _searchText = value;
                OnChange(() => SearchText);
            }
        }
        private int _rowCount;
        public int RowCount
        {
            get => _rowCount;
            set
            {
                _rowCount = value;
                OnChange(() => RowCount);
            }
        }
        private int _totalRow;
        public int TotalRow
        {
            get => _totalRow;
            set
            {
                _totalRow = value;
                OnChange(()=> TotalRow);
            }
        }

        public Action<SupplementCorrectionPresenter> SupplementCorrectionDialog { get; set; }
        public Action<ObservableCollection<ProjectGridRow>, string> ShowNotes { get; set; }
        public Action UpdateLayout { get; set; }
        public Action RefreshColumns { get; set; }
        public Action<MergeWizardPresenter> ShowMergeWizardView { get; set; }
        private bool? _multipleProfiles;
        /// <summary>
        /// Computed once on first read and cached for the presenter's lifetime, so later profile
        /// changes are not reflected.
        /// </summary>
        public bool MultipleProfiles
        {
            get
            {
                if (_multipleProfiles == null)
                    _multipleProfiles = DetermineIfThereAreMultipleProfiles();
                return _multipleProfiles.Value;
            }
        }
        protected bool HasInternetConnection => InternetConnection.Current.HasPreferredConnection;

        /// <summary>
        /// The setter calls the SelectedProjectsChanged hook before raising the change. The
        /// constructor attaches the CollectionChanged handler only to the collection it assigns
        /// itself.
        /// </summary>
        public ObservableCollection<ProjectGridRow> SelectedProjects
        {
            get => _selectedProjects ?? (_selectedProjects = new ObservableCollection<ProjectGridRow>());
            set
            {
                _selectedProjects = value;
                SelectedProjectsChanged();
                OnChange(() => SelectedProjects);
            }
        }

        /// <summary>
        /// Static, so it is shared by every presenter instance. While one internet-connection
        /// warning is pending, further requests from any instance are dropped.
        /// </summary>
        private static bool _isShowingInternetConnectionMessage;

        private ProjectGridRow _selectedProject;

        /// <summary>
        /// Action items are refreshed from the count of the multi-selection, not from this single
        /// row.
        /// </summary>
        public ProjectGridRow SelectedProject
        {
            get => _selectedProject;
            set
            {
                _selectedProject = value;
                this.ActionItems.RefreshActionItems(SelectedProjects.Count);
                OnChange(() => SelectedProject);
            }
        }

        private Dictionary<KeyPressedData, Action> _shortCutCtrlCommands;

        public UserRecord UserRec => _model.Xm8State.UserRecord;

        public NotificationsPresenter NotificationsPresenter => CCMainMenu.NotificationsPresenter;

        /// <summary>
        /// When the dropdown presenter actually changes, the old one loses its filter-changed
        /// callback, the new one is wired to UpdateCombinedFilter, and the chip-update delegate is
        /// taken from it. The value is then forwarded to DashboardPresenter, which must already be
        /// set. The change notification is raised even when the value is equal.
        /// </summary>
        public FiltersDropdownPresenter FiltersDropDownPresenter
        {
            get => _filtersDropDownPresenter;
            set
            {
                if (!Equals(_filtersDropDownPresenter, value))
                {
                    if (_filtersDropDownPresenter != null)
                    {
                        UpdateChipValueWithFilterDoc = null;
                        _filtersDropDownPresenter.ProjectFilterChanged = null;
                    }

                    _filtersDropDownPresenter = value;

                    if (_filtersDropDownPresenter != null)
                    {
                        UpdateChipValueWithFilterDoc = _filtersDropDownPresenter.UpdateChipValueWithFilterDoc;
                        _filtersDropDownPresenter.ProjectFilterChanged = UpdateCombinedFilter;
                    }

                    DashboardPresenter.FiltersDropDownPresenter = value;
                }

                OnChange(() => FiltersDropDownPresenter);
            }
        }

        /// <summary>
        /// Created lazily. Keys are compared with HasSameKeyDataAs in ProcessKey rather than
        /// through dictionary lookup.
        /// </summary>
        public Dictionary<KeyPressedData, Action> ShortCutCtrlCommands => _shortCutCtrlCommands ?? (_shortCutCtrlCommands = new Dictionary<KeyPressedData, Action>());

        private ObservableCollection<ProjectGridRow> _selectedProjects;

        public ControlCenterMenu.RestartJalterelDelegate RestartJalterelHandler { get; set; }

        /// <summary>
        /// The stored user preference is cast straight to the enum. Both shows the insured and
        /// project columns, and Hybrid shows only the hybrid column.
        /// </summary>
        private ProjectListNameColumn NameColumn => (ProjectListNameColumn)Xm8State.UserLastUsed.ProjectListNameColumn;

        public bool ShowInsuredName => NameColumn == ProjectListNameColumn.Both ||
                                       NameColumn == ProjectListNameColumn.Insured;

        public bool ShowProjectName => NameColumn == ProjectListNameColumn.Both ||
                                       NameColumn == ProjectListNameColumn.Project;

        public bool ShowHybridName => NameColumn == ProjectListNameColumn.Hybrid;

        /// <summary>
        /// Order matters. The virtual initializers run before any derived constructor body, so
        /// overrides can't rely on fields that derived constructor sets. Assigning SelectedProjects
        /// already calls the SelectedProjectsChanged hook, and only then is the collection handler
        /// attached.
        /// </summary>
        protected ProjectsPresenter(ProjectsModel model)
        {
            _model = model;
            InitializeActionItems();
            InitializeSearchActionItems();
            SelectedProjects = new ObservableCollection<ProjectGridRow>();
            SelectedProjects.CollectionChanged += SelectedProjects_CollectionChanged;
            _uiContext = SynchronizationContext.Current;
            SearchAction = PerformSearch;
            EstimateSearchAction = UpdateCombinedFilter;
            CurrentlySyncingProjects = new ConcurrentDictionary<string, ProjectGridRow>();
            _projectSyncSessionList = new List<string>();
        }

        protected virtual void SelectedProjectsChanged()
        {

        }

        protected List<ProjectGridRow> GetSelectedProjects()
        {
            return SelectedProjects.ToList();
        }

        /// <summary>
        /// The static flag is set before the dispatcher call and cleared only after that operation
        /// completes. This keeps warnings from stacking up when several failures report at once.
        /// </summary>
        protected async void ShowInternetConnectionMessage(string message, MessageBoxAutoId autoId)
        {
            if (!_isShowingInternetConnectionMessage)
            {
                _isShowingInternetConnectionMessage = true;
                await Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        ShowMessageBox(MessageType.Warning, message, null, autoId);

                    }), null);
                _isShowingInternetConnectionMessage = false;
            }
        }

        /// <summary>
        /// Returns false when no restart handler has been assigned.
        /// </summary>
        protected bool RestartJalterel(bool saveCurrentUi, bool signout)
        {
            return RestartJalterelHandler?.Invoke(saveCurrentUi, signout) ?? false;
        }

        protected bool IsAssignment(ProjectGridRow row)
        {
            // A row is an assignment only when it has an assignment name and is an Jalterel,
            // contents restoration or valuation project.
            return !string.IsNullOrEmpty(row.AssignmentName) &&
                   (row.ProjectType == ProjectType.Jalterel || row.ProjectType == ProjectType.ContentsRestoration || row.ProjectType == ProjectType.Valuation);
        }

        protected bool IsUsersEstimate(ProjectGridRow row)
        {
            return Xm8State.UserCode == row.Owner;
        }

        /// <summary>
        /// Checked-out rows are released first, then assignments are handled, then ordinary
        /// projects. After the first Conflict, no later deletion is attempted and every remaining
        /// row is recorded as failed. One snackbar summarises all failures, and only the rows
        /// deleted in the cloud are returned.
        /// </summary>
        protected async Task<List<ProjectGridRow>> DeleteProjectsOnCloudAsync([NotNull] List<ProjectGridRow> projectsToDelete, bool refresh = true)
        {
            var deletedProjects = new List<ProjectGridRow>();

            var failedProjectDeletions = new List<ProjectGridRow>();

            // Checked-out rows are removed from the queue's exclude list and from the checked-out
            // set before deletion, whether or not the deletion later succeeds.
            var checkedOutProjectsToDelete = projectsToDelete.Where(row => CkpModel.IsProjectBeingCheckedOut(row.Guid)).ToList();
            var assignments = projectsToDelete.Where(IsAssignment).ToList();
            // An ordinary project is any row not classified as an assignment, so each row lands in
            // exactly one of the two groups.
            var nonAssignments = projectsToDelete.Where(row => !assignments.Contains(row)).ToList();
            var totalAssignments = assignments.Count;

            var successful = true;

            foreach (var selectedProject in checkedOutProjectsToDelete)
            {
                EstimateQueue.RemoveProjectFromExcludeList(selectedProject.Guid);
                CkpModel.RemoveProjectFromBeingCheckedOut(selectedProject.Guid);
            }

            // A single confirmation dialog covers all assignments, and the flag tells it whether
            // to use the single-assignment wording. If the user cancels, no assignment is deleted,
            // but their deleting flags are still reset.
            if (totalAssignments > 0)
            {
                var result = await ConfirmRejectAssignmentAsync(totalAssignments == 1);

                foreach (var assignment in assignments)
                {
                    if (result.Successful)
                    {
                        // The rejection reason typed in the dialog is stored on each assignment's
                        // cloud estimate before its deletion request is made.
                        assignment.CloudEstimate.RejectionExplanation = result.Reason;
                        if (successful)
                            successful = await DeleteProjectAsync(assignment, failedProjectDeletions, deletedProjects, refresh);

                        if (!successful)
                        {
                            failedProjectDeletions.Add(assignment);
                        }
                    }

                    assignment.IsDeleting = assignment.IsIndeterminate = false;
                }
            }

            // The shared successful flag carries over from the assignment loop. A Conflict there
            // stops these deletions too, and every project is then added to the failed list.
            foreach (var selectedProject in nonAssignments)
            {
                if (successful)
                    successful = await DeleteProjectAsync(selectedProject, failedProjectDeletions, deletedProjects, refresh);

                if (!successful)
                {
                    failedProjectDeletions.Add(selectedProject);
                }

                selectedProject.IsDeleting = selectedProject.IsIndeterminate = false;
            }

            ShowDeletedMessageIfNeeded(failedProjectDeletions);

            return deletedProjects;
        }

        /// <summary>
        /// The returned value means "keep deleting", not "deleted". It is false only on a Conflict
        /// error. Any other failure, including a null result, records the row as failed here and
        /// returns true.
        /// </summary>
        private async Task<bool> DeleteProjectAsync(ProjectGridRow project, List<ProjectGridRow> failedProjectDeletions, List<ProjectGridRow> deletedProjects, bool refresh = true)
        {
            var deletionResult = await DeleteCloudProjectAsync(project, refresh);
            if (deletionResult?.Successful == true)
            {
                deletedProjects.Add(project);
                // Send runs synchronously on the UI thread, so the row has left the bound
                // collection before the queue entry is removed.
                _uiContext.Send(x =>
                {
                    Projects.Remove(project);
                }, null);
                await EstimateQueue.Instance.Remove(project.Guid);

                return await Task.FromResult(true);
            }
            // On a Conflict the row is not added here. The caller adds it after seeing false.
            if (deletionResult?.ErrorType == NetworkTaskException.ErrorType.Conflict)
                return await Task.FromResult(false);

            failedProjectDeletions.Add(project);
            return await Task.FromResult(true);
        }

        /// <summary>
        /// One failure names the project. Two or more show only the count, so 3 failures give the
        /// plural message with 3. No failures show nothing.
        /// </summary>
        private void ShowDeletedMessageIfNeeded(List<ProjectGridRow> failedProjectDeletions)
        {
            var failed = failedProjectDeletions.Count;
            if (failed == 1)
                ShowSnackbar(RS.PROJECT_CLOUD_DELETE_FAILED(failedProjectDeletions[0].Name));
            else if (failed > 1)
                ShowSnackbar(RS.PROJECTS_CLOUD_DELETE_FAILED(failed));
        }

        /// <summary>
        /// Opens the info dialog in reject mode on the dispatcher. The local handler fills in the
        /// result when the window closes. Only a close that happens before the handler is detached,
        /// right after the dispatched action finishes, reaches the result. Otherwise the default
        /// result is returned.
        /// </summary>
        public async Task<RejectAssignmentResult> ConfirmRejectAssignmentAsync(bool hasSingleAssignment)
        {
            var model = new SmartObjectInfoModel(_model.Xm8State, new byte[0], false, OperationMode.Reject, hasSingleAssignment);
            var result = new RejectAssignmentResult();

            var presenter = new SmartObjectInfoPresenter(model);

            presenter.WindowClosedEvent += rejectConfirmation;

            await Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                ShowSmartObjectInfoView.RunAction(presenter);
            }), null);

            presenter.WindowClosedEvent -= rejectConfirmation;
            return result;

            void rejectConfirmation(SmartObjectInfoModel infoModel)
            {
                result.Successful = infoModel.DialogResult;
                // The dialog returns the reason as bytes and they are decoded as UTF-8. A null
                // Info becomes an empty reason.
                result.Reason = infoModel.Info == null ? string.Empty : System.Text.Encoding.UTF8.GetString(infoModel.Info);
            }
        }

        /// <summary>
        /// Asks the list model to delete the cloud estimate, passing false as its second argument,
        /// and returns the raw result, which may be null.
        /// </summary>
        protected async Task<CloudDeletionResult> DeleteCloudProjectAsync(ProjectGridRow projectToDelete, bool refresh = true)
        {
            var deletionResult = await _model.ListModel.ConnectToDeleteProject(projectToDelete.CloudEstimate, false);
            // A null result is followed by a refresh when refresh is true. It is then handed back
            // to the caller, which records the row as failed.
            if (deletionResult == null && refresh)
            {
                Refresh();
            }

            return deletionResult;
        }

        /// <summary>
        /// Adding a chip already present does nothing, so each chip appears at most once.
        /// </summary>
        public void SelectFilterChip(FilterChipItem chipItem)
        {
            if (!SelectedFilters.Contains(chipItem))
                SelectedFilters.Add(chipItem);
        }

        /// <summary>
        /// Chips that are not selected are ignored. Clearing a chip's text removes it from the
        /// selection without rebuilding the filter here. Any other edit rebuilds the combined
        /// filter.
        /// </summary>
        public void EditFilterChip(FilterChipItem chipItem)
        {
            if (!SelectedFilters.Contains(chipItem))
            {
                return;
            }

            if (string.IsNullOrEmpty(chipItem.Text))
            {
                SelectedFilters.Remove(chipItem);
            }
            else
            {
                UpdateCombinedFilter();
            }
        }

        /// <summary>
        /// Sets current filter and determines if the filter doc should be refreshed
        /// </summary>
        protected virtual void SetCurrentFilter(ProjFilterDoc newDoc)
        {
            if (CurrentFilter == null && newDoc == null)
                return;

            // Assigns when the document differs, or whenever the filter has not been loaded yet,
            // even if nothing differs. A null new document with a non-null current one also counts
            // as a change.
            if (XactDoc.IsDifferent(CurrentFilter, newDoc) || !FilterLoaded)
            {
                CurrentFilter = newDoc;
            }
        }

        /// <summary>
        /// Builds the filter list in a fixed order: the scope base filter first, then each selected
        /// chip's document, then a search-text filter. It merges them into CurrentFilter and then
        /// resets the search dropdown. FiltersDropDownPresenter must be set before this runs.
        /// </summary>
        protected void UpdateCombinedFilter()
        {
            Log.WriteLog(LogLevel.Essential, $"Now executing {nameof(ProjectsPresenter)}.{nameof(UpdateCombinedFilter)}");
            // A chip whose value is not a ProjFilterDoc becomes a null entry in this list. The
            // type search below skips such entries.
            var filters = SelectedFilters.Select(item => item.Value as ProjFilterDoc).ToList();
            // The merged filter takes the type of the first selected filter that has one. Later
            // types are ignored, and if none has a type the filter stays None.
            ProjFilterTypeEnum filterType = ProjFilterTypeEnum.None; // Find the first filter type, if there is one

            foreach (var item in filters)
            {
                if (item != null && item.FilterType != ProjFilterTypeEnum.None)
                {
                    filterType = item.FilterType;
                    break;
                }
            }

            var baseFilter = ProjFilterDocExtentions.CreateEmptyFilter(true);
            baseFilter.UseFilter = true;
            baseFilter.FilterOff = false;
            baseFilter.FilterType = filterType;

            // The scope is limited to the current user when My Projects is chosen or the user
            // lacks the ViewAllProjects permission. Otherwise all users are included.
            if (FiltersDropDownPresenter.MyProjects || !Xm8State.IsAvailable(AvailableEnum.ViewAllProjects))
                baseFilter.IsCurrentUser = true;
            else
                baseFilter.AllUsers = true;

            // The base filter is inserted at position 0, ahead of every chip filter, before
            // merging.
            filters.Insert(0, baseFilter);

            if (!string.IsNullOrEmpty(SearchText))
            {
                var searchFilter = ProjFilterDocExtentions.CreateEmptyFilter(true);
                searchFilter.FilterData = SearchText;
                filters.Add(searchFilter);
            }

            var projFilterDoc = ProjFilterDocExtentions.MergeFilters(filters);
            SetCurrentFilter(projFilterDoc);
            // With no search text the whole dropdown is cleared. With text, only the previous
            // suggestion chips are removed, so filter-chip matches stay.
            if (string.IsNullOrEmpty(SearchText))
            {
                if (SearchResults.Count > 0)
                {
                    _uiContext.Send(x =>
                    {
                        lock (_searchResultLock)
                        {
                            SearchResults.Clear();
                        }
                    }, null);
                }
            }
            else
            {
                // remove any suggested search chips prior to doing a subsequent refresh.
                foreach (var item in _suggestedSearchResults)
                {
                    _uiContext.Send(x =>
                    {
                        lock (_searchResultLock)
                        {
                            SearchResults.Remove(item);
                        }
                    }, null);
                }
            }

            _suggestedSearchResults = new List<FilterChipItem>();
            // Suggestions are skipped during Refresh. The callback replaces the remembered
            // suggestions and appends them on the UI thread under the lock. For example, with
            // chips of types None, X and Y selected, the merged filter has type X.
            if (!IsRefreshing && !string.IsNullOrEmpty(SearchText))
            {
                GetSearchSuggestionResultsAsync(projFilterDoc.FilterData, projects =>
                {
                    _uiContext.Send(x =>
                        {
                            lock (_searchResultLock)
                            {
                                _suggestedSearchResults = projects;
                                SearchResults.AddRange(_suggestedSearchResults);
                            }
                        },
                        null);
                });
            }
        }

        /// <summary>
        /// Scans the shortcuts in order and runs the first one whose key data matches. Returns true
        /// only when an action was found and run.
        /// </summary>
        public bool ProcessKey(KeyPressedData data)
        {
            var action = ShortCutCtrlCommands.FirstOrDefault(pair => pair.Key.HasSameKeyDataAs(data)).Value;
            action?.Invoke();
            return action != null;
        }

        /// <summary>
        /// Lets the action-item presenter register keyboard shortcuts into this presenter's
        /// dictionary.
        /// </summary>
        protected virtual void InitializeActionItems()
        {
            ActionItems.AddShortcutToDictionary = AddShortcutToDictionary;
        }

        /// <summary>
        /// Builds the delete action around this presenter's selection, message box and
        /// DeleteSelected hook. In this class that hook does nothing, so a derived class supplies
        /// the real deletion.
        /// </summary>
        protected void AddDeleteAction()
        {
            _deleteAction = new DeleteAction(ActionItems, Xm8State)
            {
                GetSelectedItems = GetSelectedProjects,
                ShowMessage = ShowMessageBox,
                PerformDelete = DeleteSelected
            };
        }

        protected virtual void InitializeSearchActionItems()
        {
        }

        protected virtual void DeleteSelected()
        {
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when an equal key is already registered.
        /// </summary>
        protected void AddShortcutToDictionary(KeyPressedData data, Action action)
        {
            ShortCutCtrlCommands.Add(data, action);
        }

        protected virtual void UpdateActionVisibilities()
        {
        }

        /// <summary>
        /// Fires on every add, remove or reset in the selection collection. It refreshes action
        /// items with the new count and runs the derived hook.
        /// </summary>
        private void SelectedProjects_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.ActionItems.RefreshActionItems(SelectedProjects.Count);
            SelectedProjectsChanged();
        }

        protected void ShowSupplementCorrectionDialog(SupplementCorrectionPresenter presenter)
        {
            SupplementCorrectionDialog?.Invoke(presenter);
        }

        /// <summary>
        /// Synchronous wrapper that blocks the calling thread on the async lookup, then passes the
        /// result, which may be null, to the callback.
        /// </summary>
        public void GetEstimate(ProjectGridRow projectRow, [NotNull] Action<EstData> onComplete)
        {
            var result = GetEstimateAsync(projectRow).Result;
            onComplete?.Invoke(result);
        }

        /// <summary>
        /// Returns null for a null row, a missing record, or a valuation whose module is not
        /// available.
        /// </summary>
        public async Task<EstData> GetEstimateAsync(ProjectGridRow projectRow)
        {
            if (projectRow == null)
                return null;

            var profileCode = projectRow.ProfileCode;
            var projCode = projectRow.ProjectCode;

            // Starts as an empty estimate whose document receives the loaded record. On success it
            // is replaced by a copy that carries the dialog model's notes.
            EstData result = new EstData(_model.Xm8State);

            await Task.Run(() => _model.Xm8State.Xm8Tables.Estimate.GetRecordExAsync(_model.Xm8State,
                result.EstimateDoc, profileCode, projCode, record =>
                {
                    if (record == null || !ProjectTypeEnabled(record))
                    {
                        result = null;
                        return;
                    }

                    // The open state depends on whether the estimate manager has this profile and
                    // project open. It is false when no estimate manager exists.
                    var isOpen = ControlCenterSingleton.Instance.EstimateManager != null &&
                                 ControlCenterSingleton.Instance.EstimateManager.IsProjectOpen(record.Profile, record.Name);
                    var model = new EstimateInfoDialogModel(_model.Xm8State, record, isOpen);
                    result = model.GetProjectCopyWithNewNotes(model.Notes);
                }));
            return result;
        }

        /// <summary>
        /// Only valuation projects are checked. The check can show a warning as a side effect.
        /// </summary>
        protected bool ProjectTypeEnabled(EstimateRecordEx record)
        {
            return (record.ProjectType != ProjectType.Valuation || CheckValuationAvailable(record.ProjectID, record.ValuationType));
        }

        /// <summary>
        /// Each valuation type is paired with its profile-method flag. A missing module shows a
        /// warning that names the project and the valuation kind, and returns false. For example, a
        /// Commercial valuation without HasCommercialValuations returns false. Types not listed in
        /// the switch always pass.
        /// </summary>
        private bool CheckValuationAvailable(string projCode, ValuationType type)
        {
            var profileMethods = _model.Xm8State.CoreTables.ProfileMethods;
            string valuationDesc = null;
            switch (type)
            {
                case ValuationType.Residential:
                    if (!profileMethods.HasResidentialValuations)
                    {
                        valuationDesc = RS.GLOBAL_ITV_RESIDENTIAL;
                    }
                    break;
                case ValuationType.Commercial:
                    if (!profileMethods.HasCommercialValuations)
                    {
                        valuationDesc = RS.GLOBAL_ITV_COMMERCIAL;
                    }
                    break;
                case ValuationType.Agricultural:
                    if (!profileMethods.HasAgriculturalValuations)
                    {
                        valuationDesc = RS.GLOBAL_ITV_AGRICULTURAL;
                    }
                    break;
                case ValuationType.CondoBareWallsIn:
                    if (!profileMethods.HasCondoBWIValuations)
                    {
                        valuationDesc = RS.GLOBAL_ITV_CONDO_BWI;
                    }
                    break;
                case ValuationType.CondoAsBuilt:
                    if (!profileMethods.HasCondoABValuations)
                    {
                        valuationDesc = RS.GLOBAL_ITV_CONDO_AB;
                    }
                    break;
                case ValuationType.ManufacturedHome:
                    if (!profileMethods.HasManHomeValuations)
                    {
                        valuationDesc = RS.GLOBAL_ITV_MAN_HOME;
                    }
                    break;
            }
            if (valuationDesc != null)
            {
                ShowMessageBox(MessageType.Warning, RS.GLOBAL_NEED_VALUATIONS_MODULE(projCode, valuationDesc, Core.Data.Res.RS.SALES_EMAIL, ApplicationData.SalesPhoneNumber), null, MessageBoxAutoId.ControlCenter_LocalProjectsView_NeedValuationsEnabled);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps grid rows to smart-list rows, with status taken from StatusData and the guid stored
        /// as ProjectID. Total is cast to double.
        /// </summary>
        protected ObservableCollection<ProjectSLRow> CreateCollectionOfProjectSlRowFromCollectionOfProjectGridRow(ObservableCollection<ProjectGridRow> projectGridRows)
        {
            var result = new ObservableCollection<ProjectSLRow>();

            foreach (var row in projectGridRows)
            {
                result.Add(new ProjectSLRow
                {
                    Name = row.ProjectCode,
                    AsgnName = row.AssignmentName,
                    ClaimNum = row.ClaimNumber,
                    ProfileCode = row.ProfileCode,
                    ProfileDisplay = row.ProfileDisplay,
                    GrandTotal = (double)row.Total,
                    LastModified = row.LastModified,
                    Status = (int)row.StatusData.Status,
                    ProjectType = (int)row.ProjectType,
                    LCMType = (int)row.LcmType,
                    ValuationId = row.ValuationId,
                    ValuationType = row.ValuationType,
                    ProjectID = row.Guid
                });
            }

            return result;
        }

        /// <summary>
        /// Paged variant of the mapping. It takes status from row.Status and stores the guid as ID,
        /// and it has no valuation fields.
        /// </summary>
        protected List<ProjectPagedSLRow> CreateListOfProjectPagedSlRowFromCollectionOfProjectGridRow(ObservableCollection<ProjectGridRow> projectGridRows)
        {
            var result = new List<ProjectPagedSLRow>();

            foreach (var row in projectGridRows)
            {
                result.Add(new ProjectPagedSLRow
                {
                    Name = row.ProjectCode,
                    AsgnName = row.AssignmentName,
                    ClaimNum = row.ClaimNumber,
                    ProfileCode = row.ProfileCode,
                    ProfileDisplay = row.ProfileDisplay,
                    GrandTotal = (double)row.Total,
                    LastModified = row.LastModified,
                    Status = (int)row.Status,
                    ProjectType = (int)row.ProjectType,
                    LCMType = (int)row.LcmType,
                    ID = row.Guid
                });
            }
            return result;
        }

        /// <summary>
        /// Queued at Loaded priority, below Render, so pending layout and render work is processed
        /// before the layout callback runs.
        /// </summary>
        protected void UpdateUi()
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                UpdateLayout?.Invoke();
            }), System.Windows.Threading.DispatcherPriority.Loaded, null);
        }

        /// <summary>
        /// IsRefreshing stays set while the selection is rebuilt, so UpdateCombinedFilter skips
        /// suggestions and PerformSearch returns early. The finally block resets it even if the
        /// rebuild throws.
        /// </summary>
        public override void Refresh()
        {
            IsRefreshing = true;
            DashboardPresenter.Refresh();
            try
            {
                SearchResults.Clear();

                // Remove any search selections when a refresh is called.
                var filters = new ObservableCollection<FilterChipItem>();
                // Only custom chips, prebuilt chips and search chips survive a refresh. Any other
                // selected chip is dropped.
                foreach (var item in SelectedFilters)
                {
                    if (FiltersDropdownPresenter.CustomFilterChips.Contains(item)
                        || FiltersDropDownPresenter.PrebuiltFilterChips.Contains(item)
                        || item.ChipType == FilterChipType.SearchChip)
                    {
                        filters.Add(item);
                    }
                }

                // Assigning through the setter replaces the collection and raises the change,
                // instead of editing the bound collection in place.
                SelectedFilters = filters;

                UpdateCombinedFilter();

                // Runs after the filter is rebuilt, so the remaining chips stay in the filter but
                // are shown as not selected.
                foreach (var item in SelectedFilters)
                {
                    item.IsSelected = false;
                }
            }
            finally
            {
                IsRefreshing = false;
            }
        }

        #region Disposable

        /// <summary>
        /// Marks the presenter as disposing so the CurrentFilter setter ignores writes. It disposes
        /// the sync button and unhooks the selection and filter callbacks, then marks the presenter
        /// disposed. DashboardPresenter must be set.
        /// </summary>
        public virtual void Dispose()
        {
            _isDisposing = true;
            DashboardPresenter.SyncButtonPresenter.Dispose();

            if (SelectedProjects != null)
                SelectedProjects.CollectionChanged -= SelectedProjects_CollectionChanged;
            if (FiltersDropDownPresenter != null)
                FiltersDropDownPresenter.ProjectFilterChanged = null;

            CurrentFilter = null;
            _isDisposing = false;
            _disposed = true;
        }
        #endregion Disposable

        /// <summary>
        /// Any count other than one counts as multiple, so zero valid profiles also returns true.
        /// </summary>
        private bool DetermineIfThereAreMultipleProfiles()
        {
            var profiles = _model.Xm8State.CoreTables.GetValidProfiles();

            return (profiles.Length != 1);
        }

        #region ProjectSyncTracking

        protected void StartSyncingStatus(SyncSource syncSource, bool silentSync = false)
        {
            DashboardPresenter.SyncButtonPresenter.StartSyncing(syncSource, silentSync);
        }

        protected void StopSyncingStatus(SyncSource syncSource)
        {
            DashboardPresenter.SyncButtonPresenter.StopSyncing(syncSource);
        }

        /// <summary>
        /// Tracks a row as syncing or as waiting to sync. Adding the same guid again keeps the
        /// existing dictionary entry but still updates this row's flags.
        /// </summary>
        protected void AddCurrentlySyncingProject([NotNull] ProjectGridRow projectGridRow, SyncSource syncSource, bool isPending = false)
        {
            if (projectGridRow == null)
                return;

            if (!_projectSyncSessionList.Contains(projectGridRow.Guid))
                _projectSyncSessionList.Add(projectGridRow.Guid);

            // The silent sync indicator starts only when nothing is tracked yet and the new row is
            // actively syncing. A pending row added to an empty dictionary doesn't start it.
            if (CurrentlySyncingProjects.Count == 0 && !isPending)
                StartSyncingStatus(syncSource, silentSync: true);

            CurrentlySyncingProjects.TryAdd(projectGridRow.Guid, projectGridRow);

            // A pending row from the cloud list is marked as a pending download, and a pending row
            // from any other source as a pending upload. An active row clears both pending flags
            // and is marked as syncing.
            if (isPending)
            {
                if (syncSource == SyncSource.CloudList)
                    projectGridRow.IsPendingDownload = true;
                else
                    projectGridRow.IsPendingUpload = true;
            }
            else
            {
                projectGridRow.IsPendingDownload = false;
                projectGridRow.IsPendingUpload = false;
                projectGridRow.IsSyncing = true;
            }
        }

        /// <summary>
        /// A tracked row gets any new status and owner, has its syncing flag and progress reset,
        /// and is removed. The owner is stored in lower case. An untracked row in Projects gets
        /// only the new status.
        /// </summary>
        protected void RemoveCurrentlySyncingProject(string guid, ProjectStatus? newProjectStatus, string newOwner, SyncSource syncSource)
        {
            if (CurrentlySyncingProjects.TryGetValue(guid, out ProjectGridRow estimate))
            {
                if (estimate != null)
                {
                    if (newProjectStatus != null)
                        estimate.Status = (ProjectStatus)newProjectStatus;
                    if (newOwner != null)
                        estimate.Owner = newOwner.ToLower();

                    estimate.IsSyncing = false;
                    estimate.Progress = 0;
                }

                CurrentlySyncingProjects.TryRemove(guid, out estimate);
            }
            else
            {
                //This should only happen if a project has changed to a new filter. We don't want to blow away statuses if it has changed though.
                var row = Projects.FirstOrDefault(projectGridRow => projectGridRow.Guid.Equals(guid));
                if (row != null && newProjectStatus != null)
                    row.Status = (ProjectStatus)newProjectStatus;
            }

            // A background source stops the indicator on every call. Any source stops it, and the
            // session list is cleared, once the dictionary is empty.
            if (syncSource == SyncSource.Background)
                StopSyncingStatus(syncSource);

            if (CurrentlySyncingProjects.Count == 0)
            {
                StopSyncingStatus(syncSource);
                _projectSyncSessionList.Clear();
            }
        }

        /// <summary>
        /// Takes a snapshot of the keys first, so the dictionary can be changed while looping.
        /// Statuses and owners are left unchanged because null is passed for both.
        /// </summary>
        protected void RemoveAllCurrentlySyncingProjects(SyncSource syncSource)
        {
            var projIds = CurrentlySyncingProjects.Keys.ToList();

            foreach (var projId in projIds)
            {
                RemoveCurrentlySyncingProject(projId, null, null, syncSource);
            }
        }

        /// <summary>
        /// The count check returns early for an empty dictionary before the key lookup.
        /// </summary>
        protected bool IsCurrentlySyncingProject(string projectGuid)
        {
            return CurrentlySyncingProjects.Count > 0 && CurrentlySyncingProjects.ContainsKey(projectGuid);
        }
        #endregion ProjectSyncTracking

        /// <summary>
        /// Does nothing during Refresh. Otherwise it clears the dropdown and, if there is search
        /// text, fills it with filter-chip matches followed by the current suggestions. It then
        /// calls onComplete, which is skipped when the search text is empty.
        /// </summary>
        private void PerformSearch(Action onComplete)
        {
            if (IsRefreshing)
                return;

            lock (_searchResultLock)
            {
                SearchResults.Clear();
            }

            if (string.IsNullOrEmpty(SearchText))
                return;

            // The candidate pool is the prebuilt chips plus the custom chips. Copies are used so
            // the lists can't change during matching.
            var selectedFilters = new ObservableCollection<FilterChipItem>(SelectedFilters);
            var possibleFilters = new ObservableCollection<FilterChipItem>(FiltersDropDownPresenter.PrebuiltFilterChips);
            possibleFilters.AddRange(FiltersDropdownPresenter.CustomFilterChips);

            var resultList = new ObservableCollection<FilterChipItem>();
            // Only leading spaces are trimmed. Text that is all spaces becomes empty, and
            // GetFilterResults then returns no matches.
            var searchText = !string.IsNullOrEmpty(SearchText) ? SearchText.TrimStart(' ') : SearchText;
            resultList.AddRange(GetFilterResults(searchText, possibleFilters, selectedFilters));
            resultList.AddRange(_suggestedSearchResults);

            lock (_searchResultLock)
            {
                // Assigned through the setter so bindings see a new collection and a change
                // notification.
                SearchResults = resultList;
            }

            onComplete?.Invoke();
        }

        /// <summary>
        /// Case-insensitive matching against chips that are not already selected, sorted by text.
        /// Prefix matches, and header chips, come before substring matches. For example, "ro"
        /// against Metro, Roof, Room and Rough, all existing filters, gives Roof, Room, Metro.
        /// Rough is skipped because three existing filters were already taken.
        /// </summary>
        private ObservableCollection<FilterChipItem> GetFilterResults(string searchText, ObservableCollection<FilterChipItem> possibleFilters, ObservableCollection<FilterChipItem> selectedFilters)
        {
            if (possibleFilters == null || selectedFilters == null || string.IsNullOrEmpty(searchText))
            {
                return new ObservableCollection<FilterChipItem>();
            }

            List<FilterChipItem> orderedFilterChips = possibleFilters
                .Where(x => !selectedFilters.Contains(x))
                .OrderBy(x => x.Text)
                .ToList();
            var beginsWithList = new ObservableCollection<FilterChipItem>();
            var containsList = new ObservableCollection<FilterChipItem>();

            var searchLowerCase = searchText.ToLower();
            var numFilters = 0;
            foreach (var item in orderedFilterChips)
            {
                // Once three existing-filter chips have been taken, every later existing-filter
                // chip is skipped. Other chips are still considered.
                if (item.ExistingFilter && numFilters == MaxNumFilterResults)
                    continue;
                var curItemText = item.Text?.ToLower();
                if (string.IsNullOrEmpty(curItemText))
                    continue;
                // A header chip goes into the prefix group whatever its text, as long as the text
                // is not empty.
                if (curItemText.StartsWith(searchLowerCase) || item.ChipType == FilterChipType.Header)
                {
                    beginsWithList.Add(item);
                    if (item.ExistingFilter)
                        numFilters++;
                }
                else if (curItemText.Contains(searchLowerCase))
                {
                    containsList.Add(item);
                    if (item.ExistingFilter)
                        numFilters++;
                }
            }

            var finalList = new ObservableCollection<FilterChipItem>(beginsWithList);
            finalList.AddRange(containsList);
            var filterResults = finalList.ToList();
            // The combined list is cut to the first MaxNumFilterResults entries, so prefix matches
            // push substring matches out first.
            return new ObservableCollection<FilterChipItem>(filterResults.Count <= MaxNumFilterResults ? filterResults : filterResults.GetRange(0, MaxNumFilterResults));
        }

        /// <summary>
        /// This class reports an empty suggestion list synchronously. Derived classes override it
        /// to fetch real suggestions, which UpdateCombinedFilter appends to SearchResults on the UI
        /// thread.
        /// </summary>
        protected virtual void GetSearchSuggestionResultsAsync(string searchString, [NotNull] Action<List<FilterChipItem>> onComplete)
        {
            onComplete?.Invoke(new List<FilterChipItem>());
        }

        public void SaveChanges()
        {
        }

        public Action SaveAction { get; set; }
    }
}
