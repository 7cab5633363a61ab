/*
 * Declares depreciation condition and depreciation type enumerations; Average and Percent are each
 * 0.
 */
namespace Jalterel.Core.Pricelist
{
    public enum DeprecCondition
    {
        Average,
        AboveAverage,
        BelowAverage,
        New,
        InsReplaced
    }

    public enum DeprecType
    {
        Percent,
        Amount,
        Age,
        CustomSchedule,
        Unknown
    }
}
