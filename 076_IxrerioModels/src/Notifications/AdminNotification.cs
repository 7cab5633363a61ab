using System;
using System.Collections.Generic;

using Ixrerio.Models.Instances;

namespace Ixrerio.Models.Notifications
{
    /// <summary>
    /// Represents a notification sent to an instance, or to new users, or both.
    /// </summary>
    public class AdminNotification
    {
        #region Properties
        /// <summary>
        /// Gets or sets the ID used internally to track the notification.
        /// </summary>
        public string Id
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the instance to send the notification to.
        /// </summary>
        public int Instance
        {
            // An int, so an unset instance reads as 0 rather than null. SendToNewUsers decides on
            // its own whether new users are targeted as well.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the title of the notification.
        /// </summary>
        public string Title
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the message body of the notification.
        /// </summary>
        public string Message
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the list of the URLs of any files being attached.  Files are uploaded before
        /// sending the resource to the API, so this should only really be used with GETs, not POSTs.
        /// </summary>
        public IEnumerable<Uri> Attachments
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the custom groups defined by the user.
        /// </summary>
        public IEnumerable<string> Groups
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether new instance users will receive these notifications.
        /// </summary>
        public bool SendToNewUsers
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the xid of the user who created the notification.
        /// </summary>
        public long CreatedBy
        {
            // Holds the same long xid as XidUserMetadata.Xid, not an instance user's string Id.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the date the notification was created.
        /// </summary>
        public DateTime Created
        {
            // Not nullable, so an unset date is DateTime.MinValue rather than missing.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the date the notification was last updated.
        /// </summary>
        public DateTime Updated
        {
            // Also DateTime.MinValue when unset, so on a fresh object Updated is not guaranteed to
            // follow Created.
            get;
            set;
        }
        #endregion
    }
}
