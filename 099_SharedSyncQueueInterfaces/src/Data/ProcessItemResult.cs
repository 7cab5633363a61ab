/*
 * Names four outcomes of processing one queue item.
 */
namespace Shared.SyncQueue.Interfaces.Data
{
    public enum ProcessItemResult
    {
        Success,
        Retry,
        RetryWithDelay,
        Continue
    }
}
