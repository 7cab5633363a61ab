/*
 * Queue manager for estimate items that can also drop a single task, returning a list of tasks
 * asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.SyncQueue.Interfaces.Shared;

namespace Shared.SyncQueue.Interfaces.Estimate
{
  public interface IEstimateQueueManager : IQueueManager<IEstimateQueueItem>
  {
    Task<List<IEstimateQueueTask>> RemoveTask(IEstimateQueueTask task);
  }
}
