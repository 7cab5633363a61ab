/*
 * Queue task that updates user profile data on the server. It resolves the code to use, builds a
 * request for that code and the payload's type, and sends it addressed by instance, user Xid,
 * profile code and type. Error code 1004 is raised as NoPerms and any other non-blank message as
 * FromPlatform.
 */
using System.Threading.Tasks;
using Shared.Networking.Api;
using Shared.Networking.DataModel;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.UserProfileDataItems
{
    public class UpdateUserProfileDataQueueItem : BaseUserProfileDataQueueItem
    {
        public UpdateUserProfileDataQueueItem(string id, IXm8UserProfileDataOperations xm8UserProfileDataOperations, UserProfileDataQueueItemData data = null) : base(id, xm8UserProfileDataOperations, data)
        {
        }

        public override CRUDQueueOperation Op => CRUDQueueOperation.Update;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var api = NetworkApi.Resolve<IUserProfileDataApi>();

            // The same resolved code is used both to build the request and as the address in the
            // update call.
            var code = GetCorrectIdentifier();

            var request = GetUserProfileDataRequest(code, _payload.Type);

            var response = await api.Execute((axe) => {
                // The data type and user code in the address come from the built request, not from
                // the payload. InstanceId is passed twice: first as part of the address and last
                // beside the request.
                return axe.Update(InstanceId, UserXid, _payload.ProfileCode, request.Type, code, request.UserCode, request, InstanceId);
            });

            if (response != null)
            {
                // 1004 is the only code mapped here; the NoPerms exception is then left to the
                // item's error handling.
                if ((int)response.ErrorCode == 1004)
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.NoPerms, response.ErrorMessage);
                }

                // A null response or a blank message falls through to Success.
                if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.FromPlatform, response.ErrorMessage);
                }
            }

            return new BasicQueueTaskResponse() { Response = BasicQueueResponse.Success };
        }
    }
}
