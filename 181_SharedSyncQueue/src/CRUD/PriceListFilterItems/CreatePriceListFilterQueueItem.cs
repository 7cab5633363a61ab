/*
 * Queue task that sends a locally stored price-list filter to the server as a create, reading the
 * request from local data keyed by its Identifier and mapping server errors onto
 * NetworkTaskException kinds.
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
    public class CreatePriceListFilterQueueItem : BasePriceListFilterQueueItem
    {
        public CreatePriceListFilterQueueItem(string id, IXm8PriceListFilterOperations xm8PriceListFilterOperations, PriceListFilterQueueItemData data = null) : base(id, xm8PriceListFilterOperations, data)
        {
        }

        public override CRUDQueueOperation Op => CRUDQueueOperation.Create;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            // The request is read before the call, so the local filter must exist under the
            // current Identifier when the task runs.
            var request = GetPriceListFilterRequest(Identifier);

            var response = await NetworkApi.Resolve<IPriceListFilterApi>().Execute((axe) => {
                return axe.Create(request, InstanceId);
            });

            if (response != null)
            {
                // Error code 1002 becomes Unauthorized, which the base class handles by renaming
                // the local filter and reporting BeenRenamed instead of failing.
                if ((int)response.ErrorCode == 1002)
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.Unauthorized, response.ErrorMessage);
                }

                // This is checked after 1002, so any other response with a non-blank message is
                // raised as FromPlatform. A null response or a blank message counts as success.
                if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.FromPlatform, response.ErrorMessage);
                }
            }


            return new BasicQueueTaskResponse() { Response = BasicQueueResponse.Success };
        }
    }
}
