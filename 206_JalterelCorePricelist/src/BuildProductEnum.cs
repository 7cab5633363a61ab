/*
 * Numbered product builds with Unknown as zero; no member takes the value 5.
 */
namespace Jalterel.Core.Pricelist
{
    public enum BuildProductEnum
    {
        Unknown = 0,
        Jalterel = 1,
        Remodelers = 2,
        SolveLio = 3,
        Online = 4,
        Global = 6
    }
}
