/*
 * Sends the local price list filter named by Identifier to the server. InternalProcess builds the
 * request through GetPriceListFilterRequest from the base class and calls Update with false,
 * Identifier, the request and null. A ProfileNotFound code becomes a NotFound exception, and any
 * other non-blank error message becomes BaseResponseNotSuccess; both are left to the base error
 * handling. A null result or blank message yields Success with no data.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Shared.Exceptions;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.PriceListFilterItems
{
	public class UpdatePriceListFilterQueueItem:BasePriceListFilterQueueItem
	{
		#region properties
		public override CRUDQueueOperation Op {
			get { return CRUDQueueOperation.Update; }
		}
		#endregion   
		#region constructor
		public UpdatePriceListFilterQueueItem (string id,IXm8PriceListFilterOperations xm8PriceListFilterTableOps): base (id, xm8PriceListFilterTableOps)
		{
		}
		#endregion    
		#region protectedMethods
		protected async  override Task<BasicQueueTaskResponse> InternalProcess ()
		{
			PriceListFilterRequest request=GetPriceListFilterRequest(Identifier);
	
			var result=  await NetworkApi.Resolve<IPriceListFilterApi>().Execute((IPriceListFilterApi api)=>{
				return api.Update(false,Identifier,request,null);
			});
			
			if(result!=null)
			{
				// ErrorCode is cast to BaseResponseErrorCode and checked before the message, so a
				// missing profile stays distinct from other failures.
				if((BaseResponseErrorCode)result.ErrorCode==BaseResponseErrorCode.ProfileNotFound)
					throw new NetworkTaskException(NetworkTaskException.ErrorType.NotFound, result.ErrorMessage);
				else if(!String.IsNullOrWhiteSpace (result.ErrorMessage))
					throw new NetworkTaskException(NetworkTaskException.ErrorType.BaseResponseNotSuccess, result.ErrorMessage);
			}
	
			return new BasicQueueTaskResponse(){Response=BasicQueueResponse.Success,DataFromResponse=null};
		}
		#endregion
	}
}
