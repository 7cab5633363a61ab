using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.MP.ControlCenter.Data
{
    /// <summary>
    /// Data about Notifications
    /// </summary>
    public static class NotificationData
    {
        #region Fields
        private const string CustomMessageIcon = "Memail";
        private const string AlertIcon = "Merror";
        private const string JalterelMessageIcon = "Vw";
        private const string MultipleMessagesIcon = "RR";
        private const string MigrationNotificationIcon = "VA";
        #endregion

        /// <summary>Gets icon for migration</summary>
        public static string GetIconForMigrationNotification()
        {
            return MigrationNotificationIcon;
        }

        #region Methods

        /// <summary>
        /// Gets the icon to use for this message
        /// </summary>
        /// <param name="number">Number of notifications</param>
        /// <returns>RR if not a single icon, or the notification icon with the number</returns>
        public static string GetIconForMultipleNotification(int number)
        {
            // Produces the multiple-messages icon followed by the count, for example "RR5" for 5
            // notifications.
            return GetIconFromNotificationType(null) + number;
        }

        /// <summary>
        /// Gets the icon to be used for this notification
        /// Used when there is just 1 notification
        /// </summary>
        /// <param name="type">Type to get</param>
        /// <returns>Symbol corresponding to the icon</returns>
        public static string GetIconFromNotificationType(NotificationType? type)
        {
            // Null means more than one notification, so the multiple-messages icon is used.
            if (type == null)
            {
                return MultipleMessagesIcon;
            }

            switch (type)
            {
                case NotificationType.ALERT:
                    return AlertIcon;

                case NotificationType.XACT_NOTE:
                case NotificationType.XACT_NOTE_CLOSED:
                    return JalterelMessageIcon;

                case NotificationType.CUSTOM_MESSAGE:
                    return CustomMessageIcon;
            }

            // Types not listed above use the alert icon.
            return AlertIcon;
        }
        #endregion
    }
}
