namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Defines a sales tax rule.
    /// </summary>
    public interface ISalesTaxDoc
    {
        /// <summary>
        /// Gets the item to which the percent should be applied.
        /// </summary>
        string Base { get; }

        /// <summary>
        /// Gets the percentage for the sales tax.
        /// </summary>
        double Rate { get; }

        /// <summary>
        /// Gets the item to which the counted items (items which will be taxed) should be tallied (summed).
        /// </summary>
        string Result { get; }

        /// <summary>
        /// Gets how the order items should be taxed when the selector(s) are in, not in the list or taxed by itemslist
        /// </summary>
        ItemsToTaxType ItemsToTax { get; }

        /// <summary>
        /// Gets or sets the list of items that determines what items should be taxed.
        /// </summary>
        string ItemList { get; set; }

        /// <summary>
        /// Gets or sets the names of the exception collection
        /// </summary>
        string ExceptionsName { get; set; }

        /// <summary>
        /// Gets or sets the ItemListContents (ItemList name to pull items from for taxation
        /// </summary>
        string ItemListContents { get; set; }

        /// <summary>
        /// Gets the exception item list for the tax
        /// </summary>
        IExceptionsDoc Exceptions { get; }

        /// <summary>
        /// Gets how the order items should be taxed when the task is op or not op
        /// </summary>
        TaxOPType TaxOP { get; }

        /// <summary>
        /// Gets how the order items should be taxed when the task is tax1 or tax2
        /// </summary>
        TaxJobType TaxJob { get; }
    }
}
