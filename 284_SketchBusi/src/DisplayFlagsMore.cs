namespace Sketch.Busi
{
    // Further spellings of the display-flag words (see the top of DisplayFlags.cs), named by
    // DrawDoor, StdRoof2.Measurements, Staircase.PropertiesAndReadWrite, RefPoint and WireArea. Their values stand nowhere in
    // the tree; they are ASSIGNED HERE. Every one of them is only read (no code sets it), so each
    // takes its word's unset bit (bit 31, which no caller sets) and reads as off, as it does now.

    /// <summary>View-word bits named by DrawDoor. Values assigned here (see above).</summary>
    public static class DisplayFlag
    {
        public const uint BISONLY = DisplayFlags.VIEW_UNSET;
        public const uint DOOR_3DONLY = DisplayFlags.VIEW_UNSET;
        // Named by 289 (Sketch.UI.Logic): read (or copied from view to view) and set on by no code,
        // so the unset bit; the underlay mode is the underlay display bit; all levels is set and read,
        // and takes the show-all-structures bit (guess).
        public const uint SKDSP_ISPLAN = DisplayFlags.VIEW_UNSET;
        public const uint SKDSP_GROUND_UNDERLAY_MODE = DisplayFlags.VIEW_UNSET;
        public const uint ROOF_DIMENSIONS = DisplayFlags.VIEW_UNSET;
        public const uint SKDSP_UNDERLAY_MODE = DisplayFlags.DF_UNDERLAY;
        public const uint SKDSP_ALL_LEVELS = ViewDisplayFlags.ShowAllCameraStructures;
    }

    /// <summary>Per-draw-word (dp.dispFlags) bits named by StdRoof2. Values assigned here (see above).</summary>
    public static class ComponentDisplayFlags
    {
        public const uint FPNoSecElems = DisplayFlags.DRAW_UNSET;
        public const uint FPNoFaceLabels = DisplayFlags.DRAW_UNSET;
        public const uint FPNoAnno = DisplayFlags.DRAW_UNSET;
        public const uint InvisibleLines = DisplayFlags.DRAW_UNSET;
    }

    /// <summary>Bits named by Staircase: one of the view word, one of the per-draw word. Values assigned here (see above).</summary>
    public static class SktDisplayFlags
    {
        public const uint SKT_DSP_FLAG_CLIP_FILTER_DISPLAY = DisplayFlags.VIEW_UNSET;
        public const uint SKT_TRANSLUCENT_WINDOWS = DisplayFlags.DRAW_UNSET;
    }

    /// <summary>Extended view-word bits named by RefPoint. Values assigned here (see above).</summary>
    public static class ExtDisplayFlags
    {
        public const uint EDF_Camera = ViewDisplayFlags.EXT_UNSET;
        public const uint EDF_Target = ViewDisplayFlags.EXT_UNSET;
        // Named by 289 (Sketch.UI.Logic); read by its display-menu checks, set by no code: no free bit, so they share the unset bit and read as off.
        public const uint WIRE_AREA_EDITOR_MODE = ViewDisplayFlags.EXT_UNSET;
        public const uint IMG_ANGLE_VIEW = ViewDisplayFlags.EXT_UNSET;
        public const uint WML_READ_ONLY = ViewDisplayFlags.EXT_UNSET;
        public const uint THREE_COLOR = ViewDisplayFlags.EXT_UNSET;
        public const uint SHOW_SYM = ViewDisplayFlags.EXT_UNSET;
        public const uint SHOW_SURFACE_HL = ViewDisplayFlags.EXT_UNSET;
        public const uint SHOW_OVERLAP_INDICATORS = ViewDisplayFlags.EXT_UNSET;
        public const uint SHOW_DIM = ViewDisplayFlags.EXT_UNSET;
        public const uint SELECT_INVISIBLE_WIRE = ViewDisplayFlags.EXT_UNSET;
        public const uint ROOMS = ViewDisplayFlags.EXT_UNSET;
        public const uint MERGE_STOPS = ViewDisplayFlags.EXT_UNSET;
        public const uint IMAGES_TAKEN = ViewDisplayFlags.EXT_UNSET;
        public const uint HIDE_PARTIALCEIL = ViewDisplayFlags.EXT_UNSET;
        public const uint HELPLINES = ViewDisplayFlags.EXT_UNSET;
        public const uint DISPLAY_PLAN_NORTH_ARROW = ViewDisplayFlags.EXT_UNSET;
        public const uint BOXED_WALL = ViewDisplayFlags.EXT_UNSET;
        public const uint ROOF_WIRE_FRAMES = ViewDisplayFlags.EXT_UNSET;
    }

    /// <summary>Extended view-word bits named by WireArea. Values assigned here (see above).</summary>
    public static class ExtDisplayFlag
    {
        public const uint WorkingWith = ViewDisplayFlags.EXT_UNSET;
        public const uint ShowAll = ViewDisplayFlags.EXT_UNSET;
        public const uint IsRenderWindow = ViewDisplayFlags.EXT_UNSET;
    }

    /// <summary>
    /// Bits of a LinearMeasurement's own display word named by WireArea. Value assigned here:
    /// ENDPTS (the measurement runs between the end points its owner gives) takes 0x80000000, the
    /// bit with which LinearMeasurement measures the straight 3D distance between its two end
    /// points (assumed from the name; roof wire edges slope, so a plan distance would be short).
    /// </summary>
    public static class LMET_DISPDATAPTR
    {
        public const uint ENDPTS = 0x80000000u;
    }
}
