/*
 * Bridges notification status changes to the global sync queue, resolved from the IoC container on
 * each call. ChangeStatus enqueues an update task and logs instead of throwing when enqueueing
 * fails; WaitForQueueToBeProcessed lets a download wait until pending update tasks have run.
 */
using Core.Interface.ITables;
using Shared.Logging;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Shared;
using System;
using System.Linq;
using System.Threading.Tasks;
using Shared.Res;
using Shared.Messages;
using Ixrerio.Data.NetworkingModels;
using Shared.IoC;
using TinyMessenger;

namespace Shared.Notifications
{
    public class NotificationQueueHandler : INotificationQueueHandler
    {
        public void ChangeStatus(NotificationKey key, NotificationStatus status)
        {
            // The task is built from the key's ID alone; status appears only in the failure log.
            IGlobalQueueTask changeStatusTask = IoCContainer.Instance.Resolve<IGlobalQueueItemFactory>().CreateUpdateNotificationTask(key.ID);
            IQueueManager<IGlobalQueueTask> queue = IoCContainer.Instance.Resolve<IQueueManager<IGlobalQueueTask>>();
            try
            {
                queue.Enqueue(changeStatusTask);
            }
            catch (Exception e)
            {
                IMobileLogger logger = IoCContainer.Instance.Resolve<IMobileLogger>();
                logger.Log(MessageLevel.ERROR, MessageSensitivity.NONE, $"Enqueuing notification task with id {changeStatusTask.Identifier} to global queue failed. " + $"The notification was attempting to update its status to {status}");
                logger.LogException(e);
            }
        }

        public async Task<bool> WaitForQueueToBeProcessed()
        {
            IQueueManager<IGlobalQueueTask> queue = IoCContainer.Instance.Resolve<IQueueManager<IGlobalQueueTask>>();

            // A null queue or one with no pending update tasks returns true at once, since the
            // comparison with true is false.
            if (queue?.QueuedItemsSnapshot.Any(x => x.Type == GlobalQueueTaskType.UPDATE_NOTIFICATION) == true)
            {
                queue.StartQueueIfNeeded();
                
                // After the run completes, any update task still queued counts as unsent and
                // yields false.
                await queue.QueueTask;

                //Check queue for canceled notifications.
                return !queue.QueuedItemsSnapshot.Any(x => x.Type == GlobalQueueTaskType.UPDATE_NOTIFICATION);
            }

            return true;
        }
    }
}
