/*
 * Sends a locally stored contact to the server as a new record and turns the reply into a queue
 * result. The request body is read from the local table by identifier and document type. Server
 * errors become NetworkTaskException, which the base class either resolves by renaming the local
 * contact or passes on.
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
    public class CreateContactQueueItem : BaseContactQueueItem
    {
        public CreateContactQueueItem(string id, IXm8ContactTableOperations xm8ContactTableOps, ContactQueueItemData data = null) : base(id, xm8ContactTableOps, data)
        {
        }

        public override CRUDQueueOperation Op => CRUDQueueOperation.Create;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            ContactRequest request = _xm8ContactTableOps.GetContactRequest(Identifier, _payload.DocType);
            var contactResponse = await NetworkApi.Resolve<IContactApi>().Execute(api => api.Create(request, InstanceId));

            // A null response is treated as success.
            if (contactResponse != null)
            {
                // Checked before the message test, so a duplicate reply goes to the rename path
                // even when it also carries an error message.
                if ((HttpServerRespEnum) contactResponse.ErrorCode == HttpServerRespEnum.DuplicateResults)
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.EmployeeIdNotFoundKeepLocal, contactResponse.ErrorMessage);
                }

                // Any other non-blank message fails the item as fatal; a blank or whitespace
                // message counts as success.
                if (!string.IsNullOrWhiteSpace(contactResponse.ErrorMessage))
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.FatalError, contactResponse.ErrorMessage);
                }
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.TaskSuccessful };
        }
    }
}
