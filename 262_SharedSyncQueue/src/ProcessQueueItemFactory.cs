/*
 * Builds process queue items for Create, Delete or Update from an id and the shared state. Process
 * items carry no payload, so the json and typed overloads ignore it and forward to the
 * three-argument Make.
 */
using System;
using Shared.IoC;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.Xm8Operations;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue
{
    public class ProcessQueueItemFactory : ICRUDQueueItemFactory
    {
        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State, string json)
        {
            return Make(id, op, xm8State);
        }

        public ICRUDQueueTask Make<T>(string id, CRUDQueueOperation op, IXm8State xm8State, T payload)
        {
            return Make(id, op, xm8State);
        }

        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State)
        {
            // Each item gets its own table operations built from the state alone; an unknown op
            // throws InvalidOperationException.
            IXm8ProcessTableOperations xm8ProcessTableOps = new Xm8ProcessTableOperations(xm8State);

            switch(op)
            {
                case CRUDQueueOperation.Create:
                    return new CreateProcessQueueItem(id, xm8ProcessTableOps);
                case CRUDQueueOperation.Delete:
                    return new DeleteProcessQueueItem(id, xm8ProcessTableOps);
                case CRUDQueueOperation.Update:
                    return new UpdateProcessQueueItem(id, xm8ProcessTableOps);
                default:
                    throw new InvalidOperationException("op type Not implemented");
            }
        }
    }
}
