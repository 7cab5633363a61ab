/*
 * Deletes a macro on the server by Identifier and InstanceId. It carries a MacroQueueItemData
 * payload that it exposes through ICRUDQueueTaskPayload but never reads while processing. Any
 * non-blank error message in the reply raises an Unknown NetworkTaskException, which is left to
 * the base error handling. A null reply or blank message is treated as success.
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


namespace Shared.SyncQueue.CRUD.MacroItems
{
	public class DeleteMacroQueueItem:BaseMacroQueueItem,ICRUDQueueTaskPayload
	{
		#region protected fields
		/// <summary>
		/// Stored as given by the constructor, so it may be null.
		/// </summary>
		private MacroQueueItemData _payload;
		#endregion									   
		#region publicProperties
		public object Payload {
			get {
				return _payload;
			}
		}
		#endregion
		#region properties
		public override CRUDQueueOperation Op {
			get { return CRUDQueueOperation.Delete; }
		}
		#endregion    
		#region constructors
		public DeleteMacroQueueItem(string id,MacroQueueItemData payload,IXm8MacroTableOperations xm8MacroTableOps) : base(id,xm8MacroTableOps)
		{
			_payload=payload;
		}
		#endregion
		#region protectedMethods
		protected   async override Task<BasicQueueTaskResponse> InternalProcess ()
		{
			var result=  await NetworkApi.Resolve<IUserMacroApi>().Execute((IUserMacroApi api)=>{
				return api.Delete(Identifier,InstanceId);
			});
		
			if(result!=null)
			{
				if(!String.IsNullOrWhiteSpace (result.ErrorMessage))
					throw new NetworkTaskException(NetworkTaskException.ErrorType.Unknown, result.ErrorMessage);
			}
	
			return new BasicQueueTaskResponse(){Response=BasicQueueResponse.Success};
		}
		#endregion
	}
}
