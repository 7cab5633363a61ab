/*
 * Keeps its own list of suggested items and binds each one to a SuggestedItemViewHolder. Every new
 * holder gets the click callback given at construction. SetItems replaces the whole list and
 * triggers a full redraw. ItemForPosition lets a click handler turn a reported position back into
 * an item. Binding derives icon, color and text from the item's TransferItem, with a different
 * shape and a name prefix for super items.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;

namespace EldeRex.Items.Suggested
{
    public class SuggestedItemsAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// SetItems copies the items into this list, so later changes to the caller's sequence are
        /// not shown.
        /// </summary>
        readonly List<TransferItemListItem> _items = new List<TransferItemListItem>();
        readonly Action<int> _onItemClick; //This is a call back that will tell users of this view what item has been clicked


        public override int ItemCount => _items.Count;

        public SuggestedItemsAdapter(Action<int> onItemClick)
        {
            _onItemClick = onItemClick;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new SuggestedItemViewHolder(
                    LayoutInflater.From(parent.Context).Inflate(Resource.Layout.suggested_row_item, parent, false)
                )
            { OnItemClick = _onItemClick };
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is SuggestedItemViewHolder suggestedItemViewHolder)
            {
                BindSuggestedItemViewHolder(suggestedItemViewHolder, position);
            }
        }

        /// <summary>
        /// Returns null instead of throwing for any position outside 0..Count-1, including -1 from
        /// an unbound holder.
        /// </summary>
        public TransferItemListItem ItemForPosition(int adapterPosition)
        {
            if (adapterPosition >= 0 && adapterPosition < _items.Count)
            {
                return _items[adapterPosition];
            }
            return null;
        }

        public void SetItems(IEnumerable<TransferItemListItem> items)
        {
            // Because the list is cleared first, an empty sequence leaves no rows.
            _items.Clear();
            _items.AddRange(items);
            NotifyDataSetChanged();
        }

        void BindSuggestedItemViewHolder(SuggestedItemViewHolder suggestedItemViewHolder, int position)
        {
            // Guards against a bind for a position past the current list; the holder then keeps
            // whatever it showed before.
            if (position >= _items.Count)
            {
                return;
            }

            var suggestedItem = _items[position];

            var categoryIconID = ItemUtil.TransferItemToPriceListCategoryIconId(suggestedItem.TransferItem);
            var superItemIconColor = ItemUtil.TransferItemToHexColor(suggestedItem.TransferItem);
            // Plain items use a circle; only super items switch to a rounded rectangle below.
            var iconBackgroundSHape  = ItemListIconView.BackgroundShape.Circle;
            var description = ItemUtil.FullTransferItemDescription(suggestedItem.TransferItem);

            if(suggestedItem is Search.SuperItemListItem superItem)
            {
                iconBackgroundSHape = ItemListIconView.BackgroundShape.RoundedRectangle;
                // For example, a super item named "Kit" with description "Pipe 2in" shows "Kit
                // Pipe 2in".
                description = superItem.SuperItemName + " " + description;
            }

            suggestedItemViewHolder.SetItemIcon(superItemIconColor, categoryIconID, iconBackgroundSHape);
            suggestedItemViewHolder.SetItemText(description);
        }
    }
}
