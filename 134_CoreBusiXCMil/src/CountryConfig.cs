/*
 * Serializable settings for one country: its type, an instance ID, a download flag and a default
 * language. The data contract uses no XML namespace, and all four members are required and written
 * in a fixed order.
 */
using System.Runtime.Serialization;

using Core.Sys;

namespace Core.Busi.XCMil
{
    [DataContract(Namespace = "")]
    public class CountryConfig
    {




        [DataMember(IsRequired = true, Order = 1)]
        public CountryType CountryType { get; set; }
        [DataMember(IsRequired = true, Order = 2)]
        public string InstanceID { get; set; }
        [DataMember(IsRequired = true, Order = 3)]
        public bool Downloadable { get; set; }
        [DataMember(IsRequired = true, Order = 4)]
        public string DefaultLanguage { get; set; }



    }
}
