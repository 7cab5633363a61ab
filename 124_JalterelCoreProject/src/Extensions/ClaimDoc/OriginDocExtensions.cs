/*
 * Copies the flood origin details and derives how long water stayed from the entry and recession
 * times.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class OriginDocExtensions {

        /// <summary>
        /// Receeded minus Entered in hours, fractional and negative if Receeded is earlier; e.g.
        /// entry at 08:00 and recession at 14:30 the next day give 30.5.
        /// </summary>
        public static double GetWaterRemained(this IOriginDoc doc) {
            return doc.Receeded.Subtract(doc.Entered).TotalHours;
        }

        public static void CopyTo(this IOriginDoc source, IOriginDoc dest) {
            dest.ApptExterior = source.ApptExterior;
            dest.ApptInterior = source.ApptInterior;
            dest.Cause = source.Cause;
            dest.Characteristics = source.Characteristics;
            dest.Entered = source.Entered;
            dest.Flooding = source.Flooding;
            dest.MainExterior = source.MainExterior;
            dest.MainInterior = source.MainInterior;
            dest.Receeded = source.Receeded;
            dest.UnnaturalCause = source.UnnaturalCause;
        }
    }
}
