/*
 * Pairs a queue item with the task processing it, so a finished task leads back to its item.
 */
using Shared.SyncQueue.Interfaces.Data;
using System.Threading.Tasks;

namespace Shared.SyncQueue.Interfaces.Shared 
{
	internal class QueueItemProcessingState<T>
		: IQueueItemProcessingState<T>
	{
		public T QueueItem { get; set; }
		public Task<ProcessItemResult> AsyncTask { get; set; }
	}
}
