/*
 * Uploads a locally stored macro to the server. InternalProcess serialises the macro document
 * named by Identifier into bytes and sends them to the user macro API's Create with InstanceId. A
 * DuplicateError reply becomes a Conflict exception, which the base class handles by renaming the
 * macro. Any other non-blank error message becomes Unknown, and a null result or blank message
 * counts as success.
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
using System.IO;

namespace Shared.SyncQueue.CRUD.MacroItems
{
	public class CreateMacroQueueItem:BaseMacroQueueItem
	{
		#region properties
		public override CRUDQueueOperation Op {
			get { return CRUDQueueOperation.Create; }
		}
		#endregion        
		#region constructor
		public CreateMacroQueueItem (string id, IXm8MacroTableOperations xm8MacroTableOps) : base (id, xm8MacroTableOps)
		{
		}
		#endregion   
		#region protectedMethods
		protected async  override Task<BasicQueueTaskResponse> InternalProcess ()
		{
			byte [] bytes = null;
			// Save fills bytes through its out parameter. The false flag is passed as is.
			_xm8MacroTableOps.GetUserMacroDoc(Identifier).Save(out bytes, false);
			var result=  await NetworkApi.Resolve<IUserMacroApi>().Execute((IUserMacroApi api)=>{
				return api.Create(bytes,InstanceId);
			});
	
			if(result!=null)
			{
				if(result.ErrorCode==ErrorCode.DuplicateError)
					throw new NetworkTaskException(NetworkTaskException.ErrorType.Conflict, result.ErrorMessage);
				else if(!String.IsNullOrWhiteSpace (result.ErrorMessage))
					throw new NetworkTaskException(NetworkTaskException.ErrorType.Unknown, result.ErrorMessage);
				}
	
			return new BasicQueueTaskResponse(){Response=BasicQueueResponse.Success};
		}
		#endregion
	}
}
