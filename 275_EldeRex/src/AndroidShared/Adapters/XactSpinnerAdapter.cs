/*
 * Spinner adapter whose position 0 holds a hint string placed before the given options. The closed
 * spinner shows the hint in HintColor and real choices in SelectedColor, while the drop-down hides
 * the hint row. An optional translator maps each stored string to the text shown.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace EldeRex.AndroidShared.Adapters
{
    public class XactSpinnerAdapter : ArrayAdapter<string>
    {
        private const int DefaultTextIndex = 0;

        private string _hintText;
        private readonly Func<string, string> _displayTranslator;

        public string HintText
        {
            get => _hintText;
            set
            {
                _hintText = value;

                // Replaces whatever sits at position 0, which the constructor filled with the
                // hint.
                Remove(GetItem(DefaultTextIndex));
                Insert(value, DefaultTextIndex);
                NotifyDataSetChanged();
            }
        }

        public Color HintColor { get; set; }
        public Color SelectedColor { get; set; }

        public XactSpinnerAdapter(Context context, int resource, List<string> options, string hintText, 
                  Func<string, string> displayTranslator, Color hintColor, Color selectedColor) 
                  : base(context, resource, options)
        {
            _hintText = hintText;
            // Every option moves up by one position, so option i sits at position i + 1.
            Insert(hintText, DefaultTextIndex);

            _displayTranslator = displayTranslator;
            HintColor = hintColor;
            SelectedColor = selectedColor;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var itemView = (TextView)base.GetView(position, convertView, parent);
            if (position == DefaultTextIndex)
                itemView.SetTextColor(HintColor);
            else
            {
                itemView.SetTextColor(SelectedColor);    
            }

            // The translated text replaces what the base adapter set on the view; the stored item
            // is unchanged.
            if (_displayTranslator != null)
                itemView.Text = _displayTranslator(GetItem(position));

            return itemView;
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            TextView itemView;
            // Option rows are built with a null convertView, so the hidden hint view is never
            // reused for a visible option.
            if (position == DefaultTextIndex)
            {
                // Blank header view to hide Hint item
                itemView = new TextView(Context);
                itemView.Visibility = ViewStates.Gone;
            }
            else itemView = (TextView)base.GetDropDownView(position, null, parent);

            if (_displayTranslator != null)
                itemView.Text = _displayTranslator(GetItem(position));

            return itemView;
        }
    }
}
