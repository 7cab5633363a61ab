/*
 * Queue task that deletes the process activity named by Identifier on the server, within the
 * process held in the payload. A reply with a non-blank error message fails the task as Unknown,
 * and a null reply counts as success.
 */
using System;
using System.IO.Abstractions;
using System.Threading.Tasks;

using Newtonsoft.Json;

using Shared.Networking.Api;
using Ixrerio.Data.NetworkingModels;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.CRUD;
using Xm8Operations;

namespace Shared.SyncQueue
{
    public class DeleteProcessActivityQueueItem : BaseProcessActivityQueueItem
    {
        #region constructor

        public DeleteProcessActivityQueueItem(string id, IXm8ProcessActivityTableOperations xm8ProcessActivityTableOps, 
            ProcessActivityQueueItemData data = null) : base(id, xm8ProcessActivityTableOps, data)
        {
        }
        #endregion

        #region properties
        public override CRUDQueueOperation Op
        {
            get { return CRUDQueueOperation.Delete; }
        }
        #endregion

        #region internal methods

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            // ByInstance is always false in the base class; _payload.Process was filled in by the
            // base constructor when the stored payload had none.
            var response = await NetworkApi.Resolve<IProcessActivityApi>()
                                .Execute((api) =>
                    api.Delete(ByInstance, _payload.Process, Identifier, InstanceId)
                );

            if ( response != null && !String.IsNullOrWhiteSpace(response.ErrorMessage))
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.Unknown, response.ErrorMessage);
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
        }
        #endregion
    }
}
