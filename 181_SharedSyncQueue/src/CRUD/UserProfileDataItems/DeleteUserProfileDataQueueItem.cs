/*
 * Queue item that deletes a user profile data record on the server, addressing it by instance,
 * user XID, payload profile code, type, identifier and user code.
 */
using System.Threading.Tasks;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.UserProfileDataItems
{
    public class DeleteUserProfileDataQueueItem : BaseUserProfileDataQueueItem
    {
        public DeleteUserProfileDataQueueItem(string id, IXm8UserProfileDataOperations xm8UserProfileDataTableOps,
            UserProfileDataQueueItemData data = null)
            : base(id, xm8UserProfileDataTableOps, data)
        {}

        /// <summary>Gets the type of queue operation.</summary>
        /// <value>The op.</value>
        public override CRUDQueueOperation Op => CRUDQueueOperation.Delete;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            // The delete goes through this single API call, so any failure surfaces through the
            // thrown exception and the base error handling.
            var dataApi = NetworkApi.Resolve<IUserProfileDataApi>();
            // Empty when the identifier is a GUID, as in the create item.
            var code = GetCorrectIdentifier();

            //Don't want to have a backup API call here, instead we want to fail and call the failure method
            var response =
                await dataApi.Execute(api => api.Delete(InstanceId, UserXid, _payload.ProfileCode, _payload.Type, code, UserCode));
            // A null response or a blank error message counts as success. Any other message throws
            // an Other error for the base error handling.
            if (response != null && !string.IsNullOrWhiteSpace(response.ErrorMessage))
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.Other, response.ErrorMessage);
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Complete };
        }
    }
}
