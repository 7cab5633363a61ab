/*
 * Workers comp kind: Amount is zero and so the default, and Percent is one.
 */
namespace Jalterel.Core.Pricelist
{
    public enum WorkersCompType
    {
        Amount = 0,
        Percent = 1
    }
}
