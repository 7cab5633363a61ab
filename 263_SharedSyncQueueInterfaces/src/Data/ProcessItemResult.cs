/*
 * Outcome of one attempt to process a queue item, as returned by its processing task and kept in
 * per-item statistics.
 */
namespace Shared.SyncQueue.Interfaces.Data
{
  public enum ProcessItemResult
  {
    Success,
    Retry,
    RetryWithDelay,
    Continue,
    Failed
  }
}
