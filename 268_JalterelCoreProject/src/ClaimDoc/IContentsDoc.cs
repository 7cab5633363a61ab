/*
 * Describes where and what contents are covered through read-only floor and household flags, plus
 * inherited prior condition.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IContentsDoc : IConditionsDoc
    {
        bool Basement { get; }
        bool FirstFloor { get; }
        bool BasementAndFirstFloor { get; }
        bool FirstFloorAndAbove { get; }
        bool SecondFloorAndAbove { get; }
        bool Household { get; }
        bool OtherThanHousehold { get; }
    }
}
