/*
 * Sends a new user model statement to the server. InternalProcess builds the request from the
 * local statement named by Identifier and calls Create with InstanceId. A
 * UserModelStatementAlreadyExists code becomes a Duplicate exception, which the base class turns
 * into a local rename. Any other non-blank error message becomes BaseResponseNotSuccess, and a
 * null result or blank message yields Success with no response data.
 */
using System;
using System.Threading.Tasks;
using Shared.Exceptions;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;


namespace Shared.SyncQueue.CRUD.ModelStatementItems
{
	public class CreateModelStatementQueueItem: BaseModelStatementQueueItem
	{
		#region properties
		public override CRUDQueueOperation Op {
			get { return CRUDQueueOperation.Create; }
		}
		#endregion
		#region constructors
		public CreateModelStatementQueueItem (string id,IXm8ModelStatementTableOperations xm8ModelStatementTableOps,ModelStatementQueueItemData data=null) : base (id, xm8ModelStatementTableOps,data)
		{
 		}
		#endregion    
		#region protectedMethods
		protected async  override Task<BasicQueueTaskResponse> InternalProcess ()
		{
			ModelStatementRequest request=GetUserModelStatementRequest(Identifier);
	
			var result=  await NetworkApi.Resolve<IModelStatementApi>().Execute((IModelStatementApi api)=>{
				return api.Create(request,InstanceId);
			});
			
			if(result!=null)
			{
				// ErrorCode is cast to BaseResponseErrorCode. It is checked before the message so
				// a duplicate is not reported as a generic failure.
				if((BaseResponseErrorCode)result.ErrorCode==BaseResponseErrorCode.UserModelStatementAlreadyExists)
					throw new NetworkTaskException(NetworkTaskException.ErrorType.Duplicate, result.ErrorMessage);
				else if(!String.IsNullOrWhiteSpace (result.ErrorMessage))
					throw new NetworkTaskException(NetworkTaskException.ErrorType.BaseResponseNotSuccess, result.ErrorMessage);
			}
	
			return new BasicQueueTaskResponse(){Response=BasicQueueResponse.Success,DataFromResponse=null};
		}
		#endregion
	}
}
