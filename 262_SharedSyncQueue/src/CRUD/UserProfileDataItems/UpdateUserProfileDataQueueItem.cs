/*
 * Sends the current local state of an existing user profile data entry to the server and maps the
 * reply to a queue result.
 */
using Newtonsoft.Json;
using Shared.Networking.Api;
using Shared.Networking.DataModel;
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
    public class UpdateUserProfileDataQueueItem : BaseUserProfileDataQueueItem
    {
        public UpdateUserProfileDataQueueItem(string id, IXm8UserProfileDataOperations xm8UserProfileDataOperations, UserProfileDataQueueItemData data = null)
            : base(id, xm8UserProfileDataOperations, data)
        { }

        public override CRUDQueueOperation Op => CRUDQueueOperation.UPDATE;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var api = NetworkApi.Resolve<IUserProfileDataApi>();
            string code = GetCorrectIdentifier();
            // The request is read with the same code that addresses the update, so the body and
            // the address stay consistent.
            UserProfileDataRequest request = GetUserProfileDataRequest(code, _payload.Type);

            // The type sent in the address is the one taken from the stored entry through the
            // request, not the payload's, while the profile code still comes from the payload.
            BaseResponse response = await api.Execute(action: api => api.Update(InstanceId, UserXid, _payload.ProfileCode, request.Type, code, request.UserCode, request, InstanceId));
            
            // Code 1004 becomes CRUDDELETED, which the base handler answers by deleting the local
            // entry and returning DELETED. Any other non-blank message is Unknown, and a null
            // response or a blank message is success.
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
