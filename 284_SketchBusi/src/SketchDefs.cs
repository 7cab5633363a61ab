namespace Sketch.Busi
{
/// <summary>
/// None is 0 so an unset value means no validation error; the blank lines group the members by the
/// object kind they concern.
/// </summary>
public enum ValidationErrorType
{
    None = 0,
    InsideOutRoom,

    InvalidWallPlacement,

    RoofTooSmall,

    RoomsOverlap,
    RoomTooSmall,
    RoomInsideRoom,
    SectorOverlapsRoom,

    WallTooSmall,
    WallOverlapsSector,
    WallsIntersect,
    WallsOverlap,
    WallsTooClose,

    CutOutsideRoll,
    CutsOverlap,

    RoofsOverlap,
    // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
    ADJACENT_HIDDEN_LINES,
    ADJACENT_MIXED_LINES,
    AXIS_LINE_NO_MATCH,
    BAD_POLYGON,
    BAD_WALL,
    DANGLING_LINE,
    INTERSECTS_FOUNDATION,
    INVALID_VALLEY,
    Invalid,
    JOIN_IN_CORNER,
    NO_OUTLINE_ERROR,
    OUTSIDE_BUILDING,
    OUTSIDE_BUILDING_EXTERIOR,
    SELF_INTERSECT,
    TOO_FEW_PTS,
}  /* ValidationErrorType */

public enum PropState
{
    OK = 0,
    Invalid,
    AutoAdjust,
    MessageOnly,
}  /* PropState */

/// <summary>
/// MAX_ACTIVITY_ID follows the last real activity and serves as the count of activities, so new
/// activities go before it.
/// </summary>
public enum SKT_ACTIVITY_ID
{
    ACT_NONE = 0,
    ACT_REMOVE,
    ACT_REPLACE,
    ACT_RESET,
    ACT_PURCHASE,
    ACT_INSTALL,
    ACT_FINISH,
    ACT_CLEAN,
    MAX_ACTIVITY_ID,
}  /* SKT_ACTIVITY_ID */

/// <summary>
/// SKT_EHT_INVALID is -1 so that 0, the default value, is the real move handle and an unset handle
/// is not mistaken for invalid.
/// </summary>
public enum SKT_EH_TYPE_ID
{
    SKT_EHT_INVALID = -1,
    SKT_EHT_MOVE = 0,
    SKT_EHT_CORNER_MOVE,
    SKT_EHT_NAME_MOVE,
    SKT_EHT_POINT_MOVE,
    SKT_EHT_EDGE_MOVE,
    SKT_EHT_HEIGHT_CHANGE,
    SKT_EHT_WALL_ARC,
    SKT_EHT_ANGLED_TREAD_MOVE,
    SKT_EHT_SURFACE_EDGE_DRAG,
    SKT_EHT_EXTENTS_WIDTH,
    SKT_EHT_EXTENTS_HEIGHT,
    SKT_EHT_CORR_PERIMETER,
    SKT_EHT_CORR_SLOPE,
    SKT_EHT_CORR_MOVE,
    SKT_EHT_CORR_ROTATE,
    SKT_EHT_CORR_SKEW,
    SKT_EHT_CORR_EAVE,
    SKT_EHT_PREBREAK,
    SKT_EHT_PREBREAK_VERTEX,
    SKT_EHT_EDITPOLY_LINE,
    SKT_EHT_EDITPOLY_VERTEX,
    SKT_EHT_MSR_CORNER,
    SKT_EHT_MSR_EDGE,
    SKT_EHT_MSR_SIDE,
    SKT_EHT_MSR_DRAG,
    SKT_EHT_COPY_GHOST,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    SKT_EH_MULTI_OP_WM,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    SKT_EHT_POINT_RESIZE_SCALE,
    SKT_EHT_MSR_WALL,
    SKT_EHT_MSR_RADIAL,
    // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
    Wall,
    EnterValue,
    WallVertex,
    WallSide,
    TwoWallMsr,
    EditWallMsr,
    // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
    BASE_LINE,
    TOP_LINE,
    MIDDLE_LINE,
    TREAD_POINT,
    EH_VERTEX,
    EH_DRAGONLY,
    EH_INVIS_GHOST,
    EH_MEASUREMENT,
    EH_POLYHINGIN,
    MEASUREMENT_TWO_SURFACE,
    MEASUREMENT_VERTICAL,
}  /* SKT_EH_TYPE_ID */

public enum SKT_EP_TYPE
{
    SKT_EPT_SELECT = 0,
    SKT_EPT_COPY,
    SKT_EPT_PASTE,
    SKT_EPT_WALL_MOVE,
    SKT_EPT_EXTERIOR_SURFACE_MOVE,
    SKT_EPT_HEIGHT_CHANGE,
    SKT_EPT_VERTEX_MOVE,
    SKT_EPT_BREAK,
    SKT_EPT_CORNER_MOVE,
    SKT_EPT_NAME_MOVE,
    SKT_EPT_PLACE_PHOTO_POV,
    SKT_EPT_MOVE_WALL_OPENING,
    SKT_EPT_PLACE_SECTOR,
    SKT_EPT_INIT_DOODAD,
    SKT_EPT_EDIT_DOODAD,
    SKT_EPT_PLACE_OPENING,
    SKT_EPT_WALL_ARC,
    SKT_EPT_ANGLED_TREAD_MOVE,
    SKT_EPT_MULTI_PURPOSE,
    SKT_EPT_DAMAGED_AREA,
    SKT_EPT_SPLIT,
    SKT_EPT_VALBENIX_ROOF_WIRE_LINE,
    SKT_EPT_MATERIAL_SHAPE,
    SKT_EPT_REF_SHAPE,
    SKT_EPT_IMAGE_INSPECTION_ALIGNMENT_PAN,
    SKT_EPT_POLY_EDIT,
    SKT_EPT_AFFECTED_AREA,
    SKT_EPT_AFFECTED_FLOOR_AREA_3D,
    SKT_EPT_AFFECTED_WALL_AREA_3D,
    SKT_EPT_AFFECTED_CEILING_AREA_3D,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    EPT_SCOPE,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    SKY_NET,
    // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
    ELTWORK,
}  /* SKT_EP_TYPE */

/// <summary>
/// SKT_FONT_SIZE_MAX is the number of real sizes (5) and is not itself a size.
/// </summary>
public enum SKT_FONT_SIZE
{
    SKT_TINY_FONT = 0,
    SKT_SMALL_FONT,
    SKT_NORMAL_FONT,
    SKT_LARGE_FONT,
    SKT_HUGE_FONT,
    SKT_FONT_SIZE_MAX,
}  /* SKT_FONT_SIZE */

/// <summary>
/// Numbering starts at 1, so 0 is not a usage level.
/// </summary>
public enum SKT_ITEM_USAGE
{
    USAGE_HIGH = 1,
    USAGE_MEDIUM,
    USAGE_LOW,
}  /* SKT_ITEM_USAGE */

/// <summary>
/// Values are implicit from 0 in declared order; inserting an operation renumbers every later one,
/// so new operations go at the end.
/// </summary>
public enum SKT_OP_ID
{
    OP_SELECT = 0,
    OP_COPY,
    OP_PASTE,
    OP_WALL_MOVE,
    OP_VERTEX_MOVE,
    OP_WALL_BRK,
    OP_CORNER_MOVE,
    OP_MISSING_WALL,
    OP_ROOF,
    OP_NAME_MOVE,
    OP_UNDERLAY,
    OP_PLACE_PHOTO_POV,
    OP_MOVE,
    OP_HEIGHT_CHANGE,
    OP_STAIRS,
    OP_ROOF_EAVE_SEL,
    OP_MOVE_WALL_OPENING,
    OP_NAVIGATE_3D,
    OP_PLACE_SECTOR,
    OP_HAND,
    OP_INIT_DOODAD,
    OP_ZOOM,
    OP_ROTATE,
    OP_ORIENT,
    OP_BREAK,
    OP_EDIT_DOODAD,
    OP_ELEVATION_VIEW,
    OP_PLACE_OPENING,
    OP_SCOPE,
    OP_PLACE_ITEM,
    OP_SNAP_LINE_MOVE,
    OP_FLOORING_DIRECTION,
    OP_DEMOLITION,
    OP_FREE_STANDING_WALL,
    OP_MOVE_FREE_STANDING_WALL,
    OP_EXTERIOR_WALL,
    OP_FILL_COLOR,
    OP_PLACE_3D,
    OP_SCALE,
    OP_ANGLED_TREAD_MOVE,
    OP_SKY_NET,
    OP_MOVE_SKY_NET,
    OP_SKY_NET_CROP,
    OP_SKY_NET_PERIMETER_FINDER,
    OP_SKY_NET_INTERIOR_FINDER,
    OP_SKY_NET_CORRESPONDENCE_SELECT,
    OP_SEGMENT_SELECT,
    OP_LEVEL_SLICE,
    OP_MULTI_PURPOSE,
    OP_DAMAGED_AREA,
    OP_MARK_FACE,
    OP_SPLIT,
    OP_VALBENIX_ROOF_WIRE_LINE,
    OP_MATERIAL_SHAPE,
    OP_REF_SHAPE,
    OP_IMAGE_INSPECTION_ALIGNMENT_PAN,
    OP_IMAGE_INSPECTION_ALIGNMENT_P2P,
    OP_POLY_EDIT,
    OP_ELEVATION_VIEW_3D,
    OP_AFFECTED_AREA,
    OP_AFFECTED_AREA_3D,
    OP_AFFECTED_AREA_3D_CUSTOM_SHAPE,
    // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
    OP_WIRE_AREA_EDITOR,
    OP_UNION,
    OP_MERGE,
    SKT_OP_WALL_ARC,
    SKT_OP_INVALID,
    SKT_OP_IMG_ALIGN,
    SKBOP_ROOF_WALL_MOVE,
    OP_WIRE_AREA_EDITOR_3D,
    OP_SPEC_DOODAD,
    OP_RESIZE,
    OP_MODIFY,
    OP_LNK_IMG,
    OP_INIT_WIRE,
    OP_INIT_WALL,
    OP_IMAGE_INSPECTION,
    OP_GUIDE_MARK,
    OP_ELECTRICAL_FIXTURE,
    OP_DINING_PASTE_WALL,
    OP_DINING_PASTE_ROTATE_SQUARE,
    OP_DINING_PASTE_ROTATE_OCTAGON,
    OP_CHANGE_IMG_POINT_INSPECTION_MODE,
    OP_ASSIGN_ELEV_OP,
    // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
    DRAG_LINE,
    GEOMETRY_LINE,
    // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
    SKT_OP_EXTEND_STDROOF_WALLS,
    VC_SELECT_PROCESS_DIMENSION,
    // Named by 275 (the Android app's sketch screens), which no version of the enum held; added at the end, no number moved.
    // No op of the built engine has these ids.
    DELETE,
    IREDGE,
    REDGE,
    CUSTOM_BASE,
    PSEUDO_2POINTER,
}  /* SKT_OP_ID */

/// <summary>
/// PROPGROUPID_OPTIONS is pinned at 100, leaving room for new groups after PROPGROUPID_ARC without
/// colliding with it.
/// </summary>
public enum SKT_PROPGROUPID_DEPR_NEW
{
    PROPGROUPID_NONE = 0,
    PROPGROUPID_GENERAL,
    PROPGROUPID_STANDARD_ITEMS,
    PROPGROUPID_DIMENSIONS,
    PROPGROUPID_TYPE_AND_STYLE,
    PROPGROUPID_BEHAVIOR,
    PROPGROUPID_AGG_STD_ITEMS,
    PROPGROUPID_STAIRCASE,
    PROPGROUPID_CEILING,
    PROPGROUPID_FOOTINGS,
    PROPGROUPID_FRAMING,
    PROPGROUPID_CONSTRUCTION,
    PROPGROUPID_CONCRETE,
    PROPGROUPID_DISPLAY,
    PROPGROUPID_DEBUG,
    PROPGROUPID_FLOORING,
    PROPGROUPID_RAILING,
    PROPGROUPID_VARIABLES,
    PROPGROUPID_ARC,
    PROPGROUPID_OPTIONS = 100,
}  /* SKT_PROPGROUPID_DEPR_NEW */

/// <summary>
/// Explicit values split IDs into ranges: those after PROPID_NAME count from 300, those after
/// PROPID_CODE count from 700 (PROPID_OPTION_1 is 708), and PROPID_LAST is 10000.
/// </summary>
public enum SKT_PROPID_DEPR_NEW
{
    PROPID_NONE = 0,
    PROPID_ID,
    PROPID_GROUP,
    PROPID_MAIN_GROUP,
    PROPID_TYPE,
    PROPID_LENGTH,
    PROPID_WIDTH,
    PROPID_HEIGHT,
    PROPID_BASE_HEIGHT,
    PROPID_NAME = 300,
    PROPID_CODE = 700,
    PROPID_DESCRIPTION,
    PROPID_ATTACH_TO,
    PROPID_SKU,
    PROPID_ALGORITHM_CALC_ONLY,
    PROPID_ALGORITHM,
    PROPID_COLOR,
    PROPID_TEXTUREID,
    PROPID_OPTION_1,
    PROPID_LAST = 10000,
}  /* SKT_PROPID_DEPR_NEW */

public enum SKT_PROP_TYPE_DEPR_NEW
{
    SKPROP_YESNO = 0,
    SKPROP_INTEGER,
    SKPROP_MEASURE,
    SKPROP_TEXT,
    SKPROP_OPTION,
    SKPROP_COLOR,
    SKPROP_TEXTURE,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    // An object-type id (attachTo); RuleParserMigrate compares it as an integer.
    SKT_PROP_TYPE_OBJ_TYPE,
}  /* SKT_PROP_TYPE_DEPR_NEW */

/// <summary>
/// SKT_WOP_MAX is the count of opening types (3), not an opening type.
/// </summary>
public enum SKT_WOP_TYPE
{
    SKT_WOP_STANDARD = 0,
    SKT_WOP_WINDOW,
    SKT_WOP_DOOR,
    SKT_WOP_MAX,
}  /* SKT_WOP_TYPE */

/// <summary>
/// Base and ALL share the value 1, so parsing or printing 1 may give either name; Document is 2 and
/// later members count up from there. NUM_IDS is the count of the types before it; the members after
/// it were added later.
/// </summary>
public enum TypeID
{
    None = 0,
    Base = 1,
    ALL = 1,
    Document,
    Structure,
    Level,
    Room,
    Wall,
    ExteriorSurface,
    LevelVertex,
    Staircase,
    WallOpening,
    PeakedCeiling,
    SlopedCeiling,
    AtticCeiling,
    Dimensioned,
    Group,
    Roof2,
    Roof2FP,
    StdRoof2,
    Lbl,
    Labeled,
    Sector,
    SectorWall,
    EditableDoodad,
    Doodad,
    DoodadLines,
    AnnoLineNew,
    AnnoArrow,
    AnnoRectNew,
    AnnoRectImageInspection,
    AnnoEllipse,
    AnnoFreeForm,
    Photo,
    RefPoint,
    RefLine,
    RefLineGeom,
    ObjectBuilder,
    ObjectBuilderGeom,
    SView,
    DocumentPrefsOld,
    PasteInfo,
    SnapLine,
    RoofRidge,
    Roof2HipEnd,
    LineItemPasteInfo,
    Item,
    WallSurface,
    RoofWall,
    WallBase,
    Deck,
    RailingWall,
    StaircaseWall,
    Fence,
    SharedHandrailProps,
    SharedBalusterProps,
    RoofWireFrameGroup,
    RoofWireFrame2,
    RoofWireFrame,
    RoofWireLine,
    RoofWirePoint,
    RoofWireCorrespondence,
    RoofWireCorrespondencePoint,
    RoofWireFace,
    RoofWireHole,
    WireArea,
    LevelSlice,
    RoofLine,
    MaterialGroupSketchObject,
    CoveringCutSketchObject,
    CoveringCutDoodad,
    CoveringCutPolyOnRollDoodad,
    CoveringCutPolyInRoomDoodad,
    ExteriorLoop,
    CustomShape,
    DamagedAreaShape,
    Shape,
    MaterialShape,
    CustomReportGroup,
    RefShape,
    AffectedArea,
    WaterMitigationZone,
    NUM_IDS,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    CROOFID,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    SCALEID,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    CLGROOM,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    CLGBREAKROOM,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    DEMOROOM,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    DEMOWALL,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    SHEARWALL,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    RoofLevel,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    Task,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    Topo,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    TopRail,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    CURVED_ROOM,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    STEPPED_SHELF_INFO,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    DoorWall,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    LinkWallBase,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    eAeralSketchMeasurables,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    AREA_DIM,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    UNDERSTRUCT_POLY,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    BULK_HEAD,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    GROUPED_WALL,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    TextDoodad,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    EditableText,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    Polygon,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    Floor,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    LockedArea,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    Sectors,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    RoofGrpMbr,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    SurfaceSummaryCache,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    ExtSurfaceSummaryCache,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    RailingModeWall,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    MultiWall,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    AppLayer,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    LayoutDescriptor,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    ActiveActivityItem,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    ModeLabel,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    EXCAVATORREACH,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    FORMAT_BLOCK,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    FloatingWall,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    PointAreaFeatureSurface,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    WALLBOOK,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    BounceRegion,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    PlenumRoom,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    AerialArea,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    OpDimSetGroup,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    WallGroup,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    RoundBox,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    AtticShape,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    JambWall,
    // Named by 283/284 (Sketch.Busi) (ItemActivityDepr's deprecated item object types), which no version of the enum held; added at the end, no number moved.
    FloorSystemID,
    WallSystemID,
    CeilingSystemID,
    OpeningID,
    StairSystemID,
    FaceID,
    RoofingID,
    FlashingID,
    CableID,
    InteriorTrimID,
    ExtWindowTrimID,
    // Named by 082 (Sketch.Busi.Render2D), which no version of the enum held; added at the end, no number moved.
    SUBGROUP,
    ROOMSET,
    SUBROOM,
    // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
    // Object kinds the 3D navigation, edit and placement ops test for.
    BAY,
    BOX,
    BUILDING_GROUP,
    CARPET,
    CONSOLE_BASE,
    CONSOLE_WALL,
    CONTOUR_SURFACE,
    CORNICE,
    CREASE_TYPE,
    DIMENSION_OBJECT,
    DIMENSION_SIDE,
    DIVIDER,
    DRAPE,
    ELECTRICRECEPTACLE_TYPE,
    ELEVATION,
    EXTERIORWALL_TYPE,
    EXTERIOR_CORNER,
    EXT_SURFACE_VERTEX_TYPE,
    EXT_WIREFRAME_GROUP,
    FENESTRATION_TYPE,
    FREE_COLUMN,
    FREE_STANDING_STAIR,
    FREE_WALL,
    GALLERY,
    GENERATED_STAIR_BASE,
    IMAGELIDARALIGNMENTPOINTS,
    INT_DIV,
    LANDING_TYPE,
    LEVEL_GROUP,
    LIGHTSWITCH_TYPE,
    MATERIAL_OBJECT,
    MESH_OBJECT,
    MOULDING_TYPE,
    NGON_SURFACE_TYPE,
    NGON_SURFACE_VERTEX_TYPE,
    NON_WALL_OBJECT,
    PEG,
    PHOTO_WITH_DEPTH_TYPE,
    PLATFORM,
    POLYGONALWALLSEGMENT,
    REF_POLY_TYPE,
    ROOF_FACETS,
    ROOF_WALL_GROUP,
    SKYNET_TYPE,
    SLANT,
    SPOTHEIGHT_TYPE,
    SUBROOF,
    SURFACE_TYPE,
    SplineOutline,
    THERMOSTAT_TYPE,
    TRIM_TYPE,
    TextPanier,
    WINDOWDOOR_TYPE,
    ZOOMREGION_TYPE,
    kAngleRadiusLabel,
    kLengthAngleLabel,
    kValbenixContourLine,
    // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
    annotation,
    STRAIGHT_WALL,
    openingcap,
    kSktWallPolygonFloor,
    kSktRoomRegion,
    kSktExtElevationReportPage,
    WALL_CUT_SKETCH_OBJECT,
    REFOBJ,
    BASIC_PRIM_RECT,
    ARCED_WALL,
    missing,
    kSktRailingVertPostObj,
    kSktRailingStyle2,
    kSktRailingRunObj,
    kSktRailingRailObj,
    kSktRailingMainPost,
    kSktRailingLine,
    kSktRailingLandingObj,
    kSktPonyWall,
    kSktNote,
    kSktExtPageLayout,
    kSktDormer,
    eWallSegment,
    eSurface,
    eGhostWall,
    eDimSurface,
    eDimRoom,
    WIRE_VERTEX,
    NOTCH_CSG,
    LINE_CKT,
    LADDER,
    GUIDE_MARK,
    EAVEPOINT,
    DLG_WOP,
    CTRLPT_WOP,
    COL_SCHED,
    CHIMNEY_START,
    ANGLED_CEILING_WOP,
    ANCHOR_WOP,
    ANCHORBOLT_WOP,
    // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
    Closet,
    TRIANGLE,
    IMAGE_POINT,
    SYMBOL,
    XGLDRAWING,
    Main,
    PLAN_ANNOTATION,
    POST_REF,
    POST_REF2,
    ROOF_AREA,
    SEGMENT,
    SURFACE_GROUP,
    WINDOW_COPYFROM,
    // Named by 275 (the Android app's sketch screens), which no version of the enum held; added at the end, no number moved.
    // No object of the built engine is of these kinds, so the app's IsA tests on them are false.
    Porch,
    WALL_SURFACE_RESERVED,
    CEILING_RIDGE_LINE,
    OPENING,
    UNKNOWN_OBJECT,
    SUBMITTAL,
    SUBMITTAL_HEADER,
    SUBMITTAL_INTERIOR_METHOD,
}  /* TypeID */
}
