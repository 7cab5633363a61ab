/*
 * Runs queued items as concurrent tasks and feeds each outcome back into the queue and per-item
 * statistics. ProcessQueue loops: it waits briefly for any running task, handles that result, then
 * starts at most one new item. It stops once nothing is left processing. ShouldDequeueItem decides
 * whether a new item may start. That gate depends on network state, the cancellation token, the
 * concurrency limiter and failure flags. The retry behavior decides when an item is marked Failed
 * and how long its retry delay is.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Busi;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Shared.QueueProcessor;
namespace Shared.SyncQueue.QueueProcessor 
{
	public abstract class AbstractQueueProcessor<T> : IQueueProcessor<T> where T : IQueueItem
	{
		protected readonly INetworkState _networkState;
		protected readonly IInProgressSyncQueue<T> _queue;
		protected IQueueProcessorRetryBehavior _retryBehavior;
		readonly IQueueProcessorConcurrencyLimiter _concurrencyLimiter;
		/// <summary>
		/// Doubles as the busy flag: a cancelled token means idle, and any live token means a run
		/// is in progress.
		/// </summary>
		CancellationToken _token;

		public IEnumerable<T> ItemsProcessing => _queue.ItemProcessingStates.Select(state => state.QueueItem);
		public IQueueProcessorStatistics Statistics { get; }

		protected AbstractQueueProcessor(
			IInProgressSyncQueue<T> queue,
			INetworkState networkState,
			IQueueProcessorConcurrencyLimiter concurrencyLimiter,
			IQueueProcessorRetryBehavior retryBehavior)
		{
			_queue = queue;
			PausedGuids = new List<string>();
			_networkState = networkState;
			_concurrencyLimiter = concurrencyLimiter;
			_retryBehavior = retryBehavior;
			// An already-cancelled token marks the processor idle, so the first ProcessQueue call
			// passes its guard.
			_token = new CancellationToken(true);
			Statistics = new QueueProcessorStatistics();
		}

		protected abstract Task<ProcessItemResult> ProcessItem(T item, CancellationToken token,
			IQueueProcessorItemStatistics itemStats);

		public List<string> PausedGuids { get; private set; }

		protected virtual bool HasPreferredConnection { get { return _networkState.HasPreferredConnection; } }

		public bool ProcessQueue(CancellationToken token, bool shouldProcessFailedItems = true)
		{
			// Rejects a second concurrent run; a caller's token that is already cancelled also
			// makes this check pass for the next caller.
			if (!_token.IsCancellationRequested)
				throw new InvalidOperationException("The queue processor is already in-progress..");

			_token = token;
			var beginSuccessCount = Statistics.SuccessCount;

			if (shouldProcessFailedItems)
			{
				// Clears the Failed flags and retry delays, so items that exhausted their retries
				// become eligible for dequeue again.
				foreach (QueueProcessorItemStatistics itemStats in ((IEnumerable)Statistics).Cast<QueueProcessorItemStatistics>())
				{
					itemStats.Failed = false;
					itemStats.RetryDelay = 0;
				}
			}

			do
			{
				IQueueItemProcessingState<T> processedState;

				// A faulted task counts as FailedRetry and a cancelled one as CancelProcessing, so
				// Result is only read on a task that ran to completion.
				if (WaitForAnyProcessingQueueItem(out processedState))
					HandleQueueItemResult(processedState.QueueItem,
						processedState.AsyncTask.IsFaulted ? ProcessItemResult.FailedRetry :
						processedState.AsyncTask.IsCanceled ? ProcessItemResult.CancelProcessing : processedState.AsyncTask.Result,
						(QueueProcessorItemStatistics) Statistics.GetItemStatistics(processedState.QueueItem));

				T queueItem;

				// Starts at most one item per iteration; each iteration may wait up to 100 ms,
				// which paces ramp-up to the concurrency limit.
				if (TryGetQueueItem(out queueItem))
					StartProcessingQueueItem(queueItem, Statistics.GetItemStatistics(queueItem));
			}
			while (_queue.ItemProcessingStates.Any());

			// Restores the idle marker so a later ProcessQueue call is allowed.
			_token = new CancellationToken(true);

			// Reports whether any item succeeded during this call, compared with the count taken
			// at entry.
			return Statistics.SuccessCount > beginSuccessCount;
		}

		bool TryGetQueueItem(out T queueItem)
		{
			if (ShouldDequeueItem()) 
			{
				queueItem = _queue.Dequeue();
				return queueItem != null;
			}

			queueItem = default(T);
			return false;
		}

		void StartProcessingQueueItem(T queueItem, IQueueProcessorItemStatistics itemStats)
		{
			var task = Task.Run<ProcessItemResult>(async () => await ProcessItem(queueItem, _token, itemStats));
			_queue.QueueItemStartedProcessing(queueItem, task);
		}

		bool WaitForAnyProcessingQueueItem(out IQueueItemProcessingState<T> itemProcessingState,int timeoutMilliseconds = 100)
		{
			// The index from WaitAny is mapped back through a second snapshot, and it lines up
			// only if no state was added or removed in between.
			var tasks = _queue.ItemProcessingStates.Select(processingItem => processingItem.AsyncTask).ToArray();
			var waitIndex = Task.WaitAny(tasks, timeoutMilliseconds);

			if (waitIndex != -1)
			{
				itemProcessingState = _queue.ItemProcessingStates.ElementAt(waitIndex);
				return true;
			}

			itemProcessingState = null;
			return false;
		}

		void HandleQueueItemResult(T queueItem, ProcessItemResult queueItemResult,
			QueueProcessorItemStatistics itemStats)
		{
			if (queueItemResult == ProcessItemResult.Successful)
			{
				_queue.QueueItemFinishedProcessing(queueItem);
				itemStats.SuccessCount++;
				itemStats.AddResult(queueItemResult);

				// One success clears the Failed flag on every item, letting items that exhausted
				// their retries run again.
				foreach (QueueProcessorItemStatistics itemStat in ((IEnumerable)Statistics).Cast<QueueProcessorItemStatistics>())
				{
					itemStat.Failed = false;
					itemStat.RetryDelay = 0;
				}
			}
			else if (queueItemResult == ProcessItemResult.CancelProcessing)
			{
				//The item was canceled from processing so Dont increment the failed count and dont do anything other wise
				_queue.QueueItemFailedProcessing(queueItem);
			}
			else
			{
				_queue.QueueItemFailedProcessing(queueItem);
				itemStats.AttemptsCount++;

				// With the default behavior, AttemptsCount 5, 10, 15 and so on return false, so
				// the item is flagged Failed and recorded as CancelProcessing.
				if (!_retryBehavior.ShouldRetryItem(itemStats)) 
				{
					itemStats.RetryDelay = 0;
					itemStats.FailedCount++;
					itemStats.Failed = true;
					queueItemResult = ProcessItemResult.CancelProcessing;
				}
				else if (queueItemResult == ProcessItemResult.FailedRetry)
				{
					// The delay accumulates on each FailedRetry, while a plain Failed result
					// resets it to zero.
					itemStats.RetryDelay = _retryBehavior.GetRetryStartDelay(itemStats);
				}
				else
				{
					itemStats.RetryDelay = 0;
				}

				itemStats.AddResult(queueItemResult);
			}          
		}

		protected virtual bool ShouldDequeueItem()
		{
			// Requires a non-paused item, a preferred connection, an uncancelled token, a free
			// concurrency slot and a non-failed item; the two item checks may match different
			// items.
			return _queue.Any() &&
				_queue.Any(x => !PausedGuids.Contains(x.Identifier)) &&
				HasPreferredConnection &&
				!_token.IsCancellationRequested &&
				_queue.ItemProcessingStates.Count() < _concurrencyLimiter.GetConcurrencyLimit(Statistics) &&
				_queue.Any(x => !Statistics.GetItemStatistics(x).Failed);
		}
	}
}
