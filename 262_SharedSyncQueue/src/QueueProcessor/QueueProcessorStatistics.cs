/*
 * Aggregates per-item statistics keyed by item Identifier. Totals are summed over all items on
 * each read. Enumerating the class yields the per-item entries, which the processor uses to reset
 * flags.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.SyncQueue.Interfaces.Shared.QueueProcessor;


namespace Shared.SyncQueue.QueueProcessor 
{
	public class QueueProcessorStatistics : IQueueProcessorStatistics, IEnumerable<IQueueProcessorItemStatistics>
	{
		/// <summary>
		/// The concurrent dictionary tolerates lookups from the processor loop while tasks run.
		/// </summary>
		ConcurrentDictionary<string, IQueueProcessorItemStatistics> _stats { get; } = new ConcurrentDictionary<string, IQueueProcessorItemStatistics>();

		public int SuccessCount => _stats.Sum(kvp => kvp.Value.SuccessCount);
		public int FailureCount => _stats.Sum(kvp => kvp.Value.FailedCount);
		public int AttemptsCount => _stats.Sum(kvp => kvp.Value.AttemptsCount);
		/// <summary>
		/// Counts successes plus items that exhausted their retries; retried attempts are not
		/// included.
		/// </summary>
		public int TotalProcessed => SuccessCount + FailureCount;

		public float FailureRate => TotalProcessed == 0
			? 0
			: FailureCount / (float)TotalProcessed;

        /// <summary>
        /// Zero before anything is processed; for example, 3 successes and 1 failure give 0.75.
        /// </summary>
        public float SuccessRate => TotalProcessed == 0
			? 0
			: SuccessCount / (float)TotalProcessed;

		public IQueueProcessorItemStatistics GetItemStatistics(IQueueItem item)
		{
			// The first request for an identifier creates its entry; later requests return the
			// same object, though a new instance is still constructed and discarded.
			return _stats.GetOrAdd(item.Identifier, new QueueProcessorItemStatistics());
		}
			
		public IEnumerator<IQueueProcessorItemStatistics> GetEnumerator()
		{
			return _stats.Values.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return _stats.Values.GetEnumerator();
		}
	}
}
