/*
 * Builds price-list filter queue tasks for create, delete and update from an id, an operation and
 * state, optionally restoring the payload from JSON. Both overloads end in the generic Make, which
 * wraps the state in a new operations object and picks the task class by operation.
 */
using System;
using Newtonsoft.Json;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.Xm8Operations;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.PriceListFilterItems
{
    public class PriceListFilterQueueItemFactory : ICRUDQueueItemFactory
    {
        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State, string json)
        {
            PriceListFilterQueueItemData data = null;
            // Null or empty JSON leaves data null, so the task constructor builds a fresh payload
            // from current state.
            if (!string.IsNullOrEmpty(json))
            {
                data = JsonConvert.DeserializeObject<PriceListFilterQueueItemData>(json);
            }
            return Make(id, op, xm8State, data);
        }

        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State)
        {
            // Passes a null payload, which reaches the task constructors the same way as absent
            // JSON.
            return Make<PriceListFilterQueueItemData>(id, op, xm8State, null);
        }

        public ICRUDQueueTask Make<T>(string code, CRUDQueueOperation op, IXm8State xm8State, T payload)
        {
            // A payload of any other type becomes null through the as cast instead of throwing.
            var data = payload as PriceListFilterQueueItemData;
            // A new operations object is made for each task, so each task reads the state as it
            // stands at creation.
            var xm8PriceListFilterOperations = new Xm8PriceListFilterOperations(xm8State);

            switch (op)
            {
                case CRUDQueueOperation.Create:
                    return MakeCreatePriceListFilterQueueItem(code, xm8PriceListFilterOperations, data);
                case CRUDQueueOperation.Delete:
                    return MakeDeletePriceListFilterQueueItem(code, xm8PriceListFilterOperations, data);
                case CRUDQueueOperation.Update:
                    return MakeUpdatePriceListFilterQueueItem(code, xm8PriceListFilterOperations, data);
                default:
                    // The message uses nameof(op), so it reads "op type Not implemented" rather
                    // than naming the value.
                    throw new InvalidOperationException($"{nameof(op)} type Not implemented");
            }
        }

        CreatePriceListFilterQueueItem MakeCreatePriceListFilterQueueItem(string code, IXm8PriceListFilterOperations xm8PriceListFilterOperations, PriceListFilterQueueItemData data = null)
        {
            return new CreatePriceListFilterQueueItem(code, xm8PriceListFilterOperations, data);
        }

        DeletePriceListFilterQueueItem MakeDeletePriceListFilterQueueItem(string code, IXm8PriceListFilterOperations xm8PriceListFilterOperations, PriceListFilterQueueItemData data = null)
        {
            return new DeletePriceListFilterQueueItem(code, xm8PriceListFilterOperations, data);
        }

        UpdatePriceListFilterQueueItem MakeUpdatePriceListFilterQueueItem(string code, IXm8PriceListFilterOperations xm8PriceListFilterOperations, PriceListFilterQueueItemData data = null)
        {
            // data is not passed on here, so the update task gets no payload from this method.
            return new UpdatePriceListFilterQueueItem(code, xm8PriceListFilterOperations);
        }
    }
}
