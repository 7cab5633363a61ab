/*
 * Gives callers named members for a set of text keys running from EWD2_CREATION_TIME to
 * EWD2_INVALID_ACT, so code refers to an entry by a member name the compiler checks rather than by
 * a loose string literal. Entries that need no inserted values are get-only properties. Entries
 * that need values are methods taking one to three object arguments. Every member passes its key
 * literal, plus any arguments in order, straight to RC.GetStr and returns that result unchanged.
 * The class is static and partial and holds no fields here, so no call order matters and each read
 * repeats the lookup.
 */
using Core.Sys;

namespace Ixrerio.Data.Res {
	public static partial class RS {
		/// <summary>
		/// Typical parameterless entry: a get-only property with no backing field, so every read
		/// calls RC.GetStr again with the same literal key and nothing is cached in this class. A
		/// caller reading it inside a loop repeats the lookup on each pass.
		/// </summary>
		[NotNull] public static string EWD2_CREATION_TIME { get { return RC.GetStr("EWD2_CREATION_TIME"); } }
		[NotNull] public static string EWD2_CS { get { return RC.GetStr("EWD2_CS"); } }
		/// <summary>
		/// The four numbered CUSTOM entries differ only by their key suffix. The key is a literal
		/// and is not built from the member name, so adding a fifth needs both a new member and a
		/// literal whose text matches its key exactly.
		/// </summary>
		[NotNull] public static string EWD2_CUSTOM_1 { get { return RC.GetStr("EWD2_CUSTOM_1"); } }
		[NotNull] public static string EWD2_CUSTOM_2 { get { return RC.GetStr("EWD2_CUSTOM_2"); } }
		[NotNull] public static string EWD2_CUSTOM_3 { get { return RC.GetStr("EWD2_CUSTOM_3"); } }
		[NotNull] public static string EWD2_CUSTOM_4 { get { return RC.GetStr("EWD2_CUSTOM_4"); } }
		/// <summary>
		/// The key literal is written separately from the property name. Renaming the property with
		/// a refactoring tool leaves the looked-up key unchanged, while editing the literal changes
		/// which entry is fetched even though every caller still compiles.
		/// </summary>
		[NotNull] public static string EWD2_CUSTOM_PRICE { get { return RC.GetStr("EWD2_CUSTOM_PRICE"); } }
		[NotNull] public static string EWD2_CUSTOM_PRICE_SIMPLE { get { return RC.GetStr("EWD2_CUSTOM_PRICE_SIMPLE"); } }
		[NotNull] public static string EWD2_DATA_TRANSFER { get { return RC.GetStr("EWD2_DATA_TRANSFER"); } }
		[NotNull] public static string EWD2_DATE { get { return RC.GetStr("EWD2_DATE"); } }
		[NotNull] public static string EWD2_DATE_TAKEN { get { return RC.GetStr("EWD2_DATE_TAKEN"); } }
		[NotNull] public static string EWD2_DATES { get { return RC.GetStr("EWD2_DATES"); } }
		[NotNull] public static string EWD2_DEF_ACT_BLANK { get { return RC.GetStr("EWD2_DEF_ACT_BLANK"); } }
		[NotNull] public static string EWD2_DEFAULT_FORMULA_INVALID { get { return RC.GetStr("EWD2_DEFAULT_FORMULA_INVALID"); } }
		[NotNull] public static string EWD2_DEL_ITEM { get { return RC.GetStr("EWD2_DEL_ITEM"); } }
		[NotNull] public static string EWD2_DEL_SUM_ITEM { get { return RC.GetStr("EWD2_DEL_SUM_ITEM"); } }
		[NotNull] public static string EWD2_DEMOLITION { get { return RC.GetStr("EWD2_DEMOLITION"); } }
		[NotNull] public static string EWD2_DEP_AMT { get { return RC.GetStr("EWD2_DEP_AMT"); } }
		[NotNull] public static string EWD2_DEP_BY_AGE { get { return RC.GetStr("EWD2_DEP_BY_AGE"); } }
		[NotNull] public static string EWD2_DEP_BY_AMOUNT { get { return RC.GetStr("EWD2_DEP_BY_AMOUNT"); } }
		[NotNull] public static string EWD2_DEP_BY_PERCENT { get { return RC.GetStr("EWD2_DEP_BY_PERCENT"); } }
		/// <summary>
		/// This entry needs inserted values, so it is a method rather than a property. It passes
		/// arg0, arg1 and arg2 to RC.GetStr right after the key, in that order. The parameters are
		/// typed object, so an int or decimal passed here is boxed first.
		/// </summary>
		[NotNull] public static string EWD2_DEPR_AGE_FRACTION([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2) { return RC.GetStr("EWD2_DEPR_AGE_FRACTION", arg0, arg1, arg2); }
		[NotNull] public static string EWD2_DEPR_NOT_APPLIED { get { return RC.GetStr("EWD2_DEPR_NOT_APPLIED"); } }
		[NotNull] public static string EWD2_DEPR_ON_ADDONS { get { return RC.GetStr("EWD2_DEPR_ON_ADDONS"); } }
		[NotNull] public static string EWD2_DEPR_ON_TAXES { get { return RC.GetStr("EWD2_DEPR_ON_TAXES"); } }
		[NotNull] public static string EWD2_DEPR_TOTAL { get { return RC.GetStr("EWD2_DEPR_TOTAL"); } }
		[NotNull] public static string EWD2_DEPREC_NOT_APPLICABLE { get { return RC.GetStr("EWD2_DEPREC_NOT_APPLICABLE"); } }
		[NotNull] public static string EWD2_DEPRECIATION { get { return RC.GetStr("EWD2_DEPRECIATION"); } }
		/// <summary>
		/// Single-argument form: RC.GetStr receives the key and arg0 only. Nothing in the body
		/// checks arg0 for null despite the [NotNull] mark, so a null argument reaches RC.GetStr as
		/// it is.
		/// </summary>
		[NotNull] public static string EWD2_DEPRECIATION_AGE([NotNull] object arg0) { return RC.GetStr("EWD2_DEPRECIATION_AGE", arg0); }
		[NotNull] public static string EWD2_DEPRECIATION_BASE { get { return RC.GetStr("EWD2_DEPRECIATION_BASE"); } }
		/// <summary>
		/// The two values travel to RC.GetStr as arg0 and then arg1. Swapping them at a call site
		/// changes which value RC.GetStr receives first, so callers must keep the order the entry
		/// expects.
		/// </summary>
		[NotNull] public static string EWD2_DEPRECIATION_BREAKDOWN([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("EWD2_DEPRECIATION_BREAKDOWN", arg0, arg1); }
		[NotNull] public static string EWD2_DESCRIPTION { get { return RC.GetStr("EWD2_DESCRIPTION"); } }
		[NotNull] public static string EWD2_DESCRIPTION_UNAVAILABLE { get { return RC.GetStr("EWD2_DESCRIPTION_UNAVAILABLE"); } }
		[NotNull] public static string EWD2_DESELECT_ALL { get { return RC.GetStr("EWD2_DESELECT_ALL"); } }
		[NotNull] public static string EWD2_DIDYOUMEAN([NotNull] object arg0) { return RC.GetStr("EWD2_DIDYOUMEAN", arg0); }
		[NotNull] public static string EWD2_DIFFERENT_IN_PL_FOR_ITEM { get { return RC.GetStr("EWD2_DIFFERENT_IN_PL_FOR_ITEM"); } }
		/// <summary>
		/// This member and the next one differ only by the _MW suffix on both the name and the key
		/// literal. They are separate entries, and each takes exactly one argument.
		/// </summary>
		[NotNull] public static string EWD2_DIM_DELETE_CONFIRM([NotNull] object arg0) { return RC.GetStr("EWD2_DIM_DELETE_CONFIRM", arg0); }
		[NotNull] public static string EWD2_DIM_DELETE_CONFIRM_MW([NotNull] object arg0) { return RC.GetStr("EWD2_DIM_DELETE_CONFIRM_MW", arg0); }
		[NotNull] public static string EWD2_DIM_DELETE_INUSE_ERROR([NotNull] object arg0) { return RC.GetStr("EWD2_DIM_DELETE_INUSE_ERROR", arg0); }
		/// <summary>
		/// Unlike the neighbouring DIM_DELETE entries, which take one argument or none, this one
		/// forwards two values.
		/// </summary>
		[NotNull] public static string EWD2_DIM_DELETE_MW_ERROR([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("EWD2_DIM_DELETE_MW_ERROR", arg0, arg1); }
		[NotNull] public static string EWD2_DIM_MULT_DELETE_CONFIRM { get { return RC.GetStr("EWD2_DIM_MULT_DELETE_CONFIRM"); } }
		[NotNull] public static string EWD2_DIM_NOT_YET { get { return RC.GetStr("EWD2_DIM_NOT_YET"); } }
		[NotNull] public static string EWD2_DIM_TOTALS { get { return RC.GetStr("EWD2_DIM_TOTALS"); } }
		[NotNull] public static string EWD2_DIM_VALUE { get { return RC.GetStr("EWD2_DIM_VALUE"); } }
		[NotNull] public static string EWD2_DIMENSION { get { return RC.GetStr("EWD2_DIMENSION"); } }
		[NotNull] public static string EWD2_DIMENSIONS { get { return RC.GetStr("EWD2_DIMENSIONS"); } }
		[NotNull] public static string EWD2_DISCLAIMER([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("EWD2_DISCLAIMER", arg0, arg1); }
		[NotNull] public static string EWD2_DISCONTINUED { get { return RC.GetStr("EWD2_DISCONTINUED"); } }
		[NotNull] public static string EWD2_DISTRIBUTRED { get { return RC.GetStr("EWD2_DISTRIBUTRED"); } }
		[NotNull] public static string EWD2_DO_YOU_WANT_TO_ADD { get { return RC.GetStr("EWD2_DO_YOU_WANT_TO_ADD"); } }
		[NotNull] public static string EWD2_DONT_APPLY { get { return RC.GetStr("EWD2_DONT_APPLY"); } }
		[NotNull] public static string EWD2_DOORS_WINDOWS { get { return RC.GetStr("EWD2_DOORS_WINDOWS"); } }
		[NotNull] public static string EWD2_DUP_MACRO_INFO { get { return RC.GetStr("EWD2_DUP_MACRO_INFO"); } }
		/// <summary>
		/// EWD2_DUPLICATE_ITEM_FOUND and EWD2_DUPLICATE_ITEMS on the next line use separate keys.
		/// The method needs two arguments and the property none, so one cannot stand in for the
		/// other.
		/// </summary>
		[NotNull] public static string EWD2_DUPLICATE_ITEM_FOUND([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("EWD2_DUPLICATE_ITEM_FOUND", arg0, arg1); }
		[NotNull] public static string EWD2_DUPLICATE_ITEMS { get { return RC.GetStr("EWD2_DUPLICATE_ITEMS"); } }
		/// <summary>
		/// Here the key differs from the member name. The literal contains quote characters and a
		/// {0} sequence where the identifier has _0_, because those characters cannot appear in a
		/// C# identifier. The lookup uses the literal, so it must stay exactly as written even if
		/// the member is renamed.
		/// </summary>
		[NotNull] public static string EWD2_EACH_USER_WILL_RECEIVE_APPROXIMATELY_0_ITEMS([NotNull] object arg0) { return RC.GetStr("EWD2_EACH_USER_WILL_RECEIVE_APPROXIMATELY_'{0}'_ITEMS", arg0); }
		[NotNull] public static string EWD2_EDIT { get { return RC.GetStr("EWD2_EDIT"); } }
		/// <summary>
		/// The trailing underscore is part of both the member name and the key literal. Dropping it
		/// from only one of them leaves the name and key out of step. Three values pass through, in
		/// order.
		/// </summary>
		[NotNull] public static string EWD2_EDIT_EX_UNIT_PRICE_INFO_([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2) { return RC.GetStr("EWD2_EDIT_EX_UNIT_PRICE_INFO_", arg0, arg1, arg2); }
		[NotNull] public static string EWD2_EDIT_LIN_ITEM { get { return RC.GetStr("EWD2_EDIT_LIN_ITEM"); } }
		[NotNull] public static string EWD2_EDIT_PRICE_NOTE { get { return RC.GetStr("EWD2_EDIT_PRICE_NOTE"); } }
		/// <summary>
		/// Same shape as EWD2_EDIT_EX_UNIT_PRICE_INFO_: three arguments forwarded in order, with
		/// the trailing underscore kept in both the name and the key.
		/// </summary>
		[NotNull] public static string EWD2_EDIT_UNIT_PRICE_INFO_([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2) { return RC.GetStr("EWD2_EDIT_UNIT_PRICE_INFO_", arg0, arg1, arg2); }
		[NotNull] public static string EWD2_ELECTRICAL { get { return RC.GetStr("EWD2_ELECTRICAL"); } }
		[NotNull] public static string EWD2_EMPTY_UNIT_CODE { get { return RC.GetStr("EWD2_EMPTY_UNIT_CODE"); } }
		[NotNull] public static string EWD2_EQUIPMENT { get { return RC.GetStr("EWD2_EQUIPMENT"); } }
		[NotNull] public static string EWD2_ERR_ADDING_SEL_TO_PL { get { return RC.GetStr("EWD2_ERR_ADDING_SEL_TO_PL"); } }
		[NotNull] public static string EWD2_ERR_MODIFYING_SUP_EVENT { get { return RC.GetStr("EWD2_ERR_MODIFYING_SUP_EVENT"); } }
		/// <summary>
		/// EWD2_ERROR_CALCULATION and EWD2_ERROR_IN_CALC_ on the next line are distinct keys that
		/// each take one argument. Choosing one or the other at a call site selects a different
		/// entry, not the same entry under another name.
		/// </summary>
		[NotNull] public static string EWD2_ERROR_CALCULATION([NotNull] object arg0) { return RC.GetStr("EWD2_ERROR_CALCULATION", arg0); }
		[NotNull] public static string EWD2_ERROR_IN_CALC_([NotNull] object arg0) { return RC.GetStr("EWD2_ERROR_IN_CALC_", arg0); }
		[NotNull] public static string EWD2_ERROR_MODIFYING_COMPONENT { get { return RC.GetStr("EWD2_ERROR_MODIFYING_COMPONENT"); } }
		[NotNull] public static string EWD2_EST_CAT_SL { get { return RC.GetStr("EWD2_EST_CAT_SL"); } }
		[NotNull] public static string EWD2_EST_CATS { get { return RC.GetStr("EWD2_EST_CATS"); } }
		/// <summary>
		/// EWD2_EST_ITEMS_USING forwards three values, while the _SPT variant on the next line
		/// forwards two. A call site switching between them has to change its argument list as well
		/// as the name.
		/// </summary>
		[NotNull] public static string EWD2_EST_ITEMS_USING([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2) { return RC.GetStr("EWD2_EST_ITEMS_USING", arg0, arg1, arg2); }
		[NotNull] public static string EWD2_EST_ITEMS_USING_SPT([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("EWD2_EST_ITEMS_USING_SPT", arg0, arg1); }
		[NotNull] public static string EWD2_EST_TOTAL_EXCEEDS_MAX { get { return RC.GetStr("EWD2_EST_TOTAL_EXCEEDS_MAX"); } }
		[NotNull] public static string EWD2_EXCEL_FILTER { get { return RC.GetStr("EWD2_EXCEL_FILTER"); } }
		[NotNull] public static string EWD2_EXCEL_NAME_OF_FILE { get { return RC.GetStr("EWD2_EXCEL_NAME_OF_FILE"); } }
		/// <summary>
		/// Two values are forwarded, arg0 then arg1. Callers pass them as object, so any type
		/// compiles and nothing here checks what they are.
		/// </summary>
		[NotNull] public static string EWD2_EXCEL_TOO_MANY_COLUMNS([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("EWD2_EXCEL_TOO_MANY_COLUMNS", arg0, arg1); }
		[NotNull] public static string EWD2_EXPAND_ALL { get { return RC.GetStr("EWD2_EXPAND_ALL"); } }
		[NotNull] public static string EWD2_EXPAND_ALL_COLUMNS { get { return RC.GetStr("EWD2_EXPAND_ALL_COLUMNS"); } }
		[NotNull] public static string EWD2_EXPAND_DETAIL_COLUMNS { get { return RC.GetStr("EWD2_EXPAND_DETAIL_COLUMNS"); } }
		[NotNull] public static string EWD2_EXTENDED_PRICE { get { return RC.GetStr("EWD2_EXTENDED_PRICE"); } }
		[NotNull] public static string EWD2_FACTOR_IN { get { return RC.GetStr("EWD2_FACTOR_IN"); } }
		[NotNull] public static string EWD2_FEES { get { return RC.GetStr("EWD2_FEES"); } }
		/// <summary>
		/// Start of a run of FILTER_CONTROL entries that ends at
		/// EWD2_FILTER_CONTROL_SHOW_ROWS_WITH_VALUE_THAT. All of them are parameterless properties
		/// using the same read-through pattern, so a new one is a one-line property whose literal
		/// equals its key.
		/// </summary>
		[NotNull] public static string EWD2_FILTER_CONTROL_AND { get { return RC.GetStr("EWD2_FILTER_CONTROL_AND"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_BEGINS_WITH { get { return RC.GetStr("EWD2_FILTER_CONTROL_BEGINS_WITH"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_CASE_SENSITIVITY { get { return RC.GetStr("EWD2_FILTER_CONTROL_CASE_SENSITIVITY"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_CLEAR_FILTER { get { return RC.GetStr("EWD2_FILTER_CONTROL_CLEAR_FILTER"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_CONTAINED_IN { get { return RC.GetStr("EWD2_FILTER_CONTROL_CONTAINED_IN"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_CONTAINS { get { return RC.GetStr("EWD2_FILTER_CONTROL_CONTAINS"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_DOES_NOT_CONTAIN { get { return RC.GetStr("EWD2_FILTER_CONTROL_DOES_NOT_CONTAIN"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_ENDS_WITH { get { return RC.GetStr("EWD2_FILTER_CONTROL_ENDS_WITH"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_FILTER { get { return RC.GetStr("EWD2_FILTER_CONTROL_FILTER"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_GREATER_THAN { get { return RC.GetStr("EWD2_FILTER_CONTROL_GREATER_THAN"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_GREATER_THAN_OR_EQUAL { get { return RC.GetStr("EWD2_FILTER_CONTROL_GREATER_THAN_OR_EQUAL"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_IS_EMPTY { get { return RC.GetStr("EWD2_FILTER_CONTROL_IS_EMPTY"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_IS_EQUAL { get { return RC.GetStr("EWD2_FILTER_CONTROL_IS_EQUAL"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_IS_NOT_EQUAL { get { return RC.GetStr("EWD2_FILTER_CONTROL_IS_NOT_EQUAL"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_IS_NULL { get { return RC.GetStr("EWD2_FILTER_CONTROL_IS_NULL"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_LESS_THAN { get { return RC.GetStr("EWD2_FILTER_CONTROL_LESS_THAN"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_LESS_THAN_OR_EQUAL { get { return RC.GetStr("EWD2_FILTER_CONTROL_LESS_THAN_OR_EQUAL"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_NOT_CONTAINED_IN { get { return RC.GetStr("EWD2_FILTER_CONTROL_NOT_CONTAINED_IN"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_NOT_EMPTY { get { return RC.GetStr("EWD2_FILTER_CONTROL_NOT_EMPTY"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_NOT_NULL { get { return RC.GetStr("EWD2_FILTER_CONTROL_NOT_NULL"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_OR { get { return RC.GetStr("EWD2_FILTER_CONTROL_OR"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_SELECT_ALL { get { return RC.GetStr("EWD2_FILTER_CONTROL_SELECT_ALL"); } }
		[NotNull] public static string EWD2_FILTER_CONTROL_SHOW_ROWS_WITH_VALUE_THAT { get { return RC.GetStr("EWD2_FILTER_CONTROL_SHOW_ROWS_WITH_VALUE_THAT"); } }
		[NotNull] public static string EWD2_FILTER_SELECTED_ROOMS_QUESTION { get { return RC.GetStr("EWD2_FILTER_SELECTED_ROOMS_QUESTION"); } }
		[NotNull] public static string EWD2_FINISHES { get { return RC.GetStr("EWD2_FINISHES"); } }
		[NotNull] public static string EWD2_FOR_ITEM { get { return RC.GetStr("EWD2_FOR_ITEM"); } }
		[NotNull] public static string EWD2_FORMULA_NOT_VALID { get { return RC.GetStr("EWD2_FORMULA_NOT_VALID"); } }
		[NotNull] public static string EWD2_FT { get { return RC.GetStr("EWD2_FT"); } }
		[NotNull] public static string EWD2_FULL_IMAGE { get { return RC.GetStr("EWD2_FULL_IMAGE"); } }
		[NotNull] public static string EWD2_FURNISHINGS { get { return RC.GetStr("EWD2_FURNISHINGS"); } }
		[NotNull] public static string EWD2_GENERAL_REQ { get { return RC.GetStr("EWD2_GENERAL_REQ"); } }
		[NotNull] public static string EWD2_GREEN { get { return RC.GetStr("EWD2_GREEN"); } }
		/// <summary>
		/// The GRID_LIST entries that follow are all parameterless. Each one reads through
		/// RC.GetStr on every access, just like the properties above.
		/// </summary>
		[NotNull] public static string EWD2_GRID_LABOR_MINIMUMS { get { return RC.GetStr("EWD2_GRID_LABOR_MINIMUMS"); } }
		[NotNull] public static string EWD2_GRID_LIST_BSC { get { return RC.GetStr("EWD2_GRID_LIST_BSC"); } }
		[NotNull] public static string EWD2_GRID_LIST_COMP { get { return RC.GetStr("EWD2_GRID_LIST_COMP"); } }
		[NotNull] public static string EWD2_GRID_LIST_ITEMS { get { return RC.GetStr("EWD2_GRID_LIST_ITEMS"); } }
		[NotNull] public static string EWD2_GRID_LIST_LAB_SUM { get { return RC.GetStr("EWD2_GRID_LIST_LAB_SUM"); } }
		[NotNull] public static string EWD2_GRID_LIST_MARKUP { get { return RC.GetStr("EWD2_GRID_LIST_MARKUP"); } }
		[NotNull] public static string EWD2_GRID_LIST_SUPP_EVENTS { get { return RC.GetStr("EWD2_GRID_LIST_SUPP_EVENTS"); } }
		[NotNull] public static string EWD2_GROUP_FILTER { get { return RC.GetStr("EWD2_GROUP_FILTER"); } }
		/// <summary>
		/// One-argument method. Because the parameter is object, a caller can pass a string, a
		/// number or any other value, and it reaches RC.GetStr unchanged after the key.
		/// </summary>
		[NotNull] public static string EWD2_GROUPING_TEXT([NotNull] object arg0) { return RC.GetStr("EWD2_GROUPING_TEXT", arg0); }
		[NotNull] public static string EWD2_HIDE_DISTRIBUTED_ITEMS { get { return RC.GetStr("EWD2_HIDE_DISTRIBUTED_ITEMS"); } }
		[NotNull] public static string EWD2_HOMEOWNER_ADJ { get { return RC.GetStr("EWD2_HOMEOWNER_ADJ"); } }
		[NotNull] public static string EWD2_HOMEOWNER_ADJ_LBL { get { return RC.GetStr("EWD2_HOMEOWNER_ADJ_LBL"); } }
		[NotNull] public static string EWD2_HOMEOWNER_LABOR_LBL { get { return RC.GetStr("EWD2_HOMEOWNER_LABOR_LBL"); } }
		[NotNull] public static string EWD2_HOT_SPOT_COLOR_INVERTED { get { return RC.GetStr("EWD2_HOT_SPOT_COLOR_INVERTED"); } }
		[NotNull] public static string EWD2_HOT_SPOT_COLOR_NOT_INVERTED { get { return RC.GetStr("EWD2_HOT_SPOT_COLOR_NOT_INVERTED"); } }
		[NotNull] public static string EWD2_ID { get { return RC.GetStr("EWD2_ID"); } }
		[NotNull] public static string EWD2_IMAGE_LOADING { get { return RC.GetStr("EWD2_IMAGE_LOADING"); } }
		[NotNull] public static string EWD2_IMAGE_NAME { get { return RC.GetStr("EWD2_IMAGE_NAME"); } }
		/// <summary>
		/// One value is forwarded after the key. Since this is a method, every caller must supply
		/// the argument; it cannot be read like the property entries around it.
		/// </summary>
		[NotNull] public static string EWD2_IMPORT_TOO_MANY_SEARCHES([NotNull] object arg0) { return RC.GetStr("EWD2_IMPORT_TOO_MANY_SEARCHES", arg0); }
		[NotNull] public static string EWD2_IMPORTED { get { return RC.GetStr("EWD2_IMPORTED"); } }
		[NotNull] public static string EWD2_INACTIVE { get { return RC.GetStr("EWD2_INACTIVE"); } }
		[NotNull] public static string EWD2_INFO { get { return RC.GetStr("EWD2_INFO"); } }
		[NotNull] public static string EWD2_INTEGRATED_SEARCHES { get { return RC.GetStr("EWD2_INTEGRATED_SEARCHES"); } }
		[NotNull] public static string EWD2_INTERNAL_NOTE { get { return RC.GetStr("EWD2_INTERNAL_NOTE"); } }
		[NotNull] public static string EWD2_INTERNET_SEARCHES { get { return RC.GetStr("EWD2_INTERNET_SEARCHES"); } }
		/// <summary>
		/// Last member of this part of RS. It follows the same pattern as the first: a literal key
		/// equal to the member name, passed alone to RC.GetStr on every read.
		/// </summary>
		[NotNull] public static string EWD2_INVALID_ACT { get { return RC.GetStr("EWD2_INVALID_ACT"); } }
	}
}
