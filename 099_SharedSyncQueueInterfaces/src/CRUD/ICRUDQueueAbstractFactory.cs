/*
 * Maps each CRUD task type to the factory that builds its tasks.
 */
namespace Shared.SyncQueue.Interfaces.CRUD
{
    public interface ICRUDQueueAbstractFactory
    {
        ICRUDQueueItemFactory GetFactory(CRUDQueueTaskType type);
    }
}
