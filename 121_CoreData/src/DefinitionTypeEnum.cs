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
    }
}
