/*
 * Depreciation adjustment basis relative to average: Average, Below or Above.
 */
namespace Jalterel.Core.Project
{
    /// DE43804
    public enum DeprAdjBasisEnum
    {
        Average,
        Below,
        Above
    }
}
