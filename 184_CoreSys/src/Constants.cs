namespace Core.Sys
{
    /// <summary>
    /// Lengths in sketch units (SKU): 127 to the inch, so 12 × 127 = 1524 to the foot, as
    /// Jalterel.Core.Calculations.DimUtil counts them.
    /// </summary>
    public static class Constants
    {
        public const int SKU_PER_INCH = 127;

        public const int SKU_PER_FOOT = 1524;

        /// <summary>
        /// The longest length, in sketch units, that an int length holds; longer parsed lengths
        /// are cut to it before they are stored as int.
        /// </summary>
        public const int LONGEST_VALUE = int.MaxValue;

        /// <summary>
        /// A full match as a confidence between 0 and 1 (Ixrerio.Busi.ProjComparison scores matches on this scale).
        /// </summary>
        public const double ONE_HUNDRED_PERCENT = 1.0;
    }
}
