namespace Ixrerio.Busi.XssCache
{
    /// <summary>
    /// Cleanup kinds accepted by CacheCleanupAsync.
    /// </summary>
    public enum XssCleanupType
    {
        /// <summary>
        /// Explicit values keep these numbers fixed if members are reordered.
        /// </summary>
        FlushOnly = 0,
        FlushAndRemoveLocal = 1,
        RemoveLocalNoFlush = 2,
        // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
        SendAndReceive = 3,
        // Named by 197 (Ixrerio.MP.EW), which no version of the enum held; added at the end, no number moved.
        All = 4,
        // Named by 227 (Ixrerio.UI: the estimate manager and its login and price-list windows), which no version of the enum held; added at the end, no number moved.
        Burn = 5
    }
}
