/*
 * Downloads (checks out) the selected cloud projects. Each row in a snapshot of the selection is
 * first registered as being checked out. It is then filtered by ownership privilege, pending queue
 * items and field-assignment status. After that it goes to the host's completed-project handler
 * and then to its break-lock handler. Only a row that neither handler resolves, and that comes
 * back with no reason, is enqueued for checkout. Privilege failures, offline failures and
 * multiple-completed warnings are gathered during the loop and reported once at the end.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Core.Interface.ITables;
using Core.Sys.Windows;
using Jalterel.Core.Project;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.Low.Model;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.MP.Proj.Queue;

namespace Ixrerio.MP.ControlCenter.Presenter.ActionBar
{
    public class DownloadAction : BaseActionBarAction
    {
        // Passed In:
        public Action<string, MessageBoxAutoId> ShowInternetConnectionMessage;
        public Func<ProjectGridRow, Task<BreakProjectLockResult>> HandleBreakProjectLockIfNecessary;
        public Func<int, ProjectGridRow, Task<bool>> HandleCompletedProjectIfNecessary;
        public Action<ProjectGridRow, SyncSource, bool> AddCurrentlySyncingProject;

        /// <summary>
        /// This exposes the shared CheckedOutProjectModel instance that tracks projects being
        /// checked out.
        /// </summary>
        public CheckedOutProjectModel CkpModel => CheckedOutProjectModel.Instance;

        public DownloadAction(ActionItemPresenter actionItemPresenter, IXm8State xm8State)
        {
            this.Init(actionItemPresenter, xm8State);
        }

        protected override ActionItem CreateActionItem(ActionItemPresenter actionItems)
        {
            return actionItems.CreateNewActionItem(
                ActionFlags.SingleAction | ActionFlags.MultiAction | ActionFlags.PinnedAction,
                "cloud_download", RS.DOWNLOAD,
                ActionItemSelected, "downloadBtn", Key.D);
        }

        public override async void ActionItemSelected()
        {
            if (!CanPerformSingleSelectionAction() && !CanPerformMultiSelectionAction())
            {
                return;
            }

            // Users with EST_CWO pass the owner check for every row. Rows skipped for privileges
            // are gathered into a list and reported in one message after the loop.
            bool editEstimatesAllPrivilege = Xm8State.IsAvailable(AvailableEnum.EST_CWO);
            var projectsNotCheckedOutInsufficentPrivileges = new System.Collections.Generic.List<string>();

            // Copying into a new collection gives the loop a fixed snapshot, even if the grid
            // selection changes during the awaits below.
            var selectedProjects = new ObservableCollection<ProjectGridRow>(GetSelectedItems.Invoke());
            bool hadFailureFromOffline = false;
            // This is counted once, before the loop, and passed to every completed-project call.
            // For example, two completed or paid rows out of five give 2.
            var numberOfCompletedProjectsSelected = selectedProjects.Count(project =>
                project.Status == ProjectStatus.Completed || project.Status == ProjectStatus.Paid);
            foreach (var selectedProject in selectedProjects)
            {
                // Every row is registered here before any check, including rows that a later check
                // skips.
                CkpModel.AddProjectToProjectsBeingCheckedOut(selectedProject.Guid);

                // if don't have permission for all estimates and not the owner,
                // protect against a false positive in case you user has capital differences
                if (!editEstimatesAllPrivilege)
                {
                    // A null owner never equals the login, so such a row is skipped for a user
                    // without EST_CWO.
                    var owner = selectedProject.Owner?.ToLower();
                    var currentUser = Xm8State.UserRecord.XidLogin.ToLower();

                    if (owner != currentUser)
                    {
                        projectsNotCheckedOutInsufficentPrivileges.Add(selectedProject.ProjectCode);
                        continue;
                    }
                }

                // A row with queued estimate changes must be synced first. Each such row gets its
                // own error message and is skipped.
                if (DoesEstimateHaveItemInQueue(selectedProject))
                {
                    ShowMessage?.Invoke(MessageType.Error,
                        RS.SYNC_PROJECT_WITH_CLOUD_BEFORE_DOWNLOAD(selectedProject.ProjectCode),
                        null, MessageBoxAutoId.ControlCenter_CloudProjectsView_SyncProjectWithCloudBeforeDownload);
                    continue;
                }

                // Field-assignment rows are refused one by one, and RefreshUI runs for each of
                // them.
                if (selectedProject.StatusData.Affix == StatusAffix.FieldAssignment)
                {
                    ShowMessage?.Invoke(MessageType.Error, RS.CHECKOUT_FAILED_WAITING_ON_XACTNET,
                        null, MessageBoxAutoId.ControlCenter_CloudProjectsView_CheckoutProjectError);

                    RefreshUI?.Invoke();
                    continue;
                }

                // A missing handler counts as not handled, so control moves on to the break-lock
                // check.
                var completedTask = HandleCompletedProjectIfNecessary?.Invoke(numberOfCompletedProjectsSelected,
                    selectedProject);
                bool handled = completedTask != null && await completedTask;
                // Allow resolving the break project lock action scenario
                if (!handled)
                {
                    var task = HandleBreakProjectLockIfNecessary?.Invoke(selectedProject);
                    if (task != null)
                    {
                        BreakProjectLockResult result = await task;

                        // After any row fails because it is offline, the flag stays true. Every
                        // later row that reaches this point then counts as handled, so no further
                        // checkout is queued.
                        hadFailureFromOffline = hadFailureFromOffline || result.FailedFromOffline;
                        handled = result.Handled || hadFailureFromOffline;
                        if (!handled)
                        {
                            // A reason is shown as an error. Only an unhandled result with no
                            // reason leads to queuing the checkout.
                            if (!string.IsNullOrEmpty(result.Reason))
                            {
                                ShowMessage?.Invoke(MessageType.Error, result.Reason,
                                    null, MessageBoxAutoId.ControlCenter_CloudProjectsView_CheckoutProjectError);
                            }
                            else
                            {
                                selectedProject.IsIndeterminate = true;
                                AddCheckoutProjectToQueue(selectedProject);
                            }
                        }
                    }
                }
            }

            if (hadFailureFromOffline)
            {
                ShowInternetConnectionMessage?.Invoke(RS.NO_INTERNET_DOWNLOAD_WHEN_CONNECTED,
                    MessageBoxAutoId.ControlCenter_CloudProjectsView_QueueOfflineError);
            }

            // Aggregate joins the codes with commas, so P1 and P2 give "P1, P2". It runs only when
            // the list is non-empty, because Aggregate throws on an empty sequence.
            if (projectsNotCheckedOutInsufficentPrivileges.Count > 0)
            {
                ShowMessage?.Invoke(MessageType.Error,
                    RS.INSUFFICIENT_PRIVILEGES_CHECKOUT_PROJECT(
                        projectsNotCheckedOutInsufficentPrivileges.Aggregate((a, b) => a + ", " + b)),
                    null, MessageBoxAutoId.ControlCenter_CloudProjectsView_InsufficientPrivilegesCheckOut);
            }

            // With two or more completed rows, if every selected row was completed only the
            // one-at-a-time notice is shown. Otherwise the in-progress-downloaded text comes
            // first.
            if (numberOfCompletedProjectsSelected > 1)
            {
                string msg = (numberOfCompletedProjectsSelected == selectedProjects.Count)
                    ? RS.ONLY_ONE_COMPLETED_PROJECT_AT_A_TIME
                    : RS.IN_PROGRESS_DOWNLOADED + "\n\r\n\r" + RS.ONLY_ONE_COMPLETED_PROJECT_AT_A_TIME;

                var info = new MessageBoxInfo { Title = RS.MULTIPLE_COMPLETED_SELECTED };
                ShowMessage?.Invoke(MessageType.Error, msg, info, MessageBoxAutoId.ControlCenter_CloudProjectsView_CheckoutProjectError);
            }
        }

        /// <summary>
        /// This is true only when the estimate exists locally and the queue holds at least one item
        /// for its ProjectID. A project not found locally gives false.
        /// </summary>
        private bool DoesEstimateHaveItemInQueue(ProjectGridRow selectedProject)
        {
            return Xm8State.Xm8Tables.Estimate.Get(selectedProject.ProfileCode,
                       selectedProject.ProjectCode, out EstimateRecord record) &&
                   EstimateQueue.NumberQueuedItemsForId(record.ProjectID) > 0;
        }

        /// <summary>
        /// The row is registered as syncing from the cloud list before the checkout task is
        /// enqueued by Guid and profile.
        /// </summary>
        private void AddCheckoutProjectToQueue(ProjectGridRow item)
        {
            AddCurrentlySyncingProject(item, SyncSource.CloudList, true);
            GlobalSyncQueue.EnqueueCheckoutTask(item.Guid, item.ProfileCode);
        }
    }
}
