using System;

namespace Sketch.Sys
{
    /// <summary>
    /// Bit flags, so several debug switches can be on at once; each value must stay a distinct
    /// single bit.
    /// </summary>
    [Flags]
    public enum DEBUG_FLAGS : uint
    {
        DEBUG_IDS = (1u << 0),
        DEBUG_VALIDATION = (1u << 1),
        DEBUG_INT_POLY = (1u << 2),
        DEBUG_NORMALS = (1u << 3),
        DEBUG_ATTACHED = (1u << 4),
        COVERFLOOR_LAYDIRECTION = (1u << 5),
        SHOW_FLOORING_CUT_LINES = (1u << 6),
        ROOF2_INT_FLAGS = (1u << 7),
        ROOF2_EXT_FLAGS = (1u << 8),
        ROOF2_SHR_FLAGS = (1u << 9),
        ROOF2_NONE_FLAGS = (1u << 10),
        SHOW_FLOORING_CUT_PRINT_LINES = (1u << 11),
        DEBUG_CULL_BACK = (1u << 12),
        DEBUG_VERTEX_SNAP = (1u << 13),
        DEBUG_VERT_POINTS = (1u << 14),
        DEBUG_RECORD = (1u << 15),
        ROOF2_VALLEY_FLAGS = (1u << 16),
        STAIRCASE_POLY_FLAGS = (1u << 17),
        DEBUG_TOGGLE_PERIMETER_FINDER = (1u << 18),
        SNAPPING_DISPLAY = (1u << 19),
        ROOF_WALL_DONT_DRAW = (1u << 20),   // Hides the invalid roofwall outlines
        PLAYBACK_LOADED = (1u << 21),
        DEBUG_QUADTREE = (1u << 22),
        DEBUG_RESEQUENCE_IDS = (1u << 23),
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        // RoofWireFace draws its debug overlay with it.
        DFLAG_DISPLAY_MISCELLANEOUS7 = (1u << 24),
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        OUTSIDE_DEBUG = (1u << 25),
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        // The CG and DC switches of the debug menu (WorkspaceController); they take the last free bits.
        CG_DESC = (1u << 26),
        CG_PROCESS = (1u << 27),
        CG_PROCESS_THROUGH_EDIT = (1u << 28),
        DC_DESC = (1u << 29),
        DC_PROCESS = (1u << 30),
        DC_PROCESS_THROUGH_EDIT = (1u << 31),
    }
}
