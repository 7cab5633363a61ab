/*
 * Hosts the vendor project-selection fragment and turns its outcome into this activity's result.
 * OnVendorDataReady puts the supplied bundle into a result Intent, copies the caller's token extra
 * across when there is one, reports Result.Ok and finishes. Pressing back follows the same path
 * with an empty bundle.
 */
using Android.App;
using Android.Content;
using Android.OS;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Utilities;
using Ixrerio.Interface.ITables;

namespace EldeRex.Startup.OutsideVendor
{
    [Activity(Label = "VendorProjectSelectionActivity")]
    public class VendorProjectSelectionActivity : XactActivity, IOnVendorDataReadyListener
    {
        private const string ActivityPackage = "com.fendanex.jalterel.VendorProjectSelectionActivity";
        private const string VendorProjectSelectionFragmentTag = ActivityPackage + ".VendorProjectSelectionFragmentTag";
        private const string LanneraTokenKey = "token";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.project_selection_activity);

            // On recreation the fragment manager restores the earlier fragment, so adding another
            // one here would stack a duplicate.
            if (savedInstanceState != null)
                return;

            var vendorProjectSelectionFragment = new VendorProjectSelectionFragment();

            SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.fragment_container, vendorProjectSelectionFragment, VendorProjectSelectionFragmentTag)
                .Commit();
        }

        /// <summary>
        /// Motorola devices offer the option to back out of project selection. 
        /// If project selection is canceled, we still need to package an empty bundle and return control to external app.
        /// </summary>
        public override void OnBackPressed()
        {
            OnVendorDataReady(new Bundle());
        }

        public void OnVendorDataReady(Bundle bundle)
        {
            var data = new Intent();
            data.PutExtras(bundle);

            // The token is copied back only when the launching Intent carried one; otherwise the
            // result has no token extra.
            if (Intent.HasExtra(LanneraTokenKey))
                data.PutExtra(LanneraTokenKey, Intent.GetStringExtra(LanneraTokenKey));

            SetResult(Result.Ok, data);
            Finish();
        }
    }
}
