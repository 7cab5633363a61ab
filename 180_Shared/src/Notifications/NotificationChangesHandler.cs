/*
 * Listens on the messenger hub for notification add-or-update messages and turns newly stored
 * project notifications into assignment events. The constructor subscribes ProcessMessage, which
 * parses each record as a project notification and drops anything that isn't one. For a record
 * that did not exist before, REASSIGN publishes a reassigned message and CLOSE or REJ publishes a
 * closed message. Dispose ends the subscription.
 */
using System;
using Shared.Messages;
using TinyMessenger;
using Ixrerio.Data.NetworkingModels;
using Core.Sys;

namespace Shared.Notifications
{
    /// <summary>
    /// Handles changes to notifications.
    /// </summary>
    public class NotificationChangesHandler : IDisposable
    {
        private readonly ITinyMessengerHub _messengerHub;
        private readonly TinyMessageSubscriptionToken _subscriptionToken;

        private void ProcessMessage(NotificationAddOrUpdateMessage notificationMessage)
        {
            // Fails unless the record is a Sketch-type project notification, so only project
            // messages go further.
            Result<ProjectMessage> projectMessageResult = ProjectNotification.Create(notificationMessage.NotificationRecord)
                .OnSuccess(notification => notification.ProjectMessage.ToResult());

            if (projectMessageResult.IsFailure)
            {
                return;
            }

            ProjectMessage notificationProjectMsg = projectMessageResult.Value;

            // Updates to existing records (Exists true) are ignored, so each reassignment is
            // announced only when first stored.
            if (IsNewReassignmentNotification(notificationProjectMsg, notificationMessage.Exists))
            {
                //Notify about a new reassign notification
                _messengerHub.Publish(
                    new AssignmentReassignedMessage(
                        this,
                        notificationProjectMsg.ProjectName,
                        notificationProjectMsg.ProfileCode,
                        notificationProjectMsg.ProjectId,
                        notificationMessage.NotificationRecord.Instance));
            }

            // Both checks run, but one Operation value can match at most one of them.
            if (IsNewClosedMessage(notificationProjectMsg, notificationMessage.Exists))
            {
                //Notify about a new close/reject notification
                _messengerHub.Publish(new AssignmentClosedMessage(this, notificationProjectMsg.ProjectName, notificationProjectMsg.ProfileCode));
            }
        }

        private bool IsNewClosedMessage(ProjectMessage projectMessage, bool exists)
        {
            return !exists &&
                (projectMessage.Operation == "CLOSE" || projectMessage.Operation == "REJ");
        }

        private bool IsNewReassignmentNotification(ProjectMessage projectMessage, bool exists)
        {
            return !exists && projectMessage.Operation == "REASSIGN";
        }

        public NotificationChangesHandler(ITinyMessengerHub messengerHub)
        {
            if (messengerHub == null)
            {
                throw new ArgumentNullException();
            }

            _messengerHub = messengerHub; 
            // The token is kept so Dispose can unsubscribe; until then the hub calls
            // ProcessMessage for every published add-or-update message.
            _subscriptionToken = messengerHub.Subscribe<NotificationAddOrUpdateMessage>(ProcessMessage);
        }

        public void Dispose()
        {
            _subscriptionToken?.Dispose();
        }
    }
}
