/*
 * Checks a project out from the server and makes it usable locally. If the profile has not been
 * synced it is synced first. The checkout call is picked from the status and supplement settings,
 * then the returned estimate bytes are loaded and saved, and the image and video thumbnails and
 * the price list are fetched in that order. Progress, completion and failures are reported as hub
 * messages rather than return values, and network task exceptions are also rethrown.
 * CheckoutProject must be called first, because it sets the guid, profile, name and instance that
 * the later steps and messages read.
 */
using Shared.Interfaces;
using Shared.IoC;
using Shared.Logging;
using Shared.Messages;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.PriceListDownload;
using Shared.Res;
using Shared.SyncData;
using Shared.Util;
using Shared.Xm8Operations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TinyMessenger;
using Jalterel.Core.Project;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using static Shared.Managers.FactoryManager;
using static Ixrerio.Data.NetworkingModels.CloudSyncData;

namespace Shared.Project.Checkout {
    public class CheckoutProjectModel {
        /// <summary>
        /// Payload of CheckoutProgressMessage: which project, which stage, and the progress value
        /// the reporting callback passed for that stage.
        /// </summary>
        public struct CheckoutProgressReport {
            public string ProjectID;
            public CheckoutProjectStep Step;
            public float Progress;
        }
        public enum CheckoutProjectStep {
            CheckoutProject,
            SyncProfile,
            DownloadPriceList
        }
        /// <summary>
        /// Handed as is to the image download model, so its arguments come from that model.
        /// </summary>
        public Action<string, string, IEnumerable<string>> OnImagesDownload;
        /// <summary>
        /// Invoked with this checkout's project guid and the loaded estimate's profile code, plus
        /// the thumbnail guids the video model reports.
        /// </summary>
        public Action<string, string, IEnumerable<string>> OnVideoThumbnailsDownload;
        /// <summary>
        /// Called with the project id and false when the server answers with
        /// SupplementalInfoNeeded.
        /// </summary>
        public Action<string, bool> SupplementHandler;
        public Action<string> EnqueueHandler;

        /// <summary>
        /// Last server answer to the checkout; this class later reads it and may replace its error
        /// message.
        /// </summary>
        public ProjectResponse ProjectResponse { get; set; }

        public string ProjectGuid { get; private set; }

        public string ProfileCode { get; private set; }

        public string ProjectName { get; private set; }

        /// <summary>
        /// Passed straight through to the price list download manager.
        /// </summary>
        public bool DownloadPriceListOnly { get; set; }

        /// <summary>
        /// Together with Info, decides whether the plain checkout call or the request-based one is
        /// used.
        /// </summary>
        public bool RetainProjectStatus { get; set; }
        
        public SupplementCorrectionInfo Info { get; set; }

        readonly IPreferences _preferences;
        readonly ITinyMessengerHub _messenger;
        readonly IXm8EstimateOperations _estimateOperations;
        readonly IXm8SyncTableOperations _syncOperations;
        /// <summary>
        /// Optional replacement for the built-in profile sync; when null, a new SyncDataModel is
        /// used instead.
        /// </summary>
        readonly Func<string, Task<ProfileSyncTask.ProfileSyncResult>> _syncProfile;
        /// <summary>
        /// Instance id passed to either checkout call; null unless one is given to CheckoutProject.
        /// </summary>
        int? _instanceId;

        public CheckoutProjectModel(
            IPreferences preferences, 
            ITinyMessengerHub messenger, 
            IXm8EstimateOperations estimateOperations, 
            IXm8SyncTableOperations syncOperations, 
            bool downloadSearchIndex = true, 
            Func<string, Task<ProfileSyncTask.ProfileSyncResult>> syncProfile = null,
            bool retainProjectStatus = false,
            Ixrerio.Data.NetworkingModels.SupplementCorrectionInfo info = null) {
            _preferences = preferences;
            _messenger = messenger;
            _estimateOperations = estimateOperations;
            _syncOperations = syncOperations;
            _syncProfile = syncProfile;
            RetainProjectStatus = retainProjectStatus;
            Info = info;
        }

        /// <summary>
        /// Stores the identifiers read by the later steps and messages, then runs the whole
        /// checkout; calling it again on the same instance overwrites them.
        /// </summary>
        public async Task CheckoutProject(string projectGUID, string profileCode, string projectName = null, int? instanceId = null) {
            ProjectGuid = projectGUID;
            ProfileCode = profileCode;
            ProjectName = projectName;
            _instanceId = instanceId;
            await CheckoutAndResolveProjectAsync();
        }

        /// <summary>
        /// Asks the server directly. A connection failure publishes an error and yields false,
        /// except for a NetworkTaskException, which is rethrown after publishing.
        /// </summary>
        public async Task<bool> IsSupplementCorrectionNeeded(string projectGuid, string projectName) {
            var networkBridge = NetworkApi.Resolve<IProjectApi>();
            try {
                return await networkBridge.Execute(projApi => projApi.IsSupplementCorrectionNeeded(projectGuid));
            } catch (Exception e) {
                _messenger.PublishAsync(new ErrorCheckingProjectOutMessage(this, new ProjectException(projectGuid, projectName, ErrorCode.None, RS.CONNECTION_ERROR, e)));
                if (e is NetworkTaskException) {
                    throw;
                }
            }

            return false;
        }

        async Task CheckoutAndResolveProjectAsync() {
            // Set only once the estimate bytes load, so the log in finally reports false for every
            // earlier exit and still reports true if the thumbnail or price list steps fail later.
            bool success = false;
            try {
                var networkApi = NetworkApi.Resolve<IProjectApi>();
                ProjectLogger.DownloadedProject();

                // Without a synced profile the checkout stops here; the sync step has already
                // published the error.
                if (!await SyncProjectProfileAsNecessaryAsync()) {
                    return;
                }
                // The plain checkout runs only when the status need not be kept and there is no
                // supplement, reason or onsite flag. For example, Info with IsOnsite true, or
                // RetainProjectStatus true, goes through the CheckoutRequest path.
                if (!RetainProjectStatus && (Info == null || (!Info.IsSupplement && Info.Reason == null && !Info.IsOnsite))) {
                    ProjectResponse = await networkApi.Execute(projApi => projApi.Checkout(ProjectGuid, _instanceId), CheckoutProjectProgress);
                }
                else {
                    var request = new CheckoutRequest();
                    request.ProjectID = ProjectGuid;
                    request.RetainProjectStatus = RetainProjectStatus;
                    request.SupplementCorrectionInfo = Info;

                    ProjectResponse = await networkApi.Execute(api => api.CheckoutWithBellsAndWhistles(request, _instanceId), CheckoutProjectProgress);
                }

                // The supplement handler runs before the error checks, so it is called even when
                // the answer also carries an error.
                if (ProjectResponse.ProjectStatus == Jalterel.Core.Project.ProjectStatus.SupplementalInfoNeeded) {
                    HandleSupplement(ProjectGuid);
                }

                // Replaces the server message with one that names the project, but only when a
                // name was supplied.
                if (ProjectResponse.ErrorCode == ErrorCode.ProjectNotFound && !string.IsNullOrEmpty(ProjectName)) {
                    ProjectResponse.ErrorMessage = RS.PROJECT_NOT_FOUND(ProjectName);
                }

                // A supplemental-info answer is not published as an error, but it still stops here
                // when a message is set or there is no estimate data.
                if (!string.IsNullOrEmpty(ProjectResponse.ErrorMessage) || ProjectResponse.ProjectEstData == null) {
                    if(ProjectResponse.ProjectStatus != Jalterel.Core.Project.ProjectStatus.SupplementalInfoNeeded)
                        _messenger.PublishAsync(new ErrorCheckingProjectOutMessage(this, new ProjectException(ProjectGuid, ProjectName, ProjectResponse.ErrorCode, ProjectResponse.ErrorMessage, null)));
                    return;
                }

                // A supplemental-info answer that does carry data is not loaded, so success stays
                // false.
                if (ProjectResponse.ProjectStatus != Jalterel.Core.Project.ProjectStatus.SupplementalInfoNeeded) {
                    var estData = new EstData(_estimateOperations.Xm8State);
                    success = estData.EstimateDoc.Load(ProjectResponse.ProjectEstData, true);
                    if (success) {
                        _estimateOperations.SaveEstimate(estData);
                        // Completion is announced once the estimate is saved and before the
                        // thumbnails and price list, so listeners see it even if those later steps
                        // fail.
                        _messenger.PublishAsync(new CheckoutCompleteMessage(this, ProjectGuid, ProfileCode));

                        // A thumbnail failure skips the price list; that error has already been
                        // published.
                        if (!await DownloadProjectImagesAsNecessaryAsync(estData)) {
                            return;
                        }

                        // The key is built from the loaded estimate's instance and price list
                        // code; an empty key turns the download into a no-op.
                        var plKey = new PriceListKey(estData.Xm8State.Instance, estData.PLCode, null);
                        await DownloadPriceListAsNecessaryAsync(plKey);
                    }
                    else {

                        _messenger.PublishAsync(new ErrorCheckingProjectOutMessage(this, new ProjectException(ProjectGuid, ProjectName, ErrorCode.None, RS.FAILED_TO_LOAD_ESTIMATE_DATA_FROM_BYTES, null)));

                    }
                }

            } catch (Exception e) {
                // Any exception, whether from sync, loading or thumbnails, is published as a
                // connection error; only a NetworkTaskException propagates to the caller.
                _messenger.PublishAsync(new ErrorCheckingProjectOutMessage(this, new ProjectException(ProjectGuid, ProjectName, ErrorCode.None, RS.CONNECTION_ERROR, e)));
                if (e is NetworkTaskException) {
                    throw;
                }
            } finally {
                // Runs on every exit path, including early returns and rethrows.
                var preferences = PreferenceFactory.Create();
                ProjectLogger.EndDownloadProject(success, preferences.InstanceName, ProfileCode);
            }
        }
        void HandleSupplement(string projectId) {
            SupplementHandler?.Invoke(projectId, false);
        }

        /// <summary>
        /// Progress callback for both checkout calls, tagged with the CheckoutProject step.
        /// </summary>
        void CheckoutProjectProgress(float progress) {
            _messenger.PublishAsync(new CheckoutProgressMessage(this, new CheckoutProgressReport {
                ProjectID = ProjectGuid,
                Step = CheckoutProjectStep.CheckoutProject,
                Progress = progress
            }, ProfileCode));
        }

        /// <summary>
        /// Returns true at once for a profile already marked as synced. Otherwise it syncs for the
        /// Project situation and marks the profile only on Success, so a failed sync is tried again
        /// on the next checkout.
        /// </summary>
        async Task<bool> SyncProjectProfileAsNecessaryAsync() {
            var syncedProfileHelper = new ProfileHelper(_preferences, _estimateOperations.Xm8State);
            if (syncedProfileHelper.HasProfileBeenSynced(ProfileCode)) {
                return true;
            }

            var syncResult = await SyncProfileAsync(new List<SituationTypes>() { SituationTypes.Project });

            if (syncResult == ProfileSyncTask.ProfileSyncResult.Success) {
                syncedProfileHelper.SetProfileAsSynced(ProfileCode);
                return true;
            }

            // Any other result becomes a ProjectException whose message depends on that result.
            var message = SyncDataModel.GetMessageForFailureResult(syncResult);
            var exception = new ProjectException(ProjectGuid, ProjectName, ErrorCode.None, message, null);

            _messenger.PublishAsync(new ErrorCheckingProjectOutMessage(this, exception));
            return false;
        }

        /// <summary>
        /// Wired only to the fallback SyncDataModel; an injected sync function reports no progress
        /// through here.
        /// </summary>
        void SyncProjectProfileProgress(float progress) {
            _messenger.PublishAsync(new CheckoutProgressMessage(this, new CheckoutProgressReport {
                ProjectID = ProjectGuid,
                Step = CheckoutProjectStep.SyncProfile,
                Progress = progress
            }, ProfileCode));
        }

        async Task<ProfileSyncTask.ProfileSyncResult> SyncProfileAsync(List<SituationTypes> situations) {
            if (_syncProfile != null) {
                // The injected function receives only the profile code; the situations list
                // applies to the fallback alone.
                return await _syncProfile(ProfileCode);
            }

            // Fall-back on a new SyncDataModel when a sync function is not given in the constructor.
            return await new SyncDataModel(_syncOperations, _preferences)
                .SyncProfileAsync(ProfileCode, new Progress<ProfileSyncTask.ProfileSyncTaskProgress>(p => SyncProjectProfileProgress(p.Progress)), situations);
        }

        /// <summary>
        /// Failures here become an ErrorDownloadingPriceListMessage carrying the key name and are
        /// not rethrown, so the checkout still completes.
        /// </summary>
        async Task DownloadPriceListAsNecessaryAsync(PriceListKey plKey) {
            if (plKey.IsNullOrEmpty()) {
                return;
            }

            // Resolved from the container on each call rather than injected.
            var manager = IoCContainer.Instance.Resolve<IPriceListDownloadManager>();
            try {
                await manager.DownloadPriceListByKeyAsync(plKey, ProfileCode, DownloadPriceListOnly);
            }
            catch (Exception) {
                _messenger.PublishAsync(new ErrorDownloadingPriceListMessage(this, plKey.Name));
            }
        }

        async Task<bool> DownloadProjectImagesAsNecessaryAsync(EstData estData) {
            // The profile code, guid and project code come from the loaded estimate's info, not
            // from the values given to CheckoutProject.
            var profileCode = estData.EstimateDoc.Info.ProfileCode;
            var projectGuid = estData.EstimateDoc.Info.ProjectGUID;
            var projectCode = estData.EstimateDoc.Info.ProjCode;
            var estKey = new EstimateKeyPlus(estData.Xm8State.Instance, profileCode, ProjectName, projectGuid);
            // Deferred query: the thumbnail file names are computed only when the download model
            // enumerates them.
            var imageAssetIds = estData.EstimateDoc.Images.Items
                .Select(item => item as ProjImageDoc)
                .Select(item => item.GetThumbnailImageFile(false));

            var imagesDownloadModel = new ProjectImagesDownloadModel(_preferences.DataDir,
                imageAssetIds,
                profileCode,
                projectCode,
                estData.EstimateDoc.Info.ProjectGUID);
            imagesDownloadModel.OnImagesDownload = OnImagesDownload;

            var videosDownloadModel = new ProjectVideoThumbnailsDownloadModel(_preferences.DataDir,
                    estData.EstimateDoc.Videos.Items,
                    estKey);
            // The key the video model passes is dropped; callers get the estimate's guid and
            // profile code instead.
            videosDownloadModel.OnVideoThumbnailsDownload = (key, guids) => OnVideoThumbnailsDownload?.Invoke(projectGuid, profileCode, guids);

            try {
                // Images are fetched before videos, one after the other, so a failure in the image
                // step skips the videos.
                await imagesDownloadModel.DownloadThumbNailImagesIfNeeded(true);
                await videosDownloadModel.DownloadThumbNailImagesIfNeededAsync(true);
                return true;
            }
            catch (NetworkTaskException e) {
                // Network errors map to their own message and anything else uses the Unknown
                // message; both cases publish a ProjectErrorMessage and return false.
                var errorMessage = NetworkTaskException.GetMessageForNetworkError(e.Error);
                _messenger.PublishAsync(new ProjectErrorMessage(this, errorMessage, estKey, null));
                return false;
            }
            catch (Exception) {
                var errorMessage = NetworkTaskException.GetMessageForNetworkError(NetworkTaskException.ErrorType.Unknown);
                _messenger.PublishAsync(new ProjectErrorMessage(this, errorMessage, estKey, null));
                return false;
            }
        }
    }
}
