/*
 * A notification to one Xid that wraps an IMessage body, along with its status and timestamps.
 */
using Newtonsoft.Json;

namespace Ixrerio.Data.NetworkingModels
{
    public class Notification : INotification
    {
        public string Id { get; set; }
        public System.Collections.Generic.List<int> TargetDeviceTypes { get; set; }
        public long ToXid { get; set; }

        [JsonIgnore]
        string INotification.Title
        {
            // Title and Summary fall back to an empty string when Message or its value is null.
            get { return Message?.Title ?? string.Empty; }
        }

        [JsonIgnore]
        string INotification.Summary
        {
            get { return Message?.Summary ?? string.Empty; }
        }

        /// <summary>
        /// Copies Id, InstanceId and ToXid. InstanceId is reachable only through the concrete
        /// NotificationMetadata.
        /// </summary>
        public INotificationMetadata ConvertToMetadata()
        {
            return new NotificationMetadata
            {
                Id = this.Id,
                InstanceId = this.InstanceId,
                ToXid = this.ToXid
            };
        }

        public int InstanceId { get; set; }

        /// <summary>
        /// Message is typed as an interface, so Json.NET needs this converter to pick a concrete
        /// message class.
        /// </summary>
        [JsonConverter(typeof(MessageJsonConverter))]
        public IMessage Message { get; set; }

        public NotificationStatus Status { get; set; }
        public System.DateTime Created { get; set; }
        public System.DateTime? Sent { get; set; }
    }
}
