/*
 * Exposes FormulaTRCNCWAL's bounds and step sizes as static read-only properties. The length,
 * end-height and thickness bounds are the FormulaTRCNCWAL MIN_/MAX_ fields multiplied by 1524. The
 * segment-count bounds pass through unscaled, and every increment is a fixed literal. Each getter
 * rereads the public static field on every call.
 */
namespace Ixrerio.Data.ProjCalcFormula {
    public class FormulaTRCNCWALProperties {
        public static double MaxLengthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL.MAX_LEN * 1524;
            }
        }
        public static double MinLengthProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL.MIN_LEN * 1524;
            }
        }
        /// <summary>
        /// The tallest and shortest end heights have separate bounds, and the tall-end range starts
        /// and ends higher than the short-end range.
        /// </summary>
        public static double MaxTallestEndHeightProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL.MAX_TALL_HI * 1524;
            }
        }
        public static double MinTallestEndHeightProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL.MIN_TALL_HI * 1524;
            }
        }
        public static double MaxShortestEndHeightProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL.MAX_SHORT_HI * 1524;
            }
        }
        public static double MinShortestEndHeightProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL.MIN_SHORT_HI * 1524;
            }
        }
        /// <summary>
        /// The thickness bounds are scaled by 1524 like the other measurements.
        /// </summary>
        public static double MaxThicknessProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL.MAX_THK * 1524;
            }
        }
        public static double MinThicknessProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL.MIN_THK * 1524;
            }
        }
        /// <summary>
        /// The segment count maps to FormulaTRCNCWAL.Count and is returned without scaling. Its
        /// minimum of 0 means Calculate can return 0.
        /// </summary>
        public static double MaxSegmentCountProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL.MAX_CNT;
            }
        }
        public static double MinSegmentCountProperty {
            get {
                return Ixrerio.Data.ProjCalcFormula.FormulaTRCNCWAL.MIN_CNT;
            }
        }
        /// <summary>
        /// The length steps by 127, both end heights by 762, thickness by 254, and the count by 1.
        /// None of these literals is tied to the bounds above.
        /// </summary>
        public static double LengthIncrementProperty {
            get {
                return 127;
            }
        }
        public static double TallestEndHeightIncrementProperty {
            get {
                return 762;
            }
        }
        public static double ShortestEndHeightIncrementProperty {
            get {
                return 762;
            }
        }
        public static double ThicknessIncrementProperty {
            get {
                return 254;
            }
        }
        public static double SegmentCountIncrementProperty {
            get {
                return 1;
            }
        }
    }
}
