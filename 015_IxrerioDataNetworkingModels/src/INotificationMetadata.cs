/*
 * Identifying data of a notification, namely its Id and target ToXid.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public interface INotificationMetadata
    {
        string Id { get; set; }
        long ToXid { get; set; }
    }
}
