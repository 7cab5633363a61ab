/*
 * Drives swipe-to-delete for note rows through ItemTouchHelper. Rows swipe only toward the end
 * edge, and not while ExpansionModel reports them expanded. During the swipe only the holder's
 * Foreground view moves, and a completed swipe resets that view and hands the adapter position to
 * IOnSwipeToDeleteListener.
 */
using Android.Graphics;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;

namespace EldeRex.Items.ItemDetails.EditItemNotes
{
    public class SwipeDeleteNoteCallback : ItemTouchHelper.SimpleCallback
    {
        private ExpansionModel _expansionModel;
        private IOnSwipeToDeleteListener _swipeDeleteListener;

        /// <summary>
        /// Drag directions of 0 turn dragging off; swipes are allowed toward the End edge only.
        /// </summary>
        [Preserve]
        public SwipeDeleteNoteCallback(ExpansionModel expansionModel, IOnSwipeToDeleteListener swipeDeleteListener)
            : base(0, ItemTouchHelper.End) {
            _expansionModel = expansionModel;
            _swipeDeleteListener = swipeDeleteListener;
        }

        /// <summary>
        /// Returning 0 blocks swiping for a row that ExpansionModel reports as expanded.
        /// </summary>
        public override int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) {
            int adapterPosition = viewHolder.AdapterPosition;
            return _expansionModel.IsExpanded(adapterPosition) ? 0 : base.GetSwipeDirs(recyclerView, viewHolder);
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target) {
            return false;
        }

        /// <summary>
        /// A negative position means the holder no longer has an adapter position, so nothing is
        /// deleted. The foreground offset is cleared before notifying so the view is not left
        /// shifted when it is reused.
        /// </summary>
        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction) {
            int position = viewHolder.AdapterPosition;
            if(position < 0) {
                return;
            }

            if(viewHolder is ISwipeViewHolder swipeViewHolder) {
                swipeViewHolder.Foreground.TranslationX = 0;
            }
            _swipeDeleteListener?.OnSwipeDelete((int)position);
        }

        /// <summary>
        /// While swiping, only the Foreground layer follows the finger by dX and the rest of the
        /// row stays in place; other states use the default drawing.
        /// </summary>
        public override void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) {
            var holder = viewHolder as ISwipeViewHolder;
            if(actionState == ItemTouchHelper.ActionStateSwipe) {
                holder.Foreground.TranslationX = dX;
            } else {
                base.OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
            }
        }
    }
}
