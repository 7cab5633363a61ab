/*
 * Outcomes a basic queue task reports back from its processing.
 */
namespace Shared.SyncQueue.Interfaces.Data
{
    public enum BasicQueueResponse
    {
        Success,
        Retry,
        Delete,
        Postpone
    }
}
