namespace Jalterel.Core.Pricelist
{
    public enum TaxableDefault
    {
        /// <summary>
        /// Sets the taxable state that items fall back to when nothing else is given.
        /// </summary>
        Taxable,            // 0 - "Default to Taxable"
        NotTaxable          // 1 - "Default to Non-Taxable"
    }
}
