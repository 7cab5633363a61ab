namespace Sketch.Busi.Render2D
{
    // The display-flag names the print module uses (EDisplayFlags, DisplayElements, EExtDisplayFlags,
    // SelectiveDisplayFlags). No version in the tree holds them; like Sketch.Busi's DisplayFlags.cs
    // they are given here as const uint on the words Sketch.Busi assigned: a name of the same meaning
    // as a Sketch.Busi flag takes its bit; names of no such flag take bit 31 of the view word, which
    // no Sketch.Busi code sets and which a file does not keep, so they read as off unless this
    // module sets them.

    /// <summary>Bits of the view display word (View.SetDisplayFlag / IsDisplayFlagOn).</summary>
    public static class EDisplayFlags
    {
        private const uint Unset = 1u << 31;

        public const uint eMeasurements = DisplayFlags.DF_SHOWALL_MEASUREMENTS;
        public const uint eRoomLabels = Unset;
        public const uint eRoomNames = Unset;
        public const uint eOverviewOption = Unset;
        public const uint eMouseHighlight = Unset;
        public const uint eRenderIn3DText = Unset;
        public const uint eObjectLighting = Unset;
        public const uint eNotAppearInPrint = Unset;
        public const uint eForceElevation = Unset;
        public const uint eROOF_HIDE_PRINT = Unset;
        public const uint eSharedWalls = Unset;
        public const uint eRenameAdj_Int_Walls = Unset;
        public const uint eRenameAdj_Ext_Walls = Unset;
        public const uint eSurfaceLabelsOn = Unset;
        public const uint eSurfaceLabelsStagger = Unset;
        public const uint eRegionLabelsOn = Unset;
        public const uint eRegionLabelsStagger = Unset;
        public const uint eForceSurfaceLabels = Unset;

        /// <summary>The per-draw word a plan print starts DisplayParams with: plain drawing.</summary>
        public const uint ePlanOption = 0;
    }

    /// <summary>Bits of the view display word, under the names PrintRoom and PrintWall use.</summary>
    public static class DisplayElements
    {
        private const uint Unset = 1u << 31;

        public const uint DisplayMeasurements = DisplayFlags.DF_SHOWALL_MEASUREMENTS;
        public const uint DisplayWinDoors = ViewDisplayFlags.WINDOW_PANES;
        public const uint DisplayImportedUnderlay = DisplayFlags.DF_UNDERLAY;
        public const uint DisplayGrid = Unset;
        public const uint DisplayText = Unset;
        public const uint DisplayAccessControls = Unset;
        public const uint DisplayHoldDowns = Unset;
        public const uint DisplayBearings = Unset;
        public const uint ShowColor = Unset;
        public const uint HasFocus = Unset;
        public const uint ForceCurrentLowerLevel = Unset;
        public const uint DisplayLinkNailRows = Unset;
        public const uint DisplayWallLabels = Unset;
        public const uint DisplayCB = Unset;
    }

    /// <summary>Bit of the view's extended word (View.IsExtDisplayFlagOn).</summary>
    public static class EExtDisplayFlags
    {
        public const uint eRoomLabelsWithScope = 1u << 31;
    }

    /// <summary>
    /// Bit of the view's selective word (View.SetSelectiveViewFlag). SelectiveViewFlags has no
    /// member of this meaning, so it names no bit and setting it changes nothing.
    /// </summary>
    public static class SelectiveDisplayFlags
    {
        public const uint eRmLabelWithScope = 0;
    }
}

namespace Sketch.Busi.Render2D
{
    /// <summary>
    /// The flag and type names the roof report takes by `using static` (from a Sketch.Sys class no
    /// version in the tree holds): view-word bits as in the classes above, the per-draw word the
    /// report draws with, and the TypeIDs of the same meaning.
    /// </summary>
    public static class SysDrawNames
    {
        private const uint Unset = 1u << 31;

        // view word
        public const uint SK_DRAW_WIREFRAME = ViewDisplayFlags.WIRE;
        public const uint SK_DRAW_SHADOWS = ViewDisplayFlags.SHOW_SHADES;
        public const uint SK_DRAW_CAMERA = DisplayFlags.SKT_DISPLAY_CAMERA_GHOST;
        public const uint SK_DISPLAY_INFO = Unset;
        public const uint SK_DRAW_PERSP = Unset;
        // extended word
        public const uint SK_RF_PRINT_OUT = Unset;
        public const uint SK_RF_RENDER_SELECT = Unset;
        // per-draw word: plain drawing
        public const uint SK_PICKPATH_NONE = 0;

        public const TypeID SK_ROOF_WIRE2 = TypeID.RoofWireFrame2;
        public const TypeID SK_ROOF_WIRE_FACE = TypeID.RoofWireFace;
        public const TypeID SK_VIRTUAL_ROOM = TypeID.Group;
        public const TypeID SK_SECTOR = TypeID.Sector;
        public const TypeID SK_ROOF2 = TypeID.Roof2;
    }
}
