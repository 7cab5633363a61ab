namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// The palette's ZENLELIX codes.
    /// </summary>
    public interface ICSICodesDoc : ICollectionDoc<ICSICodeDoc>
    {
    }
}
