using System;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// Indicates what to ignore Add or Delete or Update to Prj Tables the ProjAcculumator
    /// Projaccumulater can ignore specific section of the Project that should be ignored while Projaccumulating.
    /// </summary>
    [Flags]
    public enum ProjAmountsIgnore
    {
        /// <summary>
        /// Bit flags that can be combined. IgnoreAll covers the seven single bits, and
        /// IgnoreAllExceptCompQty clears only bit 0x01. Any new flag must also be added to both
        /// composites.
        /// </summary>
        IgnoreNone = 0x00,
        IgnoreComponentQuantities = 0x01,
        IgnoreNonComponentTotals = 0x02,
        IgnorePhaseTotals = 0x04,
        IgnoreSummaryItemTotals = 0x08,
        IgnoreMILCategoryTotals = 0x10,
        IgnoreCatTimeAndMaterial = 0x20,
        IgnoreDimVars = 0x40,
        IgnoreAll = 0x7F,
        IgnoreAllExceptCompQty = 0x7E,
        // Named by 172 (Ixrerio.Busi), which no version of the enum held; added at the end, no number moved.
        // ProjAccumUtils reads none of these bits (it computes those sections whatever is asked), so the
        // composites above keep their values.
        SubClassTotals = 0x80,
        Taxes = 0x100,
        DepreciationTotals = 0x200,
        NonRecoverableTotals = 0x400,
        ADUPTotals = 0x800,
        NoReplColChg = 0x1000,
        // Named by 172 (Ixrerio.Busi's GrandTotalAdjustments and ProjectUtils), which no version of the enum held; added at the end, no number moved; read by no accumulation either.
        IgnoreARP = 0x2000,
        IgnoreMaxPropTax = 0x4000,
        IgnoreSalesTaxFees = 0x8000,
        IgnoreOverPriced = 0x10000,
        NonReportable = 0x20000,
        // Named by 025 (ProjComparisonAB leaves bid item names, descriptions and bucket names out of the compared amounts), which no version of the enum held; added at the end, no number moved; read by no accumulation either.
        BidItemNames = 0x40000,
        BidItemDescriptions = 0x80000,
        BucketNames = 0x100000,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        Contingencies = 0x200000,
        LossRecap = 0x400000,
        Paid = 0x800000,
        // Named by 233 (Ixrerio.Rpt.DataReports), which no version of the enum held; added at the end, no number moved; read by no accumulation either.
        ignore_ClaimFilters = 0x1000000,
        Sketches = 0x2000000,
        SpecificationNotesAndOutlierPricing = 0x4000000,
        TransferError = 0x8000000,
        CalculationVersion = 0x10000000,
        UNITPRICE = 0x20000000,
        // Named by 199 (Ixrerio.MP.Print: the EBRCB tab's partial accumulation), which no version of the enum held; added at the end, no number moved.
        // No accumulation reads them and the int has too few free bits, so they set no bit of their own.
        sIgnoreSubs = IgnoreNone,
        sIgnoreGroups = IgnoreNone,
        // Named by 041 (Ixrerio.MP.Proj: the status bar's and the vendor invoice list's accumulation), which no version of the enum held; added at the end, no number moved.
        // Like 199's above they set no bit of their own: no accumulation reads them and the int has too few free bits.
        TaxableFlags = IgnoreNone,
        LinePricesByCategow = IgnoreNone,
        Mdrc = IgnoreNone,
        DepreciationSummaryLineItems = IgnoreNone,
        OtherForms = IgnoreNone,
        OverridesAndCategories = IgnoreNone,
        SalvageInsured = IgnoreNone,
        SupRetAmount = IgnoreNone,
        TaxableInfo = IgnoreNone,
        // Named by 062 (Ixrerio.MP.ClaimManager: the loss recap's, proof of loss' and replacement cost report's accumulation), which no version of the enum held; added at the end, no number moved.
        // Like 199's and 041's above they set no bit of their own: no accumulation reads them and the int has too few free bits.
        ProjectCostsAndDiscounts = IgnoreNone,
        DOCUMENTATION = IgnoreNone,
        GreaterThanOrEqualYear2013 = IgnoreNone,
        // Named by 197 (Ixrerio.MP.EW), which no version of the enum held; added at the end, no number moved.
        // Like those above it sets no bit of its own: the int has too few free bits.
        Jalterel7Style = IgnoreNone,
        // Named by 066 (Ixrerio.UI.VendorInvoice: the invoice's print, which ignores nothing), which no version of the enum held; added at the end, no number moved.
        NotSet = IgnoreNone,
    }
}
