namespace Core.Sys
{
    /// <summary>
    /// Left is zero and the default.
    /// </summary>
    public enum ColumnAlignment
    {
        /// <summary>
        /// Left aligned
        /// </summary>
        Left = 0,

        /// <summary>
        /// Right aligned
        /// </summary>
        Right,

        // Named by 172 (Ixrerio.Busi), which no version of the enum held; added at the end, no number moved.
        // Core.Busi's ExcelUtils centres any alignment other than Left and Right.
        Center
    } // ColumnAlignment
}
