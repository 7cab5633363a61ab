/*
 * Exposes FormulaGRFW's roof length, roof width and rafter limits multiplied by 1524, with its
 * bundle and waste limits unchanged, as static read-only values. Each value is read from the
 * public static field at every call.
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

    public class FormulaGRFWProperties
    {
        public static double MaxRoofLengthProperty
        {
            get { return FormulaGRFW.MAX_ROOF_LEN * 1524; }
        }

        public static double MinRoofLengthProperty
        {
            get { return FormulaGRFW.MIN_ROOF_LEN * 1524; }
        }

        public static double MaxRoofWidthProperty
        {
            get { return FormulaGRFW.MAX_ROOF_WID * 1524; }
        }

        public static double MinRoofWidthProperty
        {
            get { return FormulaGRFW.MIN_ROOF_WID * 1524; }
        }

        /// <summary>
        /// A single rafter range covers all rafters here, unlike FormulaGRF2Properties, which
        /// splits main and other rafters.
        /// </summary>
        public static double MaxRafterLengthProperty
        {
            get { return FormulaGRFW.MAX_RAFTER_LEN * 1524; }
        }

        public static double MinRafterLengthProperty
        {
            get { return FormulaGRFW.MIN_RAFTER_LEN * 1524; }
        }

        public static double MaxBundlesProperty
        {
            get { return FormulaGRFW.MAX_BUN; }
        }

        public static double MinBundlesProperty
        {
            get { return FormulaGRFW.MIN_BUN; }
        }

        /// <summary>
        /// The waste limits are returned as stored, without the 1524 factor.
        /// </summary>
        public static double MaxWasteProperty
        {
            get { return FormulaGRFW.MAX_WST; }
        }

        public static double MinWasteProperty
        {
            get { return FormulaGRFW.MIN_WST; }
        }
        /// <summary>
        /// The same fixed step as FormulaGRF2Properties.
        /// </summary>
        public static double IncrementProperty
        {
            get { return 254; }
        }
    }
}
