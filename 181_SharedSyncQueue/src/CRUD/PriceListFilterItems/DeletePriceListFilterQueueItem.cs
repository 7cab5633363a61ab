/*
 * Queue task that deletes a price-list filter on the server by its Identifier and fails with
 * FromPlatform when the response carries a message.
 */
using System.Threading.Tasks;
using Shared.Networking.Api;
using Shared.Networking.DataModel;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.PriceListFilterItems
{
    public class DeletePriceListFilterQueueItem : BasePriceListFilterQueueItem
    {
        public DeletePriceListFilterQueueItem(string id, IXm8PriceListFilterOperations xm8PriceListFilterOperations, PriceListFilterQueueItemData data = null) : base(id, xm8PriceListFilterOperations, data)
        {
        }

        public override CRUDQueueOperation Op => CRUDQueueOperation.Delete;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var response = await NetworkApi.Resolve<IPriceListFilterApi>().Execute((axe) => {
                // ByInstance comes from the payload, so an item restored from JSON deletes with
                // the flag it had when queued rather than the current state.
                return axe.Delete(_payload.ByInstance, Identifier);
            });

            // No error code is mapped here, so the rename path of the base handler is not reached
            // from this response; only a non-blank message fails the task.
            if (response != null && !string.IsNullOrWhiteSpace(response.ErrorMessage))
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.FromPlatform, response.ErrorMessage);
            }

            return new BasicQueueTaskResponse() { Response = BasicQueueResponse.Success };
        }
    }
}
