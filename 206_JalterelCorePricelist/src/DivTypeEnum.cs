/*
 * Division kinds, with Unknown as zero and so the default for unset fields.
 */
namespace Jalterel.Core.Pricelist
{
    public enum DivTypeEnum
    {
        Unknown = 0,
        Labor = 1,
        HomeownerLabor = 2,
        Material = 3,
        Equipment = 4
    }
}
