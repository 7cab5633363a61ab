using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Shared.Interfaces;
using Shared.Logging;
using Shared.Models;
using Shared.Networking.Api;
using Shared.Util;
using Shared.Xm8Operations;

using Ixrerio.Data.NetworkingModels;

using static Shared.Res.RS;
using static Shared.Data.GlobalXm8StateWrapper;

namespace Shared.SyncData
{
	/// <summary>
	/// Runs one sync job at a time per process: the in-progress flag is static, so separate
	/// instances still block each other.
	/// </summary>
	public class SyncDataModel : BaseNetworkModel
	{
		#region Static Members
		//static fields
		private static bool _syncInProgress;
		/// <summary>
		/// Guards only reads and writes of the flag. The check at each entry point and the later
		/// set are separate steps, so two callers can both pass the check before either sets the
		/// flag.
		/// </summary>
		private static readonly object _inProgressLock = new object();

		/// <summary>
		/// Indicates whether or not a SyncDataModel is performing a sync job.
		///
		/// Note that not all jobs are simply SyncData jobs, such as the case
		/// when a profile is being synced on import.
		///
		/// This specifically indicates if a new manual sync can be invoked.
		/// </summary>
		public static bool IsSyncDataInProgress
		{
			get
			{
				lock (_inProgressLock)
				{
					return _syncInProgress;
				}
			}
			private set
			{
				lock (_inProgressLock)
				{
					_syncInProgress = value;
				}
			}
		}

		/// <summary>
		/// Public, static property to determine if the profile-less data for the current
		/// user should be synced or not. As we want to avoid making this API call if not
		/// necessary, this set keys off of an event set by a change to the list of profiles
		/// a user subscribers to.
		/// ShouldSyncProfileLessData is set to `false` after a successful profile-less data
		/// sync occurs.
		/// </summary>
		public static bool ShouldSyncProfileLessData { get; set; }
		#endregion Static Members

		private readonly IXm8SyncTableOperations _syncTableOperations;
		private readonly SyncDataDB _syncDB;
		private readonly ISyncDataFile _syncFile;
		/// <summary>
		/// Per-run state shared with the progress callbacks. Overlapping runs on one instance are
		/// kept out only by the static in-progress flag.
		/// </summary>
		private IProgress<SyncDataProgressReport> _progress;
		private float _completedProfileCount;
		private string _currentlySyncingProfileCode;
		private List<string> _profilesToSync;

		public SyncDataModel(IXm8SyncTableOperations tableOperations, IPreferences preferences) : this(tableOperations, preferences, new SyncDataFile(preferences.SyncDataFilesDir)) { }

		public SyncDataModel(IXm8SyncTableOperations tableOperations, IPreferences preferences, ISyncDataFile syncFile) : base(preferences)
		{
			_syncTableOperations = tableOperations;
			_syncFile = syncFile;
			_syncDB = new SyncDataDB(_syncTableOperations);
		}

		#region Sync User's Profiles Methods

		/// <summary>
		/// Syncs the user's subscribed profiles and returns a task for handling the
		/// results. The progress to this Task is conveyed via the passed progress,
		/// which reports progress.
		/// </summary>
		///
		/// <param name="progress">
		/// Progress to be reported back while the call is processing.
		/// </param>
		/// <returns>
		/// Task reporting on whether the call was successful.
		/// </returns>
		public async Task<ProfileSyncTask.ProfileSyncResult> SyncAllProfilesAsync(IProgress<SyncDataModel.SyncDataProgressReport> progress)
		{
			// Checked before any field is touched, so a rejected call leaves the running job's
			// progress target and profile list alone.
			if (IsSyncDataInProgress)
				throw new InvalidOperationException(SYNC_DATA_IN_PROGRESS);

			_progress = progress;
			// ToList copies the preference list, so inserting "--" below does not change the saved
			// subscriptions.
			_profilesToSync = _preferences.SyncedProfileCodes.ToList();
			// add the default install DB to the profiles to sync
			_profilesToSync.Insert(0, "--");
			return await ProcessListOfProfiles(new List<CloudSyncData.SituationTypes>
			{
				CloudSyncData.SituationTypes.AddNewProfile,
				CloudSyncData.SituationTypes.SyncExisting,
				CloudSyncData.SituationTypes.FailedBeforeImport,
				CloudSyncData.SituationTypes.ChangedSubscription,
			});
		}

		/// <summary>
		/// Syncs the provided list of profiles. If none is provided, syncs the user's subscribed profiles
		/// which are saved in preferences. Returns a task handling the results.
		/// Reports progress to `progress` as the sync runs.
		/// 
		/// NOTE: This method is used specifically for the post-login data sync process. This should not be used as a generic
		/// data sync process, as it overrides other defaults and values in order to provide a custom workflow.
		/// </summary>
		/// <param name="progress">
		/// Progress to be reported back while the call is processing.
		/// </param>
		/// <param name="profileCodes">
		/// List of profile codes to sync. If null, syncs the user's subscribed
		/// profile codes which are saved in preferences.
		/// </param>
		/// <param name="situations">
		/// List of situations relating to the sync of profile codes.
		/// 
		/// Will determine which source file to sync.
		/// </param>
		/// <returns>
		/// Task reporting on whether the call was successful.
		/// </returns>
		public async Task<ProfileSyncTask.ProfileSyncResult> SyncProfilesAsync(IProgress<SyncDataProgressReport> progress, string[] profileCodes, List<CloudSyncData.SituationTypes> situations)
		{
			if (IsSyncDataInProgress)
				throw new InvalidOperationException(SYNC_DATA_IN_PROGRESS);

			_progress = progress;
			// A null profileCodes falls back to the subscribed codes. Unlike SyncAllProfilesAsync,
			// "--" is not added here.
			_profilesToSync = (profileCodes ?? _preferences.SyncedProfileCodes).ToList();
			// reset the profile held by the Xm8SyncTableOperations.
			_syncTableOperations.ChangeProfile(null);
			return await ProcessListOfProfiles(situations);
		}

		/// <summary>
		/// Sync all the provided or subscribed profiles and save to the user's database.
		/// </summary>
		/// <param name="situations">Situations that describe the syncing of the profiles.</param>
		/// <returns>Task that completes once the profiles are synced.</returns>
		private async Task<ProfileSyncTask.ProfileSyncResult> ProcessListOfProfiles(List<CloudSyncData.SituationTypes> situations)
		{
			try
			{
				// Set inside the try so the finally clears it on every exit, including the early
				// return when a profile fails.
				IsSyncDataInProgress = true;
				// Reset counts
				_completedProfileCount = 0;

				// Helper for marking profiles as synced.
				var syncedProfileHelper = new ProfileHelper(_preferences, Xm8State);

				// Stops at the first failing profile. Profiles already synced stay marked, and the
				// rest of the list is skipped.
				foreach (var profileCode in _profilesToSync)
				{
					_currentlySyncingProfileCode = profileCode;
					var result = await ProcessProfile(profileCode, new Progress<float>(DownloadMultipleProfilesProgress), situations);
					// A failure is reported separately because DownloadMultipleProfilesProgress
					// only carries progress values and never sets Result.
					if (result != ProfileSyncTask.ProfileSyncResult.Success)
					{
						// Explcitly report that the process failed.
						// We do it this way since `DownloadMultipleProfilesProgress` is tightly
						// coupled to success.
						var report = new SyncDataProgressReport
						{
							ProfileCode = profileCode,
							Result = result
						};
						_progress?.Report(report);
						return result;
					}

					// Write that this profile has been successful.
					if (profileCode != "--")
						syncedProfileHelper.SetProfileAsSynced(profileCode);

					// Counted only after a profile succeeds. DownloadMultipleProfilesProgress
					// treats this count as the number of fully finished profiles.
					_completedProfileCount++;
				}

				// Sends a final 1.0 report so listeners reach 100% even if the last per-profile
				// report came in below 1.
				ReportCompletedProgress();
				return ProfileSyncTask.ProfileSyncResult.Success;
			}
			catch (InvalidOperationException e)
			{
				Console.WriteLine(e);
				{
					// ValidateRequiredState uses this message both for a missing login and for an
					// empty current culture, so both come back as InvalidCredential.
					if (e.Message == CANT_SYNC_DATA_NOT_LOGGED_IN)
						return ProfileSyncTask.ProfileSyncResult.InvalidCredential;
				}

				return ProfileSyncTask.ProfileSyncResult.UnableToComplete;
			}
			finally
			{
				IsSyncDataInProgress = false;
			}
		}

		/// <summary>
		/// Reports that the entire sync is completed, with all progress at 100%.
		/// </summary>
		private void ReportCompletedProgress()
		{
			if (_progress != null)
			{
				var progress = new SyncDataProgressReport
				{
					ProfileCode = _currentlySyncingProfileCode,
					TotalProgress = 1.0f
				};
				_progress.Report(progress);
			}
		}

		/// <summary>
		/// Handler for when diffing progress changes while we're downloading multiple profiles.
		/// </summary>
		/// <param name="currentProgress">Current progress of the specific profile sync operation
		/// (NOT the total progress of all profiles).</param>
		private void DownloadMultipleProfilesProgress(float currentProgress)
		{
			// Get out if no one is listening
			if (_progress == null)
				return;

			// Each profile gets an equal share of the total. For example, with 4 profiles, 2
			// completed and the current one half done: 0.25 * 2 + 0.25 * 0.5 = 0.625.
			var profilePercent = 1.0f / _profilesToSync.Count;
			var completedPercent = profilePercent * _completedProfileCount;

			var progress = new SyncDataProgressReport
			{
				ProfileCode = _currentlySyncingProfileCode,
				ProfileProgress = currentProgress,
				TotalProgress = completedPercent + (profilePercent * currentProgress),
			};
			_progress.Report(progress);
		}
		#endregion Sync User's Profiles Methods

		#region Sync Data Methods

		/// <summary>
		/// Syncs the given profile and returns a task for handling the results.
		/// </summary>
		///
		/// <param name="profileCode">
		/// Profile to sync.
		/// </param>
		///
		/// <param name="situation">
		/// Situation that describes the syncing of a profile.
		/// 
		/// Will default to None if unspecified.
		/// </param>
		///
		/// <returns>
		/// Task reporting on whether the call was successful.
		/// </returns>
		public async Task<ProfileSyncTask.ProfileSyncResult> SyncProfileAsync(string profileCode, CloudSyncData.SituationTypes situation = CloudSyncData.SituationTypes.None)
		{
			// Passes a Progress<float> with no handler, so per-profile progress is dropped.
			return await SyncProfileAsync(profileCode, new Progress<float>(), new List<CloudSyncData.SituationTypes>
			{
				situation
			});
		}

		/// <summary>
		/// Syncs the given profile and returns a task for handling the results.
		/// </summary>
		///
		/// <param name="profileCode">
		/// Profile to sync.
		/// </param>
		///
		/// <param name="situations">
		/// Situations that describe the syncing of the provided profile(s).
		/// </param>
		///
		/// <returns>
		/// Task reporting on whether the call was successful.
		/// </returns>
		public async Task<ProfileSyncTask.ProfileSyncResult> SyncProfileAsync(string profileCode, List<CloudSyncData.SituationTypes> situations)
		{
			return await SyncProfileAsync(profileCode, new Progress<float>(), situations);
		}

		/// <summary>
		/// Syncs the given profile and returns a task for handling the results.
		/// </summary>
		/// <param name="profileCode">Profile to sync.</param>
		/// /// <param name="situation">Situation that describes the the syncing of a profile.</param>
		/// <param name="progress">Progress of getting the profile data.</param>
		/// <returns>
		/// Task reporting the results of getting new profile data.
		/// Value of Success indicates that the request for new profile data was successful.
		/// </returns>
		public async Task<ProfileSyncTask.ProfileSyncResult> SyncProfileAsync(string profileCode, IProgress<float> progress, CloudSyncData.SituationTypes situation = CloudSyncData.SituationTypes.None)
		{
			return await SyncProfileAsync(profileCode, progress, new List<CloudSyncData.SituationTypes>
			{
				situation
			});
		}

		/// <summary>
		/// Syncs the given profile and returns a task for handling the results.
		/// </summary>
		/// <param name="profileCode">Profile to sync.</param>
		/// /// <param name="situations">Situations that describes the syncing of a profile.</param>
		/// <param name="progress">Progress of getting the profile data.</param>
		/// <returns>
		/// Task reporting the results of getting new profile data.
		/// Value of Success indicates that the request for new profile data was successful.
		/// </returns>
		public async Task<ProfileSyncTask.ProfileSyncResult> SyncProfileAsync(string profileCode, IProgress<float> progress, List<CloudSyncData.SituationTypes> situations)
		{
			// Single-profile syncs share the global flag, so they cannot run while a multi-profile
			// sync is in progress, and the reverse.
			if (IsSyncDataInProgress)
				throw new InvalidOperationException(SYNC_DATA_IN_PROGRESS);

			try
			{
				IsSyncDataInProgress = true;
				ProjectLogger.ProfileSynced(profileCode);
				// Every exception, including a failed validation, comes back as UnableToComplete,
				// never InvalidCredential.
				return await ProcessProfile(profileCode, progress, situations);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				return ProfileSyncTask.ProfileSyncResult.UnableToComplete;
			}
			finally
			{
				IsSyncDataInProgress = false;
			}
		}

		//main method for downloading and syncing a profile
		private async Task<ProfileSyncTask.ProfileSyncResult> ProcessProfile(string profileCode, IProgress<float> progress, List<CloudSyncData.SituationTypes> situationTypes)
		{
			// Both checks throw before any download starts. The callers turn these exceptions into
			// results.
			ValidateParameters(profileCode);
			ValidateRequiredState();

			var profileTask = new ProfileSyncTask(_syncFile, _syncTableOperations, _preferences)
			{
				ProfileCode = profileCode,
				DeviceId = _preferences.InstallId,
				InstanceId = _preferences.InstanceId.ToString(),
			};
			// If SyncAsync throws, the Dispose and ClearUserProfileData below are skipped.
			var result = await profileTask.SyncAsync(progress, situationTypes);
			profileTask.Dispose();
			// Clears the per-profile user data held by the table operations after each profile, so
			// it does not carry over to the next profile in a run.
			_syncTableOperations.ClearUserProfileData();
			return result;
		}

		private static void ValidateParameters(string profileCode)
		{
			if (string.IsNullOrEmpty(profileCode))
				throw new ArgumentException("Cannot be null or empty", nameof(profileCode));
		}

		private void ValidateRequiredState()
		{
			if (_preferences.AuthCookie == null || !_preferences.IsLoggedIn)
				throw new InvalidOperationException(CANT_SYNC_DATA_NOT_LOGGED_IN);

			// Zero or a negative value counts as no valid instance. The id is sent to the server
			// as a string.
			if (_preferences.InstanceId <= 0)
				throw new InvalidOperationException(INSTANCES_INVALID_ERROR);

			if (String.IsNullOrEmpty(Core.Sys.Cultures.Current))
				throw new InvalidOperationException(CANT_SYNC_DATA_NOT_LOGGED_IN);

			if (String.IsNullOrEmpty(_preferences.InstallId))
				throw new InvalidOperationException(INSTALL_ID_NOT_FOUND);
		}
		#endregion Sync Data Methods

		#region Sync User Record
		public async Task<bool> SyncUserRecord(string profileCode = null)
		{
			// This call is outside the try, so network errors propagate to the caller. Only save
			// failures return false.
			SyncUserRecordResponse response = await NetworkApi
				.Resolve<ISyncApi>()
				.Execute((api) => api.GetUserRecord());
			try
			{
				_syncDB.SaveUserRecord(response.UserRecord, _preferences, profileCode);
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
				Core.Data.Log.WriteLog(Core.Data.LogLevel.Error, "An error occured with trying to sync the user's record.");
				return false;
			}
			return true;
		}
		#endregion

		#region Sync User Instance Record
		public async Task<bool> SyncInstanceData()
		{
			var networkApi = NetworkApi.Resolve<ISyncApi>();

			try
			{
				var instanceInfo = await networkApi.Execute((api) =>
					api.GetInstanceData(_preferences.InstanceId.ToString()));
				// Billing mode is only overwritten when the call succeeds. On failure the previous
				// value is kept.
				_preferences.IsPayPerEstimate = instanceInfo.IsPayPerEstimate;
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				return false;
			}

			return true;
		}
		#endregion Sync User Instance Record

		#region Sync User's Profileless Data Method
		/// <summary>
		/// Sync and save user's profileless data, which will be saved in the --.
		/// </summary>
		/// <param name="progress">The progress the data sync progress.</param>
		/// <returns>
		/// A Task handling the result of the sync. Success in the
		/// ProfileSyncResult indicates the profileless data sync was successful.
		/// </returns>
		public async Task<ProfileSyncTask.ProfileSyncResult> SyncUserProfilelessDataAsync(IProgress<float> progress)
		{
			if (IsSyncDataInProgress)
				throw new InvalidOperationException(SYNC_DATA_IN_PROGRESS);
			try
			{
				IsSyncDataInProgress = true;
				// "--" is the profile-less/default install database, the same code
				// SyncAllProfilesAsync puts first.
				var result = await ProcessProfile("--", progress, new List<CloudSyncData.SituationTypes>
				{
					CloudSyncData.SituationTypes.NewLogin,
					CloudSyncData.SituationTypes.EmailConfirmed,
				});
				if (result == ProfileSyncTask.ProfileSyncResult.Success)
					Xm8State?.Translator?.ResetCulture();
				// Cleared even when the result is a failure; only an exception leaves it set.
				ShouldSyncProfileLessData = false;
				return result;
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				return ProfileSyncTask.ProfileSyncResult.UnableToComplete;
			}
			finally
			{
				IsSyncDataInProgress = false;
			}
		}
		#endregion Sync User's Profileless Data Method

		#region Convert ProfileSyncResult to message methods

		public static string GetMessageForFailureResult(ProfileSyncTask.ProfileSyncResult result)
		{
			// Results not listed below, such as Success, map to an empty string, which callers
			// must treat as no message.
			var message = String.Empty;
			switch (result)
			{
				//connection errors
				case ProfileSyncTask.ProfileSyncResult.NetworkTimeout:
				case ProfileSyncTask.ProfileSyncResult.NoInternet:
				case ProfileSyncTask.ProfileSyncResult.NoInternetFailedBeforeImport:
					message = PROFILE_SYNC_ERROR_CONNECTION;
					break;
				//errors where we don't know what happened
				case ProfileSyncTask.ProfileSyncResult.UnableToComplete:
				case ProfileSyncTask.ProfileSyncResult.DatabaseError:
					message = PROFILE_SYNC_ERROR;
					break;
				//server couldn't retrieve the user's info
				case ProfileSyncTask.ProfileSyncResult.InvalidCredential:
					message = SERVER_COMMUNICATION_ERROR_LOGGED_OUT;
					break;
			}
			return message;
		}
		#endregion

		public struct SyncDataProgressReport
		{
			public string ProfileCode;
			public float TotalProgress;
			public float ProfileProgress;
			public ProfileSyncTask.ProfileSyncResult Result;
		}
	}
}
