/*
 * Exposes part of the static class RS as read-only text lookups, each member passing its own key,
 * spelled exactly like the member name, to RC.GetStr and returning the result unchanged.
 * Properties take no input and return the fixed text for their key. Methods take one to three
 * values, put them into a new object array in parameter order, and hand that array to RC.GetStr
 * with the key so the values fill the numbered placeholders. No member caches a result or holds
 * state, so each read asks RC again.
 */
using Core.Sys;

namespace Ixrerio.Data.Res {
	public static partial class RS { 
		/// <summary>
		/// The getter has no null check of its own: [NotNull] states the contract on the
		/// declaration, and the value is whatever RC.GetStr returns for the key.
		/// </summary>
		[NotNull]
		public static  string EWD2_VAL_TOO_SMALL_TOO_LARGE { get { return RC.GetStr( "EWD2_VAL_TOO_SMALL_TOO_LARGE" ); } }
		[NotNull]
		public static  string EWD2_VARIABLE { get { return RC.GetStr( "EWD2_VARIABLE" ); } }
		/// <summary>
		/// The three values go into a fresh array in the order arg0, arg1, arg2, so they fill {0},
		/// {1} and {2}; calling EWD2_VARIATION_LIST_(a, b, c) passes { a, b, c }. Swapping two
		/// arguments still compiles and only moves the values in the text. The trailing underscore
		/// is part of both the member name and the key, so dropping it from either one looks up a
		/// different entry.
		/// </summary>
		[NotNull]
		public static  string EWD2_VARIATION_LIST_( [NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2 ) { return RC.GetStr( "EWD2_VARIATION_LIST_", new object[] { arg0, arg1, arg2 } ); }
		[NotNull]
		public static  string EWD2_VENDOR { get { return RC.GetStr( "EWD2_VENDOR" ); } }
		[NotNull]
		public static  string EWD2_VENDOR_COMP { get { return RC.GetStr( "EWD2_VENDOR_COMP" ); } }
		/// <summary>
		/// EWD2_VENDOR_INVOICE_NO_DMG_PROMPT and EWD2_VENDOR_INVOICE_PROMPT are separate keys, so
		/// each prompt is stored and translated on its own, and editing one text leaves the other
		/// unchanged.
		/// </summary>
		[NotNull]
		public static  string EWD2_VENDOR_INVOICE_NO_DMG_PROMPT { get { return RC.GetStr( "EWD2_VENDOR_INVOICE_NO_DMG_PROMPT" ); } }
		[NotNull]
		public static  string EWD2_VENDOR_INVOICE_PROMPT { get { return RC.GetStr( "EWD2_VENDOR_INVOICE_PROMPT" ); } }
		[NotNull]
		public static  string EWD2_VENDOR_INVOICES { get { return RC.GetStr( "EWD2_VENDOR_INVOICES" ); } }
		[NotNull]
		public static  string EWD2_VENDOR_LINK { get { return RC.GetStr( "EWD2_VENDOR_LINK" ); } }
		[NotNull]
		public static  string EWD2_VIEW { get { return RC.GetStr( "EWD2_VIEW" ); } }
		[NotNull]
		public static  string EWD2_VIEW_ITEM_INFORMATION { get { return RC.GetStr( "EWD2_VIEW_ITEM_INFORMATION" ); } }
		/// <summary>
		/// The LIN spelling in this group of keys is kept as it stands. The member name and the key
		/// literal must stay identical, so correcting one without the other breaks the lookup.
		/// </summary>
		[NotNull]
		public static  string EWD2_VIEW_LIN_ITEM { get { return RC.GetStr( "EWD2_VIEW_LIN_ITEM" ); } }
		[NotNull]
		public static  string EWD2_VIEW_LIN_ITEM_IMAGE { get { return RC.GetStr( "EWD2_VIEW_LIN_ITEM_IMAGE" ); } }
		[NotNull]
		public static  string EWD2_VIEW_LIN_ITEM_NOTE { get { return RC.GetStr( "EWD2_VIEW_LIN_ITEM_NOTE" ); } }
		[NotNull]
		public static  string EWD2_VIEW_LIN_ITEM_SOUND { get { return RC.GetStr( "EWD2_VIEW_LIN_ITEM_SOUND" ); } }
		[NotNull]
		public static  string EWD2_VIEW_OR_PURCHASE_ITEM { get { return RC.GetStr( "EWD2_VIEW_OR_PURCHASE_ITEM" ); } }
		/// <summary>
		/// Each view-filter caption has its own EWD2_VIEWFILTER_ key. Adding a filter caption needs
		/// both a new entry in the resource store and a new member here.
		/// </summary>
		[NotNull]
		public static  string EWD2_VIEWFILTER_ACTIVITY { get { return RC.GetStr( "EWD2_VIEWFILTER_ACTIVITY" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_ADDED_BY { get { return RC.GetStr( "EWD2_VIEWFILTER_ADDED_BY" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_AGE { get { return RC.GetStr( "EWD2_VIEWFILTER_AGE" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_CATEGORY { get { return RC.GetStr( "EWD2_VIEWFILTER_CATEGORY" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_COVERAGE { get { return RC.GetStr( "EWD2_VIEWFILTER_COVERAGE" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_CUSTOM_STATUS { get { return RC.GetStr( "EWD2_VIEWFILTER_CUSTOM_STATUS" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_DEPRECIATION_AMOUNT { get { return RC.GetStr( "EWD2_VIEWFILTER_DEPRECIATION_AMOUNT" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_DEPRECIATION_CHANGED { get { return RC.GetStr( "EWD2_VIEWFILTER_DEPRECIATION_CHANGED" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_DEPRECIATION_CHANGED_BY { get { return RC.GetStr( "EWD2_VIEWFILTER_DEPRECIATION_CHANGED_BY" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_DEPRECIATION_PERCENTAGE { get { return RC.GetStr( "EWD2_VIEWFILTER_DEPRECIATION_PERCENTAGE" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_FILTERED_VIEW { get { return RC.GetStr( "EWD2_VIEWFILTER_FILTERED_VIEW" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_LAST_MODIFIED_BY_USER { get { return RC.GetStr( "EWD2_VIEWFILTER_LAST_MODIFIED_BY_USER" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_PRICED_BY { get { return RC.GetStr( "EWD2_VIEWFILTER_PRICED_BY" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_PRICED_ITEMS { get { return RC.GetStr( "EWD2_VIEWFILTER_PRICED_ITEMS" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_QUANTITY { get { return RC.GetStr( "EWD2_VIEWFILTER_QUANTITY" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_REMOVE_VIEW_FILTERS { get { return RC.GetStr( "EWD2_VIEWFILTER_REMOVE_VIEW_FILTERS" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_REPLACEMENT { get { return RC.GetStr( "EWD2_VIEWFILTER_REPLACEMENT" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_SELECT_ALL { get { return RC.GetStr( "EWD2_VIEWFILTER_SELECT_ALL" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_SELECTOR { get { return RC.GetStr( "EWD2_VIEWFILTER_SELECTOR" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_SKIPPED_ITEMS { get { return RC.GetStr( "EWD2_VIEWFILTER_SKIPPED_ITEMS" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_TAG { get { return RC.GetStr( "EWD2_VIEWFILTER_TAG" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_TAXABLE { get { return RC.GetStr( "EWD2_VIEWFILTER_TAXABLE" ); } }
		[NotNull]
		public static  string EWD2_VIEWFILTER_TOTAL_RCV_AMOUNT { get { return RC.GetStr( "EWD2_VIEWFILTER_TOTAL_RCV_AMOUNT" ); } }
		/// <summary>
		/// EWD2_VIEWFILTER_VIEW_FILTERS is a different key from the general FILTER_ members further
		/// down, so the two captions can differ even where they read alike.
		/// </summary>
		[NotNull]
		public static  string EWD2_VIEWFILTER_VIEW_FILTERS { get { return RC.GetStr( "EWD2_VIEWFILTER_VIEW_FILTERS" ); } }
		/// <summary>
		/// EWD2_WAV_FILTER and EWD2_XML_FILTER are kept apart from the FILE_FILTER_ members below.
		/// Each one returns only its stored text, with nothing added or joined by this code.
		/// </summary>
		[NotNull]
		public static  string EWD2_WAV_FILTER { get { return RC.GetStr( "EWD2_WAV_FILTER" ); } }
		[NotNull]
		public static  string EWD2_WOOD_AND_PLASTICS { get { return RC.GetStr( "EWD2_WOOD_AND_PLASTICS" ); } }
		[NotNull]
		public static  string EWD2_WRONG_FORMAT_MIL { get { return RC.GetStr( "EWD2_WRONG_FORMAT_MIL" ); } }
		/// <summary>
		/// One value goes into a one-element array and fills {0} in the stored text. The method
		/// does not check or format the value itself.
		/// </summary>
		[NotNull]
		public static  string EWD2_WRONG_FORMAT_SVM_IMPORT( [NotNull] object arg0 ) { return RC.GetStr( "EWD2_WRONG_FORMAT_SVM_IMPORT", new object[] { arg0 } ); }
		[NotNull]
		public static  string EWD2_XACTCONTENTS_SEARCHES { get { return RC.GetStr( "EWD2_XACTCONTENTS_SEARCHES" ); } }
		/// <summary>
		/// EWD2_IXRERIO sits out of alphabetical order, but position has no effect here, because
		/// callers reach every member by name and each getter names its own key.
		/// </summary>
		[NotNull]
		public static  string EWD2_IXRERIO { get { return RC.GetStr( "EWD2_IXRERIO" ); } }
		[NotNull]
		public static  string EWD2_XML_FILTER { get { return RC.GetStr( "EWD2_XML_FILTER" ); } }
		[NotNull]
		public static  string EWD2_XML_NAME_OF_FILE { get { return RC.GetStr( "EWD2_XML_NAME_OF_FILE" ); } }
		[NotNull]
		public static  string EWD2_YD { get { return RC.GetStr( "EWD2_YD" ); } }
		[NotNull]
		public static  string EWD2_YES { get { return RC.GetStr( "EWD2_YES" ); } }
		[NotNull]
		public static  string EWD2_ZERO_TOTAL { get { return RC.GetStr( "EWD2_ZERO_TOTAL" ); } }
		/// <summary>
		/// EXACT_WEIGHT_IF_KNOWN starts the keys without the EWD2_ prefix. The prefix belongs to
		/// the key itself, so removing it or adding it looks up a different entry.
		/// </summary>
		[NotNull]
		public static  string EXACT_WEIGHT_IF_KNOWN { get { return RC.GetStr( "EXACT_WEIGHT_IF_KNOWN" ); } }
		/// <summary>
		/// The EXCEL_ members are plain fixed texts with no placeholder. Any detail a message
		/// shows, such as an item count, must already be part of the stored wording.
		/// </summary>
		[NotNull]
		public static  string EXCEL { get { return RC.GetStr( "EXCEL" ); } }
		[NotNull]
		public static  string EXCEL_EXPORT { get { return RC.GetStr( "EXCEL_EXPORT" ); } }
		[NotNull]
		public static  string EXCEL_EXPORT_NO_DATA { get { return RC.GetStr( "EXCEL_EXPORT_NO_DATA" ); } }
		[NotNull]
		public static  string EXCEL_IMPORT { get { return RC.GetStr( "EXCEL_IMPORT" ); } }
		[NotNull]
		public static  string EXCEL_IMPORT_ERROR_WHILE_IMPORTING { get { return RC.GetStr( "EXCEL_IMPORT_ERROR_WHILE_IMPORTING" ); } }
		[NotNull]
		public static  string EXCEL_IMPORT_NO_PROVIDER { get { return RC.GetStr( "EXCEL_IMPORT_NO_PROVIDER" ); } }
		[NotNull]
		public static  string EXCEL_IMPORT_PROCESSING_ITEMS { get { return RC.GetStr( "EXCEL_IMPORT_PROCESSING_ITEMS" ); } }
		[NotNull]
		public static  string EXCEL_IMPORTING_ITEMS { get { return RC.GetStr( "EXCEL_IMPORTING_ITEMS" ); } }
		[NotNull]
		public static  string EXCEL_NOT_INSTALLED_NOTICE { get { return RC.GetStr( "EXCEL_NOT_INSTALLED_NOTICE" ); } }
		[NotNull]
		public static  string EXCEPTION { get { return RC.GetStr( "EXCEPTION" ); } }
		/// <summary>
		/// The item name passed in fills {0}. For example, EXCEPTION_ITEM_NAME_IN_USE(name) passes
		/// { name } to RC.GetStr with this key.
		/// </summary>
		[NotNull]
		public static  string EXCEPTION_ITEM_NAME_IN_USE( [NotNull] object arg0 ) { return RC.GetStr( "EXCEPTION_ITEM_NAME_IN_USE", new object[] { arg0 } ); }
		[NotNull]
		public static  string EXCLUDE_INTERNAL_NOTES { get { return RC.GetStr( "EXCLUDE_INTERNAL_NOTES" ); } }
		[NotNull]
		public static  string EXCLUDE_LINE_ITEM_NOTE_DESC { get { return RC.GetStr( "EXCLUDE_LINE_ITEM_NOTE_DESC" ); } }
		[NotNull]
		public static  string EXCLUDE_LINE_NUMBERS { get { return RC.GetStr( "EXCLUDE_LINE_NUMBERS" ); } }
		[NotNull]
		public static  string EXCLUDE_REC_DEPREC { get { return RC.GetStr( "EXCLUDE_REC_DEPREC" ); } }
		[NotNull]
		public static  string EXCLUDED_CAT_CODES { get { return RC.GetStr( "EXCLUDED_CAT_CODES" ); } }
		[NotNull]
		public static  string EXEMPT { get { return RC.GetStr( "EXEMPT" ); } }
		/// <summary>
		/// The single value is passed unchanged as {0}. EXISTING_NAME further down is a fixed text
		/// with no placeholder and looks up its own key.
		/// </summary>
		[NotNull]
		public static  string EXISTING_JURISDICTION( [NotNull] object arg0 ) { return RC.GetStr( "EXISTING_JURISDICTION", new object[] { arg0 } ); }
		[NotNull]
		public static  string EXISTING_NAME { get { return RC.GetStr( "EXISTING_NAME" ); } }
		[NotNull]
		public static  string EXIT { get { return RC.GetStr( "EXIT" ); } }
		[NotNull]
		public static  string EXPENSE_LIST_LBL { get { return RC.GetStr( "EXPENSE_LIST_LBL" ); } }
		[NotNull]
		public static  string EXPORT_HTML { get { return RC.GetStr( "EXPORT_HTML" ); } }
		/// <summary>
		/// The path shown in the message is whatever object the caller passes as arg0. It fills {0}
		/// and is not checked here.
		/// </summary>
		[NotNull]
		public static  string EXPORT_PATH_NOT_FOUND( [NotNull] object arg0 ) { return RC.GetStr( "EXPORT_PATH_NOT_FOUND", new object[] { arg0 } ); }
		[NotNull]
		public static  string EXPORT_PDF { get { return RC.GetStr( "EXPORT_PDF" ); } }
		[NotNull]
		public static  string EXPORT_PROJECT { get { return RC.GetStr( "EXPORT_PROJECT" ); } }
		[NotNull]
		public static  string EXPORT_RTF { get { return RC.GetStr( "EXPORT_RTF" ); } }
		[NotNull]
		public static  string EXPORT_TIFF { get { return RC.GetStr( "EXPORT_TIFF" ); } }
		[NotNull]
		public static  string EXPORTING_DATA { get { return RC.GetStr( "EXPORTING_DATA" ); } }
		[NotNull]
		public static  string EXPORTING_TABLES { get { return RC.GetStr( "EXPORTING_TABLES" ); } }
		[NotNull]
		public static  string EXTEND_MY_SUBSCRIPTION { get { return RC.GetStr( "EXTEND_MY_SUBSCRIPTION" ); } }
		[NotNull]
		public static  string EXTERIOR { get { return RC.GetStr( "EXTERIOR" ); } }
		[NotNull]
		public static  string EXTERIOR_FOOTING_FOUNDATION_LABEL { get { return RC.GetStr( "EXTERIOR_FOOTING_FOUNDATION_LABEL" ); } }
		[NotNull]
		public static  string EXTERNAL_BROWSER_MNU { get { return RC.GetStr( "EXTERNAL_BROWSER_MNU" ); } }
		[NotNull]
		public static  string EXTERNAL_ITEM_SOURCE { get { return RC.GetStr( "EXTERNAL_ITEM_SOURCE" ); } }
		[NotNull]
		public static  string EXTERNAL_ITEM_SOURCE_SOURCE_VAL { get { return RC.GetStr( "EXTERNAL_ITEM_SOURCE_SOURCE_VAL" ); } }
		[NotNull]
		public static  string EXTERNAL_ITEM_SRC_MNU { get { return RC.GetStr( "EXTERNAL_ITEM_SRC_MNU" ); } }
		/// <summary>
		/// The key is the single letter F, exactly as the member name. F_DESC looks up a separate
		/// key.
		/// </summary>
		[NotNull]
		public static  string F { get { return RC.GetStr( "F" ); } }
		[NotNull]
		public static  string F_DESC { get { return RC.GetStr( "F_DESC" ); } }
		[NotNull]
		public static  string FACE_WALL_HEIGHT_LABEL { get { return RC.GetStr( "FACE_WALL_HEIGHT_LABEL" ); } }
		[NotNull]
		public static  string FACE_WALL_WIDTH_LABEL { get { return RC.GetStr( "FACE_WALL_WIDTH_LABEL" ); } }
		[NotNull]
		public static  string FACTOR { get { return RC.GetStr( "FACTOR" ); } }
		[NotNull]
		public static  string FACTORING_OPTION { get { return RC.GetStr( "FACTORING_OPTION" ); } }
		[NotNull]
		public static  string FAILED_TO_SAVE_SETTINGS { get { return RC.GetStr( "FAILED_TO_SAVE_SETTINGS" ); } }
		[NotNull]
		public static  string FALSE_CAP_TREADS { get { return RC.GetStr( "FALSE_CAP_TREADS" ); } }
		[NotNull]
		public static  string FARM_RANCH { get { return RC.GetStr( "FARM_RANCH" ); } }
		[NotNull]
		public static  string FASCIA_LENGTH_LABEL { get { return RC.GetStr( "FASCIA_LENGTH_LABEL" ); } }
		[NotNull]
		public static  string FAVORITES { get { return RC.GetStr( "FAVORITES" ); } }
		/// <summary>
		/// The FBK_ members are fixed texts. Each one is read fresh from RC on every access.
		/// </summary>
		[NotNull]
		public static  string FBK_COLLECT { get { return RC.GetStr( "FBK_COLLECT" ); } }
		[NotNull]
		public static  string FBK_COMPLETE_MSG { get { return RC.GetStr( "FBK_COMPLETE_MSG" ); } }
		[NotNull]
		public static  string FBK_FAILED_ESTS { get { return RC.GetStr( "FBK_FAILED_ESTS" ); } }
		[NotNull]
		public static  string FBK_NO_EST_COMPLETED_SINCE_LAST { get { return RC.GetStr( "FBK_NO_EST_COMPLETED_SINCE_LAST" ); } }
		[NotNull]
		public static  string FBK_NO_UPLOAD_PATH { get { return RC.GetStr( "FBK_NO_UPLOAD_PATH" ); } }
		/// <summary>
		/// The caller supplies the value for {0}. The method decides nothing about availability; it
		/// only returns the filled text.
		/// </summary>
		[NotNull]
		public static  string FEATURE_NOT_AVAILABLE( [NotNull] object arg0 ) { return RC.GetStr( "FEATURE_NOT_AVAILABLE", new object[] { arg0 } ); }
		/// <summary>
		/// There is one FEE_CALC_TYPE_ key for each calculation type listed here. A new type needs
		/// a new store entry and a matching member, because nothing builds these keys from a value
		/// at run time.
		/// </summary>
		[NotNull]
		public static  string FEE_CALC_TYPE_COV { get { return RC.GetStr( "FEE_CALC_TYPE_COV" ); } }
		[NotNull]
		public static  string FEE_CALC_TYPE_EST { get { return RC.GetStr( "FEE_CALC_TYPE_EST" ); } }
		[NotNull]
		public static  string FEE_CALC_TYPE_FLAT { get { return RC.GetStr( "FEE_CALC_TYPE_FLAT" ); } }
		[NotNull]
		public static  string FEE_CALC_TYPE_ITEMS { get { return RC.GetStr( "FEE_CALC_TYPE_ITEMS" ); } }
		[NotNull]
		public static  string FEE_CALC_TYPE_LABOR_HOURS { get { return RC.GetStr( "FEE_CALC_TYPE_LABOR_HOURS" ); } }
		[NotNull]
		public static  string FEE_CALC_TYPE_PERSON_DAY { get { return RC.GetStr( "FEE_CALC_TYPE_PERSON_DAY" ); } }
		/// <summary>
		/// The single value fills {0}. This is the only fee text here that takes a placeholder.
		/// </summary>
		[NotNull]
		public static  string FEE_ITEM_LIST_EMPTY( [NotNull] object arg0 ) { return RC.GetStr( "FEE_ITEM_LIST_EMPTY", new object[] { arg0 } ); }
		/// <summary>
		/// Each FEE_TAX_AS_TYPE_ caption, including NONE, is a separate key, so every choice has
		/// its own translated text.
		/// </summary>
		[NotNull]
		public static  string FEE_TAX_AS_TYPE_EQUIPMENT { get { return RC.GetStr( "FEE_TAX_AS_TYPE_EQUIPMENT" ); } }
		[NotNull]
		public static  string FEE_TAX_AS_TYPE_LABOR { get { return RC.GetStr( "FEE_TAX_AS_TYPE_LABOR" ); } }
		[NotNull]
		public static  string FEE_TAX_AS_TYPE_MATERIAL { get { return RC.GetStr( "FEE_TAX_AS_TYPE_MATERIAL" ); } }
		[NotNull]
		public static  string FEE_TAX_AS_TYPE_NONE { get { return RC.GetStr( "FEE_TAX_AS_TYPE_NONE" ); } }
		[NotNull]
		public static  string FEEDBACK_MENU_ITEM { get { return RC.GetStr( "FEEDBACK_MENU_ITEM" ); } }
		[NotNull]
		public static  string FEES_ADD { get { return RC.GetStr( "FEES_ADD" ); } }
		[NotNull]
		public static  string FEES_AMOUNT { get { return RC.GetStr( "FEES_AMOUNT" ); } }
		[NotNull]
		public static  string FEES_CALC_TYPE { get { return RC.GetStr( "FEES_CALC_TYPE" ); } }
		[NotNull]
		public static  string FEES_DEFINITION { get { return RC.GetStr( "FEES_DEFINITION" ); } }
		[NotNull]
		public static  string FEES_ITEMS_LIST { get { return RC.GetStr( "FEES_ITEMS_LIST" ); } }
		[NotNull]
		public static  string FEES_NOTE { get { return RC.GetStr( "FEES_NOTE" ); } }
		[NotNull]
		public static  string FEES_TAX_AS { get { return RC.GetStr( "FEES_TAX_AS" ); } }
		[NotNull]
		public static  string FENCING { get { return RC.GetStr( "FENCING" ); } }
		[NotNull]
		public static  string FEWER_THAN_THREE_BASE_SERVICE { get { return RC.GetStr( "FEWER_THAN_THREE_BASE_SERVICE" ); } }
		/// <summary>
		/// FIELD_ASSIGNMENTS and the singular FIELD_ASSIGNMENT below look up different keys. Each
		/// returns its own stored text.
		/// </summary>
		[NotNull]
		public static  string FIELD_ASSIGNMENTS { get { return RC.GetStr( "FIELD_ASSIGNMENTS" ); } }
		// Named by 136 (Ixrerio.UI.EW: the required pane's estimate type), which no version of RS held; looked up like its neighbours.
		public static  string FIELD_ASSIGNMENT { get { return RC.GetStr( "FIELD_ASSIGNMENT" ); } }
		/// <summary>
		/// The value passed in fills {0}, so one stored message serves for any field the caller
		/// names.
		/// </summary>
		[NotNull]
		public static  string FIELD_CANT_BE_EMPTY( [NotNull] object arg0 ) { return RC.GetStr( "FIELD_CANT_BE_EMPTY", new object[] { arg0 } ); }
		/// <summary>
		/// The two values fill {0} and {1} in that order; calling
		/// FIELD_CANT_BE_GREATER_EQUAL_THAN_FIELD(x, y) passes { x, y }. The method compares
		/// nothing: it only formats the message, and the check that triggers it lies with the
		/// caller.
		/// </summary>
		[NotNull]
		public static  string FIELD_CANT_BE_GREATER_EQUAL_THAN_FIELD( [NotNull] object arg0, [NotNull] object arg1 ) { return RC.GetStr( "FIELD_CANT_BE_GREATER_EQUAL_THAN_FIELD", new object[] { arg0, arg1 } ); }
		/// <summary>
		/// This mirrors the method above with its own key and the same order of arguments: arg0
		/// fills {0} and arg1 fills {1}.
		/// </summary>
		[NotNull]
		public static  string FIELD_CANT_BE_SMALLER_EQUAL_THAN_FIELD( [NotNull] object arg0, [NotNull] object arg1 ) { return RC.GetStr( "FIELD_CANT_BE_SMALLER_EQUAL_THAN_FIELD", new object[] { arg0, arg1 } ); }
		[NotNull]
		public static  string FIFTH_YEAR { get { return RC.GetStr( "FIFTH_YEAR" ); } }
		[NotNull]
		public static  string FILE_COPY_FAILED { get { return RC.GetStr( "FILE_COPY_FAILED" ); } }
		/// <summary>
		/// Each FILE_FILTER_ entry is a separate key. Whatever layout the stored text has is
		/// returned as it is, with no joining or parsing here.
		/// </summary>
		[NotNull]
		public static  string FILE_FILTER_ALL { get { return RC.GetStr( "FILE_FILTER_ALL" ); } }
		[NotNull]
		public static  string FILE_FILTER_EXCEL { get { return RC.GetStr( "FILE_FILTER_EXCEL" ); } }
		[NotNull]
		public static  string FILE_FILTER_IMAGES { get { return RC.GetStr( "FILE_FILTER_IMAGES" ); } }
		[NotNull]
		public static  string FILE_FILTER_PDF { get { return RC.GetStr( "FILE_FILTER_PDF" ); } }
		[NotNull]
		public static  string FILE_FILTER_WORD { get { return RC.GetStr( "FILE_FILTER_WORD" ); } }
		/// <summary>
		/// The value passed in fills {0} of the stored text. The method does not open or test any
		/// file.
		/// </summary>
		[NotNull]
		public static  string FILE_IN_USE( [NotNull] object arg0 ) { return RC.GetStr( "FILE_IN_USE", new object[] { arg0 } ); }
		[NotNull]
		public static  string FILE_MENU { get { return RC.GetStr( "FILE_MENU" ); } }
		[NotNull]
		public static  string FILE_NAME { get { return RC.GetStr( "FILE_NAME" ); } }
		/// <summary>
		/// One value fills {0}. The member only returns the question text; acting on the answer is
		/// left to the caller.
		/// </summary>
		[NotNull]
		public static  string FILE_NAME_ALREADY_EXIST_OVERWRITE( [NotNull] object arg0 ) { return RC.GetStr( "FILE_NAME_ALREADY_EXIST_OVERWRITE", new object[] { arg0 } ); }
		[NotNull]
		public static  string FILE_TOO_LARGE { get { return RC.GetStr( "FILE_TOO_LARGE" ); } }
		[NotNull]
		public static  string FILES_CANNOT_BE_DECRYPTED { get { return RC.GetStr( "FILES_CANNOT_BE_DECRYPTED" ); } }
		[NotNull]
		public static  string FILES_DO_NOT_EXIST { get { return RC.GetStr( "FILES_DO_NOT_EXIST" ); } }
		[NotNull]
		public static  string FILL_COLOR { get { return RC.GetStr( "FILL_COLOR" ); } }
		[NotNull]
		public static  string FILL_COLOR_DESCRIPTION { get { return RC.GetStr( "FILL_COLOR_DESCRIPTION" ); } }
		/// <summary>
		/// The FILTER_ members are a separate set of keys from the EWD2_VIEWFILTER_ ones. Changing
		/// a text in one set does not reach the other.
		/// </summary>
		[NotNull]
		public static  string FILTER { get { return RC.GetStr( "FILTER" ); } }
		[NotNull]
		public static  string FILTER_ALL { get { return RC.GetStr( "FILTER_ALL" ); } }
		[NotNull]
		public static  string FILTER_DESC { get { return RC.GetStr( "FILTER_DESC" ); } }
		[NotNull]
		public static  string FILTER_EQUIPMENT { get { return RC.GetStr( "FILTER_EQUIPMENT" ); } }
		[NotNull]
		public static  string FILTER_LABOR { get { return RC.GetStr( "FILTER_LABOR" ); } }
		[NotNull]
		public static  string FILTER_MATERIALS { get { return RC.GetStr( "FILTER_MATERIALS" ); } }
		[NotNull]
		public static  string FILTER_NAME { get { return RC.GetStr( "FILTER_NAME" ); } }
		[NotNull]
		public static  string FILTER_NOT_APPLIED_TEXT { get { return RC.GetStr( "FILTER_NOT_APPLIED_TEXT" ); } }
		/// <summary>
		/// FILTER_OFF and FILTER_ON are two separate keys, not one text with a value passed in, so
		/// each state's wording is translated on its own.
		/// </summary>
		[NotNull]
		public static  string FILTER_OFF { get { return RC.GetStr( "FILTER_OFF" ); } }
		[NotNull]
		public static  string FILTER_ON { get { return RC.GetStr( "FILTER_ON" ); } }
		[NotNull]
		public static  string FILTER_OPTIONS { get { return RC.GetStr( "FILTER_OPTIONS" ); } }
		/// <summary>
		/// Like every member in this part, FILTER_OTHER returns the text for its own key on each
		/// read and keeps nothing between reads.
		/// </summary>
		[NotNull]
		public static  string FILTER_OTHER { get { return RC.GetStr( "FILTER_OTHER" ); } }
	}
}
