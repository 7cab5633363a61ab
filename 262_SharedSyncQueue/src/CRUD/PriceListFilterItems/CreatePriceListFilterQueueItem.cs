/*
 * Sends a locally created price list filter to the server through IPriceListFilterApi and maps the
 * reply to a queue result.
 */
using Newtonsoft.Json;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.PriceListFilterItems
{
    public class CreatePriceListFilterQueueItem : BasePriceListFilterQueueItem
    {
        public CreatePriceListFilterQueueItem(string id, IXm8PriceListFilterOperations xm8PriceListFilterOperations, PriceListFilterQueueItemData data = null)
            : base(id, xm8PriceListFilterOperations, data)
        {
        }

        public override CRUDQueueOperation Op => CRUDQueueOperation.CREATE;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var api = NetworkApi.Resolve<IPriceListFilterApi>();
            PriceListFilterRequest request = GetPriceListFilterRequest(Identifier);
            // The local filter is gone before the upload runs. Throwing CRUDDELETED makes the base
            // handler delete it locally and return DELETED instead of sending anything.
            if (request == null)
                throw new NetworkTaskException(NetworkTaskException.ErrorType.CRUDDELETED, "Price list filter no longer exists locally.");

            BaseResponse response = await api.Execute(action: api => api.Create(request, InstanceId));

            // A null response, or one whose ErrorMessage is blank, counts as success. Error code
            // 1002 is raised as RENAME, which the base handler resolves by renaming the local
            // filter. Any other non-blank message becomes an Unknown error and goes to the generic
            // handling.
            if (response != null)
            {
                if ((int)response.ErrorCode == 1002)
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.RENAME, response.ErrorMessage);
                else if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.Unknown, response.ErrorMessage);
            }

            return new BasicQueueTaskResponse {Response = BasicQueueResponse.SUCCESS};
        }
    }
}
