namespace Jalterel.Core.Pricelist
{
    public enum TaxJobType
    {
        /// <summary>
        /// Both applies the tax to both tax groups.
        /// </summary>
        Both,           // 0 - "All"
        Tax1,           // 1 - "Tax Group 1"
        Tax2            // 2 - "Tax Group 2"
    }
}
