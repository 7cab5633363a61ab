/*
 * Asks the server to delete a group code, passing 0, the user Xid cast to int, the payload's
 * profile code, the identifier and the instance id. A non-blank error message becomes a Misc
 * NetworkTaskException.
 */
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using System;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.GroupCodeItems
{
    public class DeleteGroupCodeQueueItem : BaseGroupCodeQueueItem
    {
        public DeleteGroupCodeQueueItem(string id, IXm8GroupCodeOperations xm8GroupCodeOperations, GroupCodeQueueItemData data = null) 
            : base(id, xm8GroupCodeOperations, data) { }

        public override CRUDQueueOperation Op => CRUDQueueOperation.DELETE;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            BaseResponse response = await NetworkApi
                            .Resolve<IGroupCodeApi>()
                            .Execute(api => api.Delete(0, (int)UserXid, _payload.ProfileCode, Identifier, InstanceId));

            // The null-conditional makes a null response count as success. No error code is mapped
            // here, so failures never take the base class's local-delete branch.
            if (!string.IsNullOrWhiteSpace(response?.ErrorMessage))
                throw new NetworkTaskException(NetworkTaskException.ErrorType.Misc, response.ErrorMessage);

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
        }
    }
}
