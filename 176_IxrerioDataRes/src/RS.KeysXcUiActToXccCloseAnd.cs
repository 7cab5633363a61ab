#pragma warning disable 0436, 0105, 1591

namespace Ixrerio.Data.Res {
    using System.Runtime.CompilerServices;
    using Core.Sys;

    
    public static partial class RS {
        
        [NotNull()]
        public static string XC_UI_ACT_EDIT_EXP_ITEM {
            get{
                return RC.GetStr("XC_UI_ACT_EDIT_EXP_ITEM");
            }
        }
        
        [NotNull()]
        public static string XC_UI_ACT_FILE_NOT_EXIST {
            get{
                return RC.GetStr("XC_UI_ACT_FILE_NOT_EXIST");
            }
        }
        
        [NotNull()]
        public static string XC_UI_ACT_IMP {
            get{
                return RC.GetStr("XC_UI_ACT_IMP");
            }
        }
        
        [NotNull()]
        public static string XC_UI_ACT_IMPORT {
            get{
                return RC.GetStr("XC_UI_ACT_IMPORT");
            }
        }
        
        [NotNull()]
        public static string XC_UI_ACT_LIST {
            get{
                return RC.GetStr("XC_UI_ACT_LIST");
            }
        }
        
        [NotNull()]
        public static string XC_UI_ACT_NOTES_WARNING {
            get{
                return RC.GetStr("XC_UI_ACT_NOTES_WARNING");
            }
        }
        
        [NotNull()]
        public static string XC_UI_ACT_OBJ_PERSON {
            get{
                return RC.GetStr("XC_UI_ACT_OBJ_PERSON");
            }
        }
        
        [NotNull()]
        public static string XC_UI_ACT_PROCESS {
            get{
                return RC.GetStr("XC_UI_ACT_PROCESS");
            }
        }
        
        [NotNull()]
        public static string XC_UI_ADD_FORM_ED_DATE {
            get{
                return RC.GetStr("XC_UI_ADD_FORM_ED_DATE");
            }
        }
        
        [NotNull()]
        public static string XC_UI_ADD_FORM_NUMBER {
            get{
                return RC.GetStr("XC_UI_ADD_FORM_NUMBER");
            }
        }
        
        [NotNull()]
        public static string XC_UI_CAL_COUNT([NotNull()] object arg0, [NotNull()] object arg1, [NotNull()] object arg2) {
            return RC.GetStr("XC_UI_CAL_COUNT", arg0, arg1, arg2);
        }
        
        [NotNull()]
        public static string XC_UI_CAL_OPTIONS {
            get{
                return RC.GetStr("XC_UI_CAL_OPTIONS");
            }
        }
        
        [NotNull()]
        public static string XC_UI_CANCEL_REJ_CONFIRM {
            get{
                return RC.GetStr("XC_UI_CANCEL_REJ_CONFIRM");
            }
        }
        
        [NotNull()]
        public static string XC_UI_CANNOT_ADD_ACT_COMP_OBJ_IN_OUTBOX {
            get{
                return RC.GetStr("XC_UI_CANNOT_ADD_ACT_COMP_OBJ_IN_OUTBOX");
            }
        }
        
        [NotNull()]
        public static string XC_UI_CANNOT_DELETE([NotNull()] object arg0) {
            return RC.GetStr("XC_UI_CANNOT_DELETE", arg0);
        }
        
        [NotNull()]
        public static string XC_UI_CANNOT_EDIT([NotNull()] object arg0) {
            return RC.GetStr("XC_UI_CANNOT_EDIT", arg0);
        }
        
        [NotNull()]
        public static string XC_UI_COL_SKT_REQ {
            get{
                return RC.GetStr("XC_UI_COL_SKT_REQ");
            }
        }
        
        [NotNull()]
        public static string XC_UI_CV_ADD {
            get{
                return RC.GetStr("XC_UI_CV_ADD");
            }
        }
        
        [NotNull()]
        public static string XC_UI_CV_DESEL_ALL {
            get{
                return RC.GetStr("XC_UI_CV_DESEL_ALL");
            }
        }
        
        [NotNull()]
        public static string XC_UI_CV_EDIT {
            get{
                return RC.GetStr("XC_UI_CV_EDIT");
            }
        }
        
        [NotNull()]
        public static string XC_UI_CV_ITEM_COUNT {
            get{
                return RC.GetStr("XC_UI_CV_ITEM_COUNT");
            }
        }
        
        [NotNull()]
        public static string XC_UI_CV_SEARCH {
            get{
                return RC.GetStr("XC_UI_CV_SEARCH");
            }
        }
        
        [NotNull()]
        public static string XC_UI_CV_SEL_ALL {
            get{
                return RC.GetStr("XC_UI_CV_SEL_ALL");
            }
        }
        
        [NotNull()]
        public static string XC_UI_EXEMPT {
            get{
                return RC.GetStr("XC_UI_EXEMPT");
            }
        }
        
        [NotNull()]
        public static string XC_UI_FORM_SL_ADD_FORM {
            get{
                return RC.GetStr("XC_UI_FORM_SL_ADD_FORM");
            }
        }
        
        [NotNull()]
        public static string XC_UI_FORM_SL_DESCRIPTION {
            get{
                return RC.GetStr("XC_UI_FORM_SL_DESCRIPTION");
            }
        }
        
        [NotNull()]
        public static string XC_UI_FORM_SL_EDIT_FORM {
            get{
                return RC.GetStr("XC_UI_FORM_SL_EDIT_FORM");
            }
        }
        
        [NotNull()]
        public static string XC_UI_FORM_SL_EDITION_DATE {
            get{
                return RC.GetStr("XC_UI_FORM_SL_EDITION_DATE");
            }
        }
        
        [NotNull()]
        public static string XC_UI_FORM_SL_FORM_NUMBER {
            get{
                return RC.GetStr("XC_UI_FORM_SL_FORM_NUMBER");
            }
        }
        
        [NotNull()]
        public static string XC_UI_GEN_EXP_ADD_EXPENSE_CODE {
            get{
                return RC.GetStr("XC_UI_GEN_EXP_ADD_EXPENSE_CODE");
            }
        }
        
        [NotNull()]
        public static string XC_UI_GEN_EXP_CANNOT_DEL_PRE_TYPES {
            get{
                return RC.GetStr("XC_UI_GEN_EXP_CANNOT_DEL_PRE_TYPES");
            }
        }
        
        [NotNull()]
        public static string XC_UI_GEN_EXP_CANNOT_EDIT_PRE_TYPES {
            get{
                return RC.GetStr("XC_UI_GEN_EXP_CANNOT_EDIT_PRE_TYPES");
            }
        }
        
        [NotNull()]
        public static string XC_UI_GEN_EXP_EDIT_EXPENSE_CODE {
            get{
                return RC.GetStr("XC_UI_GEN_EXP_EDIT_EXPENSE_CODE");
            }
        }
        
        [NotNull()]
        public static string XC_UI_GEN_EXP_ENTER_CODE {
            get{
                return RC.GetStr("XC_UI_GEN_EXP_ENTER_CODE");
            }
        }
        
        [NotNull()]
        public static string XC_UI_GEN_EXP_ENTER_CODE_DESC {
            get{
                return RC.GetStr("XC_UI_GEN_EXP_ENTER_CODE_DESC");
            }
        }
        
        [NotNull()]
        public static string XC_UI_GEN_EXP_ENTER_CODE_EXISTS {
            get{
                return RC.GetStr("XC_UI_GEN_EXP_ENTER_CODE_EXISTS");
            }
        }
        
        [NotNull()]
        public static string XC_UI_GEN_EXP_SL {
            get{
                return RC.GetStr("XC_UI_GEN_EXP_SL");
            }
        }
        
        [NotNull()]
        public static string XC_UI_GEN_EXP_SL_DESC {
            get{
                return RC.GetStr("XC_UI_GEN_EXP_SL_DESC");
            }
        }
        
        [NotNull()]
        public static string XC_UI_GEN_EXP_SL_EXP_CODE {
            get{
                return RC.GetStr("XC_UI_GEN_EXP_SL_EXP_CODE");
            }
        }
        
        [NotNull()]
        public static string XC_UI_GEN_SLD_COV {
            get{
                return RC.GetStr("XC_UI_GEN_SLD_COV");
            }
        }
        
        [NotNull()]
        public static string XC_UI_GEN_SLD_DESC {
            get{
                return RC.GetStr("XC_UI_GEN_SLD_DESC");
            }
        }
        
        [NotNull()]
        public static string XC_UI_GEN_SLD_ORIGIN {
            get{
                return RC.GetStr("XC_UI_GEN_SLD_ORIGIN");
            }
        }
        
        [NotNull()]
        public static string XC_UI_GEN_SLD_REASON {
            get{
                return RC.GetStr("XC_UI_GEN_SLD_REASON");
            }
        }
        
        [NotNull()]
        public static string XC_UI_GEN_SLD_TYPE {
            get{
                return RC.GetStr("XC_UI_GEN_SLD_TYPE");
            }
        }
        
        [NotNull()]
        public static string XC_UI_GEN_SLD_VALUE {
            get{
                return RC.GetStr("XC_UI_GEN_SLD_VALUE");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MON_VIEW_DESC {
            get{
                return RC.GetStr("XC_UI_MON_VIEW_DESC");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_D_ATTACH {
            get{
                return RC.GetStr("XC_UI_MSG_D_ATTACH");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_D_SAVE_AS {
            get{
                return RC.GetStr("XC_UI_MSG_D_SAVE_AS");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_D_SEND {
            get{
                return RC.GetStr("XC_UI_MSG_D_SEND");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_D_XN_ADDR_CONTAIN_ALPHANUM {
            get{
                return RC.GetStr("XC_UI_MSG_D_XN_ADDR_CONTAIN_ALPHANUM");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_SL_ALL_MSG {
            get{
                return RC.GetStr("XC_UI_MSG_SL_ALL_MSG");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_SL_DATE {
            get{
                return RC.GetStr("XC_UI_MSG_SL_DATE");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_SL_FROM {
            get{
                return RC.GetStr("XC_UI_MSG_SL_FROM");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_SL_FROM_COMM {
            get{
                return RC.GetStr("XC_UI_MSG_SL_FROM_COMM");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_SL_INBOX {
            get{
                return RC.GetStr("XC_UI_MSG_SL_INBOX");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_SL_MAIL_FROM {
            get{
                return RC.GetStr("XC_UI_MSG_SL_MAIL_FROM");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_SL_NAME {
            get{
                return RC.GetStr("XC_UI_MSG_SL_NAME");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_SL_NEW_MAIL {
            get{
                return RC.GetStr("XC_UI_MSG_SL_NEW_MAIL");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_SL_NOT_REGISTERED {
            get{
                return RC.GetStr("XC_UI_MSG_SL_NOT_REGISTERED");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_SL_OUTBOX {
            get{
                return RC.GetStr("XC_UI_MSG_SL_OUTBOX");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_SL_PENDING {
            get{
                return RC.GetStr("XC_UI_MSG_SL_PENDING");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_SL_PRINT {
            get{
                return RC.GetStr("XC_UI_MSG_SL_PRINT");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_SL_PRINT_MSG([NotNull()] object arg0, [NotNull()] object arg1, [NotNull()] object arg2, [NotNull()] object arg3) {
            return RC.GetStr("XC_UI_MSG_SL_PRINT_MSG", arg0, arg1, arg2, arg3);
        }
        
        [NotNull()]
        public static string XC_UI_MSG_SL_REPLY {
            get{
                return RC.GetStr("XC_UI_MSG_SL_REPLY");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_SL_RESEND {
            get{
                return RC.GetStr("XC_UI_MSG_SL_RESEND");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_SL_SENT_ITEMS {
            get{
                return RC.GetStr("XC_UI_MSG_SL_SENT_ITEMS");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_SL_STATUS {
            get{
                return RC.GetStr("XC_UI_MSG_SL_STATUS");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_SL_SUBJECT {
            get{
                return RC.GetStr("XC_UI_MSG_SL_SUBJECT");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_SL_TO {
            get{
                return RC.GetStr("XC_UI_MSG_SL_TO");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_SL_TO_COMM {
            get{
                return RC.GetStr("XC_UI_MSG_SL_TO_COMM");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_SL_VIEW {
            get{
                return RC.GetStr("XC_UI_MSG_SL_VIEW");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_TMPL_D_NAME_EXISTS {
            get{
                return RC.GetStr("XC_UI_MSG_TMPL_D_NAME_EXISTS");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_TMPL_SL_D_ALL_TMPL {
            get{
                return RC.GetStr("XC_UI_MSG_TMPL_SL_D_ALL_TMPL");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_TMPL_SL_DESC {
            get{
                return RC.GetStr("XC_UI_MSG_TMPL_SL_DESC");
            }
        }
        
        [NotNull()]
        public static string XC_UI_MSG_TMPL_SL_NAME {
            get{
                return RC.GetStr("XC_UI_MSG_TMPL_SL_NAME");
            }
        }
        
        [NotNull()]
        public static string XC_UI_NO {
            get{
                return RC.GetStr("XC_UI_NO");
            }
        }
        
        [NotNull()]
        public static string XC_UI_PRICED {
            get{
                return RC.GetStr("XC_UI_PRICED");
            }
        }
        
        [NotNull()]
        public static string XC_UI_PROC_ACT_SL_DESC {
            get{
                return RC.GetStr("XC_UI_PROC_ACT_SL_DESC");
            }
        }
        
        [NotNull()]
        public static string XC_UI_PROC_ACT_SL_VALUE {
            get{
                return RC.GetStr("XC_UI_PROC_ACT_SL_VALUE");
            }
        }
        
        [NotNull()]
        public static string XC_UI_PROCESS_ACTIVITY {
            get{
                return RC.GetStr("XC_UI_PROCESS_ACTIVITY");
            }
        }
        
        [NotNull()]
        public static string XC_UI_REJ_EMPTY_REASON {
            get{
                return RC.GetStr("XC_UI_REJ_EMPTY_REASON");
            }
        }
        
        [NotNull()]
        public static string XC_UI_REQ_FORM_COLLABORATE_ASGN {
            get{
                return RC.GetStr("XC_UI_REQ_FORM_COLLABORATE_ASGN");
            }
        }
        
        [NotNull()]
        public static string XC_UI_REQ_FORM_COMP_EST {
            get{
                return RC.GetStr("XC_UI_REQ_FORM_COMP_EST");
            }
        }
        
        [NotNull()]
        public static string XC_UI_REQ_FORM_COMP_QR {
            get{
                return RC.GetStr("XC_UI_REQ_FORM_COMP_QR");
            }
        }
        
        [NotNull()]
        public static string XC_UI_REQ_FORM_COMP_VAL {
            get{
                return RC.GetStr("XC_UI_REQ_FORM_COMP_VAL");
            }
        }
        
        [NotNull()]
        public static string XC_UI_REQ_FORM_REQ_CREATED {
            get{
                return RC.GetStr("XC_UI_REQ_FORM_REQ_CREATED");
            }
        }
        
        [NotNull()]
        public static string XC_UI_REQ_FORM_REQ_EXISTS {
            get{
                return RC.GetStr("XC_UI_REQ_FORM_REQ_EXISTS");
            }
        }
        
        [NotNull()]
        public static string XC_UI_REQ_FORM_REQS_CREATED {
            get{
                return RC.GetStr("XC_UI_REQ_FORM_REQS_CREATED");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SMART_OBJECT_FAILED_WARNING([NotNull()] object arg0, [NotNull()] object arg1) {
            return RC.GetStr("XC_UI_SMART_OBJECT_FAILED_WARNING", arg0, arg1);
        }
        
        [NotNull()]
        public static string XC_UI_SO_INFO_DELETE {
            get{
                return RC.GetStr("XC_UI_SO_INFO_DELETE");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_INFO_INFO {
            get{
                return RC.GetStr("XC_UI_SO_INFO_INFO");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_INFO_MULT {
            get{
                return RC.GetStr("XC_UI_SO_INFO_MULT");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_INFO_OK_ALL {
            get{
                return RC.GetStr("XC_UI_SO_INFO_OK_ALL");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_INFO_REJECT {
            get{
                return RC.GetStr("XC_UI_SO_INFO_REJECT");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_ACCEPT {
            get{
                return RC.GetStr("XC_UI_SO_SL_ACCEPT");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_ALL_ASSIGN {
            get{
                return RC.GetStr("XC_UI_SO_SL_ALL_ASSIGN");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_ALL_MSGS {
            get{
                return RC.GetStr("XC_UI_SO_SL_ALL_MSGS");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_ALL_PL {
            get{
                return RC.GetStr("XC_UI_SO_SL_ALL_PL");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_ALL_SO {
            get{
                return RC.GetStr("XC_UI_SO_SL_ALL_SO");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_BRANCH_NUM {
            get{
                return RC.GetStr("XC_UI_SO_SL_BRANCH_NUM");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_CLAIM_NUM {
            get{
                return RC.GetStr("XC_UI_SO_SL_CLAIM_NUM");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_DATE {
            get{
                return RC.GetStr("XC_UI_SO_SL_DATE");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_DL_PL {
            get{
                return RC.GetStr("XC_UI_SO_SL_DL_PL");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_FILE {
            get{
                return RC.GetStr("XC_UI_SO_SL_FILE");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_FROM {
            get{
                return RC.GetStr("XC_UI_SO_SL_FROM");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_INFO {
            get{
                return RC.GetStr("XC_UI_SO_SL_INFO");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_INSURED {
            get{
                return RC.GetStr("XC_UI_SO_SL_INSURED");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_NAME {
            get{
                return RC.GetStr("XC_UI_SO_SL_NAME");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_NO_INFO {
            get{
                return RC.GetStr("XC_UI_SO_SL_NO_INFO");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_PROFILE {
            get{
                return RC.GetStr("XC_UI_SO_SL_PROFILE");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_REFERRAL {
            get{
                return RC.GetStr("XC_UI_SO_SL_REFERRAL");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_REJ_CONFIRM {
            get{
                return RC.GetStr("XC_UI_SO_SL_REJ_CONFIRM");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_REJECT {
            get{
                return RC.GetStr("XC_UI_SO_SL_REJECT");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_REQ_ASSIGN {
            get{
                return RC.GetStr("XC_UI_SO_SL_REQ_ASSIGN");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_SEL_ITEM_NO_DEL {
            get{
                return RC.GetStr("XC_UI_SO_SL_SEL_ITEM_NO_DEL");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_SEND {
            get{
                return RC.GetStr("XC_UI_SO_SL_SEND");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_SEND_MSG {
            get{
                return RC.GetStr("XC_UI_SO_SL_SEND_MSG");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_SIZE {
            get{
                return RC.GetStr("XC_UI_SO_SL_SIZE");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_STAMP {
            get{
                return RC.GetStr("XC_UI_SO_SL_STAMP");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_TO {
            get{
                return RC.GetStr("XC_UI_SO_SL_TO");
            }
        }
        
        [NotNull()]
        public static string XC_UI_SO_SL_TYPE {
            get{
                return RC.GetStr("XC_UI_SO_SL_TYPE");
            }
        }
        
        [NotNull()]
        public static string XC_UI_TAXABLE {
            get{
                return RC.GetStr("XC_UI_TAXABLE");
            }
        }
        
        [NotNull()]
        public static string XC_UI_UNPRICED {
            get{
                return RC.GetStr("XC_UI_UNPRICED");
            }
        }
        
        [NotNull()]
        public static string XC_UI_YES {
            get{
                return RC.GetStr("XC_UI_YES");
            }
        }
        
        [NotNull()]
        public static string XC_UNABLE_TO_CONNECT_TO_THE_DATABASE {
            get{
                return RC.GetStr("XC_UNABLE_TO_CONNECT_TO_THE_DATABASE");
            }
        }
        
        [NotNull()]
        public static string XC_UNABLE_TO_SET_SCHEDULER([NotNull()] object arg0) {
            return RC.GetStr("XC_UNABLE_TO_SET_SCHEDULER", arg0);
        }
        
        [NotNull()]
        public static string XC_USE_AS_BASELINE {
            get{
                return RC.GetStr("XC_USE_AS_BASELINE");
            }
        }
        
        [NotNull()]
        public static string XC_USER_SETTINGS {
            get{
                return RC.GetStr("XC_USER_SETTINGS");
            }
        }
        
        [NotNull()]
        public static string XC_VIEW_HAS_BEEN_RESET {
            get{
                return RC.GetStr("XC_VIEW_HAS_BEEN_RESET");
            }
        }
        
        [NotNull()]
        public static string XC_VIEWFILTERS_LEFTBRACE_SELECT_ACTIVITIES_RIGHTBRACE {
            get{
                return RC.GetStr("XC_VIEWFILTERS_LEFTBRACE_SELECT_ACTIVITIES_RIGHTBRACE");
            }
        }
        
        [NotNull()]
        public static string XC_VIEWFILTERS_LEFTBRACE_SELECT_CATEGORIES_RIGHTBRACE {
            get{
                return RC.GetStr("XC_VIEWFILTERS_LEFTBRACE_SELECT_CATEGORIES_RIGHTBRACE");
            }
        }
        
        [NotNull()]
        public static string XC_VIEWFILTERS_LEFTBRACE_SELECT_COVERAGES_RIGHTBRACE {
            get{
                return RC.GetStr("XC_VIEWFILTERS_LEFTBRACE_SELECT_COVERAGES_RIGHTBRACE");
            }
        }
        
        [NotNull()]
        public static string XC_VIEWFILTERS_LEFTBRACE_SELECT_FILTER_RIGHTBRACE {
            get{
                return RC.GetStr("XC_VIEWFILTERS_LEFTBRACE_SELECT_FILTER_RIGHTBRACE");
            }
        }
        
        [NotNull()]
        public static string XC_VIEWFILTERS_LEFTBRACE_SELECT_SELECTORS_RIGHTBRACE {
            get{
                return RC.GetStr("XC_VIEWFILTERS_LEFTBRACE_SELECT_SELECTORS_RIGHTBRACE");
            }
        }
        
        [NotNull()]
        public static string XC_VIEWFILTERS_LEFTBRACE_SELECT_STATUS_RIGHTBRACE {
            get{
                return RC.GetStr("XC_VIEWFILTERS_LEFTBRACE_SELECT_STATUS_RIGHTBRACE");
            }
        }
        
        [NotNull()]
        public static string XC_VIEWFILTERS_LEFTBRACE_SELECT_USERS_RIGHTBRACE {
            get{
                return RC.GetStr("XC_VIEWFILTERS_LEFTBRACE_SELECT_USERS_RIGHTBRACE");
            }
        }
        
        [NotNull()]
        public static string XC_XLS_FILTER {
            get{
                return RC.GetStr("XC_XLS_FILTER");
            }
        }
        
        [NotNull()]
        public static string XC_XML_FILTER {
            get{
                return RC.GetStr("XC_XML_FILTER");
            }
        }
        
        [NotNull()]
        public static string XC_ZIP_FILTER {
            get{
                return RC.GetStr("XC_ZIP_FILTER");
            }
        }
        
        [NotNull()]
        public static string XCC_ADDITIONAL_INFO_HEADER {
            get{
                return RC.GetStr("XCC_ADDITIONAL_INFO_HEADER");
            }
        }
        
        [NotNull()]
        public static string XCC_ADDITIONAL_INFO_TEXT {
            get{
                return RC.GetStr("XCC_ADDITIONAL_INFO_TEXT");
            }
        }
        
        [NotNull()]
        public static string XCC_ADJUST_ALL_NOTES_REQUIRED {
            get{
                return RC.GetStr("XCC_ADJUST_ALL_NOTES_REQUIRED");
            }
        }
        
        [NotNull()]
        public static string XCC_ADJUST_CLOSE_DISCLAIMER {
            get{
                return RC.GetStr("XCC_ADJUST_CLOSE_DISCLAIMER");
            }
        }
        
        [NotNull()]
        public static string XCC_ADJUST_NO_ITEMS {
            get{
                return RC.GetStr("XCC_ADJUST_NO_ITEMS");
            }
        }
        
        [NotNull()]
        public static string XCC_ADJUST_REMOVE_ITEM {
            get{
                return RC.GetStr("XCC_ADJUST_REMOVE_ITEM");
            }
        }
        
        [NotNull()]
        public static string XCC_CLOSE_AND_CONNECT {
            get{
                return RC.GetStr("XCC_CLOSE_AND_CONNECT");
            }
        }
    }
}
#pragma warning restore 1591
