/*
 * Estimate filter kinds with explicit values: Unknown zero, QualityReview one.
 */
namespace Jalterel.Core.Project
{
    public enum EstFilterType
    {
        Unknown = 0,
        QualityReview = 1,
    }
}
