/*
 * Runs a sync queue through a processor on a background task and reports the end of each run to
 * UploadCompletedHandler. Enqueue, Remove, unpausing and a restored network connection all call
 * StartQueueIfNeeded, which starts a run only when none is active, some item is unpaused and Wi-Fi
 * is up; otherwise the handler still receives false. StopQueue cancels the shared token source and
 * returns the running task, and paused ids live in the processor's PausedGuids list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Busi;
using Shared.SyncQueue.Interfaces.Shared;

namespace Shared.SyncQueue
{
    public class QueueManager<T> : IQueueManager<T> where T : IQueueItem
    {
        /// <summary>
        /// Replaced on every started run; cancelling it stops the processor run that was given its
        /// token.
        /// </summary>
        protected CancellationTokenSource _tokenSource;
        protected readonly INetworkState _networkState;
        private ISyncQueue<T> _queue;
        private IQueueProcessor<T> _processor;
        public Func<bool, Task> UploadCompletedHandler { get; set; }

        public QueueManager(ISyncQueue<T> queue, IQueueProcessor<T> processor, INetworkState networkState)
        {
            _queue = queue;
            _processor = processor;
            _networkState = networkState;

            // Network events drive the queue: a new connection tries to start a run, and a lost
            // one cancels it.
            _networkState.ConnectionEstablished += () => { StartQueueIfNeeded(); };
            _networkState.ConnectionLost += () => { StopQueue(); };
        }

        /// <summary>
        /// Get list of queue items
        /// </summary>
        public IEnumerable<T> QueuedItemsSnapshot
        {
            get
            {
                var queuedItemsSnapshot = _queue.ToList();
                var currentItem = _processor.QueueItemInProcess;
                if (currentItem != null)
                {
                    // The item in process is put first so the snapshot shows it at the head.
                    queuedItemsSnapshot.Insert(0, currentItem);
                }
                return queuedItemsSnapshot;
            }
        }

        public T CurrentItem => _processor.QueueItemInProcess;

        public async Task ClearQueue()
        {
            // Awaiting the stop first lets the run end before the queue and the paused ids are
            // cleared.
            await StopQueue();
            _queue.ClearQueue();
            _processor.PausedGuids.Clear();
        }

        public void Enqueue(T item)
        {
            _queue.Enqueue(item);
            StartQueueIfNeeded();
        }

        public async Task<T> Remove(string guid)
        {
            // The run is stopped and awaited only when the item being processed is the one
            // removed; a guid that is not found returns default.
            if (_processor.QueueItemInProcess?.Identifier == guid)
            {
                await StopQueue();
            }
            var item = _queue.FirstOrDefault(i => i.Identifier == guid);
            if (item != null)
                _queue.Remove(item);

            StartQueueIfNeeded();

            return item;
        }
        
        public List<string> PausedGuids => _processor.PausedGuids;

        /// <summary>
        /// False on an empty queue or when every queued id is paused.
        /// </summary>
        public bool HasUnpausedItems => _queue.Any(item => PausedGuids.Contains(item.Identifier) == false);

        public void PauseQueueItem(string guid)
        {
            if (_processor.PausedGuids.Contains(guid) == false)
            {
                _processor.PausedGuids.Add(guid);
            }
            if (HasUnpausedItems == false)
            {
                // The stop is not awaited; the cancel is requested and the method returns.
                StopQueue();
            }
        }

        public void UnpauseQueueItem(string guid)
        {
            _processor.PausedGuids.Remove(guid);
            StartQueueIfNeeded();
        }

        public bool IsQueueItemPaused(string guid)
        {
            return _processor.PausedGuids.Contains(guid);
        }

        public Task QueueTask { get; protected set; }

        public Task StopQueue()
        {
            _tokenSource?.Cancel();
            // Returns the running task so callers can await the cancel; this is a completed task if
            // the queue was never started.
            return QueueTask ?? Task.CompletedTask;
        }

        public bool StartQueueIfNeeded()
        {
            if (QueueTask != null && QueueTask.IsCompleted == false)
            {
                // The task is running, noop.
                return true;
            }

            // With nothing to process, the handler is still called with false on a new task.
            if (HasUnpausedItems == false)
            {
                QueueTask = Task.Run(() => UploadCompleted(false));
                return false;
            }

            // Only a Wi-Fi interface counts; any other connection leaves the queue idle.
            if (_networkState.HasConnectionWithInterface(NetworkInterface.Wifi) == false)
            {
                // our connection is gone, don't start
                QueueTask = Task.Run(() => UploadCompleted(false));
                return false;
            }

            // Any earlier source is cancelled before a new one is made for this run.
            _tokenSource?.Cancel();
            _tokenSource = new CancellationTokenSource();

            QueueTask = Task.Run(() => _processor.StartQueue(_tokenSource.Token), _tokenSource.Token)
                .ContinueWith(async task =>
                {
                    bool isDirtyTaskRemoved = false;
                    try
                    {
                        // Awaiting the finished processor task yields its result or rethrows; a
                        // run cancelled before it started also lands in the catch, since
                        // TaskCanceledException derives from OperationCanceledException.
                        isDirtyTaskRemoved = await task;
                    }
                    catch (OperationCanceledException)
                    {
                        // A cancelled run processed no item.
                    }
                    finally
                    {
                        // Placed in finally, so the handler runs after success, cancellation or
                        // another failure.
                        await UploadCompleted(isDirtyTaskRemoved);
                    }
                });

            return true;
        }

        private async Task UploadCompleted(bool didProcessItem)
        {
            if (UploadCompletedHandler != null)
            {
                await UploadCompletedHandler(didProcessItem);
            }
        }
    }
}
