/*
 * Tracks queue items that are being processed. Each start registers the item with its processing
 * task, exposed as processing states, and finishing or failing reports its end. Dequeue returns an
 * item, and the collection can be enumerated.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.SyncQueue.Interfaces.Data;

namespace Shared.SyncQueue.Interfaces.Shared
{
  public interface IInProgressSyncQueue<T> : IEnumerable<T>
  {
    IEnumerable<IQueueItemProcessingState<T>> ItemProcessingStates { get; }

    void QueueItemStartedProcessing(T queueItem, Task<ProcessItemResult> asyncTask);

    void QueueItemFinishedProcessing(T queueItem);

    void QueueItemFailedProcessing(T queueItem);

    T Dequeue();
  }
}
