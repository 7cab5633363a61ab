/*
 * Exposes a fixed set of text keys as static members, each of which passes its own key string to
 * RC.GetStr and returns that call's String result unchanged. Plain members are read-only
 * properties with no arguments. Members that take arg0 are methods that pack that one argument
 * into a new one-element Object array and pass it along with the key. RS keeps no fields, caches
 * nothing and needs no call order, so every access is a separate call into RC.GetStr. In every
 * member shown, the key literal is spelled exactly like the member name.
 */
using System;

using Core.Sys;

namespace Ixrerio.Data.Res {
public static partial class RS {

        /// <summary>
        /// Each getter runs again on every read, so two reads of WO_UI_SL_COL_CONTACT make two
        /// separate RC.GetStr calls. Keeping the result in a local variable is the only way to
        /// reuse one returned String. The NotNull annotation is attached to the declared return,
        /// but this getter does no check of its own and returns whatever RC.GetStr gives back.
        /// </summary>
        [NotNull]public static String WO_UI_SL_COL_CONTACT { get { return RC.GetStr("WO_UI_SL_COL_CONTACT");}}
        [NotNull]public static String WO_UI_SL_COL_NAME { get { return RC.GetStr("WO_UI_SL_COL_NAME");}}
        [NotNull]public static String WO_UI_TOTAL { get { return RC.GetStr("WO_UI_TOTAL");}}
        [NotNull]public static String WO_UI_UNIT_COST_NA { get { return RC.GetStr("WO_UI_UNIT_COST_NA");}}
        [NotNull]public static String WO_UI_UNIT_PRICE_EXCEEDS_MAX { get { return RC.GetStr("WO_UI_UNIT_PRICE_EXCEEDS_MAX");}}
        [NotNull]public static String WO_UI_WORK_DONE_BY { get { return RC.GetStr("WO_UI_WORK_DONE_BY");}}
        /// <summary>
        /// The key literal here is spelled WO_UI_WOSL_COMAPNY, the same as the property name. The
        /// literal, not the property name, is what reaches RC.GetStr. Renaming the property leaves
        /// the requested key unchanged, while editing the literal changes the key with no compile
        /// error for any caller.
        /// </summary>
        [NotNull]public static String WO_UI_WOSL_COMAPNY { get { return RC.GetStr("WO_UI_WOSL_COMAPNY");}}
        [NotNull]public static String WO_UI_WOSL_CONTACT { get { return RC.GetStr("WO_UI_WOSL_CONTACT");}}
        /// <summary>
        /// A value travels with the key through arg0, which is wrapped in a one-element Object
        /// array built on each call. For example, WO_UI_WOSL_ERR_FIND_WO(42) boxes the int 42 and
        /// calls RC.GetStr("WO_UI_WOSL_ERR_FIND_WO", new Object[] { 42 }). Any type is accepted
        /// because the parameter is Object. The array always holds exactly one element, and arg0
        /// goes into it as given, with no conversion or null test in this code.
        /// </summary>
        [NotNull]public static String WO_UI_WOSL_ERR_FIND_WO([NotNull] Object arg0) { return RC.GetStr("WO_UI_WOSL_ERR_FIND_WO", new Object[] { arg0});}
        [NotNull]public static String WO_UI_WOSL_NAME { get { return RC.GetStr("WO_UI_WOSL_NAME");}}
        [NotNull]public static String WO_UI_WOSL_ONE_WO_SELECTED { get { return RC.GetStr("WO_UI_WOSL_ONE_WO_SELECTED");}}
        [NotNull]public static String WO_UI_WOSL_WORKORDERS { get { return RC.GetStr("WO_UI_WOSL_WORKORDERS");}}
        [NotNull]public static String WO_UI_WOWRITER_SAVE_WO { get { return RC.GetStr("WO_UI_WOWRITER_SAVE_WO");}}
        [NotNull]public static String WOOD_CAPS_FIRST { get { return RC.GetStr("WOOD_CAPS_FIRST");}}
        [NotNull]public static String WOOD_POST { get { return RC.GetStr("WOOD_POST");}}
        [NotNull]public static String WOOD_SIDING { get { return RC.GetStr("WOOD_SIDING");}}
        [NotNull]public static String WOOD_STUD { get { return RC.GetStr("WOOD_STUD");}}
        [NotNull]public static String WORD_NOT_INSTALLED_NOTICE { get { return RC.GetStr("WORD_NOT_INSTALLED_NOTICE");}}
        [NotNull]public static String WORK_HOURS { get { return RC.GetStr("WORK_HOURS");}}
        [NotNull]public static String WORK_ORDER_NAME { get { return RC.GetStr("WORK_ORDER_NAME");}}
        [NotNull]public static String WORKDAY_TIME_RANGE_INVALID { get { return RC.GetStr("WORKDAY_TIME_RANGE_INVALID");}}
        [NotNull]public static String WOULD_YOU_LIKE_A_COPY_WITH_SPACES { get { return RC.GetStr("WOULD_YOU_LIKE_A_COPY_WITH_SPACES");}}
        /// <summary>
        /// WR_ABOUT has the same one-argument shape. Passing the string "x" gives the call
        /// RC.GetStr("WR_ABOUT", new Object[] { "x" }). The array is created inside the method, so
        /// the caller never sees or shares it, and no two calls reuse one array.
        /// </summary>
        [NotNull]public static String WR_ABOUT([NotNull] Object arg0) { return RC.GetStr("WR_ABOUT", new Object[] { arg0});}
        [NotNull]public static String WR_INVALID_CLOSE { get { return RC.GetStr("WR_INVALID_CLOSE");}}
        [NotNull]public static String WRITING_BACKUP_FILE { get { return RC.GetStr("WRITING_BACKUP_FILE");}}
        [NotNull]public static String WRONG_INFO { get { return RC.GetStr("WRONG_INFO");}}
        /// <summary>
        /// WW, like every other member, passes its literal through as it stands. Nothing in RS
        /// reads, splits or checks the key.
        /// </summary>
        [NotNull]public static String WW { get { return RC.GetStr("WW");}}
        [NotNull]public static String XA_CONNECTION { get { return RC.GetStr("XA_CONNECTION");}}
        [NotNull]public static String XA_ESTIMATE_NOT_COMPLETE { get { return RC.GetStr("XA_ESTIMATE_NOT_COMPLETE");}}
        [NotNull]public static String XACT_PRM_MOBILE { get { return RC.GetStr("XACT_PRM_MOBILE");}}
        [NotNull]public static String XACT_PRM_REG { get { return RC.GetStr("XACT_PRM_REG");}}
        [NotNull]public static String XACT_PRM_USER_MANAGEMENT { get { return RC.GetStr("XACT_PRM_USER_MANAGEMENT");}}
        /// <summary>
        /// Members are not kept in alphabetical order: ALTABEX_REGISTRATION and ALTABEX_SETTING sit
        /// among the X-prefixed entries, and more ALTABEX members come later. Position has no
        /// effect on lookup, since each member names its key directly. New members can go anywhere
        /// in the class body.
        /// </summary>
        [NotNull]public static String ALTABEX_REGISTRATION([NotNull] Object arg0) { return RC.GetStr("ALTABEX_REGISTRATION", new Object[] { arg0});}
        [NotNull]public static String ALTABEX_SETTING([NotNull] Object arg0) { return RC.GetStr("ALTABEX_SETTING", new Object[] { arg0});}
        [NotNull]public static String XACTCONTENTS { get { return RC.GetStr("XACTCONTENTS");}}
        [NotNull]public static String XACTCONTENTS_COLLABORATION { get { return RC.GetStr("XACTCONTENTS_COLLABORATION");}}
        [NotNull]public static String XACTCONTENTS_COMBINED_SEARCH { get { return RC.GetStr("XACTCONTENTS_COMBINED_SEARCH");}}
        [NotNull]public static String XACTCONTENTS_DB { get { return RC.GetStr("XACTCONTENTS_DB");}}
        [NotNull]public static String XACTCONTENTS_EXCEL_IMPORT { get { return RC.GetStr("XACTCONTENTS_EXCEL_IMPORT");}}
        [NotNull]public static String XACTCONTENTS_ITEMS { get { return RC.GetStr("XACTCONTENTS_ITEMS");}}
        [NotNull]public static String XACTCONTENTS_REMOVE_QUESTION { get { return RC.GetStr("XACTCONTENTS_REMOVE_QUESTION");}}
        [NotNull]public static String XACTCONTENTS_VIEWS { get { return RC.GetStr("XACTCONTENTS_VIEWS");}}
        /// <summary>
        /// This JALTEREL run mixes both shapes. JALTEREL, JALTEREL_DESKTOP and JALTEREL_ERROR are
        /// properties, while JALTEREL_DATA_TRANSFER and JALTEREL_UNINSTALL take arg0. Moving a key
        /// from one shape to the other changes how callers must use it, property access versus a
        /// method call, because one C# member cannot be both.
        /// </summary>
        [NotNull]public static String JALTEREL { get { return RC.GetStr("JALTEREL");}}
        [NotNull]public static String JALTEREL_DATA_TRANSFER([NotNull] Object arg0) { return RC.GetStr("JALTEREL_DATA_TRANSFER", new Object[] { arg0});}
        [NotNull]public static String JALTEREL_DESKTOP { get { return RC.GetStr("JALTEREL_DESKTOP");}}
        [NotNull]public static String JALTEREL_ERROR { get { return RC.GetStr("JALTEREL_ERROR");}}
        /// <summary>
        /// IXRERIO_JALTEREL_ONLINE has a longer prefix than its neighbours. The full literal is
        /// what gets passed on, so grouping by prefix in this list is only textual and has no
        /// effect on lookup.
        /// </summary>
        [NotNull]public static String IXRERIO_JALTEREL_ONLINE { get { return RC.GetStr("IXRERIO_JALTEREL_ONLINE");}}
        [NotNull]public static String JALTEREL_UNINSTALL([NotNull] Object arg0) { return RC.GetStr("JALTEREL_UNINSTALL", new Object[] { arg0});}
        [NotNull]public static String XACTINFO_COLLABORATION { get { return RC.GetStr("XACTINFO_COLLABORATION");}}
        [NotNull]public static String XACTINFO_REPORTS_LOCK_TMP_FAILED([NotNull] Object arg0) { return RC.GetStr("XACTINFO_REPORTS_LOCK_TMP_FAILED", new Object[] { arg0});}
        [NotNull]public static String XACTNET_ACTIVATE { get { return RC.GetStr("XACTNET_ACTIVATE");}}
        [NotNull]public static String XACTNET_ACTIVATE_MENU { get { return RC.GetStr("XACTNET_ACTIVATE_MENU");}}
        [NotNull]public static String XACTNET_CONFIGURATION_MENU { get { return RC.GetStr("XACTNET_CONFIGURATION_MENU");}}
        [NotNull]public static String XACTNET_CONNECT { get { return RC.GetStr("XACTNET_CONNECT");}}
        [NotNull]public static String XACTNET_CONNECT_MENU { get { return RC.GetStr("XACTNET_CONNECT_MENU");}}
        /// <summary>
        /// XACTNET_HAS_REQUESTED_SHUTDOWN is the only XACTNET member in this run that takes an
        /// argument; the others around it are plain getters.
        /// </summary>
        [NotNull]public static String XACTNET_HAS_REQUESTED_SHUTDOWN([NotNull] Object arg0) { return RC.GetStr("XACTNET_HAS_REQUESTED_SHUTDOWN", new Object[] { arg0});}
        [NotNull]public static String XACTNET_MENU { get { return RC.GetStr("XACTNET_MENU");}}
        [NotNull]public static String XACTNET_PANEL_REGISTER { get { return RC.GetStr("XACTNET_PANEL_REGISTER");}}
        [NotNull]public static String XACTNET_REQUEST_DATA_MENU { get { return RC.GetStr("XACTNET_REQUEST_DATA_MENU");}}
        [NotNull]public static String XACTNET_STATUS_NEW { get { return RC.GetStr("XACTNET_STATUS_NEW");}}
        [NotNull]public static String XACTNET_STATUS_OPENED { get { return RC.GetStr("XACTNET_STATUS_OPENED");}}
        [NotNull]public static String XACTNET_STATUS_SENT { get { return RC.GetStr("XACTNET_STATUS_SENT");}}
        [NotNull]public static String XACTNET_UPDATES_MENU { get { return RC.GetStr("XACTNET_UPDATES_MENU");}}
        [NotNull]public static String XACTREMODEL { get { return RC.GetStr("XACTREMODEL");}}
        /// <summary>
        /// ALTABEX and ALTABEX_PREFS use different literals, so each names its own key. Adding,
        /// removing or changing one of them does not affect the other.
        /// </summary>
        [NotNull]public static String ALTABEX { get { return RC.GetStr("ALTABEX");}}
        [NotNull]public static String ALTABEX_DELETE { get { return RC.GetStr("ALTABEX_DELETE");}}
        [NotNull]public static String ALTABEX_PREFS([NotNull] Object arg0) { return RC.GetStr("ALTABEX_PREFS", new Object[] { arg0});}
        [NotNull]public static String ALTABEX_SYNC { get { return RC.GetStr("ALTABEX_SYNC");}}
        [NotNull]public static String FENDANEX_ID_NOT_SETUP_ONLINE([NotNull] Object arg0) { return RC.GetStr("FENDANEX_ID_NOT_SETUP_ONLINE", new Object[] { arg0});}
        /// <summary>
        /// The XC_ members from here to the end keep the same two shapes. Segments such as CDC, CM,
        /// BWKST and NR are simply part of each literal and have no meaning inside RS.
        /// </summary>
        [NotNull]public static String XC_ADD_SELECTED_ITEM { get { return RC.GetStr("XC_ADD_SELECTED_ITEM");}}
        [NotNull]public static String XC_ALL_FILES_FILTER { get { return RC.GetStr("XC_ALL_FILES_FILTER");}}
        [NotNull]public static String XC_ALL_FILTER { get { return RC.GetStr("XC_ALL_FILTER");}}
        [NotNull]public static String XC_CDC_BEG_END_DATES_INVALID { get { return RC.GetStr("XC_CDC_BEG_END_DATES_INVALID");}}
        [NotNull]public static String XC_CDC_COULD_NOT_DATABASE { get { return RC.GetStr("XC_CDC_COULD_NOT_DATABASE");}}
        [NotNull]public static String XC_CM_ACT_D_ADD_EXP { get { return RC.GetStr("XC_CM_ACT_D_ADD_EXP");}}
        /// <summary>
        /// XC_CM_ACT_D_DEL_CONFIRM and XC_CM_ACT_D_DEL_SEL_CONFIRM each take exactly one argument.
        /// Only one array slot is ever filled, so a caller that needs several values in the text
        /// must combine them into one object before the call.
        /// </summary>
        [NotNull]public static String XC_CM_ACT_D_DEL_CONFIRM([NotNull] Object arg0) { return RC.GetStr("XC_CM_ACT_D_DEL_CONFIRM", new Object[] { arg0});}
        [NotNull]public static String XC_CM_ACT_D_DEL_SEL_CONFIRM([NotNull] Object arg0) { return RC.GetStr("XC_CM_ACT_D_DEL_SEL_CONFIRM", new Object[] { arg0});}
        [NotNull]public static String XC_CM_ACT_D_EDIT_EXP { get { return RC.GetStr("XC_CM_ACT_D_EDIT_EXP");}}
        [NotNull]public static String XC_CM_ACT_D_LEAVE_SAVE_CONFIRM { get { return RC.GetStr("XC_CM_ACT_D_LEAVE_SAVE_CONFIRM");}}
        [NotNull]public static String XC_CM_ACT_D_LEAVING_CONFIRM { get { return RC.GetStr("XC_CM_ACT_D_LEAVING_CONFIRM");}}
        [NotNull]public static String XC_CM_ALE_ADDR_ISSUES { get { return RC.GetStr("XC_CM_ALE_ADDR_ISSUES");}}
        [NotNull]public static String XC_CM_ALE_FOLLOWING_ISSUES { get { return RC.GetStr("XC_CM_ALE_FOLLOWING_ISSUES");}}
        [NotNull]public static String XC_CM_ALE_SPOUSE_BUS_PHONE_INCOMP { get { return RC.GetStr("XC_CM_ALE_SPOUSE_BUS_PHONE_INCOMP");}}
        [NotNull]public static String XC_CM_ALE_TEMP_PHONE_INCOMP { get { return RC.GetStr("XC_CM_ALE_TEMP_PHONE_INCOMP");}}
        [NotNull]public static String XC_CM_APP_PLUS_APPARENT_COL { get { return RC.GetStr("XC_CM_APP_PLUS_APPARENT_COL");}}
        [NotNull]public static String XC_CM_APP_PLUS_FIELD_REQUIRED { get { return RC.GetStr("XC_CM_APP_PLUS_FIELD_REQUIRED");}}
        [NotNull]public static String XC_CM_APP_PLUS_ITEMS_EXCLUDE { get { return RC.GetStr("XC_CM_APP_PLUS_ITEMS_EXCLUDE");}}
        /// <summary>
        /// Although its name contains MULT, XC_CM_APP_PLUS_MULT_FIELDS_REQUIRED still takes a
        /// single arg0. The array handed to RC.GetStr has length one, just as in every other method
        /// here.
        /// </summary>
        [NotNull]public static String XC_CM_APP_PLUS_MULT_FIELDS_REQUIRED([NotNull] Object arg0) { return RC.GetStr("XC_CM_APP_PLUS_MULT_FIELDS_REQUIRED", new Object[] { arg0});}
        [NotNull]public static String XC_CM_APP_PLUS_OTHER_INS { get { return RC.GetStr("XC_CM_APP_PLUS_OTHER_INS");}}
        [NotNull]public static String XC_CM_APP_PLUS_SALVAGE_SUBROG { get { return RC.GetStr("XC_CM_APP_PLUS_SALVAGE_SUBROG");}}
        [NotNull]public static String XC_CM_APPR_PLUS_TO { get { return RC.GetStr("XC_CM_APPR_PLUS_TO");}}
        [NotNull]public static String XC_CM_ARADMIN_ERR_ACCESS_CONTACT { get { return RC.GetStr("XC_CM_ARADMIN_ERR_ACCESS_CONTACT");}}
        [NotNull]public static String XC_CM_ARADMIN_ERR_CLIENT_ATTN { get { return RC.GetStr("XC_CM_ARADMIN_ERR_CLIENT_ATTN");}}
        [NotNull]public static String XC_CM_ARADMIN_ERR_CLIENT_CONTACT { get { return RC.GetStr("XC_CM_ARADMIN_ERR_CLIENT_CONTACT");}}
        [NotNull]public static String XC_CM_ARADMIN_ERR_CLIENT_NUM { get { return RC.GetStr("XC_CM_ARADMIN_ERR_CLIENT_NUM");}}
        [NotNull]public static String XC_CM_ARADMIN_ERR_CLIENT_PHONE { get { return RC.GetStr("XC_CM_ARADMIN_ERR_CLIENT_PHONE");}}
        [NotNull]public static String XC_CM_ARADMIN_ERR_CLIENT_STATE { get { return RC.GetStr("XC_CM_ARADMIN_ERR_CLIENT_STATE");}}
        [NotNull]public static String XC_CM_ARADMIN_ERR_COV_CODE { get { return RC.GetStr("XC_CM_ARADMIN_ERR_COV_CODE");}}
        [NotNull]public static String XC_CM_ARADMIN_ERR_COV_INVALID { get { return RC.GetStr("XC_CM_ARADMIN_ERR_COV_INVALID");}}
        [NotNull]public static String XC_CM_ARADMIN_ERR_DOL { get { return RC.GetStr("XC_CM_ARADMIN_ERR_DOL");}}
        [NotNull]public static String XC_CM_ARADMIN_ERR_HOME_BUS_PHONE { get { return RC.GetStr("XC_CM_ARADMIN_ERR_HOME_BUS_PHONE");}}
        [NotNull]public static String XC_CM_ARADMIN_ERR_HOURLY { get { return RC.GetStr("XC_CM_ARADMIN_ERR_HOURLY");}}
        [NotNull]public static String XC_CM_ARADMIN_ERR_INS_ADDR { get { return RC.GetStr("XC_CM_ARADMIN_ERR_INS_ADDR");}}
        [NotNull]public static String XC_CM_ARADMIN_ERR_INS_NAME { get { return RC.GetStr("XC_CM_ARADMIN_ERR_INS_NAME");}}
        [NotNull]public static String XC_CM_ARADMIN_ERR_ORIGIN { get { return RC.GetStr("XC_CM_ARADMIN_ERR_ORIGIN");}}
        [NotNull]public static String XC_CM_ARADMIN_ERR_ORIGIN_INVALID { get { return RC.GetStr("XC_CM_ARADMIN_ERR_ORIGIN_INVALID");}}
        [NotNull]public static String XC_CM_ARADMIN_ERR_REASON { get { return RC.GetStr("XC_CM_ARADMIN_ERR_REASON");}}
        [NotNull]public static String XC_CM_ARADMIN_ERR_REASON_INVALID { get { return RC.GetStr("XC_CM_ARADMIN_ERR_REASON_INVALID");}}
        [NotNull]public static String XC_CM_ARADMIN_ERR_RETURN_FAX { get { return RC.GetStr("XC_CM_ARADMIN_ERR_RETURN_FAX");}}
        [NotNull]public static String XC_CM_ARADMIN_ERR_TYPE_INVALID { get { return RC.GetStr("XC_CM_ARADMIN_ERR_TYPE_INVALID");}}
        [NotNull]public static String XC_CM_ARLOSS_REFERRED_PHONE_NUM { get { return RC.GetStr("XC_CM_ARLOSS_REFERRED_PHONE_NUM");}}
        /// <summary>
        /// XC_CM_BS_FIRST_INV_DATE and XC_CM_BS_SECOND_INV_DATE are two independent keys. Nothing
        /// is derived from FIRST or SECOND; each getter simply names its own literal.
        /// </summary>
        [NotNull]public static String XC_CM_BS_FIRST_INV_DATE { get { return RC.GetStr("XC_CM_BS_FIRST_INV_DATE");}}
        [NotNull]public static String XC_CM_BS_SECOND_INV_DATE { get { return RC.GetStr("XC_CM_BS_SECOND_INV_DATE");}}
        [NotNull]public static String XC_CM_BUSINESS { get { return RC.GetStr("XC_CM_BUSINESS");}}
        [NotNull]public static String XC_CM_BWKST_ADD_WKSHT { get { return RC.GetStr("XC_CM_BWKST_ADD_WKSHT");}}
        /// <summary>
        /// The single and multiple delete-confirm methods for BWKST have the same signature, one
        /// Object argument. Which one a caller picks decides only which key literal is sent.
        /// </summary>
        [NotNull]public static String XC_CM_BWKST_DEL_CONFIRM([NotNull] Object arg0) { return RC.GetStr("XC_CM_BWKST_DEL_CONFIRM", new Object[] { arg0});}
        [NotNull]public static String XC_CM_BWKST_DEL_MULT_CONFIRM([NotNull] Object arg0) { return RC.GetStr("XC_CM_BWKST_DEL_MULT_CONFIRM", new Object[] { arg0});}
        [NotNull]public static String XC_CM_BWKST_EDIT_WKSHT { get { return RC.GetStr("XC_CM_BWKST_EDIT_WKSHT");}}
        [NotNull]public static String XC_CM_BWKST_OUR_FILE { get { return RC.GetStr("XC_CM_BWKST_OUR_FILE");}}
        [NotNull]public static String XC_CM_BWKST_REP_DATE { get { return RC.GetStr("XC_CM_BWKST_REP_DATE");}}
        [NotNull]public static String XC_CM_CAUSE_LOSS_DATE_ADVISED { get { return RC.GetStr("XC_CM_CAUSE_LOSS_DATE_ADVISED");}}
        [NotNull]public static String XC_CM_CLAIM_MANAGER_REPORT { get { return RC.GetStr("XC_CM_CLAIM_MANAGER_REPORT");}}
        /// <summary>
        /// These TOTAL getters return text only. No amount is computed, summed or formatted in RS.
        /// </summary>
        [NotNull]public static String XC_CM_CNT_TOTAL_DEPREC { get { return RC.GetStr("XC_CM_CNT_TOTAL_DEPREC");}}
        [NotNull]public static String XC_CM_CNT_TOTAL_FLOOD { get { return RC.GetStr("XC_CM_CNT_TOTAL_FLOOD");}}
        [NotNull]public static String XC_CM_CNT_TOTAL_LOSS { get { return RC.GetStr("XC_CM_CNT_TOTAL_LOSS");}}
        [NotNull]public static String XC_CM_CNT_TOTAL_RCL { get { return RC.GetStr("XC_CM_CNT_TOTAL_RCL");}}
        [NotNull]public static String XC_CM_CNT_TOTAL_WIND { get { return RC.GetStr("XC_CM_CNT_TOTAL_WIND");}}
        [NotNull]public static String XC_CM_CONTACT_STATE_NOT_FOUND { get { return RC.GetStr("XC_CM_CONTACT_STATE_NOT_FOUND");}}
        [NotNull]public static String XC_CM_CONTENTS_WKST_ADD_WKST { get { return RC.GetStr("XC_CM_CONTENTS_WKST_ADD_WKST");}}
        /// <summary>
        /// XC_CM_CONTENTS_WKST_DEL_CONFIRM and its MULT partner below mirror the BWKST pair above,
        /// each building a fresh one-element array around arg0 for its own key.
        /// </summary>
        [NotNull]public static String XC_CM_CONTENTS_WKST_DEL_CONFIRM([NotNull] Object arg0) { return RC.GetStr("XC_CM_CONTENTS_WKST_DEL_CONFIRM", new Object[] { arg0});}
        [NotNull]public static String XC_CM_CONTENTS_WKST_DEL_MULT_CONFIRM([NotNull] Object arg0) { return RC.GetStr("XC_CM_CONTENTS_WKST_DEL_MULT_CONFIRM", new Object[] { arg0});}
        [NotNull]public static String XC_CM_CONTENTS_WKST_EDIT_WKST { get { return RC.GetStr("XC_CM_CONTENTS_WKST_EDIT_WKST");}}
        [NotNull]public static String XC_CM_DATE_ASSIGNED { get { return RC.GetStr("XC_CM_DATE_ASSIGNED");}}
        [NotNull]public static String XC_CM_HOME { get { return RC.GetStr("XC_CM_HOME");}}
        [NotNull]public static String XC_CM_LOSS_OF_USE { get { return RC.GetStr("XC_CM_LOSS_OF_USE");}}
        [NotNull]public static String XC_CM_MULT { get { return RC.GetStr("XC_CM_MULT");}}
        [NotNull]public static String XC_CM_NARRATIVE { get { return RC.GetStr("XC_CM_NARRATIVE");}}
        [NotNull]public static String XC_CM_NOLR_DATE_IN_DATED { get { return RC.GetStr("XC_CM_NOLR_DATE_IN_DATED");}}
        [NotNull]public static String XC_CM_NR_ADD_ENTRY { get { return RC.GetStr("XC_CM_NR_ADD_ENTRY");}}
        [NotNull]public static String XC_CM_NR_ADD_NARR_SEC { get { return RC.GetStr("XC_CM_NR_ADD_NARR_SEC");}}
        [NotNull]public static String XC_CM_NR_EDIT_ENTRY { get { return RC.GetStr("XC_CM_NR_EDIT_ENTRY");}}
        [NotNull]public static String XC_CM_NR_EDIT_NARR_SEC { get { return RC.GetStr("XC_CM_NR_EDIT_NARR_SEC");}}
        [NotNull]public static String XC_CM_NR_ENTER_INSTRUCT { get { return RC.GetStr("XC_CM_NR_ENTER_INSTRUCT");}}
        [NotNull]public static String XC_CM_NR_ENTER_SECTION { get { return RC.GetStr("XC_CM_NR_ENTER_SECTION");}}
        /// <summary>
        /// XC_CM_NR_NOT_DEL_PREDEFINED and XC_CM_NR_NOT_EDIT_PREDEFINED only fetch text for their
        /// keys. RS itself enforces no rule about predefined entries.
        /// </summary>
        [NotNull]public static String XC_CM_NR_NOT_DEL_PREDEFINED { get { return RC.GetStr("XC_CM_NR_NOT_DEL_PREDEFINED");}}
        [NotNull]public static String XC_CM_NR_NOT_EDIT_PREDEFINED { get { return RC.GetStr("XC_CM_NR_NOT_EDIT_PREDEFINED");}}
        /// <summary>
        /// To add a key, copy one of the two shapes above and set the literal to the wanted key.
        /// Keep the NotNull annotation on the return, and on arg0 for the method shape, so the new
        /// member matches all the others.
        /// </summary>
        [NotNull]public static String XC_CM_NR_PRINT_ORDER { get { return RC.GetStr("XC_CM_NR_PRINT_ORDER");}}

}
}
