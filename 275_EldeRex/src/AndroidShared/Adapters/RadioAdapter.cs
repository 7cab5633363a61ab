/*
 * Backs a RecyclerView of radio-button rows with a single selection, where each row shows a title
 * and an optional subtitle. Each view holder sends its button's clicks back to the adapter. The
 * adapter marks the clicked title as the only selected item, rebinds every row and reports the
 * title and its index to the listener set through SetOnItemSelectedListener. Code can also set the
 * selection by title or by position, and that path does not notify the listener.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;

namespace EldeRex.AndroidShared.Adapters
{
    public class RadioAdapter : RecyclerView.Adapter, View.IOnClickListener
    {
        private class RadioItem : Java.Lang.Object
        {
            public RadioItem(string title, string subtitle)
            {
                this.Title = title;
                this.Subtitle = subtitle;
            }

            public bool Selected { get; set; }
            public string Title { get; }
            public string Subtitle { get; }
        }

        private readonly List<RadioItem> _data;
        private IRadioItemSelectedListener _listener;

        public RadioAdapter(List<string> textList)
        {
            _data = new List<RadioItem>();
            // Rows built from plain strings get an empty subtitle, so Bind hides their subtitle
            // view.
            textList.ForEach((str) => { _data.Add(new RadioItem(str, string.Empty)); });
        }

        public RadioAdapter(List<Tuple<string, string>> items)
        {
            _data = new List<RadioItem>();
            items.ForEach((item) => { _data.Add(new RadioItem(item.Item1, item.Item2)); });
        }

        public override int ItemCount => _data.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            (holder as RadioViewHolder)?.Bind(_data[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new RadioViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_radio, parent, false), this);
        }

        public override int GetItemViewType(int position)
        {
            return 0;
        }
        
        public void SetOnItemSelectedListener(IRadioItemSelectedListener listener)
        {
            _listener = listener;
        }

        public void SetItemSelected(string text)
        {
            // Matches on Title only. With duplicate titles the first one wins, and an unknown
            // title leaves the selection unchanged.
            var pos = _data.FindIndex((ri) => { return ri.Title == text; });
            if (pos != -1)
            {
                SetItemSelected(pos);
            }
        }

        public void SetItemSelected(int position)
        {
            // Out-of-range positions, including -1, are ignored rather than clearing the current
            // selection.
            if (position < 0 || position >= _data.Count)
            {
                return;
            }
            _data.ForEach((ri) => { ri.Selected = false; });
            _data[position].Selected = true; 
            // A full refresh redraws both the previously selected row and the newly selected one.
            NotifyDataSetChanged();
        }

        public void OnClick(View v)
        {
            if (v is RadioButton radioButton)
            {
                SetItemSelected(radioButton.Text);
                if (_listener != null)
                {
                    // The index is looked up again by title, so with duplicate titles the first
                    // match is reported even if a later row was clicked.
                    _listener.OnItemSelected(radioButton.Text, _data.FindIndex((item) => { return item.Title == radioButton.Text; }));
                }
            }
        }

        private class RadioViewHolder : RecyclerView.ViewHolder
        {
            private RadioButton _radioButton;
            private TextView _subtitle;

            public RadioViewHolder(View view, View.IOnClickListener listener) : base(view)
            {
                _radioButton = view.FindViewById<RadioButton>(Resource.Id.xrbOption);
                _subtitle = view.FindViewById<TextView>(Resource.Id.tvSubtitle);
                _radioButton.SetOnClickListener(listener);
            }

            public void Bind(RadioItem item)
            {
                _radioButton.Text = item.Title;
                _radioButton.Checked = item.Selected;
                _subtitle.Text = item.Subtitle;
                // Gone rather than Invisible, so a row without a subtitle collapses to the height
                // of its button.
                _subtitle.Visibility = string.IsNullOrEmpty(item.Subtitle) ? ViewStates.Gone : ViewStates.Visible;
            }
        }
    }
}
