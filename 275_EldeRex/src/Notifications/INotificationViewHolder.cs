/*
 * Holder that binds a single INotificationView.
 */
namespace EldeRex.Notifications
{
    public interface INotificationViewHolder
    {
        void Bind(INotificationView notificationView);
    }
}
