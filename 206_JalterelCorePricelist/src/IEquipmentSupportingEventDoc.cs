namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// An equipment supporting event.
    /// </summary>
    public interface IEquipmentSupportingEventDoc : ISupportingEventDoc
    {
    }
}
