/*
 * Kinds of additional coverage, numbered from zero; None is the default value.
 */
namespace Jalterel.Core.Pricelist
{
    public enum AdditionalCovType
    {
        None = 0,
        CodeUpgrade = 1,
        GreenUpgrade = 2,
        Upgrade = 3,
        Additional = 4
    }
}
