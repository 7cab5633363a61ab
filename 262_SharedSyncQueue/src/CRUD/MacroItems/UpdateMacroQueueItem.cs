using Core.Sys.GalteTras;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using System;
using System.Threading.Tasks;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.MacroItems
{
    /// <summary>
    /// Queue task that pushes the local copy of one user macro to the server as an update, keyed by
    /// Identifier.
    /// </summary>
    public class UpdateMacroQueueItem : BaseMacroQueueItem
    {
        public UpdateMacroQueueItem(string id, IXm8MacroTableOperations xm8MacroTableOps) : base(id, xm8MacroTableOps) { }

        public override CRUDQueueOperation Op => CRUDQueueOperation.UPDATE;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            byte[] bytes = null;
            ((GalteTra)_xm8MacroTableOps.GetUserMacroDoc(Identifier)).Save(ref bytes, false);
            var response = await NetworkApi
                            .Resolve<IUserMacroApi>()
                            .Execute(api => api.Update(Identifier, bytes, InstanceId));

            // ITEM_NOT_FOUND is raised as its own error type so error handling can react to it
            // apart from other failures; any other message becomes a Misc error.
            if (response?.ErrorCode == Exceptions.ErrorMessage.ITEM_NOT_FOUND)
                throw new NetworkTaskException(NetworkTaskException.ErrorType.ItemNotFound, response.ErrorMessage);

            if (!string.IsNullOrWhiteSpace(response?.ErrorMessage))
                throw new NetworkTaskException(NetworkTaskException.ErrorType.Misc, response.ErrorMessage);

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
        }
    }
}
