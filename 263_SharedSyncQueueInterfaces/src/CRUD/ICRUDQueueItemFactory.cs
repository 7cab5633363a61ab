/*
 * Builds a CRUD queue task from an identifier, an operation and a state object. The task can carry
 * a typed payload, a JSON string, or no payload at all.
 */
using Shared.SyncQueue.Interfaces;
using Shared.SyncQueue.Interfaces.Shared;
using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue.Interfaces.CRUD
{
  public interface ICRUDQueueItemFactory
  {
    ICRUDQueueTask Make<T>(string id, CRUDQueueOperation op, IXm8State xm8State, T payload);

    ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State);

    ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State, string json);
  }
}
