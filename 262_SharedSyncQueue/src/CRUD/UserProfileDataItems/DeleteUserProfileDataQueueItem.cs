/*
 * Removes a user profile data entry on the server. The entry is keyed by instance, user Xid, the
 * payload's profile code and type, the entry code and the user code.
 */
using Newtonsoft.Json;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using static Shared.Networking.Errors.NetworkTaskException;

namespace Shared.SyncQueue.CRUD.UserProfileDataItems
{
    public class DeleteUserProfileDataQueueItem : BaseUserProfileDataQueueItem
    {
        public DeleteUserProfileDataQueueItem(string id, IXm8UserProfileDataOperations xm8UserProfileDataTableOps, UserProfileDataQueueItemData data = null)
            : base(id, xm8UserProfileDataTableOps, data)
        { }

        public override CRUDQueueOperation Op => CRUDQueueOperation.DELETE;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var api = NetworkApi.Resolve<IUserProfileDataApi>();
            string code = GetCorrectIdentifier();

            // Nothing is read from the local store, so the delete can be sent even after the local
            // entry is gone.
            BaseResponse response = await api.Execute(action: api => api.Delete(InstanceId, UserXid, _payload.ProfileCode, _payload.Type, code, UserCode));

            // Any non-blank message becomes Unknown, and no code is mapped to a rename or a local
            // delete.
            if (response != null && !string.IsNullOrWhiteSpace(response.ErrorMessage))
                throw new NetworkTaskException(ErrorType.Unknown, response.ErrorMessage);

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.SUCCESS };
        }
    }
}
