using Sketch.Busi;
using System;
using System.Linq;

namespace Sketch.Busi
{
    /// <summary>
    /// Values are explicit and typed as UInt32, so renumbering or reusing one changes what a stored
    /// or written measurement kind means.
    /// </summary>
    public enum MSR_TYPE : UInt32
    {
        MSR_BREAK = 0,		    // break in wall (in and out lines)
        MSR_A_IN = 1,           // A-side in
        MSR_A_OUT = 2,		    // A-side out
        MSR_B_IN = 3,		    // B-side in
        MSR_B_OUT = 4,		    // B-side out
        MSR_END0_L = 5,			// E0 left of wall
        MSR_END0_R = 6,			// E0 right of wall
        MSR_BREAK_L = 7,        // BREAK left of wall
        MSR_BREAK_R = 8,		// BREAK right of wall
        MSR_END1_L = 9,			// E1 left of wall
        MSR_END1_R = 10,		// E1 right of wall
        MSR_SURFACE_0 = 11,		// surface side 1 (in plan coords)
        MSR_SURFACE_1 = 12,		// surface side 2 (in plan coords)
        /// <summary>
        /// Values 13 and 14 apply only in elevation views, never in plan.
        /// </summary>
        MSR_ARC_HEIGHT = 13,	// in elevation only - arc height (height_at_llc + height_above_llc)
        MSR_ARC_RADIUS = 14,    // in elevation only - arc radius
        MSR_SURFACE_S0 = 15,    // SURF side measurement; side of ELEV
        MSR_SURFACE_S1 = 16,    // SURF side measurement; side of ELEV
        /// <summary>
        /// The END and ELEV entries from here through 29 each record a maximum measurement, not
        /// every one.
        /// </summary>
        MSR_END_E0S0 = 17,      // maximum SIDE0 E0 measurement
        MSR_END_E0S1 = 18,      // maximum SIDE0 E1 measurement
        MSR_END_E1S0 = 19,      // maximum SIDE1 E0 measurement 
        MSR_END_E1S1 = 20,      // maximum SIDE1 E1 measurement
        MSR_ELEV_SIDE0 = 21,  // maximum ELEV SIDE 0 measurement
        MSR_ELEV_SIDE1 = 22,  // maximum ELEV SIDE 1 measurement
        MSR_ELEV_SIDE2 = 23,  // maximum ELEV SIDE 2 measurement
        MSR_ELEV_SIDE3 = 24,  // maximum ELEV SIDE 3 measurement
        MSR_ELEV_WALL0 = 25,    // maximum ELEV WALL 0 measurement
        MSR_ELEV_WALL1 = 26,    // maximum ELEV WALL 1 measurement
        MSR_ELEV_WALL2 = 27,    // maximum ELEV WALL 2 measurement
        MSR_ELEV_WALL3 = 28,    // maximum ELEV WALL 3 measurement
        MSR_HEIGHT_OFFSET = 29, // maximum ELEV height offset measurement (height_at_llc + height_above_llc)

        /// <summary>
        /// Values 30 to 37 belong to vertex editing, with pre and post pairs for the state before
        /// and after the edit.
        /// </summary>
        MSR_EXSURF_MEDIT_VX_SLOPE_LENGTH_PRE = 30, //measurement of slope length of surface in Medit Vertices frm pre edit
        MSR_EXSURF_MEDIT_VX_SLOPE_LENGTH_POST = 31, //measurement of slope length of surface in Medit Vertices from post edit
        MSR_EXSURF_MEDIT_VX_HEIGHT_SAME = 32,   //measurement of height of surface in Medit Vertices, in pre edit and post edit state
        MSR_EXSURF_MEDIT_VX_HEIGHT_PRE = 33, //height of surface in Medit Vertices pre edit
        MSR_EXSURF_MEDIT_VX_HEIGHT_POST = 34, //height of surface in Medit Vertices post edit
        MSR_EXSURF_MEDIT_VX_LENGTHXY_PRE = 35, //measurement of length of edges X & Y of surface in Medit Vertices pre edit
        MSR_EXSURF_MEDIT_VX_LENGTHXY_POST = 36, //measurement of length of edges X & y of surface in Medit Vertices post edit
        MSR_EXSURF_MEDIT_VX_FULL_HEIGHT = 37,    //full height if wall splits surface

        /// <summary>
        /// Kept far above the rest so the main sequence can grow without colliding with it.
        /// </summary>
        MSR_EXSURF_DIST_TO_EDGE_LINES = 10000, //measurement to display the offset distance
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        // Their values are assigned here, after 10000: the tree holds them nowhere.
        ManCorr_Length3D = 10001,
        ManCorr_Length2D = 10002,
        ManCorr_2DHeight = 10003,
        ManCorr_NextPrevDist = 10004,
        ManCorr_PostPreDist = 10005,
        MSR_REFLINE_ELEV = 10006,
        WALL_THICKNESS = 10007,
        /// <summary>
        /// A flag bit, not a kind: DoodadLines ORs it into an edge index to measure in 3D.
        /// </summary>
        MSRL_USE_Z = 0x80000000,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no
        // number moved (numbered on from WALL_THICKNESS, below the MSRL_USE_Z bit).
        EQUAL_HEIGHT = 10008,
        HEIGHT_FROM_FLOOR = 10009,
        POST_HEIGHT = 10010,
        POST_POINT = 10011,
        PREV_HEIGHT = 10012,
        PREV_POINT = 10013,
        PREV_TO_VERT_POINT_Y = 10014,
        VERT_POINT_TO_POST_Y = 10015,
        AsIs = 10016,
        CENTER_TO_CENTER = 10017,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        MEASUREMENT_LEFT_WALL_TO_WALL,
        MEASUREMENT_RIGHT_WALL_TO_WALL,
        TWO_SRF_LOWER,
        TWO_SRF_UPPER,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        LNR_MSR_WIDTH,
        LNR_MSR_WALL_OPENING_TO_CEILING_HEIGHT,
    }

    /// <summary>
    /// Serializable, so reordering these unnumbered members changes the value of stored alignments.
    /// </summary>
    [Serializable]
    public enum MeasurementAlignment
    {
        CENTERED,
        BELOW,
        ABOVE,
        INSIDE,
    };
}
