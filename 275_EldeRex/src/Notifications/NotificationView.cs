/*
 * Holds one notification as an immutable list row: display text, button labels, read and progress
 * state, project id and a download-assignment flag. Equals compares every field's value, while
 * GetItemId supplies only ID, so ListDiffUtil can tell which row an item is apart from whether its
 * content changed. A row is changed by building a new instance, since every property is get-only.
 */
using System;
using Core.Sys;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Notifications
{
    public class NotificationView : INotificationView, ListDiffUtil<INotificationView>.IListDiffUtilItem, IEquatable<INotificationView>
    {
        public string ID { get; }
        public XWDateTime ReceivedDate { get; }
        public string Title { get; }
        public string Details { get; }
        public string Sender { get; }
        public string PositiveText { get; }
        public string NegativeText { get; }
        public bool IsProcessing { get; }
        public float Progress { get; }
        public bool Unread { get; }
        public string ProjectGuid { get; }
        /// <summary>
        /// Not stored per instance; every row reports NotificationAdapter.NotificationType as its
        /// view type.
        /// </summary>
        public int ViewType => NotificationAdapter.NotificationType;
        public bool IsDownloadAssignmentNotification { get; }

        public NotificationView(
            string id,
            XWDateTime receivedDate,
            string title,
            string details,
            string sender,
            string positiveText,
            string negativeText,
            bool isProcessing,
            float progress,
            bool unread,
            string projectGuid,
            bool isDownloadAssignmentNotification)
        {
            ID = id;
            ReceivedDate = receivedDate;
            Title = title;
            Details = details;
            Sender = sender;
            PositiveText = positiveText;
            NegativeText = negativeText;
            IsProcessing = isProcessing;
            Progress = progress;
            Unread = unread;
            ProjectGuid = projectGuid;
            IsDownloadAssignmentNotification = isDownloadAssignmentNotification;
        }

        #region IEquatable

        /// <summary>
        /// Returns false for any INotificationView that is not a NotificationView, even if the IDs
        /// match. ReceivedDate is compared through its DateTime value rather than XWDateTime
        /// equality. Progress uses float ==, so 0.5f and 0.5000001f count as different content.
        /// </summary>
        public bool Equals(INotificationView obj)
        {
            if (obj is NotificationView notification)
            {
                return ID == notification.ID &&
                       ReceivedDate.DateTime == notification.ReceivedDate.DateTime &&
                       Title == notification.Title &&
                       Details == notification.Details &&
                       Sender == notification.Sender &&
                       PositiveText == notification.PositiveText &&
                       NegativeText == notification.NegativeText &&
                       IsProcessing == notification.IsProcessing &&
                       Progress == notification.Progress &&
                       Unread == notification.Unread &&
                       ProjectGuid == notification.ProjectGuid &&
                       IsDownloadAssignmentNotification == notification.IsDownloadAssignmentNotification;
            }

            return false;
        }

        #endregion IEquatable

        #region ListDiffUtilItem

        /// <summary>
        /// Row identity for diffing is ID alone, so a row rebuilt with new progress or read state
        /// keeps the same item id while Equals reports it changed.
        /// </summary>
        public string GetItemId() => ID;

        #endregion ListDiffUtilItem
    }
}
