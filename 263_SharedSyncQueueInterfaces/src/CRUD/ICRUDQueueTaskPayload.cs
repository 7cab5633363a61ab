/*
 * Exposes a CRUD task's payload as an untyped object, so callers must cast it.
 */
namespace Shared.SyncQueue.Interfaces.CRUD
{
  public interface ICRUDQueueTaskPayload
  {
    object Payload { get; }
  }
}
