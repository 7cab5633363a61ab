namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// The named exception item lists of the jurisdictions.
    /// </summary>
    public interface IExceptionItemsListDoc : ICollectionDoc<IExceptionItemsDoc>
    {
    }
}
