/*
 * Pushes the current local copy of a company header to the server as an update keyed by the
 * payload's profile code and the identifier. Error replies are converted into a
 * NetworkTaskException.
 */
using System;
using System.Threading.Tasks;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.CompanyHeaderItems
{
    public class UpdateCompanyHeaderQueueItem : BaseCompanyHeaderQueueItem
    {
        public UpdateCompanyHeaderQueueItem(string id, IXm8CompanyHeaderTableOperations xm8CompanyHeaderTableOps, CompanyHeaderQueueItemData data = null) : base(id, xm8CompanyHeaderTableOps, data) { }

        public override CRUDQueueOperation Op => CRUDQueueOperation.UPDATE;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var request = GetUserCompanyHeaderRequest(Identifier);

            var response = await NetworkApi
                             .Resolve<IUserCompanyHeaderApi>()
                             .Execute(api => api.Update(_payload.ProfileCode, Identifier, IsUser, request, InstanceId));

            // Tested before the generic message so that a missing server item becomes
            // ItemNotFound. The base handler answers that by deleting the local header and
            // clearing the entity from the queue. A null response counts as success.
            if (response?.ErrorCode == Exceptions.ErrorMessage.ITEM_NOT_FOUND)
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.ItemNotFound, response.ErrorMessage);
            }

            if (!string.IsNullOrWhiteSpace(response?.ErrorMessage))
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.Misc, response.ErrorMessage);
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
        }
    }
}
