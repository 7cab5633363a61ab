/*
 * Queued create of a user data record: it builds a request from the local row named by Identifier,
 * sends it through IUserDataApi.Create, and turns error responses into NetworkTaskException types
 * for the base class to handle.
 */
using System.Threading.Tasks;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;

namespace Shared.SyncQueue
{
    public class CreateUserDataQueueItem:BaseUserDataQueueItem
    {
        public CreateUserDataQueueItem(string id, IXm8UserDataTableOperations xm8UserDataTableOps, UserDataQueueItemData data = null)
            : base(id, xm8UserDataTableOps, data) { }

        public override CRUDQueueOperation Op => CRUDQueueOperation.POST;

        protected override async Task<BasicQueueTaskResponse> InternalProcess()
        {
            var request = GetUserSpecificUserDataRequest(Identifier);

            var response = await NetworkApi
                .Resolve<IUserDataApi>()
                .Execute(api => api.Create(request, InstanceId));

            if (response != null)
            {
                // DUPLICATE_USER_DATA is checked first and becomes DUPLICATE_RECORD, which the
                // base handler answers by renaming the local entry and requeueing; any other
                // non-blank message is GENERIC, and a null response counts as success.
                if (response.ErrorCode == ApiErrorCodes.DUPLICATE_USER_DATA)
                {
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.DUPLICATE_RECORD, response.ErrorMessage);
                }

                if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.GENERIC, response.ErrorMessage);
            }

            return new BasicQueueTaskResponse { Response = BasicQueueResponse.SUCCESS };
        }
    }
}
