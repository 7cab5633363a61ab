/*
 * Hosts the login help screen as a full activity, with a toolbar title and a LoginHelpFragment
 * filling help_container. The wizard opens it only on small screens. Setup is split in two:
 * OnCreate may first launch InitializationActivity. FinishCreate then runs either at once, when
 * statics are ready, or from OnActivityResult when initialization returns. As IPermissionHost it
 * receives permission results for the fragment's permission granter and rebroadcasts them locally,
 * where the fragment's receiver picks them up.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Shared.Util;
using Shared.Res;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Services;

namespace EldeRex.Login
{
    [Activity]
    public class LoginHelpActivity : XactActivity, IPermissionHost
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.wiz__activity_login_help);

            if(InitializationHelper.ShouldStartInitialization())
            {
                StartActivityForResult(new Intent(this, typeof(InitializationActivity)), InitializationRequestCode);
            }

            if(InitializationHelper.AreStaticsReady())
            {
                FinishCreate();
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Any result for the initialization request, success or not, completes the deferred
            // setup.
            if(requestCode == InitializationRequestCode)
            {
                FinishCreate();
            }
        }

        private void FinishCreate()
        {
            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.action_bar);
            SetSupportActionBar(toolbar);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            // The toolbar carries the title, which is why the fragment hides its own help_title on
            // small screens.
            FindViewById<TextView>(Resource.Id.title).Text = RS.NEW_TO_JALTEREL;

            // After a recreate, the fragment manager already holds the tagged fragment. A new one
            // is only created and added when none is found, which avoids a duplicate.
            Android.Support.V4.App.Fragment fragment = SupportFragmentManager.FindFragmentByTag(LoginHelpFragment.FragmentTag);
            if(fragment == null)
            {
                // The int array the wizard placed under ExpandedSections is cast back to
                // HelpSection values. For example, {0, 2} becomes FendanexId and OnlineInstance.
                fragment = LoginHelpFragment.Create(Intent.GetIntArrayExtra("ExpandedSections").Cast<LoginHelpFragment.HelpSection>().ToArray());
                Android.Support.V4.App.FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
                transaction.Replace(Resource.Id.help_container, fragment, LoginHelpFragment.FragmentTag);
                transaction.Commit();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch(item.ItemId)
            {
                // The toolbar's up arrow behaves like the back button.
                case Android.Resource.Id.Home:
                    OnBackPressed();
                    return true;

                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
            Finish();
        }

        public AppCompatActivity GetHostActivity()
        {
            return this;
        }

        public void PermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            BroadcastResults(requestCode, permissions, grantResults);
        }

        private void BroadcastResults(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            // Wrapping the results and sending them through LocalBroadcastManager lets
            // LoginHelpFragment, registered for these broadcasts while started, react to its
            // CALL_PHONE result.
            var results = new XactPermissionResults(requestCode, permissions, grantResults);
            LocalBroadcastManager.GetInstance(this).SendBroadcast(results.ToIntent());
        }
    }
}
