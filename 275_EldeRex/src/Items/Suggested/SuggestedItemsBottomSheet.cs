/*
 * Drives the suggested items bottom sheet that sits over the price list. It finds the sheet
 * container, wires its BottomSheetBehavior, header tap and item list, and keeps the price list's
 * bottom padding in step with the sheet's height. Load fills the list, switches between list and
 * empty placeholder, and reveals a dismissed sheet. SetRefreshing and ShowConnectionError switch
 * the header between its busy, normal and error looks. State changes come back through
 * SuggestedItemsBottomSheetCallback into BottomSheetCallBack, which rotates the arrow and adjusts
 * the padding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Shared.Logging;
using Shared.Res;

namespace EldeRex.Items.Suggested
{
    public class SuggestedItemsBottomSheet : Java.Lang.Object, View.IOnClickListener
    {
        readonly RecyclerView _recyclerView;
        readonly SuggestedItemsAdapter _adapter;
        readonly BottomSheetBehavior _bottomSheetBehavior;
        readonly ViewGroup _bottomSheetLayout;
        readonly ViewGroup _bottomSheetHeaderLayout;
        readonly RecyclerView _priceListView;
        /// <summary>
        /// Reports hidden when the container was not found and no behavior exists.
        /// </summary>
        public int CurrentState => _bottomSheetBehavior?.State ?? BottomSheetBehavior.StateHidden;

        const int ExpandedRotationCarrotUp = 180;
        const int CollapsedRotationCarrotDown = 0;
        const int NoPadding = 0;
        /// <summary>
        /// Holds the bottom padding the price list had at construction; every padding change adds
        /// to this base rather than replacing it.
        /// </summary>
        readonly int _intialPriceListBottomPadding;

        public SuggestedItemsBottomSheet(View parentView, Action<int> onItemClick, int bottomSheetBehaviorState = BottomSheetBehavior.StateHidden)
        {
            _bottomSheetLayout = parentView.FindViewById<RelativeLayout>(Resource.Id.suggested_row_item_container);
            _priceListView = parentView.FindViewById<RecyclerView>(Resource.Id.priceListView);

            // Without the container every field here stays null. All members except CurrentState
            // use them unchecked, so they expect the layout to contain it.
            if (_bottomSheetLayout != null)
            {
                _bottomSheetBehavior = BottomSheetBehavior.From(_bottomSheetLayout);
                _bottomSheetBehavior.SetBottomSheetCallback(new SuggestedItemsBottomSheetCallback(BottomSheetCallBack));
                _bottomSheetBehavior.State = bottomSheetBehaviorState;
                SetInitialCarrotRotation(bottomSheetBehaviorState);

                _bottomSheetHeaderLayout = _bottomSheetLayout.FindViewById<ViewGroup>(Resource.Id.suggested_item_topbar);
                _bottomSheetHeaderLayout.SetOnClickListener(this);

                _recyclerView = _bottomSheetLayout.FindViewById<RecyclerView>(Resource.Id.suggested_row_item_list);
                // Starts as a one-span grid. Load raises the span count to the number of tiles
                // kept, so the suggestions sit side by side in one row.
                _recyclerView.SetLayoutManager(new GridLayoutManager(_bottomSheetLayout.Context, 1));
                _adapter = new SuggestedItemsAdapter(onItemClick);
                _recyclerView.SetAdapter(_adapter);

                _intialPriceListBottomPadding = _priceListView.PaddingBottom;
            }
        }

        /// <summary>
        /// Changes only the bottom padding, to the base plus height. For example, base 16 and
        /// header 120 give 136.
        /// </summary>
        void SetPriceListBottomPadding(int height)
        {
            _priceListView.SetPadding(
                    _priceListView.PaddingLeft,
                    _priceListView.PaddingTop,
                    _priceListView.PaddingRight,
                    _intialPriceListBottomPadding + height
                );
        }

        public void Load(IEnumerable<TransferItemListItem> results)
        {
            if (results.Any())
            {
                SetEmpty(results.Any());

                // Only a sheet made Gone, as DismissBottomSheet does, is revealed here. A hidden
                // state becomes collapsed so the header shows.
                if (_bottomSheetLayout.Visibility == ViewStates.Gone)
                {
                    _bottomSheetLayout.Visibility = ViewStates.Visible;
                    if (_bottomSheetBehavior.State == BottomSheetBehavior.StateHidden)
                    {
                        _bottomSheetBehavior.State = BottomSheetBehavior.StateCollapsed;
                    }
                }

                // Each tile needs its width plus a buffer on both sides. For example, a 1080px
                // price list with 300px tiles and 12px buffers fits (int)(1080/324) = 3 tiles, so
                // only the first 3 results are kept.
                var itemViewMinWidth = _recyclerView.Context.Resources.GetDimension(Resource.Dimension.recommended_tile_width) + (_recyclerView.Context.Resources.GetDimension(Resource.Dimension.buffer) * 2);
                var itemsToShow = (int)(_priceListView.Width / itemViewMinWidth);
                results = results.Take(itemsToShow);

                _adapter.SetItems(results);

                // A zero count keeps the previous span count. This happens when the list is
                // narrower than one tile or not yet measured, and Take(0) has then emptied the
                // list.
                if (itemsToShow > 0)
                {
                    (_recyclerView.GetLayoutManager() as GridLayoutManager).SpanCount = itemsToShow;
                }

                // If any result was kept, the unseen indicator hides unless the sheet is
                // collapsed; if none was kept, it shows.
                SetHasUnseenItems(results.Any());
            }
            else
            {
                // With no results, shows the placeholder, clears the list and drops the padding
                // back to its base.
                SetEmpty(false);
                _adapter.SetItems(results);
                SetHasUnseenItems(false);
                SetPriceListBottomPadding(NoPadding);
            }
            SetRefreshing(false);
        }

        public TransferItemListItem ItemForPosition(int adapterPosition)
        {
            return _adapter.ItemForPosition(adapterPosition);
        }

        /// <summary>
        /// States other than dragging, expanded and collapsed, such as settling or hidden, change
        /// nothing.
        /// </summary>
        void BottomSheetCallBack(int newState)
        {
            var drawerCarrot = _bottomSheetLayout.FindViewById<ImageView>(Resource.Id.suggestedItemArrow);

            switch (newState)
            {
                case BottomSheetBehavior.StateDragging:
                    SetPriceListBottomPadding(_bottomSheetHeaderLayout.Height);
                    break;
                case BottomSheetBehavior.StateExpanded:
                    drawerCarrot.Animate().Rotation(ExpandedRotationCarrotUp).Start();
                    // When expanded, reserves the whole sheet height. The indicator then hides,
                    // since the state is no longer collapsed.
                    SetPriceListBottomPadding(_bottomSheetLayout.Height);
                    SetHasUnseenItems(true);
                    break;
                case BottomSheetBehavior.StateCollapsed:
                    drawerCarrot.Animate().Rotation(CollapsedRotationCarrotDown);
                    SetPriceListBottomPadding(_bottomSheetHeaderLayout.Height);
                    break;
            }
        }

        private void SetInitialCarrotRotation(int initialState)
        {
            if (initialState == BottomSheetBehavior.StateExpanded)
            {
                var drawerCarrot = _bottomSheetLayout.FindViewById<ImageView>(Resource.Id.suggestedItemArrow);
                drawerCarrot.Rotation = ExpandedRotationCarrotUp;
            }
        }

        /// <summary>
        /// A true argument hides the unseen indicator, but only when the sheet is not collapsed; in
        /// every other case the indicator is shown.
        /// </summary>
        private void SetHasUnseenItems(bool seen)
        {
            seen = seen && _bottomSheetBehavior.State != BottomSheetBehavior.StateCollapsed;
            var unseenIndicator = _bottomSheetLayout.FindViewById<ImageView>(Resource.Id.suggestedItemsUnseenIndicator);
            unseenIndicator.Visibility = seen ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// When busy, shows the progress bar and the busy label in place of the arrow. Either way
        /// the error icon is hidden, which clears an earlier ShowConnectionError.
        /// </summary>
        public void SetRefreshing(bool isBusy)
        {
            var suggestedItemLabel = _bottomSheetLayout.FindViewById<TextView>(Resource.Id.suggested_item_label);
            suggestedItemLabel.Text = isBusy ? RS.RECOMMENDING_NEW : RS.RECOMMENDED_FOR_YOU;

            var progressBar = _bottomSheetLayout.FindViewById<ProgressBar>(Resource.Id.suggestedItemsProgress);
            progressBar.Visibility = isBusy ? ViewStates.Visible : ViewStates.Gone;

            var drawerCarrot = _bottomSheetLayout.FindViewById<ImageView>(Resource.Id.suggestedItemArrow);
            drawerCarrot.Visibility = isBusy ? ViewStates.Gone : ViewStates.Visible;

            var errorIndicator = _bottomSheetLayout.FindViewById<ImageView>(Resource.Id.suggestedItemError);
            errorIndicator.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// ShowNext is called only when the current child is not the wanted one, so repeated calls
        /// with the same value change nothing.
        /// </summary>
        void SetEmpty(bool hasItems)
        {
            var viewSwitcher = _bottomSheetLayout.FindViewById<ViewSwitcher>(Resource.Id.suggestedItemsSwitcher);

            if (hasItems && viewSwitcher.CurrentView.Id != Resource.Id.suggested_row_item_list)
            {
                viewSwitcher.ShowNext();
            }
            else if (!hasItems && viewSwitcher.CurrentView.Id != Resource.Id.emptySuggestionsPlaceholder)
            {
                viewSwitcher.ShowNext();
            }
        }

        public void OnClick(View v)
        {
            // Only header taps act, and only when the list has items. Any state other than
            // expanded, such as collapsed, goes to expanded.
            if(v == _bottomSheetHeaderLayout)
            {
                if(_adapter.ItemCount > 0)
                {
                    _bottomSheetBehavior.State = _bottomSheetBehavior.State == BottomSheetBehavior.StateExpanded
                            ? BottomSheetBehavior.StateCollapsed
                            : BottomSheetBehavior.StateExpanded;
                }
            }
        }

        public void ShowConnectionError()
        {
            // Does nothing while the sheet is Gone. Otherwise it shows the error look and
            // collapses the sheet to its header.
            if (_bottomSheetLayout.Visibility != ViewStates.Gone)
            { 
                var suggestedItemLabel = _bottomSheetLayout.FindViewById<TextView>(Resource.Id.suggested_item_label);
                suggestedItemLabel.Text = RS.NO_CONNECTION;

                var progressBar = _bottomSheetLayout.FindViewById<ProgressBar>(Resource.Id.suggestedItemsProgress);
                progressBar.Visibility = ViewStates.Gone;

                var drawerCarrot = _bottomSheetLayout.FindViewById<ImageView>(Resource.Id.suggestedItemArrow);
                drawerCarrot.Visibility = ViewStates.Gone;

                var errorIndicator = _bottomSheetLayout.FindViewById<ImageView>(Resource.Id.suggestedItemError);
                errorIndicator.Visibility = ViewStates.Visible;

                _bottomSheetBehavior.State = BottomSheetBehavior.StateCollapsed;
            }
        }

        /// <summary>
        /// Returns the padding to its base so the price list stops leaving room for the sheet; Load
        /// reveals the sheet again when it gets results.
        /// </summary>
        public void DismissBottomSheet()
        {
            SetPriceListBottomPadding(NoPadding);
            _bottomSheetLayout.Visibility = ViewStates.Gone;
        }
    }
}
