using System.Runtime.Serialization;

namespace Core.Data
{
    /// <summary>
    /// DataContract serializes these members by name, so renaming one breaks data exchanged with
    /// other parties.
    /// </summary>
    [DataContract]
    public enum CountryFilterTypeEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        US,
        [EnumMember]
        Canada //only currently supported filtered country
    }

    /// <summary>
    /// USACAN is the default zero value.
    /// </summary>
    public enum CountryProductType
    {
        USACAN,
        Global
    }
}
