/*
 * Queue task that deletes a profile list on the server, addressed by the payload's ByInstance
 * flag, list type and profile code plus the item's Identifier.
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
    public class DeleteProfileListQueueItem : BaseProfileListQueueItem
    {
        public DeleteProfileListQueueItem(string id, IXm8ProfileListTableOperations xm8ProfileListTableOps, ProfileListQueueItemData data = null) : base(id, xm8ProfileListTableOps, data)
        {
        }

        public override CRUDQueueOperation Op => CRUDQueueOperation.Delete;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var response = await NetworkApi.Resolve<IProfileListApi>().Execute((axe) => {
                // Every address part except Identifier comes from the payload, so an item restored
                // from JSON deletes the list it was queued for even if the current profile
                // differs.
                return axe.Delete(_payload.ByInstance, _payload.Type, _payload.ProfileCode, Identifier);
            });

            // Only a non-blank error message fails the task, as FromPlatform; error codes are not
            // inspected.
            if (response != null && !string.IsNullOrWhiteSpace(response.ErrorMessage))
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.FromPlatform, response.ErrorMessage);
            }

            return new BasicQueueTaskResponse() { Response = BasicQueueResponse.Success };
        }
    }
}
