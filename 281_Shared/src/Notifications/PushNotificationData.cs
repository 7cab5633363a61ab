/*
 * JSON shape of a push notification, with Message decoded to IMessage by MessageJsonConverter.
 */
using System;
using Ixrerio.Data.NetworkingModels;
using Core.Interface.ITables;
using Core.Sys;
using Newtonsoft.Json;

namespace Shared.Notifications
{
    [Serializable]
    public class PushNotificationData
    {
        [JsonProperty(PropertyName = "Status")]
        public int Status { get; set; }

        [JsonProperty(PropertyName = "Message")]
        [JsonConverter(typeof(MessageJsonConverter))]
        public IMessage Message { get; set; }

        [JsonProperty(PropertyName = "Created")]
        public DateTime Created { get; set; }

        [JsonProperty(PropertyName = "InstanceId")]
        public int InstanceId { get; set; }

        [JsonProperty(PropertyName = "Id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "FromXid")]
        public long? FromXid { get; set; }

        /// <summary>
        /// Converts the payload into a stored record, so Message must be set. A missing FromXid
        /// becomes 0, the message is serialized back to JSON as the body, and its NotificationType
        /// becomes the record type.
        /// </summary>
        public virtual NotificationRecord MakeRecord()
        {
            return new NotificationRecord
            {
                Created = new XWDateTime(Created, SaveFormat.UserFormat),
                Status = Status,
                Instance = InstanceId,
                Xid = FromXid ?? default(long),
                ID = Id,
                Subject = Message.Title,
                From = Message.From,
                Body = JsonConvert.SerializeObject(Message),
                Type = (int)Message.NotificationType
            };
        }
    }
}
