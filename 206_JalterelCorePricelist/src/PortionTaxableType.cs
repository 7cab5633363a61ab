namespace Jalterel.Core.Pricelist
{
    public enum PortionTaxableType
    {
        FullAmount,             // 0 - "Full Amount of Item"
        /// <summary>
        /// With OnlyAmountInExcess, tax applies only to the part of the amount above the
        /// non-taxable threshold.
        /// </summary>
        OnlyAmountInExcess      // 1 - "Only the Amount in Excess of Non-Taxable"
    }
}
