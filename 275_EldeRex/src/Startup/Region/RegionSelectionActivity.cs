/*
 * Hosts the region selection fragment full-screen and, once a region is confirmed, restarts
 * StartupActivity in a cleared task so startup runs again with the new region.
 */
using Android.App;
using Android.Content;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;

namespace EldeRex.Startup.Region
{
	[Activity(Label = "")]
	public class RegionSelectionActivity : AppCompatActivity, IRegionSelectedListener
	{
		private const string RegionSelectionFragmentTag = "RegionSelectionFragmentTag";

		protected override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.ContentFrame);

			// On recreation the fragment manager restores the tagged fragment itself, so adding
			// another here would stack a duplicate.
			if (SupportFragmentManager.FindFragmentByTag(RegionSelectionFragmentTag) == null)
			{
				ShowFragment(new RegionSelectionFragment());
			}

			Window.DecorView.SystemUiVisibility = (StatusBarVisibility)Android.Views.SystemUiFlags.LayoutFullscreen;
		}

		private void ShowFragment(Android.Support.V4.App.Fragment fragment)
		{
			var transaction = SupportFragmentManager.BeginTransaction();
			transaction.Replace(Resource.Id.overarching_view, fragment, RegionSelectionFragmentTag);
			transaction.Commit();
		}


		public void OnRegionSelected()
		{
			var intent = new Intent(this, typeof(StartupActivity));

			// Clearing the task drops this screen from the back stack, so Back cannot return to
			// region selection.
			intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
			StartActivity(intent);
		}
	}
}
