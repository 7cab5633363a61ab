/*
 * Queue task that creates the user's instance-data record named by Identifier on the server. It
 * builds the request from the local row through the base class and sends it through the resolved
 * IInstanceDataApi. Error replies are turned into NetworkTaskException so the base error handler
 * can react to them.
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
    public class CreateInstanceDataQueueItem : BaseInstanceDataQueueItem
    {
        #region constructor

        public CreateInstanceDataQueueItem(string id, IXm8InstanceDataTableOperations xm8InstanceDataTableOps, 
            InstanceDataQueueItemData data = null) : base(id, xm8InstanceDataTableOps, data)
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
			// Identifier doubles as the record code looked up in the user's own instance.
			var request = this.GetUserInstanceDataRequest(this.Identifier);

			var response = await NetworkApi.Resolve<IInstanceDataApi>()
                                .Execute((api) =>
                    api.Create(request, InstanceId)
                );

            if (response != null)
            {
                // Error code 1002 is raised as ExistingItemWithSameName, which the base class
                // answers by renaming locally and retrying.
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
