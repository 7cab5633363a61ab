/*
 * Exposes string keys as static, getter-only properties on the partial class RS. Each getter makes
 * one call to RC.GetStr, passes a literal equal to the property's own name, and returns that
 * call's result unchanged. The class here holds no fields, cache or shared state, so every read
 * calls RC.GetStr again, and the properties can be read in any order with no setup done in this
 * code.
 */
using Core.Sys.NoRes;

namespace Shared.Res {
    public partial class RS {
	    /// <summary>
	    /// [NotNull] on each getter is a declared contract for callers and analysis tools. The
	    /// getter body does no null check and has no fallback, so the promise holds only as far as
	    /// RC.GetStr's result is non-null.
	    /// </summary>
	    [NotNull]
		public static string SKPROPDEF_COLOR_OF_FLOOR { get { return RC.GetStr("SKPROPDEF_COLOR_OF_FLOOR"); } }
		/// <summary>
		/// Each key is a hard-coded string literal, not one derived from the member name. Renaming
		/// a property therefore leaves the key it passes unchanged. In every getter here the
		/// literal and the property name match character for character.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_COMMON_RAFTERS { get { return RC.GetStr("SKPROPDEF_COMMON_RAFTERS"); } }
		[NotNull]
		public static string SKPROPDEF_CUSTOM_ROOF_BTN { get { return RC.GetStr("SKPROPDEF_CUSTOM_ROOF_BTN"); } }
		[NotNull]
		public static string SKPROPDEF_CUSTOM_ROOF_CENTERS { get { return RC.GetStr("SKPROPDEF_CUSTOM_ROOF_CENTERS"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_BALUSTER { get { return RC.GetStr("SKPROPDEF_DECK_BALUSTER"); } }
		/// <summary>
		/// A name that extends another, such as SKPROPDEF_DECK_BALUSTER_SPACING after
		/// SKPROPDEF_DECK_BALUSTER, is a separate key with its own lookup. Nothing here links the
		/// two or builds one from the other.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_DECK_BALUSTER_SPACING { get { return RC.GetStr("SKPROPDEF_DECK_BALUSTER_SPACING"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_BEAM { get { return RC.GetStr("SKPROPDEF_DECK_BEAM"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_BEAM_FRAMING { get { return RC.GetStr("SKPROPDEF_DECK_BEAM_FRAMING"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_BEAM_SPACING { get { return RC.GetStr("SKPROPDEF_DECK_BEAM_SPACING"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_FACING_BOARD { get { return RC.GetStr("SKPROPDEF_DECK_FACING_BOARD"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_FOOTING_DEPTH { get { return RC.GetStr("SKPROPDEF_DECK_FOOTING_DEPTH"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_FOOTING_DIAMETER { get { return RC.GetStr("SKPROPDEF_DECK_FOOTING_DIAMETER"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_FOOTING_POST_SPACING { get { return RC.GetStr("SKPROPDEF_DECK_FOOTING_POST_SPACING"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_HAND_RAIL { get { return RC.GetStr("SKPROPDEF_DECK_HAND_RAIL"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_HOLE_FRAMING { get { return RC.GetStr("SKPROPDEF_DECK_HOLE_FRAMING"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_JOISTS { get { return RC.GetStr("SKPROPDEF_DECK_JOISTS"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_LEDGER_BOLT_SPACING { get { return RC.GetStr("SKPROPDEF_DECK_LEDGER_BOLT_SPACING"); } }
		/// <summary>
		/// SKPROPDEF_DECK_NUM_BEAM_MEMBERS and the other NUM and COUNT keys still return a string
		/// from RC.GetStr, not a number. Any parsing of that result happens outside these getters.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_DECK_NUM_BEAM_MEMBERS { get { return RC.GetStr("SKPROPDEF_DECK_NUM_BEAM_MEMBERS"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_NUM_FOOTING_POSTS { get { return RC.GetStr("SKPROPDEF_DECK_NUM_FOOTING_POSTS"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_NUM_FOOTINGS { get { return RC.GetStr("SKPROPDEF_DECK_NUM_FOOTINGS"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_PLANK_ANGLE { get { return RC.GetStr("SKPROPDEF_DECK_PLANK_ANGLE"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_PLANK_SPACING_DIST { get { return RC.GetStr("SKPROPDEF_DECK_PLANK_SPACING_DIST"); } }
		/// <summary>
		/// Each property has only a get accessor and no setter, so callers cannot assign it. Any
		/// change to the text it returns can only come from what RC.GetStr returns for that key.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_DECK_PLANKING { get { return RC.GetStr("SKPROPDEF_DECK_PLANKING"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_POST { get { return RC.GetStr("SKPROPDEF_DECK_POST"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_POST_DEPTH { get { return RC.GetStr("SKPROPDEF_DECK_POST_DEPTH"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_POST_FOOTING { get { return RC.GetStr("SKPROPDEF_DECK_POST_FOOTING"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_POST_TYPE { get { return RC.GetStr("SKPROPDEF_DECK_POST_TYPE"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_RAIL_CAP { get { return RC.GetStr("SKPROPDEF_DECK_RAIL_CAP"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_RAIL_HEIGHT { get { return RC.GetStr("SKPROPDEF_DECK_RAIL_HEIGHT"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_RAIL_ORIENTATION { get { return RC.GetStr("SKPROPDEF_DECK_RAIL_ORIENTATION"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_RAIL_POST_SPACING { get { return RC.GetStr("SKPROPDEF_DECK_RAIL_POST_SPACING"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_RAIL_SHOE { get { return RC.GetStr("SKPROPDEF_DECK_RAIL_SHOE"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_RAIL_SHOE_HEIGHT { get { return RC.GetStr("SKPROPDEF_DECK_RAIL_SHOE_HEIGHT"); } }
		[NotNull]
		public static string SKPROPDEF_DECK_USE_FOOTING_COUNT { get { return RC.GetStr("SKPROPDEF_DECK_USE_FOOTING_COUNT"); } }
		[NotNull]
		public static string SKPROPDEF_DEDUCT_OPENING { get { return RC.GetStr("SKPROPDEF_DEDUCT_OPENING"); } }
		[NotNull]
		public static string SKPROPDEF_DEDUCT_OPENING_IF_AREA_GREATER_THAN { get { return RC.GetStr("SKPROPDEF_DEDUCT_OPENING_IF_AREA_GREATER_THAN"); } }
		[NotNull]
		public static string SKPROPDEF_DISPLAYLAYER { get { return RC.GetStr("SKPROPDEF_DISPLAYLAYER"); } }
		[NotNull]
		public static string SKPROPDEF_DIST_TO_OPENING { get { return RC.GetStr("SKPROPDEF_DIST_TO_OPENING"); } }
		[NotNull]
		public static string SKPROPDEF_DIST_TO_PEAK { get { return RC.GetStr("SKPROPDEF_DIST_TO_PEAK"); } }
		[NotNull]
		public static string SKPROPDEF_DIST_TO_RECESS { get { return RC.GetStr("SKPROPDEF_DIST_TO_RECESS"); } }
		/// <summary>
		/// For example, reading RS.SKPROPDEF_DOOR_ANGLE evaluates RC.GetStr("SKPROPDEF_DOOR_ANGLE")
		/// at that moment and hands the return value straight to the caller. A second read makes a
		/// second call, so the two reads agree only if RC.GetStr returns the same value for the
		/// same key both times.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_DOOR_ANGLE { get { return RC.GetStr("SKPROPDEF_DOOR_ANGLE"); } }
		[NotNull]
		public static string SKPROPDEF_DOOR_STYLE { get { return RC.GetStr("SKPROPDEF_DOOR_STYLE"); } }
		[NotNull]
		public static string SKPROPDEF_DOOR_SWING { get { return RC.GetStr("SKPROPDEF_DOOR_SWING"); } }
		[NotNull]
		public static string SKPROPDEF_DOOR_TYPE { get { return RC.GetStr("SKPROPDEF_DOOR_TYPE"); } }
		[NotNull]
		public static string SKPROPDEF_DOUBLE_DOOR { get { return RC.GetStr("SKPROPDEF_DOUBLE_DOOR"); } }
		[NotNull]
		public static string SKPROPDEF_DUTCH_GABLE_HEIGHT { get { return RC.GetStr("SKPROPDEF_DUTCH_GABLE_HEIGHT"); } }
		[NotNull]
		public static string SKPROPDEF_EAVE_ABOVE { get { return RC.GetStr("SKPROPDEF_EAVE_ABOVE"); } }
		[NotNull]
		public static string SKPROPDEF_EAVE_BELOW { get { return RC.GetStr("SKPROPDEF_EAVE_BELOW"); } }
		[NotNull]
		public static string SKPROPDEF_EAVE_HEIGHT { get { return RC.GetStr("SKPROPDEF_EAVE_HEIGHT"); } }
		/// <summary>
		/// SKPROPDEF_EAVE_HEIGHT_ALL, SKPROPDEF_EAVE_HEIGHT_HIPC and SKPROPDEF_EAVE_HEIGHT_HIPD are
		/// distinct keys from SKPROPDEF_EAVE_HEIGHT. Each getter passes only its own complete
		/// literal, and no suffix is appended at run time.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_EAVE_HEIGHT_ALL { get { return RC.GetStr("SKPROPDEF_EAVE_HEIGHT_ALL"); } }
		[NotNull]
		public static string SKPROPDEF_EAVE_HEIGHT_HIPC { get { return RC.GetStr("SKPROPDEF_EAVE_HEIGHT_HIPC"); } }
		[NotNull]
		public static string SKPROPDEF_EAVE_HEIGHT_HIPD { get { return RC.GetStr("SKPROPDEF_EAVE_HEIGHT_HIPD"); } }
		[NotNull]
		public static string SKPROPDEF_EAVE_LEFT_HEIGHT { get { return RC.GetStr("SKPROPDEF_EAVE_LEFT_HEIGHT"); } }
		[NotNull]
		public static string SKPROPDEF_EAVE_RIGHT_HEIGHT { get { return RC.GetStr("SKPROPDEF_EAVE_RIGHT_HEIGHT"); } }
		[NotNull]
		public static string SKPROPDEF_END_BOARD_FRAMING { get { return RC.GetStr("SKPROPDEF_END_BOARD_FRAMING"); } }
		[NotNull]
		public static string SKPROPDEF_EXTEND_EXT_SURF_DOWN { get { return RC.GetStr("SKPROPDEF_EXTEND_EXT_SURF_DOWN"); } }
		[NotNull]
		public static string SKPROPDEF_EXTEND_EXT_SURF_DOWN_LENGTH { get { return RC.GetStr("SKPROPDEF_EXTEND_EXT_SURF_DOWN_LENGTH"); } }
		[NotNull]
		public static string SKPROPDEF_EXTEND_EXT_UP { get { return RC.GetStr("SKPROPDEF_EXTEND_EXT_UP"); } }
		[NotNull]
		public static string SKPROPDEF_EXTEND_INT_UP { get { return RC.GetStr("SKPROPDEF_EXTEND_INT_UP"); } }
		[NotNull]
		public static string SKPROPDEF_EXTEND_ROOF_WALLS { get { return RC.GetStr("SKPROPDEF_EXTEND_ROOF_WALLS"); } }
		/// <summary>
		/// The AUTO and MANUAL variants of SKPROPDEF_EXTEND_ROOF_WALLS are independent properties.
		/// Reading one does not read or affect the other or the base key.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_EXTEND_ROOF_WALLS_AUTO { get { return RC.GetStr("SKPROPDEF_EXTEND_ROOF_WALLS_AUTO"); } }
		[NotNull]
		public static string SKPROPDEF_EXTEND_ROOF_WALLS_MANUAL { get { return RC.GetStr("SKPROPDEF_EXTEND_ROOF_WALLS_MANUAL"); } }
		[NotNull]
		public static string SKPROPDEF_EXTERIOR { get { return RC.GetStr("SKPROPDEF_EXTERIOR"); } }
		[NotNull]
		public static string SKPROPDEF_FENCE_CONSTR { get { return RC.GetStr("SKPROPDEF_FENCE_CONSTR"); } }
		[NotNull]
		public static string SKPROPDEF_FENCE_MATERIAL { get { return RC.GetStr("SKPROPDEF_FENCE_MATERIAL"); } }
		[NotNull]
		public static string SKPROPDEF_FLOOR_BEAMS { get { return RC.GetStr("SKPROPDEF_FLOOR_BEAMS"); } }
		[NotNull]
		public static string SKPROPDEF_FLOOR_DO_BEAMS { get { return RC.GetStr("SKPROPDEF_FLOOR_DO_BEAMS"); } }
		[NotNull]
		public static string SKPROPDEF_FLOOR_HEIGHT { get { return RC.GetStr("SKPROPDEF_FLOOR_HEIGHT"); } }
		[NotNull]
		public static string SKPROPDEF_FLOOR_JOIST_CENTERS { get { return RC.GetStr("SKPROPDEF_FLOOR_JOIST_CENTERS"); } }
		[NotNull]
		public static string SKPROPDEF_FLOOR_JOISTS { get { return RC.GetStr("SKPROPDEF_FLOOR_JOISTS"); } }
		[NotNull]
		public static string SKPROPDEF_FLOOR_MINIMUM_FILL_CUT { get { return RC.GetStr("SKPROPDEF_FLOOR_MINIMUM_FILL_CUT"); } }
		[NotNull]
		public static string SKPROPDEF_FLOOR_MINIMUM_FILL_CUT_WIDTH { get { return RC.GetStr("SKPROPDEF_FLOOR_MINIMUM_FILL_CUT_WIDTH"); } }
		[NotNull]
		public static string SKPROPDEF_FLOOR_ROOM_OVERCUT { get { return RC.GetStr("SKPROPDEF_FLOOR_ROOM_OVERCUT"); } }
		[NotNull]
		public static string SKPROPDEF_FLOOR_SCREED { get { return RC.GetStr("SKPROPDEF_FLOOR_SCREED"); } }
		[NotNull]
		public static string SKPROPDEF_FLOOR_SEAM_OVERCUT { get { return RC.GetStr("SKPROPDEF_FLOOR_SEAM_OVERCUT"); } }
		[NotNull]
		public static string SKPROPDEF_FLOOR_SHEATHING { get { return RC.GetStr("SKPROPDEF_FLOOR_SHEATHING"); } }
		[NotNull]
		public static string SKPROPDEF_FLOOR_TEXTURE { get { return RC.GetStr("SKPROPDEF_FLOOR_TEXTURE"); } }
		/// <summary>
		/// SKPROPDEF_FLOORING_HOLE comes after the SKPROPDEF_FLOOR_ keys. The order of members in
		/// the class has no effect on behavior, because callers reach each property by name.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_FLOORING_HOLE { get { return RC.GetStr("SKPROPDEF_FLOORING_HOLE"); } }
		[NotNull]
		public static string SKPROPDEF_FOOTING_HEIGHT { get { return RC.GetStr("SKPROPDEF_FOOTING_HEIGHT"); } }
		[NotNull]
		public static string SKPROPDEF_FOOTING_WIDTH { get { return RC.GetStr("SKPROPDEF_FOOTING_WIDTH"); } }
		[NotNull]
		public static string SKPROPDEF_FOUNDATION_SILL { get { return RC.GetStr("SKPROPDEF_FOUNDATION_SILL"); } }
		[NotNull]
		public static string SKPROPDEF_FOUNDATION_SILL_STATE { get { return RC.GetStr("SKPROPDEF_FOUNDATION_SILL_STATE"); } }
		[NotNull]
		public static string SKPROPDEF_GOES_TO_CEILING { get { return RC.GetStr("SKPROPDEF_GOES_TO_CEILING"); } }
		[NotNull]
		public static string SKPROPDEF_GROUP { get { return RC.GetStr("SKPROPDEF_GROUP"); } }
		[NotNull]
		public static string SKPROPDEF_GROUP_BY { get { return RC.GetStr("SKPROPDEF_GROUP_BY"); } }
		[NotNull]
		public static string SKPROPDEF_GROUP_CODE { get { return RC.GetStr("SKPROPDEF_GROUP_CODE"); } }
		[NotNull]
		public static string SKPROPDEF_GROUP_LAY_DIRECTION { get { return RC.GetStr("SKPROPDEF_GROUP_LAY_DIRECTION"); } }
		[NotNull]
		public static string SKPROPDEF_HALF_HIP { get { return RC.GetStr("SKPROPDEF_HALF_HIP"); } }
		[NotNull]
		public static string SKPROPDEF_HANDRAIL_HEIGHT { get { return RC.GetStr("SKPROPDEF_HANDRAIL_HEIGHT"); } }
		[NotNull]
		public static string SKPROPDEF_HAS_ROOF_FACE { get { return RC.GetStr("SKPROPDEF_HAS_ROOF_FACE"); } }
		[NotNull]
		public static string SKPROPDEF_HEIGHT_BASE { get { return RC.GetStr("SKPROPDEF_HEIGHT_BASE"); } }
		[NotNull]
		public static string SKPROPDEF_HEIGHT_TOP { get { return RC.GetStr("SKPROPDEF_HEIGHT_TOP"); } }
		[NotNull]
		public static string SKPROPDEF_HIP_ENDS { get { return RC.GetStr("SKPROPDEF_HIP_ENDS"); } }
		[NotNull]
		public static string SKPROPDEF_HIP_LENGTH { get { return RC.GetStr("SKPROPDEF_HIP_LENGTH"); } }
		[NotNull]
		public static string SKPROPDEF_HIP_WIDTH { get { return RC.GetStr("SKPROPDEF_HIP_WIDTH"); } }
		/// <summary>
		/// The trailing 12 in SKPROPDEF_HIPEND_C_SLOPE_RISE_12 is part of the key literal, not an
		/// argument. RC.GetStr receives only the single string, here and in the D variant below.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_HIPEND_C_SLOPE_RISE_12 { get { return RC.GetStr("SKPROPDEF_HIPEND_C_SLOPE_RISE_12"); } }
		[NotNull]
		public static string SKPROPDEF_HIPEND_D_SLOPE_RISE_12 { get { return RC.GetStr("SKPROPDEF_HIPEND_D_SLOPE_RISE_12"); } }
		[NotNull]
		public static string SKPROPDEF_HIPVALLEY_RAFTERS { get { return RC.GetStr("SKPROPDEF_HIPVALLEY_RAFTERS"); } }
		[NotNull]
		public static string SKPROPDEF_HIPVALLEY_RAFTERS_COUNT { get { return RC.GetStr("SKPROPDEF_HIPVALLEY_RAFTERS_COUNT"); } }
		[NotNull]
		public static string SKPROPDEF_HOLE { get { return RC.GetStr("SKPROPDEF_HOLE"); } }
		/// <summary>
		/// Like every other member, SKPROPDEF_ID returns a string obtained from RC.GetStr for the
		/// key "SKPROPDEF_ID". It does not return a numeric identifier, and it does not identify
		/// this class.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_ID { get { return RC.GetStr("SKPROPDEF_ID"); } }
		[NotNull]
		public static string SKPROPDEF_IGNORE_ROOF_WALL { get { return RC.GetStr("SKPROPDEF_IGNORE_ROOF_WALL"); } }
		[NotNull]
		public static string SKPROPDEF_INCL_COLLAR_TIES { get { return RC.GetStr("SKPROPDEF_INCL_COLLAR_TIES"); } }
		/// <summary>
		/// The SKPROPDEF_INCL_ properties are plain string getters like the rest. They return no
		/// boolean flags and read no state.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_INCL_DECK_CONSTR { get { return RC.GetStr("SKPROPDEF_INCL_DECK_CONSTR"); } }
		[NotNull]
		public static string SKPROPDEF_INCL_DECK_FOOTING { get { return RC.GetStr("SKPROPDEF_INCL_DECK_FOOTING"); } }
		[NotNull]
		public static string SKPROPDEF_INCL_FLOOR_CONSTR { get { return RC.GetStr("SKPROPDEF_INCL_FLOOR_CONSTR"); } }
		[NotNull]
		public static string SKPROPDEF_INCL_FOOTING_CONSTR { get { return RC.GetStr("SKPROPDEF_INCL_FOOTING_CONSTR"); } }
		[NotNull]
		public static string SKPROPDEF_INCL_ROOF_FRAMING { get { return RC.GetStr("SKPROPDEF_INCL_ROOF_FRAMING"); } }
		[NotNull]
		public static string SKPROPDEF_INCL_ROOF_WALL_PLATES { get { return RC.GetStr("SKPROPDEF_INCL_ROOF_WALL_PLATES"); } }
		[NotNull]
		public static string SKPROPDEF_INCL_STAIRCASE_FRAMING { get { return RC.GetStr("SKPROPDEF_INCL_STAIRCASE_FRAMING"); } }
		[NotNull]
		public static string SKPROPDEF_INCL_WALL_CONSTR { get { return RC.GetStr("SKPROPDEF_INCL_WALL_CONSTR"); } }
		[NotNull]
		public static string SKPROPDEF_INSULATION_BOARD { get { return RC.GetStr("SKPROPDEF_INSULATION_BOARD"); } }
		[NotNull]
		public static string SKPROPDEF_INTERIOR { get { return RC.GetStr("SKPROPDEF_INTERIOR"); } }
		[NotNull]
		public static string SKPROPDEF_IS_CONTAINMENT_BARRIER { get { return RC.GetStr("SKPROPDEF_IS_CONTAINMENT_BARRIER"); } }
		[NotNull]
		public static string SKPROPDEF_JBAR_SPACING { get { return RC.GetStr("SKPROPDEF_JBAR_SPACING"); } }
		[NotNull]
		public static string SKPROPDEF_JBAR_TYPE { get { return RC.GetStr("SKPROPDEF_JBAR_TYPE"); } }
		[NotNull]
		public static string SKPROPDEF_JOIST_HEIGHT { get { return RC.GetStr("SKPROPDEF_JOIST_HEIGHT"); } }
		[NotNull]
		public static string SKPROPDEF_LINE_TYPE { get { return RC.GetStr("SKPROPDEF_LINE_TYPE"); } }
		[NotNull]
		public static string SKPROPDEF_MAINGROUP { get { return RC.GetStr("SKPROPDEF_MAINGROUP"); } }
		[NotNull]
		public static string SKPROPDEF_MATERIAL_COLOR { get { return RC.GetStr("SKPROPDEF_MATERIAL_COLOR"); } }
		[NotNull]
		public static string SKPROPDEF_MATERIAL_TEXTURE { get { return RC.GetStr("SKPROPDEF_MATERIAL_TEXTURE"); } }
		[NotNull]
		public static string SKPROPDEF_MAX_FILL_PIECES { get { return RC.GetStr("SKPROPDEF_MAX_FILL_PIECES"); } }
		[NotNull]
		public static string SKPROPDEF_MEASURE { get { return RC.GetStr("SKPROPDEF_MEASURE"); } }
		[NotNull]
		public static string SKPROPDEF_MISSING_END_TO_END { get { return RC.GetStr("SKPROPDEF_MISSING_END_TO_END"); } }
		/// <summary>
		/// SKPROPDEF_NAME follows the same pattern. Its value comes from the key "SKPROPDEF_NAME"
		/// and is not the name of a property, the class or a caller.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_NAME { get { return RC.GetStr("SKPROPDEF_NAME"); } }
		[NotNull]
		public static string SKPROPDEF_NO_OF_RISERS { get { return RC.GetStr("SKPROPDEF_NO_OF_RISERS"); } }
		[NotNull]
		public static string SKPROPDEF_OBJECT_TYPE { get { return RC.GetStr("SKPROPDEF_OBJECT_TYPE"); } }
		[NotNull]
		public static string SKPROPDEF_OPENING_POS { get { return RC.GetStr("SKPROPDEF_OPENING_POS"); } }
		[NotNull]
		public static string SKPROPDEF_OPENING_TYPE { get { return RC.GetStr("SKPROPDEF_OPENING_TYPE"); } }
		[NotNull]
		public static string SKPROPDEF_OVERHANG_EAVE { get { return RC.GetStr("SKPROPDEF_OVERHANG_EAVE"); } }
		[NotNull]
		public static string SKPROPDEF_OVERHANG_OFFSET { get { return RC.GetStr("SKPROPDEF_OVERHANG_OFFSET"); } }
		[NotNull]
		public static string SKPROPDEF_OVERHANG_RAKE { get { return RC.GetStr("SKPROPDEF_OVERHANG_RAKE"); } }
		[NotNull]
		public static string SKPROPDEF_PARTIAL_MISSING_WALL_HEIGHT { get { return RC.GetStr("SKPROPDEF_PARTIAL_MISSING_WALL_HEIGHT"); } }
		/// <summary>
		/// SKPROPDEF_PEAK and SKPROPDEF_PEAK_HEIGHT, like SKPROPDEF_DIST_TO_PEAK above, are
		/// separate lookups. None of them reads the others' results.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_PEAK { get { return RC.GetStr("SKPROPDEF_PEAK"); } }
		[NotNull]
		public static string SKPROPDEF_PEAK_HEIGHT { get { return RC.GetStr("SKPROPDEF_PEAK_HEIGHT"); } }
		[NotNull]
		public static string SKPROPDEF_RADIUS { get { return RC.GetStr("SKPROPDEF_RADIUS"); } }
		[NotNull]
		public static string SKPROPDEF_RAFTER_LEFT_FACE { get { return RC.GetStr("SKPROPDEF_RAFTER_LEFT_FACE"); } }
		/// <summary>
		/// SKPROPDEF_RAFTER_LENGTH and SKPROPDEF_RAFTER_LENGTH_LOWER are two independent keys. The
		/// LOWER one passes its own full literal rather than extending the first.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_RAFTER_LENGTH { get { return RC.GetStr("SKPROPDEF_RAFTER_LENGTH"); } }
		/// <summary>
		/// A new key added to this class keeps the same shape: a [NotNull] static getter whose
		/// literal matches its property name and whose body is one RC.GetStr call.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_RAFTER_LENGTH_LOWER { get { return RC.GetStr("SKPROPDEF_RAFTER_LENGTH_LOWER"); } }
	}
}
