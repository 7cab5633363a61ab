/*
 * Turns stored notification records into NotificationItem view objects: the body is decoded by the
 * supplied deserializer, the action list and main action come from the actions factory, and the
 * date and status are normalized. The dismiss and action callbacks go to each item unchanged, and
 * the history flag is copied as given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Notifications;

namespace Ixrerio.MP.ControlCenter.Presenter
{
    public class NotificationPresenterConverter
    {
        public NotificationPresenterConverter(Func<string, IMessage> deserializeNotificationBody,
            IActionsFactory notificationActionsFactory)
        {
            DeserializeNotificationBody = deserializeNotificationBody;
            NotificationActionsFactory = notificationActionsFactory;
        }

        public IActionsFactory NotificationActionsFactory { get; }
        private Func<string, IMessage> DeserializeNotificationBody { get; }

        /// <summary>
        /// Converts in list order; an empty list gives an empty list.
        /// </summary>
        public List<NotificationItem> ConvertToNotificationItemList(List<NotificationRecord> notificationList, 
            Action<NotificationItem> dismissAction = null, 
            Action<NotificationItem> actionAction = null, 
            bool isHistory = false)
        {
            return notificationList.Select(item => 
                ConvertToNotificationItem(item, dismissAction, actionAction, isHistory)).ToList();
        }

        /// <summary>
        /// The action callback goes to the factory for every action, while the dismiss callback
        /// goes straight into the item.
        /// </summary>
        public NotificationItem ConvertToNotificationItem(NotificationRecord item, Action<NotificationItem> onDismissed, Action<NotificationItem> onActioned, bool isHistory)
        {
            var message = DeserializeNotificationBody(item.Body);
            var actions = NotificationActionsFactory.MakeActions(item, onActioned);
            var mainAction = NotificationActionsFactory.MakeMainAction(item, onActioned);

            return new NotificationItem(
                item.Local,
                item.ID,
                message,
                GetNotificationDateTime(item),
                onDismissed,
                mainAction,
                actions,
                GetNotificationStatus(item),
                isHistory);
        }

        private static DateTime GetNotificationDateTime(NotificationRecord item)
        {
            // A missing or unparsable Created value falls back to the current time; parsing
            // follows the current culture.
            return item.Created != null && DateTime.TryParse((string)item.Created, out DateTime result) ? result : DateTime.Now;
        }

        private static NotificationStatus GetNotificationStatus(NotificationRecord item)
        {
            // Any status other than these three is shown as New.
            switch ((NotificationStatus)item.Status)
            {
                case NotificationStatus.New:
                    return NotificationStatus.New;
                case NotificationStatus.NotActionable:
                    return NotificationStatus.NotActionable;
                case NotificationStatus.Dismissed:
                    return NotificationStatus.Dismissed;
                default:
                    return NotificationStatus.New;
            }
        }
    }
}
