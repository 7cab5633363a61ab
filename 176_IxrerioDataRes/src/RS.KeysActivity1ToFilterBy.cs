/*
 * Exposes a set of named text entries as static read-only properties of RS, each of which passes a
 * fixed key string to RC.GetStr and returns whatever that call gives back. RS keeps no state of
 * its own here. Every read of a property makes a fresh call, so nothing needs to be set up first
 * and the properties can be read in any order. In this block the key literal is always the
 * property's own name spelled letter for letter, including numeric suffixes and leading
 * underscores. The getters contain no null check, so anything the [NotNull] annotation promises to
 * callers depends on what RC.GetStr returns.
 */
using Core.Sys;

namespace Ixrerio.Data.Res
{
	public static partial class RS
	{
		/// <summary>
		/// This is the pattern for every property below: a getter with no backing field. Reading
		/// RS.ACTIVITY1 evaluates RC.GetStr("ACTIVITY1") at that moment. To add an entry, copy a
		/// line and use the same text for the identifier and the literal. Only the literal decides
		/// which key is passed, so renaming the property with a refactoring tool leaves the key
		/// unchanged, and name and key silently stop matching.
		/// </summary>
		[NotNull] public static string ACTIVITY1 { get { return RC.GetStr("ACTIVITY1"); } }
		/// <summary>
		/// Reading the same property twice makes two calls to RC.GetStr. A caller that stores the
		/// result in a local or field keeps that one string and will not see what a later call
		/// would return.
		/// </summary>
		[NotNull] public static string SAVE_AS { get { return RC.GetStr("SAVE_AS"); } }
		[NotNull] public static string ESTIMATE2 { get { return RC.GetStr("ESTIMATE2"); } }
		/// <summary>
		/// SAVE_AS1 passes "SAVE_AS1", not "SAVE_AS". The two are separate keys and separate
		/// properties, and this code has no fallback from one to the other, so a caller must pick
		/// the exact one it needs.
		/// </summary>
		[NotNull] public static string SAVE_AS1 { get { return RC.GetStr("SAVE_AS1"); } }
		[NotNull] public static string UPGRADE_SCENARIOS { get { return RC.GetStr("UPGRADE_SCENARIOS"); } }
		[NotNull] public static string EXIT1 { get { return RC.GetStr("EXIT1"); } }
		[NotNull] public static string UNDO { get { return RC.GetStr("UNDO"); } }
		[NotNull] public static string REDO { get { return RC.GetStr("REDO"); } }
		[NotNull] public static string CUT { get { return RC.GetStr("CUT"); } }
		[NotNull] public static string PASTE { get { return RC.GetStr("PASTE"); } }
		[NotNull] public static string ITALIC { get { return RC.GetStr("ITALIC"); } }
		[NotNull] public static string SPELL_CHECK { get { return RC.GetStr("SPELL_CHECK"); } }
		[NotNull] public static string RETRIEVE { get { return RC.GetStr("RETRIEVE"); } }
		[NotNull] public static string SAVE1 { get { return RC.GetStr("SAVE1"); } }
		[NotNull] public static string SEND_TO { get { return RC.GetStr("SEND_TO"); } }
		/// <summary>
		/// The numeric suffix is part of both the identifier and the key. ATTACHMENTS1 is looked up
		/// as "ATTACHMENTS1", and no property in this block passes an unsuffixed "ATTACHMENTS".
		/// </summary>
		[NotNull] public static string ATTACHMENTS1 { get { return RC.GetStr("ATTACHMENTS1"); } }
		[NotNull] public static string SIZE { get { return RC.GetStr("SIZE"); } }
		[NotNull] public static string TEMPLATE_INFORMATION { get { return RC.GetStr("TEMPLATE_INFORMATION"); } }
		[NotNull] public static string CONTENTS1 { get { return RC.GetStr("CONTENTS1"); } }
		[NotNull] public static string MESSAGE_TEMPLATES { get { return RC.GetStr("MESSAGE_TEMPLATES"); } }
		[NotNull] public static string ADVANCE_PAYMENTS { get { return RC.GetStr("ADVANCE_PAYMENTS"); } }
		[NotNull] public static string CHECK { get { return RC.GetStr("CHECK"); } }
		[NotNull] public static string COVERAGE_TYPE1 { get { return RC.GetStr("COVERAGE_TYPE1"); } }
		[NotNull] public static string APPLIED { get { return RC.GetStr("APPLIED"); } }
		[NotNull] public static string REMAINING { get { return RC.GetStr("REMAINING"); } }
		[NotNull] public static string OUTSTANDING_ACV { get { return RC.GetStr("OUTSTANDING_ACV"); } }
		[NotNull] public static string ADVANCE_PAYMENT { get { return RC.GetStr("ADVANCE_PAYMENT"); } }
		/// <summary>
		/// NOTES_COMMENTS is one of several near-identical keys in this block, along with
		/// NOTEST_COMMENTS, COMMENTS_NOTES, NOTE_COMMENT and NOTES_COMMENTS1. Each passes its own
		/// literal, so they are independent lookups.
		/// </summary>
		[NotNull] public static string NOTES_COMMENTS { get { return RC.GetStr("NOTES_COMMENTS"); } }
		[NotNull] public static string ALE_PAYMENT { get { return RC.GetStr("ALE_PAYMENT"); } }
		[NotNull] public static string ALE { get { return RC.GetStr("ALE"); } }
		[NotNull] public static string EXPENSE_TYPE { get { return RC.GetStr("EXPENSE_TYPE"); } }
		[NotNull] public static string PAID_TO_DATE { get { return RC.GetStr("PAID_TO_DATE"); } }
		[NotNull] public static string AMOUNT_TO_PAY { get { return RC.GetStr("AMOUNT_TO_PAY"); } }
		[NotNull] public static string FAIR_RENTAL { get { return RC.GetStr("FAIR_RENTAL"); } }
		[NotNull] public static string CIVIL_AUTHORITY { get { return RC.GetStr("CIVIL_AUTHORITY"); } }
		/// <summary>
		/// Keep this spelling as it stands in both places. A one-letter change to the literal
		/// passes a different key to RC.GetStr, and a change to the identifier alone breaks every
		/// caller that uses the current name.
		/// </summary>
		[NotNull] public static string NOTEST_COMMENTS { get { return RC.GetStr("NOTEST_COMMENTS"); } }
		[NotNull] public static string ARC_OVERRIDE { get { return RC.GetStr("ARC_OVERRIDE"); } }
		[NotNull] public static string CURRENT_ARC { get { return RC.GetStr("CURRENT_ARC"); } }
		[NotNull] public static string ADDITIONAL_ARC { get { return RC.GetStr("ADDITIONAL_ARC"); } }
		[NotNull] public static string NEW_ARC_AMOUNT { get { return RC.GetStr("NEW_ARC_AMOUNT"); } }
		[NotNull] public static string GO_TO_ITEM1 { get { return RC.GetStr("GO_TO_ITEM1"); } }
		[NotNull] public static string ITEM_NUMBER { get { return RC.GetStr("ITEM_NUMBER"); } }
		[NotNull] public static string ITEM_GROUPING { get { return RC.GetStr("ITEM_GROUPING"); } }
		[NotNull] public static string PLEASE_CHOOSE_THE_GROUPING { get { return RC.GetStr("PLEASE_CHOOSE_THE_GROUPING"); } }
		[NotNull] public static string GROUP_BY { get { return RC.GetStr("GROUP_BY"); } }
		[NotNull] public static string RECEIPT_NAME { get { return RC.GetStr("RECEIPT_NAME"); } }
		[NotNull] public static string APPLY_PAYMENT_TO_ORIGINAL { get { return RC.GetStr("APPLY_PAYMENT_TO_ORIGINAL"); } }
		[NotNull] public static string RECEIPT_TOTAL { get { return RC.GetStr("RECEIPT_TOTAL"); } }
		[NotNull] public static string REDISTRIBUTE_TOTAL { get { return RC.GetStr("REDISTRIBUTE_TOTAL"); } }
		[NotNull] public static string COMMENTS_NOTES { get { return RC.GetStr("COMMENTS_NOTES"); } }
		/// <summary>
		/// The leading underscore belongs to both the identifier and the key
		/// "_TOTAL_ALLOWED_HAS_BEEN". TOTAL_ALLOWED on the next line is a different key, so
		/// dropping the underscore from only one side would make this property look up that other
		/// entry's text.
		/// </summary>
		[NotNull] public static string _TOTAL_ALLOWED_HAS_BEEN { get { return RC.GetStr("_TOTAL_ALLOWED_HAS_BEEN"); } }
		[NotNull] public static string TOTAL_ALLOWED { get { return RC.GetStr("TOTAL_ALLOWED"); } }
		[NotNull] public static string LESS_ACV { get { return RC.GetStr("LESS_ACV"); } }
		[NotNull] public static string LESS_DEFERRED_PAID { get { return RC.GetStr("LESS_DEFERRED_PAID"); } }
		/// <summary>
		/// This class computes no amounts. TOTAL_ALLOWED, LESS_ACV, LESS_DEFERRED_PAID and
		/// AMOUNT_DUE return strings only and take no part in any calculation in this code.
		/// </summary>
		[NotNull] public static string AMOUNT_DUE { get { return RC.GetStr("AMOUNT_DUE"); } }
		[NotNull] public static string GROUP_RECEIPT_MANAGEMENT { get { return RC.GetStr("GROUP_RECEIPT_MANAGEMENT"); } }
		[NotNull] public static string PAID { get { return RC.GetStr("PAID"); } }
		[NotNull] public static string PAYMENT_TRACKER_EXCEL_IMPORT { get { return RC.GetStr("PAYMENT_TRACKER_EXCEL_IMPORT"); } }
		[NotNull] public static string PAYMENT_TRACKER { get { return RC.GetStr("PAYMENT_TRACKER"); } }
		/// <summary>
		/// Like the entry above, this key starts with an underscore, and the identifier and literal
		/// must keep it together.
		/// </summary>
		[NotNull] public static string _ARC_W_TAX_AMOUNT_IS_GREATER { get { return RC.GetStr("_ARC_W_TAX_AMOUNT_IS_GREATER"); } }
		[NotNull] public static string RC_OVERRIDE { get { return RC.GetStr("RC_OVERRIDE"); } }
		[NotNull] public static string RC_ESTIMATED_TOTAL { get { return RC.GetStr("RC_ESTIMATED_TOTAL"); } }
		[NotNull] public static string RC_ESTIMATED_REMAINING { get { return RC.GetStr("RC_ESTIMATED_REMAINING"); } }
		[NotNull] public static string APPROVED_ARC { get { return RC.GetStr("APPROVED_ARC"); } }
		[NotNull] public static string NEW_RC_BENEFITS_AMOUNT { get { return RC.GetStr("NEW_RC_BENEFITS_AMOUNT"); } }
		[NotNull] public static string PAY_MIN { get { return RC.GetStr("PAY_MIN"); } }
		[NotNull] public static string PAY_MAX { get { return RC.GetStr("PAY_MAX"); } }
		[NotNull] public static string OVERRIDE_REASON { get { return RC.GetStr("OVERRIDE_REASON"); } }
		[NotNull] public static string ITEM2 { get { return RC.GetStr("ITEM2"); } }
		[NotNull] public static string QUANTITY_REPLACED { get { return RC.GetStr("QUANTITY_REPLACED"); } }
		[NotNull] public static string TOTAL_PRICE_OF_ALL_ITEMS { get { return RC.GetStr("TOTAL_PRICE_OF_ALL_ITEMS"); } }
		[NotNull] public static string TAX_RATE { get { return RC.GetStr("TAX_RATE"); } }
		/// <summary>
		/// TOTAL_PRICE_OF_ALL_ITEMS1 and TOTAL_PRICE_OF_ALL_ITEMS two lines earlier pass different
		/// keys. CHECK1 on the next line and CHECK earlier follow the same rule. Choosing the wrong
		/// one compiles without complaint but returns the other entry's text.
		/// </summary>
		[NotNull] public static string TOTAL_PRICE_OF_ALL_ITEMS1 { get { return RC.GetStr("TOTAL_PRICE_OF_ALL_ITEMS1"); } }
		[NotNull] public static string CHECK1 { get { return RC.GetStr("CHECK1"); } }
		[NotNull] public static string TOTAL_REPLACEMENT_COST { get { return RC.GetStr("TOTAL_REPLACEMENT_COST"); } }
		[NotNull] public static string TOTAL_OVERRIDE { get { return RC.GetStr("TOTAL_OVERRIDE"); } }
		[NotNull] public static string RC_BENEFITS_TO_BE_PAID { get { return RC.GetStr("RC_BENEFITS_TO_BE_PAID"); } }
		[NotNull] public static string NOTE_COMMENT { get { return RC.GetStr("NOTE_COMMENT"); } }
		[NotNull] public static string IMAGE1 { get { return RC.GetStr("IMAGE1"); } }
		[NotNull] public static string DATE_PURCHASED1 { get { return RC.GetStr("DATE_PURCHASED1"); } }
		[NotNull] public static string RECEIPT_MANAGEMENT { get { return RC.GetStr("RECEIPT_MANAGEMENT"); } }
		[NotNull] public static string QUANTITY1 { get { return RC.GetStr("QUANTITY1"); } }
		[NotNull] public static string EA { get { return RC.GetStr("EA"); } }
		[NotNull] public static string TOTAL1 { get { return RC.GetStr("TOTAL1"); } }
		[NotNull] public static string RECEIPT_AMT { get { return RC.GetStr("RECEIPT_AMT"); } }
		[NotNull] public static string ALLOWED { get { return RC.GetStr("ALLOWED"); } }
		[NotNull] public static string RC_BENEFITS { get { return RC.GetStr("RC_BENEFITS"); } }
		[NotNull] public static string SELECT_ALL1 { get { return RC.GetStr("SELECT_ALL1"); } }
		[NotNull] public static string DESELECT_ALL1 { get { return RC.GetStr("DESELECT_ALL1"); } }
		/// <summary>
		/// Declaration order has no effect on static properties in C#. Grouping related keys
		/// together, as in this print and selection run, is only for reading, and a new property
		/// can go anywhere in the class body.
		/// </summary>
		[NotNull] public static string PRINT_SMARTLIST { get { return RC.GetStr("PRINT_SMARTLIST"); } }
		[NotNull] public static string PRINT_PREVIEW1 { get { return RC.GetStr("PRINT_PREVIEW1"); } }
		[NotNull] public static string QUANTITY_NOT_REPLACED { get { return RC.GetStr("QUANTITY_NOT_REPLACED"); } }
		[NotNull] public static string ESTIMATED_REMAINING_RC { get { return RC.GetStr("ESTIMATED_REMAINING_RC"); } }
		[NotNull] public static string RECUT_PAYMENT { get { return RC.GetStr("RECUT_PAYMENT"); } }
		[NotNull] public static string TOTAL_PAYMENT { get { return RC.GetStr("TOTAL_PAYMENT"); } }
		/// <summary>
		/// NOTES_COMMENTS1 is distinct from NOTES_COMMENTS, so the suffix has to be typed exactly
		/// at every call site.
		/// </summary>
		[NotNull] public static string NOTES_COMMENTS1 { get { return RC.GetStr("NOTES_COMMENTS1"); } }
		[NotNull] public static string RE_ISSUE_PAYMENT { get { return RC.GetStr("RE_ISSUE_PAYMENT"); } }
		[NotNull] public static string SUPPLEMENT_OR_CORRECTION { get { return RC.GetStr("SUPPLEMENT_OR_CORRECTION"); } }
		[NotNull] public static string PLEASE_CHOOSE_THE_ACTIVITY { get { return RC.GetStr("PLEASE_CHOOSE_THE_ACTIVITY"); } }
		[NotNull] public static string SUPPLEMENT_ESTIMATE { get { return RC.GetStr("SUPPLEMENT_ESTIMATE"); } }
		[NotNull] public static string REASON1 { get { return RC.GetStr("REASON1"); } }
		[NotNull] public static string ONSITE_INSPECTION1 { get { return RC.GetStr("ONSITE_INSPECTION1"); } }
		[NotNull] public static string CORRECTED_ESTIMATE { get { return RC.GetStr("CORRECTED_ESTIMATE"); } }
		[NotNull] public static string REMOVE_IMAGE { get { return RC.GetStr("REMOVE_IMAGE"); } }
		[NotNull] public static string COMPARING { get { return RC.GetStr("COMPARING"); } }
		[NotNull] public static string COMPARING_PRICE_LIST { get { return RC.GetStr("COMPARING_PRICE_LIST"); } }
		[NotNull] public static string DATA_POINTS_COMPARED { get { return RC.GetStr("DATA_POINTS_COMPARED"); } }
		[NotNull] public static string TOTAL_DATA_POINTS_TO_COMPARE { get { return RC.GetStr("TOTAL_DATA_POINTS_TO_COMPARE"); } }
		[NotNull] public static string ELAPSED_TIME { get { return RC.GetStr("ELAPSED_TIME"); } }
		[NotNull] public static string ESTIMATED_TIME { get { return RC.GetStr("ESTIMATED_TIME"); } }
		[NotNull] public static string WORKER_S_WAGE { get { return RC.GetStr("WORKER_S_WAGE"); } }
		[NotNull] public static string LABOR_BURDEN1 { get { return RC.GetStr("LABOR_BURDEN1"); } }
		[NotNull] public static string LABOR_OVERHEAD { get { return RC.GetStr("LABOR_OVERHEAD"); } }
		[NotNull] public static string RETAIL_LABOR { get { return RC.GetStr("RETAIL_LABOR"); } }
		[NotNull] public static string TAX_ATTRIBUTES { get { return RC.GetStr("TAX_ATTRIBUTES"); } }
		/// <summary>
		/// The token AMP appears as written here, in O_AMP_P_TAX_ATTRIBUTES and in
		/// CUMULATIVE_O_AMP_P. When searching for uses of these entries, search for the exact
		/// identifier, since the key contains nothing else to match on.
		/// </summary>
		[NotNull] public static string MOBILIZATION_AMP_PLANNING_FEES { get { return RC.GetStr("MOBILIZATION_AMP_PLANNING_FEES"); } }
		[NotNull] public static string O_AMP_P_TAX_ATTRIBUTES { get { return RC.GetStr("O_AMP_P_TAX_ATTRIBUTES"); } }
		[NotNull] public static string PHASE_ID { get { return RC.GetStr("PHASE_ID"); } }
		[NotNull] public static string ADD_ITEMS { get { return RC.GetStr("ADD_ITEMS"); } }
		[NotNull] public static string EXPORT_RD_XML { get { return RC.GetStr("EXPORT_RD_XML"); } }
		[NotNull] public static string FILTER_LINE_ITEMS { get { return RC.GetStr("FILTER_LINE_ITEMS"); } }
		[NotNull] public static string FILTERS { get { return RC.GetStr("FILTERS"); } }
		/// <summary>
		/// OPEN2, FILTER2 and FILTER_NAME2 carry the suffix 2, but this block has no OPEN, OPEN1,
		/// FILTER or FILTER1. A caller cannot assume that a lower-numbered neighbour exists here.
		/// </summary>
		[NotNull] public static string OPEN2 { get { return RC.GetStr("OPEN2"); } }
		[NotNull] public static string APPLY_NOW1 { get { return RC.GetStr("APPLY_NOW1"); } }
		[NotNull] public static string FILTER2 { get { return RC.GetStr("FILTER2"); } }
		[NotNull] public static string FILTER_NAME2 { get { return RC.GetStr("FILTER_NAME2"); } }
		[NotNull] public static string FILTER_DESCRIPTION { get { return RC.GetStr("FILTER_DESCRIPTION"); } }
		[NotNull] public static string MACRO_NAME1 { get { return RC.GetStr("MACRO_NAME1"); } }
		[NotNull] public static string REPORT_TYPE { get { return RC.GetStr("REPORT_TYPE"); } }
		[NotNull] public static string AVAILABLE_REPORTS { get { return RC.GetStr("AVAILABLE_REPORTS"); } }
		[NotNull] public static string SELECTED_REPORTS { get { return RC.GetStr("SELECTED_REPORTS"); } }
		/// <summary>
		/// ADD_GT, _LT_REMOVE and _LT_LT_CLEAR keep their GT and LT tokens and underscores exactly
		/// as written in both the identifier and the key. Tidying either side alone changes the key
		/// that is passed.
		/// </summary>
		[NotNull] public static string ADD_GT { get { return RC.GetStr("ADD_GT"); } }
		[NotNull] public static string ADD_FILE { get { return RC.GetStr("ADD_FILE"); } }
		[NotNull] public static string _LT_REMOVE { get { return RC.GetStr("_LT_REMOVE"); } }
		[NotNull] public static string _LT_LT_CLEAR { get { return RC.GetStr("_LT_LT_CLEAR"); } }
		[NotNull] public static string UP { get { return RC.GetStr("UP"); } }
		[NotNull] public static string DOWN { get { return RC.GetStr("DOWN"); } }
		[NotNull] public static string TAG_REPORT { get { return RC.GetStr("TAG_REPORT"); } }
		[NotNull] public static string VERIFY_ENTER_THE_FOLLOWING { get { return RC.GetStr("VERIFY_ENTER_THE_FOLLOWING"); } }
		[NotNull] public static string CLIENT_NAME { get { return RC.GetStr("CLIENT_NAME"); } }
		[NotNull] public static string FILE_NUMBER { get { return RC.GetStr("FILE_NUMBER"); } }
		/// <summary>
		/// START_NUMBER, END_NUMBER, START_COLUMN and START_ROW return text only. Nothing here
		/// parses a number or checks a range, so any validation of values entered under these
		/// labels happens outside this class.
		/// </summary>
		[NotNull] public static string START_NUMBER { get { return RC.GetStr("START_NUMBER"); } }
		[NotNull] public static string END_NUMBER { get { return RC.GetStr("END_NUMBER"); } }
		[NotNull] public static string START_COLUMN { get { return RC.GetStr("START_COLUMN"); } }
		[NotNull] public static string START_ROW { get { return RC.GetStr("START_ROW"); } }
		[NotNull] public static string TOP_MARGIN { get { return RC.GetStr("TOP_MARGIN"); } }
		[NotNull] public static string PROJECT_NOTES1 { get { return RC.GetStr("PROJECT_NOTES1"); } }
		/// <summary>
		/// PRINT2 and LABOR2 on this and the following lines follow the same suffix rule. Each is
		/// its own key, not an index into a list.
		/// </summary>
		[NotNull] public static string PRINT2 { get { return RC.GetStr("PRINT2"); } }
		[NotNull] public static string CUMULATIVE_O_AMP_P { get { return RC.GetStr("CUMULATIVE_O_AMP_P"); } }
		[NotNull] public static string PRICE_LIST_CATEGORY { get { return RC.GetStr("PRICE_LIST_CATEGORY"); } }
		[NotNull] public static string UNIT_PRICE_DISTRIBUTION { get { return RC.GetStr("UNIT_PRICE_DISTRIBUTION"); } }
		[NotNull] public static string LABOR2 { get { return RC.GetStr("LABOR2"); } }
		[NotNull] public static string MATERIAL1 { get { return RC.GetStr("MATERIAL1"); } }
		[NotNull] public static string EQUIPMENT1 { get { return RC.GetStr("EQUIPMENT1"); } }
		[NotNull] public static string MARKET { get { return RC.GetStr("MARKET"); } }
		[NotNull] public static string OTHER_PROPERTIES { get { return RC.GetStr("OTHER_PROPERTIES"); } }
		[NotNull] public static string IGNORE_PRINT_ACT_PREFIX { get { return RC.GetStr("IGNORE_PRINT_ACT_PREFIX"); } }
		[NotNull] public static string RECALCULATE { get { return RC.GetStr("RECALCULATE"); } }
		[NotNull] public static string BASE_SERVICE_CHARGE_HOURS { get { return RC.GetStr("BASE_SERVICE_CHARGE_HOURS"); } }
		[NotNull] public static string COMPONENT_COSTS { get { return RC.GetStr("COMPONENT_COSTS"); } }
		[NotNull] public static string BASE_WAGE { get { return RC.GetStr("BASE_WAGE"); } }
		[NotNull] public static string CONFIRM { get { return RC.GetStr("CONFIRM"); } }
		[NotNull] public static string COPY_FROM_PROJECT { get { return RC.GetStr("COPY_FROM_PROJECT"); } }
		[NotNull] public static string PROJECT_TO_COPY_FROM { get { return RC.GetStr("PROJECT_TO_COPY_FROM"); } }
		[NotNull] public static string SELECT_PROJECT_SECTIONS_TO { get { return RC.GetStr("SELECT_PROJECT_SECTIONS_TO"); } }
		[NotNull] public static string PARAMETERS_REPLACE { get { return RC.GetStr("PARAMETERS_REPLACE"); } }
		[NotNull] public static string CLAIM_MANAGER_REPLACE { get { return RC.GetStr("CLAIM_MANAGER_REPLACE"); } }
		[NotNull] public static string PAYMENT_TRACKER_REPLACE { get { return RC.GetStr("PAYMENT_TRACKER_REPLACE"); } }
		/// <summary>
		/// The EBRCB, FRAUD and SDCP entries each come as a heading key and an APPLY_..._CHANGES
		/// key. In this code the paired properties are plain, unlinked lookups, so reading one has
		/// no effect on the other.
		/// </summary>
		[NotNull] public static string EBRCB_AND_SDCP_SETTINGS { get { return RC.GetStr("EBRCB_AND_SDCP_SETTINGS"); } }
		[NotNull] public static string POLICY_TYPE_FOR_EBRCB { get { return RC.GetStr("POLICY_TYPE_FOR_EBRCB"); } }
		[NotNull] public static string EBRCB { get { return RC.GetStr("EBRCB"); } }
		[NotNull] public static string APPLY_EBRCB_CHANGES { get { return RC.GetStr("APPLY_EBRCB_CHANGES"); } }
		[NotNull] public static string FRAUD { get { return RC.GetStr("FRAUD"); } }
		[NotNull] public static string APPLY_FRAUD_CHANGES { get { return RC.GetStr("APPLY_FRAUD_CHANGES"); } }
		[NotNull] public static string SDCP { get { return RC.GetStr("SDCP"); } }
		[NotNull] public static string APPLY_SDCP_CHANGES { get { return RC.GetStr("APPLY_SDCP_CHANGES"); } }
		[NotNull] public static string GROUPING_ITEMS { get { return RC.GetStr("GROUPING_ITEMS"); } }
		[NotNull] public static string INSPECTION { get { return RC.GetStr("INSPECTION"); } }
		[NotNull] public static string MAXIMUMS { get { return RC.GetStr("MAXIMUMS"); } }
		[NotNull] public static string CLICK_TO_SET_NEW_SEARCH { get { return RC.GetStr("CLICK_TO_SET_NEW_SEARCH"); } }
		[NotNull] public static string LOCATION_PREVIEW { get { return RC.GetStr("LOCATION_PREVIEW"); } }
		[NotNull] public static string IMAGES_AVAILABLE { get { return RC.GetStr("IMAGES_AVAILABLE"); } }
		/// <summary>
		/// NORTH, SOUTH, EAST and WEST are four separate properties. A caller that builds a list of
		/// all four makes four calls to RC.GetStr, one per read.
		/// </summary>
		[NotNull] public static string NORTH { get { return RC.GetStr("NORTH"); } }
		[NotNull] public static string SOUTH { get { return RC.GetStr("SOUTH"); } }
		[NotNull] public static string EAST { get { return RC.GetStr("EAST"); } }
		[NotNull] public static string WEST { get { return RC.GetStr("WEST"); } }
		[NotNull] public static string EXTENDED_OVERHEAD { get { return RC.GetStr("EXTENDED_OVERHEAD"); } }
		[NotNull] public static string CHANGE_LOCATION { get { return RC.GetStr("CHANGE_LOCATION"); } }
		[NotNull] public static string CONTINUE { get { return RC.GetStr("CONTINUE"); } }
		[NotNull] public static string ZOOM_LEVEL { get { return RC.GetStr("ZOOM_LEVEL"); } }
		[NotNull] public static string DIGITAL_IMAGES { get { return RC.GetStr("DIGITAL_IMAGES"); } }
		/// <summary>
		/// FILTER_BY is the last entry and reads like every other. Because each property is
		/// independent, removing one only breaks callers that use that property, not the
		/// neighbouring entries.
		/// </summary>
		[NotNull] public static string FILTER_BY { get { return RC.GetStr("FILTER_BY"); } }
	}
}
