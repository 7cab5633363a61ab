/*
 * In-progress queue of estimate items that can also be told when one task of an item is finished.
 */
using Shared.SyncQueue.Interfaces.Estimate;

namespace Shared.SyncQueue.Interfaces.Shared
{
  public interface IEstimateInProgressSyncQueue : IInProgressSyncQueue<IEstimateQueueItem>
  {
    void FinishedWithTask(IEstimateQueueItem item, IEstimateQueueTask task);
  }
}
