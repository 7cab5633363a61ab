namespace Sketch.Busi
{
    /// <summary>
    /// Bits of a view's display-flag words (View.IsDisplayFlagOn, and for the members read with
    /// View.IsExtDisplayFlagOn, the extended word). Their values stand nowhere in the tree; they are
    /// assigned here, one bit a meaning, as const uint so that callers pass them with or without a
    /// (uint) cast. Names of the same meaning share a bit.
    /// </summary>
    public static class ViewDisplayFlags
    {
        // Display word (IsDisplayFlagOn).
        public const uint BASIC_FLOORING = 1u << 0;
        public const uint BASIC_FRAMING = 1u << 1;
        public const uint IDF_SHOW_FRAMING = BASIC_FRAMING;
        public const uint DETAILED_RENDERING = 1u << 2;
        public const uint DisplayUnderlays = 1u << 3;
        public const uint PLAN_OUTLINE = 1u << 4;
        public const uint IDF_FORM_OUTLINE = PLAN_OUTLINE;
        public const uint IDF_RENDER_NORMAL = 1u << 5;
        public const uint RENDERED = IDF_RENDER_NORMAL;
        public const uint IDF_RENDER_PREVIEW = 1u << 6;
        public const uint SHADED = 1u << 7;
        public const uint IDF_SHADED = SHADED;
        public const uint IdOnly = 1u << 8;
        public const uint NAVPLAN_3_AXIS = 1u << 9;
        public const uint NO_SELECT_BACKDROPS = 1u << 10;
        public const uint NO_SELECT_NON_BACKDROPS = 1u << 11;
        public const uint NO_TEXTURE = 1u << 12;
        public const uint ONLY_CURRENT_ROOF = 1u << 13;
        public const uint PRINTING = 1u << 14;
        public const uint SHOW_ROOF = 1u << 15;
        public const uint SHOW_SHADES = 1u << 16;
        public const uint ShowAllCameraStructures = 1u << 17;
        public const uint WINDOW_PANES = 1u << 18;
        public const uint WIRE = 1u << 19;
        public const uint CEILING_AFFECTED_AREA = 1u << 20;
        public const uint FORCE_WIREFRAME = WIRE;
        public const uint FRAMING_WORKING_VIEW = 1u << 21;
        public const uint NO_PROPS = 1u << 22;
        public const uint FORCE_ATOP_AND_ANNO = 1u << 23;

        // Extended word (IsExtDisplayFlagOn): the bits of Sketch.Sys's SysCore.DisplayFlagsExt where
        // one has the meaning. The word has no other free bit, so the names no code sets (they are
        // only read) share bit 31, which no caller sets: they read as off.
        public const uint IMAGE_INSPECTION_MODE = (uint)SysCore.DisplayFlagsExt.ImageInspection;
        public const uint HAS_LEVEL_SLICE_EXTENSIONS = (uint)SysCore.DisplayFlagsExt.LevelSlice;
        public const uint EXT_UNSET = 1u << 31;
        public const uint ShowWirePoints = EXT_UNSET;
        public const uint BaseMap = EXT_UNSET;
        public const uint IMAGE_PICK = EXT_UNSET;
        public const uint USERICON_PICK = EXT_UNSET;
        public const uint PICTURES = EXT_UNSET;
    }
}
