/*
 * Two display modes: choosing a price list, or repair-versus-replace data.
 */
namespace Ixrerio.Busi.SolveLioRoofRepair
{
    public enum DisplayType
    {
        ChoosePriceList,
        RepairVsReplaceData
    }
}
