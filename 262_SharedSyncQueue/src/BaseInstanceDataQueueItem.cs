/*
 * Shared base for queue tasks that sync one instance-data record, identified by the task's
 * Identifier, with the server. The constructor copies the user's Xid, instance and code from the
 * table operations and gives the payload a data type. Subclasses build their requests through
 * GetUserInstanceDataRequest and send them in their own processing. When processing throws a
 * NetworkTaskException, HandleItemSpecificErrorsIfNeeded turns a name clash into a local rename
 * plus retry, and a missing server record into a local delete; all other errors go to the base
 * class.
 */
using System;
using System.IO.Abstractions;

using Newtonsoft.Json;
using Core.Interface.ITables;
using Shared.Networking.Api;
using Ixrerio.Data.NetworkingModels;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.CRUD;
using Xm8Operations;

namespace Shared.SyncQueue
{
    public abstract class BaseInstanceDataQueueItem : BaseCRUDQueueItem, ICRUDQueueTaskPayload
    {
        #region properties

        /// <summary>
        /// Serialized task payload; after the constructor it is never null and carries a data type.
        /// </summary>
        protected InstanceDataQueueItemData _payload = null;
		protected IXm8InstanceDataTableOperations _xm8InstanceDataTableOps;

		public override CRUDQueueTaskType Type
        {
            get
            {
                return CRUDQueueTaskType.InstanceData;
            }
        }

        public object Payload { get { return _payload; } }

        protected bool ByInstance { get { return false; } }
        #endregion

        #region constructor
		protected BaseInstanceDataQueueItem(string id, IXm8InstanceDataTableOperations xm8InstanceDataTableOps,
			InstanceDataQueueItemData data = null) : base (id)
        {
			this._xm8InstanceDataTableOps = xm8InstanceDataTableOps;

			this.UserXid = xm8InstanceDataTableOps.Xid;
			this.InstanceId = xm8InstanceDataTableOps.InstanceId;
			this.UserCode = xm8InstanceDataTableOps.UserCode;

			// A missing payload, or one whose type is NONE, falls back to the type held by the
			// table operations, so the Delete and Update subclasses have a type to send.
			if ( data == null || 
				 data.Type == InstanceDataType.NONE
			)
			{
				this._payload = new InstanceDataQueueItemData
				{
					Type = xm8InstanceDataTableOps.Type
				};
			}
			else
			{
				this._payload = data;
			}
        }
        #endregion

        #region public API
		protected override BasicQueueTaskResponse HandleItemSpecificErrorsIfNeeded(Exception e)
        {
            var ne = e as NetworkTaskException;
            if (ne != null && ne.Error == NetworkTaskException.ErrorType.ExistingItemWithSameName)
            {
                // Rename changes the local code and resyncs Identifier before the retry, so the
                // next attempt sends a different code.
                Rename();
                return new BasicQueueTaskResponse{ Response = BasicQueueResponse.RetrySync };
            }
            if (ne != null && ne.Error == NetworkTaskException.ErrorType.ItemDoesNotExistonServer)
            {
                // The record is gone on the server, so the local copy is removed instead of
                // retrying.
                DeleteInstanceData();
                return new BasicQueueTaskResponse{ Response = BasicQueueResponse.ConflictResolutionFixAttempted };
            }
            return base.HandleItemSpecificErrorsIfNeeded(e);
        }


		/// <summary>
		/// Reads the stored record for the given instance and code and copies its fields into a
		/// request; Xid comes from the table operations, not from the record.
		/// </summary>
		protected InstanceDataRequest GetInstanceDataRequest(int instance, string code)
		{
			var data = _xm8InstanceDataTableOps.GetInstanceData(instance, code);

			return new InstanceDataRequest
			{
				Code = data.Code,
				DataBytes = data.DocBytes,
				Type = data.Type,
				Desc = data.Desc,
				InstanceId = instance,
				Xid = _xm8InstanceDataTableOps.Xid
			};
		}


		protected InstanceDataRequest GetUserInstanceDataRequest(string code)
		{
			return this.GetInstanceDataRequest(_xm8InstanceDataTableOps.UserInstanceId, code);
		}

		protected void Rename()
        {
			var updatedCode = _xm8InstanceDataTableOps.RenameUserInstanceData(Identifier);
            
            this.KeepIdentifierSynced(updatedCode);
        }

        protected void DeleteInstanceData()
        {
			_xm8InstanceDataTableOps.DeleteUserInstanceData(Identifier);
        }
        #endregion
    }
}
