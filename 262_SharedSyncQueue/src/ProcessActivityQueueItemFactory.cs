/*
 * Builds process-activity queue items from an id, an operation and the shared state, optionally
 * with a JSON or typed payload naming the parent process. Every overload ends in Make<T>. Make<T>
 * scopes the table operations to the payload's process when one is given, then picks the item
 * class from op.
 */
using System;
using Shared.IoC;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.Xm8Operations;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using Newtonsoft.Json;

namespace Shared.SyncQueue
{
    public class ProcessActivityQueueItemFactory : ICRUDQueueItemFactory
    {
        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State, string json)
        {
            ProcessActivityQueueItemData data = null;
            // A null or empty json leaves data null, which Make<T> treats like a missing payload.
            if(!String.IsNullOrEmpty(json))
            {
                data = JsonConvert.DeserializeObject<ProcessActivityQueueItemData>(json);
            }

            return Make(id, op, xm8State, data);
        }

        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State)
        {
            return Make<ProcessActivityQueueItemData>(id, op, xm8State, null);
        }

        public ICRUDQueueTask Make<T>(string id, CRUDQueueOperation op, IXm8State xm8State, T payload)
        {
            IXm8ProcessActivityTableOperations xm8ProcessActivityTableOps;

            // A payload of any other type casts to null and takes the default branch.
            var data = payload as ProcessActivityQueueItemData;
            if(data?.Process != null)
            {
                xm8ProcessActivityTableOps = new Xm8ProcessActivityTableOperations(xm8State, data.Process);
            }
            else
            {
                xm8ProcessActivityTableOps = new Xm8ProcessActivityTableOperations(xm8State);
                // Items always receive a non-null payload, even when none was supplied.
                data = new ProcessActivityQueueItemData { Process = string.Empty };
            }

            switch(op)
            {
                case CRUDQueueOperation.Create:
                    return new CreateProcessActivityQueueItem(id, xm8ProcessActivityTableOps, data);
                case CRUDQueueOperation.Delete:
                    return new DeleteProcessActivityQueueItem(id, xm8ProcessActivityTableOps, data);
                case CRUDQueueOperation.Update:
                    return new UpdateProcessActivityQueueItem(id, xm8ProcessActivityTableOps, data);
                default:
                    // Operations other than Create, Delete and Update throw rather than return
                    // null.
                    throw new InvalidOperationException("op type Not implemented");
            }
        }
    }
}
