/*
 * Rule categories, stored in the Rule table as integers 0 to 4 in declared order.
 */
namespace Ixrerio.Db.Inspection
{
    public enum InspectionCategory
    {
        Omissions,
        Removal,
        OverlapExcessOrDuplication,
        ContentsLargeQuantity,
        ContentsSublimit,
    }
}
