/*
 * An exception holds tax settings, an amount and a list of exception items.
 * CreateExceptionItemsDoc returns such a list, and IExceptionItemsDoc is a named collection of
 * items.
 */
namespace Jalterel.Core.Pricelist
{
    public interface IExceptionDoc
    {
        string PLId { get; set; }
        string ExceptionName { get; set; }
        TaxableType Taxable { get; set; }
        PortionTaxableType PortionTaxable { get; set; }
        IExceptionItemsDoc ExceptionItems { get; }
        double Amount { get; set; }
        IExceptionItemsDoc CreateExceptionItemsDoc();
    }

    public interface IExceptionItemsDoc : ICollectionDoc<IExceptionItemDoc>
    {
        string Name { get; set; }
    }
}
