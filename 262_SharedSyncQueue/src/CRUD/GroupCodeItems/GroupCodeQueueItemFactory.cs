/*
 * Turns a queued group-code operation into a task object. The JSON overload deserializes the
 * payload, and both non-generic overloads reach the generic Make. That method builds operations
 * for the payload's profile code, or default ones whose profile code is written into a new
 * payload. It then picks the create, delete or update item by op.
 */
using Newtonsoft.Json;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.Xm8Operations;
using System;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.GroupCodeItems
{
    public class GroupCodeQueueItemFactory : ICRUDQueueItemFactory
    {
        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State, string json)
        {
            GroupCodeQueueItemData data = null;

            if (!string.IsNullOrEmpty(json))
                data = JsonConvert.DeserializeObject<GroupCodeQueueItemData>(json);

            return Make(id, op, xm8State, data);
        }

        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State)
        {
            // The typed null makes the call bind to the generic overload rather than the
            // JSON-string one.
            return Make(id, op, xm8State, null as GroupCodeQueueItemData);
        }

        public ICRUDQueueTask Make<T>(string code, CRUDQueueOperation op, IXm8State xm8State, T payload)
        {
            var data = payload as GroupCodeQueueItemData;
            IXm8GroupCodeOperations xm8GroupCodeOperations;

            // False for null data and for a null or empty profile code. It is also false for any
            // payload that is not a GroupCodeQueueItemData, because the as cast turns it into
            // null.
            if (data?.ProfileCode?.Length > 0)
            {
                xm8GroupCodeOperations = new Xm8GroupCodeOperations(xm8State, data.ProfileCode);
            }
            else
            {
                xm8GroupCodeOperations = new Xm8GroupCodeOperations(xm8State);
                data = new GroupCodeQueueItemData { ProfileCode = xm8GroupCodeOperations.ProfileCode };
            }


            switch (op)
            {
                case CRUDQueueOperation.CREATE:
                    return new CreateGroupCodeQueueItem(code, xm8GroupCodeOperations, data);
                case CRUDQueueOperation.DELETE:
                    return new DeleteGroupCodeQueueItem(code, xm8GroupCodeOperations, data);
                case CRUDQueueOperation.UPDATE:
                    return new UpdateGroupCodeQueueItem(code, xm8GroupCodeOperations, data);
                default:
                    throw new InvalidOperationException($"op type Not implemented");
            }
        }
    }
}
