/*
 * Declares an empty admin comparison results type that has no members of its own.
 */
namespace Ixrerio.Busi.ProjComparison
{
    public class AdminComparisonResults
    {
    }
}
