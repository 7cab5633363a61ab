/*
 * Adds left swipe, with no dragging, to sublimit rows in a RecyclerView through ItemTouchHelper. A
 * completed swipe hands the SublimitViewHolder to the OnSwipe delegate set by its owner. While a
 * swipe is in progress, only the row's name and chevron move, not the whole row.
 */
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using System;
using static Android.Support.V7.Widget.Helper.ItemTouchHelper;
using View = Android.Views.View;
using Canvas = Android.Graphics.Canvas;

namespace EldeRex.ClaimInfo.Coverages
{
    public class SublimitSwipeCallback : SimpleCallback
    {
        /// <summary>
        /// When no handler is set, a swipe does nothing.
        /// </summary>
        public Action<SublimitAdapter.SublimitViewHolder> OnSwipe;

        /// <summary>
        /// 0 drag directions turns dragging off, and ItemTouchHelper.Left allows only leftward
        /// swipes.
        /// </summary>
        public SublimitSwipeCallback() : base(0, ItemTouchHelper.Left)
        {
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            // Returning false means rows are never reordered.
            return false;
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            // Holders of any other type are ignored.
            if (viewHolder is SublimitAdapter.SublimitViewHolder sublimitViewHolder)
            {
                OnSwipe?.Invoke(sublimitViewHolder);
            }
        }

        /// <summary>
        /// During a left swipe on a sublimit row, only the name and chevron are shifted by dX, so
        /// dX = -120 moves both 120 pixels left while the row stays in place. Every other case uses
        /// the default drawing. SublimitAdapter sets both offsets back to 0 when it binds.
        /// </summary>
        public override void OnChildDraw(Canvas cValue, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            if (viewHolder is SublimitAdapter.SublimitViewHolder sublimitViewHolder &&
                actionState == ItemTouchHelper.ActionStateSwipe && dX <= 0)
            {
                sublimitViewHolder.NameTextView.TranslationX = dX;
                sublimitViewHolder.Chevron.TranslationX = dX;
            }
            else
            {
                base.OnChildDraw(cValue, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
            }
        }
    }
}
