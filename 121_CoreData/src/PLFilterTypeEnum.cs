namespace Core.Data
{
    /// <summary>
    /// Different Filter Types.
    /// </summary>
    public enum PLFilterTypeEnum
    {
        /// <summary>
        /// Unknown is zero.
        /// </summary>
        Unknown = 0,
        StructuralOnly,
        ContentsOnly,
        StructuralAndContents,
        /// <summary>
        /// FemaFlood has to stay last, so new filter types go before it.
        /// </summary>
        FemaFlood,//Always End in this type if you need to append new PL Filters types
        // Named by 032, which no version of the enum held; added at the end, no number moved.
        Advanced,
        Custom,
        Cost,
    }
}
