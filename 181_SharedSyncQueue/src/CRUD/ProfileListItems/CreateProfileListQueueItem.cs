/*
 * Queue task that creates a profile list on the server from the local list matching its Identifier
 * in the user instance. It turns error code 1002 into Unauthorized and any other non-blank message
 * into FromPlatform.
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
    public class CreateProfileListQueueItem : BaseProfileListQueueItem
    {
        public CreateProfileListQueueItem(string id, IXm8ProfileListTableOperations xm8ProfileListTableOps, ProfileListQueueItemData data = null) : base(id, xm8ProfileListTableOps, data)
        {
        }

        public override CRUDQueueOperation Op => CRUDQueueOperation.Create;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            // Request data is read before the call, from the user instance, while the call itself
            // is addressed with InstanceId.
            var request = GetUserProfileListRequest(Identifier);

            var response = await NetworkApi.Resolve<IProfileListApi>().Execute((axe) => {
                return axe.Create(request, InstanceId);
            });

            if (response != null)
            {
                // Unauthorized is handled by the base class, which renames the local list and
                // returns BeenRenamed.
                if ((int)response.ErrorCode == 1002)
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.Unauthorized, response.ErrorMessage);
                }

                // Checked after 1002. A null response or a blank message falls through to Success.
                if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.FromPlatform, response.ErrorMessage);
                }
            }


            return new BasicQueueTaskResponse() { Response = BasicQueueResponse.Success };
        }
    }
}
