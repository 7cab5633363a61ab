/*
 * Base for queued company-header sync tasks. The constructor copies the user's Xid, instance id
 * and user code onto the base item and sets up the payload. Subclasses build their requests
 * through GetUserCompanyHeaderRequest. HandleItemSpecificErrorsIfNeeded turns two
 * NetworkTaskException kinds into local repairs: NoData renames the header and ItemNotFound
 * deletes it, while any other exception goes to the base handler.
 */
using System;
using Newtonsoft.Json;
using Shared.Logging;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.CompanyHeaderItems
{
    public abstract class BaseCompanyHeaderQueueItem : BaseCRUDQueueItem, ICRUDQueueTaskPayload
    {
        protected CompanyHeaderQueueItemData _payload;
        protected IXm8CompanyHeaderTableOperations _xm8CompanyHeaderTableOps;
        /// <summary>
        /// Always true; the delete and update items pass it as the user flag of their API calls.
        /// </summary>
        protected bool IsUser => true;

        public override CRUDQueueTaskType Type  => CRUDQueueTaskType.CompanyHeader;

        public object Payload => _payload;

        public BaseCompanyHeaderQueueItem(string id, IXm8CompanyHeaderTableOperations xm8CompanyHeaderTableOps, CompanyHeaderQueueItemData data = null)
            : base(id)
        {
            _xm8CompanyHeaderTableOps = xm8CompanyHeaderTableOps;
            UserXid = xm8CompanyHeaderTableOps.Xid;
            InstanceId = xm8CompanyHeaderTableOps.InstanceId;
            UserCode = xm8CompanyHeaderTableOps.UserCode;

            // Supplied data is kept only if it has a profile code. Null data, or data with a null
            // or empty ProfileCode, is replaced by one built from the operations object, so
            // _payload is never null.
            if (data == null || string.IsNullOrEmpty(data.ProfileCode))
                _payload = new CompanyHeaderQueueItemData { ProfileCode = xm8CompanyHeaderTableOps.ProfileCode };
            else
                _payload = data;
        }

        protected override BasicQueueTaskResponse HandleItemSpecificErrorsIfNeeded(Exception e)
        {
            // The as cast gives null for any other exception type, so both checks below fail and
            // the base handler decides.
            var ntException = e as NetworkTaskException;

            if (ntException != null && ntException.Error == NetworkTaskException.ErrorType.NoData)
            {
                // The create item throws NoData when the server reports that the name already
                // exists, and renaming gives the header a new local identifier.
                Rename();
                return new BasicQueueTaskResponse { Response = BasicQueueResponse.IdentifierUpdated };
            }

            if (ntException != null && ntException.Error == NetworkTaskException.ErrorType.ItemNotFound)
            {
                DeleteCompanyHeader();
                return new BasicQueueTaskResponse { Response = BasicQueueResponse.EntityClearedFromQueue };
            }

            return base.HandleItemSpecificErrorsIfNeeded(e);
        }

        protected void Rename()
        {
            string newIdentifier = _xm8CompanyHeaderTableOps.RenameUserCompanyHeader(Identifier);
            KeepIdentifierSynced(newIdentifier);
        }

        protected void DeleteCompanyHeader()
        {
            _xm8CompanyHeaderTableOps.DeleteUserCompanyHeader(Identifier);
        }

        /// <summary>
        /// Name, code and document bytes come from the stored header for this instance and code.
        /// Profile and Xid come from the operations object, not from _payload.
        /// </summary>
        protected CompanyHeaderRequest GetCompanyHeaderRequest(int instance, string code)
        {
            var docData = _xm8CompanyHeaderTableOps.GetCompanyHeaderData(instance, code);

            var request = new CompanyHeaderRequest
            {
                Code = docData.Code,
                DocBytes = docData.DocBytes,
                Instance = instance,
                Name = docData.Name,
                Profile = _xm8CompanyHeaderTableOps.ProfileCode,
                Xid = _xm8CompanyHeaderTableOps.Xid
            };

            return request;
        }

        protected CompanyHeaderRequest GetUserCompanyHeaderRequest(string code)
        {
            // Reads from the operations object's UserInstanceId, not from the item's InstanceId.
            return GetCompanyHeaderRequest(_xm8CompanyHeaderTableOps.UserInstanceId, code);
        }
    }
}
