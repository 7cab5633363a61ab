/*
 * Estimate tasks run asynchronously through Process, reporting float progress and returning an
 * outcome with any exception.
 */
using System;
using System.Threading.Tasks;
using Shared.SyncQueue.Interfaces.Shared;

namespace Shared.SyncQueue.Interfaces.Estimate
{
    public interface IEstimateQueueTask : IEstimateQueueTaskData ,IQueueTaskOwner, IEquatable<IEstimateQueueTaskData>
    {
        Task<EstimateQueueTaskResult> Process(IProgress<float> progress);
    }
}
