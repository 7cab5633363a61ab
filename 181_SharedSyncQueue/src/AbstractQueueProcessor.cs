/*
 * Drains a sync queue one item at a time. StartQueue takes the next item, passes it to the
 * subclass's ProcessItem, and reports success or failure back to the queue. When a retry is
 * requested, it waits for a growing, randomised delay. The run stops on an empty queue, when every
 * remaining item is paused, when CanProcessQueue or the preferred-connection check fails, on
 * cancellation, or after too many failures. It returns whether any item succeeded.
 */
using Core.Busi;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Shared.SyncQueue
{
    public abstract class AbstractQueueProcessor<T> : IQueueProcessor<T> where T : IQueueItem
    {
        protected readonly INetworkState _networkState;
        protected readonly List<IObserver<T>> _observers;
        protected readonly IInProgressSyncQueue<T> _queue;
        /// <summary>
        /// Item identifiers the loop treats as paused; once every queued item's Identifier is
        /// listed here, StartQueue returns.
        /// </summary>
        public List<string> PausedGuids { get; private set; }
        protected virtual bool HasPreferredConnection => _networkState.HasPreferredConnection;
        public T QueueItemInProcess => _queue.CurrentItem;

        /// <summary>
        /// Base retry delay in milliseconds; each retry adds between 100% and just under 130% of it
        /// to the cumulative wait.
        /// </summary>
        internal int baseDelay = 30000;

        public AbstractQueueProcessor(IInProgressSyncQueue<T> queue, INetworkState networkState)
        {
            _queue = queue;
            PausedGuids = new List<string>();
            _observers = new List<IObserver<T>>();
            _networkState = networkState;
        }

        protected abstract Task<ProcessItemResult> ProcessItem(T item, CancellationToken token);

        public async Task<bool> StartQueue(CancellationToken token)
        {
            // Stays false unless at least one item succeeds during this run, whatever stops the
            // loop.
            var itemResult = false;
            var badItemsCounter = 0;
            var rndGen = new Random();
            var fibCount = 0;

            while (_queue.Any())
            {
                if (!_queue.Any(x => !PausedGuids.Contains(x.Identifier)) || !CanProcessQueue())
                {
                    return itemResult;
                }

                if (token.IsCancellationRequested)
                {
                    return itemResult;
                }

                if (!HasPreferredConnection)
                {
                    return itemResult;
                }

                var item = _queue.GetNextItem();

                // The item has already been taken from the queue, so it is reported back as failed
                // before returning.
                if (token.IsCancellationRequested)
                {
                    _queue.ItemFailed();
                    return itemResult;
                }

                var result = await ProcessItem(item, token);

                if(result == ProcessItemResult.Success)
                {
                    badItemsCounter = 0;
                    _queue.ItemFinished();
                    fibCount = 0;
                    itemResult = true;
                }
                else
                {
                    _queue.ItemFailed();
                    badItemsCounter++;

                    if (result == ProcessItemResult.RetryWithDelay)
                    {
                        // The wait accumulates and resets only on success: with baseDelay 30000,
                        // each retry adds 30000 to just under 39000 ms, so the second retry in a
                        // row waits at least 60000 ms.
                        fibCount = fibCount + (int)((baseDelay) * (rndGen.NextDouble() * .3 + 1));
                        try
                        {
                            await Task.Delay(fibCount, token);
                        }
                        catch (OperationCanceledException)
                        {
                            return itemResult;
                        }
                    }
                }

                // badItemsCounter counts failures since the last success; with 2 items left in the
                // queue, the run stops at the 11th failure in a row.
                if(badItemsCounter > _queue.Count() * 5)
                {
                    return itemResult;
                }
            }

            return itemResult;
        }

        protected virtual bool CanProcessQueue()
        {
            return true;
        }
    }
}
