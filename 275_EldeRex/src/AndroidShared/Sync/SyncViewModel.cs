/*
 * Runs the app's sync operations and reports them to observers through two single-shot live
 * events, one for progress and one for the final result. Each public entry point sets the current
 * operation, starts a private async task that builds a SyncDataModel over the global Xm8 state and
 * preferences, and stores that task so SyncInProgress can see it. It then awaits the task and
 * posts a SyncResult. All progress callbacks end in SendProgress(float, string), and the user
 * record step is shared by the global, multi-profile and sync-all paths.
 */
using Android.Arch.Lifecycle;
using Newtonsoft.Json;
using Shared;
using Shared.Data;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Models;
using Shared.Networking;
using Shared.Networking.Errors;
using Shared.SyncData;
using static Shared.SyncData.ProfileSyncTask;
using Shared.Xm8Operations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using EldeRex.AndroidShared.LiveData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Shared;
namespace EldeRex.AndroidShared.Sync
{
	public class SyncViewModel : ViewModel
	{
		private readonly SingleLiveEvent<SyncProgress> _syncProgress = new SingleLiveEvent<SyncProgress>();
		public ILiveData<SyncProgress> SyncProgress => _syncProgress;

		private readonly SingleLiveEvent<SyncResult> _syncResult = new SingleLiveEvent<SyncResult>();
		public ILiveData<SyncResult> SyncResult => _syncResult;

		private Task<ProfileSyncResult> _runningTask;
		public SyncOperation CurrentOperation { get; private set; }
		public string CurrentProfileSyncing { get; private set; }

		/// <summary>
		/// True while any SyncDataModel sync is flagged as running, or while the last task started
		/// here has not completed. Before any task starts, _runningTask?.IsCompleted is null, which
		/// is not equal to false, so that half reads as idle.
		/// </summary>
		public bool SyncInProgress => SyncDataModel.IsSyncDataInProgress || _runningTask?.IsCompleted == false;

		/// <summary>
		/// Callers get no task back, so the outcome reaches them only through SyncResult once the
		/// awaited task finishes.
		/// </summary>
		public async void SyncGlobalProfile()
		{
			CurrentOperation = SyncOperation.Global;
			CurrentProfileSyncing = null;

			_runningTask = SyncGlobalAsync();
			var result = await _runningTask;

			_syncResult.PostValue(new SyncResult(CurrentOperation, result));
		}

		private async Task<ProfileSyncResult> SyncGlobalAsync()
		{
			var model = new SyncDataModel(new Xm8SyncTableOperations(GlobalXm8StateWrapper.Xm8State), Preferences.Instance);
			
			var result = await model.SyncProfileAsync("--", new Progress<ProfileSyncTaskProgress>(SendProgress), CloudSyncData.SituationTypes.Global);
			var instanceSuccess = await model.SyncInstanceData();
			// A failed instance sync replaces only a successful profile result. If the profile
			// sync already failed, its own result is kept and the user record step still runs.
			if (!instanceSuccess && result == ProfileSyncResult.Success)
			{
				return ProfileSyncResult.UnableToComplete;
			}

			var userRecordError = await SyncUserRecordAsync(model);
			// Same rule as above: a user record error is returned only when the earlier result was
			// Success.
			if (userRecordError != ProfileSyncResult.Success && result == ProfileSyncResult.Success)
			{
				return userRecordError;
			}

			// Reaching here with Success means the instance data and user record also succeeded,
			// because either failure would have returned already.
			if (result == ProfileSyncResult.Success)
			{
				// Sync the profileless data
				result = await model.SyncUserProfilelessDataAsync(new Progress<ProfileSyncTaskProgress>(SendProgress));
			}

			return result;
		}

		public async void SyncProfile(string profileCode)
		{
			CurrentOperation = SyncOperation.Profile;
			CurrentProfileSyncing = profileCode;

			_runningTask = SyncProfileAsync(profileCode);
			var result = await _runningTask;

			_syncResult.PostValue(new SyncResult(CurrentOperation, result));
		}
		private async Task<ProfileSyncResult> SyncProfileAsync(string profileCode)
		{
			var model = new SyncDataModel(new Xm8SyncTableOperations(GlobalXm8StateWrapper.Xm8State), Preferences.Instance);
			var result = await model.SyncProfileAsync(profileCode, new Progress<ProfileSyncTaskProgress>(SendProgress));
			return result;
		}

		public async void SyncProfiles(string[] profileCodes)
		{
			CurrentOperation = SyncOperation.SyncProfiles;
			CurrentProfileSyncing = null;

			_runningTask = SyncProfilesAsync(profileCodes);
			var result = await _runningTask;

			_syncResult.PostValue(new SyncResult(CurrentOperation, result));
		}

		private async Task<ProfileSyncResult> SyncProfilesAsync(string[] profileCodes)
		{
			var model = new SyncDataModel(new Xm8SyncTableOperations(GlobalXm8StateWrapper.Xm8State), Preferences.Instance);

			// Only these three situation types are synced for the chosen profiles.
			var profileSyncResult = await model.SyncProfilesAsync(new Progress<SyncDataModel.SyncDataProgressReport>(UpdateProfileSyncProgress), profileCodes, new List<CloudSyncData.SituationTypes>
			{
				CloudSyncData.SituationTypes.Foldout,
				CloudSyncData.SituationTypes.Serial,
				CloudSyncData.SituationTypes.ControlUnits
			});

			var userRecordError = await SyncUserRecordAsync(model);
			if (userRecordError != ProfileSyncResult.Success && profileSyncResult == ProfileSyncResult.Success)
			{
				return userRecordError;
			}

			// The chosen codes are saved and the filter is reset only after the profile sync and
			// the user record both succeed. When the profile sync fails, its result wins and any
			// user record error is dropped.
			if (profileSyncResult == ProfileSyncResult.Success)
			{
				Preferences.Instance.SyncedProfileCodes = profileCodes;
				ResetFilterToShowAllProfiles();
			}

			return profileSyncResult;
		}

		private void ResetFilterToShowAllProfiles()
		{
			var filterModel = new ProjectFilterModel(ProjectFilterType.Local);
			// Nothing is saved when the filter already shows all profiles. Otherwise an empty
			// profile list is saved and the resulting doc is applied to the local project list.
			if (!filterModel.AllProfiles)
			{
				//Reset filter to show all profiles
				filterModel.Profiles = new string[0];
				filterModel.SaveFilterDoc(out ProjFilterDoc projFilterDoc);
				ModelManager.LocalProjectListModel.ApplyFilter(projFilterDoc);
			}
		}

		private void UpdateProfileSyncProgress(SyncDataModel.SyncDataProgressReport progressReport)
		{
			SendProgress(progressReport.ProfileProgress, progressReport.ProfileCode);
		}

		#region SyncAll

		public async void SyncAll()
		{
			CurrentOperation = SyncOperation.SyncAll;
			CurrentProfileSyncing = null;

			// Differs from SyncAllChanges only in passing a SyncAllDataFile to the model; both
			// then run SyncAllAsync.
			var syncModel = new SyncDataModel(new Xm8SyncTableOperations(GlobalXm8StateWrapper.Xm8State), Preferences.Instance, new SyncAllDataFile());

			_runningTask = SyncAllAsync(syncModel);
			var result = await _runningTask;

			_syncResult.PostValue(new SyncResult(CurrentOperation, result));
		}

		private async Task<ProfileSyncResult> SyncAllAsync(SyncDataModel model)
		{
			// Each of the three steps first waits for any other SyncDataModel sync to finish.
			// Unlike the global path, any failing step returns at once, so later steps never run.
			await WaitUntilNotSyncing();

			var instanceSuccess = await model.SyncInstanceData();
			if (!instanceSuccess)
			{
				return ProfileSyncResult.UnableToComplete;
			}

			await WaitUntilNotSyncing();
			var userRecordError = await SyncUserRecordAsync(model);
			if (userRecordError != ProfileSyncResult.Success)
			{
				return userRecordError;
			}

			await WaitUntilNotSyncing();
			var result = await model.SyncAllProfilesAsync(new Progress<SyncDataModel.SyncDataProgressReport>(UpdateSyncAllProgress));
			return result;
		}

		private async Task WaitUntilNotSyncing()
		{
			// Polls every 500 ms with no timeout, so it waits for as long as the flag stays set.
			while (SyncDataModel.IsSyncDataInProgress)
			{
				await Task.Delay(500);
			}
		}

		private void UpdateSyncAllProgress(SyncDataModel.SyncDataProgressReport progressReport)
		{
			// Reports only overall progress with a null profile code, which clears
			// CurrentProfileSyncing on every update.
			SendProgress(progressReport.TotalProgress, null);
		}

    #endregion

    #region SyncAllChanges

    public async void SyncAllChanges()
    {
      CurrentOperation = SyncOperation.SyncAllChanges;
      CurrentProfileSyncing = null;

      var syncModel = new SyncDataModel(new Xm8SyncTableOperations(GlobalXm8StateWrapper.Xm8State), Preferences.Instance);

      _runningTask = SyncAllAsync(syncModel);
      var result = await _runningTask;

      _syncResult.PostValue(new SyncResult(CurrentOperation, result));
    }

    #endregion

    /// <summary>
    /// Turns every failure into a result value: denied access becomes AccessDenied, and a false
    /// return or any other exception becomes UnableToComplete. No exception leaves this method.
    /// </summary>
    private async Task<ProfileSyncResult> SyncUserRecordAsync(SyncDataModel model)
		{
			// Try to sync the user record
			try
			{
				return await model.SyncUserRecord() ? ProfileSyncResult.Success : ProfileSyncResult.UnableToComplete;
			}
			catch (NetworkTaskException exception)
			{
				return exception.Error == NetworkTaskException.ErrorType.DeniedAccess
					? ProfileSyncResult.AccessDenied :
					ProfileSyncResult.UnableToComplete;
			}
			catch (Exception)
			{
				return ProfileSyncResult.UnableToComplete;
			}
		}

		public static void EnqueueSuperItemsSyncTask()
		{
			// Static and independent of the view model's state. The device locale's country is
			// passed as the language code.
			string languageCode = XactApplication.Instance.Resources.Configuration.Locale.Country;
			IGlobalQueueItemFactory queueItemFactory = IoCContainer.Instance.Resolve<IGlobalQueueItemFactory>();
			IGlobalQueueTask queueTask = queueItemFactory.CreateSuperItemsDownloadTask(languageCode);
			IQueueManager<IGlobalQueueTask> queueManager =
				IoCContainer.Instance.Resolve<IQueueManager<IGlobalQueueTask>>();

			// Enqueues only when no queued task in the snapshot has the same Identifier, so
			// repeated calls do not add duplicates.
			if (!queueManager.QueuedItemsSnapshot.Any(task => task.Identifier == queueTask.Identifier))
			{
				queueManager.Enqueue(queueTask);
			}
		}

		private void SendProgress(ProfileSyncTaskProgress progress)
		{
			SendProgress(progress.Progress, progress.ProfileCode);
		}

		private void SendProgress(float value, string profileCode)
		{
			// Each report overwrites CurrentProfileSyncing, so during global and multi-profile
			// syncs it follows the profile code in the latest report, not the value set at start.
			CurrentProfileSyncing = profileCode;
			_syncProgress.PostValue(new SyncProgress(CurrentOperation, CurrentProfileSyncing, value));
		}
	}
}
