/*
 * Lets list rows be swiped to the left only, sliding each row's Foreground view and reporting a
 * completed swipe through OnSwipe. Rows that are not ISwipeableViewHolder, or that have swiping
 * disabled, are ignored both while drawing and on completion.
 */
using System;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class SwipeRightToLeftCallback : ItemTouchHelper.SimpleCallback
    {
        public Action<ISwipeableViewHolder> OnSwipe;

        /// <summary>
        /// Zero drag flags turn off drag-and-drop, and Left is the only swipe direction.
        /// </summary>
        public SwipeRightToLeftCallback() : base(0, ItemTouchHelper.Left)
        {
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            return false;
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            if (viewHolder is ISwipeableViewHolder swipeableViewHolder == false)
                return;

            if (!swipeableViewHolder.IsSwipeEnabled)
                return;

            OnSwipe?.Invoke(swipeableViewHolder);
        }

        public override void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            if (viewHolder is ISwipeableViewHolder swipeableViewHolder == false)
                return;

            if (!swipeableViewHolder.IsSwipeEnabled)
                return;

            // Only a leftward swipe (negative dX) moves Foreground itself; any other state falls
            // back to the default drawing.
            if (actionState == ItemTouchHelper.ActionStateSwipe && dX < 0)
            {
                swipeableViewHolder.Foreground.TranslationX = dX;
            }
            else
            {
                base.OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
            }
        }

        public override float GetSwipeEscapeVelocity(float defaultValue)
        {
            // Raising the escape velocity tenfold means a fling counts as a swipe only when it is
            // much faster: a default of 100 becomes 1000.
            return defaultValue * 10;
        }
    }
}
