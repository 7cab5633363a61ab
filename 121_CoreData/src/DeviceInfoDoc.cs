/*
 * Holds one mobile device's details as attributes of a DeviceInfo XML element: name, OS, language,
 * push token, device ID, registered session, and last login and sync times. Each property reads or
 * writes its own attribute.
 */
using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// DeviceInfoDoc - store mobile device sync and other informations
    /// </summary>
    public class DeviceInfoDoc : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DeviceInfo");
        private static readonly XMLTag ATTR_DEVICE = XMLTagStrings.GetTag("device");
        private static readonly XMLTag ATTR_DEVICE_OS = XMLTagStrings.GetTag("device_os");
        private static readonly XMLTag ATTR_DEVICE_LANGUAGE = XMLTagStrings.GetTag("device_language");
        private static readonly XMLTag ATTR_PUSH_TOKEN = XMLTagStrings.GetTag("push_token");
        private static readonly XMLTag ATTR_DEVICE_ID = XMLTagStrings.GetTag("device_id");
        private static readonly XMLTag ATTR_LASTLOGIN = XMLTagStrings.GetTag("last_login_date");
        private static readonly XMLTag ATTR_LASTSYNC = XMLTagStrings.GetTag("last_sync_date");
        private static readonly XMLTag ATTR_SESSION = XMLTagStrings.GetTag("registered_session");

        public DeviceInfoDoc() : base(TAG_ID) { }
        /// <summary>
        /// Builds a copy of an existing document through the base peer constructor.
        /// </summary>
        public DeviceInfoDoc(DeviceInfoDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Creates the element as a child of the given parent document.
        /// </summary>
        public DeviceInfoDoc(XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        /// <summary>
        /// Reports the same tag that the constructors pass, so the element is identified as
        /// DeviceInfo.
        /// </summary>
        protected override XMLTag EleTag
        {
            get
            {
                return TAG_ID;
            }
        }

        public string DeviceOS
        {
            get { return ReadString(ATTR_DEVICE_OS); }
            set { Write(ATTR_DEVICE_OS, value); }
        }
        public string DeviceLanguage
        {
            get { return ReadString(ATTR_DEVICE_LANGUAGE); }
            set { Write(ATTR_DEVICE_LANGUAGE, value); }
        }
        public string Device
        {
            get { return ReadString(ATTR_DEVICE); }
            set { Write(ATTR_DEVICE, value); }
        }
        public string PushToken
        {
            get { return ReadString(ATTR_PUSH_TOKEN); }
            set { Write(ATTR_PUSH_TOKEN, value); }
        }
        public string RegisteredSession
        {
            get { return ReadString(ATTR_SESSION); }
            set { Write(ATTR_SESSION, value); }
        }
        public string NewDeviceId
        {
            [NotNull]
            get { return ReadString(ATTR_DEVICE_ID); }
            [NotNull]
            set { Write(ATTR_DEVICE_ID, value); }
        }
        /// <summary>
        /// Dates go through ReadDateTime and Write as XWDateTime values rather than as strings.
        /// </summary>
        public XWDateTime LastSyncDate
        {
            get { return ReadDateTime(ATTR_LASTSYNC); }
            set { Write(ATTR_LASTSYNC, value); }
        }
        public XWDateTime LastLoginDate
        {
            get { return ReadDateTime(ATTR_LASTLOGIN); }
            set { Write(ATTR_LASTLOGIN, value); }
        }

        public void Assign(DeviceInfoDoc peer)
        {
            // The cast selects the XactDoc overload of Assign. Without it, overload resolution
            // would pick this method again and recurse without end.
            this.Assign((XactDoc)peer);
        }
    }
}
