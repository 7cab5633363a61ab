/*
 * Exposes display strings as static members of RS. Each member passes a fixed key to RC.GetStr and
 * returns that call's result unchanged; the key is a literal identical to the member's own name.
 * Members that take no values are read-only properties. Members that take one or two object
 * arguments are methods that pass them after the key, in declaration order. Nothing is cached, so
 * every property read or method call makes a fresh RC.GetStr call. The class is static and
 * partial, so it holds no instance state, and other parts may add members whose names must not
 * repeat these.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.Res
{
    /// <summary>
    /// INTERNAL USE: String constants for the Data Components.
    /// </summary>
    public static partial class RS
    {
        /// <summary>
        /// The XM_UI_QBEXP keys begin here and run through XM_UI_QBEXP_USE_NEW_NAME_BLANK. A call
        /// with a value v makes RC.GetStr receive the literal key followed by v. Because the
        /// parameter is object, a value-type argument such as an int is boxed before it is passed.
        /// </summary>
        [NotNull]
        public static string XM_UI_QBEXP_COULD_NOT_RETRIEVE_JOB_SEL([NotNull] object arg0) => RC.GetStr("XM_UI_QBEXP_COULD_NOT_RETRIEVE_JOB_SEL", arg0);

        /// <summary>
        /// This is a property rather than a method, yet each read runs the expression body again.
        /// Nothing here keeps an earlier result, so no two reads are guaranteed to share one string
        /// instance.
        /// </summary>
        [NotNull]
        public static string XM_UI_QBEXP_DEF_COMPANY_NOT_FOUND => RC.GetStr("XM_UI_QBEXP_DEF_COMPANY_NOT_FOUND");

        /// <summary>
        /// The [NotNull] marks on the parameters and on the return are attribute metadata only.
        /// Nothing in these bodies tests an argument, so a null passed in reaches RC.GetStr as it
        /// is.
        /// </summary>
        [NotNull]
        public static string XM_UI_QBEXP_ERR_CONNECT_QB_NEW_CUST([NotNull] object arg0) => RC.GetStr("XM_UI_QBEXP_ERR_CONNECT_QB_NEW_CUST", arg0);

        /// <summary>
        /// This key differs from the one above only in its final word. The two entries are
        /// independent, and changing one literal leaves the other untouched.
        /// </summary>
        [NotNull]
        public static string XM_UI_QBEXP_ERR_CONNECT_QB_NEW_JOB([NotNull] object arg0) => RC.GetStr("XM_UI_QBEXP_ERR_CONNECT_QB_NEW_JOB", arg0);

        /// <summary>
        /// This key and the XM_UI_QBEXP_ERR_XFR_EST_QB_NO_MSG property below are separate entries.
        /// This method forwards one argument and the property forwards none, so a caller picks
        /// between them by whether it has a value to supply.
        /// </summary>
        [NotNull]
        public static string XM_UI_QBEXP_ERR_XFR_EST_QB([NotNull] object arg0) => RC.GetStr("XM_UI_QBEXP_ERR_XFR_EST_QB", arg0);

        [NotNull]
        public static string XM_UI_QBEXP_ERR_XFR_EST_QB_NO_MSG => RC.GetStr("XM_UI_QBEXP_ERR_XFR_EST_QB_NO_MSG");

        [NotNull]
        public static string XM_UI_QBEXP_EXIST_JOB_SEL_ONE => RC.GetStr("XM_UI_QBEXP_EXIST_JOB_SEL_ONE");

        /// <summary>
        /// The single argument is forwarded as the only value after the key. A caller that has two
        /// values cannot pass both through this member.
        /// </summary>
        [NotNull]
        public static string XM_UI_QBEXP_INTERNAL_ERR_ACCT_FORM([NotNull] object arg0) => RC.GetStr("XM_UI_QBEXP_INTERNAL_ERR_ACCT_FORM", arg0);

        [NotNull]
        public static string XM_UI_QBEXP_ITEM_SETUP => RC.GetStr("XM_UI_QBEXP_ITEM_SETUP");

        [NotNull]
        public static string XM_UI_QBEXP_JOB_EXISTS_QB => RC.GetStr("XM_UI_QBEXP_JOB_EXISTS_QB");

        [NotNull]
        public static string XM_UI_QBEXP_LOAD_CUST_SELE => RC.GetStr("XM_UI_QBEXP_LOAD_CUST_SELE");

        [NotNull]
        public static string XM_UI_QBEXP_LOADING_JOB_SEL => RC.GetStr("XM_UI_QBEXP_LOADING_JOB_SEL");

        [NotNull]
        public static string XM_UI_QBEXP_MUST_SETUP_QB_BEFORE_XFR => RC.GetStr("XM_UI_QBEXP_MUST_SETUP_QB_BEFORE_XFR");

        [NotNull]
        public static string XM_UI_QBEXP_NEW_JOB_NAME_BLANK => RC.GetStr("XM_UI_QBEXP_NEW_JOB_NAME_BLANK");

        /// <summary>
        /// The method here takes one argument. The XM_UI_QBEXP_NOT_CONNECT_QB_COMPANY property
        /// further down has a longer key and takes none, and the two do not share a lookup.
        /// </summary>
        [NotNull]
        public static string XM_UI_QBEXP_NOT_CONNECT_QB([NotNull] object arg0) => RC.GetStr("XM_UI_QBEXP_NOT_CONNECT_QB", arg0);

        [NotNull]
        public static string XM_UI_QBEXP_NOT_CONNECT_QB_COMPANY => RC.GetStr("XM_UI_QBEXP_NOT_CONNECT_QB_COMPANY");

        /// <summary>
        /// The member name and its key literal share the spelling RETREIVE. Renaming the member
        /// does not change the literal, so name and key would then differ. Editing the literal
        /// alone changes which key RC.GetStr receives.
        /// </summary>
        [NotNull]
        public static string XM_UI_QBEXP_NOT_RETREIVE_CUST_SEL_QB([NotNull] object arg0) => RC.GetStr("XM_UI_QBEXP_NOT_RETREIVE_CUST_SEL_QB", arg0);

        [NotNull]
        public static string XM_UI_QBEXP_PREV_EST_COMPANY_NOT_FOUND => RC.GetStr("XM_UI_QBEXP_PREV_EST_COMPANY_NOT_FOUND");

        [NotNull]
        public static string XM_UI_QBEXP_QB_CUST_EXISTS_CHANGE_NAME => RC.GetStr("XM_UI_QBEXP_QB_CUST_EXISTS_CHANGE_NAME");

        [NotNull]
        public static string XM_UI_QBEXP_QB_SETUP_DATA_IN_USE => RC.GetStr("XM_UI_QBEXP_QB_SETUP_DATA_IN_USE");

        /// <summary>
        /// This key and XM_UI_QBEXP_USE_NEW_NAME_BLANK below differ in their middle words. Each
        /// property holds its own literal, so one can be renamed without affecting the other.
        /// </summary>
        [NotNull]
        public static string XM_UI_QBEXP_USE_EXIST_SEL_ONE => RC.GetStr("XM_UI_QBEXP_USE_EXIST_SEL_ONE");

        [NotNull]
        public static string XM_UI_QBEXP_USE_NEW_NAME_BLANK => RC.GetStr("XM_UI_QBEXP_USE_NEW_NAME_BLANK");

        /// <summary>
        /// This is the only XM_UI_SETDEF key and takes two arguments. arg0 is forwarded before
        /// arg1. Since both are typed object, swapping them at a call site passes type checking and
        /// reverses their order in the RC.GetStr call.
        /// </summary>
        [NotNull]
        public static string XM_UI_SETDEF_PRESS_OK_BUTTON_SET_EMPTY([NotNull] object arg0, [NotNull] object arg1) => RC.GetStr("XM_UI_SETDEF_PRESS_OK_BUTTON_SET_EMPTY", arg0, arg1);

        /// <summary>
        /// The XM_UI_XTS keys start here and continue to XM_UI_XTS_WARNING_RANGE_MISSING. The three
        /// BEF_EDIT_VALID members each forward one argument, and their keys differ only in the last
        /// word: BEG, END, PERCT.
        /// </summary>
        [NotNull]
        public static string XM_UI_XTS_BEF_EDIT_VALID_BEG([NotNull] object arg0) => RC.GetStr("XM_UI_XTS_BEF_EDIT_VALID_BEG", arg0);

        [NotNull]
        public static string XM_UI_XTS_BEF_EDIT_VALID_END([NotNull] object arg0) => RC.GetStr("XM_UI_XTS_BEF_EDIT_VALID_END", arg0);

        [NotNull]
        public static string XM_UI_XTS_BEF_EDIT_VALID_PERCT([NotNull] object arg0) => RC.GetStr("XM_UI_XTS_BEF_EDIT_VALID_PERCT", arg0);

        /// <summary>
        /// This key and XM_UI_XTS_END_LESS_THAN_BEG further down are distinct literals. Neither is
        /// built from the other, so each must be kept in step with its own member name.
        /// </summary>
        [NotNull]
        public static string XM_UI_XTS_BEG_GREATER_THAN_END => RC.GetStr("XM_UI_XTS_BEG_GREATER_THAN_END");

        [NotNull]
        public static string XM_UI_XTS_BEGIN_DOLLAR_AMT => RC.GetStr("XM_UI_XTS_BEGIN_DOLLAR_AMT");

        /// <summary>
        /// XM_UI_XTS_CANNOT_DEL, XM_UI_XTS_DEL_CONFIRM and XM_UI_XTS_DEL_ROW are three independent
        /// properties. Their keys only share the DEL fragment.
        /// </summary>
        [NotNull]
        public static string XM_UI_XTS_CANNOT_DEL => RC.GetStr("XM_UI_XTS_CANNOT_DEL");

        [NotNull]
        public static string XM_UI_XTS_DEL_CONFIRM => RC.GetStr("XM_UI_XTS_DEL_CONFIRM");

        [NotNull]
        public static string XM_UI_XTS_DEL_ROW => RC.GetStr("XM_UI_XTS_DEL_ROW");

        [NotNull]
        public static string XM_UI_XTS_END_LESS_THAN_BEG => RC.GetStr("XM_UI_XTS_END_LESS_THAN_BEG");

        [NotNull]
        public static string XM_UI_XTS_ENDING_DOLLAR_AMT => RC.GetStr("XM_UI_XTS_ENDING_DOLLAR_AMT");

        [NotNull]
        public static string XM_UI_XTS_ENDING_PERCT_RATE => RC.GetStr("XM_UI_XTS_ENDING_PERCT_RATE");

        /// <summary>
        /// The INVALID_BEG_AMOUNT, INVALID_END_AMOUNT and INVALID_PERC methods each take exactly
        /// one argument. They form a second set beside the BEF_EDIT_VALID members above, and the
        /// two sets do not share keys.
        /// </summary>
        [NotNull]
        public static string XM_UI_XTS_INVALID_BEG_AMOUNT([NotNull] object arg0) => RC.GetStr("XM_UI_XTS_INVALID_BEG_AMOUNT", arg0);

        [NotNull]
        public static string XM_UI_XTS_INVALID_END_AMOUNT([NotNull] object arg0) => RC.GetStr("XM_UI_XTS_INVALID_END_AMOUNT", arg0);

        [NotNull]
        public static string XM_UI_XTS_INVALID_PERC([NotNull] object arg0) => RC.GetStr("XM_UI_XTS_INVALID_PERC", arg0);

        [NotNull]
        public static string XM_UI_XTS_MISSING_VALUES => RC.GetStr("XM_UI_XTS_MISSING_VALUES");

        /// <summary>
        /// The _FALL and _RESULT variants each forward one argument under their own key. A caller
        /// chooses one of the two members, since nothing here selects between them.
        /// </summary>
        [NotNull]
        public static string XM_UI_XTS_NOT_CORRECTED_VALUATION_FALL([NotNull] object arg0) => RC.GetStr("XM_UI_XTS_NOT_CORRECTED_VALUATION_FALL", arg0);

        [NotNull]
        public static string XM_UI_XTS_NOT_CORRECTED_VALUATION_RESULT([NotNull] object arg0) => RC.GetStr("XM_UI_XTS_NOT_CORRECTED_VALUATION_RESULT", arg0);

        [NotNull]
        public static string XM_UI_XTS_RANGE_ALREADY_COVERED([NotNull] object arg0) => RC.GetStr("XM_UI_XTS_RANGE_ALREADY_COVERED", arg0);

        /// <summary>
        /// This method takes an argument. The XM_UI_XTS_RESET_DEFAULTS property below takes none
        /// and uses a different key, so the two are not overloads of one entry.
        /// </summary>
        [NotNull]
        public static string XM_UI_XTS_REPLACE_ALL_DATA_WITH_DEF([NotNull] object arg0) => RC.GetStr("XM_UI_XTS_REPLACE_ALL_DATA_WITH_DEF", arg0);

        [NotNull]
        public static string XM_UI_XTS_RESET_DEFAULTS => RC.GetStr("XM_UI_XTS_RESET_DEFAULTS");

        [NotNull]
        public static string XM_UI_XTS_WARNING_RANGE_MISSING => RC.GetStr("XM_UI_XTS_WARNING_RANGE_MISSING");

        /// <summary>
        /// The IXRERIO keys begin here. Their literals, including digit-only suffixes like this one
        /// and IXRERIO_201, must match the member name character for character for name and key to
        /// stay equal.
        /// </summary>
        [NotNull]
        public static string IXRERIO_101 => RC.GetStr("IXRERIO_101");

        [NotNull]
        public static string IXRERIO_201 => RC.GetStr("IXRERIO_201");

        [NotNull]
        public static string IXRERIO_ADD => RC.GetStr("IXRERIO_ADD");

        [NotNull]
        public static string IXRERIO_ADD_USER => RC.GetStr("IXRERIO_ADD_USER");

        [NotNull]
        public static string IXRERIO_ADDRESS_GROUPS => RC.GetStr("IXRERIO_ADDRESS_GROUPS");

        /// <summary>
        /// Both arguments are forwarded in declaration order after the key. For example,
        /// IXRERIO_ALREADY_EXISTS(a, b) makes RC.GetStr receive the key, then a, then b.
        /// </summary>
        [NotNull]
        public static string IXRERIO_ALREADY_EXISTS([NotNull] object arg0, [NotNull] object arg1) => RC.GetStr("IXRERIO_ALREADY_EXISTS", arg0, arg1);

        [NotNull]
        public static string IXRERIO_AREA_OF_FACE => RC.GetStr("IXRERIO_AREA_OF_FACE");

        [NotNull]
        public static string IXRERIO_CALC => RC.GetStr("IXRERIO_CALC");

        [NotNull]
        public static string IXRERIO_CANCEL_CONFIRM => RC.GetStr("IXRERIO_CANCEL_CONFIRM");

        [NotNull]
        public static string IXRERIO_CAT => RC.GetStr("IXRERIO_CAT");

        [NotNull]
        public static string IXRERIO_CLOUD => RC.GetStr("IXRERIO_CLOUD");

        [NotNull]
        public static string IXRERIO_COMPANY_ID => RC.GetStr("IXRERIO_COMPANY_ID");

        [NotNull]
        public static string IXRERIO_COMPLETE => RC.GetStr("IXRERIO_COMPLETE");

        [NotNull]
        public static string IXRERIO_CONTACT_ADJ_FCN => RC.GetStr("IXRERIO_CONTACT_ADJ_FCN");

        [NotNull]
        public static string IXRERIO_CONTACT_ADJ_NUMBER => RC.GetStr("IXRERIO_CONTACT_ADJ_NUMBER");

        [NotNull]
        public static string IXRERIO_COUNT => RC.GetStr("IXRERIO_COUNT");

        [NotNull]
        public static string IXRERIO_DATE => RC.GetStr("IXRERIO_DATE");

        [NotNull]
        public static string IXRERIO_DEPRECIATION => RC.GetStr("IXRERIO_DEPRECIATION");

        [NotNull]
        public static string IXRERIO_DESC => RC.GetStr("IXRERIO_DESC");

        [NotNull]
        public static string IXRERIO_DUPLICATE => RC.GetStr("IXRERIO_DUPLICATE");

        [NotNull]
        public static string IXRERIO_EDIT => RC.GetStr("IXRERIO_EDIT");

        [NotNull]
        public static string IXRERIO_EDIT_USER => RC.GetStr("IXRERIO_EDIT_USER");

        [NotNull]
        public static string IXRERIO_EMAIL => RC.GetStr("IXRERIO_EMAIL");

        [NotNull]
        public static string IXRERIO_EMAIL_ADDRESS => RC.GetStr("IXRERIO_EMAIL_ADDRESS");

        /// <summary>
        /// IXRERIO_EXCEL_TEMPLATE_MENU here and IXRERIO_WORD_TEMPLATE_MENU further down each take
        /// one argument under separate keys. Neither member calls the other.
        /// </summary>
        [NotNull]
        public static string IXRERIO_EXCEL_TEMPLATE_MENU([NotNull] object arg0) => RC.GetStr("IXRERIO_EXCEL_TEMPLATE_MENU", arg0);

        /// <summary>
        /// Two arguments pass through in order, as with IXRERIO_NEW_USER_MESSAGE below. These two
        /// members have identical parameter shapes but different keys.
        /// </summary>
        [NotNull]
        public static string IXRERIO_EXISTING_USER_MESSAGE([NotNull] object arg0, [NotNull] object arg1) => RC.GetStr("IXRERIO_EXISTING_USER_MESSAGE", arg0, arg1);

        [NotNull]
        public static string IXRERIO_FILE_DOES_NOT_EXIST([NotNull] object arg0) => RC.GetStr("IXRERIO_FILE_DOES_NOT_EXIST", arg0);

        [NotNull]
        public static string IXRERIO_GENERATE_EMAIL => RC.GetStr("IXRERIO_GENERATE_EMAIL");

        /// <summary>
        /// This key and IXRERIO_HIP_LOWER_CASE are separate entries. No casing is computed here,
        /// and each property returns whatever RC.GetStr yields for its own key.
        /// </summary>
        [NotNull]
        public static string IXRERIO_HIP => RC.GetStr("IXRERIO_HIP");

        [NotNull]
        public static string IXRERIO_HIP_LOWER_CASE => RC.GetStr("IXRERIO_HIP_LOWER_CASE");

        [NotNull]
        public static string IXRERIO_IN_PROGRESS => RC.GetStr("IXRERIO_IN_PROGRESS");

        [NotNull]
        public static string IXRERIO_INFO_RENAME => RC.GetStr("IXRERIO_INFO_RENAME");

        /// <summary>
        /// IXRERIO_INSUF_PRIV and IXRERIO_INSUF_PRIV_MSG are distinct keys with no arguments. A
        /// caller that needs both reads two properties and gets two RC.GetStr calls.
        /// </summary>
        [NotNull]
        public static string IXRERIO_INSUF_PRIV => RC.GetStr("IXRERIO_INSUF_PRIV");

        [NotNull]
        public static string IXRERIO_INSUF_PRIV_MSG => RC.GetStr("IXRERIO_INSUF_PRIV_MSG");

        [NotNull]
        public static string IXRERIO_ITEM_ADDED => RC.GetStr("IXRERIO_ITEM_ADDED");

        [NotNull]
        public static string IXRERIO_ITEMID => RC.GetStr("IXRERIO_ITEMID");

        [NotNull]
        public static string IXRERIO_LIN_ATTACH_PAD => RC.GetStr("IXRERIO_LIN_ATTACH_PAD");

        [NotNull]
        public static string IXRERIO_MENU_WINDOW => RC.GetStr("IXRERIO_MENU_WINDOW");

        [NotNull]
        public static string IXRERIO_NAME => RC.GetStr("IXRERIO_NAME");

        [NotNull]
        public static string IXRERIO_NEW_COVERAGE => RC.GetStr("IXRERIO_NEW_COVERAGE");

        [NotNull]
        public static string IXRERIO_NEW_USER_MESSAGE([NotNull] object arg0, [NotNull] object arg1) => RC.GetStr("IXRERIO_NEW_USER_MESSAGE", arg0, arg1);

        [NotNull]
        public static string IXRERIO_NOT_REGISTERED => RC.GetStr("IXRERIO_NOT_REGISTERED");

        [NotNull]
        public static string IXRERIO_NUMBER_OF_SQUARES_OF_FACE => RC.GetStr("IXRERIO_NUMBER_OF_SQUARES_OF_FACE");

        [NotNull]
        public static string IXRERIO_PHONE_NUMBER => RC.GetStr("IXRERIO_PHONE_NUMBER");

        [NotNull]
        public static string IXRERIO_PLEASE_WAIT => RC.GetStr("IXRERIO_PLEASE_WAIT");

        [NotNull]
        public static string IXRERIO_PROCESSING => RC.GetStr("IXRERIO_PROCESSING");

        [NotNull]
        public static string IXRERIO_PROFILE => RC.GetStr("IXRERIO_PROFILE");

        [NotNull]
        public static string IXRERIO_PROJ_MERGE_COMPLETED_PROJ_SELECTED => RC.GetStr("IXRERIO_PROJ_MERGE_COMPLETED_PROJ_SELECTED");

        [NotNull]
        public static string IXRERIO_PROJ_MERGE_PROJ_SELECTED => RC.GetStr("IXRERIO_PROJ_MERGE_PROJ_SELECTED");

        [NotNull]
        public static string IXRERIO_QTY => RC.GetStr("IXRERIO_QTY");

        [NotNull]
        public static string IXRERIO_REMOVE_ITEM => RC.GetStr("IXRERIO_REMOVE_ITEM");

        /// <summary>
        /// The _FIXING key extends the one above it but is looked up on its own. Editing the
        /// shorter literal does not alter the longer one.
        /// </summary>
        [NotNull]
        public static string IXRERIO_REP_UI_MORE_THAN_ONE_BODY => RC.GetStr("IXRERIO_REP_UI_MORE_THAN_ONE_BODY");

        [NotNull]
        public static string IXRERIO_REP_UI_MORE_THAN_ONE_BODY_FIXING => RC.GetStr("IXRERIO_REP_UI_MORE_THAN_ONE_BODY_FIXING");

        [NotNull]
        public static string IXRERIO_REP_UI_XML_FILTER => RC.GetStr("IXRERIO_REP_UI_XML_FILTER");

        [NotNull]
        public static string IXRERIO_REPRICE => RC.GetStr("IXRERIO_REPRICE");

        [NotNull]
        public static string IXRERIO_ROOM => RC.GetStr("IXRERIO_ROOM");

        [NotNull]
        public static string IXRERIO_RUNNING => RC.GetStr("IXRERIO_RUNNING");

        [NotNull]
        public static string IXRERIO_SEARCH => RC.GetStr("IXRERIO_SEARCH");

        [NotNull]
        public static string IXRERIO_SECURITY_GROUPS => RC.GetStr("IXRERIO_SECURITY_GROUPS");

        [NotNull]
        public static string IXRERIO_SEL => RC.GetStr("IXRERIO_SEL");

        [NotNull]
        public static string IXRERIO_SSO_USERNAME => RC.GetStr("IXRERIO_SSO_USERNAME");

        [NotNull]
        public static string IXRERIO_SURFACE_AREA => RC.GetStr("IXRERIO_SURFACE_AREA");

        /// <summary>
        /// IXRERIO_TBL_ARC_EST_NOT_FOUND and IXRERIO_TBL_EST_NOT_FOUND differ only by the ARC
        /// fragment. Each forwards a single argument.
        /// </summary>
        [NotNull]
        public static string IXRERIO_TBL_ARC_EST_NOT_FOUND([NotNull] object arg0) => RC.GetStr("IXRERIO_TBL_ARC_EST_NOT_FOUND", arg0);

        [NotNull]
        public static string IXRERIO_TBL_EST_NOT_FOUND([NotNull] object arg0) => RC.GetStr("IXRERIO_TBL_EST_NOT_FOUND", arg0);

        [NotNull]
        public static string IXRERIO_TBL_FLTR_NOT_SET => RC.GetStr("IXRERIO_TBL_FLTR_NOT_SET");

        [NotNull]
        public static string IXRERIO_TBL_ITEM_NOT_FOUND([NotNull] object arg0) => RC.GetStr("IXRERIO_TBL_ITEM_NOT_FOUND", arg0);

        /// <summary>
        /// This is the only TBL entry with two arguments. arg0 goes before arg1, and an
        /// object-typed swap at a call site is not rejected.
        /// </summary>
        [NotNull]
        public static string IXRERIO_TBL_LOCKED_BY([NotNull] object arg0, [NotNull] object arg1) => RC.GetStr("IXRERIO_TBL_LOCKED_BY", arg0, arg1);

        [NotNull]
        public static string IXRERIO_TBL_PL_EXT_MOD([NotNull] object arg0) => RC.GetStr("IXRERIO_TBL_PL_EXT_MOD", arg0);

        [NotNull]
        public static string IXRERIO_TBL_PL_NOT_FOUND([NotNull] object arg0) => RC.GetStr("IXRERIO_TBL_PL_NOT_FOUND", arg0);

        [NotNull]
        public static string IXRERIO_TEMPORARY_PASSWORD => RC.GetStr("IXRERIO_TEMPORARY_PASSWORD");

        [NotNull]
        public static string IXRERIO_TO => RC.GetStr("IXRERIO_TO");

        [NotNull]
        public static string IXRERIO_TOTAL_PERIM_LEN => RC.GetStr("IXRERIO_TOTAL_PERIM_LEN");

        [NotNull]
        public static string IXRERIO_UI_EQUIPMENT => RC.GetStr("IXRERIO_UI_EQUIPMENT");

        [NotNull]
        public static string IXRERIO_UI_HOMEOWNER_LABOR => RC.GetStr("IXRERIO_UI_HOMEOWNER_LABOR");

        [NotNull]
        public static string IXRERIO_UI_LABOR => RC.GetStr("IXRERIO_UI_LABOR");

        [NotNull]
        public static string IXRERIO_UI_LOW_CODE => RC.GetStr("IXRERIO_UI_LOW_CODE");

        [NotNull]
        public static string IXRERIO_UI_LOW_DESC => RC.GetStr("IXRERIO_UI_LOW_DESC");

        [NotNull]
        public static string IXRERIO_UI_LOW_PROCESS_EMPTY => RC.GetStr("IXRERIO_UI_LOW_PROCESS_EMPTY");

        [NotNull]
        public static string IXRERIO_UI_LOW_TEXT => RC.GetStr("IXRERIO_UI_LOW_TEXT");

        [NotNull]
        public static string IXRERIO_UI_MATERIAL => RC.GetStr("IXRERIO_UI_MATERIAL");

        [NotNull]
        public static string IXRERIO_UI_MSG_DLG_TOO_MANY_CHARS => RC.GetStr("IXRERIO_UI_MSG_DLG_TOO_MANY_CHARS");

        [NotNull]
        public static string IXRERIO_UNABLE_TO_FIND_REGISTRY_KEYS => RC.GetStr("IXRERIO_UNABLE_TO_FIND_REGISTRY_KEYS");

        [NotNull]
        public static string IXRERIO_USERNAME => RC.GetStr("IXRERIO_USERNAME");

        [NotNull]
        public static string IXRERIO_WASTE => RC.GetStr("IXRERIO_WASTE");

        [NotNull]
        public static string IXRERIO_WELCOME_TO_ONLINE => RC.GetStr("IXRERIO_WELCOME_TO_ONLINE");

        [NotNull]
        public static string IXRERIO_WHATSNEW => RC.GetStr("IXRERIO_WHATSNEW");

        [NotNull]
        public static string IXRERIO_WOOD => RC.GetStr("IXRERIO_WOOD");

        [NotNull]
        public static string IXRERIO_WORD_TEMPLATE_MENU([NotNull] object arg0) => RC.GetStr("IXRERIO_WORD_TEMPLATE_MENU", arg0);

        /// <summary>
        /// Members are reached by name, so their order in the file has no effect on lookups. This
        /// entry and IXRERIO_FENDANEX_ID below sit after WORD_TEMPLATE_MENU without any change in
        /// behaviour.
        /// </summary>
        [NotNull]
        public static string IXRERIO_JALTEREL_ID => RC.GetStr("IXRERIO_JALTEREL_ID");

        [NotNull]
        public static string IXRERIO_FENDANEX_ID => RC.GetStr("IXRERIO_FENDANEX_ID");

        [NotNull]
        public static string IXRERIO_XFR_CONTENTS => RC.GetStr("IXRERIO_XFR_CONTENTS");

        [NotNull]
        public static string IXRERIO_XFR_CONTRACTOR => RC.GetStr("IXRERIO_XFR_CONTRACTOR");

        [NotNull]
        public static string IXRERIO_XFR_DIV_TYPE_MISMATCH => RC.GetStr("IXRERIO_XFR_DIV_TYPE_MISMATCH");

        [NotNull]
        public static string IXRERIO_XFR_DWELLING => RC.GetStr("IXRERIO_XFR_DWELLING");

        /// <summary>
        /// A new entry follows the same shape: the attribute, a member name, a key literal equal to
        /// that name, and one object parameter for each value forwarded.
        /// </summary>
        [NotNull]
        public static string IXRERIO_XFR_ERR_CALC_SALES_TAX([NotNull] object arg0) => RC.GetStr("IXRERIO_XFR_ERR_CALC_SALES_TAX", arg0);

    }
}
