/*
 * Sends an update of one user data record, keyed by Identifier, through the user data API, with
 * the user and instance from the task and the payload's Type as a string. Error code 1004 becomes
 * an AlreadyExists NetworkTaskException, and any other non-blank error message becomes an Unknown
 * one. A null response, or one with no message, counts as Success.
 */
using Core.Interface.ITables;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Shared;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;

namespace Shared.SyncQueue
{
	public class UpdateUserDataQueueItem : BaseUserDataQueueItem
	{
		public UpdateUserDataQueueItem(string code, IXm8UserDataTableOperations xm8UserDataTableOps, UserDataQueueItemData data = null) : base(code, xm8UserDataTableOps, data)
		{
		}

		public override CRUDQueueOperation Op => CRUDQueueOperation.Update;

		protected override async Task<BasicQueueTaskResponse> InternalProcess()
		{
			UserDataRequest request = GetUserSpecificUserDataRequest(this.Identifier);
			
			BaseResponse response = await NetworkApi.Resolve<IUserDataApi>().Execute(api => api.Update(0, this.UserXid, this.Identifier, this._payload.Type.ToString(), this.UserCode, request, InstanceId));

			if(response != null)
			{
				if (response.ErrorCode == 1004)
				{
					throw new NetworkTaskException(NetworkTaskException.ErrorType.AlreadyExists, response.ErrorMessage);
				}
				else if(!string.IsNullOrWhiteSpace(response.ErrorMessage))
				{
					throw new NetworkTaskException(NetworkTaskException.ErrorType.Unknown, response.ErrorMessage);
				}
			}

			return new BasicQueueTaskResponse() { Response = BasicQueueResponse.Success };
		}	
	}
}
