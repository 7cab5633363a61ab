/*
 * Base for queued user data items: it holds the table operations, a payload carrying the user data
 * type, and the error handling shared by its subclasses. A duplicate record renames the local
 * entry and requeues, and a missing record deletes it locally. Identifier together with the
 * payload's Type selects the row for every rename and delete, so both must stay consistent with
 * the stored data.
 */
using System;
using Core.Interface.ITables;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;

namespace Shared.SyncQueue
{
   public abstract class BaseUserDataQueueItem : BaseCRUDQueueItem, ICRUDQueueTaskPayload
    {
        public override CRUDQueueTaskType Type => CRUDQueueTaskType.USER_DATA;

        protected UserDataQueueItemData _payload;
        protected IXm8UserDataTableOperations _xm8UserDataTableOps;
        /// <summary>
        /// The payload is exposed as object through ICRUDQueueTaskPayload.
        /// </summary>
        public object Payload { get { return _payload; } }
        protected bool ByInstance { get { return false; } }

        protected BaseUserDataQueueItem(string id, IXm8UserDataTableOperations xm8UserDataTableOps, UserDataQueueItemData data = null)
            : base(id)
        {
            _xm8UserDataTableOps = xm8UserDataTableOps;
            UserXid = xm8UserDataTableOps.Xid;
            InstanceId = xm8UserDataTableOps.InstanceId;
            UserCode = xm8UserDataTableOps.UserCode;

            // A null payload, or one whose Type is UNDEFINED, is replaced with one taking its Type
            // from the table operations, so Rename and DeleteUserData then use that type.
            if (data == null || data.Type == UserDataType.UNDEFINED)
                _payload = new UserDataQueueItemData { Type = xm8UserDataTableOps.Type };
            else
                _payload = data;
        }

        protected override BasicQueueTaskResponse HandleItemSpecificErrorsIfNeeded(Exception e)
        {
            if (e is NetworkTaskException networkTaskException && networkTaskException.Error == NetworkTaskException.ErrorType.DUPLICATE_RECORD)
            {
                Rename();

                return new BasicQueueTaskResponse { Response = BasicQueueResponse.REQUEUE };
            }

            if (e is NetworkTaskException networkException && networkException.Error == NetworkTaskException.ErrorType.MISSING_RECORD)
            {
                DeleteUserData();

                return new BasicQueueTaskResponse { Response = BasicQueueResponse.DELETED };
            }

            return base.HandleItemSpecificErrorsIfNeeded(e);
        }

        public UserDataRequest GetUserDataRequest(int instance, string code)
        {
            // The row is looked up by code alone through the user-specific query; InstanceId and
            // Xid in the request come from that row.
            var datum = _xm8UserDataTableOps.GetUserSpecificUserData(code);

            return new UserDataRequest
            {
                Description = datum.Desc,
                Type = datum.Type.ToString(),
                Code = datum.Code,
                UserCode = datum.UserCode,
                Bytes = datum.DocBytes,
                InstanceId = datum.Instance,
                Xid = datum.Xid,
            };
        }

        public UserDataRequest GetUserSpecificUserDataRequest(string code) => GetUserDataRequest(_xm8UserDataTableOps.UserInstanceId, code);

        protected void Rename()
        {
            // Unlike the sketch template base, Identifier is not reassigned here; the new key goes
            // only to KeepIdentifierSynced.
            var newKey = _xm8UserDataTableOps.RenameUserData(Identifier, _payload.Type);
            
            KeepIdentifierSynced(newKey);
        }
      

        protected void DeleteUserData()
        {
            _xm8UserDataTableOps.DeleteUserData(Identifier, _payload.Type);
        }
    }
}
