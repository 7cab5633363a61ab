/*
 * Copies a contents description from one IContentsDoc to another, assigning its ten location,
 * floor and household fields directly.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// IContentsDoc extensions.
    /// </summary>
    public static class ContentsDocExtensions
    {
        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this IContentsDoc source, IContentsDoc dest)
        {
            dest.OldLocation = source.OldLocation;
            dest.OldType = source.OldType;
            dest.Basement = source.Basement;
            dest.FirstFloor = source.FirstFloor;
            // The combined floor flags are copied as stored rather than derived from Basement and
            // FirstFloor, so dest mirrors the source even if, for example, BasementAndFirstFloor
            // is true while Basement is false.
            dest.BasementAndFirstFloor = source.BasementAndFirstFloor;
            dest.FirstFloorAndAbove = source.FirstFloorAndAbove;
            dest.SecondFloorAndAbove = source.SecondFloorAndAbove;
            dest.Household = source.Household;
            dest.OtherThanHousehold = source.OtherThanHousehold;
            dest.PriorCondition = source.PriorCondition;
        }
    }
}
