namespace Sketch.Interface.Convert
{
    /// <summary>
    /// SKT_ATTACH_POINT ... The indirect way the Sketch SDK communicates to the operation via the template.
    ///                     Not all templates support all attach points
    /// </summary>
    public enum SKT_ATTACH_POINT
    {
        /// <summary>
        /// Values are stored by position, so append new points at the end rather than inserting.
        /// </summary>
        AP_NONE,
        AP_DEFAULT,
        AP_PARTIAL,
        AP_CEILING,
        AP_WALLS_CEILING,
        AP_FLOOR_WALLS_CEILING,
        AP_WALLS,
        AP_PERIM_FLOOR,
        AP_PERIM_CEILING,
        AP_FLOOR_INSULATION, // floor insulation is area - linefeet based
        AP_CEILING_INSULATION, // ceiling insulation is area - linefeet based
        AP_FLOORING,
        AP_MIDLINE,
        AP_FLOOR_LINES,
        AP_CEILING_LINES,
        AP_SIDE,
        AP_PERIM,
        AP_BASE,
        AP_HANDLE,
        AP_STAIR_SURFACE,
        AP_TREADS,
        AP_RISERS,

        /// <summary>
        /// Reference area and block points; kept after the room and stair points so earlier values
        /// stay fixed.
        /// </summary>
        AP_REF_AREA_EDGE,
        AP_REF_BLOCK,
        AP_REF_BLOCK_BASE,
        AP_REF_BLOCK_TOP,
        AP_REF_BLOCK_SIDE,

        AP_INSULATION,  // Used for Attic Insulation
    } // SKT_ATTACH_POINT

    /// <summary>
    /// SKT_ATTACH_QTY ... how sketch object contributes its weight to the attach point
    /// </summary>
    public enum SKT_ATTACH_QTY
    {
        /// <summary>
        /// Chooses which measure of the object is summed at the attach point; NONE adds nothing.
        /// </summary>
        APQTY_NONE,
        APQTY_COUNT,
        APQTY_EDGES,
        APQTY_LENGTH,
        APQTY_WIDTH,
        APQTY_HEIGHT,
        APQTY_AREA,
        APQTY_VOLUME,
    }  // SKT_ATTACH_QTY
}
