namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Defines an exception rule for taxable items.
    /// </summary>
    public interface IExceptionItemDoc
    {
        /// <summary>
        /// Gets or sets the category code.
        /// </summary>
        string Category { get; set; }

        /// <summary>
        /// Gets or sets how the order items should be taxed when the selector(s) are in, not in the list
        /// </summary>
        SelectorsToTaxType SelectorsToTax { get; set; }

        /// <summary>
        /// Gets or sets the selector(s) code
        /// </summary>
        string SelectorsList { get; set; }
    }
}
