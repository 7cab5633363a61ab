/*
 * Binds one notification row in a RecyclerView and forwards its taps to a listener with the
 * notification ID and the adapter position. Bind fills the text, sets bold text for unread items,
 * chooses which action buttons show, and shows progress while the notification is processing.
 * BindProgress updates only the progress bar, for refreshes while processing. The same holder
 * serves as the click listener for the container and for both action buttons, and OnClick tells
 * them apart by the view that was tapped.
 */
using System;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace EldeRex.Notifications
{
    public class NotificationViewHolder : RecyclerView.ViewHolder, INotificationViewHolder, View.IOnClickListener
    {
        /// <summary>
        /// Set in Bind and read when a tap or swipe needs to identify the notification.
        /// </summary>
        public string NotificationId { get; private set; }
        /// <summary>
        /// Exposed so the swipe callback can move and fade this container, separately from the rest
        /// of the row.
        /// </summary>
        public View NotificationContainer { get; }

        private View _swipeBackground;
        private TextView _senderText;
        private TextView _timeText;
        private TextView _titleText;
        private TextView _detailsText;
        private TextView _positiveActionText;
        private TextView _negativeActionText;
        private ProgressBar _notificationProgress;
        private Core.Sys.XWDateTime _created;
        private INotificationClickListener _listener;

        public NotificationViewHolder(View view, INotificationClickListener listener) : base(view)
        {
            _listener = listener;
            _senderText = view.FindViewById<TextView>(Resource.Id.sender);
            _timeText = view.FindViewById<TextView>(Resource.Id.time);
            _titleText = view.FindViewById<TextView>(Resource.Id.title);
            _detailsText = view.FindViewById<TextView>(Resource.Id.details);
            NotificationContainer = view.FindViewById<View>(Resource.Id.notification_container);
            _swipeBackground = view.FindViewById<View>(Resource.Id.background_view);
            _positiveActionText = view.FindViewById<TextView>(Resource.Id.positive_button);
            _negativeActionText = view.FindViewById<TextView>(Resource.Id.negative_button);
            _notificationProgress = view.FindViewById<ProgressBar>(Resource.Id.notification_progress);

            // The holder registers itself once here, and OnClick separates the buttons by view
            // identity.
            _positiveActionText.SetOnClickListener(this);
            _negativeActionText.SetOnClickListener(this);
        }

        public void Bind(INotificationView view)
        {
            // Header rows and any other view types are ignored, leaving the holder's previous
            // content unchanged.
            if (!(view is NotificationView notification))
            {
                return;
            }

            _created = notification.ReceivedDate;
            // The received time is converted to local time and shown as a short time only, because
            // the day comes from the group header.
            _timeText.Text = notification.ReceivedDate.DateTime.ToLocalTime().ToShortTimeString();
            _senderText.Text = notification.Sender;
            _titleText.Text = notification.Title;
            _detailsText.Text = notification.Details;
            NotificationId = notification.ID;
            // Made visible again in case a swipe or an earlier binding changed it, since holders
            // are recycled.
            NotificationContainer.Visibility = ViewStates.Visible;

            BindUnreadState(notification);
            BindActions(notification);
            BindProcessingState(notification);
        }

        private void BindUnreadState(NotificationView notification)
        {
            // Title and details are bold while the notification is unread and normal once it is
            // read.
            var typefaceStyle = notification.Unread ? TypefaceStyle.Bold : TypefaceStyle.Normal;
            _titleText.SetTypeface(null, typefaceStyle);
            _detailsText.SetTypeface(null, typefaceStyle);
        }

        private void BindActions(NotificationView notification)
        {
            // A button is shown only when it has text and nothing is processing. Its text is still
            // assigned when hidden.
            _positiveActionText.Visibility = notification.PositiveText != null && !notification.IsProcessing ? ViewStates.Visible : ViewStates.Gone;
            _positiveActionText.Text = notification.PositiveText;
            _negativeActionText.Visibility = notification.NegativeText != null && !notification.IsProcessing ? ViewStates.Visible : ViewStates.Gone;
            _negativeActionText.Text = notification.NegativeText;

            // Tapping the whole row counts as the positive action only when that is the sole
            // action available and nothing is processing. Otherwise the listener is cleared with
            // null, so a recycled holder does not keep an earlier binding's click.
            var onlyPositiveAllowed = !notification.IsProcessing && notification.PositiveText != null && notification.NegativeText == null;
            NotificationContainer.SetOnClickListener(onlyPositiveAllowed ? this : null);
        }

        private void BindProcessingState(NotificationView notification)
        {
            _notificationProgress.Visibility = notification.IsProcessing ? ViewStates.Visible : ViewStates.Gone;
            // Progress is scaled by 100 and truncated, so 0.425 becomes 42.
            _notificationProgress.Progress = (int)(notification.Progress * 100);
            // A progress of zero switches the bar to indeterminate, showing activity before any
            // real progress arrives.
            _notificationProgress.Indeterminate = FloatIsCloseToZero(notification.Progress);
        }

        /// <summary>
        /// Updates only the bar, so a progress change does not rebind the text or buttons.
        /// </summary>
        public void BindProgress(float progress)
        {
            _notificationProgress.Progress = (int)(progress * 100);
            _notificationProgress.Indeterminate = FloatIsCloseToZero(progress);
        }

        private bool FloatIsCloseToZero(float value) => Math.Abs(0 - value) < float.Epsilon;

        public void OnClick(View v)
        {
            if (v == NotificationContainer)
            {
                // A container tap is reported as the positive action, matching the rule in
                // BindActions that wires the container only when the positive action is the only
                // one.
                _listener?.OnPositiveActionClicked(NotificationId, AdapterPosition);
            }
            else if (v == _positiveActionText)
            {
                _listener?.OnPositiveActionClicked(NotificationId, AdapterPosition);
            }
            else if (v == _negativeActionText)
            {
                _listener?.OnNegativeActionClicked(NotificationId, AdapterPosition);
            }
        }

        /// <summary>
        /// Receives the notification ID together with the holder's adapter position at the moment
        /// of the tap.
        /// </summary>
        public interface INotificationClickListener
        {
            void OnPositiveActionClicked(string notificationId, int position);
            void OnNegativeActionClicked(string notificationId, int position);
        }
    }
}
