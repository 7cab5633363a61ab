/*
 * Exposes a block of text resources as static read-only string properties on RS, each a getter
 * that passes its own name, as a string literal, to RC.GetStr and returns whatever that call
 * returns. RS stores nothing itself: every read of a property makes a fresh GetStr call, so a
 * caller gets the value current at the moment of the read. The keys fall into prefix groups
 * (SKPROPDEF_, SKT_, SKWOPEN_) followed by unprefixed keys, in one sorted run from
 * SKPROPDEF_RAFTER_LENGTH_UPPER to SORT. Callers bind to the property names, but only the literals
 * reach the lookup.
 */
using Core.Sys.NoRes;
using Jalterel.Core.ResourceStrings;

namespace Shared.Res
{
    /// <summary>
    /// Resource Strings
    /// </summary>
    public partial class RS
    {
        /// <summary>
        /// Each property pairs a name with an identical key literal, and the compiler never
        /// compares the two: renaming the property leaves the key as it was, while editing the
        /// literal changes which entry is looked up under an unchanged property name. The [NotNull]
        /// attribute is metadata only in this file; the getter does no null check of its own, so a
        /// non-null result depends on what GetStr returns.
        /// </summary>
        [NotNull]
        public static string SKPROPDEF_RAFTER_LENGTH_UPPER => RC.GetStr("SKPROPDEF_RAFTER_LENGTH_UPPER");
        [NotNull]
        public static string SKPROPDEF_RAFTER_RIGHT_FACE => RC.GetStr("SKPROPDEF_RAFTER_RIGHT_FACE");
        [NotNull]
        public static string SKPROPDEF_RAIL_HEIGHT => RC.GetStr("SKPROPDEF_RAIL_HEIGHT");
        /// <summary>
        /// SKPROPDEF_RAILING and the longer RAILING_ keys below it are separate lookups; reading
        /// this property does not fetch, combine or fall back to any of them.
        /// </summary>
        [NotNull]
        public static string SKPROPDEF_RAILING => RC.GetStr("SKPROPDEF_RAILING");
        [NotNull]
        public static string SKPROPDEF_RAILING_BALUSTERS => RC.GetStr("SKPROPDEF_RAILING_BALUSTERS");
        [NotNull]
        public static string SKPROPDEF_RAILING_CONSTRUCTION => RC.GetStr("SKPROPDEF_RAILING_CONSTRUCTION");
        [NotNull]
        public static string SKPROPDEF_RAILING_FALSE_CAP_TREADS => RC.GetStr("SKPROPDEF_RAILING_FALSE_CAP_TREADS");
        [NotNull]
        public static string SKPROPDEF_RAILING_FITTINGS => RC.GetStr("SKPROPDEF_RAILING_FITTINGS");
        [NotNull]
        public static string SKPROPDEF_RAILING_HANDRAIL => RC.GetStr("SKPROPDEF_RAILING_HANDRAIL");
        /// <summary>
        /// SKPROPDEF_RAILING_NEWEL_HEIGHT precedes SKPROPDEF_RAILING_NEWELS because at the sixth
        /// letter of NEWEL_ and NEWELS the underscore outranks S, following the same
        /// underscore-first rule as RAIL and RAILING.
        /// </summary>
        [NotNull]
        public static string SKPROPDEF_RAILING_NEWEL_HEIGHT => RC.GetStr("SKPROPDEF_RAILING_NEWEL_HEIGHT");
        [NotNull]
        public static string SKPROPDEF_RAILING_NEWELS => RC.GetStr("SKPROPDEF_RAILING_NEWELS");
        /// <summary>
        /// SKPROPDEF_RAILING_NUM_FITTINGS and SKPROPDEF_RAILING_FITTINGS are distinct keys with
        /// distinct properties; no key here is built from another, so a caller must pick the exact
        /// property it needs.
        /// </summary>
        [NotNull]
        public static string SKPROPDEF_RAILING_NUM_FITTINGS => RC.GetStr("SKPROPDEF_RAILING_NUM_FITTINGS");
        [NotNull]
        public static string SKPROPDEF_RAILING_NUM_NEWELS => RC.GetStr("SKPROPDEF_RAILING_NUM_NEWELS");
        [NotNull]
        public static string SKPROPDEF_RAILING_SHOE => RC.GetStr("SKPROPDEF_RAILING_SHOE");
        [NotNull]
        public static string SKPROPDEF_RAILING_VOLUTE => RC.GetStr("SKPROPDEF_RAILING_VOLUTE");
        [NotNull]
        public static string SKPROPDEF_RAILING_WALL_CAP => RC.GetStr("SKPROPDEF_RAILING_WALL_CAP");
        /// <summary>
        /// Keys are ordered by the whole string, not by topic: the three REBAR_ keys sit together
        /// here, while SKPROPDEF_RUNS_OF_REBAR is filed further down under RU.
        /// </summary>
        [NotNull]
        public static string SKPROPDEF_REBAR_HORZ_SPACING => RC.GetStr("SKPROPDEF_REBAR_HORZ_SPACING");
        [NotNull]
        public static string SKPROPDEF_REBAR_SIZE => RC.GetStr("SKPROPDEF_REBAR_SIZE");
        [NotNull]
        public static string SKPROPDEF_REBAR_VERT_SPACING => RC.GetStr("SKPROPDEF_REBAR_VERT_SPACING");
        [NotNull]
        public static string SKPROPDEF_REINFORCED => RC.GetStr("SKPROPDEF_REINFORCED");
        /// <summary>
        /// ABOVE, BELOW and TO_LEVEL are three independent keys; nothing in this class maps a value
        /// to one of them, so any choice among them is made by the caller.
        /// </summary>
        [NotNull]
        public static string SKPROPDEF_RELATION_ABOVE => RC.GetStr("SKPROPDEF_RELATION_ABOVE");
        [NotNull]
        public static string SKPROPDEF_RELATION_BELOW => RC.GetStr("SKPROPDEF_RELATION_BELOW");
        [NotNull]
        public static string SKPROPDEF_RELATION_TO_LEVEL => RC.GetStr("SKPROPDEF_RELATION_TO_LEVEL");
        [NotNull]
        public static string SKPROPDEF_REMOVE_AREA_BEHIND => RC.GetStr("SKPROPDEF_REMOVE_AREA_BEHIND");
        [NotNull]
        public static string SKPROPDEF_REMOVE_FLOOR_BEHIND => RC.GetStr("SKPROPDEF_REMOVE_FLOOR_BEHIND");
        [NotNull]
        public static string SKPROPDEF_REMOVE_LINEAR_BEHIND => RC.GetStr("SKPROPDEF_REMOVE_LINEAR_BEHIND");
        /// <summary>
        /// A key that is a prefix of a longer key sorts first, so SKPROPDEF_RIDGE precedes
        /// SKPROPDEF_RIDGE_COUNT; SKPROPDEF_SLAB and SKPROPDEF_SLOPE follow the same rule further
        /// down.
        /// </summary>
        [NotNull]
        public static string SKPROPDEF_RIDGE => RC.GetStr("SKPROPDEF_RIDGE");
        [NotNull]
        public static string SKPROPDEF_RIDGE_COUNT => RC.GetStr("SKPROPDEF_RIDGE_COUNT");
        [NotNull]
        public static string SKPROPDEF_RIDGE_HEIGHT => RC.GetStr("SKPROPDEF_RIDGE_HEIGHT");
        /// <summary>
        /// SKPROPDEF_RIDGE_LEFT and SKPROPDEF_RIDGE_RIGHT are not neighbours: LENGTH, LOWER_DIST_TO
        /// and LOWER_HEIGHT sort between them, so paired keys are found by name, not by position.
        /// </summary>
        [NotNull]
        public static string SKPROPDEF_RIDGE_LEFT => RC.GetStr("SKPROPDEF_RIDGE_LEFT");
        [NotNull]
        public static string SKPROPDEF_RIDGE_LENGTH => RC.GetStr("SKPROPDEF_RIDGE_LENGTH");
        [NotNull]
        public static string SKPROPDEF_RIDGE_LOWER_DIST_TO => RC.GetStr("SKPROPDEF_RIDGE_LOWER_DIST_TO");
        [NotNull]
        public static string SKPROPDEF_RIDGE_LOWER_HEIGHT => RC.GetStr("SKPROPDEF_RIDGE_LOWER_HEIGHT");
        [NotNull]
        public static string SKPROPDEF_RIDGE_RIGHT => RC.GetStr("SKPROPDEF_RIDGE_RIGHT");
        [NotNull]
        public static string SKPROPDEF_RIDGE_UPPER_HEIGHT => RC.GetStr("SKPROPDEF_RIDGE_UPPER_HEIGHT");
        [NotNull]
        public static string SKPROPDEF_RIM_BOARD => RC.GetStr("SKPROPDEF_RIM_BOARD");
        [NotNull]
        public static string SKPROPDEF_RISER_HEIGHT => RC.GetStr("SKPROPDEF_RISER_HEIGHT");
        /// <summary>
        /// The ROOF_ keys run COLOR, JOIST_CENTERS, SHEATHING, SPAN, TEXTURE, TRUSS_PLIES, TYPE,
        /// WALL_HEIGHT; SHEATHING precedes SPAN because H ranks before P, and TEXTURE precedes
        /// TRUSS_PLIES because E ranks before R.
        /// </summary>
        [NotNull]
        public static string SKPROPDEF_ROOF_COLOR => RC.GetStr("SKPROPDEF_ROOF_COLOR");
        [NotNull]
        public static string SKPROPDEF_ROOF_JOIST_CENTERS => RC.GetStr("SKPROPDEF_ROOF_JOIST_CENTERS");
        [NotNull]
        public static string SKPROPDEF_ROOF_SHEATHING => RC.GetStr("SKPROPDEF_ROOF_SHEATHING");
        [NotNull]
        public static string SKPROPDEF_ROOF_SPAN => RC.GetStr("SKPROPDEF_ROOF_SPAN");
        [NotNull]
        public static string SKPROPDEF_ROOF_TEXTURE => RC.GetStr("SKPROPDEF_ROOF_TEXTURE");
        [NotNull]
        public static string SKPROPDEF_ROOF_TRUSS_PLIES => RC.GetStr("SKPROPDEF_ROOF_TRUSS_PLIES");
        [NotNull]
        public static string SKPROPDEF_ROOF_TYPE => RC.GetStr("SKPROPDEF_ROOF_TYPE");
        [NotNull]
        public static string SKPROPDEF_ROOF_WALL_HEIGHT => RC.GetStr("SKPROPDEF_ROOF_WALL_HEIGHT");
        [NotNull]
        public static string SKPROPDEF_ROUGH_FASCIA => RC.GetStr("SKPROPDEF_ROUGH_FASCIA");
        [NotNull]
        public static string SKPROPDEF_RUNS_OF_REBAR => RC.GetStr("SKPROPDEF_RUNS_OF_REBAR");
        /// <summary>
        /// SKPROPDEF_SC_WALL_TYPE is resolved by that exact literal, and it sorts ahead of
        /// SKPROPDEF_SEGMENT_COUNT because C ranks before E in the second letter after the prefix.
        /// </summary>
        [NotNull]
        public static string SKPROPDEF_SC_WALL_TYPE => RC.GetStr("SKPROPDEF_SC_WALL_TYPE");
        [NotNull]
        public static string SKPROPDEF_SEGMENT_COUNT => RC.GetStr("SKPROPDEF_SEGMENT_COUNT");
        [NotNull]
        public static string SKPROPDEF_SHAPE => RC.GetStr("SKPROPDEF_SHAPE");
        [NotNull]
        public static string SKPROPDEF_SHEATHING => RC.GetStr("SKPROPDEF_SHEATHING");
        [NotNull]
        public static string SKPROPDEF_SHOW_LABEL => RC.GetStr("SKPROPDEF_SHOW_LABEL");
        [NotNull]
        public static string SKPROPDEF_SLAB => RC.GetStr("SKPROPDEF_SLAB");
        [NotNull]
        public static string SKPROPDEF_SLAB_MESH => RC.GetStr("SKPROPDEF_SLAB_MESH");
        [NotNull]
        public static string SKPROPDEF_SLAB_REINFORCEMENT => RC.GetStr("SKPROPDEF_SLAB_REINFORCEMENT");
        [NotNull]
        public static string SKPROPDEF_SLAB_THICKNESS => RC.GetStr("SKPROPDEF_SLAB_THICKNESS");
        [NotNull]
        public static string SKPROPDEF_SLOPE => RC.GetStr("SKPROPDEF_SLOPE");
        [NotNull]
        public static string SKPROPDEF_SLOPE_LOWER => RC.GetStr("SKPROPDEF_SLOPE_LOWER");
        /// <summary>
        /// The four SLOPE_RISE_12 keys differ only in their suffix (none, _ALL, _LEFT, _RIGHT); the
        /// bare key sorts first as a prefix of the others, then the suffixed ones alphabetically.
        /// </summary>
        [NotNull]
        public static string SKPROPDEF_SLOPE_RISE_12 => RC.GetStr("SKPROPDEF_SLOPE_RISE_12");
        [NotNull]
        public static string SKPROPDEF_SLOPE_RISE_12_ALL => RC.GetStr("SKPROPDEF_SLOPE_RISE_12_ALL");
        [NotNull]
        public static string SKPROPDEF_SLOPE_RISE_12_LEFT => RC.GetStr("SKPROPDEF_SLOPE_RISE_12_LEFT");
        [NotNull]
        public static string SKPROPDEF_SLOPE_RISE_12_RIGHT => RC.GetStr("SKPROPDEF_SLOPE_RISE_12_RIGHT");
        [NotNull]
        public static string SKPROPDEF_SLOPE_SAME => RC.GetStr("SKPROPDEF_SLOPE_SAME");
        [NotNull]
        public static string SKPROPDEF_SLOPE_UPPER => RC.GetStr("SKPROPDEF_SLOPE_UPPER");
        [NotNull]
        public static string SKPROPDEF_SNAP_RECORD_IDS => RC.GetStr("SKPROPDEF_SNAP_RECORD_IDS");
        /// <summary>
        /// SKPROPDEF_STAIR_OVERCUT is placed before every STAIRCASE_ key, for the same reason
        /// RAIL_HEIGHT precedes RAILING.
        /// </summary>
        [NotNull]
        public static string SKPROPDEF_STAIR_OVERCUT => RC.GetStr("SKPROPDEF_STAIR_OVERCUT");
        [NotNull]
        public static string SKPROPDEF_STAIRCASE_EXTERIOR => RC.GetStr("SKPROPDEF_STAIRCASE_EXTERIOR");
        [NotNull]
        public static string SKPROPDEF_STAIRCASE_FINISH_STRINGERS => RC.GetStr("SKPROPDEF_STAIRCASE_FINISH_STRINGERS");
        /// <summary>
        /// FINISHED_TREADS follows FINISH_STRINGERS because after FINISH the underscore outranks E;
        /// the two keys are resolved separately despite the shared stem.
        /// </summary>
        [NotNull]
        public static string SKPROPDEF_STAIRCASE_FINISHED_TREADS => RC.GetStr("SKPROPDEF_STAIRCASE_FINISHED_TREADS");
        [NotNull]
        public static string SKPROPDEF_STAIRCASE_NUM_STRINGERS => RC.GetStr("SKPROPDEF_STAIRCASE_NUM_STRINGERS");
        [NotNull]
        public static string SKPROPDEF_STAIRCASE_RISERS => RC.GetStr("SKPROPDEF_STAIRCASE_RISERS");
        [NotNull]
        public static string SKPROPDEF_STAIRCASE_ROUGH_STRINGERS => RC.GetStr("SKPROPDEF_STAIRCASE_ROUGH_STRINGERS");
        [NotNull]
        public static string SKPROPDEF_STAIRCASE_SKIRT_OPEN => RC.GetStr("SKPROPDEF_STAIRCASE_SKIRT_OPEN");
        [NotNull]
        public static string SKPROPDEF_STAIRCASE_SKIRT_WALL => RC.GetStr("SKPROPDEF_STAIRCASE_SKIRT_WALL");
        [NotNull]
        public static string SKPROPDEF_STAIRCASE_STARTING_STEP => RC.GetStr("SKPROPDEF_STAIRCASE_STARTING_STEP");
        [NotNull]
        public static string SKPROPDEF_STAIRCASE_TREADS => RC.GetStr("SKPROPDEF_STAIRCASE_TREADS");
        [NotNull]
        public static string SKPROPDEF_STEP_LENGTH => RC.GetStr("SKPROPDEF_STEP_LENGTH");
        [NotNull]
        public static string SKPROPDEF_SUBGROUP => RC.GetStr("SKPROPDEF_SUBGROUP");
        /// <summary>
        /// The SURFACE_ keys form one contiguous run from BASE_HEIGHT_OFFSET to TEXTURE, with the
        /// three PARAPET_ keys kept together between OVERHANG_TRIM and ROOF_TRIM.
        /// </summary>
        [NotNull]
        public static string SKPROPDEF_SURFACE_BASE_HEIGHT_OFFSET => RC.GetStr("SKPROPDEF_SURFACE_BASE_HEIGHT_OFFSET");
        [NotNull]
        public static string SKPROPDEF_SURFACE_COLOR => RC.GetStr("SKPROPDEF_SURFACE_COLOR");
        [NotNull]
        public static string SKPROPDEF_SURFACE_HEIGHT => RC.GetStr("SKPROPDEF_SURFACE_HEIGHT");
        [NotNull]
        public static string SKPROPDEF_SURFACE_OVERHANG_TRIM => RC.GetStr("SKPROPDEF_SURFACE_OVERHANG_TRIM");
        [NotNull]
        public static string SKPROPDEF_SURFACE_PARAPET_HEIGHT => RC.GetStr("SKPROPDEF_SURFACE_PARAPET_HEIGHT");
        [NotNull]
        public static string SKPROPDEF_SURFACE_PARAPET_THICKNESS => RC.GetStr("SKPROPDEF_SURFACE_PARAPET_THICKNESS");
        [NotNull]
        public static string SKPROPDEF_SURFACE_PARAPET_TYPE => RC.GetStr("SKPROPDEF_SURFACE_PARAPET_TYPE");
        [NotNull]
        public static string SKPROPDEF_SURFACE_ROOF_TRIM => RC.GetStr("SKPROPDEF_SURFACE_ROOF_TRIM");
        [NotNull]
        public static string SKPROPDEF_SURFACE_TEXTURE => RC.GetStr("SKPROPDEF_SURFACE_TEXTURE");
        [NotNull]
        public static string SKPROPDEF_TALL_WALL => RC.GetStr("SKPROPDEF_TALL_WALL");
        [NotNull]
        public static string SKPROPDEF_THICKNESS => RC.GetStr("SKPROPDEF_THICKNESS");
        [NotNull]
        public static string SKPROPDEF_TOTAL_RISE => RC.GetStr("SKPROPDEF_TOTAL_RISE");
        [NotNull]
        public static string SKPROPDEF_TRAY_HEIGHT => RC.GetStr("SKPROPDEF_TRAY_HEIGHT");
        [NotNull]
        public static string SKPROPDEF_TREAD_BASE_HEIGHT => RC.GetStr("SKPROPDEF_TREAD_BASE_HEIGHT");
        [NotNull]
        public static string SKPROPDEF_TREAD_DEPTH => RC.GetStr("SKPROPDEF_TREAD_DEPTH");
        [NotNull]
        public static string SKPROPDEF_TREAD_OVERHANG => RC.GetStr("SKPROPDEF_TREAD_OVERHANG");
        [NotNull]
        public static string SKPROPDEF_TREAD_THICKNESS => RC.GetStr("SKPROPDEF_TREAD_THICKNESS");
        [NotNull]
        public static string SKPROPDEF_TURRET_EDGE => RC.GetStr("SKPROPDEF_TURRET_EDGE");
        [NotNull]
        public static string SKPROPDEF_TYPE => RC.GetStr("SKPROPDEF_TYPE");
        [NotNull]
        public static string SKPROPDEF_USE_SCRAP => RC.GetStr("SKPROPDEF_USE_SCRAP");
        /// <summary>
        /// SKPROPDEF_USE_SCRAP precedes SKPROPDEF_USER_LAY_DIRECTION because after USE the
        /// underscore is placed ahead of R.
        /// </summary>
        [NotNull]
        public static string SKPROPDEF_USER_LAY_DIRECTION => RC.GetStr("SKPROPDEF_USER_LAY_DIRECTION");
        /// <summary>
        /// The WALL_CAV_ keys come first among the WALL_ keys since CAV sorts before HEADERS;
        /// WALL_STUD_CENTERS then precedes WALL_STUDS by the underscore-first rule.
        /// </summary>
        [NotNull]
        public static string SKPROPDEF_WALL_CAV_BLOCK => RC.GetStr("SKPROPDEF_WALL_CAV_BLOCK");
        [NotNull]
        public static string SKPROPDEF_WALL_CAV_FACING => RC.GetStr("SKPROPDEF_WALL_CAV_FACING");
        [NotNull]
        public static string SKPROPDEF_WALL_CAV_INSUL => RC.GetStr("SKPROPDEF_WALL_CAV_INSUL");
        [NotNull]
        public static string SKPROPDEF_WALL_HEADERS => RC.GetStr("SKPROPDEF_WALL_HEADERS");
        [NotNull]
        public static string SKPROPDEF_WALL_HEIGHT => RC.GetStr("SKPROPDEF_WALL_HEIGHT");
        [NotNull]
        public static string SKPROPDEF_WALL_SHEATHING => RC.GetStr("SKPROPDEF_WALL_SHEATHING");
        [NotNull]
        public static string SKPROPDEF_WALL_STUD_CENTERS => RC.GetStr("SKPROPDEF_WALL_STUD_CENTERS");
        [NotNull]
        public static string SKPROPDEF_WALL_STUDS => RC.GetStr("SKPROPDEF_WALL_STUDS");
        [NotNull]
        public static string SKPROPDEF_WALL_THICKNESS => RC.GetStr("SKPROPDEF_WALL_THICKNESS");
        [NotNull]
        public static string SKPROPDEF_WALL_TOP_PLATES => RC.GetStr("SKPROPDEF_WALL_TOP_PLATES");
        [NotNull]
        public static string SKPROPDEF_WALL_TRIMMER_STYLE => RC.GetStr("SKPROPDEF_WALL_TRIMMER_STYLE");
        [NotNull]
        public static string SKPROPDEF_WINDOW_GRID => RC.GetStr("SKPROPDEF_WINDOW_GRID");
        [NotNull]
        public static string SKPROPDEF_WINDOW_TYPE => RC.GetStr("SKPROPDEF_WINDOW_TYPE");
        /// <summary>
        /// The SKPROPDEF_ run ends here and the SKT_ keys begin, since P ranks before T at the
        /// third letter. SKT_DS_ entries come before SKT_DT_ entries, and SKT_SQUARE_BREAK and
        /// SKT_WALL fall between SKT_DT_ and SKT_WSH_ by the same full-string order.
        /// </summary>
        [NotNull]
        public static string SKT_DS_FLAT => RC.GetStr("SKT_DS_FLAT");
        [NotNull]
        public static string SKT_DS_FRENCH => RC.GetStr("SKT_DS_FRENCH");
        [NotNull]
        public static string SKT_DS_HALF_LOUVER => RC.GetStr("SKT_DS_HALF_LOUVER");
        [NotNull]
        public static string SKT_DS_LOUVER => RC.GetStr("SKT_DS_LOUVER");
        [NotNull]
        public static string SKT_DS_PANEL => RC.GetStr("SKT_DS_PANEL");
        [NotNull]
        public static string SKT_DT_BIFOLD => RC.GetStr("SKT_DT_BIFOLD");
        [NotNull]
        public static string SKT_DT_DUTCH => RC.GetStr("SKT_DT_DUTCH");
        [NotNull]
        public static string SKT_DT_GATE => RC.GetStr("SKT_DT_GATE");
        [NotNull]
        public static string SKT_DT_OVERHEAD => RC.GetStr("SKT_DT_OVERHEAD");
        [NotNull]
        public static string SKT_DT_POCKET => RC.GetStr("SKT_DT_POCKET");
        [NotNull]
        public static string SKT_DT_SLIDING => RC.GetStr("SKT_DT_SLIDING");
        [NotNull]
        public static string SKT_SQUARE_BREAK => RC.GetStr("SKT_SQUARE_BREAK");
        [NotNull]
        public static string SKT_WALL => RC.GetStr("SKT_WALL");
        /// <summary>
        /// SKT_WSH_CUSTOM sits among the other SKT_WSH_ keys and, like them, is only a lookup of
        /// its own literal; this class attaches no behaviour to any of them.
        /// </summary>
        [NotNull]
        public static string SKT_WSH_CUSTOM => RC.GetStr("SKT_WSH_CUSTOM");
        [NotNull]
        public static string SKT_WSH_FLAT_ARCH => RC.GetStr("SKT_WSH_FLAT_ARCH");
        [NotNull]
        public static string SKT_WSH_OCTAGON => RC.GetStr("SKT_WSH_OCTAGON");
        [NotNull]
        public static string SKT_WSH_RECT => RC.GetStr("SKT_WSH_RECT");
        [NotNull]
        public static string SKT_WSH_ROUND => RC.GetStr("SKT_WSH_ROUND");
        /// <summary>
        /// SKT_WSH_ROUND_ARCH follows SKT_WSH_ROUND as the longer key sharing its prefix, and both
        /// precede SKT_WSH_TRAPEZOID.
        /// </summary>
        [NotNull]
        public static string SKT_WSH_ROUND_ARCH => RC.GetStr("SKT_WSH_ROUND_ARCH");
        [NotNull]
        public static string SKT_WSH_TRAPEZOID => RC.GetStr("SKT_WSH_TRAPEZOID");
        [NotNull]
        public static string SKT_WSH_TRIANGLE => RC.GetStr("SKT_WSH_TRIANGLE");
        /// <summary>
        /// SKT_WT_ keys follow SKT_WSH_ because T ranks after S, which closes the SKT_ group before
        /// the SKWOPEN_ keys.
        /// </summary>
        [NotNull]
        public static string SKT_WT_CASEMENT => RC.GetStr("SKT_WT_CASEMENT");
        [NotNull]
        public static string SKT_WT_FIXED => RC.GetStr("SKT_WT_FIXED");
        [NotNull]
        public static string SKT_WT_HORIZ_SLIDING => RC.GetStr("SKT_WT_HORIZ_SLIDING");
        [NotNull]
        public static string SKT_WT_HUNG => RC.GetStr("SKT_WT_HUNG");
        /// <summary>
        /// SKWOPEN_ keys sort after every SKT_ key because W ranks after T at the third letter; the
        /// left and right variants are two separate lookups.
        /// </summary>
        [NotNull]
        public static string SKWOPEN_LEFT_HAND => RC.GetStr("SKWOPEN_LEFT_HAND");
        [NotNull]
        public static string SKWOPEN_RIGHT_HAND => RC.GetStr("SKWOPEN_RIGHT_HAND");
        /// <summary>
        /// SLOPED begins the unprefixed keys, which share no prefix group; it has no tie in this
        /// code to the SKPROPDEF_SLOPE keys and is resolved on its own.
        /// </summary>
        [NotNull]
        public static string SLOPED => RC.GetStr("SLOPED");
        [NotNull]
        public static string SLOW_CONNECTION => RC.GetStr("SLOW_CONNECTION");
        [NotNull]
        public static string SMARTOBJECT_CREATE_FAILED => RC.GetStr("SMARTOBJECT_CREATE_FAILED");
        [NotNull]
        public static string SMARTOBJECT_REJECTION_FAILED => RC.GetStr("SMARTOBJECT_REJECTION_FAILED");
        /// <summary>
        /// Every getter calls GetStr on each read, so a caller reading SOFTWARE_OUT_OF_DATE twice
        /// makes two lookups; code that needs one value across several uses can read it once into a
        /// local.
        /// </summary>
        [NotNull]
        public static string SOFTWARE_OUT_OF_DATE => RC.GetStr("SOFTWARE_OUT_OF_DATE");
        [NotNull]
        public static string SOME_REQUIRED_FIELDS_ARE_NOT_ANSWERED => RC.GetStr("SOME_REQUIRED_FIELDS_ARE_NOT_ANSWERED");
        /// <summary>
        /// SORT is the last key in the sorted run; a new property placed at its sorted position,
        /// with a literal matching its name, keeps both the order and the name-to-key pairing
        /// intact.
        /// </summary>
        [NotNull]
        public static string SORT => RC.GetStr("SORT");
    }
}
