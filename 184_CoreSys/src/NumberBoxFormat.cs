namespace Core.Sys
{
    /// <summary>
    /// NumberBox Text Format
    /// </summary>
    public enum NumberBoxFormat
    {
        /// <summary>
        /// Currency style
        /// </summary>
        Currency = 0,

        /// <summary>
        /// Rate
        /// </summary>
        Rate,

        /// <summary>
        /// Simple number
        /// </summary>
        Number,
    }
}
