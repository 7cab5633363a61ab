/*
 * Exposes FormulaGRF2's roof length, roof width, main rafter and other rafter limits multiplied by
 * 1524, with its bundle limits unchanged, as static read-only values. Each getter reads the public
 * static field at call time, so it tracks any reassignment of that field.
 */
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjCalcFormula
{
    /// <summary>
    /// Calculate the bundles needed for 
    /// different shape's roof
    /// </summary>
    public class FormulaGRF2Properties
    {
        public static double MaxRoofLengthProperty
        {
            get { return FormulaGRF2.MAX_ROOF_LEN * 1524; }
        }

        public static double MinRoofLengthProperty
        {
            get { return FormulaGRF2.MIN_ROOF_LEN * 1524; }
        }

        public static double MaxRoofWidthProperty
        {
            get { return FormulaGRF2.MAX_ROOF_WID * 1524; }
        }

        public static double MinRoofWidthProperty
        {
            get { return FormulaGRF2.MIN_ROOF_WID * 1524; }
        }

        /// <summary>
        /// The main rafter limits match roof 1's rafter default in FormulaGRF2, and the other
        /// rafter limits match the defaults for roofs 2 and 3.
        /// </summary>
        public static double MaxMainRafterLengthProperty
        {
            get { return FormulaGRF2.MAX_MAIN_RAFTER_LENGTH * 1524; }
        }

        public static double MinMainRafterLengthProperty
        {
            get { return FormulaGRF2.MIN_MAIN_RAFTER_LENGTH * 1524; }
        }

        public static double MaxOtherRafterLengthProperty
        {
            get { return FormulaGRF2.MAX_OTHER_RAFTER_LENGTH * 1524; }
        }

        public static double MinOtherRafterLengthProperty
        {
            get { return FormulaGRF2.MIN_OTHER_RAFTER_LENGTH * 1524; }
        }

        public static double MaxBundlesProperty
        {
            get { return FormulaGRF2.MAX_BUN; }
        }

        public static double MinBundlesProperty
        {
            get { return FormulaGRF2.MIN_BUN; }
        }

        /// <summary>
        /// A fixed step, smaller than the 762 used by FormulaGAMBProperties.
        /// </summary>
        public static double IncrementProperty
        {
            get { return 254; }
        }
    }
}
