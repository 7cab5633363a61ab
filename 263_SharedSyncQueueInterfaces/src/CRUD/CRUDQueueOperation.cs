/*
 * Names the three CRUD actions a queued task can carry, numbered from zero.
 */
namespace Shared.SyncQueue.Interfaces.CRUD
{
  public enum CRUDQueueOperation
  {
    Create = 0,
    Update,
    Delete,
  }
}
