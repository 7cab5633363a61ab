/*
 * Processes a queue asynchronously under a cancellation token, exposing the item in process and
 * the paused GUIDs.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Shared.SyncQueue.Interfaces.Shared
{
    public interface IQueueProcessor<T>
    {
        T QueueItemInProcess { get; }
        List<string> PausedGuids { get; }
        Task<bool> StartQueue(CancellationToken token);
    }
}
