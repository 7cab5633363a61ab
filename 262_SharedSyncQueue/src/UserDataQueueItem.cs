/*
 * Delete and update tasks for user data records, both built on BaseUserDataQueueItem, which
 * supplies the identifier, user fields, instance and _payload. Each task sends one request through
 * the user data API, typed by the payload's UserDataType. An error in the response becomes a
 * thrown NetworkTaskException. A null response counts as success.
 */
using System;
using System.Threading.Tasks;

using Core.Interface.ITables;

using Newtonsoft.Json;

using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Shared.Xm8Operations;

using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using Xm8Operations.UserDataTables;

namespace Shared.SyncQueue
{
    public class DeleteUserDataQueueItem : BaseUserDataQueueItem
    {
        public DeleteUserDataQueueItem(
            string id,
            IXm8UserDataTableOperations xm8UserDataTableOps,
            UserDataQueueItemData data = null) : base(id, xm8UserDataTableOps, data)
        {
            
        }

        public override CRUDQueueOperation Op => CRUDQueueOperation.Delete;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            // The first argument is 0 here. Any non-blank ErrorMessage in the response becomes a
            // Server-type exception.
            var resp = await NetworkApi.Resolve<IUserDataApi>()
                .Execute(api => api.Delete(0, UserXid, Identifier, _payload.Type.ToString(), UserCode, InstanceId));

            if (resp != null && !string.IsNullOrWhiteSpace(resp.ErrorMessage))
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.Server, resp.ErrorMessage);
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
        }
    }
    public class UpdateUserDataQueueItem : BaseUserDataQueueItem
    {
        public UpdateUserDataQueueItem(
            string code,
            IXm8UserDataTableOperations xm8UserDataTableOps,
            UserDataQueueItemData data = null) : base(code, xm8UserDataTableOps, data)
        {
            
        }

        public override CRUDQueueOperation Op => CRUDQueueOperation.Update;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            // Builds the request body for this record through the base class helper, keyed by
            // Identifier.
            var request = GetUserSpecificUserDataRequest(Identifier);

            var userDataResponse = await NetworkApi.Resolve<IUserDataApi>()
                .Execute(api => api.Update(0, UserXid, Identifier, _payload.Type.ToString(), UserCode, request,
                    InstanceId));

            if (userDataResponse != null)
            {
                // REQUEST_DATA_TOO_OLD is checked first and raised as PreconditionFailed, which
                // separates it from other errors that also carry an ErrorMessage.
                if (userDataResponse.ErrorCode == ErrorCode.REQUEST_DATA_TOO_OLD)
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.PreconditionFailed, userDataResponse.ErrorMessage);
                }
                
                if (!string.IsNullOrWhiteSpace(userDataResponse.ErrorMessage))
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.Server, userDataResponse.ErrorMessage);
                }
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
        }
    }
}
