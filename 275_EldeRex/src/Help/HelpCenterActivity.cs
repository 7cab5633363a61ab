/*
 * Hosts the help center screen: it sets up a toolbar with an up button and, once shared static
 * data is ready, puts a HelpCenterFragment into the container. If initialization has to run, it
 * starts InitializationActivity for a result and defers adding the fragment until OnActivityResult
 * sees the matching request code. Saved state goes to the base only when statics are ready, so the
 * framework does not restore fragments before initialization.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Shared.Res;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Help
{
    [Activity(Label = "HelpCenterActivity")]
    public class HelpCenterActivity : AppCompatActivity
    {
        /// <summary>
        /// Request code that ties the InitializationActivity result back to FinishCreate in
        /// OnActivityResult.
        /// </summary>
        private const int InitializationCode = 666;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Passing null discards saved state, so fragments from a previous instance are not
            // recreated while static data is still missing.
            base.OnCreate(InitializationHelper.AreStaticsReady() ? savedInstanceState : null);

            if (InitializationHelper.ShouldStartInitialization())
            {
                StartActivityForResult(new Intent(this, typeof(InitializationActivity)), InitializationCode);
            }

            SetContentView(Resource.Layout.projectdock_create);

            Toolbar toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.SetTitleTextAppearance(this, Resource.Style.TextAppearance_ActionBar_Title);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.Title = RS.HELP_CENTER;

            // When statics are not ready, the fragment is added later, from OnActivityResult.
            if (InitializationHelper.AreStaticsReady())
            {
                FinishCreate();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // The toolbar's up button behaves exactly like the back button.
                OnBackPressed();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // FinishCreate runs for this request code whatever the resultCode is.
            if (requestCode == InitializationCode)
            {
                FinishCreate();
            }
        }

        private void FinishCreate()
        {
            AddHelpCenterFragment();
        }

        private void AddHelpCenterFragment()
        {
            // Replace rather than Add keeps a single fragment in the container, even if this runs
            // more than once.
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.container, new HelpCenterFragment(), "EldeRex.Help.HelpCenterFragment").Commit();
        }
    }
}
