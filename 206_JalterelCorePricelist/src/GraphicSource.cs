/*
 * Where a graphic comes from; Ixrerio is zero and therefore the default.
 */
namespace Jalterel.Core.Pricelist
{
    public enum GraphicSource
    {
        Ixrerio = 0,
        Custom = 1
    }
}
