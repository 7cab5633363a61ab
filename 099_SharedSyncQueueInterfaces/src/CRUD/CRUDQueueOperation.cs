/*
 * Names the three kinds of change a CRUD queue task carries.
 */
namespace Shared.SyncQueue.Interfaces.CRUD
{
    public enum CRUDQueueOperation
    {
        Create,
        Update,
        Delete
    }
}
