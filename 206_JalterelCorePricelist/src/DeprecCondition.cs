/*
 * Condition levels numbered from zero, so Average is the default value.
 */
namespace Jalterel.Core.Pricelist
{
    public enum DeprecCondition
    {
        Average = 0,
        AboveAverage = 1,
        BelowAverage = 2,
        New = 3,
        InsReplaced = 4,
    }
}
