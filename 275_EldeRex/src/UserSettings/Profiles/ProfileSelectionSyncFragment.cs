/*
 * Lists the valid profiles as checkboxes, sorted by name, and syncs the checked ones.
 * Already-synced profiles start checked and disabled. `_profilesToSync` mirrors the checked boxes:
 * it is filled at load, updated by `OnPreferenceChange`, and saved to the bundle as profile codes.
 * The sync menu item starts the sync through the activity's `SyncViewModel` and shows a
 * non-cancelable progress dialog found by tag. The view model's progress and result observers
 * update that dialog and handle the outcome: success goes back, a rejected credential opens the
 * login wizard, and anything else shows an error dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Preferences;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared.Data;
using Shared.Res;
using Shared.Util;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Sync;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Login;
using Ixrerio.Data;
using Preference = Android.Support.V7.Preferences.Preference;

namespace EldeRex.UserSettings.Profiles
{
	public class ProfileSelectionSyncFragment : PreferenceFragmentCompat, Preference.IOnPreferenceChangeListener
	{
		public const string FragmentTag = "EldeRex.UserSettings.ProfileSelectionSyncFragment";

		private const string SelectedProfilesKey = "SelectProfilePositions";
		private const int ProgressStepDefaultValue = 0;
		private const string ProgressFragmentTag = FragmentTag + ".ProgressFragment";

		/// <summary>
		/// Maps each checkbox back to its profile so `OnPreferenceChange` can find which profile
		/// changed.
		/// </summary>
		private Dictionary<Preference, ProfileItemSel> _profileCheckboxes;
		/// <summary>
		/// Starts in the sorted load order, then gains or loses entries as the user toggles boxes.
		/// </summary>
		private List<ProfileItemSel> _profilesToSync;

		/// <summary>
		/// Integer percent per profile, computed once on the first sync.
		/// </summary>
		private int _progressStep;

		private SyncViewModel _syncViewModel;
		/// <summary>
		/// Looked up by tag on every access, so a dialog restored after re-creation is still found.
		/// It is null when not shown.
		/// </summary>
		public XactProgressDialogFragment ProgressDialog => FragmentManager?.FindFragmentByTag(ProgressFragmentTag) as XactProgressDialogFragment;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Obtained from the activity and observed with this fragment as owner, so progress and
			// results come through the activity's view model.
			_syncViewModel = Activity.GetViewModel<SyncViewModel>();
			_syncViewModel.SyncProgress.Observe(this, UpdateProgress);
			_syncViewModel.SyncResult.Observe(this, OnSyncResult);
		}

		public override void OnCreatePreferences(Bundle savedInstanceState, string rootKey)
		{
			HasOptionsMenu = true;
			PreferenceScreen = PreferenceManager.CreatePreferenceScreen(Context);

			_profileCheckboxes = new Dictionary<Preference, ProfileItemSel>();
			_profilesToSync = new List<ProfileItemSel>();

			// Profile codes the user had checked before re-creation, used to restore unsynced
			// selections.
			var savedSelectedProfiles = savedInstanceState?.GetStringArrayList(SelectedProfilesKey);

			var profileHelper = new ProfileHelper(Preferences.Instance, GlobalXm8StateWrapper.Xm8State);
			var profiles =
				profileHelper.ValidProfileCodes
					.Select(
						profileCode =>
							new ProfileItemSel(profileHelper.GetTranslatedProfileName(profileCode), profileCode))
					.OrderBy(profileItemSel => profileItemSel.Name)
					.ToList();

			LoadProfileCheckboxes(profiles, savedSelectedProfiles);
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			inflater.Inflate(Resource.Menu.profile_selection_sync_menu, menu);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == Resource.Id.menu_sync)
			{
				SyncProfiles();
				return true;
			}

			return base.OnOptionsItemSelected(item);
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);

			var profileCodesToSave = _profilesToSync.Select(profile => profile.ProfileCode).ToList();
			outState.PutStringArrayList(SelectedProfilesKey, profileCodesToSave);
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);
			((AppCompatActivity)Activity).SupportActionBar.Title = RS.PROFILES;
		}

		private void LoadProfileCheckboxes(List<ProfileItemSel> profiles, IList<string> savedSelectedProfiles)
		{
			var typedValue = new TypedValue();
			// Resolves the theme's `preferenceTheme` so checkboxes built in code get preference
			// styling.
			Activity.Theme.ResolveAttribute(Resource.Attribute.preferenceTheme, typedValue, true);
			var contextThemeWrapper = new ContextThemeWrapper(Activity, typedValue.ResourceId);

			var profileHelper = new ProfileHelper(Preferences.Instance, GlobalXm8StateWrapper.Xm8State);
			foreach (var profile in profiles)
			{
				var isSynced = profileHelper.HasProfileBeenSynced(profile.ProfileCode);
				// Synced profiles are always selected. Unsynced ones are selected only if their
				// code was saved in the bundle.
				var isSelected = (savedSelectedProfiles?.Contains(profile.ProfileCode) ?? false) || isSynced;

				LoadProfileCheckbox(
					profile,
					isSelected,
					isSynced,
					contextThemeWrapper);
			}
		}

		private void LoadProfileCheckbox(ProfileItemSel profile, bool isSelected, bool isSynced, ContextThemeWrapper contextThemeWrapper)
		{
			var checkboxPreference =
				new CheckBoxPreference(contextThemeWrapper)
				{
					Title = profile.DisplayName,
					Checked = isSelected,
					Enabled = !isSynced,
					IconSpaceReserved = false,
					OnPreferenceChangeListener = this
				};

			PreferenceScreen.AddPreference(checkboxPreference);
			_profileCheckboxes.Add(checkboxPreference, profile);

			// Seeds the sync list with the initial state, because `OnPreferenceChange` only
			// reports later toggles.
			if (checkboxPreference.Checked)
			{
				_profilesToSync.Add(profile);
			}
		}

		private void SyncProfiles()
		{
			if (_profilesToSync.Any())
			{
				if (_progressStep == ProgressStepDefaultValue)
				{
					var profileCount = _profilesToSync.Count;
					// Truncating division, so three profiles give 33 and one profile gives 100.
					_progressStep = checked((int)(100.0f / profileCount));
				}

				ShowProgressDialog(RS.INITIALIZING_PROFILE_SYNC);
				StartSync();
			}
			else
			{
				UiDisplayUtil.MakeCenteredToast(Activity, RS.ERROR_AT_LEAST_ONE_PROFILE, ToastLength.Long).Show();
			}
		}

		private void ShowProgressDialog(string status)
		{
			// Skips creation when a dialog with the tag already exists, so repeated taps do not
			// stack dialogs.
			if (ProgressDialog == null)
			{
				var dialog =
					XactProgressDialogFragment.Create(
						XactProgressDialogFragment.ProgressStyle.DeterminateBar,
						RS.SYNCING_PROFILES,
						status, 0);

				dialog.Cancelable = false;
				dialog.Show(FragmentManager, ProgressFragmentTag);
			}
		}

		private void HideProgressDialog()
		{
			Activity.RunOnUiThread(() => { ProgressDialog?.Dismiss(); });
		}

		private void StartSync()
		{
			// A sync already in progress is not restarted. The progress dialog just keeps tracking
			// it.
			if (!_syncViewModel.SyncInProgress)
			{
				var profileCodes = _profilesToSync.Select(profile => profile.ProfileCode).ToArray();
				_syncViewModel.SyncProfiles(profileCodes);
			}
		}

		private void UpdateProgress(SyncProgress progress)
		{
			var progressDialog = ProgressDialog;
			if (progressDialog != null)
			{
				// `Percent` is a fraction, so 0.456 becomes 45, values above 1 are capped at 100,
				// and NaN or infinity show 0.
				var percent = float.IsNaN(progress.Percent) || float.IsInfinity(progress.Percent)
					? 0
					: Math.Min(checked((int)(progress.Percent * 100.0f)), 100);
				progressDialog.Progress = percent;

				// Shows the display name of the profile being synced, or null when its code is not
				// among the selected profiles.
				var currentProfileName = _profilesToSync
					.Where(profile => profile.ProfileCode == progress.ProfileCode)
					.Select(profile => profile.DisplayName)
					.FirstOrDefault();

				progressDialog.UpdateStatus(currentProfileName);
			}
		}

		private void OnSyncResult(SyncResult result)
		{
			// The view model is shared with the activity, so results from other sync operations
			// are ignored here.
			if (result.Operation != SyncOperation.SyncProfiles)
			{
				return;
			}

			switch (result.Result)
			{
				case Shared.SyncData.ProfileSyncTask.ProfileSyncResult.Success:
					HideProgressDialog();
					Activity.OnBackPressed();
					break;
				case Shared.SyncData.ProfileSyncTask.ProfileSyncResult.InvalidCredential:
					HideProgressDialog();

					// Marks the user logged out before opening the login wizard.
					Preferences.Instance.IsLoggedIn = false;
					UiDisplayUtil.MakeCenteredToast(Activity, RS.LOGIN_REQUIRED, ToastLength.Short).Show();

					var intent = new Intent(Context, typeof(LoginWizardActivity));
					StartActivity(intent);
					break;
				default:
					HideProgressDialog();
					XactMessageDialogFragment.CreateDismissing(null, RS.PROFILE_SYNC_ERROR_CONNECTION, RS.OK)
						.Show(Activity.SupportFragmentManager, "profile_sync_error");
					break;
			}
		}

		public bool OnPreferenceChange(Preference preference, Java.Lang.Object newValue)
		{
			// The listener is set only on checkboxes added in `LoadProfileCheckbox`, so the lookup
			// always finds an entry.
			var profile = _profileCheckboxes[preference];

			if ((bool) newValue)
			{
				_profilesToSync.Add(profile);
			}
			else
			{
				_profilesToSync.Remove(profile);
			}

			// Returning true lets the checkbox take the new checked state.
			return true;
		}
	}
}
