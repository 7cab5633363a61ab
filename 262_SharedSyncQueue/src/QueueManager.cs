/*
 * Drives one queue. Processing starts on a background task when some item is not paused and a
 * Wi-Fi connection exists, and is cancelled through a token when the queue stops. Each run's
 * outcome is reported through UploadCompletedHandler. Network events restart processing on connect
 * and cancel it on loss. Pause state lives in the processor's PausedGuids list, which this class
 * reads and edits.
 */
using System;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;
using System.Collections.Generic;
using Core.Busi;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.Logging;
using Shared.IoC;
using Shared.SyncQueue.Interfaces.Shared.QueueProcessor;
using Shared.SyncQueue.QueueProcessor;

namespace Shared.SyncQueue
{
	public class QueueManager<T> : IQueueManager<T> where T : IQueueItem
	{
		public Func<bool, Task> UploadCompletedHandler { get; set; }
		/// <summary>
		/// A new source is created for each run, and the previous one is cancelled first.
		/// </summary>
		protected CancellationTokenSource _tokenSource;
		protected readonly INetworkState _networkState;

		ISyncQueue<T> _queue;
		IQueueProcessor<T> _processor;

		public QueueManager(ISyncQueue<T> queue, IQueueProcessor<T> processor, INetworkState networkState) 
		{
			_queue = queue;
			_processor = processor;
			_networkState = networkState;

			// These handlers stay subscribed for the object's lifetime, so connection changes
			// start or stop processing without any caller.
			_networkState.ConnectionEstablished += () => {
				StartQueueIfNeeded ();
			};
			_networkState.ConnectionLost += () => {
				StopQueue();
			};
		}

		/// <summary>
		/// Items in progress come first, then the waiting ones; for example, processing [A] with
		/// queue [B, C] gives [A, B, C]. The result is a new list.
		/// </summary>
		public IEnumerable<T> QueuedItemsSnapshot
		{
			get
			{
				var queuedItems = _queue.ToList();
				var itemsProcessing = _processor.ItemsProcessing;
				if(itemsProcessing != null)
				{
					queuedItems.InsertRange(0, itemsProcessing);
				}
				return queuedItems;
			}
		}

		public IEnumerable<T> ItemsProcessing => _processor.ItemsProcessing;

        public IQueueProcessorStatistics Statistics => _processor.Statistics;

		/// <summary>
		/// Waits for any running task to finish before clearing, so the processor is not mid-item
		/// when the queue empties; the paused identifiers are cleared too.
		/// </summary>
		public async Task ClearQueue()
		{
			await (StopQueue() ?? Task.CompletedTask);
			_queue.ClearQueue ();
			_processor.PausedGuids.Clear();
		}

		public void Enqueue(T item)
		{
            _queue.Enqueue(item);
			StartQueueIfNeeded();
		}

		public void Enqueue(IEnumerable<T> items) 
		{
			foreach (var item in items)
			{
				_queue.Enqueue(item);
			}
			StartQueueIfNeeded();
		}

		/// <summary>
		/// Stops processing only when the target item is in progress. The first item with a
		/// matching Identifier is removed, and the queue then restarts. Returns the default value
		/// when no item matches.
		/// </summary>
		public async Task<T> Remove(string identifier) 
		{
			if(IsQueueItemProcessing(identifier))
			{
				await StopQueue();
			}

			T item = _queue.FirstOrDefault(x => x.Identifier == identifier);
            if(item != null)
            {
                _queue.Remove(item);
            }

			StartQueueIfNeeded();

			return item;
		}

		public List<string> PausedGuids => _processor.PausedGuids;

		public bool HasUnpausedItems => _queue.Any (item => !PausedGuids.Contains(item.Identifier));

		/// <summary>
		/// Pausing the last unpaused item stops the queue; the returned stop task is not awaited.
		/// </summary>
		public void PauseQueueItem(string identifier)
		{
			if(!_processor.PausedGuids.Contains(identifier))
			{
				_processor.PausedGuids.Add(identifier);
			}
			if(!HasUnpausedItems)
			{
				StopQueue();
			}
		}

		public void UnpauseQueueItem(string identifier)
		{
			_processor.PausedGuids.Remove(identifier);
			StartQueueIfNeeded();
		}

		public bool IsQueueItemPaused(string identifier)
		{
			return _processor.PausedGuids.Contains(identifier);
		}

		public bool IsQueueItemProcessing(string identifier)
		{
			return _processor.ItemsProcessing?.Any(item => item.Identifier == identifier) == true;
		}

		public Task QueueTask { get; protected set; } = null;

		/// <summary>
		/// Returns the running task so callers can await the stop; this is null before the first
		/// start, which is why ClearQueue substitutes a completed task.
		/// </summary>
		public Task StopQueue() 
		{
			_tokenSource?.Cancel();
			return QueueTask;
		}

        /// <summary>
        /// Passed to ProcessQueue. RetryQueueItem sets it to false for one run, and ProcessResult
        /// resets it to true.
        /// </summary>
        private bool _shouldProcessFailedItems = true;

		/// <summary>
		/// Returns true when a run is already active or has just started. Returns false when
		/// nothing is unpaused or there is no Wi-Fi; the handler is still called with false, and
		/// that call occupies QueueTask, so a call made while it runs returns true without starting
		/// processing.
		/// </summary>
		public bool StartQueueIfNeeded()
		{
			if(QueueTask != null && !QueueTask.IsCompleted) { return true; }

			if(!HasUnpausedItems) {
				QueueTask = Task.Run(async () => await UploadCompleted(false));
				return false;
			}

			if (!_networkState.HasConnectionWithInterface (NetworkInterface.Wifi))
			{
				QueueTask = Task.Run(async () => await UploadCompleted(false));
				return false;
            }

            _tokenSource?.Cancel();
			_tokenSource = new CancellationTokenSource ();
			CancellationToken token = _tokenSource.Token;
			// Unwrap makes QueueTask complete only after ProcessResult and the completion handler
			// have finished.
			QueueTask = Task.Run<bool>(() => _processor.ProcessQueue(token, _shouldProcessFailedItems)).ContinueWith(ProcessResult).Unwrap();
			return true;
		}

        /// <summary>
        /// Clears the Failed flag only when the statistics object is a
        /// QueueProcessorItemStatistics. If a run is already active, no new run starts, and that
        /// run's ProcessResult sets the flag back to true.
        /// </summary>
        public bool RetryQueueItem(string identifier)
        {
            var queueItem = this.QueuedItemsSnapshot.FirstOrDefault(x => x.Identifier == identifier);
            if(queueItem != null)
            {
                if (this.Statistics.GetItemStatistics(queueItem) is QueueProcessorItemStatistics itemStatistics)
                {
                    itemStatistics.Failed = false;
                }
            }
            _shouldProcessFailedItems = false;
            return this.StartQueueIfNeeded();
        }

        /// <summary>
        /// A throw from the handler here faults QueueTask.
        /// </summary>
        async Task ProcessResult(Task<bool> task)
		{
            _shouldProcessFailedItems = true;

			if (task.IsFaulted) {
				LogQueueTaskException(task.Exception);
				await UploadCompleted (false);
				return;
			}
			bool didProcessItem = await task;
			await UploadCompleted (didProcessItem);
		}

		/// <summary>
		/// A base InvalidOperationException is logged at Debug level and anything else at Critical;
		/// a null exception is replaced by a generic one.
		/// </summary>
		void LogQueueTaskException(Exception e)
		{
			var logger = IoCContainer.Instance.Resolve<IMobileLogger> ();
			if (e?.GetBaseException () is InvalidOperationException) {
				logger?.LogException(ExceptionLevel.Debug, e.GetBaseException());
			} else {
				logger?.LogException(ExceptionLevel.Critical, e?.GetBaseException () ?? new Exception ("The queue task faulted."));
			}
		}

		/// <summary>
		/// Does nothing when no handler is set.
		/// </summary>
		async Task UploadCompleted(bool didProcessItem)
		{
			if (UploadCompletedHandler != null) {
				await UploadCompletedHandler(didProcessItem);
			}
		}
	}
}
