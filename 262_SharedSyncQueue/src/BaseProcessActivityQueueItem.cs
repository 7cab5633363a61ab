/*
 * Shared base for queue tasks that sync one process activity, named by the task's Identifier, with
 * the server. The constructor copies the user's Xid, instance and code from the table operations
 * and makes sure the payload names a process. Request builders read the local row for the user's
 * instance. HandleItemSpecificErrorsIfNeeded maps a name clash to a local rename with a retry, and
 * a missing server record to a local delete; other errors fall through to the base class.
 */
using System;
using System.IO.Abstractions;

using Newtonsoft.Json;

using Shared.Networking.Api;
using Ixrerio.Data.NetworkingModels;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.CRUD;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue
{
    public abstract class BaseProcessActivityQueueItem : BaseCRUDQueueItem, ICRUDQueueTaskPayload
    {
        #region properties

        protected ProcessActivityQueueItemData _payload = null;
		protected IXm8ProcessActivityTableOperations _xm8ProcessActivityTableOps;

        public override CRUDQueueTaskType Type
        {
            get
            {
                return CRUDQueueTaskType.ProcessActivity;
            }
        }

        public object Payload { get { return _payload; } }

        /// <summary>
        /// Constant false; the delete subclass passes it to the server API as its first argument.
        /// </summary>
        protected bool ByInstance { get { return false; } }

        #endregion

        #region constructor
		protected BaseProcessActivityQueueItem(string id, IXm8ProcessActivityTableOperations xm8ProcessActivityTableOps, 
            ProcessActivityQueueItemData data = null) : base (id)
        {
			this._xm8ProcessActivityTableOps = xm8ProcessActivityTableOps;

			this.UserXid = xm8ProcessActivityTableOps.Xid;
			this.InstanceId = xm8ProcessActivityTableOps.InstanceId;
			this.UserCode = xm8ProcessActivityTableOps.UserCode;

			// An absent payload or an empty Process name takes the process from the table
			// operations, so later requests have a process to address.
			if (data == null || String.IsNullOrEmpty(data.Process))
			{
				this._payload = new ProcessActivityQueueItemData
				{
					Process = xm8ProcessActivityTableOps.Process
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
                // After the rename, KeepIdentifierSynced updates Identifier, so the retried create
                // uses the new name.
                Rename();
                return new BasicQueueTaskResponse{ Response = BasicQueueResponse.RetrySync };
            }
            if (ne != null && ne.Error == NetworkTaskException.ErrorType.ItemDoesNotExistonServer)
            {
                // Removing the local activity is the only recovery here; the response tells the
                // queue a fix was attempted rather than asking for a retry.
                DeleteProcessActivity();
                return new BasicQueueTaskResponse{ Response = BasicQueueResponse.ConflictResolutionFixAttempted };
            }
            return base.HandleItemSpecificErrorsIfNeeded(e);
        }


		/// <summary>
		/// Only the activity name and description are taken from the stored row; the instance comes
		/// from the argument and Xid from the table operations.
		/// </summary>
		protected ProcessActivityRequest GetProcessActivityRequest(int instance, string name)
		{
			var data = _xm8ProcessActivityTableOps.GetProcessActivityData(instance, name);

			return new ProcessActivityRequest
			{
				ActivityName = data.Activity,
				Description = data.Description,
				InstanceId = instance,
				Xid = _xm8ProcessActivityTableOps.Xid
			};
		}


		protected ProcessActivityRequest GetUserProcessActivityRequest(string name)
		{
			return this.GetProcessActivityRequest(_xm8ProcessActivityTableOps.UserInstanceId, name);
		}

		protected void Rename()
        {
			var updatedName = _xm8ProcessActivityTableOps.RenameUserProcessActivity(Identifier);
            
            this.KeepIdentifierSynced(updatedName);
        }

        protected void DeleteProcessActivity()
        {
			_xm8ProcessActivityTableOps.DeleteUserProcessActivity(Identifier);
        }
        #endregion
    }
}
