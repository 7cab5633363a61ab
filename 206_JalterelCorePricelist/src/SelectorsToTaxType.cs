namespace Jalterel.Core.Pricelist
{
    public enum SelectorsToTaxType
    {
        /// <summary>
        /// Follows the same 0 to 2 numbering as ItemsToTaxType.
        /// </summary>
        All,            // 0 - Specifies that All selectors are taxed by default
        InList,         // 1 - Specifies that only selectors in List are taxed by default
        NotInList       // 2 - Specifies that all but selectors in List are taxed by default
    }
}
