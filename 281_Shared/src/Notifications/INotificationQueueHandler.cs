/*
 * Lets callers wait until the notification queue has been processed and change a notification's
 * status by key.
 */
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Core.Interface.ITables;

namespace Shared.Notifications
{
	public interface INotificationQueueHandler
	{
        Task<bool> WaitForQueueToBeProcessed();

        void ChangeStatus(NotificationKey key, NotificationStatus status);
	}
}
