/*
 * Hosts the available-overrides screen: it sets up a toolbar with an up button and places the list
 * fragment in the content container. Adding the fragment waits until shared static state is ready.
 * If that state is not ready, an initialization activity is started for a result and FinishCreate
 * runs when the result arrives; otherwise FinishCreate runs at the end of OnCreate.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.UserSettings.AvailableOverrides
{
  [Activity(Label = "AvailableOverridesActivity")]
  public class AvailableOverridesActivity : AppCompatActivity
  {
    private const int InitializationCode = 668;
    private AvailableOverridesFragment _fragment;

    protected override void OnCreate(Bundle savedInstanceState)
    {
      // Saved state is dropped while statics are not ready, so no fragment is restored before
      // initialization has run; FinishCreate adds a fresh one later.
      base.OnCreate(InitializationHelper.AreStaticsReady() ? savedInstanceState : null);

      if (InitializationHelper.ShouldStartInitialization())
      {
        StartActivityForResult(new Intent(this, typeof(InitializationActivity)), InitializationCode);
      }

      SetContentView((Resource.Layout.availableoverrides_activity));
      var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
      toolbar.SetTitleTextAppearance(this, Resource.Style.BottomSmallBlueTitle);
      SetSupportActionBar(toolbar);
      SupportActionBar.SetDisplayHomeAsUpEnabled(true);
      SupportActionBar.SetHomeButtonEnabled(true);
      SupportActionBar.Title = "Available Overrides";

      if (InitializationHelper.AreStaticsReady())
      {
        FinishCreate();
      }
    }

    protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
    {
      base.OnActivityResult(requestCode, resultCode, data);

      // Any result code for the initialization request finishes creation; the result itself is not
      // checked.
      if (requestCode == InitializationCode)
      {
        FinishCreate();
      }
    }

    public override bool OnOptionsItemSelected(IMenuItem item)
    {
      if (item.ItemId == Android.Resource.Id.Home)
      {
        // The toolbar's home (up) button acts like the back button.
        OnBackPressed();
        return true;
      }

      return base.OnOptionsItemSelected(item);
    }

    private void FinishCreate()
    {
      // Looking the fragment up by tag stops a fragment restored from saved state from being added
      // a second time when the activity is recreated.
      _fragment = SupportFragmentManager.FindFragmentByTag("AvailableOverridesFragmentTag") as AvailableOverridesFragment;
      if (_fragment == null)
      {
        SupportFragmentManager
          .BeginTransaction()
          .Add(Resource.Id.content, new AvailableOverridesFragment(), "AvailableOverridesFragmentTag")
          .Commit();
      }
    }
  }
}
