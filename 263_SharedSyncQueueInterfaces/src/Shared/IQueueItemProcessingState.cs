/*
 * Pairs a queue item with the task processing it; that task's result gives the attempt's outcome.
 */
using System.Threading.Tasks;
using Shared.SyncQueue.Interfaces.Data;

namespace Shared.SyncQueue.Interfaces.Shared
{
  public interface IQueueItemProcessingState<T>
  {
    T QueueItem { get; }

    Task<ProcessItemResult> AsyncTask { get; }
  }
}
