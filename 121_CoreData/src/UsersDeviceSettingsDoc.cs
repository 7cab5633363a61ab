/*
 * Container for USERS that holds UserDeviceSettingsDoc children; each child can be created with
 * this container as its parent.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data
{
    public class UsersDeviceSettingsDoc : XactDocContainer<UserDeviceSettingsDoc>
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("USERS");

        public UsersDeviceSettingsDoc() : base(TAG_NAME) { }
        public UsersDeviceSettingsDoc([NotNull]XactDoc parent) : base(parent, TAG_NAME) { }
        public UsersDeviceSettingsDoc([NotNull]UsersDeviceSettingsDoc peer) : base(peer) { }
    }
}
