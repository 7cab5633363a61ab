/*
 * Exposes a fixed set of named text entries as static members of RS, each forwarding one literal
 * key string, plus any caller-given arguments, to RC.GetStr and returning whatever that call
 * yields. Entries with no variable parts are read-only properties, and entries that take values
 * are methods with one to five object parameters, passed on in declared order. No state is held
 * here: every property read and every method call goes to RC.GetStr again, so nothing is cached
 * and no call order is required. Each key must match its counterpart exactly, and several keys are
 * spelled differently from the member that carries them.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ixrerio.Data.Res                            {
    public static partial class    RS                           {
        /// <summary>
        /// Core.Sys.NotNull marks the return value of every member and also every parameter.
        /// Callers are expected to pass non-null arguments and may count on a non-null string
        /// coming back. Parameters are typed object, so an int or other value type is boxed when
        /// passed.
        /// </summary>
        [Core.Sys.NotNull]
        public static string SELECT_TARGET_PROFILE_FOR_TYPE([Core.Sys.NotNull] object arg0) {
            // Here the key is the member name character for character. arg0 is forwarded as the
            // only value after the key.
            return RC.GetStr("SELECT_TARGET_PROFILE_FOR_TYPE", arg0); }
        [Core.Sys.NotNull]
        public static string SELECT_THE_DIRECTORY_WHERE_YOU_WANT_YOUR_BACKUP_TO_BE_CREATEDDOT {
            // The name ends in DOT where the key ends in a literal period, so the two are not
            // interchangeable. Renaming the property leaves the key untouched, but editing the
            // quoted string changes which entry RC.GetStr is asked for.
            get { return RC.GetStr("SELECT_THE_DIRECTORY_WHERE_YOU_WANT_YOUR_BACKUP_TO_BE_CREATED.") ; } }
        [Core.Sys.NotNull]
        public static string SELECT_THE_DIRECTORY_WHERE_YOUR_BACKUP_FILE_0_EXISTSDOT([Core.Sys.NotNull] object arg0) {
            // The key differs from the name in two ways: the 0 in the name stands where the key
            // holds '{0}' in single quotes, and DOT becomes the trailing period. For arg0 =
            // "data.bak", the call is RC.GetStr with that quoted key followed by "data.bak",
            // passed unchanged.
            return RC.GetStr("SELECT_THE_DIRECTORY_WHERE_YOUR_BACKUP_FILE_'{0}'_EXISTS.", arg0); }
        [Core.Sys.NotNull]
        public static string SELECT_THE_DIRECTORY_WHERE_YOUR_ALTABEX_FILES_ARE_LOCATEDDOT([Core.Sys.NotNull] object arg0) {
            // As with the property above, DOT in the name maps to a trailing period in the key.
            // This entry is a method, so arg0 is forwarded after the key.
            return RC.GetStr("SELECT_THE_DIRECTORY_WHERE_YOUR_ALTABEX_FILES_ARE_LOCATED.", arg0); }
        [Core.Sys.NotNull]
        public static string SELECTED_CAT_CODES {
            // Parameterless entries are getters with no backing field, so each read makes a fresh
            // RC.GetStr call with the same key. Reading one inside a loop repeats the call every
            // pass unless the result is kept in a local.
            get { return RC.GetStr("SELECTED_CAT_CODES") ; } }
        [Core.Sys.NotNull]
        public static string SELECTED_ITEM_IN_USE([Core.Sys.NotNull] object arg0) {
            // One argument is forwarded after the key. Because the parameter is object, the
            // caller's value reaches RC.GetStr as-is and is not converted to a string here.
            return RC.GetStr("SELECTED_ITEM_IN_USE", arg0); }
        [Core.Sys.NotNull]
        public static string SELECTED_TAG_TYPE_CANNOT_BE_RESOURCE {
            get { return RC.GetStr("SELECTED_TAG_TYPE_CANNOT_BE_RESOURCE") ; } }
        [Core.Sys.NotNull]
        public static string SELECTED_TEXTURE {
            get { return RC.GetStr("SELECTED_TEXTURE") ; } }
        [Core.Sys.NotNull]
        public static string SELECTION_CONTAINS_CHECKED_OUT_COPY_QUESTION {
            get { return RC.GetStr("SELECTION_CONTAINS_CHECKED_OUT_COPY_QUESTION") ; } }
        [Core.Sys.NotNull]
        public static string SELECTOR_QUESTION {
            get { return RC.GetStr("SELECTOR_QUESTION") ; } }
        [Core.Sys.NotNull]
        public static string SEND {
            get { return RC.GetStr("SEND") ; } }
        [Core.Sys.NotNull]
        public static string SEND_LIST_TO {
            get { return RC.GetStr("SEND_LIST_TO") ; } }
        [Core.Sys.NotNull]
        public static string SEND_MACORS {
            get { return RC.GetStr("SEND_MACORS") ; } }
        [Core.Sys.NotNull]
        public static string SEND_PRICING_FEEDBACK {
            get { return RC.GetStr("SEND_PRICING_FEEDBACK") ; } }
        [Core.Sys.NotNull]
        public static string SEND_TO_EXCEL {
            get { return RC.GetStr("SEND_TO_EXCEL") ; } }
        [Core.Sys.NotNull]
        public static string SEND_TO_PSA {
            get { return RC.GetStr("SEND_TO_PSA") ; } }
        [Core.Sys.NotNull]
        public static string SERVICE_PACK_0_CANNOT_RUN_BECAUSE_A_PREVIOUS_SERVICE_PACK_1_WAS_NOT_PROCESSED([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
            // The key embeds {0} and ({1}), matching arg0 and arg1 in that order, while the name
            // drops the braces and parentheses. For arg0 = 7 and arg1 = 6, the call is
            // RC.GetStr(key, 7, 6), with both ints boxed to object. Swapping the arguments at a
            // call site swaps which value sits at position 0 and which at position 1.
            return RC.GetStr("SERVICE_PACK_{0}_CANNOT_RUN_BECAUSE_A_PREVIOUS_SERVICE_PACK_({1})_WAS_NOT_PROCESSED", arg0, arg1); }
        [Core.Sys.NotNull]
        public static string SERVICE_PACK_WARNING_NO_PROFILES([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1, [Core.Sys.NotNull] object arg2, [Core.Sys.NotNull] object arg3) {
            // Four values are forwarded strictly by position, arg0 through arg3. The key text
            // holds no index markers, so nothing here shows which value belongs where, and
            // reordering the parameters would silently reorder what RC.GetStr receives.
            return RC.GetStr("SERVICE_PACK_WARNING_NO_PROFILES", arg0, arg1, arg2, arg3); }
        [Core.Sys.NotNull]
        public static string SERVICE_PACK_WARNING_NO_PROFILES_CONFIRMATION([Core.Sys.NotNull] object arg0) {
            // Pairs by name with SERVICE_PACK_WARNING_NO_PROFILES but takes one argument, not
            // four. The two calls are independent and neither passes anything to the other.
            return RC.GetStr("SERVICE_PACK_WARNING_NO_PROFILES_CONFIRMATION", arg0); }
        [Core.Sys.NotNull]
        public static string SERVICE_PACK_WARNING_QUESTION([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1, [Core.Sys.NotNull] object arg2) {
            // Three values are forwarded in declared order after the key. Each must be non-null
            // under the parameter marking.
            return RC.GetStr("SERVICE_PACK_WARNING_QUESTION", arg0, arg1, arg2); }
        [Core.Sys.NotNull]
        public static string SERVICE_PACK_WARNING_SOME_PROFILES([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1, [Core.Sys.NotNull] object arg2, [Core.Sys.NotNull] object arg3, [Core.Sys.NotNull] object arg4) {
            // Five arguments is the largest count any member here takes. They are passed to
            // RC.GetStr in the order arg0 to arg4, so a caller supplying fewer values cannot use
            // this overload at all.
            return RC.GetStr("SERVICE_PACK_WARNING_SOME_PROFILES", arg0, arg1, arg2, arg3, arg4); }
        [Core.Sys.NotNull]
        public static string SERVICE_PACK_WARNING_SOME_PROFILES_CONFIRMATION([Core.Sys.NotNull] object arg0) {
            // Takes one argument like the NO_PROFILES confirmation, even though the warning it
            // sits beside takes five.
            return RC.GetStr("SERVICE_PACK_WARNING_SOME_PROFILES_CONFIRMATION", arg0); }
        [Core.Sys.NotNull]
        public static string SERVICE_PACK_WARNING_TITLE {
            // A plain getter with key equal to name. It carries no arguments, so its result
            // depends only on what RC.GetStr returns for this key.
            get { return RC.GetStr("SERVICE_PACK_WARNING_TITLE") ; } }
        [Core.Sys.NotNull]
        public static string SERVICE_UNAVAILABLE {
            get { return RC.GetStr("SERVICE_UNAVAILABLE") ; } }
        [Core.Sys.NotNull]
        public static string SERVICES_MENU {
            get { return RC.GetStr("SERVICES_MENU") ; } }
        [Core.Sys.NotNull]
        public static string SET_BASELINE {
            get { return RC.GetStr("SET_BASELINE") ; } }
        [Core.Sys.NotNull]
        public static string SET_STONE_ONLY {
            get { return RC.GetStr("SET_STONE_ONLY") ; } }
        [Core.Sys.NotNull]
        public static string SETS_THE_OPACITY {
            get { return RC.GetStr("SETS_THE_OPACITY") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_CASH_SETTLEMENT_DEFAULTS {
            get { return RC.GetStr("SETUP_CASH_SETTLEMENT_DEFAULTS") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_CHANGES_APPLY_TO_ALL([Core.Sys.NotNull] object arg0) {
            // A single-argument method among otherwise parameterless SETUP_ entries. Calling it as
            // a property will not compile, which keeps callers from omitting the value.
            return RC.GetStr("SETUP_CHANGES_APPLY_TO_ALL", arg0); }
        [Core.Sys.NotNull]
        public static string SETUP_DATABASE_JALTEREL {
            get { return RC.GetStr("SETUP_DATABASE_JALTEREL") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_DEFAULT_PREFS {
            get { return RC.GetStr("SETUP_DEFAULT_PREFS") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_DEPRECIATION_DEFAULTS {
            get { return RC.GetStr("SETUP_DEPRECIATION_DEFAULTS") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_LOSS_DEFAULTS {
            get { return RC.GetStr("SETUP_LOSS_DEFAULTS") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_OPENING_CLOSING_STATEMENT {
            get { return RC.GetStr("SETUP_OPENING_CLOSING_STATEMENT") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_PERMITS_FEES_DEFAULTS {
            get { return RC.GetStr("SETUP_PERMITS_FEES_DEFAULTS") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_PERMITS_FEES_PREFS {
            get { return RC.GetStr("SETUP_PERMITS_FEES_PREFS") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_PROJECT {
            get { return RC.GetStr("SETUP_PROJECT") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_PROJECT_DEFAULTS {
            get { return RC.GetStr("SETUP_PROJECT_DEFAULTS") ; } }
        /// <summary>
        /// The SETUP_SK_ entries from here on share one shape: a getter whose key equals its name.
        /// Adding a sibling means copying both the attribute line and the getter, with the key
        /// string matching the new name exactly.
        /// </summary>
        [Core.Sys.NotNull]
        public static string SETUP_SK_CONST {
            get { return RC.GetStr("SETUP_SK_CONST") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SK_CONST_FLOOR_DEFAULTS {
            get { return RC.GetStr("SETUP_SK_CONST_FLOOR_DEFAULTS") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SK_CONST_FOOTING_DEFAULTS {
            get { return RC.GetStr("SETUP_SK_CONST_FOOTING_DEFAULTS") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SK_CONST_RAIL_WALL_DEFAULTS {
            get { return RC.GetStr("SETUP_SK_CONST_RAIL_WALL_DEFAULTS") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SK_CONST_ROOF_DEFAULTS {
            get { return RC.GetStr("SETUP_SK_CONST_ROOF_DEFAULTS") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SK_CONST_ROOF_WALL_DEFAULTS {
            get { return RC.GetStr("SETUP_SK_CONST_ROOF_WALL_DEFAULTS") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SK_CONST_STAIRCASE_DEFAULTS {
            get { return RC.GetStr("SETUP_SK_CONST_STAIRCASE_DEFAULTS") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SK_CONST_WALL_DEFAULTS {
            get { return RC.GetStr("SETUP_SK_CONST_WALL_DEFAULTS") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SK_DECK_CONSTRUCTION_DEFAULTS {
            get { return RC.GetStr("SETUP_SK_DECK_CONSTRUCTION_DEFAULTS") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SK_FENCE_DEFAULTS {
            get { return RC.GetStr("SETUP_SK_FENCE_DEFAULTS") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SK_FLOORING_PROPERTIES {
            get { return RC.GetStr("SETUP_SK_FLOORING_PROPERTIES") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SK_GENERAL {
            get { return RC.GetStr("SETUP_SK_GENERAL") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SK_GENERAL_DOCUMENT {
            get { return RC.GetStr("SETUP_SK_GENERAL_DOCUMENT") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SK_GENERAL_SYSTEM {
            get { return RC.GetStr("SETUP_SK_GENERAL_SYSTEM") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SK_GENERAL_VIEW {
            get { return RC.GetStr("SETUP_SK_GENERAL_VIEW") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SK_PLACEMENT {
            get { return RC.GetStr("SETUP_SK_PLACEMENT") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SK_PLACEMENT_STAIR_DEFAULTS {
            get { return RC.GetStr("SETUP_SK_PLACEMENT_STAIR_DEFAULTS") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SK_PLACEMENT_WINDOW_DOOR_DEFAULTS {
            get { return RC.GetStr("SETUP_SK_PLACEMENT_WINDOW_DOOR_DEFAULTS") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SKETCH {
            get { return RC.GetStr("SETUP_SKETCH") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SKETCH_PREFS {
            get { return RC.GetStr("SETUP_SKETCH_PREFS") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SYSTEM {
            get { return RC.GetStr("SETUP_SYSTEM") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SYSTEM_CONFIGURATION {
            get { return RC.GetStr("SETUP_SYSTEM_CONFIGURATION") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SYSTEM_GENERAL {
            get { return RC.GetStr("SETUP_SYSTEM_GENERAL") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SYSTEM_INSP_WASTE_SETTINGS {
            get { return RC.GetStr("SETUP_SYSTEM_INSP_WASTE_SETTINGS") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SYSTEM_PROFILE_INSPECTION_RULES {
            get { return RC.GetStr("SETUP_SYSTEM_PROFILE_INSPECTION_RULES") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_SYSTEM_SEC_SETUP {
            get { return RC.GetStr("SETUP_SYSTEM_SEC_SETUP") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_THIRD_PARTY_PREFS {
            get { return RC.GetStr("SETUP_THIRD_PARTY_PREFS") ; } }
        /// <summary>
        /// This getter and the next differ only in the letters before _COMPANY, in both name and
        /// key. Each fetches its own entry, and neither falls back to the other.
        /// </summary>
        [Core.Sys.NotNull]
        public static string SETUP_UI_COULD_NOT_FIND_MB_COMPANY {
            get { return RC.GetStr("SETUP_UI_COULD_NOT_FIND_MB_COMPANY") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_UI_COULD_NOT_FIND_QB_COMPANY {
            get { return RC.GetStr("SETUP_UI_COULD_NOT_FIND_QB_COMPANY") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_UI_ESTIMATOR {
            get { return RC.GetStr("SETUP_UI_ESTIMATOR") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_UI_NO_PRICELISTS_EXIST {
            get { return RC.GetStr("SETUP_UI_NO_PRICELISTS_EXIST") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_UI_PLFILTER_ERROR([Core.Sys.NotNull] object arg0) {
            // Forwards one argument with the key. The parameter accepts any object, including an
            // exception or a collection, exactly as passed.
            return RC.GetStr("SETUP_UI_PLFILTER_ERROR", arg0); }
        [Core.Sys.NotNull]
        public static string SETUP_UI_PREFERENCES_USER([Core.Sys.NotNull] object arg0) {
            // Same single-argument shape as the entry above. The value is forwarded after the key
            // with no change.
            return RC.GetStr("SETUP_UI_PREFERENCES_USER", arg0); }
        [Core.Sys.NotNull]
        public static string SETUP_UI_SPECIFIED_PATH_DOES_NOT_EXIST {
            // A parameterless entry, so any path the caller wants to show is not passed to
            // RC.GetStr through this member.
            get { return RC.GetStr("SETUP_UI_SPECIFIED_PATH_DOES_NOT_EXIST") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_UI_SYSTEM_SETUP {
            get { return RC.GetStr("SETUP_UI_SYSTEM_SETUP") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_UI_TAX_JURIS_CANNOT_BE_EMPTY {
            get { return RC.GetStr("SETUP_UI_TAX_JURIS_CANNOT_BE_EMPTY") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_UI_VALUATION {
            get { return RC.GetStr("SETUP_UI_VALUATION") ; } }
        [Core.Sys.NotNull]
        public static string SETUP_VALUATION_PREFS {
            get { return RC.GetStr("SETUP_VALUATION_PREFS") ; } }
        [Core.Sys.NotNull]
        public static string SEVEN {
            // The key is the spelled-out word. The member returns a string from RC.GetStr, not a
            // numeric value, so it cannot stand in for the integer 7 in arithmetic.
            get { return RC.GetStr("SEVEN") ; } }
        [Core.Sys.NotNull]
        public static string SF_ROUGH_DRAFT_XML_DISCLAIMER {
            get { return RC.GetStr("SF_ROUGH_DRAFT_XML_DISCLAIMER") ; } }
        [Core.Sys.NotNull]
        public static string SF_ROUGH_DRAFT_XML_WARRANTY_TEXT {
            get { return RC.GetStr("SF_ROUGH_DRAFT_XML_WARRANTY_TEXT") ; } }
        [Core.Sys.NotNull]
        public static string SF_ROUGH_DRAFT_XML_WARRANTY_TITLE {
            get { return RC.GetStr("SF_ROUGH_DRAFT_XML_WARRANTY_TITLE") ; } }
        [Core.Sys.NotNull]
        public static string SH {
            get { return RC.GetStr("SH") ; } }
        [Core.Sys.NotNull]
        public static string SHAPE {
            get { return RC.GetStr("SHAPE") ; } }
        [Core.Sys.NotNull]
        public static string SHARED_WITH([Core.Sys.NotNull] object arg0) {
            // Forwards one argument after the key, with the same non-null marking as every other
            // parameter.
            return RC.GetStr("SHARED_WITH", arg0); }
        [Core.Sys.NotNull]
        public static string SHOW_ALL_DEPARTMENTS {
            get { return RC.GetStr("SHOW_ALL_DEPARTMENTS") ; } }
        [Core.Sys.NotNull]
        public static string SHOW_ALL_ITEMS {
            get { return RC.GetStr("SHOW_ALL_ITEMS") ; } }
        [Core.Sys.NotNull]
        public static string SHOW_ALL_MATCHING_VENDOR_ITEMS {
            get { return RC.GetStr("SHOW_ALL_MATCHING_VENDOR_ITEMS") ; } }
        [Core.Sys.NotNull]
        public static string SHOW_ALL_TEXT {
            get { return RC.GetStr("SHOW_ALL_TEXT") ; } }
        [Core.Sys.NotNull]
        public static string SHOW_CURRENT_USER_TEXT {
            get { return RC.GetStr("SHOW_CURRENT_USER_TEXT") ; } }
        [Core.Sys.NotNull]
        public static string SHOW_ITEMS {
            get { return RC.GetStr("SHOW_ITEMS") ; } }
        [Core.Sys.NotNull]
        public static string SHOW_ITEMS_COLON {
            get { return RC.GetStr("SHOW_ITEMS_COLON") ; } }
        [Core.Sys.NotNull]
        public static string SHOW_MATCHING_VENDOR_ITEMS {
            get { return RC.GetStr("SHOW_MATCHING_VENDOR_ITEMS") ; } }
        [Core.Sys.NotNull]
        public static string SHOW_NO_FILTER {
            get { return RC.GetStr("SHOW_NO_FILTER") ; } }
        [Core.Sys.NotNull]
        public static string SHOW_NONE_TEXT {
            get { return RC.GetStr("SHOW_NONE_TEXT") ; } }
        [Core.Sys.NotNull]
        public static string SHOW_NOTES {
            get { return RC.GetStr("SHOW_NOTES") ; } }
        [Core.Sys.NotNull]
        public static string SHOW_PROJECT_PREVIEW {
            get { return RC.GetStr("SHOW_PROJECT_PREVIEW") ; } }
        [Core.Sys.NotNull]
        public static string SHOW_SLASH_HIDE_MATCHING_VENDOR_ITEMS {
            get { return RC.GetStr("SHOW_SLASH_HIDE_MATCHING_VENDOR_ITEMS") ; } }
        [Core.Sys.NotNull]
        public static string SHOW_ZERO_AMOUNT_MINIMUMS {
            get { return RC.GetStr("SHOW_ZERO_AMOUNT_MINIMUMS") ; } }
        [Core.Sys.NotNull]
        public static string SHUTDOWN_AND_LAUNCH_BACKUP {
            get { return RC.GetStr("SHUTDOWN_AND_LAUNCH_BACKUP") ; } }
        [Core.Sys.NotNull]
        public static string SIGNED_RPT_NAME([Core.Sys.NotNull] object arg0) {
            // One argument forwarded after the key. The result is a string only, so nothing here
            // touches a file or a report object.
            return RC.GetStr("SIGNED_RPT_NAME", arg0); }
        [Core.Sys.NotNull]
        public static string SILVERLIGHT_OUT_OF_MEMORY {
            get { return RC.GetStr("SILVERLIGHT_OUT_OF_MEMORY") ; } }
        [Core.Sys.NotNull]
        public static string SINGLE {
            get { return RC.GetStr("SINGLE") ; } }
        [Core.Sys.NotNull]
        public static string SINGLE_PLY_PVC {
            // The key wraps PVC in parentheses, which the member name cannot hold, so name and key
            // differ here. Matching is on the quoted string only.
            get { return RC.GetStr("SINGLE_PLY_(PVC)") ; } }
        [Core.Sys.NotNull]
        public static string SINGLE_PLY_PVC_W_GRAVEL {
            // The key holds parentheses and a slash, where the name has underscores and W, so the
            // key cannot be derived from the name by a simple rule. Copy the string as written
            // when adding similar entries.
            get { return RC.GetStr("SINGLE_PLY_(PVC)_W/GRAVEL") ; } }
        [Core.Sys.NotNull]
        public static string SIX {
            // A plain getter. It appears after the SINGLE entries because SI sorts before SIX in
            // the names.
            get { return RC.GetStr("SIX") ; } }
        [Core.Sys.NotNull]
        public static string SIXTH_TO_NINTH_YEAR {
            get { return RC.GetStr("SIXTH_TO_NINTH_YEAR") ; } }
        [Core.Sys.NotNull]
        public static string SK_PLOT_1_EQ_10 {
            // The five plot entries appear in text order of their names, so _10 is followed by
            // _100 and _20 by _200, rather than in numeric order. Each is a separate key with no
            // arithmetic involved.
            get { return RC.GetStr("SK_PLOT_1_EQ_10") ; } }
        [Core.Sys.NotNull]
        public static string SK_PLOT_1_EQ_100 {
            get { return RC.GetStr("SK_PLOT_1_EQ_100") ; } }
        [Core.Sys.NotNull]
        public static string SK_PLOT_1_EQ_20 {
            get { return RC.GetStr("SK_PLOT_1_EQ_20") ; } }
        [Core.Sys.NotNull]
        public static string SK_PLOT_1_EQ_200 {
            get { return RC.GetStr("SK_PLOT_1_EQ_200") ; } }
        [Core.Sys.NotNull]
        public static string SK_PLOT_1_EQ_50 {
            get { return RC.GetStr("SK_PLOT_1_EQ_50") ; } }
        [Core.Sys.NotNull]
        public static string SKC_ATTACH_TO_DIM_NOT_ALLOWED {
            // The SKC_ entries are all parameterless getters with keys equal to their names. None
            // of them takes an argument naming the item involved.
            get { return RC.GetStr("SKC_ATTACH_TO_DIM_NOT_ALLOWED") ; } }
        [Core.Sys.NotNull]
        public static string SKC_DUP_NOT_ALLOWED {
            get { return RC.GetStr("SKC_DUP_NOT_ALLOWED") ; } }
        [Core.Sys.NotNull]
        public static string SKC_GRP_NAME_EXISTS {
            get { return RC.GetStr("SKC_GRP_NAME_EXISTS") ; } }
        [Core.Sys.NotNull]
        public static string SKC_GRP_NOT_FOUND {
            get { return RC.GetStr("SKC_GRP_NOT_FOUND") ; } }
        [Core.Sys.NotNull]
        public static string SKC_GRP_OP_NOT_ALLOWED {
            get { return RC.GetStr("SKC_GRP_OP_NOT_ALLOWED") ; } }
        [Core.Sys.NotNull]
        public static string SKC_NO_CHILD {
            get { return RC.GetStr("SKC_NO_CHILD") ; } }
        [Core.Sys.NotNull]
        public static string SKC_NO_ELM {
            get { return RC.GetStr("SKC_NO_ELM") ; } }
        [Core.Sys.NotNull]
        public static string SKC_NO_MARKED {
            get { return RC.GetStr("SKC_NO_MARKED") ; } }
        [Core.Sys.NotNull]
        public static string SKC_NO_PARENT {
            get { return RC.GetStr("SKC_NO_PARENT") ; } }
        [Core.Sys.NotNull]
        public static string SKC_NO_ROOM {
            get { return RC.GetStr("SKC_NO_ROOM") ; } }
        [Core.Sys.NotNull]
        public static string SKC_NONE {
            get { return RC.GetStr("SKC_NONE") ; } }
        [Core.Sys.NotNull]
        public static string SKETCH {
            get { return RC.GetStr("SKETCH") ; } }
        [Core.Sys.NotNull]
        public static string SKETCH_IS_UNSUPPORTED_VERSION([Core.Sys.NotNull] object arg0) {
            // Forwards one argument after the key. The member does no version check of its own and
            // only passes the value on.
            return RC.GetStr("SKETCH_IS_UNSUPPORTED_VERSION", arg0); }
        [Core.Sys.NotNull]
        public static string SKETCH_OPERATION {
            get { return RC.GetStr("SKETCH_OPERATION") ; } }
        [Core.Sys.NotNull]
        public static string SKETCH_ROOF_EXPORT {
            get { return RC.GetStr("SKETCH_ROOF_EXPORT") ; } }
        [Core.Sys.NotNull]
        public static string SKETCH_SUBROOM_NUM_AND_DESC([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
            // Two arguments are forwarded in order, arg0 first. For arg0 = 3 and arg1 = "Kitchen",
            // RC.GetStr receives the key, then the boxed 3, then "Kitchen".
            return RC.GetStr("SKETCH_SUBROOM_NUM_AND_DESC", arg0, arg1); }
        [Core.Sys.NotNull]
        public static string SKETCH_TEMPLATE {
            get { return RC.GetStr("SKETCH_TEMPLATE") ; } }
        [Core.Sys.NotNull]
        public static string SKETCH_VIEW {
            get { return RC.GetStr("SKETCH_VIEW") ; } }
        [Core.Sys.NotNull]
        public static string SKIP_SERVICE_PACK_UPDATE([Core.Sys.NotNull] object arg0) {
            // One argument forwarded after the key, like the other SERVICE_PACK entries that take
            // values.
            return RC.GetStr("SKIP_SERVICE_PACK_UPDATE", arg0); }
        [Core.Sys.NotNull]
        public static string SKIRT_APRON_OPEN_SIDE {
            get { return RC.GetStr("SKIRT_APRON_OPEN_SIDE") ; } }
        [Core.Sys.NotNull]
        public static string SKIRT_APRON_WALL_SIDE {
            get { return RC.GetStr("SKIRT_APRON_WALL_SIDE") ; } }
        [Core.Sys.NotNull]
        public static string SKPROPDEF_WALL_CAV_INSUL {
            get { return RC.GetStr("SKPROPDEF_WALL_CAV_INSUL") ; } }
        [Core.Sys.NotNull]
        public static string SKT_PROPERTIES_MULTIPLE {
            get { return RC.GetStr("SKT_PROPERTIES_MULTIPLE") ; } }
        [Core.Sys.NotNull]
        public static string SKU {
            get { return RC.GetStr("SKU") ; } }
        [Core.Sys.NotNull]
        public static string SL3_LAST_KNOWN_PRICE {
            // Getter whose key equals its name, prefix included. Dropping or changing the prefix
            // in the string asks RC.GetStr for a different key.
            get { return RC.GetStr("SL3_LAST_KNOWN_PRICE") ; } }
        [Core.Sys.NotNull]
        public static string SL3_NOT_IN_STOCK {
            get { return RC.GetStr("SL3_NOT_IN_STOCK") ; } }
        [Core.Sys.NotNull]
        public static string SLOPE {
            get { return RC.GetStr("SLOPE") ; } }
        [Core.Sys.NotNull]
        public static string SLOPE_LABEL {
            get { return RC.GetStr("SLOPE_LABEL") ; } }
        [Core.Sys.NotNull]
        public static string SLOPED {
            get { return RC.GetStr("SLOPED") ; } }
        [Core.Sys.NotNull]
        public static string SMALL_UPDATE_DETECTED {
            // A plain getter. Whatever RC.GetStr returns for this key is handed back unchanged.
            get { return RC.GetStr("SMALL_UPDATE_DETECTED") ; } }
        [Core.Sys.NotNull]
        public static string SMART_OBJECT_DATA_SUCCESSFUL {
            // Last entry in the class. A new entry keeps the same form: the attribute line, then a
            // getter or method forwarding one literal key and any arguments to RC.GetStr.
            get { return RC.GetStr("SMART_OBJECT_DATA_SUCCESSFUL") ; } }
    }
}
