/*
 * Converts dimension values to and from a SKU unit scale. For the same isMetric flag, ToSKU and
 * FromSKU undo each other.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc {
    [ClassCertified(NoMonetaryCalculations = true)]
    public class DimUtil {

        public const int DIM_METRIC_SPINNER_FACTOR = 1000;
        public const int DIM_METRIC_PRECISION = 3;

        public const int DIM_STANDARD_SPINNER_FACTOR = 12;
        public const int DIM_STANDARD_PRECISION = 2;

        public const int SKU_PER_INCH = 127;
        public const int SKU_PER_FOOT = 1524;
        public const int SKU_PER_CM = 50;
        public const int SKU_PER_METER = 5000;

        public static double FromSKU(double sku, bool isMetric) {
            if (isMetric) {
                return sku / SKU_PER_METER;
            } else {
                return sku / SKU_PER_FOOT;
            }
        }

        /// <summary>
        /// Scales by 12×127 = 1524 (imperial) or 100×50 = 5000 (metric), the same divisors FromSKU
        /// uses. For example, ToSKU(3, false) gives 4572.
        /// </summary>
        public static double ToSKU(double val, bool isMetric) {
            if (isMetric) {
                return val * 100 * SKU_PER_CM;
            } else {
                return val * 12 * SKU_PER_INCH;
            }
        }
    }
}
