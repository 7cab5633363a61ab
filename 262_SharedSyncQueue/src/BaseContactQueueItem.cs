/*
 * Holds what the contact create, delete and update queue items share. The constructor copies user
 * and instance identity from the contact table operations and settles the payload's document type.
 * Subclasses send requests and throw NetworkTaskException on server errors. The override below
 * turns two of those error types into local table changes and a success variant, leaving every
 * other exception to the base class.
 */
using System;
using Newtonsoft.Json;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue
{
    public abstract class BaseContactQueueItem : BaseCRUDQueueItem, ICRUDQueueTaskPayload
    {
        protected ContactQueueItemData _payload;
        /// <summary>
        /// Local contact table operations; they supply identity, the default document type, request
        /// bodies, renames and deletes.
        /// </summary>
        protected IXm8ContactTableOperations _xm8ContactTableOps;

        public override CRUDQueueTaskType Type => CRUDQueueTaskType.Contact;

        public object Payload => _payload;

        /// <summary>
        /// Always false; passed unchanged to the contact API's delete and update calls.
        /// </summary>
        protected bool ByInstance => false;


        protected BaseContactQueueItem(string id, IXm8ContactTableOperations xm8ContactTableOps, ContactQueueItemData data = null) : base(id)
        {
            _xm8ContactTableOps = xm8ContactTableOps;
            UserXid = xm8ContactTableOps.Xid;
            InstanceId = xm8ContactTableOps.InstanceId;
            UserCode = xm8ContactTableOps.UserCode;

            // The type is an enum and cannot be empty, so ContactBaseTypeEnum.Invalid marks a
            // missing type. In that case the operations object's type replaces the whole payload.
            if (data == null || data.DocType == ContactBaseTypeEnum.Invalid )
            {
                _payload = new ContactQueueItemData { DocType = xm8ContactTableOps.DocType };
            }
            else
            {
                _payload = data;
            }
        }

        protected override BasicQueueTaskResponse HandleItemSpecificErrorsIfNeeded(Exception e)
        {
            // Create maps a duplicate reply to this error type; renaming keeps the local record
            // and the item completes.
            if (e is NetworkTaskException nte && nte.Error == NetworkTaskException.ErrorType.EmployeeIdNotFoundKeepLocal)
            {
                Rename();
                return new BasicQueueTaskResponse { Response = BasicQueueResponse.TaskSuccessfulButAlreadyExists } ;
            }
            
            // Update maps a missing server record to this error type, so the local contact is
            // deleted and the item is finished.
            if (e is NetworkTaskException nte2 && nte2.Error == NetworkTaskException.ErrorType.IdNotFoundServer)
            {
                DeleteContact();
                return new BasicQueueTaskResponse { Response = BasicQueueResponse.TaskSuccessfulButDoesNotExist };
            }

            return base.HandleItemSpecificErrorsIfNeeded(e);
        }

        protected void Rename()
        {
            var newIdentifier = _xm8ContactTableOps.RenameContact(Identifier, _payload.DocType);
            // The new identifier is handed to KeepIdentifierSynced, so this item's Identifier
            // follows the renamed contact.
            KeepIdentifierSynced(newIdentifier);
        }

        protected void DeleteContact()
        {
            _xm8ContactTableOps.DeleteContact(Identifier, _payload.DocType);
        }
    }

    public class ContactQueueItemData
    {
        /// <summary>
        /// Read back by the factory's JSON overload; the enum is stored as whatever Newtonsoft.Json
        /// emits for it.
        /// </summary>
        [JsonProperty]
        public ContactBaseTypeEnum DocType { get; set; }
    }
}
