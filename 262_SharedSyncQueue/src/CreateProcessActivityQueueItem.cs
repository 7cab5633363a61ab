/*
 * Queue task that creates a process activity on the server from the user's local row named by
 * Identifier. Error replies become NetworkTaskException: code 1002 as ExistingItemWithSameName,
 * which the base class resolves by renaming and retrying, and any other message as Unknown.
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
    public class CreateProcessActivityQueueItem : BaseProcessActivityQueueItem
    {
        #region constructor

        public CreateProcessActivityQueueItem(string id, IXm8ProcessActivityTableOperations xm8ProcessActivityTableOps, 
            ProcessActivityQueueItemData data = null) : base(id, xm8ProcessActivityTableOps, data)
        {
        }
        #endregion

        #region properties

        public override CRUDQueueOperation Op
        {
            get { return CRUDQueueOperation.Create; }
        }
        #endregion

        #region internal methods

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
			// The request carries only the activity name and description, plus the user's instance
			// and Xid.
			var request = this.GetUserProcessActivityRequest(this.Identifier);

			var response = await NetworkApi.Resolve<IProcessActivityApi>()
                                .Execute((api) =>
					api.Create(request, InstanceId)
                );

            // A null response, or one without an error message, is treated as success.
            if (response != null)
            {
                if (response.ErrorCode == 1002)
                {
                    throw new NetworkTaskException(
                        NetworkTaskException.ErrorType.ExistingItemWithSameName, 
                        response.ErrorMessage
                    );
                }
                else if (!String.IsNullOrWhiteSpace(response.ErrorMessage))
                {
                    throw new NetworkTaskException(
                        NetworkTaskException.ErrorType.Unknown, 
                        response.ErrorMessage
                    );
                }
            }

			return new BasicQueueTaskResponse 
            { 
                Response = BasicQueueResponse.Success 
            };
        }
        #endregion
    }
}
