/*
 * Gives a fixed set of string entries as static members of RS, and each one passes a literal key
 * to RC.GetStr and returns its result unchanged. Entries that take no values are get-only
 * properties. Entries that need values are methods that pass their arguments to RC.GetStr after
 * the key, in the order they were declared. RS holds no fields or state of its own, and every body
 * here is expression-bodied, so nothing is stored: RC.GetStr runs again on each read or call.
 */
using Core.Sys;

namespace Ixrerio.Data.Res {
	public static partial class RS {
		/// <summary>
		/// Every parameterless entry in this class works like this one. The property has no backing
		/// field, so each read of RS.REP_UI_PROP_PRINT_TIME_FIRST makes a new RC.GetStr call. A
		/// caller that stores the returned string keeps the value from that one read. The NotNull
		/// on the return type is only a declaration; this property adds no null check to what
		/// RC.GetStr returns.
		/// </summary>
		[NotNull] public static string REP_UI_PROP_PRINT_TIME_FIRST => RC.GetStr("REP_UI_PROP_PRINT_TIME_FIRST");
		/// <summary>
		/// The quoted literal is the lookup key, and in every entry of this class it is spelled the
		/// same as the member name. The two are still independent text. Renaming the property with
		/// a refactoring tool leaves the key as it was. Editing the literal changes which entry is
		/// looked up, while callers go on using the old member name.
		/// </summary>
		[NotNull] public static string REP_UI_PROP_PRINT_TIME_FORMAT => RC.GetStr("REP_UI_PROP_PRINT_TIME_FORMAT");
		[NotNull] public static string REP_UI_PROP_PRINTIF => RC.GetStr("REP_UI_PROP_PRINTIF");
		[NotNull] public static string REP_UI_PROP_PROFIT => RC.GetStr("REP_UI_PROP_PROFIT");
		[NotNull] public static string REP_UI_PROP_PROFIT_BASE => RC.GetStr("REP_UI_PROP_PROFIT_BASE");
		[NotNull] public static string REP_UI_PROP_RCV => RC.GetStr("REP_UI_PROP_RCV");
		[NotNull] public static string REP_UI_PROP_REP_ITEM_TOOLTIP => RC.GetStr("REP_UI_PROP_REP_ITEM_TOOLTIP");
		[NotNull] public static string REP_UI_PROP_REP_PROF_CANNOT_SAVE => RC.GetStr("REP_UI_PROP_REP_PROF_CANNOT_SAVE");
		[NotNull] public static string REP_UI_PROP_REPAIR_BY => RC.GetStr("REP_UI_PROP_REPAIR_BY");
		[NotNull] public static string REP_UI_PROP_REVERSE_VALUE => RC.GetStr("REP_UI_PROP_REVERSE_VALUE");
		[NotNull] public static string REP_UI_PROP_RIGHT => RC.GetStr("REP_UI_PROP_RIGHT");
		[NotNull] public static string REP_UI_PROP_RIGHT_DOCK => RC.GetStr("REP_UI_PROP_RIGHT_DOCK");
		[NotNull] public static string REP_UI_PROP_ROOM_ITEM_COUNT => RC.GetStr("REP_UI_PROP_ROOM_ITEM_COUNT");
		/// <summary>
		/// This property and the next differ only in the key they pass (EACH_ITER versus
		/// FIRST_ITER). Mixing up the two literals in an edit would go unnoticed at compile time,
		/// because both are plain strings.
		/// </summary>
		[NotNull] public static string REP_UI_PROP_SEC_HEADER_EACH_ITER => RC.GetStr("REP_UI_PROP_SEC_HEADER_EACH_ITER");
		[NotNull] public static string REP_UI_PROP_SEC_HEADER_FIRST_ITER => RC.GetStr("REP_UI_PROP_SEC_HEADER_FIRST_ITER");
		[NotNull] public static string REP_UI_PROP_SHORT_DATE => RC.GetStr("REP_UI_PROP_SHORT_DATE");
		[NotNull] public static string REP_UI_PROP_SHORT_TIME_FORMAT => RC.GetStr("REP_UI_PROP_SHORT_TIME_FORMAT");
		[NotNull] public static string REP_UI_PROP_SHOW_ON_UI => RC.GetStr("REP_UI_PROP_SHOW_ON_UI");
		[NotNull] public static string REP_UI_PROP_SIZE => RC.GetStr("REP_UI_PROP_SIZE");
		[NotNull] public static string REP_UI_PROP_SIZE_MODE => RC.GetStr("REP_UI_PROP_SIZE_MODE");
		[NotNull] public static string REP_UI_PROP_SIZE_TO_CONTENTS => RC.GetStr("REP_UI_PROP_SIZE_TO_CONTENTS");
		[NotNull] public static string REP_UI_PROP_SOFT_COSTS => RC.GetStr("REP_UI_PROP_SOFT_COSTS");
		[NotNull] public static string REP_UI_PROP_STRETCH_IMAGE => RC.GetStr("REP_UI_PROP_STRETCH_IMAGE");
		[NotNull] public static string REP_UI_PROP_STRIP_TRAILING_ZEROS => RC.GetStr("REP_UI_PROP_STRIP_TRAILING_ZEROS");
		[NotNull] public static string REP_UI_PROP_SUBTOTAL => RC.GetStr("REP_UI_PROP_SUBTOTAL");
		[NotNull] public static string REP_UI_PROP_SUBTOTAL_BASE => RC.GetStr("REP_UI_PROP_SUBTOTAL_BASE");
		[NotNull] public static string REP_UI_PROP_SUPPRESS_FOOTER => RC.GetStr("REP_UI_PROP_SUPPRESS_FOOTER");
		[NotNull] public static string REP_UI_PROP_SUPPRESS_HEADER => RC.GetStr("REP_UI_PROP_SUPPRESS_HEADER");
		[NotNull] public static string REP_UI_PROP_SUPPRESS_IF_EMPTY => RC.GetStr("REP_UI_PROP_SUPPRESS_IF_EMPTY");
		[NotNull] public static string REP_UI_PROP_SUPPRESS_W_LETTERHEAD => RC.GetStr("REP_UI_PROP_SUPPRESS_W_LETTERHEAD");
		[NotNull] public static string REP_UI_PROP_TABLE_CONTENT => RC.GetStr("REP_UI_PROP_TABLE_CONTENT");
		/// <summary>
		/// This property and the next are two separate entries with their own keys. Nothing in this
		/// class links them, so each must be changed on its own.
		/// </summary>
		[NotNull] public static string REP_UI_PROP_TEMPLATE_EMPTY => RC.GetStr("REP_UI_PROP_TEMPLATE_EMPTY");
		[NotNull] public static string REP_UI_PROP_TEMPLATE_LIST_NOT_AVAIL => RC.GetStr("REP_UI_PROP_TEMPLATE_LIST_NOT_AVAIL");
		[NotNull] public static string REP_UI_PROP_TEXT => RC.GetStr("REP_UI_PROP_TEXT");
		[NotNull] public static string REP_UI_PROP_TEXT_FORMATTED => RC.GetStr("REP_UI_PROP_TEXT_FORMATTED");
		[NotNull] public static string REP_UI_PROP_TOP => RC.GetStr("REP_UI_PROP_TOP");
		[NotNull] public static string REP_UI_PROP_TOTAL => RC.GetStr("REP_UI_PROP_TOTAL");
		[NotNull] public static string REP_UI_PROP_TREAT_AS_DATA => RC.GetStr("REP_UI_PROP_TREAT_AS_DATA");
		[NotNull] public static string REP_UI_PROP_TYPE => RC.GetStr("REP_UI_PROP_TYPE");
		[NotNull] public static string REP_UI_PROP_UNDERLINE_ONLY_IF => RC.GetStr("REP_UI_PROP_UNDERLINE_ONLY_IF");
		[NotNull] public static string REP_UI_PROP_USE_COMMAS => RC.GetStr("REP_UI_PROP_USE_COMMAS");
		[NotNull] public static string REP_UI_PROP_VALUE_TYPE => RC.GetStr("REP_UI_PROP_VALUE_TYPE");
		[NotNull] public static string REP_UI_PROP_VERT => RC.GetStr("REP_UI_PROP_VERT");
		[NotNull] public static string REP_UI_PROP_WIDTH => RC.GetStr("REP_UI_PROP_WIDTH");
		[NotNull] public static string REP_UI_PROP_WRAP => RC.GetStr("REP_UI_PROP_WRAP");
		[NotNull] public static string REP_UI_PROP_WRAP_STYLE => RC.GetStr("REP_UI_PROP_WRAP_STYLE");
		[NotNull] public static string REP_UI_PROP_XPROFILE => RC.GetStr("REP_UI_PROP_XPROFILE");
		[NotNull] public static string REP_UI_PROP_YOUR_HELP => RC.GetStr("REP_UI_PROP_YOUR_HELP");
		/// <summary>
		/// From here on the keys leave the REP_UI_PROP prefix, but the pattern is the same: each
		/// property forwards only its own name as the key.
		/// </summary>
		[NotNull] public static string REP_UI_READ_ONLY => RC.GetStr("REP_UI_READ_ONLY");
		[NotNull] public static string REP_UI_REP_NAME_INVALID => RC.GetStr("REP_UI_REP_NAME_INVALID");
		[NotNull] public static string REP_UI_REPORT_EDITOR => RC.GetStr("REP_UI_REPORT_EDITOR");
		[NotNull] public static string REP_UI_SAVE_CHANGED_DEF => RC.GetStr("REP_UI_SAVE_CHANGED_DEF");
		[NotNull] public static string REP_UI_SAVE_CHANGES_TO_PERM => RC.GetStr("REP_UI_SAVE_CHANGES_TO_PERM");
		[NotNull] public static string REP_UI_SAVE_PROFILE_LINKS => RC.GetStr("REP_UI_SAVE_PROFILE_LINKS");
		[NotNull] public static string REP_UI_SEC_HEADER_EDITOR => RC.GetStr("REP_UI_SEC_HEADER_EDITOR");
		[NotNull] public static string REP_UI_SELECT_A_PROFILE => RC.GetStr("REP_UI_SELECT_A_PROFILE");
		[NotNull] public static string REP_UI_SELECT_ALL_PROFILE => RC.GetStr("REP_UI_SELECT_ALL_PROFILE");
		[NotNull] public static string REP_UI_SELECT_DEF_MATCHED_ON => RC.GetStr("REP_UI_SELECT_DEF_MATCHED_ON");
		[NotNull] public static string REP_UI_SELECT_FIX => RC.GetStr("REP_UI_SELECT_FIX");
		[NotNull] public static string REP_UI_SELECT_REP_TYPE => RC.GetStr("REP_UI_SELECT_REP_TYPE");
		[NotNull] public static string REP_UI_SELECT_SOURCE_AND_TARGET_PROFILE => RC.GetStr("REP_UI_SELECT_SOURCE_AND_TARGET_PROFILE");
		[NotNull] public static string REP_UI_SELECT_TYPE_FIRST => RC.GetStr("REP_UI_SELECT_TYPE_FIRST");
		[NotNull] public static string REP_UI_SUB_DOC_REP_LIST => RC.GetStr("REP_UI_SUB_DOC_REP_LIST");
		/// <summary>
		/// This is the first entry that is a method and not a property, because it needs a value.
		/// For example, REP_UI_TEMPLATE_PERMANENT(x) runs RC.GetStr("REP_UI_TEMPLATE_PERMANENT",
		/// x). The parameter is typed object, so any value can be passed, and a value type such as
		/// an int is boxed. NotNull on arg0 only marks that callers should not pass null; the
		/// method does no check of its own.
		/// </summary>
		[NotNull] public static string REP_UI_TEMPLATE_PERMANENT([NotNull] object arg0) => RC.GetStr("REP_UI_TEMPLATE_PERMANENT", arg0);
		[NotNull] public static string REP_UI_TEMPLATE_REP_LIST => RC.GetStr("REP_UI_TEMPLATE_REP_LIST");
		[NotNull] public static string REP_UI_TEMPLATE_SAVE_FAILED => RC.GetStr("REP_UI_TEMPLATE_SAVE_FAILED");
		[NotNull] public static string REP_UI_TEMPLATE_TABLE_FAIL => RC.GetStr("REP_UI_TEMPLATE_TABLE_FAIL");
		/// <summary>
		/// This group mixes properties and one-argument methods under the same prefix. Whether an
		/// entry takes an argument is fixed by its signature here. Turning a property into a
		/// method, or the reverse, changes every call site between member access and invocation.
		/// </summary>
		[NotNull] public static string REP_UI_TMP_LIST_BAD_EXPORT_PATH([NotNull] object arg0) => RC.GetStr("REP_UI_TMP_LIST_BAD_EXPORT_PATH", arg0);
		[NotNull] public static string REP_UI_TMP_LIST_CHOOSE_ANOTHER_NAME => RC.GetStr("REP_UI_TMP_LIST_CHOOSE_ANOTHER_NAME");
		[NotNull] public static string REP_UI_TMP_LIST_COULD_NOT_EXPORT([NotNull] object arg0) => RC.GetStr("REP_UI_TMP_LIST_COULD_NOT_EXPORT", arg0);
		[NotNull] public static string REP_UI_TMP_LIST_COULD_NOT_IMPORT([NotNull] object arg0) => RC.GetStr("REP_UI_TMP_LIST_COULD_NOT_IMPORT", arg0);
		/// <summary>
		/// This is a plain property among methods with the same prefix, so it is read as
		/// RS.REP_UI_TMP_LIST_FIXED_NOT_FIXED with no parentheses and passes no argument.
		/// </summary>
		[NotNull] public static string REP_UI_TMP_LIST_FIXED_NOT_FIXED => RC.GetStr("REP_UI_TMP_LIST_FIXED_NOT_FIXED");
		[NotNull] public static string REP_UI_TMP_LIST_IS_PERM([NotNull] object arg0) => RC.GetStr("REP_UI_TMP_LIST_IS_PERM", arg0);
		[NotNull] public static string REP_UI_TMP_LIST_NAME_IN_USE([NotNull] object arg0) => RC.GetStr("REP_UI_TMP_LIST_NAME_IN_USE", arg0);
		[NotNull] public static string REP_UI_TMP_LIST_REPORT_TEMPLATES => RC.GetStr("REP_UI_TMP_LIST_REPORT_TEMPLATES");
		[NotNull] public static string REP_UI_TMP_LIST_SELECT_EXPORT => RC.GetStr("REP_UI_TMP_LIST_SELECT_EXPORT");
		[NotNull] public static string REP_UI_TMP_LIST_SELECT_ONLY_ONE => RC.GetStr("REP_UI_TMP_LIST_SELECT_ONLY_ONE");
		[NotNull] public static string REP_UI_TMP_LST_FIX_LINK_PATH => RC.GetStr("REP_UI_TMP_LST_FIX_LINK_PATH");
		[NotNull] public static string REP_UI_TMP_LST_FIX_POI => RC.GetStr("REP_UI_TMP_LST_FIX_POI");
		[NotNull] public static string REP_UI_TMP_LST_MI_COMPANY_TYPE_LINKS => RC.GetStr("REP_UI_TMP_LST_MI_COMPANY_TYPE_LINKS");
		[NotNull] public static string REP_UI_TMP_LST_MI_PROFILE_LINKS => RC.GetStr("REP_UI_TMP_LST_MI_PROFILE_LINKS");
		/// <summary>
		/// Each of the five entries from here to REP_UI_TMP_LST_TMP_LOCK_FAIL takes exactly one
		/// object argument. It forwards that argument as the single value after its key, with no
		/// change or formatting in this method.
		/// </summary>
		[NotNull] public static string REP_UI_TMP_LST_REP_EXISTS_OVERWRITE([NotNull] object arg0) => RC.GetStr("REP_UI_TMP_LST_REP_EXISTS_OVERWRITE", arg0);
		[NotNull] public static string REP_UI_TMP_LST_TMP_DEL_MULT_PROFILES([NotNull] object arg0) => RC.GetStr("REP_UI_TMP_LST_TMP_DEL_MULT_PROFILES", arg0);
		[NotNull] public static string REP_UI_TMP_LST_TMP_DEL_PERM([NotNull] object arg0) => RC.GetStr("REP_UI_TMP_LST_TMP_DEL_PERM", arg0);
		[NotNull] public static string REP_UI_TMP_LST_TMP_IN_USE([NotNull] object arg0) => RC.GetStr("REP_UI_TMP_LST_TMP_IN_USE", arg0);
		[NotNull] public static string REP_UI_TMP_LST_TMP_LOCK_FAIL([NotNull] object arg0) => RC.GetStr("REP_UI_TMP_LST_TMP_LOCK_FAIL", arg0);
		/// <summary>
		/// These properties under the REP_UI_TOK_LST prefix take no arguments, so their result
		/// depends only on the key and on what RC.GetStr returns for it.
		/// </summary>
		[NotNull] public static string REP_UI_TOK_LST_CANT_SELECT => RC.GetStr("REP_UI_TOK_LST_CANT_SELECT");
		[NotNull] public static string REP_UI_TOK_LST_KEEP_SEARCHING => RC.GetStr("REP_UI_TOK_LST_KEEP_SEARCHING");
		[NotNull] public static string REP_UI_TOK_LST_SELECT_DEF_FIRST => RC.GetStr("REP_UI_TOK_LST_SELECT_DEF_FIRST");
		[NotNull] public static string REP_UI_TOK_LST_SELECT_SEC_FIRST => RC.GetStr("REP_UI_TOK_LST_SELECT_SEC_FIRST");
		[NotNull] public static string REP_UI_TOK_LST_TEXT_NOT_FOUND => RC.GetStr("REP_UI_TOK_LST_TEXT_NOT_FOUND");
		[NotNull] public static string REP_UI_TRUE => RC.GetStr("REP_UI_TRUE");
		[NotNull] public static string REP_UI_TRUE_FILL_PAGE => RC.GetStr("REP_UI_TRUE_FILL_PAGE");
		[NotNull] public static string REP_UI_UNABLE_TO_PRINT_BC => RC.GetStr("REP_UI_UNABLE_TO_PRINT_BC");
		[NotNull] public static string REP_UI_UNABLE_TO_PRINT_WO => RC.GetStr("REP_UI_UNABLE_TO_PRINT_WO");
		/// <summary>
		/// The eleven REP_UI_WRAP methods that begin here all have the same shape: one object
		/// argument, forwarded after the key. Their keys differ only in the suffix, so adding
		/// another entry of this kind means writing a new method with its own literal. The existing
		/// ones cannot be looped over or chosen by a value.
		/// </summary>
		[NotNull] public static string REP_UI_WRAP_BACKSLASH([NotNull] object arg0) => RC.GetStr("REP_UI_WRAP_BACKSLASH", arg0);
		[NotNull] public static string REP_UI_WRAP_COLON([NotNull] object arg0) => RC.GetStr("REP_UI_WRAP_COLON", arg0);
		[NotNull] public static string REP_UI_WRAP_CURRENCY_SYMBOL([NotNull] object arg0) => RC.GetStr("REP_UI_WRAP_CURRENCY_SYMBOL", arg0);
		[NotNull] public static string REP_UI_WRAP_EQUALS_SIGN([NotNull] object arg0) => RC.GetStr("REP_UI_WRAP_EQUALS_SIGN", arg0);
		[NotNull] public static string REP_UI_WRAP_EXCLAMATION_MARK([NotNull] object arg0) => RC.GetStr("REP_UI_WRAP_EXCLAMATION_MARK", arg0);
		[NotNull] public static string REP_UI_WRAP_HYPHEN([NotNull] object arg0) => RC.GetStr("REP_UI_WRAP_HYPHEN", arg0);
		[NotNull] public static string REP_UI_WRAP_PERIOD_DECIMAL([NotNull] object arg0) => RC.GetStr("REP_UI_WRAP_PERIOD_DECIMAL", arg0);
		[NotNull] public static string REP_UI_WRAP_QUESTION_MARK([NotNull] object arg0) => RC.GetStr("REP_UI_WRAP_QUESTION_MARK", arg0);
		[NotNull] public static string REP_UI_WRAP_RIGHT_PARENTHESIS([NotNull] object arg0) => RC.GetStr("REP_UI_WRAP_RIGHT_PARENTHESIS", arg0);
		[NotNull] public static string REP_UI_WRAP_SEMI_COLON([NotNull] object arg0) => RC.GetStr("REP_UI_WRAP_SEMI_COLON", arg0);
		[NotNull] public static string REP_UI_WRAP_UNDERSCORE([NotNull] object arg0) => RC.GetStr("REP_UI_WRAP_UNDERSCORE", arg0);
		/// <summary>
		/// The keys now leave the REP_UI prefix. These entries are still plain pass-throughs with
		/// no extra logic.
		/// </summary>
		[NotNull] public static string REPAIR_OR_REPLACE_HEAD => RC.GetStr("REPAIR_OR_REPLACE_HEAD");
		[NotNull] public static string REPAIR_OR_REPLACE_PRONGS => RC.GetStr("REPAIR_OR_REPLACE_PRONGS");
		[NotNull] public static string REPAIRED_BY => RC.GetStr("REPAIRED_BY");
		[NotNull] public static string REPAIRED_BY_DEFAULT => RC.GetStr("REPAIRED_BY_DEFAULT");
		[NotNull] public static string REPL_EXCEPTIONS => RC.GetStr("REPL_EXCEPTIONS");
		[NotNull] public static string REPL_INSPECTION_NOT_PERFORMED => RC.GetStr("REPL_INSPECTION_NOT_PERFORMED");
		[NotNull] public static string REPLACE => RC.GetStr("REPLACE");
		[NotNull] public static string REPLACE_LBL => RC.GetStr("REPLACE_LBL");
		[NotNull] public static string REPLACE_PRICE => RC.GetStr("REPLACE_PRICE");
		[NotNull] public static string REPLACE_RECEIPT_IMAGE => RC.GetStr("REPLACE_RECEIPT_IMAGE");
		[NotNull] public static string REPLACE_SELECTED_ITEM_IN_ESTIMATE => RC.GetStr("REPLACE_SELECTED_ITEM_IN_ESTIMATE");
		[NotNull] public static string REPLACED => RC.GetStr("REPLACED");
		/// <summary>
		/// This method and the next share the REPLACED_BY_ITEMS stem but are separate keys. This
		/// one forwards a single value; the W_ROOM variant forwards two.
		/// </summary>
		[NotNull] public static string REPLACED_BY_ITEMS([NotNull] object arg0) => RC.GetStr("REPLACED_BY_ITEMS", arg0);
		/// <summary>
		/// This is the only entry in the class with two arguments. The order is kept as written:
		/// REPLACED_BY_ITEMS_W_ROOM(a, b) runs RC.GetStr("REPLACED_BY_ITEMS_W_ROOM", a, b). A
		/// caller that swaps its arguments swaps them in the call too, and nothing here can detect
		/// it because both parameters are object.
		/// </summary>
		[NotNull] public static string REPLACED_BY_ITEMS_W_ROOM([NotNull] object arg0, [NotNull] object arg1) => RC.GetStr("REPLACED_BY_ITEMS_W_ROOM", arg0, arg1);
		[NotNull] public static string REPLACEMENT_COST_REPORT => RC.GetStr("REPLACEMENT_COST_REPORT");
		[NotNull] public static string REPLACING_TOKENS => RC.GetStr("REPLACING_TOKENS");
		/// <summary>
		/// This method forwards its one argument after the key, the same way as the other
		/// one-argument entries. Any work on the value happens outside this method.
		/// </summary>
		[NotNull] public static string REPORT_DATAPARSE_PROG_PREFIX([NotNull] object arg0) => RC.GetStr("REPORT_DATAPARSE_PROG_PREFIX", arg0);
		[NotNull] public static string REPORT_EDITOR_MENU => RC.GetStr("REPORT_EDITOR_MENU");
		[NotNull] public static string REPORT_MANAGEMENT => RC.GetStr("REPORT_MANAGEMENT");
		[NotNull] public static string REPORT_TEMPLATE => RC.GetStr("REPORT_TEMPLATE");
		[NotNull] public static string REPORTING_UI_CHANGE_DEF_TEMPLATE => RC.GetStr("REPORTING_UI_CHANGE_DEF_TEMPLATE");
		/// <summary>
		/// Among the four REPORTING_UI entries that follow, two are methods with one argument and
		/// two are properties. Check the signature before adding or removing an argument at a call
		/// site.
		/// </summary>
		[NotNull] public static string REPORTING_UI_MISMATCHED_VERSION([NotNull] object arg0) => RC.GetStr("REPORTING_UI_MISMATCHED_VERSION", arg0);
		[NotNull] public static string REPORTING_UI_REPORT_TYPE => RC.GetStr("REPORTING_UI_REPORT_TYPE");
		[NotNull] public static string REPORTING_UI_SELECT_PROFILE => RC.GetStr("REPORTING_UI_SELECT_PROFILE");
		[NotNull] public static string REPORTING_UI_TITLE_BAR_TXT([NotNull] object arg0) => RC.GetStr("REPORTING_UI_TITLE_BAR_TXT", arg0);
		[NotNull] public static string REPORTING_UI_TRANSLATED([NotNull] object arg0) => RC.GetStr("REPORTING_UI_TRANSLATED", arg0);
		[NotNull] public static string REPORTS => RC.GetStr("REPORTS");
		/// <summary>
		/// The last three entries sort under REPRICE. Only the middle one, REPRICE_ACT_PRICE, takes
		/// an argument.
		/// </summary>
		[NotNull] public static string REPRICE_ABORT_QUEST => RC.GetStr("REPRICE_ABORT_QUEST");
		[NotNull] public static string REPRICE_ACT_PRICE([NotNull] object arg0) => RC.GetStr("REPRICE_ACT_PRICE", arg0);
		/// <summary>
		/// This is the final member of this part of RS. Like the others, it is a get-only property
		/// that makes a new RC.GetStr lookup on every access.
		/// </summary>
		[NotNull] public static string REPRICE_ATTR_NON_OP => RC.GetStr("REPRICE_ATTR_NON_OP");
	}
}
