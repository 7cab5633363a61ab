/*
 * One queued estimate: its key, its owner details, the full task list, a mutable list of tasks
 * still to run, and a flag for bypassing wifi-only sync.
 */
using System.Collections.Generic;

using Ixrerio.Interface.ITables;

using Shared.SyncQueue.Interfaces.Shared;

namespace Shared.SyncQueue.Interfaces.Estimate
{
  public interface IEstimateQueueItem : IQueueItem, IQueueTaskOwner
  {
    IEnumerable<IEstimateQueueTask> Tasks { get; set; }
    List<IEstimateQueueTask> RemainingTasks { get; set; }
    EstimateKeyPlus EstKey { get; }
    bool BypassWifiOnly { get; }
  }
}
