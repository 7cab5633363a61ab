/*
 * Downloads a profile's cloud-sync tables and imports them into the local database, reporting
 * progress as a fraction from 0 to 1. SyncAsync checks the connection, gathers the cloud sync
 * object lists for the allowed situations, syncs form templates and runs each domain syncer. It
 * then filters the objects down to those needing sync and downloads and imports them up to eight
 * at a time, instance objects before base-instance ones. Shared fields carry the progress report,
 * the counters, the stop flag and the current situation across those parallel workers, and _lock
 * serialises the import and progress steps. A StopProcessMessage from the messenger hub sets the
 * stop flag, and network and other failures are mapped to a ProfileSyncResult and logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Busi;
using Core.Data;
using Core.Db.Tables;
using Core.Interface.ITables;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Models;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.Util;
using Shared.Xm8Operations;
using TinyMessenger;
using Ixrerio.Data.Forms;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Shared.Messages;
using Shared.Res;

namespace Shared.SyncData
{
    /// <summary>
    /// Holds one subscription to the messenger hub from construction until Dispose. Set
    /// ProfileCode, and InstanceId for the domain syncers, before calling SyncAsync.
    /// </summary>
    public class ProfileSyncTask : BaseNetworkModel, IDisposable
    {
        /// <summary>
        /// Outcome returned by SyncAsync and by each domain syncer. Any result other than Success
        /// from a domain syncer ends the sync early.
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
            // Named by 041, which no version of the enum held; added at the end, no number moved.
            NoProfileFound,
            SyncSkipped,
            // Named by 275 (the app's user-record sync), which no version of the enum held; added at the end, no number moved.
            AccessDenied,
        }

        /// <summary>
        /// The four ratios sum to 1: 0.04 for the cloud list, 0.04 for the form templates, and 0.46
        /// each spread evenly over the downloads and the imports of all objects that need sync.
        /// </summary>
        private const float DownloadCloudSyncInfoProgressRatio = 0.04f;
        private const float DownloadFormTemplatesProgressRatio = 0.04f;
        private const float DownloadDataProgressRatio = 0.46f;
        private const float ImportDataProgressRatio = 0.46f;

        /// <summary>
        /// The arguments are the error text, the situation, the profile code and an optional
        /// suffix, which LogError prefixes with ": ".
        /// </summary>
        private const string ErrorMessageBase = "{0} while syncing situation {1} with profile \"{2}\"{3}";

        private readonly ISyncDataFile _syncFile;
        private readonly IXm8SyncTableOperations _syncTable;
        private IProgress<ProfileSyncTaskProgress> _progress;
        /// <summary>
        /// Kept as a float so that 1f / count divides in floating point. SyncAsync returns before
        /// any per-object progress is reported when this is zero.
        /// </summary>
        private float _needToBeSyncedCount;
        private float _downloadedCount;
        private float _importedCount;
        /// <summary>
        /// Set by StopProcess from a messenger message and read by SyncAsync,
        /// GetCloudSyncObjectsAsync and each parallel worker. The first worker to see it clears it.
        /// </summary>
        private bool _stopProcess;
        private TinyMessageSubscriptionToken _stopProcessToken;
        private SilentSync _silentSync;
        /// <summary>
        /// Guards the stop flag, the counters, the shared progress report and the whole import step
        /// of each object.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Running progress built up by the step methods. The same instance is reported again after
        /// each increment.
        /// </summary>
        private ProfileSyncTaskProgress _progressReport;

        private IEnumerable<IDomainProfileSync> _domainProfileSyncs;

        /// <summary>
        /// Makes sure the messenger is registered, then subscribes StopProcess to
        /// StopProcessMessage on the hub from the IoC container. The token is kept so that Dispose
        /// can unsubscribe.
        /// </summary>
        public ProfileSyncTask(ISyncDataFile syncFile, IXm8SyncTableOperations syncTable, IPreferences preferences, IEnumerable<IDomainProfileSync> domainProfileSyncs)
            : base(preferences)
        {
            _syncFile = syncFile;
            _syncTable = syncTable;
            TinyMessengerUtil.RegisterTinyMessengerIfNeeded();
            var hub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            _stopProcessToken = hub.Subscribe<StopProcessMessage>(StopProcess);
            _silentSync = new SilentSync();
            _domainProfileSyncs = domainProfileSyncs;
        }

        /// <summary>
        /// The value "--" is handled separately throughout: it turns Default into Custom, selects a
        /// different set of allowed situations, and skips profile changes.
        /// </summary>
        public string ProfileCode { get; set; }
        public string DeviceId { get; set; }
        public string InstanceId { get; set; }
        /// <summary>
        /// Written by DownloadCloudSyncDataListAsync for each list request and by every worker for
        /// its own object, so after parallel imports it holds whichever object's situation was
        /// written last. Error logging and SaveUpdatedLastModified receive this value.
        /// </summary>
        public CloudSyncData.SituationTypes SituationType { get; set; }

        /// <summary>
        /// Built new on each read, so the final report never changes the shared running report.
        /// </summary>
        private ProfileSyncTaskProgress SyncCompleteProgress => new ProfileSyncTaskProgress { Progress = 1f, ProfileCode = ProfileCode };

        /// <summary>
        /// Every exit after the connection check reports progress 1, except the stop path and the
        /// exception paths. Exceptions become results: a NetworkTaskException goes through
        /// HandleNetworkError, and an ArgumentException is logged and returns UnableToComplete. Any
        /// other exception also returns UnableToComplete, including the InvalidOperationException a
        /// worker records on stop.
        /// </summary>
        public async Task<ProfileSyncResult> SyncAsync(IProgress<ProfileSyncTaskProgress> progress, List<CloudSyncData.SituationTypes> situations)
        {
            _downloadedCount = 0;
            _importedCount = 0;
            // Clears any stop request left over from an earlier run, so it cannot abort this one.
            lock (_lock)
            {
                _stopProcess = false;
            }
            _progress = progress;
            _progressReport = new ProfileSyncTaskProgress { Progress = 0f, ProfileCode = ProfileCode };

            try
            {
                // Returns before anything is fetched or reported when there is no preferred
                // connection.
                if (!IoCContainer.Instance.Resolve<INetworkState>().HasPreferredConnection)
                {
                    return ProfileSyncResult.NoInternet;
                }

                var cloudObjs = await GetCloudSyncObjectsAsync(situations);
                // Stop is checked only after all lists are fetched. GetCloudSyncObjectsAsync
                // itself breaks out early and returns the lists gathered so far.
                if (_stopProcess)
                {
                    lock (_lock)
                    {
                        _stopProcess = false;
                    }
                    return ProfileSyncResult.UnableToComplete;
                }

                // Form templates are skipped only when the profile code is "--" and no Custom
                // situation was requested.
                if (ProfileCode != "--" || situations.Any(situation => situation == CloudSyncData.SituationTypes.Custom))
                {
                    //sync form templates
                    await IoCContainer.Instance.Resolve<IFormTemplateLoader>().SyncFormTemplates(ProfileCode);
                    DownloadFormTemplatesProgress();
                }

                // Domain syncers run even when no cloud objects were found. A failure result is
                // returned unchanged after a completion report.
                var domainSyncResult = await DoDomainSyncAsync(situations);
                if (domainSyncResult != ProfileSyncResult.Success)
                {
                    progress?.Report(SyncCompleteProgress);
                    Console.WriteLine("Domains failed to sync");
                    return domainSyncResult;
                }

                // The cloud-list progress step is added only when there are objects to filter, and
                // it comes after the form-template step.
                if (cloudObjs.Count == 0)
                {
                    progress?.Report(SyncCompleteProgress);
                    return ProfileSyncResult.Success;
                }
                DownloadCloudSyncInfoProgress();

                List<CloudSyncObject> baseInstanceSyncObjects;
                // Splits the cloud objects into an instance list and a base-instance list. The
                // sync file then cuts each list down to the objects that need syncing, checking
                // each against its own instance id.
                var instanceSyncObjects = _syncTable.SortProfilesSyncObjects(cloudObjs, out baseInstanceSyncObjects);
                instanceSyncObjects = GetDataNeededToBeSyncedInfo(instanceSyncObjects, false);

                if (baseInstanceSyncObjects.Count > 0)
                {
                    baseInstanceSyncObjects = GetDataNeededToBeSyncedInfo(baseInstanceSyncObjects, true);
                }

                // Example: 3 instance objects and 1 base-instance object give 4, so each download
                // and each import later adds 0.46 / 4 = 0.115 to progress.
                _needToBeSyncedCount = instanceSyncObjects.Count + baseInstanceSyncObjects.Count;
                if (_needToBeSyncedCount == 0)
                {
                    progress?.Report(SyncCompleteProgress);
                    return ProfileSyncResult.Success;
                }

                // Instance objects go first. If they throw, the base-instance objects are not
                // touched and the exception reaches the catch blocks below.
                await DownloadAndImportTableItems(instanceSyncObjects, cloudObjs, false);

                if (baseInstanceSyncObjects.Count > 0)
                {
                    await DownloadAndImportTableItems(baseInstanceSyncObjects, cloudObjs, true);
                }

                //if we're syncing the custom tables, then the form templates will be in sync as well
                if (situations.Any(situation => situation == CloudSyncData.SituationTypes.Custom))
                {
                    //if forms is part of the instance, then we must reset the instance
                    if (instanceSyncObjects.Any(obj => obj.TableName == InstanceData.GetLayout().TableName))
                    {
                        // Runs only for a Custom sync, and only when one of the synced instance
                        // objects is the table from the InstanceData layout.
                        _syncTable.ResetInstance(_preferences.InstanceId);
                    }
                }
                progress?.Report(SyncCompleteProgress);
            }
            catch (NetworkTaskException networkError)
            {
                Console.WriteLine("NetworkTaskException: " + networkError.Message);
                // Passes the last situation written by a list request or a worker, so the log
                // names it.
                return HandleNetworkError(networkError, SituationType);
            }
            catch (ArgumentException argumentException)
            {
                Console.WriteLine("ArgumentException: " + argumentException.Message);
                LogError("An argument exception", SituationType, argumentException.Message);
                return ProfileSyncResult.UnableToComplete;
            }
            catch (System.InvalidOperationException ioe)
            {
                Console.WriteLine("InvalidOperationException: " + ioe.Message);
                return ProfileSyncResult.UnableToComplete;
            }
            catch (Exception e)
            {
                Console.WriteLine("Unspecified: " + e.Message);
                return ProfileSyncResult.UnableToComplete;
            }
            return ProfileSyncResult.Success;
        }

        /// <summary>
        /// Runs each domain syncer in order and stops at the first result other than Success; when
        /// none are registered it returns Success. All syncers share one lazily built state copy,
        /// so the copy is built at most once, when Value is first read, and never if no syncer
        /// reads it.
        /// </summary>
        private async Task<ProfileSyncResult> DoDomainSyncAsync(List<CloudSyncData.SituationTypes> situations)
        {
            if (_domainProfileSyncs?.Any() == true)
            {
                // Don't use the actual xm8State object.  Make a new one and have it cached.  
                // Then if another sync task runs at the same time, you won't have two objects attempting to change the profile codes on the xm8State object
                var lazyState = new Lazy<IXm8State>(() =>
                {
                    var stateCopy = ((IBaseState)_syncTable.Xm8State).ConstructICopy() as IXm8State;
                    string changeProfileError;
                    // The copy switches profile only when ProfileCode is set, is not "--" and
                    // differs from the copy's own code. A failed switch throws when Value is first
                    // read.
                    if (!string.IsNullOrEmpty(ProfileCode) && ProfileCode != "--" && stateCopy.ProfileCode != ProfileCode &&
                        !((ICoreState)stateCopy).ChangeProfile(ProfileCode, out changeProfileError))
                    {
                        throw new Exception("Unable to construct a copy of xm8State for domain profile sync");
                    }
                    return stateCopy;
                });

                foreach (var syncer in _domainProfileSyncs)
                {
                    var result = await syncer.PerformSyncAsync(lazyState, ProfileCode, InstanceId, situations);
                    if (result != ProfileSyncResult.Success)
                    {
                        return result; 
                    }
                }
            }

            return ProfileSyncResult.Success;
        }

        /// <summary>
        /// Example: Default with profile code "--" becomes [Custom], and Default with any other
        /// code becomes [EstimateData]. Every other situation is passed on alone.
        /// </summary>
        public async Task<ProfileSyncResult> SyncAsync(IProgress<ProfileSyncTaskProgress> progress, CloudSyncData.SituationTypes situation)
        {
            var situations = new List<CloudSyncData.SituationTypes>();
            if (situation == CloudSyncData.SituationTypes.Default)
            {
                situations.Add(ProfileCode == "--"
                    ? CloudSyncData.SituationTypes.Custom
                    : CloudSyncData.SituationTypes.EstimateData);
            }
            else
            {
                situations.Add(situation);
            }
            return await SyncAsync(progress, situations);
        }

        /// <summary>
        /// Concatenates, in order, the cloud lists of each situation allowed for the profile.
        /// Default is mapped here the same way as in the single-situation SyncAsync, because the
        /// list overload can receive it directly. Situations that are not allowed add nothing, and
        /// a stop request ends the loop with what has been gathered.
        /// </summary>
        private async Task<List<CloudSyncObject>> GetCloudSyncObjectsAsync(List<CloudSyncData.SituationTypes> situations)
        {
            var toBeSyncObjs = new List<CloudSyncObject>();
            foreach (var situation in situations)
            {
                if (_stopProcess)
                {
                    break;
                }

                var currentSituations = situation;
                if (currentSituations == CloudSyncData.SituationTypes.Default)
                {
                    currentSituations = ProfileCode == "--"
                        ? CloudSyncData.SituationTypes.Custom
                        : CloudSyncData.SituationTypes.EstimateData;
                }

                if (IsSituationInRightProfile(currentSituations))
                {

                    toBeSyncObjs.AddRange(await DownloadCloudSyncDataListAsync(currentSituations)); 
                }
            }

            return toBeSyncObjs;
        }

        /// <summary>
        /// With "--" the allowed situations are Custom, EstimateData, Document, Build and
        /// PlaceInService. With any other code, including null, they are EstimateData, AnyTime,
        /// Profile and Secret. EstimateData is the only situation both sides accept.
        /// </summary>
        private bool IsSituationInRightProfile(CloudSyncData.SituationTypes situationType)
        {
            if (ProfileCode == "--")
            {
                if (situationType == CloudSyncData.SituationTypes.Custom ||
                    situationType == CloudSyncData.SituationTypes.EstimateData ||
                    situationType == CloudSyncData.SituationTypes.Document ||
                    situationType == CloudSyncData.SituationTypes.Build ||
                    situationType == CloudSyncData.SituationTypes.PlaceInService)
                {
                    return true;
                }
            }

            if (ProfileCode != "--")
            {
                switch (situationType)
                {
                    case CloudSyncData.SituationTypes.EstimateData:
                    case CloudSyncData.SituationTypes.AnyTime:
                    case CloudSyncData.SituationTypes.Profile:
                    case CloudSyncData.SituationTypes.Secret:
                        return true;
                }
            }

            return false;
        }

        private List<CloudSyncObject> GetDataNeededToBeSyncedInfo(List<CloudSyncObject> cloudObjects, bool isBaseInstance)
        {
            // Base-instance objects are compared against the base instance id, and all others
            // against the current instance id from preferences.
            return _syncFile.GetDataNeedToBeSyncedInfo(ProfileCode, cloudObjects, isBaseInstance ? _preferences.BaseInstanceId : _preferences.InstanceId, isBaseInstance);
        }

        /// <summary>
        /// Per-object body of the parallel loop. The download runs outside the lock so that
        /// downloads overlap; counting, importing and recording last-modified info run inside it.
        /// Only the first failure is kept in exception and later ones are dropped. A stop request
        /// or a failed import also keeps the loop from starting more objects.
        /// </summary>
        private void SyncCloudObject(CloudSyncObject obj, ParallelLoopState state, List<CloudSyncObject> cloudObjects, bool isBaseInstance, ref Exception exception)
        {
            byte[] data;
            lock (_lock)
            {
                // The first worker to see the stop request clears it, stops the loop and records
                // an InvalidOperationException. Workers already past this check keep running.
                if (_stopProcess)
                {
                    _stopProcess = false;
                    state.Stop();
                    if (exception == null)
                    {
                        exception = new InvalidOperationException();
                    }
                    return;
                }
            }

            SituationType = (CloudSyncData.SituationTypes)obj.SyncSituation;
            try
            {
                // Blocks this worker on the async download. A failure arrives wrapped in an
                // AggregateException, so its inner exception is kept when there is one. A failed
                // download does not stop the loop, so other objects keep downloading until the
                // first error is rethrown.
                data = TryDownloadingCloudSyncTableAsync(obj).Result;
            }
            catch (Exception e)
            {
                if (exception == null)
                {
                    exception = e.InnerException ?? e;
                }
                return;
            }

            lock (_lock)
            {
                _downloadedCount++;
                DownloadCloudSyncDataProgress();

                // Null or empty data still counts as downloaded and still adds import progress,
                // but nothing is imported.
                if (data != null && data.Length > 0)
                {
                    // The shared sync table is switched to this task's profile for each object and
                    // reverted after the import. If the switch fails, the object is skipped with
                    // no import progress and no recorded error.
                    if (!string.IsNullOrEmpty(ProfileCode) &&
                        ProfileCode != "--" &&
                        !_syncTable.IsCurrentProfile(ProfileCode) && !_syncTable.ChangeProfile(ProfileCode))
                    {
                        return;
                    }

                    // Reaching this point means the network work succeeded, so a later connection
                    // loss reports NoInternet rather than NoInternetFailedBeforeImport.
                    _failedBeforeImport = false;

                    var instance = isBaseInstance ? _preferences.BaseInstanceId : _preferences.InstanceId;
                    if (_syncTable.ImportSyncedObject(obj, data))
                    {
                        _importedCount++;
                        UpdateSyncedObjectWithCloudInfo(obj, cloudObjects);
                        _syncFile.UpdateLastModified(ProfileCode, obj, instance, isBaseInstance);
                    }
                    else
                    {
                        // A failed import stores the object with zero ticks, stops the loop, and
                        // resets and reverts the shared state just as the success path does.
                        var name = string.IsNullOrEmpty(obj.DataTypeName) ? obj.TableName : obj.TableName + "." + obj.DataTypeName;
                        state.Stop();
                        if (exception == null)
                        {
                            exception = new Exception("Failed to import " + name);
                        }
                        UpdateSyncedObjectWithCloudInfo(obj, cloudObjects, true);
                        _syncFile.UpdateLastModified(ProfileCode, obj, instance, isBaseInstance);
                        _syncTable.Xm8State.ResetAll();
                        _syncTable.RevertProfile();
                        return;
                    }

                    // Reset and revert run after every imported object, so each object starts its
                    // profile switch from the reverted state.
                    _syncTable.Xm8State.ResetAll();
                    _syncTable.RevertProfile();
                }

                UpdateDatabaseProgress();
            }
        }

        /// <summary>
        /// Runs the blocking parallel loop on a pool thread with at most 8 objects at once. The
        /// first recorded exception is rethrown after the running workers finish, and in that case
        /// the updated last-modified values are not saved. Otherwise they are saved with the last
        /// situation written.
        /// </summary>
        private async Task DownloadAndImportTableItems(List<CloudSyncObject> toBeSyncedObjects, List<CloudSyncObject> cloudObjects, bool isBaseInstance)
        {
            Exception exception = null;
            await Task.Run(() =>
            {
                var options = new ParallelOptions { MaxDegreeOfParallelism = 8 };
                Parallel.ForEach(toBeSyncedObjects, options, (obj, state) => SyncCloudObject(obj, state, cloudObjects, isBaseInstance, ref exception));
            });

            if (exception != null)
            {
                throw exception;
            }

            _syncFile.SaveUpdatedLastModified(ProfileCode, isBaseInstance, SituationType);
        }

        /// <summary>
        /// Retries Unknown and TaskCanceled errors up to three more times, four tries in all. It
        /// then throws a new NetworkTaskException of the same error type that names the table and
        /// data type. Other network errors are rethrown unchanged. Each try reports partial
        /// progress through SingleDownloadDataProgress.
        /// </summary>
        private async Task<byte[]> TryDownloadingCloudSyncTableAsync(CloudSyncObject obj, int attempt = 0)
        {
            byte[] tableBytes;
            try
            {
                tableBytes = await DownloadCloudSyncTableAsync(obj, new Progress<float>(SingleDownloadDataProgress));
            }
            catch (NetworkTaskException e)
            {
                switch (e.Error)
                {
                    case NetworkTaskException.ErrorType.Unknown:
                    case NetworkTaskException.ErrorType.TaskCanceled:
                        if (attempt < 3)
                        {
                            return await TryDownloadingCloudSyncTableAsync(obj, attempt + 1);
                        }

                        var objDesc = string.IsNullOrEmpty(obj.DataTypeName) ? obj.TableName : obj.TableName + "." + obj.DataTypeName;
                        var msg = "Failed to download " + e.Message + ": " + objDesc;
                        throw new NetworkTaskException(e.Error, msg, null);
                    default:
                        throw;
                }
            }

            return tableBytes;
        }

        /// <summary>
        /// Finds the cloud entry by table name and data-type name; if none is found, the object
        /// keeps its ticks. Otherwise a failed import gets zero ticks and a successful one gets the
        /// cloud's ticks, before the sync file records them.
        /// </summary>
        private void UpdateSyncedObjectWithCloudInfo(CloudSyncObject toBeUpdatedObj, List<CloudSyncObject> cloudObjectsInfo, bool failedImportSyncObjects = false)
        {
            var cloudObject = cloudObjectsInfo.FirstOrDefault(obj => string.Equals(obj.TableName, toBeUpdatedObj.TableName) && string.Equals(obj.DataTypeName, toBeUpdatedObj.DataTypeName));
            if (cloudObject != null)
            {
                if (failedImportSyncObjects)
                {
                    //LastModifiedTicks is zero for bad imports so it forces cloud update on next import.
                    toBeUpdatedObj.LastModifiedTicks = 0;
                }
                else
                {
                    toBeUpdatedObj.LastModifiedTicks = cloudObject.LastModifiedTicks;
                }
            }
        }

        /// <summary>
        /// Records the situation for logging, then fetches the list either through the silent-sync
        /// secret path or through the sync API by situation name and profile code.
        /// </summary>
        private async Task<List<CloudSyncObject>> DownloadCloudSyncDataListAsync(CloudSyncData.SituationTypes situationType)
        {
            SituationType = situationType;
            var api = NetworkApi.Resolve<ISyncApi>();
            if (_silentSync.ShouldSilentSyncWithSecret)
            {
                return await _silentSync.DownloadCloudSyncDataListWithSecretAsync(situationType, ProfileCode);
            }
            var syncResponse = await api.Execute(x => x.GetCloudSyncData(situationType.ToString(), ProfileCode));
            return syncResponse.SyncObjects;
        }

        /// <summary>
        /// An object with a download URL is fetched from that server by ticks alone, and an empty
        /// URL counts as none. Otherwise the secret path or the default API is asked by table, data
        /// type, ticks, situation name and profile code.
        /// </summary>
        private Task<byte[]> DownloadCloudSyncTableAsync(CloudSyncObject cloudSyncObj, IProgress<float> progress)
        {
            var serverUrl = string.IsNullOrEmpty(cloudSyncObj.DownloadUrl) ? null : cloudSyncObj.DownloadUrl;
            var api = NetworkApi.Resolve<ISyncApi>(serverUrl);
            var ticks = cloudSyncObj.LastModifiedTicks.ToString();
            if (serverUrl == null)
            {
                var situation = (CloudSyncData.SituationTypes)cloudSyncObj.SyncSituation;
                if (_silentSync.ShouldSilentSyncWithSecret)
                {
                    return _silentSync.DownloadCloudSyncTableWithSecret(cloudSyncObj, ProfileCode, progress);
                }
                var table = cloudSyncObj.TableName;
                var dataName = cloudSyncObj.DataTypeName;
                return api.Execute(x => x.GetCloudSyncTable(table, dataName, ticks, situation.ToString(), ProfileCode), progress);
            }

            return api.Execute(x => x.GetCloudSyncTableWithServerURL(ticks), progress);
        }

        /// <summary>
        /// Added once per sync, and only when there are cloud objects.
        /// </summary>
        private void DownloadCloudSyncInfoProgress()
        {
            _progressReport.Progress += DownloadCloudSyncInfoProgressRatio;
            _progress?.Report(_progressReport);
        }

        /// <summary>
        /// Added once, after the form templates are synced.
        /// </summary>
        private void DownloadFormTemplatesProgress()
        {
            _progressReport.Progress += DownloadFormTemplatesProgressRatio;
            _progress?.Report(_progressReport);
        }

        /// <summary>
        /// Called under _lock for each finished download. _needToBeSyncedCount is above zero here,
        /// because SyncAsync returns before any download when it is zero.
        /// </summary>
        private void DownloadCloudSyncDataProgress()
        {
            var partialFinishRatio = 1f / _needToBeSyncedCount;
            _progressReport.Progress += DownloadDataProgressRatio * partialFinishRatio;
            _progress?.Report(_progressReport);
        }

        /// <summary>
        /// Called under _lock after each object whose data was empty or imported. Failed imports
        /// and failed profile switches add nothing, so the running total can stay below 1 until the
        /// final report.
        /// </summary>
        private void UpdateDatabaseProgress()
        {
            var partialFinishRatio = 1f / _needToBeSyncedCount;
            _progressReport.Progress += ImportDataProgressRatio * partialFinishRatio;
            _progress?.Report(_progressReport);
        }

        /// <summary>
        /// Reports an in-flight value without changing the running report. Example: with 4 objects,
        /// running progress 0.2 and a download half done, it reports 0.2 + 0.46 * 0.5 * 0.25 =
        /// 0.2575.
        /// </summary>
        private void SingleDownloadDataProgress(float downloadProgress)
        {
            lock (_lock)
            {
                var partialFinishRatio = 1f / _needToBeSyncedCount;
                var individualDownloadProgress = DownloadDataProgressRatio * downloadProgress * partialFinishRatio;
                _progress?.Report(
                    new ProfileSyncTaskProgress
                    {
                        Progress = _progressReport.Progress + individualDownloadProgress,
                        ProfileCode = _progressReport.ProfileCode
                    }
                );
            }
        }

        /// <summary>
        /// Handler for StopProcessMessage, which can run on any thread; hence the lock.
        /// </summary>
        private void StopProcess(StopProcessMessage message)
        {
            lock (_lock)
            {
                _stopProcess = true;
            }
        }

        /// <summary>
        /// Starts true and becomes false at the first object whose data reaches the import step.
        /// </summary>
        private bool _failedBeforeImport = true;
        /// <summary>
        /// Maps each listed network error type to a result and a log text. Types not listed stay
        /// UnableToComplete with empty text. Only Unknown errors add the exception message to the
        /// log.
        /// </summary>
        private ProfileSyncResult HandleNetworkError(NetworkTaskException exception, CloudSyncData.SituationTypes situation)
        {
            var errorType = exception.Error;
            var syncResult = ProfileSyncResult.UnableToComplete;

            var errorText = "";
            var exceptionText = "";

            switch (errorType)
            {
                case NetworkTaskException.ErrorType.NetworkTimeout:
                    errorText = "Network timeout occured";
                    syncResult = ProfileSyncResult.NetworkTimeout;
                    break;
                case NetworkTaskException.ErrorType.NoConnectionException:
                    errorText = "Internet connection was lost";
                    syncResult = _failedBeforeImport ? ProfileSyncResult.NoInternetFailedBeforeImport : ProfileSyncResult.NoInternet;
                    break;
                case NetworkTaskException.ErrorType.Unknown:
                    errorText = "An unknown error occured";
                    exceptionText = exception.Message;
                    syncResult = ProfileSyncResult.UnableToComplete;
                    break;
                case NetworkTaskException.ErrorType.InvalidCredential:
                    errorText = "Invalid Credentials were used";
                    syncResult = ProfileSyncResult.InvalidCredential;
                    break;
                case NetworkTaskException.ErrorType.BadRequestException:
                    errorText = "A bad request";
                    syncResult = ProfileSyncResult.UnableToComplete;
                    break;
                case NetworkTaskException.ErrorType.NotFoundException:
                    errorText = "A not found exception";
                    syncResult = ProfileSyncResult.UnableToComplete;
                    break;
                case NetworkTaskException.ErrorType.TaskCanceled:
                    errorText = "Task canceled";
                    syncResult = ProfileSyncResult.UnableToComplete;
                    break;
            }

            LogError(errorText, situation, exceptionText);
            return syncResult;
        }

        /// <summary>
        /// Example: a timeout while syncing EstimateData logs "Network timeout occured while
        /// syncing situation EstimateData with profile" followed by the quoted profile code and
        /// nothing after it, since no exception text is passed.
        /// </summary>
        private void LogError(string errorText, CloudSyncData.SituationTypes situation, string exceptionText = "")
        {
            if (!string.IsNullOrEmpty(exceptionText))
            {
                exceptionText = ": " + exceptionText;
            }

            Log.WriteLog(LogLevel.Error, ErrorMessageBase, errorText, situation, ProfileCode, exceptionText);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unsubscribes from the hub only when called through Dispose. The finalizer path only
        /// disposes the token.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                IoCContainer.Instance.Resolve<ITinyMessengerHub>().Unsubscribe<StopProcessMessage>(_stopProcessToken);
            }
            _stopProcessToken.Dispose();
        }

        ~ProfileSyncTask()
        {
            Dispose(false);
        }

        /// <summary>
        /// Progress report for one profile. Progress runs from 0 to 1 as the steps add their
        /// ratios.
        /// </summary>
        public class ProfileSyncTaskProgress
        {
            public string ProfileCode { get; set; }
            public float Progress { get; set; }
        }
    }
}
