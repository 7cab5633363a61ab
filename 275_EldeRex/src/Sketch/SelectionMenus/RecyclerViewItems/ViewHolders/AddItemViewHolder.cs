/*
 * Shows an add row's icon and label and reports a tap anywhere on the row to the item listener,
 * passing the bound data.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Sketch.Data.Resources;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;

namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems.ViewHolders
{
    public class AddItemViewHolder : RecyclerView.ViewHolder, View.IOnClickListener, IDividerItem
    {
        ImageView _imageView;
        TextView _textView;
        IItemClickListener _itemClickListener;
        AddItemData _data;

        /// <summary>
        /// This is false until BindData has run, because _data starts as null.
        /// </summary>
        public bool ShowDividerSeparator => _data?.ShowDividerSeparator ?? false;

        public AddItemViewHolder(View view, IItemClickListener listener) : base(view)
        {
            _itemClickListener = listener;

            _imageView = view.FindViewById<ImageView>(Resource.Id.recyclerview_add_item_imageview);
            _textView = view.FindViewById<TextView>(Resource.Id.recyclerview_add_item_textview);
            // The holder is itself the click listener, so every row tap arrives in OnClick below.
            view.SetOnClickListener(this);
        }

        public void BindData(AddItemData item)
        {
            _data = item;
            _imageView.SetImageResource(_data.ImageRes);
            _textView.Text = _data.Text;
        }

        public void OnClick(View v)
        {
            // Passes the most recently bound item, which is null if the row is tapped before any
            // bind.
            _itemClickListener?.OnItemClicked(_data);
        }
    }
}
