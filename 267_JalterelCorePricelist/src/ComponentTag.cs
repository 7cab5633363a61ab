/*
 * Names component tags, whose implicit values count up from zero.
 */
namespace Jalterel.Core.Pricelist
{
    public enum ComponentTag
    {
        ECMP_DMOFEE,
        LCMP_ELE,
        LCMP_HVC,
        LCMP_PLM,
        CMP_INDEP_PRICE
    }
}
