/*
 * Assembles NotificationView rows in one of two ways: it copies an existing view so that single
 * fields can be changed through the chainable setters, or it derives every field from a stored
 * NotificationRecord. The record path deserializes the message. For a project message it also
 * checks the global queue for a pending checkout and asks Xm8EstimateOperations whether the
 * project exists locally, and that answer decides the button labels. Build copies the current
 * fields into a new view and leaves the builder as it is, so one builder can produce several
 * views.
 */
using System.Linq;
using Core.Sys;
using Core.Interface.ITables;
using Shared;
using Shared.Notifications;
using Shared.Res;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.Xm8Operations;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace EldeRex.Notifications
{
    public class NotificationViewBuilder
    {
        private string _id;
        private string _title;
        private string _details;
        private string _sender;
        private string _positiveText;
        private string _negativeText;
        private string _projectGuid;

        private XWDateTime _receivedDate;

        private bool _unread;
        private bool _isProcessing;
        private bool _isDownloadAssignmentNotification;

        private float _progress;

        /// <summary>
        /// Copies all twelve fields, so a caller can change one value through a setter and Build
        /// yields an otherwise identical view.
        /// </summary>
        public NotificationViewBuilder(NotificationView notification)
        {
            _id = notification.ID;
            _title = notification.Title;
            _details = notification.Details;
            _sender = notification.Sender;
            _positiveText = notification.PositiveText;
            _negativeText = notification.NegativeText;
            _projectGuid = notification.ProjectGuid;

            _receivedDate = notification.ReceivedDate;

            _unread = notification.Unread;
            _isProcessing = notification.IsProcessing;
            _progress = notification.Progress;
            _isDownloadAssignmentNotification = notification.IsDownloadAssignmentNotification;
        }

        /// <summary>
        /// Fields not set here keep their defaults: null text, false flags and progress 0. _unread
        /// must be set before SetButtonText runs, because that method reads it.
        /// </summary>
        public NotificationViewBuilder(NotificationRecord record, IQueueManager<IGlobalQueueTask> queueManager, Xm8EstimateOperations xm8EstimateOperations)
        {
            _id = record.ID;
            _receivedDate = record.Created;

            _title = record.Subject;
            _sender = record.From;
            // Status is stored as an int; only the Unread value gives true, so Read, Dismissed or
            // any other value gives false.
            _unread = record.Status == (int)NotificationStatus.Unread;

            var message = record.DeserializeMessage();
            // The message may be null. The ?. leaves _details null, and the URL check below then
            // sees an empty URL.
            _details = message?.Summary;

            // Add url button if the notification as a url
            if (string.IsNullOrEmpty(message?.GetUrl()) == false)
            {
                // For a project message, SetButtonText may overwrite this label later.
                _positiveText = RS.OPEN_LINK;
            }

            if (message is ProjectMessage projectMessage)
            {
                _projectGuid = projectMessage.ProjectId;
                // The same key serves both the checkout queue lookup and the local existence
                // check.
                var estimateKey = GetEstimateKey(projectMessage);

                _isProcessing = IsCheckingOutProject(estimateKey, queueManager);
                // Closed or cancelled assignments never count as download assignments. A project message has
                // smart object type 0 (the claim: Core.Sys's Assignment).
                _isDownloadAssignmentNotification =
                    projectMessage.SmartObjectType == (int)Core.Sys.SmartObjectTypeEnum.Assignment &&
                    !projectMessage.IsClosedOrCanceledAssignmentMessage();

                SetButtonText(estimateKey, projectMessage, xm8EstimateOperations);
            }
        }

        #region Private Methods

        private bool IsCheckingOutProject(EstimatePrimaryKey estimateKey, IQueueManager<IGlobalQueueTask> queueManager)
        {
            // Matches checkout tasks whose identifier equals this project's queue identifier; any
            // match means a download is pending, so the row shows as processing.
            var checkoutProjectQueueItems = queueManager.QueuedItemsSnapshot
                .Where(item => item.Type == GlobalQueueTaskType.CheckoutProject &&
                               item.Identifier == estimateKey.ToQueueIdentifier());

            if (checkoutProjectQueueItems == null)
            {
                return false;
            }

            return checkoutProjectQueueItems.Any();
        }

        private void SetButtonText(EstimatePrimaryKey estimateKey, ProjectMessage projectMessage, Xm8EstimateOperations xm8EstimateOperations)
        {
            // A closed or cancelled assignment keeps whatever labels were set before, either the
            // open-link label or null.
            if (projectMessage.IsClosedOrCanceledAssignmentMessage())
            {
                return;
            }

            // Example: if the project is already local, the row shows OPEN with no negative
            // button. If it is not local, is an assignment and is unread, the row shows ACCEPT and
            // REJECT. If it is not local and already read, no project buttons are set and any
            // open-link label stays.
            if (xm8EstimateOperations.ProjectExists(estimateKey))
            {
                _positiveText = RS.OPEN.ToUpper();
                _negativeText = null;
            }
            else if (projectMessage.SmartObjectType == (int)Core.Sys.SmartObjectTypeEnum.Assignment && _unread)
            {
                _positiveText = RS.ACCEPT.ToUpper();
                _negativeText = RS.REJECT.ToUpper();
            }
        }

        private EstimatePrimaryKey GetEstimateKey(ProjectMessage projectMessage)
        {
            return new EstimatePrimaryKey(projectMessage.ProjectId, projectMessage.InstanceId);
        }

        #endregion Private Methods

        #region Setters

        /// <summary>
        /// Each setter returns this so calls chain, e.g. new
        /// NotificationViewBuilder(view).SetIsProcessing(false).SetProgress(0).Build().
        /// </summary>
        public NotificationViewBuilder SetIsProcessing(bool isProcessing)
        {
            _isProcessing = isProcessing;
            return this;
        }

        public NotificationViewBuilder SetProgress(float progress)
        {
            _progress = progress;
            return this;
        }

        public NotificationViewBuilder SetPositiveText(string positiveText)
        {
            _positiveText = positiveText;
            return this;
        }

        public NotificationViewBuilder SetNegativeText(string negativeText)
        {
            _negativeText = negativeText;
            return this;
        }

        public NotificationViewBuilder SetUnread(bool unread)
        {
            _unread = unread;
            return this;
        }

        #endregion Setters

        public NotificationView Build()
        {
            return new NotificationView(
                _id,
                _receivedDate,
                _title,
                _details,
                _sender,
                _positiveText,
                _negativeText,
                _isProcessing,
                _progress,
                _unread,
                _projectGuid,
                _isDownloadAssignmentNotification);
        }
    } // end of class
}
