/*
 * Sends locally created profile data to the server, using the request the profile-data table
 * operations build for Identifier and posting it to the item's instance.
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
    public class CreateProfileDataQueueItem : BaseProfileDataQueueItem
    {
        public CreateProfileDataQueueItem(string id, IXm8ProfileDataTableOperations xm8ProfileDataTableOps, ProfileDataQueueItemData data = null)
            : base(id, xm8ProfileDataTableOps, data) { }

        public override CRUDQueueOperation Op => CRUDQueueOperation.Create;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var request = _xm8ProfileDataTableOps.GetProfileDataRequest(Identifier);
            var response = await NetworkApi.Resolve<IProfileDataApi>()?.Execute(api => api.Create(request, InstanceId));

            if(response != null)
            {
                // Tested first so a name clash surfaces as NameInUse, letting
                // BaseProfileDataQueueItem rename the local data and return Renamed rather than
                // fail.
                if(response.ErrorCode == UserErrorCodes.FileNameInUse)
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.NameInUse, response.ErrorMessage);
                }

                // Other error messages become ResponseInvalidWithErrorMessage, which is rethrown;
                // a null response is treated as success.
                if(!string.IsNullOrWhiteSpace(response.ErrorMessage))
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.ResponseInvalidWithErrorMessage, response.ErrorMessage);
                }
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
        }
    }
}
