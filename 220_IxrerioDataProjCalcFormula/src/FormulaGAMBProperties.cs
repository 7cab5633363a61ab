/*
 * Exposes the length, width, waste and bundle limits held in static fields of FormulaGAMB as
 * static read-only values. Length and width limits are multiplied by 1524 on every read, while
 * waste and bundle limits pass through unchanged. Because each getter reads the public,
 * non-readonly field at call time, it follows any reassignment of that field.
 */
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjCalcFormula
{
    /// <summary>
    /// Calculate the bundles needed for 
    /// different shape's roof
    /// </summary>
    public class FormulaGAMBProperties
    {
        /// <summary>
        /// All six length and width getters apply the same 1524 factor, so changing it in only one
        /// place leaves the pairs inconsistent.
        /// </summary>
        public static double MaxRoofLengthProperty
        {
            get { return FormulaGAMB.MAX_ROOF_LEN * 1524; }
        }

        public static double MinRoofLengthProperty
        {
            get { return FormulaGAMB.MIN_ROOF_LEN * 1524; }
        }

        public static double MaxLowerRoofWidthProperty
        {
            get { return FormulaGAMB.MAX_LROOF_WID * 1524; }
        }

        public static double MinLowerRoofWidthProperty
        {
            get { return FormulaGAMB.MIN_LROOF_WID * 1524; }
        }

        public static double MaxUpperRoofWidthProperty
        {
            get { return FormulaGAMB.MAX_UROOF_WID * 1524; }
        }

        public static double MinUpperRoofWidthProperty
        {
            get { return FormulaGAMB.MIN_UROOF_WID * 1524; }
        }

        public static double MaxWasteProperty
        {
            get { return FormulaGAMB.MAX_WST; }
        }

        public static double MinWasteProperty
        {
            get { return FormulaGAMB.MIN_WST; }
        }

        public static double MaxBundlesProperty
        {
            get { return FormulaGAMB.MAX_BUN; }
        }

        public static double MinBundlesProperty
        {
            get { return FormulaGAMB.MIN_BUN; }
        }

        /// <summary>
        /// A fixed step value, not derived from any FormulaGAMB field.
        /// </summary>
        public static double IncrementProperty
        {
            get { return 762; }
        }
    }
}
