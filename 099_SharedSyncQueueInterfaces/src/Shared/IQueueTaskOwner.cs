/*
 * Ties a task to the instance and user that own it.
 */
namespace Shared.SyncQueue.Interfaces.Shared
{
    public interface IQueueTaskOwner
    {
        int InstanceId { get; }
        string UserCode { get; }
        long UserXid { get; }
    }
}
