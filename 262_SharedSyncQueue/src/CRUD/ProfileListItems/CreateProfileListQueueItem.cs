/*
 * Uploads a newly created user profile list, read from the local table, to the server and turns
 * the reply into a queue result.
 */
using Newtonsoft.Json;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;
using static Shared.Networking.Errors.NetworkTaskException;

namespace Shared.SyncQueue.CRUD.ProfileListItems
{
    public class CreateProfileListQueueItem : BaseProfileListQueueItem
    {
        public CreateProfileListQueueItem(string id, IXm8ProfileListTableOperations xm8ProfileListTableOps, ProfileListQueueItemData data = null)
            : base(id, xm8ProfileListTableOps, data)
        {
        }

        public override CRUDQueueOperation Op => CRUDQueueOperation.CREATE;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var api = NetworkApi.Resolve<IProfileListApi>();
            // The body is read from the local table by Identifier right before sending, so it
            // holds the list's current stored values.
            ProfileListRequest request = GetUserProfileListRequest(Identifier);

            BaseResponse response = await api.Execute(action: api => api.Create(request, InstanceId));

            // No response, or a blank message, means success. Code 1002 becomes RENAME, so the
            // base handler renames the local list and returns RENAME. Any other non-blank message
            // becomes Unknown.
            if (response != null)
            {
                if ((int)response.ErrorCode == 1002)
                    throw new NetworkTaskException(ErrorType.RENAME, response.ErrorMessage);
                else if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
                    throw new NetworkTaskException(ErrorType.Unknown, response.ErrorMessage);
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.SUCCESS };
        }
    }
}
