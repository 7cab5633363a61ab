/*
 * Drives a RecyclerView of collapsible sections. Each header is a string row, and the transfer
 * items under it sit in the flat row list only while that header is expanded, so at most one
 * section is open at a time. Callers add headers together with their items, and each item is
 * wrapped with a selection flag taken from the selection listener. A header tap collapses the open
 * section and expands the tapped one, unless the tapped header was already open. Selection state
 * lives on the wrapped items kept per title, so it survives collapsing, and every change to the
 * flat list is followed by notify calls that keep the view in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V7.Widget;
using Android.Views;
using Shared.Logging;
using Shared.Project.ItemEntry;
using Shared.Data;
using EldeRex.AndroidShared;
using static Android.Support.V7.Widget.RecyclerView;
using Core.Sys;
using Shared.Project.ItemEntry.SuggestedItems;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.Transfer;
using Android.Widget;
using Android.Util;

namespace EldeRex.Items.ReferenceSearch
{
    public class ReferenceSearchResultsAdapter : Adapter, IItemSelectionAdapter
    {
        private readonly string _currencySymbol;
        private readonly AddItemModel _addItemModel;
        private ItemViewHolder.IOnItemClickListener _itemClickListener;
        private IItemSelectionListener _itemSelectionListener;
        /// <summary>
        /// Flat-list index of the open header, or -1 when none is open. It still holds the old
        /// header's index while RemoveOldExpandedHeaderItemsIfNecessary runs, and both that method
        /// and ExpandHeaderAtPosition depend on this.
        /// </summary>
        public int ExpandedHeaderPosition { get; private set; }

        private const int HeaderType = 0;
        private const int ItemType = 1;

        private const float RotateBy = 180.0f;
        private const long DefaultRotateDurationMs = 200;

        /// <summary>
        /// Flat row list bound to the view: header titles as strings, followed by the
        /// TransferItemListItem rows of the expanded header only. GetItemViewType tells the two
        /// apart by type.
        /// </summary>
        private readonly List<object> _masterList = new List<object>();
        /// <summary>
        /// Every header's wrapped items keyed by title, expanded or not. Expanding inserts these
        /// same objects into _masterList, so a selection change shows in both places.
        /// </summary>
        private readonly Dictionary<string, List<TransferItemListItem>> _items = new Dictionary<string, List<TransferItemListItem>>();

        public ReferenceSearchResultsAdapter(AddItemModel addItemModel, IItemSelectionListener itemSelectedListener, ItemViewHolder.IOnItemClickListener itemClickListener)
        {
            _currencySymbol = ModelManager.CurrentProjectModel.Pricing.GetCurrentCurrencySymbol();
            _addItemModel = addItemModel;
            _itemClickListener = itemClickListener;
            _itemSelectionListener = itemSelectedListener;
            ExpandedHeaderPosition = -1;
        }

        public void AddHeaderWithItems(string headerTitle, List<TransferItemDoc> items)
        {
            // Blank titles are dropped because a title serves both as the header row and as the
            // dictionary key.
            if (String.IsNullOrWhiteSpace(headerTitle)) { return; }

            _masterList.Add(headerTitle);
            // New headers are appended collapsed, with their items only in _items. Reusing a title
            // adds a second header row, and both rows share the newest item list.
            NotifyItemInserted(_masterList.Count - 1);
            
            // Initial selection is asked of the listener with index -1; without a listener every
            // item starts unselected.
            var transferListItems = items.Select(item => new TransferItemListItem(item, _itemSelectionListener?.IsItemSelected(item, -1) ?? false)).ToList();
            _items[headerTitle] = transferListItems;
        }
        
        public void ExpandHeaderAtPosition(int position)
        {
            // Closes the open section first. Example: with rows [A, a1, a2, B, C] and A open at 0,
            // tapping B at 3 removes two rows to give [A, B, C]. Since 0 < 3 the position shifts
            // to 1, B's items are inserted at 2, and B becomes the open header at 1.
            var numItemsRemoved = RemoveOldExpandedHeaderItemsIfNecessary();

            if (ExpandedHeaderPosition < position)
            {
                position -= numItemsRemoved;
            }

            if (position < 0 || position >= _masterList.Count) { return; }

            var headerTitle = _masterList[position] as string;
            // Tapping the header that was already open leaves it collapsed. The removal above
            // closed it, and the equal position sends control to the else branch, which records
            // that nothing is open.
            if (headerTitle != null && position != ExpandedHeaderPosition) // Header Item
            {
                var itemsToAdd = _items[headerTitle];

                // Now we add the items
                _masterList.InsertRange(position + 1, itemsToAdd);
                NotifyItemRangeInserted(position + 1, itemsToAdd.Count);

                ExpandedHeaderPosition = position;
            }
            else
            {
                ExpandedHeaderPosition = -1;
            }
        }

        public override ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            ViewHolder vh;
            if (viewType == HeaderType)
            {
                var v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.section_header_row, parent, false);
                // Header rows pass their taps to OnHeaderClick, which hands the row's adapter
                // position to ExpandHeaderAtPosition.
                vh = new HeaderViewHolder(v, OnHeaderClick);
            }
            else // Item Type
            {
                var v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_expanded, parent, false);
                vh = new ItemViewHolder(v, true);
            }
            return vh;
        }

        public override void OnBindViewHolder(ViewHolder holder, int position)
        {
            var itemHolder = holder as HeaderViewHolder;
            if (itemHolder != null)
            {
                var header = _masterList[position] as string;
                itemHolder.HeaderTitle.SetText(header, TextView.BufferType.Normal);
                // The arrow is drawn turned half a circle when this header is the open one, so
                // rebinding keeps the arrow matched to the real state after the tap animation.
                itemHolder.SetExpanderRotated180(ExpandedHeaderPosition == position);
            }
            else // Item Type
            {
                var itemViewHolder = holder as ItemViewHolder;
                var transferListItem = _masterList[position] as TransferItemListItem;
                if (itemViewHolder != null)
                {
                    // Each item row shows the calc translated for display, the wrapped selection
                    // flag, and whether the add-item model already holds the item.
                    itemViewHolder.LoadViewFromItem(transferListItem.TransferItem, _currencySymbol, GetDisplayCalc(transferListItem.TransferItem.Calc), transferListItem.Selected, _addItemModel.IsItemAdded(transferListItem.TransferItem), false, false, false);
                    itemViewHolder.SetItemClickListener(_itemClickListener);
                    itemViewHolder.OnSelectorClicked = OnSelectorClicked;
                }
            }
        }

        private string GetDisplayCalc(string calc)
        {
            return _addItemModel.Xm8EstOps.Translator.CalcToDisplay(calc);
        }

        public override int GetItemViewType(int position)
        {
            var header = _masterList[position] as string;
            if (header != null) return HeaderType;
            return ItemType;
        }

        public override int ItemCount => _masterList.Count;

        private void OnHeaderClick(int position)
        {
            ExpandHeaderAtPosition(position);
        }

        private int RemoveOldExpandedHeaderItemsIfNecessary()
        {
            // Works from the header index as it was before expansion. Returns 0 and removes
            // nothing when no header is open or the index is out of range.
            var numItemsRemoved = NumItemsUnderHeader(ExpandedHeaderPosition);
            if (numItemsRemoved > 0)
            {
                _masterList.RemoveRange(ExpandedHeaderPosition + 1, numItemsRemoved);
                NotifyItemRangeRemoved(ExpandedHeaderPosition + 1, numItemsRemoved);
                // Rebinds the header so its arrow goes back to the collapsed angle.
                NotifyItemChanged(ExpandedHeaderPosition);
            }
            return numItemsRemoved;
        }

        private int NumItemsUnderHeader(int headerPosition)
        {
            if (headerPosition < 0 || headerPosition >= _masterList.Count) { return 0; }

            var headerTitle = _masterList[headerPosition] as string;
            // A header's row count is the size of its list in _items, since expansion inserts
            // exactly that list.
            return headerTitle != null ? _items[headerTitle].Count : 0;
        }

        public void NotifyItemsChanged()
        {
            NotifyDataSetChanged();
        }

        private class HeaderViewHolder : ViewHolder
        {
            private readonly TextView _headerTitle;
            private readonly ImageView _expanderImageView;

            internal HeaderViewHolder(View v, Action<int> listener) : base(v)
            {
                _headerTitle = v.FindViewById<TextView>(Resource.Id.tvTitle);
                _expanderImageView = v.FindViewById<ImageView>(Resource.Id.sectionHeaderExpander);
                // The arrow animates right away on tap; the adapter then rearranges the rows using
                // the holder's current adapter position.
                v.Click += (sender, e) =>
                {
                    ToggleExpanded();
                    listener(AdapterPosition);
                };
            }

            internal TextView HeaderTitle => _headerTitle;
            internal void SetExpanderRotated180(bool isRotated180)
            {
                _expanderImageView.Rotation = isRotated180 ? ReferenceSearchResultsAdapter.RotateBy : 0f;
            }
            
            internal void ToggleExpanded()
            {
                // Turns the arrow a further 180 degrees over 200 ms, so each tap flips it between
                // the two angles.
                _expanderImageView.Animate().RotationBy(ReferenceSearchResultsAdapter.RotateBy).SetDuration(200);
            }
        }

        public List<TransferItemDoc> GetTransferItems()
        {
            // Only the items under the currently expanded header are in _masterList, so only those
            // are returned.
            return _masterList.OfType<TransferItemListItem>().Select(item => item.TransferItem).ToList();
        }

        public void ClearAddedItems(List<TransferItemDoc> items)
        {
            // Rebinds every row so that each item's added state is read again from the add-item
            // model.
            NotifyDataSetChanged();
        }

        public void NotifyItemsChangedByCodes(List<string> itemCodes)
        {
            // Pairs each row with its flat index so that item rows matching a code can be
            // refreshed one by one; items of collapsed sections are not in the list and are
            // skipped.
            var items = _masterList.Select((item, index) => new {item, index}).ToList();
            var def = items.Where(itemPlusIndex => itemPlusIndex.item is TransferItemListItem && itemCodes.Contains((itemPlusIndex.item as TransferItemListItem).TransferItem.GetCode())).ToList();
            
            def.ForEach(itemPlusIndex =>
            {
                NotifyItemChanged(itemPlusIndex.index);
            });
        }

        public bool IsAnyItemSelected()
        {
            // Checks the items of every header, collapsed ones included.
            return _items?.Values.SelectMany(item => item).Where(item => item?.Selected == true).Any() == true;
        }

        public List<TransferItemDoc> GetSelectedItems()
        {
            return _items.Values
                .SelectMany(item => item)
                .Where(item => item.Selected)
                .Select(item => item.TransferItem)
                .ToList();
        }

        public List<int> GetSelectedItemsIndexes()
        {
            // Indexes count only the item rows in the flat list, skipping headers and collapsed
            // sections. For [A, a1, a2, B] with a2 selected, the result is [1].
            var transferListItems = _masterList.OfType<TransferItemListItem>().ToList();
            return Enumerable.Range(0, transferListItems.Count)
                .Where(index => transferListItems[index].Selected)
                .ToList();
        }

        public void SelectAllItems()
        {
            // Changes the items of every section, then redraws the visible rows.
            _items.Values
                .SelectMany(item => item)
                .ForEach(item => item.Selected = true);
            NotifyItemsChanged();
        }

        public void DeselectAllItems()
        {
            _items.Values
                .SelectMany(item => item)
                .ForEach(item => item.Selected = false);
            NotifyItemsChanged();
        }

        private void OnSelectorClicked(ItemViewHolder viewHolder, int itemPosition)
        {
            // A header row at this position is ignored.
            if(!(_masterList[itemPosition] is TransferItemListItem transferListItem))
            {
                return;
            }

            var selected = !transferListItem.Selected;
            transferListItem.Selected = selected;
            viewHolder.SetSelectedState(selected);
            // The count passed on covers only the selected items in the expanded section, whereas
            // IsAnyItemSelected checks every section.
            _itemSelectionListener?.OnItemSelectionStateChanged(transferListItem, _masterList.OfType<TransferItemListItem>().Count(item => item.Selected));
        }
    }
}
