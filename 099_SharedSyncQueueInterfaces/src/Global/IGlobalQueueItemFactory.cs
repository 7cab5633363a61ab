/*
 * Creates global queue tasks for project checkouts, supplemental-correction checkouts,
 * notification updates, thumbnail and video-thumbnail downloads, and super-item downloads. Most of
 * these take a project id and a profile code.
 */
using Shared.SyncQueue.Interfaces.CRUD;
using System.Collections.Generic;
using Ixrerio.Data.NetworkingModels;

namespace Shared.SyncQueue.Interfaces.Global
{
    public interface IGlobalQueueItemFactory
    {
        IGlobalQueueTask CreateCheckoutEstimateQueueItem(string id, string profileCode);
        /// <summary>
        /// Returns a list of tasks, whereas the video variant returns one task covering all of its
        /// GUIDs.
        /// </summary>
        List<IGlobalQueueTask> CreateThumbnailDownloadItems(string projectGuid, string profileCode,
            IEnumerable<string> thumbnailGuids);

        IGlobalQueueTask CreateUpdateNotificationTask(string identifier);
        IGlobalQueueTask CreateSupplementalCorrectionCheckoutItem(string id, string profileCode, bool retainProjectStatus, SupplementCorrectionInfo supplementCorrectionInfo);
        IGlobalQueueTask CreateVideoThumbnailsDownloadItem(string projectGuid, string profileCode, IEnumerable<string> thumbnailGuids);
        IGlobalQueueTask CreateSuperItemsDownloadTask(string countryCode);
    }
}
