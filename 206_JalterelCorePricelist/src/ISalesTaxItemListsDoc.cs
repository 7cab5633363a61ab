namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// The named sales tax item lists of the jurisdictions.
    /// </summary>
    public interface ISalesTaxItemListsDoc : ICollectionDoc<ISalesTaxItemListDoc>
    {
    }
}
