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
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        Adjusted_ACV = 24,
        Adjusted_Replacement_Cost = 25,
        Savings_Recovered = 26,
        TotalPayments = 27,
        // Named by 050 (Ixrerio.Rpt.DataParse), which no version of the enum held; added at the end, no number moved.
        P_LABOR_DEPRECIATION,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        IndemnityGross,
        ClosingGross,
    }
}
