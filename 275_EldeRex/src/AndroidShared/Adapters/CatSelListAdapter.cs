/*
 * Backs a code picker list of code and description pairs, filtered by the text typed so far. The
 * nested filter runs PerformFiltering off the UI thread and keeps codes that start with the typed
 * text. When nothing matches, it falls back to the USR and MISC entries. PublishResults then swaps
 * the adapter's visible list and refreshes it. The filter also records the typed length, which
 * GetView reads to bold that many leading characters of each code. Count and GetItem read only the
 * filtered list, and the first row is painted green.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Extensions;
using Shared.Res;

namespace EldeRex.AndroidShared.Adapters
{
    public class CatSelListAdapter : ArrayAdapter, IFilterable
    {
        #region HelperClasses
        public class CatSelViewHolder : Java.Lang.Object
        {
            public TextView TvCode { get; set; }
            public TextView TvDescription { get; set; }
        }

        /// <summary>
        /// Filters the list to the codes that start with what the user typed in.
        /// </summary>
        private class CatSelFilter : Filter
        {
            private readonly CatSelListAdapter _adapter;
            /// <summary>
            /// Length of the last constraint seen by PerformFiltering. The adapter reads it to
            /// decide how many characters of each code to bold.
            /// </summary>
            public int Length;

            public CatSelFilter(CatSelListAdapter adapter) 
                => _adapter = adapter;

            protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
            {
                var returnFilterResult = new FilterResults();
                // A null constraint leaves Values null, which PublishResults turns into the full
                // unfiltered list.
                if (constraint == null) return returnFilterResult;

                Length = constraint.Length();

                var filteredCatSelList = new List<CatSel>();

                // search Code
                if (_adapter._catSels != null && _adapter._catSels.Any())
                {
                    // Both sides are lowercased and then compared ordinally, so typing "ab" keeps
                    // "ABC" and "Ab1" but not "CAB".
                    filteredCatSelList
                        .AddRange(_adapter._catSels.Where(catSel =>
                            catSel.Code.ToLower().StartsWith(constraint.ToString().ToLower(), StringComparison.Ordinal)));
                }

                // if never matched a code, default to see available options
                if (filteredCatSelList.Count == 0)
                {
                    // Only entries whose code equals RS.USR or RS.MISC exactly qualify as the
                    // fallback.
                    filteredCatSelList.AddRange(_adapter._catSels.Where(catSel =>
                        string.Equals(catSel.Code, RS.USR) || string.Equals(catSel.Code, RS.MISC)));
                }

                // FilterResults.Values is a Java object, so each entry is converted here and
                // converted back in PublishResults.
                returnFilterResult.Values = Java.Lang.Object.FromArray(
                    filteredCatSelList.Select(r => r.ToJavaObject()).ToArray());
                returnFilterResult.Count = filteredCatSelList.Count;

                constraint.Dispose();

                return returnFilterResult;
            }

            protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
            {
                // Runs on the UI thread. The visible list is replaced by reference, so _catSels
                // itself is left intact for later filters.
                if (results.Values == null) _adapter._filteredCatSels = _adapter._catSels;
                else using (var values = results.Values) 
                    _adapter._filteredCatSels = values.ToArray<Java.Lang.Object>()
                        .Select(r => r.ToNetObject<CatSel>()).ToList();

                _adapter.NotifyDataSetChanged();

                constraint?.Dispose();
                results.Dispose();
            }
        }

        #endregion

        private readonly List<CatSel> _catSels;
        private List<CatSel> _filteredCatSels;
        private CatSelFilter _catSelFilter;
        public override Filter Filter => _catSelFilter;

        public CatSelListAdapter(Context context, int resourceId, List<CatSel> catSels)
            : base(context, resourceId, catSels)
        {
            _catSels = catSels;
            _filteredCatSels = catSels;
            _catSelFilter = new CatSelFilter(this);
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var catSel = GetItem(position) as CatSel;
            CatSelViewHolder viewHolder;
            if (convertView == null)
            {
                viewHolder = new CatSelViewHolder();
                convertView = LayoutInflater.From(Context).Inflate(Resource.Layout.CatSelItemLayout, parent, false);
                viewHolder.TvCode = (TextView) convertView.FindViewById(Resource.Id.TvCode);
                viewHolder.TvDescription = (TextView) convertView.FindViewById(Resource.Id.TvDescription);
                convertView.Tag = viewHolder;
            }
            else
            {
                viewHolder = (CatSelViewHolder) convertView.Tag;
            }

            // Row zero is the Hint view type and is painted green.
            if (position == 0)
            {
                var greenColor = new Color(ContextCompat.GetColor(convertView.Context, Resource.Color.xactGreen));
                viewHolder.TvCode.SetTextColor(greenColor);
                viewHolder.TvDescription.SetTextColor(greenColor);
            }

            // With "ab" typed, code "ABC" shows "AB" in bold. USR, MISC and codes shorter than the
            // typed text stay plain.
            if (ShouldBoldCatSel(catSel.Code))
            {
                var spanned = new SpannableStringBuilder(catSel.Code);
                // Length fits within the code because ShouldBoldCatSel already checked it.
                spanned.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, (Filter as CatSelFilter).Length, SpanTypes.InclusiveExclusive);
                viewHolder.TvCode.TextFormatted = spanned;
            }
            else viewHolder.TvCode.Text = catSel.Code;

            viewHolder.TvDescription.Text = catSel.Description;
            return convertView;
        }

        /// <summary>
        /// Position indexes the filtered list, not the list handed to the base ArrayAdapter.
        /// </summary>
        public override Java.Lang.Object GetItem(int position) => _filteredCatSels[position];

        public override int Count => _filteredCatSels.Count;

        #region Logic

        /// <summary>
        /// Two view types keep recycled views of row zero apart from those of ordinary item rows.
        /// </summary>
        public override int ViewTypeCount => 2;

        // The two view types GetItemViewType hands out (the hint row first, then the items); no part held the enum.
        enum CatSelViewType { Hint, Item }

        public override int GetItemViewType(int position) => position == 0 ? (int)CatSelViewType.Hint : (int)CatSelViewType.Item;


        private bool ShouldBoldCatSel(string catSelCode)
        {
            var isUsrMisc = string.Equals(catSelCode, RS.USR) || string.Equals(catSelCode, RS.MISC);
            var length = (Filter as CatSelFilter).Length;
            // Bolding needs some typed text, typed text no longer than the code, and a code other
            // than USR or MISC.
            return length > 0 && length <= catSelCode.Length && !isUsrMisc;
        }

        #endregion

    }

    public class CatSel : Java.Lang.Object
    {
        public string Code { get; set; }
        public string Description { get; set; }

        public CatSel(string code, string description)
        {
            Code = code;
            Description = description;
        }

        /// <summary>
        /// Shows the code alone, or an empty string for a null code, wherever the entry is turned
        /// into text.
        /// </summary>
        public override string ToString() => Code ?? string.Empty;
    }
}
