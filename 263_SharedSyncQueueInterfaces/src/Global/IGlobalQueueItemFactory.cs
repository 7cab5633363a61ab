/*
 * Builds global queue tasks for four jobs: checking out an estimate, and updating a notification
 * by identifier. It also checks out a supplement or correction, given its info and a flag to keep
 * the project status, and downloads super items for a country code.
 */
using Ixrerio.Interface.ITables;
using Ixrerio.Data.NetworkingModels;

namespace Shared.SyncQueue.Interfaces.Global
{
  public interface IGlobalQueueItemFactory
  {
    IGlobalQueueTask CreateCheckoutEstimateQueueItem(EstimateKeyPlus estKey);

    IGlobalQueueTask CreateUpdateNotificationTask(string identifier);

    IGlobalQueueTask CreateSupplementalCorrectionCheckoutItem(EstimateKeyPlus estKey, 
                                                              bool retainProjectStatus,
                                                              SupplementCorrectionInfo supplementCorrectionInfo);

    IGlobalQueueTask CreateSuperItemsDownloadTask(string countryCode);
  }
}
