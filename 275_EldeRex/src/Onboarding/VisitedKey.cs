/*
 * Keys for three lists: item inventory, price list search and macro details.
 */
namespace EldeRex.Onboarding
{
    public enum VisitedKey {
        ItemInventoryList,
        PriceListSearchList,
        MacroDetailList,
    }
}
