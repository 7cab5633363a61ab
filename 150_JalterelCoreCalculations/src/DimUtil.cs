namespace Jalterel.Core.Calculations
{
    /// <summary>
    /// Converts between SKU, the internal length unit, and feet or meters.
    /// </summary>
    public class DimUtil
    {
        public const int DIM_METRIC_SPINNER_FACTOR = 1000;
        public const int DIM_METRIC_PRECISION = 3;

        public const int DIM_STANDARD_SPINNER_FACTOR = 12;
        public const int DIM_STANDARD_PRECISION = 2;

        public const int SKU_PER_INCH = 127; // small SKU units, per inch
        /// <summary>
        /// Equals 12 × SKU_PER_INCH, which is 12 × 127.
        /// </summary>
        public const int SKU_PER_FOOT = 1524;

        public const int SKU_PER_CM = 50;
        /// <summary>
        /// Equals 100 × SKU_PER_CM, which is 100 × 50.
        /// </summary>
        public const int SKU_PER_METER = 5000;

        /// <summary>
        /// This method is able to correctly or close enough convert back and forth between
        /// feet / inches and cm / m.
        /// </summary>
        /// <param name="sku">SKU normalized values are to be returned as</param>
        /// <param name="isMetric">Whether or not the system is in metric mode</param>
        public static double FromSKU(double sku, bool isMetric)
        {
            // 12500 SKU gives 2.5 m. In standard mode, 3048 SKU gives 2 ft.
            if (isMetric)
                return (sku / SKU_PER_METER);
            return (sku / SKU_PER_FOOT);
        }

        /// <summary>
        /// Similar to this.FromSku
        /// </summary>
        public static double ToSKU(double val, bool isMetric)
        {
            if (isMetric)
                return val * 100 * SKU_PER_CM;

            // 2 ft gives 2 × 12 × 127 = 3048 SKU, the inverse of FromSKU.
            return val * 12 * SKU_PER_INCH;
        }
    }
}
