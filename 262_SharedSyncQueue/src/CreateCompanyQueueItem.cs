/*
 * Sends a locally stored company to the server as a new record and turns the reply into a queue
 * result. The request body is read from the local table by identifier and document type. Server
 * errors become NetworkTaskException, which the base class either resolves by renaming the local
 * record or passes on.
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
    public class CreateCompanyQueueItem : BaseCompanyQueueItem
    {
        public CreateCompanyQueueItem(string id, IXm8CompanyTableOperations xm8CompanyTableOps, CompanyQueueItemData data = null) : base(id, xm8CompanyTableOps, data)
        {
        }

        public override CRUDQueueOperation Op => CRUDQueueOperation.Create;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            CompanyRequest request = _xm8CompanyTableOps.GetCompanyRequest(Identifier, _payload.DocType);
            var companyResponse = await NetworkApi.Resolve<ICompanyApi>().Execute(api => api.Create(request, InstanceId));

            // A null response is treated as success.
            if (companyResponse != null)
            {
                // Checked before the message test, so a duplicate reply goes to the rename path
                // even when it also carries an error message.
                if ((HttpServerRespEnum) companyResponse.ErrorCode == HttpServerRespEnum.DuplicateResults)
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.EmployeeIdNotFoundKeepLocal, companyResponse.ErrorMessage);
                }

                // Any other non-blank message fails the item as fatal; a blank or whitespace
                // message counts as success.
                if (!string.IsNullOrWhiteSpace(companyResponse.ErrorMessage))
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.FatalError, companyResponse.ErrorMessage);
                }
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.TaskSuccessful };
        }
    }
}
