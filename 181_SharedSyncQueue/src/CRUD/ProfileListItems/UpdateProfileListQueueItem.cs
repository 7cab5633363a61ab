/*
 * Queue task that updates a profile list on the server. It sends a request read from local
 * user-instance data and addresses the list by the payload's ByInstance, type and profile code
 * plus the item's Identifier.
 */
using System.Threading.Tasks;
using Shared.Networking.Api;
using Shared.Networking.DataModel;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.ProfileListItems
{
    public class UpdateProfileListQueueItem : BaseProfileListQueueItem
    {
        public UpdateProfileListQueueItem(string id, IXm8ProfileListTableOperations xm8ProfileListTableOps, ProfileListQueueItemData data = null) : base(id, xm8ProfileListTableOps, data)
        {
        }

        public override CRUDQueueOperation Op => CRUDQueueOperation.Update;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            // The local list is read before the call, so it must exist under the current
            // Identifier when the task runs.
            var request = GetUserProfileListRequest(Identifier);

            var response = await NetworkApi.Resolve<IProfileListApi>().Execute((axe) => {
                // Identifier is passed as the code of the list to update, and InstanceId goes last
                // alongside the request.
                return axe.Update(_payload.ByInstance, _payload.Type, Identifier, _payload.ProfileCode, request, InstanceId);
            });

            if (response != null)
            {
                // Error code 1004 becomes NoPerms, which the base class handles by deleting the
                // local list and reporting Deleted.
                if ((int)response.ErrorCode == 1004)
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.NoPerms, response.ErrorMessage);
                }

                // Any other non-blank message fails as FromPlatform. A null response or a blank
                // message counts as success.
                if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.FromPlatform, response.ErrorMessage);
                }
            }

            return new BasicQueueTaskResponse() { Response = BasicQueueResponse.Success };
        }
    }
}
