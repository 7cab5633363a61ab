/*
 * Base for queued model statement sync tasks. The constructor copies user and instance identity
 * from the table operations object and sets a payload whose ProfileCode falls back to the table's
 * profile. Subclasses build a ModelStatementRequest through GetUserModelStatementRequest and send
 * it. The error hook maps Duplicate to a local rename reported as Success, and NotFound to a local
 * delete reported as BaseResponseElementNotFoundOnEmbraceSSI. Everything else goes to the base
 * handler.
 */
using System;
using Newtonsoft.Json;
using Shared.Exceptions;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using Res=Xm8Resources;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.IoC;


namespace Shared.SyncQueue.CRUD.ModelStatementItems
{
	public abstract class BaseModelStatementQueueItem: BaseCRUDQueueItem,ICRUDQueueTaskPayload
	{
		#region protected fields
		/// <summary>
		/// Never null after construction. The Delete and Update items read its ProfileCode for
		/// their API calls.
		/// </summary>
		protected ModelStatementQueueItemData _payload=null;
		
		protected IXm8ModelStatementTableOperations _xm8ModelStatementTableOps=null;
		
		#endregion
		#region properties
		public object Payload {
			get {
				return _payload;
			}
		}
		
		
		public override CRUDQueueTaskType Type {
			get { return  CRUDQueueTaskType.ModelStatement; }
		}
		#endregion
		#region constructors
		public BaseModelStatementQueueItem(string id,IXm8ModelStatementTableOperations xm8ModelStatementTableOps,ModelStatementQueueItemData data=null) : base(id)
		{
			_xm8ModelStatementTableOps=xm8ModelStatementTableOps;
			UserXid=xm8ModelStatementTableOps.Xid;
			InstanceId=xm8ModelStatementTableOps.InstanceId;
			UserCode=xm8ModelStatementTableOps.UserCode;
			
			
			// For example, data that is null or has ProfileCode "" is replaced by a new payload
			// holding the table's profile, while data with "A" is kept as given.
			if(data==null||String.IsNullOrEmpty(data.ProfileCode))
			   _payload=new ModelStatementQueueItemData(){ProfileCode=xm8ModelStatementTableOps.ProfileCode};
 			else
 				_payload=data;
		}
		#endregion    
		#region protectedMethods
		protected override BasicQueueTaskResponse HandleItemSpecificErrorsIfNeeded (Exception e)
		{
			var exc= e as NetworkTaskException;

			if(exc!=null)
			{
				if(exc.Error==NetworkTaskException.ErrorType.Duplicate)
				{
					Rename();
					return new BasicQueueTaskResponse(){Response=BasicQueueResponse.Success};
				}	
				else if(exc.Error==NetworkTaskException.ErrorType.NotFound)
				{
					DeleteModelStatement();
					return new BasicQueueTaskResponse(){Response=BasicQueueResponse.BaseResponseElementNotFoundOnEmbraceSSI};
				}
			}
		
			return base.HandleItemSpecificErrorsIfNeeded (e);
		}
	
		#endregion
		#region protectedMethods
		/// <summary>
		/// Unlike the macro rename, this hands the returned name to KeepIdentifierSynced in the
		/// base class rather than re-filing the task here.
		/// </summary>
		protected void Rename()
		{
			string modelStatementToRenameName=	_xm8ModelStatementTableOps.RenameUserModelStatement(Identifier);
			KeepIdentifierSynced(modelStatementToRenameName);
		}
	
		protected void DeleteModelStatement()
		{
			_xm8ModelStatementTableOps.DeleteUserModelStatement(Identifier);
		}
		
		/// <summary>
		/// Loads the stored statement document for the given instance and name, then packs its
		/// bytes into a request. The request also takes the name read back through the
		/// ModelOpeningStatementKey cast, plus the table's profile and Xid.
		/// </summary>
		protected ModelStatementRequest GetModelStatementRequest(int instance,string name)
		{
			var doc= _xm8ModelStatementTableOps.GetModelStatement(instance,name);

			return new ModelStatementRequest(){					
				DocBytes = doc.Bytes,
				InstanceId = instance,
				Name = ((ModelOpeningStatementKey)doc).Name,
				Profile = _xm8ModelStatementTableOps.ProfileCode,
				Xid = _xm8ModelStatementTableOps.Xid
			};
		}
		
		/// <summary>
		/// Always reads from the table's UserInstanceId, while the subclasses' API calls pass
		/// InstanceId.
		/// </summary>
		public ModelStatementRequest GetUserModelStatementRequest(string name)
		{
			return GetModelStatementRequest(_xm8ModelStatementTableOps.UserInstanceId,name);
		}
		#endregion
		#region publicMethods
	
		#endregion
	}
}
