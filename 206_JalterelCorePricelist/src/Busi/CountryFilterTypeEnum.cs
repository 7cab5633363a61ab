/*
 * Serializable data-contract enum choosing no country filter (0), US (1) or Canada (2).
 */
using System.Runtime.Serialization;

namespace Jalterel.Core.Pricelist.Busi
{
    [DataContract]
    public enum CountryFilterTypeEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        US = 1,

        [EnumMember]
        Canada = 2
    }
}
