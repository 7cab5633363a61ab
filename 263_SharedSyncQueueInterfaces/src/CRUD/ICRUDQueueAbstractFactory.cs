/*
 * Maps a CRUD task kind to the factory that builds tasks of that kind.
 */
namespace Shared.SyncQueue.Interfaces.CRUD
{
  public interface ICRUDQueueAbstractFactory
  {
    ICRUDQueueItemFactory GetFactory(CRUDQueueTaskType type);
  }
}
