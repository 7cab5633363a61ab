/*
 * Names price-list item kinds: a plain item, three component kinds, and Unknown.
 */
namespace Jalterel.Core.Pricelist
{
    public enum ItemTypeEnum
    {
        PLItem, MaterialComp, LaborComp, EquipmentComp, Unknown
    }
}
