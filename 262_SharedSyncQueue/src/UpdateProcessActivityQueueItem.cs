/*
 * Pushes a locally changed process activity to the server: the request is built from the local row
 * for Identifier and sent with the payload's parent process, ByInstance and the item's instance.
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
    public class UpdateProcessActivityQueueItem : BaseProcessActivityQueueItem
    {
        public UpdateProcessActivityQueueItem(string code, IXm8ProcessActivityTableOperations xm8ProcessActivityTableOps, ProcessActivityQueueItemData data = null) 
            : base(code, xm8ProcessActivityTableOps, data) { }

        public override CRUDQueueOperation Op => CRUDQueueOperation.Update;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var request = GetUserProcessActivityRequest(Identifier);
            var response = await NetworkApi.Resolve<IProcessActivityApi>()?.Execute(api => api.Update(ByInstance, _payload.Process, Identifier, request, InstanceId));

            if(response != null)
            {
                // A missing server-side file becomes DataNotFound, kept apart from the generic
                // error type; it is tested first so it is not reported as the generic error when a
                // message is present.
                if(response.ErrorCode == UserErrorCodes.FileNotFound)
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.DataNotFound, response.ErrorMessage);
                }

                // Any other error message fails as ResponseInvalidWithErrorMessage; a null
                // response counts as success.
                if(!string.IsNullOrWhiteSpace(response.ErrorMessage))
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.ResponseInvalidWithErrorMessage, response.ErrorMessage);
                }
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
        }
    }
}
