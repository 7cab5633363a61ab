/*
 * Finds the subtotal title and total price text views once per row. There is no bind method, so
 * the caller sets their text.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace EldeRex.Items.Inventory
{
	public class InventorySubtotalViewHolder : RecyclerView.ViewHolder
    {
        public TextView TitleTextView { get; set; }
        public TextView TotalPriceTextview { get; set; }

        public InventorySubtotalViewHolder(View view) : base(view)
        {
            TitleTextView = view.FindViewById<TextView>(Resource.Id.subtotal_title);
            TotalPriceTextview = view.FindViewById<TextView>(Resource.Id.subtotal_total_price);
        }
    }
}
