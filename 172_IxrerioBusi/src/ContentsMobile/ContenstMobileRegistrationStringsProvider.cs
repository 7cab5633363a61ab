/*
 * Supplies the contents mobile registration texts, each read from RS on every property access, so
 * every access returns whatever RS currently yields.
 */
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.ContentsMobile
{
    public class ContenstMobileRegistrationStringsProvider : IRegistrationStringsProvider
    {
        public string SendingEmailText => RS.CM_SENDING_EMAIL;

        public string DeviceEmailText => RS.CM_DEVICE_EMAIL;

        public string DeviceNameText => RS.CM_DEVICE_NAME;

        public string RegistrationDateText => RS.CM_REGISTRATION_DATE;

        public string UnregisterDeviceText => RS.CM_UNREGISTER_DEVICE;

        public string RegisterLinkText => RS.CM_REGISTER_CONTENTS_MOBILE_APPLICATION;

        /// <summary>
        /// Only the header text comes from an RS member without the CM_ prefix.
        /// </summary>
        public string HeaderText => RS.CONTENTS_MOBILE;

        public string UnableToConnectText => RS.CM_COMMUNICATION_ERROR;
    }
}
