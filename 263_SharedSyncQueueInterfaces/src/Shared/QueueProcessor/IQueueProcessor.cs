using System.Collections.Generic;

using System.Threading;

namespace Shared.SyncQueue.Interfaces.Shared.QueueProcessor
{
  public interface IQueueProcessor<T>
  {
    IEnumerable<T> ItemsProcessing { get; }
		IQueueProcessorStatistics Statistics { get; }

		/// <summary>
		/// The GUIDs of estimates that are paused and skipped while processing.
		/// </summary>
		List<string> PausedGuids { get; }

    /// <summary>
    /// Processes the queue.
    /// </summary>
    /// <returns><c>true</c>, if there are more items in the queue to process, 
    /// <c>false</c> if queue has been emptied.</returns>
    /// <param name="token">Cancellation Token</param>
    /// <param name="shouldProcessFailedItems">If set to <c>true</c> should process failed items.</param>
    bool ProcessQueue(CancellationToken token, bool shouldProcessFailedItems); 
  }
}
