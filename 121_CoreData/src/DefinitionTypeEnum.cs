namespace Core.Data
{
    /// <summary>
    /// The members after None count up from 1 in the order shown.
    /// </summary>
    public enum DefinitionTypeEnum
    {
        None = 0,
        Estimate,         
        Valuation,
        PriceList,
        Sketch,
        WorkOrder,
        Image,
        BidComparison,
        MergedEstimateClaimManager,
        // Named by 050 (Ixrerio.Rpt.DataParse), which no version of the enum held; added at the end, no number moved.
        JalterelEstimate,
        ProjectAX,
        ProjectMT,
        Pairing,
        FromOldData,
        // Named by 029 (Ixrerio.UI.Reporting: the report designer's definition types), which no version of the enum held; added at the end, no number moved.
        EstimateFromPrjDoc, Report, Template, Data, Control, Definition, DefItem, Pricing, ProjectPreview, ProjEstCompare,
        PROJECT, MATERIAL, LABOR, PRODUCTION, COST, GENERAL_REQ, CREDIT, BL_DEBIT, BL_DEBIT_WO,
        // Named by 107 (Ixrerio.App.Helper's JalterelView: the report designer's standard definition), which no version of the enum held; added at the end, no number moved.
        Standard,
    }
}
