/*
 * Declares category tags, coverage base types and division types, none with explicit values, so
 * each member equals its zero-based position, e.g. Structural is 0 and PlaceHolder 3.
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
        /// <summary>
        /// A C# identifier cannot start with a digit, so this member needs the leading underscore.
        /// </summary>
        _360_value_total_loss_trades,
        LND,
        FEN,
        WDT,
        XST,
        CNC,
        CON,
        EXC
    }

    public enum CovBaseType
    {
        // ReSharper disable InconsistentNaming
        Structural,
        OtherStructures,
        Contents,
        PlaceHolder
        // ReSharper restore InconsistentNaming
    }

    public enum DivTypeEnum
    {
        /// <summary>
        /// Unknown comes first, so it is 0 and the default of an unset DivTypeEnum.
        /// </summary>
        Unknown,
        Labor,
        // ReSharper disable once InconsistentNaming
        HomeownerLabor,
        Material,
        Equipment
    }

}
