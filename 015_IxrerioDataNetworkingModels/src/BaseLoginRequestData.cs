using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    /// <summary>
    /// Device and push registration fields sent with every login.
    /// </summary>
    public class BaseLoginRequestData
    {
        /// <summary>
        /// Selects the push certificate on iOS; Unknown is 0, the default when unset.
        /// </summary>
        public enum iOSCertOptions
        {
            Unknown = 0,

            US = 1,

            Uk = 2,

            Enterprise = 3,

            // Named by 130, which no version of the enum held; added at the end, no number moved.
            SIGNIN = 4,

            // Named by 275 (the Android app's Preferences.PushCertOptions), which no version of the enum held; added at the end, no number moved.
            Prod = 5
        }

        /// <summary>
        /// Unique Identifier for the device.
        /// </summary>
        public string DeviceId { get; set; }

        /// <summary>
        /// Friendly name for the device.  i.e. Android Phone, iPad....?
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// Full OS Name should include version
        /// </summary>
        public string OperatingSystem { get; set; }

        /// <summary>
        /// Which platform this request is
        /// </summary>
        public int Platform { get; set; }

        /// <summary>
        /// The unique identifier for this device for push notifications
        /// </summary>
        public string PushId { get; set; }

        /// <summary>
        /// Which version of Xact Mobile the User is logging in from.
        /// </summary>
        public string AppVersion { get; set; }

        /// <summary>
        /// Only used for iOS builds.  Indicates if the push id is from the sandbox server.
        /// </summary>
        public bool IsSandbox { get; set; }

        /// <summary>
        /// Only used for iOs push notifications.  indicates which certificate is required.  
        /// </summary>
        public iOSCertOptions CertOption { get; set; }

        // Named by Shared (281's SignInModel): the instance types the client works with.
        public List<Core.Sys.InstanceType> SupportedInstanceTypes { get; set; }

        /// <summary>
        /// Notification types the client wants pushed.  Useful for targeting specific things like smart object changes per instance.  Server will 
        /// also use this to send only push notifications the client needs
        /// </summary>
        public ISet<NotificationType> SupportedNotificationTypes { get; set; } = new HashSet<NotificationType> {
            NotificationType.SmartObject, 
            NotificationType.ProgramUpdate,
            NotificationType.Instance,
            NotificationType.Fendanex,
            NotificationType.User, 
            NotificationType.PricingTask,
            NotificationType.XCOItem
        };
    }
}
