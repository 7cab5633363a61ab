/*
 * In-progress estimate queue that also tracks individual tasks through FinishedWithTask and the
 * RemainingTasks view.
 */
using System.Collections.Generic;
using Shared.SyncQueue.Interfaces.Estimate;

namespace Shared.SyncQueue.Interfaces.Shared
{
    public interface IEstimateInProgressSyncQueue : IInProgressSyncQueue<IEstimateQueueItem>
    {
        void FinishedWithTask(IEstimateQueueTask task);
        IEnumerable<IEstimateQueueTask> RemainingTasks { get; }
    }
}
