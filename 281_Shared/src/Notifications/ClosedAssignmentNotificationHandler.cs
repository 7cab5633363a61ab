/*
 * Handles the closing of an assignment by clearing the matching project notification that is still
 * waiting in the notification list. The constructor subscribes to AssignmentClosedMessage on the
 * supplied hub. Each message triggers a query for New-and-unregistered or Unread records, newest
 * first. The first record whose body is a non-closing ProjectMessage for the same project is
 * marked Cleared, and ClosedAssignmentDismissedMessage is published with its ID. Dispose ends the
 * subscription.
 */
using System;
using System.Linq;
using Core.Interface.ITables;
using Shared.Messages;
using TinyMessenger;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace Shared.Notifications {
    public class ClosedAssignmentNotificationHandler : IDisposable
    {
        IXm8State _xm8State;
        ITinyMessengerHub _messengerHub;

        TinyMessageSubscriptionToken _assignmentClosedToken;

        public ClosedAssignmentNotificationHandler(IXm8State xm8State, ITinyMessengerHub messengerHub)
        {
            _xm8State = xm8State;
            _messengerHub = messengerHub;

            _assignmentClosedToken = _messengerHub.Subscribe<AssignmentClosedMessage>(HandleAssignmentClosedMessage);
        }

        void HandleAssignmentClosedMessage(AssignmentClosedMessage message)
        {
            // This model gets no hub argument, so it resolves its own hub from the IoC container.
            var notificationModel = new NotificationModel(_xm8State, new NotificationQueueHandler());
            var records = notificationModel.GetRecords(NotificationStatus.NewAndUnregistered, NotificationStatus.Unread);

            // Records arrive ordered by Created descending, so this picks the most recent match,
            // and at most one record is cleared per closed message.
            var notificationRecord = records.FirstOrDefault(n =>
            {
                    var projectMessage = n.DeserializeMessage() as ProjectMessage;
                    // Records that are themselves close, reject or reassign estimate messages are
                    // skipped. This keeps the closing notification in the list while the earlier
                    // project notification is dismissed.
                    return projectMessage != null && projectMessage.ProjectId == message.Content.ProjectID && !projectMessage.IsClosedOrCanceledAssignmentMessage();
                });

            if (notificationRecord != null)
            {
                notificationModel.ChangeNotificationStatus(notificationRecord, NotificationStatus.Cleared);
                _messengerHub.Publish(new ClosedAssignmentDismissedMessage(this, notificationRecord.ID));
            }
        }

        public void Dispose()
        {
            _messengerHub.Unsubscribe<AssignmentClosedMessage>(_assignmentClosedToken);
            _assignmentClosedToken.Dispose();
            _assignmentClosedToken = null;
        }
    }
}
