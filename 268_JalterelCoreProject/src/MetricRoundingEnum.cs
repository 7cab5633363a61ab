namespace Jalterel.Core.Project
{
    public enum MetricRoundingEnum
    {
        /// <summary>
        /// Whole is zero; each later value rounds to one more decimal place.
        /// </summary>
        Whole,

        /// <summary>
        /// Nearest 10th - .1
        /// </summary>
        Tenths,

        /// <summary>
        /// Nearest 100th - .01
        /// </summary>
        Hundredths,

        /// <summary>
        /// Nearest 1,000th - .001
        /// </summary>
        Thousandths,

        /// <summary>
        /// Nearest 10,000th - .0001
        /// </summary>
        TenThousandths
    }
}
