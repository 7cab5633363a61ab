/*
 * Sends the current local state of a company to the server as an update. The request body is
 * rebuilt from the local table at processing time. If the server reports the record missing, the
 * base class deletes the local company and the item ends as TaskSuccessfulButDoesNotExist; any
 * other non-blank message fails the item.
 */
using System;
using System.Threading.Tasks;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;

namespace Shared.SyncQueue
{
    public class UpdateCompanyQueueItem : BaseCompanyQueueItem
    {
        /// <summary>
        /// The code argument becomes the queue item id passed to the base class.
        /// </summary>
        public UpdateCompanyQueueItem(string code, IXm8CompanyTableOperations xm8CompanyTableOps, CompanyQueueItemData data = null) : base(code, xm8CompanyTableOps, data)
        {
        }

        public override CRUDQueueOperation Op => CRUDQueueOperation.Update;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            CompanyRequest request = _xm8CompanyTableOps.GetCompanyRequest(Identifier, _payload.DocType);
            // UserXid is cast to int; the document type and identifier name the record on the
            // server.
            var result = await NetworkApi.Resolve<ICompanyApi>().Execute(api => api.Update(0, (int)UserXid, _payload.DocType, Identifier, request, InstanceId));

            if (result != null)
            {
                // Checked before the message test, so a not-found reply goes to the local delete
                // even when it carries a message.
                if ((HttpServerRespEnum) result.ErrorCode == HttpServerRespEnum.ResultsNotFound)
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.IdNotFoundServer, result.ErrorMessage);
                }
                // A blank or whitespace message counts as success; a null result does too.
                if (!string.IsNullOrWhiteSpace(result.ErrorMessage))
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.FatalError, result.ErrorMessage);
                }
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.TaskSuccessful };
        }
    }
}
