namespace Ixrerio.MP.ControlCenter.Presenter
{
    using Core.Sys;
    using Core.Sys.NoRes;
    using Core.Sys.Windows;
    using Core.Data;
    using Core.Interface.IDatabase;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using Jalterel.Core.Project;
    using Jalterel.Core.ResourceStrings.Data;
    using Shared;
    using Shared.Res;
    using Ixrerio.Busi;
    using Ixrerio.Busi.DataTransfer;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.Windows;
    using Ixrerio.Busi.Windows.ECS;
    using Ixrerio.Data.Res;
    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.ControlCenter.Data;
    using Ixrerio.MP.ControlCenter.Menu;
    using Ixrerio.MP.ControlCenter.Model;
    using Ixrerio.MP.DataTransfer.ViewModel;
    using Ixrerio.MP.Global.Presenter;
    using Ixrerio.MP.Global.Presenter.MergeWizard;
    using Ixrerio.MP.Low.Data;
    using Ixrerio.MP.Low.Model;
    using Ixrerio.MP.Print.Presenter;
    using Ixrerio.MP.Proj.Model;
    using Shared.SyncQueue.Interfaces.Estimate;
    using Shared.Xm8Operations;
    using Shared.Models;
    using Shared.Logging;
    using Shared.Messages;
    using Shared.Project.Sync;
    using Shared.Project.Checkout;
    using Shared.Networking.Errors;
    using TinyMessenger;
    using Shared.SyncQueue.Interfaces.Messages;
    using Ixrerio.MP.Proj.Queue;
    using Shared.SyncQueue.Interfaces.Shared;
    using Ixrerio.Data.ProjDoc;
    using Shared.SyncData;
    using Ixrerio.MP.Global.Model;
    using Shared.IoC;
    using ActionBar;
    using Core.Analytics.Windows;
    using Jalterel.Core.Calculations;
    using Core.UI;
    using Shared.Util;
    using Core.Analytics.Windows.AnalyticsString;
    using Analytics = Core.Analytics.Windows.AnalyticsString.ControlCenter.LocalProjectDescriptions;
    using RS = Ixrerio.Data.Res.RS;
    using NotNullAttribute = Core.Sys.NoRes.NotNullAttribute;
    using ControlCenterSingleton = Ixrerio.Busi.DataTransfer.ControlCenterSingleton;
    using ProjectStatus = Ixrerio.Data.ProjDoc.ProjectStatus;
    using ProjectType = Ixrerio.Data.ProjDoc.ProjectType;
    using RelayCommand = Core.Sys.Windows.RelayCommand;
    using SysMath = Jalterel.Core.Calculations.SysMath;
    using ValuationType = Ixrerio.Data.ProjDoc.ValuationType;
    using AnalyticsString = Core.Analytics.Windows.AnalyticsString;
    using AvailableEnum = Core.Interface.ITables.AvailableEnum;

    public class LocalProjectsPresenter : ProjectsPresenter
    {
        #region Properties

        /// <summary>
        /// Created on first use and reused afterwards.
        /// </summary>
        private Shared.Xm8Operations.Xm8EstimateOperations Xm8Operations
        {
            get
            {
                if (_xm8Operations == null)
                {
                    _xm8Operations = new Shared.Xm8Operations.Xm8EstimateOperations(Xm8State);
                }

                return _xm8Operations;
            }
        }

        public ProjectDragDrop ProjectDragDrop { get { return _projectDragDrop; } }

        public DataTransferConfigViewModel DataTransferConfig
        {
            get
            {
                // Created on first use and reused afterwards.
                if (_dataTransferConfig == null)
                    _dataTransferConfig = new DataTransferConfigViewModel(Xm8State, null);

                return _dataTransferConfig;
            }
        }

        public ControlCenterMenu CCMenu
        {
            get { return (_model as LocalProjectsModel)?.CCMenu; }
        }

        public override ObservableCollection<ProjectGridRow> Projects
        {
            get { return _projects; }
            set
            {
                _projects = value;
                OnChange(() => Projects);
            }
        }

        public ICommand CreateProject { get; private set; }

        public Action<PrintFormPresenter> OpenPrintFormView { get; set; }

        public Func<string> OpenDirectoryBrowser { get; set; }

        public Func<ExportOptionsEnum> ShowExportDialog { get; set; }

        public Action<RoofRequestNotePresenter> OnShowRoofRequestNote { get; set; }

        public Action<MultResultsLogPresenter> OnShowRoofRequestResult { get; set; }

        public ICommand RowDoubleClick { get; private set; }
        public ICommand EnterCommand { get; private set; }

        public Key AddShortcutKey
        {
            get { return Key.N; }
        }

        public bool AddShortcutCtrl
        {
            get { return true; }
        }

        private IEstimate EstTable
        {
            get { return Xm8State.Xm8Tables.Estimate; }
        }

        public override ProjFilterDoc CurrentFilter
        {
            get { return EstTable.FilterDoc; }
            set
            {
                // Filter changes that arrive during or after Dispose are ignored, so the table is
                // not reloaded.
                if (_isDisposing || _disposed)
                {
                    return;
                }

                EstTable.FilterDoc = value;
                // No reload while the model is refreshing, because that refresh loads the list
                // itself.
                if (!_model.IsRefreshing)
                {
                    GetProjects(PageSize, true);
                }
            }
        }

        public ProgressBannerPresenter ProgressBannerPresenter { get; set; }

        public ProjectPreviewData PreviewData { get; set; } = new ProjectPreviewData();

        #endregion

        #region Member Variables

        private bool _isDisposing = false;
        private bool _disposed = false;
        private ObservableCollection<ProjectGridRow> _projects;

        private DataTransferConfigViewModel _dataTransferConfig;
        private ProjectDragDrop _projectDragDrop;
        EstimateOrderByEnum _orderBy;
        bool _sortAscending;
        const int MaxSearchSuggestions = 6;
        private Shared.Xm8Operations.Xm8EstimateOperations _xm8Operations;
        /// <summary>
        /// Used by UndoDeleteProjects: the pause between restore attempts and the total time
        /// allowed for them.
        /// </summary>
        private readonly TimeSpan _waitTimeBetweenFailedAttempts = TimeSpan.FromSeconds(0.5);
        private readonly TimeSpan _maxDelay = TimeSpan.FromSeconds(10);

        // strings used to build the name of a blob that we'll attach to a project if it doesn't currently have one attached to it
        const string blobPrefix = "estimates";
        const string blobSuffix = "doc.zip";

        private readonly TinyMessageSubscriptionToken _error;
        private readonly TinyMessageSubscriptionToken _progress;
        private readonly TinyMessageSubscriptionToken _started;
        private readonly TinyMessageSubscriptionToken _succeeded;
        private readonly TinyMessageSubscriptionToken _projectUpdated;
        private readonly TinyMessageSubscriptionToken _projectGuidUpdated;
        private readonly TinyMessageSubscriptionToken _complete;
        private readonly TinyMessageSubscriptionToken _projectReassigned;
        private readonly TinyMessageSubscriptionToken _projectClosed;

        public Action<XfrEngineViewModel> SetupEngineViewLogic;

        #endregion

        #region Constructor

        public LocalProjectsPresenter(LocalProjectsModel model) : base(model)
        {
            _projects = new ObservableCollection<ProjectGridRow>();
            _projectDragDrop = new ProjectDragDrop(Xm8State, new XfrDelegates());

            InitializeCommands();
            InitializeShortCuts();

            DashboardPresenter = new DashboardPresenter(DashboardType.Local, this, CCMainMenu.UserButtonPresenter, CCMainMenu.NotificationsPresenter);

            FiltersDropDownPresenter = new FiltersDropdownPresenter(Xm8State, SelectFilterChip, EditFilterChip, false, false)
            {
                ShowProjFilterView = (ProjectFilterPresenter pres) =>
                {
                    ShowProjectFilterDialog?.Invoke(pres);
                }
            };

            TinyMessengerUtil.RegisterTinyMessengerIfNeeded();
            var hub = IoCContainer.Instance.Resolve<TinyMessenger.ITinyMessengerHub>();

            _error = hub.Subscribe<ErrorProcessingQueueItemMessage<IEstimateQueueTask>>(HandleErrorProcessingQueueItemMessage);
            _started = hub.Subscribe<ProjectStartedMessage>(HandleEstimateInQueueProjectStartedMessage);
            _succeeded = hub.Subscribe<SucceededProcessingQueueItemMessage<IEstimateQueueTask>>(HandleQueueItemProcessedMessage);
            _progress = hub.Subscribe<EstimateInQueueProgressMessage>(HandleEstimateInQueueProgressMessage);
            // The hub is registered first so it can be resolved; the tokens are kept in fields and
            // disposed in Dispose.
            _projectUpdated = hub.Subscribe<ProjectUpdatedWithNewCodeMessage>(HandleProjectUpdatedWithNewCodeMessage);  // This TinyMessageSubscriptionToken needs to be kept alive in order to continue receiving messages
            _projectGuidUpdated = hub.Subscribe<ProjectUpdatedWithNewGuidMessage>(HandleProjectUpdatedWithNewGuidMessage);  // This TinyMessageSubscriptionToken needs to be kept alive in order to continue receiving messages
            _complete = hub.Subscribe<CheckoutCompleteMessage>(HandleCheckoutComplete);  // This TinyMessageSubscriptionToken needs to be kept alive in order to continue receiving messages
            _projectReassigned = hub.Subscribe<AssignmentReassignedMessage>(HandleReassignment);  // This TinyMessageSubscriptionToken needs to be kept alive in order to continue receiving messages. 
            _projectClosed = hub.Subscribe<AssignmentClosedMessage>(HandleAssignmentClosed);  // This TinyMessageSubscriptionToken needs to be kept alive in order to continue receiving messages.
            // These are static hooks, so they point at this instance until they are replaced;
            // Dispose clears the queue hook.
            EstimateQueue.EstimateAddedToQueue = EstimateAddedToQueue;
            _projectDragDrop.Refresh = Refresh;
            _projectDragDrop.ShowMessageInsufficientPrivileges = ShowMessageInsufficientPrivileges;
            ProjectUpdate.EstimateUpdated = EstimateUpdated;
        }

        private void InitializeCommands()
        {
            CreateProject = new RelayCommand(() => OnCreateProject());
            RowDoubleClick = new Core.Sys.Windows.RelayCommand<ProjectGridRow>(OpenProjectGridRowAsync);
            EnterCommand = new Core.Sys.Windows.RelayCommand<ProjectGridRow>(OpenProjectGridRowAsync);
        }

        private void InitializeShortCuts()
        {
            KeyPressedData addProjData = new KeyPressedData(AddShortcutKey, AddShortcutCtrl, false, false);
            AddShortcutToDictionary(addProjData, () => OnCreateProject());
        }

        protected override void InitializeSearchActionItems()
        {
            base.InitializeSearchActionItems();

            SearchActionItems.Add(new FilterChipItem(RS.MENU_ITEM_NEW_PROJ, "new_project_dropdown", FilterChipType.ActionChip, ProjectStatus.NoneApplicable, true)
            {
                IconText = "Madd_circle_outline",
                SelectionAction = (string value) =>
                {
                    DesktopAnalytics.LogFeatureUsed(
                        AnalyticsString.DesktopNavigationPage.LocalProjectList,
                        Analytics.CreateProjectFromSearch);
                    OnCreateProject(value);
                },
                AutomationID = "create_new_project_dropdown_item"
            });

            SearchActionItems.Add(new FilterChipItem(RS.SEARCH_CLOUD, "search_cloud", FilterChipType.ActionChip, ProjectStatus.NoneApplicable, true)
            {
                IconText = "Mcloud",
                SelectionAction = (string searchText) =>
                {
                    DesktopAnalytics.LogFeatureUsed(
                        AnalyticsString.DesktopNavigationPage.LocalProjectList,
                        Analytics.SearchProjectFromSearch);

                    // The flag passed in the navigation path is "1" only when ECS production mode
                    // is available.
                    string isEnabled = Xm8State.IsAvailable(AvailableEnum.ECSProductionMode) ? "1" : "0";

                    this.CCMenu.NavigateToPathAsync(new NotifyControlData($"0|2|{isEnabled}|_dashboardHeader|_searchBar", searchText), true, true);
                },
                AutomationID = "search_cloud_dropdown_item"
            });
        }

        protected override void GetSearchSuggestionResultsAsync(string searchString, [NotNull] Action<List<FilterChipItem>> onComplete)
        {
            // The first call only loads the combined filter and returns no suggestions.
            if (FilterLoaded == false)
            {
                FilterLoaded = true;
                UpdateCombinedFilter();
            }
            else if (searchString.IsNullOrEmpty() == false)
            {
                // Works on a copy of the estimate table, so setting the search filter below leaves
                // the list's own filter untouched.
                GetProjectsForSearchAsyncContinued(1, null, searchString, EstTable.ConstructCopy() as IEstimate, onComplete);
            }
            else
            {
                onComplete?.Invoke(new List<FilterChipItem>());
            }

            return;
        }

        private void GetProjectsForSearchAsyncContinued(int attempt, List<FilterChipItem> currentList, string searchString, IEstimate estTable, [NotNull] Action<List<FilterChipItem>> onComplete)
        {
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return;
            }

            const int maxSuggestions = 6;
            estTable.FilterDoc.FilterData = searchString;
            estTable.FilterDoc.UseSearch = true;
            estTable.FilterDoc.FilterOff = false;

            int maxResults;
            ProjFilterTypeEnum filterType;
            // Suggestions are filled in three passes: insured name, then project code, then claim
            // number. Each pass only fills the slots the earlier passes left open, so 4 name hits
            // leave 2 slots for project codes.
            switch (attempt)
            {
                case 1:
                    // The list is only created on the first pass; later passes add to the list
                    // they were handed.
                    currentList = new List<FilterChipItem>();
                    filterType = ProjFilterTypeEnum.InsuredName;
                    break;

                case 2:
                    filterType = ProjFilterTypeEnum.ProjectName;
                    break;

                case 3:
                    filterType = ProjFilterTypeEnum.ClaimNumber;
                    break;

                // After the third pass, whatever was collected is returned, even if it holds fewer
                // than six chips.
                default:
                    SysAction.RunAction(onComplete, currentList);
                    return;
            }

            estTable.FilterDoc.FilterType = filterType;
            maxResults = maxSuggestions - currentList.Count;

            int TotalMaxResults = maxResults;
            var queryParams = new EstimatePagedQueryParams
            {
                FirstRow = 1,
                MaxRows = maxResults,
                SearchString = estTable.FilterDoc == null ? "" : estTable.FilterDoc.FilterData,
                FilterType = estTable.FilterDoc.FilterType
            };

            // Asks for twice the open slots because rows that share the same chip text collapse
            // into one below. With an empty list that is 12 rows requested, of which at most 6
            // distinct chips are kept.
            GetProjects(TotalMaxResults + maxResults, false, estTable, queryParams, (List<ProjectGridRow> projects, bool clear) =>
            {
                List<ProjectGridRow> results;
                {
                    // Rows with no text for this pass are dropped, and only the first row for each
                    // distinct text is kept, so one chip never shows twice within a pass.
                    List<ProjectGridRow> groupedResults = projects
                                                             .Where(row => !String.IsNullOrWhiteSpace(GetTextToShowInChip(row, filterType)))
                                                             .GroupBy(row => GetTextToShowInChip(row, filterType))
                                                             .Select(grp => grp.First())
                                                             .ToList();
                    results = groupedResults.GetRange(0, Math.Min(maxResults, groupedResults.Count));
                }

                currentList.AddRange(ConvertToChips(results, FilterChipType.SearchChip, filterType));

                // Recursion ends as soon as six chips are collected or the passes run out.
                if (currentList.Count < maxSuggestions)
                {
                    GetProjectsForSearchAsyncContinued(attempt + 1, currentList, searchString, estTable, onComplete);
                }
                else
                {
                    onComplete?.Invoke(currentList);
                }
            });

            return;
        }

        private static IEnumerable<FilterChipItem> ConvertToChips(List<ProjectGridRow> rowList, FilterChipType type, ProjFilterTypeEnum filterType = ProjFilterTypeEnum.InsuredName)
        {
            return rowList.Select(row =>
                ConvertToChip(row, type, filterType)
            ).Where(chip => chip != null);
        }

        private static string GetTextToShowInChip(ProjectGridRow row, ProjFilterTypeEnum filterType)
        {
            switch (filterType)
            {
                case ProjFilterTypeEnum.InsuredName:
                    return row.InsuredName;

                case ProjFilterTypeEnum.ProjectName:
                    return row.ProjectCode;

                case ProjFilterTypeEnum.ClaimNumber:
                    return row.ClaimNumber;

                default:
                    return String.Empty;
            }
        }

        private static FilterChipItem ConvertToChip(ProjectGridRow row, FilterChipType type, ProjFilterTypeEnum filterType = ProjFilterTypeEnum.InsuredName)
        {
            string searchString = GetTextToShowInChip(row, filterType);
            if (searchString.IsNullOrEmpty())
            {
                return null;
            }

            var doc = new ProjFilterDoc();
            doc.ShowNone();
            doc.Name = searchString;
            doc.FilterData = searchString;
            doc.FilterType = filterType;
            doc.UseSearch = true;
            doc.FilterOff = false;
            return new FilterChipItem(doc, searchString, row.InsuredName, type, ProjectStatus.NoneApplicable, true);
        }

        private void GetProjects(int maxRows, bool clear = false, IEstimate estTable = null)
        {
            estTable = estTable ?? EstTable;

            // A cleared load starts at row 1 and asks for the full total. Otherwise it continues
            // after the rows already shown: with 50 rows and a total of 100, it asks for rows 51
            // onward, 50 at most.
            var queryParams = new EstimatePagedQueryParams
            {
                FirstRow = clear ? 1 : Projects.Count + 1,
                MaxRows = clear ? TotalMaxProjects : TotalMaxProjects - Projects.Count,
                SearchString = estTable.FilterDoc == null ? "" : estTable.FilterDoc.FilterData,
                FilterType = estTable.FilterDoc?.FilterType ?? ProjFilterTypeEnum.InsuredName,
                OrderBy = _orderBy,
                Descending = !_sortAscending
            };

            Log.WriteLog(LogLevel.Info, $"Attempting to get local projects. The SearchString property on the EstimatePagedQueryParams is '{queryParams.SearchString}'");
            GetProjects(maxRows, clear, estTable, queryParams, OnGetProjectsCompleted);

            // These counts are read right after the request is issued, while the rows arrive later
            // in OnGetProjectsCompleted.
            TotalRow = queryParams.TotalRows;
            RowCount = Projects.Count;
        }

        private void GetProjects(int maxRows, bool clear, IEstimate estTable, EstimatePagedQueryParams queryParams, Action<List<ProjectGridRow>, bool> onComplete)
        {
            // The first call only loads the combined filter and stores maxRows as the page size;
            // no rows are fetched until a later call.
            if (FilterLoaded == false)
            {
                PageSize = maxRows;
                FilterLoaded = true;
                UpdateCombinedFilter();
                Log.WriteLog(LogLevel.Info, $"The filter was not loaded, so we updated the combined filter and we are returning without getting any projects.");
                return;
            }
            else if (maxRows <= 0)
            {
                Log.WriteLog(LogLevel.Info, $"maxRows was <= 0, so we're returning without getting any projects.");
                return;
            }

            Log.WriteLog($"{nameof(LocalProjectsPresenter)} is calling {nameof(estTable)}.{nameof(estTable.GetFilterSelectionItemsAsync)}.");
            estTable.GetFilterSelectionItemsAsync(queryParams, (list, returnParams) =>
            {
                onComplete(GetRowsFromItems(list), clear);
            });

            return;
        }

        private List<ProjectGridRow> GetRowsFromItems(IEnumerable<EstimateSelectionItem> items)
        {
            Log.WriteLog(LogLevel.Info, $"Now converting our EstimateSelectionItems from the database into ProjectGridRows. There are {items?.Count()} EstimateSelectionItems in the collection.");
            if (items == null)
            {
                return new List<ProjectGridRow>();
            }

            var coreTables = Xm8State.CoreTables;
            return items.Select(item => new ProjectGridRow(item, coreTables, CurrentlySyncingProjects)).ToList();
        }

        private void OnGetProjectsCompleted(List<ProjectGridRow> rows, bool clear)
        {
            foreach (ProjectGridRow row in rows)
            {
                // A queued upload marks the row as pending, except while the project is being
                // checked out from the cloud.
                if (EstimateQueue.HasQueueTaskType(row.Guid, EstimateQueueTaskType.CompleteProjectQueueTask) &&
                    !CkpModel.IsProjectBeingCheckedOut(row.Guid))
                {
                    row.IsPendingUpload = true;
                }
            }

            // Projects is bound to the view, so it is changed on the UI thread. Send waits until
            // the change is done, so UpdateUi sees the new rows.
            _uiContext.Send(x =>
            {
                if (clear)
                {
                    Projects.Clear();
                }

                // Contains skips rows that are already listed, so loading the next page does not
                // duplicate them.
                foreach (var addItem in rows.Where(row => !Projects.Contains(row)))
                {
                    Projects.Add(addItem);
                }
            }, null);
            UpdateUi();
        }

        protected override void SelectedProjectsChanged()
        {
            if (PreviewData.ProjectPreviewIsEnabled)
            {
                PreviewData.UpdateSelected(Xm8State, SelectedProjects.ToList(), RefreshList);
            }
        }


        #endregion

        void OnCreateProject(string projectName = "")
        {
            if (!(_model.Xm8State as IXm8State).IsAvailable(AvailableEnum.ProjectAdd))
            {
                ShowMessageBox(MessageType.Warning, RS.IXRERIO_INSUF_PRIV, null, MessageBoxAutoId.ControlCenter_LocalProjectsView_InsufficientPrivilegesCreateEstimate);
                
                return;
            }

            EstData estData = new EstData(_model.Xm8State);

            ControlCenterSingleton.Instance.EstimateManager.AddProjectAsync(Xm8State.ProfileCode ?? string.Empty, projectName, false, ProjectType.Unknown, ValuationType.Unknown, true, false, estData, (p1, p2, p3, selected, createResult) =>
            {
                this.Refresh();
            });
        }

        async void OpenProjectGridRowAsync([NotNull] ProjectGridRow row)
        {
            if (row == null)
            {
                return;
            }
            
            // Opening a project ends its checked-out-from-cloud state, so the queue stops
            // excluding it.
            RemoveProjectFromCheckedFromCloud(row.Guid);

            Core.Sys.Windows.Performance.StopWatch.Start(Core.Sys.Windows.Performance.Data.TestType.OpenProject);

            // A project whose field assignment is still being processed cannot be opened yet.
            if (ECSFieldAssignmentService.IsFieldAssignmentBeingProcessed(row.Guid))
            {
                MessageBoxNew.Show(MessageType.Info, RS.ECS_DOWNLOAD_CANT_OPEN_PROJ(row.ProjectCode));
                return;
            }

            // The project opens only once its profile is synced; otherwise a warning is shown on
            // the UI thread.
            if (await SyncProfileIfNecessaryAsync(row.ProfileCode))
            {
                ControlCenterSingleton.Instance.EstimateManager.OpenProjectAsync(row.ProfileCode, row.ProjectCode, row.ProjectType, row.ValuationType, null, row.Owner, false, false, EWDestination.None, null);
            }
            else
            {
                _uiContext.Send(x =>
                {
                    ShowMessageBox(MessageType.Warning, RS.CANT_OPEN_PROJECT_PROFILE_UNSYNCED(row.ProfileDisplay), null, MessageBoxAutoId.ControlCenter_LocalProjectsView_CannotOpenProjectUnsyncProfile);
                }, null);
            }
        }

        private async Task<bool> SyncProfileIfNecessaryAsync(string profile)
        {
            // A profile already synced on this computer needs no further work.
            if (InstanceSettings.Instance.IsProfileSynced(profile))
            {
                return true;
            }

            var syncButtonPresenter = SyncButtonPresenter.Instance;

            // Waits for any running sync to finish, checking every five seconds without
            // blocking the calling thread meanwhile.
            while (syncButtonPresenter.SyncState.State == SyncButtonStateEnum.Syncing)
            {
                await Task.Delay(new TimeSpan(0, 0, 5));
            }

            syncButtonPresenter.StartSyncing(SyncSource.ProfileSync, false);

            var result = await new Ixrerio.MP.Proj.Model.ProfileSyncHelper(Xm8State, null).SyncProfileAsync(profile, null, null, null);

            syncButtonPresenter.StopSyncing(SyncSource.ProfileSync);

            // The profile is recorded as synced only on success, so a failed sync is tried again
            // on the next open.
            if (result == ProfileSyncTask.ProfileSyncResult.Success)
            {
                InstanceSettings.Instance.AddProfilesSynced(new List<string> { profile });
            }

            return result == ProfileSyncTask.ProfileSyncResult.Success;
        }

        void SendToCloudSelected()
        {
            // Takes a snapshot of the selection, because removing rows during the loop can change
            // SelectedProjects.
            var selProjects = new ObservableCollection<ProjectGridRow>(SelectedProjects);
            foreach (var selectedProject in selProjects)
            {
                RemoveProjectFromCheckedFromCloud(selectedProject.Guid);

                AddCurrentlySyncingProject(selectedProject, SyncSource.LocalList, true);

                // A project whose ownership changed goes through the save-as-new dialog instead of
                // being uploaded.
                if (ProjectStatusModel.HasOwnershipChanged(selectedProject.Status))
                {
                    HandleOwnershipChangedProject(selectedProject.Guid, selectedProject.ProjectCode, selectedProject.ProfileCode, Xm8State.Instance);
                }
                else if (selectedProject.Status == ProjectStatus.Deleted)
                {
                    // A project marked deleted is removed from this computer and from the list
                    // rather than sent.
                    ControlCenterSingleton.Instance.EstimateManager.DeleteProjectAsync(selectedProject.ProfileCode, selectedProject.ProjectCode, true, null);
                    RemoveByGuid(selectedProject.Guid);
                }
                else if (EstimateQueue.HasQueueTaskType(selectedProject.Guid, EstimateQueueTaskType.CheckInQueueTask))
                {
                    // A queued check-in already sends the project, so only a warning is logged and
                    // no second task is added.
                    IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Warning, MessageSensitivity.None, "User clicked the Send to Cloud button when the project was already queued with a CheckInQueueTask.");
                }
                else
                {
                    // Queued on a background thread so the UI stays responsive.
                    Task.Run(() => EstimateQueue.EnqueueSendToCloudTask(selectedProject.Guid, selectedProject.Status));
                }
            }
        }

        IEstimate GetEstTable(int instance)
        {
            IXm8State xm8State = _model.Xm8State;
            // For another instance, a copy of the state is switched to it, so the presenter's own
            // state keeps its instance.
            if (xm8State.Instance != instance)
            {
                xm8State = xm8State.ConstructICopy() as IXm8State;
                xm8State?.SetInstance(instance);
            }

            return xm8State?.Xm8Tables.Estimate;
        }

        EstData GetProj(string profile, string estCode, int instance, out string reason)
        {
            EstData estData = new EstData(_model.Xm8State);
            IEstimate estTable = GetEstTable(instance);
            reason = string.Empty;

            // When the table is found but the project cannot be selected, null is returned and the
            // reason is wrapped in a user message.
            if (estTable != null && !estTable.SelectDoc(profile, estCode, estData.EstimateDoc, true, out reason))
            {
                reason = RS.EM_CANT_LOAD_PROJ_REASON(reason);
                return null;
            }

            return estData;
        }

        void HandleStartProcessingProject(string projectGuid)
        {
            ProjectGridRow row;
            if (CurrentlySyncingProjects.TryGetValue(projectGuid, out row))
            {
                // With no progress reported yet, the row shows an indeterminate bar.
                if (SysMath.CompareDoubles(row.Progress, 0) == 0)
                    row.IsIndeterminate = true;
                row.IsPendingDownload = row.IsPendingUpload = false;
                row.IsSyncing = true;
                StartSyncingStatus(SyncSource.LocalList);
            }
            else
            {
                // A project that is not tracked yet starts being tracked, but only if its row is
                // currently listed.
                foreach (var proj in Projects)
                {
                    if (proj.Guid == projectGuid)
                    {
                        AddCurrentlySyncingProject(proj, SyncSource.LocalList);
                        break;
                    }
                }
            }
        }

        void HandleOwnershipChangedProject(string projectGuid, string projCode, string profileCode, int instanceId)
        {
            var message = ProjectStatusModel.GetOwnershipChangedMessage(ProjectStatus.BrokenCheckedOut);
            HandleOwnershipChangedProject(projectGuid, projCode, profileCode, instanceId, message);
        }

        private void HandleOwnershipChangedProject(string projectGuid, string projCode, string profileCode, int instanceId, string message)
        {
            // No dialog is shown for projects missing from the local table or with names that fail
            // validation.
            if (ShouldIgnoreOwnershipChange(projectGuid, projCode))
            {
                return;
            }

            HandleStartProcessingProject(projectGuid);

            MessageBoxInfo dialogInfo = new Core.Sys.Windows.MessageBoxInfo()
            {
                ClosedEvent = async (result, model) =>
                {
                    // Ok keeps a copy saved as a new project. In every case the original is then
                    // deleted locally and stops showing as syncing.
                    if (result == Result.Ok)
                    {
                        var estData = GetProj(profileCode, projCode, instanceId, out var reason);
                        if (estData != null)
                        {
                            var newSave = new SaveAsNewModel();
                            await newSave.SaveAsNewProject(new EstimateKeyPlus(instanceId, estData.EstimateDoc.Info.ProfileCode, estData.EstimateDoc.Info.ProjCode, projectGuid), instanceId);
                        }
                    }

                    DeleteProjectAfterOwnershipChanged(projectGuid, instanceId);
                    RemoveCurrentlySyncingProject(projectGuid, null, null, SyncSource.LocalList);

                    // The list is refreshed only when the project belongs to the instance this
                    // presenter shows.
                    if (_model.Xm8State.Instance == instanceId)
                    {
                        Refresh();
                    }
                }
            };

            ShowMessageBox(MessageType.Error, message, dialogInfo, MessageBoxAutoId.ControlCenter_LocalProjectsView_OwnershipChangedSaveAsNewQuestion);
        }

        private bool ShouldIgnoreOwnershipChange(string projectGuid, string projCode)
        {
            // An estimate missing locally or with an invalid name causes the ownership change to
            // be skipped.
            var estimateDoesNotExistLocally = !Xm8State.Xm8Tables.Estimate.Exists(new EstimatePrimaryKey(projectGuid, Xm8State.Instance));
            var estimateNameHasInvalidCharacters = !Ixrerio.Data.ValidData.IsValidForDataTransfer(projCode);

            return estimateDoesNotExistLocally || estimateNameHasInvalidCharacters;
        }
        
        public void HandleAssignmentReassigned(AssignmentReassignedMessage reassignedMessage)
        {
            HandleOwnershipChangedProject(reassignedMessage.ProjectGUID, reassignedMessage.ProjectCode, reassignedMessage.ProfileCode, reassignedMessage.Instance, Shared.Res.RS.PROJECT_HAS_BEEN_REASSIGNED(reassignedMessage.ProjectCode));
        }

        void HandleReassignment(AssignmentReassignedMessage reassignedMessage)
        {
            // Open (locked) projects are left alone on reassignment.
            if (!IsProjectOpen(reassignedMessage.ProfileCode, reassignedMessage.ProjectCode))
            {
                HandleAssignmentReassigned(reassignedMessage);
            }
        }

        void HandleAssignmentClosed(AssignmentClosedMessage closedMessage)
        {
            // An open (locked) project is not deleted when its assignment closes.
            if (!IsProjectOpen(closedMessage.ProfileCode, closedMessage.ProjectCode))
            {
                Xm8State.Xm8Tables.Estimate.Delete(closedMessage.ProfileCode, closedMessage.ProjectCode);

                // The message may arrive off the UI thread, so the row is removed through the
                // dispatcher.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    RemoveFromProjects(closedMessage.ProjectCode);
                }));
            }
        }

        bool IsProjectOpen(string profileCode, string projCode)
        {
            return Xm8State.Xm8Tables.Estimate.IsLocked(profileCode, projCode, Core.Interface.ITables.LockTypeEnum.Modify);
        }

        void DeleteProjectAfterOwnershipChanged(string projectGuid, int instance)
        {
            ProjectGridRow row = GetRowFromGuid(projectGuid);
            if (row != null)
            {
                GetEstTable(instance)?.Delete(row.ProfileCode, row.ProjectCode);
            }
        }

        void HandleEstimateInQueueProjectStartedMessage(ProjectStartedMessage message)
        {
            HandleStartProcessingProject(message.ProjectGuid);
        }

        void HandleCheckoutComplete(CheckoutCompleteMessage message)
        {
            // Projects just checked out from the cloud are excluded from the queue until they are
            // opened or sent.
            foreach (var guid in CkpModel.ProjectsCheckedOut)
            {
                EstimateQueue.AddProjectToExcludeList(guid);
            }
            Refresh();
        }

        #region HandleErrorProcessingQueueItemMessage, MakeBlobAndEstimateMatch

        /// <summary>
        /// Returns true when the error has been dealt with and needs no message: a null error, a
        /// system exception (logged only), no connection (the user is told and the queue stops), or
        /// no authorization (passed to the given handler). Anything else returns false.
        /// </summary>
        bool HandleGenericExceptionHandling(Exception e, Action<IQueueManager<IEstimateQueueItem>> handleNotAuthorized)
        {
            if (e == null)
            {
                return true;
            }
            else if (e is System.SystemException)
            {
                Log.LogException(e);
                return true;
            }
            else if (e is NetworkTaskException netEx)
            {
                switch (netEx.Error)
                {
                    case NetworkTaskException.ErrorType.NoInternet:
                        ShowInternetConnectionMessage(Shared.Res.RS.SERVER_COMMUNICATION_ERROR_NO_INTERNET, MessageBoxAutoId.ControlCenter_LocalProjectsView_NoInternet);
                        EstimateQueue.Instance.StopQueue();
                        return true;
                    case NetworkTaskException.ErrorType.NotAuthorized:
                        handleNotAuthorized(EstimateQueue.Instance);
                        return true;
                }
            }

            return false;
        }

        void HandleErrorProcessingQueueItemMessage(ErrorProcessingQueueItemMessage<IEstimateQueueTask> message)
        {
            // Any queue error clears every syncing indicator in the list, not only the row that
            // failed.
            RemoveAllCurrentlySyncingProjects(SyncSource.LocalList);

            var processEx = message.ProcessException;
            var queueItem = message.Content;

            switch (processEx)
            {
                case ProjectStatusBrokenException _:
                    {
                        // Broken status is treated like an ownership change, using the codes
                        // looked up from the queue item's GUID.
                        Xm8Operations.GetProfileAndProjectCodes(queueItem.ProjectGUID, out string profileCode, out string projectCode);
                        HandleOwnershipChangedProject(queueItem.ProjectGUID, projectCode, profileCode, queueItem.InstanceId);

                        break;
                    }
                case ProjectStatusReassignedException _:
                    {
                        Xm8Operations.GetProfileAndProjectCodes(queueItem.ProjectGUID, out string profileCode, out string projectCode);
                        HandleOwnershipChangedProject(queueItem.ProjectGUID, projectCode, profileCode, queueItem.InstanceId, Shared.Res.RS.PROJECT_HAS_BEEN_REASSIGNED(projectCode));

                        break;
                    }
                case ProjectSaveFailedException _:
                    {
                        // A failed save may leave the estimate record or blob record missing; they
                        // are rebuilt from the zip on disk.
                        MakeBlobAndEstimateMatch(queueItem);

                        break;
                    }
                // An error message without an exception only restarts the queue.
                case null:
                    {
                        EstimateQueue.Instance.StartQueueIfNeeded();
                        break;
                    }
                default:
                    {
                        bool stopProcessing = HandleGenericExceptionHandling(processEx, EstimateQueueErrors.BuildQueueStopper(message.Content.InstanceId, Xm8State.Instance));

                        if (!stopProcessing && processEx != null)
                        {
                            if (processEx is SyncQueueTaskException sqtEx)
                            {
                                switch (sqtEx.Error)
                                {
                                    // Hash errors end here without showing anything.
                                    case SyncQueueTaskException.ErrorType.HashesInConsistent:
                                    case SyncQueueTaskException.ErrorType.HashesRequired:
                                        return;
                                }
                            }
                            else if (processEx is NetworkTaskException netHashEx &&
                                netHashEx.Error == NetworkTaskException.ErrorType.NoInternet)
                                    return;

                            // A closed project is published as an assignment-closed message, so
                            // HandleAssignmentClosed deletes it and removes its row.
                            if (processEx is ProjectStatusClosedException)
                            {
                                Xm8Operations.GetProfileAndProjectCodes(message.Content.ProjectGUID, out string profileCode, out string projectCode);
                                IoCContainer.Instance.Resolve<ITinyMessengerHub>().Publish(new AssignmentClosedMessage(this, false, new EstimateKeyPlus(message.Content.InstanceId, profileCode, projectCode, message.Content.ProjectGUID)));
                                return;
                            }

                            // Any remaining error is logged and shown to the user with the
                            // exception text.
                            Log.WriteLog(LogLevel.Info, $"Going to show a messagebox for an estimate queue error. The project GUID is {message.Content.ProjectGUID} and the exception message is '{processEx.Message}'");
                            ShowMessageBox(MessageType.Warning, processEx.Message, null, MessageBoxAutoId.ControlCenter_LocalProjectsView_QueueError);
                        }

                        break;
                    }
            }
        }

        void MakeBlobAndEstimateMatch(IEstimateQueueTask queueItem)
        {
            // Core.Db.Database here keeps estimate blobs another way: no per-instance estimates blob folder
            // (GetProfileSpecificEstimatesPath) whose zip and blob record could be matched up again.
#if false
            Xm8Operations.GetProfileAndProjectCodes(queueItem.ProjectGUID, out string profileCode, out string projectCode);
            // make sure the project is in the proj file and blob file
            string blobFileName = $"{blobPrefix}.{queueItem.InstanceId}.{profileCode}.{projectCode}.{blobSuffix}";
            string estDir = Core.Data.Paths.GetProfileSpecificEstimatesPath(queueItem.InstanceId);

            BlobFileRecord rec = new BlobFileRecord()
            {
                File = blobFileName,
                Directory = estDir,
                IsSetup = false
            };

            // Nothing is done unless the zip exists. An estimate record is added from it only when
            // none exists for the GUID, and a blob record only when none exists for the file name.
            if (System.IO.File.Exists(rec.FullName))
            {
                if (!Xm8State.Xm8Tables.Estimate.Exists(new EstimatePrimaryKey(queueItem.ProjectGUID, Xm8State.Instance)))
                {
                    EstData.LoadFromFile(rec.FullName, Xm8State, out var estData, out string reason);

                    // When the zip cannot be loaded, estData is null and no record is added.
                    if (estData != null)
                        Xm8State.Xm8Tables.Estimate.Add(Xm8State, estData.EstimateDoc);
                }

                if (!Xm8State.CoreTables.BlobFiles.Exists(false, blobFileName))
                    Xm8State.CoreTables.BlobFiles.Add(rec);
            }
#endif
        }

        #endregion // HandleErrorProcessingQueueItemMessage, MakeBlobAndEstimateMatch

        void RemoveFromProjects(string projCode)
        {
            Projects.Remove(Projects.FirstOrDefault(project => project.ProjectCode == projCode));
        }

        void RemoveByGuid(string guid)
        {
            Projects.Remove(Projects.FirstOrDefault(project => project.Guid == guid));
        }

        void HandleQueueItemProcessedMessage(SucceededProcessingQueueItemMessage<IEstimateQueueTask> message)
        {
            // Sync indicators are cleared only for tasks of the instance this list shows.
            if (message.Content.InstanceId == Xm8State.Instance)
            {
                RemoveCurrentlySyncingProject(message.ProjectGuid, null, null, SyncSource.LocalList);
            }

            // These task types change the stored estimate, so the row is reloaded from the table.
            if (message.Content.Type == EstimateQueueTaskType.CheckInQueueTask ||
                message.Content.Type == EstimateQueueTaskType.SaveProjectQueueTask ||
                message.Content.Type == EstimateQueueTaskType.SyncProjectQueueTask ||
                message.Content.Type == EstimateQueueTaskType.CompleteProjectCreateFieldAssignmentTask)
            {
                EstimateUpdated(message.ProjectGuid);
            }
        }

        void HandleEstimateInQueueProgressMessage(EstimateInQueueProgressMessage message)
        {
            SetProgressOnRow(message.ProjectGuid, message.Content);
        }

        void HandleProjectUpdatedWithNewCodeMessage(ProjectUpdatedWithNewCodeMessage message)
        {
            (_model as LocalProjectsModel)?.HandleProjectUpdatedWithNewCodeMessage(message);
            Refresh();
        }

        void HandleProjectUpdatedWithNewGuidMessage(ProjectUpdatedWithNewGuidMessage message)
        {
            (_model as LocalProjectsModel)?.HandleProjectUpdatedWithNewGuidMessage(message);
            Refresh();
        }

        protected override void InitializeActionItems()
        {
            base.InitializeActionItems();

            new ProjectPreviewAction(ActionItems)
            {
                GetSelectedItems = GetSelectedProjects,
                UpdateProjectPreviewVisibility = result =>
                {
                    if (result == true)
                    {
                        PreviewData.UpdateSelected(Xm8State, SelectedProjects.ToList(), RefreshList);
                    }

                    PreviewData.ProjectPreviewIsEnabled = result;
                    PreviewData.NotifySync = AddCurrentlySyncingProject;
                    PreviewData.NotifySyncDone = RemoveCurrentlySyncingProject;
                }
            };

            new DuplicateAction(ActionItems, Xm8State)
            {
                GetSelectedItems = GetSelectedProjects,
                ShowMessage = ShowMessageBox,
                RefreshUI = Refresh
            };

            new PrintAction(ActionItems, Xm8State)
            {
                GetSelectedItems = GetSelectedProjects,
                OpenPrintFormView = (pres) =>
                {
                    OpenPrintFormView(pres);
                },
                GetEstimate = GetEstimateAsync
            };

            new SendToCloudAction(ActionItems, Xm8State)
            {
                GetSelectedItems = GetSelectedProjects,
                ShowMessage = ShowMessageBox,
                SendToCloudHandler = SendToCloudSelected
            };

            new OpenProjectAction(ActionItems)
            {
                GetSelectedItems = GetSelectedProjects,
                OpenProject = OpenProjectGridRowAsync
            };

            new MergeAction(ActionItems, Xm8State)
            {
                GetSelectedItems = GetSelectedProjects,
                ShowMergeWizardView = (pres) =>
                {
                    ShowMergeWizardView(pres);
                },
                ShowMessage = ShowMessageBox,
                RefreshUI = Refresh
            };

            new ExportAction(ActionItems, Xm8State)
            {
                GetSelectedItems = GetSelectedProjects,
                RefreshUI = Refresh,
                ShowSnackbar = ShowSnackbar,
                OpenDirectoryBrowser = () =>
                {
                    return OpenDirectoryBrowser();
                },
                ShowExportOptions = () =>
                {
                    return ShowExportDialog();
                },
                SetupEngineViewLogic = (model) =>
                {
                    SetupEngineViewLogic(model);
                }
            };

            new RoofRequestAction(ActionItems, Xm8State)
            {
                GetSelectedItems = GetSelectedProjects,
                ShowMessage = ShowMessageBox,
                ShowRequestView = (pres) => OnShowRoofRequestNote(pres),
                ShowRequestResultDialog = (pres) => OnShowRoofRequestResult(pres)
            };

            new PropertyRequestAction(ActionItems, Xm8State)
            {
                GetSelectedItems = GetSelectedProjects,
                ShowMessage = ShowMessageBox,
                ShowRequestView = (pres) => OnShowRoofRequestNote(pres),
                ShowRequestResultDialog = (pres) => OnShowRoofRequestResult(pres)
            };

            AddDeleteAction();

            SysAction.RunAction(RefreshColumns);
        }

        void RefreshList()
        {
            SysAction.RunAction(RefreshColumns);

            this.DashboardPresenter.SyncButtonPresenter.RefreshSyncState();

            // Rows are fetched on a background task; OnGetProjectsCompleted moves them onto the UI
            // thread.
            Task.Factory.StartNew(() => GetProjects(TotalMaxProjects, true));
        }

        void RemoveProjectFromCheckedFromCloud(string guid)
        {
            // Ending the checkout also removes the project from the queue's exclude list, so the
            // queue handles it again.
            if (CkpModel.IsProjectBeingCheckedOut(guid))
            {
                EstimateQueue.RemoveProjectFromExcludeList(guid);
                CkpModel.RemoveProjectFromBeingCheckedOut(guid);
            }
        }

        void SendEstimateToCloud(ProjectGridRow project)
        {
            if (project != null)
            {
                AddCurrentlySyncingProject(project, SyncSource.LocalList, true);

                if (ProjectStatusModel.HasOwnershipChanged(project.Status))
                {
                    HandleOwnershipChangedProject(project.Guid, project.ProjectCode, project.ProfileCode, Xm8State.Instance);
                }
                else
                {
                    Task.Run(() => EstimateQueue.EnqueueSendToCloudTask(project.Guid, project.Status));
                }

            }
        }

        #region Deleting Local Projects

        protected List<ProjectGridRow> GetLockedProjects()
        {
            var lockedList = new List<ProjectGridRow>();

            foreach (var item in SelectedProjects)
            {
                // A locked project is one that is currently open.
                if (Xm8State.Xm8Tables.Estimate.IsLocked(item.ProfileCode, item.ProjectCode, Core.Interface.ITables.LockTypeEnum.Modify))
                {
                    lockedList.Add(item);
                }
            }

            return lockedList;
        }

        protected override void DeleteSelected()
        {
            // Blocks a second delete while a background delete is still running.
            if (_deletingProjects)
            {
                return;
            }

            // Reverse buffers the selection, so items can be removed from SelectedProjects inside
            // the loop.
            foreach (var item in SelectedProjects.Reverse())
            {
                if (ECSFieldAssignmentService.IsFieldAssignmentBeingProcessed(item.Guid))
                {
                    MessageBoxNew.Show(MessageType.Info, RS.ECS_DOWNLOAD_CANT_DELETE_PROJ(item.ProjectCode));
                    SelectedProjects.Remove(item);
                }
            }

            if (SelectedProjects.Count > 0)
            {
                MessageBoxInfo info = new Core.Sys.Windows.MessageBoxInfo()
                {
                    ClosedEvent = (result, model) =>
                    {
                        if (result == Result.Ok)
                        {
                            Task.Run(async () =>
                            {
                                try
                                {
                                    _deletingProjects = true;

                                    var lockedProjects = GetLockedProjects();
                                    var projectsToDelete = new List<ProjectGridRow>();
                                    // Open (locked) projects are never deleted; the user is told
                                    // about them with a snackbar.
                                    var projectsToAttemptToDelete = SelectedProjects.Where(item => !lockedProjects.Contains(item)).ToList();

                                    int count = lockedProjects.Count;
                                    if (count == 1)
                                    {
                                        _uiContext.Send(x =>
                                        {
                                            ShowSnackbar(Shared.Res.RS.PROJECT_LOCKED(lockedProjects[0].Name));
                                        }, null);
                                    }
                                    else if (count > 1)
                                    {
                                        _uiContext.Send(x =>
                                        {
                                            ShowSnackbar(RS.PROJECTS_LOCKED(count));
                                        }, null);
                                    }

                                    projectsToAttemptToDelete.ForEach(p =>
                                    {
                                        // Deletion needs ProjectDelete for the user's own
                                        // estimates and for assignments, and ProjectDeleteOthers
                                        // for everyone else's.
                                        if ((IsUsersEstimate(p) && Xm8State.IsAvailable(AvailableEnum.DeleteEstimatesUser)) ||
                                            (!IsUsersEstimate(p) && Xm8State.IsAvailable(AvailableEnum.DeleteEstimatesAll)) ||
                                            (IsAssignment(p) && Xm8State.IsAvailable(AvailableEnum.DeleteEstimatesUser)))
                                        {
                                            p.IsDeleting = p.IsIndeterminate = true;
                                            projectsToDelete.Add(p);
                                        }
                                    });

                                    // If any project was held back for lack of permission, one
                                    // warning covers all of them.
                                    if (projectsToDelete.Count != projectsToAttemptToDelete.Count)
                                    {
                                        ShowMessageBox(MessageType.Warning, RS.IXRERIO_INSUF_PRIV, null, MessageBoxAutoId.ControlCenter_LocalProjectsView_InsufficientPrivilegesViewEstimate);
                                    }

                                    // Cloud deletion runs first. Only the projects returned as
                                    // failed go on to local deletion below.
                                    var failedCloudDeletions = await DeleteProjectsOnCloudAsync(projectsToDelete, false);
                                    if (failedCloudDeletions.Count == 0)
                                    {
                                        // On full cloud success the rows stay listed, and any that
                                        // still have an upload queued are shown as pending.
                                        foreach (var est in projectsToAttemptToDelete)
                                        {
                                            if (EstimateQueue.HasQueueTaskType(est.Guid, EstimateQueueTaskType.CompleteProjectQueueTask))
                                            {
                                                est.IsPendingUpload = true;
                                            }
                                        }
                                        return;
                                    }

                                    await DeleteProjectsLocallyAsync(failedCloudDeletions);
                                }
                                finally
                                {
                                    // Cleared in finally, so an exception cannot leave deleting
                                    // blocked for good.
                                    _deletingProjects = false;
                                }
                            });
                        }
                    }
                };

                ShowMessageBox(MessageType.Error, RS.DELETING_PROJECTS_LOCALLY_WARNING, info, MessageBoxAutoId.ControlCenter_LocalProjectsView_WarningDeleteProjects);
            }
        }

        /// <summary>
        /// Deletes the project through the estimate manager (refreshing the list) and tells whether it went.
        /// </summary>
        private static Task<bool> DeleteProjectLocallyAsync(string profileCode, string projectCode)
        {
            var deleted = new TaskCompletionSource<bool>();
            ControlCenterSingleton.Instance.EstimateManager.DeleteProjectAsync(profileCode, projectCode, true, deleted.SetResult);
            return deleted.Task;
        }

        private async Task DeleteProjectsLocallyAsync([NotNull] List<ProjectGridRow> projectsToDelete)
        {
            Dictionary<ProjectGridRow, string> backedUpProjects = new Dictionary<ProjectGridRow, string>();
            List<ProjectGridRow> projectsDeleted = new List<ProjectGridRow>();
            List<ProjectGridRow> failedProjectDeletions = new List<ProjectGridRow>();

            foreach (var project in projectsToDelete)
            {
                var isAssignment = IsAssignment(project);

                // The estimate manager here deletes without keeping a backup, so no project gets a
                // backup path that Undo could restore from.
                if (await DeleteProjectLocallyAsync(project.ProfileCode, project.ProjectCode))
                {
                    projectsDeleted.Add(project);
                    DeleteProjectFromCollection(project);
                }
                else
                {
                    // A failed deletion is offered a forced delete below.
                    failedProjectDeletions.Add(project);
                }
            }

            var failedCount = failedProjectDeletions.Count;
            string message = failedCount == 1
                ? RS.BACKUP_FAILED_CONFIRM_DELETE(failedProjectDeletions[0].Name)
                : RS.BACKUPS_FAILED_CONFIRM_DELETE(failedCount);

            bool forceDeleteProjects = false;
            if (failedCount > 0)
            {
                await Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    MessageBoxInfo info = new Core.Sys.Windows.MessageBoxInfo()
                    {
                        ClosedEvent = (result, model) =>
                        {
                            // Only Ok in the dialog allows the forced delete.
                            forceDeleteProjects = result == Result.Ok;
                        }
                    };

                    ShowMessageBox(MessageType.Error, message, info, MessageBoxAutoId.ControlCenter_LocalProjectsView_ForceDeleteQuestionNoUndo);
                }));

                if (forceDeleteProjects)
                {
                    foreach (var failedProject in failedProjectDeletions)
                    {
                        // The forced delete passes true for the same argument that marks
                        // assignments, and no backup path is recorded, so these projects cannot be
                        // restored through Undo.
                        if (await DeleteProjectLocallyAsync(failedProject.ProfileCode, failedProject.ProjectCode))
                        {
                            projectsDeleted.Add(failedProject);
                            DeleteProjectFromCollection(failedProject);
                        }
                    }
                }
            }

            ShowDeletedMessage(projectsDeleted, backedUpProjects);
        }

        protected void DeleteProjectFromCollection(ProjectGridRow row)
        {
            _uiContext.Send(x =>
            {
                this.Projects.Remove(row);
            }, null);
        }

        void ShowDeletedMessage([NotNull] List<ProjectGridRow> projectsDeleted, Dictionary<ProjectGridRow, string> backedUpProjects)
        {
            int successCount = projectsDeleted.Count;
            // Nothing is shown when nothing was deleted.
            if (successCount == 0)
            {
                return;
            }

            var cmd = new Core.Sys.Windows.RelayCommand<Dictionary<ProjectGridRow, string>>(UndoDeleteProjects);
            string message = successCount == 1
                ? RS.PROJECT_DELETED(projectsDeleted[0].Name)
                : RS.PROJECTS_DELETED(successCount);

            // Undo is offered only when at least one backup exists to restore from.
            if (backedUpProjects.Keys.Count > 0)
            {
                _uiContext.Send(x => 
                {
                    ShowSnackbarWithAction(message, RS.UNDO, cmd, backedUpProjects);
                }, null);
            }
            else
            {
                _uiContext.Send(x => 
                {
                    ShowSnackbar(message);
                }, null);
            }
        }

        void UndoDeleteProjects(Dictionary<ProjectGridRow, string> projectsToRestore)
        {
            Task.Run(() => // send the restore to the background thread
            {
                // No version of RecycleBinSLModel restores a deleted project from its backup zip (RestoreProject, the
                // lock-collision results), and the estimate manager here keeps no backup to restore.
#if false
                foreach (KeyValuePair<ProjectGridRow, string> pair in projectsToRestore)
                {
                    DateTime startTime = DateTime.Now;
                    RestoreResult result = RestoreResult.Success;
                    // While the folder lock collides, restoring is retried every half second for
                    // up to ten seconds.
                    do
                    {
                        if (result == RestoreResult.LockCollisionFolder)
                        {
                            System.Threading.Thread.Sleep(_waitTimeBetweenFailedAttempts);
                        }

                        result = RecycleBinSLModel.RestoreProject(Xm8State, zipPath: pair.Value, projectName: pair.Key.Name);
                    }
                    while (result == RestoreResult.LockCollisionFolder && 
                        DateTime.Now - startTime < _maxDelay);

                    // When the project document is locked, a save is queued for the project
                    // instead.
                    if (result == RestoreResult.LockCollisionProjDoc)
                    {
                        EstimateQueue.EnqueueSaveProjectTask(pair.Key.Guid);
                    }
                }
#endif

                // Refreshes once after all restores are done.
                Refresh();
            });
        }

        #endregion // Deleting Local Projects

        /// <summary>
        /// Called by the queue when a project is enqueued; marks its row as pending upload if it is
        /// listed.
        /// </summary>
        void EstimateAddedToQueue(string guid)
        {
            var projToRefresh = Projects.FirstOrDefault(proj => proj.Guid == guid);
            if (projToRefresh != null)
            {
                projToRefresh.IsPendingUpload = true;
            }
        }

        void EstimateUpdated(string guid, EstData estData = null)
        {
            var projItem = Projects.FirstOrDefault(proj => proj.Guid == guid);
            if (projItem != null)
            {
                if (estData != null)
                {
                    projItem.Update(estData);
                }
                else
                {
                    // A project that is no longer in the table has its row removed through the
                    // dispatcher.
                    var item = EstTable.GetSelectionItems(projItem.ProfileCode, projItem.ProjectCode)?.FirstOrDefault(selection => selection.Name == projItem.ProjectCode);
                    if (item != null)
                    {
                        projItem.Update(item);
                    }
                    else
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            RemoveByGuid(guid);
                        }));
                    }
                }

                // Keeps the preview in step with the updated row.
                SelectedProjectsChanged();
            }
        }

        public Action DataTransferConfigViewSetup { get; set; }

        public void UpdateRows(int num, EstimateOrderByEnum orderBy, bool isAscend)
        {
            // Zero means start over with one page. Otherwise the total grows by one page: with a
            // page size of 50 and 120 rows loaded, the total becomes 170.
            var clear = num == 0;
            TotalMaxProjects = clear ? PageSize : Projects.Count + PageSize;
            _orderBy = orderBy;
            _sortAscending = isAscend;

            GetProjects(TotalMaxProjects, clear);

            RowCount = Projects.Count;
        }

        public override void Refresh()
        {
            // The base refresh finishes on the UI thread before the list reloads.
            _uiContext.Send(x => { base.Refresh(); }, null);
            _uiContext.Send(x => { RefreshList(); }, null);
        }

        public void ShowMessageInsufficientPrivileges()
        {
            ShowSnackbar(RS.IXRERIO_INSUF_PRIV);
        }

        public override void Dispose()
        {
            // Set during base.Dispose, so CurrentFilter ignores any changes made while tearing
            // down.
            _isDisposing = true;

            base.Dispose();

            _error?.Dispose();
            _progress?.Dispose();
            _started?.Dispose();
            _succeeded?.Dispose();
            _projectUpdated?.Dispose();
            _projectGuidUpdated?.Dispose();
            _complete?.Dispose();
            _projectReassigned?.Dispose();
            _projectClosed?.Dispose();

            // Unhooks the static queue callback, so the queue does not call into a disposed
            // presenter.
            EstimateQueue.EstimateAddedToQueue = null;
            _projectDragDrop?.Dispose();

            _isDisposing = false;
            _disposed = true;
        }
    }
}
