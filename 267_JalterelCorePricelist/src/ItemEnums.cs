namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Tags that mark items for special handling; matched by member name.
    /// </summary>
    public enum ItemTag
    {
        BAS_EXT_DOOR,
        BAS_EXT_LOCK,
        BAS_INT_DOOR,
        BAS_INT_KNOB,
        CABplus,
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
        LANNERA_ROOF,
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
        WTR_ESRVD
    }

    /// <summary>
    /// What kind of row an item entry stands for. Components can appear as items.
    /// </summary>
    public enum ItemTypeEnum
    {
        PLItem, // initial item
        MaterialComp, // Ex: Item has material comp: 'FCW RFLTM', the material comp would be represented as item.
        LaborComp, // Ex: same story as materialcomp, but as a labor comp.
        EquipmentComp, // same story as materialcomp, but as an equipment comp.
        Unknown // unknown type - mostly used on the client side for parity.
    }
}
