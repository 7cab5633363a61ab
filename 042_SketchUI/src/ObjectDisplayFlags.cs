namespace Sketch.UI
{
    /// <summary>
    /// Bits of a view's display word as the view properties page (ViewGenPage) sets and reads them
    /// (View.SetDisplayFlag / IsDisplayFlagOn). No version of the sketch stack holds this type: it is
    /// written from its callers, one member for each name they use, numbered as bits in the order the
    /// page first uses them.
    /// </summary>
    [System.Flags]
    public enum ObjectDisplayFlags : uint
    {
        kMeasurements = 1u << 0,
        kSurfaces = 1u << 1,
        kNotes = 1u << 2,
        kRoofAnnotation = 1u << 3,
        kRoofMeasurementLocks = 1u << 4,
        kLabels = 1u << 5,
        kLegend = 1u << 6,
        kFootings = 1u << 7,
        kFraming = 1u << 8,
        kFloorCoverings = 1u << 9,
        kImportedUnderlayImage = 1u << 10,
        kRoomsUnderStairs = 1u << 11,
        kShowRoofBearingWall = 1u << 12,
        kShowTipBox = 1u << 13,
        kMoldmiteInfo = 1u << 14,
        kOutline = 1u << 15,
        kHighDetail = 1u << 16,
        kSuperDetail = 1u << 17,
        kSubroomLabels = 1u << 18,
        kSubroomShape = 1u << 19,
    }
}
