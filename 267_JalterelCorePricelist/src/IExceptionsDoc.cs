namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Contains a collection of <see cref="IExceptionDoc"/> items.
    /// </summary>
    public interface IExceptionsDoc : ICollectionDoc<IExceptionDoc>
    {
        /// <summary>
        /// Gets or sets the name of the collection.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the exceptions collection encompassing sales tax rules
        /// </summary>
        TaxableDefault TaxDefault { get; set; }
    }
}
