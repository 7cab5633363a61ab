using Shared.SyncQueue.Interfaces.Shared;

using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue.Interfaces.Shared.QueueProcessor
{
  public interface IQueueProcessorConcurrencyLimiter
  {
    /// <summary>
    /// Returns the limit of concurrent async tasks allowed to run at one time
    /// </summary>
    int GetConcurrencyLimit(IQueueProcessorStatistics statistics);
  }
}
