/*
 * Host activity that shows a single preference fragment, chosen by a tag string passed in the
 * intent. When app statics are not ready, it discards saved state and starts an initialization
 * activity. It then builds the fragment only after initialization reports back. Otherwise it
 * builds the fragment right away. Only the profile-selection and advanced-settings tags are
 * recognised.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V4.App;
using Android.Content;
using EldeRex.AndroidShared.Activities;
using Android.Support.V7.Widget;
using Android.Support.V7.Preferences;
using System;
using EldeRex.AndroidShared.Utilities;
using Android.Views;
using EldeRex.UserSettings.Profiles;

namespace EldeRex.UserSettings
{
	[Activity (Label = "PreferenceSyncActivity")]			
	public class PreferenceSyncActivity : AppCompatActivity
	{
        private const int InitializationCode = 997;

        public const string FragmentTagKey = "PreferenceSyncActivity.FragmentTagKey";
		
		protected override void OnCreate (Bundle savedInstanceState)
		{
            // Passing null when statics are not ready means no fragments are restored from saved
            // state before initialization finishes.
            base.OnCreate(InitializationHelper.AreStaticsReady() ? savedInstanceState : null);

            if (InitializationHelper.ShouldStartInitialization())
            {
                StartActivityForResult(new Intent(this, typeof(InitializationActivity)), InitializationCode);
            }

            SetContentView(2131427489);

            Toolbar mToolbar = FindViewById<Toolbar>(2131232034);
            mToolbar.SetTitleTextAppearance(this, 2131689472);
            SetSupportActionBar(mToolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            if (InitializationHelper.AreStaticsReady())
            {
                FinishCreate();
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Any result code from initialization continues creation.
            if (requestCode == InitializationCode)
            {
                FinishCreate();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if(item.ItemId == Android.Resource.Id.Home)
            {
                // The Up arrow behaves like the Back button.
                OnBackPressed();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        private void FinishCreate()
        {
            string fragmentTag = Intent.GetStringExtra(FragmentTagKey);
            // An existing fragment found under the tag, for example after recreation, is reused.
            // The IsAdded check stops it from being replaced again.
            var fragment = (SupportFragmentManager.FindFragmentByTag(fragmentTag) as PreferenceFragmentCompat) ?? CreateFragment(fragmentTag);
            if (!fragment.IsAdded)
            {
                SupportFragmentManager.BeginTransaction().Replace(2131231266, fragment, fragmentTag).Commit();
            }
        }

        private PreferenceFragmentCompat CreateFragment(string tag)
        {
            switch (tag)
            {
                case "EldeRex.UserSettings.ProfileSelectionSyncFragment":
                    return new ProfileSelectionSyncFragment();
                case AdvancedSettingsFragment.FragmentTag:
                    return new AdvancedSettingsFragment();
                default:
                    // An unknown tag, or a missing extra that gives null, throws here.
                    throw new ArgumentException(tag);
            }
        }
    }
}
