/*
 * Awaitable wait on the notification queue that returns a bool, plus status changes keyed by
 * NotificationKey.
 */
using System.Threading.Tasks;
using Core.Interface.ITables;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Notifications
{
    public interface INotificationQueueHandler
    {
        Task<bool> WaitForQueueToBeProcessed();
        void ChangeStatus(NotificationKey key, NotificationStatus status);
    }
}
