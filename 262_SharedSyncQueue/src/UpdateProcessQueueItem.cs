/*
 * Pushes a locally changed process to the server, sending the request built from the local row for
 * Identifier to the item's instance.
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
    public class UpdateProcessQueueItem : BaseProcessQueueItem
    {
        public UpdateProcessQueueItem(string code, IXm8ProcessTableOperations xm8ProcessTableOps)
            : base(code, xm8ProcessTableOps) { }
        
        public override CRUDQueueOperation Op => CRUDQueueOperation.Update;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var request = GetUserSpecificProcessRequest(Identifier);
            var response = await NetworkApi.Resolve<IProcessApi>()?.Execute(api => api.Update(Identifier, ByInstance, request, InstanceId));

            if(response != null)
            {
                // Mapped to DataNotFound so BaseProcessQueueItem deletes the local process and
                // returns Deleted instead of failing; it is tested before the message check so a
                // message on the same response does not turn it into a generic error.
                if(response.ErrorCode == UserErrorCodes.FileNotFound)
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.DataNotFound, response.ErrorMessage);
                }

                // Other non-blank messages become a generic failure that is rethrown; a null
                // response is success.
                if(!string.IsNullOrWhiteSpace(response.ErrorMessage))
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.ResponseInvalidWithErrorMessage, response.ErrorMessage);
                }
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
        }
    }
}
