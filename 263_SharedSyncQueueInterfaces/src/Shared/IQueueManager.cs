/*
 * Controls a queue of identified items. Callers enqueue one or many items; remove, retry or check
 * an item by identifier; clear the queue; and start or stop it. They can also read a snapshot, the
 * items in progress, statistics and the running queue task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.SyncQueue.Interfaces.Shared.QueueProcessor;

namespace Shared.SyncQueue.Interfaces.Shared
{
	public interface IQueueManager<T> where T:IQueueItem
	{
		IEnumerable<T> QueuedItemsSnapshot { get; }

		IEnumerable<T> ItemsProcessing { get; }

		IQueueProcessorStatistics Statistics { get; }

		Task QueueTask { get; }

		Task ClearQueue();

		void Enqueue(T item);

		void Enqueue(IEnumerable<T> items);

		Task<T> Remove(string identifier);

		bool IsQueueItemProcessing(string identifier);

		Task StopQueue();

		bool StartQueueIfNeeded();

		bool RetryQueueItem(string identifier);
	}
}
