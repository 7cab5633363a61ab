/*
 * Exposes named text entries as static members of RS, each of which passes a fixed key string to
 * RC.GetStr and returns that call's result unchanged. Entries with no values to insert are
 * get-only properties; entries that take values are methods that forward their object arguments to
 * RC.GetStr after the key, in the order they are declared. No field stores any result, so every
 * read or call performs a fresh lookup. The members share no state, so they can be used in any
 * order. The key literal in each member repeats the member's own name, so renaming a member does
 * not change its key, and editing the literal changes what is looked up.
 */
using Core.Sys;
namespace Ixrerio.Data.Res
{
    public static partial class RS
    {
        /// <summary>
        /// The NotNull mark on the returned string states a contract; this getter returns whatever
        /// RC.GetStr gives without testing it, so the contract holds only as far as that call's
        /// result does.
        /// </summary>
        [NotNull]
        public static string ELEVATED_TRUST_NOT_AVAILABLE { get { return RC.GetStr("ELEVATED_TRUST_NOT_AVAILABLE"); } }
        /// <summary>
        /// Callers read this as RS.ELEVEN with no parentheses. With no setter, an assignment to it
        /// is a compile error, and two reads in a row make two separate lookups of the same key.
        /// </summary>
        [NotNull]
        public static string ELEVEN { get { return RC.GetStr("ELEVEN"); } }
        [NotNull]
        public static string EM_ALREADY_CLOSED { get { return RC.GetStr("EM_ALREADY_CLOSED"); } }
        [NotNull]
        public static string EM_ALREADY_COMPLETED { get { return RC.GetStr("EM_ALREADY_COMPLETED"); } }
        [NotNull]
        public static string EM_ALREADY_INPROGRESS { get { return RC.GetStr("EM_ALREADY_INPROGRESS"); } }
        [NotNull]
        public static string EM_ALREADY_LOCKED { get { return RC.GetStr("EM_ALREADY_LOCKED"); } }
        [NotNull]
        public static string EM_ALREADY_REASSIGNED { get { return RC.GetStr("EM_ALREADY_REASSIGNED"); } }
        [NotNull]
        public static string EM_ALREADY_UPLOADED { get { return RC.GetStr("EM_ALREADY_UPLOADED"); } }
        [NotNull]
        public static string EM_CANT_COMPLETE_VERSION { get { return RC.GetStr("EM_CANT_COMPLETE_VERSION"); } }
        /// <summary>
        /// In this first method that takes a value, the argument is typed object, so any value
        /// fits. For example, EM_CANT_DELETE_PROJ(42) boxes the int and calls
        /// RC.GetStr("EM_CANT_DELETE_PROJ", 42). No formatting or null test happens here; the
        /// NotNull marks on the parameters are annotations only.
        /// </summary>
        [NotNull]
        public static string EM_CANT_DELETE_PROJ([NotNull] object arg0) { return RC.GetStr("EM_CANT_DELETE_PROJ", arg0); }
        /// <summary>
        /// Arguments are matched by position alone. EM_CANT_DELETE_VAL(a, b) sends a then b, so
        /// swapping them at a call site swaps them in the call to RC.GetStr, and the compiler
        /// cannot catch it because both are object.
        /// </summary>
        [NotNull]
        public static string EM_CANT_DELETE_VAL([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("EM_CANT_DELETE_VAL", arg0, arg1); }
        [NotNull]
        public static string EM_CANT_DELETE_XINFO([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("EM_CANT_DELETE_XINFO", arg0, arg1); }
        [NotNull]
        public static string EM_CANT_LOAD_PROJ_REASON([NotNull] object arg0) { return RC.GetStr("EM_CANT_LOAD_PROJ_REASON", arg0); }
        /// <summary>
        /// This key takes two values, while the VIEW_ONLY key below takes one. They are separate
        /// keys, so a caller that switches between them must also change how many values it passes.
        /// </summary>
        [NotNull]
        public static string EM_CANT_OPEN_PROJ_REASON([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("EM_CANT_OPEN_PROJ_REASON", arg0, arg1); }
        [NotNull]
        public static string EM_CANT_OPEN_PROJ_REASON_VIEW_ONLY([NotNull] object arg0) { return RC.GetStr("EM_CANT_OPEN_PROJ_REASON_VIEW_ONLY", arg0); }
        [NotNull]
        public static string EM_CURRENTLY_OPENED { get { return RC.GetStr("EM_CURRENTLY_OPENED"); } }
        [NotNull]
        public static string EM_EST_CHAR { get { return RC.GetStr("EM_EST_CHAR"); } }
        [NotNull]
        public static string EM_INT_CHAR { get { return RC.GetStr("EM_INT_CHAR"); } }
        /// <summary>
        /// The NO_COMPLETE and NO_IN_PROGRESS keys here differ by a single word each. Each member
        /// binds only its own literal, so callers must pick the exact member name for the key they
        /// want.
        /// </summary>
        [NotNull]
        public static string EM_NO_COMPLETE_FOR_CONTENTS_COLLAB { get { return RC.GetStr("EM_NO_COMPLETE_FOR_CONTENTS_COLLAB"); } }
        [NotNull]
        public static string EM_NO_COMPLETE_FOR_XACTINFO { get { return RC.GetStr("EM_NO_COMPLETE_FOR_XACTINFO"); } }
        [NotNull]
        public static string EM_NO_IN_PROGRESS_FOR_CONTENTS_COLLAB { get { return RC.GetStr("EM_NO_IN_PROGRESS_FOR_CONTENTS_COLLAB"); } }
        [NotNull]
        public static string EM_PROJ_IN_USE { get { return RC.GetStr("EM_PROJ_IN_USE"); } }
        [NotNull]
        public static string EM_VAL_CHAR { get { return RC.GetStr("EM_VAL_CHAR"); } }
        /// <summary>
        /// This get-only property forwards only its key. Any value a caller wants in the text
        /// cannot be passed through this member.
        /// </summary>
        [NotNull]
        public static string EMAIL_FAILED_CHECK_HOST { get { return RC.GetStr("EMAIL_FAILED_CHECK_HOST"); } }
        [NotNull]
        public static string EMAIL_INCLUDE_FINAL_DRAFT_SEP_COVERAGE_TYPE { get { return RC.GetStr("EMAIL_INCLUDE_FINAL_DRAFT_SEP_COVERAGE_TYPE"); } }
        [NotNull]
        public static string EMAIL_INCLUDE_INSURED_REPORT { get { return RC.GetStr("EMAIL_INCLUDE_INSURED_REPORT"); } }
        [NotNull]
        public static string EMAIL_INCLUDE_SUPPLEMENT_DETAILS { get { return RC.GetStr("EMAIL_INCLUDE_SUPPLEMENT_DETAILS"); } }
        [NotNull]
        public static string EMAIL_NOT_FORMATTED_CORRECTLY { get { return RC.GetStr("EMAIL_NOT_FORMATTED_CORRECTLY"); } }
        [NotNull]
        public static string EMAIL_PDF { get { return RC.GetStr("EMAIL_PDF"); } }
        [NotNull]
        public static string EMERALD { get { return RC.GetStr("EMERALD"); } }
        [NotNull]
        public static string ENCRYPT_MENU { get { return RC.GetStr("ENCRYPT_MENU"); } }
        [NotNull]
        public static string END_DATE { get { return RC.GetStr("END_DATE"); } }
        [NotNull]
        public static string END_DATE_BEFORE_START_DATE { get { return RC.GetStr("END_DATE_BEFORE_START_DATE"); } }
        [NotNull]
        public static string ENTER_CITY_CODE { get { return RC.GetStr("ENTER_CITY_CODE"); } }
        [NotNull]
        public static string ENTER_COUNTRY_CODE { get { return RC.GetStr("ENTER_COUNTRY_CODE"); } }
        /// <summary>
        /// This entry's name and key both begin PLEASE_, unlike the ENTER_ entries around it. A
        /// member's place in the file has no effect on the lookup, which uses only the literal key.
        /// </summary>
        [NotNull]
        public static string PLEASE_ENTER_DATE { get { return RC.GetStr("PLEASE_ENTER_DATE"); } }
        [NotNull]
        public static string ENTER_REQUESTED_ESTIMATE_CLAIM { get { return RC.GetStr("ENTER_REQUESTED_ESTIMATE_CLAIM"); } }
        [NotNull]
        public static string ENTER_REQUESTED_QR_ESTIMATE_CLAIM { get { return RC.GetStr("ENTER_REQUESTED_QR_ESTIMATE_CLAIM"); } }
        [NotNull]
        public static string ENTER_REQUESTED_VALUATION_CLAIM { get { return RC.GetStr("ENTER_REQUESTED_VALUATION_CLAIM"); } }
        [NotNull]
        public static string ENTER_REQUESTED_VALUATION_POLICY { get { return RC.GetStr("ENTER_REQUESTED_VALUATION_POLICY"); } }
        [NotNull]
        public static string ENTER_STATE_CODE { get { return RC.GetStr("ENTER_STATE_CODE"); } }
        [NotNull]
        public static string ENTER_VALID_NAME { get { return RC.GetStr("ENTER_VALID_NAME"); } }
        [NotNull]
        public static string EQUIPMENT { get { return RC.GetStr("EQUIPMENT"); } }
        [NotNull]
        public static string ERROR_CHECKING_PRICE_LIST_ITEM { get { return RC.GetStr("ERROR_CHECKING_PRICE_LIST_ITEM"); } }
        [NotNull]
        public static string ERROR_CREATING_INSTANCE { get { return RC.GetStr("ERROR_CREATING_INSTANCE"); } }
        [NotNull]
        public static string ERROR_VALIDATION_ADDRESS { get { return RC.GetStr("ERROR_VALIDATION_ADDRESS"); } }
        [NotNull]
        public static string ERS_QUOTE { get { return RC.GetStr("ERS_QUOTE"); } }
        [NotNull]
        public static string EST_IMPORT_FAILED { get { return RC.GetStr("EST_IMPORT_FAILED"); } }
        [NotNull]
        public static string EST_OPEN_WARNING { get { return RC.GetStr("EST_OPEN_WARNING"); } }
        [NotNull]
        public static string EST_REPORT_ALL_ITEMS_FILTERED { get { return RC.GetStr("EST_REPORT_ALL_ITEMS_FILTERED"); } }
        [NotNull]
        public static string ESTBACKUP_FILE { get { return RC.GetStr("ESTBACKUP_FILE"); } }
        [NotNull]
        public static string ESTIMATE { get { return RC.GetStr("ESTIMATE"); } }
        [NotNull]
        public static string ESTIMATE_ITEM { get { return RC.GetStr("ESTIMATE_ITEM"); } }
        [NotNull]
        public static string ESTIMATE_NAME { get { return RC.GetStr("ESTIMATE_NAME"); } }
        [NotNull]
        public static string ESTIMATE_NO_SCENARIOS { get { return RC.GetStr("ESTIMATE_NO_SCENARIOS"); } }
        [NotNull]
        public static string ESTIMATE_NOT_COMPATIBLE { get { return RC.GetStr("ESTIMATE_NOT_COMPATIBLE"); } }
        [NotNull]
        public static string ESTIMATE_SAVED_SUCCESSFULLY { get { return RC.GetStr("ESTIMATE_SAVED_SUCCESSFULLY"); } }
        /// <summary>
        /// Example: ESTIMATE_SAVING_AS("copy") calls RC.GetStr("ESTIMATE_SAVING_AS", "copy"). The
        /// value is forwarded as the only argument after the key.
        /// </summary>
        [NotNull]
        public static string ESTIMATE_SAVING_AS([NotNull] object arg0) { return RC.GetStr("ESTIMATE_SAVING_AS", arg0); }
        /// <summary>
        /// A count passed here, for example ESTIMATES_REMAINING(3), reaches RC.GetStr as a boxed
        /// int 3. This method does not turn it into text; that is left to the callee.
        /// </summary>
        [NotNull]
        public static string ESTIMATES_REMAINING([NotNull] object arg0) { return RC.GetStr("ESTIMATES_REMAINING", arg0); }
        [NotNull]
        public static string ESTIMATIC_SETUP { get { return RC.GetStr("ESTIMATIC_SETUP"); } }
        [NotNull]
        public static string ESTIMATOR_EMAIL { get { return RC.GetStr("ESTIMATOR_EMAIL"); } }
        [NotNull]
        public static string ESTIMATOR_PHONE_NUMBER { get { return RC.GetStr("ESTIMATOR_PHONE_NUMBER"); } }
        [NotNull]
        public static string ESTINFO_CLAIM_NUMBER { get { return RC.GetStr("ESTINFO_CLAIM_NUMBER"); } }
        [NotNull]
        public static string ESTINFO_CLIENT { get { return RC.GetStr("ESTINFO_CLIENT"); } }
        [NotNull]
        public static string ESTINFO_INSURED { get { return RC.GetStr("ESTINFO_INSURED"); } }
        [NotNull]
        public static string ESTINFO_PROJ_EMPTY_ERR { get { return RC.GetStr("ESTINFO_PROJ_EMPTY_ERR"); } }
        [NotNull]
        public static string ESTINFO_PROJECT_NAME { get { return RC.GetStr("ESTINFO_PROJECT_NAME"); } }
        /// <summary>
        /// The single value is forwarded as-is after the key. An empty string is still a valid
        /// object and is passed through like any other.
        /// </summary>
        [NotNull]
        public static string ESTINFO_USER_NOT_FOUND([NotNull] object arg0) { return RC.GetStr("ESTINFO_USER_NOT_FOUND", arg0); }
        [NotNull]
        public static string ESTWRITER_CANT_DUMP_PROJ { get { return RC.GetStr("ESTWRITER_CANT_DUMP_PROJ"); } }
        /// <summary>
        /// ESTWRITER_CANT_RESTORE_BACKUP and ESTWRITER_DUMP_PROJ below each take one value, while
        /// ESTWRITER_CANT_DUMP_PROJ above takes none. Callers must match each member's own
        /// signature.
        /// </summary>
        [NotNull]
        public static string ESTWRITER_CANT_RESTORE_BACKUP([NotNull] object arg0) { return RC.GetStr("ESTWRITER_CANT_RESTORE_BACKUP", arg0); }
        [NotNull]
        public static string ESTWRITER_DUMP_PROJ([NotNull] object arg0) { return RC.GetStr("ESTWRITER_DUMP_PROJ", arg0); }
        /// <summary>
        /// This method takes three values. ESTWRITER_ERR_SAVE_PROJ(x, y, z) calls
        /// RC.GetStr("ESTWRITER_ERR_SAVE_PROJ", x, y, z), keeping that order.
        /// </summary>
        [NotNull]
        public static string ESTWRITER_ERR_SAVE_PROJ([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2) { return RC.GetStr("ESTWRITER_ERR_SAVE_PROJ", arg0, arg1, arg2); }
        [NotNull]
        public static string EVENT { get { return RC.GetStr("EVENT"); } }
        [NotNull]
        public static string EW_ARE_YOU_SURE_QMARK { get { return RC.GetStr("EW_ARE_YOU_SURE_QMARK"); } }
        /// <summary>
        /// Example: EW_CLIENT_INFO(name) calls RC.GetStr("EW_CLIENT_INFO", name). The value is
        /// never checked or changed on the way.
        /// </summary>
        [NotNull]
        public static string EW_CLIENT_INFO([NotNull] object arg0) { return RC.GetStr("EW_CLIENT_INFO", arg0); }
        [NotNull]
        public static string EW_COPY_FROM_PROJECT_WARNING { get { return RC.GetStr("EW_COPY_FROM_PROJECT_WARNING"); } }
        [NotNull]
        public static string EW_EMPTY_CLIENT { get { return RC.GetStr("EW_EMPTY_CLIENT"); } }
        [NotNull]
        public static string EW_ITEM_EDIT_OPTIONS { get { return RC.GetStr("EW_ITEM_EDIT_OPTIONS"); } }
        [NotNull]
        public static string EW_LINE_EDIT_OPTIONS { get { return RC.GetStr("EW_LINE_EDIT_OPTIONS"); } }
        /// <summary>
        /// No member here takes more values than this one, which takes five.
        /// EW_RESTORE_OLD_BACKUP(a, b, c, d, e) forwards all five to RC.GetStr in declared order,
        /// so adding, removing or reordering a parameter changes what each position carries for
        /// every caller.
        /// </summary>
        [NotNull]
        public static string EW_RESTORE_OLD_BACKUP([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3, [NotNull] object arg4) { return RC.GetStr("EW_RESTORE_OLD_BACKUP", arg0, arg1, arg2, arg3, arg4); }
        [NotNull]
        public static string EW2_ADMIN_REMOD { get { return RC.GetStr("EW2_ADMIN_REMOD"); } }
        [NotNull]
        public static string EW2_ADVANCE_PAYMENTS { get { return RC.GetStr("EW2_ADVANCE_PAYMENTS"); } }
        /// <summary>
        /// The EW2_*_TITLE methods in this file each take one value, except EW2_ESTIMATE_TITLE,
        /// which takes two. A caller cannot move from one title member to another without checking
        /// the signature.
        /// </summary>
        [NotNull]
        public static string EW2_AGRICULTURAL_TITLE([NotNull] object arg0) { return RC.GetStr("EW2_AGRICULTURAL_TITLE", arg0); }
        [NotNull]
        public static string EW2_CANT_EXPORT { get { return RC.GetStr("EW2_CANT_EXPORT"); } }
        [NotNull]
        public static string EW2_CANT_PACKAGE_EST { get { return RC.GetStr("EW2_CANT_PACKAGE_EST"); } }
        [NotNull]
        public static string EW2_CLAIM { get { return RC.GetStr("EW2_CLAIM"); } }
        [NotNull]
        public static string EW2_COMMERCIAL_TITLE([NotNull] object arg0) { return RC.GetStr("EW2_COMMERCIAL_TITLE", arg0); }
        [NotNull]
        public static string EW2_CONDOAB_TITLE([NotNull] object arg0) { return RC.GetStr("EW2_CONDOAB_TITLE", arg0); }
        [NotNull]
        public static string EW2_CONDOBWI_TITLE([NotNull] object arg0) { return RC.GetStr("EW2_CONDOBWI_TITLE", arg0); }
        [NotNull]
        public static string EW2_CONTENTS_COMPLETED_DATE_PROMPT { get { return RC.GetStr("EW2_CONTENTS_COMPLETED_DATE_PROMPT"); } }
        [NotNull]
        public static string EW2_COST_COMPARISON_EXPORT_EXCEL { get { return RC.GetStr("EW2_COST_COMPARISON_EXPORT_EXCEL"); } }
        [NotNull]
        public static string EW2_DATE_CONTACTED_REQUIRED { get { return RC.GetStr("EW2_DATE_CONTACTED_REQUIRED"); } }
        [NotNull]
        public static string EW2_DATE_INSPECTED_REQUIRED { get { return RC.GetStr("EW2_DATE_INSPECTED_REQUIRED"); } }
        [NotNull]
        public static string EW2_DATE_RECEIVED_REQUIRED { get { return RC.GetStr("EW2_DATE_RECEIVED_REQUIRED"); } }
        [NotNull]
        public static string EW2_DIFFERENT_STAX { get { return RC.GetStr("EW2_DIFFERENT_STAX"); } }
        [NotNull]
        public static string EW2_EMAIL_VENDOR_LINKS { get { return RC.GetStr("EW2_EMAIL_VENDOR_LINKS"); } }
        [NotNull]
        public static string EW2_EST_REQUEST_CHECKPOINT([NotNull] object arg0) { return RC.GetStr("EW2_EST_REQUEST_CHECKPOINT", arg0); }
        [NotNull]
        public static string EW2_EST_WO_PL { get { return RC.GetStr("EW2_EST_WO_PL"); } }
        /// <summary>
        /// Example: EW2_ESTIMATE_TITLE(p, q) calls RC.GetStr("EW2_ESTIMATE_TITLE", p, q). Both
        /// values are required by the signature, so a caller cannot leave one out.
        /// </summary>
        [NotNull]
        public static string EW2_ESTIMATE_TITLE([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("EW2_ESTIMATE_TITLE", arg0, arg1); }
        [NotNull]
        public static string EW2_EXPORT_ROUGH_DRAFT_XML { get { return RC.GetStr("EW2_EXPORT_ROUGH_DRAFT_XML"); } }
        [NotNull]
        public static string EW2_GOTO_ITEM { get { return RC.GetStr("EW2_GOTO_ITEM"); } }
        [NotNull]
        public static string EW2_GOTO_ITEM_IS_FILTERED { get { return RC.GetStr("EW2_GOTO_ITEM_IS_FILTERED"); } }
        /// <summary>
        /// The total is passed as object. For example, EW2_GRAND_TOTAL(1250.5m) boxes the decimal
        /// and forwards it, and any rounding or currency formatting happens outside this method.
        /// </summary>
        [NotNull]
        public static string EW2_GRAND_TOTAL([NotNull] object arg0) { return RC.GetStr("EW2_GRAND_TOTAL", arg0); }
        [NotNull]
        public static string EW2_HIDE_PREDICTIVE_TEXT { get { return RC.GetStr("EW2_HIDE_PREDICTIVE_TEXT"); } }
        [NotNull]
        public static string EW2_IMAGES { get { return RC.GetStr("EW2_IMAGES"); } }
        [NotNull]
        public static string EW2_INSPECTION_WASTE { get { return RC.GetStr("EW2_INSPECTION_WASTE"); } }
        [NotNull]
        public static string EW2_MAKE_SCENARIO_PERMANENT { get { return RC.GetStr("EW2_MAKE_SCENARIO_PERMANENT"); } }
        [NotNull]
        public static string EW2_MANUFACTURED_TITLE([NotNull] object arg0) { return RC.GetStr("EW2_MANUFACTURED_TITLE", arg0); }
        [NotNull]
        public static string EW2_MULT_ROOMS { get { return RC.GetStr("EW2_MULT_ROOMS"); } }
        /// <summary>
        /// EW2_NO_JURIS and EW2_PL_NO_JUR below are separate keys that each take one value.
        /// Choosing the wrong member looks up a different key even though the argument is the same.
        /// </summary>
        [NotNull]
        public static string EW2_NO_JURIS([NotNull] object arg0) { return RC.GetStr("EW2_NO_JURIS", arg0); }
        [NotNull]
        public static string EW2_NO_MFN { get { return RC.GetStr("EW2_NO_MFN"); } }
        [NotNull]
        public static string EW2_NO_XNET_ADDR { get { return RC.GetStr("EW2_NO_XNET_ADDR"); } }
        [NotNull]
        public static string EW2_NOPL_CHOOSE([NotNull] object arg0) { return RC.GetStr("EW2_NOPL_CHOOSE", arg0); }
        [NotNull]
        public static string EW2_NOPL_COMPLETE([NotNull] object arg0) { return RC.GetStr("EW2_NOPL_COMPLETE", arg0); }
        [NotNull]
        public static string EW2_PAYMENT_TRACKER { get { return RC.GetStr("EW2_PAYMENT_TRACKER"); } }
        [NotNull]
        public static string EW2_PL_CHOOSE([NotNull] object arg0) { return RC.GetStr("EW2_PL_CHOOSE", arg0); }
        /// <summary>
        /// This key takes two values in a fixed order. EW2_PL_MISSING(a, b) sends a first, then b.
        /// </summary>
        [NotNull]
        public static string EW2_PL_MISSING([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("EW2_PL_MISSING", arg0, arg1); }
        [NotNull]
        public static string EW2_PL_MOD_REPRICE([NotNull] object arg0) { return RC.GetStr("EW2_PL_MOD_REPRICE", arg0); }
        [NotNull]
        public static string EW2_PL_NO_JUR([NotNull] object arg0) { return RC.GetStr("EW2_PL_NO_JUR", arg0); }
        [NotNull]
        public static string EW2_PL_REPRICE([NotNull] object arg0) { return RC.GetStr("EW2_PL_REPRICE", arg0); }
        [NotNull]
        public static string EW2_PL_REQUESTED { get { return RC.GetStr("EW2_PL_REQUESTED"); } }
        [NotNull]
        public static string EW2_PL_REQUESTED_NOOPT { get { return RC.GetStr("EW2_PL_REQUESTED_NOOPT"); } }
        [NotNull]
        public static string EW2_POLICY_TYPE_REQUIRED { get { return RC.GetStr("EW2_POLICY_TYPE_REQUIRED"); } }
        [NotNull]
        public static string EW2_PT_OUT_DATED { get { return RC.GetStr("EW2_PT_OUT_DATED"); } }
        [NotNull]
        public static string EW2_REQ_ROOF_MEASUREMENTS { get { return RC.GetStr("EW2_REQ_ROOF_MEASUREMENTS"); } }
        [NotNull]
        public static string EW2_REQ_PROPERTY_MEASUREMENTS { get { return RC.GetStr("EW2_REQ_PROPERTY_MEASUREMENTS"); } }
        [NotNull]
        public static string EW2_RESIDENTIAL_TITLE([NotNull] object arg0) { return RC.GetStr("EW2_RESIDENTIAL_TITLE", arg0); }
        [NotNull]
        public static string EW2_ROOF_EVALUATION { get { return RC.GetStr("EW2_ROOF_EVALUATION"); } }
        [NotNull]
        public static string EW2_ROOM { get { return RC.GetStr("EW2_ROOM"); } }
        [NotNull]
        public static string EW2_SAMPLE_ESTIMATE_REPORT { get { return RC.GetStr("EW2_SAMPLE_ESTIMATE_REPORT"); } }
        [NotNull]
        public static string EW2_SEND_TO_XNET { get { return RC.GetStr("EW2_SEND_TO_XNET"); } }
        /// <summary>
        /// The one value is forwarded after the key, as in the other single-argument members, with
        /// no changes made here.
        /// </summary>
        [NotNull]
        public static string EW2_SF_CONNECT_TO_VALIDATE_ZIP_CODE([NotNull] object arg0) { return RC.GetStr("EW2_SF_CONNECT_TO_VALIDATE_ZIP_CODE", arg0); }
        [NotNull]
        public static string EW2_SHOW_EXCLUDED_ITEMS { get { return RC.GetStr("EW2_SHOW_EXCLUDED_ITEMS"); } }
        [NotNull]
        public static string EW2_SHOW_LINEITEM_ATTACHMENTS { get { return RC.GetStr("EW2_SHOW_LINEITEM_ATTACHMENTS"); } }
        [NotNull]
        public static string EW2_SHOW_STATUS_INDICATOR { get { return RC.GetStr("EW2_SHOW_STATUS_INDICATOR"); } }
        [NotNull]
        public static string EW2_STAX_ALTERED { get { return RC.GetStr("EW2_STAX_ALTERED"); } }
        /// <summary>
        /// EW2_SUB_TOTAL and EW2_SUM_TOTAL below both take one value, but they use different keys,
        /// so their results come from separate lookups.
        /// </summary>
        [NotNull]
        public static string EW2_SUB_TOTAL([NotNull] object arg0) { return RC.GetStr("EW2_SUB_TOTAL", arg0); }
        [NotNull]
        public static string EW2_SUM_TOTAL([NotNull] object arg0) { return RC.GetStr("EW2_SUM_TOTAL", arg0); }
        /// <summary>
        /// Unlike EW2_SUB_TOTAL and EW2_SUM_TOTAL above, this is a property that takes no value, so
        /// callers read it without parentheses and cannot pass an amount to it.
        /// </summary>
        [NotNull]
        public static string EW2_SUMMARY_TOTALS { get { return RC.GetStr("EW2_SUMMARY_TOTALS"); } }
    }
}
