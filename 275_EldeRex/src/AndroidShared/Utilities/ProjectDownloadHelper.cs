/*
 * Decides whether a project can be downloaded, queues its download, and reports whether it is the
 * item in progress. The readiness check tests its conditions in a fixed order and returns the
 * first that holds. Queue access resolves the global queue factory and queue manager from the IoC
 * container. EnqueueProjectDownload does not repeat the readiness checks. ProjectLimitUtil holds
 * the project-count limit and its message, and both apply only to profile code "5M".
 */
using Shared.Project;
using Shared.Interfaces;
using Shared.IoC;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Shared;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace EldeRex.AndroidShared.Utilities
{
    public class ProjectDownloadHelper
    {
        IXm8EstimateOperations _xm8EstimateOperations;

        public ProjectDownloadHelper(IXm8EstimateOperations xm8EstimateOperations)
        {
            _xm8EstimateOperations = xm8EstimateOperations;
        }


        /// <summary>
        /// Checks run in order: already downloaded, over the count limit, no internet, Wi-Fi
        /// bypass, then ready. For example, profile "5M" with too many projects and no connection
        /// returns ExceedsProjectCount rather than NoInternet, and an already-downloaded project
        /// reports that even offline.
        /// </summary>
        public ProjectDownloadyReadyState CheckProjectDownloadReadyState(EstimateKeyPlus estKey)
        {
            if (_xm8EstimateOperations.ProjectExists(estKey.ProfileCode, estKey.ProjectName))
            {
				return ProjectDownloadyReadyState.ProjectAlreadyDownloaded;
            }

            if (ProjectLimitUtil.ExceedsProjectCount(estKey.ProfileCode))
            {
                return ProjectDownloadyReadyState.ExceedsProjectCount;
            }
            // Only the NoInternet failure stops here. Any other value from HasDataConnection falls
            // through to the bypass check.
            if (EldeRex.AndroidShared.Networking.NetworkConnectionState.Instance.HasDataConnection == Shared.Abstracts.NetworkConnectionStateBase.ConnectionFailure.NoInternet)
            {
                return ProjectDownloadyReadyState.NoInternet;
            }
            if (EldeRex.AndroidShared.Networking.NetworkConnectionState.Instance.WifiBypassNeeded())
            {
                return ProjectDownloadyReadyState.ByPassConditionExists;
            }
            return ProjectDownloadyReadyState.ReadyToDownload;
        }

        /// <summary>
        /// The filter document is saved and reapplied to the local project list only when the model
        /// reports that the profile was added.
        /// </summary>
        public static void AddProfileToFilterIfNecessary(string profileCode, IProjectFilterModel filterModel)
        {
            if (filterModel.AddProfileToFilterIfNecessary(profileCode))
            {
                filterModel.SaveFilterDoc(out var filterDoc);
                ModelManager.LocalProjectListModel.ApplyFilter(filterDoc);
            }
        }

        public static void EnqueueProjectDownload(EstimateKeyPlus estKey, SupplementCorrectionInfo supplementCorrectionInfo = null)
        {
            var queueItemFactory = IoCContainer.Instance.Resolve<IGlobalQueueItemFactory>();
            var queueManager = IoCContainer.Instance.Resolve<IQueueManager<IGlobalQueueTask>>();
            // A null correction info queues a plain checkout. Otherwise a supplemental correction
            // checkout is queued with false as its retainProjectStatus argument. The built queue
            // (181's) keys the checkout by the project GUID.
            var item = supplementCorrectionInfo == null ? queueItemFactory.CreateCheckoutEstimateQueueItem(estKey.ProjectID, estKey.ProfileCode) : queueItemFactory.CreateSupplementalCorrectionCheckoutItem(estKey.ProjectID, estKey.ProfileCode, false, supplementCorrectionInfo);
            queueManager.Enqueue(item);
        }

        public static bool IsProjectDownloading(EstimatePrimaryKey estKey)
        {
            // The built queue manager (099's) names the item being processed (CurrentItem), keyed by the project GUID.
            return IoCContainer.Instance.Resolve<IQueueManager<IGlobalQueueTask>>().CurrentItem?.Identifier == estKey.ProjectID;
        }
    }    

    public static class ProjectLimitUtil
    {
        public static bool ExceedsProjectCount(string profileCode)
        {
            // Any other profile code never counts as exceeding, whatever the number of projects.
            return profileCode == "5M" && ModelManager.LocalProjectListModel.TooManyGARDERAProjects();
        }

        public static string GetExceededProjectCountMessage(string profileCode)
        {
            switch (profileCode)
            {
                case ("5M"):
                    return Shared.Res.RS.GARDERA_PROJECT_COUNT_EXCEEDED;
                default:
                    // Other profile codes get an empty message, matching ExceedsProjectCount never
                    // being true for them.
                    return "";
            }
        }
    }
}
