/*
 * Builds global queue tasks and stamps each with the user code, user id and instance from the
 * estimate operations' state. Checkout tasks get a new CheckoutProjectModel built from the shared
 * preferences, messenger, table operations and the optional profile-sync callback. The
 * supplement/correction variant passes its two extra arguments to both the model and the task.
 * Thumbnail GUIDs are split into batches, and every download task gets a fresh GUID identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Shared.Interfaces;
using Shared.IoC;
using Shared.Managers;
using Shared.Project.Checkout;
using Shared.SyncData.ProfileSyncTask;
using Shared.SyncQueue.Global;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Global;
using Shared.Xm8Operations;

using TinyMessenger;

using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue
{
    public class GlobalQueueItemFactory : IGlobalQueueItemFactory
    {
        private IXm8EstimateOperations _estimateOperations;
        private IXm8SyncTableOperations _syncTableOperations;
        /// <summary>
        /// Optional; null when the constructor is not given one, and passed as-is to every checkout
        /// model.
        /// </summary>
        private Func<string, Task<ProfileSyncResult>> _syncProfile;
        private ITinyMessengerHub _messenger;
        private IPreferences _preferences;

        public GlobalQueueItemFactory(
            IXm8EstimateOperations estimateOperations,
                IXm8SyncTableOperations syncTableOperations,
            Func<string, Task<ProfileSyncResult>> syncProfile = null)
        {
            _estimateOperations = estimateOperations;
            _syncTableOperations = syncTableOperations;
            _syncProfile = syncProfile;
            // Resolved once here and shared by all items this factory creates.
            _messenger = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            _preferences = FactoryManager.PreferenceFactory.Create();
        }

        public IGlobalQueueTask CreateCheckoutEstimateQueueItem(EstimateKeyPlus estKey)
        {
            // Uses false and null in the two positions where the supplemental variant passes
            // retainProjectStatus and supplementCorrectionInfo.
            var model = new CheckoutProjectModel(
                _preferences,
                _messenger,
                _estimateOperations,
                _syncTableOperations,
                false,
                _syncProfile,
                false,
                null);

            // The identifier derives from estKey, so GlobalQueue drops a second checkout of the
            // same estimate while one is still queued or running.
            return new CheckoutProjectQueueItem
            {
                UserCode = _estimateOperations.Xm8State.UserCode,
                UserXid = _estimateOperations.Xm8State.UserXid,
                Model = model,
                EstKey = estKey
            };
        }

        public IGlobalQueueTask CreateSuperItemsDownloadTask(string countryCode)
        {
            // InstanceId is set explicitly from the state, unlike checkout items, which derive it
            // from EstKey.
            return new SuperItemsQueueItem
            {
                CountryCode = countryCode,
                InstanceId = _estimateOperations.Xm8State.Instance,
                UserCode = _estimateOperations.Xm8State.UserCode,
                UserXid = _estimateOperations.Xm8State.UserXid
            };
        }

        public IGlobalQueueTask CreateSupplementalCorrectionCheckoutItem(EstimateKeyPlus estKey, bool retainProjectStatus,
            SupplementCorrectionInfo supplementCorrectionInfo)
        {
            var model = new CheckoutProjectModel(
                _preferences,
                _messenger,
                _estimateOperations,
                _syncTableOperations,
                false,
                _syncProfile,
                retainProjectStatus,
                supplementCorrectionInfo);
            return new SuppCorrCheckoutQueueItem
            {
                UserCode = _estimateOperations.Xm8State.UserCode,
                UserXid = _estimateOperations.Xm8State.UserXid,
                Model = model,
                EstKey = estKey,
                RetainProjectStatus = retainProjectStatus,
                SupplementCorrectionInfo = supplementCorrectionInfo
            };
        }

        public List<IGlobalQueueTask> CreateThumbnailDownloadItems(EstimateKeyPlus estKey,
            IEnumerable<string> thumbnailGuids)
        {
            // Splits the GUIDs into batches of up to 15, one task per batch. For example, 32 GUIDs
            // give tasks of 15, 15 and 2, and no GUIDs give an empty list. Each chunk stays a
            // deferred Take over stacked Skips, so it is re-enumerated whenever the task reads it.
            // The source must therefore be re-readable.
            var guidChunk = thumbnailGuids.Take(15);
            thumbnailGuids = thumbnailGuids.Skip(15);
            var output = new List<IGlobalQueueTask>();
            while (guidChunk.Any())
            {
                var item = new DownloadThumbnailQueueItem(_messenger, _preferences.DataDir)
                {
                    EstKey = estKey, UserCode = _estimateOperations.Xm8State.UserCode,
                    UserXid = _estimateOperations.Xm8State.UserXid, Identifier = Guid.NewGuid().ToString(),
                    AttachmentGuids = guidChunk
                };
                output.Add(item);
                guidChunk = thumbnailGuids.Take(15);
                thumbnailGuids = thumbnailGuids.Skip(15);
            }

            return output;
        }

        public IGlobalQueueTask CreateVideoThumbnailsDownloadItem(EstimateKeyPlus estKey,
            IEnumerable<string> delimitedIds)
        {
            // All ids go into one task, with no batching, and the task gets a fresh GUID
            // identifier.
            return new DownloadVideoThumbnailsQueueItem(_preferences.DataDir)
            {
                UserCode = _estimateOperations.Xm8State.UserCode,
                UserXid = _estimateOperations.Xm8State.UserXid,
                Identifier = Guid.NewGuid().ToString(),
                EstKey = estKey,
                AttachmentGuids = delimitedIds
            };
        }

        public IGlobalQueueTask CreateUpdateNotificationTask(string identifier)
        {
            // The identifier comes from the caller, so two tasks created with the same value count
            // as duplicates in GlobalQueue.
            return new UpdateNotificationsQueueItem(_estimateOperations.Xm8State)
            {
                InstanceId = _estimateOperations.Xm8State.Instance,
                Identifier = identifier
            };
        }
    }
}
