/*
 * Deletes a user profile list on the server. The list is addressed by the payload's ByInstance
 * flag, list type and profile code, plus the item's Identifier.
 */
using Newtonsoft.Json;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using System;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;
using static Shared.Networking.Errors.NetworkTaskException;

namespace Shared.SyncQueue.CRUD.ProfileListItems
{
    public class DeleteProfileListQueueItem : BaseProfileListQueueItem
    {
        public DeleteProfileListQueueItem(string id, IXm8ProfileListTableOperations xm8ProfileListTableOps, ProfileListQueueItemData data = null)
            : base(id, xm8ProfileListTableOps, data)
        {
        }

        public override CRUDQueueOperation Op => CRUDQueueOperation.DELETE;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var api = NetworkApi.Resolve<IProfileListApi>();

            // Every key except Identifier comes from the payload. A delete rebuilt from its saved
            // JSON therefore targets the same profile and list type it was queued with, and no
            // local record is needed.
            BaseResponse response = await api.Execute(action: api => api.Delete(_payload.ByInstance, _payload.Type, _payload.ProfileCode, Identifier));

            // Only the message is checked: any non-blank text is an Unknown error, and no code
            // leads to a rename or a local delete.
            if (response != null && !string.IsNullOrWhiteSpace(response.ErrorMessage))
                throw new NetworkTaskException(ErrorType.Unknown, response.ErrorMessage);

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.SUCCESS };
        }
    }
}
