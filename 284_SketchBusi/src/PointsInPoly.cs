/*
 * Reports whether none, all or only some of the points lie inside a polygon.
 */
namespace Sketch.Busi
{
    public enum PointsInPoly
    {
        NONE_IN_POLY = 0,
        ALL_IN_POLY = 1,
        SOME_IN_POLY = 2,
    }
}
