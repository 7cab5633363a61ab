/*
 * Builds model statement queue tasks from an operation kind, the state and an optional payload.
 * Both non-generic Make overloads feed the generic one: the JSON overload deserialises a payload
 * when the string is non-empty, and the other passes null. The generic Make uses table operations
 * bound to the payload's profile code when one is present. Otherwise it uses default table
 * operations plus a new payload carrying their profile code, then switches on op to build the
 * matching item.
 */
using System;
using Newtonsoft.Json;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.Xm8Operations;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue.CRUD.ModelStatementItems
{
	public class ModelStatementQueueItemFactory: ICRUDQueueItemFactory
	{
		public ICRUDQueueTask  Make(string id,CRUDQueueOperation op,IXm8State xm8State,string json)
		{
			ModelStatementQueueItemData data=null;
			// A null or empty json leaves data null, which the generic Make treats as having no
			// profile.
			if(!String.IsNullOrEmpty(json))
			     data=JsonConvert.DeserializeObject<ModelStatementQueueItemData>(json);
			return Make(id,op,xm8State,data);
		}
		
		public ICRUDQueueTask Make(string id, CRUDQueueOperation op, IXm8State xm8State)
		{
			return Make(id,op,xm8State,(ModelStatementQueueItemData)null);
		}
		
		public ICRUDQueueTask Make<T>(string id,CRUDQueueOperation op,IXm8State xm8State,T payload)
		{
			IXm8ModelStatementTableOperations xm8ModelStatementTableOps=null;
			
			// A payload of any other type becomes null here and falls back just like a missing
			// one.
			ModelStatementQueueItemData data=payload as ModelStatementQueueItemData;
			
			// For example, ProfileCode "P1" builds operations bound to "P1", while a null payload
			// or "" uses the default constructor and takes the payload's profile from it.
			if(data?.ProfileCode?.Length>0)
				xm8ModelStatementTableOps=new Xm8ModelStatementTableOperations(xm8State,data.ProfileCode);
			else
			{
 				xm8ModelStatementTableOps=new Xm8ModelStatementTableOperations(xm8State);
				data=new ModelStatementQueueItemData(){
					ProfileCode=xm8ModelStatementTableOps.ProfileCode
				};
			}
			
			switch(op)
			{
				case CRUDQueueOperation.Create:
				 	return MakeCreateModelStatementQueueItem(id,xm8ModelStatementTableOps,data);
				case CRUDQueueOperation.Delete:
				 	return MakeDeleteModelStatementQueueItem(id,xm8ModelStatementTableOps,data);
				case CRUDQueueOperation.Update:
				 	return MakeUpdateModelStatementQueueItem(id,xm8ModelStatementTableOps,data);
				default:
					// Only Create, Delete and Update are mapped, so any other op value throws.
					throw new InvalidOperationException("op type Not implemented");
			}
		}
		
		CreateModelStatementQueueItem MakeCreateModelStatementQueueItem(string id, IXm8ModelStatementTableOperations xm8ModelStatementTableOps,ModelStatementQueueItemData data=null)
		{
 			return new CreateModelStatementQueueItem(id,xm8ModelStatementTableOps,data);
		}
		
		DeleteModelStatementQueueItem MakeDeleteModelStatementQueueItem(string id, IXm8ModelStatementTableOperations xm8ModelStatementTableOps,ModelStatementQueueItemData data=null)
		{
			return new DeleteModelStatementQueueItem(id,xm8ModelStatementTableOps,data);
		}
		
		UpdateModelStatementQueueItem MakeUpdateModelStatementQueueItem(string id, IXm8ModelStatementTableOperations xm8ModelStatementTableOps,ModelStatementQueueItemData data=null)
		{
			return new UpdateModelStatementQueueItem(id,xm8ModelStatementTableOps,data);
		}
	}
}
