/*
 * Asks the server to delete a price list filter, addressed by the item's Identifier and the
 * payload's ByInstance flag. It reports SUCCESS unless the reply carries an error message.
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
    public class DeletePriceListFilterQueueItem : BasePriceListFilterQueueItem
    {
        public DeletePriceListFilterQueueItem(string id, IXm8PriceListFilterOperations xm8PriceListFilterOperations, PriceListFilterQueueItemData data = null)
            : base(id, xm8PriceListFilterOperations, data)
        {
        }

        public override CRUDQueueOperation Op => CRUDQueueOperation.DELETE;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var api = NetworkApi.Resolve<IPriceListFilterApi>();
            // ByInstance is the value held in the payload, which was fixed when the item was
            // constructed. Nothing is read from the local store, so the call does not depend on
            // the filter still existing locally.
            BaseResponse response = await api.Execute(action: api => api.Delete(_payload.ByInstance, Identifier));

            // Any non-blank message becomes an Unknown error, whatever its code. Unlike Create, no
            // code is mapped to RENAME or CRUDDELETED here.
            if (response != null && !string.IsNullOrWhiteSpace(response.ErrorMessage))
                throw new NetworkTaskException(NetworkTaskException.ErrorType.Unknown, response.ErrorMessage);

            return new BasicQueueTaskResponse {Response = BasicQueueResponse.SUCCESS};
        }
    }
}
