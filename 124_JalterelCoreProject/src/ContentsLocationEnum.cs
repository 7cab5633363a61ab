/*
 * Floor ranges where contents sit; Unknown is zero, so it is the default value.
 */
namespace Jalterel.Core.Project
{
    public enum ContentsLocationEnum
    {
        Unknown = 0,
        Basement = 1,
        BasementAndFirst = 2,
        FirstFloor = 3,
        FirstFloorAndAbove = 4,
        SecondFloorAndAbove = 5
    }
}
