/*
 * Helpers for reading the message stored in a notification record's Body and classifying it.
 * DeserializeMessage rebuilds the polymorphic IMessage from JSON.
 * IsClosedOrCanceledAssignmentMessage then reports whether that message closes, rejects or
 * reassigns an estimate.
 */
using System;
using System.Linq;
using Core.Interface.ITables;
using Newtonsoft.Json;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Notifications
{
    public static class NotificationExtensions
    {
        public static IMessage DeserializeMessage(this NotificationRecord notificationRecord)
        {
            try
            {
                // Body holds the JSON that NotificationModel writes from the whole notification
                // message. MessageJsonConverter picks the concrete IMessage type.
                return JsonConvert.DeserializeObject<IMessage>(notificationRecord.Body, new MessageJsonConverter());
            }
            catch
            {
                return null;
            }
        }

        public static bool IsClosedOrCanceledAssignmentMessage(this IMessage message)
        {
            if (message is ProjectMessage projectMessage)
            {
                string[] closedOrCanceledAssignmentOperations = { NotificationChangesHandler.OPR_CLOSE, NotificationChangesHandler.OPR_REJ, NotificationChangesHandler.OPR_REASSIGN };

                // Both conditions must hold. A ProjectMessage for another object type returns
                // false even with Operation "CLOSE", and so does any non-ProjectMessage or null
                // message.
                return ((SmartObjectTypeEnum)projectMessage.SmartObjectType == SmartObjectTypeEnum.Estimate
                        && closedOrCanceledAssignmentOperations.Contains(projectMessage.Operation));
            }

            return false;
        }
    }
}
