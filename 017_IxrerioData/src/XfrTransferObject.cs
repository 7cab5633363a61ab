/*
 * Data-contract message describing the outcome of transferring one item: its data type, profile
 * code, code, description, status and a reason text. XfrStatus lists the five possible outcomes
 * and serializes under the contract name XfrStatus.
 */
using System.Runtime.Serialization;

namespace Ixrerio.Data
{
    [DataContract]
    public class XfrTransferObject
    {
        [DataMember]
        public XfrDataType DataType { get; set; }

        [DataMember]
        public XfrStatus Status { get; set; }

        [DataMember]
        public string ProfileCode { get; set; }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Desc { get; set; }

        [DataMember]
        public string Reason { get; set; }
    }

    /// <summary>
    /// Unknown comes first, so it is the default value 0, including for a Status that was never
    /// set.
    /// </summary>
    [DataContract(Name = "XfrStatus")]
    public enum XfrStatus
    {
        [EnumMember]
        Unknown,
        [EnumMember]
        Fail,
        [EnumMember]
        Success,
        [EnumMember]
        Abort,
        [EnumMember]
        Skip
    }
}
