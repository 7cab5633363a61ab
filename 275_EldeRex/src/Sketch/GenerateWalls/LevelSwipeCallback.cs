/*
 * Lets a level row in a `RecyclerView` be swiped to the right. The swipe reports the row's adapter
 * position through `OnSwipe`.
 */
using System;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;

namespace EldeRex.Sketch.GenerateWalls
{
    public class LevelSwipeCallback : ItemTouchHelper.SimpleCallback
    {
        /// <summary>
        /// Zero drag directions and a right-only swipe, so rows cannot be reordered.
        /// </summary>
        public LevelSwipeCallback() : base(0, ItemTouchHelper.Right)
        {
        }

        public Action<int> OnSwipe;

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            return false;
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            OnSwipe?.Invoke(viewHolder.AdapterPosition);
        }

        public override void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, 
            int actionState, bool isCurrentlyActive)
        {
            // During a rightward swipe, only the level row's foreground view slides, so the view
            // behind it stays visible. Header rows and other states use the default drawing.
            if (viewHolder is LevelsItemViewHolder levelsViewHolder && actionState == ItemTouchHelper.ActionStateSwipe && dX > 0)
            {
                levelsViewHolder.Foreground.TranslationX = dX;
            }
            else
            {
                base.OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
            }
        }
    }
}
