/*
 * Supplies the rows of a dropdown of text suggestions whose contents are replaced wholesale
 * through SetItems rather than computed by filtering. The caller sets the current search text with
 * SetSearchText before rows are drawn. GetView then bolds the whole first row and, in every other
 * row, the part that matches that text. A filter that never changes the list replaces the base
 * class filter, so base filtering leaves the items as set.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System.Collections.Generic;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.ProjectLists
{
    public class ChipInputViewAdapter : ArrayAdapter<string>
    {
        // Because base class sets its _originalValues field to private there's 
        // no way to override it so we need to duplicate funcitonality here
        private Context _context;
        /// <summary>
        /// Returned by the Filter property, so filtering by the hosting view leaves the list
        /// exactly as SetItems left it.
        /// </summary>
        private NoFilter _filter = new NoFilter();
        /// <summary>
        /// Must be set before any row after the first is drawn, because GetView searches each item
        /// for it and reads its Length.
        /// </summary>
        private string _searchText;

        /// <summary>
        /// Starts with an empty list that SetItems fills later.
        /// </summary>
        public ChipInputViewAdapter(Context context, int resource) : base(context, resource, new List<string>())
        {
            _context = context;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;
            var address = GetItem(position);

            // A new row is built only once: the layout is inflated, the text view is found, and a
            // 1dp stroked shape in the coolertone colour is layered over the text view's existing
            // background. The holder is stored in Tag so recycled rows skip this work.
            if (convertView == null)
            {
                var inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
                convertView = inflater.Inflate(Resource.Layout.spinner_item_dropdown, null);

                holder = new ViewHolder { TextView = convertView.FindViewById<TextView>(Resource.Id.text2) };

                var sd = new ShapeDrawable();
                sd.Paint.Color = new Color(ContextCompat.GetColor(_context, Resource.Color.coolertone));
                sd.Paint.SetStyle(Paint.Style.Stroke);
                var dp = UiDisplayUtil.DpToPx(1);
                sd.Paint.StrokeWidth = dp;
                sd.SetBounds(0, holder.TextView.Bottom - ((int)dp), 0, 0);

                holder.TextView.Background = new LayerDrawable(new Drawable[] { holder.TextView.Background, sd });
                convertView.Tag = holder;
            }
            else
            {
                holder = convertView.Tag as ViewHolder;
            }

            //if "account" has been selected, make bold
            if (position == 0)
            {
                holder.TextView.SetTypeface(null, TypefaceStyle.Bold);
                holder.TextView.Text = address;
            }
            else
            {
                holder.TextView.SetTypeface(null, TypefaceStyle.Normal);

                // The match ignores case. For example, the item Roof Repair with search text rep
                // gives start 5 and end 8, so only Rep is bold.
                var indexStart = address.IndexOf(_searchText, System.StringComparison.OrdinalIgnoreCase);
                var indexEnd = indexStart + _searchText.Length;

                var builder = new SpannableStringBuilder(address);
                builder.SetSpan(new StyleSpan(TypefaceStyle.Bold), indexStart, indexEnd, SpanTypes.InclusiveExclusive);

                holder.TextView.TextFormatted = builder;
            }

            return convertView;
        }

        public override Filter Filter => _filter;

        public void SetItems(List<string> items)
        {
            // Notification is off during Clear, so only AddAll, run after it is turned back on,
            // signals a data change, which gives one notification instead of two.
            SetNotifyOnChange(false);
            Clear();
            SetNotifyOnChange(true);
            AddAll(items);
        }

        public void SetSearchText(string searchText)
        {
            _searchText = searchText;
        }

        private class ViewHolder : Object
        {
            public TextView TextView;
        }

        private class NoFilter : Filter
        {
            public override ICharSequence ConvertResultToStringFormatted(Object resultValue)
            {
                return new String(string.Empty);
            }

            /// <summary>
            /// Reports a count of one with no values, and PublishResults does nothing, so filtering
            /// never touches the adapter's items.
            /// </summary>
            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                return new FilterResults { Count = 1 };
            }

            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
            }
        }
    }

}
