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
        RemoveLocalNoFlush = 2
    }
}
