/*
 * Pushes the locally stored group code to the server as an update, converting error replies into a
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
    public class UpdateGroupCodeQueueItem : BaseGroupCodeQueueItem
    {
        public UpdateGroupCodeQueueItem(string id, IXm8GroupCodeOperations xm8GroupCodeTableOps, GroupCodeQueueItemData data = null) : base(id, xm8GroupCodeTableOps, data) { }

        public override CRUDQueueOperation Op => CRUDQueueOperation.UPDATE;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var request = GetGroupCodeRequest(Identifier);

            // The profile and code in the call come from the request, which read them from the
            // stored doc data, not from _payload or Identifier. The first argument is 0, the same
            // as the request's InstanceId.
            var response = await NetworkApi
                            .Resolve<IGroupCodeApi>()
                            .Execute(api => api.Update(0, (int)UserXid, request.Profile, request.Code, request, InstanceId));

            // Checked first so that a missing server item becomes ItemNotFound, which the base
            // handler answers by deleting the local group code. A null response counts as success.
            if (response?.ErrorCode == Exceptions.ErrorMessage.ITEM_NOT_FOUND)
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.ItemNotFound, response.ErrorMessage);
            }

            if (!string.IsNullOrWhiteSpace(response?.ErrorMessage))
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.Misc, response.ErrorMessage);
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
        }
    }
}
