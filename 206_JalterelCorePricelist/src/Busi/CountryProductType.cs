namespace Jalterel.Core.Pricelist.Busi
{
    public enum CountryProductType
    {
        /// <summary>
        /// Tells a United States and Canada product apart from a global one.
        /// </summary>
        USACAN, Global
    }
}
