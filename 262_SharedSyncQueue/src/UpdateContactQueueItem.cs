/*
 * Sends the current local state of a contact to the server as an update. The request body is
 * rebuilt from the local table at processing time. If the server reports the record missing, the
 * base class deletes the local contact and the item ends as TaskSuccessfulButDoesNotExist; any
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
    public class UpdateContactQueueItem : BaseContactQueueItem
    {
        /// <summary>
        /// The code argument becomes the queue item id passed to the base class.
        /// </summary>
        public UpdateContactQueueItem(string code, IXm8ContactTableOperations xm8ContactTableOps, ContactQueueItemData data = null) : base(code, xm8ContactTableOps, data)
        {
        }

        public override CRUDQueueOperation Op => CRUDQueueOperation.Update;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            ContactRequest request = _xm8ContactTableOps.GetContactRequest(Identifier, _payload.DocType);
            // ByInstance is sent in place of the user id that the company update passes.
            var result = await NetworkApi.Resolve<IContactApi>().Execute(api => api.Update(ByInstance, _payload.DocType, Identifier, request, InstanceId));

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
