namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Kinds of item sample under the LANNERA item tags.
    /// </summary>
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
