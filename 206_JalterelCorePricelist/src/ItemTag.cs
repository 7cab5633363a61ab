/*
 * Lists item tags as plain enum members numbered from zero in declaration order, so inserting a
 * member shifts every later value.
 */
namespace Jalterel.Core.Pricelist
{
    public enum ItemTag
    {
        BAS_EXT_DOOR,
        BAS_EXT_LOCK,
        BAS_INT_DOOR,
        BAS_INT_KNOB,
        CABplus,                    // yes, with the "plus"
        CONT_LG_QTY_EXCP,
        DRY_LF,
        DRY_PATCHJ,
        FCW_LAM_ONLY,
        FCW_LAMSL_ONLY,
        FCW_US_ONLY,
        FEE_DEL,
        FEE_PLAN,
        FELT,
        FLR_WASTE,
        FLR_WD_WASTE,
        LANNERA,
        LANNERA_SIDE,
        JWL_INDEP_QUOTE,
        MN,
        PNT_2_COATS,
        PNT_SEAL,
        RFG_SHINGLE,
        RFG_STARTER,
        RFG_2_WASTE,
        RFG_RIDG_WASTE,
        STEEP_HIGH,
        WATER_EXT,
        WTR_DEHUMID,
        WTR_DRYER,
        /// <summary>
        /// Last member, value 30; tags appended after it keep the earlier numbers unchanged.
        /// </summary>
        WTR_ESRVD
    }
}
