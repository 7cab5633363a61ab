/*
 * Builds the behaviour behind notification slide-ins: a main click action chosen by the record's
 * numeric type or its "Assignment" subject, plus button sets for program updates (Later, Install)
 * and assignments (Reject, Download, Open). A Download button registers the item under its project
 * guid and hands the checkout to the enqueuer. Checkout progress, completion and error messages,
 * subscribed on the message hub in the constructor, look that guid up to drive the progress bar,
 * then clear the busy state, refresh button visibility and close the slide-in.
 */
using Core.Analytics.Windows;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Sys.Windows;
using Shared.Logging;
using Shared.Data;
using Shared.IoC;
using Shared.Models;
using Shared.Project.Checkout;
using System;
using System.Collections.Generic;
using System.Windows;
using Shared.Interfaces;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Windows;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.Res;
using Ixrerio.Db.Windows.Records;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.Low;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Queue;
using static Shared.Project.Checkout.CheckoutProjectModel;
using ContinueAction = System.Action<Ixrerio.MP.ControlCenter.Presenter.NotificationItem>;
using IMessage = Ixrerio.Data.NetworkingModels.IMessage;
using IShutDownAndLaunchPatcher = Core.Sys.Windows.IShutDownAndLaunchPatcher;
using ControlCenterSingleton = Ixrerio.Busi.DataTransfer.ControlCenterSingleton;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.Notifications
{
    public class ActionsFactory : IActionsFactory
    {
        /// <summary>
        /// All collaborators are optional constructor arguments; BrowseToUrl is only ever invoked
        /// null-conditionally, while the Reject and Download buttons call ProjectDeleter and
        /// CheckoutEnqueuer directly, so those must be supplied when assignment buttons are in use.
        /// </summary>
        Action<string> BrowseToUrl { get; }
        IEnqueueCheckout CheckoutEnqueuer { get; }
        /// <summary>
        /// Called inside a try block, so if this delegate is null the resulting exception is caught
        /// and the assignment gets no buttons.
        /// </summary>
        Func<string, IMessage> ParseNotificationBody { get; }
        IConnectToDeleteProject ProjectDeleter { get; }
        IShutDownAndLaunchPatcher PatcherLauncher { get; }

        /// <summary>
        /// Project guid to the item and its onActioned callback while a checkout started here is
        /// running; there is at most one entry per guid, and an entry is removed only on completion
        /// or error.
        /// </summary>
        readonly Dictionary<string, (NotificationItem, ContinueAction)> _processingNotifications;

        public ActionsFactory(Action<string> browseToUrl = null, Func<string, IMessage> parseNotificationBody = null, IEnqueueCheckout checkoutEnqueuer = null, IConnectToDeleteProject projectDeleter = null, IShutDownAndLaunchPatcher patcherLauncher = null)
        {
            _processingNotifications = new Dictionary<string, (NotificationItem, ContinueAction)>();

            BrowseToUrl = browseToUrl;
            ParseNotificationBody = parseNotificationBody;
            CheckoutEnqueuer = checkoutEnqueuer;
            ProjectDeleter = projectDeleter;
            PatcherLauncher = patcherLauncher;

            // Resolved from the global container, so each constructed instance adds its own three
            // subscriptions to the shared hub.
            var messageHub = IoCContainer.Instance.Resolve<TinyMessenger.ITinyMessengerHub>();

            messageHub.Subscribe<CheckoutProgressMessage>(HandleCheckoutProgress);
            messageHub.Subscribe<CheckoutCompleteMessage>(HandleCheckoutComplete);
            messageHub.Subscribe<ErrorCheckingProjectOutMessage>(HandleCheckoutError);
        }

        public ContinueAction MakeMainAction(NotificationRecord notification, ContinueAction onActioned)
        {
            ContinueAction action;

            // The record stores the type as an int; it is cast to the enum for comparison.
            NotificationType type = (NotificationType)notification.Type;
            // The order of checks matters: a ProgramUpdate record whose subject is "Assignment"
            // still gets the update action. Assignments get a no-op, so clicking the body neither
            // marks them actioned nor closes them; only their buttons do.
            if (NotificationType.ProgramUpdate == type)
                action = MakeMainActionForProgramUpdate();
            else if (IsNewAssignmentNotification(notification))
                action = notificationItem => { };
            else if (NotificationType.EstimateServicesBungieUpdated == type)
                action = MakeBrowseAction(onActioned);
            else if (NotificationType.EstimateServicesSploUpdated == type)
                action = MakeBrowseAction(onActioned);
            else
                action = MakeDefaultAction(onActioned);

            return action;
        }

        public ContinueAction MakeMainActionForProgramUpdate()
        {
            // Unlike the other main actions this one neither calls onActioned nor closes the
            // slide-in. If the details are not a ProgramUpdateMessage, BrowseToUrl receives null.
            return notificationItem => BrowseToUrl?.Invoke((notificationItem.MessageDetails as ProgramUpdateMessage)?.Url);
        }

        private ContinueAction MakeBrowseAction(ContinueAction onActioned)
        {
            return (notificationItem) =>
            {
                // Both estimate-service update types are expected to carry details implementing
                // IUrl; otherwise null is passed on.
                BrowseToUrl?.Invoke((notificationItem.MessageDetails as IUrl)?.Url);
                onActioned?.Invoke(notificationItem);
                notificationItem?.CloseSlideIn?.Invoke();
            };
        }

        private ContinueAction MakeDefaultAction(ContinueAction onActioned)
        {
            return (notificationItem) =>
            {
                onActioned?.Invoke(notificationItem);
                notificationItem?.CloseSlideIn?.Invoke();
            };
        }

        public NotificationAction[] MakeActions(NotificationRecord notification, ContinueAction onActioned)
        {
            // Any other type yields an empty array rather than null.
            NotificationAction[] actions = new NotificationAction[] { };

            if ((int)NotificationType.ProgramUpdate == notification.Type)
                actions = MakeNotificationActionsForProgramUpdate(onActioned);
            else if (IsNewAssignmentNotification(notification))
                actions = MakeNotificationActionsForAssignment(notification, onActioned);

            return actions;
        }

        public NotificationAction[] MakeNotificationActionsForProgramUpdate(ContinueAction onActioned)
        {
            return new[] { MakeLaterAction(), MakeDownloadUpdateAction(onActioned) };
        }

        private static NotificationAction MakeLaterAction()
        {
            return new NotificationAction()
            {
                Icon = "Maccess_time",
                Text = RS.LATER.ToUpper(),
                Command = new RelayCommand<NotificationItem>(notificationItem =>
                {
                    // Dismisses through the item's own command and does not call onActioned.
                    notificationItem.DismissedCommand.Execute(notificationItem);
                    notificationItem.CloseSlideIn?.Invoke();
                })
            };
        }

        private NotificationAction MakeDownloadUpdateAction(ContinueAction onActioned)
        {
            return new NotificationAction()
            {
                Icon = "Mfile_download",
                Text = RS.INSTALL.ToUpper(),
                Command = new RelayCommand<NotificationItem>(notificationItem =>
                    {
                        // The slide-in closes at once; if a sync is running, onActioned is
                        // deferred to FinishSyncAction, overwriting whatever callback that
                        // property held before.
                        notificationItem?.CloseSlideIn?.Invoke();

                        if (SyncButtonPresenter.Instance.IsSyncing())
                        {
                            SyncButtonPresenter.Instance.FinishSyncAction = () =>
                            {
                                onActioned?.Invoke(notificationItem);
                            };
                        }
                        else
                        {
                            onActioned?.Invoke(notificationItem);
                        }

                    }
                )
            };
        }

        private NotificationAction[] MakeNotificationActionsForAssignment(NotificationRecord notification, ContinueAction onActioned)
        {
            NotificationAction[] actions = new NotificationAction[] { };

            try
            {
                // A body parsed to another type fails the cast, and a null result fails on the
                // property reads below; both exceptions are swallowed, leaving no buttons.
                ProjectMessage message = (ProjectMessage)ParseNotificationBody((string)notification.Body);

                // The project name is what gets passed on as projectCode.
                if (AllGoodStrings(message.ProjectId, message.ProjectName, message.ProfileCode))
                    actions = MakeNotificationActionsForAssignment(message.ProjectId, message.ProjectName, message.ProfileCode, onActioned);
            }
            catch { }

            return actions;
        }

        private NotificationAction[] MakeNotificationActionsForAssignment(string projectGuid, string projectCode, string profileCode, ContinueAction onActioned)
        {
            // Download and Open use opposite visibility tests, so exactly one of them shows for a
            // given download state.
            return new[] { MakeRejectAction(projectGuid, projectCode, onActioned), MakeDownloadProjectAction(projectGuid, profileCode, onActioned), MakeOpenAction(projectGuid, onActioned) };
        }

        private NotificationAction MakeRejectAction(string projectGuid, string projectCode, ContinueAction onActioned)
        {
            return new NotificationAction()
            {
                Icon = "Mdo_not_disturb",
                Text = RS.XC_UI_SO_SL_REJECT.ToUpper(),
                Command = new RelayCommand<NotificationItem>((notificationItem) =>
                {
                    // onActioned runs before the rejection data is requested, so the notification
                    // counts as actioned even if rejection is cancelled or unsuccessful.
                    onActioned?.Invoke(notificationItem);

                    RejectAssignmentResult rejectionData = notificationItem?.GetRejectionData?.Invoke();

                    // The project is deleted only when rejection data came back and reports
                    // success; its Reason becomes the rejection explanation.
                    if (rejectionData != null && rejectionData.Successful)
                        ProjectDeleter.ConnectToDeleteProject(ToEstimateProjectListDisplayItem(projectCode, projectGuid, rejectionData.Reason), false);

                    notificationItem?.CloseSlideIn?.Invoke();
                })
            };
        }

        private NotificationAction MakeDownloadProjectAction(string projectGuid, string profileCode, ContinueAction onActioned)
        {
            return new NotificationAction()
            {
                Icon = "Mfile_download",
                Text = RS.DOWNLOAD.ToUpper(),
                Command = new RelayCommand<NotificationItem>((notificationItem) =>
                {
                    DownloadProject(notificationItem, projectGuid, profileCode, onActioned);
                }),
                ShouldBeVisible = () => !ProjectIsDownloaded(projectGuid)
            };
        }

        private NotificationAction MakeOpenAction(string projectGuid, ContinueAction onActioned)
        {
            return new NotificationAction()
            {
                Icon = "Mopen_in_new",
                Text = RS.OPEN.ToUpper(),
                Command = new RelayCommand<NotificationItem>((notificationItem) =>
                {
                    // If no estimate with this guid exists locally nothing happens: the slide-in
                    // stays open and onActioned is not called.
                    if(GlobalXm8StateWrapper.Xm8State.Xm8Tables.Estimate.Get(new EstimatePrimaryKey(projectGuid, GlobalXm8StateWrapper.Xm8State.Instance), out EstimateRecord estimate))
                    {
                        // The returned task is not awaited, so onActioned runs as soon as the open
                        // has been started.
                        ControlCenterSingleton.Instance.EstimateManager.OpenProjectAsync(estimate.Profile, estimate.Name, estimate.ProjectType, ValuationType.Unknown, null, estimate.User, false, false, EWDestination.None, null);
                        onActioned?.Invoke(notificationItem);
                    }
                }),
                ShouldBeVisible = () => ProjectIsDownloaded(projectGuid)
            };
        }

        static bool ProjectIsDownloaded(string projectGuid)
        {
            // A project counts as downloaded when its estimate row exists in the local tables for
            // the current state instance.
            return GlobalXm8StateWrapper.Xm8State.Xm8Tables.Estimate.Exists(new EstimatePrimaryKey(projectGuid, GlobalXm8StateWrapper.Xm8State.Instance));
        }

        void DownloadProject(NotificationItem notificationItem, string projectGuid, string profileCode, ContinueAction onActioned)
        {
            // With no item there is nothing to track progress on, so no checkout is queued.
            if (notificationItem == null)
                return;

            // A second click on the same project while its checkout is pending is ignored,
            // preventing duplicate enqueues.
            if (_processingNotifications.ContainsKey(projectGuid))
                return;

            // Registered before enqueueing, so progress or completion messages arriving early can
            // still find the entry.
            _processingNotifications.Add(projectGuid, (notificationItem, onActioned));

            notificationItem.IsInProgress = true;

            CheckoutEnqueuer.EnqueueCheckoutTask(projectGuid, profileCode);
        }

        void HandleCheckoutComplete(CheckoutCompleteMessage message)
        {
            // The message content is the project guid used as the dictionary key.
            var guid = message.Content;
            StopProcessingNotification(guid, true);
        }
        
        void HandleCheckoutError(ErrorCheckingProjectOutMessage message)
        {
            ErrorCheckoutInfo errorInfo = new ErrorCheckoutInfo(message);
            CheckoutProjectModel checkoutModel = errorInfo.CheckoutModel;
            // Error messages carry the guid inside the checkout model rather than as plain
            // content.
            string guid = checkoutModel.ProjectGuid;

            StopProcessingNotification(guid, false);
        }

        void HandleCheckoutProgress(CheckoutProgressMessage message)
        {
            // Progress for checkouts not started from a notification is ignored.
            if (!GetFromProcessingDictionary(message.Content.ProjectID, out (NotificationItem, ContinueAction) tuple))
                return;

            NotificationItem notificationItem = tuple.Item1;
            notificationItem.IsIndeterminate = false;
            // Scales a fraction to a percentage, e.g. 0.42 becomes 42.
            notificationItem.Progress = message.Content.Progress * 100;
        }

        /// <summary>
        /// markActioned is true only on completion; on error onActioned is skipped, so the
        /// notification stays unactioned, yet the slide-in still closes.
        /// </summary>
        void StopProcessingNotification(string guid, bool markActioned)
        {
            if (!GetFromProcessingDictionary(guid, out (NotificationItem, ContinueAction) tuple))
                return;

            // Removed before the callbacks run, so a later Download click for the same guid can
            // register again.
            _processingNotifications.Remove(guid);

            NotificationItem notificationItem = tuple.Item1;
            notificationItem.IsInProgress = false;
            // Re-evaluates ShouldBeVisible, so after a successful checkout Download hides and Open
            // appears.
            notificationItem.RefreshActionVisibilities();

            if (markActioned)
                tuple.Item2?.Invoke(notificationItem);

            notificationItem.CloseSlideIn?.Invoke();   
        }

        bool GetFromProcessingDictionary(string guid, out (NotificationItem, ContinueAction) tuple)
        {
            return _processingNotifications.TryGetValue(guid, out tuple);
        }

        EstimateProjectListDisplayItem ToEstimateProjectListDisplayItem(string projectCode, string projectGuid, string rejectionExplanation)
        {
            // The guid is set on the wrapped list item and again on the display item itself.
            EstimateProjectListDisplayItem estimateProjectListDisplayItem = new EstimateProjectListDisplayItem( new ProjectListItem()
                {
                    Assignment = true,
                    ProjectCode = projectCode,
                    ProjectGuid = projectGuid
                }
            );

            estimateProjectListDisplayItem.ProjectGUID = projectGuid;
            estimateProjectListDisplayItem.RejectionExplanation = rejectionExplanation;

            return estimateProjectListDisplayItem;
        }

        private bool IsNewAssignmentNotification(NotificationRecord notification)
        {
            // Exact, case-sensitive match on the subject.
            return notification.Subject == "Assignment";
        }

        private bool AllGoodStrings(string first, string second, string third)
        {
            // Each of the three must be non-null, non-empty and not whitespace only.
            return !string.IsNullOrWhiteSpace(first) && !string.IsNullOrWhiteSpace(second) && !string.IsNullOrWhiteSpace(third);
        }
    }
}
