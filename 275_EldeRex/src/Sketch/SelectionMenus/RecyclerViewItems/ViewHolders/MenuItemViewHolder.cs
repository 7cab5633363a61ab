/*
 * Binds a selectable menu row that may show an overflow button. A tap on the row goes to the item
 * listener. A tap on the button builds a popup from the item's overflow strings; the chosen title
 * then goes to the overflow listener with the bound item, and the popup is dismissed and dropped.
 */
using System.Linq;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Sketch.Data.Resources;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;
using PopupMenu = Android.Support.V7.Widget.PopupMenu;

namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems.ViewHolders
{
    public class MenuItemViewHolder : RecyclerView.ViewHolder, View.IOnClickListener, PopupMenu.IOnMenuItemClickListener
    {
        TextView _textView;
        ImageView _overFlowButton;
        PopupMenu _popupMenu;
        IItemClickListener _itemClickListener;
        IOverflowItemClickListener _overflowItemClickListener;
        MenuItemData _data;

        public MenuItemViewHolder(View view, IItemClickListener listener, IOverflowItemClickListener overflowItemClickListener) : base(view)
        {
            _itemClickListener = listener;
            _overflowItemClickListener = overflowItemClickListener;

            _textView = view.FindViewById<TextView>(Resource.Id.recyclerview_menu_item_textview);
            _overFlowButton = view.FindViewById<ImageView>(Resource.Id.recyclerview_menu_item_imageview);

            view.SetOnClickListener(this);
            _overFlowButton.SetOnClickListener(this);
        }

        public void BindData(MenuItemData item)
        {
            _data = item;

            _textView.Text = _data.Text;
            // The button shows only when the list is non-null and has at least one entry.
            // Comparing with true turns the null case into Gone.
            _overFlowButton.Visibility = _data.OverflowOptions?.Any() == true ? ViewStates.Visible : ViewStates.Gone;
            SetSelectedState(_data.Selected);
            SetEnabledState(_data.Enabled);
        }

        void SetSelectedState(bool selected)
        {
            ItemView.Selected = selected;
            _overFlowButton.Selected = selected;
            _textView.Selected = selected;
        }

        void SetEnabledState(bool enabled)
        {
            ItemView.Enabled = enabled;
            _textView.Enabled = enabled;
            _overFlowButton.Enabled = enabled;
            ItemView.Alpha = enabled ? 1 : 0.5f;
        }

        void ShowOverflowMenuPopup(View view)
        {
            // A new popup is built on each button tap, anchored to the button and aligned right,
            // so it lists the options of the item bound at that moment.
            _popupMenu = new PopupMenu(view.Context, view)
            {
                Gravity = (int) GravityFlags.Right
            };

            // Each option string becomes a menu item title. That title is the only thing reported
            // back later, so two equal strings cannot be told apart.
            _data.OverflowOptions.ForEach(option =>
            {
                _popupMenu.Menu.Add(option);
            });

            _popupMenu.SetOnMenuItemClickListener(this);
            _popupMenu.Show();
        }

        public void OnClick(View v)
        {
            if (v == _overFlowButton)
            {
                ShowOverflowMenuPopup(v);
            }
            else
            {
                _itemClickListener?.OnItemClicked(_data);
            }
        }

        public bool OnMenuItemClick(IMenuItem item)
        {
            // The chosen option is identified by its title text and passed along with the row's
            // data.
            _overflowItemClickListener?.OverflowItemClicked(item.TitleFormatted.ToString(), _data);
            _popupMenu?.Dismiss();
            _popupMenu = null;
            // Returning true tells the popup that the click was handled.
            return true;
        }
    }
}
