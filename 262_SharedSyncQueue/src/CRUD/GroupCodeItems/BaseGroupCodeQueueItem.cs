/*
 * Base for queued group-code sync tasks. The constructor copies the user's Xid, instance id and
 * user code onto the base item and makes sure there is a payload with a profile code. Subclasses
 * build requests with GetGroupCodeRequest, which reads the locally stored group code.
 * HandleItemSpecificErrorsIfNeeded renames the local group code on NoData and deletes it on
 * ItemNotFound, and passes every other exception to the base handler.
 */
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using System;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.GroupCodeItems
{
    public abstract class BaseGroupCodeQueueItem : BaseCRUDQueueItem, ICRUDQueueTaskPayload
    {
        /// <summary>
        /// Private, so subclasses reach the local store only through Rename, DeleteGroupCode and
        /// GetGroupCodeRequest.
        /// </summary>
        private readonly IXm8GroupCodeOperations _xm8GroupCodeOperations;
        protected GroupCodeQueueItemData _payload;

        public override CRUDQueueTaskType Type => CRUDQueueTaskType.GroupCode;

        public object Payload => _payload;

        protected BaseGroupCodeQueueItem(string id, IXm8GroupCodeOperations xm8GroupCodeOperations, GroupCodeQueueItemData data = null) : base(id)
        {
            _xm8GroupCodeOperations = xm8GroupCodeOperations;
            UserXid = xm8GroupCodeOperations.Xid;
            InstanceId = xm8GroupCodeOperations.InstanceId;
            UserCode = xm8GroupCodeOperations.UserCode;

            // Null data or an empty profile code falls back to the operations object's profile
            // code. This leaves _payload non-null for the subclasses that read
            // _payload.ProfileCode.
            if (data == null || string.IsNullOrEmpty(data.ProfileCode))
                _payload = new GroupCodeQueueItemData { ProfileCode = _xm8GroupCodeOperations.ProfileCode };
            else
                _payload = data;
        }

        protected override BasicQueueTaskResponse HandleItemSpecificErrorsIfNeeded(Exception e)
        {
            var ntException = e as NetworkTaskException;

            // NoData comes from the create item on a duplicate name. The local rename yields a new
            // code, which is handed to KeepIdentifierSynced.
            if (ntException != null && ntException.Error == NetworkTaskException.ErrorType.NoData)
            {
                Rename();
                return new BasicQueueTaskResponse { Response = BasicQueueResponse.IdentifierUpdated };
            }

            if (ntException != null && ntException.Error == NetworkTaskException.ErrorType.ItemNotFound)
            {
                DeleteGroupCode();
                return new BasicQueueTaskResponse { Response = BasicQueueResponse.EntityClearedFromQueue };
            }

            return base.HandleItemSpecificErrorsIfNeeded(e);
        }

        protected void Rename()
        {
            var newCode = _xm8GroupCodeOperations.RenameGroupCode(Identifier);
            KeepIdentifierSynced(newCode);
        }

        protected void DeleteGroupCode()
        {
            _xm8GroupCodeOperations.DeleteGroupCode(Identifier);
        }

        protected GroupCodeRequest GetGroupCodeRequest(string code, string profileCode)
        {
            var docData = _xm8GroupCodeOperations.GetGroupCodeDocData(code, profileCode);

            // InstanceId is always sent as 0, and Profile is taken from the stored doc data rather
            // than from the profileCode argument.
            return new GroupCodeRequest
            {
                Code = docData.Code,
                Type = _xm8GroupCodeOperations.Type,
                InstanceId = 0,
                Xid = _xm8GroupCodeOperations.Xid,
                Profile = docData.Profile
            };
        }

        protected GroupCodeRequest GetGroupCodeRequest(string code)
        {
            return GetGroupCodeRequest(code, _payload.ProfileCode);
        }
    }
}
