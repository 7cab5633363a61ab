/*
 * Sends changes to an existing user profile list to the server. The payload's keys address the
 * server copy and the current local record forms the body.
 */
using Newtonsoft.Json;
using Shared.Networking.Api;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Shared.Networking.Errors;
using Xm8Operations;
using System;
using System.Threading.Tasks;
using static Shared.Networking.Errors.NetworkTaskException;

namespace Shared.SyncQueue.CRUD.ProfileListItems
{
    public class UpdateProfileListQueueItem : BaseProfileListQueueItem
    {
        public UpdateProfileListQueueItem(string id, IXm8ProfileListTableOperations xm8ProfileListTableOps, ProfileListQueueItemData data = null)
            : base(id, xm8ProfileListTableOps, data)
        {
        }

        public override CRUDQueueOperation Op => CRUDQueueOperation.UPDATE;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var api = NetworkApi.Resolve<IProfileListApi>();
            ProfileListRequest request = GetUserProfileListRequest(Identifier);

            // ByInstance, list type and profile code come from the payload and locate the server
            // copy. The request carries the fresh local values, and Identifier is the list code.
            BaseResponse response = await api.Execute(action: api => api.Update(_payload.ByInstance, _payload.Type, Identifier, _payload.ProfileCode, request, InstanceId));

            // Code 1004 becomes CRUDDELETED, which the base handler answers by deleting the local
            // list and returning DELETED. Any other non-blank message is an Unknown error, and a
            // null response or a blank message is success.
            if (response != null)
            {
                if ((int)response.ErrorCode == 1004)
                    throw new NetworkTaskException(ErrorType.CRUDDELETED, response.ErrorMessage);
                else if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
                    throw new NetworkTaskException(ErrorType.Unknown, response.ErrorMessage);
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.SUCCESS };
        }
    }
}
