
namespace Sketch.Interface
{
#if false // repeat of Sketch.CoreEnumerations.TakeOff, which builds; see Sketch.Interface.csproj
    public enum TakeOff
    {
        FramingWall,
        FramingFloor,
        FramingRoof,
        Foundation,
        Flooring,
        Deck,
        Staircase
    };
#endif


#if false // repeat of Sketch.CoreEnumerations.RoofConstruction, which builds; see Sketch.Interface.csproj
    public enum RoofConstruction
    {
        [SketchResID("NONE")]
        RFT_NONE,

        [SketchResID("STICK")]
        RFT_STICK_FRAME,

        [SketchResID("TRUSS")]
        RFT_TRUSS,

        /// <summary>
        /// Count of the real choices above it, hidden so it is not offered as a framing type; new
        /// types must be added before it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        NUM_ROOF_FRAMING_TYPES
    };
#endif
#if false // repeat of Sketch.CoreEnumerations.WallConstructionID, which builds; see Sketch.Interface.csproj
    public enum WallConstructionID
    {
        /// <summary>
        /// Value -1 marks walls with mixed construction; being hidden from browsing, it is not
        /// offered as a choice, yet it can still be held as a value.
        /// </summary>
        [System.ComponentModel.Browsable(false), SketchResID("XC_CM_MULT")]
        WC_IRREGULAR = -1,

        [SketchResID("NONE")]
        WC_NONE,

        [SketchResID("YES_FRAMED")]
        WC_FRAMED,

        [SketchResID("YES_CONCRETE")]
        WC_CONCRETE,

        [SketchResID("YES_CMU")]
        WC_CMU,

        [SketchResID("YES_CAVITY")]
        WC_CAVITY,
    };
#endif

#if false // repeat of Sketch.CoreEnumerations.WOPTypeID, which builds; see Sketch.Interface.csproj
    // WOP type as encoded in the SPT files
    public enum WOPTypeID
    {
        /// <summary>
        /// Negative so it never collides with the zero-based codes read from the files.
        /// </summary>
        SKT_WOP_NONE = -1,		// unknown or invalid WOP type

        SKT_WOP_STANDARD = 0,	// standard window
        SKT_WOP_WINDOW,		// plenum window (used in Wall Cutaways)
        SKT_WOP_DOOR			// door
    };
#endif

    // Sketch Version Numbers for .SKT or .PMD files
    public enum SketchVersionEnum
    {
        /// <summary>
        /// First is an alias of v99_1, so both read as 100; code comparing against First keeps
        /// working if older versions are never added below it.
        /// </summary>
        First = SketchVersionEnum.v99_1,

        // --- <Versions released to the public> ---
        v99_1 = 100,  // ~6/95 Initial Sketch launch for In-House / WC
        v2000 = 101,
        v2000_SF,  // First version supporting Single Family Home Market
        v2001,
        v2002_SF,
        v2002,
        v2002_B,
        v2002_GE,
        // --- </Versions released to the public> ---

        v2003_RMB = 108, // In house-version only
        v2003_RM = 109,  // In house-version only
        v2003_RM2 = 110, // Version synced with v2004 release
		v2004 = 111,
        v2004_SP_MARCH = 112,  // In-house only
        v2004_SP_APRIL = 113,  // In-house only
        v2004_SP_MAY = 114,
        /// <summary>
        /// Value 115 is skipped, so a stored 115 does not match any named member.
        /// </summary>
        v2004_RM = 116,           // In-house only
        /// <summary>
        /// v2005_SF and v2004_SP_NOV share the value 117, so a file stamped 117 cannot tell them
        /// apart and Enum.GetName may return either name.
        /// </summary>
        v2005_SF = 117,            // Last "public" version of Sketch SF
        v2004_SP_NOV = 117,        // November 2004 RMB (Residential Multi-Building SP

        v24I = 118,                // (2005 RMB) Internal, it was a re-release of 2004_SP_NOV with some minors
        v2006_SP_MAY = 119,        // (2006 RMB) May 15,2006 SP - first to use 2006 version of Attribute Tables
        v2006_SP_NOV = 120,        // (2007 RMB) Nov 15, 2006 SP - Data for the 2007 versions of 2007 Residential and Multi-family

        SKT_VERSION_2006_SF = 121,  // Last Sketch-only version.  
        SKT_VERSION_2008_SF = 122,
        SKT_VERSION_2009_27 = 123,
        SKT_VERSION_2010_271A = 124,
        SKT_VERSION_2010_272 = 125,
        SKT_VERSION_2012_275UC = 126,
        SKT_VERSION_2013_28 = 127,

        /// <summary>
        /// Current aliases the newest member; when a version is added after 127, this alias has to
        /// be moved to it or new files keep being stamped 127.
        /// </summary>
        Current = SKT_VERSION_2013_28
    };

#if false // repeat of Sketch.CoreEnumerations.TopPlateID, which builds; see Sketch.Interface.csproj
    // Top Double Top Plate IDs for .SKT files
    public enum TopPlateID
    {
        [SketchResID("NUMBER_ONE")]
        ONE = 1,

        [SketchResID("NUMBER_TWO")]
        TWO = 2,

        /// <summary>
        /// Count is 3, one past TWO, because the members start at 1; it is not the number of
        /// choices.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        Count
    };
#endif

#if false // repeat of Sketch.CoreEnumerations.PaperSizes, which builds; see Sketch.Interface.csproj
    public enum PaperSizes
    {
        [UiName("PAPER_SIZE_LETTER")]
        Letter,
        [UiName("PAPER_SIZE_LEGAL")]
        Legal,
        [UiName("PAPER_SIZE_11X17")]
        _11X17,
        [UiName("PAPER_SIZE_ARCH_A")]
        Arch_A,
        [UiName("PAPER_SIZE_ARCH_B")]
        Arch_B,
        [UiName("PAPER_SIZE_ARCH_C")]
        Arch_C,
        [UiName("PAPER_SIZE_ARCH_D")]
        Arch_D,
        [UiName("PAPER_SIZE_ARCH_E")]
        Arch_E,
        [UiName("PAPER_SIZE_A3")]
        A3,
        [UiName("PAPER_SIZE_A4")]
        A4,
        [UiName("PAPER_SIZE_A5")]
        A5,
        [UiName("PAPER_SIZE_B4")]
        B4,
        [UiName("PAPER_SIZE_B5")]
        B5
    }
#endif

#if false // repeat of Sketch.CoreEnumerations.PlotScaleEnum, which builds; see Sketch.Interface.csproj
    public enum PlotScaleEnum
    {
        [SketchResID("THREE_32TH_EQ_1")]
        ThreeThirtySecond,
        [SketchResID("ONE_8TH_EQ_1")]
        OneEight,
        [SketchResID("THREE_16TH_EQ_1")]
        ThreeSixteenth,
        [SketchResID("ONE_4TH_EQ_1")]
        OneQuarter,
        [SketchResID("THREE_8TH_EQ_1")]
        ThreeEight,
        [SketchResID("ONE_HALF_EQ_1")]
        OneHalf,
        [SketchResID("THREE_4TH_EQ_1")]
        ThreeFourth,
        [SketchResID("ONE_EQ_1")]
        One,
        
        /// <summary>
        /// This member is a boundary marker with no resource ID, not a scale: imperial scales sit
        /// below it and metric scales lie strictly between it and MetricEnd, so new scales must be
        /// inserted inside the right range.
        /// </summary>
        ImperialEndMetricStart, // I'm ignoring the fact that imperial is first in the enum. Also, Total Separate enum issue

        [SketchResID("SK_PLOT_1_EQ_200")]
        OneEq200,
        [SketchResID("SK_PLOT_1_EQ_100")]
        OneEq100,
        [SketchResID("SK_PLOT_1_EQ_50")]
        OneEq50,
        [SketchResID("SK_PLOT_1_EQ_20")]
        OneEq20,
        [SketchResID("SK_PLOT_1_EQ_10")]
        OneEq10,

        /// <summary>
        /// Custom lies after MetricEnd, so it falls in neither range tested by these markers.
        /// </summary>
        MetricEnd,

        [SketchResID("SKETCH_CUSTOM_UPPER")]
        Custom
    }
#endif

#if false // repeat of Sketch.CoreEnumerations.RoofType, which builds; see Sketch.Interface.csproj
    public enum RoofType
    {
        [DescRCSketch("GABLE")]
        Gable = 0,
        [DescRCSketch("ROOF_TYPE_UI_NAMES_1")]
        Shed = 1,
        [DescRCSketch("ROOF_TYPE_UI_NAMES_2")]
        Hip = 2,
        [DescRCSketch("ROOF_TYPE_UI_NAMES_3")]
        PartialHip = 3,
        [DescRCSketch("DUTCH_HIP")]
        DutchHip = 4,
        [DescRCSketch("ROOF_TYPE_UI_NAMES_5")]
        Gambrel = 5,
        [DescRCSketch("ROOF_TYPE_UI_NAMES_6")]
        Barrel = 6,
        [DescRCSketch("ROOF_TYPE_UI_NAMES_7"), System.ComponentModel.Browsable(false)]
        Custom = 7,
        [DescRCSketch("ROOF_TYPE_UI_NAMES_8")]
        Turret = 8,
        /// <summary>
        /// HalfHip uses the resource ending in 4 while later members are shifted, so resource
        /// suffixes do not follow the numeric values.
        /// </summary>
        [DescRCSketch("ROOF_TYPE_UI_NAMES_4")]
        HalfHip = 9,
        [DescRCSketch("ROOF_TYPE_UI_NAMES_9")]
        N_Sided = 10,
        [DescRCSketch("ROOF_TYPE_UI_NAMES_10")]
        Dimensioned = 11,
        [System.ComponentModel.Browsable(false)]
        NumRoofTypes = 12
    };
#endif

#if false // repeat of Sketch.CoreEnumerations.Status, which builds; see Sketch.Interface.csproj
    public enum Status
    {
        OK = 0,
        ErrorUnknown,
        NameExists,
        NameDoesntExist,
        VarsChanged,
        DocTabNeedsUpdate,
        LineItemExists,
        LevelTabNeedsUpdate,
        ItemCausedDelete
    }
#endif

#if false // repeat of Sketch.CoreEnumerations.PrevLossState, which builds; see Sketch.Interface.csproj
    public enum PrevLossState
    {
        NotPrevLoss = 0,
        UnconvertedPrevLoss = 1,
        ConvertedPrevLoss = 2,
    };
#endif


#if false // repeat of Sketch.CoreInterface.RoofAnnotationFaceInfo, which builds; see Sketch.Interface.csproj
    public struct RoofAnnotationFaceInfo
    {
        public string Face;
        public double Area;
        public double Squares;
        public double Slope;
    };
#endif

#if false // repeat of Sketch.CoreEnumerations.TakeOffItemUnit, which builds; see Sketch.Interface.csproj
    public enum TakeOffItemUnit
    {
        EA,
        LF,
        SF,
        SY,
        CF,
        CY,
        CM,
    }
#endif

#if false // repeat of Sketch.CoreEnumerations.PropSubGroupID, which builds; see Sketch.Interface.csproj
    public enum PropSubGroupID
    {
        None = 0,
        EaveHeight,
        Ridge,
        Slope,
        Peak,
        DeductOpening,
        ExtendRoofWalls,
        BaseHeightInterior
    };
#endif
}
