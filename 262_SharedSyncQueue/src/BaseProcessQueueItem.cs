/*
 * Shared behaviour for queued process sync tasks: the constructor copies user id, instance and
 * user code from the process table operations, and requests are built from the local process row.
 * When a derived InternalProcess throws NameInUse, the item renames the local process, re-keys its
 * queue entry and returns Renamed. DataNotFound deletes the local process and returns Deleted, and
 * other errors are rethrown.
 */
using System;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue
{
    public abstract class BaseProcessQueueItem : BaseCRUDQueueItem
    {
        protected IXm8ProcessTableOperations _xm8ProcessTableOps;

        public override CRUDQueueTaskType Type => CRUDQueueTaskType.Process;

        protected bool ByInstance => false;

        protected BaseProcessQueueItem(string id, IXm8ProcessTableOperations xm8ProcessTableOps)
            : base(id)
        {
            _xm8ProcessTableOps = xm8ProcessTableOps;

            UserXid = xm8ProcessTableOps.Xid;
            InstanceId = xm8ProcessTableOps.InstanceId;
            UserCode = xm8ProcessTableOps.UserCode;
        }

        protected override BasicQueueTaskResponse HandleItemSpecificErrorsIfNeeded(Exception e)
        {
            // Both checks match only NetworkTaskException, so any other exception falls through to
            // the base handler and is rethrown.
            if(e is NetworkTaskException exception && exception.Error == NetworkTaskException.ErrorType.NameInUse)
            {
                Rename();
                return new BasicQueueTaskResponse { Response = BasicQueueResponse.Renamed };
            }

            if(e is NetworkTaskException exception2 && exception2.Error == NetworkTaskException.ErrorType.DataNotFound)
            {
                DeleteProcess();
                return new BasicQueueTaskResponse { Response = BasicQueueResponse.Deleted };
            }

            return base.HandleItemSpecificErrorsIfNeeded(e);
        }

        /// <summary>
        /// Looks up the local process by name and copies its description, process name, instance
        /// and xid into the request sent to the server.
        /// </summary>
        public Ixrerio.Data.NetworkingModels.ProcessRequest GetProcessRequest(int instance, string name)
        {
            var process = _xm8ProcessTableOps.GetUserProcessData(name);
            var request = new Ixrerio.Data.NetworkingModels.ProcessRequest
            {
                Description = process.Description,
                ProcessName = process.Process,
                InstanceId = process.Instance,
                Xid = process.Xid
            };

            return request;
        }

        public Ixrerio.Data.NetworkingModels.ProcessRequest GetUserSpecificProcessRequest(string code)
        {
            return GetProcessRequest(_xm8ProcessTableOps.UserInstanceId, code);
        }

        protected void Rename()
        {
            // If the table operations return null or the same identifier, KeepIdentifierSynced
            // leaves the queue entry untouched.
            var newIdentifier =_xm8ProcessTableOps.RenameUserProcess(Identifier);
            KeepIdentifierSynced(newIdentifier);
        }

        protected void DeleteProcess()
        {
            _xm8ProcessTableOps.DeleteUserProcess(Identifier);
        }
    }
}
