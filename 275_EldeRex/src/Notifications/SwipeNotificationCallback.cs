/*
 * Lets the user dismiss a notification row by swiping it left or right, while header rows and
 * drag-and-drop stay disabled. During a swipe only the holder's notification container slides and
 * fades, so whatever lies behind it in the row stays in place. When the swipe finishes, the
 * dismissed notification's ID is passed to the dismissal listener, which is responsible for
 * updating the list.
 */
using System;
using Android.Graphics;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;

namespace EldeRex.Notifications
{
    public class SwipeNotificationCallback : ItemTouchHelper.Callback
    {
        private readonly RecyclerView.Adapter _adapter;
        private IOnNotificationDismissedListener _notificationDismissedListener;
        private CoordinatorLayout _coordinatorLayout;

        public override bool IsItemViewSwipeEnabled => true;

        /// <summary>
        /// Long-press dragging is turned off, and OnMove refuses moves, so rows cannot be
        /// reordered.
        /// </summary>
        public override bool IsLongPressDragEnabled => false;

        public SwipeNotificationCallback(CoordinatorLayout coordinatorLayout,
            RecyclerView.Adapter adapter,
            IOnNotificationDismissedListener notificationDismissedListener)
        {
            _coordinatorLayout = coordinatorLayout;
            _notificationDismissedListener = notificationDismissedListener;
            _adapter = adapter;
        }

        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            // Only notification rows can be swiped, and only horizontally.
            if (viewHolder is NotificationViewHolder)
            {
                const int swipeFlags = ItemTouchHelper.Left | ItemTouchHelper.Right;
                return ItemTouchHelper.Callback.MakeMovementFlags(0, swipeFlags);
            }
            else
            {
                // Headers and any other holders get no movement flags, so ItemTouchHelper never
                // starts a swipe on them.
                return ItemTouchHelper.Callback.MakeMovementFlags(0, 0);
            }
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            return false;
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            if (!(viewHolder is NotificationViewHolder notificationHolder))
            {
                return;
            }

            // Only the notification ID is reported, and this callback does not change the list or
            // the adapter.
            _notificationDismissedListener.OnNotificationDismissed(notificationHolder.NotificationId);
        }

        public override void OnChildDraw(Canvas cValue, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX,
            float dY, int actionState, bool isCurrentlyActive)
        {
            if (viewHolder is NotificationViewHolder notificationHolder && actionState == ItemTouchHelper.ActionStateSwipe)
            {
                const float startingAlpha = 0; 
                // Redraws only while the finger is down or the container is still offset, and
                // skips frames once it is back at zero and inactive.
                if (notificationHolder.NotificationContainer.TranslationX != startingAlpha || isCurrentlyActive)
                {
                    var width = notificationHolder.NotificationContainer.Width;
                    notificationHolder.NotificationContainer.TranslationX = dX;
                    // Alpha falls linearly with the distance swiped. For example, width 400 and dX
                    // of -100 give (400 - 100) / 400 = 0.75.
                    notificationHolder.NotificationContainer.Alpha = (width - Math.Abs(dX))/width;
                }

                return;
            }

            // The base call is skipped for notification swipes, so the whole row is not translated
            // by the default drawing.
            base.OnChildDraw(cValue, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
        }
    }
}
