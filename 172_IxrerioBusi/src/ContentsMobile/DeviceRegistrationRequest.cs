/*
 * Data contract carrying the Email, Xid, XnAddr and IsOnline values sent when registering a
 * device.
 */
using System.Runtime.Serialization;

namespace Ixrerio.Busi.ContentsMobile
{
    [DataContract]
    public class DeviceRegistrationRequest
    {
        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Xid { get; set; }

        [DataMember]
        public string XnAddr { get; set; }

        [DataMember]
        public bool IsOnline { get; set; }
    }
}
