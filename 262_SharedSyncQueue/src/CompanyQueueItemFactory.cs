/*
 * Builds company queue items from a queue id, an operation and a payload that comes as stored
 * JSON, as a typed object, or not at all. All three Make overloads meet in the generic one. It
 * picks the document type, builds table operations for that type, and dispatches on the operation
 * to the create, delete or update item. The payload passed to the item is the same object whose
 * type built the operations, so the item and its operations start out agreeing.
 */
using System;
using Newtonsoft.Json;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.Xm8Operations;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue
{
    public class CompanyQueueItemFactory : ICRUDQueueItemFactory
    {
        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State, string json)
        {
            CompanyQueueItemData data = null;
            // Null or empty JSON gives no payload, and the generic overload then falls back to the
            // default document type.
            if (!string.IsNullOrEmpty(json))
            {
                data = JsonConvert.DeserializeObject<CompanyQueueItemData>(json);
            }
            return Make(id, op, xm8State, data);
        }

        public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State)
        {
            // The explicit type argument is needed because a bare null cannot fix T and could also
            // match the string overload.
            return Make<CompanyQueueItemData>(id, op, xm8State, null);
        }

        public ICRUDQueueTask Make<T>(string id, CRUDQueueOperation op, IXm8State xm8State, T payload)
        {
            Xm8CompanyTableOperations crud;
            // A payload of any other type becomes null here and is handled as if there were no
            // payload.
            var data = payload as CompanyQueueItemData;
            // A null payload and a null DocType both give a null length, and null > 0 is false. So
            // null, "" and a missing payload all take the default branch.
            if (data?.DocType?.Length > 0)
            {
                crud = new Xm8CompanyTableOperations(xm8State, data.DocType);
            }
            else
            {
                // Operations built without a type pick the default. That type is copied into a
                // fresh payload so it matches the operations.
                crud = new Xm8CompanyTableOperations(xm8State);
                data = new CompanyQueueItemData { DocType = crud.DocType };
            }

            switch (op)
            {
                case CRUDQueueOperation.Create:
                    return MakeCreateCompanyQueueItem(id, crud, data);
                case CRUDQueueOperation.Delete:
                    return MakeDeleteCompanyQueueItem(id, crud, data);
                case CRUDQueueOperation.Update:
                    return MakeupdateCompanyQueueItem(id, crud, data);
                default:
                    // Any other operation value throws rather than returning a null item.
                    throw new InvalidOperationException("op type Not implemented");
            }
        }

        /// <summary>
        /// When called from Make&lt;T&gt;, data is never null here, since either the payload or a
        /// fresh one is passed.
        /// </summary>
        private static CreateCompanyQueueItem MakeCreateCompanyQueueItem(string id, IXm8CompanyTableOperations xm8CompanyTableOps, CompanyQueueItemData data = null)
        {
            var queueItem = new CreateCompanyQueueItem(id, xm8CompanyTableOps, data);
            return queueItem;
        }

        private static DeleteCompanyQueueItem MakeDeleteCompanyQueueItem(string id, IXm8CompanyTableOperations xm8CompanyTableOps, CompanyQueueItemData data = null)
        {
            var queueItem = new DeleteCompanyQueueItem(id, xm8CompanyTableOps, data);
            return queueItem;
        }

        private static UpdateCompanyQueueItem MakeupdateCompanyQueueItem(string id, IXm8CompanyTableOperations xm8CompanyTableOps, CompanyQueueItemData data = null)
        {
            var queueItem = new UpdateCompanyQueueItem(id, xm8CompanyTableOps, data);
            return queueItem;
        }
    }
}
