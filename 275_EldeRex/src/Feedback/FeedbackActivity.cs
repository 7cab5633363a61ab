/*
 * Hosts the feedback screen: it starts initialization when needed, sets up a toolbar with an up
 * button, and adds a single FeedbackFragment seeded with the current user's name and email and the
 * caller's sorry-text flag.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Shared.Data;
using Shared.Res;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Feedback
{
    [Activity(Label = "Feedback")]
    public class FeedbackActivity : XactActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // When statics aren't ready, null saved state is passed so the base class does not
            // restore fragments whose state depends on data that is not loaded yet.
            base.OnCreate(InitializationHelper.AreStaticsReady() ? savedInstanceState : null);

            if (InitializationHelper.ShouldStartInitialization())
            {
                // If we've been recreated by Android we also need to start the initialization,
                // even though it should be running.
                StartActivityForResult(new Intent(this, typeof(AndroidShared.Activities.InitializationActivity)), InitializationRequestCode);
            }

            SetContentView(Resource.Layout.feedback);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.SetTitleTextAppearance(this, Resource.Style.XactToolbarTitle);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.Title = RS.FEEDBACK;

            // The fragment reads the global user record, so it is only created once statics are
            // ready.
            if (InitializationHelper.AreStaticsReady())
            {
                var fragment = SupportFragmentManager.FindFragmentByTag(FeedbackFragment.FragmentTag);
                // A fragment kept across recreation is found by its tag and reused, so a second
                // copy is never added.
                if (fragment == null)
                {
                    //We need to pass in default values of the people name and email
                    var defaultName = GlobalXm8StateWrapper.Xm8State.UserRecord.Name;
                    var defaultEmail = GlobalXm8StateWrapper.Xm8State.UserRecord.Email;

                    // The extra defaults to true, so the sorry text shows unless the launcher
                    // passes false.
                    fragment = FeedbackFragment.Create(Intent.GetBooleanExtra(FeedbackFragment.ShouldShowSorryTextKey, true), defaultName, defaultEmail);
                    SupportFragmentManager.BeginTransaction()
                                          .Add(Resource.Id.activity_feedback__content, fragment, FeedbackFragment.FragmentTag)
                                          .Commit();
                }
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The toolbar's up arrow behaves like the back button.
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
