namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// The price list's material components.
    /// </summary>
    public interface IMaterialComponentsDoc : ICollectionDoc<IMaterialComponentDoc>
    {
    }
}
