/*
 * Sends a create for the user's company header, built from the locally stored header. Error
 * replies become a NetworkTaskException so that the base handler can react to them.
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
    public class CreateCompanyHeaderQueueItem : BaseCompanyHeaderQueueItem
    {
        public CreateCompanyHeaderQueueItem(string id, IXm8CompanyHeaderTableOperations xm8CompanyHeaderTableOps, CompanyHeaderQueueItemData data = null) : base(id, xm8CompanyHeaderTableOps, data) { }

        public override CRUDQueueOperation Op => CRUDQueueOperation.CREATE;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var request = GetUserCompanyHeaderRequest(Identifier);

            var response = await NetworkApi
                .Resolve<IUserCompanyHeaderApi>()
                .Execute(api => api.Create(request, InstanceId));

            // Checked before the generic message test so that a duplicate name becomes NoData,
            // which the base handler answers with a local rename. A null response passes both
            // checks and counts as success.
            if (response?.ErrorCode == Exceptions.ErrorMessage.COMPANY_HEADER_NAME_EXISTS)
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.NoData, response.ErrorMessage);
            }

            if (!string.IsNullOrWhiteSpace(response?.ErrorMessage))
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.Misc, response.ErrorMessage);
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
        }
    }
}
