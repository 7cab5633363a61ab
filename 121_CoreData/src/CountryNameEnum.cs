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
        Global,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        DLPro = 2,
        ENGLISH = 3,
        Jalterel = 4,
        LordeVex = 5,
        // Named by 031 (Ixrerio.App.FieldApp: the migration engine), which no version of the enum held; added at the end, no number moved.
        Default = 6,
        // Named by 074 (XV.UI: the valuation writer's owner, property, parameter and writer pages), which no version of the enum held; added at the end, no number moved.
        Any = 7,
        US = 8,
        XV = 9,
    }
}
