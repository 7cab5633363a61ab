/*
 * Per-item processing statistics: counts of successes, failures and attempts, whether the item
 * failed, each attempt's result, and a retry delay.
 */
using System.Collections.Generic;

using Shared.SyncQueue.Interfaces.Data;


namespace Shared.SyncQueue.Interfaces.Shared.QueueProcessor
{
  public interface IQueueProcessorItemStatistics
  {
    int SuccessCount { get; }
    int FailedCount { get; }
    int AttemptsCount { get; }
    bool Failed { get; }
    IEnumerable<ProcessItemResult> Results { get; }
    int RetryDelay { get; }
  }
}
