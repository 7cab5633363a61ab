namespace Jalterel.Core.Pricelist
{
    public enum UnitTag
    {
        /// <summary>
        /// The first three members name unit classes, and the rest name specific units.
        /// </summary>
        UNIT_AREA,
        UNIT_DA,
        UNIT_HR,
        SY,         // SquareYards
        SF,         // SquareFeet
        M2,         // SquareMeters
        EA,         // Each
        SQ          // Square
    }
}
