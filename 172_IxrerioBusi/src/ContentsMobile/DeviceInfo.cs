/*
 * Serializable device record with an empty contract namespace; the local date is computed on
 * access and is not serialized.
 */
using System.Runtime.Serialization;
using System;

namespace Ixrerio.Busi.ContentsMobile
{
    [DataContract(Namespace = "")]
    public class DeviceInfo
    {
        [DataMember]
        public string DeviceName { get; set; }

        [DataMember]
        public DateTime RegistrationDate { get; set; }

        [DataMember]
        public string DeviceId { get; set; }

        /// <summary>
        /// ToLocalTime treats an Unspecified date as UTC and leaves a Local one unchanged.
        /// </summary>
        public DateTime LocalRegistrationDate => RegistrationDate.ToLocalTime();
    }
}
