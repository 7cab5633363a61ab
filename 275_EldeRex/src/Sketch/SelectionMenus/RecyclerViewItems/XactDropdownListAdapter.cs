/*
 * Drives a drop-down list of headers, selectable menu rows and add rows. The caller pushes a new
 * list through UpdateList, which diffs it against the current items and sends fine-grained change
 * notifications. RecyclerView then asks GetItemViewType for each position, OnCreateViewHolder
 * builds the matching holder, and OnBindViewHolder fills it. Every created row gets a left padding
 * that is read once from a dialog style and cached.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Util;
using Android.Support.V7.Widget;
using Android.Views;
using Sketch.Data.Resources;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.ViewHolders;

namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems
{
    public class XactDropdownListAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// These values double as RecyclerView view type ids: header is 0, selection is 1 and add
        /// is 2.
        /// </summary>
        private enum MenuItemViewType
        {
            HeaderType,
            SelectionType,
            AddType
        }

        private List<ISketchDropDownMenuData> _items;
        IItemClickListener _itemClickListener;
        IOverflowItemClickListener _overflowItemClickListener;
        /// <summary>
        /// A value of -1 means the padding has not been read yet; GetRequiredPadding fills it in on
        /// first use.
        /// </summary>
        int _viewPadding;

        public XactDropdownListAdapter(IItemClickListener listener, IOverflowItemClickListener overflowItemClickListener = null)
        {
            _items = new List<ISketchDropDownMenuData>();
            _itemClickListener = listener;
            _overflowItemClickListener = overflowItemClickListener;
            _viewPadding = -1;
        }

        public override int ItemCount => _items.Count;
        
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ISketchDropDownMenuData myData = _items[position];

            // Subclasses match their base case, so sketch and level rows bind as menu rows and
            // both add subclasses bind as add rows. The as-casts skip binding when the holder is
            // of a different kind.
            switch (myData)
            {
                case HeaderItemData headerItemData:
                    (holder as HeaderItemViewHolder)?.BindData(headerItemData);
                    break;
                case MenuItemData menuItemData:
                    (holder as MenuItemViewHolder)?.BindData(menuItemData);
                    break;
                case AddItemData addItemData:
                    (holder as AddItemViewHolder)?.BindData(addItemData);
                    break;
                default:
                    return;
            }
        }

        public override int GetItemViewType(int position)
        { 
            var itemData = _items[position];
            
            // Only header, menu and add data are handled. Any other item type, such as option or
            // spinner data, throws here before a holder is created.
            if (itemData is HeaderItemData)
            {
                return (int) MenuItemViewType.HeaderType;
            }
            
            if (itemData is MenuItemData)
            {
                return (int) MenuItemViewType.SelectionType;
            }
            
            if (itemData is AddItemData)
            {
                return (int) MenuItemViewType.AddType;
            }

            throw new InvalidOperationException("Unknown dropdown type being created");
        }
        
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            switch ((MenuItemViewType) viewType)
            {
                case MenuItemViewType.HeaderType:
                    return CreateHeaderItemViewHolder(parent);
                
                case MenuItemViewType.SelectionType:
                    return CreateMenuItemViewHolder(parent);

                case MenuItemViewType.AddType:
                    return CreateAddItemViewHolder(parent);
                
                default:
                    throw new InvalidOperationException("Unknown type being created");
            }
        }

        public void UpdateList(List<ISketchDropDownMenuData> updateList)
        {
            // The diff is computed while _items still holds the old rows. The callback receives
            // that same list object, which is cleared and refilled right after this call.
            var diff = Android.Support.V7.Util.DiffUtil.CalculateDiff(new MenuDiffCallback(_items, updateList));
            _items.Clear();
            // The items are copied into the adapter's own list, so adding to or removing from the
            // caller's list later has no effect until the next UpdateList.
            _items.AddRange(updateList);
            // Notifications go out only after _items matches the new list, so any position
            // RecyclerView then asks about is already valid.
            diff.DispatchUpdatesTo(this);
        }

        private MenuItemViewHolder CreateMenuItemViewHolder(ViewGroup parent)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.jalterel_recyclerview_menu_item, parent, false);
            SetViewPaddingForDialogIfNecessary(view);
            return new MenuItemViewHolder(view, _itemClickListener, _overflowItemClickListener);
        }

        private HeaderItemViewHolder CreateHeaderItemViewHolder(ViewGroup parent)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.jalterel_recyclerview_header_item, parent, false);
            SetViewPaddingForDialogIfNecessary(view);
            return new HeaderItemViewHolder(view);
        }

        private AddItemViewHolder CreateAddItemViewHolder(ViewGroup parent)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.jalterel_recyclerview_add_item, parent, false);
            SetViewPaddingForDialogIfNecessary(view);
            return new AddItemViewHolder(view, _itemClickListener);
        }

        private void SetViewPaddingForDialogIfNecessary(View view)
        {
            var padding = GetRequiredPadding(view);
            // Only the left padding is replaced; the top, right and bottom keep the layout's
            // values.
            view.SetPadding(padding, view.PaddingTop, view.PaddingRight, view.PaddingBottom);
        }

        private int GetRequiredPadding(View view)
        {
            // The value is read from the first view's context and then reused for every later
            // view.
            if (_viewPadding == -1)
            {
                // Reads the left item padding attribute from the dialog list style.
                // GetDimensionPixelSize falls back to 0 when the attribute is missing, and the
                // typed array is recycled after the read.
                var array = view.Context.ObtainStyledAttributes(Resource.Style.ListDialogSelectionStlye, new[] {Resource.Attribute.cListPreferredItemPaddingLeft});
                _viewPadding = array.GetDimensionPixelSize(0, 0);
                array.Recycle();
            }

            return _viewPadding;
        }
    }
}
