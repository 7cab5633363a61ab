/*
 * Shows a single-choice list of radio buttons, each row a RadioButton built in code, with some
 * entries optionally disabled. Each view holder reports its clicks to the adapter through
 * IRadioItemSelectedListener. The adapter then updates its own selection flags, redraws only the
 * rows whose state changed, and passes the text and position on to the listener given at
 * construction. Selecting from code through SetItemSelected does not notify that listener.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.Linq;

using RecyclerView = Android.Support.V7.Widget.RecyclerView;
namespace EldeRex.AndroidShared.Adapters
{
    public class RadioRecyclerAdapter : RecyclerView.Adapter, IRadioItemSelectedListener
    {
        private class RadioItem : Java.Lang.Object
        {
            private readonly string _text;
            public bool Selected;
            public bool Enabled;

            public RadioItem(string text, bool enabled)
            {
                _text = text;
                Enabled = enabled;
            }

            public string Text => _text;
        }

        public class RadioViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
        {
            private RadioButton _radioButton;
            private bool _selected;
            private string _text;
            private IRadioItemSelectedListener _listener;
            public RadioViewHolder(RadioButton itemView, IRadioItemSelectedListener listener) : base(itemView)
            {
                _radioButton = itemView;
                _listener = listener;
                _radioButton.SetOnClickListener(this);
            }

            /// <summary>
            /// The setter also updates the button's Checked state, so a recycled row takes on the
            /// bound item's state.
            /// </summary>
            public bool Selected
            {
                get => _selected;

                set
                {
                    _selected = value;
                    _radioButton.Checked = _selected;
                }
            }

            public bool Enabled
            {
                set => _radioButton.Enabled = value;
            }

            public string Text
            {
                get => _text;

                set
                {
                    _text = value;
                    _radioButton.Text = _text;
                }
            }

            public void OnClick(View v)
            {
                // LayoutPosition is the row's position in the current layout, so the click is
                // reported for the row the user sees.
                _listener?.OnItemSelected(Text, LayoutPosition);
            }
        }

        private readonly List<RadioItem> _data;
        private IRadioItemSelectedListener _listener;

        public RadioRecyclerAdapter(string[] textList, IRadioItemSelectedListener listener, string[] disabledList = null)
        {
            _listener = listener;
            _data = new List<RadioItem>();
            foreach (var text in textList)
            {
                // Disabled entries are matched by exact text, and a null list leaves every entry
                // enabled. For example, texts {A, B, C} with disabled {B} give enabled flags true,
                // false, true.
                var enabled = (disabledList == null || !disabledList.Contains(text));
                _data.Add(new RadioItem(text, enabled));
            }
        }

        public override int ItemCount => _data.Count;

        public override long GetItemId(int position)
        {
            // Ids equal positions, which stay stable because nothing here adds or removes items.
            return position;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = (RadioViewHolder) holder;
            var radioItem = _data[position];
            viewHolder.Text = radioItem.Text;
            viewHolder.Selected = radioItem.Selected;
            viewHolder.Enabled = radioItem.Enabled;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var context = parent.Context;
            var radioButton = new RadioButton(context);
            radioButton.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
            // Dimension resources come back as float pixels and are truncated to int for the
            // padding.
            var padVert = (int)context.Resources.GetDimension(Resource.Dimension.xamarin_list_row_padding_vertical);
            var padHoriz = (int)context.Resources.GetDimension(Resource.Dimension.xamarin_list_row_padding_horizontal);
            radioButton.SetPadding(padHoriz, padVert, padHoriz, padVert);
            return new RadioViewHolder(radioButton, this);
        }

        public void SetItemSelected(string text)
        {
            // Every row whose text matches is selected, and only previously selected non-matching
            // rows are cleared, so just the changed rows are redrawn. With rows A, B and C and B
            // selected, choosing C notifies rows B and C.
            for (var i = 0; i < _data.Count; i++)
            {
                if (_data[i].Text == text)
                {
                    _data[i].Selected = true;
                    NotifyItemChanged(i);
                }
                else if (_data[i].Selected)
                {
                    _data[i].Selected = false;
                    NotifyItemChanged(i);
                }
            }
        }

        public void OnItemSelected(string selectedItem, int position)
        {
            // The adapter updates its own state before forwarding, so the outside listener sees
            // the new selection already applied.
            SetItemSelected(selectedItem);
            _listener?.OnItemSelected(selectedItem, position);
        }
    }
}
