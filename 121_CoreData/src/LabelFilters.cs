using System;

namespace Core.Data
{
    /// <summary>
    /// Each member is one bit, so values can be combined.
    /// </summary>
    [Flags]
    public enum LabelFilters
    {
        None        = 0,
        Labor       = 1 << 0,
        Materials   = 1 << 1,
        Equipment   = 1 << 2,
        Others      = 1 << 3,
        /// <summary>
        /// All covers bits 0 to 3 only; Sublimit and Contents have to be added to it separately.
        /// </summary>
        All         = Labor | Materials | Equipment | Others,
        Sublimit    = 1 << 4,
        Contents    = 1 << 5,
        // Named by 194_IxrerioDataProjDoc, which no version of the enum held; added at the end, no number moved.
        LineItem      = 1 << 6,
        GroupingLabel = 1 << 7,
        Note          = 1 << 8,
        UserMarked    = 1 << 9,
        SketchLabels  = 1 << 10,
        // Named by 063, which no version of the enum held; added at the end, no number moved.
        FactUsageSystem = 1 << 11,
        // Named by 077 (Ixrerio.Busi.EDPL), which no version of the enum held; added at the end, no number moved.
        Cat                       = 1 << 12,
        Sel                       = 1 << 13,
        Act                       = 1 << 14,
        MILCont                   = 1 << 15,
        Valid                     = 1 << 16,
        MiscVisible               = 1 << 17,
        SuppUsr                   = 1 << 18,
        SuppACC                   = 1 << 19,
        Public                    = 1 << 20,
        Own                       = 1 << 21,
        Other                     = 1 << 22,
        AllAdmin                  = 1 << 23,
        Loss                      = 1 << 24,
        AllDev                    = 1 << 25,
        AllEst                    = 1 << 26,
        OtherDev                  = 1 << 27,
        CommercialEasyDesignerCos = 1 << 28,
        CommercialPast            = 1 << 29,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        CompanyCore               = 1 << 30,
        System                    = 1 << 31,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved. All 32 bits are taken: LBRMATEQU is the three it names, the others set no bit of their own.
        LBRMATEQU = Labor | Materials | Equipment,
        All_MasterCategory_UnusableCategory_BackChargeEntry = None,
        BothPLs = None,
        CmpOnly = None,
        Discount = None,
        EfActFilter = None,
        EfCatFilter = None,
        EfSelFilter = None,
        ItemLabel = None,
        NonParentingItemLabel = None,
        OP1 = None,
        P = None,
        SV1 = None,
        StdProtItemCat = None,
        U = None,
        UDF1 = None,
        LA1 = None,
        EXTRA = None,
    }
}
