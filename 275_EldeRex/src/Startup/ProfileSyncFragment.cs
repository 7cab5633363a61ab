using System;
using System.Collections.Generic;
using System.Linq;
using EldeRex.AndroidShared.Sync;
using Android.Animation;
using Android.OS;
using Android.Views;
using Android.Widget;
using static Shared.SyncData.ProfileSyncTask;
using Ixrerio.Data;
using System.Runtime.CompilerServices;
using Android.Graphics;
using Android.Views.Animations;
using Shared.Logging;
using EldeRex.AndroidShared.Dialogs;
using Shared.Res;
using EldeRex.AndroidShared.Controls;
using EldeRex.Login;
using Shared.Models;
using EldeRex.AndroidShared.Extensions;
using Shared.Data;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Startup
{
	/// <summary>
	/// Shows each profile being synced as a row of text whose opacity fades down the list, dropping
	/// the top row each time the sync moves on to a new profile.
	/// </summary>
	public class ProfileSyncFragment : SyncFragment
	{
		private const string ProfileNameKey = "ProfileName";
		private const string ProfileCodeKey = "ProfileCode";
		private const string ProfileCountKey = "ProfileCount";
		private const int SolidAlpha = 255;
		private const int TransparentAlpha = 0;
		private const int AlphaGradientStep = 100;
		private const int NumAlphaGradientSteps = 3;
		private const int White = 255;
		private const int ProfileTextSize = 24;
		private const int AnimationDuration = 250;

		// Unfortunately, in our attempt to get the most up-to-date version of the profile we just started syncing, need to track the
		// profile that the user is currently seeing (which will be one behind of the one we've just gotten).
		private string _lastProfile;

		/// <summary>
		/// Profiles are flattened into the arguments bundle as indexed keys, e.g. "ProfileCode0",
		/// "ProfileName0", plus a count, so they survive fragment re-creation.
		/// </summary>
		public static ProfileSyncFragment Create(List<ProfileItemSel> profilesToSync)
		{
			var fragment = new ProfileSyncFragment();
			var profileBundle = new Bundle();
			profileBundle.PutInt(ProfileCountKey, profilesToSync.Count);

			for (int i = 0; i < profilesToSync.Count; ++i)
			{
				profileBundle.PutString(ProfileCodeKey + i, profilesToSync[i].ProfileCode);
				profileBundle.PutString(ProfileNameKey + i, profilesToSync[i].Name);
			}

			fragment.Arguments = profileBundle;
			return fragment;
		}

		public override void OnStart()
		{
			base.OnStart();

			NavigationLogger.EnteredPage(NavigationPage.ProfileSync);
		}

		public override void OnStop()
		{
			base.OnStop();

			NavigationLogger.LeftPage(NavigationPage.ProfileSync);
		}

		protected override string HeaderTitle => RS.SYNCING_PROFILES;

		protected override void StartSync()
		{
			// Create a list of profiles to sync messages
			List<ProfileItem> profilesToSync = new List<ProfileItem>();
			// Rebuilds the list from the indexed keys written by Create; a missing count reads as
			// zero and gives an empty list.
			for (int i = 0; i < Arguments.GetInt(ProfileCountKey); i++)
			{
				ProfileItem profile = new ProfileItem(Arguments.GetString(ProfileNameKey + i), Arguments.GetString(ProfileCodeKey + i));
				profilesToSync.Add(profile);
			}

			if (_syncViewModel.SyncInProgress)
			{
				_lastProfile = _syncViewModel.CurrentProfileSyncing;
				var lastProfileIndex = profilesToSync.FindIndex(profile => profile.ProfileCode == _lastProfile);
				// When the profile currently syncing is not in this list, the whole list is shown
				// from the start.
				lastProfileIndex = lastProfileIndex >= 0 ? lastProfileIndex : 0;

				// Finish up since we've already synced on re-creation so we just going to jump to the last profile
				PopulateSyncList(profilesToSync, lastProfileIndex);
			}
			else
			{
				// Update the progress bar for the first time
				UpdateProgress(0);

				var profileCodes = profilesToSync.Select(profile => profile.ProfileCode).ToArray();

				// Set the profile code we're last viewing as the first profile in the list, so as we are getting the most up-to-date
				// profile we can keep track of which one is currently being shown on the screen, but is about to be updated
				_lastProfile = profileCodes.First();

				_syncViewModel.SyncProfiles(profileCodes);
				PopulateSyncList(profilesToSync);
			}
		}

		/// <summary>
		/// Rows from startingIndex onward are added; the first gets alpha 255 and the next two 155
		/// and 55. All later rows get -45, which Color.Argb is not guaranteed to treat as
		/// transparent.
		/// </summary>
		private void PopulateSyncList(List<ProfileItem> profilesToSync, int startingIndex = 0)
		{
			int textOpacity = SolidAlpha;
			SyncList.RemoveAllViews();

			for (int i = startingIndex; i < profilesToSync.Count; ++i)
			{
				var profile = profilesToSync[i];

				var textView = new TextView(Activity);
				textView.Text = profile.DisplayName;
				textView.SetTextColor(Color.Argb(textOpacity, White, White, White));
				textView.TextAlignment = TextAlignment.Center;
				textView.Gravity = GravityFlags.CenterHorizontal;
				textView.SetTextSize(Android.Util.ComplexUnitType.Sp, ProfileTextSize);

				// Only the first NumAlphaGradientSteps rows step the opacity down, so the fade
				// never goes past 255 - 3 * 100.
				if (i - startingIndex < NumAlphaGradientSteps)
					textOpacity -= AlphaGradientStep;

				SyncList.AddView(textView);
			}
		}

		/// <summary>
		/// Drops the finished top row and re-applies 255, 155 and 55 to the first three rows. Rows
		/// further down keep the colour they were given.
		/// </summary>
		private void AdjustSyncingProfiles()
		{
			// Guards against an already empty list, which happens once every profile row has been
			// removed.
			if (SyncList.ChildCount > 0)
				SyncList.RemoveViewAt(0);

			int textOpacity = SolidAlpha;

			for (int i = 0; i < NumAlphaGradientSteps; ++i)
			{
				var view = SyncList.GetChildAt(i) as TextView;

				if (view == null)
					break;

				view.SetTextColor(Color.Argb(textOpacity, White, White, White));

				textOpacity -= AlphaGradientStep;
			}

			// Hides the done indicator again in case a previous success animation left it showing.
			// Clearing the listener stops this fade from calling OnSuccessfulSync.
			DoneIndicator.Animate()
				.Alpha(TransparentAlpha)
				.SetDuration(AnimationDuration)
				.SetInterpolator(new AccelerateInterpolator())
				.SetListener(null)
				.Start();
		}

		protected override void UpdateProgress(int percentage, string profileCode = null)
		{
			ProgressBar.Progress = percentage;

			// Progress reports repeat the same profile code many times, and only a change of code
			// should remove a row.
			if (profileCode != null && _lastProfile != profileCode)
			{
				_lastProfile = profileCode;
				AdjustSyncingProfiles();
			}
		}

		protected override void OnSuccessfulSync()
		{
			// Here's where we take the user to the right activity
			AndroidShared.Preferences.Instance.HasPerformedInitialProfileSync = true;
			Finish(LoginContext.Finish);
		}
	}
}
