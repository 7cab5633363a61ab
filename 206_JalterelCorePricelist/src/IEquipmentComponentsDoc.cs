namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// The price list's equipment components.
    /// </summary>
    public interface IEquipmentComponentsDoc : ICollectionDoc<IEquipmentComponentDoc>
    {
    }
}
