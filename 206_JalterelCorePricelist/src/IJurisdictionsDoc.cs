/*
 * Collection of jurisdictions that also carries shared lists of sales-tax items, exception items
 * and exceptions.
 */
namespace Jalterel.Core.Pricelist
{
    public interface IJurisdictionsDoc : ICollectionDoc<IJurisdictionDoc>
    {
        ISalesTaxItemListsDoc SalesTaxItemLists { get; }
        IExceptionItemsListDoc ExceptionItemsList { get; }
        IExceptionsListDoc ExceptionsList { get; }
    }
}
