/*
 * Holds two fixed roof-type sequences, plus a deletion check and a flooring test on calculation
 * strings.
 */
using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    public static class EnumMethods
    {
        public static RoofType[] ROOF_ORDER =
            new RoofType[]
                {
                    RoofType.Hip,
                    RoofType.Gable,
                    RoofType.Shed,
                    RoofType.Shallow,
                    RoofType.Gambrel,
                    RoofType.Flat
                };

        public static RoofType[] RWF2_EXTENSION_ORDER =
            new RoofType[]
                {
                    RoofType.Hip,
                    RoofType.Gable
                };

        /// <summary>
        /// Returns true for every algorithm type; the argument is never read.
        /// </summary>
        public static bool CanDeleteItem( AlgorithmType algorithmType )
        {
            return true;
        }

        /// <summary>
        /// This is a substring test, so longer names such as FLR_RPL_AS or FLR_RMV_BS also count as
        /// flooring. A null calc throws NullReferenceException.
        /// </summary>
        public static bool IsFlooring( string calc )
        {
            return
                calc.Contains( DimVars.FLR_RPL )
                ||
                calc.Contains( DimVars.FLR_RMV );
        }
    }
}
