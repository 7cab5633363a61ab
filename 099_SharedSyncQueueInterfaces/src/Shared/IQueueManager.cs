/*
 * Controls a queue of identified items. Items can be added, removed and paused or unpaused by
 * GUID. The manager exposes a snapshot of the queue and its current item, and it starts, stops or
 * clears the processing run exposed as QueueTask.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared.SyncQueue.Interfaces.Shared
{
    public interface IQueueManager<T> where T : IQueueItem
    {
        Func<bool, Task> UploadCompletedHandler { get; set; }
        IEnumerable<T> QueuedItemsSnapshot { get; }
        T CurrentItem { get; }
        Task QueueTask { get; }
        List<string> PausedGuids { get; }
        bool HasUnpausedItems { get; }
        Task ClearQueue();
        void Enqueue(T item);
        Task<T> Remove(string guid);
        void PauseQueueItem(string guid);
        void UnpauseQueueItem(string guid);
        bool IsQueueItemPaused(string guid);
        Task StopQueue();
        bool StartQueueIfNeeded();
    }
}
