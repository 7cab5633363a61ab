/*
 * Retry policy: each retry delay grows by a randomized 30 to 39 seconds. For example, the first
 * delay is 30000–38999 ms and the second about 60000–77998 ms. The item stops retrying whenever
 * its attempt count reaches a multiple of five.
 */
using Shared.SyncQueue.Interfaces.Shared.QueueProcessor;
using System;

namespace Shared.SyncQueue.QueueProcessor 
{
	public class DefaultQueueProcessorRetryBehavior : IQueueProcessorRetryBehavior
	{
		private Random _randomNumberGenerator = new Random();
		private const int BaseDelay = 30 * 1000; // ms
		private const int MaxAttemptsPerItem = 5;

		public int GetRetryStartDelay(IQueueProcessorItemStatistics itemStats)
		{
			return itemStats.RetryDelay + (int)(BaseDelay * (_randomNumberGenerator.NextDouble() * 0.3 + 1)); // Dynamic delay / backoff
		}

		public bool ShouldRetryItem(IQueueProcessorItemStatistics itemStats)
		{
			return itemStats.AttemptsCount % MaxAttemptsPerItem != 0;
		}
	}
}
