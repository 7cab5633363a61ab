/*
 * Builds CRUD queue tasks from an id, operation and IXm8State, plus a typed payload, a JSON
 * string, or no payload.
 */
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
