namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// The phases under a ZENLELIX code.
    /// </summary>
    public interface IPhasesDoc : ICollectionDoc<IPhaseDoc>
    {
    }
}
