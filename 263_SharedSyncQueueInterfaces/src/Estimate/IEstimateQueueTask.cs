/*
 * An estimate task that runs itself asynchronously, reports progress as a float and returns its
 * outcome.
 */
using System;
using System.Threading.Tasks;

namespace Shared.SyncQueue.Interfaces.Estimate
{
  public interface IEstimateQueueTask : IEstimateQueueTaskData
  {
    Task<EstimateQueueTaskResult> Process(IProgress<float> progress);
  }
}
