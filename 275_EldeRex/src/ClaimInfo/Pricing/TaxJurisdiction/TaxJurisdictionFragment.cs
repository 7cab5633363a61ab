/*
 * Lets the user pick a tax jurisdiction from the current project's pricing model, either in an
 * AlertDialog or as an embedded view, and writes the choice back to the model. SetupView puts a
 * no-selection entry first, passes the property address's ZIP-specific names when the model has
 * them, and registers itself as the adapter's click listener. OnClick turns the no-selection entry
 * into null and RS.NONE into Core.Data.Strings.NoneString before storing it, then tells the change
 * listener.
 */
using System.Linq;

using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;

using Shared.Project;
using Shared.Res;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;

namespace EldeRex.ClaimInfo.Pricing.TaxJurisdiction
{
    public class TaxJurisdictionFragment : DialogFragment, TaxJurisdictionAdapter.IOnTaxJurisdictionItemClickListener
    {
        public interface IOnTaxJurisdictionChangedListener
        {
            void OnTaxJurisdictionChanged(string taxJurisdiction);
        }

        public const string FragmentTag = "TaxJurisdictionFragment";

        private PricingModel _pricingModel;

        public IOnTaxJurisdictionChangedListener OnTaxJurisdictionChangedListener { private get; set; }

        public static TaxJurisdictionFragment Create()
        {
            return new TaxJurisdictionFragment();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The model is captured here; OnCreateDialog and OnCreateView run later and depend on
            // it in SetupView.
            _pricingModel = ModelManager.CurrentProjectModel.Pricing;
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Inflated with no parent because the AlertDialog hosts the view.
            var view = Activity.LayoutInflater.Inflate(Resource.Layout.fragment_tax_jurisdiction, null);
            var builder = new AlertDialog.Builder(Activity)
                .SetView(view)
                .SetTitle(RS.TAX_JURISDICTION);

            SetupView(view);

            return builder.Create();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // In dialog mode, deferring to the base keeps the view built in OnCreateDialog and
            // avoids inflating a second copy.
            if (ShowsDialog)
            {
                return base.OnCreateView(inflater, container, savedInstanceState);
            }

            var view = inflater.Inflate(Resource.Layout.fragment_tax_jurisdiction, container, false);
            SetupView(view);

            return view;
        }

        private void SetupView(View view)
        {
            var taxJurisdictions = _pricingModel.TaxJurisdictionsNamesWithNoneOption.ToList();
            // The no-selection entry takes index 0, ahead of the model's names and their none
            // option.
            taxJurisdictions.Insert(0, XactSpinner.NoSelectionString);

            // ShowsDialog tells the adapter whether to apply the dialog padding.
            var adapter = new TaxJurisdictionAdapter(taxJurisdictions.ToArray(),
                                                     _pricingModel.HasTaxJurisdictionForPropertyAddress ? _pricingModel.TaxJurisdictionNameForPropertyAddress : null,
                                                     _pricingModel.GetZipCodeForPropertyAddress(),
                                                     ModelManager.TranslatorModel.SalesTaxDescToDisplay,
                                                     ShowsDialog)
            {
                OnTaxJurisdictionItemClickListener = this
            };

            var recyclerView = view.FindViewById<RecyclerView>(Resource.Id.tax_jurisdiction_list);
            recyclerView.SetLayoutManager(new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false));
            recyclerView.SetAdapter(adapter);
            recyclerView.AddItemDecoration(new TaxJurisdictionDividerDecoration(Activity));
            // The list's size never changes after setup, so the RecyclerView can skip layout
            // passes caused by size changes.
            recyclerView.HasFixedSize = true;
        }

        public void OnClick(string taxJurisdiction)
        {
            // The listener gets null for no selection. For RS.NONE the model stores NoneString,
            // but the listener still gets the RS.NONE string.
            if (taxJurisdiction == XactSpinner.NoSelectionString)
            {
                taxJurisdiction = null;
                _pricingModel.TaxJurisdiction = null;
            }
            else if (taxJurisdiction == RS.NONE)
            {
                _pricingModel.TaxJurisdiction = global::Core.Data.Strings.NoneString;
            }
            else
            {
                _pricingModel.TaxJurisdiction = taxJurisdiction;
            }

            OnTaxJurisdictionChangedListener?.OnTaxJurisdictionChanged(taxJurisdiction);
        }
    }
}
