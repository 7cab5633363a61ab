/*
 * Represents one row in the suggested items list. The whole row view is clickable, and the holder
 * is its own click listener, reporting its current adapter position through OnItemClick. An
 * adapter sets the callback and then fills the row with SetItemIcon and SetItemText. Until
 * SetItemText runs, the description shows the recommended text set in the constructor.
 */
using System;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Shared.Res;

namespace EldeRex.Items.Suggested
{
    public class SuggestedItemViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        public Action<int> OnItemClick { get; set; } //This is a call back that will tell users of this view what item has been clicked

        readonly TextView _descriptionTextView;
        readonly ItemListIconView _itemListIconView;

        public SuggestedItemViewHolder(View itemView) : base(itemView)
        {
            itemView.SetOnClickListener(this);

            _descriptionTextView = itemView.FindViewById<TextView>(Resource.Id.suggestedItemDescription);
            _descriptionTextView.Text = RS.RECOMMENDED_FOR_YOU;
            _itemListIconView = itemView.FindViewById<ItemListIconView>(Resource.Id.suggested_row_item_image);
        }

        /// <summary>
        /// The normal and selected backgrounds get the same color. The color is also stored as its
        /// packed int for the selected icon.
        /// </summary>
        public void SetItemIcon(Android.Graphics.Color iconColor, int iconId, ItemListIconView.BackgroundShape iconBackgroundShape)
        {
            _itemListIconView.BackgroundPaint.Color = iconColor;
            _itemListIconView.BackgroundSelectedPaint.Color = iconColor;
            _itemListIconView.IconSelectedColor = (int)iconColor;
            _itemListIconView.IconDrawableID = iconId;
            _itemListIconView.IconBackgroundShape = iconBackgroundShape;
        }

        public void SetItemText(string itemDescription)
        {
            _descriptionTextView.Text = itemDescription;
        }

        public void OnClick(View v)
        {
            // AdapterPosition can be -1 when the row is no longer bound, so receivers must
            // range-check it; SuggestedItemsAdapter.ItemForPosition returns null for it.
            OnItemClick?.Invoke(AdapterPosition);
        }
    }
}
