/*
 * Holds the data of a received push notification. DeserializeData rebuilds it from the flat string
 * map a push message delivers. MakeRecord adds the sent time when the notification is turned into
 * a stored record.
 */
using System;
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys;
using Org.Json;
using Shared.Notifications;

namespace EldeRex.Notifications
{
    [Serializable]
    public class NotificationData : PushNotificationData
    {
        /// <summary>
        /// Null when the payload has no sent time; MakeRecord then uses the current time.
        /// </summary>
        public long? SentTime { get; set; }

        public override NotificationRecord MakeRecord()
        {
            NotificationRecord notificationRecord = base.MakeRecord();
            // The UTC sent time is wrapped with the save format's time zone, so stored records all
            // share one zone.
            notificationRecord.Sent = new XWDateTime(LongToLocalDateTime(this.SentTime), SaveFormat.TimeZone);
            return notificationRecord;
        }

        private DateTime LongToLocalDateTime(long? sentTime)
        {
            if (!sentTime.HasValue)
            {
                return DateTime.UtcNow;
            }

            // The value is in milliseconds since the Unix epoch, as Firebase gives it.
            return DateTimeOffset.FromUnixTimeMilliseconds(sentTime.Value).UtcDateTime;
        }

        /// <summary>
        /// Values that begin with "[" or "{" are parsed as nested JSON, so they fill collection and
        /// object properties. All other values stay as strings, and a malformed nested value throws
        /// JSONException.
        /// </summary>
        public static NotificationData DeserializeData(IDictionary<string, string> keyValuePairs)
        {
            var jsonData = new JSONObject();
            foreach (var key in keyValuePairs.Keys)
            {
                var value = keyValuePairs[key];
                if (value.StartsWith("[", StringComparison.InvariantCultureIgnoreCase))
                {
                    jsonData.Put(key, new JSONArray(value));
                }
                else if (value.StartsWith("{", StringComparison.InvariantCultureIgnoreCase))
                {
                    jsonData.Put(key, new JSONObject(value));
                }
                else
                {
                    jsonData.Put(key, value);
                }
            }

            // Null JSON values leave the matching property at its default instead of overwriting
            // it.
            var jsonSerializerSettings = new Newtonsoft.Json.JsonSerializerSettings
            {
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
            };

            return Newtonsoft.Json.JsonConvert.DeserializeObject<NotificationData>(jsonData.ToString(), jsonSerializerSettings);
        }
    }
}
