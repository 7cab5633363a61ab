/*
 * Exposes a set of strings as static members of RS, each of which gets its text by calling
 * RC.GetStr with a string literal identical to the member's own name. Most members are read-only
 * expression-bodied properties, so the call runs on every read and this class stores no value. Six
 * members are methods instead: they take object arguments and pass them to GetStr after the key,
 * in the order given. Members are grouped into regions by the first letter of their names, here D,
 * E and F. No state is shared between members, so the only order that matters is the order of
 * arguments handed to the methods.
 */
namespace Sketch.Data.Res
{
	public static partial class RS
	{
		#region D

		/// <summary>
		/// This is an expression-bodied getter with no setter and no backing field, so each read of
		/// DLG_LOWER_EAVE_HEIGHT calls GetStr again. A caller that stores the returned string keeps
		/// the text from the moment it read it, and code that assigns to this property does not
		/// compile.
		/// </summary>
		public static string DLG_LOWER_EAVE_HEIGHT => Sketch.Data.Res.RC.GetStr("DLG_LOWER_EAVE_HEIGHT");
		public static string DLG_RIGHT_EAVE_HEIGHT => Sketch.Data.Res.RC.GetStr("DLG_RIGHT_EAVE_HEIGHT");
		public static string DLG_UPPER_EAVE_HEIGHT => Sketch.Data.Res.RC.GetStr("DLG_UPPER_EAVE_HEIGHT");
		/// <summary>
		/// DO_NOT_APPLY and DO_NOT_ROUND pass different literals, so they are separate lookups even
		/// though their names share a prefix; each getter hands GetStr its full literal and nothing
		/// shorter.
		/// </summary>
		public static string DO_NOT_APPLY => Sketch.Data.Res.RC.GetStr("DO_NOT_APPLY");
		public static string DO_NOT_ROUND => Sketch.Data.Res.RC.GetStr("DO_NOT_ROUND");
		/// <summary>
		/// DOCUMENT and DOCUMENT_PREFERENCES likewise pass two independent keys, so editing the
		/// text of one literal affects only the member that passes it.
		/// </summary>
		public static string DOCUMENT => Sketch.Data.Res.RC.GetStr("DOCUMENT");
		public static string DOCUMENT_PREFERENCES => Sketch.Data.Res.RC.GetStr("DOCUMENT_PREFERENCES");
		public static string DONE => Sketch.Data.Res.RC.GetStr("DONE");
		/// <summary>
		/// In DOOR_ANGLE_20, _45 and _90 the digits are only part of the key text; these getters
		/// compute nothing from them, and each one passes its own fixed literal.
		/// </summary>
		public static string DOOR_ANGLE_20 => Sketch.Data.Res.RC.GetStr("DOOR_ANGLE_20");
		public static string DOOR_ANGLE_45 => Sketch.Data.Res.RC.GetStr("DOOR_ANGLE_45");
		public static string DOOR_ANGLE_90 => Sketch.Data.Res.RC.GetStr("DOOR_ANGLE_90");
		public static string DOOR_DEFAULTS => Sketch.Data.Res.RC.GetStr("DOOR_DEFAULTS");
		public static string DOOR_STYLE => Sketch.Data.Res.RC.GetStr("DOOR_STYLE");
		public static string DOOR_TYPE => Sketch.Data.Res.RC.GetStr("DOOR_TYPE");
		/// <summary>
		/// DOOR_TYPE_AMP is a key of its own beside DOOR_TYPE, and the getter passes its literal
		/// unchanged, so any difference between the two results comes only from what GetStr returns
		/// for each key.
		/// </summary>
		public static string DOOR_TYPE_AMP => Sketch.Data.Res.RC.GetStr("DOOR_TYPE_AMP");
		public static string DOORWAY_PROPERTIES => Sketch.Data.Res.RC.GetStr("DOORWAY_PROPERTIES");
		/// <summary>
		/// Short names such as DORAV are passed exactly as written. Renaming the property alone
		/// leaves the lookup untouched, while editing the literal changes which key GetStr
		/// receives.
		/// </summary>
		public static string DORAV => Sketch.Data.Res.RC.GetStr("DORAV");
		public static string DORMER => Sketch.Data.Res.RC.GetStr("DORMER");
		public static string DOUBLE => Sketch.Data.Res.RC.GetStr("DOUBLE");
		public static string DOWN => Sketch.Data.Res.RC.GetStr("DOWN");
		public static string DOWNLOAD_ESTIMATE => Sketch.Data.Res.RC.GetStr("DOWNLOAD_ESTIMATE");
		public static string DRAGGING => Sketch.Data.Res.RC.GetStr("DRAGGING");
		public static string DUCTWORK => Sketch.Data.Res.RC.GetStr("DUCTWORK");
		public static string DUTCH_GABLE_HEIGHT_LABEL => Sketch.Data.Res.RC.GetStr("DUTCH_GABLE_HEIGHT_LABEL");
		public static string DUTCH_HEIGHT => Sketch.Data.Res.RC.GetStr("DUTCH_HEIGHT");
		public static string DUTCH_HIP => Sketch.Data.Res.RC.GetStr("DUTCH_HIP");
		#endregion

		#region E

		/// <summary>
		/// The E group starts here and keeps the same shape as the D group: a static getter that
		/// hands its own name to GetStr as a literal key.
		/// </summary>
		public static string EA => Sketch.Data.Res.RC.GetStr("EA");
		public static string EAVE_HEIGHT => Sketch.Data.Res.RC.GetStr("EAVE_HEIGHT");
		/// <summary>
		/// This is the first of six members here that are methods rather than properties, so
		/// callers must supply arg0, which goes to GetStr right after the key. Because the
		/// parameter is typed object, a value-type argument is boxed at the call; for example,
		/// EAVE_HEIGHT_WITH_REFLABEL(3) passes GetStr the key followed by a boxed 3.
		/// </summary>
		public static string EAVE_HEIGHT_WITH_REFLABEL(object arg0) => Sketch.Data.Res.RC.GetStr("EAVE_HEIGHT_WITH_REFLABEL", arg0);
		public static string EAVE_OVERHANG => Sketch.Data.Res.RC.GetStr("EAVE_OVERHANG");
		public static string EAVES => Sketch.Data.Res.RC.GetStr("EAVES");
		public static string EDGE => Sketch.Data.Res.RC.GetStr("EDGE");
		public static string EDGE_VIEW_TYPE => Sketch.Data.Res.RC.GetStr("EDGE_VIEW_TYPE");
		public static string EDGES => Sketch.Data.Res.RC.GetStr("EDGES");
		public static string EDIT => Sketch.Data.Res.RC.GetStr("EDIT");
		public static string EDIT_ANNOTATION => Sketch.Data.Res.RC.GetStr("EDIT_ANNOTATION");
		/// <summary>
		/// The EDIT_BTN_TEXT_ and EDIT_BTN_TIP_ members come in pairs that share a suffix such as
		/// BREAK or ROTATE, but each member passes its own full key, so each text is looked up
		/// separately.
		/// </summary>
		public static string EDIT_BTN_TEXT_BREAK => Sketch.Data.Res.RC.GetStr("EDIT_BTN_TEXT_BREAK");
		public static string EDIT_BTN_TEXT_FLIP_HORIZ => Sketch.Data.Res.RC.GetStr("EDIT_BTN_TEXT_FLIP_HORIZ");
		public static string EDIT_BTN_TEXT_FLIP_VERT => Sketch.Data.Res.RC.GetStr("EDIT_BTN_TEXT_FLIP_VERT");
		public static string EDIT_BTN_TEXT_FLOOR_ORIENTATION => Sketch.Data.Res.RC.GetStr("EDIT_BTN_TEXT_FLOOR_ORIENTATION");
		public static string EDIT_BTN_TEXT_ORIENTATION => Sketch.Data.Res.RC.GetStr("EDIT_BTN_TEXT_ORIENTATION");
		public static string EDIT_BTN_TEXT_ROTATE => Sketch.Data.Res.RC.GetStr("EDIT_BTN_TEXT_ROTATE");
		public static string EDIT_BTN_TEXT_SCALE => Sketch.Data.Res.RC.GetStr("EDIT_BTN_TEXT_SCALE");
		public static string EDIT_BTN_TEXT_SPLIT => Sketch.Data.Res.RC.GetStr("EDIT_BTN_TEXT_SPLIT");
		public static string EDIT_BTN_TEXT_VERTEX => Sketch.Data.Res.RC.GetStr("EDIT_BTN_TEXT_VERTEX");
		public static string EDIT_BTN_TIP_BREAK => Sketch.Data.Res.RC.GetStr("EDIT_BTN_TIP_BREAK");
		public static string EDIT_BTN_TIP_FLIP_HORIZ => Sketch.Data.Res.RC.GetStr("EDIT_BTN_TIP_FLIP_HORIZ");
		public static string EDIT_BTN_TIP_FLOOR_ORIENTATION => Sketch.Data.Res.RC.GetStr("EDIT_BTN_TIP_FLOOR_ORIENTATION");
		public static string EDIT_BTN_TIP_ORIENTATION => Sketch.Data.Res.RC.GetStr("EDIT_BTN_TIP_ORIENTATION");
		public static string EDIT_BTN_TIP_ROTATE => Sketch.Data.Res.RC.GetStr("EDIT_BTN_TIP_ROTATE");
		public static string EDIT_BTN_TIP_SCALE => Sketch.Data.Res.RC.GetStr("EDIT_BTN_TIP_SCALE");
		public static string EDIT_BTN_TIP_SPLIT => Sketch.Data.Res.RC.GetStr("EDIT_BTN_TIP_SPLIT");
		public static string EDIT_BTN_TIP_VERTEX => Sketch.Data.Res.RC.GetStr("EDIT_BTN_TIP_VERTEX");
		/// <summary>
		/// Both the member name and the literal read EDIT_BTN_TIPT_FLIP_VERT, so callers and the
		/// key use that spelling as it stands.
		/// </summary>
		public static string EDIT_BTN_TIPT_FLIP_VERT => Sketch.Data.Res.RC.GetStr("EDIT_BTN_TIPT_FLIP_VERT");
		public static string EDIT_HANDLES => Sketch.Data.Res.RC.GetStr("EDIT_HANDLES");
		public static string EDIT_INITIAL_CAPS => Sketch.Data.Res.RC.GetStr("EDIT_INITIAL_CAPS");
		public static string EDITING => Sketch.Data.Res.RC.GetStr("EDITING");
		/// <summary>
		/// In ELE110, ELE110BOX and ELE110S the digits belong to the key names, and each getter
		/// passes its literal unchanged.
		/// </summary>
		public static string ELE110 => Sketch.Data.Res.RC.GetStr("ELE110");
		public static string ELE110BOX => Sketch.Data.Res.RC.GetStr("ELE110BOX");
		public static string ELE110S => Sketch.Data.Res.RC.GetStr("ELE110S");
		public static string ELE220 => Sketch.Data.Res.RC.GetStr("ELE220");
		public static string ELECTRICAL_DEFAULTS => Sketch.Data.Res.RC.GetStr("ELECTRICAL_DEFAULTS");
		public static string ELECTRICAL_OUTLET_PLACEMENT => Sketch.Data.Res.RC.GetStr("ELECTRICAL_OUTLET_PLACEMENT");
		public static string ELEFAN => Sketch.Data.Res.RC.GetStr("ELEFAN");
		/// <summary>
		/// The _MINUS, _PLUS and _PLUS_PLUS suffixes spell out distinct keys; nothing here adds or
		/// combines values, and each member is a single GetStr call.
		/// </summary>
		public static string ELEFAN_MINUS => Sketch.Data.Res.RC.GetStr("ELEFAN_MINUS");
		public static string ELEFAN_PLUS => Sketch.Data.Res.RC.GetStr("ELEFAN_PLUS");
		public static string ELEFAN_PLUS_PLUS => Sketch.Data.Res.RC.GetStr("ELEFAN_PLUS_PLUS");
		public static string ELEGFI => Sketch.Data.Res.RC.GetStr("ELEGFI");
		public static string ELEOS => Sketch.Data.Res.RC.GetStr("ELEOS");
		public static string ELEOS_PLUS => Sketch.Data.Res.RC.GetStr("ELEOS_PLUS");
		public static string ELEOSS => Sketch.Data.Res.RC.GetStr("ELEOSS");
		public static string ELEOSS_PLUS => Sketch.Data.Res.RC.GetStr("ELEOSS_PLUS");
		public static string ELEVATION => Sketch.Data.Res.RC.GetStr("ELEVATION");
		public static string ELEVATION_LABEL => Sketch.Data.Res.RC.GetStr("ELEVATION_LABEL");
		public static string ELEVATION_VIEW_2 => Sketch.Data.Res.RC.GetStr("ELEVATION_VIEW_2");
		/// <summary>
		/// ELEVATION1 is a key separate from ELEVATION; the trailing digit is part of the literal
		/// and not an index or argument.
		/// </summary>
		public static string ELEVATION1 => Sketch.Data.Res.RC.GetStr("ELEVATION1");
		public static string ENABLE_SKETCH_DISTO => Sketch.Data.Res.RC.GetStr("ENABLE_SKETCH_DISTO");
		public static string ENABLE_TABLET_PC_MODE => Sketch.Data.Res.RC.GetStr("ENABLE_TABLET_PC_MODE");
		public static string END_BOARD_FRAMING_OPTIONS => Sketch.Data.Res.RC.GetStr("END_BOARD_FRAMING_OPTIONS");
		public static string END_BOARD_FRAMING_TYPE => Sketch.Data.Res.RC.GetStr("END_BOARD_FRAMING_TYPE");
		public static string ENTER_THE_LINE_LENGTH => Sketch.Data.Res.RC.GetStr("ENTER_THE_LINE_LENGTH");
		public static string ENTER_VALID_CALCULATION => Sketch.Data.Res.RC.GetStr("ENTER_VALID_CALCULATION");
		public static string ENTER_VALID_WIDTH => Sketch.Data.Res.RC.GetStr("ENTER_VALID_WIDTH");
		public static string EPW => Sketch.Data.Res.RC.GetStr("EPW");
		public static string ERROR_DIALOG_TITLE => Sketch.Data.Res.RC.GetStr("ERROR_DIALOG_TITLE");
		public static string ERRORS => Sketch.Data.Res.RC.GetStr("ERRORS");
		public static string ESTIMATE_BTN_TEXT_EXPORT => Sketch.Data.Res.RC.GetStr("ESTIMATE_BTN_TEXT_EXPORT");
		public static string ESTIMATE_BTN_TEXT_IMPORT => Sketch.Data.Res.RC.GetStr("ESTIMATE_BTN_TEXT_IMPORT");
		public static string ESTIMATE_BTN_TEXT_MACROS => Sketch.Data.Res.RC.GetStr("ESTIMATE_BTN_TEXT_MACROS");
		public static string ESTIMATE_BTN_TEXT_PREFERENCES => Sketch.Data.Res.RC.GetStr("ESTIMATE_BTN_TEXT_PREFERENCES");
		public static string ESTIMATE_BTN_TEXT_TOGGLE_CALCULATION => Sketch.Data.Res.RC.GetStr("ESTIMATE_BTN_TEXT_TOGGLE_CALCULATION");
		public static string ESTIMATE_BTN_TIP_EXPORT => Sketch.Data.Res.RC.GetStr("ESTIMATE_BTN_TIP_EXPORT");
		public static string ESTIMATE_BTN_TIP_IMPORT => Sketch.Data.Res.RC.GetStr("ESTIMATE_BTN_TIP_IMPORT");
		public static string ESTIMATE_BTN_TIP_MACROS => Sketch.Data.Res.RC.GetStr("ESTIMATE_BTN_TIP_MACROS");
		public static string ESTIMATE_BTN_TIP_PREFERENCES => Sketch.Data.Res.RC.GetStr("ESTIMATE_BTN_TIP_PREFERENCES");
		public static string ESTIMATE_BTN_TIP_TOGGLE_CALCULATION => Sketch.Data.Res.RC.GetStr("ESTIMATE_BTN_TIP_TOGGLE_CALCULATION");
		public static string ESTIMATE_IMAGES => Sketch.Data.Res.RC.GetStr("ESTIMATE_IMAGES");
		public static string ESTIMATE_ITEM_LIST => Sketch.Data.Res.RC.GetStr("ESTIMATE_ITEM_LIST");
		public static string ESTIMATE_RESET => Sketch.Data.Res.RC.GetStr("ESTIMATE_RESET");
		public static string ESTIMATE_SEARCH => Sketch.Data.Res.RC.GetStr("ESTIMATE_SEARCH");
		public static string ESTIMATE_SYMBOLS => Sketch.Data.Res.RC.GetStr("ESTIMATE_SYMBOLS");
		public static string ESTIMATED_TOTAL => Sketch.Data.Res.RC.GetStr("ESTIMATED_TOTAL");
		/// <summary>
		/// The parameterless EVAL_ members each read one fixed key; only the five EVAL_ methods
		/// that follow take arguments.
		/// </summary>
		public static string EVAL_DIVIDE_BY_0 => Sketch.Data.Res.RC.GetStr("EVAL_DIVIDE_BY_0");
		public static string EVAL_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE => Sketch.Data.Res.RC.GetStr("EVAL_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE");
		/// <summary>
		/// This method passes two arguments to GetStr after the key, in the order arg0 then arg1.
		/// Swapping them at a call site changes which value GetStr receives first, and the compiler
		/// cannot catch the swap because both parameters are object.
		/// </summary>
		public static string EVAL_EXPECTING_A_STRING_FOR_PARAMETER(object arg0, object arg1) => Sketch.Data.Res.RC.GetStr("EVAL_EXPECTING_A_STRING_FOR_PARAMETER", arg0, arg1);
		/// <summary>
		/// Same two-argument shape as the method above; the only difference is the literal key
		/// passed ahead of arg0 and arg1.
		/// </summary>
		public static string EVAL_FUNCTION_EXPECTING_A_BOOLEAN_FOR_PARAMETER(object arg0, object arg1) => Sketch.Data.Res.RC.GetStr("EVAL_FUNCTION_EXPECTING_A_BOOLEAN_FOR_PARAMETER", arg0, arg1);
		public static string EVAL_FUNCTION_EXPECTING_A_NUMERIC_FOR_PARAMETER(object arg0, object arg1) => Sketch.Data.Res.RC.GetStr("EVAL_FUNCTION_EXPECTING_A_NUMERIC_FOR_PARAMETER", arg0, arg1);
		/// <summary>
		/// This method forwards three arguments as arg0, arg1 and arg2 after the key. Each method's
		/// arity is fixed here, so a caller cannot pass more or fewer arguments than declared.
		/// </summary>
		public static string EVAL_FUNCTION_HAS_PARAMETERS_INSTEAD_OF(object arg0, object arg1, object arg2) => Sketch.Data.Res.RC.GetStr("EVAL_FUNCTION_HAS_PARAMETERS_INSTEAD_OF", arg0, arg1, arg2);
		/// <summary>
		/// Four arguments is the most of any member in this file, and they are forwarded after the
		/// key in declaration order; a call with 2, 1, 3 and 5 gives GetStr the key followed by
		/// those four boxed ints in that order.
		/// </summary>
		public static string EVAL_FUNCTION_HAS_PARAMETERS_OUT_OF_RANGE(object arg0, object arg1, object arg2, object arg3) => Sketch.Data.Res.RC.GetStr("EVAL_FUNCTION_HAS_PARAMETERS_OUT_OF_RANGE", arg0, arg1, arg2, arg3);
		public static string EVAL_GREATER_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE => Sketch.Data.Res.RC.GetStr("EVAL_GREATER_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE");
		public static string EVAL_GREATER_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE => Sketch.Data.Res.RC.GetStr("EVAL_GREATER_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE");
		/// <summary>
		/// The _1 suffix is part of this key's literal; the getter takes no argument despite the
		/// number in its name.
		/// </summary>
		public static string EVAL_IF_EXPECTING_A_BOOLEAN_FOR_PARAMETER_1 => Sketch.Data.Res.RC.GetStr("EVAL_IF_EXPECTING_A_BOOLEAN_FOR_PARAMETER_1");
		public static string EVAL_ILLEGAL_END_OPERATOR => Sketch.Data.Res.RC.GetStr("EVAL_ILLEGAL_END_OPERATOR");
		public static string EVAL_ILLEGAL_NUMBER => Sketch.Data.Res.RC.GetStr("EVAL_ILLEGAL_NUMBER");
		public static string EVAL_ILLEGAL_OPERATOR => Sketch.Data.Res.RC.GetStr("EVAL_ILLEGAL_OPERATOR");
		public static string EVAL_ILLEGAL_TYPE => Sketch.Data.Res.RC.GetStr("EVAL_ILLEGAL_TYPE");
		public static string EVAL_IMPLIED_MULTIPLY_NOT_ALLOWED => Sketch.Data.Res.RC.GetStr("EVAL_IMPLIED_MULTIPLY_NOT_ALLOWED");
		public static string EVAL_LESS_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE => Sketch.Data.Res.RC.GetStr("EVAL_LESS_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE");
		public static string EVAL_LESS_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE => Sketch.Data.Res.RC.GetStr("EVAL_LESS_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE");
		public static string EVAL_MISSING_LEFT_PAREN => Sketch.Data.Res.RC.GetStr("EVAL_MISSING_LEFT_PAREN");
		public static string EVAL_MISSING_OPERATOR => Sketch.Data.Res.RC.GetStr("EVAL_MISSING_OPERATOR");
		public static string EVAL_MISSING_QUOTE => Sketch.Data.Res.RC.GetStr("EVAL_MISSING_QUOTE");
		public static string EVAL_MISSING_RIGHT_PAREN => Sketch.Data.Res.RC.GetStr("EVAL_MISSING_RIGHT_PAREN");
		public static string EVAL_NEGATIVE_SQUARE_ROOT => Sketch.Data.Res.RC.GetStr("EVAL_NEGATIVE_SQUARE_ROOT");
		public static string EVAL_NOT_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE => Sketch.Data.Res.RC.GetStr("EVAL_NOT_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE");
		public static string EVAL_NZ_OPERATOR_OPERAND_TYPE_ERROR => Sketch.Data.Res.RC.GetStr("EVAL_NZ_OPERATOR_OPERAND_TYPE_ERROR");
		public static string EVAL_UNDEFINED_VARIABLE => Sketch.Data.Res.RC.GetStr("EVAL_UNDEFINED_VARIABLE");
		public static string EVAL_UNKNOWN_OPERATOR => Sketch.Data.Res.RC.GetStr("EVAL_UNKNOWN_OPERATOR");
		public static string EVAL_USE_OF_STRING_TYPE => Sketch.Data.Res.RC.GetStr("EVAL_USE_OF_STRING_TYPE");
		public static string EVAL_WRONG_NUMBER_OF_PARAMETERS_IN_FUNCTION => Sketch.Data.Res.RC.GetStr("EVAL_WRONG_NUMBER_OF_PARAMETERS_IN_FUNCTION");
		public static string EW => Sketch.Data.Res.RC.GetStr("EW");
		public static string EXISTING => Sketch.Data.Res.RC.GetStr("EXISTING");
		public static string EXISTING_INITIAL_CAPS => Sketch.Data.Res.RC.GetStr("EXISTING_INITIAL_CAPS");
		/// <summary>
		/// EXISTING, EXISTING_INITIAL_CAPS and EXISTING1 are three separate keys, and each call
		/// passes only its own literal.
		/// </summary>
		public static string EXISTING1 => Sketch.Data.Res.RC.GetStr("EXISTING1");
		public static string EXIT => Sketch.Data.Res.RC.GetStr("EXIT");
		/// <summary>
		/// Reading an EXPORT_ member runs nothing but the GetStr call with its key; the getter
		/// itself takes no other action.
		/// </summary>
		public static string EXPORT_BMP => Sketch.Data.Res.RC.GetStr("EXPORT_BMP");
		public static string EXPORT_DXF => Sketch.Data.Res.RC.GetStr("EXPORT_DXF");
		public static string EXPORT_MENU => Sketch.Data.Res.RC.GetStr("EXPORT_MENU");
		public static string EXPORT_RIF => Sketch.Data.Res.RC.GetStr("EXPORT_RIF");
		public static string EXPORT_SKETCHDOC => Sketch.Data.Res.RC.GetStr("EXPORT_SKETCHDOC");
		public static string EXPOSURE => Sketch.Data.Res.RC.GetStr("EXPOSURE");
		public static string EXTEND_EXTERIOR_WALLS_DOWN => Sketch.Data.Res.RC.GetStr("EXTEND_EXTERIOR_WALLS_DOWN");
		public static string EXTEND_ROOF_WALLS => Sketch.Data.Res.RC.GetStr("EXTEND_ROOF_WALLS");
		public static string EXTERIOR => Sketch.Data.Res.RC.GetStr("EXTERIOR");
		public static string EXTERIOR_DECK_RAILING_AREA => Sketch.Data.Res.RC.GetStr("EXTERIOR_DECK_RAILING_AREA");
		public static string EXTERIOR_LOOP => Sketch.Data.Res.RC.GetStr("EXTERIOR_LOOP");
		public static string EXTERIOR_LOOPS => Sketch.Data.Res.RC.GetStr("EXTERIOR_LOOPS");
		public static string EXTERIOR_WALL => Sketch.Data.Res.RC.GetStr("EXTERIOR_WALL");
		public static string EXTERIOR_WALL_AREA => Sketch.Data.Res.RC.GetStr("EXTERIOR_WALL_AREA");
		public static string EXTERIOR_WALLS => Sketch.Data.Res.RC.GetStr("EXTERIOR_WALLS");
		public static string EXTERIOR_WOLF => Sketch.Data.Res.RC.GetStr("EXTERIOR_WOLF");
		public static string EXTERIOR_WOP => Sketch.Data.Res.RC.GetStr("EXTERIOR_WOP");
		public static string EXTERIOR_WOSF => Sketch.Data.Res.RC.GetStr("EXTERIOR_WOSF");
		public static string EXTERIOR_WOSFD => Sketch.Data.Res.RC.GetStr("EXTERIOR_WOSFD");
		#endregion

		#region F

		/// <summary>
		/// The F group starts here and has the same shape: static, read-only, and one GetStr call
		/// per read.
		/// </summary>
		public static string FABRIC => Sketch.Data.Res.RC.GetStr("FABRIC");
		public static string FACE => Sketch.Data.Res.RC.GetStr("FACE");
		public static string FACES => Sketch.Data.Res.RC.GetStr("FACES");
		public static string FACING_BOARD_TYPE => Sketch.Data.Res.RC.GetStr("FACING_BOARD_TYPE");
		public static string FAUCET => Sketch.Data.Res.RC.GetStr("FAUCET");
		/// <summary>
		/// The FBC_ and FFC_ families spell their numbers out as words in the key, and the getters
		/// pass those words unchanged. A key such as FBC_TWELVE therefore has to be written this
		/// way, not with digits, to be the same lookup.
		/// </summary>
		public static string FBC_EIGHT => Sketch.Data.Res.RC.GetStr("FBC_EIGHT");
		public static string FBC_EIGHTEEN => Sketch.Data.Res.RC.GetStr("FBC_EIGHTEEN");
		public static string FBC_FOURTEEN => Sketch.Data.Res.RC.GetStr("FBC_FOURTEEN");
		public static string FBC_SIXTEEN => Sketch.Data.Res.RC.GetStr("FBC_SIXTEEN");
		public static string FBC_TEN => Sketch.Data.Res.RC.GetStr("FBC_TEN");
		public static string FBC_TWELVE => Sketch.Data.Res.RC.GetStr("FBC_TWELVE");
		public static string FBC_TWENTY => Sketch.Data.Res.RC.GetStr("FBC_TWENTY");
		public static string FCCAV => Sketch.Data.Res.RC.GetStr("FCCAV");
		public static string FCCAVRS => Sketch.Data.Res.RC.GetStr("FCCAVRS");
		public static string FCCEDGE => Sketch.Data.Res.RC.GetStr("FCCEDGE");
		public static string FCTAV => Sketch.Data.Res.RC.GetStr("FCTAV");
		public static string FCVAV => Sketch.Data.Res.RC.GetStr("FCVAV");
		public static string FCWAV => Sketch.Data.Res.RC.GetStr("FCWAV");
		public static string FENCE => Sketch.Data.Res.RC.GetStr("FENCE");
		public static string FENCE_CONSTRUCTION => Sketch.Data.Res.RC.GetStr("FENCE_CONSTRUCTION");
		public static string FENCE_ITEM => Sketch.Data.Res.RC.GetStr("FENCE_ITEM");
		public static string FENCE_PLURAL => Sketch.Data.Res.RC.GetStr("FENCE_PLURAL");
		public static string FFC_CUSTOM => Sketch.Data.Res.RC.GetStr("FFC_CUSTOM");
		public static string FFC_EIGHT => Sketch.Data.Res.RC.GetStr("FFC_EIGHT");
		public static string FFC_FOUR => Sketch.Data.Res.RC.GetStr("FFC_FOUR");
		public static string FFC_FOURTY_EIGHT => Sketch.Data.Res.RC.GetStr("FFC_FOURTY_EIGHT");
		public static string FFC_NINETEEN_TWO => Sketch.Data.Res.RC.GetStr("FFC_NINETEEN_TWO");
		public static string FFC_SIX => Sketch.Data.Res.RC.GetStr("FFC_SIX");
		public static string FFC_SIXTEEN => Sketch.Data.Res.RC.GetStr("FFC_SIXTEEN");
		public static string FFC_TEN => Sketch.Data.Res.RC.GetStr("FFC_TEN");
		public static string FFC_THIRTY_SIX => Sketch.Data.Res.RC.GetStr("FFC_THIRTY_SIX");
		public static string FFC_TWELVE => Sketch.Data.Res.RC.GetStr("FFC_TWELVE");
		/// <summary>
		/// The missing space after =&gt; changes nothing; this member compiles the same as its
		/// neighbours and passes FFC_TWENTIFOUR as written.
		/// </summary>
		public static string FFC_TWENTIFOUR =>Sketch.Data.Res.RC.GetStr("FFC_TWENTIFOUR");
		public static string FIELDSTONE => Sketch.Data.Res.RC.GetStr("FIELDSTONE");
		public static string FILE_DIALOG_SAVE_TITLE => Sketch.Data.Res.RC.GetStr("FILE_DIALOG_SAVE_TITLE");
		public static string FILE_DIALOG_TYPES => Sketch.Data.Res.RC.GetStr("FILE_DIALOG_TYPES");
		public static string FINISH => Sketch.Data.Res.RC.GetStr("FINISH");
		/// <summary>
		/// This is the last member of the F group. A new member follows the same pattern: a static
		/// getter in the region for its first letter, with a literal equal to its name, as every
		/// member here has.
		/// </summary>
		public static string FIRST_LEVEL_NAME => Sketch.Data.Res.RC.GetStr("FIRST_LEVEL_NAME");
		#endregion
	}
}
