namespace Ixrerio.Data.Res {
    using Core.Sys;
    
    
    public static partial class RS {
        
        [Core.Sys.NotNullAttribute()]
        public static string DIM_UI_TALL_HEIGHT {
            get {
                return RC.GetStr("DIM_UI_TALL_HEIGHT");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIM_UI_TALL_WALL_HEIGHT {
            get {
                return RC.GetStr("DIM_UI_TALL_WALL_HEIGHT");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIM_UI_TOP_HEIGHT_0 {
            get {
                return RC.GetStr("DIM_UI_TOP_HEIGHT_0");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIM_UI_TOP_REC_AREA_LT_BOTTOM_LENGTH {
            get {
                return RC.GetStr("DIM_UI_TOP_REC_AREA_>_BOTTOM_LENGTH");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIM_UI_TOTAL_RISE_0 {
            get {
                return RC.GetStr("DIM_UI_TOTAL_RISE_0");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIM_UI_VAL_LESS_THAN_FRONT_WALL {
            get {
                return RC.GetStr("DIM_UI_VAL_LESS_THAN_FRONT_WALL");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIM_UI_VER_ZERO_VAL {
            get {
                return RC.GetStr("DIM_UI_VER_ZERO_VAL");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIM_UI_WALL_AREA {
            get {
                return RC.GetStr("DIM_UI_WALL_AREA");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIM_UI_WALL_HEIGHT {
            get {
                return RC.GetStr("DIM_UI_WALL_HEIGHT");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIM_UI_WIDEST_WALL {
            get {
                return RC.GetStr("DIM_UI_WIDEST_WALL");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIM_UI_WIDTH_LT_LENGTH {
            get {
                return RC.GetStr("DIM_UI_WIDTH_>_LENGTH");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIM_UI_WIDTH_0 {
            get {
                return RC.GetStr("DIM_UI_WIDTH_0");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIM_UNDO_DELETE {
            get {
                return RC.GetStr("DIM_UNDO_DELETE");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIM_VAR_NOT_ASSIGNED {
            get {
                return RC.GetStr("DIM_VAR_NOT_ASSIGNED");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIMENSION_AVERAGE {
            get {
                return RC.GetStr("DIMENSION_AVERAGE");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIMENSION_EXTRA_LARGE {
            get {
                return RC.GetStr("DIMENSION_EXTRA_LARGE");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIMENSION_EXTRA_SMALL {
            get {
                return RC.GetStr("DIMENSION_EXTRA_SMALL");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIMENSION_LARGE {
            get {
                return RC.GetStr("DIMENSION_LARGE");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIMENSION_SMALL {
            get {
                return RC.GetStr("DIMENSION_SMALL");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIMENSIONS {
            get {
                return RC.GetStr("DIMENSIONS");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIRECTORY {
            get {
                return RC.GetStr("DIRECTORY");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DISQUALIFY_RESOURCE {
            get {
                return RC.GetStr("DISQUALIFY_RESOURCE");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DISTANCE_MILES {
            get {
                return RC.GetStr("DISTANCE_MILES");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DISTRIBUTE_CLAIM {
            get {
                return RC.GetStr("DISTRIBUTE_CLAIM");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DISTRIBUTED_ITEM_DELETE_CONFIRMATION {
            get {
                return RC.GetStr("DISTRIBUTED_ITEM_DELETE_CONFIRMATION");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIVISION {
            get {
                return RC.GetStr("DIVISION");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DIY {
            get {
                return RC.GetStr("DIY");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DO_NOT_APPLY_BSC {
            get {
                return RC.GetStr("DO_NOT_APPLY_BSC");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DOCUMENT_MODULES {
            get {
                return RC.GetStr("DOCUMENT_MODULES");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DOCUMENTS {
            get {
                return RC.GetStr("DOCUMENTS");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DONE {
            get {
                return RC.GetStr("DONE");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DONT_ASK_AGAIN {
            get {
                return RC.GetStr("DONT_ASK_AGAIN");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DONT_ASK_AGAIN_SESSION {
            get {
                return RC.GetStr("DONT_ASK_AGAIN_SESSION");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DONT_REMIND_FOR_A_WEEK {
            get {
                return RC.GetStr("DONT_REMIND_FOR_A_WEEK");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DONT_REMIND_ME_AGAIN {
            get {
                return RC.GetStr("DONT_REMIND_ME_AGAIN");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DONT_REQUEST_XACTCONTENTS {
            get {
                return RC.GetStr("DONT_REQUEST_XACTCONTENTS");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DONT_SHOW_AGAIN {
            get {
                return RC.GetStr("DONT_SHOW_AGAIN");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DONT_SHOW_AGAIN_SESSION {
            get {
                return RC.GetStr("DONT_SHOW_AGAIN_SESSION");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DOOR {
            get {
                return RC.GetStr("DOOR");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DOUBLE {
            get {
                return RC.GetStr("DOUBLE");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DOUBLE_CLICK_FOR_VENDORS {
            get {
                return RC.GetStr("DOUBLE_CLICK_FOR_VENDORS");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DOUBLED_RAFTERS {
            get {
                return RC.GetStr("DOUBLED_RAFTERS");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DOUBLED_RAFTERS_LABEL {
            get {
                return RC.GetStr("DOUBLED_RAFTERS_LABEL");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DOWNLOAD {
            get {
                return RC.GetStr("DOWNLOAD");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DOWNLOAD_ALL {
            get {
                return RC.GetStr("DOWNLOAD_ALL");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DOWNLOAD_CLAIM_NUMBER_NOT_FOUND_IN_RESULT([Core.Sys.NotNullAttribute()] object arg0) {
            string resourceName = "DOWNLOAD_CLAIM_NUMBER_NOT_FOUND_IN_RESULT";
            object[] messageArguments = new object[] {
                    arg0};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DOWNLOADING_DOCUMENT {
            get {
                return RC.GetStr("DOWNLOADING_DOCUMENT");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DRAG_A_COLUMN_HEADER_AND_DROP_IT_HERE_TO_GROUP_BY_THAT_COLUMN {
            get {
                return RC.GetStr("DRAG_A_COLUMN_HEADER_AND_DROP_IT_HERE_TO_GROUP_BY_THAT_COLUMN");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DROP_DATABASE {
            get {
                return RC.GetStr("DROP_DATABASE");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DRYING_OUT_REQUIRED {
            get {
                return RC.GetStr("DRYING_OUT_REQUIRED");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DRYWALL_ASSEMBLY_WIZARD {
            get {
                return RC.GetStr("DRYWALL_ASSEMBLY_WIZARD");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DRYWALL_EIGHT {
            get {
                return RC.GetStr("DRYWALL_EIGHT");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DRYWALL_FIFTEEN {
            get {
                return RC.GetStr("DRYWALL_FIFTEEN");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DRYWALL_TEN {
            get {
                return RC.GetStr("DRYWALL_TEN");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DRYWALL_TWELVE {
            get {
                return RC.GetStr("DRYWALL_TWELVE");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DT_COMBINE_FAILED {
            get {
                return RC.GetStr("DT_COMBINE_FAILED");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DT_CONFLICTING_PROFILES_IMPORT_FAILED([Core.Sys.NotNullAttribute()] object arg0, [Core.Sys.NotNullAttribute()] object arg1) {
            string resourceName = "DT_CONFLICTING_PROFILES_IMPORT_FAILED";
            object[] messageArguments = new object[] {
                    arg0,
                    arg1};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DT_NO_PROFILE_IMPORT_FAILED([Core.Sys.NotNullAttribute()] object arg0, [Core.Sys.NotNullAttribute()] object arg1) {
            string resourceName = "DT_NO_PROFILE_IMPORT_FAILED";
            object[] messageArguments = new object[] {
                    arg0,
                    arg1};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DUE_DATE_HEADER {
            get {
                return RC.GetStr("DUE_DATE_HEADER");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DUE_OR_COMPLETED_REQUIRED {
            get {
                return RC.GetStr("DUE_OR_COMPLETED_REQUIRED");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DUP_COVERAGE {
            get {
                return RC.GetStr("DUP_COVERAGE");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DUP_PROJ_FILTER {
            get {
                return RC.GetStr("DUP_PROJ_FILTER");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DUPLICATE_LOAN_NUMBER {
            get {
                return RC.GetStr("DUPLICATE_LOAN_NUMBER");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DUPLICATE_OPEN_ESTIMATE {
            get {
                return RC.GetStr("DUPLICATE_OPEN_ESTIMATE");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DUPLICATE_STATEMENT([Core.Sys.NotNullAttribute()] object arg0) {
            string resourceName = "DUPLICATE_STATEMENT";
            object[] messageArguments = new object[] {
                    arg0};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DUPLICATE_STATEMENT_INFO([Core.Sys.NotNullAttribute()] object arg0) {
            string resourceName = "DUPLICATE_STATEMENT_INFO";
            object[] messageArguments = new object[] {
                    arg0};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DUPLICATE_SUBLIMIT {
            get {
                return RC.GetStr("DUPLICATE_SUBLIMIT");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string DURATION {
            get {
                return RC.GetStr("DURATION");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EBAY {
            get {
                return RC.GetStr("EBAY");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EBRCB_FORM {
            get {
                return RC.GetStr("EBRCB_FORM");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ECS_DOWNLOAD_URL_EMPTY {
            get {
                return RC.GetStr("ECS_DOWNLOAD_URL_EMPTY");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ECS_ERR_CANNOT_FIND_PATH([Core.Sys.NotNullAttribute()] object arg0) {
            string resourceName = "ECS_ERR_CANNOT_FIND_PATH";
            object[] messageArguments = new object[] {
                    arg0};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ECS_ERR_EMPTY_RESULTS_RETURNED {
            get {
                return RC.GetStr("ECS_ERR_EMPTY_RESULTS_RETURNED");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ECS_ERR_INVALID_ADMIN_REQ_DOC {
            get {
                return RC.GetStr("ECS_ERR_INVALID_ADMIN_REQ_DOC");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ECS_ERR_INVALID_OUTPUT_PATH {
            get {
                return RC.GetStr("ECS_ERR_INVALID_OUTPUT_PATH");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ECS_ERR_INVALID_PARAMETERS {
            get {
                return RC.GetStr("ECS_ERR_INVALID_PARAMETERS");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ECS_ERR_INVALID_URL {
            get {
                return RC.GetStr("ECS_ERR_INVALID_URL");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ECS_ERR_NO_PATH_SPECIFIED {
            get {
                return RC.GetStr("ECS_ERR_NO_PATH_SPECIFIED");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ECS_ERR_UNABLE_TO_DOWNLOAD {
            get {
                return RC.GetStr("ECS_ERR_UNABLE_TO_DOWNLOAD");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ECS_ERR_UNABLE_TO_INITIALIZE_REGISTRY {
            get {
                return RC.GetStr("ECS_ERR_UNABLE_TO_INITIALIZE_REGISTRY");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ECS_ERR_UNABLE_TO_LOAD_REQ_DOC {
            get {
                return RC.GetStr("ECS_ERR_UNABLE_TO_LOAD_REQ_DOC");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ECS_ERR_UNABLE_TO_RETRIEVE_FILE {
            get {
                return RC.GetStr("ECS_ERR_UNABLE_TO_RETRIEVE_FILE");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ECS_ERR_UNABLE_TO_SAVE_RESULT {
            get {
                return RC.GetStr("ECS_ERR_UNABLE_TO_SAVE_RESULT");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ECS_ERR_UNHANDLED_EXCEPTION {
            get {
                return RC.GetStr("ECS_ERR_UNHANDLED_EXCEPTION");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ECS_EXE_ERROR([Core.Sys.NotNullAttribute()] object arg0, [Core.Sys.NotNullAttribute()] object arg1) {
            string resourceName = "ECS_EXE_ERROR";
            object[] messageArguments = new object[] {
                    arg0,
                    arg1};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ECS_MISSING_INFORMATION {
            get {
                return RC.GetStr("ECS_MISSING_INFORMATION");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ED2_CANT_EVAL_DEPR_EXPRESSION([Core.Sys.NotNullAttribute()] object arg0) {
            string resourceName = "ED2_CANT_EVAL_DEPR_EXPRESSION";
            object[] messageArguments = new object[] {
                    arg0};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ED2_DEPR_AGE_RANGE([Core.Sys.NotNullAttribute()] object arg0) {
            string resourceName = "ED2_DEPR_AGE_RANGE";
            object[] messageArguments = new object[] {
                    arg0};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ED2_DEPR_AMT_RANGE([Core.Sys.NotNullAttribute()] object arg0) {
            string resourceName = "ED2_DEPR_AMT_RANGE";
            object[] messageArguments = new object[] {
                    arg0};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ED2_DEPR_RANGE([Core.Sys.NotNullAttribute()] object arg0) {
            string resourceName = "ED2_DEPR_RANGE";
            object[] messageArguments = new object[] {
                    arg0};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ED2_DESC_VAR([Core.Sys.NotNullAttribute()] object arg0) {
            string resourceName = "ED2_DESC_VAR";
            object[] messageArguments = new object[] {
                    arg0};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ED2_DIM_STR {
            get {
                return RC.GetStr("ED2_DIM_STR");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ED2_FORMULA_DOESNT_EXIST([Core.Sys.NotNullAttribute()] object arg0) {
            string resourceName = "ED2_FORMULA_DOESNT_EXIST";
            object[] messageArguments = new object[] {
                    arg0};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ED2_MISSING_OPERATOR([Core.Sys.NotNullAttribute()] object arg0, [Core.Sys.NotNullAttribute()] object arg1) {
            string resourceName = "ED2_MISSING_OPERATOR";
            object[] messageArguments = new object[] {
                    arg0,
                    arg1};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ED2_MISSING_OPERATOR_WHITESPACE([Core.Sys.NotNullAttribute()] object arg0, [Core.Sys.NotNullAttribute()] object arg1) {
            string resourceName = "ED2_MISSING_OPERATOR_WHITESPACE";
            object[] messageArguments = new object[] {
                    arg0,
                    arg1};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ED2_MORE_THAN([Core.Sys.NotNullAttribute()] object arg0) {
            string resourceName = "ED2_MORE_THAN";
            object[] messageArguments = new object[] {
                    arg0};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ED2_PART_OF([Core.Sys.NotNullAttribute()] object arg0) {
            string resourceName = "ED2_PART_OF";
            object[] messageArguments = new object[] {
                    arg0};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ED2_SUBROOM {
            get {
                return RC.GetStr("ED2_SUBROOM");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ED2_SURFACE_AREA {
            get {
                return RC.GetStr("ED2_SURFACE_AREA");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ED2_USE_OPERATOR([Core.Sys.NotNullAttribute()] object arg0, [Core.Sys.NotNullAttribute()] object arg1) {
            string resourceName = "ED2_USE_OPERATOR";
            object[] messageArguments = new object[] {
                    arg0,
                    arg1};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ED2_VAR_WHITESPACE_VAR {
            get {
                return RC.GetStr("ED2_VAR_WHITESPACE_VAR");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string ED2_WC_NOT_W_C {
            get {
                return RC.GetStr("ED2_WC_NOT_W_C");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDIT_ACTIVITY {
            get {
                return RC.GetStr("EDIT_ACTIVITY");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDIT_ADDL_COV_NAME {
            get {
                return RC.GetStr("EDIT_ADDL_COV_NAME");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDIT_COV_INFO([Core.Sys.NotNullAttribute()] object arg0) {
            string resourceName = "EDIT_COV_INFO";
            object[] messageArguments = new object[] {
                    arg0};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDIT_COVERAGE {
            get {
                return RC.GetStr("EDIT_COVERAGE");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDIT_CUSTOM_VIEW_FILTER {
            get {
                return RC.GetStr("EDIT_CUSTOM_VIEW_FILTER");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDIT_GENERAL_NOTE {
            get {
                return RC.GetStr("EDIT_GENERAL_NOTE");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDIT_GROUP_PAYMENT {
            get {
                return RC.GetStr("EDIT_GROUP_PAYMENT");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDIT_GROUPING {
            get {
                return RC.GetStr("EDIT_GROUPING");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDIT_GRP {
            get {
                return RC.GetStr("EDIT_GRP");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDIT_MANAGEMENT_INFORMATION_REVIEW {
            get {
                return RC.GetStr("EDIT_MANAGEMENT_INFORMATION_REVIEW");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDIT_NOTES {
            get {
                return RC.GetStr("EDIT_NOTES");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDIT_RESOURCE {
            get {
                return RC.GetStr("EDIT_RESOURCE");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDIT_SUB_NAME {
            get {
                return RC.GetStr("EDIT_SUB_NAME");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDIT_SUBLIMIT_MACRO {
            get {
                return RC.GetStr("EDIT_SUBLIMIT_MACRO");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_ACT_CHANGED([Core.Sys.NotNullAttribute()] object arg0, [Core.Sys.NotNullAttribute()] object arg1) {
            string resourceName = "EDPL_ACT_CHANGED";
            object[] messageArguments = new object[] {
                    arg0,
                    arg1};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_CAT_CHANGED([Core.Sys.NotNullAttribute()] object arg0, [Core.Sys.NotNullAttribute()] object arg1) {
            string resourceName = "EDPL_CAT_CHANGED";
            object[] messageArguments = new object[] {
                    arg0,
                    arg1};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_CONTRACTOR {
            get {
                return RC.GetStr("EDPL_CONTRACTOR");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_CREDIT_ITEM {
            get {
                return RC.GetStr("EDPL_CREDIT_ITEM");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_DEPR_TYPE_CHANGED([Core.Sys.NotNullAttribute()] object arg0) {
            string resourceName = "EDPL_DEPR_TYPE_CHANGED";
            object[] messageArguments = new object[] {
                    arg0};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_DEPRECIATION_CHANGED([Core.Sys.NotNullAttribute()] object arg0, [Core.Sys.NotNullAttribute()] object arg1) {
            string resourceName = "EDPL_DEPRECIATION_CHANGED";
            object[] messageArguments = new object[] {
                    arg0,
                    arg1};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_DESC_CHANGED {
            get {
                return RC.GetStr("EDPL_DESC_CHANGED");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_HOMEOWNER {
            get {
                return RC.GetStr("EDPL_HOMEOWNER");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_ITEM([Core.Sys.NotNullAttribute()] object arg0, [Core.Sys.NotNullAttribute()] object arg1, [Core.Sys.NotNullAttribute()] object arg2, [Core.Sys.NotNullAttribute()] object arg3) {
            string resourceName = "EDPL_ITEM";
            object[] messageArguments = new object[] {
                    arg0,
                    arg1,
                    arg2,
                    arg3};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_ITM_COV_CHANGED([Core.Sys.NotNullAttribute()] object arg0) {
            string resourceName = "EDPL_ITM_COV_CHANGED";
            object[] messageArguments = new object[] {
                    arg0};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_ITM_TYPE_CHANGED([Core.Sys.NotNullAttribute()] object arg0) {
            string resourceName = "EDPL_ITM_TYPE_CHANGED";
            object[] messageArguments = new object[] {
                    arg0};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_LINE_ITEM {
            get {
                return RC.GetStr("EDPL_LINE_ITEM");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_NOTE {
            get {
                return RC.GetStr("EDPL_NOTE");
            }
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_OP_CHANGED([Core.Sys.NotNullAttribute()] object arg0) {
            string resourceName = "EDPL_OP_CHANGED";
            object[] messageArguments = new object[] {
                    arg0};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_PRC_NOTE_ADDED([Core.Sys.NotNullAttribute()] object arg0) {
            string resourceName = "EDPL_PRC_NOTE_ADDED";
            object[] messageArguments = new object[] {
                    arg0};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_PRC_NOTE_REMOVED([Core.Sys.NotNullAttribute()] object arg0) {
            string resourceName = "EDPL_PRC_NOTE_REMOVED";
            object[] messageArguments = new object[] {
                    arg0};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_QTY_CHANGED([Core.Sys.NotNullAttribute()] object arg0, [Core.Sys.NotNullAttribute()] object arg1) {
            string resourceName = "EDPL_QTY_CHANGED";
            object[] messageArguments = new object[] {
                    arg0,
                    arg1};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_REP_BY_CHANGED([Core.Sys.NotNullAttribute()] object arg0) {
            string resourceName = "EDPL_REP_BY_CHANGED";
            object[] messageArguments = new object[] {
                    arg0};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_SEL_CHANGED([Core.Sys.NotNullAttribute()] object arg0, [Core.Sys.NotNullAttribute()] object arg1) {
            string resourceName = "EDPL_SEL_CHANGED";
            object[] messageArguments = new object[] {
                    arg0,
                    arg1};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_TAXABLE_CHANGED([Core.Sys.NotNullAttribute()] object arg0) {
            string resourceName = "EDPL_TAXABLE_CHANGED";
            object[] messageArguments = new object[] {
                    arg0};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_UNIT_CHANGED([Core.Sys.NotNullAttribute()] object arg0, [Core.Sys.NotNullAttribute()] object arg1) {
            string resourceName = "EDPL_UNIT_CHANGED";
            object[] messageArguments = new object[] {
                    arg0,
                    arg1};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EDPL_UNIT_PRC_CHANGED([Core.Sys.NotNullAttribute()] object arg0, [Core.Sys.NotNullAttribute()] object arg1) {
            string resourceName = "EDPL_UNIT_PRC_CHANGED";
            object[] messageArguments = new object[] {
                    arg0,
                    arg1};
            return RC.GetStr(resourceName, messageArguments);
        }
        
        [Core.Sys.NotNullAttribute()]
        public static string EIGHT {
            get {
                return RC.GetStr("EIGHT");
            }
        }
    }
}
