namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Implicit values from BaseAmount = 0 to RCBPendUnGrouped = 23. Inserting a member shifts
    /// every later value, so append new pieces at the end.
    /// </summary>
    public enum PTDataPiece
    {
        BaseAmount,
        BSC,
        Addons,
        SalesTax,
        ReplacementCost,
        RecoverableDepreciation,
        NonRecoverableDepreciation,
        Depreciation,
        ACV,
        SalvageInsured,
        SalvageOther,
        SalvageTotal,
        AdjustedTotal,
        ARC,
        EffectiveARC,
        RCBEstimatedTotal,
        RCBPaid,
        RCBPreviouslyPaid,
        RCBEstimatedRemaining,
        RCBDeferredPayment,
        RCBCurrentPayment,
        RCBPaidItems,
        RCBPendGrouped,
        RCBPendUnGrouped,
    }
}
