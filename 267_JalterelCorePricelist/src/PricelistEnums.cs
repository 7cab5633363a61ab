/*
 * Declares AdditionalCovType and BuildProductEnum with explicit numeric values; BuildProductEnum
 * has no 5, jumping from Online = 4 to Global = 6.
 */
namespace Jalterel.Core.Pricelist
{
    public enum AdditionalCovType
    {
        None = 0,
        CodeUpgrade = 1,
        GreenUpgrade = 2,
        Upgrade = 3,
        Additional = 4,
    }

    public enum BuildProductEnum
    {
        Unknown = 0,
        Jalterel = 1,
        Remodelers = 2,
        SolveLio = 3,
        Online = 4,
        Global = 6,
    };
}
