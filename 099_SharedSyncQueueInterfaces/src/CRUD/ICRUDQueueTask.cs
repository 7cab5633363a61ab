/*
 * Adds the CRUD operation and target type to a basic queue task.
 */
namespace Shared.SyncQueue.Interfaces.CRUD
{
    public interface ICRUDQueueTask : Shared.IBasicQueueTask
    {
        CRUDQueueOperation Op { get; }
        CRUDQueueTaskType Type { get; }
    }
}
