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
    }
}
