/*
 * Activity that hosts the sketch properties fragment below a toolbar with an up button. When
 * shared static data is ready, it reuses or adds the fragment and shows its title. Otherwise, if
 * initialization should start, it launches the initialization activity for a result, carrying the
 * estimate key and keeping the saved state in its own intent.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Runtime;
using Android.Content;
using EldeRex.AndroidShared.Utilities;

using EldeRex.AndroidShared.Activities;
using Android.Support.V4.App;

namespace EldeRex.Sketch
{
    [Activity(Label = "SketchPropertiesActivity")]
    public class SketchPropertiesActivity : Android.Support.V7.App.AppCompatActivity
    {
        const string SavedStateKey = "EldeRex.Sketch.SketchProperitesActivity.SavedStateKey";
        const int InitializationRequestCode = 1070;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The base class receives the saved state only when statics are not ready; otherwise
            // it gets null.
            base.OnCreate(InitializationHelper.AreStaticsReady() ? null : savedInstanceState);
            SetContentView(2131427489);

            Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(2131232034);
            toolbar.SetTitleTextAppearance(this, 2131689472);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            if (InitializationHelper.AreStaticsReady())
            {

                FinishCreate(savedInstanceState);
            }
            else if (InitializationHelper.ShouldStartInitialization())
            {

                // The saved state is kept as an intent extra, and the estimate key is copied so
                // the initialization activity works on the same estimate.
                Intent.PutExtra(SavedStateKey, savedInstanceState);
                Intent callLogin = new Intent(this, typeof(InitializationActivity));
                EstimateKeyUtil.CopyEstimateKey(Intent, callLogin);
                StartActivityForResult(callLogin, InitializationRequestCode);

            }

        }

        protected void FinishCreate(Bundle savedInstanceState)
        {

            // Reuses a fragment already registered under this tag, so the container does not
            // receive a second copy.
            SketchPropertiesFragment sPF = SupportFragmentManager?.FindFragmentByTag("EldeRex.sketchdroid.SketchPropertiesView")
                as SketchPropertiesFragment;

            if (sPF == null)
            {
                sPF = new SketchPropertiesFragment();
                SupportFragmentManager.BeginTransaction().Replace(
                    2131231266, sPF, "EldeRex.sketchdroid.SketchPropertiesView").Commit();
            }

            // Uses an empty title when the fragment has none.
            SupportActionBar.Title = sPF.Title ?? string.Empty;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The toolbar's up button acts like the back button.
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
