/*
 * Runs one client-server sync pass for a profile. It fetches the list of changed table items for
 * the requested situations and keeps those the local sync file reports as newer. It then downloads
 * each item and imports it into the local database through the sync table operations. SyncAsync
 * drives the pass, and DownloadAndImportTableItems hands items to SyncCloudObject on up to eight
 * parallel workers. Those workers share the counters, the progress total and the stop flag under
 * one lock. A StopProcessMessage sets the flag, which is checked between steps, and errors end as
 * a logged ProfileSyncResult rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Shared.Interfaces;
using Shared.Models;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using Shared.Util;
using Shared.Xm8Operations;
using static Ixrerio.Data.NetworkingModels.CloudSyncData;
using System.Threading;
using Shared.Messages;
using System.Resources;
using Core.Data;

namespace Shared.SyncData
{
	///Encapsulates the "check info"-"download data"-"import into profile" cycle of one particular profile
	public class ProfileSyncTask : BaseNetworkModel, IDisposable
	{
		/// <summary>
		/// Returned by SyncAsync; NoInternetFailedBeforeImport differs from NoInternet only in
		/// whether an import had been attempted when a NetworkLost error arrived.
		/// </summary>
		public enum ProfileSyncResult
		{
			Success,
			NetworkTimeout,
			UnableToComplete,
			NoInternet,
			NoInternetFailedBeforeImport,
			DatabaseError,
            InvalidCredential,
		}

		//This is a percentage indicating how much of the total sync process was completed when some of its parts were completed
		const float SyncCompleteProgress = 1f;
		/// <summary>
		/// The 4% list step plus the two 48% slices sum to 1; each slice is shared evenly among the
		/// items to sync.
		/// </summary>
		const float DownloadCloudSyncInfoProgressRatio = 0.04f;
		const float DownloadDataProgressRatio = 0.48f;
		const float ImportDataProgressRatio = 0.48f;

		const string ErrorMessageBase = "{0} while syncing situation {1} with profile \"{2}\"{3}";

		/// <summary>
		/// Holds per-profile last-modified info, used both to decide which cloud objects are newer
		/// and to record them after import.
		/// </summary>
		readonly ISyncDataFile _syncFile;
		public string ProfileCode { get; set; }
		public string DeviceId { get; set; }
		public string InstanceId { get; set; }

		/// <summary>
		/// Shared local database access; SyncCloudObject only uses it inside _lock, so imports run
		/// one at a time even while downloads overlap.
		/// </summary>
		readonly Shared.Xm8Operations.IXm8SyncTableOperations _syncTable;
		IProgress<float> _progress;
		public CloudSyncData.SituationTypes SituationType { get; set; }
		/// <summary>
		/// Running progress fraction from 0 to 1, reset by SyncAsync and advanced under _lock by
		/// the download and import steps.
		/// </summary>
		float _totalProgressed = 0;
		/// <summary>
		/// Divisor for the per-item progress shares; SyncAsync returns before any division when it
		/// is zero.
		/// </summary>
		float _needToBeSyncedCount = 0;
		float _downloadedCount = 0;
		float _importedCount = 0;

		/// <summary>
		/// Set by StopProcess and cleared by the check that consumes it; SyncAsync also clears it
		/// on entry, so a stop sent before a pass starts does not affect that pass.
		/// </summary>
		bool _stopProcess = false;

		TinyMessenger.TinyMessageSubscriptionToken _stopProcessToken;

		readonly object _lock = new object();
		readonly SilentSync _silentSync;

		/// <summary>
		/// True only from construction until an import is attempted; SyncAsync does not reset it,
		/// so it stays false for later passes on the same instance.
		/// </summary>
		bool _failedBeforeImport = true;

		public ProfileSyncTask(ISyncDataFile syncFile, Shared.Xm8Operations.IXm8SyncTableOperations syncTable, IPreferences preferences) : base(preferences)
		{
			_syncFile = syncFile;
			_syncTable = syncTable;

			TinyMessengerUtil.RegisterTinyMessengerIfNeeded();
			var tinyMessenger = IoC.IoCContainer.Instance.Resolve<TinyMessenger.ITinyMessengerHub>();
			// The token is kept so Dispose can unsubscribe; until then the hub delivers stop
			// messages to StopProcess.
			_stopProcessToken = tinyMessenger.Subscribe<StopProcessMessage>(StopProcess);

			_silentSync = new SilentSync();
		}

		/// <summary>
		///     <para>One sync process between client-server</para>
		/// </summary>
		/// <param name="progress">IProgress object used to report progress</param>
		/// <param name="situations">Needed situations</param>
		/// <returns>A <seealso cref="Task" /> representing the asynchronous operation returning the result as an object of type <seealso cref="ProfileSyncResult"/></returns>
		public async Task<ProfileSyncResult> SyncAsync(IProgress<float> progress, List<CloudSyncData.SituationTypes> situations)
		{
			// Per-pass state is reset here; _needToBeSyncedCount is set later, once the filtered
			// counts are known.
			_totalProgressed = 0f;
			_downloadedCount = 0;
			_importedCount = 0;
			lock (_lock)
			{
				_stopProcess = false;
			}

			_progress = progress;

			try
			{
				var network = IoC.IoCContainer.Instance.Resolve<Core.Busi.INetworkState>();
				// Returns without any server call when no preferred connection is available.
				if (!network.HasPreferredConnection)
				{
					return ProfileSyncResult.NoInternet;
				}

				// Get items need sync from server
				var cloudObjs = await GetCloudSyncObjectsAsync(situations);

				// If stopProcess called
				if (_stopProcess)
				{
					// The flag is consumed here so it does not cancel the next pass; a stop during
					// the list download ends as UnableToComplete.
					lock (_lock)
					{
						_stopProcess = false;
					}
					return ProfileSyncResult.UnableToComplete;
				}

				if (cloudObjs.Count == 0)
				{
					progress?.Report(SyncCompleteProgress);
					return ProfileSyncResult.Success;
				}

				DownloadCloudSyncInfoProgress();

				// Get client table last modified ticks
				var baseInstanceSyncObjects = new List<CloudSyncObject>();
				// Splits the server list into profile objects (returned) and base-instance objects
				// (out), which are filtered against different instance ids and imported in
				// separate groups.
				var syncObjects = _syncTable.SortProfilesSyncObjects(cloudObjs, out baseInstanceSyncObjects);

				syncObjects = GetDataNeededToBeSyncedInfo(syncObjects, false);
				if (baseInstanceSyncObjects.Count > 0)
				{
					baseInstanceSyncObjects = GetDataNeededToBeSyncedInfo(baseInstanceSyncObjects, true);
				}

				// For example, 3 profile objects and 1 base-instance object give 4, so each
				// download and each import step adds 0.48 / 4 = 0.12 to the progress total.
				_needToBeSyncedCount = syncObjects.Count + baseInstanceSyncObjects.Count;

				if (_needToBeSyncedCount == 0)
				{
					progress?.Report(SyncCompleteProgress);
					return ProfileSyncResult.Success;
				}

				// Profile items are imported before base-instance items; a failure in the first
				// group throws before the second group starts.
				await DownloadAndImportTableItems(syncObjects, cloudObjs, isBaseInstance: false);

				if (baseInstanceSyncObjects.Count > 0)
				{
					await DownloadAndImportTableItems(baseInstanceSyncObjects, cloudObjs, isBaseInstance: true);
				}

				progress?.Report(SyncCompleteProgress);
			}
			catch (NetworkTaskException e)
			{
				Console.WriteLine("NetworkTaskException: " + e.Message);
				// Download failures arrive here unwrapped, because SyncCloudObject stores the
				// inner exception of the AggregateException raised by .Result.
				return HandleNetworkError(e, SituationType);
			}
			catch (ArgumentException e)
			{
				Console.WriteLine("ArgumentException: " + e.Message);
				LogError("An argument exception", SituationType, e.Message);
				return ProfileSyncResult.UnableToComplete;
			}
			catch (InvalidOperationException e)
			{
				// Among other sources, this is what a stop request seen during the parallel import
				// becomes, so a stopped pass reports UnableToComplete.
				Console.WriteLine("InvalidOperationException: " + e.Message);
				return ProfileSyncResult.UnableToComplete;
			}
			catch (Exception e)
			{
				// Also receives the plain Exception thrown when an import fails.
				Console.WriteLine("Unspecified: " + e.Message);
				return ProfileSyncResult.UnableToComplete;
			}
			
			return ProfileSyncResult.Success;
		}

		public async Task<ProfileSyncResult> SyncAsync(IProgress<float> progress, CloudSyncData.SituationTypes situation)
		{
			var situations = new List<CloudSyncData.SituationTypes>();
			if (situation == CloudSyncData.SituationTypes.BaseInstanceDataSituation)
			{
				// With ProfileCode "--", BaseInstanceDataSituation becomes the LocalDBTil variant,
				// and with any other code the Pricelist variant; GetCloudSyncObjectsAsync repeats
				// the same mapping so list callers get it too.
				situations.Add(ProfileCode == "--" ? CloudSyncData.SituationTypes.BaseInstanceLocalDBTilSituation : CloudSyncData.SituationTypes.BaseInstancePricelistSituation);
			}
			else
			{
				situations.Add(situation);
			}

			return await SyncAsync(progress, situations);
		}

		/// <summary>
		///     <para>Get cloud sync objects (table items need sync) of needed situations</para>
		/// </summary>
		/// <param name="situations">Needed situations</param>
		/// <returns>A <seealso cref="Task" /> representing the asynchronous operation returning a list of <see cref="CloudSyncObject" /></returns>
		private async Task<List<CloudSyncObject>> GetCloudSyncObjectsAsync(List<CloudSyncData.SituationTypes> situations)
		{
			var toBeSyncObjs = new List<CloudSyncObject>();
			foreach (var situation in situations)
			{
				// A stop only skips the remaining situations; SyncAsync then sees and consumes the
				// flag.
				if (_stopProcess) { break; }

				var situationType = situation == CloudSyncData.SituationTypes.BaseInstanceDataSituation ? (ProfileCode == "--" ? CloudSyncData.SituationTypes.BaseInstanceLocalDBTilSituation : CloudSyncData.SituationTypes.BaseInstancePricelistSituation) : situation;

				// Situations that do not match this profile kind are skipped without requesting
				// them.
				if (IsSituationInRightProfile(situationType))
				{
					toBeSyncObjs.AddRange(await DownloadCloudSyncDataListAsync(situationType));
				}
			}
			return toBeSyncObjs;
		}

		private bool IsSituationInRightProfile(CloudSyncData.SituationTypes situationType)
		{
			// With ProfileCode "--" only the five situations below pass, and with any other code
			// only the four in the second branch pass; for example, "--" with PricelistSituation
			// falls through to false.
			if (ProfileCode == "--" &&
				(situationType == CloudSyncData.SituationTypes.BaseInstancePricelistSituation || //bot
				 situationType == CloudSyncData.SituationTypes.BaseInstanceLocalDBTilSituation || //bot
				 situationType == CloudSyncData.SituationTypes.AdsSituation || //bot
				 situationType == CloudSyncData.SituationTypes.BaseInstanceLibrarySituation ||  //bot, but silent sync doesn't use this anymore
				 situationType == CloudSyncData.SituationTypes.AppConfigSituation)) //bot
			{
				return true;
			}
			else if (ProfileCode != "--" &&
					 (situationType == CloudSyncData.SituationTypes.PricelistSituation || //nobot
					  situationType == CloudSyncData.SituationTypes.LocalDBTilSituation || //nobot
					  situationType == CloudSyncData.SituationTypes.ProjectDataSituation || //prof
					  situationType == CloudSyncData.SituationTypes.LibrarySituation)) //prof
			{
				return true;
			}

			return false;
		}

		private List<CloudSyncObject> GetDataNeededToBeSyncedInfo(List<CloudSyncObject> cloudObjects, bool isBaseInstance)
		{
			// The base-instance and profile groups are compared against different instance ids
			// taken from preferences.
			var syncInstance = isBaseInstance ? _preferences.BaseInstanceId : _preferences.InstanceId;
			return _syncFile.GetDataNeedToBeSyncedInfo(ProfileCode, cloudObjects, syncInstance, isBaseInstance);
		}

		/// <summary>
		/// Runs one parallel iteration: it checks the stop flag, blocks on the download, then under
		/// _lock counts the download, imports the bytes and records the cloud last-modified value.
		/// Only the first error is kept in exception, because every assignment uses ??.
		/// </summary>
		private void SyncCloudObject(CloudSyncObject obj, ParallelLoopState state, List<CloudSyncObject> cloudObjects, bool isBaseInstance, ref Exception exception)
		{
			lock (_lock)
			{
				if (_stopProcess)
				{
					_stopProcess = false;
					state.Stop();
					// state.Stop prevents new iterations from starting, but iterations already
					// running still finish.
					exception = exception ?? new InvalidOperationException();
					return;
				}
			}

			// Written by every worker, so the value seen afterwards by DownloadAndImportTableItems
			// and by error logging is whichever worker wrote it last.
			SituationType = (CloudSyncData.SituationTypes)obj.SyncSituation;

			byte[] table;
			try
			{
				// Blocking with .Result wraps failures in an AggregateException, so the catch
				// keeps the inner exception when there is one.
				table = TryDownloadingCloudSyncTableAsync(obj).Result;
			}
			catch (Exception e)
			{
				exception = exception ?? (e.InnerException ?? e);
				// Returning here skips both progress steps for this item; the caller throws the
				// stored exception once the loop ends.
				return;
			}

			lock (_lock)
			{
				_downloadedCount++;
				DownloadCloudSyncDataProgress();

				// A null or empty table still counts as downloaded and takes its import progress
				// step, but changes nothing in the database.
				if (table != null && table.Length > 0)
				{
					if (!string.IsNullOrEmpty(ProfileCode) && ProfileCode != "--" && !_syncTable.IsCurrentProfile(ProfileCode))
					{
						var success = _syncTable.ChangeProfile(ProfileCode);
						if (!success)
						{
							// The item is then dropped without an error and without its import
							// progress step.
							return;
						}
					}

					_failedBeforeImport = false;
					if (_syncTable.ImportSyncedObject(obj, table))
					{
						_importedCount++;

						UpdateSyncedObjectWithCloudInfo(obj, cloudObjects);

						var syncInstance = isBaseInstance ? _preferences.BaseInstanceId : _preferences.InstanceId;
						// The cloud ticks copied just above are recorded here, and are only
						// written to disk later by SaveUpdatedLastModified.
						_syncFile.UpdateLastModified(ProfileCode, obj, syncInstance, isBaseInstance);
					}
					else
					{
						var dataName = string.IsNullOrEmpty(obj.DataTypeName) ? obj.TableName : obj.TableName + "." + obj.DataTypeName;
						state.Stop();

						exception = exception ?? new Exception("Failed to import " + dataName);
						// Reset and revert run on failure as on success, so later items start from
						// the original profile.
						_syncTable.Xm8State.ResetAll();
						_syncTable.RevertProfile();
						return;
					}

					_syncTable.Xm8State.ResetAll();
					_syncTable.RevertProfile();
				}

				UpdateDatabaseProgress();
			}
		}

		private async Task DownloadAndImportTableItems(List<CloudSyncObject> toBeSyncedObjects, List<CloudSyncObject> cloudObjects, bool isBaseInstance)
		{
			// Shared by all iterations through the ref parameter; holds the first failure.
			Exception exception = null;
			await Task.Run(() =>
			{
				// Task.Run moves the blocking Parallel.ForEach off the caller's thread; at most 8
				// items are processed at once.
				var parallelOptions = new ParallelOptions() { MaxDegreeOfParallelism = 8 };
				Parallel.ForEach(toBeSyncedObjects, parallelOptions, (obj, state) => {
					SyncCloudObject(obj, state, cloudObjects, isBaseInstance, ref exception);
				});
			});

			if (exception != null)
			{
				throw exception;
			}

			// Last-modified values are only persisted when the whole group finished without a
			// stored exception.
			_syncFile.SaveUpdatedLastModified(ProfileCode, isBaseInstance, SituationType);
		}

		/// <summary>
		/// Retries only Unknown network errors. Attempts 0 to 2 each retry, so an item is tried at
		/// most four times before the error is rethrown with the item name added; other errors
		/// propagate unchanged.
		/// </summary>
		private async Task<byte[]> TryDownloadingCloudSyncTableAsync(CloudSyncObject obj, int attempt = 0)
		{
			byte[] tableBytes;
			try
			{
				// Each download gets its own Progress wrapper that feeds partial progress into
				// SingleDownloadDataProgress.
				tableBytes = await DownloadCloudSyncTableAsync(obj, new Progress<float>(SingleDownloadDataProgress));
			}
			catch (NetworkTaskException e) when (e.Error == NetworkTaskException.ErrorType.Unknown)
			{
				if (attempt < 3)
				{
					return await TryDownloadingCloudSyncTableAsync(obj, ++attempt);
				}
				else
				{
					var dataName = string.IsNullOrEmpty(obj.DataTypeName) ? obj.TableName : $"{obj.TableName}.{obj.DataTypeName}";
					var message = $"Failed to download {e.Message}: {dataName}";
					throw new NetworkTaskException(e.Error, message);
				}
			}
			return tableBytes;
		}

		//Since this class operates on copies of cloud sync objects from the UI, this method can be used to update the objects with cloud last modified info, which can then be saved to file and queued for re-sync if necessary
		private void UpdateSyncedObjectWithCloudInfo(CloudSyncObject toBeUpdatedObj, List<CloudSyncObject> cloudObjectsInfo)
		{
			// DataTypeName is compared with the static string.Equals, so a null DataTypeName is
			// allowed.
			var cloudObj = cloudObjectsInfo.FirstOrDefault(obj => obj.TableName.Equals(toBeUpdatedObj.TableName) && string.Equals(obj.DataTypeName, toBeUpdatedObj.DataTypeName));
			// Without a match on table name and data type name, the object keeps its own ticks.
			if (cloudObj != null)
			{
				toBeUpdatedObj.LastModifiedTicks = cloudObj.LastModifiedTicks;
			}
		}

		private async Task<List<CloudSyncObject>> DownloadCloudSyncDataListAsync(CloudSyncData.SituationTypes situationType)
		{
			// Setting SituationType here lets errors raised during the list download be logged
			// with this situation.
			SituationType = situationType;

			var bridge = NetworkApi.Resolve<ISyncApi>();
			if (_silentSync.ShouldSilentSyncWithSecret)
			{
				return await _silentSync.DownloadCloudSyncDataListWithSecretAsync(situationType, ProfileCode);
			}
			else
			{
				var cloudSyncResponse = await bridge.Execute(api => api.GetCloudSyncData(situationType.ToString(), ProfileCode));
				return cloudSyncResponse.SyncObjects;
			}
		}

		//This would communicate with the cloud df function calls
		private Task<byte[]> DownloadCloudSyncTableAsync(CloudSyncObject cloudSyncObj, IProgress<float> progress)
		{
			// An empty DownloadUrl is treated as none, so the default server is used; a non-empty
			// one gets a bridge for that URL, and only the ticks are sent.
			var serverUrl = string.IsNullOrEmpty(cloudSyncObj.DownloadUrl) ? null : cloudSyncObj.DownloadUrl;
			var bridge = NetworkApi.Resolve<ISyncApi>(serverUrl);
			var ticks = cloudSyncObj.LastModifiedTicks.ToString();
			if (serverUrl == null)
			{
				var situation = (CloudSyncData.SituationTypes)cloudSyncObj.SyncSituation;
				if (_silentSync.ShouldSilentSyncWithSecret)
				{
					return _silentSync.DownloadCloudSyncTableWithSecret(cloudSyncObj, ProfileCode, progress);
				}
				else
				{
					var table = cloudSyncObj.TableName;
					var dataName = cloudSyncObj.DataTypeName;
					return bridge.Execute(api => api.GetCloudSyncTable(table, dataName, ticks, situation.ToString(), ProfileCode), progress);
				}
			}
			return bridge.Execute(api => api.GetCloudSyncTableWithServerURL(ticks), progress);
		}

		//This is to update progress delegate that the cloud sync info has been downloaded
		private void DownloadCloudSyncInfoProgress()
		{
			_totalProgressed += DownloadCloudSyncInfoProgressRatio; //4% of the total sync process. Change the ratio if the situation changes
			_progress?.Report(_totalProgressed);
		}

		private void DownloadCloudSyncDataProgress()
		{
			var count = 1.0f / _needToBeSyncedCount;
			_totalProgressed += DownloadDataProgressRatio * count;
			_progress?.Report(_totalProgressed);
		}

		//This is to update progress delegate that the database has been updated with a table item
		private void UpdateDatabaseProgress()
		{
			var count = 1.0f / _needToBeSyncedCount;
			_totalProgressed += ImportDataProgressRatio * count;
			
			_progress?.Report(_totalProgressed);
		}

		private void SingleDownloadDataProgress(float downloadProgress)
		{
			lock (_lock)
			{
				var count = 1.0f / _needToBeSyncedCount;
				// Reports a temporary value above the running total without adding to it; for
				// example, with 4 items and one half downloaded, 0.48 * 0.5 / 4 = 0.06 is shown on
				// top. The lock guards reads of the total while workers update it.
				var percent = DownloadDataProgressRatio * downloadProgress * count;

				_progress?.Report(_totalProgressed + percent);
			}
		}

		private void StopProcess(StopProcessMessage message)
		{
			lock (_lock)
			{
				// Only raises the flag; the running pass notices it at its next check.
				_stopProcess = true;
			}
		}

		private ProfileSyncResult HandleNetworkError(NetworkTaskException exception, CloudSyncData.SituationTypes situation)
		{
			var errorType = exception.Error;
			// Error types not listed in the switch keep UnableToComplete and log an empty error
			// text.
			var syncResult = ProfileSyncResult.UnableToComplete;

			var errorText = "";
			var exceptionText = "";

			switch (errorType)
			{
				case NetworkTaskException.ErrorType.Timeout:
					errorText = "Network timeout occured";
					syncResult = ProfileSyncResult.NetworkTimeout;
					break;
				case NetworkTaskException.ErrorType.NetworkLost:
					errorText = "Internet connection was lost";
					syncResult = _failedBeforeImport ? ProfileSyncResult.NoInternetFailedBeforeImport : ProfileSyncResult.NoInternet;
					break;
				case NetworkTaskException.ErrorType.Unknown:
					errorText = "An unknown error occured";
					// Only unknown errors carry the exception message into the log; for exhausted
					// download retries, that message includes the item name.
					exceptionText = exception.Message;
					syncResult = ProfileSyncResult.UnableToComplete;
					break;
				case NetworkTaskException.ErrorType.Forbidden:
					errorText = "Invalid Credentials were used";
					syncResult = ProfileSyncResult.InvalidCredential;
					break;
				case NetworkTaskException.ErrorType.BadRequest:
					errorText = "A bad request";
					syncResult = ProfileSyncResult.UnableToComplete;
					break;
				case NetworkTaskException.ErrorType.NotFound:
					errorText = "A not found exception";
					syncResult = ProfileSyncResult.UnableToComplete;
					break;
			}
			
			LogError(errorText, situation, exceptionText);
			
			return syncResult;
		}

		private void LogError(string errorText, CloudSyncData.SituationTypes situation, string exceptionText = "")
		{
			if (!string.IsNullOrEmpty(exceptionText))
			{
				// With errorText "A bad request", situation X, profile "P" and no exception text,
				// the log reads: A bad request while syncing situation X with profile "P". Any
				// other text is appended after a colon.
				exceptionText = $": {exceptionText}";
			}
			Log.WriteLog(LogLevel.Error, ErrorMessageBase, errorText, situation, ProfileCode, exceptionText);
		}


		#region IDisposable Support
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// The hub is only touched when called from Dispose; the finalizer path only disposes
			// the token.
			if (disposing)
			{
				var tinyMessenger = IoC.IoCContainer.Instance.Resolve<TinyMessenger.ITinyMessengerHub>();
				tinyMessenger.Unsubscribe<StopProcessMessage>(_stopProcessToken);
			}

			_stopProcessToken.Dispose();
		}

		~ProfileSyncTask()
		{
			Dispose(false);
		}
		#endregion

	}
}
