using System;
using Core.Sys;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Ixrerio.Data.NetworkingModels;
using Core.Interface.ITables;

namespace Shared.Notifications
{
    /// <summary>
    /// Data model that encompasses push notification
    /// payload.
    /// </summary>
    [Serializable]
    public class PushNotificationData
    {
        /// <summary>
        /// Status of the notification. NotificationStatus Enum maps to respective integer values.
        /// </summary>
        [JsonProperty(PropertyName = "Status")]
        public int Status { get; set; }

        /// <summary>
        /// The inner sub concrete class of IMessage i.e. CollectionUpdate
        /// </summary>
        [JsonProperty(PropertyName = "Message")]
        [JsonConverter(typeof(MessageJsonConverter))]
        public IMessage Message { get; set; }

        /// <summary>
        /// When notification was created
        /// </summary>
        [JsonProperty(PropertyName = "Created")]
        public DateTime Created { get; set; }

        /// <summary>
        /// Used to identify if notification targeted someone on another instance
        /// </summary>
        [JsonProperty(PropertyName = "InstanceId")]
        public int InstanceId { get; set; }

        /// <summary>
        /// Unique Id
        /// </summary>
        [JsonProperty(PropertyName = "Id")]
        public string Id { get; set; }

        /// <summary>
        /// Xid of the person that sent the notification
        /// </summary>
        [JsonProperty(PropertyName = "FromXid")]
        public long? FromXid { get; set; }

        //-------------------------------------------
        // Mapping Methods. Maps Notification Object to NotificationRecord table.
        //-------------------------------------------
        /// <summary>
        /// Makes a NotificationRecord based on the current <see cref="PushNotificationData"/>
        /// </summary>
        /// <returns>A new NotificationRecord</returns>
        public virtual NotificationRecord MakeRecord()
        {
            NotificationRecord record = new NotificationRecord();            

            // Unlike the download path, this mapping does not set Type or Sent, so those fields
            // keep their defaults.
            record.Created = new XWDateTime(Created, SaveFormat.DateTime);
            record.Status = Status;
            // The record's Xid takes the sender's Xid, not the recipient's, and a missing FromXid
            // becomes 0.
            record.Xid = FromXid ?? 0;
            record.Instance = InstanceId;
            record.ID = Id;
            // Message must not be null here, because its Title, From and JSON body are read
            // directly.
            record.Subject = Message.Title;
            record.From = Message.From;
            record.Body = JsonConvert.SerializeObject(Message);

            return record;
        }
    }
}
