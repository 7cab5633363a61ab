/*
 * Exposes text entries as static read-only properties of RS, each of which passes a key string to
 * RC.GetStr and returns its result unchanged. In each member, the quoted key spells the same name
 * as the member, so RS.WALL_AREA, for example, looks up "WALL_AREA". RS stores no values. Every
 * property read or method call makes a new GetStr call, and the class holds no fields or state
 * shared between members. One member, VALUE_OUT_OF_RANGE_OTHER_PROPS_CHANGED_PROMPT, is a method
 * rather than a property because it carries a caller value to GetStr along with its key.
 */
using System.Resources;
namespace Sketch.Data.Res
{
    public static partial class RS
    {
        #region NON-GENERATED

        /// <summary>
        /// The member name and the key are two separate literals, and the compiler checks neither
        /// against the other or against any stored entry. Renaming this property changes only what
        /// callers write, while editing the quoted key changes which entry is read. Keeping the two
        /// spelled alike is what lets a reader find an entry's accessor by its key.
        /// </summary>
        public static string TOTAL_RIDGE_LEN_LOWERCASE
        {
            // There is no backing field, so the result of RC.GetStr is not kept here. A caller
            // that reads this property inside a loop makes one lookup per iteration, and can hold
            // the string in a local to avoid repeating it.
            get { return Sketch.Data.Res.RC.GetStr("TOTAL_RIDGE_LEN_LOWERCASE"); }
        }
        /// <summary>
        /// TOTAL_ROOF_AREA, TOTAL_ROOF_SQ and TOTAL_ROOF_WASTE are three distinct keys; this class
        /// computes no roof figures and only returns whatever GetStr gives for each key.
        /// </summary>
        public static string TOTAL_ROOF_AREA
        {
            get { return Sketch.Data.Res.RC.GetStr("TOTAL_ROOF_AREA"); }
        }
        public static string TOTAL_ROOF_SQ
        {
            get { return Sketch.Data.Res.RC.GetStr("TOTAL_ROOF_SQ"); }
        }
        public static string TOTAL_ROOF_WASTE
        {
            get { return Sketch.Data.Res.RC.GetStr("TOTAL_ROOF_WASTE"); }
        }
        /// <summary>
        /// TOTAL_STEPFLASH_LEN uses the same one-line getter as its neighbours: the key is passed
        /// verbatim, and no formatting, trimming or case change is applied to the result.
        /// </summary>
        public static string TOTAL_STEPFLASH_LEN
        {
            get { return Sketch.Data.Res.RC.GetStr("TOTAL_STEPFLASH_LEN"); }
        }
        /// <summary>
        /// The _LOWERCASE suffix is part of the key only; no lowercasing happens in this getter, so
        /// the casing of the returned text depends entirely on the entry stored under this key.
        /// </summary>
        public static string TOTAL_TRAN_RID_LEN_LOWERCASE
        {
            get { return Sketch.Data.Res.RC.GetStr("TOTAL_TRAN_RID_LEN_LOWERCASE"); }
        }
        public static string TOTAL_TRAN_VAL_LEN_LOWERCASE
        {
            get { return Sketch.Data.Res.RC.GetStr("TOTAL_TRAN_VAL_LEN_LOWERCASE"); }
        }
        public static string TOTAL_VAL_LEN_LOWERCASE
        {
            get { return Sketch.Data.Res.RC.GetStr("TOTAL_VAL_LEN_LOWERCASE"); }
        }
        /// <summary>
        /// TOTAL_WOLF, TOTAL_WOP, TOTAL_WOSF and TOTAL_WOSFD differ by a few letters. Because keys
        /// are plain strings, a mistyped letter still compiles and then reads either a neighbouring
        /// entry or whatever GetStr returns for a key it does not know.
        /// </summary>
        public static string TOTAL_WOLF
        {
            get { return Sketch.Data.Res.RC.GetStr("TOTAL_WOLF"); }
        }
        public static string TOTAL_WOP
        {
            get { return Sketch.Data.Res.RC.GetStr("TOTAL_WOP"); }
        }
        public static string TOTAL_WOSF
        {
            get { return Sketch.Data.Res.RC.GetStr("TOTAL_WOSF"); }
        }
        /// <summary>
        /// TOTAL_WOSFD is not derived from TOTAL_WOSF; each is looked up on its own, so changing
        /// one entry leaves the other untouched.
        /// </summary>
        public static string TOTAL_WOSFD
        {
            get { return Sketch.Data.Res.RC.GetStr("TOTAL_WOSFD"); }
        }
        /// <summary>
        /// TOTALS is its own key and not a combination of the TOTAL_ entries above it; nothing here
        /// concatenates or aggregates them.
        /// </summary>
        public static string TOTALS
        {
            get { return Sketch.Data.Res.RC.GetStr("TOTALS"); }
        }
        public static string TREAD_COUNT
        {
            get { return Sketch.Data.Res.RC.GetStr("TREAD_COUNT"); }
        }
        /// <summary>
        /// TREBUCHET_MS is handled like every other entry: the property returns the looked-up
        /// string, and nothing in RS interprets or applies it.
        /// </summary>
        public static string TREBUCHET_MS
        {
            get { return Sketch.Data.Res.RC.GetStr("TREBUCHET_MS"); }
        }
        public static string TRIM_BOTTOM
        {
            get { return Sketch.Data.Res.RC.GetStr("TRIM_BOTTOM"); }
        }
        public static string TRIM_CORNER
        {
            get { return Sketch.Data.Res.RC.GetStr("TRIM_CORNER"); }
        }
        public static string TRIM_SIDE
        {
            get { return Sketch.Data.Res.RC.GetStr("TRIM_SIDE"); }
        }
        public static string TRIM_TOP
        {
            get { return Sketch.Data.Res.RC.GetStr("TRIM_TOP"); }
        }
        public static string TRIMMER_STYLE
        {
            get { return Sketch.Data.Res.RC.GetStr("TRIMMER_STYLE"); }
        }
        /// <summary>
        /// TRIPLE, TRUSS and TRUSS_INCLUDE_ROOF_TRUSS_LINE are independent lookups; a key that
        /// begins with another key's text is not resolved through the shorter one.
        /// </summary>
        public static string TRIPLE
        {
            get { return Sketch.Data.Res.RC.GetStr("TRIPLE"); }
        }
        public static string TRUSS
        {
            get { return Sketch.Data.Res.RC.GetStr("TRUSS"); }
        }
        public static string TRUSS_INCLUDE_ROOF_TRUSS_LINE
        {
            get { return Sketch.Data.Res.RC.GetStr("TRUSS_INCLUDE_ROOF_TRUSS_LINE"); }
        }
        public static string TSF
        {
            get { return Sketch.Data.Res.RC.GetStr("TSF"); }
        }
        /// <summary>
        /// TYPEID_INITIAL_CAP and TYPEID_LOWER_CASE come from two separate entries. The getters do
        /// not derive one casing from the other, so each entry needs its own text.
        /// </summary>
        public static string TYPEID_INITIAL_CAP
        {
            get { return Sketch.Data.Res.RC.GetStr("TYPEID_INITIAL_CAP"); }
        }
        public static string TYPEID_LOWER_CASE
        {
            get { return Sketch.Data.Res.RC.GetStr("TYPEID_LOWER_CASE"); }
        }

        /// <summary>
        /// U looks up the one-letter key "U"; only its brace placement differs from the other
        /// properties, and its behaviour is the same.
        /// </summary>
        public static string U {
            get { return Sketch.Data.Res.RC.GetStr("U"); }
        }
        /// <summary>
        /// UNABLE_OPEN_FILE only returns text; it opens no file and raises nothing itself.
        /// </summary>
        public static string UNABLE_OPEN_FILE
        {
            get { return Sketch.Data.Res.RC.GetStr("UNABLE_OPEN_FILE"); }
        }
        public static string UNDER_STAIRCASE
        {
            get { return Sketch.Data.Res.RC.GetStr("UNDER_STAIRCASE"); }
        }
        /// <summary>
        /// Because this is a property rather than a static readonly field, the lookup is evaluated
        /// at each access, not once when RS is first used.
        /// </summary>
        public static string UNDERLAY_COMBO_AUTO_BELOW
        {
            get { return Sketch.Data.Res.RC.GetStr("UNDERLAY_COMBO_AUTO_BELOW"); }
        }
        public static string UNDERLAYMENT
        {
            get { return Sketch.Data.Res.RC.GetStr("UNDERLAYMENT"); }
        }
        public static string UNDO_LAST_CHANGE
        {
            get { return Sketch.Data.Res.RC.GetStr("UNDO_LAST_CHANGE"); }
        }
        public static string UNIT
        {
            get { return Sketch.Data.Res.RC.GetStr("UNIT"); }
        }
        public static string UP
        {
            get { return Sketch.Data.Res.RC.GetStr("UP"); }
        }
        public static string UPDATE
        {
            get { return Sketch.Data.Res.RC.GetStr("UPDATE"); }
        }
        public static string UPHOLSTERED
        {
            get { return Sketch.Data.Res.RC.GetStr("UPHOLSTERED"); }
        }
        /// <summary>
        /// The ELLIPSIS in the name is not added by code; the getter appends nothing, so any
        /// trailing characters in the returned text come from the entry itself.
        /// </summary>
        public static string UPLOAD_ELLIPSIS
        {
            get { return Sketch.Data.Res.RC.GetStr("UPLOAD_ELLIPSIS"); }
        }
        public static string UPLOAD_ESTIMATE
        {
            get { return Sketch.Data.Res.RC.GetStr("UPLOAD_ESTIMATE"); }
        }
        public static string UPLOAD_TEMPLATE
        {
            get { return Sketch.Data.Res.RC.GetStr("UPLOAD_TEMPLATE"); }
        }
        /// <summary>
        /// UPPER_GREATER_LOWER performs no comparison; it is a lookup like the rest.
        /// </summary>
        public static string UPPER_GREATER_LOWER
        {
            get { return Sketch.Data.Res.RC.GetStr("UPPER_GREATER_LOWER"); }
        }
        public static string UPPER_RAFTER_LENGTH_LABEL
        {
            get { return Sketch.Data.Res.RC.GetStr("UPPER_RAFTER_LENGTH_LABEL"); }
        }
        public static string UPPER_STAIRS
        {
            get { return Sketch.Data.Res.RC.GetStr("UPPER_STAIRS"); }
        }
        public static string USER_NAME
        {
            get { return Sketch.Data.Res.RC.GetStr("USER_NAME"); }
        }
        /// <summary>
        /// The VALIDATION_ERROR_ members below only return message text; none of them checks
        /// geometry or throws. A new validation message therefore needs both a property here and an
        /// entry under the same key.
        /// </summary>
        public static string VALIDATION_ERROR_DECK_TOO_SMALL
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_DECK_TOO_SMALL"); }
        }
        public static string VALIDATION_ERROR_FENCE_INSIDE_ROOM
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_FENCE_INSIDE_ROOM"); }
        }
        public static string VALIDATION_ERROR_FREE_WALL_TOO_CLOSE_TO_ARC_WALL
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_FREE_WALL_TOO_CLOSE_TO_ARC_WALL"); }
        }
        public static string VALIDATION_ERROR_FREE_WALL_TOO_SMALL
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_FREE_WALL_TOO_SMALL"); }
        }
        public static string VALIDATION_ERROR_INTERSECTION_WAS_NOT_ON_VERTEX
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_INTERSECTION_WAS_NOT_ON_VERTEX"); }
        }
        public static string VALIDATION_ERROR_INVALID_INTERSECTION
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_INVALID_INTERSECTION"); }
        }
        public static string VALIDATION_ERROR_INVALID_SNAP_LOCATION
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_INVALID_SNAP_LOCATION"); }
        }
        public static string VALIDATION_ERROR_INVALID_WALL_PLACEMENT
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_INVALID_WALL_PLACEMENT"); }
        }
        public static string VALIDATION_ERROR_POSSIBLY_REMOVING_VERTEX_ATTACHED_TO_OTHER_WALLS
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_POSSIBLY_REMOVING_VERTEX_ATTACHED_TO_OTHER_WALLS"); }
        }
        public static string VALIDATION_ERROR_ROOF_TOO_SMALL
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_ROOF_TOO_SMALL"); }
        }
        public static string VALIDATION_ERROR_ROOM_INSIDE_ROOM
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_ROOM_INSIDE_ROOM"); }
        }
        public static string VALIDATION_ERROR_ROOM_TOO_SMALL
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_ROOM_TOO_SMALL"); }
        }
        /// <summary>
        /// VALIDATION_ERROR_ROOM_TOO_SMALL_OR_SELFINTERSECTING is a separate key from
        /// VALIDATION_ERROR_ROOM_TOO_SMALL above it; shortening the key to the latter would return
        /// the other message.
        /// </summary>
        public static string VALIDATION_ERROR_ROOM_TOO_SMALL_OR_SELFINTERSECTING
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_ROOM_TOO_SMALL_OR_SELFINTERSECTING"); }
        }
        public static string VALIDATION_ERROR_ROOMS_OVERLAP
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_ROOMS_OVERLAP"); }
        }
        public static string VALIDATION_ERROR_SECTOR_IS_OUTSIDE_ROOM
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_SECTOR_IS_OUTSIDE_ROOM"); }
        }
        public static string VALIDATION_ERROR_SECTOR_OVERLAPS_ROOM
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_SECTOR_OVERLAPS_ROOM"); }
        }
        public static string VALIDATION_ERROR_SECTOR_TOO_SMALL
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_SECTOR_TOO_SMALL"); }
        }
        public static string VALIDATION_ERROR_SWEEP_ANGLES_TOO_DIFFERENT
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_SWEEP_ANGLES_TOO_DIFFERENT"); }
        }
        public static string VALIDATION_ERROR_TOO_MANY_INTERSECTIONS
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_TOO_MANY_INTERSECTIONS"); }
        }
        public static string VALIDATION_ERROR_VERT_TOO_CLOSE_TO_WALL
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_VERT_TOO_CLOSE_TO_WALL"); }
        }
        public static string VALIDATION_ERROR_WALL_OVERLAPS_SECTOR
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_WALL_OVERLAPS_SECTOR"); }
        }
        public static string VALIDATION_ERROR_WALLS_ARE_TOO_CLOSE_TO_EACH_OTHER
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_WALLS_ARE_TOO_CLOSE_TO_EACH_OTHER"); }
        }
        public static string VALIDATION_ERROR_WALLS_INTERSECT
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_WALLS_INTERSECT"); }
        }
        public static string VALIDATION_ERROR_WALLS_OVERLAP
        {
            get { return Sketch.Data.Res.RC.GetStr("VALIDATION_ERROR_WALLS_OVERLAP"); }
        }
        public static string VALLEY
        {
            get { return Sketch.Data.Res.RC.GetStr("VALLEY"); }
        }
        public static string VALLEYS
        {
            get { return Sketch.Data.Res.RC.GetStr("VALLEYS"); }
        }
        /// <summary>
        /// VALLEYS_COLON and VALLEYS are separate keys, and the colon is not appended by code. If
        /// their wording changes, the two entries have to be kept consistent by hand.
        /// </summary>
        public static string VALLEYS_COLON
        {
            get { return Sketch.Data.Res.RC.GetStr("VALLEYS_COLON"); }
        }
        public static string VALUE
        {
            get { return Sketch.Data.Res.RC.GetStr("VALUE"); }
        }

        /// <summary>
        /// Unlike the properties, this takes one argument and forwards it with the key to the
        /// two-argument GetStr overload, wrapped in a new one-element object array. A value type
        /// passed as arg0 is boxed. A null arg0 still yields an array of length one whose element
        /// is null, not a null array.
        /// </summary>
        public static string VALUE_OUT_OF_RANGE_OTHER_PROPS_CHANGED_PROMPT(object arg0)
        {
            // Because the array is built explicitly, an arg0 that is itself an object[] becomes
            // the single element rather than being spread into several arguments. A new array is
            // allocated on each call.
            return Sketch.Data.Res.RC.GetStr("VALUE_OUT_OF_RANGE_OTHER_PROPS_CHANGED_PROMPT", new object[] { arg0 });
        }
        public static string VAR_ABBREV
        {
            get { return Sketch.Data.Res.RC.GetStr("VAR_ABBREV"); }
        }
        public static string VARIABLES
        {
            get { return Sketch.Data.Res.RC.GetStr("VARIABLES"); }
        }
        /// <summary>
        /// VERDANA, like TREBUCHET_MS, is a plain lookup whose result is passed back untouched.
        /// </summary>
        public static string VERDANA
        {
            get { return Sketch.Data.Res.RC.GetStr("VERDANA"); }
        }
        public static string VERTICAL_SPACING
        {
            get { return Sketch.Data.Res.RC.GetStr("VERTICAL_SPACING"); }
        }
        public static string VIEW
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW"); }
        }
        /// <summary>
        /// VIEW_3D_INCOMPATIBLE returns message text only; it does not test compatibility.
        /// </summary>
        public static string VIEW_3D_INCOMPATIBLE
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_3D_INCOMPATIBLE"); }
        }
        public static string VIEW_ANNOTATION
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_ANNOTATION"); }
        }
        /// <summary>
        /// The VIEW_BTN_TEXT_ members pair by suffix with the VIEW_BTN_TIP_ members further down,
        /// e.g. VIEW_BTN_TEXT_GRID with VIEW_BTN_TIP_GRID. Each half is its own key, so a new pair
        /// needs two properties and two entries, and neither falls back to the other.
        /// </summary>
        public static string VIEW_BTN_TEXT_ANNOTATIONS
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TEXT_ANNOTATIONS"); }
        }
        public static string VIEW_BTN_TEXT_BEARING_WALL
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TEXT_BEARING_WALL"); }
        }
        public static string VIEW_BTN_TEXT_DETAILS
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TEXT_DETAILS"); }
        }
        public static string VIEW_BTN_TEXT_FLOORING_CUT
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TEXT_FLOORING_CUT"); }
        }
        public static string VIEW_BTN_TEXT_FLOORING_OVERLAY
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TEXT_FLOORING_OVERLAY"); }
        }
        public static string VIEW_BTN_TEXT_FOOTINGS
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TEXT_FOOTINGS"); }
        }
        public static string VIEW_BTN_TEXT_FRAMING
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TEXT_FRAMING"); }
        }
        public static string VIEW_BTN_TEXT_GRID
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TEXT_GRID"); }
        }
        public static string VIEW_BTN_TEXT_LABELS
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TEXT_LABELS"); }
        }
        public static string VIEW_BTN_TEXT_MEASUREMENTS
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TEXT_MEASUREMENTS"); }
        }
        public static string VIEW_BTN_TEXT_OUTLINE
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TEXT_OUTLINE"); }
        }
        public static string VIEW_BTN_TEXT_ROOF_ANNOTATIONS
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TEXT_ROOF_ANNOTATIONS"); }
        }
        public static string VIEW_BTN_TEXT_ROOF_LOCKS
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TEXT_ROOF_LOCKS"); }
        }
        public static string VIEW_BTN_TEXT_ROOM_BELOW_STAIR
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TEXT_ROOM_BELOW_STAIR"); }
        }
        public static string VIEW_BTN_TEXT_UNDERLAY_IMAGE
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TEXT_UNDERLAY_IMAGE"); }
        }
        /// <summary>
        /// VIEW_BTN_TIP_ANNOTATIONS starts the second set of the pairs. All 15 VIEW_BTN_TEXT_
        /// suffixes, from ANNOTATIONS to UNDERLAY_IMAGE, have a TIP partner here in the same order,
        /// which makes a missing partner easy to spot.
        /// </summary>
        public static string VIEW_BTN_TIP_ANNOTATIONS
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TIP_ANNOTATIONS"); }
        }
        public static string VIEW_BTN_TIP_BEARING_WALL
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TIP_BEARING_WALL"); }
        }
        public static string VIEW_BTN_TIP_DETAILS
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TIP_DETAILS"); }
        }
        public static string VIEW_BTN_TIP_FLOORING_CUT
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TIP_FLOORING_CUT"); }
        }
        public static string VIEW_BTN_TIP_FLOORING_OVERLAY
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TIP_FLOORING_OVERLAY"); }
        }
        public static string VIEW_BTN_TIP_FOOTINGS
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TIP_FOOTINGS"); }
        }
        public static string VIEW_BTN_TIP_FRAMING
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TIP_FRAMING"); }
        }
        public static string VIEW_BTN_TIP_GRID
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TIP_GRID"); }
        }
        public static string VIEW_BTN_TIP_LABELS
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TIP_LABELS"); }
        }
        public static string VIEW_BTN_TIP_MEASUREMENTS
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TIP_MEASUREMENTS"); }
        }
        public static string VIEW_BTN_TIP_OUTLINE
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TIP_OUTLINE"); }
        }
        public static string VIEW_BTN_TIP_ROOF_ANNOTATIONS
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TIP_ROOF_ANNOTATIONS"); }
        }
        public static string VIEW_BTN_TIP_ROOF_LOCKS
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TIP_ROOF_LOCKS"); }
        }
        public static string VIEW_BTN_TIP_ROOM_BELOW_STAIR
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TIP_ROOM_BELOW_STAIR"); }
        }
        public static string VIEW_BTN_TIP_UNDERLAY_IMAGE
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_BTN_TIP_UNDERLAY_IMAGE"); }
        }
        public static string VIEW_DEFAULTS
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_DEFAULTS"); }
        }
        public static string VIEW_DETAIL_MENU
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_DETAIL_MENU"); }
        }
        public static string VIEW_EXISTS
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_EXISTS"); }
        }
        public static string VIEW_LIST
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_LIST"); }
        }
        /// <summary>
        /// VIEW_LOAD_DEFAULT_PRINT_VIEW, VIEW_LOAD_THUMBNAIL_PRINT_VIEW and VIEW_LOAD_VIEW_LIST
        /// share a prefix but not an entry; each getter reads only its own key.
        /// </summary>
        public static string VIEW_LOAD_DEFAULT_PRINT_VIEW
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_LOAD_DEFAULT_PRINT_VIEW"); }
        }
        public static string VIEW_LOAD_THUMBNAIL_PRINT_VIEW
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_LOAD_THUMBNAIL_PRINT_VIEW"); }
        }
        public static string VIEW_LOAD_VIEW_LIST
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_LOAD_VIEW_LIST"); }
        }
        public static string VIEW_NAME_COLON
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_NAME_COLON"); }
        }
        /// <summary>
        /// VIEW_OTHER_SIDE_SHIFT_F is text only; this property sets up no key handling.
        /// </summary>
        public static string VIEW_OTHER_SIDE_SHIFT_F
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_OTHER_SIDE_SHIFT_F"); }
        }
        public static string VIEW_PANE_MENU
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_PANE_MENU"); }
        }
        public static string VIEW_PROPERTIES
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_PROPERTIES"); }
        }
        public static string VIEW_PROPOSED_EXISTING
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_PROPOSED_EXISTING"); }
        }
        public static string VIEW_REPORT
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_REPORT"); }
        }
        public static string VIEW_SHOW
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_SHOW"); }
        }
        public static string VIEW_TOOL
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_TOOL"); }
        }
        public static string VIEW_TOOLBAR_MENU
        {
            get { return Sketch.Data.Res.RC.GetStr("VIEW_TOOLBAR_MENU"); }
        }
        public static string VINYL
        {
            get { return Sketch.Data.Res.RC.GetStr("VINYL"); }
        }
        public static string VOLUME
        {
            get { return Sketch.Data.Res.RC.GetStr("VOLUME"); }
        }
        public static string VOLUME_ABOVE_STAIRCASE
        {
            get { return Sketch.Data.Res.RC.GetStr("VOLUME_ABOVE_STAIRCASE"); }
        }
        /// <summary>
        /// VOLUME_IN_CF and VOLUME_IN_CY name different keys, and the code converts nothing between
        /// them, so their returned texts are independent.
        /// </summary>
        public static string VOLUME_IN_CF
        {
            get { return Sketch.Data.Res.RC.GetStr("VOLUME_IN_CF"); }
        }
        public static string VOLUME_IN_CY
        {
            get { return Sketch.Data.Res.RC.GetStr("VOLUME_IN_CY"); }
        }
        public static string VOLUME_LOWERCASE
        {
            get { return Sketch.Data.Res.RC.GetStr("VOLUME_LOWERCASE"); }
        }
        public static string VOLUME_UNDER_STAIRCASE
        {
            get { return Sketch.Data.Res.RC.GetStr("VOLUME_UNDER_STAIRCASE"); }
        }
        /// <summary>
        /// W looks up the one-letter key "W" with the same getter shape as the longer names.
        /// </summary>
        public static string W
        {
            get { return Sketch.Data.Res.RC.GetStr("W"); }
        }
        public static string WALK_THROUGH_MODE_K
        {
            get { return Sketch.Data.Res.RC.GetStr("WALK_THROUGH_MODE_K"); }
        }
        /// <summary>
        /// The WALL_AND_..._AREA members below combine words only in their key names. Each returns
        /// one entry, and no text is joined from WALL_AREA or any other entry.
        /// </summary>
        public static string WALL_AND_CEILING_AREA
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_AND_CEILING_AREA"); }
        }
        public static string WALL_AND_CEILING_AREA_ABOVE_STAIRCASE
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_AND_CEILING_AREA_ABOVE_STAIRCASE"); }
        }
        public static string WALL_AND_CEILING_AREA_UNDER_STAIRCASE
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_AND_CEILING_AREA_UNDER_STAIRCASE"); }
        }
        public static string WALL_AND_FLOOR_AND_CEILING_AREA
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_AND_FLOOR_AND_CEILING_AREA"); }
        }
        public static string WALL_AND_FLOOR_AND_CEILING_AREA_UNDER_STAIRCASE
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_AND_FLOOR_AND_CEILING_AREA_UNDER_STAIRCASE"); }
        }
        public static string WALL_AREA
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_AREA"); }
        }
        public static string WALL_AREA_ABOVE_STAIRCASE
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_AREA_ABOVE_STAIRCASE"); }
        }
        public static string WALL_AREA_UNDER_STAIRCASE
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_AREA_UNDER_STAIRCASE"); }
        }
        /// <summary>
        /// WALL_CONFIG_MANUAL, WALL_CONFIG_PARAPET and WALL_CONFIG_TRIM_TO_ROOF are three keys with
        /// independent results. WALL_TOP_CONFIG_MANUAL further down is a fourth, separate key and
        /// does not reuse WALL_CONFIG_MANUAL.
        /// </summary>
        public static string WALL_CONFIG_MANUAL
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_CONFIG_MANUAL"); }
        }
        public static string WALL_CONFIG_PARAPET
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_CONFIG_PARAPET"); }
        }
        public static string WALL_CONFIG_TRIM_TO_ROOF
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_CONFIG_TRIM_TO_ROOF"); }
        }
        public static string WALL_CONSTRUCTION_DEFAULTS
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_CONSTRUCTION_DEFAULTS"); }
        }
        public static string WALL_FRAMING
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_FRAMING"); }
        }
        public static string WALL_FRAMING_DEFAULTS
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_FRAMING_DEFAULTS"); }
        }
        public static string WALL_HEADER_SIZE
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_HEADER_SIZE"); }
        }
        public static string WALL_INSULATION
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_INSULATION"); }
        }
        public static string WALL_LINING
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_LINING"); }
        }
        public static string WALL_LINING_DEFAULTS
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_LINING_DEFAULTS"); }
        }
        /// <summary>
        /// WALL_NOT_MOVABLE returns text only and does not itself block any move.
        /// </summary>
        public static string WALL_NOT_MOVABLE
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_NOT_MOVABLE"); }
        }
        public static string WALL_OPENING_DEFAULTS
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_OPENING_DEFAULTS"); }
        }
        public static string WALL_PROPERTIES_VAL_MISS_OPEN_HEIGHT
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_PROPERTIES_VAL_MISS_OPEN_HEIGHT"); }
        }
        public static string WALL_SHEATHING
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_SHEATHING"); }
        }
        public static string WALL_STUD_SPACING
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_STUD_SPACING"); }
        }
        public static string WALL_STUDS
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_STUDS"); }
        }
        public static string WALL_SURFACE
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_SURFACE"); }
        }
        public static string WALL_TEXTURE
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_TEXTURE"); }
        }
        public static string WALL_THICKNESS
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_THICKNESS"); }
        }
        public static string WALL_TOO_CLOSE_FOR_ROOM
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_TOO_CLOSE_FOR_ROOM"); }
        }
        public static string WALL_TOP_CONFIG_MANUAL
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_TOP_CONFIG_MANUAL"); }
        }
        public static string WALL_TOP_PLATES
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_TOP_PLATES"); }
        }
        public static string WALL_TRIMMER_STYLE
        {
            get { return Sketch.Data.Res.RC.GetStr("WALL_TRIMMER_STYLE"); }
        }
        public static string WALLPAPER
        {
            get { return Sketch.Data.Res.RC.GetStr("WALLPAPER"); }
        }
        public static string WARN_USER_MANUALEDIT_SWITCH
        {
            get { return Sketch.Data.Res.RC.GetStr("WARN_USER_MANUALEDIT_SWITCH"); }
        }
        /// <summary>
        /// The WARNING_MSG_ members below are message lookups that show nothing themselves. Unlike
        /// VALUE_OUT_OF_RANGE_OTHER_PROPS_CHANGED_PROMPT, they pass no argument to GetStr.
        /// </summary>
        public static string WARNING_MSG_EXT_EDITOR_IMAGE_ENTER
        {
            get { return Sketch.Data.Res.RC.GetStr("WARNING_MSG_EXT_EDITOR_IMAGE_ENTER"); }
        }
        public static string WARNING_MSG_OPEN_POLY_PATH
        {
            get { return Sketch.Data.Res.RC.GetStr("WARNING_MSG_OPEN_POLY_PATH"); }
        }
        public static string WARNING_MSG_RECROP
        {
            get { return Sketch.Data.Res.RC.GetStr("WARNING_MSG_RECROP"); }
        }
        public static string WARNING_MSG_REFIND_PERIMETER
        {
            get { return Sketch.Data.Res.RC.GetStr("WARNING_MSG_REFIND_PERIMETER"); }
        }
        public static string WARNING_MSG_RESET_ANNORECT_ROTATION
        {
            get { return Sketch.Data.Res.RC.GetStr("WARNING_MSG_RESET_ANNORECT_ROTATION"); }
        }
        public static string WARNING_MSG_SLOPE_SETTER_ENTER
        {
            get { return Sketch.Data.Res.RC.GetStr("WARNING_MSG_SLOPE_SETTER_ENTER"); }
        }
        public static string WARNING_PASTE_ROOM_MISSING_LINE_ITEMS
        {
            get { return Sketch.Data.Res.RC.GetStr("WARNING_PASTE_ROOM_MISSING_LINE_ITEMS"); }
        }
        /// <summary>
        /// WARNING_STR and WARNINGS are separate keys; neither is a plural or variant produced by
        /// code.
        /// </summary>
        public static string WARNING_STR
        {
            get { return Sketch.Data.Res.RC.GetStr("WARNING_STR"); }
        }
        public static string WARNINGS
        {
            get { return Sketch.Data.Res.RC.GetStr("WARNINGS"); }
        }
        public static string WASHING_MACHINE_HOOKUP
        {
            get { return Sketch.Data.Res.RC.GetStr("WASHING_MACHINE_HOOKUP"); }
        }
        public static string WASTE
        {
            get { return Sketch.Data.Res.RC.GetStr("WASTE"); }
        }
        /// <summary>
        /// WASTE_FOR_CREW_HANDLING is the last member in the NON-GENERATED region, and it and WASTE
        /// above it are looked up separately. As with every member here, a wrong key string shows
        /// up only at run time, never at compile time.
        /// </summary>
        public static string WASTE_FOR_CREW_HANDLING
        {
            get { return Sketch.Data.Res.RC.GetStr("WASTE_FOR_CREW_HANDLING"); }
        }

        #endregion
    }
}
