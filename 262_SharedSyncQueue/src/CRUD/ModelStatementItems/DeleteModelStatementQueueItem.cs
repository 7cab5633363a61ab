/*
 * Removes a user model statement on the server by calling Delete with false, the payload's
 * ProfileCode, Identifier and InstanceId. The base constructor ensures the payload exists. Any
 * non-blank error message raises BaseResponseNotSuccess for the base error handling, and a null
 * result or blank message gives Success with no data. Unlike Create and Update, this item reads no
 * local document.
 */
using System;
using System.Threading.Tasks;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;


namespace Shared.SyncQueue.CRUD.ModelStatementItems
{
	public class DeleteModelStatementQueueItem: BaseModelStatementQueueItem
	{
		#region properties
		public override CRUDQueueOperation Op {
			get { return CRUDQueueOperation.Delete; }
		}
		#endregion
		#region constructors
		public DeleteModelStatementQueueItem (string id,IXm8ModelStatementTableOperations xm8ModelStatementTableOps,ModelStatementQueueItemData data=null) : base (id, xm8ModelStatementTableOps, data)
		{
		}
		#endregion    
		#region protectedMethods
		protected async  override Task<BasicQueueTaskResponse> InternalProcess ()
		{
			var result=  await NetworkApi.Resolve<IModelStatementApi>().Execute((IModelStatementApi api)=>{
				return api.Delete(false,_payload.ProfileCode,Identifier,InstanceId);
			});
			if(result!=null)
			{
				if(!String.IsNullOrWhiteSpace (result.ErrorMessage))
					throw new NetworkTaskException(NetworkTaskException.ErrorType.BaseResponseNotSuccess, result.ErrorMessage);
			}
			return new BasicQueueTaskResponse(){Response=BasicQueueResponse.Success,DataFromResponse=null};
		}
		#endregion
	}
}
