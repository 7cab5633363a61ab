/*
 * Gives the sketch code its display text through static members of RS. Each member passes a fixed
 * key from the nested RID class to RC.GetStr and returns the resulting string unchanged. Entries
 * that need no values are read-only properties. Entries that take values are methods whose object
 * parameters follow the key, in order, into the same call. RS holds no fields, so nothing is kept
 * between reads and every access calls RC.GetStr again. RID holds each key as a const string that
 * repeats the constant's own name, so member, constant and key text share one spelling.
 */
using Sketch.Common.Data;
// ReSharper disable once CheckNamespace
namespace Sketch.Data.Res {
    /// <summary>
    /// Being static, the class can't be instantiated, and every entry is reached as RS.NAME. Each
    /// member is an expression-bodied getter or method with no backing field, so it is evaluated on
    /// every access. A loop that reads RS.FLOOR a hundred times makes a hundred RC.GetStr calls
    /// unless the caller keeps the string in a local. Whether an entry is a property or a method
    /// depends only on whether it takes values. Turning a property into a method therefore changes
    /// the syntax at every call site, from RS.X to RS.X(...).
    /// </summary>
    public static class RS {
		/// <summary>
		/// A C# identifier can't start with a digit, hence the leading underscore. The RID
		/// constant's name and its value keep the underscore too, so the text handed to RC.GetStr
		/// is exactly _3D_GRID. Renaming the RID constant alone stops this line from compiling.
		/// Changing only the constant's value would keep the names matching but send a different
		/// key.
		/// </summary>
		public static string _3D_GRID => RC.GetStr(RID._3D_GRID);
		/// <summary>
		/// This is the plain pattern the file repeats. Reading RS.ACT evaluates RC.GetStr(RID.ACT),
		/// which after constant substitution is RC.GetStr("ACT"). The RID constant is used here
		/// instead of a literal, so a misspelt name fails to compile rather than quietly passing a
		/// key that differs by one letter.
		/// </summary>
		public static string ACT => RC.GetStr(RID.ACT);
		public static string ALL => RC.GetStr(RID.ALL);
		public static string ALL_FILES => RC.GetStr(RID.ALL_FILES);
		public static string AREA => RC.GetStr(RID.AREA);
		public static string AREA_IN_SY => RC.GetStr(RID.AREA_IN_SY);
		public static string AREA_LOWERCASE => RC.GetStr(RID.AREA_LOWERCASE);
		/// <summary>
		/// This is the first entry that takes values, so it is a method rather than a property. The
		/// key's comment shows two slots, {0} and {1}, and arg0 then arg1 follow the key in that
		/// order with no reordering. For example, AUDIT_PASTE_FROM_ESTIMATE("door", "Kitchen")
		/// becomes RC.GetStr("AUDIT_PASTE_FROM_ESTIMATE", "door", "Kitchen"). Because the
		/// parameters are typed object, an int or double given here is boxed before the call.
		/// </summary>
		public static string AUDIT_PASTE_FROM_ESTIMATE(object arg0,object arg1) => RC.GetStr(RID.AUDIT_PASTE_FROM_ESTIMATE, arg0,arg1);
		public static string AUTO => RC.GetStr(RID.AUTO);
		public static string AUTO_CALC_INCLUDED_BUNDLE_IN_TOTAL => RC.GetStr(RID.AUTO_CALC_INCLUDED_BUNDLE_IN_TOTAL);
		public static string AUTO_CALC_WASTE_NOTE_ERROR_MSG => RC.GetStr(RID.AUTO_CALC_WASTE_NOTE_ERROR_MSG);
		/// <summary>
		/// One value is passed on, matching the single {0} in the key's comment. No rounding or
		/// unit conversion happens here. A double such as 12.5 reaches RC.GetStr as a boxed 12.5,
		/// and how it finally appears is decided past this member.
		/// </summary>
		public static string AUTO_CALC_WASTE_TOOLTIP_RIDGE_HIP(object arg0) => RC.GetStr(RID.AUTO_CALC_WASTE_TOOLTIP_RIDGE_HIP, arg0);
		public static string AUTO_CALCULATED_WASTE => RC.GetStr(RID.AUTO_CALCULATED_WASTE);
		public static string AUTO_STRETCH => RC.GetStr(RID.AUTO_STRETCH);
		public static string BASE_TRIM => RC.GetStr(RID.BASE_TRIM);
		public static string BEARING_WALLS => RC.GetStr(RID.BEARING_WALLS);
		public static string BUNDLE_ROUNDING_ADD => RC.GetStr(RID.BUNDLE_ROUNDING_ADD);
		public static string CASING_BOTH => RC.GetStr(RID.CASING_BOTH);
		public static string CASING_IN => RC.GetStr(RID.CASING_IN);
		public static string CASING_OUT => RC.GetStr(RID.CASING_OUT);
		public static string CEILING_AREA => RC.GetStr(RID.CEILING_AREA);
		public static string CEILING_FINISH => RC.GetStr(RID.CEILING_FINISH);
		public static string CEILING_SURFACE => RC.GetStr(RID.CEILING_SURFACE);
		public static string CEILING_TEXTURE => RC.GetStr(RID.CEILING_TEXTURE);
		public static string CEILING_TRIM => RC.GetStr(RID.CEILING_TRIM);
		public static string CHAIR_RAIL => RC.GetStr(RID.CHAIR_RAIL);
		/// <summary>
		/// The four collar-tie entries use suffixes 1 to 4. The hip-type and measure-type sets
		/// below start at 0, and the roof-type set starts at 1 again. The digit is only part of
		/// each member's name: no member of RS maps an integer to one of these entries. A caller
		/// that turns a number into one of these names must therefore allow for the set's first
		/// suffix. For example, the first collar-tie entry is COLLAR_TIE_TYPE_UI_NAMES_1, but the
		/// first hip-type entry is HIP_TYPE_UI_NAMES_0.
		/// </summary>
		public static string COLLAR_TIE_TYPE_UI_NAMES_1 => RC.GetStr(RID.COLLAR_TIE_TYPE_UI_NAMES_1);
		public static string COLLAR_TIE_TYPE_UI_NAMES_2 => RC.GetStr(RID.COLLAR_TIE_TYPE_UI_NAMES_2);
		public static string COLLAR_TIE_TYPE_UI_NAMES_3 => RC.GetStr(RID.COLLAR_TIE_TYPE_UI_NAMES_3);
		public static string COLLAR_TIE_TYPE_UI_NAMES_4 => RC.GetStr(RID.COLLAR_TIE_TYPE_UI_NAMES_4);
		/// <summary>
		/// Two values are passed in order, matching the {0} {1} shown on the key. Since both
		/// parameters are object, mixed types are accepted. COMPOUND_FORMAT(3, "ft") passes a boxed
		/// int 3 and then the string "ft". The member adds no wording or spacing of its own, so
		/// whatever sits between the two values comes entirely from what RC.GetStr does with this
		/// key.
		/// </summary>
		public static string COMPOUND_FORMAT(object arg0,object arg1) => RC.GetStr(RID.COMPOUND_FORMAT, arg0,arg1);
		public static string CONSTRUCTION => RC.GetStr(RID.CONSTRUCTION);
		public static string COVERING => RC.GetStr(RID.COVERING);
		public static string CUSTOM_REPORT_GROUP => RC.GetStr(RID.CUSTOM_REPORT_GROUP);
		public static string CUSTOM_ROOF_EDIT => RC.GetStr(RID.CUSTOM_ROOF_EDIT);
		public static string DECK => RC.GetStr(RID.DECK);
		/// <summary>
		/// The spelling DEFUALT_START_GROUP_CODE is shared by this member, its RID constant and the
		/// key text. All three must keep exactly this spelling for the lookup to use the same key.
		/// Every caller writing RS.DEFUALT_START_GROUP_CODE also depends on it.
		/// </summary>
		public static string DEFUALT_START_GROUP_CODE => RC.GetStr(RID.DEFUALT_START_GROUP_CODE);
		public static string DESCRIPTION => RC.GetStr(RID.DESCRIPTION);
		public static string DOCUMENT => RC.GetStr(RID.DOCUMENT);
		public static string DOUBLE => RC.GetStr(RID.DOUBLE);
		public static string DUTCH_HIP => RC.GetStr(RID.DUTCH_HIP);
		public static string EAVE => RC.GetStr(RID.EAVE);
		public static string EDGE_AUTO => RC.GetStr(RID.EDGE_AUTO);
		/// <summary>
		/// The EVAL_ entries start here; their keys' comments describe them as
		/// expression-evaluation error messages. Most are plain properties. Five take values, with
		/// two, two, two, three and four arguments in that order. In each of the five, the first
		/// argument fills the function-name slot [{0}] in the key's comment, and the rest fill the
		/// following slots in sequence. The five are exactly the EVAL_ keys whose comments show
		/// numbered slots.
		/// </summary>
		public static string EVAL_DIVIDE_BY_0 => RC.GetStr(RID.EVAL_DIVIDE_BY_0);
		public static string EVAL_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE => RC.GetStr(RID.EVAL_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE);
		/// <summary>
		/// This takes two values: the function name for [{0}], then the parameter for {1}, as the
		/// key's comment lays out. For example, EVAL_EXPECTING_A_STRING_FOR_PARAMETER("LEFT", 2)
		/// passes "LEFT" and then a boxed 2. The boolean and numeric variants on the next two lines
		/// have the same two-argument shape. A caller can therefore switch among the three by
		/// expected type without changing its arguments.
		/// </summary>
		public static string EVAL_EXPECTING_A_STRING_FOR_PARAMETER(object arg0,object arg1) => RC.GetStr(RID.EVAL_EXPECTING_A_STRING_FOR_PARAMETER, arg0,arg1);
		public static string EVAL_FUNCTION_EXPECTING_A_BOOLEAN_FOR_PARAMETER(object arg0,object arg1) => RC.GetStr(RID.EVAL_FUNCTION_EXPECTING_A_BOOLEAN_FOR_PARAMETER, arg0,arg1);
		public static string EVAL_FUNCTION_EXPECTING_A_NUMERIC_FOR_PARAMETER(object arg0,object arg1) => RC.GetStr(RID.EVAL_FUNCTION_EXPECTING_A_NUMERIC_FOR_PARAMETER, arg0,arg1);
		/// <summary>
		/// Three values go on in the order the key's comment lists them: the function name, the
		/// parameters actually given, then the expected ones. The method forwards positions
		/// unchanged. If a caller supplies (name, expected, given), the expected list lands in the
		/// slot the comment marks for the given parameters.
		/// </summary>
		public static string EVAL_FUNCTION_HAS_PARAMETERS_INSTEAD_OF(object arg0,object arg1,object arg2) => RC.GetStr(RID.EVAL_FUNCTION_HAS_PARAMETERS_INSTEAD_OF, arg0,arg1,arg2);
		/// <summary>
		/// This is the only member of RS that takes four values. Following the key's comment, arg0
		/// is the function name, arg1 the parameters given, arg2 what was expected, and arg3 the
		/// function-specific parameter out of range. A call such as ("MID", 4, 3, 2) passes the
		/// name and then three boxed ints, in exactly that order.
		/// </summary>
		public static string EVAL_FUNCTION_HAS_PARAMETERS_OUT_OF_RANGE(object arg0,object arg1,object arg2,object arg3) => RC.GetStr(RID.EVAL_FUNCTION_HAS_PARAMETERS_OUT_OF_RANGE, arg0,arg1,arg2,arg3);
		public static string EVAL_GREATER_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE => RC.GetStr(RID.EVAL_GREATER_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE);
		public static string EVAL_GREATER_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE => RC.GetStr(RID.EVAL_GREATER_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE);
		public static string EVAL_IF_EXPECTING_A_BOOLEAN_FOR_PARAMETER_1 => RC.GetStr(RID.EVAL_IF_EXPECTING_A_BOOLEAN_FOR_PARAMETER_1);
		public static string EVAL_ILLEGAL_END_OPERATOR => RC.GetStr(RID.EVAL_ILLEGAL_END_OPERATOR);
		public static string EVAL_ILLEGAL_NUMBER => RC.GetStr(RID.EVAL_ILLEGAL_NUMBER);
		public static string EVAL_ILLEGAL_OPERATOR => RC.GetStr(RID.EVAL_ILLEGAL_OPERATOR);
		public static string EVAL_ILLEGAL_TYPE => RC.GetStr(RID.EVAL_ILLEGAL_TYPE);
		public static string EVAL_IMPLIED_MULTIPLY_NOT_ALLOWED => RC.GetStr(RID.EVAL_IMPLIED_MULTIPLY_NOT_ALLOWED);
		public static string EVAL_LESS_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE => RC.GetStr(RID.EVAL_LESS_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE);
		public static string EVAL_LESS_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE => RC.GetStr(RID.EVAL_LESS_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE);
		public static string EVAL_MISSING_LEFT_PAREN => RC.GetStr(RID.EVAL_MISSING_LEFT_PAREN);
		public static string EVAL_MISSING_OPERATOR => RC.GetStr(RID.EVAL_MISSING_OPERATOR);
		public static string EVAL_MISSING_QUOTE => RC.GetStr(RID.EVAL_MISSING_QUOTE);
		public static string EVAL_MISSING_RIGHT_PAREN => RC.GetStr(RID.EVAL_MISSING_RIGHT_PAREN);
		public static string EVAL_NEGATIVE_SQUARE_ROOT => RC.GetStr(RID.EVAL_NEGATIVE_SQUARE_ROOT);
		public static string EVAL_NOT_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE => RC.GetStr(RID.EVAL_NOT_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE);
		public static string EVAL_NZ_OPERATOR_OPERAND_TYPE_ERROR => RC.GetStr(RID.EVAL_NZ_OPERATOR_OPERAND_TYPE_ERROR);
		public static string EVAL_UNDEFINED_VARIABLE => RC.GetStr(RID.EVAL_UNDEFINED_VARIABLE);
		public static string EVAL_UNKNOWN_OPERATOR => RC.GetStr(RID.EVAL_UNKNOWN_OPERATOR);
		public static string EVAL_USE_OF_STRING_TYPE => RC.GetStr(RID.EVAL_USE_OF_STRING_TYPE);
		public static string EVAL_WRONG_NUMBER_OF_PARAMETERS_IN_FUNCTION => RC.GetStr(RID.EVAL_WRONG_NUMBER_OF_PARAMETERS_IN_FUNCTION);
		public static string EXTEND_ROOF_WALLS => RC.GetStr(RID.EXTEND_ROOF_WALLS);
		public static string EXTERIOR_DECK_RAILING_AREA => RC.GetStr(RID.EXTERIOR_DECK_RAILING_AREA);
		public static string EXTERIOR_LOOP => RC.GetStr(RID.EXTERIOR_LOOP);
		public static string EXTERIOR_WALL_AREA => RC.GetStr(RID.EXTERIOR_WALL_AREA);
		public static string EXTERIOR_WOLF => RC.GetStr(RID.EXTERIOR_WOLF);
		public static string EXTERIOR_WOP => RC.GetStr(RID.EXTERIOR_WOP);
		public static string EXTERIOR_WOSF => RC.GetStr(RID.EXTERIOR_WOSF);
		public static string EXTERIOR_WOSFD => RC.GetStr(RID.EXTERIOR_WOSFD);
		public static string FENCE => RC.GetStr(RID.FENCE);
		public static string FINISH => RC.GetStr(RID.FINISH);
		public static string FLASHING => RC.GetStr(RID.FLASHING);
		public static string FLOOR => RC.GetStr(RID.FLOOR);
		public static string FLOOR_AREA => RC.GetStr(RID.FLOOR_AREA);
		public static string FLOOR_PAD => RC.GetStr(RID.FLOOR_PAD);
		public static string FLOORING_HOLE => RC.GetStr(RID.FLOORING_HOLE);
		public static string FLOORING_MATERIALS_AREA => RC.GetStr(RID.FLOORING_MATERIALS_AREA);
		public static string FLOORING_MATERIALS_AREA_REMOVED => RC.GetStr(RID.FLOORING_MATERIALS_AREA_REMOVED);
		public static string FOOTINGS => RC.GetStr(RID.FOOTINGS);
		public static string FRAME => RC.GetStr(RID.FRAME);
		public static string GABLE => RC.GetStr(RID.GABLE);
		public static string GENERAL => RC.GetStr(RID.GENERAL);
		/// <summary>
		/// The VALBENIX_ITEMS_ block interrupts the otherwise alphabetical run between GENERAL and
		/// HIGH_DETAIL. Order inside RS and RID has no effect at run time, because each entry is
		/// reached by its member name and its key text, never by position. Moving the block changes
		/// only where a reader finds it, and RID keeps the same order so the two lists can still be
		/// compared side by side.
		/// </summary>
		public static string VALBENIX_ITEMS_ACTION_TOOLTIP_NONE => RC.GetStr(RID.VALBENIX_ITEMS_ACTION_TOOLTIP_NONE);
		public static string VALBENIX_ITEMS_ACTION_TOOLTIP_REPAIRED => RC.GetStr(RID.VALBENIX_ITEMS_ACTION_TOOLTIP_REPAIRED);
		public static string VALBENIX_ITEMS_ACTION_TOOLTIP_REPLACED => RC.GetStr(RID.VALBENIX_ITEMS_ACTION_TOOLTIP_REPLACED);
		public static string VALBENIX_ITEMS_ACTION_TOOLTIP_UNDEFINED => RC.GetStr(RID.VALBENIX_ITEMS_ACTION_TOOLTIP_UNDEFINED);
		public static string VALBENIX_ITEMS_ACTION_TOOLTIP_USER_MARKED_REPLACED => RC.GetStr(RID.VALBENIX_ITEMS_ACTION_TOOLTIP_USER_MARKED_REPLACED);
		public static string VALBENIX_ITEMS_ITEM_NOT_FOUND => RC.GetStr(RID.VALBENIX_ITEMS_ITEM_NOT_FOUND);
		public static string VALBENIX_ITEMS_MENU_AFFECTED_AREA_FLOOD_LINE_NOT_ALLOWED => RC.GetStr(RID.VALBENIX_ITEMS_MENU_AFFECTED_AREA_FLOOD_LINE_NOT_ALLOWED);
		public static string VALBENIX_ITEMS_SCRIPT_VERSION_NEWER_THAN_ENGINE => RC.GetStr(RID.VALBENIX_ITEMS_SCRIPT_VERSION_NEWER_THAN_ENGINE);
		public static string HIGH_DETAIL => RC.GetStr(RID.HIGH_DETAIL);
		public static string HIP_RIDGE => RC.GetStr(RID.HIP_RIDGE);
		/// <summary>
		/// The hip-type names use suffixes 0 to 2, three entries in all. Like the other numbered
		/// sets, each is a separate property and nothing here checks a range. A caller holding a
		/// number outside 0 to 2 has no member to name, and must handle that case before reaching
		/// RS.
		/// </summary>
		public static string HIP_TYPE_UI_NAMES_0 => RC.GetStr(RID.HIP_TYPE_UI_NAMES_0);
		public static string HIP_TYPE_UI_NAMES_1 => RC.GetStr(RID.HIP_TYPE_UI_NAMES_1);
		public static string HIP_TYPE_UI_NAMES_2 => RC.GetStr(RID.HIP_TYPE_UI_NAMES_2);
		public static string HOLE => RC.GetStr(RID.HOLE);
		/// <summary>
		/// The IDS_ entries hold, per their keys' comments, messages about roof dimensions and
		/// locked fields. All are parameterless properties, and none of their comments shows a
		/// numbered slot. Any figure a caller wants to show alongside one of these messages has to
		/// be joined on outside the member.
		/// </summary>
		public static string IDS_CANT_CREATE_SAME_SLOPES => RC.GetStr(RID.IDS_CANT_CREATE_SAME_SLOPES);
		public static string IDS_INVALID_EAVE_HEIGHT_RAFTER_LENGTHS_LOCKED => RC.GetStr(RID.IDS_INVALID_EAVE_HEIGHT_RAFTER_LENGTHS_LOCKED);
		public static string IDS_INVALID_EAVE_HEIGHT_RIDGE_HEIGHT_LOCKED => RC.GetStr(RID.IDS_INVALID_EAVE_HEIGHT_RIDGE_HEIGHT_LOCKED);
		public static string IDS_INVALID_EAVE_HEIGHT_RIDGE_POS_LOCKED => RC.GetStr(RID.IDS_INVALID_EAVE_HEIGHT_RIDGE_POS_LOCKED);
		public static string IDS_INVALID_RAFTER_LENGTHS => RC.GetStr(RID.IDS_INVALID_RAFTER_LENGTHS);
		public static string IDS_INVALID_RIDGE_POSITION_RAFTER_LENGTHS_LOCKED => RC.GetStr(RID.IDS_INVALID_RIDGE_POSITION_RAFTER_LENGTHS_LOCKED);
		public static string IDS_INVALID_ROOF_SPAN_RAFTER_LENGTH_LOCKED => RC.GetStr(RID.IDS_INVALID_ROOF_SPAN_RAFTER_LENGTH_LOCKED);
		public static string IDS_LOWER_RIDGE_PAST_MIDPOINT => RC.GetStr(RID.IDS_LOWER_RIDGE_PAST_MIDPOINT);
		public static string IDS_NEGATIVE_BARREL_ROOF_SLOPE => RC.GetStr(RID.IDS_NEGATIVE_BARREL_ROOF_SLOPE);
		public static string IDS_NEGATIVE_HEIGHT => RC.GetStr(RID.IDS_NEGATIVE_HEIGHT);
		public static string IDS_NEGATIVE_ROOF_SLOPE => RC.GetStr(RID.IDS_NEGATIVE_ROOF_SLOPE);
		public static string IDS_RIDGE_DIST_EXCEEDS_WIDTH => RC.GetStr(RID.IDS_RIDGE_DIST_EXCEEDS_WIDTH);
		public static string IDS_ROOF_WIDTH_TOO_SMALL => RC.GetStr(RID.IDS_ROOF_WIDTH_TOO_SMALL);
		public static string IDS_SHED_EAVE_HEIGHT_GREATER_THAN_RAFTER => RC.GetStr(RID.IDS_SHED_EAVE_HEIGHT_GREATER_THAN_RAFTER);
		public static string IDS_UNLOCK_ROOF_SPAN => RC.GetStr(RID.IDS_UNLOCK_ROOF_SPAN);
		public static string IMAGE_BTN_TEXT_TEST_SQ => RC.GetStr(RID.IMAGE_BTN_TEXT_TEST_SQ);
		public static string IMAGE_FILE_FORMAT => RC.GetStr(RID.IMAGE_FILE_FORMAT);
		/// <summary>
		/// The key's comment labels {0} as hail hits and {1} as wind hits, and this method forwards
		/// arg0 before arg1. The hail count therefore goes first. For 3 hail and 5 wind hits the
		/// call is IMAGE_NOTE_HAIL_AND_WIND(3, 5), passed on as the key followed by boxed 3 and 5.
		/// Reversing the arguments would put the wind count in the hail slot.
		/// </summary>
		public static string IMAGE_NOTE_HAIL_AND_WIND(object arg0,object arg1) => RC.GetStr(RID.IMAGE_NOTE_HAIL_AND_WIND, arg0,arg1);
		public static string IMAGE_NOTE_HAIL_HIT => RC.GetStr(RID.IMAGE_NOTE_HAIL_HIT);
		public static string IMAGE_NOTE_HAIL_HITS_PLURAL(object arg0) => RC.GetStr(RID.IMAGE_NOTE_HAIL_HITS_PLURAL, arg0);
		/// <summary>
		/// A single value fills the face slot shown in the key's comment. For example,
		/// IMAGE_NOTE_USER_MARKED_REPLACE("F2") passes the key and then "F2". No check is made on
		/// the value before it is forwarded.
		/// </summary>
		public static string IMAGE_NOTE_USER_MARKED_REPLACE(object arg0) => RC.GetStr(RID.IMAGE_NOTE_USER_MARKED_REPLACE, arg0);
		public static string IMAGE_NOTE_WIND_HIT => RC.GetStr(RID.IMAGE_NOTE_WIND_HIT);
		public static string IMAGE_NOTE_WIND_HITS_PLURAL(object arg0) => RC.GetStr(RID.IMAGE_NOTE_WIND_HITS_PLURAL, arg0);
		public static string IMAGE_NOTE_WITHIN_TEST_AREA(object arg0) => RC.GetStr(RID.IMAGE_NOTE_WITHIN_TEST_AREA, arg0);
		/// <summary>
		/// This takes two values for the {0} on {1} pattern in the key's comment: first the item,
		/// then the face. Because every RS member returns a plain string, the first argument can
		/// itself be another entry. IMAGE_NOTE_X_ON_FACE(RS.IMAGE_NOTE_WIND_HIT, "F1") reads the
		/// wind-hit text first, then passes it and "F1" along with this key.
		/// </summary>
		public static string IMAGE_NOTE_X_ON_FACE(object arg0,object arg1) => RC.GetStr(RID.IMAGE_NOTE_X_ON_FACE, arg0,arg1);
		public static string IMPORT_IMAGE_NOT_AVAILABLE => RC.GetStr(RID.IMPORT_IMAGE_NOT_AVAILABLE);
		public static string INSULATION => RC.GetStr(RID.INSULATION);
		public static string INTERIOR_WALL_AREA => RC.GetStr(RID.INTERIOR_WALL_AREA);
		public static string INTERNAL_DECK_RAILING_AREA => RC.GetStr(RID.INTERNAL_DECK_RAILING_AREA);
		public static string INTERNAL_WALL_AREA => RC.GetStr(RID.INTERNAL_WALL_AREA);
		public static string INVALID_BARREL_ROOF => RC.GetStr(RID.INVALID_BARREL_ROOF);
		public static string INVALID_GABLE_ROOF_SLOPE => RC.GetStr(RID.INVALID_GABLE_ROOF_SLOPE);
		public static string INVALID_SLED_ROOF_SLOPE_LENGTH => RC.GetStr(RID.INVALID_SLED_ROOF_SLOPE_LENGTH);
		public static string ITEM => RC.GetStr(RID.ITEM);
		public static string ITEM_QUALITY_AVERAGE => RC.GetStr(RID.ITEM_QUALITY_AVERAGE);
		public static string ITEM_QUALITY_DELUXE => RC.GetStr(RID.ITEM_QUALITY_DELUXE);
		public static string ITEM_QUALITY_MOBILE_HOME => RC.GetStr(RID.ITEM_QUALITY_MOBILE_HOME);
		public static string ITEM_QUALITY_PREMIUM => RC.GetStr(RID.ITEM_QUALITY_PREMIUM);
		public static string ITEM_QUALITY_UNFINISHED => RC.GetStr(RID.ITEM_QUALITY_UNFINISHED);
		public static string JOIST_HEIGHT => RC.GetStr(RID.JOIST_HEIGHT);
		public static string LABELS => RC.GetStr(RID.LABELS);
		public static string LANDING => RC.GetStr(RID.LANDING);
		/// <summary>
		/// This takes one value for the latitude slot in the key's comment. The member applies no
		/// number format of its own. A double such as 40.7128 is passed boxed at full precision,
		/// and decimal places or culture-specific separators depend on what happens past RC.GetStr.
		/// LONGITUDE_PARAM below has the same single-argument shape.
		/// </summary>
		public static string LATITUDE_PARAM(object arg0) => RC.GetStr(RID.LATITUDE_PARAM, arg0);
		public static string LENGTH => RC.GetStr(RID.LENGTH);
		public static string LEVEL => RC.GetStr(RID.LEVEL);
		public static string LEVEL_PROPERTIES_LEVEL_UNIQUE => RC.GetStr(RID.LEVEL_PROPERTIES_LEVEL_UNIQUE);
		/// <summary>
		/// Feet and meter variants are separate entries, for footings and for walls alike. RS
		/// doesn't choose between them by any unit setting. The caller decides whether to read a
		/// LINEAL_FEET_ or a LINEAL_METERS_ member, and the two are never combined here.
		/// </summary>
		public static string LINEAL_FEET_OF_FOOTINGS => RC.GetStr(RID.LINEAL_FEET_OF_FOOTINGS);
		public static string LINEAL_FEET_OF_WALLS => RC.GetStr(RID.LINEAL_FEET_OF_WALLS);
		public static string LINEAL_METERS_OF_FOOTINGS => RC.GetStr(RID.LINEAL_METERS_OF_FOOTINGS);
		public static string LINEAL_METERS_OF_WALLS => RC.GetStr(RID.LINEAL_METERS_OF_WALLS);
		public static string LOCKSET => RC.GetStr(RID.LOCKSET);
		public static string LONG_WALL_LENGTH => RC.GetStr(RID.LONG_WALL_LENGTH);
		public static string LONGITUDE_PARAM(object arg0) => RC.GetStr(RID.LONGITUDE_PARAM, arg0);
		public static string LOWER_STAIRS => RC.GetStr(RID.LOWER_STAIRS);
		/// <summary>
		/// There are four measure-type names with suffixes 0 to 3. They are zero-based like the
		/// hip-type set, and unlike the collar-tie and roof-type sets, which start at 1. Each is
		/// read independently; there is no collection to index into.
		/// </summary>
		public static string MEASURE_TYPE_UI_NAMES_0 => RC.GetStr(RID.MEASURE_TYPE_UI_NAMES_0);
		public static string MEASURE_TYPE_UI_NAMES_1 => RC.GetStr(RID.MEASURE_TYPE_UI_NAMES_1);
		public static string MEASURE_TYPE_UI_NAMES_2 => RC.GetStr(RID.MEASURE_TYPE_UI_NAMES_2);
		public static string MEASURE_TYPE_UI_NAMES_3 => RC.GetStr(RID.MEASURE_TYPE_UI_NAMES_3);
		public static string MEASUREMENT_LOCKS => RC.GetStr(RID.MEASUREMENT_LOCKS);
		public static string MEASUREMENT_ROUNDING => RC.GetStr(RID.MEASUREMENT_ROUNDING);
		public static string MEASUREMENTS => RC.GetStr(RID.MEASUREMENTS);
		public static string MENU_GENERATE_ROOMS_FROM_SURFS => RC.GetStr(RID.MENU_GENERATE_ROOMS_FROM_SURFS);
		public static string MENU_PROPERTIES => RC.GetStr(RID.MENU_PROPERTIES);
		public static string MESH_ONLY_FILE_FILTER => RC.GetStr(RID.MESH_ONLY_FILE_FILTER);
		public static string MOBILE_COPY_PASTE => RC.GetStr(RID.MOBILE_COPY_PASTE);
		public static string MULTIPLE => RC.GetStr(RID.MULTIPLE);
		public static string NAME_ALREADY_USED => RC.GetStr(RID.NAME_ALREADY_USED);
		public static string NO => RC.GetStr(RID.NO);
		public static string NO_OF_RISERS => RC.GetStr(RID.NO_OF_RISERS);
		public static string NONE => RC.GetStr(RID.NONE);
		public static string NOT_AVAILABLE => RC.GetStr(RID.NOT_AVAILABLE);
		public static string NOTE_INSTRUCTIONS => RC.GetStr(RID.NOTE_INSTRUCTIONS);
		public static string NUMBER_OF_SQUARES_LOWERCASE => RC.GetStr(RID.NUMBER_OF_SQUARES_LOWERCASE);
		public static string OPTIONS_COLON => RC.GetStr(RID.OPTIONS_COLON);
		public static string OTHER_VARIABLES => RC.GetStr(RID.OTHER_VARIABLES);
		public static string PARAPET_CAP_LENGTH => RC.GetStr(RID.PARAPET_CAP_LENGTH);
		public static string PERIMETER_LOWERCASE => RC.GetStr(RID.PERIMETER_LOWERCASE);
		public static string PI_NOTE_INSTRUCTIONS => RC.GetStr(RID.PI_NOTE_INSTRUCTIONS);
		public static string PI_REQUEST => RC.GetStr(RID.PI_REQUEST);
		public static string POINT_CLOUD_ONLY_FILE_FILTER => RC.GetStr(RID.POINT_CLOUD_ONLY_FILE_FILTER);
		public static string PROPGROUPID_STAIRCASE => RC.GetStr(RID.PROPGROUPID_STAIRCASE);
		public static string QUANTITY_INITIAL_CAPS => RC.GetStr(RID.QUANTITY_INITIAL_CAPS);
		public static string RAKE => RC.GetStr(RID.RAKE);
		public static string REFERENCE_AREA => RC.GetStr(RID.REFERENCE_AREA);
		public static string REFERENCE_AREA_ABBREV => RC.GetStr(RID.REFERENCE_AREA_ABBREV);
		public static string RENDER_MODE_DEFAULT => RC.GetStr(RID.RENDER_MODE_DEFAULT);
		public static string RENDER_MODE_WIREFRAME => RC.GetStr(RID.RENDER_MODE_WIREFRAME);
		public static string RESEQUENCE_IDS_TOTAL_TOO_LARGE => RC.GetStr(RID.RESEQUENCE_IDS_TOTAL_TOO_LARGE);
		public static string RESEQUENCE_IDS_UNSAFE_WRAPPED => RC.GetStr(RID.RESEQUENCE_IDS_UNSAFE_WRAPPED);
		public static string RIDGE => RC.GetStr(RID.RIDGE);
		public static string ROOF_ANNOTATIONS => RC.GetStr(RID.ROOF_ANNOTATIONS);
		public static string ROOF_DIM_INVALID => RC.GetStr(RID.ROOF_DIM_INVALID);
		public static string ROOF_PROP_MEASURED_FROM_LEVEL => RC.GetStr(RID.ROOF_PROP_MEASURED_FROM_LEVEL);
		public static string ROOF_PROPS_ALL_LOCKED_MESSAGE => RC.GetStr(RID.ROOF_PROPS_ALL_LOCKED_MESSAGE);
		public static string ROOF_PROPS_AUTO_ADJUSTED => RC.GetStr(RID.ROOF_PROPS_AUTO_ADJUSTED);
		public static string ROOF_REQUEST => RC.GetStr(RID.ROOF_REQUEST);
		/// <summary>
		/// There are nine roof-type names with suffixes 1 to 9, each its own property. A caller
		/// that derives the suffix from a zero-based position must add one: position 0 gives
		/// ROOF_TYPE_UI_NAMES_1 and position 8 gives ROOF_TYPE_UI_NAMES_9. A position of 9 or more
		/// has no entry.
		/// </summary>
		public static string ROOF_TYPE_UI_NAMES_1 => RC.GetStr(RID.ROOF_TYPE_UI_NAMES_1);
		public static string ROOF_TYPE_UI_NAMES_2 => RC.GetStr(RID.ROOF_TYPE_UI_NAMES_2);
		public static string ROOF_TYPE_UI_NAMES_3 => RC.GetStr(RID.ROOF_TYPE_UI_NAMES_3);
		public static string ROOF_TYPE_UI_NAMES_4 => RC.GetStr(RID.ROOF_TYPE_UI_NAMES_4);
		public static string ROOF_TYPE_UI_NAMES_5 => RC.GetStr(RID.ROOF_TYPE_UI_NAMES_5);
		public static string ROOF_TYPE_UI_NAMES_6 => RC.GetStr(RID.ROOF_TYPE_UI_NAMES_6);
		public static string ROOF_TYPE_UI_NAMES_7 => RC.GetStr(RID.ROOF_TYPE_UI_NAMES_7);
		public static string ROOF_TYPE_UI_NAMES_8 => RC.GetStr(RID.ROOF_TYPE_UI_NAMES_8);
		public static string ROOF_TYPE_UI_NAMES_9 => RC.GetStr(RID.ROOF_TYPE_UI_NAMES_9);
		public static string ROOF_WALL => RC.GetStr(RID.ROOF_WALL);
		public static string ROOF_WIRE_FACE_FRAMING_AFFECTS_ENTIRE_ROOF => RC.GetStr(RID.ROOF_WIRE_FACE_FRAMING_AFFECTS_ENTIRE_ROOF);
		public static string ROOFS_OVERLAP => RC.GetStr(RID.ROOFS_OVERLAP);
		public static string ROOM => RC.GetStr(RID.ROOM);
		public static string ROOMS_BELOW_STAIRS => RC.GetStr(RID.ROOMS_BELOW_STAIRS);
		public static string ROOMS_VOLUME => RC.GetStr(RID.ROOMS_VOLUME);
		public static string SELECTIVE_VIEW_AREAS => RC.GetStr(RID.SELECTIVE_VIEW_AREAS);
		public static string SELECTIVE_VIEW_EXTERIORSURFACES => RC.GetStr(RID.SELECTIVE_VIEW_EXTERIORSURFACES);
		public static string SELECTIVE_VIEW_ROOFS => RC.GetStr(RID.SELECTIVE_VIEW_ROOFS);
		public static string SELECTIVE_VIEW_ROOMS => RC.GetStr(RID.SELECTIVE_VIEW_ROOMS);
		public static string SF => RC.GetStr(RID.SF);
		public static string SHEATHING => RC.GetStr(RID.SHEATHING);
		public static string SHOW_ABBREVIATED_NAMES => RC.GetStr(RID.SHOW_ABBREVIATED_NAMES);
		public static string SILL => RC.GetStr(RID.SILL);
		public static string SINGLE => RC.GetStr(RID.SINGLE);
		/// <summary>
		/// This takes one value, the face for the {0} in the key's comment.
		/// SKETCH_NUMBER_OF_SQUARES_OF_FACE and SKETCH_ITEM_NOT_PRESENT_IN_PL further down take a
		/// single value the same way. All three forward the value untouched after the key.
		/// </summary>
		public static string SKETCH_AREA_OF_FACE(object arg0) => RC.GetStr(RID.SKETCH_AREA_OF_FACE, arg0);
		public static string SKETCH_COUNT => RC.GetStr(RID.SKETCH_COUNT);
		public static string SKETCH_COUNT_LOWERCASE => RC.GetStr(RID.SKETCH_COUNT_LOWERCASE);
		public static string SKETCH_DOOR => RC.GetStr(RID.SKETCH_DOOR);
		public static string SKETCH_FLOOR_COVERING => RC.GetStr(RID.SKETCH_FLOOR_COVERING);
		/// <summary>
		/// The SKETCH_IH_TAG_ entries run from here to SKETCH_IH_TAG_VOLUTE, twenty-three in all.
		/// Each is a parameterless property whose key's comment gives a short lowercase label.
		/// Since they are properties, tagging many items in a loop fetches the label again on every
		/// read unless the caller holds it in a local.
		/// </summary>
		public static string SKETCH_IH_TAG_BALUSTER_DOWEL => RC.GetStr(RID.SKETCH_IH_TAG_BALUSTER_DOWEL);
		public static string SKETCH_IH_TAG_BALUSTER_METAL => RC.GetStr(RID.SKETCH_IH_TAG_BALUSTER_METAL);
		public static string SKETCH_IH_TAG_BALUSTER_SQUARE => RC.GetStr(RID.SKETCH_IH_TAG_BALUSTER_SQUARE);
		public static string SKETCH_IH_TAG_FALSE_CAP_TREADS_NO_RETURN => RC.GetStr(RID.SKETCH_IH_TAG_FALSE_CAP_TREADS_NO_RETURN);
		public static string SKETCH_IH_TAG_FALSE_CAP_TREADS_WITH_RETURN => RC.GetStr(RID.SKETCH_IH_TAG_FALSE_CAP_TREADS_WITH_RETURN);
		public static string SKETCH_IH_TAG_FINISH_TREAD => RC.GetStr(RID.SKETCH_IH_TAG_FINISH_TREAD);
		public static string SKETCH_IH_TAG_FINISHED_RISERS => RC.GetStr(RID.SKETCH_IH_TAG_FINISHED_RISERS);
		public static string SKETCH_IH_TAG_FITTING => RC.GetStr(RID.SKETCH_IH_TAG_FITTING);
		public static string SKETCH_IH_TAG_HANDRAIL => RC.GetStr(RID.SKETCH_IH_TAG_HANDRAIL);
		public static string SKETCH_IH_TAG_NEWEL_BOX => RC.GetStr(RID.SKETCH_IH_TAG_NEWEL_BOX);
		public static string SKETCH_IH_TAG_NEWEL_OVER_THE_POST => RC.GetStr(RID.SKETCH_IH_TAG_NEWEL_OVER_THE_POST);
		public static string SKETCH_IH_TAG_NEWEL_POST_TO_POST => RC.GetStr(RID.SKETCH_IH_TAG_NEWEL_POST_TO_POST);
		public static string SKETCH_IH_TAG_OTHERS => RC.GetStr(RID.SKETCH_IH_TAG_OTHERS);
		public static string SKETCH_IH_TAG_RAILING_SHOE => RC.GetStr(RID.SKETCH_IH_TAG_RAILING_SHOE);
		public static string SKETCH_IH_TAG_RAILING_WALL_CAP => RC.GetStr(RID.SKETCH_IH_TAG_RAILING_WALL_CAP);
		public static string SKETCH_IH_TAG_ROUGH_RISERS => RC.GetStr(RID.SKETCH_IH_TAG_ROUGH_RISERS);
		public static string SKETCH_IH_TAG_ROUGH_TREAD => RC.GetStr(RID.SKETCH_IH_TAG_ROUGH_TREAD);
		public static string SKETCH_IH_TAG_SKIRT_APRON_OPEN_SIDE => RC.GetStr(RID.SKETCH_IH_TAG_SKIRT_APRON_OPEN_SIDE);
		public static string SKETCH_IH_TAG_SKIRT_APRON_WALL_SIDE => RC.GetStr(RID.SKETCH_IH_TAG_SKIRT_APRON_WALL_SIDE);
		public static string SKETCH_IH_TAG_STARTING_STEP => RC.GetStr(RID.SKETCH_IH_TAG_STARTING_STEP);
		public static string SKETCH_IH_TAG_STRINGERS => RC.GetStr(RID.SKETCH_IH_TAG_STRINGERS);
		public static string SKETCH_IH_TAG_TURNOUT => RC.GetStr(RID.SKETCH_IH_TAG_TURNOUT);
		public static string SKETCH_IH_TAG_VOLUTE => RC.GetStr(RID.SKETCH_IH_TAG_VOLUTE);
		/// <summary>
		/// This takes one value for the item slot in the key's comment. The method does no lookup
		/// of its own; it only forwards the value it is given after the key.
		/// </summary>
		public static string SKETCH_ITEM_NOT_PRESENT_IN_PL(object arg0) => RC.GetStr(RID.SKETCH_ITEM_NOT_PRESENT_IN_PL, arg0);
		public static string SKETCH_NUMBER_OF_SQUARES_OF_FACE(object arg0) => RC.GetStr(RID.SKETCH_NUMBER_OF_SQUARES_OF_FACE, arg0);
		public static string SKETCH_ROOF_AS_WIREFRAME => RC.GetStr(RID.SKETCH_ROOF_AS_WIREFRAME);
		public static string SKETCH_ROOF_ICE_WATER_BARRIER_AREA => RC.GetStr(RID.SKETCH_ROOF_ICE_WATER_BARRIER_AREA);
		/// <summary>
		/// The roof barrier and underlay entries come in pairs. The plain property takes nothing,
		/// and the _FACE method takes one value for the face slot in its key's comment.
		/// SKETCH_ROOF_UNDERLAY_AREA and SKETCH_ROOF_UNDERLAY_AREA_FACE below pair up the same way,
		/// so switching from the total label to a per-face label means switching from the property
		/// to the method.
		/// </summary>
		public static string SKETCH_ROOF_ICE_WATER_BARRIER_AREA_FACE(object arg0) => RC.GetStr(RID.SKETCH_ROOF_ICE_WATER_BARRIER_AREA_FACE, arg0);
		public static string SKETCH_ROOF_UNDERLAY_AREA => RC.GetStr(RID.SKETCH_ROOF_UNDERLAY_AREA);
		public static string SKETCH_ROOF_UNDERLAY_AREA_FACE(object arg0) => RC.GetStr(RID.SKETCH_ROOF_UNDERLAY_AREA_FACE, arg0);
		public static string SKETCH_SURFACE_AREA => RC.GetStr(RID.SKETCH_SURFACE_AREA);
		public static string SKETCH_TOTAL_PERIM_LEN => RC.GetStr(RID.SKETCH_TOTAL_PERIM_LEN);
		public static string SKETCH_WINDOW => RC.GetStr(RID.SKETCH_WINDOW);
		public static string SKPROP_YESNO_NO => RC.GetStr(RID.SKPROP_YESNO_NO);
		/// <summary>
		/// The SKPROPDEF_ entries start here and run to SKPROPDEF_TREAD_OVERHANG, all
		/// parameterless. Several groups share a prefix and differ only in the tail. There are
		/// twelve SKPROPDEF_RENDER_MATERIAL entries and nine SKPROPDEF_SECTOR_READING_ entries.
		/// Each is a separate key, so adding one more material or reading type means adding both a
		/// member here and a constant in RID.
		/// </summary>
		public static string SKPROPDEF_EAVE_ABOVE => RC.GetStr(RID.SKPROPDEF_EAVE_ABOVE);
		public static string SKPROPDEF_EAVE_BELOW => RC.GetStr(RID.SKPROPDEF_EAVE_BELOW);
		public static string SKPROPDEF_EAVE_HEIGHT => RC.GetStr(RID.SKPROPDEF_EAVE_HEIGHT);
		public static string SKPROPDEF_EAVE_HEIGHTS => RC.GetStr(RID.SKPROPDEF_EAVE_HEIGHTS);
		public static string SKPROPDEF_EAVE_LOWER_HEIGHT => RC.GetStr(RID.SKPROPDEF_EAVE_LOWER_HEIGHT);
		public static string SKPROPDEF_EAVE_UPPER_HEIGHT => RC.GetStr(RID.SKPROPDEF_EAVE_UPPER_HEIGHT);
		public static string SKPROPDEF_EXTEND_ROOF_WALLS_AUTO => RC.GetStr(RID.SKPROPDEF_EXTEND_ROOF_WALLS_AUTO);
		public static string SKPROPDEF_EXTEND_ROOF_WALLS_MANUAL => RC.GetStr(RID.SKPROPDEF_EXTEND_ROOF_WALLS_MANUAL);
		public static string SKPROPDEF_FENCE_HEIGHT => RC.GetStr(RID.SKPROPDEF_FENCE_HEIGHT);
		public static string SKPROPDEF_GOES_TO_BOTH_FLOOR_CEIL => RC.GetStr(RID.SKPROPDEF_GOES_TO_BOTH_FLOOR_CEIL);
		public static string SKPROPDEF_GOES_TO_CEILING => RC.GetStr(RID.SKPROPDEF_GOES_TO_CEILING);
		public static string SKPROPDEF_GOES_TO_FLOOR => RC.GetStr(RID.SKPROPDEF_GOES_TO_FLOOR);
		public static string SKPROPDEF_GOES_TO_NEITHER => RC.GetStr(RID.SKPROPDEF_GOES_TO_NEITHER);
		public static string SKPROPDEF_OVERHANG_OFFSET_TOOL_TIP => RC.GetStr(RID.SKPROPDEF_OVERHANG_OFFSET_TOOL_TIP);
		public static string SKPROPDEF_PEAK_HEIGHT_ABBREV => RC.GetStr(RID.SKPROPDEF_PEAK_HEIGHT_ABBREV);
		public static string SKPROPDEF_RELATION_ABOVE => RC.GetStr(RID.SKPROPDEF_RELATION_ABOVE);
		public static string SKPROPDEF_RELATION_BELOW => RC.GetStr(RID.SKPROPDEF_RELATION_BELOW);
		public static string SKPROPDEF_RENDER_MATERIAL => RC.GetStr(RID.SKPROPDEF_RENDER_MATERIAL);
		public static string SKPROPDEF_RENDER_MATERIAL_CEILING => RC.GetStr(RID.SKPROPDEF_RENDER_MATERIAL_CEILING);
		public static string SKPROPDEF_RENDER_MATERIAL_FACIA => RC.GetStr(RID.SKPROPDEF_RENDER_MATERIAL_FACIA);
		public static string SKPROPDEF_RENDER_MATERIAL_FLOOR => RC.GetStr(RID.SKPROPDEF_RENDER_MATERIAL_FLOOR);
		public static string SKPROPDEF_RENDER_MATERIAL_RISER => RC.GetStr(RID.SKPROPDEF_RENDER_MATERIAL_RISER);
		public static string SKPROPDEF_RENDER_MATERIAL_ROOF => RC.GetStr(RID.SKPROPDEF_RENDER_MATERIAL_ROOF);
		public static string SKPROPDEF_RENDER_MATERIAL_SECTOR_CHIMNEY => RC.GetStr(RID.SKPROPDEF_RENDER_MATERIAL_SECTOR_CHIMNEY);
		public static string SKPROPDEF_RENDER_MATERIAL_SECTOR_CHIMNEY_CAP => RC.GetStr(RID.SKPROPDEF_RENDER_MATERIAL_SECTOR_CHIMNEY_CAP);
		public static string SKPROPDEF_RENDER_MATERIAL_SOFFIT => RC.GetStr(RID.SKPROPDEF_RENDER_MATERIAL_SOFFIT);
		public static string SKPROPDEF_RENDER_MATERIAL_SURFACE => RC.GetStr(RID.SKPROPDEF_RENDER_MATERIAL_SURFACE);
		public static string SKPROPDEF_RENDER_MATERIAL_TREAD => RC.GetStr(RID.SKPROPDEF_RENDER_MATERIAL_TREAD);
		public static string SKPROPDEF_RENDER_MATERIAL_WIRE_FACE => RC.GetStr(RID.SKPROPDEF_RENDER_MATERIAL_WIRE_FACE);
		public static string SKPROPDEF_RIDGE_LENGTH_TRUNCATED => RC.GetStr(RID.SKPROPDEF_RIDGE_LENGTH_TRUNCATED);
		public static string SKPROPDEF_RISER_HEIGHT => RC.GetStr(RID.SKPROPDEF_RISER_HEIGHT);
		public static string SKPROPDEF_ROOF_COLOR => RC.GetStr(RID.SKPROPDEF_ROOF_COLOR);
		public static string SKPROPDEF_ROOF_JOIST_CENTERS => RC.GetStr(RID.SKPROPDEF_ROOF_JOIST_CENTERS);
		public static string SKPROPDEF_ROOF_TEXTURE => RC.GetStr(RID.SKPROPDEF_ROOF_TEXTURE);
		public static string SKPROPDEF_ROOF_TRUSS_CENTERS => RC.GetStr(RID.SKPROPDEF_ROOF_TRUSS_CENTERS);
		public static string SKPROPDEF_SECTOR_READING_DAY => RC.GetStr(RID.SKPROPDEF_SECTOR_READING_DAY);
		public static string SKPROPDEF_SECTOR_READING_DAY_GROUP => RC.GetStr(RID.SKPROPDEF_SECTOR_READING_DAY_GROUP);
		public static string SKPROPDEF_SECTOR_READING_EQUIP_HOURS => RC.GetStr(RID.SKPROPDEF_SECTOR_READING_EQUIP_HOURS);
		public static string SKPROPDEF_SECTOR_READING_EQUIP_VALUE => RC.GetStr(RID.SKPROPDEF_SECTOR_READING_EQUIP_VALUE);
		public static string SKPROPDEF_SECTOR_READING_GPP => RC.GetStr(RID.SKPROPDEF_SECTOR_READING_GPP);
		public static string SKPROPDEF_SECTOR_READING_HUMIDITY => RC.GetStr(RID.SKPROPDEF_SECTOR_READING_HUMIDITY);
		public static string SKPROPDEF_SECTOR_READING_NOTE => RC.GetStr(RID.SKPROPDEF_SECTOR_READING_NOTE);
		public static string SKPROPDEF_SECTOR_READING_SATURATION => RC.GetStr(RID.SKPROPDEF_SECTOR_READING_SATURATION);
		public static string SKPROPDEF_SECTOR_READING_TEMPERATURE => RC.GetStr(RID.SKPROPDEF_SECTOR_READING_TEMPERATURE);
		public static string SKPROPDEF_TREAD_DEPTH => RC.GetStr(RID.SKPROPDEF_TREAD_DEPTH);
		public static string SKPROPDEF_TREAD_OVERHANG => RC.GetStr(RID.SKPROPDEF_TREAD_OVERHANG);
		public static string SKREFLINE_REFERENCE_LINE => RC.GetStr(RID.SKREFLINE_REFERENCE_LINE);
		public static string SKREFPT_REFERENCE_POINT => RC.GetStr(RID.SKREFPT_REFERENCE_POINT);
		public static string SKROOM_ROOM => RC.GetStr(RID.SKROOM_ROOM);
		public static string SKSTCASE_STAIRCASE => RC.GetStr(RID.SKSTCASE_STAIRCASE);
		public static string SKSTDROOF_STANDARD_ROOF => RC.GetStr(RID.SKSTDROOF_STANDARD_ROOF);
		/// <summary>
		/// Each length unit has a singular entry, a _PLURAL entry and a _UNITS entry. Nothing in RS
		/// picks among them by quantity or unit system; that choice is left to the caller. Each
		/// read still costs one RC.GetStr call, just as for any other property.
		/// </summary>
		public static string SKT_DIM_FOOT => RC.GetStr(RID.SKT_DIM_FOOT);
		public static string SKT_DIM_FOOT_PLURAL => RC.GetStr(RID.SKT_DIM_FOOT_PLURAL);
		public static string SKT_DIM_FOOT_UNITS => RC.GetStr(RID.SKT_DIM_FOOT_UNITS);
		public static string SKT_DIM_INCH => RC.GetStr(RID.SKT_DIM_INCH);
		public static string SKT_DIM_INCH_PLURAL => RC.GetStr(RID.SKT_DIM_INCH_PLURAL);
		public static string SKT_DIM_INCH_UNITS => RC.GetStr(RID.SKT_DIM_INCH_UNITS);
		public static string SKT_DIM_METER => RC.GetStr(RID.SKT_DIM_METER);
		public static string SKT_DIM_METER_PLURAL => RC.GetStr(RID.SKT_DIM_METER_PLURAL);
		public static string SKT_DIM_METERS_UNITS => RC.GetStr(RID.SKT_DIM_METERS_UNITS);
		public static string SKT_DIM_SQUARE_PLURAL => RC.GetStr(RID.SKT_DIM_SQUARE_PLURAL);
		public static string SKT_DIM_SQUARE_UNITS => RC.GetStr(RID.SKT_DIM_SQUARE_UNITS);
		public static string SKT_DIM_YARD => RC.GetStr(RID.SKT_DIM_YARD);
		public static string SKT_DIM_YARD_PLURAL => RC.GetStr(RID.SKT_DIM_YARD_PLURAL);
		public static string SKT_DIM_YARD_UNITS => RC.GetStr(RID.SKT_DIM_YARD_UNITS);
		/// <summary>
		/// These are the six door-type entries sharing the SKT_DT_ prefix, each a parameterless
		/// property. None takes a size or count, so any dimension shown beside a door type is
		/// joined on by the caller.
		/// </summary>
		public static string SKT_DT_BIFOLD => RC.GetStr(RID.SKT_DT_BIFOLD);
		public static string SKT_DT_DUTCH => RC.GetStr(RID.SKT_DT_DUTCH);
		public static string SKT_DT_GATE => RC.GetStr(RID.SKT_DT_GATE);
		public static string SKT_DT_OVERHEAD => RC.GetStr(RID.SKT_DT_OVERHEAD);
		public static string SKT_DT_POCKET => RC.GetStr(RID.SKT_DT_POCKET);
		public static string SKT_DT_SLIDING => RC.GetStr(RID.SKT_DT_SLIDING);
		public static string SKT_RESULT_BAD_CUSTOM_GROUP_NAME => RC.GetStr(RID.SKT_RESULT_BAD_CUSTOM_GROUP_NAME);
		public static string SKT_RESULT_BAD_EAVE_UPPER_LOWER => RC.GetStr(RID.SKT_RESULT_BAD_EAVE_UPPER_LOWER);
		public static string SKT_RESULT_BAD_FLOOR_HEIGHT => RC.GetStr(RID.SKT_RESULT_BAD_FLOOR_HEIGHT);
		public static string SKT_ROOF_LINE => RC.GetStr(RID.SKT_ROOF_LINE);
		public static string SKT_SECTOR_MUST_BE_CONTAINED_IN_A_SINGLE_FACE => RC.GetStr(RID.SKT_SECTOR_MUST_BE_CONTAINED_IN_A_SINGLE_FACE);
		public static string SKT_SHAPE_MUST_BE_CONTAINED_IN_A_SINGLE_FACE => RC.GetStr(RID.SKT_SHAPE_MUST_BE_CONTAINED_IN_A_SINGLE_FACE);
		public static string SKWALL_EXTERIOR => RC.GetStr(RID.SKWALL_EXTERIOR);
		public static string SKWALL_WALL => RC.GetStr(RID.SKWALL_WALL);
		public static string SKWALL_WALL_ELEVATION_VIEW => RC.GetStr(RID.SKWALL_WALL_ELEVATION_VIEW);
		public static string SKWOPEN_WALL_OPENING => RC.GetStr(RID.SKWOPEN_WALL_OPENING);
		public static string SKWSURF_WALL_SURFACE => RC.GetStr(RID.SKWSURF_WALL_SURFACE);
		public static string SQ => RC.GetStr(RID.SQ);
		public static string SQUARE => RC.GetStr(RID.SQUARE);
		public static string SQUARE_METERS => RC.GetStr(RID.SQUARE_METERS);
		public static string STAIRCASE_L_SHAPED => RC.GetStr(RID.STAIRCASE_L_SHAPED);
		public static string STAIRCASE_REGULAR => RC.GetStr(RID.STAIRCASE_REGULAR);
		public static string STAIRCASE_REGULAR_WITH_LANDING => RC.GetStr(RID.STAIRCASE_REGULAR_WITH_LANDING);
		public static string STAIRCASE_T_SHAPED => RC.GetStr(RID.STAIRCASE_T_SHAPED);
		public static string STAIRCASE_U_SHAPED => RC.GetStr(RID.STAIRCASE_U_SHAPED);
		public static string STANDARD => RC.GetStr(RID.STANDARD);
		public static string STEP_FLASHING => RC.GetStr(RID.STEP_FLASHING);
		public static string STICK => RC.GetStr(RID.STICK);
		public static string T_RIDGE => RC.GetStr(RID.T_RIDGE);
		public static string T_VALLEY => RC.GetStr(RID.T_VALLEY);
		public static string TALL_DECK_RAILING_HEIGHT => RC.GetStr(RID.TALL_DECK_RAILING_HEIGHT);
		public static string TALL_WALL_HEIGHT_LOWERCASE => RC.GetStr(RID.TALL_WALL_HEIGHT_LOWERCASE);
		public static string TEXTURES => RC.GetStr(RID.TEXTURES);
		public static string THEME_DEFAULT => RC.GetStr(RID.THEME_DEFAULT);
		public static string THRESHOLD => RC.GetStr(RID.THRESHOLD);
		public static string TOTAL => RC.GetStr(RID.TOTAL);
		public static string TOTAL_AREA => RC.GetStr(RID.TOTAL_AREA);
		public static string TOTAL_EAVE_LEN => RC.GetStr(RID.TOTAL_EAVE_LEN);
		public static string TOTAL_FLASH_LEN => RC.GetStr(RID.TOTAL_FLASH_LEN);
		public static string TOTAL_HIP_LEN_LOWERCASE => RC.GetStr(RID.TOTAL_HIP_LEN_LOWERCASE);
		public static string TOTAL_RAKE_LEN => RC.GetStr(RID.TOTAL_RAKE_LEN);
		public static string TOTAL_RIDGE_LEN_LOWERCASE => RC.GetStr(RID.TOTAL_RIDGE_LEN_LOWERCASE);
		public static string TOTAL_ROOF_AREA => RC.GetStr(RID.TOTAL_ROOF_AREA);
		public static string TOTAL_ROOF_SQ => RC.GetStr(RID.TOTAL_ROOF_SQ);
		public static string TOTAL_ROOF_WASTE => RC.GetStr(RID.TOTAL_ROOF_WASTE);
		public static string TOTAL_STEPFLASH_LEN => RC.GetStr(RID.TOTAL_STEPFLASH_LEN);
		public static string TOTAL_TRAN_RID_LEN_LOWERCASE => RC.GetStr(RID.TOTAL_TRAN_RID_LEN_LOWERCASE);
		public static string TOTAL_TRAN_VAL_LEN_LOWERCASE => RC.GetStr(RID.TOTAL_TRAN_VAL_LEN_LOWERCASE);
		public static string TOTAL_VAL_LEN_LOWERCASE => RC.GetStr(RID.TOTAL_VAL_LEN_LOWERCASE);
		public static string TRIM_BOTTOM => RC.GetStr(RID.TRIM_BOTTOM);
		public static string TRIM_CORNER => RC.GetStr(RID.TRIM_CORNER);
		public static string TRIM_SIDE => RC.GetStr(RID.TRIM_SIDE);
		public static string TRIM_TOP => RC.GetStr(RID.TRIM_TOP);
		public static string TRIPLE => RC.GetStr(RID.TRIPLE);
		public static string UNDERLAY_OBJECT_FACE_COUNT => RC.GetStr(RID.UNDERLAY_OBJECT_FACE_COUNT);
		public static string UNDERLAY_OBJECT_LINE_COUNT => RC.GetStr(RID.UNDERLAY_OBJECT_LINE_COUNT);
		public static string UNDERLAY_OBJECT_MESH => RC.GetStr(RID.UNDERLAY_OBJECT_MESH);
		public static string UNDERLAY_OBJECT_POINT_CLOUD => RC.GetStr(RID.UNDERLAY_OBJECT_POINT_CLOUD);
		public static string UNDERLAY_OBJECT_POINT_COUNT => RC.GetStr(RID.UNDERLAY_OBJECT_POINT_COUNT);
		public static string UNDERLAY_OBJECT_POS_Z => RC.GetStr(RID.UNDERLAY_OBJECT_POS_Z);
		public static string UNDERLAY_OBJECT_RELATION_TO_LEVEL => RC.GetStr(RID.UNDERLAY_OBJECT_RELATION_TO_LEVEL);
		public static string UNDERLAY_OBJECT_RENDERING_MODE => RC.GetStr(RID.UNDERLAY_OBJECT_RENDERING_MODE);
		public static string UNDERLAYMENT => RC.GetStr(RID.UNDERLAYMENT);
		public static string UPPER_STAIRS => RC.GetStr(RID.UPPER_STAIRS);
		/// <summary>
		/// The VALIDATION_ERROR_ entries are twenty-two parameterless properties, ending with
		/// VALIDATION_ERROR_WALLS_OVERLAP. None takes a value. A message read through one of these
		/// members therefore can't name the particular wall, room or sector involved; any such
		/// detail has to be combined with it elsewhere.
		/// </summary>
		public static string VALIDATION_ERROR_DECK_TOO_SMALL => RC.GetStr(RID.VALIDATION_ERROR_DECK_TOO_SMALL);
		public static string VALIDATION_ERROR_FENCE_INSIDE_ROOM => RC.GetStr(RID.VALIDATION_ERROR_FENCE_INSIDE_ROOM);
		public static string VALIDATION_ERROR_FREE_WALL_TOO_CLOSE_TO_ARC_WALL => RC.GetStr(RID.VALIDATION_ERROR_FREE_WALL_TOO_CLOSE_TO_ARC_WALL);
		public static string VALIDATION_ERROR_FREE_WALL_TOO_SMALL => RC.GetStr(RID.VALIDATION_ERROR_FREE_WALL_TOO_SMALL);
		public static string VALIDATION_ERROR_INVALID_INTERSECTION => RC.GetStr(RID.VALIDATION_ERROR_INVALID_INTERSECTION);
		public static string VALIDATION_ERROR_INVALID_SNAP_LOCATION => RC.GetStr(RID.VALIDATION_ERROR_INVALID_SNAP_LOCATION);
		public static string VALIDATION_ERROR_INVALID_WALL_PLACEMENT => RC.GetStr(RID.VALIDATION_ERROR_INVALID_WALL_PLACEMENT);
		public static string VALIDATION_ERROR_POSSIBLY_REMOVING_VERTEX_ATTACHED_TO_OTHER_WALLS => RC.GetStr(RID.VALIDATION_ERROR_POSSIBLY_REMOVING_VERTEX_ATTACHED_TO_OTHER_WALLS);
		public static string VALIDATION_ERROR_ROOF_TOO_SMALL => RC.GetStr(RID.VALIDATION_ERROR_ROOF_TOO_SMALL);
		public static string VALIDATION_ERROR_ROOM_INSIDE_ROOM => RC.GetStr(RID.VALIDATION_ERROR_ROOM_INSIDE_ROOM);
		public static string VALIDATION_ERROR_ROOM_TOO_SMALL => RC.GetStr(RID.VALIDATION_ERROR_ROOM_TOO_SMALL);
		public static string VALIDATION_ERROR_ROOM_TOO_SMALL_OR_SELFINTERSECTING => RC.GetStr(RID.VALIDATION_ERROR_ROOM_TOO_SMALL_OR_SELFINTERSECTING);
		public static string VALIDATION_ERROR_ROOMS_OVERLAP => RC.GetStr(RID.VALIDATION_ERROR_ROOMS_OVERLAP);
		public static string VALIDATION_ERROR_SECTOR_IS_OUTSIDE_ROOM => RC.GetStr(RID.VALIDATION_ERROR_SECTOR_IS_OUTSIDE_ROOM);
		public static string VALIDATION_ERROR_SECTOR_OVERLAPS_ROOM => RC.GetStr(RID.VALIDATION_ERROR_SECTOR_OVERLAPS_ROOM);
		public static string VALIDATION_ERROR_SECTOR_TOO_SMALL => RC.GetStr(RID.VALIDATION_ERROR_SECTOR_TOO_SMALL);
		public static string VALIDATION_ERROR_SWEEP_ANGLES_TOO_DIFFERENT => RC.GetStr(RID.VALIDATION_ERROR_SWEEP_ANGLES_TOO_DIFFERENT);
		public static string VALIDATION_ERROR_VERT_TOO_CLOSE_TO_WALL => RC.GetStr(RID.VALIDATION_ERROR_VERT_TOO_CLOSE_TO_WALL);
		public static string VALIDATION_ERROR_WALL_OVERLAPS_SECTOR => RC.GetStr(RID.VALIDATION_ERROR_WALL_OVERLAPS_SECTOR);
		public static string VALIDATION_ERROR_WALLS_ARE_TOO_CLOSE_TO_EACH_OTHER => RC.GetStr(RID.VALIDATION_ERROR_WALLS_ARE_TOO_CLOSE_TO_EACH_OTHER);
		public static string VALIDATION_ERROR_WALLS_INTERSECT => RC.GetStr(RID.VALIDATION_ERROR_WALLS_INTERSECT);
		public static string VALIDATION_ERROR_WALLS_OVERLAP => RC.GetStr(RID.VALIDATION_ERROR_WALLS_OVERLAP);
		public static string VALLEY => RC.GetStr(RID.VALLEY);
		public static string VAR_ARC_RADIUS => RC.GetStr(RID.VAR_ARC_RADIUS);
		public static string VAR_CONTAINMENT_BARRIER_HEIGHT => RC.GetStr(RID.VAR_CONTAINMENT_BARRIER_HEIGHT);
		public static string VAR_CONTAINMENT_BARRIER_LENGTH => RC.GetStr(RID.VAR_CONTAINMENT_BARRIER_LENGTH);
		public static string VAR_DIST_ABOVE_GROUND => RC.GetStr(RID.VAR_DIST_ABOVE_GROUND);
		public static string VAR_FLOOR_AFFECTED_AREA => RC.GetStr(RID.VAR_FLOOR_AFFECTED_AREA);
		public static string VAR_FOOTER_LEN => RC.GetStr(RID.VAR_FOOTER_LEN);
		public static string VAR_HEADER_LEN => RC.GetStr(RID.VAR_HEADER_LEN);
		public static string VAR_LEGS_LEN => RC.GetStr(RID.VAR_LEGS_LEN);
		public static string VAR_LENGTH_OVERLAPPING_AFFECTED_AREA => RC.GetStr(RID.VAR_LENGTH_OVERLAPPING_AFFECTED_AREA);
		public static string VAR_LINEAR_AFFECTED_AREA => RC.GetStr(RID.VAR_LINEAR_AFFECTED_AREA);
		public static string VAR_OPENING_HEIGHT => RC.GetStr(RID.VAR_OPENING_HEIGHT);
		public static string VAR_OVERHANG => RC.GetStr(RID.VAR_OVERHANG);
		public static string VAR_PERIMETER_WALL => RC.GetStr(RID.VAR_PERIMETER_WALL);
		public static string VAR_RAWHEIGHT => RC.GetStr(RID.VAR_RAWHEIGHT);
		/// <summary>
		/// This pairs with VAR_RAWHEIGHT above. The method takes the face for the {0} in its key's
		/// comment, so VAR_RAWHEIGHT_OF_FACE(3) passes a boxed 3 for that slot. VAR_SLOPE_OF_FACE
		/// two lines down follows the same single-argument pattern beside its plain VAR_SLOPE.
		/// </summary>
		public static string VAR_RAWHEIGHT_OF_FACE(object arg0) => RC.GetStr(RID.VAR_RAWHEIGHT_OF_FACE, arg0);
		public static string VAR_SLOPE => RC.GetStr(RID.VAR_SLOPE);
		public static string VAR_SLOPE_OF_FACE(object arg0) => RC.GetStr(RID.VAR_SLOPE_OF_FACE, arg0);
		public static string VAR_TACKLESS_STRIP_GUARD => RC.GetStr(RID.VAR_TACKLESS_STRIP_GUARD);
		public static string VAR_TACKLESS_STRIP_LEN => RC.GetStr(RID.VAR_TACKLESS_STRIP_LEN);
		public static string VAR_TOTAL_AFFECTED_AREA => RC.GetStr(RID.VAR_TOTAL_AFFECTED_AREA);
		public static string VAR_VERTICAL_AREA_HEIGHT => RC.GetStr(RID.VAR_VERTICAL_AREA_HEIGHT);
		public static string VAR_VERTICAL_AREA_WIDTH => RC.GetStr(RID.VAR_VERTICAL_AREA_WIDTH);
		public static string VAR_WALL_AFFECTED_AREA => RC.GetStr(RID.VAR_WALL_AFFECTED_AREA);
		public static string VIEW_BTN_TEXT_FRAMING => RC.GetStr(RID.VIEW_BTN_TEXT_FRAMING);
		public static string VIEW_BTN_TEXT_GRID => RC.GetStr(RID.VIEW_BTN_TEXT_GRID);
		public static string VIEW_BTN_TEXT_OUTLINE => RC.GetStr(RID.VIEW_BTN_TEXT_OUTLINE);
		public static string VOLUME => RC.GetStr(RID.VOLUME);
		public static string VOLUME_IN_CF => RC.GetStr(RID.VOLUME_IN_CF);
		public static string VOLUME_IN_CY => RC.GetStr(RID.VOLUME_IN_CY);
		public static string VOLUME_LOWERCASE => RC.GetStr(RID.VOLUME_LOWERCASE);
		public static string WALL_AND_CEILING_AREA => RC.GetStr(RID.WALL_AND_CEILING_AREA);
		public static string WALL_SURFACE => RC.GetStr(RID.WALL_SURFACE);
		public static string WALL_TEXTURE => RC.GetStr(RID.WALL_TEXTURE);
		public static string WARNING_MSG_EXT_EDITOR_IMAGE_ENTER => RC.GetStr(RID.WARNING_MSG_EXT_EDITOR_IMAGE_ENTER);
		public static string WARNING_PASTE_ROOM_MISSING_LINE_ITEMS => RC.GetStr(RID.WARNING_PASTE_ROOM_MISSING_LINE_ITEMS);
		/// <summary>
		/// The WASTE_FOR_ entries are nine parameterless properties. Several of their keys'
		/// comments contain HTML-style markup. RS returns whatever RC.GetStr gives back, without
		/// escaping or stripping anything, so a caller that shows the result as plain text sees any
		/// markup as written.
		/// </summary>
		public static string WASTE_FOR_CREW_HANDLING => RC.GetStr(RID.WASTE_FOR_CREW_HANDLING);
		public static string WASTE_FOR_EAVE_STARTER => RC.GetStr(RID.WASTE_FOR_EAVE_STARTER);
		public static string WASTE_FOR_HIP_FACTOR => RC.GetStr(RID.WASTE_FOR_HIP_FACTOR);
		public static string WASTE_FOR_RAKE_EDGE => RC.GetStr(RID.WASTE_FOR_RAKE_EDGE);
		public static string WASTE_FOR_RAKE_STARTER => RC.GetStr(RID.WASTE_FOR_RAKE_STARTER);
		public static string WASTE_FOR_RIDGE_HIP_CAP => RC.GetStr(RID.WASTE_FOR_RIDGE_HIP_CAP);
		public static string WASTE_FOR_VALLEY_CLOSED_CUT => RC.GetStr(RID.WASTE_FOR_VALLEY_CLOSED_CUT);
		public static string WASTE_FOR_VALLEY_OPEN => RC.GetStr(RID.WASTE_FOR_VALLEY_OPEN);
		public static string WASTE_FOR_VALLEY_WOVEN => RC.GetStr(RID.WASTE_FOR_VALLEY_WOVEN);
		public static string WATER_MITIGATION_ZONE_VALIDATION_INVALID_CATEGORY => RC.GetStr(RID.WATER_MITIGATION_ZONE_VALIDATION_INVALID_CATEGORY);
		public static string WATER_MITIGATION_ZONE_VALIDATION_INVALID_NAME => RC.GetStr(RID.WATER_MITIGATION_ZONE_VALIDATION_INVALID_NAME);
		public static string WIDTH => RC.GetStr(RID.WIDTH);
		public static string YES => RC.GetStr(RID.YES);
		/// <summary>
		/// This is the last RS member. A new entry needs both a member here and a constant in RID,
		/// because every member reaches its key only through RID.
		/// </summary>
		public static string YES_TIMBER_STUD => RC.GetStr(RID.YES_TIMBER_STUD);


        //This file has been generated by the ResourceGenerator.  DO NOT CHANGE this file.

        //This file is to be used by both Client and Server.
        public static class RID {
			/// <summary>
			/// RID is nested inside RS, so code elsewhere names a key as RS.RID.X. Each value
			/// repeats its constant's name, and C# forbids two members with one name in a class, so
			/// no two keys here share a text. Being const, the values can serve as switch case
			/// labels and attribute arguments, which the RS properties cannot. They are also copied
			/// into each referencing assembly at compile time, so a changed value reaches another
			/// assembly only once that assembly is rebuilt.
			/// </summary>
			public const string _3D_GRID = "_3D_GRID";
			public const string ACT = "ACT";
			public const string ALL = "ALL";
			public const string ALL_FILES = "ALL_FILES";
			public const string AREA = "AREA";
			public const string AREA_IN_SY = "AREA_IN_SY";
			public const string AREA_LOWERCASE = "AREA_LOWERCASE";
			/// <summary>
			/// This is the key for the two-argument RS.AUDIT_PASTE_FROM_ESTIMATE. The comment
			/// beneath shows the two slots, and that method fills them with arg0 and then arg1.
			/// </summary>
			public const string AUDIT_PASTE_FROM_ESTIMATE = "AUDIT_PASTE_FROM_ESTIMATE";
				// **Auditing: BMR/BG paste a {0} into room ({1}) from estimate**
			public const string AUTO = "AUTO";
			public const string AUTO_CALC_INCLUDED_BUNDLE_IN_TOTAL = "AUTO_CALC_INCLUDED_BUNDLE_IN_TOTAL";
				// use the number above as roofing waste %\nignore custom waste factors on equipment?
			public const string AUTO_CALC_WASTE_NOTE_ERROR_MSG = "AUTO_CALC_WASTE_NOTE_ERROR_MSG";
				// **ERROR**: Unable to find file: autoCalcWasteNote.templ
			public const string AUTO_CALC_WASTE_TOOLTIP_RIDGE_HIP = "AUTO_CALC_WASTE_TOOLTIP_RIDGE_HIP";
				// **Display: Ridge Hip Cap Length Modified: ({0})**
			public const string AUTO_CALCULATED_WASTE = "AUTO_CALCULATED_WASTE";
				// <p>*Automatically calculated waste %:<br /><a href="nav://SketchCalc">Roofing Calcs</a>.</p>
			public const string AUTO_STRETCH = "AUTO_STRETCH";
			public const string BASE_TRIM = "BASE_TRIM";
			public const string BEARING_WALLS = "BEARING_WALLS";
			public const string BUNDLE_ROUNDING_ADD = "BUNDLE_ROUNDING_ADD";
			public const string CASING_BOTH = "CASING_BOTH";
			public const string CASING_IN = "CASING_IN";
			public const string CASING_OUT = "CASING_OUT";
			public const string CEILING_AREA = "CEILING_AREA";
			public const string CEILING_FINISH = "CEILING_FINISH";
			public const string CEILING_SURFACE = "CEILING_SURFACE";
			public const string CEILING_TEXTURE = "CEILING_TEXTURE";
			public const string CEILING_TRIM = "CEILING_TRIM";
			public const string CHAIR_RAIL = "CHAIR_RAIL";
			public const string COLLAR_TIE_TYPE_UI_NAMES_1 = "COLLAR_TIE_TYPE_UI_NAMES_1";
			public const string COLLAR_TIE_TYPE_UI_NAMES_2 = "COLLAR_TIE_TYPE_UI_NAMES_2";
			public const string COLLAR_TIE_TYPE_UI_NAMES_3 = "COLLAR_TIE_TYPE_UI_NAMES_3";
			public const string COLLAR_TIE_TYPE_UI_NAMES_4 = "COLLAR_TIE_TYPE_UI_NAMES_4";
			/// <summary>
			/// This key is used by RS.COMPOUND_FORMAT. Its two arguments line up with the {0} and
			/// {1} beneath, in that order.
			/// </summary>
			public const string COMPOUND_FORMAT = "COMPOUND_FORMAT";
				// {0} {1}
			public const string CONSTRUCTION = "CONSTRUCTION";
			public const string COVERING = "COVERING";
			public const string CUSTOM_REPORT_GROUP = "CUSTOM_REPORT_GROUP";
			public const string CUSTOM_ROOF_EDIT = "CUSTOM_ROOF_EDIT";
			public const string DECK = "DECK";
			public const string DEFUALT_START_GROUP_CODE = "DEFUALT_START_GROUP_CODE";
			public const string DESCRIPTION = "DESCRIPTION";
				// Description
			public const string DOCUMENT = "DOCUMENT";
			public const string DOUBLE = "DOUBLE";
			public const string DUTCH_HIP = "DUTCH_HIP";
			public const string EAVE = "EAVE";
			public const string EDGE_AUTO = "EDGE_AUTO";
			/// <summary>
			/// These are the evaluator message keys. RS exposes five of them as methods, exactly
			/// those whose comments below show numbered slots. All the others are read through
			/// plain properties.
			/// </summary>
			public const string EVAL_DIVIDE_BY_0 = "EVAL_DIVIDE_BY_0";
				// **EvalDiv: Divide by zero error
			public const string EVAL_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE = "EVAL_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE";
				// **Eval== Equals expecting operands of same type (could be a string typo)
			public const string EVAL_EXPECTING_A_STRING_FOR_PARAMETER = "EVAL_EXPECTING_A_STRING_FOR_PARAMETER";
				// **EvalFun Function [{0}] expecting a string for parameter: {1}
			public const string EVAL_FUNCTION_EXPECTING_A_BOOLEAN_FOR_PARAMETER = "EVAL_FUNCTION_EXPECTING_A_BOOLEAN_FOR_PARAMETER";
				// **EvalFun Function [{0}] expecting a boolean for parameter: {1}
			public const string EVAL_FUNCTION_EXPECTING_A_NUMERIC_FOR_PARAMETER = "EVAL_FUNCTION_EXPECTING_A_NUMERIC_FOR_PARAMETER";
				// **EvalFun Function [{0}] expecting a numeric for parameter: {1}
			public const string EVAL_FUNCTION_HAS_PARAMETERS_INSTEAD_OF = "EVAL_FUNCTION_HAS_PARAMETERS_INSTEAD_OF";
				// **EvalFun Function [{0}] has parameters: [{1}] instead of the expected: [{2}]
			public const string EVAL_FUNCTION_HAS_PARAMETERS_OUT_OF_RANGE = "EVAL_FUNCTION_HAS_PARAMETERS_OUT_OF_RANGE";
				// **EvalFun Function [{0}] has parameters: [{1}] but [{2}] were expected - [{3}] function specific parameter out of range.
			public const string EVAL_GREATER_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE = "EVAL_GREATER_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE";
				// **Eval> Greater than expecting operands of same type (could be a string typo)
			public const string EVAL_GREATER_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE = "EVAL_GREATER_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE";
				// **Eval>= Greater than or equal to expecting operands of same type (could be a string typo)
			public const string EVAL_IF_EXPECTING_A_BOOLEAN_FOR_PARAMETER_1 = "EVAL_IF_EXPECTING_A_BOOLEAN_FOR_PARAMETER_1";
				// **EvalIf expecting a boolean for parameter 1
			public const string EVAL_ILLEGAL_END_OPERATOR = "EVAL_ILLEGAL_END_OPERATOR";
				// **EvalEnd Illegal end operator
			public const string EVAL_ILLEGAL_NUMBER = "EVAL_ILLEGAL_NUMBER";
				// **EvalNum Illegal number
			public const string EVAL_ILLEGAL_OPERATOR = "EVAL_ILLEGAL_OPERATOR";
				// **EvalOpr Illegal operator
			public const string EVAL_ILLEGAL_TYPE = "EVAL_ILLEGAL_TYPE";
				// **EvalNum Illegal type
			public const string EVAL_IMPLIED_MULTIPLY_NOT_ALLOWED = "EVAL_IMPLIED_MULTIPLY_NOT_ALLOWED";
				// **EvalImp Implied multiply not allowed, must use the & sign
			public const string EVAL_LESS_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE = "EVAL_LESS_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE";
				// **Eval< Less than expecting operands of same type (could be a string typo)
			public const string EVAL_LESS_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE = "EVAL_LESS_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE";
				// **Eval<= Less than or equal to expecting operands of same type (could be a string typo)
			public const string EVAL_MISSING_LEFT_PAREN = "EVAL_MISSING_LEFT_PAREN";
				// **EvalMLP Missing left paren
			public const string EVAL_MISSING_OPERATOR = "EVAL_MISSING_OPERATOR";
				// **EvalMOP Missing operator
			public const string EVAL_MISSING_QUOTE = "EVAL_MISSING_QUOTE";
				// **EvalMQt Missing quote
			public const string EVAL_MISSING_RIGHT_PAREN = "EVAL_MISSING_RIGHT_PAREN";
				// **EvalMRP Missing right paren
			public const string EVAL_NEGATIVE_SQUARE_ROOT = "EVAL_NEGATIVE_SQUARE_ROOT";
				// **EvalSQ** Can't sqrt a negative number.
			public const string EVAL_NOT_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE = "EVAL_NOT_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE";
				// **Eval!= Not equals expecting operands of same type (could be a string typo)
			public const string EVAL_NZ_OPERATOR_OPERAND_TYPE_ERROR = "EVAL_NZ_OPERATOR_OPERAND_TYPE_ERROR";
				// **EvalNZ NZ operator required the second operand to be of the type of the first operand and it wasn't.
			public const string EVAL_UNDEFINED_VARIABLE = "EVAL_UNDEFINED_VARIABLE";
			public const string EVAL_UNKNOWN_OPERATOR = "EVAL_UNKNOWN_OPERATOR";
				// **EvalUnk Unknown operator
			public const string EVAL_USE_OF_STRING_TYPE = "EVAL_USE_OF_STRING_TYPE";
				// **EvalStr Use of string type Not supported yet
			public const string EVAL_WRONG_NUMBER_OF_PARAMETERS_IN_FUNCTION = "EVAL_WRONG_NUMBER_OF_PARAMETERS_IN_FUNCTION";
				// **EvalFun Wrong number of parameters in the function
			public const string EXTEND_ROOF_WALLS = "EXTEND_ROOF_WALLS";
			public const string EXTERIOR_DECK_RAILING_AREA = "EXTERIOR_DECK_RAILING_AREA";
			public const string EXTERIOR_LOOP = "EXTERIOR_LOOP";
			public const string EXTERIOR_WALL_AREA = "EXTERIOR_WALL_AREA";
			public const string EXTERIOR_WOLF = "EXTERIOR_WOLF";
			public const string EXTERIOR_WOP = "EXTERIOR_WOP";
			public const string EXTERIOR_WOSF = "EXTERIOR_WOSF";
			public const string EXTERIOR_WOSFD = "EXTERIOR_WOSFD";
			public const string FENCE = "FENCE";
			public const string FINISH = "FINISH";
			public const string FLASHING = "FLASHING";
			public const string FLOOR = "FLOOR";
			public const string FLOOR_AREA = "FLOOR_AREA";
			public const string FLOOR_PAD = "FLOOR_PAD";
			public const string FLOORING_HOLE = "FLOORING_HOLE";
			public const string FLOORING_MATERIALS_AREA = "FLOORING_MATERIALS_AREA";
			public const string FLOORING_MATERIALS_AREA_REMOVED = "FLOORING_MATERIALS_AREA_REMOVED";
			public const string FOOTINGS = "FOOTINGS";
			public const string FRAME = "FRAME";
			public const string GABLE = "GABLE";
			public const string GENERAL = "GENERAL";
			/// <summary>
			/// RID lists its keys in the same order as the members of RS, so the VALBENIX_ITEMS_
			/// keys sit here between GENERAL and HIGH_DETAIL as well. Keeping the two lists in step
			/// lets a reader confirm entry by entry that each member has its constant.
			/// </summary>
			public const string VALBENIX_ITEMS_ACTION_TOOLTIP_NONE = "VALBENIX_ITEMS_ACTION_TOOLTIP_NONE";
				// Do Nothing
			public const string VALBENIX_ITEMS_ACTION_TOOLTIP_REPAIRED = "VALBENIX_ITEMS_ACTION_TOOLTIP_REPAIRED";
				// Repaired
			public const string VALBENIX_ITEMS_ACTION_TOOLTIP_REPLACED = "VALBENIX_ITEMS_ACTION_TOOLTIP_REPLACED";
				// Replaced
			public const string VALBENIX_ITEMS_ACTION_TOOLTIP_UNDEFINED = "VALBENIX_ITEMS_ACTION_TOOLTIP_UNDEFINED";
				// (undefined)
			public const string VALBENIX_ITEMS_ACTION_TOOLTIP_USER_MARKED_REPLACED = "VALBENIX_ITEMS_ACTION_TOOLTIP_USER_MARKED_REPLACED";
				// User Marked Replaced
			public const string VALBENIX_ITEMS_ITEM_NOT_FOUND = "VALBENIX_ITEMS_ITEM_NOT_FOUND";
				// Not Found
			public const string VALBENIX_ITEMS_MENU_AFFECTED_AREA_FLOOD_LINE_NOT_ALLOWED = "VALBENIX_ITEMS_MENU_AFFECTED_AREA_FLOOD_LINE_NOT_ALLOWED";
				// **Context menu item: "Affected Area or Flood Line" not allowed
			public const string VALBENIX_ITEMS_SCRIPT_VERSION_NEWER_THAN_ENGINE = "VALBENIX_ITEMS_SCRIPT_VERSION_NEWER_THAN_ENGINE";
				// **Script version newer than use of engine ({0})
			public const string HIGH_DETAIL = "HIGH_DETAIL";
			public const string HIP_RIDGE = "HIP_RIDGE";
			public const string HIP_TYPE_UI_NAMES_0 = "HIP_TYPE_UI_NAMES_0";
			public const string HIP_TYPE_UI_NAMES_1 = "HIP_TYPE_UI_NAMES_1";
			public const string HIP_TYPE_UI_NAMES_2 = "HIP_TYPE_UI_NAMES_2";
			public const string HOLE = "HOLE";
			/// <summary>
			/// These IDS_ keys are all read through plain RS properties. None of the comments
			/// beneath shows a numbered slot, so no values are passed with them.
			/// </summary>
			public const string IDS_CANT_CREATE_SAME_SLOPES = "IDS_CANT_CREATE_SAME_SLOPES";
				// Can't create two roofs with the same slopes. Some of the ending points are too close to other edges.  Try moving some of the outline points.
			public const string IDS_INVALID_EAVE_HEIGHT_RAFTER_LENGTHS_LOCKED = "IDS_INVALID_EAVE_HEIGHT_RAFTER_LENGTHS_LOCKED";
				// You can not edit Lower Eave Height and Upper Rafter Length when Upper Rafter Length is locked.
			public const string IDS_INVALID_EAVE_HEIGHT_RIDGE_HEIGHT_LOCKED = "IDS_INVALID_EAVE_HEIGHT_RIDGE_HEIGHT_LOCKED";
				// You can not edit Lower Eave Height and Peak Height when Peak Height is locked.
			public const string IDS_INVALID_EAVE_HEIGHT_RIDGE_POS_LOCKED = "IDS_INVALID_EAVE_HEIGHT_RIDGE_POS_LOCKED";
				// You can not edit Lower Eave Height and Peak Position when Peak Position is locked.
			public const string IDS_INVALID_RAFTER_LENGTHS = "IDS_INVALID_RAFTER_LENGTHS";
				// Invalid rafter lengths. One or both rafter lengths is too large.\n\nPlease reduce the ridge distance or increase the pitch.
			public const string IDS_INVALID_RIDGE_POSITION_RAFTER_LENGTHS_LOCKED = "IDS_INVALID_RIDGE_POSITION_RAFTER_LENGTHS_LOCKED";
				// You can not edit Peak Position when Both Rafter Lengths are locked.
			public const string IDS_INVALID_ROOF_SPAN_RAFTER_LENGTH_LOCKED = "IDS_INVALID_ROOF_SPAN_RAFTER_LENGTH_LOCKED";
				// Please lock roof span and then try to unlock rafter length to edit roof span.
			public const string IDS_LOWER_RIDGE_PAST_MIDPOINT = "IDS_LOWER_RIDGE_PAST_MIDPOINT";
				// Ridge distance has exceeded the midpoint and will reverse the pitch on the opposite side
			public const string IDS_NEGATIVE_BARREL_ROOF_SLOPE = "IDS_NEGATIVE_BARREL_ROOF_SLOPE";
				// Ridge distance must result in a positive barrel roof slope
			public const string IDS_NEGATIVE_HEIGHT = "IDS_NEGATIVE_HEIGHT";
				// The height must be a positive number.
			public const string IDS_NEGATIVE_ROOF_SLOPE = "IDS_NEGATIVE_ROOF_SLOPE";
				// The ridge distance must be greater than zero
			public const string IDS_RIDGE_DIST_EXCEEDS_WIDTH = "IDS_RIDGE_DIST_EXCEEDS_WIDTH";
				// Invalid Peak Position
			public const string IDS_ROOF_WIDTH_TOO_SMALL = "IDS_ROOF_WIDTH_TOO_SMALL";
				// Roof is too small, cannot be shrunk any further
			public const string IDS_SHED_EAVE_HEIGHT_GREATER_THAN_RAFTER = "IDS_SHED_EAVE_HEIGHT_GREATER_THAN_RAFTER";
				// Eave Height can not be larger than Rafter Length
			public const string IDS_UNLOCK_ROOF_SPAN = "IDS_UNLOCK_ROOF_SPAN";
				// Please unlock roof span and then try to change roof width and roof depth.
			public const string IMAGE_BTN_TEXT_TEST_SQ = "IMAGE_BTN_TEXT_TEST_SQ";
			public const string IMAGE_FILE_FORMAT = "IMAGE_FILE_FORMAT";
			/// <summary>
			/// This is the key for the two-argument RS.IMAGE_NOTE_HAIL_AND_WIND. The second comment
			/// line below records which count belongs in which slot. The RS method forwards its
			/// arguments in that same order.
			/// </summary>
			public const string IMAGE_NOTE_HAIL_AND_WIND = "IMAGE_NOTE_HAIL_AND_WIND";
				// ({0} Hail + {1} Wind)
				// {0}: HailHits   {1}: WindHits
			public const string IMAGE_NOTE_HAIL_HIT = "IMAGE_NOTE_HAIL_HIT";
			public const string IMAGE_NOTE_HAIL_HITS_PLURAL = "IMAGE_NOTE_HAIL_HITS_PLURAL";
				// hail hits
			public const string IMAGE_NOTE_USER_MARKED_REPLACE = "IMAGE_NOTE_USER_MARKED_REPLACE";
				// User Marked Replace Face: {0}
			public const string IMAGE_NOTE_WIND_HIT = "IMAGE_NOTE_WIND_HIT";
			public const string IMAGE_NOTE_WIND_HITS_PLURAL = "IMAGE_NOTE_WIND_HITS_PLURAL";
				// wind hits
			public const string IMAGE_NOTE_WITHIN_TEST_AREA = "IMAGE_NOTE_WITHIN_TEST_AREA";
				// (within {0} Testing Square)
			public const string IMAGE_NOTE_X_ON_FACE = "IMAGE_NOTE_X_ON_FACE";
				// {0} on {1}
			public const string IMPORT_IMAGE_NOT_AVAILABLE = "IMPORT_IMAGE_NOT_AVAILABLE";
				// Image not available
			public const string INSULATION = "INSULATION";
			public const string INTERIOR_WALL_AREA = "INTERIOR_WALL_AREA";
			public const string INTERNAL_DECK_RAILING_AREA = "INTERNAL_DECK_RAILING_AREA";
			public const string INTERNAL_WALL_AREA = "INTERNAL_WALL_AREA";
			public const string INVALID_BARREL_ROOF = "INVALID_BARREL_ROOF";
				// Invalid barrel roof
			public const string INVALID_GABLE_ROOF_SLOPE = "INVALID_GABLE_ROOF_SLOPE";
				// Invalid gable roof slope
			public const string INVALID_SLED_ROOF_SLOPE_LENGTH = "INVALID_SLED_ROOF_SLOPE_LENGTH";
				// Invalid sled roof slope length
			public const string ITEM = "ITEM";
			public const string ITEM_QUALITY_AVERAGE = "ITEM_QUALITY_AVERAGE";
			public const string ITEM_QUALITY_DELUXE = "ITEM_QUALITY_DELUXE";
			public const string ITEM_QUALITY_MOBILE_HOME = "ITEM_QUALITY_MOBILE_HOME";
			public const string ITEM_QUALITY_PREMIUM = "ITEM_QUALITY_PREMIUM";
			public const string ITEM_QUALITY_UNFINISHED = "ITEM_QUALITY_UNFINISHED";
			public const string JOIST_HEIGHT = "JOIST_HEIGHT";
			public const string LABELS = "LABELS";
			public const string LANDING = "LANDING";
			/// <summary>
			/// LATITUDE_PARAM and LONGITUDE_PARAM are keys for one-argument RS methods. Each
			/// comment shows a single {0}, which that method's only argument fills.
			/// </summary>
			public const string LATITUDE_PARAM = "LATITUDE_PARAM";
				// Latitude: {0}
			public const string LENGTH = "LENGTH";
			public const string LEVEL = "LEVEL";
			public const string LEVEL_PROPERTIES_LEVEL_UNIQUE = "LEVEL_PROPERTIES_LEVEL_UNIQUE";
			public const string LINEAL_FEET_OF_FOOTINGS = "LINEAL_FEET_OF_FOOTINGS";
			public const string LINEAL_FEET_OF_WALLS = "LINEAL_FEET_OF_WALLS";
			public const string LINEAL_METERS_OF_FOOTINGS = "LINEAL_METERS_OF_FOOTINGS";
			public const string LINEAL_METERS_OF_WALLS = "LINEAL_METERS_OF_WALLS";
			public const string LOCKSET = "LOCKSET";
			public const string LONG_WALL_LENGTH = "LONG_WALL_LENGTH";
			public const string LONGITUDE_PARAM = "LONGITUDE_PARAM";
				// Longitude: {0}
			public const string LOWER_STAIRS = "LOWER_STAIRS";
			public const string MEASURE_TYPE_UI_NAMES_0 = "MEASURE_TYPE_UI_NAMES_0";
			public const string MEASURE_TYPE_UI_NAMES_1 = "MEASURE_TYPE_UI_NAMES_1";
			public const string MEASURE_TYPE_UI_NAMES_2 = "MEASURE_TYPE_UI_NAMES_2";
			public const string MEASURE_TYPE_UI_NAMES_3 = "MEASURE_TYPE_UI_NAMES_3";
			public const string MEASUREMENT_LOCKS = "MEASUREMENT_LOCKS";
				// lock the interior drywall measurements
			public const string MEASUREMENT_ROUNDING = "MEASUREMENT_ROUNDING";
			public const string MEASUREMENTS = "MEASUREMENTS";
			public const string MENU_GENERATE_ROOMS_FROM_SURFS = "MENU_GENERATE_ROOMS_FROM_SURFS";
			public const string MENU_PROPERTIES = "MENU_PROPERTIES";
			public const string MESH_ONLY_FILE_FILTER = "MESH_ONLY_FILE_FILTER";
			public const string MOBILE_COPY_PASTE = "MOBILE_COPY_PASTE";
			public const string MULTIPLE = "MULTIPLE";
			public const string NAME_ALREADY_USED = "NAME_ALREADY_USED";
				// This name is already used.
			public const string NO = "NO";
			public const string NO_OF_RISERS = "NO_OF_RISERS";
			public const string NONE = "NONE";
			public const string NOT_AVAILABLE = "NOT_AVAILABLE";
			public const string NOTE_INSTRUCTIONS = "NOTE_INSTRUCTIONS";
				// Use the Add Notes tool to draw the area requiring the soft demo.
			public const string NUMBER_OF_SQUARES_LOWERCASE = "NUMBER_OF_SQUARES_LOWERCASE";
			public const string OPTIONS_COLON = "OPTIONS_COLON";
			public const string OTHER_VARIABLES = "OTHER_VARIABLES";
			public const string PARAPET_CAP_LENGTH = "PARAPET_CAP_LENGTH";
			public const string PERIMETER_LOWERCASE = "PERIMETER_LOWERCASE";
			public const string PI_NOTE_INSTRUCTIONS = "PI_NOTE_INSTRUCTIONS";
			public const string PI_REQUEST = "PI_REQUEST";
			public const string POINT_CLOUD_ONLY_FILE_FILTER = "POINT_CLOUD_ONLY_FILE_FILTER";
			public const string PROPGROUPID_STAIRCASE = "PROPGROUPID_STAIRCASE";
			public const string QUANTITY_INITIAL_CAPS = "QUANTITY_INITIAL_CAPS";
			public const string RAKE = "RAKE";
			public const string REFERENCE_AREA = "REFERENCE_AREA";
			public const string REFERENCE_AREA_ABBREV = "REFERENCE_AREA_ABBREV";
			public const string RENDER_MODE_DEFAULT = "RENDER_MODE_DEFAULT";
			public const string RENDER_MODE_WIREFRAME = "RENDER_MODE_WIREFRAME";
			public const string RESEQUENCE_IDS_TOTAL_TOO_LARGE = "RESEQUENCE_IDS_TOTAL_TOO_LARGE";
			public const string RESEQUENCE_IDS_UNSAFE_WRAPPED = "RESEQUENCE_IDS_UNSAFE_WRAPPED";
			public const string RIDGE = "RIDGE";
			public const string ROOF_ANNOTATIONS = "ROOF_ANNOTATIONS";
			public const string ROOF_DIM_INVALID = "ROOF_DIM_INVALID";
				// Invalid roof depth and/or width.
			public const string ROOF_PROP_MEASURED_FROM_LEVEL = "ROOF_PROP_MEASURED_FROM_LEVEL";
			public const string ROOF_PROPS_ALL_LOCKED_MESSAGE = "ROOF_PROPS_ALL_LOCKED_MESSAGE";
				// Changing the value of this field will lock only the field due to all locked fields having constraints applied.
			public const string ROOF_PROPS_AUTO_ADJUSTED = "ROOF_PROPS_AUTO_ADJUSTED";
				// Set attribute causes significant change, auto-adjust to:
			public const string ROOF_REQUEST = "ROOF_REQUEST";
			public const string ROOF_TYPE_UI_NAMES_1 = "ROOF_TYPE_UI_NAMES_1";
			public const string ROOF_TYPE_UI_NAMES_2 = "ROOF_TYPE_UI_NAMES_2";
			public const string ROOF_TYPE_UI_NAMES_3 = "ROOF_TYPE_UI_NAMES_3";
			public const string ROOF_TYPE_UI_NAMES_4 = "ROOF_TYPE_UI_NAMES_4";
			public const string ROOF_TYPE_UI_NAMES_5 = "ROOF_TYPE_UI_NAMES_5";
			public const string ROOF_TYPE_UI_NAMES_6 = "ROOF_TYPE_UI_NAMES_6";
			public const string ROOF_TYPE_UI_NAMES_7 = "ROOF_TYPE_UI_NAMES_7";
			public const string ROOF_TYPE_UI_NAMES_8 = "ROOF_TYPE_UI_NAMES_8";
			public const string ROOF_TYPE_UI_NAMES_9 = "ROOF_TYPE_UI_NAMES_9";
			public const string ROOF_WALL = "ROOF_WALL";
			public const string ROOF_WIRE_FACE_FRAMING_AFFECTS_ENTIRE_ROOF = "ROOF_WIRE_FACE_FRAMING_AFFECTS_ENTIRE_ROOF";
				// You can only alter the wire face framing of the entire roof. Would you like to edit the entire roof?
			public const string ROOFS_OVERLAP = "ROOFS_OVERLAP";
				// Roofs Overlap!
			public const string ROOM = "ROOM";
			public const string ROOMS_BELOW_STAIRS = "ROOMS_BELOW_STAIRS";
			public const string ROOMS_VOLUME = "ROOMS_VOLUME";
			public const string SELECTIVE_VIEW_AREAS = "SELECTIVE_VIEW_AREAS";
			public const string SELECTIVE_VIEW_EXTERIORSURFACES = "SELECTIVE_VIEW_EXTERIORSURFACES";
			public const string SELECTIVE_VIEW_ROOFS = "SELECTIVE_VIEW_ROOFS";
			public const string SELECTIVE_VIEW_ROOMS = "SELECTIVE_VIEW_ROOMS";
			public const string SF = "SF";
			public const string SHEATHING = "SHEATHING";
			public const string SHOW_ABBREVIATED_NAMES = "SHOW_ABBREVIATED_NAMES";
			public const string SILL = "SILL";
			public const string SINGLE = "SINGLE";
			/// <summary>
			/// This is the key for RS.SKETCH_AREA_OF_FACE, whose one argument fills the {0} below.
			/// SKETCH_ITEM_NOT_PRESENT_IN_PL and SKETCH_NUMBER_OF_SQUARES_OF_FACE further down have
			/// the same one-slot shape and the same single-argument RS methods.
			/// </summary>
			public const string SKETCH_AREA_OF_FACE = "SKETCH_AREA_OF_FACE";
				// **Sketch file '...\\XXX.skf' Area of Face {0}.  Does not contain a SketchElementID.  Inserting one.
			public const string SKETCH_COUNT = "SKETCH_COUNT";
			public const string SKETCH_COUNT_LOWERCASE = "SKETCH_COUNT_LOWERCASE";
			public const string SKETCH_DOOR = "SKETCH_DOOR";
			public const string SKETCH_FLOOR_COVERING = "SKETCH_FLOOR_COVERING";
			public const string SKETCH_IH_TAG_BALUSTER_DOWEL = "SKETCH_IH_TAG_BALUSTER_DOWEL";
				// dowel
			public const string SKETCH_IH_TAG_BALUSTER_METAL = "SKETCH_IH_TAG_BALUSTER_METAL";
				// metal
			public const string SKETCH_IH_TAG_BALUSTER_SQUARE = "SKETCH_IH_TAG_BALUSTER_SQUARE";
				// square
			public const string SKETCH_IH_TAG_FALSE_CAP_TREADS_NO_RETURN = "SKETCH_IH_TAG_FALSE_CAP_TREADS_NO_RETURN";
				// false cap treads w/o return
			public const string SKETCH_IH_TAG_FALSE_CAP_TREADS_WITH_RETURN = "SKETCH_IH_TAG_FALSE_CAP_TREADS_WITH_RETURN";
				// false cap treads w/ return
			public const string SKETCH_IH_TAG_FINISH_TREAD = "SKETCH_IH_TAG_FINISH_TREAD";
				// finish treads
			public const string SKETCH_IH_TAG_FINISHED_RISERS = "SKETCH_IH_TAG_FINISHED_RISERS";
				// finished risers
			public const string SKETCH_IH_TAG_FITTING = "SKETCH_IH_TAG_FITTING";
				// fitting
			public const string SKETCH_IH_TAG_HANDRAIL = "SKETCH_IH_TAG_HANDRAIL";
				// handrail
			public const string SKETCH_IH_TAG_NEWEL_BOX = "SKETCH_IH_TAG_NEWEL_BOX";
				// newel box
			public const string SKETCH_IH_TAG_NEWEL_OVER_THE_POST = "SKETCH_IH_TAG_NEWEL_OVER_THE_POST";
				// newel over the post
			public const string SKETCH_IH_TAG_NEWEL_POST_TO_POST = "SKETCH_IH_TAG_NEWEL_POST_TO_POST";
				// newel post to post
			public const string SKETCH_IH_TAG_OTHERS = "SKETCH_IH_TAG_OTHERS";
				// others
			public const string SKETCH_IH_TAG_RAILING_SHOE = "SKETCH_IH_TAG_RAILING_SHOE";
				// railing shoe
			public const string SKETCH_IH_TAG_RAILING_WALL_CAP = "SKETCH_IH_TAG_RAILING_WALL_CAP";
				// railing wall cap
			public const string SKETCH_IH_TAG_ROUGH_RISERS = "SKETCH_IH_TAG_ROUGH_RISERS";
				// rough risers
			public const string SKETCH_IH_TAG_ROUGH_TREAD = "SKETCH_IH_TAG_ROUGH_TREAD";
				// rough treads
			public const string SKETCH_IH_TAG_SKIRT_APRON_OPEN_SIDE = "SKETCH_IH_TAG_SKIRT_APRON_OPEN_SIDE";
				// skirt or apron opense
			public const string SKETCH_IH_TAG_SKIRT_APRON_WALL_SIDE = "SKETCH_IH_TAG_SKIRT_APRON_WALL_SIDE";
				// skirt or apron wall side
			public const string SKETCH_IH_TAG_STARTING_STEP = "SKETCH_IH_TAG_STARTING_STEP";
				// starting step
			public const string SKETCH_IH_TAG_STRINGERS = "SKETCH_IH_TAG_STRINGERS";
				// stringers
			public const string SKETCH_IH_TAG_TURNOUT = "SKETCH_IH_TAG_TURNOUT";
				// turnout
			public const string SKETCH_IH_TAG_VOLUTE = "SKETCH_IH_TAG_VOLUTE";
				// volute
			public const string SKETCH_ITEM_NOT_PRESENT_IN_PL = "SKETCH_ITEM_NOT_PRESENT_IN_PL";
				// **Sketch file '...\\XXX.skf' Item: {0} not present in product library.  Replacing with Sketch3DLine.
			public const string SKETCH_NUMBER_OF_SQUARES_OF_FACE = "SKETCH_NUMBER_OF_SQUARES_OF_FACE";
				// **Sketch file '...\\XXX.skf' Number of Squares of Face {0}.  Does not contain a SketchElementID.  Inserting one.
			public const string SKETCH_ROOF_AS_WIREFRAME = "SKETCH_ROOF_AS_WIREFRAME";
				// This roof property group contains square footage as wire faces.  Would you like to convert it to a normal roof?
			public const string SKETCH_ROOF_ICE_WATER_BARRIER_AREA = "SKETCH_ROOF_ICE_WATER_BARRIER_AREA";
			public const string SKETCH_ROOF_ICE_WATER_BARRIER_AREA_FACE = "SKETCH_ROOF_ICE_WATER_BARRIER_AREA_FACE";
				// Ice & Water Barrier Area for Face: {0}
			public const string SKETCH_ROOF_UNDERLAY_AREA = "SKETCH_ROOF_UNDERLAY_AREA";
			public const string SKETCH_ROOF_UNDERLAY_AREA_FACE = "SKETCH_ROOF_UNDERLAY_AREA_FACE";
				// Underlayment Area for Face: {0}
			public const string SKETCH_SURFACE_AREA = "SKETCH_SURFACE_AREA";
			public const string SKETCH_TOTAL_PERIM_LEN = "SKETCH_TOTAL_PERIM_LEN";
			public const string SKETCH_WINDOW = "SKETCH_WINDOW";
			public const string SKPROP_YESNO_NO = "SKPROP_YESNO_NO";
			/// <summary>
			/// The EAVE_ABOVE/EAVE_BELOW keys and the RELATION_ABOVE/RELATION_BELOW keys come in
			/// pairs whose comments differ only in the direction word. Each key is still separate,
			/// and each is read through its own parameterless RS property.
			/// </summary>
			public const string SKPROPDEF_EAVE_ABOVE = "SKPROPDEF_EAVE_ABOVE";
				// Level intersect above
			public const string SKPROPDEF_EAVE_BELOW = "SKPROPDEF_EAVE_BELOW";
				// Level intersect below
			public const string SKPROPDEF_EAVE_HEIGHT = "SKPROPDEF_EAVE_HEIGHT";
			public const string SKPROPDEF_EAVE_HEIGHTS = "SKPROPDEF_EAVE_HEIGHTS";
			public const string SKPROPDEF_EAVE_LOWER_HEIGHT = "SKPROPDEF_EAVE_LOWER_HEIGHT";
			public const string SKPROPDEF_EAVE_UPPER_HEIGHT = "SKPROPDEF_EAVE_UPPER_HEIGHT";
			public const string SKPROPDEF_EXTEND_ROOF_WALLS_AUTO = "SKPROPDEF_EXTEND_ROOF_WALLS_AUTO";
			public const string SKPROPDEF_EXTEND_ROOF_WALLS_MANUAL = "SKPROPDEF_EXTEND_ROOF_WALLS_MANUAL";
			public const string SKPROPDEF_FENCE_HEIGHT = "SKPROPDEF_FENCE_HEIGHT";
			public const string SKPROPDEF_GOES_TO_BOTH_FLOOR_CEIL = "SKPROPDEF_GOES_TO_BOTH_FLOOR_CEIL";
				// Goes to both Floor & Ceiling
			public const string SKPROPDEF_GOES_TO_CEILING = "SKPROPDEF_GOES_TO_CEILING";
				// Goes to Ceiling
			public const string SKPROPDEF_GOES_TO_FLOOR = "SKPROPDEF_GOES_TO_FLOOR";
				// Goes to Floor
			public const string SKPROPDEF_GOES_TO_NEITHER = "SKPROPDEF_GOES_TO_NEITHER";
				// Goes to neither Floor nor Ceiling
			public const string SKPROPDEF_OVERHANG_OFFSET_TOOL_TIP = "SKPROPDEF_OVERHANG_OFFSET_TOOL_TIP";
				// Offset of the roof overhang from outer edges of the roof
			public const string SKPROPDEF_PEAK_HEIGHT_ABBREV = "SKPROPDEF_PEAK_HEIGHT_ABBREV";
			public const string SKPROPDEF_RELATION_ABOVE = "SKPROPDEF_RELATION_ABOVE";
				// Above this level
			public const string SKPROPDEF_RELATION_BELOW = "SKPROPDEF_RELATION_BELOW";
				// Below this level
			public const string SKPROPDEF_RENDER_MATERIAL = "SKPROPDEF_RENDER_MATERIAL";
			public const string SKPROPDEF_RENDER_MATERIAL_CEILING = "SKPROPDEF_RENDER_MATERIAL_CEILING";
			public const string SKPROPDEF_RENDER_MATERIAL_FACIA = "SKPROPDEF_RENDER_MATERIAL_FACIA";
			public const string SKPROPDEF_RENDER_MATERIAL_FLOOR = "SKPROPDEF_RENDER_MATERIAL_FLOOR";
			public const string SKPROPDEF_RENDER_MATERIAL_RISER = "SKPROPDEF_RENDER_MATERIAL_RISER";
			public const string SKPROPDEF_RENDER_MATERIAL_ROOF = "SKPROPDEF_RENDER_MATERIAL_ROOF";
			public const string SKPROPDEF_RENDER_MATERIAL_SECTOR_CHIMNEY = "SKPROPDEF_RENDER_MATERIAL_SECTOR_CHIMNEY";
			public const string SKPROPDEF_RENDER_MATERIAL_SECTOR_CHIMNEY_CAP = "SKPROPDEF_RENDER_MATERIAL_SECTOR_CHIMNEY_CAP";
			public const string SKPROPDEF_RENDER_MATERIAL_SOFFIT = "SKPROPDEF_RENDER_MATERIAL_SOFFIT";
			public const string SKPROPDEF_RENDER_MATERIAL_SURFACE = "SKPROPDEF_RENDER_MATERIAL_SURFACE";
			public const string SKPROPDEF_RENDER_MATERIAL_TREAD = "SKPROPDEF_RENDER_MATERIAL_TREAD";
			public const string SKPROPDEF_RENDER_MATERIAL_WIRE_FACE = "SKPROPDEF_RENDER_MATERIAL_WIRE_FACE";
			public const string SKPROPDEF_RIDGE_LENGTH_TRUNCATED = "SKPROPDEF_RIDGE_LENGTH_TRUNCATED";
			public const string SKPROPDEF_RISER_HEIGHT = "SKPROPDEF_RISER_HEIGHT";
			public const string SKPROPDEF_ROOF_COLOR = "SKPROPDEF_ROOF_COLOR";
			public const string SKPROPDEF_ROOF_JOIST_CENTERS = "SKPROPDEF_ROOF_JOIST_CENTERS";
			public const string SKPROPDEF_ROOF_TEXTURE = "SKPROPDEF_ROOF_TEXTURE";
			public const string SKPROPDEF_ROOF_TRUSS_CENTERS = "SKPROPDEF_ROOF_TRUSS_CENTERS";
			public const string SKPROPDEF_SECTOR_READING_DAY = "SKPROPDEF_SECTOR_READING_DAY";
				// Day#
			public const string SKPROPDEF_SECTOR_READING_DAY_GROUP = "SKPROPDEF_SECTOR_READING_DAY_GROUP";
			public const string SKPROPDEF_SECTOR_READING_EQUIP_HOURS = "SKPROPDEF_SECTOR_READING_EQUIP_HOURS";
			public const string SKPROPDEF_SECTOR_READING_EQUIP_VALUE = "SKPROPDEF_SECTOR_READING_EQUIP_VALUE";
			public const string SKPROPDEF_SECTOR_READING_GPP = "SKPROPDEF_SECTOR_READING_GPP";
			public const string SKPROPDEF_SECTOR_READING_HUMIDITY = "SKPROPDEF_SECTOR_READING_HUMIDITY";
			public const string SKPROPDEF_SECTOR_READING_NOTE = "SKPROPDEF_SECTOR_READING_NOTE";
			public const string SKPROPDEF_SECTOR_READING_SATURATION = "SKPROPDEF_SECTOR_READING_SATURATION";
			public const string SKPROPDEF_SECTOR_READING_TEMPERATURE = "SKPROPDEF_SECTOR_READING_TEMPERATURE";
			public const string SKPROPDEF_TREAD_DEPTH = "SKPROPDEF_TREAD_DEPTH";
			public const string SKPROPDEF_TREAD_OVERHANG = "SKPROPDEF_TREAD_OVERHANG";
			public const string SKREFLINE_REFERENCE_LINE = "SKREFLINE_REFERENCE_LINE";
			public const string SKREFPT_REFERENCE_POINT = "SKREFPT_REFERENCE_POINT";
			public const string SKROOM_ROOM = "SKROOM_ROOM";
			public const string SKSTCASE_STAIRCASE = "SKSTCASE_STAIRCASE";
			public const string SKSTDROOF_STANDARD_ROOF = "SKSTDROOF_STANDARD_ROOF";
			/// <summary>
			/// The meter units key is SKT_DIM_METERS_UNITS, with an S, while the foot, inch and
			/// yard units keys are SKT_DIM_FOOT_UNITS, SKT_DIM_INCH_UNITS and SKT_DIM_YARD_UNITS.
			/// Code that builds a key name from a unit word has to allow for that difference, or it
			/// produces a name with no constant here.
			/// </summary>
			public const string SKT_DIM_FOOT = "SKT_DIM_FOOT";
			public const string SKT_DIM_FOOT_PLURAL = "SKT_DIM_FOOT_PLURAL";
			public const string SKT_DIM_FOOT_UNITS = "SKT_DIM_FOOT_UNITS";
			public const string SKT_DIM_INCH = "SKT_DIM_INCH";
			public const string SKT_DIM_INCH_PLURAL = "SKT_DIM_INCH_PLURAL";
			public const string SKT_DIM_INCH_UNITS = "SKT_DIM_INCH_UNITS";
			public const string SKT_DIM_METER = "SKT_DIM_METER";
			public const string SKT_DIM_METER_PLURAL = "SKT_DIM_METER_PLURAL";
			public const string SKT_DIM_METERS_UNITS = "SKT_DIM_METERS_UNITS";
			public const string SKT_DIM_SQUARE_PLURAL = "SKT_DIM_SQUARE_PLURAL";
			public const string SKT_DIM_SQUARE_UNITS = "SKT_DIM_SQUARE_UNITS";
			public const string SKT_DIM_YARD = "SKT_DIM_YARD";
			public const string SKT_DIM_YARD_PLURAL = "SKT_DIM_YARD_PLURAL";
			public const string SKT_DIM_YARD_UNITS = "SKT_DIM_YARD_UNITS";
			public const string SKT_DT_BIFOLD = "SKT_DT_BIFOLD";
			public const string SKT_DT_DUTCH = "SKT_DT_DUTCH";
			public const string SKT_DT_GATE = "SKT_DT_GATE";
			public const string SKT_DT_OVERHEAD = "SKT_DT_OVERHEAD";
			public const string SKT_DT_POCKET = "SKT_DT_POCKET";
			public const string SKT_DT_SLIDING = "SKT_DT_SLIDING";
			public const string SKT_RESULT_BAD_CUSTOM_GROUP_NAME = "SKT_RESULT_BAD_CUSTOM_GROUP_NAME";
			public const string SKT_RESULT_BAD_EAVE_UPPER_LOWER = "SKT_RESULT_BAD_EAVE_UPPER_LOWER";
			public const string SKT_RESULT_BAD_FLOOR_HEIGHT = "SKT_RESULT_BAD_FLOOR_HEIGHT";
			public const string SKT_ROOF_LINE = "SKT_ROOF_LINE";
			public const string SKT_SECTOR_MUST_BE_CONTAINED_IN_A_SINGLE_FACE = "SKT_SECTOR_MUST_BE_CONTAINED_IN_A_SINGLE_FACE";
			public const string SKT_SHAPE_MUST_BE_CONTAINED_IN_A_SINGLE_FACE = "SKT_SHAPE_MUST_BE_CONTAINED_IN_A_SINGLE_FACE";
			public const string SKWALL_EXTERIOR = "SKWALL_EXTERIOR";
			public const string SKWALL_WALL = "SKWALL_WALL";
			public const string SKWALL_WALL_ELEVATION_VIEW = "SKWALL_WALL_ELEVATION_VIEW";
			public const string SKWOPEN_WALL_OPENING = "SKWOPEN_WALL_OPENING";
			public const string SKWSURF_WALL_SURFACE = "SKWSURF_WALL_SURFACE";
			public const string SQ = "SQ";
			public const string SQUARE = "SQUARE";
			public const string SQUARE_METERS = "SQUARE_METERS";
			/// <summary>
			/// These are the five staircase shape keys, each read through a plain RS property.
			/// Their comments give short lowercase shape names, and no values are passed with them.
			/// </summary>
			public const string STAIRCASE_L_SHAPED = "STAIRCASE_L_SHAPED";
				// l-shaped
			public const string STAIRCASE_REGULAR = "STAIRCASE_REGULAR";
				// regular
			public const string STAIRCASE_REGULAR_WITH_LANDING = "STAIRCASE_REGULAR_WITH_LANDING";
				// regular with landing
			public const string STAIRCASE_T_SHAPED = "STAIRCASE_T_SHAPED";
				// t-shaped
			public const string STAIRCASE_U_SHAPED = "STAIRCASE_U_SHAPED";
				// u-shaped
			public const string STANDARD = "STANDARD";
			public const string STEP_FLASHING = "STEP_FLASHING";
			public const string STICK = "STICK";
			public const string T_RIDGE = "T_RIDGE";
			public const string T_VALLEY = "T_VALLEY";
			public const string TALL_DECK_RAILING_HEIGHT = "TALL_DECK_RAILING_HEIGHT";
				// Tall deck railing height
			public const string TALL_WALL_HEIGHT_LOWERCASE = "TALL_WALL_HEIGHT_LOWERCASE";
			public const string TEXTURES = "TEXTURES";
			public const string THEME_DEFAULT = "THEME_DEFAULT";
				// Default
			public const string THRESHOLD = "THRESHOLD";
			public const string TOTAL = "TOTAL";
			public const string TOTAL_AREA = "TOTAL_AREA";
			public const string TOTAL_EAVE_LEN = "TOTAL_EAVE_LEN";
			public const string TOTAL_FLASH_LEN = "TOTAL_FLASH_LEN";
			public const string TOTAL_HIP_LEN_LOWERCASE = "TOTAL_HIP_LEN_LOWERCASE";
			public const string TOTAL_RAKE_LEN = "TOTAL_RAKE_LEN";
			public const string TOTAL_RIDGE_LEN_LOWERCASE = "TOTAL_RIDGE_LEN_LOWERCASE";
			public const string TOTAL_ROOF_AREA = "TOTAL_ROOF_AREA";
			public const string TOTAL_ROOF_SQ = "TOTAL_ROOF_SQ";
			public const string TOTAL_ROOF_WASTE = "TOTAL_ROOF_WASTE";
			public const string TOTAL_STEPFLASH_LEN = "TOTAL_STEPFLASH_LEN";
			public const string TOTAL_TRAN_RID_LEN_LOWERCASE = "TOTAL_TRAN_RID_LEN_LOWERCASE";
			public const string TOTAL_TRAN_VAL_LEN_LOWERCASE = "TOTAL_TRAN_VAL_LEN_LOWERCASE";
			public const string TOTAL_VAL_LEN_LOWERCASE = "TOTAL_VAL_LEN_LOWERCASE";
			public const string TRIM_BOTTOM = "TRIM_BOTTOM";
			public const string TRIM_CORNER = "TRIM_CORNER";
			public const string TRIM_SIDE = "TRIM_SIDE";
			public const string TRIM_TOP = "TRIM_TOP";
			public const string TRIPLE = "TRIPLE";
			public const string UNDERLAY_OBJECT_FACE_COUNT = "UNDERLAY_OBJECT_FACE_COUNT";
			public const string UNDERLAY_OBJECT_LINE_COUNT = "UNDERLAY_OBJECT_LINE_COUNT";
			public const string UNDERLAY_OBJECT_MESH = "UNDERLAY_OBJECT_MESH";
			public const string UNDERLAY_OBJECT_POINT_CLOUD = "UNDERLAY_OBJECT_POINT_CLOUD";
			public const string UNDERLAY_OBJECT_POINT_COUNT = "UNDERLAY_OBJECT_POINT_COUNT";
			public const string UNDERLAY_OBJECT_POS_Z = "UNDERLAY_OBJECT_POS_Z";
			public const string UNDERLAY_OBJECT_RELATION_TO_LEVEL = "UNDERLAY_OBJECT_RELATION_TO_LEVEL";
			public const string UNDERLAY_OBJECT_RENDERING_MODE = "UNDERLAY_OBJECT_RENDERING_MODE";
			public const string UNDERLAYMENT = "UNDERLAYMENT";
			public const string UPPER_STAIRS = "UPPER_STAIRS";
			public const string VALIDATION_ERROR_DECK_TOO_SMALL = "VALIDATION_ERROR_DECK_TOO_SMALL";
			public const string VALIDATION_ERROR_FENCE_INSIDE_ROOM = "VALIDATION_ERROR_FENCE_INSIDE_ROOM";
			public const string VALIDATION_ERROR_FREE_WALL_TOO_CLOSE_TO_ARC_WALL = "VALIDATION_ERROR_FREE_WALL_TOO_CLOSE_TO_ARC_WALL";
			public const string VALIDATION_ERROR_FREE_WALL_TOO_SMALL = "VALIDATION_ERROR_FREE_WALL_TOO_SMALL";
			public const string VALIDATION_ERROR_INVALID_INTERSECTION = "VALIDATION_ERROR_INVALID_INTERSECTION";
			public const string VALIDATION_ERROR_INVALID_SNAP_LOCATION = "VALIDATION_ERROR_INVALID_SNAP_LOCATION";
			public const string VALIDATION_ERROR_INVALID_WALL_PLACEMENT = "VALIDATION_ERROR_INVALID_WALL_PLACEMENT";
			public const string VALIDATION_ERROR_POSSIBLY_REMOVING_VERTEX_ATTACHED_TO_OTHER_WALLS = "VALIDATION_ERROR_POSSIBLY_REMOVING_VERTEX_ATTACHED_TO_OTHER_WALLS";
			public const string VALIDATION_ERROR_ROOF_TOO_SMALL = "VALIDATION_ERROR_ROOF_TOO_SMALL";
			public const string VALIDATION_ERROR_ROOM_INSIDE_ROOM = "VALIDATION_ERROR_ROOM_INSIDE_ROOM";
			public const string VALIDATION_ERROR_ROOM_TOO_SMALL = "VALIDATION_ERROR_ROOM_TOO_SMALL";
			public const string VALIDATION_ERROR_ROOM_TOO_SMALL_OR_SELFINTERSECTING = "VALIDATION_ERROR_ROOM_TOO_SMALL_OR_SELFINTERSECTING";
			public const string VALIDATION_ERROR_ROOMS_OVERLAP = "VALIDATION_ERROR_ROOMS_OVERLAP";
			public const string VALIDATION_ERROR_SECTOR_IS_OUTSIDE_ROOM = "VALIDATION_ERROR_SECTOR_IS_OUTSIDE_ROOM";
			public const string VALIDATION_ERROR_SECTOR_OVERLAPS_ROOM = "VALIDATION_ERROR_SECTOR_OVERLAPS_ROOM";
			public const string VALIDATION_ERROR_SECTOR_TOO_SMALL = "VALIDATION_ERROR_SECTOR_TOO_SMALL";
			public const string VALIDATION_ERROR_SWEEP_ANGLES_TOO_DIFFERENT = "VALIDATION_ERROR_SWEEP_ANGLES_TOO_DIFFERENT";
			public const string VALIDATION_ERROR_VERT_TOO_CLOSE_TO_WALL = "VALIDATION_ERROR_VERT_TOO_CLOSE_TO_WALL";
			public const string VALIDATION_ERROR_WALL_OVERLAPS_SECTOR = "VALIDATION_ERROR_WALL_OVERLAPS_SECTOR";
			public const string VALIDATION_ERROR_WALLS_ARE_TOO_CLOSE_TO_EACH_OTHER = "VALIDATION_ERROR_WALLS_ARE_TOO_CLOSE_TO_EACH_OTHER";
			public const string VALIDATION_ERROR_WALLS_INTERSECT = "VALIDATION_ERROR_WALLS_INTERSECT";
			public const string VALIDATION_ERROR_WALLS_OVERLAP = "VALIDATION_ERROR_WALLS_OVERLAP";
			public const string VALLEY = "VALLEY";
			public const string VAR_ARC_RADIUS = "VAR_ARC_RADIUS";
			public const string VAR_CONTAINMENT_BARRIER_HEIGHT = "VAR_CONTAINMENT_BARRIER_HEIGHT";
			public const string VAR_CONTAINMENT_BARRIER_LENGTH = "VAR_CONTAINMENT_BARRIER_LENGTH";
			public const string VAR_DIST_ABOVE_GROUND = "VAR_DIST_ABOVE_GROUND";
			public const string VAR_FLOOR_AFFECTED_AREA = "VAR_FLOOR_AFFECTED_AREA";
			public const string VAR_FOOTER_LEN = "VAR_FOOTER_LEN";
			public const string VAR_HEADER_LEN = "VAR_HEADER_LEN";
			public const string VAR_LEGS_LEN = "VAR_LEGS_LEN";
			public const string VAR_LENGTH_OVERLAPPING_AFFECTED_AREA = "VAR_LENGTH_OVERLAPPING_AFFECTED_AREA";
			public const string VAR_LINEAR_AFFECTED_AREA = "VAR_LINEAR_AFFECTED_AREA";
			public const string VAR_OPENING_HEIGHT = "VAR_OPENING_HEIGHT";
			public const string VAR_OVERHANG = "VAR_OVERHANG";
			public const string VAR_PERIMETER_WALL = "VAR_PERIMETER_WALL";
			public const string VAR_RAWHEIGHT = "VAR_RAWHEIGHT";
			/// <summary>
			/// This is the key for the one-argument RS.VAR_RAWHEIGHT_OF_FACE. The VAR_SLOPE_OF_FACE
			/// key below follows the same pattern, with its own comment and a single slot.
			/// </summary>
			public const string VAR_RAWHEIGHT_OF_FACE = "VAR_RAWHEIGHT_OF_FACE";
				// RawHeightOfFace{0}
			public const string VAR_SLOPE = "VAR_SLOPE";
			public const string VAR_SLOPE_OF_FACE = "VAR_SLOPE_OF_FACE";
				// SlopeOfFace{0}
			public const string VAR_TACKLESS_STRIP_GUARD = "VAR_TACKLESS_STRIP_GUARD";
			public const string VAR_TACKLESS_STRIP_LEN = "VAR_TACKLESS_STRIP_LEN";
			public const string VAR_TOTAL_AFFECTED_AREA = "VAR_TOTAL_AFFECTED_AREA";
			public const string VAR_VERTICAL_AREA_HEIGHT = "VAR_VERTICAL_AREA_HEIGHT";
			public const string VAR_VERTICAL_AREA_WIDTH = "VAR_VERTICAL_AREA_WIDTH";
			public const string VAR_WALL_AFFECTED_AREA = "VAR_WALL_AFFECTED_AREA";
			public const string VIEW_BTN_TEXT_FRAMING = "VIEW_BTN_TEXT_FRAMING";
			public const string VIEW_BTN_TEXT_GRID = "VIEW_BTN_TEXT_GRID";
			public const string VIEW_BTN_TEXT_OUTLINE = "VIEW_BTN_TEXT_OUTLINE";
			public const string VOLUME = "VOLUME";
			public const string VOLUME_IN_CF = "VOLUME_IN_CF";
			public const string VOLUME_IN_CY = "VOLUME_IN_CY";
			public const string VOLUME_LOWERCASE = "VOLUME_LOWERCASE";
			public const string WALL_AND_CEILING_AREA = "WALL_AND_CEILING_AREA";
			public const string WALL_SURFACE = "WALL_SURFACE";
			public const string WALL_TEXTURE = "WALL_TEXTURE";
			public const string WARNING_MSG_EXT_EDITOR_IMAGE_ENTER = "WARNING_MSG_EXT_EDITOR_IMAGE_ENTER";
				// Pasting anything that is not a jpg image will cause entering Image Editor. Are you sure you want to continue?
			public const string WARNING_PASTE_ROOM_MISSING_LINE_ITEMS = "WARNING_PASTE_ROOM_MISSING_LINE_ITEMS";
			/// <summary>
			/// These are the WASTE_FOR_ keys. Where a comment follows, it is HTML-like text. The RS
			/// properties return whatever RC.GetStr produces for these keys without altering it.
			/// </summary>
			public const string WASTE_FOR_CREW_HANDLING = "WASTE_FOR_CREW_HANDLING";
				// <p>*Auto-calculated waste%: Crew Handling/Site Waste for TG.<br /><a href="nav://SketchCalc">Roofing Calcs</a>.</p>
			public const string WASTE_FOR_EAVE_STARTER = "WASTE_FOR_EAVE_STARTER";
				// <p>*Auto-calculated waste%: Eave Starter auto-calced for Eave length.<br /><a href="nav://SketchCalc">Roofing Calcs</a><br /><a href="nav://EditMaterials">Edit Materials</a></p>
			public const string WASTE_FOR_HIP_FACTOR = "WASTE_FOR_HIP_FACTOR";
				// <p>*Auto-calculated waste%: Based on Hip to Ridge ratio and Pitch.<br /><a href="nav://SketchCalc">Roofing Calcs</a>.</p>
			public const string WASTE_FOR_RAKE_EDGE = "WASTE_FOR_RAKE_EDGE";
				// <p>*Auto-calculated waste% : Rake Edge auto-calced for Rake length.<br /><a href="nav://SketchCalc">Roofing Calcs</a><br /><a href="nav://EditMaterials">Edit Materials</a></p>
			public const string WASTE_FOR_RAKE_STARTER = "WASTE_FOR_RAKE_STARTER";
			public const string WASTE_FOR_RIDGE_HIP_CAP = "WASTE_FOR_RIDGE_HIP_CAP";
			public const string WASTE_FOR_VALLEY_CLOSED_CUT = "WASTE_FOR_VALLEY_CLOSED_CUT";
				// <p>*Auto-calculated waste%: Valley Closed Cut auto-calced based on pitch.<br /><a href="nav://SketchCalc">Roofing Calcs</a><br /><a href="nav://SketchEdit">Edit Measurements</a></p>
			public const string WASTE_FOR_VALLEY_OPEN = "WASTE_FOR_VALLEY_OPEN";
			public const string WASTE_FOR_VALLEY_WOVEN = "WASTE_FOR_VALLEY_WOVEN";
				// <p>*Auto-calculated waste%: Valley Woven auto-calced based on pitch.<br /><a href="nav://SketchCalc">Roofing Calcs</a><br /><a href="nav://SketchEdit">Edit Measurements</a></p>
			public const string WATER_MITIGATION_ZONE_VALIDATION_INVALID_CATEGORY = "WATER_MITIGATION_ZONE_VALIDATION_INVALID_CATEGORY";
			public const string WATER_MITIGATION_ZONE_VALIDATION_INVALID_NAME = "WATER_MITIGATION_ZONE_VALIDATION_INVALID_NAME";
			public const string WIDTH = "WIDTH";
			public const string YES = "YES";
			/// <summary>
			/// This is the last key. Adding an entry takes a constant here whose value repeats its
			/// name, plus an RS member that passes the constant to RC.GetStr. That member must be a
			/// method with object parameters, one per slot and in slot order, if the entry takes
			/// values.
			/// </summary>
			public const string YES_TIMBER_STUD = "YES_TIMBER_STUD";
		}
    }
}
