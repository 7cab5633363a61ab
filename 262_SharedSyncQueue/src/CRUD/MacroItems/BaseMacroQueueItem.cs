/*
 * Base for queued macro sync tasks. The constructor copies user and instance identity from the
 * macro table operations object, and the error hook turns network failures into local repairs. A
 * Conflict error renames the local macro and re-files the task under the new name, then reports
 * Success. A NotFound error deletes the local macro and reports Delete. Every other exception goes
 * to the base handler.
 */
using System;
using Newtonsoft.Json.Linq;
using Shared.IoC;
using Shared.Networking.Api;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Shared;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using Shared.Networking.Errors;

namespace Shared.SyncQueue.CRUD.MacroItems
{
	public abstract class BaseMacroQueueItem:BaseCRUDQueueItem
	{
		
		#region protected fields
		/// <summary>
		/// Set once in the constructor, then used by Rename, DeleteMacro and subclasses that read
		/// the macro document.
		/// </summary>
		protected IXm8MacroTableOperations _xm8MacroTableOps=null;
		#endregion
		#region properties
		
		public override CRUDQueueTaskType Type {
			get { return  CRUDQueueTaskType.Macro; }
		}
		#endregion
		#region constructors
		public BaseMacroQueueItem(string id,IXm8MacroTableOperations xm8MacroTableOps) : base(id)
		{
			_xm8MacroTableOps=xm8MacroTableOps;
			// The constructor reads xm8MacroTableOps straight away, so it must not be null.
			UserXid=xm8MacroTableOps.Xid;
			InstanceId=xm8MacroTableOps.InstanceId;
			UserCode=xm8MacroTableOps.UserCode;
		}
		#endregion    
		#region protectedMethods
		protected override BasicQueueTaskResponse HandleItemSpecificErrorsIfNeeded (Exception e)
		{
			var exc= e as NetworkTaskException;

			if(exc!=null)
			{
				if(exc.Error==NetworkTaskException.ErrorType.Conflict)
				{
					Rename();
					return new BasicQueueTaskResponse(){Response=BasicQueueResponse.Success};
				}	
				else if(exc.Error==NetworkTaskException.ErrorType.NotFound)
				{
					DeleteMacro();
					return new BasicQueueTaskResponse(){Response=BasicQueueResponse.Delete};
				}
			}
		
			return base.HandleItemSpecificErrorsIfNeeded (e);
		}
	
		#endregion
		#region protectedMethods
		protected void Rename()
		{
			// The saver is disposed by the using block. The null-conditional calls below skip
			// persistence if no saver resolves.
			using(var saver=IoCContainer.Instance.Resolve<IQueueSaver<ICRUDQueueTask>>()){
				string macroToRename=_xm8MacroTableOps.RenameUserMacro(Identifier);
				// The task is re-filed only when a new, different name comes back. Delete runs
				// while Identifier still holds the old name and Insert runs after it holds the new
				// one, so the saver sees both identities in turn.
				if(macroToRename!=null&&macroToRename!=Identifier){
					saver?.Delete(this);
					Identifier=macroToRename;
 					saver?.Insert(this);
				}
			}
		}

		protected void DeleteMacro()
		{
			_xm8MacroTableOps.DeleteUserMacro(Identifier);
		}
		#endregion
		#region publicMethods

		#endregion
	}
}
