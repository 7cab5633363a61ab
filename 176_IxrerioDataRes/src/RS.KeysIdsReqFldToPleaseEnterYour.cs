/*
 * Supplies user-facing strings by key. Each member of RS passes a fixed key literal, plus any
 * values the caller gives, straight to RC.GetStr and returns that result unchanged. Members
 * without caller values are read-only properties. Members that take one or two objects are methods
 * that forward them in the same order. Nothing is stored or cached here, so there is no shared
 * state and no call order to respect; every read or call goes to RC.GetStr again.
 */
namespace Ixrerio.Data.Res {
    #region Using Directives

    using Core.Sys;

    #endregion

    public static partial class RS {
        /// <summary>
        /// All methods here except XSS_0_ATTACHMENTS_PENDING_UNABLE_TO_CONTACT_SERVER follow this
        /// shape: the key literal repeats the member name, and arg0 is passed on untouched. For
        /// example, IDS_REQ_FLD_ORIGIN_GENERAL_AND_TEMP_CONDITION_OF_FLOODING("x") calls
        /// RC.GetStr("IDS_REQ_FLD_ORIGIN_GENERAL_AND_TEMP_CONDITION_OF_FLOODING", "x"). Renaming a
        /// member does not change its key, so the name and the literal must be edited together.
        /// </summary>
        [NotNull]
        public static string IDS_REQ_FLD_ORIGIN_GENERAL_AND_TEMP_CONDITION_OF_FLOODING([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_ORIGIN_GENERAL_AND_TEMP_CONDITION_OF_FLOODING", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_ORIGIN_WATER_HEIGHT_OR_WAVE_ACTION([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_ORIGIN_WATER_HEIGHT_OR_WAVE_ACTION", arg0);
        }

        /// <summary>
        /// arg0 is typed object, so a caller may pass a string, a number or an enum value. This
        /// method does no conversion and no null check before RC.GetStr receives it; the NotNull
        /// mark is the only statement of that precondition.
        /// </summary>
        [NotNull]
        public static string IDS_REQ_FLD_RISK_CONTENTS_ARE([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_CONTENTS_ARE", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_RISK_CONTENTS_LOCATED_IN([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_CONTENTS_LOCATED_IN", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_RISK_DISTANCE_FROM_RISK([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_DISTANCE_FROM_RISK", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_RISK_EXTERIOR_WALL_STRUCTURE([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_EXTERIOR_WALL_STRUCTURE", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_RISK_EXTERIOR_WALL_SURFACE_TREATMENT([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_EXTERIOR_WALL_SURFACE_TREATMENT", arg0);
        }

        /// <summary>
        /// A date reaches RC.GetStr as a boxed object, in whatever form the caller built it. This
        /// method formats nothing, so the date text that results depends only on the value passed
        /// and on what RC.GetStr does with it.
        /// </summary>
        [NotNull]
        public static string IDS_REQ_FLD_RISK_FIRM_DATE([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_FIRM_DATE", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_RISK_FLOOD_ZONE([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_FLOOD_ZONE", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_RISK_FOUNDATION_AREA_ENCLOSURE([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_FOUNDATION_AREA_ENCLOSURE", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_RISK_IS_RISK_UNDER_CONSTRUCTION([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_IS_RISK_UNDER_CONSTRUCTION", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_RISK_MAKE([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_MAKE", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_RISK_MODEL([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_MODEL", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_RISK_NEAREST_BODY_OF_WATER([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_NEAREST_BODY_OF_WATER", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_RISK_NUMBER_OF_FLOORS([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_NUMBER_OF_FLOORS", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_RISK_OCCUPANCY([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_OCCUPANCY", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_RISK_PILES_PIERS_WALLS([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_PILES_PIERS_WALLS", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_RISK_PRE_FIRM_POST_FIRM([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_PRE_FIRM_POST_FIRM", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_RISK_PRIOR_CONDITION_OF_BUILDING([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_PRIOR_CONDITION_OF_BUILDING", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_RISK_PRIOR_CONDITION_OF_CONTENTS([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_PRIOR_CONDITION_OF_CONTENTS", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_RISK_RESIDENCY([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_RESIDENCY", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_RISK_SERIAL_NUMBER([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_SERIAL_NUMBER", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_RISK_TITLE_VERIFICATION([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_TITLE_VERIFICATION", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_RISK_TYPE_OF_BASEMENT([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_TYPE_OF_BASEMENT", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_RISK_TYPE_OF_BUILDING([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RISK_TYPE_OF_BUILDING", arg0);
        }

        /// <summary>
        /// Properties like this one take no value and call RC.GetStr with only the key. The getter
        /// has no backing field, so each read makes a fresh call. Keep the result in a local
        /// variable when the same text is needed several times in one place.
        /// </summary>
        [NotNull]
        public static string ACV_COVERAGE_ONLY {
            get {
                return RC.GetStr("ACV_COVERAGE_ONLY");
            }
        }

        [NotNull]
        public static string EXCLUDED_DAMAGES_HEADER {
            get {
                return RC.GetStr("EXCLUDED_DAMAGES_HEADER");
            }
        }

        [NotNull]
        public static string PREMISES_HISTORY_HEADER_FEMA {
            get {
                return RC.GetStr("PREMISES_HISTORY_HEADER_FEMA");
            }
        }

        /// <summary>
        /// This is the two-argument form. arg0 and arg1 are forwarded in that order, so
        /// ADVANCE_PAYMENT_REQUEST_TEXT(a, b) calls RC.GetStr("ADVANCE_PAYMENT_REQUEST_TEXT", a,
        /// b). Swapping the arguments at the call site swaps them in the call.
        /// </summary>
        [NotNull]
        public static string ADVANCE_PAYMENT_REQUEST_TEXT([NotNull] object arg0, [NotNull] object arg1) {
            return RC.GetStr("ADVANCE_PAYMENT_REQUEST_TEXT", arg0, arg1);
        }

        /// <summary>
        /// This shares the ADVANCE_PAYMENT_REQUEST prefix with the method above, but it is a
        /// separate key and takes no values. Nothing in this class links the two.
        /// </summary>
        [NotNull]
        public static string ADVANCE_PAYMENT_REQUEST_REPORT {
            get {
                return RC.GetStr("ADVANCE_PAYMENT_REQUEST_REPORT");
            }
        }

        [NotNull]
        public static string MORE_DETAIL {
            get {
                return RC.GetStr("MORE_DETAIL");
            }
        }

        /// <summary>
        /// Only the message text comes from here. No duplicate detection happens in this property.
        /// </summary>
        [NotNull]
        public static string DUPLICATE_NAME_ERROR {
            get {
                return RC.GetStr("DUPLICATE_NAME_ERROR");
            }
        }

        [NotNull]
        public static string APPLY_COINSURANCE {
            get {
                return RC.GetStr("APPLY_COINSURANCE");
            }
        }

        /// <summary>
        /// This sits among argument-free properties but is a method, so every caller must supply
        /// arg0, which is forwarded like the IDS_REQ_FLD_RISK values.
        /// </summary>
        [NotNull]
        public static string IDS_REQ_FLD_PARTIAL_AMOUNT_CLAIMED([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_PARTIAL_AMOUNT_CLAIMED", arg0);
        }

        [NotNull]
        public static string PWI_NOTE {
            get {
                return RC.GetStr("PWI_NOTE");
            }
        }

        /// <summary>
        /// The IDS_INPUT_STATUS keys are properties, unlike the IDS_REQ members around them, so no
        /// caller value goes into RC.GetStr for them.
        /// </summary>
        [NotNull]
        public static string IDS_INPUT_STATUS_INCOMPLETE_ADDRESS {
            get {
                return RC.GetStr("IDS_INPUT_STATUS_INCOMPLETE_ADDRESS");
            }
        }

        [NotNull]
        public static string IDS_REQ_AMOUNT_OF_BUILDING_AND_CONTENTS_COVERAGE([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_AMOUNT_OF_BUILDING_AND_CONTENTS_COVERAGE", arg0);
        }

        /// <summary>
        /// Two values are forwarded here, arg0 before arg1, in the same way as
        /// ADVANCE_PAYMENT_REQUEST_TEXT.
        /// </summary>
        [NotNull]
        public static string IDS_REQ_CONTACT([NotNull] object arg0, [NotNull] object arg1) {
            return RC.GetStr("IDS_REQ_CONTACT", arg0, arg1);
        }

        [NotNull]
        public static string IDS_REQ_ADJUSTER_ADDRESS([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_ADJUSTER_ADDRESS", arg0);
        }

        [NotNull]
        public static string IDS_REQ_ADJUSTER_FCN_NUMBER([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_ADJUSTER_FCN_NUMBER", arg0);
        }

        [NotNull]
        public static string IDS_REQ_ADJUSTER_PHONE_NUMBER([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_ADJUSTER_PHONE_NUMBER", arg0);
        }

        [NotNull]
        public static string IDS_REQ_ADJUSTER_SIGNATURE([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_ADJUSTER_SIGNATURE", arg0);
        }

        [NotNull]
        public static string IDS_REQ_ADJUSTING_COMPANY([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_ADJUSTING_COMPANY", arg0);
        }

        [NotNull]
        public static string ADD_TO_EXISTING_PROJECT {
            get {
                return RC.GetStr("ADD_TO_EXISTING_PROJECT");
            }
        }

        [NotNull]
        public static string ADD_TO_NEW_PROJECT {
            get {
                return RC.GetStr("ADD_TO_NEW_PROJECT");
            }
        }

        [NotNull]
        public static string SELECT_PROJECT_WHERE_IMPORTED {
            get {
                return RC.GetStr("SELECT_PROJECT_WHERE_IMPORTED");
            }
        }

        /// <summary>
        /// The name mentions ten years, but this member holds no number and does no date check. It
        /// only fetches the text for its key.
        /// </summary>
        [NotNull]
        public static string IDS_INPUT_STATUS_DATE_OVER_TEN_YEARS_OLD {
            get {
                return RC.GetStr("IDS_INPUT_STATUS_DATE_OVER_TEN_YEARS_OLD");
            }
        }

        [NotNull]
        public static string IDS_REQ_FINAL_RPT_DATE_OF_REPORT([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FINAL_RPT_DATE_OF_REPORT", arg0);
        }

        [NotNull]
        public static string IDS_REQ_PRELIM_RPT_DATE_OF_REPORT([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_PRELIM_RPT_DATE_OF_REPORT", arg0);
        }

        [NotNull]
        public static string IDS_REQ_ADM_LOSS_PAYEE([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_ADM_LOSS_PAYEE", arg0);
        }

        [NotNull]
        public static string IDS_REQ_ADM_MORTGAGEE([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_ADM_MORTGAGEE", arg0);
        }

        /// <summary>
        /// INVENTORY_EXPORT and INVENTORY_IMPORT are independent keys. Neither property performs
        /// the operation it names.
        /// </summary>
        [NotNull]
        public static string INVENTORY_EXPORT {
            get {
                return RC.GetStr("INVENTORY_EXPORT");
            }
        }

        [NotNull]
        public static string INVENTORY_IMPORT {
            get {
                return RC.GetStr("INVENTORY_IMPORT");
            }
        }

        [NotNull]
        public static string IDS_REQ_LOSS_RECAP_BLDG_OR_PERSONAL_PROP([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_LOSS_RECAP_BLDG_OR_PERSONAL_PROP", arg0);
        }

        [NotNull]
        public static string LOSS_PAYEE {
            get {
                return RC.GetStr("LOSS_PAYEE");
            }
        }

        [NotNull]
        public static string PR_ST_LOCKBROKEN {
            get {
                return RC.GetStr("PR_ST_LOCKBROKEN");
            }
        }

        [NotNull]
        public static string NEW_FEATURES {
            get {
                return RC.GetStr("NEW_FEATURES");
            }
        }

        [NotNull]
        public static string SHOW_NEW_FEATURES_DIALOG {
            get {
                return RC.GetStr("SHOW_NEW_FEATURES_DIALOG");
            }
        }

        /// <summary>
        /// XWADMIN_COMPANY_NAME_EXISTS and XWADMIN_COMPANY_NAME_ALREADY_USED below are two separate
        /// keys with the same one-argument shape. Neither checks whether a name exists; each only
        /// forwards arg0 under its own key.
        /// </summary>
        [NotNull]
        public static string XWADMIN_COMPANY_NAME_EXISTS([NotNull] object arg0) {
            return RC.GetStr("XWADMIN_COMPANY_NAME_EXISTS", arg0);
        }

        [NotNull]
        public static string XWADMIN_COMPANY_NAME_ALREADY_USED([NotNull] object arg0) {
            return RC.GetStr("XWADMIN_COMPANY_NAME_ALREADY_USED", arg0);
        }

        [NotNull]
        public static string MORTGAGEES {
            get {
                return RC.GetStr("MORTGAGEES");
            }
        }

        [NotNull]
        public static string LOSS_PAYEES {
            get {
                return RC.GetStr("LOSS_PAYEES");
            }
        }

        [NotNull]
        public static string MORE_INFORMATION {
            get {
                return RC.GetStr("MORE_INFORMATION");
            }
        }

        /// <summary>
        /// The key passed here differs from the member name: it contains the characters '{0}',
        /// quotes and braces included, where the name has a plain 0. Keep that literal exactly as
        /// written, because renaming the member does not change the key RC.GetStr receives.
        /// </summary>
        [NotNull]
        public static string XSS_0_ATTACHMENTS_PENDING_UNABLE_TO_CONTACT_SERVER([NotNull] object arg0) {
            return RC.GetStr("XSS_'{0}'_ATTACHMENTS_PENDING_UNABLE_TO_CONTACT_SERVER", arg0);
        }

        [NotNull]
        public static string PR_ST_LOCKBROKEN_NOT_FOUND {
            get {
                return RC.GetStr("PR_ST_LOCKBROKEN_NOT_FOUND");
            }
        }

        [NotNull]
        public static string IDS_REQ_FLD_HOME_ADDRESS([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_HOME_ADDRESS", arg0);
        }

        [NotNull]
        public static string XSS_ABOUT_TO_REQUEST_MORE_SPACE {
            get {
                return RC.GetStr("XSS_ABOUT_TO_REQUEST_MORE_SPACE");
            }
        }

        /// <summary>
        /// The key text is RECOMPLETE_PRCING_TASK, spelled exactly like the member. Changing the
        /// spelling in only one of the two places breaks the match between them.
        /// </summary>
        [NotNull]
        public static string RECOMPLETE_PRCING_TASK {
            get {
                return RC.GetStr("RECOMPLETE_PRCING_TASK");
            }
        }

        [NotNull]
        public static string IDS_REQ_FLD_PROPERTY_ADDRESS([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_PROPERTY_ADDRESS", arg0);
        }

        [NotNull]
        public static string IDS_REQ_FLD_TYPE_OF_PROPERTY_INVOLVED([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_TYPE_OF_PROPERTY_INVOLVED", arg0);
        }

        [NotNull]
        public static string INTERESTS_NOTARY_SETUP {
            get {
                return RC.GetStr("INTERESTS_NOTARY_SETUP");
            }
        }

        [NotNull]
        public static string NOTARY_SETUP {
            get {
                return RC.GetStr("NOTARY_SETUP");
            }
        }

        [NotNull]
        public static string DESCRIPTION_DIFFERENCE {
            get {
                return RC.GetStr("DESCRIPTION_DIFFERENCE");
            }
        }

        [NotNull]
        public static string NOT_IN_PRICELIST {
            get {
                return RC.GetStr("NOT_IN_PRICELIST");
            }
        }

        [NotNull]
        public static string PRICE_DIFFERENCE {
            get {
                return RC.GetStr("PRICE_DIFFERENCE");
            }
        }

        [NotNull]
        public static string SIGNATURE {
            get {
                return RC.GetStr("SIGNATURE");
            }
        }

        /// <summary>
        /// The three PACKOUT_IMPORT members are separate argument-free keys. None of them carries
        /// details of the failure into the text.
        /// </summary>
        [NotNull]
        public static string PACKOUT_IMPORT_THE_DOC_FAILED {
            get {
                return RC.GetStr("PACKOUT_IMPORT_THE_DOC_FAILED");
            }
        }

        [NotNull]
        public static string PACKOUT_IMPORT_THE_ESTIMATE_IS_LOCKED {
            get {
                return RC.GetStr("PACKOUT_IMPORT_THE_ESTIMATE_IS_LOCKED");
            }
        }

        [NotNull]
        public static string PACKOUT_IMPORT_XSS_FAILED_INIT {
            get {
                return RC.GetStr("PACKOUT_IMPORT_XSS_FAILED_INIT");
            }
        }

        /// <summary>
        /// Only the message text lives here; no path is examined by this property.
        /// </summary>
        [NotNull]
        public static string UNC_PATHS_NOT_SUPPORTED {
            get {
                return RC.GetStr("UNC_PATHS_NOT_SUPPORTED");
            }
        }

        /// <summary>
        /// This is one of three IDS_REQ_FLD_RCV_ACV keys spread through the class (DETACHED,
        /// BUILDING and PERSONAL_PROPERTY). Each is its own one-argument method with its own key,
        /// so a change to one does not affect the others.
        /// </summary>
        [NotNull]
        public static string IDS_REQ_FLD_RCV_ACV_DETACHED([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RCV_ACV_DETACHED", arg0);
        }

        [NotNull]
        public static string ONE_OR_MORE_IMAGES_FAILED_TO_LOAD {
            get {
                return RC.GetStr("ONE_OR_MORE_IMAGES_FAILED_TO_LOAD");
            }
        }

        [NotNull]
        public static string EWD_GROUPING {
            get {
                return RC.GetStr("EWD_GROUPING");
            }
        }

        [NotNull]
        public static string XC_WARNING {
            get {
                return RC.GetStr("XC_WARNING");
            }
        }

        [NotNull]
        public static string IDS_REQ_FLD_RCV_ACV_BUILDING([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RCV_ACV_BUILDING", arg0);
        }

        [NotNull]
        public static string OPEN_IN_XA {
            get {
                return RC.GetStr("OPEN_IN_XA");
            }
        }

        [NotNull]
        public static string ONE_OR_MORE_SOUND_FILES_WAS_TOO_LARGE {
            get {
                return RC.GetStr("ONE_OR_MORE_SOUND_FILES_WAS_TOO_LARGE");
            }
        }

        [NotNull]
        public static string IDS_REQ_FLD_RCV_ACV_PERSONAL_PROPERTY([NotNull] object arg0) {
            return RC.GetStr("IDS_REQ_FLD_RCV_ACV_PERSONAL_PROPERTY", arg0);
        }

        /// <summary>
        /// arg0 and arg1 are forwarded in that order. Nothing here reads a database or inspects an
        /// exception; it only passes on the two values the caller supplies.
        /// </summary>
        [NotNull]
        public static string ERROR_READING_FROM_DATABASE([NotNull] object arg0, [NotNull] object arg1) {
            return RC.GetStr("ERROR_READING_FROM_DATABASE", arg0, arg1);
        }

        /// <summary>
        /// Although named like the IDS_REQ_FLD methods, this property and
        /// IDS_REQ_FLD_RESERVE_TO_ADVANCE take no argument, so no arg0 reaches RC.GetStr for them.
        /// Passing a value would mean turning them into methods and updating every caller.
        /// </summary>
        [NotNull]
        public static string IDS_REQ_FLD_ADVANCE_TO_RESERVE {
            get {
                return RC.GetStr("IDS_REQ_FLD_ADVANCE_TO_RESERVE");
            }
        }

        [NotNull]
        public static string IDS_REQ_FLD_RESERVE_TO_ADVANCE {
            get {
                return RC.GetStr("IDS_REQ_FLD_RESERVE_TO_ADVANCE");
            }
        }

        [NotNull]
        public static string SCHEDULER {
            get {
                return RC.GetStr("SCHEDULER");
            }
        }

        [NotNull]
        public static string RUN_SCHEDULER_ON_START_UP {
            get {
                return RC.GetStr("RUN_SCHEDULER_ON_START_UP");
            }
        }

        /// <summary>
        /// The key is just OK. It is still fetched through RC.GetStr like every other member rather
        /// than returned as a literal.
        /// </summary>
        [NotNull]
        public static string OK {
            get {
                return RC.GetStr("OK");
            }
        }

        [NotNull]
        public static string START_TIME {
            get {
                return RC.GetStr("START_TIME");
            }
        }

        [NotNull]
        public static string DAYS_OF_WEEK {
            get {
                return RC.GetStr("DAYS_OF_WEEK");
            }
        }

        /// <summary>
        /// MON through SUN are seven separate keys, one property each. Nothing here relates them to
        /// DayOfWeek or to each other, so code that maps days to labels must choose the right
        /// member itself.
        /// </summary>
        [NotNull]
        public static string MON {
            get {
                return RC.GetStr("MON");
            }
        }

        [NotNull]
        public static string TUE {
            get {
                return RC.GetStr("TUE");
            }
        }

        [NotNull]
        public static string WED {
            get {
                return RC.GetStr("WED");
            }
        }

        [NotNull]
        public static string THU {
            get {
                return RC.GetStr("THU");
            }
        }

        [NotNull]
        public static string FRI {
            get {
                return RC.GetStr("FRI");
            }
        }

        [NotNull]
        public static string SAT {
            get {
                return RC.GetStr("SAT");
            }
        }

        [NotNull]
        public static string SUN {
            get {
                return RC.GetStr("SUN");
            }
        }

        [NotNull]
        public static string TARGET_PATH {
            get {
                return RC.GetStr("TARGET_PATH");
            }
        }

        [NotNull]
        public static string CONNECTION_OPERATIONS {
            get {
                return RC.GetStr("CONNECTION_OPERATIONS");
            }
        }

        [NotNull]
        public static string RECEIVE_ITEMS_FROM {
            get {
                return RC.GetStr("RECEIVE_ITEMS_FROM");
            }
        }

        [NotNull]
        public static string SEND_ITEMS_IN_OUTBOX_TO {
            get {
                return RC.GetStr("SEND_ITEMS_IN_OUTBOX_TO");
            }
        }

        [NotNull]
        public static string PROJECT_PREVIEW {
            get {
                return RC.GetStr("PROJECT_PREVIEW");
            }
        }

        [NotNull]
        public static string INSUFFICIENT_PRIVILEGES {
            get {
                return RC.GetStr("INSUFFICIENT_PRIVILEGES");
            }
        }

        [NotNull]
        public static string UNINSTALL {
            get {
                return RC.GetStr("UNINSTALL");
            }
        }

        /// <summary>
        /// The trailing 1 is part of the key text and is passed as written. This member is fetched
        /// independently of any other key.
        /// </summary>
        [NotNull]
        public static string TYPE1 {
            get {
                return RC.GetStr("TYPE1");
            }
        }

        [NotNull]
        public static string WORKSTATION_ONLY {
            get {
                return RC.GetStr("WORKSTATION_ONLY");
            }
        }

        /// <summary>
        /// UNINSTALLS_LOCAL_COPY_OF_THE and UNINSTALLS_LOCAL_COPY_OF_THE1 below are distinct keys,
        /// each passed verbatim. The two results come from separate calls and are not tied to each
        /// other here.
        /// </summary>
        [NotNull]
        public static string UNINSTALLS_LOCAL_COPY_OF_THE {
            get {
                return RC.GetStr("UNINSTALLS_LOCAL_COPY_OF_THE");
            }
        }

        [NotNull]
        public static string ENTIRE_NETWORK {
            get {
                return RC.GetStr("ENTIRE_NETWORK");
            }
        }

        [NotNull]
        public static string UNINSTALLS_LOCAL_COPY_OF_THE1 {
            get {
                return RC.GetStr("UNINSTALLS_LOCAL_COPY_OF_THE1");
            }
        }

        [NotNull]
        public static string FENDANEX_ID {
            get {
                return RC.GetStr("FENDANEX_ID");
            }
        }

        [NotNull]
        public static string LANGUAGE {
            get {
                return RC.GetStr("LANGUAGE");
            }
        }

        [NotNull]
        public static string ACTIVITY_CALENDAR {
            get {
                return RC.GetStr("ACTIVITY_CALENDAR");
            }
        }

        [NotNull]
        public static string ASSOCIATE_USER_TO_FENDANEX_ID {
            get {
                return RC.GetStr("ASSOCIATE_USER_TO_FENDANEX_ID");
            }
        }

        [NotNull]
        public static string YOUR_USER_IS_NOT_ASSOCIATED {
            get {
                return RC.GetStr("YOUR_USER_IS_NOT_ASSOCIATED");
            }
        }

        /// <summary>
        /// This property and the next take no arguments, so no user value is put into either text.
        /// Each forwards only its own key, like the rest of the class.
        /// </summary>
        [NotNull]
        public static string PLEASE_ENTER_YOUR_FENDANEX_ID {
            get {
                return RC.GetStr("PLEASE_ENTER_YOUR_FENDANEX_ID");
            }
        }

        [NotNull]
        public static string PLEASE_ENTER_YOUR_SOLVELIO {
            get {
                return RC.GetStr("PLEASE_ENTER_YOUR_SOLVELIO");
            }
        }
    }
}
