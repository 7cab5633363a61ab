namespace Jalterel.Core.Pricelist
{
    public enum TaxOPType
    {
        /// <summary>
        /// The numeric values are stored, so the order of the members is fixed.
        /// </summary>
        Neither,        // 0 - "Neither"
        TaxOnOP,        // 1 - "Tax On O&P"
        OPOnTax         // 2 - "O&P on Tax"
    }
}
