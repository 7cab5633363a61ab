/*
 * Shows the profile selection sync screen: it sets up a toolbar with an up button, then places a
 * ProfileSelectionSyncFragment in fragment_container. If app-wide initialization is not ready, it
 * first launches InitializationActivity for a result and adds the fragment only when that activity
 * returns. Otherwise it adds the fragment straight from OnCreate. FinishCreate is the only place
 * the fragment is attached, and it reuses a fragment already registered under the same tag.
 */
using System;


using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Content;
using Android.Support.V4.App;
using Shared;
using Shared.Res;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.UserSettings.Profiles
{
    [Activity(Label = "ProfileSelectionSyncActivity")]
    public class ProfileSelectionSyncActivity : AppCompatActivity
    {
        /// <summary>
        /// Request code that links the result in OnActivityResult to the InitializationActivity
        /// launch.
        /// </summary>
        const int InitializationCode = 997;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Saved state is passed on only when statics are ready, so the framework does not
            // restore earlier fragments before initialization has run.
            base.OnCreate(InitializationHelper.AreStaticsReady() ? savedInstanceState : null);

            if (InitializationHelper.ShouldStartInitialization())
            {
                StartActivityForResult(new Intent(this, typeof(InitializationActivity)), InitializationCode);
            }

            SetContentView(Resource.Layout.preference_sync_activity);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.SetTitleTextAppearance(this, Resource.Style.toolbar_title);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.Title = RS.PROFILES;

            // If statics are not ready here, the fragment is added later from OnActivityResult.
            if (InitializationHelper.AreStaticsReady())
            {
                FinishCreate();
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Any result code from the initialization activity, including a cancel, goes on to
            // FinishCreate.
            if (requestCode == InitializationCode)
            {
                FinishCreate();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The toolbar's up arrow is handled like the back button.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        void FinishCreate()
        {
            var fragment = SupportFragmentManager.FindFragmentByTag("EldeRex.UserSettings.ProfileSelectionSyncFragment") as ProfileSelectionSyncFragment ??
                           new ProfileSelectionSyncFragment();
            // A fragment found by tag, such as one restored after rotation, is already added and
            // is left alone, so the container never holds two copies.
            if (!fragment.IsAdded)
            {
                SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.fragment_container, fragment, "EldeRex.UserSettings.ProfileSelectionSyncFragment")
                .Commit();
                   
            }
        }
    }
}
