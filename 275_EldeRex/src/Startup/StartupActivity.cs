/*
 * Serves as the launcher entry point and routes the user onward. It sends the user to region
 * selection when none is stored, to initialization when required, and then to the login wizard, to
 * an estimate picker for an external select-estimate request, to an import of a file opened with
 * the app, or to tips or the project list. An incoming content URI is first copied into the cache
 * directory. Targets opened through LaunchActivity replace the task; the estimate picker is
 * started for a result that is then passed back to the caller.
 */
using System;
using System.IO;

using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Java.IO;
using Shared.Data;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Estimate;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Login;
using EldeRex.ProjectLists;
using EldeRex.Startup.Region;
using EldeRex.Startup.OutsideVendor;
using Shared.IoC;
using Shared.Logging;
using EldeRex.Startup.PropertyInsight;
using Jalterel.SketchCam.Shared;
using EldeRex.Tips;

namespace EldeRex.Startup
{
	[Activity(Label = "Jalterel", MainLauncher = true, Icon = "@mipmap/ic_launcher", Name = "elderex.StartupActivity")]
	[IntentFilter(new[] { StartupActivity.SelectEstimateIntentFilter }, Categories = new[] { Intent.CategoryDefault })]
	public class StartupActivity : AppCompatActivity
	{
		public const string SelectEstimateIntentFilter = "com.fendanex.jalterel.intent.action.SELECT_ESTIMATE";
		private const int SelectEstimateCode = 1234;
		private const int InitializationCode = 123;

		private Android.Net.Uri _intentData;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Support launchers / notifications opening a second task
			if (!this.IsTaskRoot && this.Intent.Action != StartupActivity.SelectEstimateIntentFilter)
			{
				Finish();
				return;
			}

			SetContentView(Resource.Layout.StartUpLayout);

			// Kept so FinishStartUp can tell a file-open launch from a plain one.
			_intentData = Intent.Data;
			if (_intentData != null)
			{
				Savefile(_intentData);
			}
		}

		protected override void OnResume()
		{
			base.OnResume();

			// Check if region has been selected
			if (EldeRex.AndroidShared.Preferences.Instance.ApplicationRegion == -1)
			{
				LaunchActivity(typeof(RegionSelectionActivity));
			}
			else if (InitializationHelper.ShouldStartInitialization())
			{
				StartActivityForResult(new Intent(this, typeof(InitializationActivity)), InitializationCode);
			}
			else if(InitializationHelper.AreStaticsReady())
			{
				FinishStartUp();
			}
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			// Startup continues whatever result initialization returned.
			if (requestCode == InitializationCode)
			{
				FinishStartUp();
			}
			else if (requestCode == SelectEstimateCode)
			{
				// Forwards the chosen estimate to the app that sent the select-estimate request,
				// always as Ok, as VendorProjectSelectionActivity answers even a cancelled selection.
				SetResult(Result.Ok, data);
				Finish();
			}
		}

		private void LaunchActivity(Type type)
		{
			var intent = new Intent(this, type);
			// NewTask together with ClearTask replaces the whole task, so the launched activity
			// becomes its root.
			intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);

			// A select-estimate request keeps its action and extras so that the next screen can
			// still answer it.
			if (Intent.Action == StartupActivity.SelectEstimateIntentFilter)
			{
				intent.SetAction(Intent.Action);

				if (Intent.Extras != null)
				{
					intent.PutExtras(Intent.Extras);
				}
			}
			else
			{
				// Shared text reaches only the import and login screens, along with the original
				// data URI.
				if ((type == typeof(PropertyInsightImportActivity) || type == typeof(LoginWizardActivity))
					&& Intent.HasExtra(Intent.ExtraText))
				{
					intent.PutExtras(Intent.Extras);
					intent.SetData(Intent.Data);
				}

				if (type == typeof(TipsActivity))
				{
					intent.PutExtra("new_update_or_install", true);
				}
			}
			
			StartActivity(intent);			
		}

		private void Savefile(Android.Net.Uri sourceuri)
		{
			// I/O failures from either stream are swallowed, so startup goes on without the file.
			try
			{
				var filename = sourceuri.LastPathSegment; //start is "content://com.android.externalstorage.documents/" and want to cut of the part before the (flat-)filename.

				var cacheDirPath = Path.GetFullPath(this.CacheDir.AbsolutePath).TrimEnd(Path.DirectorySeparatorChar);
				// GetFileName drops any directory part of the last segment. The check below skips
				// the copy unless the result lies directly inside the cache directory, so a
				// segment like "docs/plan.pdf" is copied to the cache root as "plan.pdf".
				var outputStreamPath = Path.GetFullPath(Path.Combine(cacheDirPath, Path.GetFileName(filename)));
				if (!string.Equals(Path.GetDirectoryName(outputStreamPath), cacheDirPath, StringComparison.Ordinal))
				{
					return;
				}

				var inputStream = new BufferedInputStream(this.ContentResolver.OpenInputStream(sourceuri));

				System.IO.FileStream file = new FileStream(outputStreamPath, FileMode.Create, System.IO.FileAccess.ReadWrite);
				BufferedOutputStream outStream = new BufferedOutputStream(file);

				byte[] buf = new byte[1024];
				int bytesRead;
				// Copies in 1024-byte chunks until Read returns -1 at the end of the stream.
				while ((bytesRead = inputStream.Read(buf)) != -1)
				{
					outStream.Write(buf, 0, bytesRead);
				}

				inputStream.Close();
				outStream.Close();
			}
			catch (Java.IO.IOException)
			{
			}
			catch (System.IO.IOException)
			{
			}
		}

		private void FinishStartUp()
		{
			// Start our login activity and show the login wizard (if the user has logged out or is not logged in)
			bool wizardNeeded = !EldeRex.AndroidShared.Preferences.Instance.IsLoggedIn;
			// The wizard runs when the user is not logged in, when login is required or when
			// global data is unsynced; a pending initial profile sync also routes there below.
			wizardNeeded = wizardNeeded || GlobalXm8StateWrapper.LoginRequired ||
			               !EldeRex.AndroidShared.Preferences.Instance.GlobalDataSynced;

			bool needToSyncProfiles = !EldeRex.AndroidShared.Preferences.Instance.HasPerformedInitialProfileSync;

			if (wizardNeeded || needToSyncProfiles)
			{
				LaunchActivity(typeof(LoginWizardActivity));
			}
			else if (this.Intent.Action == StartupActivity.SelectEstimateIntentFilter)
			{
				var intent = new Intent(this, typeof(VendorProjectSelectionActivity));
				intent.SetAction(this.Intent.Action);
				if (this.Intent.Extras != null)
					intent.PutExtras(this.Intent.Extras);

				// Started for a result rather than through LaunchActivity, so this activity stays
				// alive to relay the chosen estimate in OnActivityResult.
				StartActivityForResult(intent, SelectEstimateCode);
			}
			else if (_intentData != null)
			{
				IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>().StartQueueIfNeeded();
				IoCContainer.Instance.Resolve<IQueueManager<ICRUDQueueTask>>().StartQueueIfNeeded();
				LaunchActivity(typeof(PropertyInsightImportActivity));
			}
			else
			{
				IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>().StartQueueIfNeeded();
				IoCContainer.Instance.Resolve<IQueueManager<ICRUDQueueTask>>().StartQueueIfNeeded();
				AppStateLogger.Instance(EldeRex.AndroidShared.Preferences.Instance.InstanceId, EldeRex.AndroidShared.Preferences.Instance.InstanceName, GlobalXm8StateWrapper.Xm8State.InstanceType.ToString(), false);

				// A stored tips version below 4, say 3, opens TipsActivity with the new-install
				// flag; 4 or higher goes straight to the project list.
				var launchingActivity = EldeRex.AndroidShared.Preferences.Instance.LastViewedTipsVersionCode < 4 ?
					typeof(TipsActivity) :
					typeof(ProjectListActivity);

				LaunchActivity(launchingActivity);
			}
		}
	}
}
