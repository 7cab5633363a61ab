/*
 * Additional charge comparison totals, built on the base, tax and addon pairs that
 * ComparisonTotals provides.
 */
namespace Ixrerio.Busi.ProjComparison
{
    public class AddlChargeComparisonResults : ComparisonTotals
    {
    }
}
