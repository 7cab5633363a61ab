/*
 * Sends one new user profile data record to the server as a queued Create task. InternalProcess
 * builds the request from the locally stored record and posts it through
 * IUserProfileDataApi.Create. A reported conflict, or any non-blank error message, becomes a
 * NetworkTaskException; otherwise the task reports success.
 */
using Core.Data;
using Shared.Networking.Api;
using Shared.Networking.DataModel;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using System;
using System.Threading.Tasks;

namespace Shared.SyncQueue.CRUD.UserProfileDataItems
{
    public class CreateUserProfileDataQueueItem : BaseUserProfileDataQueueItem
    {
        public CreateUserProfileDataQueueItem(string id, IXm8UserProfileDataOperations xm8UserProfileDataOperations, UserProfileDataQueueItemData data = null)
            : base(id, xm8UserProfileDataOperations, data)
        {
        }

        public override CRUDQueueOperation Op => CRUDQueueOperation.Create;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            // GetCorrectIdentifier returns an empty code when Identifier parses as a Guid, which
            // is the case when the base constructor generated one for an empty id; any other id is
            // used as the code.
            var userProfileDataRequest = GetUserProfileDataRequest(GetCorrectIdentifier(), _payload.Type);

            var createResponse = await NetworkApi.Resolve<IUserProfileDataApi>().Execute(api => api.Create(userProfileDataRequest, InstanceId));
            // A null response counts as success.
            if (createResponse != null)
            {
                // A conflict is thrown as its own Conflict type, which
                // HandleItemSpecificErrorsIfNeeded logs and reports as Success. Any other
                // non-blank message is thrown as Unknown.
                if (createResponse.ErrorCode == ErrorCode.Conflict)
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.Conflict, createResponse.ErrorMessage);
                }
                else if (!string.IsNullOrWhiteSpace(createResponse.ErrorMessage))
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.Unknown, createResponse.ErrorMessage);
                }
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
        }
    }
}
