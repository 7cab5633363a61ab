/*
 * Sends a create for a group code built from the locally stored data for the identifier and the
 * payload's profile. Error replies are turned into a NetworkTaskException.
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
    public class CreateGroupCodeQueueItem : BaseGroupCodeQueueItem
    {
        public CreateGroupCodeQueueItem(string id, IXm8GroupCodeOperations xm8GroupCodeOperations, GroupCodeQueueItemData data = null) : base(id, xm8GroupCodeOperations, data) { }

        public override CRUDQueueOperation Op => CRUDQueueOperation.CREATE;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var request = GetGroupCodeRequest(Identifier);

            var response = await NetworkApi
                .Resolve<IGroupCodeApi>()
                .Execute<BaseResponse>(api => api.Create(request, InstanceId));

            // Checked before the generic message so that a duplicate name becomes NoData, which
            // the base handler resolves by renaming the local group code. A null response passes
            // both checks and counts as success.
            if (response?.ErrorCode == Exceptions.ErrorMessage.GROUP_CODE_NAME_EXISTS)
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.NoData, response.ErrorMessage);
            }

            if (!string.IsNullOrWhiteSpace(response?.ErrorMessage))
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.Misc, response.ErrorMessage);
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
        }
    }
}
