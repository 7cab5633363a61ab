/*
 * Hosts TaxJurisdictionFragment under a toolbar and returns the chosen jurisdiction to the caller.
 * The activity closes at once if InitializationHelper reports the statics are not ready. It adds
 * the fragment only on a fresh start and sets itself as the fragment's listener again on every
 * resume. When the fragment reports a change, the value goes back in the result Intent under
 * TaxJurisdictionKey with Result.Ok and the activity finishes.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Shared.Res;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.ClaimInfo.Pricing.TaxJurisdiction
{
    [Activity(Label = "TaxJurisdictionActivity")]
    public class TaxJurisdictionActivity : AppCompatActivity, TaxJurisdictionFragment.IOnTaxJurisdictionChangedListener
    {
        public const string TaxJurisdictionKey = "TaxJurisdiction";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Passing null when the statics are not ready stops the base class from restoring
            // saved fragments before Finish runs.
            base.OnCreate(InitializationHelper.AreStaticsReady() ? savedInstanceState : null);

            if (!InitializationHelper.AreStaticsReady())
            {
                Finish();
                return;
            }
            
            SetContentView(Resource.Layout.TakeScreenShot);

            var toolbar = FindViewById<Toolbar>(Resource.Id.action_bar);
            toolbar.SetTitleTextAppearance(this, Resource.Style.ActionBarTitleSize);
            SetSupportActionBar(toolbar);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.Title = RS.TAX_JURISDICTION;

            // Only recreate fragment if there's not one already
            if (savedInstanceState == null)
            {
                var ft = SupportFragmentManager.BeginTransaction();
                var tjFragment = TaxJurisdictionFragment.Create();
                // OnResume uses this tag to find the fragment again.
                ft.Add(Resource.Id.contentandmenu, tjFragment, "TaxJurisdictionFragment");
                ft.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // The toolbar's home button acts as back, so leaving this way sets no result here.
                OnBackPressed();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // The listener is a plain property that is not restored with the fragment, so it is
            // set again here after any re-creation.
            var existing = SupportFragmentManager.FindFragmentByTag("TaxJurisdictionFragment") as TaxJurisdictionFragment;
            if (existing != null)
            {
                existing.OnTaxJurisdictionChangedListener = this;
            }
        }

        public void OnTaxJurisdictionChanged(string taxJurisdiction)
        {
            var data = new Intent();
            data.PutExtra(TaxJurisdictionKey, taxJurisdiction);

            SetResult(Result.Ok, data);
            Finish();
        }
    }
}
