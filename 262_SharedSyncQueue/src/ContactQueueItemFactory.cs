/*
 * Builds contact queue items from a queue id, an operation and a payload that comes as stored
 * JSON, as a typed object, or not at all. All three Make overloads meet in the generic one. It
 * builds contact table operations for the payload's document type, or for the default type, and
 * then dispatches on the operation to the create, delete or update item. The chosen payload
 * travels with the item and is later sent in its API calls.
 */
using System;
using Newtonsoft.Json;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.Xm8Operations;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue
{
    public class ContactQueueItemFactory : ICRUDQueueItemFactory
    {
        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State, string json)
        {
            ContactQueueItemData data = null;
            // Null or empty JSON gives no payload, and the generic overload then uses the default
            // document type.
            if (!string.IsNullOrEmpty(json))
            {
                data = JsonConvert.DeserializeObject<ContactQueueItemData>(json);
            }
            return Make(id, op, xm8State, data);
        }

        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State)
        {
            // The explicit type argument is needed because a bare null cannot fix T and could also
            // match the string overload.
            return Make<ContactQueueItemData>(id, op, xm8State, null);
        }

        public ICRUDQueueTask Make<T>(string id, CRUDQueueOperation op, IXm8State xm8State, T payload)
        {
            Xm8ContactTableOperations crud;
            // A payload of any other type becomes null here and is handled as if there were no
            // payload.
            var data = payload as ContactQueueItemData;
            // Any non-null payload is used, including one whose DocType is Invalid. In that case
            // the base item constructor swaps the payload for one carrying the DocType of the
            // operations built here.
            if (data != null)
            {
                crud = new Xm8ContactTableOperations(xm8State, data.DocType);
            }
            else
            {
                // Operations built without a type pick the default. That type is copied into a
                // fresh payload so it matches the operations.
                crud = new Xm8ContactTableOperations(xm8State);
                data = new ContactQueueItemData {DocType = crud.DocType};
            }

            switch (op)
            {
                case CRUDQueueOperation.Create:
                    return MakeCreateContactQueueItem(id, crud, data);
                case CRUDQueueOperation.Delete:
                    return MakeDeleteContactQueueItem(id, crud, data);
                case CRUDQueueOperation.Update:
                    return MakeUpdateContactQueueItem(id, crud, data);
                default:
                    // Any other operation value throws rather than returning a null item.
                    throw new InvalidOperationException("op type Not implemented");
            }
        }

        /// <summary>
        /// When called from Make&lt;T&gt;, data is never null here, since either the payload or a
        /// fresh one is passed.
        /// </summary>
        private static CreateContactQueueItem MakeCreateContactQueueItem(string id, IXm8ContactTableOperations xm8ContactTableOps, ContactQueueItemData data = null)
        {
            var queueItem = new CreateContactQueueItem(id, xm8ContactTableOps, data);
            return queueItem;
        }

        private static DeleteContactQueueItem MakeDeleteContactQueueItem(string id, IXm8ContactTableOperations xm8ContactTableOps, ContactQueueItemData data = null)
        {
            var queueItem = new DeleteContactQueueItem(id, xm8ContactTableOps, data);
            return queueItem;
        }

        private static UpdateContactQueueItem MakeUpdateContactQueueItem(string id, IXm8ContactTableOperations xm8ContactTableOps, ContactQueueItemData data = null)
        {
            var queueItem = new UpdateContactQueueItem(id, xm8ContactTableOps, data);
            return queueItem;
        }
    }
}
