/*
 * Before an uninstall, the estimates of every user with instances synced on the device are saved,
 * either by pushing them through the estimate sync queue or by writing file backups to disk.
 * Construction gathers each user's instances and task totals, then subscribes to queue success and
 * error messages. DoSyncBeforeUninstallAsync or BackupAllUsersToDiskAsync then drive the work. A
 * server sync points device settings and global state at each instance, queues check-ins, and
 * polls until the pending project set empties, an idle timeout passes or Abort is set. The message
 * handlers shrink that set, save locked or broken projects as new estimates, and fall back to disk
 * backups.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Core.Busi;
using Core.Data;
using Core.Sys;
using Core.Sys.Windows;
using Shared.Data;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Networking.Errors;
using Shared.SyncQueue.Estimate;
using Shared.SyncQueue.Estimate.QueueTasks;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Messages;
using Shared.Util;
using Shared.Xm8Operations;
using Telerik.Windows.Controls;
using TinyMessenger;
using Jalterel.Core.Project;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.ViewModel;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Proj.Presenter.Login;
using Ixrerio.MP.Proj.Queue;
using ProjectStatus = Ixrerio.Data.ProjDoc.ProjectStatus;

namespace Ixrerio.MP.Proj.Model {
	/// <summary>
	/// Implements IDisposable only to release the two hub subscriptions made in the constructor.
	/// </summary>
	public class SyncBeforeUninstallModel : IModel, IDisposable {
		/// <summary>
		/// Static, so every model in the process writes its backups under the one numbered folder
		/// that BuildBaseDir picks first.
		/// </summary>
		private static string _baseDir;
		private readonly TinyMessageSubscriptionToken _success;
		private readonly TinyMessageSubscriptionToken _error;
		/// <summary>
		/// Keyed by user id and rebuilt by GatherInstancesToSyncBeforeUninstall; a user id missing
		/// here is reported as Success with nothing synced.
		/// </summary>
		private readonly Dictionary<string, BackupUserInfo> _instancesToSyncBeforeUninstall = new Dictionary<string, BackupUserInfo>();
		/// <summary>
		/// Identifiers of queued projects still awaited for the current user: the wait loop runs
		/// while it is non-empty, the success handler removes entries, and SaveAsNewAsync swaps an
		/// old id for its replacement.
		/// </summary>
		private HashSet<string> _projectsToSyncBeforeUninstall;
		private Dictionary<string, HashSet<int>> _instancesAttempted = new Dictionary<string, HashSet<int>>();
		private readonly Xm8StateInstanceHelper _xm8StateInstanceHelper;
		/// <summary>
		/// Idle limit of 61 seconds counted from _currentSyncItemStartTime, which every success or
		/// error message resets, so it bounds the gap between queue events rather than the whole
		/// sync.
		/// </summary>
		private readonly TimeSpan _timeoutTimeSpan = new TimeSpan(0, 0, 61);
        /// <summary>
        /// A project's first generic error lands here; a second one makes
        /// HandleDefaultErrorQueueItem drop it from the queue and back it up to disk.
        /// </summary>
        private readonly List<string> _projectsThatHaveFailedOnce = new List<string>();
		public static IXm8State Xm8State => GlobalXm8StateWrapper.Xm8State;
		public List<string> ProjectFailingToSync { get; } = new List<string>();
		public SyncBeforeUninstallResult Result { get; set; }
		public bool PerformedLocalBackup { get; private set; }
		public bool BackedUpDataLocally { get; set; }
		public bool Abort { get; set; }
		public bool BackupCurrentUserLocally { get; set; }
		public bool BackupAllUsersLocally { get; set; }
		private BackupUserInfo CurrentUserInfo { get; set; }
		public List<BackupUserInfo> Users { get; set; } = new List<BackupUserInfo>();
		/// <summary>
		/// Denominator and numerator of the percentage reported by UpdateProjectProgress.
		/// </summary>
		private int _totalEstimatesToSyncCount;
		private int _estimatesSyncedCount;
		public Action<string> UpdateProgressPresenterInfo { get; set; }
		public IProgress<float> UpdateDownloadProgress { get; set; }
		public Action FinishedAction { get; }
		/// <summary>
		/// Gathering runs before the hub subscriptions, and onlyBackupLocally decides how each
		/// user's task total is counted; messages reach this model until Dispose is called.
		/// </summary>
		public SyncBeforeUninstallModel(Action finished, bool onlyBackupLocally) {
			FinishedAction = finished;
			// The helper resolves per-instance state and estimate tables by instance number and
			// user code.
			_xm8StateInstanceHelper = new Xm8StateInstanceHelper(Xm8State, true);
			GatherInstancesToSyncBeforeUninstall(onlyBackupLocally);
			_projectsToSyncBeforeUninstall = new HashSet<string>();

			var hub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
			// Errors for any queued project arrive here, but the handler acts only on ids in the
			// pending set.
			_error = hub.Subscribe<ErrorProcessingQueueItemMessage<Shared.SyncQueue.Interfaces.Estimate.IEstimateQueueTask>>(HandleErrorProcessingQueueItemMessageAsync);
			_success = hub.Subscribe<SucceededProcessingEstimateMessage>(HandleSucceededProcessingEstimateMessage);
		}

		/// <summary>
		/// Regathers with local-only counting, so each total is the count of queued download tasks.
		/// Progress spans all users only when BackupAllUsersLocally is true; otherwise
		/// SyncAllEstimatesForUserAsync resets the counts for each user.
		/// </summary>
		public async Task BackupAllUsersToDiskAsync() {
			GatherInstancesToSyncBeforeUninstall(true);

			_estimatesSyncedCount = 0;
			// For example, users with 3 and 5 tasks give a total of 8, so each backed-up download
			// moves progress by 12.5%.
			_totalEstimatesToSyncCount = Users.Sum(item => item.TotalNumberTasksToComplete);
			UpdateDownloadProgress?.Report(0);
			SysAction.RunAction(UpdateProgressPresenterInfo, RS.SYNCING_DATA_BEFORE_UNINSTALLING);
			CurrentUserHadFailedEstimatesBackedUp = false;
			foreach (var currUser in Users)
				await DoSyncBeforeUninstallAsync(currUser.FendanexId, true, false);

			FinishedAction?.Invoke();
		}

		/// <summary>
		/// Stores the result, marks the user finished on a success value, and then optionally
		/// signals FinishedAction.
		/// </summary>
		private void FinishSync(string userXid, SyncBeforeUninstallResult result, bool callFinishAction = true) {
			HandleSyncResult(userXid, result);
			if (callFinishAction)
				FinishedAction?.Invoke();
		}

		/// <summary>
		/// Also called from WaitForQueueToProcessAsync in local mode for the same user as a
		/// fallback, with callFinishedAction false.
		/// </summary>
		public async Task DoSyncBeforeUninstallAsync(string userXid, bool onlyBackupLocally, bool callFinishedAction = true) {
			BackupCurrentUserLocally = onlyBackupLocally;
			if (string.IsNullOrEmpty(userXid) || !_instancesToSyncBeforeUninstall.ContainsKey(userXid)) {
				FinishSync(userXid, SyncBeforeUninstallResult.Success, callFinishedAction);
				return;
			}

			// Result starts as a success value; SuccessBackedUpLocally is used once anything has
			// been written to disk, since BackupAsync sets BackedUpDataLocally and nothing here
			// clears it.
			Result = GetSuccessResult();
			// Points device settings and global state at the user's last used instance before any
			// queue work.
			SetNextInstanceSyncAttempt(userXid);

			Abort = false;
			await SyncAllEstimatesForUserAsync(userXid, onlyBackupLocally);

			// The error handler may have replaced Result with LostInternetConnection or
			// Deauthenticated; only success values mark the user finished, and rereading upgrades
			// Success if a disk backup happened during the run.
			if (IsSuccessResult(Result)) {
				Result = GetSuccessResult();
				_instancesToSyncBeforeUninstall[userXid].Finished = true;
			}
			FinishSync(userXid, Result, callFinishedAction);
		}
		/// <summary>
		/// Result is updated even when the user id is unknown; only a known user can be marked
		/// finished.
		/// </summary>
		private void HandleSyncResult(string userXid, SyncBeforeUninstallResult result) {
			Result = result;
			if (!_instancesToSyncBeforeUninstall.ContainsKey(userXid))
				return;

			var currUser = _instancesToSyncBeforeUninstall[userXid];
			if (IsSuccessResult(result))
				currUser.Finished = true;
		}
		public static bool IsSuccessResult(SyncBeforeUninstallResult result) => result == SyncBeforeUninstallResult.SuccessBackedUpLocally || result == SyncBeforeUninstallResult.Success;
		private SyncBeforeUninstallResult GetSuccessResult() => BackedUpDataLocally ? SyncBeforeUninstallResult.SuccessBackedUpLocally : SyncBeforeUninstallResult.Success;
		// This will load up all the users that have instances synced on this device.
		private void GatherInstancesToSyncBeforeUninstall(bool onlyBackupLocally) {
			// Each per-user device setting yields one BackupUserInfo that maps every synced
			// instance number to the user's login code there, which is null when no login matches.
			// Users with instances but zero tasks stay in the dictionary yet are left out of
			// Users.
			Users.Clear();
			_instancesToSyncBeforeUninstall.Clear();
			for (var iDeviceSettings = 0; iDeviceSettings < Xm8State.DeviceSettings.UsersDeviceSettingsDoc.Count; iDeviceSettings++) {
				var deviceSetting = Xm8State.DeviceSettings.UsersDeviceSettingsDoc[iDeviceSettings];
				var userXid = deviceSetting.UserXid;
				// The device settings' user id is set for each user in turn, so after the loop it
				// holds the last user's id.
				Ixrerio.MP.Global.Model.DeviceSettings.Instance.FendanexID = userXid;

				BackupUserInfo info = null;
				foreach (int currInstance in deviceSetting.InstancesSynced) {
					var userCode = GetUserCode(currInstance, deviceSetting.UserXid);

					// When the user already has an entry, info stays null for this setting, so
					// that user is counted and listed only once.
					if (_instancesToSyncBeforeUninstall.ContainsKey(deviceSetting.UserXid))
						_instancesToSyncBeforeUninstall[deviceSetting.UserXid].InstancesToBackup.Add(currInstance, userCode);
					else {
						info = new BackupUserInfo(userXid, deviceSetting.Xid, onlyBackupLocally);
						info.InstancesToBackup.Add(currInstance, userCode);
						_instancesToSyncBeforeUninstall.Add(userXid, info);
					}
				}
				SetNumberOfTasksToComplete(info, onlyBackupLocally);
				if (info != null && info.TotalNumberTasksToComplete > 0)
					Users.Add(info);
			}
		}
		public string GetUserCode(int instance, string fendanexId) {
			var userRecords = DesktopLoginModel.GetUserRecords(_xm8StateInstanceHelper.GetXm8State(instance), instance);
			// Returns null if no login of this instance matches the id, ignoring case, because
			// FirstOrDefault returns a default pair.
			return userRecords.FirstOrDefault(user => user.Value.XidLogin.Equals(fendanexId, StringComparison.InvariantCultureIgnoreCase)).Value?.Code;
		}
		/// <summary>
		/// Counting is skipped when it was already done in the same mode with a non-zero result.
		/// Local mode counts queued download tasks for the last used instance. Sync mode, per
		/// instance, counts tasks of queued unlocked projects, two per locked estimate (one step
		/// after save-as-new, one when its copy succeeds), and one per unlocked estimate lacking a
		/// check-in task. Example: queued tasks 4, locked 2, missing check-ins 3 gives 4 + 4 + 3 =
		/// 11.
		/// </summary>
		private void SetNumberOfTasksToComplete(BackupUserInfo userInfo, bool onlyBackupLocally) {
			if (userInfo == null || (userInfo.BackupOnlyLocally == onlyBackupLocally && userInfo.TotalNumberTasksToComplete != 0))
				return;
			userInfo.BackupOnlyLocally = onlyBackupLocally;
			var taskNum = 0;
			if (userInfo.BackupOnlyLocally) {
				SetXm8StateData(userInfo);
				taskNum += EstimateQueue.GetTaskCountWithType(EstimateQueueTaskType.Download);
			} else {
				foreach (var currInfo in userInfo.InstancesToBackup) {
					SetXm8StateData(userInfo.FendanexId, currInfo.Key, currInfo.Value);
					var lockedEsts = GetLockedEstimates(currInfo.Key, currInfo.Value).ConvertAll(item => item.ProjectID);

					// SetXm8StateData has just reset the queue singleton, so this snapshot is
					// taken after switching to this instance.
					EstimateQueue.Instance.QueuedItemsSnapshot.Where(item => !lockedEsts.Contains(item.Identifier)).ToList().ForEach(estItem => taskNum += estItem?.Tasks.Count() ?? 0);
					taskNum += lockedEsts.Count * 2;
					taskNum += _xm8StateInstanceHelper.GetEstTable(currInfo.Key, currInfo.Value).GetFilteredSelectionItems().Where(estimate => !IsLockedEstimate(estimate)).Count(item => !EstimateQueue.HasQueueTaskType(item.ProjectID, EstimateQueueTaskType.CheckInQueueTask));
				}
			}
			userInfo.TotalNumberTasksToComplete = taskNum;
		}
		private bool HasInstanceUserBeenAttempted(string fendanexId, int instance) =>
			_instancesAttempted.ContainsKey(fendanexId) && _instancesAttempted[fendanexId].Contains(instance);
		/// <summary>
		/// Sets the state to the given instance, or to the last used instance if none is given, for the user.
		/// </summary>
		private bool SetNextInstanceSyncAttempt(string fendanexId, int? instance = null) {
			DeviceSettings.Instance.FendanexID = fendanexId;
			instance = instance ?? DeviceSettings.Instance.LastInstance;
			var currUser = Users.FirstOrDefault(item => item.FendanexId == fendanexId);
			if (currUser != null) {
				// An instance with no entry for the user gets an empty code, which SetXm8StateData
				// treats as leaving the logged-in user unchanged.
				var user = currUser.InstancesToBackup.ContainsKey(instance.Value) ? currUser.InstancesToBackup[instance.Value] : "";
				SetXm8StateData(fendanexId, instance.Value, user);
			}
			return true;
		}
		/// <summary>
		/// Local-mode overload: picks the last used instance and also stores it as the current
		/// InstanceId.
		/// </summary>
		private static void SetXm8StateData(BackupUserInfo info) {
			DeviceSettings.Instance.FendanexID = info.FendanexId;
			var instance = DeviceSettings.Instance.InstanceId = DeviceSettings.Instance.LastInstance;
			var user = info.InstancesToBackup.ContainsKey(instance) ? info.InstancesToBackup[instance] : "";
			SetXm8StateData(info.FendanexId, instance, user);
		}
		/// <summary>
		/// Device settings, the global state's instance, the optional login and the common headers
		/// are set before the queue singleton is reset. Queue reads that follow are therefore made
		/// after the switch.
		/// </summary>
		private static void SetXm8StateData(string fendanexId, int instance, string userCode) {
			DeviceSettings.Instance.FendanexID = fendanexId;
			DeviceSettings.Instance.InstanceId = instance;
			Shared.Data.GlobalXm8StateWrapper.Xm8State.SetInstance(instance);
			if (!string.IsNullOrEmpty(userCode))
				Shared.Data.GlobalXm8StateWrapper.Xm8State.SetUserAndProfile(userCode, "", out var hasSecAccess);

			LoginPresenter.UpdateCommonHeaders(instance);
			EstimateQueue.ResetSingleton();
		}
		/// <summary>
		/// userChange compares against the previous user, so the failed-backup flag resets only
		/// when a different user starts, not in the local fallback for the same user.
		/// </summary>
		private async Task SyncAllEstimatesForUserAsync(string userXid, bool onlyBackupLocally) {
			Abort = false;
			if (string.IsNullOrEmpty(userXid) || !_instancesToSyncBeforeUninstall.ContainsKey(userXid)) return;
			var backupData = _instancesToSyncBeforeUninstall[userXid];
			var userChange = backupData.FendanexId != CurrentUserInfo?.FendanexId;
			CurrentUserInfo = backupData;
			// After a deauthentication, queue items whose instance is not among the user's
			// instances are paused.
			if (CurrentUserInfo.WasDeauthenticated) {
				foreach (var queueItem in EstimateQueue.Instance.QueuedItemsSnapshot) {
					if (!UserDeviceSettings.Instance.UserInstances.Contains(queueItem.InstanceId))
						EstimateQueue.Instance.PauseQueueItem(queueItem.Identifier);
				}
			}
			// When BackupAllUsersLocally is set, the totals and counters prepared by
			// BackupAllUsersToDiskAsync are kept.
			if (!BackupAllUsersLocally) {
				SetNumberOfTasksToComplete(backupData, onlyBackupLocally);
				UpdateDownloadProgress?.Report(0); //This starts the count at 0%, since it's used to keep track of the number of estimates we need to save locally.
				SysAction.RunAction(UpdateProgressPresenterInfo, RS.SYNCING_DATA_BEFORE_UNINSTALLING);

				_totalEstimatesToSyncCount = backupData.TotalNumberTasksToComplete;
				_estimatesSyncedCount = 0;
				if (userChange) CurrentUserHadFailedEstimatesBackedUp = false;
			}

			if (onlyBackupLocally) {
				await BackupCurrentQueuedProjectsToDiskAsync();
				// Cleared so the caller's fallback check does not loop back into local backup.
				BackupCurrentUserLocally = false;
			}
			else
			{
				await AddProjectDataAsync(backupData);
				await WaitForQueueToProcessAsync(userXid);
			}
		}

		/// <summary>
		/// The snapshot is reread for each identifier; only a project's first Download task is
		/// used, projects without one are skipped, and a missing estimate row leaves the name null.
		/// </summary>
		private async Task BackupCurrentQueuedProjectsToDiskAsync() {
			var queueProjects = EstimateQueue.Instance.QueuedItemsSnapshot.Select(item => item.Identifier);
			foreach (var projectGuid in queueProjects) {
				var task = (EstimateQueue.Instance.QueuedItemsSnapshot.FirstOrDefault(item => item.Identifier == projectGuid)?.Tasks ?? new List<IEstimateQueueTask>()).FirstOrDefault(currItem => currItem.Type == EstimateQueueTaskType.Download);
				if (task == null) continue;
				_xm8StateInstanceHelper.GetEstTable(task.InstanceId, task.UserCode).GetByProjectTask(null, task.ProjectGUID, out var res);
				await BackupAsync(task.InstanceId, task.ProjectGUID, res?.Name);
			}
		}
		private List<EstimateSelectionItem> GetLockedEstimates(int instance, string userCode) => _xm8StateInstanceHelper.GetEstTable(instance, userCode).GetFilteredSelectionItems().Where(IsLockedEstimate).ToList();
		private List<EstimateSelectionItem> GetEstimatesWithoutCheckinTask(int instance, string userCode) => _xm8StateInstanceHelper.GetEstTable(instance, userCode).GetFilteredSelectionItems().Where(HasNoCheckinTask).ToList();

		/// <summary>
		/// Migrating and MigrationCompleted estimates count as locked; they are saved as new copies
		/// instead of checked in.
		/// </summary>
		private bool IsLockedEstimate(EstimateSelectionItem estimate) => estimate.ProjectStatus == ProjectStatus.Migrating || estimate.ProjectStatus == ProjectStatus.MigrationCompleted;
		/// <summary>
		/// Per instance, locked estimates are saved as new, with one progress step each, and then a
		/// check-in task is persisted for every estimate without one. Each insert failure is
		/// swallowed separately so the rest still go in.
		/// </summary>
		private async Task AddProjectDataAsync(BackupUserInfo info) {
			var addedCheckins = false;
			using (var persistor = EstimateQueue.GetQueuePersistor()) {
				// Creates the queue table before any Insert is made.
				persistor.CreateTableIfNotExist();

				foreach (var instanceData in info.InstancesToBackup) {
					var lockedEsts = GetLockedEstimates(instanceData.Key, instanceData.Value);
					foreach (var currLockedEst in lockedEsts) {
						await SaveAsNewAsync(instanceData.Key, instanceData.Value, currLockedEst.ProjectID);
						UpdateProjectProgress(true);
					}

					GetEstimatesWithoutCheckinTask(instanceData.Key, instanceData.Value).ForEach(estimate => {
						try {
							addedCheckins = true;
							persistor.Insert(new CheckInQueueTaskData(estimate.Profile, estimate.Name, estimate.ProjectID, instanceData.Key, instanceData.Value, info.Xid));
						} catch (Exception) { }
					});
				}
			}
			// addedCheckins is set before each Insert, so the queue is reset even if every insert
			// threw.
			if (addedCheckins) EstimateQueue.ResetSingleton();
			// The pending set is rebuilt from the whole queue snapshot, replacing the ids
			// SaveAsNewAsync added during this call.
			_projectsToSyncBeforeUninstall = new HashSet<string>();
			_projectsToSyncBeforeUninstall.UnionWith(EstimateQueue.Instance.QueuedItemsSnapshot.Select(item => item.Identifier));
		}
		/// <summary>
		/// True when the project is not queued, or when none of its queued tasks is a check-in.
		/// </summary>
		private static bool HasNoCheckinTask(EstimateSelectionItem estItem) => EstimateQueue.Instance.QueuedItemsSnapshot.FirstOrDefault(estimateItem => estimateItem.Identifier == estItem.ProjectID)?.Tasks?.All(estimateQueueItem => estimateQueueItem.Type != EstimateQueueTaskType.CheckInQueueTask) ?? true;
		private async Task<bool> WaitForQueueToProcessAsync(string userXid) {
			// Starts the idle timer; message handlers restart it on each event.
			_currentSyncItemStartTime = DateTime.Now;
			while (_projectsToSyncBeforeUninstall.Count > 0 && !SyncHasTimedOut() && !Abort) {
				EstimateQueue.Instance.StartQueueIfNeeded();
				// All item are paused probably because of offline error, the queue is not handling if EstimateQueue has no current item when all is paused
				if (!EstimateQueue.Instance.HasUnpausedItems && EstimateQueue.Instance.QueuedItemsSnapshot.Any() &&
					EstimateQueue.Instance.CurrentItem == null) {
					CurrentUserHadFailedEstimatesBackedUp = true;
					BackupCurrentUserLocally = true;
					break;
				}
				// Each pass overwrites Result with LostInternetConnection or a success value based
				// on the current connection, replacing what the handlers set, and the loop polls
				// every 500 ms.
				Result = !InternetConnection.Current.HasPreferredConnection ? SyncBeforeUninstallResult.LostInternetConnection : GetSuccessResult();
				Thread.Sleep(500);
			}
			// Items left after a timeout while the result is still a success send the user to the
			// local backup fallback; an abort or lost connection does not.
			if (_projectsToSyncBeforeUninstall.Count > 0 && !Abort && IsSuccessResult(Result)) {
				CurrentUserHadFailedEstimatesBackedUp = true;
				BackupCurrentUserLocally = true;
			}
			// The fallback clears the pending set and reruns this user in local mode; the flag is
			// ORed back in case the nested run cleared it.
			if (BackupCurrentUserLocally) {
				// We've failed to sync everything for this user
				var oldSyncBeforeUninstall = CurrentUserHadFailedEstimatesBackedUp;
				_projectsToSyncBeforeUninstall.Clear();
				await DoSyncBeforeUninstallAsync(userXid, true, false);
				CurrentUserHadFailedEstimatesBackedUp = oldSyncBeforeUninstall || CurrentUserHadFailedEstimatesBackedUp;
			}
			// True when nothing is pending, which always holds after the fallback because it
			// clears the set.
			return _projectsToSyncBeforeUninstall.Count == 0;
		}

		private DateTime _currentSyncItemStartTime;
		/// <summary>
		/// Example: a success message at 40 s into the wait moves the deadline to 101 s.
		/// </summary>
		private bool SyncHasTimedOut() => _currentSyncItemStartTime + _timeoutTimeSpan < DateTime.Now;
		/// <summary>
		/// Set when any of the current user's estimates had to be backed up to disk instead of
		/// synced.
		/// </summary>
		public bool CurrentUserHadFailedEstimatesBackedUp { get; private set; }

		public void Dispose() {
			_error?.Dispose();
			_success?.Dispose();
		}

		/// <summary>
		/// BackedUpDataLocally is set first so later success results read SuccessBackedUpLocally.
		/// The GUID is resolved to profile and project codes, and the profile's translated name
		/// becomes the folder. The estimate is then backed up to a file, and the method waits until
		/// the transfer callback signals completion.
		/// </summary>
		private async Task BackupAsync(int instance, string guid, string estimateName) {
			BackedUpDataLocally = true;
			var restClient = new Xm8EstimateOperations(Xm8State);
			restClient.GetProfileAndProjectCodes(guid, out var profile, out var projectCode);

			var profileHelper = new ProfileHelper(DeviceSettings.Instance, Xm8State);
			var translatedProfile = profileHelper.GetTranslatedProfileName(profile);
			// Layout is base folder, then instance name, then translated profile name.
			var syncPath = BuildDirectory(DeviceSettings.Instance.InstanceName, translatedProfile);

			var dataTransferManager = new DataTransferManager(_xm8StateInstanceHelper.GetXm8State(instance));
			var previousSilentValue = ApplicationData.Silent;
			// Silent stays on for the whole transfer and is restored only after completion is
			// signalled.
			ApplicationData.Silent = true;
			var source = new TaskCompletionSource<bool>();
			ObservableCollection<XfrData> transferredData = null;

			dataTransferManager.DoTransfer(int.MinValue, new[]{
			new XfrItem(
				XfrDataType.ESTIMATE,
				profile,
				projectCode,
				estimateName)},
			XfrAction.Backup,
			XfrDestinationType.File,
			syncPath, null,
			// Give a chance to do something with the item that was transferred.
			xfrDataList =>
			{
				var firstCode = string.Empty;
				foreach (var xData in xfrDataList) {
					if (xData.AllItems.Count(xfrItem => string.IsNullOrWhiteSpace(xfrItem.Reason)) > 0
						&& string.IsNullOrWhiteSpace(firstCode))
						firstCode = xData.AllItems.First(xfrItem => string.IsNullOrWhiteSpace(xfrItem.Reason)).Code;

					// Each transferred entry adds one progress step; the first signals completion
					// and later TrySetResult calls have no effect.
					UpdateProjectProgress();
					source.TrySetResult(true);
				}
			});
			await source.Task;
			ApplicationData.Silent = previousSilentValue;
		}

		private static string BuildBaseDir() {
			// The folder is chosen once per process. When the root exists, numbering starts at 002
			// and goes up to the first free name, stopping at 1000. With a fresh root, "Ixrerio Backup
			// 001" is used and is only created by BuildDirectory.
			if (string.IsNullOrEmpty(_baseDir)) {
				const string BACKUP_ROOT = "C:/ProgramData/Fendanex/Jalterel-Desktop-Backup";
				const string BACKUP = "Ixrerio Backup 001";
				_baseDir = Path.Combine(BACKUP_ROOT, BACKUP);
				if (Directory.Exists(BACKUP_ROOT)) {
					// Example: if 002 through 999 all exist, the last name tried is numbered 1000
					// and is used whether or not it exists, since CreateDirectory succeeds on an
					// existing folder.
					int suffix = 1;
					do {
						var dir = $"Ixrerio Backup {++suffix:D3}";
						_baseDir = Path.Combine(BACKUP_ROOT, dir);
					} while (Directory.Exists(_baseDir) && suffix < 1000);
					Directory.CreateDirectory(_baseDir);
				}
			}
			return _baseDir;
		}

		private static string BuildDirectory(string instance, string profile) {
			// Creating the full path also creates the base folder when the root was fresh.
			var directory = Path.Combine(BuildBaseDir(), instance, profile);
			Directory.CreateDirectory(directory);
			return directory;
		}

		/// <summary>
		/// Any success restarts the idle timer, but only a tracked project is removed and counted,
		/// and only once.
		/// </summary>
		private void HandleSucceededProcessingEstimateMessage(SucceededProcessingEstimateMessage message) {
			_currentSyncItemStartTime = DateTime.Now;
			var projectGuid = message.ProjectGuid;
			if (!_projectsToSyncBeforeUninstall.Contains(projectGuid)) return;
			_projectsToSyncBeforeUninstall.Remove(projectGuid);
			UpdateProjectProgress();
			return;
		}

		/// <summary>
		/// The old GUID stops being awaited. If a new copy is made, it is queued for sending and
		/// its GUID is awaited instead; a null result leaves nothing tracked for it.
		/// </summary>
		private async Task SaveAsNewAsync(int instance, string userCode, string guid) {
			_projectsToSyncBeforeUninstall.Remove(guid);

			var ownChangedModel = new OwnershipChangedModel(Xm8State);
			var estData = await ownChangedModel.SaveAsNewAsync(instance, userCode, guid);
			if (estData != null) {
				EstimateQueue.EnqueueSendToCloudTask(estData);
				_projectsToSyncBeforeUninstall.Add(estData.EstimateDoc.Info.ProjectGUID);
			}
		}

		/// <summary>
		/// Every error restarts the idle timer, but only tracked projects are handled. Lost
		/// connection and NotAuthorized return without restarting the queue; NotAuthorized also
		/// marks the user and sets Abort so the wait loop exits.
		/// </summary>
		private async void HandleErrorProcessingQueueItemMessageAsync(ErrorProcessingQueueItemMessage<Shared.SyncQueue.Interfaces.Estimate.IEstimateQueueTask> message) {
			_currentSyncItemStartTime = DateTime.Now;

			if (_projectsToSyncBeforeUninstall.Contains(message.Id)) {
				var projectStatusBrokenException = message.ProcessException as ProjectStatusBrokenException;
				if (await HandleProjectStatusBrokenException(projectStatusBrokenException, message.ResponseErrorCode, message.Content))
					return;

				// An exception that is not a NetworkTaskException gives null here and takes the
				// default branch.
				switch ((message.ProcessException as NetworkTaskException)?.Error) {
					case NetworkTaskException.ErrorType.LostInternet:
						Result = SyncBeforeUninstallResult.LostInternetConnection;
						return;
					case NetworkTaskException.ErrorType.NotAuthorized:
						Result = SyncBeforeUninstallResult.Deauthenticated;
						if (CurrentUserInfo != null) CurrentUserInfo.WasDeauthenticated = true;
						Abort = true;
						return;
					default:
						HandleDefaultErrorQueueItem(message.Id, message.Content);
						break;
				}
			}
			EstimateQueue.Instance.StartQueueIfNeeded();
		}
		/// <summary>
		/// A broken project status or lock error turns the failing task's project into a new copy;
		/// progress advances only when the failed task was a check-in, and true tells the caller
		/// the error is handled.
		/// </summary>
		private async Task<bool> HandleProjectStatusBrokenException(ProjectStatusBrokenException exception, ErrorCode errorCode, IEstimateQueueTask item) {
			if (exception != null || errorCode == ErrorCode.Ixrerio_EstimateProcess_LockException) {
				UpdateProjectProgress(item.Type == EstimateQueueTaskType.CheckInQueueTask);
				await SaveAsNewAsync(item.InstanceId, item.UserCode, item.ProjectGUID);
				return true;
			} else {
				return false;
			}
		}
		/// <summary>
		/// The first generic failure only records the id, leaving the queue to retry it. The second
		/// drops it from the pending set and the queue, records it, and backs it up to disk using
		/// the global estimate table for its name.
		/// </summary>
		private async void HandleDefaultErrorQueueItem(string projectGuid, IEstimateQueueTask task) {
			if (_projectsThatHaveFailedOnce.Contains(projectGuid)) {
				_projectsToSyncBeforeUninstall.Remove(projectGuid);
				UpdateProjectProgress();
				await EstimateQueue.Instance.Remove(projectGuid);
				ProjectFailingToSync.Add(task.ProjectGUID);

				PerformedLocalBackup = true;
				Xm8State.Xm8Tables.Estimate.GetByProjectTask(null, task.ProjectGUID, out var res);
				await BackupAsync(task.InstanceId, task.ProjectGUID, res?.Name);
				CurrentUserHadFailedEstimatesBackedUp = true;
			}
			else { _projectsThatHaveFailedOnce.Add(projectGuid); }
		}
		private void UpdateProjectProgress(int numToIncrement) {
			_estimatesSyncedCount += numToIncrement;
			// Example: 3 of 12 done reports 25.
			UpdateDownloadProgress?.Report((_estimatesSyncedCount / (float)_totalEstimatesToSyncCount) * 100);
		}
		/// <summary>
		/// Passing false adds nothing but still reports the current percentage.
		/// </summary>
		private void UpdateProjectProgress(bool incrementSyncCount = true) => UpdateProjectProgress(incrementSyncCount ? 1 : 0);
	}
}
