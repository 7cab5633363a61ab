/*
 * Queue task that sends the user's current local instance-data record, named by Identifier, to the
 * server as an update. The request is built from the local row, and the payload's type and the
 * user's Xid address the record on the server.
 */
using System;
using System.IO.Abstractions;
using System.Threading.Tasks;

using Newtonsoft.Json;
using Core.Interface.ITables;
using Shared.Networking.Api;
using Ixrerio.Data.NetworkingModels;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.CRUD;
using Xm8Operations;

namespace Shared.SyncQueue
{
    public class UpdateInstanceDataQueueItem : BaseInstanceDataQueueItem
    {
        #region constructor

        public UpdateInstanceDataQueueItem(string code, IXm8InstanceDataTableOperations xm8InstanceDataTableOps, 
            InstanceDataQueueItemData data = null) : base(code, xm8InstanceDataTableOps, data)
        {
        }
        #endregion

        #region properties

        public override CRUDQueueOperation Op
        {
            get { return CRUDQueueOperation.Update; }
        }
        #endregion

        #region internal methods

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
			var request = this.GetUserInstanceDataRequest(this.Identifier);

			var response = await NetworkApi.Resolve<IInstanceDataApi>()
								.Execute((api) =>
					api.Update(0, UserXid, _payload.Type, Identifier, request, this.InstanceId)
				);

			if (response != null)
			{
                // Error code 1004 is raised as ItemDoesNotExistonServer, which the base class
                // answers by deleting the local record; other non-blank messages fail as Unknown,
                // and a null reply counts as success.
                if (response.ErrorCode == 1004)
				{
					throw new NetworkTaskException(
						NetworkTaskException.ErrorType.ItemDoesNotExistonServer,
						response.ErrorMessage
					);
				}
				else if (!String.IsNullOrWhiteSpace(response.ErrorMessage))
				{
					throw new NetworkTaskException(NetworkTaskException.ErrorType.Unknown, response.ErrorMessage);
				}
			}

			return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
        }
        #endregion
    }
}
