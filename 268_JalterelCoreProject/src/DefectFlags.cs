namespace Jalterel.Core.Project
{
    /// <summary>
    /// Each value is a fixed index passed to IProjectDoc.UseFixedCodeForDefect, so existing numbers
    /// must never be renumbered or reused; add new flags at the end.
    /// </summary>
    public enum DefectFlags
    {
        // Developers must avoid filling in items where the item does not have any quantities, but keeps showing up in the lin file after a swtich as an empty item with a line number
        Defect50982 = 0,

        /// <summary>
        /// Carries no comment of its own; its meaning shows only where UseFixedCodeForDefect is
        /// called with it.
        /// </summary>
        Defect49219 = 1,

        Defect79414 = 2,

        // 47539.21  Excel insert continue button did not replace notes without MIL items to check.
        Defect47539 = 3,

        // DE47366 Item description using expression and a PL attribute for a range
        Defect47366 = 4,

        // DE46199 Dis-linking an item with activities on locator toolbar
        Defect46199 = 5,

        Defect43810 = 6,

        Defect55788 = 7,

        Defect49996 = 8,

        // 27 iX864 calls should be set to reseet & reprice
        Defect27ResetReprice = 9,

        // 27 iX864 calls should reset all other than specified below
        Defect27NoReset = 10,

        // 27.2 iX864 calls should reset & reprice
        Defect27_2ResetReprice = 11,

        // 27.4 iX864 calls/DE51359 should reset & reprice
        Defect27_4ResetReprice = 12,

        // 27.5 iX864 call should reset & reprice
        Defect27_5ResetReprice = 13,

        // 27.5 iX864 call should reset & reprice for UC IO file loads
        Defect27_5UCResetReprice = 14,

        // 27.5 iX864 call should reset & reprice for SU5 IO file loads
        Defect27_5SU5ResetReprice = 15,

        // 28 iX864 calls should ONLY reset & reprice
        Defect28ResetReprice = 16,

        // 28 iX864 SU4 calls should ONLY reset & reprice
        Defect28Su4ResetReprice = 17,

        // 28 iX864 SU8 calls should ONLY reset & reprice
        Defect28Su8ResetReprice = 18,

        // 28 iX864 SU11 calls should ONLY reset & reprice
        Defect28Su11ResetReprice = 19,

        // 28 iX864 SU14 calls should ONLY reset & reprice
        Defect28Su14ResetReprice = 20,

        // 28 iX864 calls that are already reset & reprice and don't reset their catalogs
        Defect28BadCatDocs = 21,

        //xf31409, DE51664
        Defect51664 = 22,

        // DE53606
        Defect53606 = 23,

        /// <summary>
        /// Values 0 through 71 run without gaps, so the next new flag takes 72.
        /// </summary>
        Defect52442 = 24,

        // Monsoon - 7 (and some 9's) sets the apportion Additional Charge across coverages
        ApportionAdditionalChargeAcrossCoverages = 25,

        // use to set the max and dep flag in the status line
        ZeroMaxDeprecFlagSet = 26,

        // use to set the isPermitRoundingError flag in the status line
        IsPermitRoundingErrorFlagSet = 27,

        // use to enable/disable the Round Taxes And Addons Per Item Flag
        RoundTaxesAndAddonsPerItemFlagSet = 28,

        // use this to set RCV valuation type on update from earlier versions without changing the user's settings
        RCVAtLastSup = 29,

        //DE52323
        DefectConvertRotatedImagesBmpFlagSet = 30,

        //DE54073
        Defect2608 = 31,

        //iX980 Path possibility on PriceListDep.  This is also related to XDEPREC but may or may not be a problem for this file.
        // DE52764
        DeprecOptions4441 = 32,

        //DE55997
        AccumRemovalWithCat = 33,

        /// <summary>
        /// Names from here on no longer follow the defect-number pattern, but they are still
        /// indices into the same flag set.
        /// </summary>
        AgeAttribute = 34,

        // DE58054
        AttachmentXnetId = 35,

        DeductibleAcrossAllToSharedRefId = 36,

        Defect43921 = 37,

        // This sets how a MIL item that is missing when the estimate is opened is handled. Items are either retired or replaced.
        FillMILItems = 38,

        //DE53182
        InsuredAtPremise = 39,

        //DE57233
        IsCommercialToPolicyType = 40,

        LineNumbers = 41,

        //DE61899 - all calls, set the scope item flag
        MilItems = 42,

        //5522: Gen - Fix Flood Mortgage Input - DE59640
        MultMort5528 = 43,

        NegativeDefferredPayments = 44,

        //DE62513- Payment Tracker calculation and ACV actual payment for PA Claims
        PayActRepCost = 45,

        PayOption = 46,

        //DE4657
        PaymentTrackerTaxDollarToRate = 47,

        PermitCoverage = 48,

        PermitsAndFees = 49,

        PrelimRptContents = 50,

        RemoveGroupingIconCache = 51,

        SetApplyFactorForItemsOnFactoredCoverages = 52,

        SetMaxDeprPercent = 53,

        SketchCeilings = 54,

        SketchGroupingCodeConversion = 55,

        SketchItemsRemoval = 56,

        //DE53621
        V8DatetimeRelated = 57,

        ValuationConvertNotify = 58,

        ViClaimSummaryAutoUpdate = 59,

        //di 61540 - Needs to be fixed in all calls in the database.  1838 points to the data linkage not being able to find the data.
        XvRoofStruct = 60,

        //DE52604
        AttachmentXNID = 61,

        //Monsoon DE12187
        Defect12187 = 62,

        //Monsoon - Special Limits Excess Tax
        SpecialLimitsExcessDefect12947 = 63,

        TaxAsNeither = 64,

        FactoredPermitsAndFeesDefect = 65,

        FinalReportOverageDefect = 66,

        DefectPaymentTrackerNegativeACVClaimSummary = 67,

        DefectLineItemMaxDepreciationOverwritten = 68,

        //DE10635
        EBRCBTotalDefect = 69,

        UpgradeItemCalculationDefect = 70,

        /// <summary>
        /// Last value; append after this line to keep stored flag indices stable.
        /// </summary>
        NonRecDeprecDefect = 71,
    }
}
