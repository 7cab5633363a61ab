/*
 * Exposes a block of text entries as static members of the partial class RS. Each member hands a
 * fixed key string to RC.GetStr and returns whatever that call yields. Members that need no values
 * are read-only properties; members that take values are methods that forward their object
 * arguments to RC.GetStr after the key, in the same order. No member keeps state or caches a
 * result, so every property read and method call reaches RC.GetStr again. The class is declared
 * partial in this namespace, so every member name must stay unique across all its parts.
 */
using Core.Sys;
namespace Ixrerio.Data.Res {
	public static partial class RS {
		/// <summary>
		/// The key string is the member name spelled exactly, and that holds for every member in
		/// this block except EWD2_ACTIONCOLON_0. Renaming a property without editing its string
		/// leaves callers on the old key, and editing only the string changes which entry they get
		/// while the name stays the same.
		/// </summary>
		[NotNull]public static string EW2_TAX_JURISDICTION_EMPTY { get { return RC.GetStr("EW2_TAX_JURISDICTION_EMPTY"); } }
		/// <summary>
		/// This is a separate key from EW2_TAX_JURISDICTION_EMPTY just above. Code that reads one
		/// of the two never reaches the other's entry, so they have to be changed independently.
		/// </summary>
		[NotNull]public static string EW2_TAX_JURISDICTION_REQUIRED { get { return RC.GetStr("EW2_TAX_JURISDICTION_REQUIRED"); } }
		/// <summary>
		/// This is the first member here that takes a value. arg0 is passed as the only argument
		/// after the key, with no check or conversion on the way, so a boxed number or any other
		/// object reaches RC.GetStr as given.
		/// </summary>
		[NotNull]public static string EW2_TOTAL([NotNull]object arg0) { return RC.GetStr("EW2_TOTAL", arg0); }
		[NotNull]public static string EW2_UNDERWRITING_CHECKLIST { get { return RC.GetStr("EW2_UNDERWRITING_CHECKLIST"); } }
		[NotNull]public static string EW2_UNDO { get { return RC.GetStr("EW2_UNDO"); } }
		/// <summary>
		/// This method and the EWD2_UNDO property above use different keys ("EW2_UNDO" and
		/// "EW2_UNDO_ACTION"). Choosing one or the other at a call site therefore picks a different
		/// entry, not a different overload of the same one.
		/// </summary>
		[NotNull]public static string EW2_UNDO_ACTION([NotNull]object arg0) { return RC.GetStr("EW2_UNDO_ACTION", arg0); }
		[NotNull]public static string EW2_VALUATION_TITLE([NotNull]object arg0) { return RC.GetStr("EW2_VALUATION_TITLE", arg0); }
		[NotNull]public static string EW2_VENDOR_INVOICE { get { return RC.GetStr("EW2_VENDOR_INVOICE"); } }
		[NotNull]public static string EW2_WORK_ORDER { get { return RC.GetStr("EW2_WORK_ORDER"); } }
		[NotNull]public static string EW2_XC_IMPORT_TEMPLATE { get { return RC.GetStr("EW2_XC_IMPORT_TEMPLATE"); } }
		/// <summary>
		/// The prefixes change here from EW2_ to EWD_, and later to EWD2_. The prefix is part of
		/// the key, so the same ending under another prefix sends RC.GetStr a different string, and
		/// a member must keep the exact prefix of its key.
		/// </summary>
		[NotNull]public static string EWD_EXISTS { get { return RC.GetStr("EWD_EXISTS"); } }
		/// <summary>
		/// Two values go through, arg0 first and arg1 second. Swapping them at a call site swaps
		/// the positions RC.GetStr receives them in, and the member cannot detect that.
		/// </summary>
		[NotNull]public static string EWD_LIN_ITEM_PAD_ACT_CHANGE_ON_UPGRADE([NotNull]object arg0, [NotNull]object arg1) { return RC.GetStr("EWD_LIN_ITEM_PAD_ACT_CHANGE_ON_UPGRADE", arg0, arg1); }
		[NotNull]public static string EWD_NO_PL_FOR_ZIP([NotNull]object arg0, [NotNull]object arg1) { return RC.GetStr("EWD_NO_PL_FOR_ZIP", arg0, arg1); }
		[NotNull]public static string EWD_YEAR { get { return RC.GetStr("EWD_YEAR"); } }
		[NotNull]public static string EWD_ZIP_CLIMATE_CODE([NotNull]object arg0) { return RC.GetStr("EWD_ZIP_CLIMATE_CODE", arg0); }
		/// <summary>
		/// The double underscore is part of both the name and the key. Collapsing it to one
		/// underscore in the string would send a different key, and doing so in the name only would
		/// break callers while the key stayed the same.
		/// </summary>
		[NotNull]public static string EWD2__CANT_BE_EMPTY([NotNull]object arg0) { return RC.GetStr("EWD2__CANT_BE_EMPTY", arg0); }
		[NotNull]public static string EWD2_ABOUT_TO_CONVERT_XPERT_ITEMS { get { return RC.GetStr("EWD2_ABOUT_TO_CONVERT_XPERT_ITEMS"); } }
		[NotNull]public static string EWD2_ACQUIRE { get { return RC.GetStr("EWD2_ACQUIRE"); } }
		[NotNull]public static string EWD2_ACT { get { return RC.GetStr("EWD2_ACT"); } }
		[NotNull]public static string EWD2_ACT_CODE { get { return RC.GetStr("EWD2_ACT_CODE"); } }
		[NotNull]public static string EWD2_ACT_SL { get { return RC.GetStr("EWD2_ACT_SL"); } }
		/// <summary>
		/// Here the key differs from the member name: it holds a colon and the characters {0},
		/// which a C# identifier cannot contain, so the name spells them as COLON and 0. Renaming
		/// the member leaves the key untouched, while any edit to the string changes what RC.GetStr
		/// is asked for.
		/// </summary>
		[NotNull]public static string EWD2_ACTIONCOLON_0([NotNull]object arg0) { return RC.GetStr("EWD2_ACTION:_{0}", arg0); }
		[NotNull]public static string EWD2_ACTIVITY { get { return RC.GetStr("EWD2_ACTIVITY"); } }
		[NotNull]public static string EWD2_ACV { get { return RC.GetStr("EWD2_ACV"); } }
		[NotNull]public static string EWD2_ADD { get { return RC.GetStr("EWD2_ADD"); } }
		[NotNull]public static string EWD2_ADD_ACT_TO_PL_ITEM { get { return RC.GetStr("EWD2_ADD_ACT_TO_PL_ITEM"); } }
		[NotNull]public static string EWD2_ADD_LIN_ITEM { get { return RC.GetStr("EWD2_ADD_LIN_ITEM"); } }
		[NotNull]public static string EWD2_ADD_LIN_ITEM_IMAGE { get { return RC.GetStr("EWD2_ADD_LIN_ITEM_IMAGE"); } }
		[NotNull]public static string EWD2_ADD_LIN_ITEM_NOTE { get { return RC.GetStr("EWD2_ADD_LIN_ITEM_NOTE"); } }
		[NotNull]public static string EWD2_ADD_LIN_ITEM_SOUND { get { return RC.GetStr("EWD2_ADD_LIN_ITEM_SOUND"); } }
		[NotNull]public static string EWD2_ADD_PRICE_NOTE { get { return RC.GetStr("EWD2_ADD_PRICE_NOTE"); } }
		[NotNull]public static string EWD2_ADD_SEL_TO_PL_ITEM { get { return RC.GetStr("EWD2_ADD_SEL_TO_PL_ITEM"); } }
		/// <summary>
		/// Two values are forwarded, arg0 then arg1. Every argument here is typed object, so the
		/// compiler will not catch a call that passes them in the wrong order.
		/// </summary>
		[NotNull]public static string EWD2_ADDED_BUT_NOT_IN_LIST([NotNull]object arg0, [NotNull]object arg1) { return RC.GetStr("EWD2_ADDED_BUT_NOT_IN_LIST", arg0, arg1); }
		[NotNull]public static string EWD2_ADDING_TO_COLUMN([NotNull]object arg0) { return RC.GetStr("EWD2_ADDING_TO_COLUMN", arg0); }
		[NotNull]public static string EWD2_ADDL_INFO_REQ { get { return RC.GetStr("EWD2_ADDL_INFO_REQ"); } }
		[NotNull]public static string EWD2_ADDON_MARGIN { get { return RC.GetStr("EWD2_ADDON_MARGIN"); } }
		[NotNull]public static string EWD2_ADDON_MARKUP { get { return RC.GetStr("EWD2_ADDON_MARKUP"); } }
		[NotNull]public static string EWD2_AGE { get { return RC.GetStr("EWD2_AGE"); } }
		[NotNull]public static string EWD2_ALL_CELLS_WILL_CLEAR { get { return RC.GetStr("EWD2_ALL_CELLS_WILL_CLEAR"); } }
		[NotNull]public static string EWD2_ALL_ITEMS_ALREADY_DISTRIBUTED_TO_SELECTED_USER { get { return RC.GetStr("EWD2_ALL_ITEMS_ALREADY_DISTRIBUTED_TO_SELECTED_USER"); } }
		[NotNull]public static string EWD2_ALL_PL_SL { get { return RC.GetStr("EWD2_ALL_PL_SL"); } }
		[NotNull]public static string EWD2_ALL_VARS_TITLE([NotNull]object arg0) { return RC.GetStr("EWD2_ALL_VARS_TITLE", arg0); }
		[NotNull]public static string EWD2_ALLOW_ALL_DUP_ITEMS { get { return RC.GetStr("EWD2_ALLOW_ALL_DUP_ITEMS"); } }
		[NotNull]public static string EWD2_ALLOW_ALL_ITEMS { get { return RC.GetStr("EWD2_ALLOW_ALL_ITEMS"); } }
		[NotNull]public static string EWD2_ALLOW_THIS_ITEM { get { return RC.GetStr("EWD2_ALLOW_THIS_ITEM"); } }
		/// <summary>
		/// This is the only member in this block that takes three values. All three reach RC.GetStr
		/// after the key in the order arg0, arg1, arg2.
		/// </summary>
		[NotNull]public static string EWD2_ALREADY_EXISTS_CONTINUE([NotNull]object arg0, [NotNull]object arg1, [NotNull]object arg2) { return RC.GetStr("EWD2_ALREADY_EXISTS_CONTINUE", arg0, arg1, arg2); }
		[NotNull]public static string EWD2_ALREADY_EXISTS_IN_MACRO([NotNull]object arg0) { return RC.GetStr("EWD2_ALREADY_EXISTS_IN_MACRO", arg0); }
		[NotNull]public static string EWD2_ALREADY_EXISTS_IN_THIS_ROOM([NotNull]object arg0, [NotNull]object arg1) { return RC.GetStr("EWD2_ALREADY_EXISTS_IN_THIS_ROOM", arg0, arg1); }
		[NotNull]public static string EWD2_ALREADY_IN_USE([NotNull]object arg0) { return RC.GetStr("EWD2_ALREADY_IN_USE", arg0); }
		/// <summary>
		/// The trailing underscore is the only thing that separates this name and key from
		/// EWD2_ALREADY_IN_USE above. Both take one value, so merging them or dropping the
		/// underscore would send these callers to the other entry.
		/// </summary>
		[NotNull]public static string EWD2_ALREADY_IN_USE_([NotNull]object arg0) { return RC.GetStr("EWD2_ALREADY_IN_USE_", arg0); }
		[NotNull]public static string EWD2_AMOUNT { get { return RC.GetStr("EWD2_AMOUNT"); } }
		[NotNull]public static string EWD2_AMOUNTS { get { return RC.GetStr("EWD2_AMOUNTS"); } }
		[NotNull]public static string EWD2_ATTACH_TO_PREV_ITEM { get { return RC.GetStr("EWD2_ATTACH_TO_PREV_ITEM"); } }
		/// <summary>
		/// This method and the EWD2_ATTACH_TO_PREV_ITEM property above differ only by the trailing
		/// underscore and by taking arg0. They read two separate keys, and the underscore is what
		/// keeps them apart.
		/// </summary>
		[NotNull]public static string EWD2_ATTACH_TO_PREV_ITEM_([NotNull]object arg0) { return RC.GetStr("EWD2_ATTACH_TO_PREV_ITEM_", arg0); }
		[NotNull]public static string EWD2_ATTACHMENT_TYPE { get { return RC.GetStr("EWD2_ATTACHMENT_TYPE"); } }
		[NotNull]public static string EWD2_AUTO_SEARCH_RESULTS { get { return RC.GetStr("EWD2_AUTO_SEARCH_RESULTS"); } }
		[NotNull]public static string EWD2_AUTO_SEARCH_RESULTS_SET { get { return RC.GetStr("EWD2_AUTO_SEARCH_RESULTS_SET"); } }
		[NotNull]public static string EWD2_BAD_PRIOR_PLFILTER([NotNull]object arg0) { return RC.GetStr("EWD2_BAD_PRIOR_PLFILTER", arg0); }
		[NotNull]public static string EWD2_BASE_PRICE { get { return RC.GetStr("EWD2_BASE_PRICE"); } }
		[NotNull]public static string EWD2_BEST_PRCE { get { return RC.GetStr("EWD2_BEST_PRCE"); } }
		[NotNull]public static string EWD2_BOLD_ALL_DUP_ITEMS { get { return RC.GetStr("EWD2_BOLD_ALL_DUP_ITEMS"); } }
		[NotNull]public static string EWD2_BOLD_ALL_ITEMS { get { return RC.GetStr("EWD2_BOLD_ALL_ITEMS"); } }
		[NotNull]public static string EWD2_BSC { get { return RC.GetStr("EWD2_BSC"); } }
		[NotNull]public static string EWD2_BSC_DESC_NAME { get { return RC.GetStr("EWD2_BSC_DESC_NAME"); } }
		[NotNull]public static string EWD2_BSC_FACTORED_PROMPT { get { return RC.GetStr("EWD2_BSC_FACTORED_PROMPT"); } }
		[NotNull]public static string EWD2_BSC_NOT_APPLIED { get { return RC.GetStr("EWD2_BSC_NOT_APPLIED"); } }
		[NotNull]public static string EWD2_BYPASS_ROOM_OR_DIVISION { get { return RC.GetStr("EWD2_BYPASS_ROOM_OR_DIVISION"); } }
		[NotNull]public static string EWD2_CALC { get { return RC.GetStr("EWD2_CALC"); } }
		[NotNull]public static string EWD2_CALC_FIELD { get { return RC.GetStr("EWD2_CALC_FIELD"); } }
		/// <summary>
		/// Despite the trailing 0 in its name, this is a property that passes no values; the 0 is
		/// simply part of its key. This differs from EWD2_ACTIONCOLON_0, whose key carries the
		/// characters {0}.
		/// </summary>
		[NotNull]public static string EWD2_CALC_QUANT_0 { get { return RC.GetStr("EWD2_CALC_QUANT_0"); } }
		/// <summary>
		/// This key and the one below extend EWD2_CALC_QUANT_0 with a suffix. Each of the three is
		/// looked up on its own, so editing one leaves the other two unchanged.
		/// </summary>
		[NotNull]public static string EWD2_CALC_QUANT_0_CONTINUE { get { return RC.GetStr("EWD2_CALC_QUANT_0_CONTINUE"); } }
		[NotNull]public static string EWD2_CALC_QUANT_0_SAVE { get { return RC.GetStr("EWD2_CALC_QUANT_0_SAVE"); } }
		[NotNull]public static string EWD2_CANT_ACCESS_MIL_TEMPLATE([NotNull]object arg0) { return RC.GetStr("EWD2_CANT_ACCESS_MIL_TEMPLATE", arg0); }
		[NotNull]public static string EWD2_CANT_BE_NEGATIVE { get { return RC.GetStr("EWD2_CANT_BE_NEGATIVE"); } }
		[NotNull]public static string EWD2_CANT_DELETE_MACRO { get { return RC.GetStr("EWD2_CANT_DELETE_MACRO"); } }
		[NotNull]public static string EWD2_CANT_DELETE_SKETCH_PREFS { get { return RC.GetStr("EWD2_CANT_DELETE_SKETCH_PREFS"); } }
		[NotNull]public static string EWD2_CANT_FIND_CAT { get { return RC.GetStr("EWD2_CANT_FIND_CAT"); } }
		[NotNull]public static string EWD2_CANT_GET_FROM_PL { get { return RC.GetStr("EWD2_CANT_GET_FROM_PL"); } }
		/// <summary>
		/// One value is forwarded after the key. It is typed object, so a call site can pass any
		/// value and the member leaves any conversion to RC.GetStr.
		/// </summary>
		[NotNull]public static string EWD2_CANT_GET_MODIFY_LOCK([NotNull]object arg0) { return RC.GetStr("EWD2_CANT_GET_MODIFY_LOCK", arg0); }
		[NotNull]public static string EWD2_CANT_GET_SUM_ITEM_FROM_ID { get { return RC.GetStr("EWD2_CANT_GET_SUM_ITEM_FROM_ID"); } }
		[NotNull]public static string EWD2_CANT_LOCK_PL { get { return RC.GetStr("EWD2_CANT_LOCK_PL"); } }
		[NotNull]public static string EWD2_CANT_LOCK_PL_REASON([NotNull]object arg0) { return RC.GetStr("EWD2_CANT_LOCK_PL_REASON", arg0); }
		[NotNull]public static string EWD2_CANT_OPEN_PL_REASON([NotNull]object arg0) { return RC.GetStr("EWD2_CANT_OPEN_PL_REASON", arg0); }
		[NotNull]public static string EWD2_CANT_REACH_TEN_MILLION { get { return RC.GetStr("EWD2_CANT_REACH_TEN_MILLION"); } }
		[NotNull]public static string EWD2_CANT_SAVE_CONTENTS_NON_REPLACE_ITEMS { get { return RC.GetStr("EWD2_CANT_SAVE_CONTENTS_NON_REPLACE_ITEMS"); } }
		[NotNull]public static string EWD2_CANT_SAVE_IMAGES { get { return RC.GetStr("EWD2_CANT_SAVE_IMAGES"); } }
		[NotNull]public static string EWD2_CANT_SAVE_MISC_ITEMS { get { return RC.GetStr("EWD2_CANT_SAVE_MISC_ITEMS"); } }
		[NotNull]public static string EWD2_CANT_SAVE_PL { get { return RC.GetStr("EWD2_CANT_SAVE_PL"); } }
		[NotNull]public static string EWD2_CANT_SAVE_SKETCH_ALGO_ITEMS { get { return RC.GetStr("EWD2_CANT_SAVE_SKETCH_ALGO_ITEMS"); } }
		[NotNull]public static string EWD2_CANT_SAVE_SOUND_CLIPS { get { return RC.GetStr("EWD2_CANT_SAVE_SOUND_CLIPS"); } }
		[NotNull]public static string EWD2_CANT_SAVE_TO_PL { get { return RC.GetStr("EWD2_CANT_SAVE_TO_PL"); } }
		[NotNull]public static string EWD2_CANT_SAVE_XPERT_ITMS_AND_NOTES { get { return RC.GetStr("EWD2_CANT_SAVE_XPERT_ITMS_AND_NOTES"); } }
		[NotNull]public static string EWD2_CANT_WRITE_PL { get { return RC.GetStr("EWD2_CANT_WRITE_PL"); } }
		/// <summary>
		/// Two values are forwarded in order. Each call builds a new result through RC.GetStr, so
		/// holding on to a returned string keeps the result from that call, not a live link to
		/// these arguments.
		/// </summary>
		[NotNull]public static string EWD2_CAPPED_DEPRECIATION([NotNull]object arg0, [NotNull]object arg1) { return RC.GetStr("EWD2_CAPPED_DEPRECIATION", arg0, arg1); }
		[NotNull]public static string EWD2_CAT { get { return RC.GetStr("EWD2_CAT"); } }
		[NotNull]public static string EWD2_CAT_ADDON_MARGIN_TITLE { get { return RC.GetStr("EWD2_CAT_ADDON_MARGIN_TITLE"); } }
		[NotNull]public static string EWD2_CAT_ADDON_MARKUP_TITLE { get { return RC.GetStr("EWD2_CAT_ADDON_MARKUP_TITLE"); } }
		[NotNull]public static string EWD2_CAT_ADDON_OPEN_PL_FAILED([NotNull]object arg0) { return RC.GetStr("EWD2_CAT_ADDON_OPEN_PL_FAILED", arg0); }
		[NotNull]public static string EWD2_CAT_ADDON_PLSL_TITLE { get { return RC.GetStr("EWD2_CAT_ADDON_PLSL_TITLE"); } }
		[NotNull]public static string EWD2_CAT_ALREADY_EXISTS { get { return RC.GetStr("EWD2_CAT_ALREADY_EXISTS"); } }
		[NotNull]public static string EWD2_CAT_CANT_BE_EMPTY { get { return RC.GetStr("EWD2_CAT_CANT_BE_EMPTY"); } }
		[NotNull]public static string EWD2_CAT_CANT_HAVE_LOWER_CASE { get { return RC.GetStr("EWD2_CAT_CANT_HAVE_LOWER_CASE"); } }
		[NotNull]public static string EWD2_CAT_CANT_HAVE_SPACES { get { return RC.GetStr("EWD2_CAT_CANT_HAVE_SPACES"); } }
		[NotNull]public static string EWD2_CAT_CODE { get { return RC.GetStr("EWD2_CAT_CODE"); } }
		/// <summary>
		/// One value is forwarded. The same key is used no matter what arg0 holds, so any choice
		/// that depends on the value happens outside this member.
		/// </summary>
		[NotNull]public static string EWD2_CAT_EXCEEDS_MAX_LENGTH([NotNull]object arg0) { return RC.GetStr("EWD2_CAT_EXCEEDS_MAX_LENGTH", arg0); }
		[NotNull]public static string EWD2_CAT_INVALID([NotNull]object arg0) { return RC.GetStr("EWD2_CAT_INVALID", arg0); }
		[NotNull]public static string EWD2_CAT_XC { get { return RC.GetStr("EWD2_CAT_XC"); } }
		[NotNull]public static string EWD2_CATDEPT { get { return RC.GetStr("EWD2_CATDEPT"); } }
		[NotNull]public static string EWD2_CHANGE_DEPRECIATION { get { return RC.GetStr("EWD2_CHANGE_DEPRECIATION"); } }
		[NotNull]public static string EWD2_CHANGE_GLOBAL { get { return RC.GetStr("EWD2_CHANGE_GLOBAL"); } }
		[NotNull]public static string EWD2_CHANGE_PL_COMPONENT { get { return RC.GetStr("EWD2_CHANGE_PL_COMPONENT"); } }
		[NotNull]public static string EWD2_CHANGE_PL_ITEM { get { return RC.GetStr("EWD2_CHANGE_PL_ITEM"); } }
		[NotNull]public static string EWD2_CHANGE_PL_SUPP_EVENT { get { return RC.GetStr("EWD2_CHANGE_PL_SUPP_EVENT"); } }
		[NotNull]public static string EWD2_CHANGE_SUM_ITEMS_TO_NON_XPERT { get { return RC.GetStr("EWD2_CHANGE_SUM_ITEMS_TO_NON_XPERT"); } }
		[NotNull]public static string EWD2_CHANGES_MADE_WO_OK { get { return RC.GetStr("EWD2_CHANGES_MADE_WO_OK"); } }
		[NotNull]public static string EWD2_CHANGING_ITEM { get { return RC.GetStr("EWD2_CHANGING_ITEM"); } }
		[NotNull]public static string EWD2_CHECK_ALL_ITEMS_IN_ESTIMATE { get { return RC.GetStr("EWD2_CHECK_ALL_ITEMS_IN_ESTIMATE"); } }
		[NotNull]public static string EWD2_CHECK_SELECTED_ITEMS { get { return RC.GetStr("EWD2_CHECK_SELECTED_ITEMS"); } }
		[NotNull]public static string EWD2_CLEAR_CUSTOM_COLORS { get { return RC.GetStr("EWD2_CLEAR_CUSTOM_COLORS"); } }
		[NotNull]public static string EWD2_CLEAR_LIN_SALVAGE { get { return RC.GetStr("EWD2_CLEAR_LIN_SALVAGE"); } }
		[NotNull]public static string EWD2_CLOSE { get { return RC.GetStr("EWD2_CLOSE"); } }
		[NotNull]public static string EWD2_CMP { get { return RC.GetStr("EWD2_CMP"); } }
		[NotNull]public static string EWD2_CMP_HEADER { get { return RC.GetStr("EWD2_CMP_HEADER"); } }
		/// <summary>
		/// Two values are forwarded, arg0 before arg1. Like every method here, it simply returns
		/// whatever RC.GetStr returns.
		/// </summary>
		[NotNull]public static string EWD2_CMP_SL_FOR([NotNull]object arg0, [NotNull]object arg1) { return RC.GetStr("EWD2_CMP_SL_FOR", arg0, arg1); }
		[NotNull]public static string EWD2_CODE { get { return RC.GetStr("EWD2_CODE"); } }
		[NotNull]public static string EWD2_COL_USE { get { return RC.GetStr("EWD2_COL_USE"); } }
		[NotNull]public static string EWD2_COLLAPSE { get { return RC.GetStr("EWD2_COLLAPSE"); } }
		[NotNull]public static string EWD2_COLLAPSE_DETAIL_COLUMNS { get { return RC.GetStr("EWD2_COLLAPSE_DETAIL_COLUMNS"); } }
		[NotNull]public static string EWD2_COLLAPSE_UNSELECTED_COLUMNS { get { return RC.GetStr("EWD2_COLLAPSE_UNSELECTED_COLUMNS"); } }
		[NotNull]public static string EWD2_COMPANY_HEADER_NOT_FOUND { get { return RC.GetStr("EWD2_COMPANY_HEADER_NOT_FOUND"); } }
		[NotNull]public static string EWD2_COMPONENT_CODE { get { return RC.GetStr("EWD2_COMPONENT_CODE"); } }
		/// <summary>
		/// One value is forwarded after the key. The member name and the key string match exactly,
		/// as they do for the other members apart from EWD2_ACTIONCOLON_0.
		/// </summary>
		[NotNull]public static string EWD2_COMPONENT_DIFFERS_FROM_PL([NotNull]object arg0) { return RC.GetStr("EWD2_COMPONENT_DIFFERS_FROM_PL", arg0); }
		[NotNull]public static string EWD2_CONCRETE { get { return RC.GetStr("EWD2_CONCRETE"); } }
		[NotNull]public static string EWD2_CONVERT_XPERT_ITEMS { get { return RC.GetStr("EWD2_CONVERT_XPERT_ITEMS"); } }
		[NotNull]public static string EWD2_CONVEYING_SYSTEMS { get { return RC.GetStr("EWD2_CONVEYING_SYSTEMS"); } }
		[NotNull]public static string EWD2_COVERAGE { get { return RC.GetStr("EWD2_COVERAGE"); } }
		[NotNull]public static string EWD2_COVERAGE_LABEL { get { return RC.GetStr("EWD2_COVERAGE_LABEL"); } }
		/// <summary>
		/// New members follow the same shape as this one. Use a property when the entry needs no
		/// values, and otherwise a method with one object parameter per value. Copy the key string
		/// from the member name, and keep the name unique across every partial part of RS.
		/// </summary>
		[NotNull]public static string EWD2_CREATION_DATE { get { return RC.GetStr("EWD2_CREATION_DATE"); } }
	}
}
