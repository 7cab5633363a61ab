/*
 * Contents coverage details: the OldLocation and OldType enums alongside separate floor and
 * household flags, with PriorCondition from IConditionsDoc.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IContentsDoc : IConditionsDoc
    {
        ContentsLocationEnum OldLocation { get; set; }
        ContentsTypeEnum OldType { get; set; }
        /// <summary>
        /// These flags are independent booleans, so several can be set at once.
        /// </summary>
        bool Basement { get; set; }
        bool FirstFloor { get; set; }
        bool BasementAndFirstFloor { get; set; }
        bool FirstFloorAndAbove { get; set; }
        bool SecondFloorAndAbove { get; set; }
        bool Household { get; set; }
        bool OtherThanHousehold { get; set; }
    }
}
