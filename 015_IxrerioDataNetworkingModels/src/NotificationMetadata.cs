/*
 * Identifying data built by Notification.ConvertToMetadata; it adds InstanceId to the interface's
 * Id and ToXid.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class NotificationMetadata : INotificationMetadata
    {
        public string Id { get; set; }
        public int InstanceId { get; set; }
        public long ToXid { get; set; }
    }
}
