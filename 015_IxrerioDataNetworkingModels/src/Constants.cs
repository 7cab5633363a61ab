/*
 * Header names and a platform number shared by request code. ApiRequestMessage uses DEVICE_ID and
 * XID_LOGIN from here and writes the other header names as literals.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class Constants
    {
        public const string CULTRE_CODE = "CultureCode";

        public const string AUTH_TOKEN = "Authorization";

        public const string INSTANCE_ID = "InstanceId";

        public const string USE_USER_CODE = "UseUserCode";

        public const string PROFILE_CODE = "ProfileCode";

        public const string SESSION_UTC_OFFSET = "UtcOffset";

        public const int PLATFORM = 1;

        /// <summary>
        /// From here down the values are static strings rather than const, so they can be
        /// reassigned at run time.
        /// </summary>
        public static string XID = "Xid";

        public static string XID_LOGIN = "XidLogin";

        public static string DEVICE_ID = "DeviceId";

        public static string USER_CODE = "UserCode";

        public static string USER_RECORD = "UserRecord";
    }
}
