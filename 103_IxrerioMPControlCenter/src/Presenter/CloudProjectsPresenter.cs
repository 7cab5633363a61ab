/*
 * Shows the cloud project list and keeps each row's sync state in step with checkout work run by a
 * global sync queue. The constructor subscribes to hub messages for checkout progress, completion
 * and errors, and for the start, success and failure of queue items. Those handlers add rows to
 * the currently syncing set or remove them, and switch the list's syncing status on or off.
 * Checkout errors go through two background stages: a queue drained one item at a time, which may
 * break a cloud lock or queue the checkout again, and a bag of failed responses reported in one
 * grouped message box. The two stages share _timeLock and finished flags, so a new run of either
 * task starts only after the previous run has set its flag.
 */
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
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Sys.XactDocs;
using Shared.Models;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.Project.Checkout;
using Shared.Util;
using TinyMessenger;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Data;
using Ixrerio.MP.ControlCenter.Menu;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.ControlCenter.Presenter.ActionBar;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;
using Ixrerio.MP.Proj.Queue;
using Jalterel.Core.Project;

namespace Ixrerio.MP.ControlCenter.Presenter
{
    /// <summary>
    /// Rows are read and written through the model passed to the base class, cast to
    /// CloudProjectsModel by CpModel.
    /// </summary>
    public class CloudProjectsPresenter : ProjectsPresenter
    {
        /// <summary>
        /// Built in InitializeActionItems. A row double-click calls straight into it, so it must be
        /// assigned before any double-click arrives.
        /// </summary>
        private Ixrerio.MP.ControlCenter.Presenter.ActionBar.BaseActionBarAction _downloadAction;
        /// <summary>
        /// Each subscription token is kept so Dispose can end it. _error stays null for the
        /// all-projects list, which the null-conditional Dispose calls allow for.
        /// </summary>
        private TinyMessageSubscriptionToken _complete;
        private TinyMessageSubscriptionToken _error;
        private TinyMessageSubscriptionToken _progress;
        private TinyMessageSubscriptionToken _queueItemStarted;
        private TinyMessageSubscriptionToken _queueItemFinished;

        private TinyMessageSubscriptionToken _queueItemError;
        /// <summary>
        /// Pause between two queued checkout errors in ProcessErrorMessagesAsync.
        /// </summary>
        private static readonly TimeSpan ErrorMessageProcessingDelay = TimeSpan.FromMilliseconds(100);
        /// <summary>
        /// Quiet period before grouped checkout errors are shown. Each new failed response resets
        /// the countdown to this value, so a steady stream of failures keeps postponing the
        /// message.
        /// </summary>
        private static readonly TimeSpan CheckoutMessageProcessingDelay = TimeSpan.FromSeconds(1);
        /// <summary>
        /// Countdown step. With 1 second and 100 ms, a display run sleeps at least ten times before
        /// it shows anything, and longer if resets arrive.
        /// </summary>
        private static readonly TimeSpan CheckoutMessageLoopIncrement = TimeSpan.FromMilliseconds(100);

        /// <summary>
        /// Time left before the display task reports. It is decremented by that task and reset by
        /// AddCheckoutErrorProjectResponse, and both writes happen under _timeLock.
        /// </summary>
        private TimeSpan _timeBeforeDisplayingCheckoutMessage = CheckoutMessageProcessingDelay;
        /// <summary>
        /// Guards the countdown, both finished flags and the replacement of ErrorProcessingTask and
        /// CheckoutErrorMessageDisplayTask.
        /// </summary>
        private object _timeLock = new object();

        /// <summary>
        /// Assigned by the view. It is invoked by the search action chip and forwarded to the
        /// filters dropdown. If it is null, both callers do nothing because of ?.Invoke.
        /// </summary>
        public Action<LordeVexRequestPresenter> ShowRequestXa { get; set; }

        
        /// <summary>
        /// Filled on the hub handler thread by ErrorCheckingProjectOut and drained by
        /// ProcessErrorMessagesAsync on a pool thread.
        /// </summary>
        private ConcurrentQueue<ErrorCheckoutInfo> ErrorMessages { get; } =
            new ConcurrentQueue<ErrorCheckoutInfo>();

        /// <summary>
        /// Created unstarted in the constructor. The first error message starts it, and later runs
        /// use a new Task because a finished Task cannot be restarted.
        /// </summary>
        private Task ErrorProcessingTask { get; set; }

        /// <summary>
        /// Same start-then-replace pattern as ErrorProcessingTask, used for the grouped display of
        /// failed checkout responses.
        /// </summary>
        private Task CheckoutErrorMessageDisplayTask { get; set; }

        /// <summary>
        /// Failed responses waiting for one combined message. The display task empties it when its
        /// countdown ends.
        /// </summary>
        private ConcurrentBag<ProjectResponse> ProjectsWithCheckoutErrors { get; } = 
            new ConcurrentBag<ProjectResponse>();

        /// <summary>
        /// Set by Dispose. It ends the error loop between items and stops either task from starting
        /// a new run.
        /// </summary>
        private bool StopProcessingErrorMessages { get; set; } = false;
        /// <summary>
        /// True while no processing run is active. The first start does not read it, because it
        /// goes through the TaskStatus.Created check.
        /// </summary>
        private bool IsFinishedProcessingErrorMessages { get; set; } = true;

        /// <summary>
        /// Starts false because the first display run goes through the Created check. Each run sets
        /// it true when it ends.
        /// </summary>
        private bool IsFinishedDisplayingErrorMessage { get; set; } = false;
        /// <summary>
        /// Setting this replaces the model's collection and raises a change notification for the
        /// bound grid.
        /// </summary>
        public override ObservableCollection<ProjectGridRow> Projects
        {
            get { return CpModel.Projects; }
            set
            {
                CpModel.Projects = value;
                OnChange(() => Projects);
            }
        }

        /// <summary>
        /// Yields null if the base model is not a CloudProjectsModel. The constructor only accepts
        /// that type.
        /// </summary>
        private CloudProjectsModel CpModel => _model as CloudProjectsModel;

        public ICommand RowDoubleClick { get; private set; }
        public ProgressBannerPresenter ProgressBannerPresenter { get; set; }

        /// <summary>
        /// When true, the presenter does not subscribe to ErrorCheckingProjectOutMessage, so
        /// checkout error recovery runs only in the other cloud list. The value is also passed to
        /// the filters dropdown.
        /// </summary>
        public bool IsAllProjects { get; }

        /// <summary>
        /// The hub is registered before it is resolved, so the subscriptions below have a hub to
        /// attach to. The two background tasks are only created here.
        /// </summary>
        public CloudProjectsPresenter(CloudProjectsModel model, bool isAllProjects) : base(model)
        {
            IsAllProjects = isAllProjects;

            // The model raises UpdateUi to this presenter, which links the model's lifetime to
            // this instance.
            model.UpdateUi += UpdateUi;
            RowDoubleClick = new Core.Sys.Windows.RelayCommand<ProjectGridRow>(OnRowDoubleClick);

            DashboardPresenter = new DashboardPresenter(
                DashboardType.Cloud,
                this,
                CCMainMenu.UserButtonPresenter,
                CCMainMenu.NotificationsPresenter);

            // The dropdown calls back into this presenter to show dialogs and read search text.
            // The lambdas read ShowProjectFilterDialog and ShowRequestXa at call time, so they can
            // be assigned after construction.
            FiltersDropDownPresenter =
                new FiltersDropdownPresenter(Xm8State, SelectFilterChip,
                    EditFilterChip, true, isAllProjects)
                {
                    ShowProjFilterView = (pres) => { ShowProjectFilterDialog?.Invoke(pres); },
                    ShowRequestXa = (presenter) => { ShowRequestXa?.Invoke(presenter); },
                    GetSearchText = GetSearchText
                };

            TinyMessengerUtil.RegisterTinyMessengerIfNeeded();

            ITinyMessengerHub hub = Shared.IoC.IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            _progress = hub.Subscribe<CheckoutProgressMessage>(HandleCheckoutProgressMessage);
            _complete = hub.Subscribe<CheckoutCompleteMessage>(HandleCheckoutComplete);

            // Only the non-all-projects list receives checkout error messages, which keeps the
            // same error from being handled twice.
            if (!isAllProjects)
            {
                _error = hub.Subscribe<ErrorCheckingProjectOutMessage>(ErrorCheckingProjectOut);
            }

            _queueItemStarted = 
                hub.Subscribe<Shared.SyncQueue.Interfaces.Messages.QueueItemProcessingStarted<Shared.SyncQueue.Interfaces.Global.IGlobalQueueTask>>(
                    HandleQueueItemProcessedStarted);
            _queueItemFinished =
                hub.Subscribe<Shared.SyncQueue.Interfaces.Messages.SucceededProcessingQueueItemMessage<Shared.SyncQueue.Interfaces.Global.IGlobalQueueTask>>(
                    HandleQueueItemProcessedFinished);
            _queueItemError =
                hub.Subscribe<Shared.SyncQueue.Interfaces.Messages.ErrorProcessingQueueItemMessage<Shared.SyncQueue.Interfaces.Global.IGlobalQueueTask>>
                    (HandleErrorProcessingQueueItemMessage);

            // Both tasks stay in the Created state until the first message, which is the state the
            // start checks look for.
            ErrorProcessingTask = new Task(ProcessErrorMessagesAsync);
            CheckoutErrorMessageDisplayTask = new Task(DisplayCheckoutErrorToUserAsync);
            
        }

        /// <summary>
        /// Typed search text comes first, then the text of a single selected search chip, and
        /// otherwise an empty string. For example, with no typed text and two chips selected, one
        /// of them a search chip, the result is empty.
        /// </summary>
        private string GetSearchText()
        {
            if (!string.IsNullOrEmpty(SearchText))
            {
                return SearchText;
            }

            if (SelectedFilters.Count == 1 && SelectedFilters[0].ChipType == FilterChipType.SearchChip)
            {
                return SelectedFilters[0].Text;
            }

            return string.Empty;
        }

        /// <summary>
        /// Adds one action chip after the base items. Selecting it passes the chip's value as
        /// ClaimNumber to a new LordeVex request presenter.
        /// </summary>
        protected override void InitializeSearchActionItems()
        {
            base.InitializeSearchActionItems();
            SearchActionItems.Add(new FilterChipItem(RS.LORDEVEX, "search_xa", FilterChipType.ActionChip,
                    ProjectStatus.Pending, true)
            {
                IconText = "Marchive",
                SelectionAction = (value) => { ShowRequestXa?.Invoke(new LordeVexRequestPresenter(new LordeVexRequestModel() { ClaimNumber = value })); },
                AutomationID = "search_xa",
            });
        }

        /// <summary>
        /// A no-internet failure clears every syncing row and returns, so no per-item removal
        /// follows. Any other NetworkTaskException shows an alert first. A failure that is not a
        /// network exception skips the alert, but in both cases the item is then removed from sync.
        /// </summary>
        private void HandleErrorProcessingQueueItemMessage(Shared.SyncQueue.Interfaces.Messages.
            ErrorProcessingQueueItemMessage<Shared.SyncQueue.Interfaces.Global.IGlobalQueueTask> message)
        {
            Shared.Networking.Errors.NetworkTaskException exception = message.ProcessException as Shared.Networking.Errors.NetworkTaskException;
                 
            if (exception != null && exception.Error == Shared.Networking.Errors.NetworkTaskException.ErrorType.NoInternet)
            {
                ShowInternetConnectionMessage(RS.NO_INTERNET_DOWNLOAD_WHEN_CONNECTED, MessageBoxAutoId.ControlCenter_LocalProjectsView_NoInternet);
                // Refresh UI and clear any currently syncing projects
                RemoveAllCurrentlySyncingProjects(SyncSource.CloudList);
                return;
            }

            string id = message.Content.Identifier;

            if (exception != null)
            {
                string errMessage = Shared.Networking.Errors.NetworkTaskException
                    .GetMessageForNetworkError(exception.Error);
                // Must run before RemoveQueueItemFromSync, because the alert takes the project
                // name from the syncing row that the removal drops.
                ShowAlertForQueueItemError(errMessage, id);
            }

            RemoveQueueItemFromSync(message.Content.Type, id);
        }

        /// <summary>
        /// Shows nothing when the project is no longer in the syncing set, for example if a
        /// completion message removed it first.
        /// </summary>
        private void ShowAlertForQueueItemError(string message, string projectGuid)
        {
            // If the project that had an error is currently syncing, show the error message
            if (CurrentlySyncingProjects.ContainsKey(projectGuid))
            {
                ShowMessageBox(MessageType.Error,
                    $"{message}\n\n{Shared.Res.RS.PROJECT_NAME_PARAM(CurrentlySyncingProjects[projectGuid].Name)}",
                    null, // messageBoxInfo
                    MessageBoxAutoId.ControlCenter_CloudProjectsView_ProjectNotCheckedOut);
            }
        }
        /// <summary>
        /// Prefers the syncing row over the visible list, reading under ProjectsAccess. Returns
        /// null when neither holds the guid or when Projects is null.
        /// </summary>
        private ProjectGridRow GetProjectGridRow(string projectGuid)
        {
            lock (CpModel.ProjectsAccess)
            {
                return CurrentlySyncingProjects.ContainsKey(projectGuid) ?
                    CurrentlySyncingProjects[projectGuid] :
                    Projects?.FirstOrDefault((project => project.Guid == projectGuid));
            }
            
        }

        /// <summary>
        /// Only checkout and assignment-creation tasks add a row, but every started task turns the
        /// syncing status on. The row passed in is null when the guid is in neither the syncing set
        /// nor the list.
        /// </summary>
        private void HandleQueueItemProcessedStarted(Shared.SyncQueue.Interfaces.Messages.
            QueueItemProcessingStarted<Shared.SyncQueue.Interfaces.Global.IGlobalQueueTask> message)
        {
            if (message.Content.Type ==
                Shared.SyncQueue.Interfaces.Global.GlobalQueueTaskType.CheckoutProject
                || message.Content.Type ==
                Shared.SyncQueue.Interfaces.Global.GlobalQueueTaskType.CreateAssignmentTask)
            {
                AddCurrentlySyncingProject(GetProjectGridRow(message.Content.Identifier),
                    SyncSource.CloudList);
            }
            
            StartSyncingStatus(SyncSource.CloudList);
        }

        /// <summary>
        /// Success counterpart of HandleQueueItemProcessedStarted. Its cleanup is shared with the
        /// failure path.
        /// </summary>
        private void HandleQueueItemProcessedFinished(Shared.SyncQueue.Interfaces.Messages.
            SucceededProcessingQueueItemMessage<Shared.SyncQueue.Interfaces.Global.IGlobalQueueTask> message)
        {
            RemoveQueueItemFromSync(message.Content.Type, message.Content.Identifier);
        }

        /// <summary>
        /// Mirrors the start handler: the row is removed only for the two project task types, and
        /// the syncing status is stopped for every type. Status and user are passed as null here,
        /// unlike HandleCheckoutComplete, which passes Completed and the login.
        /// </summary>
        private void RemoveQueueItemFromSync(Shared.SyncQueue.Interfaces.Global.GlobalQueueTaskType type,
            string id)
        {
            if (type == Shared.SyncQueue.Interfaces.Global.GlobalQueueTaskType.CheckoutProject ||
                type == Shared.SyncQueue.Interfaces.Global.GlobalQueueTaskType.CreateAssignmentTask)
            {
                RemoveCurrentlySyncingProject(id, null, null, SyncSource.CloudList);
            }
            
            StopSyncingStatus(SyncSource.CloudList);
        }

        /// <summary>
        /// The delete action created by AddDeleteAction in InitializeActionItems also recomputes
        /// its visibility.
        /// </summary>
        protected override void UpdateActionVisibilities()
        {
            base.UpdateActionVisibilities();

            _deleteAction.UpdateVisibility();
        }

        /// <summary>
        /// Returns at once while _deletingProjects is set, so the delete work runs on a pool
        /// thread, outside the UI thread.
        /// </summary>
        protected override void DeleteSelected()
        {
            if (_deletingProjects) return;
            
            Task.Run(async () =>
            {
                try
                {
                    _deletingProjects = true;

                    List<ProjectGridRow> projectsToDelete = new List<ProjectGridRow>();
                    // The selection is copied before any rows are flagged.
                    List<ProjectGridRow> list = SelectedProjects.ToList();
                    List<ProjectGridRow> projectsDeletionFails = new List<ProjectGridRow>();

                    // A row may be deleted when one of three rules holds: it is the user's own
                    // estimate and DeleteEstimatesUser is available; it is someone else's and
                    // ProjectRemove is available; or it is an assignment and DeleteEstimatesUser
                    // is available. Completed rows always fail. For example, a user's own
                    // Completed estimate goes to the failure list even with the permission.
                    list.ForEach(p =>
                    {
                        if ((IsUsersEstimate(p) && Xm8State.IsAvailable(AvailableEnum.DeleteEstimatesUser)) ||
                            (!IsUsersEstimate(p) && Xm8State.IsAvailable(AvailableEnum.ProjectRemove)) ||
                            ((IsAssignment(p)) && Xm8State.IsAvailable(AvailableEnum.DeleteEstimatesUser)))
                        {
                            if (p.Status != ProjectStatus.Completed)
                            {
                                // The row shows an indeterminate deleting state before the cloud
                                // call starts.
                                p.IsDeleting = p.IsIndeterminate = true;
                                projectsToDelete.Add(p);
                                return;
                            }
                        }

                        projectsDeletionFails.Add(p);
                    });

                    // One failure names the project, more than one reports the count. For example,
                    // three refused rows produce PROJECTS_CLOUD_DELETE_FAILED(3).
                    int projectsDeletionFailsLen = projectsDeletionFails.Count;
                    if (projectsDeletionFailsLen > 0)
                    {
                        string errorMsg = projectsDeletionFailsLen == 1
                            ? RS.PROJECT_CLOUD_DELETE_FAILED(projectsDeletionFails[0].Name)
                            : RS.PROJECTS_CLOUD_DELETE_FAILED(projectsDeletionFailsLen);
                        ShowMessageBox(MessageType.Error, errorMsg, null,
                            MessageBoxAutoId.Jalterel); // messageBoxInfo
                    }

                    // Only rows that passed the checks are sent. The snackbar counts the returned
                    // list, not the request.
                    var deletedProjects = await DeleteProjectsOnCloudAsync(projectsToDelete, false);

                    int deletedProjectsLength = deletedProjects.Count;
                    if (deletedProjectsLength > 0)
                    {
                        string deletedMsg = deletedProjectsLength == 1
                            ? RS.PROJECT_DELETED(deletedProjects[0].Name)
                            : RS.PROJECTS_DELETED(deletedProjectsLength);

                        // Send blocks this worker until the snackbar has been shown on the UI
                        // context.
                        _uiContext.Send(
                            x => ShowSnackbar(deletedMsg),
                            null);
                    }
                }
                finally
                {
                    // Clearing the flag in finally means a failing delete does not block later
                    // deletes.
                    _deletingProjects = false;
                }
            });
        }

        
        /// <summary>
        /// The clicked row is ignored. The download action works on the current selection.
        /// </summary>
        private void OnRowDoubleClick(ProjectGridRow row)
        {
            _downloadAction.ActionItemSelected();
        }

        /// <summary>
        /// BreakLockFailed starts true. A null row returns failed and unhandled. A checkout already
        /// queued returns handled and not failed. A locked project that can be broken prompts the
        /// user: Yes returns the result of BreakCheckedOutStatusLock marked handled, and any other
        /// answer is handled and drops the syncing row. A locked project that cannot be broken
        /// returns failed and unhandled with the reason. An unlocked project returns not failed and
        /// unhandled, so callers go on with their own path.
        /// </summary>
        private async Task<BreakProjectLockResult> HandleBreakProjectLockIfNecessaryAsync(ProjectGridRow selectedProject)
        {
            var projectStatusModel = new ProjectStatusModel();

            string reason = "";
            BreakProjectLockResult lockResult = new BreakProjectLockResult();
            lockResult.BreakLockFailed = true;


            //A selectedProject will be null if the selected project is currently syncing.
            if (selectedProject == null)
            {
                return lockResult;
            }

            if (GlobalSyncQueue.HasQueueTaskType(
                Shared.SyncQueue.Interfaces.Global.GlobalQueueTaskType.CheckoutProject,
                selectedProject.Guid))
            {
                lockResult.Handled = true;
                lockResult.BreakLockFailed = false;
                return lockResult;
            }


            // We only need to handle projects that are checked out and locked on the cloud.
            if (selectedProject.CloudEstimate.IsLocked)
            {
                // CanBreakProjectStatus fills reason. On the cannot-break path that reason reaches
                // the caller, and ProcessErrorMessageAsync shows it.
                if (projectStatusModel.CanBreakProjectStatus(selectedProject.CloudEstimate, out reason))
                {

                    Core.Sys.Windows.Result breakLockResult = Result.Cancel;

                    var msg = Shared.Models.ProjectStatusModel.GetBreakProjectStatusQuestionMessage(
                        selectedProject.CloudEstimate);

                    // The callback is assigned on the UI thread. breakLockResult is then read
                    // after the dispatcher operation finishes. It keeps Result.Cancel, which counts
                    // as not confirmed, unless the box reports Yes when it closes.
                    await Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // This nasty lambda structure is to allow us to show a message box and collect a response with minimal
                        // coupling and no changes to interfaces or existing code.
                        MessageBoxInfo.MessageBoxDialogClosed callback = (res, model) =>
                        {
                            breakLockResult = res;
                        };

                        MessageBoxInfo messageBoxInfo = new MessageBoxInfo()
                        {
                            ClosedEvent = callback
                        };

                        ShowMessageBox(MessageType.YesNo, msg, messageBoxInfo,
                            MessageBoxAutoId.ControlCenter_CloudProjectsView_BreakCheckoutStatusQuestion);
                    }));
                    

                    //If the user clicks yes (meaning they actually have a project
                    //checked out) then wait for it to break the lock and call
                    //the check out with confirmation.
                    if (breakLockResult == Result.Yes)
                    {
                        lockResult = await BreakCheckedOutStatusLock(selectedProject);
                        lockResult.Handled = true;
                    }
                    else
                    {
                        lockResult.Handled = true;
                        // On No, nothing is queued, so the row leaves the syncing set here.
                        RemoveCurrentlySyncingProject(selectedProject.CloudEstimate.ProjectGUID, null, null, SyncSource.CloudList);
                    }
                }

            }
            else
            {
                lockResult.BreakLockFailed = false;
            }

            // Reason is taken from CanBreakProjectStatus on every path that reaches this line. It
            // stays empty when the project is not locked.
            lockResult.Reason = reason;

            return lockResult;
        }

        /// <summary>
        /// Calls the cloud to break the checked-out status. An offline failure sets
        /// FailedFromOffline, shows no box and still queues the checkout. Any other
        /// NetworkTaskException shows its message, drops the syncing row and queues nothing.
        /// Exceptions of other types are not caught here.
        /// </summary>
        private async Task<BreakProjectLockResult> BreakCheckedOutStatusLock(ProjectGridRow item)
        {
            var networkProject = NetworkApi.Resolve<IProjectApi>();
            ProjectResponse projectResponse = new ProjectResponse();
            NetworkTaskException networkException = null;
            BreakProjectLockResult lockResult = new BreakProjectLockResult();

            try
            {
                projectResponse = await networkProject.Execute(api =>
                    api.BreakCheckedOutStatus(item.CloudEstimate.ProjectGUID));
            }
            catch (NetworkTaskException networkServiceException)
            {
                networkException = networkServiceException;
                // projectResponse is still the empty instance made above, so the message is stored
                // on it for the check below.
                projectResponse.ErrorMessage = networkServiceException.Message;
                lockResult.Reason = networkServiceException.Message;

                if (networkException.Error == NetworkTaskException.ErrorType.NoInternet)
                {
                    lockResult.FailedFromOffline = true;
                }
            }

            // The check needs an exception, so a response returned with an ErrorMessage but no
            // exception shows nothing here and is still queued.
            if (!String.IsNullOrEmpty(projectResponse?.ErrorMessage)
                && networkException != null
                && networkException.Error != NetworkTaskException.ErrorType.NoInternet)
            {
                await System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    ShowMessageBox(MessageType.Error,
                        projectResponse.ErrorMessage, // message
                        null, // messageBoxInfo
                        MessageBoxAutoId.ControlCenter_CloudProjectsView_ErrorBreakingLock);
                }));

                RemoveCurrentlySyncingProject(item.CloudEstimate.ProjectGUID, null, null, SyncSource.CloudList);
            }


            // Queue item only if no network error, or error is due to offline
            if (networkException == null ||
                networkException.Error == NetworkTaskException.ErrorType.NoInternet)
            {
                AddCheckoutProjectToQueue(item);
            }

            return lockResult;
        }

        /// <summary>
        /// Returns true when the row is Completed or ReadyToBill and has been dealt with here, and
        /// false so the caller goes on with the normal checkout. With more than one such row
        /// selected it returns true with no dialog and nothing queued. A single row first checks
        /// whether a supplement correction is needed, then shows the dialog and queues a checkout.
        /// </summary>
        private async Task<bool> HandleCompletedProjectIfNecessary(int numberOfCompletedProjectsSelected, ProjectGridRow selectedProject)
        {
            //If the project is completed, only show the dialog box if there
            //is multiple completed projects selected. Don't show it if its blank.

            if (selectedProject.Status == ProjectStatus.Completed || selectedProject.Status == ProjectStatus.ReadyToBill)
            {
                if (numberOfCompletedProjectsSelected > 1)
                {
                    return true;
                }

                var isSupplementCorrectionNeededResult =
                    await Shared.Models.SupplementCorrectionModel.IsSupplementCorrectionNeededAsync(new EstimatePrimaryKey(selectedProject.Guid, Xm8State.Instance));

                if (String.IsNullOrEmpty(isSupplementCorrectionNeededResult.ErrorMessage))
                {
                    // The profile is changed on the object returned by ConstructICopy, not on
                    // Xm8State itself. That object backs the dialog's model.
                    Ixrerio.Interface.ITables.IXm8State commonState =
                        Xm8State.ConstructICopy() as Ixrerio.Interface.ITables.IXm8State;

                    if (!commonState.ChangeProfile(selectedProject.ProfileCode, out string msg))
                    {
                        ShowMessageBox(MessageType.Error, msg, null,
                            MessageBoxAutoId.ControlCenter_CloudProjectsView_ProjectNotCheckedOut);
                        return true;
                    }

                    var presenter = new SupplementCorrectionPresenter(
                        new Ixrerio.MP.Proj.Model.PaymentTracker.SupplementCorrectionModel(commonState),
                        isSupplementCorrectionNeededResult.IsSupplementCorrectionNeeded);

                    // DialogResult is read as soon as the call returns. False means the user
                    // cancelled, and nothing is queued.
                    ShowSupplementCorrectionDialog(presenter);

                    if (presenter.DialogResult == false)
                    {
                        //We cancelled out of this menu and dont expect it to be like we didnt do anything.
                        return true;
                    }


                    var info = new SupplementCorrectionInfo();

                    // When the dialog hides the supplement fields, only Reason is set, to null,
                    // and the other fields keep their defaults.
                    if (presenter.ShowSuppCorr)
                    {
                        info.IsSupplement = presenter.Supplement;
                        info.Reason = presenter.Reason;
                        info.IsOnsite = presenter.OnSiteInspection;
                        info.IsPrintedOnsite = presenter.OnSiteInspection; // setting this too, since it is the same between android & mobile. This is the when the inspection occurred not was it printed on site
                        info.Confirmed = false;
                    }
                    else
                    {
                        info.Reason = null;
                    }

                    // We need to open the project now and send it along with the supplement info to the
                    // checkout model.
                    AddCheckoutProjectToQueue(selectedProject, info, presenter.Completed);
                }
                else
                {

                    // A failed check is logged when it carries an exception, and its message is
                    // always shown.
                    if (isSupplementCorrectionNeededResult.Exception != null)
                    {
                        Log.LogException(isSupplementCorrectionNeededResult.Exception);
                    }

                    ShowMessageBox(MessageType.Error, isSupplementCorrectionNeededResult.ErrorMessage,
                        null, // MessageBoxInfo
                        MessageBoxAutoId.Jalterel);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// The row is marked as syncing before the checkout task is enqueued. info and
        /// retainProjectStatus are passed through to the queue unchanged.
        /// </summary>
        private void AddCheckoutProjectToQueue(ProjectGridRow item, SupplementCorrectionInfo info = null, bool retainProjectStatus = false)
        {
            AddCurrentlySyncingProject(item, SyncSource.CloudList, true);
            GlobalSyncQueue.EnqueueCheckoutTask(item.Guid, item.ProfileCode, retainProjectStatus, info);
        }

        /// <summary>
        /// Content is the project guid. The row leaves the syncing set with Completed status and
        /// the current user's login.
        /// </summary>
        private void HandleCheckoutComplete(CheckoutCompleteMessage message)
        {
            string projectGuid = message.Content;
            RemoveCurrentlySyncingProject(projectGuid, ProjectStatus.Completed, 
                _model.Xm8State.UserRecord.XidLogin, SyncSource.CloudList);
        }

        /// <summary>
        /// Null responses are dropped before the bag or the countdown are touched.
        /// </summary>
        private void AddCheckoutErrorProjectResponse(ProjectResponse response)
        {
            if (response == null)
            {
                return;
            }

            ProjectsWithCheckoutErrors.Add(response);

            // A task in the Created state runs for the first time. After that a new task is built
            // only when the last one has set its finished flag. While a run is
            // still waiting, the added response is picked up by that run instead.
            lock (_timeLock)
            {
                // Resetting here on every failure groups a burst: each failure inside the
                // countdown postpones the message by a full second.
                _timeBeforeDisplayingCheckoutMessage = CheckoutMessageProcessingDelay;
                if (CheckoutErrorMessageDisplayTask.Status == TaskStatus.Created)
                {
                    CheckoutErrorMessageDisplayTask.Start();
                }
                else if (!StopProcessingErrorMessages && IsFinishedDisplayingErrorMessage)
                {
                    IsFinishedDisplayingErrorMessage = false;
                    CheckoutErrorMessageDisplayTask = 
                        new Task(DisplayCheckoutErrorToUserAsync);
                    CheckoutErrorMessageDisplayTask.Start();
                }
            }
        }

        /// <summary>
        /// Sleeps in 100 ms steps until the countdown reaches zero, then reports whatever the bag
        /// holds. A single response shows its own message. If that message is empty, the fallback
        /// names the client, or the project code when the client name is empty. Several responses
        /// are taken out and shown as one count, for example three failures give
        /// PROJECTS_COULD_NOT_BE_CHECKED_OUT(3). At the end the run marks itself finished and
        /// starts another run if responses arrived meanwhile.
        /// </summary>
        private async void DisplayCheckoutErrorToUserAsync()
        {
            while (_timeBeforeDisplayingCheckoutMessage > TimeSpan.FromMilliseconds(0))
            {
                // Thread.Sleep blocks the pool thread this Task runs on for each step.
                Thread.Sleep(CheckoutMessageLoopIncrement);

                lock (_timeLock)
                {
                    _timeBeforeDisplayingCheckoutMessage -= CheckoutMessageLoopIncrement;
                }
            }

            string message = "";

            if (ProjectsWithCheckoutErrors.Count == 1 && 
                ProjectsWithCheckoutErrors.TryTake(out ProjectResponse res))
            {
                message = res.ErrorMessage;

                if (Xm8StringExtensions.IsNullOrEmpty(message))
                {
                    string projectName = Xm8StringExtensions.IsNullOrEmpty(res.ClientName)
                        ? res.ProjectCode
                        : res.ClientName;

                    message = RS.PROJECT_COULD_NOT_BE_CHECKED_OUT(projectName);
                }
            }
            else if (ProjectsWithCheckoutErrors.Count > 1)
            {
                // The count is read before the items are taken out, so the message reports how
                // many were removed.
                int count = ProjectsWithCheckoutErrors.Count;
                for (int i = 0; i < count; i++)
                {
                    ProjectsWithCheckoutErrors.TryTake(out _);
                }
                message = RS.PROJECTS_COULD_NOT_BE_CHECKED_OUT(count);
            }

            // The message is empty only when the bag was already empty, because the
            // single-response path always has a fallback.
            if (!string.IsNullOrEmpty(message))
            {
                await System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    ShowMessageBox(MessageType.Error,
                        message, // message
                        null, // messageBoxInfo
                        MessageBoxAutoId.ControlCenter_CloudProjectsView_CheckoutProjectError);
                }));
            }
            // Resetting the countdown and checking the bag happen under the same lock that
            // AddCheckoutErrorProjectResponse uses.
            lock (_timeLock)
            {
                IsFinishedDisplayingErrorMessage = true;
                _timeBeforeDisplayingCheckoutMessage = CheckoutMessageProcessingDelay;

                if (!StopProcessingErrorMessages && !ProjectsWithCheckoutErrors.IsEmpty)
                {
                    IsFinishedDisplayingErrorMessage = false;
                    CheckoutErrorMessageDisplayTask = new Task(DisplayCheckoutErrorToUserAsync);
                    CheckoutErrorMessageDisplayTask.Start();
                }
            }
        }

        /// <summary>
        /// Handles one queued error at a time, waiting for each, with a 100 ms pause in between.
        /// Setting StopProcessingErrorMessages ends the loop after the current item and leaves the
        /// rest in the queue.
        /// </summary>
        private async void ProcessErrorMessagesAsync()
        {
            ErrorCheckoutInfo info;

            while (!StopProcessingErrorMessages && ErrorMessages.TryDequeue(out info))
            {
                await ProcessErrorMessageAsync(info);
                // The pause blocks the pool thread, like the sleep in the display loop.
                Thread.Sleep(ErrorMessageProcessingDelay);
            }

            lock (_timeLock)
            {
                IsFinishedProcessingErrorMessages = true;

                // A message queued after the loop found the queue empty starts a new run here.
                if (!StopProcessingErrorMessages && !ErrorMessages.IsEmpty)
                {
                    IsFinishedProcessingErrorMessages = false;
                    ErrorProcessingTask = new Task(ProcessErrorMessagesAsync);
                    ErrorProcessingTask.Start();
                }
            }
        }

        /// <summary>
        /// Skips invalid messages. It then shows a not-found error, or builds a row, clears queued
        /// tasks for the project and tries the lock handling. Only when that handling neither
        /// failed with a reason nor reported handled does the response go to the grouped display.
        /// </summary>
        private async Task ProcessErrorMessageAsync([NotNull] ErrorCheckoutInfo message)
        {
            var checkoutModel = message.CheckoutModel;

            if (!CheckValidErrorMessage(message))
            {
                return;
            }

            // This prefers the row held in the syncing set and falls back to the visible list.
            // That list is read under ProjectsAccess by GetProjectGridRow.
            ProjectGridRow foundProject = GetProjectGridRow(checkoutModel.ProjectGuid);

            // The not-found check needs foundProject to be null, so it runs before the fallback
            // row is built.
            if (CheckProjectNotFound(foundProject, checkoutModel.ProjectResponse))
            {
                HandleProjectNotFound(checkoutModel.ProjectResponse.ErrorMessage);
                return;
            }

            // A project missing from both the syncing set and the list, without a not-found code,
            // still gets a row built from the checkout response.
            foundProject = foundProject ?? MakeNewRowFromCheckoutModel(checkoutModel);

            // remove any queued checkout tasks that might be syncing this project already
            await GlobalSyncQueue.Instance.Remove(foundProject.Guid);


            BreakProjectLockResult result = await HandleBreakProjectLockIfNecessaryAsync(foundProject);

            // A failure without a reason does not stop here. It reaches the Handled check and, if
            // unhandled, the grouped display.
            if (result.BreakLockFailed && !string.IsNullOrEmpty(result.Reason))
            {
                await System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    ShowMessageBox(MessageType.Error, result.Reason, null, // MessageBoxInfo
                        MessageBoxAutoId.ControlCenter_CloudProjectsView_ErrorBreakingLock);
                }));
                
                return;
            }

            if (result.Handled)
            {
                return;
            }

            // Only exceptions with a non-empty message add the response to the grouped display.
            if (!String.IsNullOrEmpty(message.ProjectException?.Message))
            {
                AddCheckoutErrorProjectResponse(checkoutModel.ProjectResponse);
            }
        }

        /// <summary>
        /// False when the exception, the checkout model or its response is missing. The
        /// null-conditional operators make a null message false instead of throwing.
        /// </summary>
        private bool CheckValidErrorMessage(ErrorCheckoutInfo message)
        {
            return message?.ProjectException != null && message?.CheckoutModel?.ProjectResponse != null;
        }

        /// <summary>
        /// Every condition must hold: no row, a non-null project code and the ProjectNotFound error
        /// code. For example, a missing row with another error code is not treated as not found,
        /// and a row is built instead.
        /// </summary>
        private bool CheckProjectNotFound(ProjectGridRow projectRow, ProjectResponse response)
        {
            return projectRow == null && response?.ProjectCode != null && 
                   response?.ErrorCode == Ixrerio.Data.NetworkingModels.ErrorCode.ProjectNotFound;
        }

        private void HandleProjectNotFound(string errorMessage)
        {
            // Not awaited, so the caller returns while the box is still waiting on the dispatcher.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                string message = Xm8StringExtensions.IsNullOrEmpty(errorMessage)
                    ? RS.MOBILE_PROJ_NOT_FOUND
                    : errorMessage;

                ShowMessageBox(MessageType.Error, message, null, // MessageBoxInfo
                    MessageBoxAutoId.ControlCenter_CloudProjectsView_CheckoutProjectError);
            }));
        }

        /// <summary>
        /// The status is cast directly from the response's ProjectStatus value. The row shares the
        /// presenter's syncing set.
        /// </summary>
        private ProjectGridRow MakeNewRowFromCheckoutModel(CheckoutProjectModel checkoutModel)
        {
            return new ProjectGridRow(
                new EstimateProjectListDisplayItem(new ProjectListItem()
                {
                    ProjectGuid = checkoutModel.ProjectGuid,
                    ProfileCode = checkoutModel.ProfileCode,
                    CheckedOutBy = checkoutModel.ProjectResponse.CheckedOutBy,
                    ProjectCode = checkoutModel.ProjectResponse.ProjectCode,
                    Status = (ProjectStatus)checkoutModel.ProjectResponse.ProjectStatus,
                    LastTimeSynced = checkoutModel.ProjectResponse.DateTimeLastSynced
                }),
                Xm8State.CoreTables,
                CurrentlySyncingProjects,
                true);
        }

        /// <summary>
        /// Runs on the hub's publishing thread. The info is queued before the lock, so a run that
        /// is just ending sees it in its own IsEmpty check.
        /// </summary>
        private void ErrorCheckingProjectOut(ErrorCheckingProjectOutMessage message)
        {
            ErrorMessages.Enqueue(new ErrorCheckoutInfo(message));

            // The task starts on the first message. It is only replaced after the previous run has
            // drained the queue and set its finished flag. A message that arrives while the task
            // is running is dequeued by that same loop or by the run it starts at its end.
            lock (_timeLock)
            {
                if (ErrorProcessingTask.Status == TaskStatus.Created)
                {
                    IsFinishedProcessingErrorMessages = false;
                    ErrorProcessingTask.Start();
                }
                else if (!StopProcessingErrorMessages && IsFinishedProcessingErrorMessages)
                {
                    IsFinishedProcessingErrorMessages = false;
                    ErrorProcessingTask =
                        new Task(ProcessErrorMessagesAsync);
                    ErrorProcessingTask.Start();
                }
            }

        }

        /// <summary>
        /// Passes the project ID and progress straight to SetProgressOnRow.
        /// </summary>
        private void HandleCheckoutProgressMessage(CheckoutProgressMessage message)
        {
            SetProgressOnRow(message.Content.ProjectID, message.Content.Progress);
        }

        /// <summary>
        /// AddDeleteAction creates _deleteAction, which UpdateActionVisibilities uses. The
        /// delegates let the download action use the selection, message boxes, the syncing set and
        /// the completed-project and lock handlers above.
        /// </summary>
        protected override void InitializeActionItems()
        {
            base.InitializeActionItems();

            AddDeleteAction();

            _downloadAction = new ActionBar.DownloadAction(ActionItems, Xm8State)
            {
                GetSelectedItems = GetSelectedProjects,
                ShowMessage = ShowMessageBox,
                AddCurrentlySyncingProject = AddCurrentlySyncingProject,
                HandleCompletedProjectIfNecessary = async (count, row) => await HandleCompletedProjectIfNecessary(count, row),
                HandleBreakProjectLockIfNecessary = async row => await HandleBreakProjectLockIfNecessaryAsync(row)
            };
        }

        /// <summary>
        /// Columns and the sync button are refreshed before the reload. The reload is started with
        /// StartNew and not awaited, and it clears rows and asks for up to TotalMaxProjects.
        /// </summary>
        private void RefreshList()
        {
            SysAction.RunAction(RefreshColumns);
            DashboardPresenter.SyncButtonPresenter.RefreshSyncState();
            Task.Factory.StartNew(async () => await GetProjectsAsync(TotalMaxProjects, true));
        }

        /// <summary>
        /// Passed to the model as a callback after a cloud load, so the footer shows the model's
        /// total and the loaded row count.
        /// </summary>
        private void RefreshFooter()
        {
            TotalRow = CpModel.TotalRows;
            RowCount = Projects.Count;
        }

        /// <summary>
        /// If no filter is loaded or the filter differs from the last loaded one, it sets PageSize
        /// and calls UpdateCombinedFilter instead of fetching. Otherwise it asks the model for num
        /// rows.
        /// </summary>
        private async Task GetProjectsAsync(int num, bool clear)
        {
            if (!FilterLoaded || !CurrentFilterEqualsLastLoadedFilter())
            {
                PageSize = num;
                UpdateCombinedFilter();
            }
            else
            {
                await CpModel.GetEstimateListFromCloudAsync(num, clear, RefreshFooter);
            }
        }

        /// <summary>
        /// Does nothing when both filters are null. Otherwise the new doc is assigned when its
        /// content differs, when no filter is loaded, or when the current filter differs from the
        /// last loaded one.
        /// </summary>
        protected override void SetCurrentFilter(ProjFilterDoc newDoc)
        {
            // Allow for offline filters and online filters to work in parallel. In addition, if the content of the currently
            // loaded doc is different from the newly loaded doc, don't reload

            if (CurrentFilter == null && newDoc == null)
            {
                return;
            }

            if (XactDoc.IsDifferent(CurrentFilter, newDoc) || !FilterLoaded || !CurrentFilterEqualsLastLoadedFilter())
            {
                CurrentFilter = newDoc;
            }
        }

        /// <summary>
        /// Used to determine (relative an offline list ) if the current filter (which represents cloud or offline) is new
        /// and we we should reload
        /// </summary>
        /// <returns>true if a reload is not needed, otherwise false to cause a reload of the cloud list</returns>
        private bool CurrentFilterEqualsLastLoadedFilter()
        {
            // A null CurrentFilter gives false, which leads to a reload.
            var res = (CurrentFilter?.Equals(CloudProjectsModel.LastLoadedFilter)).GetValueOrDefault(false);
            
            return res;
        }

        /// <summary>
        /// Called when user scrolls and needs more records. Also called on init, so clear any existing rows first.
        /// </summary>
        /// <param name="num">max rows to return</param>
        /// <param name="orderBy">Sort column</param>
        /// <param name="isAscend">Sort order</param> 
        public async Task UpdateRowsAsync(int num, EstimateOrderByEnum orderBy, bool isAscend)
        {
            bool clear = num == 0; // RowCount becomes 0 when this update is for filter

            // For example, with 40 rows loaded and a page size of 20, the next request asks for
            // 60, while num 0 asks for 20. checked throws instead of wrapping on overflow.
            TotalMaxProjects = clear ? PageSize : checked(Projects.Count + PageSize);

            OrderBy = orderBy;
            SortAscending = isAscend;

            await GetProjectsAsync(TotalMaxProjects, clear);
        }

        public override void Refresh()
        {
            // Send runs the base refresh and then RefreshList synchronously on the UI context.
            _uiContext.Send(
                x =>
                {
                    base.Refresh();
                    RefreshList();
                },
                null);
        }

        /// <summary>
        /// Ends every hub subscription, then sets the stop flag. A running error loop exits after
        /// its current item and no new runs start, but a display run already counting down still
        /// shows its message.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            _complete?.Dispose();
            _error?.Dispose();
            _progress?.Dispose();
            _queueItemStarted?.Dispose();
            _queueItemFinished?.Dispose();
            _queueItemError?.Dispose();

            StopProcessingErrorMessages = true;
        }
    }
}
