/*
 * Asks the server to delete the process named by Identifier in the item's instance, with
 * ByInstance always false here.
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
    public class DeleteProcessQueueItem : BaseProcessQueueItem
    {
        public DeleteProcessQueueItem(string id, IXm8ProcessTableOperations xm8ProcessTableOps)
            : base(id, xm8ProcessTableOps) {}

        public override CRUDQueueOperation Op => CRUDQueueOperation.Delete;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var response = await NetworkApi.Resolve<IProcessApi>()?.Execute(api => api.Delete(Identifier, ByInstance, InstanceId));
            
            // No error code is mapped here, so any non-blank error message becomes a generic
            // failure that the base handler rethrows; a null response counts as success.
            if(response != null && !string.IsNullOrWhiteSpace(response.ErrorMessage))
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.ResponseInvalidWithErrorMessage, response.ErrorMessage);
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
        }
    }

}
