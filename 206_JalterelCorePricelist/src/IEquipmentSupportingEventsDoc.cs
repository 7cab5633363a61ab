namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// The price list's equipment supporting events.
    /// </summary>
    public interface IEquipmentSupportingEventsDoc : ICollectionDoc<IEquipmentSupportingEventDoc>
    {
    }
}
