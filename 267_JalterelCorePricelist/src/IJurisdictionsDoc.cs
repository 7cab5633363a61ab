namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Defines a collection of IJurisdictions - the first listed item being the primary item.
    /// </summary>
    public interface IJurisdictionsDoc : ICollectionDoc<IJurisdictionDoc>
    {
        /// <summary>
        /// Gets or sets the sales tax items definition.
        /// </summary>
        /// <remarks>Although the Jurisdictions Item definition has them,
        /// the Item Lists are accessed under the Name space so we house a reference instead of a
        /// copy (which the Item definition holds)</remarks>
        ISalesTaxItemListsDoc SalesTaxItemLists { get;  }

        /// <summary>
        /// Gets or sets the exception items definition.
        /// </summary>
        IExceptionItemsListDoc ExceptionItemsList { get; }

        /// <summary>
        /// Gets or sets the exceptions definition.
        /// </summary>
        IExceptionsListDoc ExceptionsList { get; }
    }
}
