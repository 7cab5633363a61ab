/*
 * Maps server notification types to Android notification channel ids and registers the channels
 * with the system. CreateNotificationChannels must run before notifications are posted to those
 * channels. GetChannelId gives the channel to post on, and any unmapped type falls back to the
 * general channel.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Ixrerio.Data.NetworkingModels;

namespace EldeRex.Notifications
{
    public class NotificationChannelHelper
    {
        private const string NotificationChannelAppUpdates = "com.fendanex.jalterel.AppUpdates";
        private const string NotificationChannelMessages = "com.fendanex.jalterel.Messages";
        private const string NotificationChannelProjects = "com.fendanex.jalterel.Projects";
        private const string NotificationChannelGeneral = "com.fendanex.jalterel.General";
        private const string NotificationChannelWeather = "com.fendanex.jalterel.Weather";

        public void CreateNotificationChannels(Context context)
        {
            // Notification channels exist only from Android 8.0 (API 26); on older versions
            // nothing is registered and channel ids are ignored.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                NotificationManager notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;
                // Five channels are registered, one for each distinct channel id in the map.
                notificationManager.CreateNotificationChannel(CreateChannel(NotificationType.ProgramUpdate));
                notificationManager.CreateNotificationChannel(CreateChannel(NotificationType.User));
                notificationManager.CreateNotificationChannel(CreateChannel(NotificationType.SmartObject));
                notificationManager.CreateNotificationChannel(CreateChannel(NotificationType.Fendanex));
                notificationManager.CreateNotificationChannel(CreateChannel(NotificationType.WeatherAlert));
            }
        }

        public string GetChannelId(NotificationType notificationType)
        {
            if (!notificationTypeToChannelId.TryGetValue(notificationType, out string channelId))
            {
                // Types missing from the map, including future server values, still get a valid,
                // registered channel.
                return NotificationChannelGeneral;
            }

            return channelId;
        }

        /// <summary>
        /// Builds a channel from the two maps: the type gives the id and the id gives the localized
        /// name.
        /// </summary>
        private NotificationChannel CreateChannel(NotificationType type)
        {
            // The type must be in the map: otherwise channelId is null and the next lookup throws
            // ArgumentNullException.
            notificationTypeToChannelId.TryGetValue(type, out string channelId);
            channelIdToChannelName.TryGetValue(channelId, out string channelName);
            // The settings below give default importance with no vibration. Private lockscreen
            // visibility hides the notification content on a secure lock screen.
            NotificationImportance importance = NotificationImportance.Default;
            NotificationChannel notificationChannel = new NotificationChannel(channelId, channelName, importance);
            notificationChannel.EnableVibration(false);
            notificationChannel.LockscreenVisibility = NotificationVisibility.Private;
            return notificationChannel;
        }

        /// <summary>
        /// Team management messages share the Messages channel, so that type gets no channel of its
        /// own. The types are the server's (015): project messages are SmartObject ones, user messages
        /// the Messages, instance (team) messages the team management ones, company messages the general ones.
        /// </summary>
        private IDictionary<NotificationType, string> notificationTypeToChannelId = new Dictionary<NotificationType, string>()
        {
            { NotificationType.ProgramUpdate, NotificationChannelAppUpdates },
            { NotificationType.SmartObject, NotificationChannelProjects },
            { NotificationType.User, NotificationChannelMessages },
            { NotificationType.Instance, NotificationChannelMessages },
            { NotificationType.Fendanex, NotificationChannelGeneral },
            { NotificationType.WeatherAlert, NotificationChannelWeather }
        };

        /// <summary>
        /// The display names come from the shared localized string resources, keyed by channel id,
        /// so each of the five ids needs an entry here.
        /// </summary>
        private IDictionary<string, string> channelIdToChannelName = new Dictionary<string, string>()
        {
            { NotificationChannelAppUpdates, Shared.Res.RS.APP_UPDATES },
            { NotificationChannelMessages, Shared.Res.RS.MESSAGES },
            { NotificationChannelProjects, Shared.Res.RS.PROJECTS },
            { NotificationChannelGeneral, Shared.Res.RS.GENERAL },
            { NotificationChannelWeather, Shared.Res.RS.WEATHER }
        };
    }
}
