/*
 * Wraps an XactListHeader view as a RecyclerView row and fills its header text and accessibility
 * description from a ListHeader.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Widget;
using Android.Util;
using EldeRex.AndroidShared.Controls;
using EldeRex;

namespace EldeRex.AndroidShared.Adapters
{
    public class XactListHeaderViewHolder : RecyclerView.ViewHolder
    {
        public TextView HeaderText { get; private set; }

        private XactListHeaderViewHolder(Android.Views.View headerView) : base(headerView)
        {
            HeaderText = headerView.FindViewById<TextView>(Resource.Id.tvHeaderText);
        }

        /// <summary>
        /// The constructor is private, so holders come only from this method, which builds a new
        /// header view each time.
        /// </summary>
        public static XactListHeaderViewHolder NewInstance(Context context)
            => new XactListHeaderViewHolder(new XactListHeader(context));

        public void LoadFromListHeader(ListHeader listHeader)
        {
            HeaderText.Text = listHeader.HeaderText;
            HeaderText.ContentDescription = listHeader.ContentDescription;
        }
    }
}
