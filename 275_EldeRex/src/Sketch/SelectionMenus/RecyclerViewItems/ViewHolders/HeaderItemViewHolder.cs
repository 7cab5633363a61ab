/*
 * Looks up the header label once, when the holder is created, and copies each bound header's Text
 * into it. Headers register no click handler.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;

namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems.ViewHolders
{
    public class HeaderItemViewHolder : RecyclerView.ViewHolder
    {
        TextView _headerText;

        public HeaderItemViewHolder(View view) : base(view)
        {
            _headerText = view.FindViewById<TextView>(Resource.Id.recyclerview_header_item_textview);
        }

        public void BindData(HeaderItemData item)
        {
            _headerText.Text = item.Text;
        }
    }
}
