/*
 * Shows advanced settings: a Wi-Fi-only sync checkbox, a certificate-pinning checkbox and a button
 * that runs a global data sync after a confirmation dialog. The sync runs in a SyncViewModel taken
 * from the activity. This fragment observes that model's progress and result, drives a
 * non-cancelable progress dialog that it finds again by tag, and handles success, rejected
 * credentials and other failures. The confirmation dialog's positive-button handler is attached in
 * OnStart and removed in OnStop, so a dialog found again by tag always calls the current fragment
 * instance.
 */
using System;
using System.Linq;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.V7.Preferences;
using Android.Views;
using Java.Lang;
using Shared.Data;
using Shared.Logging;
using Shared.Networking.Config;
using Shared.Util;
using Shared.Res;
using static Shared.SyncData.ProfileSyncTask;
using Shared.SyncQueue.Interfaces.Estimate;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Sync;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Login;
using EldeRex.ProjectLists;

namespace EldeRex.UserSettings
{
	public class AdvancedSettingsFragment : AbstractPreferenceFragment
	{
		public new const string FragmentTag = "AdvancedSettingsFragment";

		private const string ProgressFragmentTag = "AdvancedSettingsFragment.ProgressFragmentTag";
		private const string AppRestartDialogTag = "AdvancedSettingsFragment.AppRestartDialogTag";
		private const string GlobalSyncAreYouSureDialogTag = "AdvancedSettingsFragment.GlobalSyncAreYouSureDialogTag";

		private CheckBoxPreference _wifiOnly;
		private CheckBoxPreference _certPinning;
		private Preference _syncGlobalData;

		private SyncViewModel _syncViewModel;

		private Shared.Interfaces.IPreferences _preferences => Preferences.Instance;

		/// <summary>
		/// Looked up by tag rather than kept in a field, so it still finds the dialog after
		/// recreation. It is null when no dialog is showing or when the fragment has no
		/// FragmentManager.
		/// </summary>
		public TransparentProgressDialog ProgressDialog => FragmentManager?.FindFragmentByTag(ProgressFragmentTag) as TransparentProgressDialog;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			_syncViewModel = Activity.GetViewModel<SyncViewModel>();
			// Both observers use this fragment as lifecycle owner, while the view model itself
			// belongs to the activity.
			_syncViewModel.SyncProgress.Observe(this, UpdateProgress);
			_syncViewModel.SyncResult.Observe(this, OnSyncResult);
		}

		public override void OnCreatePreferences(Bundle savedInstanceState, string rootKey)
		{
			AddPreferencesFromResource(2131427367);

			SetupPreferenceViews();
		}

		public override void OnStart()
		{
			base.OnStart();
			RegisterDialogCallbacks();
		}

		public override void OnStop()
		{
			base.OnStop();
			UnRegisterDialogCallbacks();
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);
			((AppCompatActivity)this.Activity).SupportActionBar.Title = RS.ADVANCED;
		}

		private void SetupPreferenceViews()
		{
			_wifiOnly = SetupCheckBoxPreference(2131624380, RS.SETTING_VIEW_SYNC_ON_OFF, _preferences.WifiSyncOnly);
			// Pinning shows as checked only when it is not overridden, is enabled in preferences,
			// and no HTTPS proxy is on. With a proxy on, the box is also disabled below.
			_certPinning = SetupCheckBoxPreference(2131624331, RS.ENABLE_CERTIFICATE_PINNING,
				!CertificatePinningValidator.IsCertificatePinningOverridden && _preferences.IsCertificatePinningEnabled && !_preferences.IsHTTPSProxyEnabled);
			_certPinning.Enabled = !_preferences.IsHTTPSProxyEnabled;
			_syncGlobalData = SetupTextPreferenceWithIcon(2131624374, RS.SYNC_GLOBAL_DATA, RS.GLOBAL_SYNC_DESCRIPTION,
				2131165624, 2131034136);
		}

		private void ShowProgressDialog(string status)
		{
			// At most one progress dialog is shown: if one already exists under the tag, this call
			// does nothing.
			if (ProgressDialog == null)
			{
				var arguments = new TransparentProgressDialog.ArgumentsBuilder(Context)
					.SetIsDeterminate(true)
					.SetProgressText(status)
					.SetProgressTextColorResource(Android.Resource.Color.White)
					.SetProgressColorResource(Android.Resource.Color.White)
					.SetProgressBackgroundColorResource(2131034356)
					.Build();
				var dialog = new TransparentProgressDialog()
				{
					Arguments = arguments,
					Cancelable = false,
				};
				dialog.Show(FragmentManager, ProgressFragmentTag);
			}
		}

		private void HideProgressDialog()
		{
			// Dismiss goes through RunOnUiThread, so the dialog is dismissed on the UI thread
			// whichever thread calls this.
			Activity.RunOnUiThread(() =>
			{
				ProgressDialog?.Dismiss();
			});
		}

		private void StartGlobalDataSync(Bundle dialogData)
		{
			// A confirmation that arrives while a sync is already running is ignored, so a second
			// SyncAll is not started.
			if (!_syncViewModel.SyncInProgress)
			{
				ShowProgressDialog(RS.REFRESHING_DATA);
				_syncViewModel.SyncAll();
			}
		}

		private void UpdateProgress(SyncProgress progress)
		{
			// The view model is shared, so progress from any operation other than SyncAll is
			// ignored here.
			if (progress.Operation != SyncOperation.SyncAll)
			{
				return;
			}
			// Converts the fraction to a whole percent capped at 100, and NaN or infinity give 0.
			// For example, 0.456 becomes 45 and 1.2 becomes 100.
			var percent = float.IsNaN(progress.Percent) || float.IsInfinity(progress.Percent) ? 0 : System.Math.Min((int)(progress.Percent * 100), 100);
			ProgressDialog?.UpdateProgress(percent);
		}

		private void OnSyncResult(SyncResult result)
		{
			if (result.Operation != SyncOperation.SyncAll)
			{
				return;
			}
			switch (result.Result)
			{
				case ProfileSyncResult.Success:
					HideProgressDialog();
					break;
				// A rejected credential marks the user as logged out, shows a toast and opens the
				// login wizard.
				case ProfileSyncResult.InvalidCredential:
					HideProgressDialog();
					Preferences.Instance.IsLoggedIn = false;
					UiDisplayUtil.MakeCenteredToast(Activity, RS.LOGIN_REQUIRED, Android.Widget.ToastLength.Short).Show();
					StartActivity(new Android.Content.Intent(Context, typeof(LoginWizardActivity)));
					break;
				// Every other result is reported as a connection error.
				default :
					HideProgressDialog();
					var dialog = XactMessageDialogFragment.CreateDismissing(null, RS.PROFILE_SYNC_ERROR_CONNECTION, RS.OK);
					dialog.Show(Activity.SupportFragmentManager, "profile_sync_error");
					break;
			}
		}

		private void ShowAppRestartDialog()
		{
			XactMessageDialogFragment dialog = XactMessageDialogFragment.CreatePopBack(null, RS.PLEASE_RESTART_APP, RS.OK, null);
			dialog.Show(FragmentManager, AppRestartDialogTag);
		}

		private void ShowGlobalSyncAreYouSureDialog()
		{
			XactMessageDialogFragment dialog = XactMessageDialogFragment.CreateDismissing(RS.SYNC_GLOBAL_DATA, RS.PROCEED_CONFIRMATION, RS.SYNC, RS.CANCEL);
			dialog.OnPositiveButton += StartGlobalDataSync;
			dialog.Show(FragmentManager, GlobalSyncAreYouSureDialogTag);
		}

		private void RegisterDialogCallbacks()
		{
			if (FragmentManager.FindFragmentByTag(GlobalSyncAreYouSureDialogTag) is XactMessageDialogFragment syncAreYouSureDialog)
			{
				// Removing before adding leaves exactly one subscription, even if the handler is
				// still attached from an earlier start.
				syncAreYouSureDialog.OnPositiveButton -= StartGlobalDataSync;
				syncAreYouSureDialog.OnPositiveButton += StartGlobalDataSync;
			}
		}

		private void UnRegisterDialogCallbacks()
		{
			if (FragmentManager.FindFragmentByTag(GlobalSyncAreYouSureDialogTag) is XactMessageDialogFragment syncAreYouSureDialog)
			{
				syncAreYouSureDialog.OnPositiveButton -= StartGlobalDataSync;
			}
		}

		public override bool OnPreferenceChange(Preference preference, Java.Lang.Object newValue)
		{
			if (preference == _wifiOnly)
			{
				_preferences.WifiSyncOnly = (bool)newValue;

				SettingsLogger.SettingChanged(Setting.WifiOnly, _preferences.WifiSyncOnly);

				// With Wi-Fi-only turned off, the estimate, CRUD and global queue managers are
				// each asked to start if needed.
				if (!_preferences.WifiSyncOnly)
				{
					Shared.IoC.IoCContainer.Instance.Resolve<Shared.SyncQueue.Interfaces.Shared.IQueueManager<IEstimateQueueItem>>().StartQueueIfNeeded();
					Shared.IoC.IoCContainer.Instance.Resolve<Shared.SyncQueue.Interfaces.Shared.IQueueManager<Shared.SyncQueue.Interfaces.CRUD.ICRUDQueueTask>>().StartQueueIfNeeded();
					Shared.IoC.IoCContainer.Instance.Resolve<Shared.SyncQueue.Interfaces.Shared.IQueueManager<Shared.SyncQueue.Interfaces.Global.IGlobalQueueTask>>().StartQueueIfNeeded();
				}
			}
			else if (preference == _certPinning)
			{
				_preferences.IsCertificatePinningEnabled = (bool)newValue;
				// Any override is cleared so the user's explicit choice applies. The restart
				// dialog follows because the new setting is meant to take effect on restart.
				CertificatePinningValidator.IsCertificatePinningOverridden = false;
				SettingsLogger.SettingChanged(Setting.CertificatePinning, _preferences.IsCertificatePinningEnabled);

				ShowAppRestartDialog();
			}

			// Returning true lets the preference keep the new value, including for preferences not
			// handled above.
			return true;
		}

		public override bool OnPreferenceClick(Preference preference)
		{
			if (preference == _syncGlobalData)
			{
				ShowGlobalSyncAreYouSureDialog();
			}
			return true;
		}
	}
}
