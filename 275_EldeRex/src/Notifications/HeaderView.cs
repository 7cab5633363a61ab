/*
 * Describes a date header row in the notifications list. Two headers are equal when their titles
 * match and their dates fall on the same calendar day, with the time of day ignored.
 */
using Core.Sys;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Notifications
{
    public class HeaderView : INotificationView, ListDiffUtil<INotificationView>.IListDiffUtilItem
    {
        public XWDateTime ReceivedDate { get; }
        public string Title { get; }

        public int ViewType => NotificationAdapter.HeaderType;

        public HeaderView(XWDateTime date, string title)
        {
            ReceivedDate = date;
            Title = title;
        }

        public bool Equals(INotificationView obj)
        {
            if (obj is HeaderView headerView)
            {
                return ReceivedDate.Date == headerView.ReceivedDate.Date &&
                        Title == headerView.Title;
            }

            return false;
        }

        /// <summary>
        /// The title is the diff identity, so two headers with the same title are treated as the
        /// same item.
        /// </summary>
        public string GetItemId()
        {
            return Title;
        }
    }
}
