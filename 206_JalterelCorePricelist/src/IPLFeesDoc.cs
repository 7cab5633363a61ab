namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// The price list's fees.
    /// </summary>
    public interface IPLFeesDoc : ICollectionDoc<IPLFeeDoc>
    {
    }
}
