namespace Sketch.Busi
{
    // The display-flag names of 283/284 (DisplayFlags, DisplayFlagsExtended, DisplayState, DispFlags,
    // ViewDispFlags, ExtViewDispFlags, and the nested View.DisplayFlags, View.DISPLAY_FLAGS,
    // DisplayParams.DISP_FLAGS, DisplayParams.OD_LAYOUT, SKU.VIEW_MFG_LAYOUT). Their values stand
    // nowhere in the tree; they are ASSIGNED HERE, as const uint so that callers pass them to the
    // uint flag words with or without a cast. Three words are meant:
    //  - the view's saved display word (View.IsDisplayFlagOn / SetDisplayFlag; a file keeps only
    //    its low 31 bits): a name of the same meaning as a ViewDisplayFlags member takes its bit;
    //    the rest take bits 24-30, which ViewDisplayFlags leaves free;
    //  - the view's extended word (View.IsExtDisplayFlagOn): the bits of Sketch.Sys's
    //    SysCore.DisplayFlagsExt, which the code also tests as literals (0x400 validation,
    //    0x100000 image inspection, ...);
    //  - the per-draw word DisplayParams.dispFlags: the bits the code tests there as literals keep
    //    their meaning (0x1 temporary objects, 0x8 outline-only drawing, 0x10 3D, 0x4000
    //    highlight; 0x20000, 0x80000, 0x100000 and the 0xFC00 group are left alone), the rest
    //    take free bits.
    // The words have fewer free bits than there are names. Names that no code sets (they are only
    // read) share one bit that no caller sets (bit 31; in the view word it is also never saved),
    // so they read as off, as they do now; names set from the preferences but read by no code
    // share one bit.

    /// <summary>
    /// Bits of the view display word (and, where the callers test dp.dispFlags with them, of the
    /// per-draw word). Values assigned here; see the top of this file. Not static, so that View
    /// can name the same constants as View.DisplayFlags.
    /// </summary>
    public class DisplayFlags
    {
        protected DisplayFlags() { }

        /// <summary>Bit 31 of the view word: set by no caller and not saved, so it reads as off.</summary>
        internal const uint VIEW_UNSET = 1u << 31;

        /// <summary>Bit 31 of the per-draw word: set by no caller, so it reads as off.</summary>
        internal const uint DRAW_UNSET = 1u << 31;

        /// <summary>Bit 22 of the per-draw word, free in it: what Paste, Structure and ScopePrim set for the
        /// drawing they start and no code reads.</summary>
        internal const uint DRAW_SET_UNREAD = 1u << 22;

        // ---- view display word ----
        public const uint DF_UNDERLAY = ViewDisplayFlags.DisplayUnderlays;
        /// <summary>Set from the same underlay preference as DF_UNDERLAY and read nowhere.</summary>
        public const uint DF_ARMWALL = ViewDisplayFlags.DisplayUnderlays;
        public const uint DF_NODETAIL = ViewDisplayFlags.PLAN_OUTLINE;
        public const uint SUBTLE_OUTLINE = ViewDisplayFlags.PLAN_OUTLINE;
        public const uint DF_ARCH = ViewDisplayFlags.DETAILED_RENDERING;
        public const uint DF_PHOTOREALISM = ViewDisplayFlags.RENDERED;
        public const uint FULL_RENDERING = ViewDisplayFlags.RENDERED;
        public const uint DF_FRAMING_VIEW = ViewDisplayFlags.BASIC_FRAMING;
        /// <summary>Wall framing is drawn while it is on (Wall.DisplayAndSelect): the framing view.</summary>
        public const uint LIB = ViewDisplayFlags.BASIC_FRAMING;
        public const uint DF_FLOORING_VIEW = ViewDisplayFlags.BASIC_FLOORING;
        public const uint SKT_DISPLAY_WIREFRAME_ONLY = ViewDisplayFlags.WIRE;
        public const uint SKT_DISPLAY_CAMERA_GHOST = ViewDisplayFlags.ShowAllCameraStructures;
        public const uint NO_SELECTION = ViewDisplayFlags.NO_SELECT_NON_BACKDROPS;
        // Bits 24-30. The code also tests some of them as literals: 0x20000000 is the roof
        // annotation flag (Copy clears it when a roof annotation is deleted), 0x40000000 the
        // internal measurements (a UI toggle); 0x1000000 (Wall's NO_HIDDEN_LINE, Roof2's outline)
        // and 0x4000000 (DrawWindow) are read as well, so the defaults-on names stay off those.
        public const uint DF_FOOTINGS = 1u << 24;
        public const uint DF_AUTO_UNDERLAY = 1u << 25;
        public const uint DF_CEILING_SURFACES = 1u << 26;
        public const uint DF_COMPASS = 1u << 27;
        public const uint DF_NO_LABELS = 1u << 28;
        public const uint DF_ROOF_ANNOTATION = 1u << 29;
        /// <summary>Wall bases (footings) are drawn while it is on (Wall.DisplayAndSelect): the footings preference.</summary>
        public const uint BASE = DF_FOOTINGS;
        // Set from the preferences, read by no code: one bit (the measurements one).
        public const uint DF_NO_ANNOTATION = 1u << 30;
        public const uint DF_SHOWALL_MEASUREMENTS = 1u << 30;
        public const uint DF_NO_AREA_LABEL = 1u << 30;
        public const uint DF_NO_AREA_MEASURE = 1u << 30;
        // Only cleared, or only read: the unset bit.
        public const uint DF_DISABLE_MEASUREMENT_SNAP = VIEW_UNSET;
        // Named by 289 (Sketch.UI.Logic): only read, or only cleared: the unset bit.
        public const uint FLOOR_FRAME = VIEW_UNSET;
        public const uint ValbenixReportIcon = VIEW_UNSET;
        public const uint OBLIQUE_AREA = VIEW_UNSET;
        /// <summary>Set while the roof annotation is built (289): the roof annotation bit (guess).</summary>
        public const uint DisplayRoofAnnoPerimeter = DF_ROOF_ANNOTATION;
        public const uint DF_SHOWALL = VIEW_UNSET;
        public const uint DF_PHOTO_OFF = VIEW_UNSET;
        public const uint eNO_3D_OBJECTS = VIEW_UNSET;
        public const uint SHOW_AREA = VIEW_UNSET;
        public const uint HIDE_FILLED_SURFACES = VIEW_UNSET;
        public const uint NewLabelDisplay = VIEW_UNSET;
        public const uint DISPLAY_GROUP_NAMES = VIEW_UNSET;
        public const uint DF_SHOWUNDERSTAIRS = VIEW_UNSET;
        public const uint ELEVATION = VIEW_UNSET;
        public const uint PICKCHAN = VIEW_UNSET;
        public const uint SKT_DISPLAY_ROOFSCROLLBOX_ON = VIEW_UNSET;
        public const uint HIDE_FLOOR_SURFACES = VIEW_UNSET;
        public const uint HIDE_LEVEL_ABOVE_FLOOR = VIEW_UNSET;

        // ---- extended view word ----
        public const uint SKYNET = (uint)SysCore.DisplayFlagsExt.SkyNet;

        // ---- per-draw word (dp.dispFlags) ----
        /// <summary>0x1: temporary objects are drawn only with it (WallBase, PlaceLine3D).</summary>
        public const uint Temp = 0x1u;
        /// <summary>0x2: set with 0x1 for the wall being dragged (MoveFreeWallPrim).</summary>
        public const uint DRAGGED = 0x2u;
        /// <summary>0x8: outline-only drawing (Roof2, WallOpening, RenderCacheFactory).</summary>
        public const uint AS_OUTLINE = 0x8u;
        public const uint DISPLAY = AS_OUTLINE;
        /// <summary>0x4000: highlighted drawing (ScopePrim.HighlightSelections).</summary>
        public const uint HILITE = 0x4000u;
        public const uint UNHILITE = 1u << 2;
        public const uint MUST_DISPLAY_UNFILLED = 1u << 5;
        public const uint MUST_NOT_DISPLAY_UNFILLED = 1u << 6;
        public const uint SELECTED = 1u << 7;
        public const uint EDITED = 1u << 8;
        public const uint DIM = 1u << 9;
        public const uint BASE_LINE = 1u << 16;
        public const uint NORENDER = 1u << 18;
        public const uint DRAW_UNDERLAY = 1u << 21;
        /// <summary>Tested on both words and set by no caller: the unset bit, which is bit 31 in both.</summary>
        public const uint NOFILLS = DRAW_UNSET;
        public const uint BACKGROUND = 1u << 23;
        public const uint CREATING = 1u << 24;
        public const uint PASS3 = 1u << 25;
        public const uint DF_PARALLAX = 1u << 26;
        public const uint DF_IMAGE_CAPTURE = 1u << 27;
        public const uint ENHANCE = 1u << 28;
        public const uint WALLS_THICK = 1u << 29;
        public const uint OD_LAYOUT = 1u << 30;
        public const uint MUST_DISPLAY_FILLED = DRAW_UNSET;
        public const uint MUST_DISPLAY_SELECTED = DRAW_UNSET;
        public const uint MUST_DISPLAY_DIM = DRAW_UNSET;
        public const uint MUST_DISPLAY_PERM = DRAW_UNSET;
        public const uint MUST_DISPLAY_PERM_CONTRAST = DRAW_UNSET;
        public const uint MUST_DISPLAY_TEMP = DRAW_UNSET;
        public const uint MUST_DISPLAY_TEMP_CONTRAST = DRAW_UNSET;
        public const uint MUST_DISPLAY_PERM_VERY_CONTRAST = DRAW_UNSET;
        public const uint MUST_DISPLAY_TEMP_VERY_CONTRAST = DRAW_UNSET;
        public const uint MUST_NOT_DISPLAY_FILLED = DRAW_UNSET;
        public const uint WALL_CAMERADISPLAY_ROOF = DRAW_UNSET;
        public const uint WALL_CAMERADISPLAY_TABLET_LEVEL_VERTICE = DRAW_UNSET;
        public const uint WALL_CAMERADISPLAY_HIDE_VERTE = DRAW_UNSET;
        // Named by 289 (Sketch.UI.Logic); read by its display-menu checks, set by no code: no free bit, so they share the unset bit and read as off.
        public const uint WALLA = VIEW_UNSET;
        public const uint DRAW_WALL_NETWORK = VIEW_UNSET;
        public const uint DRAW_SHAPE_NETWORK = VIEW_UNSET;
        public const uint ROOFS_ONLY = VIEW_UNSET;
        public const uint DRAW_NON_MANUAL_ROOF = VIEW_UNSET;
        public const uint DF_OP_PAINT = DRAW_UNSET;
        public const uint WALLO2 = VIEW_UNSET;
        public const uint WALLO = VIEW_UNSET;
        public const uint WALLFROZEN = VIEW_UNSET;
        public const uint WALLB = VIEW_UNSET;
        public const uint VE_UNDERSTAIRS = VIEW_UNSET;
        public const uint VE_SELECTED = DRAW_UNSET;
        public const uint THROUGH3D = VIEW_UNSET;
        public const uint STUDS = VIEW_UNSET;
        public const uint HALFSIZE_WALLS = VIEW_UNSET;
        public const uint FULLSIZE_WALLS = VIEW_UNSET;
        public const uint EXT_FPBORDER = VIEW_UNSET;
        public const uint EXT_DISPLAY_MOUSE_AS_PASTE = VIEW_UNSET;
        public const uint DRAW_WOP_CONTROL_LINE = VIEW_UNSET;
        public const uint DRAW_FILLIN = VIEW_UNSET;
        public const uint DRAW_ALL_FLOOR = VIEW_UNSET;
        public const uint DOODADS = VIEW_UNSET;
        public const uint DF_ROOF_SOLID = VIEW_UNSET;
        public const uint COVERWALLS = VIEW_UNSET;
        // Named by 289 (Sketch.UI.Logic)'s EditOp for the per-draw word. kFOF_NONE is the empty word;
        // kFOF_DrawShadow is set before DisplayDrag and read by no code, so it sets no bit (assumed);
        // kFOF_Engine is only read: the unset bit.
        public const uint kFOF_NONE = 0u;
        public const uint kFOF_DrawShadow = 0u;
        public const uint kFOF_Engine = DRAW_UNSET;
    }

    /// <summary>
    /// Bits of the extended view word (View.IsExtDisplayFlagOn): Sketch.Sys's
    /// SysCore.DisplayFlagsExt where one has the meaning. Values assigned here; see the top of
    /// this file.
    /// </summary>
    public static class DisplayFlagsExtended
    {
        public const uint DF_BATCHED_OBJECTS = (uint)SysCore.DisplayFlagsExt.ShowTipBox;
        public const uint DF_BEARING_WALLS = (uint)SysCore.DisplayFlagsExt.DisplayBearing;
        public const uint DF_ROOF_LOCKS = (uint)SysCore.DisplayFlagsExt.ShowRoofLocks;
        public const uint DF_GRID = (uint)SysCore.DisplayFlagsExt.ShowGrid;
        public const uint DF_GRID_3D = (uint)SysCore.DisplayFlagsExt.ShowGrid3D;
        public const uint DF_TERRAIN_3D = (uint)SysCore.DisplayFlagsExt.ShowTerrain3D;
        public const uint DF_VALIDATION = (uint)SysCore.DisplayFlagsExt.DisplayValidation;
        public const uint DF_HIDE_DIMENSION_LINES = (uint)SysCore.DisplayFlagsExt.HideDimensionLines;
        public const uint DF_PHOTOREALISM = (uint)SysCore.DisplayFlagsExt.Photorealism;
        /// <summary>View.GetTexture gives untextured faces a default texture while it is on.</summary>
        public const uint DF_PHOTOREALISM_TEXTURE = (uint)SysCore.DisplayFlagsExt.ShowDefaultTextures;
        /// <summary>
        /// The word has no free bit: the compass label takes bit 23 (SysCore's DisplayLevelName,
        /// which no code sets or reads).
        /// </summary>
        public const uint DF_COMPASS_LABEL = (uint)SysCore.DisplayFlagsExt.DisplayLevelName;
        /// <summary>Only read: bit 31, which no caller sets.</summary>
        public const uint DF_NO_FILLS = 1u << 31;
    }

    /// <summary>
    /// View-word and per-draw-word bits named by RoofWall. Values assigned here; see the top of
    /// this file.
    /// </summary>
    public static class DisplayState
    {
        // per-draw word
        public const uint DSP_OUTLINE_ONLY = DisplayFlags.AS_OUTLINE;
        public const uint DSP_NO_FILLS = DisplayFlags.NOFILLS;
        public const uint DSP_EDITED_PROPERTIES = DisplayFlags.EDITED;
        public const uint ELV_OPENINGS_POLYGONS = DisplayFlags.DRAW_UNSET;
        public const uint PDF_NO_SURFACES = DisplayFlags.DRAW_UNSET;
        // view word (only read)
        public const uint VIEW_DIMENSIONED_FRAMING = DisplayFlags.VIEW_UNSET;
        public const uint VIEW_TOP_VIEW = DisplayFlags.VIEW_UNSET;
        public const uint VIEW_CAMERA_VIEW = DisplayFlags.VIEW_UNSET;
        public const uint VIEW_COLOR_CODED_LEVELS = DisplayFlags.VIEW_UNSET;
        public const uint DSP_FORCE_FILL_OUTLINE = DisplayFlags.VIEW_UNSET;
    }

    /// <summary>
    /// View-word and per-draw-word bits under a further spelling. Values assigned here; see the
    /// top of this file.
    /// </summary>
    public static class DispFlags
    {
        // view word
        public const uint WIREFRAME = ViewDisplayFlags.WIRE;
        public const uint DFRC_PRINT = ViewDisplayFlags.PRINTING;
        public const uint DFRC_ZSHADE = ViewDisplayFlags.SHADED;
        public const uint DFRC_SFILL = ViewDisplayFlags.RENDERED;
        public const uint DFRC_DOORWIN = ViewDisplayFlags.WINDOW_PANES;
        public const uint DF_WORKING_VIEW = ViewDisplayFlags.FRAMING_WORKING_VIEW;
        public const uint DF_HIDE_LABELS = DisplayFlags.DF_NO_LABELS;
        public const uint DFRC_SURFACEFILL = DisplayFlags.VIEW_UNSET;
        public const uint DF_SHOW_SUBGROUP_NAMES = DisplayFlags.DISPLAY_GROUP_NAMES;
        public const uint DF_SHOW_COMPONENTS = DisplayFlags.VIEW_UNSET;
        /// <summary>lbl shows roof annotations only while it is on: the roof annotation flag.</summary>
        public const uint DF_TRANSLUCENT_WIREFRAME_ROOF = DisplayFlags.DF_ROOF_ANNOTATION;
        public const uint DF_SHOW_LABELS_BEFORE_EDITS = DisplayFlags.VIEW_UNSET;
        // NOFILLS is tested on both words; bit 31 is the unset bit of both.
        public const uint NOFILLS = DisplayFlags.NOFILLS;
        // per-draw word
        public const uint Temp = DisplayFlags.Temp;
        public const uint SELECTED = DisplayFlags.SELECTED;
        public const uint Highlighted = DisplayFlags.HILITE;
        public const uint DF_HILITE = DisplayFlags.HILITE;
        public const uint DF_UNHILITE = DisplayFlags.UNHILITE;
        public const uint BACKGROUND = DisplayFlags.BACKGROUND;
        public const uint BASELINE = DisplayFlags.BASE_LINE;
        public const uint UNDERLAY = DisplayFlags.DRAW_UNDERLAY;
        public const uint DF_BRIEF = DisplayFlags.AS_OUTLINE;
        public const uint DF_SKIP_DISPLAY_COMP = DisplayFlags.DRAW_UNSET;
        public const uint DF_FAST_DRAW = DisplayFlags.DRAW_UNSET;
        public const uint DF_DONT_DRAW_LABELS = DisplayFlags.DRAW_UNSET;
        public const uint DF_DRAW_IN_GROUP = DisplayFlags.DRAW_UNSET;
    }

    /// <summary>CustomShape's spelling. Values assigned here; see the top of this file.</summary>
    public static class ViewDispFlags
    {
        public const uint TEST_FLAG2 = DisplayFlags.DRAW_UNSET;
        public const uint AERIAL_VIEW = DisplayFlags.VIEW_UNSET;
    }

    /// <summary>
    /// lbl's spelling of extended view-word bits. Values assigned here; see the top of this file.
    /// </summary>
    public static class ExtViewDispFlags
    {
        public const uint EDF_BIT_VALBENIX_ITEM_ANNOTATION = (uint)SysCore.DisplayFlagsExt.DisplayValbenixItemsAnnotations;
        public const uint EDF_BIT_SHOW_WIREFRAME = ViewDisplayFlags.ShowWirePoints;
    }

    /// <summary>
    /// Extended view-word bits named SKU.*. Partial: other names of it may be added in their own
    /// part. Values assigned here; see the top of this file.
    /// </summary>
    public static partial class SKU
    {
        /// <summary>Cut and roll-end measurements of floor coverings in reports (CoverFloorDisplayPrinter).</summary>
        public const uint VIEW_MFG_LAYOUT = (uint)SysCore.DisplayFlagsExt.DisplayFlooringCutMmts;
        /// <summary>
        /// Damaged areas follow the drag only in image inspection (DamagedAreaPrim; the UI's
        /// DamagedAreaOp tests the same bit as the literal 0x100000).
        /// </summary>
        public const uint VIEW_REDRAW_VIEW = (uint)SysCore.DisplayFlagsExt.ImageInspection;
    }
}
