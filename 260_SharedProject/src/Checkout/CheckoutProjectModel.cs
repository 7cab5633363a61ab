/*
 * Checks a project out from the server and stages it on the device. It first syncs the project's
 * profile if needed. It then fetches the project with either a plain or an extended checkout call
 * and loads the returned estimate bytes. It saves the estimate, then fetches form templates, image
 * and video thumbnails and up to two price lists. Results reach callers as messenger messages:
 * progress, completion and ErrorCheckingProjectOutMessage for failures. CheckoutProject must run
 * first, because it sets EstKey and the instance id that every later step reads. Inside the
 * checkout flow, only a NetworkTaskException escapes to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Xm8Operations;
using Shared.Custom.PriceListDownload;
using Shared.IoC;

using Ixrerio.Data.ProjDoc;
using Shared.Interfaces;
using Shared.Managers;
using Shared.Messages;
using Shared.Networking;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.PriceListDownload;
using Shared.Res;
using Shared.SyncData.ProfileSyncTask;
using Shared.SyncData.SyncDataTask.SyncQueue;
using Shared.Util;
using Ixrerio;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.NetworkingModels;
using XAct;

using Ixrerio.Interface.ITables;
using Shared.Networking.Bridge;
using Shared.SyncData;
using Shared.SyncData.SyncDataTask;
using Shared.Logging;
using Shared.Xm8Operations;

using env = Shared.Environment;

namespace Shared.Project.Checkout
{
    public class CheckoutProjectModel
    {
        /// <summary>
        /// Tag carried in each progress report, so listeners can tell profile-sync progress from
        /// checkout-download progress.
        /// </summary>
        public enum CheckoutProjectStep
        {
            CheckoutProject,
            SyncProfile,
            DownloadPriceList
        }

        public struct CheckoutProgressReport
        {
            public EstimateKeyPlus EstKey;
            public CheckoutProjectStep Step;
            /// <summary>
            /// Copied as given from the bridge progress callback or from
            /// ProfileSyncTaskProgress.Progress; no range is enforced here.
            /// </summary>
            public float Progress;
        }

        private readonly TinyMessenger.ITinyMessengerHub _messenger;
        private readonly IXm8EstimateOperations _estimateOperations;
        private readonly IXm8SyncTableOperations _syncOperations;
        private readonly IPreferences _preferences;
        /// <summary>
        /// Optional replacement for the profile sync; when null, SyncProfileAsync falls back to a
        /// SyncDataModel built from _syncOperations and _preferences.
        /// </summary>
        private readonly Func<string, Task<ProfileSyncResult>> _syncProfile;
        /// <summary>
        /// Set by CheckoutProject and passed to both checkout calls; null when the caller supplies
        /// none.
        /// </summary>
        private int? _instanceId;

        /// <summary>
        /// Holds the last server response, including error responses; left as set if a later step
        /// fails.
        /// </summary>
        public ProjectResponse ProjectResponse { get; set; }
        public EstimateKeyPlus EstKey { get; private set; }
        /// <summary>
        /// Passed through to the image and video download models; may be null.
        /// </summary>
        public Action<EstimateKeyPlus, IEnumerable<string>> OnImagesDownload;
        public Action<EstimateKeyPlus, IEnumerable<string>> OnVideoThumbnailsDownload;

        /// <summary>
        /// When true, forces the extended checkout request even if Info is null.
        /// </summary>
        public bool RetainProjectStatus { get; set; }
        public SupplementCorrectionInfo Info { get; set; }

        /// <summary>
        /// Only stores dependencies; no network work happens until CheckoutProject is called.
        /// </summary>
        public CheckoutProjectModel(IPreferences preferences, TinyMessenger.ITinyMessengerHub messenger, IXm8EstimateOperations estimateOperations, IXm8SyncTableOperations syncOperations, bool downloadSearchIndex = true, Func<string, Task<ProfileSyncResult>> syncProfile = null, bool retainProjectStatus = false, SupplementCorrectionInfo info = null)
        {
            _preferences = preferences;
            _messenger = messenger;
            _estimateOperations = estimateOperations;
            _syncOperations = syncOperations;
            _syncProfile = syncProfile;
            RetainProjectStatus = retainProjectStatus;
            Info = info;
        }

        /// <summary>
        /// Stores the key and instance id in fields before running the flow, because the private
        /// steps read them from there and not from parameters.
        /// </summary>
        public async Task CheckoutProject(EstimateKeyPlus estKey, int? instanceId = null)
        {
            EstKey = estKey;
            _instanceId = instanceId;
            await CheckoutAndResolveProjectAsync();
        }

        /// <summary>
        /// On any exception, publishes a connection error; a NetworkTaskException is rethrown, and
        /// any other exception makes the method return false.
        /// </summary>
        public async Task<bool> IsSupplementCorrectionNeeded(EstimateKeyPlus estKey)
        {
            var bridge = NetworkApi.Resolve<IProjectApi>();
            try
            {
                return await bridge.Execute(api => api.IsSupplementCorrectionNeeded(estKey.ProjectID));
            }
            catch (Exception ex)
            {
                _messenger.PublishAsync(new ErrorCheckingProjectOutMessage(this,
                    new ProjectException(estKey, ErrorCode.Unknown, RS.CONNECTION_ERROR, ex)));

                if (ex is NetworkTaskException)
                    throw;
            }

            return false;
        }

        private async Task CheckoutAndResolveProjectAsync()
        {
            // Becomes true only once the estimate bytes load, and is logged in the finally block;
            // a supplement response or a failed profile sync is therefore logged as false.
            bool success = false;
            try
            {
                var bridge = NetworkApi.Resolve<IProjectApi>();
                ProjectLogger.DownloadedProject();
                // Publishes progress 0 before the profile sync, so listeners see the checkout
                // start even if the sync then stops it.
                CheckoutProjectProgress(0);

                // A failed sync has already published its own error, so this returns without
                // contacting the checkout API.
                if (!await SyncProjectProfileAsNecessaryAsync())
                    return;

                // Example: RetainProjectStatus false and Info null, or Info with IsSupplement
                // false, Reason null and IsOnsite false, takes the plain Checkout call; any one of
                // the four conditions switches to the extended request.
                if (RetainProjectStatus || Info?.IsSupplement == true || Info?.Reason != null || Info?.IsOnsite == true)
                {
                    var request = new CheckoutRequest();
                    request.ProjectID = EstKey.ProjectID;
                    request.RetainProjectStatus = RetainProjectStatus;
                    request.SupplementCorrectionInfo = Info;
                    // Passing CheckoutProjectProgress as the progress callback publishes download
                    // progress tagged with the CheckoutProject step.
                    ProjectResponse = await bridge.Execute(api => api.CheckoutWithBellsAndWhistles(request, _instanceId), CheckoutProjectProgress);
                }
                else
                {
                    ProjectResponse = await bridge.Execute(api => api.Checkout(EstKey.ProjectID, _instanceId), CheckoutProjectProgress);
				}

                // Supplement responses go to SupplementHandler; below, they publish no error and
                // load no estimate data.
                if (ProjectResponse.ProjectStatus == ProjectStatus.Supplement)
                    HandleSupplement(EstKey);

                // Replaces the server's not-found text with one naming the key, but only when the
                // key has display text.
                if (ProjectResponse.ErrorCode == ErrorCode.ProjNotFound &&
                    !string.IsNullOrEmpty(EstKey.ToDisplay()))
                    ProjectResponse.ErrorMessage = RS.PROJECT_NOT_FOUND(EstKey.ToDisplay());

                // An error message or missing estimate bytes ends the checkout; the error is
                // published unless the status is Supplement.
                if (!string.IsNullOrEmpty(ProjectResponse.ErrorMessage) ||
                    ProjectResponse.ProjectEstData == null)
                {
                    if (ProjectResponse.ProjectStatus != ProjectStatus.Supplement)
                        _messenger.PublishAsync(new ErrorCheckingProjectOutMessage(this,
                            new ProjectException(EstKey, ProjectResponse.ErrorCode, ProjectResponse.ErrorMessage)));
                    return;
                }
                else if (ProjectResponse.ProjectStatus != ProjectStatus.Supplement)
                {
                    var estData = new EstData(_estimateOperations.Xm8State);
                    success = estData.EstimateDoc.Load(ProjectResponse.ProjectEstData, true);
                    if (success)
                    {
                        // EST-1092 restore lock status of project
                        if (estData.IsReadOnlyStatus() &&
                            estData.Estimate.Info.Status == ProjectStatus.Inspected &&
                            !estData.Estimate.Info.Collaborate)
                        {
                            // Only a read-only, inspected, non-collaborative estimate has
                            // ProgressLock cleared; every other combination keeps the value loaded
                            // from the server.
                            estData.Estimate.Info.ProgressLock = false;
                        }
                        // EST-3005 & EST-3110: External Inquiry. Notifications should direct users to CADS Form Details Screen
                        else if (estData.Xm8State.IsAvailable(AvailableEnum.InquiryExternal))
                        {
                            ((ProjectDoc)estData.EstimateDoc).Info.ForceUserToRevisitCCFDWindow();
                        }

                        // The estimate is saved before completion is published, so listeners can
                        // open it. Completion is still published before templates, thumbnails and
                        // price lists are downloaded.
                        _estimateOperations.SaveEstimate(estData);
                        _messenger.PublishAsync(new CheckoutCompleteMessage(this, EstKey));

                        await XfrEngine.DownloadFormTemplatesAsNecessaryAsync(estData);

                        // check and download images as necessary before price lists
                        if (!await DownloadProjectImagesAsNecessaryAsync(estData))
                            return;

                        // The main and checkpoint price lists are fetched one after the other. An
                        // empty key is skipped, and a failure on the first does not stop the
                        // second.
                        var plKey = new PriceListKey(estData.Xm8State.Instance, estData.PLCode, estData.PLCulture);
                        await DownloadPriceListAsNecessaryAsync(plKey);

                        var chkPntPLKey = new PriceListKey(estData.Xm8State.Instance, estData.ChkPntPLCode, estData.ChkPntPLCulture);
                        await DownloadPriceListAsNecessaryAsync(chkPntPLKey);
                        return;
                    }
                    else
                        _messenger.PublishAsync(new ErrorCheckingProjectOutMessage(this,
                            new ProjectException(EstKey, ErrorCode.Unknown, RS.FAILED_TO_LOAD_ESTIMATE_DATA_FROM_BYTES)));
                }
            }
            catch (Exception ex)
            {
                // Any exception publishes a connection error. Only a NetworkTaskException is
                // rethrown; every other exception is swallowed, so the caller sees normal
                // completion.
                _messenger.PublishAsync(new ErrorCheckingProjectOutMessage(this,
                    new ProjectException(EstKey, ErrorCode.Unknown, RS.CONNECTION_ERROR, ex)));

                if (ex is NetworkTaskException)
                    throw;
            }
            finally
            {
                // Runs on every exit, including the early returns. It logs success together with
                // the instance name from a preferences object created here, not from _preferences.
                var preferences = FactoryManager.PreferenceFactory.Create();
                ProjectLogger.EndDownloadProject(success, preferences.InstanceName, EstKey.ProfileCode);
            }
        }

        private void HandleSupplement(EstimatePrimaryKey estKey)
        {
            // Does nothing when no handler is set; the second argument is always false on this
            // path.
            SupplementHandler?.Invoke(estKey, false);
        }

        public Action<EstimatePrimaryKey, bool> SupplementHandler;

        /// <summary>
        /// Progress callback for the checkout download; tags each report with the current EstKey
        /// and the CheckoutProject step.
        /// </summary>
        private void CheckoutProjectProgress(float progress)
        {
            _messenger.PublishAsync(new CheckoutProgressMessage(this, new CheckoutProgressReport
            {
                EstKey = EstKey,
                Step = CheckoutProjectStep.CheckoutProject,
                Progress = progress
            }));
        }

        public Action<string> EnqueueHandler;

        /// <summary>
        /// Syncs the profile unless it has already been synced.
        /// </summary>
        /// <returns>True if there were no issues syncing the profile, otherwise false.</returns>
        private async Task<bool> SyncProjectProfileAsNecessaryAsync()
        {
            // A profile already marked as synced skips the sync entirely; a successful sync marks
            // it, so later checkouts of the same profile code skip it too.
            var syncedProfileHelper = new ProfileHelper(_preferences, _estimateOperations.Xm8State);
            if (syncedProfileHelper.HasProfileBeenSynced(EstKey.ProfileCode))
                return true;

            var result = await SyncProfileAsync(new List<CloudSyncData.SituationTypes> { CloudSyncData.SituationTypes.Checkout });
            if (result == ProfileSyncResult.Success)
            {
                syncedProfileHelper.SetProfileAsSynced(EstKey.ProfileCode);
                return true;
            }

            // Any result other than Success becomes a published error, and the false return stops
            // the checkout.
            var errorMsg = SyncDataModel.GetMessageForFailureResult(result);
            var syncError = new ProjectException(EstKey, ErrorCode.Unknown, errorMsg);
            _messenger.PublishAsync(new ErrorCheckingProjectOutMessage(this, syncError));
            return false;
        }

        /// <summary>
        /// Used only on the fallback path; the _syncProfile replacement publishes no progress
        /// through this model.
        /// </summary>
        private void SyncProjectProfileProgress(ProfileSyncTaskProgress progress)
        {
            _messenger.PublishAsync(new CheckoutProgressMessage(this, new CheckoutProgressReport
            {
                EstKey = EstKey,
                Step = CheckoutProjectStep.SyncProfile,
                Progress = progress.Progress
            }));
        }

        /// <summary>
        /// Only the fallback path uses situations; the _syncProfile replacement receives only the
        /// profile code.
        /// </summary>
        private async Task<ProfileSyncResult> SyncProfileAsync(List<CloudSyncData.SituationTypes> situations)
        {
            if (_syncProfile != null)
            {
                var result = await _syncProfile(EstKey.ProfileCode);
                return result;
            }
            else
            {
                var model = new SyncDataModel(_syncOperations, _preferences);
                var result = await model.SyncProfileAsync(EstKey.ProfileCode, new Progress<ProfileSyncTaskProgress>(SyncProjectProfileProgress), situations);
                return result;
            }
        }

        private async Task DownloadPriceListAsNecessaryAsync(PriceListKey plKey)
        {
            // An empty key means the estimate names no such price list, so there is nothing to
            // fetch and nothing to report.
            if (plKey.IsNullOrEmpty())
                return;

            var plDownloadManager = IoCContainer.Instance.Resolve<IPriceListDownloadManager>();
            try
            {
                await plDownloadManager.DownloadPriceListByKeyAsync(plKey, EstKey.ProfileCode, true);
            }
            catch (Exception)
            {
                // Errors are swallowed and reported by price list name, so the caller always
                // continues.
                _messenger.PublishAsync(new ErrorDownloadingPriceListMessage(this, plKey.Name));
            }
        }

        /// <summary>
        /// Returns false after publishing an error when either download throws; the caller then
        /// skips the price lists.
        /// </summary>
        private async Task<bool> DownloadProjectImagesAsNecessaryAsync(EstData estData)
        {
            var estKey = estData.ToKeyPlus();
            // Lazily yields each image's thumbnail file; the sequence is evaluated when the images
            // model enumerates it.
            var filesDownloaded = ((ProjectDoc) estData.EstimateDoc).Images.Items.Select(item => item as ProjImageDoc).Select(item => item.GetThumbnailImageFile());
            var projImagesDownloadModel = new ProjectImagesDownloadModel(_preferences.DataDir, filesDownloaded, estKey) { OnImagesDownload = OnImagesDownload };
            var vidDownloadModel = new ProjectVideoThumbnailsDownloadModel(
                _preferences.DataDir,
                ((ProjectDoc)estData.EstimateDoc).Videos.Items,
                estKey)
            {
                OnVideoThumbnailsDownload = OnVideoThumbnailsDownload
            };

            try
            {
                // Images are fetched before video thumbnails, so an image failure means the videos
                // are not attempted.
                await projImagesDownloadModel.DownloadThumbNailImagesIfNeeded(true);
                await vidDownloadModel.DownloadThumbNailImagesIfNeededAsync(true);
                return true;
            }
            catch (NetworkTaskException ex)
            {
                // A network error maps to its specific message; any other exception below maps to
                // the generic Unknown message.
                var errorMessage = NetworkTaskException.GetMessageForNetworkError(ex.Error);
                _messenger.PublishAsync(new ProjectErrorMessage(this, errorMessage, estKey));
                return false;
            }
            catch (Exception)
            {
                var errorMessage = NetworkTaskException.GetMessageForNetworkError(NetworkTaskException.ErrorType.Unknown);
                _messenger.PublishAsync(new ProjectErrorMessage(this, errorMessage, estKey));
                return false;
            }
        }
    }
}
