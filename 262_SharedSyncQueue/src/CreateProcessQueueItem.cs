/*
 * Sends a locally created process to the server, building the request from the local process row
 * named by Identifier.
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
    public class CreateProcessQueueItem : BaseProcessQueueItem
    {
        public CreateProcessQueueItem(string id, IXm8ProcessTableOperations xm8ProcessTableOps) 
            : base(id, xm8ProcessTableOps) {}

        public override CRUDQueueOperation Op => CRUDQueueOperation.Create;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var request = GetUserSpecificProcessRequest(Identifier);
            var response = await NetworkApi.Resolve<IProcessApi>()?.Execute(api => api.Create(request, InstanceId));

            if(response != null)
            {
                // Checked before the generic message test so a name clash becomes NameInUse, which
                // BaseProcessQueueItem resolves by renaming and returning Renamed instead of
                // failing.
                if(response.ErrorCode == UserErrorCodes.FileNameInUse)
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.NameInUse, response.ErrorMessage);
                }

				// Any other error message becomes a generic NetworkTaskException that the base
				// handler rethrows; a null response counts as success.
				if(!string.IsNullOrWhiteSpace(response.ErrorMessage))
				{
					throw new NetworkTaskException(NetworkTaskException.ErrorType.ResponseInvalidWithErrorMessage, response.ErrorMessage);
				}
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
        }
    }
}
