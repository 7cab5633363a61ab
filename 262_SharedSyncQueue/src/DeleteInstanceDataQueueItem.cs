/*
 * Queue task that deletes the instance-data record named by Identifier on the server, addressing
 * it by the payload's data type and the user's Xid and instance. Any non-blank error message in
 * the reply becomes a NetworkTaskException of type Unknown. There is no special handling here for
 * name clashes or missing records.
 */
using System;
using System.IO.Abstractions;
using System.Threading.Tasks;

using Newtonsoft.Json;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Shared.Networking.Api;
using Ixrerio.Data.NetworkingModels;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.CRUD;
using Xm8Operations;

namespace Shared.SyncQueue
{
    public class DeleteInstanceDataQueueItem : BaseInstanceDataQueueItem
    {
        #region constructor

        public DeleteInstanceDataQueueItem(string id, IXm8InstanceDataTableOperations xm8InstanceDataTableOps, 
            InstanceDataQueueItemData data = null) : base(id, xm8InstanceDataTableOps, data)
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
			// _payload.Type was set by the base constructor, so it is present even when the task
			// was made without a payload.
			var response = await NetworkApi.Resolve<IInstanceDataApi>()
								.Execute((api) =>
					api.Delete(0, UserXid, _payload.Type, Identifier, this.InstanceId)
				);

			if (response != null && !String.IsNullOrWhiteSpace(response.ErrorMessage))
			{
				throw new NetworkTaskException(NetworkTaskException.ErrorType.Unknown, response.ErrorMessage);
			}

			return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
		}
        #endregion
    }
}
