/*
 * Maps names in C# code to string keys: each member of the static class RS passes its own key to
 * RC.GetStr and returns whatever string that call produces. Members without arguments are
 * expression-bodied properties, so every read calls GetStr again and RS caches nothing. Members
 * that take arguments are methods that also pass those arguments, in declared order, inside a new
 * object array. RS holds no fields and shares no state, so members can be read in any order. The
 * compiler checks the member names that callers use but not the key strings, so a mistyped key
 * still compiles.
 */
namespace Sketch.Data.Res
{
	public static partial class RS
	{

		/// <summary>
		/// In this first group the key is exactly the identifier, leading underscore included, so
		/// `_0_ITEMS_IN_LIST` reads the key "_0_ITEMS_IN_LIST" and not "0_ITEMS_IN_LIST".
		/// </summary>
		public static string _0_ITEMS_IN_LIST => Sketch.Data.Res.RC.GetStr("_0_ITEMS_IN_LIST");
		public static string _1_1_2_BATH => Sketch.Data.Res.RC.GetStr("_1_1_2_BATH");
		/// <summary>
		/// The underscore is kept in the key here even though the name continues with a digit. For
		/// example, `_3_D_VIEW_3` passes "_3_D_VIEW_3", which differs from how the digit-first keys
		/// further down are spelled.
		/// </summary>
		public static string _3_D_VIEW_3 => Sketch.Data.Res.RC.GetStr("_3_D_VIEW_3");
		/// <summary>
		/// `_3D_GRID` and `_3_D_VIEW_3` are separate keys. Their spellings differ only in
		/// underscores, so a key must be copied exactly when a member is added or renamed.
		/// </summary>
		public static string _3D_GRID => Sketch.Data.Res.RC.GetStr("_3D_GRID");
		public static string _ADDED_TO_ALL_SELECTED_ROOMS => Sketch.Data.Res.RC.GetStr("_ADDED_TO_ALL_SELECTED_ROOMS");
		public static string _APPLIED_TO_ROOMS_WHOSE_TYPE => Sketch.Data.Res.RC.GetStr("_APPLIED_TO_ROOMS_WHOSE_TYPE");
		public static string _HIGHEST_RIDGE => Sketch.Data.Res.RC.GetStr("_HIGHEST_RIDGE");
		/// <summary>
		/// The `_LT_` and `_GT_` parts are simply part of the key text and are passed unchanged,
		/// like the rest of the name.
		/// </summary>
		public static string _LT_AUTO_BELOW_GT => Sketch.Data.Res.RC.GetStr("_LT_AUTO_BELOW_GT");
		/// <summary>
		/// This key and the one on the next line share a prefix and a suffix but are separate keys.
		/// Each property reads only its own key.
		/// </summary>
		public static string _LT_THE_ISSUE_GOES_HERE_GT => Sketch.Data.Res.RC.GetStr("_LT_THE_ISSUE_GOES_HERE_GT");
		public static string _LT_THE_SOLUTION_GOES_HERE_GT => Sketch.Data.Res.RC.GetStr("_LT_THE_SOLUTION_GOES_HERE_GT");
		public static string _RENAME => Sketch.Data.Res.RC.GetStr("_RENAME");
		public static string _UPDATE => Sketch.Data.Res.RC.GetStr("_UPDATE");
		/// <summary>
		/// This is the last member whose key keeps a leading underscore. From here the pattern
		/// changes.
		/// </summary>
		public static string _UPLOAD_ELLIPSIS => Sketch.Data.Res.RC.GetStr("_UPLOAD_ELLIPSIS");

		/// <summary>
		/// A C# identifier cannot start with a digit, so these members gain a leading underscore
		/// that is left out of the key. For example, `_1_1_8_T_G_PLYWOOD_DESC` passes
		/// "1_1_8_T_G_PLYWOOD_DESC". Adding the underscore to the key would make it a different
		/// key.
		/// </summary>
		public static string _1_1_8_T_G_PLYWOOD_DESC => Sketch.Data.Res.RC.GetStr("1_1_8_T_G_PLYWOOD_DESC");
		public static string _1_2_CDX_PLYWOOD_DESC => Sketch.Data.Res.RC.GetStr("1_2_CDX_PLYWOOD_DESC");
		public static string _1_2_TREATED_DESC => Sketch.Data.Res.RC.GetStr("1_2_TREATED_DESC");
		public static string _1_2_WAFERBOARD_DESC => Sketch.Data.Res.RC.GetStr("1_2_WAFERBOARD_DESC");
		/// <summary>
		/// `_1X1_CURVED_PIPE` and `_1X1_PIPE` follow the same rule and pass "1X1_CURVED_PIPE" and
		/// "1X1_PIPE".
		/// </summary>
		public static string _1X1_CURVED_PIPE => Sketch.Data.Res.RC.GetStr("1X1_CURVED_PIPE");
		public static string _1X1_PIPE => Sketch.Data.Res.RC.GetStr("1X1_PIPE");
		/// <summary>
		/// The five `_2X2` members differ only in their last letter. Each passes its own key
		/// without the underscore, so `_2X2C` reads "2X2C".
		/// </summary>
		public static string _2X2C => Sketch.Data.Res.RC.GetStr("2X2C");
		public static string _2X2F => Sketch.Data.Res.RC.GetStr("2X2F");
		public static string _2X2P => Sketch.Data.Res.RC.GetStr("2X2P");
		public static string _2X2R => Sketch.Data.Res.RC.GetStr("2X2R");
		public static string _2X2T => Sketch.Data.Res.RC.GetStr("2X2T");
		/// <summary>
		/// The bottom-rail and top-rail members are two keys that share the "2X4P_" prefix. Neither
		/// key is built from the other.
		/// </summary>
		public static string _2X4P_BOTTOM_RAIL => Sketch.Data.Res.RC.GetStr("2X4P_BOTTOM_RAIL");
		public static string _2X4P_TOP_RAIL => Sketch.Data.Res.RC.GetStr("2X4P_TOP_RAIL");
		public static string _3_4_CDX_PLYWOOD_DESC => Sketch.Data.Res.RC.GetStr("3_4_CDX_PLYWOOD_DESC");
		public static string _3_4_T_G_PLYWOOD_DESC => Sketch.Data.Res.RC.GetStr("3_4_T_G_PLYWOOD_DESC");
		public static string _3_4_T_G_WAFERBOARD_DESC => Sketch.Data.Res.RC.GetStr("3_4_T_G_WAFERBOARD_DESC");
		public static string _3_4_TREATED_DESC => Sketch.Data.Res.RC.GetStr("3_4_TREATED_DESC");
		/// <summary>
		/// `_4X4P` passes "4X4P". The underscore is dropped here just as for the other digit-first
		/// names.
		/// </summary>
		public static string _4X4P => Sketch.Data.Res.RC.GetStr("4X4P");
		public static string _5_8_CDX_PLYWOOD_DESC => Sketch.Data.Res.RC.GetStr("5_8_CDX_PLYWOOD_DESC");
		public static string _5_8_T_G_PLYWOOD_DESC => Sketch.Data.Res.RC.GetStr("5_8_T_G_PLYWOOD_DESC");
		public static string _5_8_TREATED_DESC => Sketch.Data.Res.RC.GetStr("5_8_TREATED_DESC");
		/// <summary>
		/// This is the last digit-first member. After it, identifiers start with a letter and again
		/// match their keys exactly.
		/// </summary>
		public static string _5_8_WAFERBOARD_DESC => Sketch.Data.Res.RC.GetStr("5_8_WAFERBOARD_DESC");
		/// <summary>
		/// From here on, the identifier and the key string are spelled the same, so
		/// `A_OPPOSITE_LONGEST` passes "A_OPPOSITE_LONGEST".
		/// </summary>
		public static string A_OPPOSITE_LONGEST => Sketch.Data.Res.RC.GetStr("A_OPPOSITE_LONGEST");
		public static string ABBREVIATIONS => Sketch.Data.Res.RC.GetStr("ABBREVIATIONS");
		public static string ABOVE_ELEVATION_LABEL => Sketch.Data.Res.RC.GetStr("ABOVE_ELEVATION_LABEL");
		public static string ABOVE_LEVEL_ELEV => Sketch.Data.Res.RC.GetStr("ABOVE_LEVEL_ELEV");
		/// <summary>
		/// `ABOVE_LOWERCASE` is a separate key from the other `ABOVE_` members and is passed as
		/// written.
		/// </summary>
		public static string ABOVE_LOWERCASE => Sketch.Data.Res.RC.GetStr("ABOVE_LOWERCASE");
		public static string ABOVE_STAIRCASE => Sketch.Data.Res.RC.GetStr("ABOVE_STAIRCASE");


		/// <summary>
		/// This is the first member that takes an argument, so it is a method rather than a
		/// property. `arg0` is placed as the only element of a new one-element array, which goes to
		/// GetStr after the key. RS does not check the argument, and a null is passed along
		/// unchanged. A new array is allocated on every call.
		/// </summary>
		public static string ACI_FILE_NOT_LOADED(object arg0) => Sketch.Data.Res.RC.GetStr("ACI_FILE_NOT_LOADED", new object[] { arg0 });
		/// <summary>
		/// This method has the same shape as the one above and passes one argument with its own
		/// key. Callers must call it with a value, because it is not a property.
		/// </summary>
		public static string ACI_FILE_NOT_SAVED(object arg0) => Sketch.Data.Res.RC.GetStr("ACI_FILE_NOT_SAVED", new object[] { arg0 });
		/// <summary>
		/// The ACI group-name properties are plain keyed reads with no arguments.
		/// </summary>
		public static string ACI_GRP_NAME_ATTIC => Sketch.Data.Res.RC.GetStr("ACI_GRP_NAME_ATTIC");
		public static string ACI_GRP_NAME_BASEMENT => Sketch.Data.Res.RC.GetStr("ACI_GRP_NAME_BASEMENT");
		public static string ACI_GRP_NAME_DECK => Sketch.Data.Res.RC.GetStr("ACI_GRP_NAME_DECK");
		public static string ACI_GRP_NAME_GARAGE => Sketch.Data.Res.RC.GetStr("ACI_GRP_NAME_GARAGE");
		public static string ACI_GRP_NAME_LAND => Sketch.Data.Res.RC.GetStr("ACI_GRP_NAME_LAND");
		public static string ACI_GRP_NAME_MAIN => Sketch.Data.Res.RC.GetStr("ACI_GRP_NAME_MAIN");
		public static string ACI_GRP_NAME_OTHER => Sketch.Data.Res.RC.GetStr("ACI_GRP_NAME_OTHER");
		public static string ACI_GRP_NAME_PATIO => Sketch.Data.Res.RC.GetStr("ACI_GRP_NAME_PATIO");
		public static string ACI_GRP_NAME_PORCH => Sketch.Data.Res.RC.GetStr("ACI_GRP_NAME_PORCH");
		/// <summary>
		/// The ACI print properties use one key each. Only `ACI_PRINT_UNLISTED_CALCS`, further
		/// down, takes an argument.
		/// </summary>
		public static string ACI_PRINT_AREA_CALCS => Sketch.Data.Res.RC.GetStr("ACI_PRINT_AREA_CALCS");
		public static string ACI_PRINT_AREA_SUMMARY => Sketch.Data.Res.RC.GetStr("ACI_PRINT_AREA_SUMMARY");
		public static string ACI_PRINT_BREAKDOWN => Sketch.Data.Res.RC.GetStr("ACI_PRINT_BREAKDOWN");
		public static string ACI_PRINT_DESCRIPTION => Sketch.Data.Res.RC.GetStr("ACI_PRINT_DESCRIPTION");
		public static string ACI_PRINT_LIVING => Sketch.Data.Res.RC.GetStr("ACI_PRINT_LIVING");
		public static string ACI_PRINT_NON_LIVING => Sketch.Data.Res.RC.GetStr("ACI_PRINT_NON_LIVING");
		public static string ACI_PRINT_SUBTOTALS => Sketch.Data.Res.RC.GetStr("ACI_PRINT_SUBTOTALS");
		public static string ACI_PRINT_TOTAL => Sketch.Data.Res.RC.GetStr("ACI_PRINT_TOTAL");
		public static string ACI_PRINT_TOTAL_AREA => Sketch.Data.Res.RC.GetStr("ACI_PRINT_TOTAL_AREA");
		/// <summary>
		/// This method sits among properties of the same prefix and is the only one in that run
		/// that needs an argument. Writing it without parentheses would not compile, so callers
		/// cannot miss it.
		/// </summary>
		public static string ACI_PRINT_UNLISTED_CALCS(object arg0) => Sketch.Data.Res.RC.GetStr("ACI_PRINT_UNLISTED_CALCS", new object[] { arg0 });
		/// <summary>
		/// `ACT` and `ACT_PREFIX` are separate keys. Neither is built by combining the other with
		/// text.
		/// </summary>
		public static string ACT => Sketch.Data.Res.RC.GetStr("ACT");
		public static string ACT_PREFIX => Sketch.Data.Res.RC.GetStr("ACT_PREFIX");
		/// <summary>
		/// The plural activity-change methods each take one argument. The `_SPACE` variant uses a
		/// different key and is not derived from the plain one.
		/// </summary>
		public static string ACTIVITIES_CHANGE(object arg0) => Sketch.Data.Res.RC.GetStr("ACTIVITIES_CHANGE", new object[] { arg0 });
		public static string ACTIVITIES_CHANGE_SPACE(object arg0) => Sketch.Data.Res.RC.GetStr("ACTIVITIES_CHANGE_SPACE", new object[] { arg0 });
		/// <summary>
		/// The singular forms below mirror the plural pair above. Picking singular or plural is
		/// left to the caller, because RS makes no choice based on a count.
		/// </summary>
		public static string ACTIVITY_CHANGE(object arg0) => Sketch.Data.Res.RC.GetStr("ACTIVITY_CHANGE", new object[] { arg0 });
		public static string ACTIVITY_CHANGE_SPACE(object arg0) => Sketch.Data.Res.RC.GetStr("ACTIVITY_CHANGE_SPACE", new object[] { arg0 });
		/// <summary>
		/// `ACTIVITY_NAME` has no argument and is unrelated to the argument-taking activity-change
		/// methods.
		/// </summary>
		public static string ACTIVITY_NAME => Sketch.Data.Res.RC.GetStr("ACTIVITY_NAME");
		/// <summary>
		/// The six `ACTIVITY_UI_NAME_` properties each read their own key, and none of them takes
		/// an argument.
		/// </summary>
		public static string ACTIVITY_UI_NAME_CLEAN => Sketch.Data.Res.RC.GetStr("ACTIVITY_UI_NAME_CLEAN");
		public static string ACTIVITY_UI_NAME_INSTALL => Sketch.Data.Res.RC.GetStr("ACTIVITY_UI_NAME_INSTALL");
		public static string ACTIVITY_UI_NAME_PURCHASE => Sketch.Data.Res.RC.GetStr("ACTIVITY_UI_NAME_PURCHASE");
		public static string ACTIVITY_UI_NAME_REMOVE => Sketch.Data.Res.RC.GetStr("ACTIVITY_UI_NAME_REMOVE");
		public static string ACTIVITY_UI_NAME_REPLACE => Sketch.Data.Res.RC.GetStr("ACTIVITY_UI_NAME_REPLACE");
		public static string ACTIVITY_UI_NAME_RESET => Sketch.Data.Res.RC.GetStr("ACTIVITY_UI_NAME_RESET");
		/// <summary>
		/// `ADD` is a short key on its own. The `ADD_` members that follow use separate, longer
		/// keys.
		/// </summary>
		public static string ADD => Sketch.Data.Res.RC.GetStr("ADD");
		/// <summary>
		/// The "220" in this name is part of the key text and is passed unchanged.
		/// </summary>
		public static string ADD_220_VOLT_OUTLET => Sketch.Data.Res.RC.GetStr("ADD_220_VOLT_OUTLET");
		public static string ADD_ADDITIONAL_SWITCH => Sketch.Data.Res.RC.GetStr("ADD_ADDITIONAL_SWITCH");
		public static string ADD_EXHAUST_FAN => Sketch.Data.Res.RC.GetStr("ADD_EXHAUST_FAN");
		public static string ADD_EXTERIOR_LEVEL => Sketch.Data.Res.RC.GetStr("ADD_EXTERIOR_LEVEL");
		public static string ADD_EXTRACT_FAN => Sketch.Data.Res.RC.GetStr("ADD_EXTRACT_FAN");
		public static string ADD_FOUNDATION_SILL => Sketch.Data.Res.RC.GetStr("ADD_FOUNDATION_SILL");
		public static string ADD_NEW_LEVEL => Sketch.Data.Res.RC.GetStr("ADD_NEW_LEVEL");
		public static string ADD_OUTLETS => Sketch.Data.Res.RC.GetStr("ADD_OUTLETS");
		public static string ADD_PLATE_MATERIAL => Sketch.Data.Res.RC.GetStr("ADD_PLATE_MATERIAL");
		public static string ADDITIONAL_ITEM => Sketch.Data.Res.RC.GetStr("ADDITIONAL_ITEM");
		public static string ADDITIONAL_OUTLETS => Sketch.Data.Res.RC.GetStr("ADDITIONAL_OUTLETS");
		/// <summary>
		/// The `ADJUST_` properties are independent keys, and none is built from another.
		/// </summary>
		public static string ADJUST_ANY_OF_THE_FOLLOWING => Sketch.Data.Res.RC.GetStr("ADJUST_ANY_OF_THE_FOLLOWING");
		public static string ADJUST_RESOLUTION => Sketch.Data.Res.RC.GetStr("ADJUST_RESOLUTION");
		public static string ADJUST_ROOF_FACE_HEIGHT => Sketch.Data.Res.RC.GetStr("ADJUST_ROOF_FACE_HEIGHT");
		public static string ADJUST_ROOF_HEIGHT => Sketch.Data.Res.RC.GetStr("ADJUST_ROOF_HEIGHT");
		public static string ADJUST_THE_HEIGHT_OF_THE => Sketch.Data.Res.RC.GetStr("ADJUST_THE_HEIGHT_OF_THE");



		/// <summary>
		/// The ADUI members come in ABOVE/BELOW pairs. Each half of a pair is a separate key, so
		/// adding or renaming one side does not change the other.
		/// </summary>
		public static string ADUI_CEILING_LINE_ABOVE_STAIRCASE => Sketch.Data.Res.RC.GetStr("ADUI_CEILING_LINE_ABOVE_STAIRCASE");
		public static string ADUI_CEILING_LINE_BELOW_STAIRCASE => Sketch.Data.Res.RC.GetStr("ADUI_CEILING_LINE_BELOW_STAIRCASE");
		public static string ADUI_FLOOR_LINE_ABOVE_STAIRCASE => Sketch.Data.Res.RC.GetStr("ADUI_FLOOR_LINE_ABOVE_STAIRCASE");
		public static string ADUI_FLOOR_LINE_BELOW_STAIRCASE => Sketch.Data.Res.RC.GetStr("ADUI_FLOOR_LINE_BELOW_STAIRCASE");
		public static string ADUI_PERIMETER_CEILING_ABOVE_STAIRCASE => Sketch.Data.Res.RC.GetStr("ADUI_PERIMETER_CEILING_ABOVE_STAIRCASE");
		public static string ADUI_PERIMETER_CEILING_BELOW_STAIRCASE => Sketch.Data.Res.RC.GetStr("ADUI_PERIMETER_CEILING_BELOW_STAIRCASE");
		public static string ADUI_PERIMETER_FLOOR_ABOVE_STAIRCASE => Sketch.Data.Res.RC.GetStr("ADUI_PERIMETER_FLOOR_ABOVE_STAIRCASE");
		public static string ADUI_PERIMETER_FLOOR_BELOW_STAIRCASE => Sketch.Data.Res.RC.GetStr("ADUI_PERIMETER_FLOOR_BELOW_STAIRCASE");
		public static string ADUI_VOLUME_ABOVE_STAIRCASE => Sketch.Data.Res.RC.GetStr("ADUI_VOLUME_ABOVE_STAIRCASE");
		public static string ADUI_VOLUME_BELOW_STAIRCASE => Sketch.Data.Res.RC.GetStr("ADUI_VOLUME_BELOW_STAIRCASE");
		/// <summary>
		/// Singular WALLSURFACE and plural WALLSURFACES keys sit side by side. A maintainer must
		/// pick the right one, since nothing here picks by count.
		/// </summary>
		public static string ADUI_WALLSURFACE_ABOVE_STAIRCASE => Sketch.Data.Res.RC.GetStr("ADUI_WALLSURFACE_ABOVE_STAIRCASE");
		public static string ADUI_WALLSURFACE_BELOW_STAIRCASE => Sketch.Data.Res.RC.GetStr("ADUI_WALLSURFACE_BELOW_STAIRCASE");
		public static string ADUI_WALLSURFACES_ABOVE_STAIRCASE => Sketch.Data.Res.RC.GetStr("ADUI_WALLSURFACES_ABOVE_STAIRCASE");
		public static string ADUI_WALLSURFACES_BELOW_STAIRCASE => Sketch.Data.Res.RC.GetStr("ADUI_WALLSURFACES_BELOW_STAIRCASE");
		/// <summary>
		/// The `AERIAL_` properties go back to the plain no-argument pattern.
		/// </summary>
		public static string AERIAL_IMAGE => Sketch.Data.Res.RC.GetStr("AERIAL_IMAGE");
		public static string AERIAL_IMAGE_NO_DELETE => Sketch.Data.Res.RC.GetStr("AERIAL_IMAGE_NO_DELETE");
		public static string AERIAL_IMAGE_VIEW_ZOOM_MESSAGE => Sketch.Data.Res.RC.GetStr("AERIAL_IMAGE_VIEW_ZOOM_MESSAGE");
		public static string AERIAL_MARKING => Sketch.Data.Res.RC.GetStr("AERIAL_MARKING");
		public static string AERIAL_SKETCH => Sketch.Data.Res.RC.GetStr("AERIAL_SKETCH");
		/// <summary>
		/// This method takes one argument, which is passed in a new one-element array after the
		/// key, like the other single-argument methods.
		/// </summary>
		public static string AERIAL_SKETCH_CREATE_ROOF_ERROR_MESSAGE(object arg0) => Sketch.Data.Res.RC.GetStr("AERIAL_SKETCH_CREATE_ROOF_ERROR_MESSAGE", new object[] { arg0 });
		/// <summary>
		/// Each `AERIAL_SKETCH_` member is a separate key. The show and don't-show pairs are not
		/// derived from each other.
		/// </summary>
		public static string AERIAL_SKETCH_DONT_SHOW_AGAIN => Sketch.Data.Res.RC.GetStr("AERIAL_SKETCH_DONT_SHOW_AGAIN");
		public static string AERIAL_SKETCH_DONT_SHOW_VIDEO => Sketch.Data.Res.RC.GetStr("AERIAL_SKETCH_DONT_SHOW_VIDEO");
		public static string AERIAL_SKETCH_SHOW_VIDEO => Sketch.Data.Res.RC.GetStr("AERIAL_SKETCH_SHOW_VIDEO");
		public static string AERIAL_SKETCH_VIEW_TRAINING_VIDEOS => Sketch.Data.Res.RC.GetStr("AERIAL_SKETCH_VIEW_TRAINING_VIDEOS");
		/// <summary>
		/// `ALGORITHMS_OFF` and `ALGORITHMS_ON` are two keys. The caller picks one, and nothing
		/// here switches between them.
		/// </summary>
		public static string ALGORITHMS_OFF => Sketch.Data.Res.RC.GetStr("ALGORITHMS_OFF");
		public static string ALGORITHMS_ON => Sketch.Data.Res.RC.GetStr("ALGORITHMS_ON");
		public static string ALL => Sketch.Data.Res.RC.GetStr("ALL");
		public static string ALL_LEVELS => Sketch.Data.Res.RC.GetStr("ALL_LEVELS");
		public static string ALL_SKETCHES => Sketch.Data.Res.RC.GetStr("ALL_SKETCHES");
		public static string ALL_VARIABLES => Sketch.Data.Res.RC.GetStr("ALL_VARIABLES");
		public static string ALLOW_ROOFS_ON_DIFFERENT => Sketch.Data.Res.RC.GetStr("ALLOW_ROOFS_ON_DIFFERENT");
		public static string ALPHABETICAL => Sketch.Data.Res.RC.GetStr("ALPHABETICAL");
		/// <summary>
		/// This is the only two-argument method shown. `arg0` goes at index 0 and `arg1` at index 1
		/// of the new array. Swapping the arguments at a call site swaps their positions, and the
		/// compiler cannot catch this because both are typed `object`.
		/// </summary>
		public static string ALREADY_EXISTS(object arg0, object arg1) => Sketch.Data.Res.RC.GetStr("ALREADY_EXISTS", new object[] { arg0, arg1 });
		public static string ALWAYS_ON_TOP => Sketch.Data.Res.RC.GetStr("ALWAYS_ON_TOP");
		public static string ANGLE => Sketch.Data.Res.RC.GetStr("ANGLE");
		public static string ANGLED_ROOM => Sketch.Data.Res.RC.GetStr("ANGLED_ROOM");
		/// <summary>
		/// The annotation names come in singular and plural pairs, such as `ANNO_FREE_FORM` and
		/// `ANNO_FREE_FORMS`. Each form is its own key.
		/// </summary>
		public static string ANNO_FREE_FORM => Sketch.Data.Res.RC.GetStr("ANNO_FREE_FORM");
		public static string ANNO_FREE_FORMS => Sketch.Data.Res.RC.GetStr("ANNO_FREE_FORMS");
		public static string ANNOARROW_ARROW => Sketch.Data.Res.RC.GetStr("ANNOARROW_ARROW");
		public static string ANNOARROW_ARROWS => Sketch.Data.Res.RC.GetStr("ANNOARROW_ARROWS");
		public static string ANNOELLIPSE_ELLIPSE => Sketch.Data.Res.RC.GetStr("ANNOELLIPSE_ELLIPSE");
		public static string ANNOELLIPSE_ELLIPSES => Sketch.Data.Res.RC.GetStr("ANNOELLIPSE_ELLIPSES");
		public static string ANNOLINE_LINE => Sketch.Data.Res.RC.GetStr("ANNOLINE_LINE");
		public static string ANNOLINE_LINES => Sketch.Data.Res.RC.GetStr("ANNOLINE_LINES");
		public static string ANNORECT_RECT => Sketch.Data.Res.RC.GetStr("ANNORECT_RECT");
		public static string ANNORECT_RECTS => Sketch.Data.Res.RC.GetStr("ANNORECT_RECTS");
		/// <summary>
		/// The `ANNOT_PROP_` members pair a label key with a `_TIP` key for some properties.
		/// `ANNOT_PROP_LINE_COLOR` has no `_TIP` partner in this list.
		/// </summary>
		public static string ANNOT_PROP_FILL_COLOR => Sketch.Data.Res.RC.GetStr("ANNOT_PROP_FILL_COLOR");
		public static string ANNOT_PROP_FILL_COLOR_TIP => Sketch.Data.Res.RC.GetStr("ANNOT_PROP_FILL_COLOR_TIP");
		public static string ANNOT_PROP_LINE_COLOR => Sketch.Data.Res.RC.GetStr("ANNOT_PROP_LINE_COLOR");
		public static string ANNOT_PROP_LINE_WIDTH => Sketch.Data.Res.RC.GetStr("ANNOT_PROP_LINE_WIDTH");
		public static string ANNOT_PROP_LINE_WIDTH_TIP => Sketch.Data.Res.RC.GetStr("ANNOT_PROP_LINE_WIDTH_TIP");
		public static string ANNOTATION => Sketch.Data.Res.RC.GetStr("ANNOTATION");
		/// <summary>
		/// The `ANNOTATION_BTN_TEXT_` and `ANNOTATION_BTN_TIP_` runs list the same seven suffixes.
		/// Each suffix has one key in each run.
		/// </summary>
		public static string ANNOTATION_BTN_TEXT_ARROW => Sketch.Data.Res.RC.GetStr("ANNOTATION_BTN_TEXT_ARROW");
		public static string ANNOTATION_BTN_TEXT_ELLIPSE => Sketch.Data.Res.RC.GetStr("ANNOTATION_BTN_TEXT_ELLIPSE");
		public static string ANNOTATION_BTN_TEXT_FILL => Sketch.Data.Res.RC.GetStr("ANNOTATION_BTN_TEXT_FILL");
		public static string ANNOTATION_BTN_TEXT_FREEFORM => Sketch.Data.Res.RC.GetStr("ANNOTATION_BTN_TEXT_FREEFORM");
		public static string ANNOTATION_BTN_TEXT_LINE => Sketch.Data.Res.RC.GetStr("ANNOTATION_BTN_TEXT_LINE");
		public static string ANNOTATION_BTN_TEXT_RECTANGLE => Sketch.Data.Res.RC.GetStr("ANNOTATION_BTN_TEXT_RECTANGLE");
		public static string ANNOTATION_BTN_TEXT_TEXT => Sketch.Data.Res.RC.GetStr("ANNOTATION_BTN_TEXT_TEXT");
		public static string ANNOTATION_BTN_TIP_ARROW => Sketch.Data.Res.RC.GetStr("ANNOTATION_BTN_TIP_ARROW");
		public static string ANNOTATION_BTN_TIP_ELLIPSE => Sketch.Data.Res.RC.GetStr("ANNOTATION_BTN_TIP_ELLIPSE");
		public static string ANNOTATION_BTN_TIP_FILL => Sketch.Data.Res.RC.GetStr("ANNOTATION_BTN_TIP_FILL");
		public static string ANNOTATION_BTN_TIP_FREEFORM => Sketch.Data.Res.RC.GetStr("ANNOTATION_BTN_TIP_FREEFORM");
		public static string ANNOTATION_BTN_TIP_LINE => Sketch.Data.Res.RC.GetStr("ANNOTATION_BTN_TIP_LINE");
		public static string ANNOTATION_BTN_TIP_RECTANGLE => Sketch.Data.Res.RC.GetStr("ANNOTATION_BTN_TIP_RECTANGLE");
		public static string ANNOTATION_BTN_TIP_TEXT => Sketch.Data.Res.RC.GetStr("ANNOTATION_BTN_TIP_TEXT");
		public static string ANNOTATIONS => Sketch.Data.Res.RC.GetStr("ANNOTATIONS");


		/// <summary>
		/// The APDUI members often pair a base key with a `_PLURAL` key. The plural is a separate
		/// entry and is not made by changing the singular text.
		/// </summary>
		public static string APDUI_BASE => Sketch.Data.Res.RC.GetStr("APDUI_BASE");
		public static string APDUI_BASE_PLURAL => Sketch.Data.Res.RC.GetStr("APDUI_BASE_PLURAL");
		public static string APDUI_BOTH_CASING => Sketch.Data.Res.RC.GetStr("APDUI_BOTH_CASING");
		public static string APDUI_BOTH_CASING_PLURAL => Sketch.Data.Res.RC.GetStr("APDUI_BOTH_CASING_PLURAL");
		/// <summary>
		/// The ceiling and floor STAIRCASE members come in ABOVE/BELOW pairs with separate keys,
		/// like the ADUI group.
		/// </summary>
		public static string APDUI_CEILING_ABOVE_STAIRCASE => Sketch.Data.Res.RC.GetStr("APDUI_CEILING_ABOVE_STAIRCASE");
		public static string APDUI_CEILING_BELOW_STAIRCASE => Sketch.Data.Res.RC.GetStr("APDUI_CEILING_BELOW_STAIRCASE");
		public static string APDUI_CEILING_INSUL => Sketch.Data.Res.RC.GetStr("APDUI_CEILING_INSUL");
		public static string APDUI_CEILING_INSUL_PLURAL => Sketch.Data.Res.RC.GetStr("APDUI_CEILING_INSUL_PLURAL");
		public static string APDUI_CEILING_LINE => Sketch.Data.Res.RC.GetStr("APDUI_CEILING_LINE");
		public static string APDUI_CEILING_LINE_PLURAL => Sketch.Data.Res.RC.GetStr("APDUI_CEILING_LINE_PLURAL");
		public static string APDUI_FLOOR => Sketch.Data.Res.RC.GetStr("APDUI_FLOOR");
		public static string APDUI_FLOOR_ABOVE_STAIRCASE => Sketch.Data.Res.RC.GetStr("APDUI_FLOOR_ABOVE_STAIRCASE");
		public static string APDUI_FLOOR_BELOW_STAIRCASE => Sketch.Data.Res.RC.GetStr("APDUI_FLOOR_BELOW_STAIRCASE");
		public static string APDUI_FLOOR_INSUL => Sketch.Data.Res.RC.GetStr("APDUI_FLOOR_INSUL");
		public static string APDUI_FLOOR_INSUL_PLURAL => Sketch.Data.Res.RC.GetStr("APDUI_FLOOR_INSUL_PLURAL");
		public static string APDUI_FLOOR_LINE => Sketch.Data.Res.RC.GetStr("APDUI_FLOOR_LINE");
		public static string APDUI_FLOOR_LINE_PLURAL => Sketch.Data.Res.RC.GetStr("APDUI_FLOOR_LINE_PLURAL");
		public static string APDUI_FLOOR_PLURAL => Sketch.Data.Res.RC.GetStr("APDUI_FLOOR_PLURAL");
		/// <summary>
		/// `APDUI_FLOOR_WALLSURF_CEILING` and its two STAIRCASE variants are three separate keys.
		/// </summary>
		public static string APDUI_FLOOR_WALLSURF_CEILING => Sketch.Data.Res.RC.GetStr("APDUI_FLOOR_WALLSURF_CEILING");
		public static string APDUI_FLOOR_WALLSURF_CEILING_ABOVE_STAIRCASE => Sketch.Data.Res.RC.GetStr("APDUI_FLOOR_WALLSURF_CEILING_ABOVE_STAIRCASE");
		/// <summary>
		/// This is the last member. It follows the same no-argument pattern and passes its key
		/// exactly as spelled.
		/// </summary>
		public static string APDUI_FLOOR_WALLSURF_CEILING_BELOW_STAIRCASE => Sketch.Data.Res.RC.GetStr("APDUI_FLOOR_WALLSURF_CEILING_BELOW_STAIRCASE");


	}

}
