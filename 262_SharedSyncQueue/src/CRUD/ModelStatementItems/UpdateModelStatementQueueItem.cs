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
	public class UpdateModelStatementQueueItem: BaseModelStatementQueueItem
	{
		#region properties
		public override CRUDQueueOperation Op {
			get { return CRUDQueueOperation.Update; }
		}
		#endregion
		#region constructors
		public UpdateModelStatementQueueItem (string id,IXm8ModelStatementTableOperations xm8ModelStatementTableOps,ModelStatementQueueItemData data=null) : base (id, xm8ModelStatementTableOps,data)
		{
 		}
		#endregion    
		#region protectedMethods
		protected async  override Task<BasicQueueTaskResponse> InternalProcess ()
		{
			// The statement is read under the current user instance but sent with the profile code
			// taken from the payload.
			ModelStatementRequest request=GetUserModelStatementRequest(Identifier);
	
			var result=  await NetworkApi.Resolve<IModelStatementApi>().Execute((IModelStatementApi api)=>{
				return api.Update(false,_payload.ProfileCode,Identifier,request,InstanceId);
			});
			
			if(result!=null)
			{
				// A statement missing on the server is raised as NotFound, so the base class
				// deletes it locally.
				if((BaseResponseErrorCode)result.ErrorCode==BaseResponseErrorCode.UserModelStatementCouldNotBeFound)
					throw new NetworkTaskException(NetworkTaskException.ErrorType.NotFound, result.ErrorMessage);
				else if(!String.IsNullOrWhiteSpace (result.ErrorMessage))
					throw new NetworkTaskException(NetworkTaskException.ErrorType.BaseResponseNotSuccess, result.ErrorMessage);
			}
	
			return new BasicQueueTaskResponse(){Response=BasicQueueResponse.Success,DataFromResponse=null};
		}
		#endregion
	}
}
