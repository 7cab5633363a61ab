/*
 * Names four final-report coverage buckets: building and contents, each split into main and unit.
 */
namespace Jalterel.Core.Project.Accumulation
{
    public enum FinalRptCovType
    {
        BuildingMain,
        BuildingUnit,
        ContentsMain,
        ContentsUnit
    };
}
