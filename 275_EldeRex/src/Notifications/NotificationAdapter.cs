/*
 * Feeds header and notification rows to a RecyclerView. SetItems diffs the old list against the
 * new one before replacing it, then sends only the changes to the view. A bind with a float
 * payload updates just a row's progress and skips the full rebind.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Util;
using Android.Support.V7.Widget;
using Android.Views;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Notifications
{
    public class NotificationAdapter : RecyclerView.Adapter
    {
        internal const int HeaderType = 0;
        internal const int NotificationType = 1;

        private readonly List<INotificationView> _masterList;
        private NotificationViewHolder.INotificationClickListener _listener;

        public override int ItemCount => _masterList.Count;

        public NotificationAdapter(NotificationViewHolder.INotificationClickListener listener)
        {
            _listener = listener;
            _masterList = new List<INotificationView>();
        }

        public void SetItems(List<INotificationView> items)
        {
            // The diff must run before the list is cleared because it reads the old contents; a
            // null list is treated as empty.
            DiffUtil.DiffResult result = DiffUtil.CalculateDiff(
                new ListDiffUtil<INotificationView>(_masterList, items ?? new List<INotificationView>()));
            _masterList.Clear();
            if (items != null && items.Count > 0)
            {
                _masterList.AddRange(items);
            }

            // Dispatched after the list is replaced, so the resulting notify calls see the new
            // item count.
            result.DispatchUpdatesTo(this);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is INotificationViewHolder notificationViewHolder)
            {
                notificationViewHolder.Bind(_masterList[position]);
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position, IList<Java.Lang.Object> payloads)
        {
            // Only the first payload is checked; anything other than a float on a notification row
            // falls through to the base method, which does a full bind.
            if (payloads != null && payloads.Count > 0 && payloads[0] is Java.Lang.Float value)
            {
                if (holder is NotificationViewHolder viewHolder)
                {
                    float progress = Convert.ToSingle(value);
                    viewHolder.BindProgress(progress);
                    return;
                }
            }

            base.OnBindViewHolder(holder, position, payloads);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Every view type other than HeaderType gets the notification layout and holder.
            bool isHeader = viewType == HeaderType;
            View itemView = LayoutInflater.FromContext(parent.Context).Inflate(isHeader ? Resource.Layout.item_header : Resource.Layout.item_notification, parent, false);

            if (isHeader)
            {
                return new HeaderViewHolder(itemView);
            }

            return new NotificationViewHolder(itemView, _listener);
        }

        public override int GetItemViewType(int position)
        {
            return _masterList[position].ViewType;
        }
    }
}
