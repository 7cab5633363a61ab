/*
 * Exposes read-only static string properties on RS, each of which passes RC.GetStr a key spelled
 * exactly like the property's own name and returns what that call gives. Nothing is stored, so
 * every read of a property runs its expression body again and calls RC.GetStr again. The keys are
 * plain string literals, not derived from the member names. Renaming a property therefore leaves
 * the key it fetches unchanged, and editing a literal changes what is fetched without any compiler
 * error.
 */
using Core.Sys.NoRes;

namespace Shared.Res
{
	/// <summary>
	/// A static class that defines all client-related shared resource strings
	/// </summary>
	public static partial class RS
	{
		/// <summary>
		/// The [NotNull] marking is the same on every property here. The getter adds no null check
		/// or fallback of its own, so that promise rests entirely on what RC.GetStr returns for
		/// this key.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_CEILING_COLOR => RC.GetStr("SKPROPDEF_CEILING_COLOR");
		[NotNull]
		public static string SKPROPDEF_CEILING_HEIGHT => RC.GetStr("SKPROPDEF_CEILING_HEIGHT");
		[NotNull]
		public static string SKPROPDEF_CEILING_TEXTURE => RC.GetStr("SKPROPDEF_CEILING_TEXTURE");
		[NotNull]
		public static string SKPROPDEF_CEILING_TYPE => RC.GetStr("SKPROPDEF_CEILING_TYPE");
		[NotNull]
		public static string SKPROPDEF_CMU_BLOCK_SIZE => RC.GetStr("SKPROPDEF_CMU_BLOCK_SIZE");
		/// <summary>
		/// SKPROPDEF_CODE, SKPROPDEF_GROUP_CODE and SKPROPDEF_ID are separate keys. Each is fetched
		/// with its own literal, so one cannot stand in for another.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_CODE => RC.GetStr("SKPROPDEF_CODE");
		/// <summary>
		/// SKPROPDEF_COLLAR_TIES and SKPROPDEF_INCL_COLLAR_TIES further down are distinct keys.
		/// Swapping one property for the other changes which string is returned.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_COLLAR_TIES => RC.GetStr("SKPROPDEF_COLLAR_TIES");
		[NotNull]
		public static string SKPROPDEF_COLOR_OF_FLOOR => RC.GetStr("SKPROPDEF_COLOR_OF_FLOOR");
		[NotNull]
		public static string SKPROPDEF_COMMON_RAFTERS => RC.GetStr("SKPROPDEF_COMMON_RAFTERS");
		[NotNull]
		public static string SKPROPDEF_CUSTOM_ROOF_BTN => RC.GetStr("SKPROPDEF_CUSTOM_ROOF_BTN");
		[NotNull]
		public static string SKPROPDEF_CUSTOM_ROOF_CENTERS => RC.GetStr("SKPROPDEF_CUSTOM_ROOF_CENTERS");
		/// <summary>
		/// The key is the short literal "SKPROPDEF_D", kept exactly as written. As everywhere in
		/// this list, the property name and the key match one to one, so a text search for either
		/// finds the other.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_D => RC.GetStr("SKPROPDEF_D");
		[NotNull]
		public static string SKPROPDEF_DECK_BALUSTER => RC.GetStr("SKPROPDEF_DECK_BALUSTER");
		[NotNull]
		public static string SKPROPDEF_DECK_BALUSTER_SPACING => RC.GetStr("SKPROPDEF_DECK_BALUSTER_SPACING");
		[NotNull]
		public static string SKPROPDEF_DECK_BEAM => RC.GetStr("SKPROPDEF_DECK_BEAM");
		[NotNull]
		public static string SKPROPDEF_DECK_BEAM_FRAMING => RC.GetStr("SKPROPDEF_DECK_BEAM_FRAMING");
		[NotNull]
		public static string SKPROPDEF_DECK_BEAM_SPACING => RC.GetStr("SKPROPDEF_DECK_BEAM_SPACING");
		[NotNull]
		public static string SKPROPDEF_DECK_FACING_BOARD => RC.GetStr("SKPROPDEF_DECK_FACING_BOARD");
		[NotNull]
		public static string SKPROPDEF_DECK_FOOTING_DEPTH => RC.GetStr("SKPROPDEF_DECK_FOOTING_DEPTH");
		[NotNull]
		public static string SKPROPDEF_DECK_FOOTING_DIAMETER => RC.GetStr("SKPROPDEF_DECK_FOOTING_DIAMETER");
		[NotNull]
		public static string SKPROPDEF_DECK_FOOTING_POST_SPACING => RC.GetStr("SKPROPDEF_DECK_FOOTING_POST_SPACING");
		[NotNull]
		public static string SKPROPDEF_DECK_HAND_RAIL => RC.GetStr("SKPROPDEF_DECK_HAND_RAIL");
		[NotNull]
		public static string SKPROPDEF_DECK_HOLE_FRAMING => RC.GetStr("SKPROPDEF_DECK_HOLE_FRAMING");
		[NotNull]
		public static string SKPROPDEF_DECK_JOISTS => RC.GetStr("SKPROPDEF_DECK_JOISTS");
		[NotNull]
		public static string SKPROPDEF_DECK_LEDGER_BOLT_SPACING => RC.GetStr("SKPROPDEF_DECK_LEDGER_BOLT_SPACING");
		[NotNull]
		public static string SKPROPDEF_DECK_NUM_BEAM_MEMBERS => RC.GetStr("SKPROPDEF_DECK_NUM_BEAM_MEMBERS");
		[NotNull]
		public static string SKPROPDEF_DECK_NUM_FOOTING_POSTS => RC.GetStr("SKPROPDEF_DECK_NUM_FOOTING_POSTS");
		[NotNull]
		public static string SKPROPDEF_DECK_NUM_FOOTINGS => RC.GetStr("SKPROPDEF_DECK_NUM_FOOTINGS");
		[NotNull]
		public static string SKPROPDEF_DECK_PLANK_ANGLE => RC.GetStr("SKPROPDEF_DECK_PLANK_ANGLE");
		[NotNull]
		public static string SKPROPDEF_DECK_PLANK_SPACING_DIST => RC.GetStr("SKPROPDEF_DECK_PLANK_SPACING_DIST");
		[NotNull]
		public static string SKPROPDEF_DECK_PLANKING => RC.GetStr("SKPROPDEF_DECK_PLANKING");
		[NotNull]
		public static string SKPROPDEF_DECK_POST => RC.GetStr("SKPROPDEF_DECK_POST");
		[NotNull]
		public static string SKPROPDEF_DECK_POST_DEPTH => RC.GetStr("SKPROPDEF_DECK_POST_DEPTH");
		[NotNull]
		public static string SKPROPDEF_DECK_POST_FOOTING => RC.GetStr("SKPROPDEF_DECK_POST_FOOTING");
		[NotNull]
		public static string SKPROPDEF_DECK_POST_TYPE => RC.GetStr("SKPROPDEF_DECK_POST_TYPE");
		[NotNull]
		public static string SKPROPDEF_DECK_RAIL => RC.GetStr("SKPROPDEF_DECK_RAIL");
		/// <summary>
		/// SKPROPDEF_DECK_RAIL_CAP differs by one word from SKPROPDEF_DECK_RAILING_CAP below. They
		/// are two separate lookups, so a caller must pick the one whose key it actually needs; the
		/// two results need not be equal.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_DECK_RAIL_CAP => RC.GetStr("SKPROPDEF_DECK_RAIL_CAP");
		[NotNull]
		public static string SKPROPDEF_DECK_RAIL_HEIGHT => RC.GetStr("SKPROPDEF_DECK_RAIL_HEIGHT");
		[NotNull]
		public static string SKPROPDEF_DECK_RAIL_ORIENTATION => RC.GetStr("SKPROPDEF_DECK_RAIL_ORIENTATION");
		[NotNull]
		public static string SKPROPDEF_DECK_RAIL_POST_SPACING => RC.GetStr("SKPROPDEF_DECK_RAIL_POST_SPACING");
		[NotNull]
		public static string SKPROPDEF_DECK_RAIL_SHOE => RC.GetStr("SKPROPDEF_DECK_RAIL_SHOE");
		[NotNull]
		public static string SKPROPDEF_DECK_RAIL_SHOE_HEIGHT => RC.GetStr("SKPROPDEF_DECK_RAIL_SHOE_HEIGHT");
		/// <summary>
		/// This is the second of the two near-identical rail cap keys. Its literal reads RAILING
		/// where the earlier one reads RAIL, and the getter fetches only this exact spelling.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_DECK_RAILING_CAP => RC.GetStr("SKPROPDEF_DECK_RAILING_CAP");
		[NotNull]
		public static string SKPROPDEF_DECK_USE_FOOTING_COUNT => RC.GetStr("SKPROPDEF_DECK_USE_FOOTING_COUNT");
		[NotNull]
		public static string SKPROPDEF_DEDUCT_DOOR => RC.GetStr("SKPROPDEF_DEDUCT_DOOR");
		/// <summary>
		/// The door, opening and window deductions each come in a plain form and an
		/// IF_AREA_GREATER_THAN form. Every one of these is a separate literal passed straight to
		/// RC.GetStr.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_DEDUCT_DOOR_IF_AREA_GREATER_THAN => RC.GetStr("SKPROPDEF_DEDUCT_DOOR_IF_AREA_GREATER_THAN");
		[NotNull]
		public static string SKPROPDEF_DEDUCT_OPENING => RC.GetStr("SKPROPDEF_DEDUCT_OPENING");
		[NotNull]
		public static string SKPROPDEF_DEDUCT_OPENING_IF_AREA_GREATER_THAN => RC.GetStr("SKPROPDEF_DEDUCT_OPENING_IF_AREA_GREATER_THAN");
		/// <summary>
		/// This key has no AREA in it, unlike SKPROPDEF_DEDUCT_OPENING_IF_AREA_GREATER_THAN just
		/// above. The two are fetched independently, so changing one literal leaves the other
		/// untouched.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_DEDUCT_OPENING_IF_GREATER_THAN => RC.GetStr("SKPROPDEF_DEDUCT_OPENING_IF_GREATER_THAN");
		[NotNull]
		public static string SKPROPDEF_DEDUCT_WINDOW => RC.GetStr("SKPROPDEF_DEDUCT_WINDOW");
		[NotNull]
		public static string SKPROPDEF_DEDUCT_WINDOW_IF_AREA_GREATER_THAN => RC.GetStr("SKPROPDEF_DEDUCT_WINDOW_IF_AREA_GREATER_THAN");
		[NotNull]
		public static string SKPROPDEF_DESCRIPTION => RC.GetStr("SKPROPDEF_DESCRIPTION");
		[NotNull]
		public static string SKPROPDEF_DISPLAYLAYER => RC.GetStr("SKPROPDEF_DISPLAYLAYER");
		[NotNull]
		public static string SKPROPDEF_DIST_TO_OPENING => RC.GetStr("SKPROPDEF_DIST_TO_OPENING");
		[NotNull]
		public static string SKPROPDEF_DIST_TO_PEAK => RC.GetStr("SKPROPDEF_DIST_TO_PEAK");
		[NotNull]
		public static string SKPROPDEF_DIST_TO_RECESS => RC.GetStr("SKPROPDEF_DIST_TO_RECESS");
		[NotNull]
		public static string SKPROPDEF_DOOR_ANGLE => RC.GetStr("SKPROPDEF_DOOR_ANGLE");
		[NotNull]
		public static string SKPROPDEF_DOOR_STYLE => RC.GetStr("SKPROPDEF_DOOR_STYLE");
		[NotNull]
		public static string SKPROPDEF_DOOR_SWING => RC.GetStr("SKPROPDEF_DOOR_SWING");
		[NotNull]
		public static string SKPROPDEF_DOOR_TYPE => RC.GetStr("SKPROPDEF_DOOR_TYPE");
		[NotNull]
		public static string SKPROPDEF_DOUBLE_DOOR => RC.GetStr("SKPROPDEF_DOUBLE_DOOR");
		[NotNull]
		public static string SKPROPDEF_DUTCH_GABLE_HEIGHT => RC.GetStr("SKPROPDEF_DUTCH_GABLE_HEIGHT");
		[NotNull]
		public static string SKPROPDEF_EAVE_ABOVE => RC.GetStr("SKPROPDEF_EAVE_ABOVE");
		[NotNull]
		public static string SKPROPDEF_EAVE_BELOW => RC.GetStr("SKPROPDEF_EAVE_BELOW");
		/// <summary>
		/// SKPROPDEF_EAVE_HEIGHT, SKPROPDEF_EAVE_HEIGHT_ALL, SKPROPDEF_EAVE_HEIGHT_HIPC,
		/// SKPROPDEF_EAVE_HEIGHT_HIPD and SKPROPDEF_EAVE_HEIGHTS are five distinct keys. A trailing
		/// S or suffix selects a different lookup, not a variant of the same string.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_EAVE_HEIGHT => RC.GetStr("SKPROPDEF_EAVE_HEIGHT");
		[NotNull]
		public static string SKPROPDEF_EAVE_HEIGHT_ALL => RC.GetStr("SKPROPDEF_EAVE_HEIGHT_ALL");
		[NotNull]
		public static string SKPROPDEF_EAVE_HEIGHT_HIPC => RC.GetStr("SKPROPDEF_EAVE_HEIGHT_HIPC");
		[NotNull]
		public static string SKPROPDEF_EAVE_HEIGHT_HIPD => RC.GetStr("SKPROPDEF_EAVE_HEIGHT_HIPD");
		/// <summary>
		/// The plural key SKPROPDEF_EAVE_HEIGHTS is a separate literal from SKPROPDEF_EAVE_HEIGHT.
		/// Dropping the S in the literal would make this property fetch the same key as that one.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_EAVE_HEIGHTS => RC.GetStr("SKPROPDEF_EAVE_HEIGHTS");
		[NotNull]
		public static string SKPROPDEF_EAVE_LEFT_HEIGHT => RC.GetStr("SKPROPDEF_EAVE_LEFT_HEIGHT");
		[NotNull]
		public static string SKPROPDEF_EAVE_LOWER_HEIGHT => RC.GetStr("SKPROPDEF_EAVE_LOWER_HEIGHT");
		[NotNull]
		public static string SKPROPDEF_EAVE_RIGHT_HEIGHT => RC.GetStr("SKPROPDEF_EAVE_RIGHT_HEIGHT");
		[NotNull]
		public static string SKPROPDEF_EAVE_UPPER_HEIGHT => RC.GetStr("SKPROPDEF_EAVE_UPPER_HEIGHT");
		[NotNull]
		public static string SKPROPDEF_END_BOARD_FRAMING => RC.GetStr("SKPROPDEF_END_BOARD_FRAMING");
		[NotNull]
		public static string SKPROPDEF_EXTEND_EXT_SURF_DOWN => RC.GetStr("SKPROPDEF_EXTEND_EXT_SURF_DOWN");
		[NotNull]
		public static string SKPROPDEF_EXTEND_EXT_SURF_DOWN_LENGTH => RC.GetStr("SKPROPDEF_EXTEND_EXT_SURF_DOWN_LENGTH");
		[NotNull]
		public static string SKPROPDEF_EXTEND_EXT_UP => RC.GetStr("SKPROPDEF_EXTEND_EXT_UP");
		[NotNull]
		public static string SKPROPDEF_EXTEND_INT_UP => RC.GetStr("SKPROPDEF_EXTEND_INT_UP");
		/// <summary>
		/// SKPROPDEF_EXTEND_ROOF_WALLS and its _AUTO and _MANUAL forms below are three separate
		/// lookups. Nothing here ties them together beyond the shared prefix in their literals.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_EXTEND_ROOF_WALLS => RC.GetStr("SKPROPDEF_EXTEND_ROOF_WALLS");
		[NotNull]
		public static string SKPROPDEF_EXTEND_ROOF_WALLS_AUTO => RC.GetStr("SKPROPDEF_EXTEND_ROOF_WALLS_AUTO");
		[NotNull]
		public static string SKPROPDEF_EXTEND_ROOF_WALLS_MANUAL => RC.GetStr("SKPROPDEF_EXTEND_ROOF_WALLS_MANUAL");
		[NotNull]
		public static string SKPROPDEF_EXTERIOR => RC.GetStr("SKPROPDEF_EXTERIOR");
		[NotNull]
		public static string SKPROPDEF_FACE_COUNT => RC.GetStr("SKPROPDEF_FACE_COUNT");
		[NotNull]
		public static string SKPROPDEF_FENCE_CONSTR => RC.GetStr("SKPROPDEF_FENCE_CONSTR");
		[NotNull]
		public static string SKPROPDEF_FENCE_HEIGHT => RC.GetStr("SKPROPDEF_FENCE_HEIGHT");
		[NotNull]
		public static string SKPROPDEF_FENCE_MATERIAL => RC.GetStr("SKPROPDEF_FENCE_MATERIAL");
		[NotNull]
		public static string SKPROPDEF_FENCE_NUM_RAILS => RC.GetStr("SKPROPDEF_FENCE_NUM_RAILS");
		[NotNull]
		public static string SKPROPDEF_FENCE_POST => RC.GetStr("SKPROPDEF_FENCE_POST");
		[NotNull]
		public static string SKPROPDEF_FENCE_POST_FOOTING => RC.GetStr("SKPROPDEF_FENCE_POST_FOOTING");
		[NotNull]
		public static string SKPROPDEF_FENCE_POST_SPACING => RC.GetStr("SKPROPDEF_FENCE_POST_SPACING");
		[NotNull]
		public static string SKPROPDEF_FENCE_RAIL => RC.GetStr("SKPROPDEF_FENCE_RAIL");
		[NotNull]
		public static string SKPROPDEF_FENCE_SLAT => RC.GetStr("SKPROPDEF_FENCE_SLAT");
		[NotNull]
		public static string SKPROPDEF_FITTINGS => RC.GetStr("SKPROPDEF_FITTINGS");
		[NotNull]
		public static string SKPROPDEF_FLOOR_BEAMS => RC.GetStr("SKPROPDEF_FLOOR_BEAMS");
		[NotNull]
		public static string SKPROPDEF_FLOOR_DO_BEAMS => RC.GetStr("SKPROPDEF_FLOOR_DO_BEAMS");
		[NotNull]
		public static string SKPROPDEF_FLOOR_HEIGHT => RC.GetStr("SKPROPDEF_FLOOR_HEIGHT");
		[NotNull]
		public static string SKPROPDEF_FLOOR_JOIST_CENTERS => RC.GetStr("SKPROPDEF_FLOOR_JOIST_CENTERS");
		[NotNull]
		public static string SKPROPDEF_FLOOR_JOISTS => RC.GetStr("SKPROPDEF_FLOOR_JOISTS");
		/// <summary>
		/// SKPROPDEF_FLOOR_MINIMUM_FILL_CUT and SKPROPDEF_FLOOR_MINIMUM_FILL_CUT_WIDTH are two
		/// keys. The longer one is not built from the shorter one; each is spelled out in full.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_FLOOR_MINIMUM_FILL_CUT => RC.GetStr("SKPROPDEF_FLOOR_MINIMUM_FILL_CUT");
		[NotNull]
		public static string SKPROPDEF_FLOOR_MINIMUM_FILL_CUT_WIDTH => RC.GetStr("SKPROPDEF_FLOOR_MINIMUM_FILL_CUT_WIDTH");
		[NotNull]
		public static string SKPROPDEF_FLOOR_ROOM_OVERCUT => RC.GetStr("SKPROPDEF_FLOOR_ROOM_OVERCUT");
		[NotNull]
		public static string SKPROPDEF_FLOOR_SCREED => RC.GetStr("SKPROPDEF_FLOOR_SCREED");
		[NotNull]
		public static string SKPROPDEF_FLOOR_SEAM_OVERCUT => RC.GetStr("SKPROPDEF_FLOOR_SEAM_OVERCUT");
		[NotNull]
		public static string SKPROPDEF_FLOOR_SHEATHING => RC.GetStr("SKPROPDEF_FLOOR_SHEATHING");
		[NotNull]
		public static string SKPROPDEF_FLOOR_TEXTURE => RC.GetStr("SKPROPDEF_FLOOR_TEXTURE");
		[NotNull]
		public static string SKPROPDEF_FLOORING_HOLE => RC.GetStr("SKPROPDEF_FLOORING_HOLE");
		[NotNull]
		public static string SKPROPDEF_FOOTING_HEIGHT => RC.GetStr("SKPROPDEF_FOOTING_HEIGHT");
		[NotNull]
		public static string SKPROPDEF_FOOTING_WIDTH => RC.GetStr("SKPROPDEF_FOOTING_WIDTH");
		[NotNull]
		public static string SKPROPDEF_FOUNDATION_SILL => RC.GetStr("SKPROPDEF_FOUNDATION_SILL");
		/// <summary>
		/// SKPROPDEF_FOUNDATION_SILL_STATE is a separate key from SKPROPDEF_FOUNDATION_SILL above.
		/// Each property returns only the string for its own literal.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_FOUNDATION_SILL_STATE => RC.GetStr("SKPROPDEF_FOUNDATION_SILL_STATE");
		[NotNull]
		public static string SKPROPDEF_GOES_TO_CEILING => RC.GetStr("SKPROPDEF_GOES_TO_CEILING");
		[NotNull]
		public static string SKPROPDEF_GROUP => RC.GetStr("SKPROPDEF_GROUP");
		[NotNull]
		public static string SKPROPDEF_GROUP_BY => RC.GetStr("SKPROPDEF_GROUP_BY");
		[NotNull]
		public static string SKPROPDEF_GROUP_CODE => RC.GetStr("SKPROPDEF_GROUP_CODE");
		[NotNull]
		public static string SKPROPDEF_GROUP_LAY_DIRECTION => RC.GetStr("SKPROPDEF_GROUP_LAY_DIRECTION");
		[NotNull]
		public static string SKPROPDEF_HALF_HIP => RC.GetStr("SKPROPDEF_HALF_HIP");
		[NotNull]
		public static string SKPROPDEF_HANDRAIL_HEIGHT => RC.GetStr("SKPROPDEF_HANDRAIL_HEIGHT");
		[NotNull]
		public static string SKPROPDEF_HAS_BALUSTRADE => RC.GetStr("SKPROPDEF_HAS_BALUSTRADE");
		[NotNull]
		public static string SKPROPDEF_HAS_HANDRAIL => RC.GetStr("SKPROPDEF_HAS_HANDRAIL");
		[NotNull]
		public static string SKPROPDEF_HAS_ROOF_FACE => RC.GetStr("SKPROPDEF_HAS_ROOF_FACE");
		[NotNull]
		public static string SKPROPDEF_HEIGHT_BASE => RC.GetStr("SKPROPDEF_HEIGHT_BASE");
		[NotNull]
		public static string SKPROPDEF_HEIGHT_TOP => RC.GetStr("SKPROPDEF_HEIGHT_TOP");
		[NotNull]
		public static string SKPROPDEF_HIP_ENDS => RC.GetStr("SKPROPDEF_HIP_ENDS");
		[NotNull]
		public static string SKPROPDEF_HIP_LENGTH => RC.GetStr("SKPROPDEF_HIP_LENGTH");
		[NotNull]
		public static string SKPROPDEF_HIP_WIDTH => RC.GetStr("SKPROPDEF_HIP_WIDTH");
		/// <summary>
		/// The trailing _12 is part of the key literal and must stay exactly as written. The C and
		/// D hip end keys are fetched separately.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_HIPEND_C_SLOPE_RISE_12 => RC.GetStr("SKPROPDEF_HIPEND_C_SLOPE_RISE_12");
		[NotNull]
		public static string SKPROPDEF_HIPEND_D_SLOPE_RISE_12 => RC.GetStr("SKPROPDEF_HIPEND_D_SLOPE_RISE_12");
		[NotNull]
		public static string SKPROPDEF_HIPVALLEY_RAFTERS => RC.GetStr("SKPROPDEF_HIPVALLEY_RAFTERS");
		/// <summary>
		/// SKPROPDEF_HIPVALLEY_RAFTERS_COUNT is its own key, not a count computed from
		/// SKPROPDEF_HIPVALLEY_RAFTERS. This getter, like the rest, only forwards the literal to
		/// RC.GetStr.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_HIPVALLEY_RAFTERS_COUNT => RC.GetStr("SKPROPDEF_HIPVALLEY_RAFTERS_COUNT");
		[NotNull]
		public static string SKPROPDEF_HOLE => RC.GetStr("SKPROPDEF_HOLE");
		[NotNull]
		public static string SKPROPDEF_ID => RC.GetStr("SKPROPDEF_ID");
		[NotNull]
		public static string SKPROPDEF_IGNORE_ROOF_WALL => RC.GetStr("SKPROPDEF_IGNORE_ROOF_WALL");
		[NotNull]
		public static string SKPROPDEF_INCL_COLLAR_TIES => RC.GetStr("SKPROPDEF_INCL_COLLAR_TIES");
		/// <summary>
		/// The SKPROPDEF_INCL_ keys from here on each use a separate literal with INCL_ at its
		/// start. They follow the same read-every-time pattern as the properties above.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_INCL_DECK_CONSTR => RC.GetStr("SKPROPDEF_INCL_DECK_CONSTR");
		[NotNull]
		public static string SKPROPDEF_INCL_DECK_FOOTING => RC.GetStr("SKPROPDEF_INCL_DECK_FOOTING");
		[NotNull]
		public static string SKPROPDEF_INCL_FLOOR_CONSTR => RC.GetStr("SKPROPDEF_INCL_FLOOR_CONSTR");
		[NotNull]
		public static string SKPROPDEF_INCL_FOOTING_CONSTR => RC.GetStr("SKPROPDEF_INCL_FOOTING_CONSTR");
		/// <summary>
		/// SKPROPDEF_INCL_RAIL_CONSTR works like every other property here: each read calls
		/// RC.GetStr with this literal again. A caller that needs the same string several times can
		/// keep the value returned by one read.
		/// </summary>
		[NotNull]
		public static string SKPROPDEF_INCL_RAIL_CONSTR => RC.GetStr("SKPROPDEF_INCL_RAIL_CONSTR");

	}
}
