/*
 * Runs the notification list screen's state: it keeps a working list of rows in _notificationsList
 * and publishes it through live data whenever rows change. Rows come from NotificationModel
 * records, loaded from the local store or after a server download. Each change (read, dismissed,
 * checkout progress, completion or error, assignment rejection, push arrival) rebuilds the
 * affected rows with NotificationViewBuilder and reposts the list. The constructor wires three
 * input sources: a local broadcast for push arrivals, an application broadcast for the
 * reject-assignment service result, and TinyMessenger checkout messages; OnCleared undoes each
 * one. Init must run before any method that uses the model.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Support.V4.Content;
using Android.Util;

using Shared.SyncQueue.Interfaces.Global;

using Core.Interface.ITables;
using Core.Sys;

using Shared.Data;
using Shared.IoC;
using Shared.Notifications;
using Shared.Networking.Errors;
using Shared.Models;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.Xm8Operations;
using Shared.Project;
using Shared.Project.Checkout;
using Shared.Res;

using Shared.Messages;

using TinyMessenger;

using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

using EldeRex.ProjectLists;
using EldeRex.AndroidShared.Services;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.LiveData;
using IMessage = Ixrerio.Data.NetworkingModels.IMessage;

namespace EldeRex.Notifications
{
    public class NotificationViewModel : Android.Arch.Lifecycle.ViewModel, VelroFenBroadcastReceiverListener
    {
        public ILiveData<List<INotificationView>> Notifications => _notifications;
        public ILiveData<ProjectException> CheckoutError => _checkoutError;
        public ILiveData<List<NotificationProgressPosition>> ProgressPositions => _progressPositions;
        public ILiveData<string> AssignmentRejectionError => _assignmentRejectionError;
        public ILiveData<bool> IsRefreshing => _isRefreshing;

        /// <summary>
        /// Stays true until Init has supplied both the model and the estimate operations, which
        /// most methods below dereference without a null check.
        /// </summary>
        public bool NeedsInitializing => _notificationModel == null || _xm8EstimateOperations == null;

        #region Private Fields

        private XactBroadcastReceiver _pushNotificationReceiver;

        private BroadcastReceiverDelegator _assignmentRejectionReceiver;

        private TinyMessageSubscriptionToken _checkoutCompleteToken;
        private TinyMessageSubscriptionToken _checkoutErrorToken;
        private TinyMessageSubscriptionToken _checkoutProgressToken;
        private TinyMessageSubscriptionToken _closedAssignmentDismissedToken;

        private NotificationModel _notificationModel;
        private NotificationListUtility _listUtility;
        private Xm8EstimateOperations _xm8EstimateOperations;
        private IQueueManager<IGlobalQueueTask> _queueManager;

        #endregion Private Fields

        #region Mutable Live Data Fields

        private readonly MutableLiveData<List<INotificationView>> _notifications = new MutableLiveData<List<INotificationView>>();
        private readonly SingleLiveEvent<ProjectException> _checkoutError = new SingleLiveEvent<ProjectException>();
        private readonly SingleLiveEvent<List<NotificationProgressPosition>> _progressPositions = new SingleLiveEvent<List<NotificationProgressPosition>>();
        private readonly SingleLiveEvent<string> _assignmentRejectionError = new SingleLiveEvent<string>();
        private readonly MutableLiveData<bool> _isRefreshing = new MutableLiveData<bool>();

        #endregion Mutable Live Data Fields

        /// <summary>
        /// The working list. Background refreshes replace it with a new list, while handlers edit
        /// its entries in place and post this same list object to observers.
        /// </summary>
        private List<INotificationView> _notificationsList = new List<INotificationView>();

        #region Constructors

        public NotificationViewModel()
        {
            // Resolved once; every builder call gets it so that rows of projects with a queued
            // checkout start as processing.
            _queueManager = IoCContainer.Instance.Resolve<IQueueManager<IGlobalQueueTask>>();
            _listUtility = new NotificationListUtility();

            _pushNotificationReceiver = new XactBroadcastReceiver();
            _pushNotificationReceiver.SetListener(this);

            // The reject-assignment service's results reach OnAssignmentRejectionComplete through
            // this delegator.
            _assignmentRejectionReceiver = new BroadcastReceiverDelegator(OnAssignmentRejectionComplete, true);

            // Push arrivals are registered with LocalBroadcastManager, but the rejection receiver
            // is registered on the application context. OnCleared must unregister each receiver
            // from the same place it was registered.
            LocalBroadcastManager.GetInstance(Application.Context).RegisterReceiver(
                _pushNotificationReceiver,
                new IntentFilter("PushNotificationArrival"));

            Application.Context.RegisterReceiver(
                _assignmentRejectionReceiver,
                BroadcastUtil.CreateIntentFilter("SingleServerScopeService"));

            var tinyMessengerHub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();

            // The tokens are kept so that OnCleared can dispose them and end each subscription.
            _checkoutCompleteToken = tinyMessengerHub.Subscribe<CheckoutCompleteMessage>(HandleCheckoutCompleteMessage);
            _checkoutErrorToken = tinyMessengerHub.Subscribe<ErrorCheckingProjectOutMessage>(HandleCheckoutErrorMessage);
            _checkoutProgressToken = tinyMessengerHub.Subscribe<CheckoutProgressMessage>(HandleCheckoutProgressMessage);
            _closedAssignmentDismissedToken = tinyMessengerHub.Subscribe<ClosedAssignmentDismissedMessage>(HandleClosedAssignmentDismissed);
        }

        #endregion Constructors

        protected override void OnCleared()
        {
            base.OnCleared();

            LocalBroadcastManager.GetInstance(Application.Context).UnregisterReceiver(_pushNotificationReceiver);
            
            // Passed by ref so the helper can update the field itself.
            BroadcastUtil.ClearReceiver(Application.Context, ref _assignmentRejectionReceiver);

            _checkoutCompleteToken?.Dispose();
            _checkoutErrorToken?.Dispose();
            _checkoutProgressToken?.Dispose();
            _closedAssignmentDismissedToken?.Dispose();
        }

        #region Public Methods

        public void Init(NotificationModel notificationModel, Xm8EstimateOperations xm8EstimateOperations)
        {
            _notificationModel = notificationModel;
            _xm8EstimateOperations = xm8EstimateOperations;
            // Builds the first list from the local store. _notificationsList stays empty until that
            // background task finishes.
            RefreshNotificationsFromModel();
        }

        /// <summary>
        /// Runs on a worker thread, so PostValue is used instead of setting the value directly. The
        /// field is replaced with a new list rather than edited.
        /// </summary>
        public void RefreshNotificationsFromModel()
        {
            Task.Run(() =>
            {
                _notificationsList = GetNewNotificationsList();
                _notifications.PostValue(_notificationsList);
            });
        }

        public void RefreshNotificationsFromServer()
        {
            // The finally block clears the flag whether the download succeeds, fails with a
            // NetworkTaskException, which is only logged and leaves the list unchanged, or throws
            // anything else.
            _isRefreshing.PostValue(true);

            // Start download from server
            Task.Run(async () =>
            {
                try
                {
                    await this._notificationModel.DownloadRemoteNotificationsAsync();
                    this._notificationsList = this.GetNewNotificationsList();
                    this._notifications.PostValue(this._notificationsList);
                }
                catch (NetworkTaskException ex)
                {
                    Log.Info("NotificationViewModel", $"Network error downloading notifications: {ex.Message}");
                }
                finally
                {
                    _isRefreshing.PostValue(false);
                }
            });
        }

        private List<INotificationView> GetNewNotificationsList()
        {
            // Takes Unread and Read records only, so dismissed ones drop out, orders them newest
            // Created first, and adds each built row through the list utility.
            var newMasterList = new List<INotificationView>();

            _notificationModel
                .GetRecords(NotificationStatus.Unread, NotificationStatus.Read)
                .OrderByDescending(rec => rec.Created)
                .ForEach(record => _listUtility.AddNotificationToList(
                    new NotificationViewBuilder(record, _queueManager, _xm8EstimateOperations).Build(),
                    newMasterList));

            return newMasterList;
        }

        /// <summary>
        /// Example: an unread record is stored as Read, and its row is replaced by a copy with
        /// Unread false before the list is reposted. An unknown id or an already read record does
        /// nothing. If the row is missing from the working list, only the store changes.
        /// </summary>
        public void MarkNotificationAsRead(string notificationId)
        {
            var notification = _notificationModel.GetRecord(notificationId);
            if (notification != null && notification.Status == (int)NotificationStatus.Unread)
            {
                _notificationModel.ChangeNotificationStatus(notification, NotificationStatus.Read);

                // The as cast yields a null ID for rows that are not NotificationView, so those
                // never match.
                var index = _notificationsList
                    .FindIndex(arg => (arg as NotificationView)?.ID == notificationId);

                if (index >= 0)
                {
                    _notificationsList[index] = new NotificationViewBuilder(_notificationsList[index] as NotificationView)
                        .SetUnread(false)
                        .Build();

                    _notifications.PostValue(_notificationsList);
                }
            }
        }

        /// <summary>
        /// Any status other than Dismissed becomes Dismissed and the row is removed, so repeating
        /// the call with the same id does nothing.
        /// </summary>
        public void MarkNotificationAsDismissed(string notificationId)
        {
            var notification = _notificationModel.GetRecord(notificationId);
            if (notification != null && notification.Status != (int)NotificationStatus.Dismissed)
            {
                _notificationModel.ChangeNotificationStatus(notification, NotificationStatus.Dismissed);
                _listUtility.RemoveNotificationFromList(notificationId, _notificationsList);
                _notifications.PostValue(_notificationsList);
            }
        }

        /// <summary>
        /// Returns null when no record exists; otherwise it returns the deserialized message, which
        /// may be null, and a key that may also be null.
        /// </summary>
        public Tuple<IMessage, EstimateKeyPlus> GetMessageAndKeyFromNotification(string notificationId)
        {
            var notification = _notificationModel.GetRecord(notificationId);

            if (notification != null)
            {
                var message = notification.DeserializeMessage();
                var estimateKeyPlus = GetEstimateKeyPlusFromIMessage(message, notification.Instance);

                return new Tuple<IMessage, EstimateKeyPlus>(message, estimateKeyPlus);
            }

            return null;
        }

        /// <summary>
        /// Callers get null instead of a key that IsNullOrEmpty reports as empty; a null message
        /// leaves only the instance in the key.
        /// </summary>
        private EstimateKeyPlus GetEstimateKeyPlusFromIMessage(IMessage message, int instance)
        {
            var estimateKeyPlus = new EstimateKeyPlus(
                instance,
                message?.GetProfileCode(),
                message?.GetProjectName(),
                message?.GetProjectId());

            return !estimateKeyPlus.IsNullOrEmpty() ? estimateKeyPlus : null;
        }

        /// <summary>
        /// The snapshot is copied before the worker starts, so the loop does not depend on later
        /// replacements of _notificationsList. Download-assignment rows stay unread. Only the store
        /// changes here; rows and live data are untouched.
        /// </summary>
        public void MarkNewNotificationsAsRead()
        {
            var snapshot = _notificationsList.ToList();
            Task.Run(() =>
            {
                foreach (NotificationView notification in snapshot.OfType<NotificationView>().Where(v => v.Unread && !v.IsDownloadAssignmentNotification))
                {
                    _notificationModel?.ChangeNotificationStatus(notification.ID, NotificationStatus.Read);
                }
            });
        }

        /// <summary>
        /// The rebuilt list is not posted here: the fragment slides the rows out and reloads the
        /// list from the model once its last row's animation ends.
        /// </summary>
        public void DismissAllNotifications()
        {
            // The store update and the rebuild run in order on one worker thread, so the rebuilt
            // list already leaves out the records just dismissed.
            Task.Run(() =>
            {
                _notificationModel.DismissAllNotifications();
                _notificationsList = GetNewNotificationsList();
            });
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Replaces every row whose ProjectGuid matches, since several notifications can share one
        /// project. It does not post; each caller posts afterwards.
        /// </summary>
        private void SetIsProcessingByProjectGuid(string projectGuid, bool isProcessing)
        {
            for (int i = 0; i < _notificationsList.Count; i++)
            {
                if (_notificationsList[i] is NotificationView notification &&
                    notification.ProjectGuid == projectGuid)
                {
                    _notificationsList[i] = new NotificationViewBuilder(notification)
                        .SetIsProcessing(isProcessing)
                        .Build();
                }
            }
        }

        #endregion Private Methods

        #region Handle Messages

        private void HandleClosedAssignmentDismissed(ClosedAssignmentDismissedMessage message)
        {
            // The message content is used as the notification id to remove.
            _listUtility.RemoveNotificationFromList(message.Content, _notificationsList);
            _notifications.PostValue(_notificationsList);
        }

        #endregion Handle Messages

        #region Handle Checkout

        public void CheckoutProject(EstimateKeyPlus estimateKeyPlus)
        {
            ProjectDownloadHelper.AddProfileToFilterIfNecessary(
                estimateKeyPlus.ProfileCode, new ProjectFilterModel(ProjectFilterType.Local));

            ProjectDownloadHelper.EnqueueProjectDownload(estimateKeyPlus, null);

            // Rows are marked processing right away. Later rebuilds from records reach the same
            // state through the builder's queue check while the checkout stays queued.
            SetIsProcessingByProjectGuid(estimateKeyPlus.ProjectID, true);
            _notifications.PostValue(_notificationsList);
        }

        private void HandleCheckoutCompleteMessage(CheckoutCompleteMessage message)
        {
            var estimateKeyPlus = message.Content;

            // Every row of the finished project gets processing cleared and progress reset to 0.
            for (int i = 0; i < _notificationsList.Count; i++)
            {
                if (_notificationsList[i] is NotificationView notification &&
                    notification.ProjectGuid == estimateKeyPlus)
                {
                    var builder = new NotificationViewBuilder(notification)
                        .SetIsProcessing(false)
                        .SetProgress(0);

                    // After checkout, if the project now exists locally, Accept and Reject become
                    // a single Open button. Otherwise the row keeps its old buttons with
                    // processing cleared.
                    // The built message (145's) carries the project GUID; the key is made from it.
                    if (_xm8EstimateOperations.ProjectExists(_xm8EstimateOperations.GetEstKey(estimateKeyPlus)))
                    {
                        builder.SetPositiveText(RS.OPEN.ToUpper())
                               .SetNegativeText(null);
                    }

                    _notificationsList[i] = builder.Build();
                }
            }

            _notifications.PostValue(_notificationsList);
        }

        /// <summary>
        /// Only a ProjectException carries a project GUID. Any other exception is ignored: no row
        /// is reset and no error event is posted.
        /// </summary>
        private void HandleCheckoutErrorMessage(GenericTinyMessage<Exception> message)
        {
            if (message.Content is ProjectException projException)
            {
                SetIsProcessingByProjectGuid(projException.ProjectGUID, false);
                _notifications.PostValue(_notificationsList);

                _checkoutError.PostValue(projException);
            }
        }

        /// <summary>
        /// Only index and progress pairs are posted, and _notifications is not, so the screen can
        /// update progress bars by position. Example: rows 2 and 5 share the project and progress
        /// is 0.4, so the list holds (2, 0.4) and (5, 0.4).
        /// </summary>
        private void HandleCheckoutProgressMessage(CheckoutProgressMessage message)
        {
            var report = message.Content;
            var progress = message.Content.Progress;
            var notificationsToUpdate = new List<NotificationProgressPosition>();

            for (int i = 0; i < _notificationsList.Count; i++)
            {
                if (_notificationsList[i] is NotificationView notification &&
                    notification.ProjectGuid == report.ProjectID)
                {
                    _notificationsList[i] = new NotificationViewBuilder(notification)
                        .SetProgress(progress)
                        .Build();

                    notificationsToUpdate.Add(new NotificationProgressPosition(i, progress));
                }
            }

            if (notificationsToUpdate.Any())
            {
                _progressPositions.PostValue(notificationsToUpdate);
            }
        }

        #endregion

        #region Handle Non Checkout Message

        /// <summary>
        /// Only the push-arrival action is handled. An empty id or an unknown record is ignored,
        /// and the record lookup needs Init to have run.
        /// </summary>
        public void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == "PushNotificationArrival")
            {
                var notificationId = intent.GetStringExtra("PushNotificationId");
                if (!string.IsNullOrEmpty(notificationId))
                {
                    var notification = _notificationModel.GetRecord(notificationId);
                    if (notification != null)
                    {
                        _listUtility.AddNotificationToList(
                            new NotificationViewBuilder(notification, _queueManager, _xm8EstimateOperations).Build(),
                            _notificationsList);
                        _notifications.PostValue(_notificationsList);
                    }
                }
            }
        }

        #endregion Handle Non Checkout Messages

        #region Handle Assignment Rejection

        /// <summary>
        /// The server-deleting flag is set before the service starts and is reset only on the
        /// failure path. The project's rows stay processing until a result arrives.
        /// </summary>
        public void RejectAssignment(EstimateKeyPlus estimateKeyPlus, string rejectReason)
        {
            ProjectProperties.SetIsServerDeleting(estimateKeyPlus, true);

            DeleteCloudProjectService.Factory.CreateForRejectAssignment(estimateKeyPlus, rejectReason)
                                             .StartService();

            SetIsProcessingByProjectGuid(estimateKeyPlus.ProjectID, true);
            _notifications.PostValue(_notificationsList);
        }

        private void OnAssignmentRejectionComplete(Intent result)
        {
            // Only results for the RejectAssignment method are handled. A missing Success extra
            // counts as a failure.
            if (DeleteCloudProjectService.GetMethodType(result) == DeleteCloudProjectService.MethodType.RejectAssignment)
            {
                if (result.GetBooleanExtra("Success", false))
                {
                    OnAssignmentRejectionSuccess(result);
                }
                else
                {
                    OnAssignmentRejectionFail(result);
                }
            }
        }

        private void OnAssignmentRejectionSuccess(Intent result)
        {
            var estimateKeyPlus = EstimateKeyUtil.GetEstimateKey(result, "com.fendanex.jalterel.EstimateKeyUtil.EstimateKey");

            // The ids are collected into a separate list first, so removing rows below does not
            // alter the sequence being enumerated. Every row of the rejected project is dismissed
            // in the store, and the list is posted once after the loop.
            var notificationIdsForProjectId = _notificationsList
                .OfType<NotificationView>()
                .Where(notification => notification.ProjectGuid == estimateKeyPlus.ProjectID)
                .Select(notification => notification.ID)
                .ToList();

            if (notificationIdsForProjectId != null && notificationIdsForProjectId.Any())
            {
                foreach (var id in notificationIdsForProjectId)
                {
                    _notificationModel.ChangeNotificationStatus(id, NotificationStatus.Dismissed);
                    _listUtility.RemoveNotificationFromList(id, _notificationsList);
                }

                _notifications.PostValue(_notificationsList);
            }
        }

        private void OnAssignmentRejectionFail(Intent result)
        {
            var projectName = result.GetStringExtra("ProjectNameKey");
            var estimateKeyPlus = EstimateKeyUtil.GetEstimateKey(result, "com.fendanex.jalterel.EstimateKeyUtil.EstimateKey");
            var errorMessage = result.GetStringExtra("ErrorMessage");

            // When the service sent no message, a fallback naming the project is used.
            if (string.IsNullOrEmpty(errorMessage) &&
                DeleteCloudProjectService.GetMethodType(result) == DeleteCloudProjectService.MethodType.RejectAssignment)
            {
                errorMessage = RS.ERROR_UNABLE_TO_DELETE_ITEM(projectName);
            }

            // The error is posted before the rows lose their processing state, and the
            // server-deleting flag is reset last.
            _assignmentRejectionError.PostValue(errorMessage);
            SetIsProcessingByProjectGuid(estimateKeyPlus.ProjectID, false);
            _notifications.PostValue(_notificationsList);

            ProjectProperties.SetIsServerDeleting(estimateKeyPlus, false);
        }

        #endregion Handle Assignment Rejection
    }
}
