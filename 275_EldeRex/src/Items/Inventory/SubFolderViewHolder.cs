/*
 * A row holder for a subfolder title. A tap forwards the holder, the tapped view and the holder's
 * current adapter position to a callback that can be replaced.
 */
using System;
using EldeRex.AndroidShared;
using EldeRex.Estimate;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Core.Data;
using Shared;
using Shared.Project.ItemEntry;
using EldeRex.Items.Search;
using Java.Util.Logging;

namespace EldeRex.Items.Inventory
{
    public class SubFolderViewHolder : RecyclerView.ViewHolder
    {
        public TextView TitleTextView { get; set; }
        public Action<SubFolderViewHolder, View, int /*adapter position*/> OnClick { get; set; }

        public SubFolderViewHolder(View view, Action<SubFolderViewHolder, View, int /*adapter position*/> onClick) : base(view)
        {
            TitleTextView = view.FindViewById<TextView>(Resource.Id.fragment_item_subfolder_title);
            OnClick = onClick;
            // The OnClick property and AdapterPosition are both read at tap time, so a replaced
            // callback takes effect and the position reflects where the row is then.
            view.Click += (sender, e) => { OnClick?.Invoke(this, view, AdapterPosition); };
        }
    }
}
