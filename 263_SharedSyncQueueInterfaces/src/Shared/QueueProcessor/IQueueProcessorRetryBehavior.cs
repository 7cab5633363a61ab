namespace Shared.SyncQueue.Interfaces.Shared.QueueProcessor
{
  public interface IQueueProcessorRetryBehavior
  {
    /// <summary>
    /// Returns true if rules have been met to allow for another
    /// retry of the item in the queue.
    /// </summary>
    /// <returns><c>true</c>, if failed tasks should be retried, <c>false</c> otherwise.</returns>
    bool ShouldRetryItem(IQueueProcessorItemStatistics itemStats);
    
    /// <summary>
    /// The delay before the first retry, worked out from the item's statistics.
    /// </summary>
    int GetRetryStartDelay(IQueueProcessorItemStatistics itemStats);
  }
}
