namespace Sketch.Interface
{
    /// <summary>
    /// Numeric values are explicit and may be persisted or exchanged, so existing members keep
    /// their numbers and new ones go before All.
    /// </summary>
    public enum AlgorithmType
    {
        None = 0,
        Flooring = 1,
        Electrical = 2,
        Plumbing = 3,
        Insulation = 4,
        HVAC = 5,
        WallFraming = 6,
        FloorFraming = 7,
        Masonry = 8,
        RoofStickFraming = 9,
        RoofTrussFraming = 10,
        DeckFraming = 11,
        StaircaseFraming = 12,
        DeckRailingFraming = 13,
        StaircaseRailingFraming = 14,
        FenceFraming = 15,
        BeamBlock = 16,
        CavityWall = 17,
        WallLining = 18,
        ValbenixItemRoof = 19,
        RoofTopoStickFraming = 20,
        ValbenixItemMitigation = 21,
        ValbenixItemInterior = 22,
        /// <summary>
        /// All takes the next value after the last numbered member, 23 today, and moves if a member
        /// is inserted above it.
        /// </summary>
        All,
        // Named by 194_IxrerioDataProjDoc, which no version of the enum held; added at the end, no number moved.
        PLPerimeter,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        // ItemDepr turns the old item algorithm numbers (2..10) and calc-only numbers (1..5) into these.
        PER_AREA,
        PER_CEILING_SKIN,
        PER_WALL_SKIN,
        PER_100SF_FLOORING,
        PER_1000SF_FLOORING,
        PER_LENGTH,
        COUNT,
        SQUARES,
        PER_FACE_AREA,
        CALC_ONLY_POINT,
        CALC_ONLY_LINE,
        CALC_ONLY_AREA,
        CALC_ONLY_SHAPE,
        FROM_PLOPPING_SHAPE,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        FromPriceList,
        NoSketch,
    }
}
