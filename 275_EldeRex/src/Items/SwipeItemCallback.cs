/*
 * Handles touch gestures on inventory rows through ItemTouchHelper: item rows can be dragged and
 * swiped, note rows only dragged, and other rows neither. A left swipe logs the item, fades the
 * row back in and then asks the listener to add it. A right swipe shows a toast and fades the row
 * back when no related items exist; otherwise it resets the row at once and asks the listener to
 * find them. While a swipe is drawn, the row container follows the finger and the background shows
 * the add or related hint by direction.
 */
using Android.Animation;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views.Animations;
using Android.Widget;
using Shared.Logging;
using Shared.Res;
using System;
using Jalterel.Core.Project.Busi.Transfer;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Items.Inventory;
using Ixrerio.Busi.Transfer;

namespace EldeRex.Items
{
    public class SwipeItemCallback : ItemTouchHelper.Callback
    {
        private readonly RecyclerView.Adapter _adapter;
        private readonly bool _isDragEnabled;
        private readonly IItemSwipeListener _swipeListener;
        private readonly IItemAddedLogger _itemAddedLogger;

        /// <summary>
        /// Swiping is always on; GetMovementFlags decides which directions apply to each row.
        /// </summary>
        public override bool IsItemViewSwipeEnabled => true;
        /// <summary>
        /// Long-press drag stays off unless the constructor enables it, even though
        /// GetMovementFlags grants up and down movement.
        /// </summary>
        public override bool IsLongPressDragEnabled => _isDragEnabled;

        /// <summary>
        /// These setters take effect on the next GetMovementFlags call, so the swipe directions can
        /// change after construction.
        /// </summary>
        public bool IsLeftSwipeEnabled { get; set; }
        public bool IsRightSwipeEnabled { get; set; }


        public SwipeItemCallback(IItemSwipeListener listener, IItemAddedLogger itemAddedLogger, RecyclerView.Adapter adapter, bool isRightSwipeEnabled = true, bool isLeftSwipeEnabled = true, bool isDragEnabled = false)
        {
            _adapter = adapter;
            IsRightSwipeEnabled = isRightSwipeEnabled;
            IsLeftSwipeEnabled = isLeftSwipeEnabled;
            _swipeListener = listener;
            _isDragEnabled = isDragEnabled;
            _itemAddedLogger = itemAddedLogger;
        }

        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            if (viewHolder is InventoryNoteViewHolder)
            {
                return MakeMovementFlags(ItemTouchHelper.Up | ItemTouchHelper.Down, 0);
            }
            else if (viewHolder is ItemViewHolder)
            {
                // For example, right on and left off gives Right only; with both off, an item row
                // can only be dragged.
                var swipeFlags = IsRightSwipeEnabled ? ItemTouchHelper.Right : 0;
                swipeFlags = IsLeftSwipeEnabled ? swipeFlags | ItemTouchHelper.Left : swipeFlags;

                return MakeMovementFlags(ItemTouchHelper.Up | ItemTouchHelper.Down, swipeFlags);
            }

            // Any other holder, such as a header, can be neither dragged nor swiped.
            return MakeMovementFlags(0, 0);
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            var fromPosition = viewHolder.AdapterPosition;
            var toPosition = target.AdapterPosition;

            // Only an ItemInventoryAdapter can reorder rows. With any other adapter, or when
            // SwapItems refuses, the move is rejected.
            var adapter = _adapter as ItemInventoryAdapter;
            if (adapter != null && adapter.SwapItems(fromPosition, toPosition))
            { 
                return true;
            }

            return false;
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            var itemViewHolder = viewHolder as ItemViewHolder;
            if (itemViewHolder == null)
            {
                return;
            }

            // Only Left and Right are ever granted, so every non-Left swipe is a right swipe.
            if(direction == ItemTouchHelper.Left)
            {
                OnLeftSwipe(itemViewHolder);
            }
            else
            {
                OnRightSwipe(itemViewHolder);
            }

            // Runs as soon as either branch has started its work, not after the fade ends.
            _swipeListener?.OnViewSwiped(viewHolder.ItemView);
        }

        void OnLeftSwipe(ItemViewHolder itemViewHolder)
        {
            var preferences = AndroidShared.Preferences.Instance;
            // Logs the add as a swipe immediately, before the fade and before AddItem runs in
            // OnAddFadeAnimationEnd.
            _itemAddedLogger?.LogItemAdded(LineItemInputMethod.Swipe, itemViewHolder.Item, false);
            // Snaps the swiped-off row back and makes it transparent, so the 150 ms fade from 0 to
            // 1 shows it returning.
            itemViewHolder.ItemContainer.TranslationX = 0;
            itemViewHolder.ItemContainer.Alpha = 0;

            var itemFadeObjectAnimator = ObjectAnimator.OfFloat(itemViewHolder.ItemContainer, "Alpha", 0, 1);
            itemFadeObjectAnimator.SetInterpolator(new AccelerateDecelerateInterpolator());
            itemFadeObjectAnimator.SetDuration(150);
            itemFadeObjectAnimator.AddListener(new ItemFadeAnimationListener(itemViewHolder, OnAddFadeAnimationEnd));
            itemFadeObjectAnimator.Start();
        }

        void OnRightSwipe(ItemViewHolder itemViewHolder)
        {
            ItemsLogger.RelatedSearchOnItem(itemViewHolder.Item.GetCode());
            
            var relatedItemsModel = AndroidShared.ModelManager.CurrentProjectModel.ItemModelFactory.CreateRelatedItemsModel();
            var hasRelatedItems = relatedItemsModel.HasRelatedItems(itemViewHolder.Item.GetCode());
            if (!hasRelatedItems)
            {
                UiDisplayUtil.MakeCenteredToast(itemViewHolder.ItemBackground.Context, RS.NO_RELATED_ITEMS_FOUND, ToastLength.Short).Show();
                itemViewHolder.ItemContainer.TranslationX = 0;
                itemViewHolder.ItemContainer.Alpha = 0;

                var itemFadeObjectAnimator = ObjectAnimator.OfFloat(itemViewHolder.ItemContainer, "Alpha", 0, 1);
                itemFadeObjectAnimator.SetInterpolator(new AccelerateDecelerateInterpolator());
                itemFadeObjectAnimator.SetDuration(150);
                itemFadeObjectAnimator.AddListener(new ItemFadeAnimationListener(itemViewHolder, OnRelatedFadeAnimationEnd));
                itemFadeObjectAnimator.Start();
                return;
            }

            // With related items, the row is reset at once without a fade, before the listener
            // searches.
            OnRelatedFadeAnimationEnd(itemViewHolder);
            _swipeListener?.FindRelatedItem(itemViewHolder.Item);            
        }

        public override void OnChildDraw(Android.Graphics.Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            var inventoryNoteViewHolder = viewHolder as InventoryNoteViewHolder;
            if (inventoryNoteViewHolder != null &&
                actionState == ItemTouchHelper.ActionStateSwipe)
            {
                // Once OnSwiped has put the row back at 0, later draws after the finger lifts
                // leave it there instead of moving it by dX.
                if (!(Math.Abs(inventoryNoteViewHolder.ItemContainer.TranslationX) < float.Epsilon && !isCurrentlyActive)) // don't do anything if the item is in the original position and swipe has stopped
                {
                    inventoryNoteViewHolder.ItemContainer.TranslationX = dX;
                }
                return;
            }

            var itemViewHolder = viewHolder as ItemViewHolder;
            if (itemViewHolder != null &&
                actionState == ItemTouchHelper.ActionStateSwipe)
            {
                if (!(Math.Abs(itemViewHolder.ItemContainer.TranslationX) < float.Epsilon && !isCurrentlyActive)) // don't do anything if the item is in the original position and swipe has stopped
                {
                    itemViewHolder.ItemContainer.TranslationX = dX;
                }

                //left to right swipe
                if (dX > 0)
                {
                    // A positive dX is a rightward drag and previews the related-items swipe. A
                    // negative dX previews the add swipe, and zero leaves both hints as they were.
                    LeftToRightSwipe(itemViewHolder);
                }
                //right to left swipe
                else if (dX < 0)
                {
                    RightToLeftSwipe(itemViewHolder);
                }

            } else
            {
                // Drags and all other holder types use the default drawing, which translates the
                // whole item view.
                base.OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
            }

        }

        /// <summary>
        /// Behind a rightward swipe, hides the add hint and shows the related hint;
        /// RightToLeftSwipe does the mirror image.
        /// </summary>
        static void LeftToRightSwipe(ItemViewHolder itemViewHolder)
        {
            itemViewHolder.AddSwipeBackground.Visibility = Android.Views.ViewStates.Gone;
            itemViewHolder.SetLeftToRightSwipeBackground();
            itemViewHolder.RelatedSwipeBackground.Visibility = Android.Views.ViewStates.Visible;
        }

        static void RightToLeftSwipe(ItemViewHolder itemViewHolder)
        {
            itemViewHolder.AddSwipeBackground.Visibility = Android.Views.ViewStates.Visible;
            itemViewHolder.SetRightToLeftSwipeBackground();
            itemViewHolder.RelatedSwipeBackground.Visibility = Android.Views.ViewStates.Gone;
        }

        void OnAddFadeAnimationEnd(ItemViewHolder itemViewHolder)
        {
            // Rebinds the row using its position at the time the fade ends, then hands the item to
            // the listener.
            _adapter.NotifyItemChanged(itemViewHolder.AdapterPosition);
            _swipeListener?.AddItem(itemViewHolder.Item);
        }

        void OnRelatedFadeAnimationEnd(ItemViewHolder itemViewHolder)
        {
            // Clears the related hint and rebinds the row. It runs after the no-related fade, or
            // directly when related items exist.
            itemViewHolder.ItemContainer.TranslationX = 0;
            itemViewHolder.RelatedSwipeBackground.Visibility = Android.Views.ViewStates.Gone;
            _adapter.NotifyItemChanged(itemViewHolder.AdapterPosition);
        }

        class ItemFadeAnimationListener : Java.Lang.Object, Animator.IAnimatorListener
        {
            readonly ItemViewHolder _itemViewHolder;
            readonly OnFadeAnimationEnd _onAnimationEnd;

            public ItemFadeAnimationListener(ItemViewHolder itemViewHolder, OnFadeAnimationEnd onAnimationEnd)
            {
                _itemViewHolder = itemViewHolder;
                _onAnimationEnd = onAnimationEnd;
            }

            public void OnAnimationCancel(Animator animation)
            {
                //Do nothing
            }

            public void OnAnimationEnd(Animator animation)
            {
                _onAnimationEnd?.Invoke(_itemViewHolder);
            }

            public void OnAnimationRepeat(Animator animation)
            {
                //Do nothing
            }

            public void OnAnimationStart(Animator animation)
            {
                //Do nothing
            }

            public delegate void OnFadeAnimationEnd(ItemViewHolder itemViewHolder);
        }
    }
}
