/*
 * Turns every added or updated notification record into assignment events. The constructor
 * subscribes to NotificationAddOrUpdateMessage, which NotificationModel publishes after storing a
 * record. ProcessMessage reads the ProjectMessage from the record. It publishes
 * AssignmentReassignedMessage for a new REASSIGN operation, and AssignmentClosedMessage for a new
 * CLOSE or REJ operation. ClosedAssignmentNotificationHandler in turn consumes that closed
 * message. The operation codes are also shared with NotificationExtensions.
 */
using System;
using Core.Busi;
using Core.Sys;
using Shared.Messages;
using TinyMessenger;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace Shared.Notifications
{
	public class NotificationChangesHandler : IDisposable
	{
        /// <summary>
        /// Operation codes are compared with ==, so matching is exact and case-sensitive.
        /// </summary>
        public const string OPR_CLOSE = "CLOSE";
        public const string OPR_REJ = "REJ";
        public const string OPR_REASSIGN = "REASSIGN";
		readonly ITinyMessengerHub _messengerHub;

		readonly TinyMessageSubscriptionToken _subscriptionToken;

        /// <summary>
        /// A null message gives a null key, which is then passed into the published messages
        /// unchanged.
        /// </summary>
        public static EstimateKeyPlus ProjectMessageToEstKey(ProjectMessage message)
        {
            if (message != null)
            {
                return new EstimateKeyPlus(message.InstanceId, message.ProfileCode, message.ProjectName, message.ProjectId);
            }

            return null;
        }

		void ProcessMessage(NotificationAddOrUpdateMessage notificationMessage)
		{
			// Records whose project notification or message cannot be produced end as a failure
			// result and are ignored without publishing anything.
			var projectMessageResult = ProjectNotification.Create(notificationMessage.NotificationRecord).OnSuccess(notification => notification.ProjectMessage.ToResult());

			if (projectMessageResult.IsFailure)
            {
                return;
            }

            var projectMessage = projectMessageResult.Value;

            var estimateKey = ProjectMessageToEstKey(projectMessage);

            // The two checks test different operation values, so one record publishes at most one
            // of the two messages.
            if (IsNewReassignmentNotification(projectMessage, notificationMessage.Exists))
            {
				_messengerHub.Publish(new AssignmentReassignedMessage(this, estimateKey));
			}
			
            if (IsNewClosedMessage(projectMessage, notificationMessage.Exists))
            {
                // The flag is true only for REJ. For example, a new record with Operation "REJ"
                // publishes a closed message with true, and one with "CLOSE" publishes it with
                // false.
                _messengerHub.Publish(new AssignmentClosedMessage(this, projectMessage.Operation == OPR_REJ, estimateKey));
			}
		}

        bool IsNewClosedMessage(ProjectMessage projectMessage, bool exists)
        {
            // The exists flag is true when the record was already stored before the update.
            // Re-downloads or edits of a known notification therefore never republish the event.
            return (!exists && (projectMessage.Operation == OPR_CLOSE || projectMessage.Operation == OPR_REJ));
        }

        bool IsNewReassignmentNotification(ProjectMessage projectMessage, bool exists)
        {
            return (!exists && projectMessage.Operation == OPR_REASSIGN);
        }

		public NotificationChangesHandler(ITinyMessengerHub messengerHub)
		{
			if (messengerHub == null)
			{
				// The exception is thrown without a parameter name.
				throw new ArgumentNullException();
			}

			_messengerHub = messengerHub;
			_subscriptionToken = messengerHub.Subscribe<NotificationAddOrUpdateMessage>(ProcessMessage);
		}

		public void Dispose()
		{
			// Disposing the token is the only cleanup step; the hub itself is not called here.
			_subscriptionToken?.Dispose();
		}
	}
}
