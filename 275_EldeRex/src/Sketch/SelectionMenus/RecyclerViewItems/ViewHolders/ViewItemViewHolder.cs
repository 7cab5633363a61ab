/*
 * Binds a view-mode row: the icon comes from the item's perspective, the label and selected look
 * come from the item, and disabled rows are dimmed. It reuses the add row's view ids. A tap
 * anywhere on the row reports the bound item to the listener.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using EldeRex.Sketch.SelectionMenus.Preferences;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;

namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems.ViewHolders
{
    public class ViewItemViewHolder : RecyclerView.ViewHolder, View.IOnClickListener, IDividerItem
    {
        ImageView _imageView;
        TextView _textView;
        IItemClickListener _itemClickListener;
        ViewItemData _data;

        /// <summary>
        /// This is false until the first bind, because _data starts as null.
        /// </summary>
        public bool ShowDividerSeparator => _data?.ShowDividerSeparator ?? false;

        public ViewItemViewHolder(View view, IItemClickListener listener) : base(view)
        {
            _itemClickListener = listener;

            _imageView = view.FindViewById<ImageView>(Resource.Id.recyclerview_add_item_imageview);
            _textView = view.FindViewById<TextView>(Resource.Id.recyclerview_add_item_textview);
            view.SetOnClickListener(this);
        }

        public void BindData(ViewItemData item)
        {
            _data = item;
            ItemView.Selected = item.Selected;
            // The icon is derived from Perspective, not stored in the item.
            _imageView.SetImageResource(GetImageResForPerspective(_data.Perspective));
            _textView.Text = _data.Text;
            _textView.Selected = item.Selected;
            SetEnabled(item.Enabled);
        }

        void SetEnabled(bool enabled)
        {
            ItemView.Enabled = enabled;
            // Only the row view changes: it is disabled and set to half opacity, while the image
            // and text keep their own enabled state.
            ItemView.Alpha = enabled ? 1 : 0.5f;
        }

        int GetImageResForPerspective(Perspective perspective)
        {
            // Each listed perspective maps to its own drawable, and any other value falls back to
            // the regular view drawable.
            switch (perspective)
            {
                case Perspective.Perspective3d:
                    return Resource.Drawable.View3D;
                case Perspective.PerspectiveAnnotations:
                    return Resource.Drawable.ViewAnno;
                case Perspective.PerspectiveCarpet:
                    return Resource.Drawable.ViewCarpet;
                case Perspective.PerspectiveHomeSymbols:
                    return Resource.Drawable.ViewHomeSymbols;
                case Perspective.PerspectiveRoadSymbols:
                    return Resource.Drawable.ViewRoadSymbols;
                default:
                    return Resource.Drawable.ViewRegular;
            }
        }

        public void OnClick(View v)
        {
            _itemClickListener?.OnItemClicked(_data);
        }
    }
}
