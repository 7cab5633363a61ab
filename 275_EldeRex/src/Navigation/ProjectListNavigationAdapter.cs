/*
 * RecyclerView adapter over the flat list in Data, where a single selection is tracked through the
 * items' Selected flags. Setting Selected unmarks the old item and marks the new one, and
 * refreshes only those two rows.
 */
using Android.Support.V7.Widget;
using Android.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EldeRex.Navigation
{
    public class ProjectListNavigationAdapter<T> : RecyclerView.Adapter where T : ProjectListNavigationItem 
    {
        private INavItemClickListener _itemClickListener;

        public int Selected
        {
            get
            {
                // Index of the first selected item: it equals Data.Count when nothing is selected
                // and is -1 when Data is null.
                return Data?.TakeWhile(item => !item.Selected).Count() ?? -1;
            }
            set
            {
                var previousSelection = Selected;
                // Skipped when nothing was selected, because the getter then returns Count.
                if (Data?.Count > previousSelection)
                {
                    Data[previousSelection].Selected = false;
                    NotifyItemChanged(previousSelection);
                }

                // A negative or out-of-range value only clears the old selection.
                if (value >= 0 && Data?.Count > value)
                {
                    Data[value].Selected = true;
                    NotifyItemChanged(value);
                }
            }
        }

        /// <summary>
        /// Assigning Data sends no notification; the caller must refresh the adapter.
        /// </summary>
        public List<T> Data { get; set; }

        public ProjectListNavigationAdapter(INavItemClickListener handler)
        {
            _itemClickListener = handler;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            (holder as ProjectListItemViewHolder)?.BindItem(Data[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.navmenu_list_item_2, parent, false);

            return new ProjectListItemViewHolder(view, _itemClickListener);
        }

        public override int ItemCount => Data?.Count ?? 0;
    }
}
