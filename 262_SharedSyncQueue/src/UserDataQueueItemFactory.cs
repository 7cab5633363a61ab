/*
 * Creates user-data CRUD tasks from an id, an operation and an optional payload. The JSON overload
 * deserializes the payload's UserDataType; the overload without a payload passes null. The generic
 * overload builds table operations for the payload's type. When there is no usable payload, it
 * lets the table operations choose a type and records that type in a new payload, so each created
 * task gets a non-null payload. Unknown operations throw InvalidOperationException.
 */
using System;

using Core.Interface.ITables;

using Newtonsoft.Json;

using Shared.SyncQueue.Interfaces.CRUD;
using Shared.Xm8Operations;

using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue
{
    public class UserDataQueueItemData
    {
        [JsonProperty]
        public UserDataType Type { get; set; }
    }
    
    public class UserDataQueueItemFactory : ICRUDQueueItemFactory
    {
        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State, string json)
        {
            UserDataQueueItemData data = null;
            if (!string.IsNullOrEmpty(json))
            {
                // Runs only for non-empty JSON; null or "" leaves data null, so the default type
                // is used.
                data = JsonConvert.DeserializeObject<UserDataQueueItemData>(json);
            }
            
            return Make(id, op, xm8State, data);
        }

        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State)
        {
            return Make<UserDataQueueItemData>(id, op, xm8State, null);
        }

        public ICRUDQueueTask Make<T>(string id, CRUDQueueOperation op, IXm8State xm8State, T payload)
        {
            // Any payload that is not a UserDataQueueItemData counts as missing. For example,
            // passing a string gives the default table operations.
            var payloadData = payload as UserDataQueueItemData;
            var xm8UserDataTableOps = payloadData != null ? 
                    new Xm8UserDataTableOperations(xm8State, payloadData.Type) : new Xm8UserDataTableOperations(xm8State);
            
            if (payloadData == null)
            {
                payloadData = new UserDataQueueItemData { Type = xm8UserDataTableOps.Type };
            }
            // Each branch passes the same table operations and payload; only the task class
            // differs.
            switch (op)
            {
                case CRUDQueueOperation.Create:
                    return new CreateUserDataQueueItem(id, xm8UserDataTableOps, payloadData);
                case CRUDQueueOperation.Delete:
                    return new DeleteUserDataQueueItem(id, xm8UserDataTableOps, payloadData);
                case CRUDQueueOperation.Update:
                    return new UpdateUserDataQueueItem(id, xm8UserDataTableOps, payloadData);
                default:
                    throw new InvalidOperationException("op type Not implemented");
            }
        }
    }
}
