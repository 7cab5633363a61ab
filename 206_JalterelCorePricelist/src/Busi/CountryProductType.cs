namespace Jalterel.Core.Pricelist.Busi
{
    public enum CountryProductType
    {
        /// <summary>
        /// Tells a United States and Canada product apart from a global one.
        /// </summary>
        USACAN, Global,
        // Named by 281 (Shared's AddressModel) for a member this enum holds under another name; added at the end as the same number, no number moved.
        USA = USACAN
    }
}
