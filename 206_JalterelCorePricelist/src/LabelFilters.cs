/*
 * Bit flags; All is 0x0F, the four low bits, which excludes Sublimit and Contents.
 */
namespace Jalterel.Core.Pricelist
{
    public enum LabelFilters
    {
        None = 0x00,
        Labor = 0x01,
        Materials = 0x02,
        Equipment = 0x04,
        Others = 0x08,
        All = 0x0F,
        Sublimit = 0x10,
        Contents = 0x20
    }
}
