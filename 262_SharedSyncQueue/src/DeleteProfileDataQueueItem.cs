/*
 * Asks the server to delete one profile-data entry, identified by user id, the payload's profile
 * and type, and Identifier, within the item's instance.
 */
using System;
using System.Threading.Tasks;
using Shared.Networking.Api;
using Ixrerio.Data.NetworkingModels;
using Shared.SyncQueue.Interfaces.CRUD;
using System.Net.Http;
using Newtonsoft.Json;
using Shared.IoC;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.Data;
using Xm8Operations;

namespace Shared.SyncQueue
{
    public class DeleteProfileDataQueueItem : BaseProfileDataQueueItem
    {
        public DeleteProfileDataQueueItem(string id, IXm8ProfileDataTableOperations xm8ProfileDataTableOps, ProfileDataQueueItemData data = null) 
            : base(id, xm8ProfileDataTableOps, data) { }

        public override CRUDQueueOperation Op => CRUDQueueOperation.Delete;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            // The payload fields were completed by BaseProfileDataQueueItem's constructor, which
            // fills any unset Type or Profile from the table operations, so they reflect local
            // state when the queued data left them out.
            var response = await NetworkApi.Resolve<IProfileDataApi>()?.Execute(api => api.Delete(0, 
                                                                                                  UserXid, 
                                                                                                  _payload.Profile, 
                                                                                                  _payload.Type, 
                                                                                                  Identifier, 
                                                                                                  InstanceId));
            
            // Only a non-blank error message fails the item, as a generic NetworkTaskException
            // that is rethrown; a missing response counts as success.
            if(response != null && !string.IsNullOrWhiteSpace(response.ErrorMessage))
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.ResponseInvalidWithErrorMessage, response.ErrorMessage);
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Success };
        }
    }
}
