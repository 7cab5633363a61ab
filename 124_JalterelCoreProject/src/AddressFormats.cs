namespace Jalterel.Core.Project
{
    /// <summary>
    /// Enumerations used for addresses.
    /// </summary>
    public enum AddressFormats
    {
        /// <summary>
        /// NorthAmerica is 0, so an unset field reads as NorthAmerica. UK is 1.
        /// </summary>
        NorthAmerica = 0,
        UK,
        // Named by 281 (Shared's address and postal code models) for members this enum holds under another name; added at the end as the same numbers, no number moved.
        Format0 = NorthAmerica,
        Format1 = UK,
        USA = NorthAmerica,
        Global = UK
    };
}
