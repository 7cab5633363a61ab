/*
 * Base for queued create, update and delete sync tasks: subclasses supply Op, Type and
 * InternalProcess, and Process runs InternalProcess. Process sends any exception to an overridable
 * handler, which rethrows unless a subclass turns it into a response. KeepIdentifierSynced lets a
 * subclass change Identifier while re-saving the item in the queue store.
 */
using System;
using System.Threading.Tasks;
using Shared.IoC;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Shared;
using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue
{
    public abstract class BaseCRUDQueueItem : ICRUDQueueTask
    {
        public const int UserInstanceId = 0;

        public abstract CRUDQueueOperation Op { get; }

        public abstract CRUDQueueTaskType Type { get; }

        public string Identifier { get; protected set; }

        public int InstanceId { get; protected set; }
        
        public string UserCode { get; protected set; }

        public long UserXid { get; protected set; }

        protected abstract Task<BasicQueueTaskResponse> InternalProcess();
        
        public BaseCRUDQueueItem(string id)
        {
            Identifier = id;
        }

        public async Task<BasicQueueTaskResponse> Process()
        {
            try
            {
                return await InternalProcess();
            }
            catch(Exception error)
            {
                return HandleItemSpecificErrorsIfNeeded(error);
            }
        }

        protected void KeepIdentifierSynced(string newIdentifier)
        {
            using (var queueSaver = IoCContainer.Instance.Resolve<IQueueSaver<ICRUDQueueTask>>())
            {
                if (newIdentifier == null || newIdentifier == Identifier)
                {
                    return;
                }

                // Delete runs while Identifier still holds the old value and Insert runs after the
                // new one is set, so the stored entry moves to the new identifier; if no saver
                // resolves, Identifier still changes but nothing is saved.
                queueSaver?.Delete(this);
                Identifier = newIdentifier;
                queueSaver?.Insert(this);
            }
        }

        protected virtual BasicQueueTaskResponse HandleItemSpecificErrorsIfNeeded(Exception e)
        {
            throw e;
        }
    }
}
