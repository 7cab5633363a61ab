/*
 * Uploads the user's macro as an update. The local macro document is saved into a byte array and
 * sent with the identifier and instance id, and error replies become a NetworkTaskException.
 */
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using System;
using System.Threading.Tasks;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.MacroItems
{
    public class UpdateMacroQueueItem : BaseMacroQueueItem
    {
        public UpdateMacroQueueItem(string id, IXm8MacroTableOperations xm8MacroTableOps) : base(id, xm8MacroTableOps) { }

        public override CRUDQueueOperation Op => CRUDQueueOperation.Update;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            byte[] bytes = null;
            // The document is serialized before the network call, so the lambda captures the
            // filled byte array.
            _xm8MacroTableOps.GetUserMacroDoc(Identifier).Save(out bytes, false);
            var response = await NetworkApi
                            .Resolve<IUserMacroApi>()
                            .Execute(api => api.Update(Identifier, bytes, InstanceId));

            // Checked before the generic message so that a not-found code gets its own NotFound
            // type. Other non-blank messages become Unknown, and a null response counts as
            // success.
            if (response?.ErrorCode == Ixrerio.Data.NetworkingModels.ErrorCode.NotFound)
                throw new NetworkTaskException(NetworkTaskException.ErrorType.NotFound, response.ErrorMessage);

            if (!string.IsNullOrWhiteSpace(response?.ErrorMessage))
                throw new NetworkTaskException(NetworkTaskException.ErrorType.Unknown, response.ErrorMessage);

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
        }
    }
}
