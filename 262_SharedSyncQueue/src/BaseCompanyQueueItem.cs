/*
 * Holds what the company create, delete and update queue items share. The constructor copies the
 * user and instance identity from the table-operations object and fixes the payload's document
 * type. Subclasses send the request and turn server failures into NetworkTaskException. The
 * override here catches two of those error types, brings the local table in line, and reports a
 * success variant instead of a failure.
 */
using System;
using Newtonsoft.Json;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;

namespace Shared.SyncQueue
{
    public abstract class BaseCompanyQueueItem : BaseCRUDQueueItem, ICRUDQueueTaskPayload
    {
        /// <summary>
        /// Local company table operations; also the source of the identity fields and the default
        /// document type read in the constructor.
        /// </summary>
        protected IXm8CompanyTableOperations _xm8CompanyTableOps;

        protected CompanyQueueItemData _payload;

        public override CRUDQueueTaskType Type => CRUDQueueTaskType.Company;

        public object Payload => _payload;

        protected bool ByInstance => false;

        protected BaseCompanyQueueItem(string id, IXm8CompanyTableOperations xm8CompanyTableOps, CompanyQueueItemData data = null) : base(id)
        {
            _xm8CompanyTableOps = xm8CompanyTableOps;
            UserXid = xm8CompanyTableOps.Xid;
            InstanceId = xm8CompanyTableOps.InstanceId;
            UserCode = xm8CompanyTableOps.UserCode;

            // An empty DocType counts as missing. For example, a payload deserialized from {} has
            // a null DocType, so the type is taken from the operations object.
            if (data == null || string.IsNullOrEmpty(data.DocType) )
            {
                _payload = new CompanyQueueItemData { DocType = xm8CompanyTableOps.DocType };
            }
            else
            {
                _payload = data;
            }
        }

        protected override BasicQueueTaskResponse HandleItemSpecificErrorsIfNeeded(Exception e)
        {
            // Create maps a duplicate reply to this error type; the local record is renamed and
            // kept, and the item still completes.
            if (e is NetworkTaskException nte && nte.Error == NetworkTaskException.ErrorType.EmployeeIdNotFoundKeepLocal)
            {
                Rename();
                return new BasicQueueTaskResponse { Response = BasicQueueResponse.TaskSuccessfulButAlreadyExists } ;
            }
            
            // Update maps a missing server record to this error type, so the local copy is deleted
            // and the item counts as done.
            if (e is NetworkTaskException nte2 && nte2.Error == NetworkTaskException.ErrorType.IdNotFoundServer)
            {
                DeleteCompany();
                return new BasicQueueTaskResponse { Response = BasicQueueResponse.TaskSuccessfulButDoesNotExist };
            }

            return base.HandleItemSpecificErrorsIfNeeded(e);
        }

        protected void Rename()
        {
            // The new identifier is handed to KeepIdentifierSynced, so this item's Identifier
            // follows the renamed record.
            var newIdentifier = _xm8CompanyTableOps.RenameCompany(Identifier, _payload.DocType);
            KeepIdentifierSynced(newIdentifier);
        }

        protected void DeleteCompany()
        {
            _xm8CompanyTableOps.DeleteCompany(Identifier, _payload.DocType);
        }
    }

    public class CompanyQueueItemData
    {
        /// <summary>
        /// Read back by the factory's JSON overload.
        /// </summary>
        [JsonProperty]
        public string DocType { get; set; }
    }
}
