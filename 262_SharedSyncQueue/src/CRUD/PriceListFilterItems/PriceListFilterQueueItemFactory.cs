/*
 * Builds price list filter queue tasks. The JSON overload deserialises a
 * PriceListFilterQueueItemData payload when the string is non-empty, the plain overload passes
 * null, and both go through the generic Make. The generic Make creates fresh price list filter
 * operations from the state on each call. It then switches on op to construct a Create, Delete or
 * Update item that uses the code as its identifier.
 */
using System;
using Newtonsoft.Json;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.Xm8Operations;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.PriceListFilterItems
{
	public class PriceListFilterQueueItemFactory: ICRUDQueueItemFactory
	{
		public ICRUDQueueTask  Make(string id,CRUDQueueOperation op,IXm8State xm8State,string json)
		{
			PriceListFilterQueueItemData data=null;
			if(!String.IsNullOrEmpty(json))
			     data=JsonConvert.DeserializeObject<PriceListFilterQueueItemData>(json);
			return Make(id,op,xm8State,data);
		}
		
		public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State)
		{
			return Make(id,op,xm8State,(PriceListFilterQueueItemData)null);
		}
		
		public ICRUDQueueTask Make<T>(string code,CRUDQueueOperation op,IXm8State xm8State,T payload)
		{
			// A payload of another type, or none at all, leaves data null, and it is passed on as
			// is.
			PriceListFilterQueueItemData data=payload as PriceListFilterQueueItemData;
			
			// Unlike in the model statement factory, no payload field selects these operations;
			// only the state does.
			IXm8PriceListFilterOperations xm8PriceListFilterOperations=new Xm8PriceListFilterOperations(xm8State);
			
			switch(op)
			{
				case CRUDQueueOperation.Create:
				 	return MakeCreatePriceListFilterQueueItem(code,xm8PriceListFilterOperations,data);
				case CRUDQueueOperation.Delete:
				 	return MakeDeletePriceListFilterQueueItem(code,xm8PriceListFilterOperations,data);
				case CRUDQueueOperation.Update:
				 	return MakeUpdatePriceListFilterQueueItem(code,xm8PriceListFilterOperations,data);
				default:
					// Only Create, Delete and Update are mapped, so any other op throws.
					throw new InvalidOperationException("op type Not implemented");
			}
		}
		
		CreatePriceListFilterQueueItem MakeCreatePriceListFilterQueueItem(string code, IXm8PriceListFilterOperations xm8PriceListFilterOperations,PriceListFilterQueueItemData data=null)
		{
			return new CreatePriceListFilterQueueItem(code,xm8PriceListFilterOperations,data);
		}
		
		DeletePriceListFilterQueueItem MakeDeletePriceListFilterQueueItem(string code, IXm8PriceListFilterOperations xm8PriceListFilterOperations,PriceListFilterQueueItemData data=null)
		{
			return new DeletePriceListFilterQueueItem(code,xm8PriceListFilterOperations,data);
		}
		
		/// <summary>
		/// The Update item is built from the code and operations alone, because its constructor
		/// takes no payload.
		/// </summary>
		UpdatePriceListFilterQueueItem MakeUpdatePriceListFilterQueueItem(string code, IXm8PriceListFilterOperations xm8PriceListFilterOperations,PriceListFilterQueueItemData data=null)
		{
			return new UpdatePriceListFilterQueueItem(code,xm8PriceListFilterOperations);
		}
	}
}
