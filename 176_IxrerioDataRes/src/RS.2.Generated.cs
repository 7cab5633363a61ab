/*
 * Exposes string entries as static members of RS, each of which passes a fixed key text to
 * RC.GetStr and returns what that call gives back. Members that take no values are read-only
 * properties that send the key alone. Members that take values are methods that send the key first
 * and then their arguments, in parameter order, as extra values to the same call. RS declares no
 * fields, so nothing is kept between calls and members can be used in any order. The key literal,
 * not the member name, decides which entry is looked up.
 */
namespace Ixrerio.Data.Res
{
	using System.Resources;
	using System.Runtime.CompilerServices;
	
	using Core.Sys;

    /// <summary>
    /// Strongly-typed string resource accessor. Use this class to obtain values from string resources in a typesafe way.
    /// </summary>
    public static partial class RS
    {
        /// <summary>
        /// Each read of this property calls RC.GetStr again with the key text. RS stores nothing,
        /// so two reads are two separate calls and the caller sees whatever RC.GetStr returns at
        /// that moment. The key literal matches the member name character for character, so
        /// renaming the property alone keeps the same lookup, while editing the literal changes it.
        /// </summary>
        [NotNull]
        public static string IDS_MSG_DOWNLOAD_IN_USE_PL { get { return RC.GetStr("IDS_MSG_DOWNLOAD_IN_USE_PL"); } }

        [NotNull]
        public static string IDS_MSG_EST_CANT_SAVE { get { return RC.GetStr("IDS_MSG_EST_CANT_SAVE"); } }

        [NotNull]
        public static string IDS_MSG_INVALID_DATA_EXISTS { get { return RC.GetStr("IDS_MSG_INVALID_DATA_EXISTS"); } }

        [NotNull]
        public static string IDS_MSG_NO_TOL_SPECIFIED { get { return RC.GetStr("IDS_MSG_NO_TOL_SPECIFIED"); } }

        [NotNull]
        public static string IDS_MSG_PRINT_REQ_MSG { get { return RC.GetStr("IDS_MSG_PRINT_REQ_MSG"); } }

        [NotNull]
        public static string IDS_MSG_PRINT_REQ_NO_JURIS { get { return RC.GetStr("IDS_MSG_PRINT_REQ_NO_JURIS"); } }

        [NotNull]
        public static string IDS_MSG_PROJ_DIFF_SAVE { get { return RC.GetStr("IDS_MSG_PROJ_DIFF_SAVE"); } }

        [NotNull]
        public static string IDS_MSG_PROMPT_UPDATE_PL { get { return RC.GetStr("IDS_MSG_PROMPT_UPDATE_PL"); } }

        [NotNull]
        public static string IDS_MSG_SURE_REREGISTER { get { return RC.GetStr("IDS_MSG_SURE_REREGISTER"); } }

        [NotNull]
        public static string IDS_MSG_TMP_REPORT_FILE_ALREADY_EXISTS { get { return RC.GetStr("IDS_MSG_TMP_REPORT_FILE_ALREADY_EXISTS"); } }

        [NotNull]
        public static string IDS_MSG_UNABLE_TO_REQUEST_CHECKPOINT_PL { get { return RC.GetStr("IDS_MSG_UNABLE_TO_REQUEST_CHECKPOINT_PL"); } }

        [NotNull]
        public static string IDS_MSG_UPDATE_CONFIRM { get { return RC.GetStr("IDS_MSG_UPDATE_CONFIRM"); } }

        /// <summary>
        /// This is the first accessor that takes a value. The key goes first and arg0 follows as a
        /// separate argument to RC.GetStr. The object parameter accepts any value, and a value-type
        /// argument such as an int or DateTime is boxed before the call. The NotNull markers only
        /// annotate: nothing here tests arg0, so what happens on null is decided by RC.GetStr.
        /// </summary>
        [NotNull]
        public static string IDS_POLICY_DATES([NotNull] object arg0) { return RC.GetStr("IDS_POLICY_DATES", arg0); }

        /// <summary>
        /// The digits in this name belong to the key text itself and are not filled in from an
        /// argument. IDS_REQ_30_DAYS and IDS_REQ_500_DAYS are two distinct keys, each with its own
        /// single arg0.
        /// </summary>
        [NotNull]
        public static string IDS_REQ_30_DAYS([NotNull] object arg0) { return RC.GetStr("IDS_REQ_30_DAYS", arg0); }

        [NotNull]
        public static string IDS_REQ_500_DAYS([NotNull] object arg0) { return RC.GetStr("IDS_REQ_500_DAYS", arg0); }

        [NotNull]
        public static string IDS_REQ_ACT_SEL([NotNull] object arg0) { return RC.GetStr("IDS_REQ_ACT_SEL", arg0); }

        /// <summary>
        /// The two arguments are passed as arg0 and then arg1. Swapping them at a call site changes
        /// which value reaches RC.GetStr first, and the compiler cannot catch that because both
        /// parameters are object.
        /// </summary>
        [NotNull]
        public static string IDS_REQ_ADDRESS([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("IDS_REQ_ADDRESS", arg0, arg1); }

        [NotNull]
        public static string IDS_REQ_ADDRESS_CLIENT([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("IDS_REQ_ADDRESS_CLIENT", arg0, arg1); }

        /// <summary>
        /// The _SHORT members take one argument, while the longer forms next to them take two. They
        /// are separate keys with their own argument counts, not overloads of one name, so a caller
        /// picks the form by name.
        /// </summary>
        [NotNull]
        public static string IDS_REQ_ADDRESS_CLIENT_SHORT([NotNull] object arg0) { return RC.GetStr("IDS_REQ_ADDRESS_CLIENT_SHORT", arg0); }

        [NotNull]
        public static string IDS_REQ_ADDRESS_SHORT([NotNull] object arg0) { return RC.GetStr("IDS_REQ_ADDRESS_SHORT", arg0); }

        [NotNull]
        public static string IDS_REQ_ADM_TOE([NotNull] object arg0) { return RC.GetStr("IDS_REQ_ADM_TOE", arg0); }

        [NotNull]
        public static string IDS_REQ_AFO([NotNull] object arg0) { return RC.GetStr("IDS_REQ_AFO", arg0); }

        [NotNull]
        public static string IDS_REQ_CATASTROPHE([NotNull] object arg0) { return RC.GetStr("IDS_REQ_CATASTROPHE", arg0); }

        [NotNull]
        public static string IDS_REQ_CHECKLIST([NotNull] object arg0) { return RC.GetStr("IDS_REQ_CHECKLIST", arg0); }

        [NotNull]
        public static string IDS_REQ_CHK_PRICE_LIST([NotNull] object arg0) { return RC.GetStr("IDS_REQ_CHK_PRICE_LIST", arg0); }

        [NotNull]
        public static string IDS_REQ_CLAIM_NUM([NotNull] object arg0) { return RC.GetStr("IDS_REQ_CLAIM_NUM", arg0); }

        [NotNull]
        public static string IDS_REQ_COL([NotNull] object arg0) { return RC.GetStr("IDS_REQ_COL", arg0); }

        [NotNull]
        public static string IDS_REQ_CONTACT_IS([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("IDS_REQ_CONTACT_IS", arg0, arg1); }

        /// <summary>
        /// This member sits among the IDS_REQ methods but is a property, so no arguments go to
        /// RC.GetStr. Giving it a parameter would turn every caller's property read into a method
        /// call and break those callers at compile time.
        /// </summary>
        [NotNull]
        public static string IDS_REQ_COV_DEDUCTIBLE_GT_LIMIT { get { return RC.GetStr("IDS_REQ_COV_DEDUCTIBLE_GT_LIMIT"); } }

        [NotNull]
        public static string IDS_REQ_COV_EXCEED_MAX_COUNT { get { return RC.GetStr("IDS_REQ_COV_EXCEED_MAX_COUNT"); } }

        [NotNull]
        public static string IDS_REQ_COV_NAME_EMPTY { get { return RC.GetStr("IDS_REQ_COV_NAME_EMPTY"); } }

        [NotNull]
        public static string IDS_REQ_COV_SUBLIMIT_VALUE { get { return RC.GetStr("IDS_REQ_COV_SUBLIMIT_VALUE"); } }

        [NotNull]
        public static string IDS_REQ_DATE([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("IDS_REQ_DATE", arg0, arg1); }

        [NotNull]
        public static string IDS_REQ_DENIAL_NOTES([NotNull] object arg0) { return RC.GetStr("IDS_REQ_DENIAL_NOTES", arg0); }

        [NotNull]
        public static string IDS_REQ_DENIAL_OPTION([NotNull] object arg0) { return RC.GetStr("IDS_REQ_DENIAL_OPTION", arg0); }

        [NotNull]
        public static string IDS_REQ_EMAIL([NotNull] object arg0) { return RC.GetStr("IDS_REQ_EMAIL", arg0); }

        [NotNull]
        public static string IDS_REQ_ESTIMATED_ONSITE([NotNull] object arg0) { return RC.GetStr("IDS_REQ_ESTIMATED_ONSITE", arg0); }

        /// <summary>
        /// IDS_REQ_FIELDS_2 and IDS_REQ_FIELDS_4 differ in key and in parameter count. The trailing
        /// digit of each name equals the number of arguments it passes on: two here and four in the
        /// next member.
        /// </summary>
        [NotNull]
        public static string IDS_REQ_FIELDS_2([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("IDS_REQ_FIELDS_2", arg0, arg1); }

        /// <summary>
        /// All four arguments are passed in declaration order, arg0 through arg3. Because every
        /// parameter is object, any mix of types compiles, so only the caller keeps the order
        /// right.
        /// </summary>
        [NotNull]
        public static string IDS_REQ_FIELDS_4([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3) { return RC.GetStr("IDS_REQ_FIELDS_4", arg0, arg1, arg2, arg3); }

        [NotNull]
        public static string IDS_REQ_FIRST_NAME([NotNull] object arg0) { return RC.GetStr("IDS_REQ_FIRST_NAME", arg0); }

        [NotNull]
        public static string IDS_REQ_INITIAL_COV_DATE([NotNull] object arg0) { return RC.GetStr("IDS_REQ_INITIAL_COV_DATE", arg0); }

        [NotNull]
        public static string IDS_REQ_LIMIT_EMPTY { get { return RC.GetStr("IDS_REQ_LIMIT_EMPTY"); } }

        [NotNull]
        public static string IDS_REQ_MANAGEMENT_INFORMATION_REVIEW([NotNull] object arg0) { return RC.GetStr("IDS_REQ_MANAGEMENT_INFORMATION_REVIEW", arg0); }

        [NotNull]
        public static string IDS_REQ_ONSITE([NotNull] object arg0) { return RC.GetStr("IDS_REQ_ONSITE", arg0); }

        [NotNull]
        public static string IDS_REQ_ONSITE_PAYMENT([NotNull] object arg0) { return RC.GetStr("IDS_REQ_ONSITE_PAYMENT", arg0); }

        [NotNull]
        public static string IDS_REQ_PHONE([NotNull] object arg0) { return RC.GetStr("IDS_REQ_PHONE", arg0); }

        [NotNull]
        public static string IDS_REQ_PL_JURIS([NotNull] object arg0) { return RC.GetStr("IDS_REQ_PL_JURIS", arg0); }

        [NotNull]
        public static string IDS_REQ_POLICY([NotNull] object arg0) { return RC.GetStr("IDS_REQ_POLICY", arg0); }

        [NotNull]
        public static string IDS_REQ_POLICY_DATES([NotNull] object arg0) { return RC.GetStr("IDS_REQ_POLICY_DATES", arg0); }

        [NotNull]
        public static string IDS_REQ_POLICY_TYPE([NotNull] object arg0) { return RC.GetStr("IDS_REQ_POLICY_TYPE", arg0); }

        [NotNull]
        public static string IDS_REQ_PRICE_LIST([NotNull] object arg0) { return RC.GetStr("IDS_REQ_PRICE_LIST", arg0); }

        [NotNull]
        public static string IDS_REQ_PRINTED_ONSITE([NotNull] object arg0) { return RC.GetStr("IDS_REQ_PRINTED_ONSITE", arg0); }

        [NotNull]
        public static string IDS_REQ_ROOF_REPLACEMENT([NotNull] object arg0) { return RC.GetStr("IDS_REQ_ROOF_REPLACEMENT", arg0); }

        [NotNull]
        public static string IDS_REQ_ROOMS_AFFECTED([NotNull] object arg0) { return RC.GetStr("IDS_REQ_ROOMS_AFFECTED", arg0); }

        /// <summary>
        /// Like IDS_REQ_DATE, this takes two arguments and passes arg0 before arg1. Neither
        /// parameter has a default, so a call that leaves one out does not compile.
        /// </summary>
        [NotNull]
        public static string IDS_REQ_TIME([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("IDS_REQ_TIME", arg0, arg1); }

        [NotNull]
        public static string IDS_REQ_TOL([NotNull] object arg0) { return RC.GetStr("IDS_REQ_TOL", arg0); }

        [NotNull]
        public static string IDS_REQ_WATER_LOSS([NotNull] object arg0) { return RC.GetStr("IDS_REQ_WATER_LOSS", arg0); }

        /// <summary>
        /// The IDS_TERM members are plain properties, and like every property in RS each read
        /// passes only its key.
        /// </summary>
        [NotNull]
        public static string IDS_TERM_COMPLETED { get { return RC.GetStr("IDS_TERM_COMPLETED"); } }

        [NotNull]
        public static string IDS_TERM_IN_PROGRESS { get { return RC.GetStr("IDS_TERM_IN_PROGRESS"); } }

        [NotNull]
        public static string IDS_TERM_REQUIRED_DATA_MISSING { get { return RC.GetStr("IDS_TERM_REQUIRED_DATA_MISSING"); } }

        /// <summary>
        /// The four IJOIST members differ only in the digits that end their key, and each is a
        /// separate lookup. IJOIST9 comes after IJOIST16 here, so the members are not in numeric
        /// order.
        /// </summary>
        [NotNull]
        public static string IJOIST12 { get { return RC.GetStr("IJOIST12"); } }

        [NotNull]
        public static string IJOIST14 { get { return RC.GetStr("IJOIST14"); } }

        [NotNull]
        public static string IJOIST16 { get { return RC.GetStr("IJOIST16"); } }

        [NotNull]
        public static string IJOIST9 { get { return RC.GetStr("IJOIST9"); } }

        [NotNull]
        public static string IMAGE_FILTER { get { return RC.GetStr("IMAGE_FILTER"); } }

        [NotNull]
        public static string IMAGE_NOT_AVAIL { get { return RC.GetStr("IMAGE_NOT_AVAIL"); } }

        [NotNull]
        public static string IMAGE_VIEW_SEARCH { get { return RC.GetStr("IMAGE_VIEW_SEARCH"); } }

        [NotNull]
        public static string IMPORT_ASGN { get { return RC.GetStr("IMPORT_ASGN"); } }

        [NotNull]
        public static string IMPORT_CLIENT_INFO { get { return RC.GetStr("IMPORT_CLIENT_INFO"); } }

        [NotNull]
        public static string IMPORT_CONTENTS_FROM_XML_MENU { get { return RC.GetStr("IMPORT_CONTENTS_FROM_XML_MENU"); } }

        [NotNull]
        public static string IMPORT_FROM_COLLAB_MENU { get { return RC.GetStr("IMPORT_FROM_COLLAB_MENU"); } }

        [NotNull]
        public static string IMPORT_FROM_CONTACTS { get { return RC.GetStr("IMPORT_FROM_CONTACTS"); } }

        [NotNull]
        public static string IMPORT_FROM_ESTIMATE { get { return RC.GetStr("IMPORT_FROM_ESTIMATE"); } }

        [NotNull]
        public static string IMPORT_FROM_EXCEL_DIALOG_TITLE { get { return RC.GetStr("IMPORT_FROM_EXCEL_DIALOG_TITLE"); } }

        [NotNull]
        public static string IMPORT_FROM_EXCEL_SEARCH_OPTION { get { return RC.GetStr("IMPORT_FROM_EXCEL_SEARCH_OPTION"); } }

        /// <summary>
        /// Unlike most of the IMPORT_ members near it, this one is a method and passes arg0 after
        /// its key.
        /// </summary>
        [NotNull]
        public static string IMPORT_MIL_FROM_EXCEL_MENU([NotNull] object arg0) { return RC.GetStr("IMPORT_MIL_FROM_EXCEL_MENU", arg0); }

        [NotNull]
        public static string IMPORT_NAME { get { return RC.GetStr("IMPORT_NAME"); } }

        [NotNull]
        public static string IMPORT_SCOPE_TO_PROJ { get { return RC.GetStr("IMPORT_SCOPE_TO_PROJ"); } }

        [NotNull]
        public static string IMPORT_SKETCH([NotNull] object arg0) { return RC.GetStr("IMPORT_SKETCH", arg0); }

        [NotNull]
        public static string IMPORT_WITH_LABEL([NotNull] object arg0) { return RC.GetStr("IMPORT_WITH_LABEL", arg0); }

        /// <summary>
        /// IMPORTANT_DATE starts with the same letters as the IMPORT_ members but is a separate
        /// key. A search on the IMPORT_ prefix does not find it, because an A stands where those
        /// keys have an underscore.
        /// </summary>
        [NotNull]
        public static string IMPORTANT_DATE { get { return RC.GetStr("IMPORTANT_DATE"); } }

        [NotNull]
        public static string IMPORTING_DATA { get { return RC.GetStr("IMPORTING_DATA"); } }

        [NotNull]
        public static string IMPORTING_FROM { get { return RC.GetStr("IMPORTING_FROM"); } }

        [NotNull]
        public static string IN_PROGRESS_ESTIMATE_TO_XACTNET_SUCCESS { get { return RC.GetStr("IN_PROGRESS_ESTIMATE_TO_XACTNET_SUCCESS"); } }

        [NotNull]
        public static string INBOX_MUST_BE_EMPTY_TO_RUN_SERVICE_PACK { get { return RC.GetStr("INBOX_MUST_BE_EMPTY_TO_RUN_SERVICE_PACK"); } }

        [NotNull]
        public static string INCH_ABBREVIATION { get { return RC.GetStr("INCH_ABBREVIATION"); } }

        [NotNull]
        public static string INCL_RAILING_CONSTRUCTION { get { return RC.GetStr("INCL_RAILING_CONSTRUCTION"); } }

        [NotNull]
        public static string INCL_STAIRCASE_FRAMING { get { return RC.GetStr("INCL_STAIRCASE_FRAMING"); } }

        [NotNull]
        public static string INCLUDE_FOLLOWING { get { return RC.GetStr("INCLUDE_FOLLOWING"); } }

        [NotNull]
        public static string INCLUDE_TOC { get { return RC.GetStr("INCLUDE_TOC"); } }

        [NotNull]
        public static string INDEX { get { return RC.GetStr("INDEX"); } }

        [NotNull]
        public static string INIT_INSP_REP_BORAD_UP { get { return RC.GetStr("INIT_INSP_REP_BORAD_UP"); } }

        [NotNull]
        public static string INIT_INSP_REP_DEBRIS { get { return RC.GetStr("INIT_INSP_REP_DEBRIS"); } }

        [NotNull]
        public static string INIT_INSP_REP_FLOOR { get { return RC.GetStr("INIT_INSP_REP_FLOOR"); } }

        [NotNull]
        public static string INIT_INSP_REP_INTEXT_WALLS { get { return RC.GetStr("INIT_INSP_REP_INTEXT_WALLS"); } }

        [NotNull]
        public static string INIT_INSP_REP_LEAD_PNT { get { return RC.GetStr("INIT_INSP_REP_LEAD_PNT"); } }

        [NotNull]
        public static string INIT_INSP_REP_ROOF { get { return RC.GetStr("INIT_INSP_REP_ROOF"); } }

        [NotNull]
        public static string INIT_INSP_REP_SEC_PROP { get { return RC.GetStr("INIT_INSP_REP_SEC_PROP"); } }

        [NotNull]
        public static string INIT_INSP_REP_SUMP { get { return RC.GetStr("INIT_INSP_REP_SUMP"); } }

        [NotNull]
        public static string INIT_INSP_REP_WINTER { get { return RC.GetStr("INIT_INSP_REP_WINTER"); } }

        [NotNull]
        public static string INIT_INSP_REP_YARD { get { return RC.GetStr("INIT_INSP_REP_YARD"); } }

        [NotNull]
        public static string INITIAL_COV_DATE_OUT_OF_ORDER { get { return RC.GetStr("INITIAL_COV_DATE_OUT_OF_ORDER"); } }

        [NotNull]
        public static string INS_COMP_INFO { get { return RC.GetStr("INS_COMP_INFO"); } }

        [NotNull]
        public static string INSERT_AS_REFERENCE { get { return RC.GetStr("INSERT_AS_REFERENCE"); } }

        [NotNull]
        public static string INSERT_AS_UNDERLAY { get { return RC.GetStr("INSERT_AS_UNDERLAY"); } }

        /// <summary>
        /// This is the only member whose key text differs from its name. The key contains a # sign
        /// and the brace groups {0} and {1}, which cannot appear in a C# identifier, so the name
        /// replaces them. Find the entry by the literal key, not by the member name. arg0 and arg1
        /// are passed in that order.
        /// </summary>
        [NotNull]
        public static string INSERT_DISK_NUMBER0_IN_DRIVE_1([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("INSERT_DISK_#{0}_IN_DRIVE_{1}", arg0, arg1); }

        [NotNull]
        public static string INSPECT { get { return RC.GetStr("INSPECT"); } }

        [NotNull]
        public static string INSPECT_ECS { get { return RC.GetStr("INSPECT_ECS"); } }

        [NotNull]
        public static string INSPECT_ECS_DOWNLOAD { get { return RC.GetStr("INSPECT_ECS_DOWNLOAD"); } }

        [NotNull]
        public static string INSPECT_ENTER_GCOP { get { return RC.GetStr("INSPECT_ENTER_GCOP"); } }

        [NotNull]
        public static string INSPECT_GCOP { get { return RC.GetStr("INSPECT_GCOP"); } }

        [NotNull]
        public static string INSPECT_GENERAL_CONTRACTOR_OVERHEAD { get { return RC.GetStr("INSPECT_GENERAL_CONTRACTOR_OVERHEAD"); } }

        [NotNull]
        public static string INSPECT_GENERAL_CONTRACTOR_PROFIT { get { return RC.GetStr("INSPECT_GENERAL_CONTRACTOR_PROFIT"); } }

        [NotNull]
        public static string INSPECT_ONLY { get { return RC.GetStr("INSPECT_ONLY"); } }

        [NotNull]
        public static string INSPECT_WITHOUT_ADDING_GCOP { get { return RC.GetStr("INSPECT_WITHOUT_ADDING_GCOP"); } }

        [NotNull]
        public static string INSPECTION_AND_REPAIR { get { return RC.GetStr("INSPECTION_AND_REPAIR"); } }

        [NotNull]
        public static string INSPECTION_BEGIN { get { return RC.GetStr("INSPECTION_BEGIN"); } }

        [NotNull]
        public static string INSPECTION_COMPLETED_OK { get { return RC.GetStr("INSPECTION_COMPLETED_OK"); } }

        [NotNull]
        public static string INSPECTION_MAKE_CORRECTION { get { return RC.GetStr("INSPECTION_MAKE_CORRECTION"); } }

        /// <summary>
        /// This member takes arg0, while its two INSPECTION_NAV_ neighbours are properties. The
        /// three share a name prefix but cannot be swapped at call sites.
        /// </summary>
        [NotNull]
        public static string INSPECTION_NAV_PROFILE_VIOLATIONS([NotNull] object arg0) { return RC.GetStr("INSPECTION_NAV_PROFILE_VIOLATIONS", arg0); }

        [NotNull]
        public static string INSPECTION_NAV_REQUIRED_FIELDS { get { return RC.GetStr("INSPECTION_NAV_REQUIRED_FIELDS"); } }

        [NotNull]
        public static string INSPECTION_NAV_XACT_VIOLATIONS { get { return RC.GetStr("INSPECTION_NAV_XACT_VIOLATIONS"); } }

        [NotNull]
        public static string INSPECTION_ONLY { get { return RC.GetStr("INSPECTION_ONLY"); } }

        [NotNull]
        public static string INSPECTION_SELECTION { get { return RC.GetStr("INSPECTION_SELECTION"); } }

        [NotNull]
        public static string INSPECTION_TYPE_REQUIRED { get { return RC.GetStr("INSPECTION_TYPE_REQUIRED"); } }

        /// <summary>
        /// Of the three INSPECTION_VIOLATIONS_ members, only this one takes a value, and arg0 goes
        /// after the key.
        /// </summary>
        [NotNull]
        public static string INSPECTION_VIOLATIONS_APPLY_IGNORE_TO_ALL([NotNull] object arg0) { return RC.GetStr("INSPECTION_VIOLATIONS_APPLY_IGNORE_TO_ALL", arg0); }

        [NotNull]
        public static string INSPECTION_VIOLATIONS_FOUND { get { return RC.GetStr("INSPECTION_VIOLATIONS_FOUND"); } }

        [NotNull]
        public static string INSPECTION_VIOLATIONS_HOWTO { get { return RC.GetStr("INSPECTION_VIOLATIONS_HOWTO"); } }

        [NotNull]
        public static string INSPECTION_WRITER_TITLE { get { return RC.GetStr("INSPECTION_WRITER_TITLE"); } }

        [NotNull]
        public static string INSTALL_NEW_PROFILES_SUCCEEDED { get { return RC.GetStr("INSTALL_NEW_PROFILES_SUCCEEDED"); } }

        /// <summary>
        /// Like the other properties, this read returns the RC.GetStr result directly. RS adds no
        /// caching or fallback, so any handling of a key with no entry is left to RC.GetStr. A new
        /// entry follows the same shape: a property for a key read alone, or a method when values
        /// must go after the key.
        /// </summary>
        [NotNull]
        public static string INSTANCE_LOCKED { get { return RC.GetStr("INSTANCE_LOCKED"); } }
    }
}
