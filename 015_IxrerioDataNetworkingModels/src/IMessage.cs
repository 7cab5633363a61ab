/*
 * The common shape of message bodies: a read-only notification type plus title, summary and
 * sender.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public interface IMessage
    {
        NotificationType NotificationType { get; }
        string Title { get; set; }
        string Summary { get; set; }
        string From { get; set; }
    }
}
