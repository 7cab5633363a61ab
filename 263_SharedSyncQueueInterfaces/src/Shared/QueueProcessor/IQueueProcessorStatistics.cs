/*
 * Queue-wide statistics: success count and rate, enumerable per-item statistics, and a lookup of
 * one item's statistics.
 */
using System.Collections.Generic;

using Shared.SyncQueue.Interfaces.Data;


namespace Shared.SyncQueue.Interfaces.Shared.QueueProcessor
{
  public interface IQueueProcessorStatistics:IEnumerable<IQueueProcessorItemStatistics>
  {
    int SuccessCount { get; }
    float SuccessRate { get; }

    IQueueProcessorItemStatistics GetItemStatistics (IQueueItem item);
  }
}
