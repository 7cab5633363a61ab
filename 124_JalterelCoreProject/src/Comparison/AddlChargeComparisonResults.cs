/*
 * Additional-charge results are a distinct type carrying only the inherited ComparisonTotals
 * members.
 */
namespace Jalterel.Core.Project.Comparison
{
    public class AddlChargeComparisonResults : ComparisonTotals 
    {
    }
}
