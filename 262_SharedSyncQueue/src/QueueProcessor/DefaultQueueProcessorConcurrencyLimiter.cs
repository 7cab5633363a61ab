using Shared.SyncQueue.Interfaces.Shared.QueueProcessor;
using System;

namespace Shared.SyncQueue.QueueProcessor 
{
	public class DefaultQueueProcessorConcurrencyLimiter : IQueueProcessorConcurrencyLimiter
	{
		const int MaxItemsProcessing = 4;

		public int GetConcurrencyLimit(IQueueProcessorStatistics statistics)
		{
			// Example: a success rate of 0.6 gives ceil(2.4) = 3; a rate of 0 still allows 1.
			var concurrencyLimit = Math.Max(1, (int)Math.Ceiling(MaxItemsProcessing * statistics.SuccessRate));

			// It typically takes a success to rebalance the processing size
			// 1 success rate balances the full concurrency count

			if (concurrencyLimit == MaxItemsProcessing)
				concurrencyLimit = Math.Min(statistics.SuccessCount, MaxItemsProcessing);

			return concurrencyLimit;
		}
	}
}
