/*
 * Declares shared enumerations for materials, rebar sizes, snap lines, framing labor, labels, view
 * detail, wall openings, stairs, subroofs, water mitigation zones and windows. Most members carry
 * a string key through SketchResIDAttribute or UiNameAttribute, both from Sketch.CoreEnumerations,
 * beside an implicit number. Many enums close their real range with a Count or *_COUNT member
 * hidden by Browsable(false) from System.ComponentModel, and members added later sit past it.
 * Because most values are implicit, inserting a member anywhere but the end shifts every number
 * after it, and stored numbers would then name different members.
 */
using System.ComponentModel;
using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    /// <summary>
    /// SMD_NONE is pinned to -1, so the real materials number from 0: CDX_PLYWOOD_1_2 is 0,
    /// O_S_BOARD_UK_11 is 29 and SMD_COUNT is 30, the count of materials without SMD_NONE. A
    /// default(SheathingMaterialID) is therefore CDX_PLYWOOD_1_2, not SMD_NONE.
    /// </summary>
    public enum SheathingMaterialID
    {
        [SketchResIDAttribute("NONE")]
        SMD_NONE = -1,
        [SketchResIDAttribute("1_2_CDX_PLYWOOD_DESC")]
        CDX_PLYWOOD_1_2,
        [SketchResIDAttribute("1_2_TREATED_DESC")]
        TREATED_1_2,
        [SketchResIDAttribute("1_2_WAFERBOARD_DESC")]
        WAFERBOARD_1_2,
        [SketchResIDAttribute("5_8_CDX_PLYWOOD_DESC")]
        CDX_PLYWOOD_5_8,
        [SketchResIDAttribute("5_8_TREATED_DESC")]
        TREATED_5_8,
        [SketchResIDAttribute("5_8_WAFERBOARD_DESC")]
        WAFERBOARD_5_8,
        [SketchResIDAttribute("5_8_T_G_PLYWOOD_DESC")]
        T_G_PLYWOOD_5_8,
        [SketchResIDAttribute("3_4_CDX_PLYWOOD_DESC")]
        CDX_PLYWOOD_3_4,
        [SketchResIDAttribute("3_4_TREATED_DESC")]
        TREATED_3_4,
        [SketchResIDAttribute("3_4_T_G_PLYWOOD_DESC")]
        T_G_PLYWOOD_3_4,
        [SketchResIDAttribute("3_4_T_G_WAFERBOARD_DESC")]
        T_G_WAFERBOARD_3_4,
        [SketchResIDAttribute("1_1_8_T_G_PLYWOOD_DESC")]
        T_G_PLYWOOD_1_1_8,
        /// <summary>
        /// From here through O_S_BOARD_UK_11 every member carries the same "NONE" key as SMD_NONE,
        /// so the key alone does not tell these materials apart; only their numbers, 12 to 29, do.
        /// </summary>
        [SketchResIDAttribute("NONE")]
        PLYWOOD_UK_9MM,
        [SketchResIDAttribute("NONE")]
        T_G_CHIPBOARD_UK_18MM,
        [SketchResIDAttribute("NONE")]
        SPACED_UK_25X150MM,
        [SketchResIDAttribute("NONE")]
        FOIL_FACED_FOAM_UK_12MM,
        [SketchResIDAttribute("NONE")]
        FOIL_FACED_FOAM_UK_18MM,
        [SketchResIDAttribute("NONE")]
        FOIL_FACED_FOAM_UK_25MM,
        [SketchResIDAttribute("NONE")]
        INSUL_PANEL_UK_88MM,
        [SketchResIDAttribute("NONE")]
        INSUL_PANEL_UK_165MM,
        [SketchResIDAttribute("NONE")]
        MARINE_PLYWOOD_UK_12MM,
        [SketchResIDAttribute("NONE")]
        MARINE_PLYWOOD_UK_18MM,
        [SketchResIDAttribute("NONE")]
        PLYWOOD_EXTERIOR_UK_04,
        [SketchResIDAttribute("NONE")]
        PLYWOOD_EXTERIOR_UK_06,
        [SketchResIDAttribute("NONE")]
        PLYWOOD_EXTERIOR_UK_09,
        [SketchResIDAttribute("NONE")]
        PLYWOOD_EXTERIOR_UK_12,
        [SketchResIDAttribute("NONE")]
        PLYWOOD_EXTERIOR_UK_18,
        [SketchResIDAttribute("NONE")]
        PLYWOOD_EXTERIOR_UK_25,
        [SketchResIDAttribute("NONE")]
        O_S_BOARD_UK_08,
        [SketchResIDAttribute("NONE")]
        O_S_BOARD_UK_11,
        /// <summary>
        /// Browsable(false) keeps this sentinel out of designers and property grids that honor the
        /// attribute; its value 30 bounds loops over the materials.
        /// </summary>
        [Browsable(false)]
        SMD_COUNT,
    };

    /// <summary>
    /// Numbering starts at 3 so each value equals the number in its name: NUM_3 is 3 through NUM_8
    /// is 8. Count comes out as 9, one past the last size rather than the six sizes held, and 0 is
    /// no named member.
    /// </summary>
    public enum SlabRebarSizeID
    {
        [SketchResIDAttribute("SLAB_REBAR_SIZE_3")]
        NUM_3 = 3,
        [SketchResIDAttribute("SLAB_REBAR_SIZE_4")]
        NUM_4,
        [SketchResIDAttribute("SLAB_REBAR_SIZE_5")]
        NUM_5,
        [SketchResIDAttribute("SLAB_REBAR_SIZE_6")]
        NUM_6,
        [SketchResIDAttribute("SLAB_REBAR_SIZE_7")]
        NUM_7,
        [SketchResIDAttribute("SLAB_REBAR_SIZE_8")]
        NUM_8,

        [Browsable(false)]
        Count,
    };

    /// <summary>
    /// Values run 0 to 5 with no Flags attribute, so RidgeAndEdge is its own value 5, not Ridge
    /// combined with Edge.
    /// </summary>
    public enum SnapLineType
    {
        Ortho,
        Edge,
        Ridge,
        SnapLine,
        Face,
        RidgeAndEdge,
    };  // enum SnapLineType

    /// <summary>
    /// SFD_NONE takes 0 here, unlike SMD_NONE, so default(SquareFootMaterialID) is SFD_NONE. The 67
    /// materials take 1 to 67, SFD_COUNT is 68 and so counts SFD_NONE too, and byPass is 69.
    /// </summary>
    public enum SquareFootMaterialID
    {
        [SketchResIDAttribute("NONE")]
        SFD_NONE,
        [SketchResIDAttribute("MASBL215G_DESC")]
        MASBLG215,
        [SketchResIDAttribute("MASBL100_DESC")]
        MASBL100,
        [SketchResIDAttribute("MASBL150_DESC")]
        MASBL150,
        [SketchResIDAttribute("MASBL215_DESC")]
        MASBL215,
        [SketchResIDAttribute("MASBL250_DESC")]
        MASBL250,
        [SketchResIDAttribute("MASBL300_DESC")]
        MASBL300,
        [SketchResIDAttribute("MASBL75_DESC")]
        MASBL75,
        [SketchResIDAttribute("INSGLC100_DESC")]
        INSGLC100,
        [SketchResIDAttribute("INSGLC50_DESC")]
        INSGLC50,
        [SketchResIDAttribute("INSGLC65_DESC")]
        INSGLC65,
        [SketchResIDAttribute("INSGLC75_DESC")]
        INSGLC75,
        [SketchResIDAttribute("INSGLC85_DESC")]
        INSGLC85,
        [SketchResIDAttribute("INSRFC100_DESC")]
        INSRFC100,
        [SketchResIDAttribute("INSRFC50_DESC")]
        INSRFC50,
        [SketchResIDAttribute("INSRFC65_DESC")]
        INSRFC65,
        [SketchResIDAttribute("INSRFC80_DESC")]
        INSRFC80,
        [SketchResIDAttribute("INSXPS25_DESC")]
        INSXPS25,
        [SketchResIDAttribute("INSXPS30_DESC")]
        INSXPS30,
        [SketchResIDAttribute("INSXPS35_DESC")]
        INSXPS35,
        [SketchResIDAttribute("INSXPS40_DESC")]
        INSXPS40,
        [SketchResIDAttribute("INSXPS50_DESC")]
        INSXPS50,
        [SketchResIDAttribute("INSXPS60_DESC")]
        INSXPS60,
        [SketchResIDAttribute("MASBRK_DESC")]
        MASBRK,
        [SketchResIDAttribute("MASBRK-_DESC")]
        MASBRK_M,
        [SketchResIDAttribute("MASBRK+_DESC")]
        MASBRK_P,
        [SketchResIDAttribute("MASBRK_PP_DESC")]
        MASBRK_PP,
        [SketchResIDAttribute("MASBRKE_DESC")]
        MASBRKE,
        [SketchResIDAttribute("MASBRKE+_DESC")]
        MASBRKE_P,
        [SketchResIDAttribute("CNCBB150A_DESC")]
        CNCBB150A,
        [SketchResIDAttribute("CNCBB150AD_DESC")]
        CNCBB150AD_NOTUSED,
        [SketchResIDAttribute("CNCBB150N_DESC")]
        CNCBB150N,
        [SketchResIDAttribute("CNCBB150ND_DESC")]
        CNCBB150ND,
        [SketchResIDAttribute("CNCBB150W_DESC")]
        CNCBB150W,
        [SketchResIDAttribute("CNCBB150WD_DESC")]
        CNCBB150WD,
        [SketchResIDAttribute("CNCBB175A_DESC")]
        CNCBB175A,
        [SketchResIDAttribute("CNCBB175N_DESC")]
        CNCBB175N,
        [SketchResIDAttribute("CNCBB175ND_DESC")]
        CNCBB175ND,
        [SketchResIDAttribute("CNCBB175W_DESC")]
        CNCBB175W,
        [SketchResIDAttribute("CNCBB175WD_DESC")]
        CNCBB175WD,
        [SketchResIDAttribute("CNCBB225A_DESC")]
        CNCBB225A,
        [SketchResIDAttribute("CNCBB225N_DESC")]
        CNCBB225N,
        [SketchResIDAttribute("CNCBB225ND_DESC")]
        CNCBB225ND,
        [SketchResIDAttribute("CNCBB225W_DESC")]
        CNCBB225W,
        [SketchResIDAttribute("CNCBB225WD_DESC")]
        CNCBB225WD,
        [SketchResIDAttribute("CNCBRP150N_DESC")]
        CNCBRP150N,
        [SketchResIDAttribute("CNCBRP150W_DESC")]
        CNCBRP150W,
        [SketchResIDAttribute("CNCBRP175N_DESC")]
        CNCBRP175N,
        [SketchResIDAttribute("CNCBRP175W_DESC")]
        CNCBRP175W,
        [SketchResIDAttribute("INSFBE25_DESC")]
        INSFBE25,
        [SketchResIDAttribute("INSFBE50_DESC")]
        INSFBE50,
        [SketchResIDAttribute("INSFBE75_DESC")]
        INSFBE75,
        [SketchResIDAttribute("INSFBE100_DESC")]
        INSFBE100,
        [SketchResIDAttribute("CNCS50_DESC")]
        CNCS50,
        [SketchResIDAttribute("CNCS100_DESC")]
        CNCS100,
        [SketchResIDAttribute("CNCS150_DESC")]
        CNCS150,
        [SketchResIDAttribute("CNCS200_DESC")]
        CNCS200,
        [SketchResIDAttribute("CNCS300_DESC")]
        CNCS300,
        [SketchResIDAttribute("CNCSRG8_DESC")]
        CNCSRG8,
        [SketchResIDAttribute("CNCSRG8L_DESC")]
        CNCSRG8_L,
        [SketchResIDAttribute("CNCSRG12_DESC")]
        CNCSRG12,
        [SketchResIDAttribute("CNCSRG12L_DESC")]
        CNCSRG12_L,
        [SketchResIDAttribute("CNCSRM142_DESC")]
        CNCSRM142,
        [SketchResIDAttribute("CNCSRM193_DESC")]
        CNCSRM193,
        [SketchResIDAttribute("CNCSRM252_DESC")]
        CNCSRM252,
        [SketchResIDAttribute("CNCSRM98_DESC")]
        CNCSRM98,
        [SketchResIDAttribute("PLAFSSC25_DESC")]
        PLAFSSC25,
        [SketchResIDAttribute("PLAFSSC50_DESC")]
        PLAFSSC50,

        /// <summary>
        /// Hidden sentinel; byPass, placed after it, lies outside any loop that stops at SFD_COUNT.
        /// </summary>
        [Browsable(false)]
        SFD_COUNT,
        // Named by 032, which no version of the enum held; added at the end, no number moved.
        [Browsable(false)]
        byPass
    };

    /// <summary>
    /// Proposed is 0, so an unset field of this type reads as Proposed, not None.
    /// </summary>
    public enum StructureTypeEnum { Proposed, Existing, None };

    /// <summary>
    /// Each prefix has seven non-load values with suffixes 4 to 24 and six load values that stop at
    /// 16. The missing 24 makes the series uneven: WFL_2X4_LOAD_4 is 7, WFL_2X6_NON_LOAD_4 is 13,
    /// WFL_2X6_LOAD_4 is 20 and the last value is 25. No Count member follows.
    /// </summary>
    public enum WALL_FRAMING_LABOR {
        WFL_2X4_NON_LOAD_4,
        WFL_2X4_NON_LOAD_6,
        WFL_2X4_NON_LOAD_8,
        WFL_2X4_NON_LOAD_10,
        WFL_2X4_NON_LOAD_12,
        WFL_2X4_NON_LOAD_16,
        WFL_2X4_NON_LOAD_24,
        WFL_2X4_LOAD_4,
        WFL_2X4_LOAD_6,
        WFL_2X4_LOAD_8,
        WFL_2X4_LOAD_10,
        WFL_2X4_LOAD_12,
        WFL_2X4_LOAD_16,
        WFL_2X6_NON_LOAD_4,
        WFL_2X6_NON_LOAD_6,
        WFL_2X6_NON_LOAD_8,
        WFL_2X6_NON_LOAD_10,
        WFL_2X6_NON_LOAD_12,
        WFL_2X6_NON_LOAD_16,
        WFL_2X6_NON_LOAD_24,
        WFL_2X6_LOAD_4,
        WFL_2X6_LOAD_6,
        WFL_2X6_LOAD_8,
        WFL_2X6_LOAD_10,
        WFL_2X6_LOAD_12,
        WFL_2X6_LOAD_16
    };

    /// <summary>
    /// Number is shown under the ABBREVIATIONS key. Count is 3, has no UI key and is not marked
    /// Browsable(false).
    /// </summary>
    public enum SubroomLabelOption
    {
        [UiNameAttribute("NAMES")]
        Name,
        [UiNameAttribute("ABBREVIATIONS")]
        Number,
        [UiNameAttribute("BOTH")]
        Both,
        Count,
    };

    public enum TipBoxType
    {
        General,
        OpSpecific,
    };

    /// <summary>
    /// Same members in the same order as ViewDetailOption, so values 0 to 3 line up between the
    /// two; this one has no UI keys and no Count.
    /// </summary>
    public enum ViewDetail
    {
        Outline,
        Normal,
        High,
        Super,
    };

    public enum ViewDetailOption
    {
        [UiNameAttribute("DETAIL_OUTLINE")]
        Outline,
        [UiNameAttribute("DETAIL_NORMAL")]
        Normal,
        [UiNameAttribute("HIGH_DETAIL")]
        High,
        [UiNameAttribute("DETAIL_SUPER")]
        Super,
        /// <summary>
        /// Count is 4, one past Super, and like SubroomLabelOption's Count it carries no
        /// Browsable(false).
        /// </summary>
        Count,
    };

    /// <summary>
    /// Shapes take 0 to 7 and Count is 8; WOP_SHAPE_GOTHIC (9) and WOPShapeID_Unknown (10) sit past
    /// Count and are hidden, so a loop that stops at Count never reaches them.
    /// </summary>
    public enum WOPShapeID
    {
        [UiNameAttribute("SKT_WSH_RECT")]
        SKT_WSH_RECT = 0,
        [UiNameAttribute("SKT_WSH_FLAT_ARCH")]
        SKT_WSH_FLAT_ARCH,
        [UiNameAttribute("SKT_WSH_ROUND_ARCH")]
        SKT_WSH_ROUND_ARCH,
        [UiNameAttribute("SKT_WSH_ROUND")]
        SKT_WSH_ROUND,
        [UiNameAttribute("SKT_WSH_OCTAGON")]
        SKT_WSH_OCTAGON,
        [UiNameAttribute("SKT_WSH_TRAPEZOID")]
        SKT_WSH_TRAPEZOID,
        [UiNameAttribute("SKT_WSH_TRIANGLE")]
        SKT_WSH_TRIANGLE,
        [UiNameAttribute("SKT_WSH_CUSTOM")]
        SKT_WSH_CUSTOM,
        [Browsable(false)]
        Count,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [Browsable(false)]
        WOP_SHAPE_GOTHIC,
        // Named by 275 (EldeRex), which no version of the enum held; added at the end, no number moved.
        [Browsable(false)]
        WOPShapeID_Unknown,
    }

    /// <summary>
    /// SKT_STAIRS is 0 and so the default; SKT_DIM_STAIRS is 1.
    /// </summary>
    public enum StairTypeID
    {
        [UiNameAttribute("STAIRS")]
        SKT_STAIRS,
        [UiNameAttribute("DIMENSION_STAIRS")]
        SKT_DIM_STAIRS,
    };

    /// <summary>
    /// Bay (0) and Fan (1) have UI keys; Standard (2) and Porch (3) are hidden with a fully
    /// qualified Browsable(false), and no Count member bounds the range.
    /// </summary>
    public enum SubRoofType
    {
        [UiNameAttribute("SUBROOF_TYPE_UI_NAMES_1")]
        Bay,
        [UiNameAttribute("SUBROOF_TYPE_UI_NAMES_2")]
        Fan,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [System.ComponentModel.Browsable(false)]
        Standard,
        [System.ComponentModel.Browsable(false)]
        Porch,

    };

    /// <summary>
    /// Numbering starts at 1 so each value matches its class number; 0, the value of an unset
    /// field, is no named member.
    /// </summary>
    public enum WaterMitigationZoneClass
    {
        [UiNameAttribute("WATER_MITIGATION_ZONE_CLASS_1")]
        Class1 = 1,
        [UiNameAttribute("WATER_MITIGATION_ZONE_CLASS_2")]
        Class2,
        [UiNameAttribute("WATER_MITIGATION_ZONE_CLASS_3")]
        Class3,
        [UiNameAttribute("WATER_MITIGATION_ZONE_CLASS_4")]
        Class4,
    }

    /// <summary>
    /// Same layout as WaterMitigationZoneClass: Category1 to Category4 are 1 to 4 and 0 is unnamed.
    /// </summary>
    public enum WaterMitigationZoneCategory
    {
        [UiNameAttribute("WATER_MITIGATION_ZONE_CATEGORY_1")]
        Category1 = 1,
        [UiNameAttribute("WATER_MITIGATION_ZONE_CATEGORY_2")]
        Category2,
        [UiNameAttribute("WATER_MITIGATION_ZONE_CATEGORY_3")]
        Category3,
        [UiNameAttribute("WATER_MITIGATION_ZONE_CATEGORY_4")]
        Category4,
    }

    /// <summary>
    /// Styles take 0 to 3, Count is 4 and the hidden Std_Windows is 5, outside the range a
    /// Count-bounded loop covers.
    /// </summary>
    public enum WindowStyleID
    {
        [UiNameAttribute("SKT_WT_FIXED")]
        SKT_WT_FIXED = 0,
        [UiNameAttribute("SKT_WT_HUNG")]
        SKT_WT_HUNG,
        [UiNameAttribute("SKT_WT_HORIZ_SLIDING")]
        SKT_WT_HORIZ_SLIDING,
        [UiNameAttribute("SKT_WT_CASEMENT")]
        SKT_WT_CASEMENT,
        [Browsable(false)]
        Count,
        // Named by 042 (Sketch.UI), which no version of the enum held; added at the end, no number moved.
        [Browsable(false)]
        Std_Windows,
    };

    /// <summary>
    /// Base types take 0 to 3 and the WROOF types 4 to 6, each 3 above its base (SKT_WT_BAY 1,
    /// SKT_WT_BAYWROOF 4); SKT_WT_STANDARD has no WROOF partner and Count is 7.
    /// </summary>
    public enum WindowTypeID
    {
        SKT_WT_STANDARD = 0,
        SKT_WT_BAY,
        SKT_WT_BOX,
        SKT_WT_BOW,
        SKT_WT_BAYWROOF,
        SKT_WT_BOXWROOF,
        SKT_WT_BOWWROOF,
        Count,
    };
}
