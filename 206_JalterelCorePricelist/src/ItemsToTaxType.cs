namespace Jalterel.Core.Pricelist
{
    public enum ItemsToTaxType
    {
        /// <summary>
        /// The numeric values are in the comments because they are stored, so the order of the
        /// members must not change.
        /// </summary>
        All,            // 0 - Specifies that All items are taxed by default
        InList,         // 1 - Specifies that only Items in List are taxed by default
        NotInList       // 2 - Specifies that all but Items in List are taxed by default
    }
}
