/*
 * Category tag names. Members have no explicit values, so each takes its position from zero;
 * inserting or reordering members renumbers every later one. A leading underscore lets
 * _360_value_total_loss_trades start with a digit.
 */
namespace Jalterel.Core.Pricelist
{
    public enum CategoryTag
    {
        APM,
        APP,
        APP_APM,
        CGN,
        CLN,
        CONT_CLEAN,
        CONT_CLEAN_AND_FEES,
        DMO,
        DOOR_HDWR,
        ELE,
        EQU,
        FCC,
        FCV,
        FCW,
        FEE,
        FNH,
        HVC,
        LAB,
        PNT,
        RFG,
        SDG,
        WALL_WINDOW,
        FLOORING,
        FCR,
        FCS,
        FCT,
        WTR,
        MEC,
        finish_carpentry,
        rough_framing,
        CLD,
        PLA,
        DRY,
        _360_value_total_loss_trades,
        LND,
        FEN,
        WDT,
        XST,
        CNC,
        CON,
        EXC
    }
}
