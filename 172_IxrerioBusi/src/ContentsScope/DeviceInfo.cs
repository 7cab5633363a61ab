/*
 * A data-contract device record with three serialized members. LocalRegistrationDate is not a
 * DataMember; it is computed on each read by converting RegistrationDate to the local offset.
 */
using System;
using System.Runtime.Serialization;

namespace ContentsScope
{
    [DataContract]
    public class DeviceInfo
    {
        [DataMember]
        public string DeviceName { get; set; }

        [DataMember]
        public DateTimeOffset RegistrationDate { get; set; }

        [DataMember]
        public string DeviceId { get; set; }

        public DateTimeOffset LocalRegistrationDate
        {
            get
            {
                return RegistrationDate.ToLocalTime();
            }
        }
    }
}
