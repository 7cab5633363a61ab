namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Defines a burden tax item.
    /// </summary>
    public interface IBurdenTaxDoc
    {
        /// <summary>
        /// Gets the description of the burden tax.
        /// </summary>
        string Type { get; }

        /// <summary>
        /// Gets the percent rate of the burden tax.
        /// </summary>
        double Rate { get; }

        /// <summary>
        /// Gets the price list id from which the burden tax resides.
        /// </summary>
        string PLId { get; }
    }
}
