/*
 * Queue item that creates a user profile data record on the server from its local copy, turning
 * error responses into exceptions that the base class maps to queue results.
 */
using System;
using System.Threading.Tasks;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;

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
            // A GUID identifier becomes an empty code, so a locally generated GUID is never sent
            // to the server as the record's code.
            var identifier = GetCorrectIdentifier(); // only use the identifier if it is not a GUID
            var request = GetUserProfileDataRequest(identifier, _payload.Type);

            var response = await NetworkApi.Resolve<IUserProfileDataApi>().Execute(api => api.Create(request, InstanceId));

            if (response != null)  // Unfortunately we cannot catch an exception when this error occurs
            {
                // DuplicateExists is checked before the general message test. A duplicate becomes
                // a Conflict, which the base handler completes, while any other non-blank message
                // becomes Other.
                if (response.ErrorCode == ErrorCode.DuplicateExists)
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.Conflict, response.ErrorMessage);
                }
                if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.Other, response.ErrorMessage);
                }
            }

            // A null response also reaches here and completes the item.
            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Complete };
        }
    }
}
