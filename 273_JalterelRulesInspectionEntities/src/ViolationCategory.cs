/*
 * Lists the categories a rule violation can belong to; members get implicit values 0 through 31,
 * then explicit numbers.
 */
namespace Jalterel.Rules.Inspection.Entities
{
    public enum ViolationCategory
    {
        EstimateItems,
        ContentsQtyUnitCost,
        ContentsSublimit,
        WasteMaster,
        BestPracticesLabTrades,
        CheckDeductibles,
        OpForm,
        GCOPWarning,
        BscPage,
        FactorAndTypeOfLoss,
        VendorInvoice,
        InvoiceSupplements,
        ParamPricingCard,
        ParamReportCard,
        EcsDownload,
        Coverage,
        CoverageLimit,
        FemaFloodCoverage,
        AdminInsuredInfo,
        AdminOnsiteStatus,
        AdminDates,
        AdminPersonnel,
        AdminEstType,
        AdminConstruction,
        LossInfo,
        CoverageLoss,
        ParamPricing,
        ParamCover,
        ParamAddOns,
        Checklist,
        ManagementInfo,
        App,
        /// <summary>
        /// From here the values are explicit, so no member takes 32, and the members after
        /// LossReporting continue from 41.
        /// </summary>
        FloodFinalReport = 33,
        FloodFormsAdmin = 34,
        FloodPreliminaryReport = 35,
        FloodProofOfLossReport = 36,
        FloodLossRecap = 37,
        SignatureCapture = 38,
        LaborMinimumsPage = 39,
        Lannera = 40,
        LossReporting = 41,
        /// <summary>
        /// None is 42, not 0, so a category left at its default value reads as EstimateItems.
        /// </summary>
        None,
        ComponentDiscounts,
        Mortgagee,
        LossPayee
    }

}
