/*
 * Gives each key a named static member. Every member passes a string literal equal to its own name
 * to RC.GetStr and returns whatever that call returns, so callers write RS.SKLEVEL_LEVEL instead
 * of repeating the literal. The properties take no input. The six methods also forward one object
 * argument through a two-argument GetStr call. RS has no fields, state or initialization order
 * here, and each read is an independent call.
 */
namespace Sketch.Data.Res
{
    public static partial class RS
    {
        /// <summary>
        /// These keys come in _CODE and _DESC pairs (JBAR54, JBAR57, JBARTYPE). Each half is its
        /// own lookup, so a caller that needs both makes two calls, and adding a pair means adding
        /// two members.
        /// </summary>
        public static string SKFM_JBAR54_CODE => Sketch.Data.Res.RC.GetStr("SKFM_JBAR54_CODE");
        public static string SKFM_JBAR54_DESC => Sketch.Data.Res.RC.GetStr("SKFM_JBAR54_DESC");
        public static string SKFM_JBAR57_CODE => Sketch.Data.Res.RC.GetStr("SKFM_JBAR57_CODE");
        public static string SKFM_JBAR57_DESC => Sketch.Data.Res.RC.GetStr("SKFM_JBAR57_DESC");
        public static string SKFM_JBARTYPE_CODE => Sketch.Data.Res.RC.GetStr("SKFM_JBARTYPE_CODE");
        public static string SKFM_JBARTYPE_DESC => Sketch.Data.Res.RC.GetStr("SKFM_JBARTYPE_DESC");
        /// <summary>
        /// This is the first of the six parameterized members in the class. The parameter is typed
        /// object, so a value type is boxed on the way in: SKFM_REBAR_DESCRIPTION(5) calls
        /// RC.GetStr("SKFM_REBAR_DESCRIPTION", 5). arg0 is forwarded unchanged, null included, with
        /// no check here.
        /// </summary>
        public static string SKFM_REBAR_DESCRIPTION(object arg0) => Sketch.Data.Res.RC.GetStr("SKFM_REBAR_DESCRIPTION", arg0);
        /// <summary>
        /// This labor key takes an argument, while SKFM_SR_LABOR_DESC below is a plain property.
        /// The two labor keys are therefore called differently, one with arg0 and one without.
        /// </summary>
        public static string SKFM_REBAR_LABOR_DESC(object arg0) => Sketch.Data.Res.RC.GetStr("SKFM_REBAR_LABOR_DESC", arg0);
        public static string SKFM_SC_CODE => Sketch.Data.Res.RC.GetStr("SKFM_SC_CODE");
        public static string SKFM_SC_DESC => Sketch.Data.Res.RC.GetStr("SKFM_SC_DESC");
        /// <summary>
        /// SKFM_SLAB has no _CODE or _DESC suffix, unlike its neighbours, so it stands alone rather
        /// than as half of a pair.
        /// </summary>
        public static string SKFM_SLAB => Sketch.Data.Res.RC.GetStr("SKFM_SLAB");
        public static string SKFM_SR_LABOR_DESC => Sketch.Data.Res.RC.GetStr("SKFM_SR_LABOR_DESC");
        public static string SKFRAMEFLOOR_LABOR_DESC => Sketch.Data.Res.RC.GetStr("SKFRAMEFLOOR_LABOR_DESC");
        public static string SKFRAMEWALL_LABOR_DESC => Sketch.Data.Res.RC.GetStr("SKFRAMEWALL_LABOR_DESC");
        public static string SKINSPECT_CMU_BLOCK_SIZE => Sketch.Data.Res.RC.GetStr("SKINSPECT_CMU_BLOCK_SIZE");
        public static string SKINSPECT_FRAMING => Sketch.Data.Res.RC.GetStr("SKINSPECT_FRAMING");
        /// <summary>
        /// The WALLWOPOVERLAP issue has two solution keys, SOLUTION1 and SOLUTION2, while
        /// WOPWOPOVERLAP below has a single SOLUTION with no digit. Nothing here builds a key from
        /// a number, so callers must name the exact member.
        /// </summary>
        public static string SKINSPECT_INSPECT_WALLWOPOVERLAP_ISSUE => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECT_WALLWOPOVERLAP_ISSUE");
        public static string SKINSPECT_INSPECT_WALLWOPOVERLAP_SOLUTION1 => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECT_WALLWOPOVERLAP_SOLUTION1");
        public static string SKINSPECT_INSPECT_WALLWOPOVERLAP_SOLUTION2 => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECT_WALLWOPOVERLAP_SOLUTION2");
        public static string SKINSPECT_INSPECT_WOPWOPOVERLAP_ISSUE => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECT_WOPWOPOVERLAP_ISSUE");
        public static string SKINSPECT_INSPECT_WOPWOPOVERLAP_SOLUTION => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECT_WOPWOPOVERLAP_SOLUTION");
        /// <summary>
        /// The INSPECTROOM keys run from ISSUE1 to ISSUE4 and SOLUTION1 to SOLUTION4 as separate
        /// properties. An index such as 3 cannot select ISSUE3 through this class, so the caller
        /// maps numbers to members itself. Adding ISSUE5 needs a new member whose literal reads
        /// SKINSPECT_INSPECTROOM_ISSUE5.
        /// </summary>
        public static string SKINSPECT_INSPECTROOM_ISSUE1 => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTROOM_ISSUE1");
        public static string SKINSPECT_INSPECTROOM_ISSUE2 => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTROOM_ISSUE2");
        public static string SKINSPECT_INSPECTROOM_ISSUE3 => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTROOM_ISSUE3");
        public static string SKINSPECT_INSPECTROOM_ISSUE4 => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTROOM_ISSUE4");
        public static string SKINSPECT_INSPECTROOM_SOLUTION1 => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTROOM_SOLUTION1");
        public static string SKINSPECT_INSPECTROOM_SOLUTION2 => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTROOM_SOLUTION2");
        public static string SKINSPECT_INSPECTROOM_SOLUTION3 => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTROOM_SOLUTION3");
        public static string SKINSPECT_INSPECTROOM_SOLUTION4 => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTROOM_SOLUTION4");
        public static string SKINSPECT_INSPECTSHORTWALL_ISSUE => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTSHORTWALL_ISSUE");
        public static string SKINSPECT_INSPECTSHORTWALL_SOLUTION => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTSHORTWALL_SOLUTION");
        public static string SKINSPECT_INSPECTWALL_ISSUE => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTWALL_ISSUE");
        public static string SKINSPECT_INSPECTWALL_SOLUTION => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTWALL_SOLUTION");
        /// <summary>
        /// Unlike the other SKINSPECT members, this issue and its SOLUTION below both take arg0, so
        /// each is looked up as RC.GetStr(key, arg0). Nothing here enforces that the same object is
        /// passed to both.
        /// </summary>
        public static string SKINSPECT_INSPECTWALLCONSTRUCTION_ISSUE(object arg0) => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTWALLCONSTRUCTION_ISSUE", arg0);
        public static string SKINSPECT_INSPECTWALLCONSTRUCTION_SOLUTION(object arg0) => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTWALLCONSTRUCTION_SOLUTION", arg0);
        /// <summary>
        /// WOPSIZE has three numbered issues and three numbered solutions. The digit is part of
        /// each literal, one member per number, so ISSUE2 and SOLUTION2 are linked only by name,
        /// not by any code here.
        /// </summary>
        public static string SKINSPECT_INSPECTWOPSIZE_ISSUE1 => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTWOPSIZE_ISSUE1");
        public static string SKINSPECT_INSPECTWOPSIZE_ISSUE2 => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTWOPSIZE_ISSUE2");
        public static string SKINSPECT_INSPECTWOPSIZE_ISSUE3 => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTWOPSIZE_ISSUE3");
        public static string SKINSPECT_INSPECTWOPSIZE_SOLUTION1 => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTWOPSIZE_SOLUTION1");
        public static string SKINSPECT_INSPECTWOPSIZE_SOLUTION2 => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTWOPSIZE_SOLUTION2");
        public static string SKINSPECT_INSPECTWOPSIZE_SOLUTION3 => Sketch.Data.Res.RC.GetStr("SKINSPECT_INSPECTWOPSIZE_SOLUTION3");
        public static string SKITEM_AP_NONE => Sketch.Data.Res.RC.GetStr("SKITEM_AP_NONE");
        /// <summary>
        /// The SKITEM_IA_ keys are six independent properties. Nothing gathers them into a
        /// collection, so code that lists all of them must name each one.
        /// </summary>
        public static string SKITEM_IA_FLOOR_FRAMING => Sketch.Data.Res.RC.GetStr("SKITEM_IA_FLOOR_FRAMING");
        public static string SKITEM_IA_FLOORING => Sketch.Data.Res.RC.GetStr("SKITEM_IA_FLOORING");
        public static string SKITEM_IA_MASONRY => Sketch.Data.Res.RC.GetStr("SKITEM_IA_MASONRY");
        public static string SKITEM_IA_ROOF_STICK_FRAMING => Sketch.Data.Res.RC.GetStr("SKITEM_IA_ROOF_STICK_FRAMING");
        public static string SKITEM_IA_ROOF_TRUSS_FRAMING => Sketch.Data.Res.RC.GetStr("SKITEM_IA_ROOF_TRUSS_FRAMING");
        public static string SKITEM_IA_WALL_FRAMING => Sketch.Data.Res.RC.GetStr("SKITEM_IA_WALL_FRAMING");
        /// <summary>
        /// From here the keys mostly come as singular and plural pairs, such as SKITEM_ITEM and
        /// SKITEM_ITEMS. No count-based choice is made here: for n items the caller reads one
        /// member or the other.
        /// </summary>
        public static string SKITEM_ITEM => Sketch.Data.Res.RC.GetStr("SKITEM_ITEM");
        public static string SKITEM_ITEMS => Sketch.Data.Res.RC.GetStr("SKITEM_ITEMS");
        public static string SKITEMACTIVITY_ITEM_ACTIVITIES => Sketch.Data.Res.RC.GetStr("SKITEMACTIVITY_ITEM_ACTIVITIES");
        public static string SKITEMACTIVITY_ITEM_ACTIVITY => Sketch.Data.Res.RC.GetStr("SKITEMACTIVITY_ITEM_ACTIVITY");
        public static string SKLABEL_TEXT_ANNOTATION => Sketch.Data.Res.RC.GetStr("SKLABEL_TEXT_ANNOTATION");
        public static string SKLABEL_TEXT_ANNOTATIONS => Sketch.Data.Res.RC.GetStr("SKLABEL_TEXT_ANNOTATIONS");
        /// <summary>
        /// SKLEVEL_GROUP_BY_LEVEL sits beside the LEVEL and LEVELS pair, but it is a third separate
        /// key, not a form derived from either of them.
        /// </summary>
        public static string SKLEVEL_GROUP_BY_LEVEL => Sketch.Data.Res.RC.GetStr("SKLEVEL_GROUP_BY_LEVEL");
        public static string SKLEVEL_LEVEL => Sketch.Data.Res.RC.GetStr("SKLEVEL_LEVEL");
        public static string SKLEVEL_LEVELS => Sketch.Data.Res.RC.GetStr("SKLEVEL_LEVELS");
        public static string SKLVLVX_VERTEX => Sketch.Data.Res.RC.GetStr("SKLVLVX_VERTEX");
        public static string SKLVLVX_VERTICES => Sketch.Data.Res.RC.GetStr("SKLVLVX_VERTICES");
        public static string SKMATERIAL_SHAPE => Sketch.Data.Res.RC.GetStr("SKMATERIAL_SHAPE");
        public static string SKMATERIAL_SHAPES => Sketch.Data.Res.RC.GetStr("SKMATERIAL_SHAPES");
        public static string SKOBJECTBUILDER_OBJECT => Sketch.Data.Res.RC.GetStr("SKOBJECTBUILDER_OBJECT");
        public static string SKOBJECTBUILDER_OBJECTS => Sketch.Data.Res.RC.GetStr("SKOBJECTBUILDER_OBJECTS");
        /// <summary>
        /// SKPASTOP_GROUP_DISABLED takes arg0, while the two NOT_TYPICAL_AREA keys below do not. In
        /// NOT_TYPICAL_AREA2 the 2 is part of the literal, not an argument.
        /// </summary>
        public static string SKPASTOP_GROUP_DISABLED(object arg0) => Sketch.Data.Res.RC.GetStr("SKPASTOP_GROUP_DISABLED", arg0);
        public static string SKPASTOP_NOT_TYPICAL_AREA => Sketch.Data.Res.RC.GetStr("SKPASTOP_NOT_TYPICAL_AREA");
        public static string SKPASTOP_NOT_TYPICAL_AREA2 => Sketch.Data.Res.RC.GetStr("SKPASTOP_NOT_TYPICAL_AREA2");
        public static string SKPHOTPV_DIGITAL_IMAGE => Sketch.Data.Res.RC.GetStr("SKPHOTPV_DIGITAL_IMAGE");
        public static string SKPHOTPV_DIGITAL_IMAGES => Sketch.Data.Res.RC.GetStr("SKPHOTPV_DIGITAL_IMAGES");
        /// <summary>
        /// The SKPROP_ keys are distinct from the SKPROPDEF_ keys that follow. A shared prefix
        /// means nothing to the code, because each literal is passed whole.
        /// </summary>
        public static string SKPROP_FULL => Sketch.Data.Res.RC.GetStr("SKPROP_FULL");
        public static string SKPROP_MISSING_ABOVE_STAIRS => Sketch.Data.Res.RC.GetStr("SKPROP_MISSING_ABOVE_STAIRS");
        public static string SKPROP_PARTIAL_MISSING_ABOVE_STAIRS => Sketch.Data.Res.RC.GetStr("SKPROP_PARTIAL_MISSING_ABOVE_STAIRS");
        /// <summary>
        /// YESNO_NO and YESNO_YES are two properties rather than one method taking a bool. Turning
        /// a flag into text means choosing between them: flag ? RS.SKPROP_YESNO_YES :
        /// RS.SKPROP_YESNO_NO gives YESNO_YES's result when flag is true.
        /// </summary>
        public static string SKPROP_YESNO_NO => Sketch.Data.Res.RC.GetStr("SKPROP_YESNO_NO");
        public static string SKPROP_YESNO_YES => Sketch.Data.Res.RC.GetStr("SKPROP_YESNO_YES");
        /// <summary>
        /// The SKPROPDEF_ block runs to the end of the class. Within it, only
        /// SKPROPDEF_EAVE_HEIGHT_WITH_REFLABEL takes an argument, and every other member is a
        /// parameterless property.
        /// </summary>
        public static string SKPROPDEF_ALGORITHM => Sketch.Data.Res.RC.GetStr("SKPROPDEF_ALGORITHM");
        public static string SKPROPDEF_ALGORITHM_CALC_ONLY => Sketch.Data.Res.RC.GetStr("SKPROPDEF_ALGORITHM_CALC_ONLY");
        public static string SKPROPDEF_ALL_VARS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_ALL_VARS");
        public static string SKPROPDEF_ALL_VARS_BUTTON_TEXT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_ALL_VARS_BUTTON_TEXT");
        public static string SKPROPDEF_ANGLED_TREADS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_ANGLED_TREADS");
        public static string SKPROPDEF_ARC_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_ARC_HEIGHT");
        public static string SKPROPDEF_ARCED_WALL => Sketch.Data.Res.RC.GetStr("SKPROPDEF_ARCED_WALL");
        public static string SKPROPDEF_ATTACHED_TO => Sketch.Data.Res.RC.GetStr("SKPROPDEF_ATTACHED_TO");
        public static string SKPROPDEF_ATTIC_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_ATTIC_HEIGHT");
        public static string SKPROPDEF_ATTIC_WIDTH => Sketch.Data.Res.RC.GetStr("SKPROPDEF_ATTIC_WIDTH");
        public static string SKPROPDEF_BALUSTER_SPACING => Sketch.Data.Res.RC.GetStr("SKPROPDEF_BALUSTER_SPACING");
        public static string SKPROPDEF_BARREL_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_BARREL_HEIGHT");
        public static string SKPROPDEF_BASE_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_BASE_HEIGHT");
        /// <summary>
        /// BASE_HEIGHT_EXTERIOR_STR and BASE_HEIGHT_INTERIOR_STR carry the _STR suffix in both the
        /// member name and the literal. Dropping it from only one side would break the rule that
        /// the name equals the key.
        /// </summary>
        public static string SKPROPDEF_BASE_HEIGHT_EXTERIOR_STR => Sketch.Data.Res.RC.GetStr("SKPROPDEF_BASE_HEIGHT_EXTERIOR_STR");
        public static string SKPROPDEF_BASE_HEIGHT_INTERIOR_STR => Sketch.Data.Res.RC.GetStr("SKPROPDEF_BASE_HEIGHT_INTERIOR_STR");
        public static string SKPROPDEF_BEAM_BLOCK => Sketch.Data.Res.RC.GetStr("SKPROPDEF_BEAM_BLOCK");
        public static string SKPROPDEF_BEARING_WALL => Sketch.Data.Res.RC.GetStr("SKPROPDEF_BEARING_WALL");
        public static string SKPROPDEF_CALC_SURFACES_ABOVE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_CALC_SURFACES_ABOVE");
        public static string SKPROPDEF_CEILING_COLOR => Sketch.Data.Res.RC.GetStr("SKPROPDEF_CEILING_COLOR");
        public static string SKPROPDEF_CEILING_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_CEILING_HEIGHT");
        public static string SKPROPDEF_CEILING_TEXTURE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_CEILING_TEXTURE");
        public static string SKPROPDEF_CEILING_TYPE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_CEILING_TYPE");
        public static string SKPROPDEF_CMU_BLOCK_SIZE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_CMU_BLOCK_SIZE");
        public static string SKPROPDEF_CODE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_CODE");
        public static string SKPROPDEF_COLLAR_TIES => Sketch.Data.Res.RC.GetStr("SKPROPDEF_COLLAR_TIES");
        public static string SKPROPDEF_COLOR_OF_FLOOR => Sketch.Data.Res.RC.GetStr("SKPROPDEF_COLOR_OF_FLOOR");
        public static string SKPROPDEF_COMMON_RAFTERS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_COMMON_RAFTERS");
        public static string SKPROPDEF_CUSTOM_ROOF_BTN => Sketch.Data.Res.RC.GetStr("SKPROPDEF_CUSTOM_ROOF_BTN");
        public static string SKPROPDEF_CUSTOM_ROOF_CENTERS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_CUSTOM_ROOF_CENTERS");
        /// <summary>
        /// The SKPROPDEF_DECK_ members run through DECK_RAILING_CAP, 29 in all. DECK_RAIL_CAP and
        /// DECK_RAILING_CAP are different members with different literals, so callers must choose
        /// by exact name.
        /// </summary>
        public static string SKPROPDEF_DECK_BALUSTER => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_BALUSTER");
        public static string SKPROPDEF_DECK_BALUSTER_SPACING => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_BALUSTER_SPACING");
        public static string SKPROPDEF_DECK_BEAM => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_BEAM");
        public static string SKPROPDEF_DECK_BEAM_FRAMING => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_BEAM_FRAMING");
        public static string SKPROPDEF_DECK_BEAM_SPACING => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_BEAM_SPACING");
        public static string SKPROPDEF_DECK_FACING_BOARD => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_FACING_BOARD");
        public static string SKPROPDEF_DECK_FOOTING_DEPTH => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_FOOTING_DEPTH");
        public static string SKPROPDEF_DECK_FOOTING_DIAMETER => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_FOOTING_DIAMETER");
        public static string SKPROPDEF_DECK_FOOTING_POST_SPACING => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_FOOTING_POST_SPACING");
        public static string SKPROPDEF_DECK_HAND_RAIL => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_HAND_RAIL");
        public static string SKPROPDEF_DECK_HOLE_FRAMING => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_HOLE_FRAMING");
        public static string SKPROPDEF_DECK_JOISTS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_JOISTS");
        public static string SKPROPDEF_DECK_LEDGER_BOLT_SPACING => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_LEDGER_BOLT_SPACING");
        public static string SKPROPDEF_DECK_NUM_BEAM_MEMBERS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_NUM_BEAM_MEMBERS");
        public static string SKPROPDEF_DECK_PLANK_ANGLE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_PLANK_ANGLE");
        public static string SKPROPDEF_DECK_PLANK_SPACING_DIST => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_PLANK_SPACING_DIST");
        public static string SKPROPDEF_DECK_PLANKING => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_PLANKING");
        public static string SKPROPDEF_DECK_POST => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_POST");
        public static string SKPROPDEF_DECK_POST_DEPTH => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_POST_DEPTH");
        public static string SKPROPDEF_DECK_POST_FOOTING => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_POST_FOOTING");
        public static string SKPROPDEF_DECK_POST_TYPE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_POST_TYPE");
        public static string SKPROPDEF_DECK_RAIL => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_RAIL");
        public static string SKPROPDEF_DECK_RAIL_CAP => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_RAIL_CAP");
        public static string SKPROPDEF_DECK_RAIL_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_RAIL_HEIGHT");
        public static string SKPROPDEF_DECK_RAIL_ORIENTATION => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_RAIL_ORIENTATION");
        public static string SKPROPDEF_DECK_RAIL_POST_SPACING => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_RAIL_POST_SPACING");
        public static string SKPROPDEF_DECK_RAIL_SHOE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_RAIL_SHOE");
        public static string SKPROPDEF_DECK_RAIL_SHOE_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_RAIL_SHOE_HEIGHT");
        public static string SKPROPDEF_DECK_RAILING_CAP => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DECK_RAILING_CAP");
        /// <summary>
        /// DEDUCT_OPENING_IF_AREA_GREATER_THAN and DEDUCT_OPENING_IF_GREATER_THAN differ only by
        /// AREA_, yet they are distinct keys. The DOOR and WINDOW variants likewise each have their
        /// own plain and IF_AREA_GREATER_THAN members.
        /// </summary>
        public static string SKPROPDEF_DEDUCT_DOOR => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DEDUCT_DOOR");
        public static string SKPROPDEF_DEDUCT_DOOR_IF_AREA_GREATER_THAN => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DEDUCT_DOOR_IF_AREA_GREATER_THAN");
        public static string SKPROPDEF_DEDUCT_OPENING => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DEDUCT_OPENING");
        public static string SKPROPDEF_DEDUCT_OPENING_IF_AREA_GREATER_THAN => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DEDUCT_OPENING_IF_AREA_GREATER_THAN");
        public static string SKPROPDEF_DEDUCT_OPENING_IF_GREATER_THAN => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DEDUCT_OPENING_IF_GREATER_THAN");
        public static string SKPROPDEF_DEDUCT_WINDOW => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DEDUCT_WINDOW");
        public static string SKPROPDEF_DEDUCT_WINDOW_IF_AREA_GREATER_THAN => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DEDUCT_WINDOW_IF_AREA_GREATER_THAN");
        public static string SKPROPDEF_DESCRIPTION => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DESCRIPTION");
        public static string SKPROPDEF_DISPLAYLAYER => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DISPLAYLAYER");
        public static string SKPROPDEF_DIST_TO_ATTIC => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DIST_TO_ATTIC");
        public static string SKPROPDEF_DIST_TO_OPENING => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DIST_TO_OPENING");
        public static string SKPROPDEF_DIST_TO_PEAK => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DIST_TO_PEAK");
        public static string SKPROPDEF_DIST_TO_RECESS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DIST_TO_RECESS");
        public static string SKPROPDEF_DOOR_ANGLE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DOOR_ANGLE");
        public static string SKPROPDEF_DOOR_STYLE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DOOR_STYLE");
        public static string SKPROPDEF_DOOR_SWING => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DOOR_SWING");
        public static string SKPROPDEF_DOOR_TYPE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DOOR_TYPE");
        public static string SKPROPDEF_DOUBLE_DOOR => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DOUBLE_DOOR");
        public static string SKPROPDEF_DUTCH_GABLE_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_DUTCH_GABLE_HEIGHT");
        /// <summary>
        /// EAVE_HEIGHT, EAVE_HEIGHTS and EAVE_HEIGHT_ALL are three separate properties, and none of
        /// them is computed from another here.
        /// </summary>
        public static string SKPROPDEF_EAVE_ABOVE => Sketch.Data.Res.RC.GetStr("SKPROPDEF_EAVE_ABOVE");
        public static string SKPROPDEF_EAVE_BELOW => Sketch.Data.Res.RC.GetStr("SKPROPDEF_EAVE_BELOW");
        public static string SKPROPDEF_EAVE_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_EAVE_HEIGHT");
        public static string SKPROPDEF_EAVE_HEIGHT_ALL => Sketch.Data.Res.RC.GetStr("SKPROPDEF_EAVE_HEIGHT_ALL");
        /// <summary>
        /// EAVE_HEIGHT_WITH_REFLABEL(x) calls RC.GetStr("SKPROPDEF_EAVE_HEIGHT_WITH_REFLABEL", x).
        /// The plain EAVE_HEIGHT above is a different key, not this call without an argument.
        /// </summary>
        public static string SKPROPDEF_EAVE_HEIGHT_WITH_REFLABEL(object arg0) => Sketch.Data.Res.RC.GetStr("SKPROPDEF_EAVE_HEIGHT_WITH_REFLABEL", arg0);
        public static string SKPROPDEF_EAVE_HEIGHTS => Sketch.Data.Res.RC.GetStr("SKPROPDEF_EAVE_HEIGHTS");
        /// <summary>
        /// LEFT, LOWER, RIGHT and UPPER each have their own eave height key. There is no member
        /// that takes a side and picks one of them.
        /// </summary>
        public static string SKPROPDEF_EAVE_LEFT_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_EAVE_LEFT_HEIGHT");
        public static string SKPROPDEF_EAVE_LOWER_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_EAVE_LOWER_HEIGHT");
        public static string SKPROPDEF_EAVE_RIGHT_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_EAVE_RIGHT_HEIGHT");
        public static string SKPROPDEF_EAVE_UPPER_HEIGHT => Sketch.Data.Res.RC.GetStr("SKPROPDEF_EAVE_UPPER_HEIGHT");
        /// <summary>
        /// This is the last member of the class. A new key follows the same pattern: a property, or
        /// a method taking object arg0, whose body passes a literal identical to its name to
        /// RC.GetStr.
        /// </summary>
        public static string SKPROPDEF_END_BOARD_FRAMING => Sketch.Data.Res.RC.GetStr("SKPROPDEF_END_BOARD_FRAMING");
    }
}
