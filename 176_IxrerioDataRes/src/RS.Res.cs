/*
 * Exposes localized text lookups as static members of the partial class RS. Each member forwards a
 * fixed key string to RC.GetStr from the Core.Sys namespace. Entries without parameters are
 * read-only properties. Entries that take values are methods that pass one or two objects to
 * RC.GetStr after the key. Nothing is stored here, so every property read and every method call
 * goes back to RC.GetStr and returns whatever it resolves at that moment. Each key literal repeats
 * its member's name, with one exception whose key contains a literal brace placeholder.
 */
using Core.Sys;

namespace Ixrerio.Data.Res {
  public static partial class RS {
    /// <summary>
    /// The getter calls RC.GetStr on every read and keeps no copy. A caller that saves the result
    /// in a field keeps the text returned at that moment. The [NotNull] mark only declares that the
    /// result is never null; nothing in this class checks it.
    /// </summary>
    [NotNull]
    public static string XCMIL_DOWNLOAD_FAILED {
      get { return RC.GetStr("XCMIL_DOWNLOAD_FAILED"); }
    }

    /// <summary>
    /// The key literal has to stay identical to the property name, because neither is derived from
    /// the other. Renaming only the property leaves the lookup key unchanged.
    /// </summary>
    [NotNull]
    public static string XCMIL_DOWNLOAD_IN_PROGRESS {
      get { return RC.GetStr("XCMIL_DOWNLOAD_IN_PROGRESS"); }
    }

    /// <summary>
    /// This is a method rather than a property because the text takes one value. arg0 goes to
    /// RC.GetStr unchanged, right after the key. Its [NotNull] mark asks callers not to pass null,
    /// but this method does not check it.
    /// </summary>
    [NotNull]
    public static string XCMIL_IMPORT_ERROR([NotNull] object arg0) {
      return RC.GetStr("XCMIL_IMPORT_ERROR", arg0);
    }

    [NotNull]
    public static string XCMIL_IMPORT_IN_PROGRESS {
      get { return RC.GetStr("XCMIL_IMPORT_IN_PROGRESS"); }
    }

    /// <summary>
    /// Like every parameterless entry, this is a plain getter with no setter, so callers cannot
    /// override the text through RS.
    /// </summary>
    [NotNull]
    public static string XCMIL_INTERNAL_LOCK_FAILURE {
      get { return RC.GetStr("XCMIL_INTERNAL_LOCK_FAILURE"); }
    }

    /// <summary>
    /// Two values reach RC.GetStr in the order arg0 then arg1. Both are typed object, so the
    /// compiler cannot catch a call site that swaps them; the swapped values would simply reach
    /// RC.GetStr in the wrong positions.
    /// </summary>
    [NotNull]
    public static string XCMIL_NETWORK_IMPORT_IN_PROGRESS([NotNull] object arg0, [NotNull] object arg1) {
      return RC.GetStr("XCMIL_NETWORK_IMPORT_IN_PROGRESS", arg0, arg1);
    }

    /// <summary>
    /// The key is the only input. If RC.GetStr cannot resolve it, the result depends entirely on
    /// RC, because this getter adds no fallback of its own.
    /// </summary>
    [NotNull]
    public static string XCMIL_NO_DOWNLOAD_COUNTRIES_SELECTED {
      get { return RC.GetStr("XCMIL_NO_DOWNLOAD_COUNTRIES_SELECTED"); }
    }

    [NotNull]
    public static string XCMIL_NOT_XACTCONTENTS_SMART_OBJECT {
      get { return RC.GetStr("XCMIL_NOT_XACTCONTENTS_SMART_OBJECT"); }
    }

    [NotNull]
    public static string XCMIL_REDOWNLOAD_FLAG_NOT_SET {
      get { return RC.GetStr("XCMIL_REDOWNLOAD_FLAG_NOT_SET"); }
    }

    [NotNull]
    public static string XCMIL_SMART_OBJECT_COUNTRY_MISMATCH {
      get { return RC.GetStr("XCMIL_SMART_OBJECT_COUNTRY_MISMATCH"); }
    }

    /// <summary>
    /// This entry has the same two-object shape as XCMIL_NETWORK_IMPORT_IN_PROGRESS. The order of
    /// arg0 and arg1 is the only thing linking each value to its position in the lookup call.
    /// </summary>
    [NotNull]
    public static string XCMIL_SMART_OBJECT_LOAD_ERROR([NotNull] object arg0, [NotNull] object arg1) {
      return RC.GetStr("XCMIL_SMART_OBJECT_LOAD_ERROR", arg0, arg1);
    }

    [NotNull]
    public static string XCMIL_UI_DEPARTMENT_LIST_FAILURE {
      get { return RC.GetStr("XCMIL_UI_DEPARTMENT_LIST_FAILURE"); }
    }

    [NotNull]
    public static string XCMIL_UPDATE_COMPLETE {
      get { return RC.GetStr("XCMIL_UPDATE_COMPLETE"); }
    }

    /// <summary>
    /// The plain XCMIL_UPDATE_IN_PROGRESS and the argument-taking XCMIL_UPDATE_IN_PROGRESS_BY below
    /// use separate keys, so editing the text of one leaves the other as it was.
    /// </summary>
    [NotNull]
    public static string XCMIL_UPDATE_IN_PROGRESS {
      get { return RC.GetStr("XCMIL_UPDATE_IN_PROGRESS"); }
    }

    [NotNull]
    public static string XCMIL_UPDATE_IN_PROGRESS_BY([NotNull] object arg0) {
      return RC.GetStr("XCMIL_UPDATE_IN_PROGRESS_BY", arg0);
    }

    [NotNull]
    public static string XCMIL_UPDATE_PAUSED {
      get { return RC.GetStr("XCMIL_UPDATE_PAUSED"); }
    }

    /// <summary>
    /// XCO_EXISTING_USER_MESSAGE and XCO_NEW_USER_MESSAGE each take two objects and use distinct
    /// keys. Choosing between them is left to the caller, since neither method inspects its
    /// arguments.
    /// </summary>
    [NotNull]
    public static string XCO_EXISTING_USER_MESSAGE([NotNull] object arg0, [NotNull] object arg1) {
      return RC.GetStr("XCO_EXISTING_USER_MESSAGE", arg0, arg1);
    }

    [NotNull]
    public static string XCO_LEARN_MORE {
      get { return RC.GetStr("XCO_LEARN_MORE"); }
    }

    [NotNull]
    public static string XCO_LOGIN_BLURB {
      get { return RC.GetStr("XCO_LOGIN_BLURB"); }
    }

    [NotNull]
    public static string XCO_NEW_USER_MESSAGE([NotNull] object arg0, [NotNull] object arg1) {
      return RC.GetStr("XCO_NEW_USER_MESSAGE", arg0, arg1);
    }

    [NotNull]
    public static string XCO_WELCOME {
      get { return RC.GetStr("XCO_WELCOME"); }
    }

    /// <summary>
    /// The XFR entries come in short and long forms, such as XFR_SEND beside XFR_SEND_DATA. Each
    /// form is its own key rather than one built from the other.
    /// </summary>
    [NotNull]
    public static string XFR_DELETE_DATA {
      get { return RC.GetStr("XFR_DELETE_DATA"); }
    }

    [NotNull]
    public static string XFR_LABEL_TO {
      get { return RC.GetStr("XFR_LABEL_TO"); }
    }

    [NotNull]
    public static string XFR_LABEL_TYPE {
      get { return RC.GetStr("XFR_LABEL_TYPE"); }
    }

    [NotNull]
    public static string XFR_RESTORE {
      get { return RC.GetStr("XFR_RESTORE"); }
    }

    [NotNull]
    public static string XFR_RESTORE_DATA {
      get { return RC.GetStr("XFR_RESTORE_DATA"); }
    }

    [NotNull]
    public static string XFR_RETRIEVE {
      get { return RC.GetStr("XFR_RETRIEVE"); }
    }

    [NotNull]
    public static string XFR_RETRIEVE_DATA {
      get { return RC.GetStr("XFR_RETRIEVE_DATA"); }
    }

    /// <summary>
    /// XNET is fixed text inside the key literal. Nothing in this getter inserts or replaces any
    /// part of the key.
    /// </summary>
    [NotNull]
    public static string XFR_RETRIEVE_PL_FROM_XNET {
      get { return RC.GetStr("XFR_RETRIEVE_PL_FROM_XNET"); }
    }

    [NotNull]
    public static string XFR_SEND {
      get { return RC.GetStr("XFR_SEND"); }
    }

    [NotNull]
    public static string XFR_SEND_DATA {
      get { return RC.GetStr("XFR_SEND_DATA"); }
    }

    [NotNull]
    public static string XFR_SEND_DATA_TO_XNET_USERS {
      get { return RC.GetStr("XFR_SEND_DATA_TO_XNET_USERS"); }
    }

    [NotNull]
    public static string XFR_SEND_DATA_VIA_XNET {
      get { return RC.GetStr("XFR_SEND_DATA_VIA_XNET"); }
    }

    [NotNull]
    public static string XFR_SEND_PL_TO_XNET {
      get { return RC.GetStr("XFR_SEND_PL_TO_XNET"); }
    }

    /// <summary>
    /// XI_REIMPORT_PROMPT is a parameterless getter, so any variable detail must come from the
    /// resolved text itself or from the caller; none passes through here.
    /// </summary>
    [NotNull]
    public static string XI_REIMPORT_PROMPT {
      get { return RC.GetStr("XI_REIMPORT_PROMPT"); }
    }

    [NotNull]
    public static string XID_DOES_NOT_HAVE_USER {
      get { return RC.GetStr("XID_DOES_NOT_HAVE_USER"); }
    }

    /// <summary>
    /// A C# identifier cannot contain braces, so the member name uses a plain 0. The key passed to
    /// RC.GetStr, however, keeps the literal text {0}. A resource entry for this member therefore
    /// has to be stored under the braced form. This is the only member shown whose name and key
    /// differ.
    /// </summary>
    [NotNull]
    public static string XM_UI_CC_CANNOT_CLOSE_0_IN_PROCESS([NotNull] object arg0) {
      return RC.GetStr("XM_UI_CC_CANNOT_CLOSE_{0}_IN_PROCESS", arg0);
    }

    [NotNull]
    public static string XM_UI_CC_MUST_CLOSE_UNSAVED {
      get { return RC.GetStr("XM_UI_CC_MUST_CLOSE_UNSAVED"); }
    }

    [NotNull]
    public static string XM_UI_CC_PL {
      get { return RC.GetStr("XM_UI_CC_PL"); }
    }

    [NotNull]
    public static string XM_UI_CC_XACTNET {
      get { return RC.GetStr("XM_UI_CC_XACTNET"); }
    }

    [NotNull]
    public static string XM_UI_ESTWRITMAN_EST_NOT_CLOSED {
      get { return RC.GetStr("XM_UI_ESTWRITMAN_EST_NOT_CLOSED"); }
    }

    [NotNull]
    public static string XM_UI_ESTWRITMAN_SAVE_ALL_PROJ {
      get { return RC.GetStr("XM_UI_ESTWRITMAN_SAVE_ALL_PROJ"); }
    }

    /// <summary>
    /// This entry mirrors XM_UI_PLWRITMAN_IXRERIO_NOT_SHUTDOWN further down: both take two objects
    /// in the same order, but they use different keys and so resolve independently.
    /// </summary>
    [NotNull]
    public static string XM_UI_ESTWRITMAN_IXRERIO_NOT_SHUTDOWN([NotNull] object arg0, [NotNull] object arg1) {
      return RC.GetStr("XM_UI_ESTWRITMAN_IXRERIO_NOT_SHUTDOWN", arg0, arg1);
    }

    [NotNull]
    public static string XM_UI_MBPHASESU_SEL_PHASE_RENAME {
      get { return RC.GetStr("XM_UI_MBPHASESU_SEL_PHASE_RENAME"); }
    }

    [NotNull]
    public static string XM_UI_MS_PROJ_CLOSEPROJFAILED {
      get { return RC.GetStr("XM_UI_MS_PROJ_CLOSEPROJFAILED"); }
    }

    [NotNull]
    public static string XM_UI_MS_PROJ_COMMERR {
      get { return RC.GetStr("XM_UI_MS_PROJ_COMMERR"); }
    }

    [NotNull]
    public static string XM_UI_MS_PROJ_DEF_DIR_NOT_SETUP {
      get { return RC.GetStr("XM_UI_MS_PROJ_DEF_DIR_NOT_SETUP"); }
    }

    [NotNull]
    public static string XM_UI_MS_PROJ_EXPORT {
      get { return RC.GetStr("XM_UI_MS_PROJ_EXPORT"); }
    }

    [NotNull]
    public static string XM_UI_MS_PROJ_INITAPIFAILED {
      get { return RC.GetStr("XM_UI_MS_PROJ_INITAPIFAILED"); }
    }

    [NotNull]
    public static string XM_UI_MS_PROJ_NOTHINGTOEXPORT {
      get { return RC.GetStr("XM_UI_MS_PROJ_NOTHINGTOEXPORT"); }
    }

    [NotNull]
    public static string XM_UI_MS_PROJ_SAVEPROJFAILED {
      get { return RC.GetStr("XM_UI_MS_PROJ_SAVEPROJFAILED"); }
    }

    [NotNull]
    public static string XM_UI_MS_PROJ_UNKNOWNERR {
      get { return RC.GetStr("XM_UI_MS_PROJ_UNKNOWNERR"); }
    }

    [NotNull]
    public static string XM_UI_MS_PROJ_XFRPROJCOMPLETED {
      get { return RC.GetStr("XM_UI_MS_PROJ_XFRPROJCOMPLETED"); }
    }

    [NotNull]
    public static string XM_UI_PLWRITMAN_NON_ACTIVE_TASK {
      get { return RC.GetStr("XM_UI_PLWRITMAN_NON_ACTIVE_TASK"); }
    }

    /// <summary>
    /// XM_UI_PLWRITMAN_NON_ACTIVE_TASK_PL takes one value, unlike the parameterless
    /// XM_UI_PLWRITMAN_NON_ACTIVE_TASK just above. Callers holding a value to include must use this
    /// method.
    /// </summary>
    [NotNull]
    public static string XM_UI_PLWRITMAN_NON_ACTIVE_TASK_PL([NotNull] object arg0) {
      return RC.GetStr("XM_UI_PLWRITMAN_NON_ACTIVE_TASK_PL", arg0);
    }

    [NotNull]
    public static string XM_UI_PLWRITMAN_PL_CRIT_ERR([NotNull] object arg0) {
      return RC.GetStr("XM_UI_PLWRITMAN_PL_CRIT_ERR", arg0);
    }

    [NotNull]
    public static string XM_UI_PLWRITMAN_PL_NOT_CLOSED {
      get { return RC.GetStr("XM_UI_PLWRITMAN_PL_NOT_CLOSED"); }
    }

    [NotNull]
    public static string XM_UI_PLWRITMAN_PL_SL {
      get { return RC.GetStr("XM_UI_PLWRITMAN_PL_SL"); }
    }

    [NotNull]
    public static string XM_UI_PLWRITMAN_SAVE_ALL_PL {
      get { return RC.GetStr("XM_UI_PLWRITMAN_SAVE_ALL_PL"); }
    }

    /// <summary>
    /// arg0 and arg1 are forwarded in the same order as in the ESTWRITMAN variant, which keeps call
    /// sites of the two entries interchangeable in shape.
    /// </summary>
    [NotNull]
    public static string XM_UI_PLWRITMAN_IXRERIO_NOT_SHUTDOWN([NotNull] object arg0, [NotNull] object arg1) {
      return RC.GetStr("XM_UI_PLWRITMAN_IXRERIO_NOT_SHUTDOWN", arg0, arg1);
    }

    [NotNull]
    public static string XM_UI_QB_COMP_SL_COMP_NAME {
      get { return RC.GetStr("XM_UI_QB_COMP_SL_COMP_NAME"); }
    }

    [NotNull]
    public static string XM_UI_QB_COMP_SL_DB_ERROR_ON_SAVE {
      get { return RC.GetStr("XM_UI_QB_COMP_SL_DB_ERROR_ON_SAVE"); }
    }

    /// <summary>
    /// XM_UI_QB_COMP_SL_ERROR_DUP takes a single object. Whatever the caller passes, string or
    /// otherwise, reaches RC.GetStr without conversion.
    /// </summary>
    [NotNull]
    public static string XM_UI_QB_COMP_SL_ERROR_DUP([NotNull] object arg0) {
      return RC.GetStr("XM_UI_QB_COMP_SL_ERROR_DUP", arg0);
    }

    [NotNull]
    public static string XM_UI_QB_COMP_SL_QB_COMPANIES {
      get { return RC.GetStr("XM_UI_QB_COMP_SL_QB_COMPANIES"); }
    }

    [NotNull]
    public static string XM_UI_QB_COMP_SL_SETUP_DATA_LOCKED {
      get { return RC.GetStr("XM_UI_QB_COMP_SL_SETUP_DATA_LOCKED"); }
    }

    [NotNull]
    public static string XM_UI_QBA_ACCOUNTS {
      get { return RC.GetStr("XM_UI_QBA_ACCOUNTS"); }
    }

    [NotNull]
    public static string XM_UI_QBA_ACCOUNTS_SETUP {
      get { return RC.GetStr("XM_UI_QBA_ACCOUNTS_SETUP"); }
    }

    [NotNull]
    public static string XM_UI_QBA_ACCT {
      get { return RC.GetStr("XM_UI_QBA_ACCT"); }
    }

    [NotNull]
    public static string XM_UI_QBA_ACCT_NAME {
      get { return RC.GetStr("XM_UI_QBA_ACCT_NAME"); }
    }

    [NotNull]
    public static string XM_UI_QBA_ACCT_NUMBER {
      get { return RC.GetStr("XM_UI_QBA_ACCT_NUMBER"); }
    }

    [NotNull]
    public static string XM_UI_QBA_ACCT_TYPE {
      get { return RC.GetStr("XM_UI_QBA_ACCT_TYPE"); }
    }

    /// <summary>
    /// XM_UI_QBA_ALL takes a value, while XM_UI_QBA_ALL_CAT below takes none. These are two
    /// unrelated lookups, not one entry with an optional argument.
    /// </summary>
    [NotNull]
    public static string XM_UI_QBA_ALL([NotNull] object arg0) {
      return RC.GetStr("XM_UI_QBA_ALL", arg0);
    }

    [NotNull]
    public static string XM_UI_QBA_ALL_CAT {
      get { return RC.GetStr("XM_UI_QBA_ALL_CAT"); }
    }

    [NotNull]
    public static string XM_UI_QBA_BASE_WAGES {
      get { return RC.GetStr("XM_UI_QBA_BASE_WAGES"); }
    }

    [NotNull]
    public static string XM_UI_QBA_BSC {
      get { return RC.GetStr("XM_UI_QBA_BSC"); }
    }

    [NotNull]
    public static string XM_UI_QBA_BURDEN {
      get { return RC.GetStr("XM_UI_QBA_BURDEN"); }
    }

    [NotNull]
    public static string XM_UI_QBA_COMBINED_INTO_LABOR {
      get { return RC.GetStr("XM_UI_QBA_COMBINED_INTO_LABOR"); }
    }

    [NotNull]
    public static string XM_UI_QBA_CONNECT_QB {
      get { return RC.GetStr("XM_UI_QBA_CONNECT_QB"); }
    }

    /// <summary>
    /// The detail-level entries form three singular and plural pairs: CAT and CATS, DIVISION and
    /// DIVISIONS, PHASE and PHASES. That makes six separate keys, none computed from another. Code
    /// that picks singular or plural must choose the member itself, because RS applies no count
    /// logic.
    /// </summary>
    [NotNull]
    public static string XM_UI_QBA_DETAIL_LEVEL_CAT {
      get { return RC.GetStr("XM_UI_QBA_DETAIL_LEVEL_CAT"); }
    }

    [NotNull]
    public static string XM_UI_QBA_DETAIL_LEVEL_CATS {
      get { return RC.GetStr("XM_UI_QBA_DETAIL_LEVEL_CATS"); }
    }

    [NotNull]
    public static string XM_UI_QBA_DETAIL_LEVEL_DIVISION {
      get { return RC.GetStr("XM_UI_QBA_DETAIL_LEVEL_DIVISION"); }
    }

    [NotNull]
    public static string XM_UI_QBA_DETAIL_LEVEL_DIVISIONS {
      get { return RC.GetStr("XM_UI_QBA_DETAIL_LEVEL_DIVISIONS"); }
    }

    [NotNull]
    public static string XM_UI_QBA_DETAIL_LEVEL_PHASE {
      get { return RC.GetStr("XM_UI_QBA_DETAIL_LEVEL_PHASE"); }
    }

    [NotNull]
    public static string XM_UI_QBA_DETAIL_LEVEL_PHASES {
      get { return RC.GetStr("XM_UI_QBA_DETAIL_LEVEL_PHASES"); }
    }

    [NotNull]
    public static string XM_UI_QBA_DIR_COSTS {
      get { return RC.GetStr("XM_UI_QBA_DIR_COSTS"); }
    }

    [NotNull]
    public static string XM_UI_QBA_EQUIP {
      get { return RC.GetStr("XM_UI_QBA_EQUIP"); }
    }

    [NotNull]
    public static string XM_UI_QBA_GENERAL {
      get { return RC.GetStr("XM_UI_QBA_GENERAL"); }
    }

    [NotNull]
    public static string XM_UI_QBA_GET_ACCT_SETTINGS {
      get { return RC.GetStr("XM_UI_QBA_GET_ACCT_SETTINGS"); }
    }

    [NotNull]
    public static string XM_UI_QBA_ITEMS {
      get { return RC.GetStr("XM_UI_QBA_ITEMS"); }
    }

    [NotNull]
    public static string XM_UI_QBA_ITM {
      get { return RC.GetStr("XM_UI_QBA_ITM"); }
    }

    [NotNull]
    public static string XM_UI_QBA_ITM_NAME {
      get { return RC.GetStr("XM_UI_QBA_ITM_NAME"); }
    }

    [NotNull]
    public static string XM_UI_QBA_ITM_TYPE {
      get { return RC.GetStr("XM_UI_QBA_ITM_TYPE"); }
    }

    [NotNull]
    public static string XM_UI_QBA_ITMS_SETUP {
      get { return RC.GetStr("XM_UI_QBA_ITMS_SETUP"); }
    }

    [NotNull]
    public static string XM_UI_QBA_LABOR {
      get { return RC.GetStr("XM_UI_QBA_LABOR"); }
    }

    [NotNull]
    public static string XM_UI_QBA_MARKET_CONDITIONS {
      get { return RC.GetStr("XM_UI_QBA_MARKET_CONDITIONS"); }
    }

    [NotNull]
    public static string XM_UI_QBA_MATERIAL {
      get { return RC.GetStr("XM_UI_QBA_MATERIAL"); }
    }

    [NotNull]
    public static string XM_UI_QBA_MIL_ITEMS([NotNull] object arg0) {
      return RC.GetStr("XM_UI_QBA_MIL_ITEMS", arg0);
    }

    /// <summary>
    /// XM_UI_QBA_NO_ACCT_LOADED takes two objects, like XM_UI_QBA_X_COMBINED_Y below. Their order
    /// at the call site decides which value RC.GetStr receives first.
    /// </summary>
    [NotNull]
    public static string XM_UI_QBA_NO_ACCT_LOADED([NotNull] object arg0, [NotNull] object arg1) {
      return RC.GetStr("XM_UI_QBA_NO_ACCT_LOADED", arg0, arg1);
    }

    [NotNull]
    public static string XM_UI_QBA_NO_ACCT_SEL {
      get { return RC.GetStr("XM_UI_QBA_NO_ACCT_SEL"); }
    }

    /// <summary>
    /// XM_UI_QBA_NO_CAT_IN_PL forwards a single value after the key, the same one-argument shape as
    /// XM_UI_QBA_MIL_ITEMS above.
    /// </summary>
    [NotNull]
    public static string XM_UI_QBA_NO_CAT_IN_PL([NotNull] object arg0) {
      return RC.GetStr("XM_UI_QBA_NO_CAT_IN_PL", arg0);
    }

    [NotNull]
    public static string XM_UI_QBA_NO_ITM_SEL {
      get { return RC.GetStr("XM_UI_QBA_NO_ITM_SEL"); }
    }

    [NotNull]
    public static string XM_UI_QBA_NO_LOAD_PL_TABLE {
      get { return RC.GetStr("XM_UI_QBA_NO_LOAD_PL_TABLE"); }
    }

    [NotNull]
    public static string XM_UI_QBA_NON_TAXABLE {
      get { return RC.GetStr("XM_UI_QBA_NON_TAXABLE"); }
    }

    [NotNull]
    public static string XM_UI_QBA_OVERHEAD {
      get { return RC.GetStr("XM_UI_QBA_OVERHEAD"); }
    }

    /// <summary>
    /// XM_UI_QBA_SET_ALL_ACCT_SAME_TYPE forwards one object and returns whatever RC.GetStr builds
    /// from the key and that value.
    /// </summary>
    [NotNull]
    public static string XM_UI_QBA_SET_ALL_ACCT_SAME_TYPE([NotNull] object arg0) {
      return RC.GetStr("XM_UI_QBA_SET_ALL_ACCT_SAME_TYPE", arg0);
    }

    [NotNull]
    public static string XM_UI_QBA_TAX_COL_CAPTION {
      get { return RC.GetStr("XM_UI_QBA_TAX_COL_CAPTION"); }
    }

    [NotNull]
    public static string XM_UI_QBA_TAXABLE {
      get { return RC.GetStr("XM_UI_QBA_TAXABLE"); }
    }

    /// <summary>
    /// arg0 is passed before arg1. Both are declared object, so a mix-up between them compiles
    /// without warning.
    /// </summary>
    [NotNull]
    public static string XM_UI_QBA_X_COMBINED_Y([NotNull] object arg0, [NotNull] object arg1) {
      return RC.GetStr("XM_UI_QBA_X_COMBINED_Y", arg0, arg1);
    }

    [NotNull]
    public static string XM_UI_QBCF_ACCOUNT {
      get { return RC.GetStr("XM_UI_QBCF_ACCOUNT"); }
    }

    [NotNull]
    public static string XM_UI_QBCF_ACCT_SETUP {
      get { return RC.GetStr("XM_UI_QBCF_ACCT_SETUP"); }
    }

    [NotNull]
    public static string XM_UI_QBCF_DESC {
      get { return RC.GetStr("XM_UI_QBCF_DESC"); }
    }

    /// <summary>
    /// XM_UI_QBCF_ENTER_UNIQUE_NAME forwards arg0 to RC.GetStr unchanged; this method does no
    /// uniqueness checking.
    /// </summary>
    [NotNull]
    public static string XM_UI_QBCF_ENTER_UNIQUE_NAME([NotNull] object arg0) {
      return RC.GetStr("XM_UI_QBCF_ENTER_UNIQUE_NAME", arg0);
    }

    [NotNull]
    public static string XM_UI_QBCF_ENTER_VALID_COMP_NAME {
      get { return RC.GetStr("XM_UI_QBCF_ENTER_VALID_COMP_NAME"); }
    }

    [NotNull]
    public static string XM_UI_QBCF_EXP_TO_QB {
      get { return RC.GetStr("XM_UI_QBCF_EXP_TO_QB"); }
    }

    /// <summary>
    /// XM_UI_QBCF_FILE_NOT_EXIST only builds text. It does not touch the file system, so the caller
    /// must already have decided that the file is absent.
    /// </summary>
    [NotNull]
    public static string XM_UI_QBCF_FILE_NOT_EXIST([NotNull] object arg0) {
      return RC.GetStr("XM_UI_QBCF_FILE_NOT_EXIST", arg0);
    }

    [NotNull]
    public static string XM_UI_QBCF_IS_TAXABLE {
      get { return RC.GetStr("XM_UI_QBCF_IS_TAXABLE"); }
    }

    [NotNull]
    public static string XM_UI_QBCF_ITEM {
      get { return RC.GetStr("XM_UI_QBCF_ITEM"); }
    }

    [NotNull]
    public static string XM_UI_QBCF_ITEM_SETUP {
      get { return RC.GetStr("XM_UI_QBCF_ITEM_SETUP"); }
    }

    /// <summary>
    /// XM_UI_QBCF_NOT_CONNECT_QB takes one value, while XM_UI_QBCF_NOT_CONNECT_QB_COMP right after
    /// it takes none. They are distinct keys that callers must not confuse.
    /// </summary>
    [NotNull]
    public static string XM_UI_QBCF_NOT_CONNECT_QB([NotNull] object arg0) {
      return RC.GetStr("XM_UI_QBCF_NOT_CONNECT_QB", arg0);
    }

    [NotNull]
    public static string XM_UI_QBCF_NOT_CONNECT_QB_COMP {
      get { return RC.GetStr("XM_UI_QBCF_NOT_CONNECT_QB_COMP"); }
    }

    /// <summary>
    /// XM_UI_QBCF_NOT_LOAD_TAX_SEL forwards one object. Like every method here, it only passes the
    /// value along and leaves any formatting to RC.GetStr.
    /// </summary>
    [NotNull]
    public static string XM_UI_QBCF_NOT_LOAD_TAX_SEL([NotNull] object arg0) {
      return RC.GetStr("XM_UI_QBCF_NOT_LOAD_TAX_SEL", arg0);
    }

    [NotNull]
    public static string XM_UI_QBCF_SAVE_AND_EXIT {
      get { return RC.GetStr("XM_UI_QBCF_SAVE_AND_EXIT"); }
    }

    [NotNull]
    public static string XM_UI_QBCF_SEL_QB_FILE {
      get { return RC.GetStr("XM_UI_QBCF_SEL_QB_FILE"); }
    }

    [NotNull]
    public static string XM_UI_QBCF_TAX {
      get { return RC.GetStr("XM_UI_QBCF_TAX"); }
    }

    /// <summary>
    /// The long key must match the resource entry character for character, since RC.GetStr receives
    /// this exact literal.
    /// </summary>
    [NotNull]
    public static string XM_UI_QBEXP_ACCT_ITEM_MAPPING_MAY_NOT_WORK_IN([NotNull] object arg0) {
      return RC.GetStr("XM_UI_QBEXP_ACCT_ITEM_MAPPING_MAY_NOT_WORK_IN", arg0);
    }

    [NotNull]
    public static string XM_UI_QBEXP_ACCT_SETUP {
      get { return RC.GetStr("XM_UI_QBEXP_ACCT_SETUP"); }
    }

    [NotNull]
    public static string XM_UI_QBEXP_ANY_CHANGES_MADE_TO_SETUP([NotNull] object arg0) {
      return RC.GetStr("XM_UI_QBEXP_ANY_CHANGES_MADE_TO_SETUP", arg0);
    }

    [NotNull]
    public static string XM_UI_QBEXP_COMP_NOT_FOUND([NotNull] object arg0) {
      return RC.GetStr("XM_UI_QBEXP_COMP_NOT_FOUND", arg0);
    }

    /// <summary>
    /// XM_UI_QBEXP_CONNECT_QUICKBOOKS and XM_UI_QBEXP_CONNECT_TO_QB are two separate connect
    /// entries with different keys. Changing the text of one leaves the other unchanged.
    /// </summary>
    [NotNull]
    public static string XM_UI_QBEXP_CONNECT_QUICKBOOKS {
      get { return RC.GetStr("XM_UI_QBEXP_CONNECT_QUICKBOOKS"); }
    }

    [NotNull]
    public static string XM_UI_QBEXP_CONNECT_TO_QB {
      get { return RC.GetStr("XM_UI_QBEXP_CONNECT_TO_QB"); }
    }

    /// <summary>
    /// XM_UI_QBEXP_CONNECTING is a parameterless getter, so the same key gives the same lookup on
    /// every read while RC's data stays unchanged.
    /// </summary>
    [NotNull]
    public static string XM_UI_QBEXP_CONNECTING {
      get { return RC.GetStr("XM_UI_QBEXP_CONNECTING"); }
    }
  }
}
