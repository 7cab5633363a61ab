/*
 * Callback that names a dismissed notification by its string id.
 */
namespace EldeRex.Notifications
{
    public interface IOnNotificationDismissedListener
    {
        void OnNotificationDismissed(string notificationId);
    }
}
