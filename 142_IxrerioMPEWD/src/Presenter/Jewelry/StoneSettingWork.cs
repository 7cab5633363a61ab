/*
 * Names the kinds of stone setting work, RepairProng = 0 through SetStone = 2, each with a
 * Description key.
 */
namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    public enum StoneSettingWork
    {
        [Model.Jewelry.Description("REPAIR_OR_REPLACE_PRONGS")]
        RepairProng,
        [Model.Jewelry.Description("REPAIR_OR_REPLACE_HEAD")]
        RepairHead,
        [Model.Jewelry.Description("SET_STONE_ONLY")]
        SetStone
    }
}
