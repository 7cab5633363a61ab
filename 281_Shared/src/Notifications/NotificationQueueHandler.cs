/*
 * Bridges notification status changes and the global sync queue.
 */
using Shared.IoC;
using Shared.Logging;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Shared;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Interface.ITables;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Notifications
{
	public class NotificationQueueHandler : INotificationQueueHandler
	{
		/// <summary>
		/// Queues an update task built from the key's ID; status goes only into the failure log. An
		/// enqueue failure is logged as critical with the task's identifier and type and is not
		/// rethrown.
		/// </summary>
		public void ChangeStatus(NotificationKey key, NotificationStatus status)
		{
			var globalQueueItemFactory = IoCContainer.Instance.Resolve<IGlobalQueueItemFactory>();
			var globalQueueManager = IoCContainer.Instance.Resolve<IQueueManager<IGlobalQueueTask>>();

			var globalQueueTask = globalQueueItemFactory.CreateUpdateNotificationTask(key.ID);
			try
			{
				globalQueueManager.Enqueue(globalQueueTask);
			}
			catch (System.Exception ex)
			{
				var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
				logger.Log(MessageLevel.Critical, MessageSensitivity.NonUserData, $"Enqueuing notification task with id {globalQueueTask.Identifier} to global queue failed. " +
					$"The notification was attempting to update its status to {status}");
				logger.LogException(ExceptionLevel.Unhandled, ex, new Dictionary<string, string>
				{
					{ Logging.AnalyticsStrings.LoggingKey.ItemID, globalQueueTask.Identifier },
					{ Logging.AnalyticsStrings.LoggingKey.ItemType, globalQueueTask.Type.ToString() }
				});
			}
		}

		/// <summary>
		/// Returns true at once when the queue manager is missing or holds no email-notification
		/// updates. Otherwise it starts the queue, waits for its current run, and returns true only
		/// if no such updates remain.
		/// </summary>
		public async Task<bool> WaitForQueueToBeProcessed()
		{
			var globalQueueManager = IoCContainer.Instance.Resolve<IQueueManager<IGlobalQueueTask>>();
			var queueContainsEmailNotifications = globalQueueManager?.QueuedItemsSnapshot.Any(x => x.Type == GlobalQueueTaskType.UpdateEmailNotification) ?? false;

			if(queueContainsEmailNotifications)
			{
				globalQueueManager.StartQueueIfNeeded();
				await globalQueueManager.QueueTask;
				return !globalQueueManager.QueuedItemsSnapshot.Any(x => x.Type == GlobalQueueTaskType.UpdateEmailNotification);
			}

			return true;
		}
	}
}
