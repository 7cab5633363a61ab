/*
 * Push message about an instance. Its notification type is always Instance, and it carries the
 * instance id and name, a title, summary, sender and url.
 */
using Newtonsoft.Json;

namespace Ixrerio.Data.NetworkingModels
{
    public class InstanceMessage : IMessage, IUrl
    {
        public NotificationType NotificationType => NotificationType.Instance;

        public int InstanceId { get; set; }

        public string InstanceName { get; set; }

        public string Title { get; set; }

        public string Summary { get; set; }
        //Message Sender
        public string From { get; set; }

        public string Url { get; set; }
    }
}
