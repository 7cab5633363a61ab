namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// The named exception lists of the jurisdictions.
    /// </summary>
    public interface IExceptionsListDoc : ICollectionDoc<IExceptionsDoc>
    {
    }
}
