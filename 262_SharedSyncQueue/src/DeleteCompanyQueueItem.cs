/*
 * Asks the server to delete a company and reports success unless the reply carries an error
 * message. The call sends the user id, the document type, the identifier and the instance. No
 * request body is read from the local table.
 */
using System.Threading.Tasks;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;

namespace Shared.SyncQueue
{
    public class DeleteCompanyQueueItem : BaseCompanyQueueItem
    {
        public DeleteCompanyQueueItem(string id, IXm8CompanyTableOperations xm8CompanyTableOps, CompanyQueueItemData data = null) : base(id, xm8CompanyTableOps, data)
        {
        }

        public override CRUDQueueOperation Op => CRUDQueueOperation.Delete;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            // UserXid is cast to int for the call.
            BaseResponse companyResponse = await NetworkApi.Resolve<ICompanyApi>().Execute(api => api.Delete(0, (int)UserXid, _payload.DocType, Identifier, InstanceId));

            // No error code is inspected here. A not-found reply with a message is therefore fatal
            // rather than going to the base class's delete path, and a null response counts as
            // success.
            if (companyResponse != null && !string.IsNullOrWhiteSpace(companyResponse.ErrorMessage))
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.FatalError, companyResponse.ErrorMessage);
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.TaskSuccessful };
        }
    }
}
