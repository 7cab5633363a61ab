/*
 * Keeps a flat notification list ordered newest first, grouped under day headers. Each header is
 * dated at the last millisecond of its day, so it sorts above every notification from that day.
 * Adding a notification finds the first entry older than it, and inserts a header first if no
 * header for that day was passed on the way. Removing a notification also removes its header when
 * the header would otherwise have no notifications under it.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Shared.Res;

namespace EldeRex.Notifications
{
    public class NotificationListUtility
    {
        /// <summary>
        /// Gives the full month name, a two-digit day and a four-digit year, used for any day other
        /// than today or yesterday.
        /// </summary>
        private const string DateHeaderFormat = "MMMM dd, yyyy";
        /// <summary>
        /// Subtracting 24 hours from now lands on yesterday's date, which is used to pick the
        /// Yesterday title.
        /// </summary>
        private const double Past24Hours = -24;
        /// <summary>
        /// Only entries whose ViewType equals this value are treated as day headers when looking
        /// for an existing header.
        /// </summary>
        private const int HeaderViewType = 0;

        public void AddNotificationToList(NotificationView notification, List<INotificationView> views)
        {
            // The position is found before any header is added, so when a header is needed it
            // takes this slot and the notification moves one place down.
            var position = GetNotificationInsertPosition(notification.ReceivedDate, out var needsNewHeader, views);

            if (needsNewHeader)
            {
                AddHeaderToList(notification.ReceivedDate, position, views);
                position++;
            }

            // Inserting at Count would also work for List, but the code appends when the position
            // is at or past the end.
            if (position < views.Count)
            {
                views.Insert(position, notification);
            }
            else
            {
                views.Add(notification);
            }
        }

        private int GetNotificationInsertPosition(XWDateTime newDate, out bool needsNewHeader, List<INotificationView> views)
        {
            // A header is assumed to be needed until the scan passes a header for the same day,
            // and the default position is the end of the list.
            needsNewHeader = true;
            var result = views.Count;

            for (var position = 0; position < views.Count; position++)
            {
                var item = views[position];
                // The scan stops at the first entry older than the new date, so only headers above
                // that point can clear needsNewHeader. For example, with [header for day D,
                // notification at 10:00 on D] and a new notification at 12:00 on D, the header
                // clears the flag, its 23:59:59.999 time is not older, and the 10:00 entry gives
                // position 1.
                if (item == null || !ShouldInsertViewAbove(item, newDate, ref needsNewHeader))
                {
                    continue;
                }

                result = position;
                break;
            }

            return result;
        }

        private bool ShouldInsertViewAbove(INotificationView view, XWDateTime newDate, ref bool needsNewHeader)
        {
            if (view.ViewType == HeaderViewType && view.ReceivedDate.Date == newDate.Date)
            {
                needsNewHeader = false;
            }

            // A header from a previous day is older than a notification from a later day, so a
            // notification for a new day is placed above it. With needsNewHeader still true, it
            // gets its own header at that spot.
            return view.ReceivedDate < newDate;
        }

        private void AddHeaderToList(XWDateTime newDate, int headerPosition, List<INotificationView> views)
        {
            // Giving the header the end-of-day time keeps it above every notification of that day
            // in later insert scans.
            var headerView = new HeaderView(GetEndOfDay(newDate), GetHeaderTitle(newDate));

            if (headerPosition < views.Count)
            {
                views.Insert(headerPosition, headerView);
            }
            else
            {
                views.Add(headerView);
            }
        }

        /// <summary>
        /// The time is set to 23:59:59.999 of the notification's calendar day.
        /// </summary>
        private XWDateTime GetEndOfDay(XWDateTime date) =>
            new XWDateTime(new System.DateTime(date.Year, date.Month, date.Day, 23, 59, 59, 999), SaveFormat.DateTime);

        private string GetHeaderTitle(XWDateTime date)
        {
            if (date.Date == System.DateTime.Now.Date)
            {
                return RS.TODAY;
            }

            if (date.Date == System.DateTime.Now.AddHours(Past24Hours).Date)
            {
                return RS.YESTERDAY;
            }

            return date.DateTime.ToString(DateHeaderFormat);
        }

        public void RemoveNotificationFromList(string notificationId, List<INotificationView> views)
        {
            // Only NotificationView entries can match, because headers cast to null and their ID
            // comparison fails.
            var notificationPosition = views.FindIndex(x => (x as NotificationView)?.ID == notificationId);

            if (notificationPosition < 0)
            {
                return;
            }

            // The header position is worked out on the list before removal. It lies above the
            // notification, so removing the notification does not shift the header's index.
            var headerPositionToRemove = GetHeaderPositionToRemove(notificationPosition, views);
            views.RemoveAt(notificationPosition);

            if (headerPositionToRemove >= 0 && headerPositionToRemove < views.Count)
            {
                views.RemoveAt(headerPositionToRemove);
            }
        }

        /// <summary>
        /// Returns the index of the header above the notification when that header would be left
        /// with no notifications, otherwise -1. The notification at index 0 has no header above it,
        /// so it gives -1.
        /// </summary>
        private int GetHeaderPositionToRemove(int notificationPosition, List<INotificationView> views)
        {
            if (notificationPosition <= 0 || notificationPosition > views.Count)
            {
                return -1;
            }

            if (views[notificationPosition-1] is HeaderView)
            {
                // When the notification is last in the list there is no next entry, and its header
                // would be left empty. For example, [header, notification] gives 0.
                var nextView = notificationPosition < views.Count - 1 ? views[notificationPosition + 1] : null;
                // A following header means the notification was the only one in its day group, so
                // the header above it is removed too.
                if (nextView == null || nextView is HeaderView)
                {
                    return notificationPosition - 1;
                }
            }

            return -1;
        }
    }
}
