/*
 * Comparison operators, numbered from zero with Between first, for matching values.
 */
namespace Jalterel.Core.Pricelist
{
    public enum ComparisonEnum
    {
        Between = 0,
        BeginsWith = 1,
        EndsWith = 2,
        Equals = 3,
        Contains = 4,
        GreaterThan = 5,
        LessThan = 6
    }
}
