namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// The price list's labor burden taxes.
    /// </summary>
    public interface IBurdenTaxesDoc : ICollectionDoc<IBurdenTaxDoc>
    {
    }
}
