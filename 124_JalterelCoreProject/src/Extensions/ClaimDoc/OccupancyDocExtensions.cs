/*
 * Copies the occupancy answers for the basement, first, second and split levels, plus Floors, from
 * source to dest by plain assignment.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class OccupancyDocExtensions {
        public static void CopyTo(this IOccupancyDoc source, IOccupancyDoc dest) {
            dest.Basement = source.Basement;
            dest.First = source.First;
            dest.Floors = source.Floors;
            dest.Second = source.Second;
            dest.SplitLevel = source.SplitLevel;
        }
    }
}
