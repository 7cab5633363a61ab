/*
 * Copies roof slope fields and derives two figures from them. The total count adds hail hits to
 * foot fall. A slope contributes its share of the roof's area only when that count reaches the
 * replacement threshold.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class VIRoofSlopeDocExtensions
    {
        public static void CopyTo(this IVIRoofSlopeDoc source, IVIRoofSlopeDoc dest)
        {
            dest.SlopeFacing = source.SlopeFacing;
            dest.HailHits = source.HailHits;
            dest.FootFall = source.FootFall;
            dest.ReplacementThreshold = source.ReplacementThreshold;
            dest.SFPerSlope = source.SFPerSlope;
        }

        public static double GetTotalCount(this IVIRoofSlopeDoc self)
        {
            return self.HailHits + self.FootFall;
        }

        public static double GetPercentTotalRoof(this IVIRoofSlopeDoc self, double totalSFRoof)
        {
            // For example, 6 hits plus 2 foot fall against a threshold of 8 qualifies, so 300 SF
            // of a 1500 SF roof gives 20. A below-threshold slope or a zero total gives 0.
            if (self.GetTotalCount() >= self.ReplacementThreshold && totalSFRoof != 0)
            {
                return (self.SFPerSlope / totalSFRoof) * 100;
            }

            return 0;
        }
    }
}
