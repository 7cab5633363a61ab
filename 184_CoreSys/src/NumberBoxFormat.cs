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
        // Named by 109 (Core.UI) for members this enum holds under another name; added at the end as the same numbers, no number moved.
        Percent = Rate,
        // Named by 109 (Core.UI), which no version of the enum held; added at the end, no number moved.
        NONE = 3,
    }
}
