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
        Right
    } // ColumnAlignment
}
