/*
 * Shows one coverage row with a title, a policy limit and a deductible, filled through write-only
 * properties. The layout is inflated into this view and its three text views are looked up once.
 * The currency symbol of the current project's pricing is read at the same time. Every amount set
 * later is formatted with that symbol and prefixed by a resource label and a dash.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;


using static EldeRex.AndroidShared.Extensions.ViewExtensions;

using RS = Shared.Res.RS;
using ExtendedMath = Shared.Util.CurrencyUtil;

namespace EldeRex.AndroidShared.Controls
{
    public class CoverageView : RelativeLayout
    {
        public const int NewId = -1;

        private TextView _title;
        private TextView _policyLimit;
        private TextView _deductible;
        private string _currencySymbol;

        public string Title
        {
            set => _title.Text = value;
        }

        public double PolicyLimit
        {
            // Reads as the policy-limit label, a spaced dash, then the amount formatted with the
            // captured currency symbol.
            set => _policyLimit.Text = RS.LBL_COVERAGE_POLICY_LIMIT + " - " + ToCurrency(value);
        }

        public double Deductible
        {
            set => _deductible.Text = RS.LBL_COVERAGE_DEDUCTIBLE + " - " + ToCurrency(value);
        }

        public bool ShowDeductible
        {
            // Visibility is switched through a bool extension from ViewExtensions.
            set => _deductible.SetVisibility(value);
        }

        public CoverageView(Context context) : base(context)
        {
            Initialize();
        }

        public CoverageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public CoverageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Passing true attaches the inflated layout to this view, so the lookups below find
            // the rows as its children.
            View view  = ((LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.Coverage_View, this, true);

            _title = view.FindViewById<TextView>(Resource.Id.coverage_row_title);
            _policyLimit = view.FindViewById<TextView>(Resource.Id.coverage_row_policy_limit);
            _deductible = view.FindViewById<TextView>(Resource.Id.coverage_row_deductible);
            // Read once at construction and used for every amount this view formats.
            _currencySymbol = ModelManager.CurrentProjectModel.Pricing.GetCurrentCurrencySymbol();
        }

        private string ToCurrency(double value)
        {
            return ExtendedMath.GetRoundedFormattedCurrency(value, _currencySymbol);
        }
    }
}
