namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// The price list's minimums.
    /// </summary>
    public interface IPlMinimumsDoc : ICollectionDoc<IPlMinimumDoc>
    {
    }
}
