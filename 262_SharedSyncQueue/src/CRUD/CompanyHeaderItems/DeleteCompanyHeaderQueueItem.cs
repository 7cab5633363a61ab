/*
 * Asks the server to delete the user's company header by the payload's profile code and the
 * identifier. Any non-blank error message becomes a Misc NetworkTaskException, which goes on to
 * the base handler's own base; otherwise the item reports success.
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
    public class DeleteCompanyHeaderQueueItem : BaseCompanyHeaderQueueItem
    {
        public DeleteCompanyHeaderQueueItem(string id, IXm8CompanyHeaderTableOperations xm8CompanyHeaderTableOps, CompanyHeaderQueueItemData data = null) 
            : base(id, xm8CompanyHeaderTableOps, data) { }

        public override CRUDQueueOperation Op => CRUDQueueOperation.DELETE;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var response = await NetworkApi
                                .Resolve<IUserCompanyHeaderApi>()
                                .Execute(api => api.Delete(_payload.ProfileCode, Identifier, IsUser, InstanceId));

            // A null response is treated as success. No error code is mapped to ItemNotFound here,
            // so a failed delete does not reach the local-delete branch.
            if (response != null && !string.IsNullOrWhiteSpace(response.ErrorMessage))
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.Misc, response.ErrorMessage);
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
        }
    }
}
