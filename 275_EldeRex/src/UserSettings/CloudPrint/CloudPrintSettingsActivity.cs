using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.UserSettings.CloudPrint
{
	/// <summary>
	/// This activity allows the user to enter cloud print settings. This class functions just to
	/// provide a host location (screen contents start as empty) for the CloudPrintSettingsFragment.
	/// </summary>
	[Activity(Label = "CloudPrintSettingsActivity")]
	public class CloudPrintSettingsActivity : AppCompatActivity
	{
		/// <summary>
		/// Request code for the initialization activity; its result triggers FinishCreate.
		/// </summary>
		private const int InitializationCode = 667;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			// The activity might be destroyed by the Android OS while the user is in another activity
			// and when this activity is restored, we need to restore it previous state when possible
			base.OnCreate(InitializationHelper.AreStaticsReady() ? savedInstanceState : null);

			// When initialization is needed, the fragment is added only after the initialization
			// activity returns, through OnActivityResult.
			if (InitializationHelper.ShouldStartInitialization())
			{
				StartActivityForResult(new Intent(this, typeof(InitializationActivity)), InitializationCode);
			}

			SetContentView(Resource.Layout.LayoutGenericActivity);

			var toolbar = FindViewById<Toolbar>(Resource.Id.GenericActivityToolbar);
			toolbar.SetTitleTextAppearance(this, Resource.Style.ToolbarTitleStyle);
			SetSupportActionBar(toolbar);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			SupportActionBar.SetHomeButtonEnabled(true);

			SupportActionBar.Title = Shared.Res.RS.LBL_SETTINGS_CLOUDPRINT;

			if (InitializationHelper.AreStaticsReady())
			{
				FinishCreate();
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
		}

		protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			if (requestCode == InitializationCode)
			{
				// Runs for any result code, so the fragment is added even if initialization
				// reports failure.
				FinishCreate();
			}
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == Android.Resource.Id.Home)
			{
				OnBackPressed();
				return true;
			}
			return base.OnOptionsItemSelected(item);
		}

		private void FinishCreate()
		{
			// Replace rather than Add, so calling this again never stacks a second fragment in the
			// container.
			SupportFragmentManager.BeginTransaction().
				Replace(Resource.Id.GenericActivityFragmentContainer, new CloudPrintSettingsFragment(), "CloudPrintSettings").
				Commit();
		}
	}
}
