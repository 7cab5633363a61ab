namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// The price list's labor components.
    /// </summary>
    public interface ILaborComponentsDoc : ICollectionDoc<ILaborComponentDoc>
    {
    }
}
