#pragma warning disable 1591

namespace Ixrerio.Data.Res {
    
    
    public static partial class RS {

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_MACRO_EXPANDING_0([global::Core.Sys.NotNullAttribute()] object arg0) {
            return global::Ixrerio.Data.Res.RC.GetStr("PRINT_MACRO_EXPANDING_{0}", arg0);
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_MACRO_MERGING_PDFS {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_MACRO_MERGING_PDFS");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_NOTES {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_NOTES");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_OR_EMAIL_REPORTS {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_OR_EMAIL_REPORTS");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_PAYMENT_SUMMARY {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_PAYMENT_SUMMARY");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_PROJECT {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_PROJECT");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_REPORTS {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_REPORTS");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_SEL_EBRCB {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_SEL_EBRCB");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_SEL_LID {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_SEL_LID");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_SEL_RECAP_CAT {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_SEL_RECAP_CAT");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_SEL_RECAP_ROOM {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_SEL_RECAP_ROOM");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_SEL_TRADE_SUMMARY {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_SEL_TRADE_SUMMARY");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_SETTINGS_SAVE_ERROR {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_SETTINGS_SAVE_ERROR");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_ACT_DETACH([global::Core.Sys.NotNullAttribute()] object arg0) {
            return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_ACT_DETACH", arg0);
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_ACT_INSTALL([global::Core.Sys.NotNullAttribute()] object arg0) {
            return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_ACT_INSTALL", arg0);
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_ACT_MATERIAL([global::Core.Sys.NotNullAttribute()] object arg0) {
            return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_ACT_MATERIAL", arg0);
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_ACT_REMOVE([global::Core.Sys.NotNullAttribute()] object arg0) {
            return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_ACT_REMOVE", arg0);
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_ACT_REMOVE_AND_REPLACE([global::Core.Sys.NotNullAttribute()] object arg0) {
            return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_ACT_REMOVE_AND_REPLACE", arg0);
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_ACT_REPAIR([global::Core.Sys.NotNullAttribute()] object arg0) {
            return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_ACT_REPAIR", arg0);
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_ACT_REPLACE([global::Core.Sys.NotNullAttribute()] object arg0) {
            return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_ACT_REPLACE", arg0);
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_ALL_FILE_FILTER {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_ALL_FILE_FILTER");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_CD_ALL_FILE_FILTER {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_CD_ALL_FILE_FILTER");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_CD_FILE {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_CD_FILE");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_CD_FILE_NOT_INCLUDED {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_CD_FILE_NOT_INCLUDED");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_CD_GEN_DMO {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_CD_GEN_DMO");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_CD_MULT {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_CD_MULT");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_CD_NO_ASSIGNMENT {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_CD_NO_ASSIGNMENT");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_CD_NO_FILE([global::Core.Sys.NotNullAttribute()] object arg0) {
            return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_CD_NO_FILE", arg0);
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_CD_PATH {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_CD_PATH");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_CD_UNABLE_TO_ADD {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_CD_UNABLE_TO_ADD");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_CD_UNSUPPORTED([global::Core.Sys.NotNullAttribute()] object arg0) {
            return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_CD_UNSUPPORTED", arg0);
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_CD_UPLOAD_FILE_IN_USE {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_CD_UPLOAD_FILE_IN_USE");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_CD_UPLOAD_FILE_NOT_FOUND {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_CD_UPLOAD_FILE_NOT_FOUND");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_CD_UPLOAD_FILE_SIZE_ERR {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_CD_UPLOAD_FILE_SIZE_ERR");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_CD_ZERO_FILE_SIZE_ERR([global::Core.Sys.NotNullAttribute()] object arg0) {
            return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_CD_ZERO_FILE_SIZE_ERR", arg0);
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_CHECK_EBRCB_PR_SEL {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_CHECK_EBRCB_PR_SEL");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_CHECK_IMAGES_PR_SEL {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_CHECK_IMAGES_PR_SEL");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_CHECK_SK_PR_SEL {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_CHECK_SK_PR_SEL");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_CUSTOM_DOCUMENTS_ATTACHED_DOCUMENTS_CONTENT {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_CUSTOM_DOCUMENTS_ATTACHED_DOCUMENTS_CONTENT");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_CUSTOM_DOCUMENTS_TEMPLATE_DOCUMENTS_CONTENT {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_CUSTOM_DOCUMENTS_TEMPLATE_DOCUMENTS_CONTENT");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_DEFAULT_VIEW {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_DEFAULT_VIEW");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_DESC {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_DESC");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_DETACH_RESET {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_DETACH_RESET");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_ER_NO_REPORT_SELECT {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_ER_NO_REPORT_SELECT");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_ERROR_LOADING_EST_DATA {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_ERROR_LOADING_EST_DATA");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_EXPORT_OPTIONS {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_EXPORT_OPTIONS");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_FORM_ADM_RPTS {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_FORM_ADM_RPTS");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_FORM_CLAIM_RPTS {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_FORM_CLAIM_RPTS");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_FORM_CUSTOM_DOCS {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_FORM_CUSTOM_DOCS");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_FORM_EST_RPTS {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_FORM_EST_RPTS");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_FORM_RPT_MACROS {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_FORM_RPT_MACROS");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_FORM_UPLD_RPTS {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_FORM_UPLD_RPTS");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_FORM_VAL_RPTS {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_FORM_VAL_RPTS");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_HTM {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_HTM");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_IMAGES {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_IMAGES");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_INCLUDE_IMAGES {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_INCLUDE_IMAGES");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_INCLUDE_IMG_IN_PROJ {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_INCLUDE_IMG_IN_PROJ");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_INCLUDE_SK_PROJ {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_INCLUDE_SK_PROJ");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_INCLUDE_SK_REPORT {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_INCLUDE_SK_REPORT");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_INSTALL_ONLY {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_INSTALL_ONLY");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_LOCKING_ERROR([global::Core.Sys.NotNullAttribute()] object arg0) {
            return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_LOCKING_ERROR", arg0);
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_MACRO_ALREADY_EXISTS([global::Core.Sys.NotNullAttribute()] object arg0) {
            return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_MACRO_ALREADY_EXISTS", arg0);
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_MACRO_FILE_ALREADY_EXISTS([global::Core.Sys.NotNullAttribute()] object arg0) {
            return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_MACRO_FILE_ALREADY_EXISTS", arg0);
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_MAT_ONLY {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_MAT_ONLY");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_MULTIPLE_COV_WITH_REC_DEPR {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_MULTIPLE_COV_WITH_REC_DEPR");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_NAME {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_NAME");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_NO_PAGES {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_NO_PAGES");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_NOT_AVAIL {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_NOT_AVAIL");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_PDF {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_PDF");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_PRINT_FAILED {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_PRINT_FAILED");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_PRINT_OPTIONS {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_PRINT_OPTIONS");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_PROCESSING {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_PROCESSING");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_REMOVE {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_REMOVE");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_REPAIR {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_REPAIR");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_REPORT_INFO_NAVIGATION_MENU_BAR_CONTENT {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_REPORT_INFO_NAVIGATION_MENU_BAR_CONTENT");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_RM_ADD_MACRO {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_RM_ADD_MACRO");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_RM_ADM_RPTS {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_RM_ADM_RPTS");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_RM_CLM_RPTS {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_RM_CLM_RPTS");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_RM_EDIT_MACRO {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_RM_EDIT_MACRO");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_RM_EST_RPTS {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_RM_EST_RPTS");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_RM_NAME {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_RM_NAME");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_RM_PATH {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_RM_PATH");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_RM_PRINT_RM {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_RM_PRINT_RM");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_RR {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_RR");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_RTF {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_RTF");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SELECT_REPORT {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SELECT_REPORT");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SFPO_DESC {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SFPO_DESC");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SFPO_GATHER_ITEM_MI {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SFPO_GATHER_ITEM_MI");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SFPO_ID {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SFPO_ID");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SFPO_PRICE {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SFPO_PRICE");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SFPO_QTY {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SFPO_QTY");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SFPO_SKU {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SFPO_SKU");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SFPO_UNIT {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SFPO_UNIT");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SKETCH {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SKETCH");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SKETCH_OPTIONS_BUTTON_EDIT_DEFAULT_VIEW {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SKETCH_OPTIONS_BUTTON_EDIT_DEFAULT_VIEW");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_DECK_TAKE_OFF {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_DECK_TAKE_OFF");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_EXISTING {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_EXISTING");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_FLOOR_FRAMING_TAKE_OFF {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_FLOOR_FRAMING_TAKE_OFF");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_FLOORING_CUT_DIAGRAMS {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_FLOORING_CUT_DIAGRAMS");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_FLOORING_TAKE_OFF {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_FLOORING_TAKE_OFF");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_FOOTINGS_FOUNDATION_TAKE_OFF {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_FOOTINGS_FOUNDATION_TAKE_OFF");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_PROPOSED {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_PROPOSED");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_ROOF_ANNOTATIONS {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_ROOF_ANNOTATIONS");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_ROOF_FRAMING_TAKE_OFF {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_ROOF_FRAMING_TAKE_OFF");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_STAIRCASE_TAKE_OFF {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_STAIRCASE_TAKE_OFF");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_WALL_FRAMING_IMAGES {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_WALL_FRAMING_IMAGES");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_WALL_FRAMING_TAKE_OFF {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_WALL_FRAMING_TAKE_OFF");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_WITHOUT_DIMENSIONS {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SKETCH_OPTIONS_CHECKBOX_PRINT_WITHOUT_DIMENSIONS");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SKETCH_OPTIONS_GROUP_BOX_DETAILS {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SKETCH_OPTIONS_GROUP_BOX_DETAILS");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SKETCH_OPTIONS_GROUP_BOX_TYPE {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SKETCH_OPTIONS_GROUP_BOX_TYPE");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SKETCH_OPTIONS_GROUP_BOX_VIEWS {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SKETCH_OPTIONS_GROUP_BOX_VIEWS");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SKETCH_OPTIONS_NAVIGATION_MENU_BAR_CONTENT {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SKETCH_OPTIONS_NAVIGATION_MENU_BAR_CONTENT");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SKETCH_OPTIONS_RADIO_BUTTON_CUSTOM {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SKETCH_OPTIONS_RADIO_BUTTON_CUSTOM");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SKETCH_OPTIONS_RADIO_BUTTON_DEFAULT {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SKETCH_OPTIONS_RADIO_BUTTON_DEFAULT");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_SORT_BY([global::Core.Sys.NotNullAttribute()] object arg0) {
            return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_SORT_BY", arg0);
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_TAG_REPORT {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_TAG_REPORT");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_TIFF {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_TIFF");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_TIMEOUT {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_TIMEOUT");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_TR_CLIENT {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_TR_CLIENT");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_TR_DATE {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_TR_DATE");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_TR_FILE_NUM {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_TR_FILE_NUM");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_TR_START_NUM_ERR {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_TR_START_NUM_ERR");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_TR_TAG_NUM {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_TR_TAG_NUM");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_UD_ATT_NO_FOUND {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_UD_ATT_NO_FOUND");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_UD_DATE_RECV {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_UD_DATE_RECV");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_UD_DATE_SENT {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_UD_DATE_SENT");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_UD_DESC {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_UD_DESC");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_UD_ID {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_UD_ID");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_UD_LOAD_FROM_DOC {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_UD_LOAD_FROM_DOC");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_UD_TYPE {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_UD_TYPE");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_UPLOAD_COMPLETE {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_UPLOAD_COMPLETE");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_UPLOAD_ERR_MSG {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_UPLOAD_ERR_MSG");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_UPLOAD_FILES_RECIEVED {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_UPLOAD_FILES_RECIEVED");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_UI_UPLOAD_FILES_SENT {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_UI_UPLOAD_FILES_SENT");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PRINT_WORKSHEET {
            get {
                return global::Ixrerio.Data.Res.RC.GetStr("PRINT_WORKSHEET");
            }
        }
    }
}

#pragma warning restore 1591
