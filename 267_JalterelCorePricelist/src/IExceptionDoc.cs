namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Defines a tax exception.
    /// </summary>
    public interface IExceptionDoc
    {
        /// <summary>
        /// Gets the name of the price list from which this sales tax is supplied.
        /// </summary>
        string PLId { get; set; }

        /// <summary>
        /// Gets the exception name.
        /// </summary>
        string ExceptionName { get; set; }

        /// <summary>
        /// Gets the exception taxable type.
        /// </summary>
        TaxableType Taxable { get; set; }

        /// <summary>
        /// Gets the exception portion taxable type.
        /// </summary>
        PortionTaxableType PortionTaxable { get; set; }

        /// <summary>
        /// Gets the exception selectors and categories collection.
        /// </summary>
        IExceptionItemsDoc ExceptionItems { get; }

        /// <summary>
        /// Gets the amount portion to include when calculating the tax.
        /// </summary>
        /// <remarks>If the TaxableType is <see cref="TaxableType.Taxable"/>, a value greater than 0 indicates that only the remainder of this value is taxable.</remarks>
        double Amount { get; set; }
    }
}
