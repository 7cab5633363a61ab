/*
 * Binds a header row by writing the header's title into the row's view and making it visible.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace EldeRex.Notifications
{
    public class HeaderViewHolder : RecyclerView.ViewHolder, INotificationViewHolder
    {
        private TextView _headerText;

        public HeaderViewHolder(View view) : base(view)
        {
            // The header layout's root must be a TextView; otherwise this is null and Bind throws.
            _headerText = view as TextView;
        }

        public void Bind(INotificationView notificationView)
        {
            if (notificationView is HeaderView headerView)
            {
                _headerText.Text = headerView.Title;
                _headerText.Visibility = ViewStates.Visible;
            }
        }
    }
}
