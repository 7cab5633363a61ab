/*
 * Asks the server to delete a contact and reports success unless the reply carries an error
 * message. The call sends ByInstance, the document type, the identifier and the instance. No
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
    public class DeleteContactQueueItem : BaseContactQueueItem
    {
        public DeleteContactQueueItem(string id, IXm8ContactTableOperations xm8ContactTableOps, ContactQueueItemData data = null) : base(id, xm8ContactTableOps, data)
        {
        }

        public override CRUDQueueOperation Op => CRUDQueueOperation.Delete;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            // Unlike the company delete, no user id is sent here.
            BaseResponse contactResponse = await NetworkApi.Resolve<IContactApi>().Execute(api => api.Delete(ByInstance, _payload.DocType, Identifier, InstanceId));

            // No error code is inspected here. A not-found reply with a message is therefore
            // fatal, and a null response counts as success.
            if (contactResponse != null && !string.IsNullOrWhiteSpace(contactResponse.ErrorMessage))
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.FatalError, contactResponse.ErrorMessage);
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.TaskSuccessful };
        }
    }
}
