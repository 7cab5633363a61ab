/*
 * Concurrency limiter that allows exactly one item in processing, whatever the statistics.
 */
using Shared.SyncQueue.Interfaces.Shared.QueueProcessor;

namespace Shared.SyncQueue.QueueProcessor 
{
	public class SerialQueueProcessorConcurrencyLimiter : IQueueProcessorConcurrencyLimiter
	{
		public int GetConcurrencyLimit(IQueueProcessorStatistics statistics)
		{
			return 1;
		}
	}
}
