/*
 * Enumerates eight sample material kinds, numbered from zero (Carpet) through seven (Tile).
 */
namespace Jalterel.Core.Pricelist
{
    public enum LANNERAItemSampleType
    {
        Carpet,
        CarpetPad,
        Vinyl,
        Laminate,
        Wood,
        Underlayment,
        Siding,
        Tile
    }
}
