/*
 * Binds a switch row for an option item. A tap on the row and a user change of the switch both
 * report the same bound item to the listener. A row tap does not flip the switch itself.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data;

namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems.ViewHolders
{
    public class OptionViewHolder : RecyclerView.ViewHolder, View.IOnClickListener, CompoundButton.IOnCheckedChangeListener
    {
        Switch _switch;
        TextView _textView;
        IItemClickListener _itemClickListener;
        OptionItemData _data;

        public OptionViewHolder(View view, IItemClickListener listener) : base(view)
        {
            _itemClickListener = listener;

            _switch = view.FindViewById<Switch>(Resource.Id.recyclerview_switch_item_switch);
            _textView = view.FindViewById<TextView>(Resource.Id.recyclerview_menu_item_textview);
            view.SetOnClickListener(this);
        }

        public void BindData(OptionItemData item)
        {
            _data = item;
            _textView.Text = _data.Text;
            UpdateCheckStatus(item.PreferenceOn);
            // A disabled row disables its switch as well and drops to half opacity.
            ItemView.Enabled = _data.Enabled;
            _switch.Enabled = _data.Enabled;
            ItemView.Alpha = _data.Enabled ? 1 : 0.5f;
        }

        void UpdateCheckStatus(bool isChecked)
        {
            // The listener is detached while Checked is set, so binding does not fire
            // OnCheckedChanged and report a click the user never made.
            _switch.SetOnCheckedChangeListener(null);
            _switch.Checked = isChecked;
            _switch.SetOnCheckedChangeListener(this);
        }

        public void OnClick(View v)
        {
            _itemClickListener?.OnItemClicked(_data);
        }

        public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
        {
            _itemClickListener.OnItemClicked(_data);
        }
    }
}
