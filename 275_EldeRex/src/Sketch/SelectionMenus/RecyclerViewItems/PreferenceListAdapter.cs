/*
 * Shows a list of preference rows, choosing each row's layout and view holder from the runtime
 * type of its data. GetItemViewType maps the data class to an enum value, and OnCreateViewHolder
 * maps that value back to a layout, a holder and its listener. OnBindViewHolder then matches the
 * data type again to bind it. Rows change only through UpdateList, which diffs the old and new
 * lists before swapping them in. Rows appear in the order the caller gives.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Sketch.Data.Resources;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.ViewHolders;

namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems
{
    /// <summary>
    /// Adapter of the sketch preferences menu: header, view, option (switch) and spinner rows.
    /// Clicks go to the item-click listener, spinner choices to the spinner listener.
    /// </summary>
    public class PreferenceListAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// These values are cast to int for RecyclerView and mean something only inside this
        /// adapter, so the switches in GetItemViewType and OnCreateViewHolder must list the same
        /// members.
        /// </summary>
        private enum PreferenceItemViewType
        {
            HeaderType,
            ViewType,
            OptionType,
            SpinnerType
        }

        /// <summary>
        /// The adapter owns this list: UpdateList copies the caller's rows into it, so later edits
        /// to the caller's list do not reach the adapter.
        /// </summary>
        private readonly List<ISketchDropDownMenuData> _items = new List<ISketchDropDownMenuData>();
        private readonly IItemClickListener _itemClickListener;
        private readonly ISpinnerUpdateListener _spinnerUpdateListener;

        public PreferenceListAdapter(IItemClickListener itemClickListener, ISpinnerUpdateListener spinnerUpdateListener)
        {
            _itemClickListener = itemClickListener;
            _spinnerUpdateListener = spinnerUpdateListener;
        }

        public override int ItemCount => _items.Count;

        public override int GetItemViewType(int position)
        {
            // The first matching case wins, so if one data class derived from another, the derived
            // one would have to come first.
            switch (_items[position])
            {
                case HeaderItemData _:
                    return (int)PreferenceItemViewType.HeaderType;
                case ViewItemData _:
                    return (int)PreferenceItemViewType.ViewType;
                case OptionItemData _:
                    return (int)PreferenceItemViewType.OptionType;
                case SpinnerItemData _:
                    return (int)PreferenceItemViewType.SpinnerType;
                default:
                    throw new InvalidOperationException("Unknown preference row type");
            }
        }

        /// <summary>
        /// Holders are reused across positions of the same view type, so they receive only
        /// listeners here and their row data later in OnBindViewHolder. Headers get no listener,
        /// spinner rows get the spinner listener, and view and option rows get the item-click
        /// listener.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var inflater = LayoutInflater.From(parent.Context);
            switch ((PreferenceItemViewType)viewType)
            {
                case PreferenceItemViewType.HeaderType:
                    // The view is inflated with attachToRoot set to false because RecyclerView
                    // attaches row views itself.
                    return new HeaderItemViewHolder(inflater.Inflate(Resource.Layout.jalterel_recyclerview_header_item, parent, false));
                case PreferenceItemViewType.ViewType:
                    return new ViewItemViewHolder(inflater.Inflate(Resource.Layout.jalterel_recyclerview_add_item, parent, false), _itemClickListener);
                case PreferenceItemViewType.OptionType:
                    return new OptionViewHolder(inflater.Inflate(Resource.Layout.jalterel_recyclerview_switch_item, parent, false), _itemClickListener);
                case PreferenceItemViewType.SpinnerType:
                    return new SpinnerItemViewHolder(inflater.Inflate(Resource.Layout.jalterel_recyclerview_spinner_item, parent, false), _spinnerUpdateListener);
                default:
                    throw new InvalidOperationException("Unknown preference row type");
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The as-casts with ?. skip a holder whose type does not match the data, and a data
            // type outside the four cases binds nothing.
            switch (_items[position])
            {
                case HeaderItemData headerItemData:
                    (holder as HeaderItemViewHolder)?.BindData(headerItemData);
                    break;
                case ViewItemData viewItemData:
                    (holder as ViewItemViewHolder)?.BindData(viewItemData);
                    break;
                case OptionItemData optionItemData:
                    (holder as OptionViewHolder)?.BindData(optionItemData);
                    break;
                case SpinnerItemData spinnerItemData:
                    (holder as SpinnerItemViewHolder)?.BindData(spinnerItemData);
                    break;
            }
        }

        /// <summary>Replaces the rows, animating only those that changed.</summary>
        public void UpdateList(List<ISketchDropDownMenuData> updateList)
        {
            // The diff must run before _items is cleared, because the callback reads _items
            // directly. For example, with old rows [A, B] and new rows [A, C, B], where A and B
            // match themselves, it reports one insert at position 1.
            var diff = Android.Support.V7.Util.DiffUtil.CalculateDiff(new MenuDiffCallback(_items, updateList));
            _items.Clear();
            _items.AddRange(updateList);
            // Updates are dispatched after the swap, so RecyclerView rebinds the notified
            // positions from the new rows.
            diff.DispatchUpdatesTo(this);
        }
    }
}
