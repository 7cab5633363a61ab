/*
 * Feeds a RecyclerView with tax jurisdiction names, split into a ZIP-specific section and the rest
 * when ZIP-specific names are given. The constructor flattens this into one list: the zip code,
 * the ZIP-specific names, the RS.OTHER entry, then the remaining names. GetItemViewType then
 * treats position 0 and the RS.OTHER entry as headers. Item rows show the display translator's
 * text but report the untranslated name to the click listener. Header rows flag a divider for
 * RS.OTHER, which TaxJurisdictionDividerDecoration draws. Inside a dialog, each row's text view
 * gets a left padding that is read once from a style.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Content.Res;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Java.Lang;

using Shared.Res;

namespace EldeRex.ClaimInfo.Pricing.TaxJurisdiction
{
    public class TaxJurisdictionAdapter : RecyclerView.Adapter
    {
        public class HeaderViewHolder : TextViewHolder
        {
            /// <summary>
            /// Set while binding and read by TaxJurisdictionDividerDecoration to decide where to
            /// draw its line.
            /// </summary>
            public bool HasDivider { get; set; }

            public HeaderViewHolder(View v) : base(v)
            {
                TextView = v.FindViewById<TextView>(Resource.Id.tax_jurisdiction_header);
            }
        }

        public class TaxJurisdictionViewHolder : TextViewHolder, View.IOnClickListener
        {
            public TaxJurisdictionViewHolder(View v) : base(v)
            {
                TextView = v.FindViewById<TextView>(Resource.Id.tax_jurisdiction_item);

                v.Clickable = true;
                v.SetOnClickListener(this);
            }

            /// <summary>
            /// Copied from the adapter when the holder is created, so a listener assigned to the
            /// adapter later does not reach holders that already exist.
            /// </summary>
            public IOnTaxJurisdictionItemClickListener OnTaxJurisdictionItemClickListener { private get; set; }

            /// <summary>
            /// Kept apart from the translated display text so that a click reports the raw name.
            /// </summary>
            public string UntranslatedJurisdiction { get; set; }

            public void OnClick(View view)
            {
                OnTaxJurisdictionItemClickListener?.OnClick(UntranslatedJurisdiction);
            }
        }

        public class TextViewHolder : RecyclerView.ViewHolder
        {
            public TextView TextView { get; protected set; }

            public TextViewHolder(View view) : base(view)
            {
            }

            public string Text
            {
                // Depends on a subclass constructor assigning TextView; the base constructor
                // leaves it unset.
                get { return TextView.Text; }
                set { TextView.Text = value; }
            }
        }

        public interface IOnTaxJurisdictionItemClickListener
        {
            void OnClick(string taxJurisdiction);
        }

        private const int HeaderType = 0;
        private const int ItemType = 1;

        private List<string> _taxJurisdictions;
        private bool _hasZipSpecificJurisdictions;
        private bool _isInDialog;
        private Func<string, string> _displayTranslator;
        /// <summary>
        /// -1 means the padding has not been read yet; the first dialog row caches the real value.
        /// </summary>
        private int _horizontalPadding = -1;

        public TaxJurisdictionAdapter(IEnumerable<string> taxJurisdictions,
                                      IEnumerable<string> zipSpecificTaxJurisdictions,
                                      string zipCode,
                                      Func<string, string> displayTranslator,
                                      bool isInDialog)
        {
            _displayTranslator = displayTranslator;
            _isInDialog = isInDialog;

            // Example: all = [A, B, C, D], zip-specific = [B, D], zipCode "12345" gives ["12345",
            // B, D, RS.OTHER, A, C], where positions 0 and 3 are headers. Except also removes
            // duplicate names from the remaining part.
            if (zipSpecificTaxJurisdictions != null && zipSpecificTaxJurisdictions.Any())
            {
                var zipTaxJurisdictions = zipSpecificTaxJurisdictions.ToList();
                var otherTaxJurisdictions = taxJurisdictions.Except(zipSpecificTaxJurisdictions);

                zipTaxJurisdictions.Insert(0, zipCode);
                zipTaxJurisdictions.Add(RS.OTHER);
    
                _taxJurisdictions = zipTaxJurisdictions.Concat(otherTaxJurisdictions).ToList();
                _hasZipSpecificJurisdictions = true;
            }
            else
            {
                // Without ZIP-specific names the list is flat, and every position is an item row.
                _taxJurisdictions = taxJurisdictions.ToList();
            }
        }

        public IOnTaxJurisdictionItemClickListener OnTaxJurisdictionItemClickListener { private get; set; }

        public override int ItemCount
        {
            get { return _taxJurisdictions?.Count ?? 0; }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            TextViewHolder viewHolder;

            if (viewType == HeaderType)
            {
                var v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.listitem_tax_jurisdiction_header, parent, false);
                viewHolder = new HeaderViewHolder(v);
            }
            else
            {
                var v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.listitem_tax_jurisdiction, parent, false);
                // The listener is copied at creation, so the adapter's listener has to be set
                // before the rows are first created.
                viewHolder = new TaxJurisdictionViewHolder(v) { OnTaxJurisdictionItemClickListener = OnTaxJurisdictionItemClickListener };
            }

            // Headers and items both get the dialog padding.
            SetViewPaddingForDialogIfNecessary(viewHolder.TextView);

            return viewHolder;
        }
        
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var taxJurisdictionToBind = _taxJurisdictions[position];

            var taxJurisdictionHolder = holder as TaxJurisdictionViewHolder;
            var headerHolder = holder as HeaderViewHolder;
            if (taxJurisdictionHolder != null)
            {
                taxJurisdictionHolder.UntranslatedJurisdiction = taxJurisdictionToBind;
                taxJurisdictionHolder.Text = _displayTranslator(taxJurisdictionToBind);
            }
            else if (headerHolder != null)
            {
                // Only the RS.OTHER header gets a divider, not the zip code header at position 0;
                // header text is shown untranslated.
                headerHolder.HasDivider = taxJurisdictionToBind == RS.OTHER;
                headerHolder.Text = taxJurisdictionToBind;
            }
        }

        public override int GetItemViewType(int position)
        {
            if (_hasZipSpecificJurisdictions)
            {
                // Header detection applies only in ZIP mode; in the flat list even an entry equal
                // to RS.OTHER is an ordinary item.
                if (position == 0 || _taxJurisdictions[position] == RS.OTHER)
                {
                    return HeaderType;
                }
            }

            return ItemType;
        }

        private void SetViewPaddingForDialogIfNecessary(View view)
        {
            if (_isInDialog)
            {
                if (_horizontalPadding == -1)
                {
                    // Reads preferenceTopMargin from SettingsStyle with a default of 0, and
                    // Recycle releases the TypedArray once the value is taken.
                    TypedArray attributes = view.Context.ObtainStyledAttributes(Resource.Style.SettingsStyle, new[] { Resource.Attribute.preferenceTopMargin });
                    _horizontalPadding = attributes.GetDimensionPixelSize(0, 0);
                    attributes.Recycle();
                }

                // Only the left padding is replaced; the top, right and bottom values are kept.
                view.SetPadding(_horizontalPadding, view.PaddingTop, view.PaddingRight, view.PaddingBottom);
            }
        }
    }
}
