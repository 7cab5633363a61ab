namespace Jalterel.Core.Pricelist
{
    public enum UnitTag
    {
        /// <summary>
        /// The first three members name unit classes, the next five name specific units, and the
        /// last two mark units for special handling.
        /// </summary>
        UNIT_AREA,
        UNIT_DA,
        UNIT_HR,
        SY,         // SquareYards
        SF,         // SquareFeet
        M2,         // SquareMeters
        EA,         // Each
        SQ,         // Square
        ApplyPOLsingleItemLimitsToQty,  // each unit of a quantity takes the single item limit
        IncrementQuantityIfDivisionUsed // a converted quantity is adjusted
    }
}
