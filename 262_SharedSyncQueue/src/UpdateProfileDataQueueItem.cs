/*
 * Pushes changed profile data to the server. The request comes from the profile-data table
 * operations for Identifier, and the call names the entry by user id, the payload's profile and
 * type, and Identifier within the item's instance.
 */
using System;
using System.Threading.Tasks;
using Shared.Networking.Api;
using Ixrerio.Data.NetworkingModels;
using Shared.SyncQueue.Interfaces.CRUD;
using System.Net.Http;
using Newtonsoft.Json;
using Shared.IoC;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.Data;
using Xm8Operations;

namespace Shared.SyncQueue
{
    public class UpdateProfileDataQueueItem : BaseProfileDataQueueItem
    {
        public UpdateProfileDataQueueItem(string code, IXm8ProfileDataTableOperations xm8ProfileDataTableOps, ProfileDataQueueItemData data = null)
            : base(code, xm8ProfileDataTableOps, data) { }

        public override CRUDQueueOperation Op => CRUDQueueOperation.Update;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var request = _xm8ProfileDataTableOps.GetProfileDataRequest(Identifier);
            // Uses the same payload fields as DeleteProfileDataQueueItem, normalized the same way
            // by the factory and base constructor, so update and delete items built from equal
            // data address the same entry.
            var response = await NetworkApi.Resolve<IProfileDataApi>()?.Execute(api => api.Update(0, 
                                                                                                  UserXid, 
                                                                                                  _payload.Profile, 
                                                                                                  _payload.Type, 
                                                                                                  Identifier, 
                                                                                                  request, 
                                                                                                  InstanceId));

            if (response != null)
            {
                // A missing entry becomes DataNotFound, which BaseProfileDataQueueItem answers by
                // deleting the local profile data and returning Deleted; it is tested before the
                // message check so a message cannot turn it into a generic error.
                if (response.ErrorCode == UserErrorCodes.FileNotFound)
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.DataNotFound, response.ErrorMessage);
                }

                // Remaining error messages fail the item and are rethrown; a null response counts
                // as success.
                if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.ResponseInvalidWithErrorMessage, response.ErrorMessage);
                }
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
        }
    }
}
