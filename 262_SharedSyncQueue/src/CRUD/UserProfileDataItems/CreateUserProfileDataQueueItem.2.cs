/*
 * Uploads a new user profile data entry to the server and maps the reply to a queue result,
 * turning a code clash into a rename.
 */
using Newtonsoft.Json;
using Shared.Networking.Api;
using Shared.Networking.DataModel;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using System;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using static Shared.Networking.Errors.NetworkTaskException;

namespace Shared.SyncQueue.CRUD.UserProfileDataItems
{
    public class CreateUserProfileDataQueueItem : BaseUserProfileDataQueueItem
    {
        public CreateUserProfileDataQueueItem(string id, IXm8UserProfileDataOperations xm8UserProfileDataOperations, UserProfileDataQueueItemData data = null)
            : base(id, xm8UserProfileDataOperations, data)
        { }

        public override CRUDQueueOperation Op => CRUDQueueOperation.CREATE;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var api = NetworkApi.Resolve<IUserProfileDataApi>();
            // The code from the base class's GetCorrectIdentifier is used both to read the local
            // entry and to address the request.
            string code = GetCorrectIdentifier();

            // The type used for the fallback lookup is the one stored in the payload.
            UserProfileDataRequest request = GetUserProfileDataRequest(code, _payload.Type);
                      
            BaseResponse response = await api.Execute(action: api => api.Create(InstanceId, request));

            // A null response or a blank message is success. ErrorCode.USERPROFILEDATA_CODE_EXISTS
            // becomes RENAME, so the base handler renames the local entry and returns RENAME. Any
            // other non-blank message is an Unknown error.
            if (response != null)
            {
                if (response.ErrorCode == (int)ErrorCode.USERPROFILEDATA_CODE_EXISTS)
                    throw new NetworkTaskException(ErrorType.RENAME, response.ErrorMessage);
                else if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
                    throw new NetworkTaskException(ErrorType.Unknown, response.ErrorMessage);
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.SUCCESS };
        }
    }
}
