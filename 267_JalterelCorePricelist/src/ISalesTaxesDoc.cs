namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Defines a set of sales tax rules.
    /// </summary>
    public interface ISalesTaxesDoc : ICollectionDoc<ISalesTaxDoc>
    {
        /// <summary>
        /// Retrieves a bool indicating if the item is taxable.
        /// </summary>
        bool MultipleTaxRates { get; }
    }
}
