namespace Jalterel.Core.ResourceStrings.Data {
    public class RS {

        public static string ACT_INST_ONLY {
            get {
                return RC.GetStr("ACT_INST_ONLY");
            }
        }

        public static string ACT_MAT_ONLY {
            get {
                return RC.GetStr("ACT_MAT_ONLY");
            }
        }

        public static string ACT_REM_REP {
            get {
                return RC.GetStr("ACT_REM_REP");
            }
        }

        public static string ACT_REMOVE {
            get {
                return RC.GetStr("ACT_REMOVE");
            }
        }

        public static string ACT_REPAIR {
            get {
                return RC.GetStr("ACT_REPAIR");
            }
        }

        public static string ACT_REPLACE {
            get {
                return RC.GetStr("ACT_REPLACE");
            }
        }

        public static string ACT_RESET {
            get {
                return RC.GetStr("ACT_RESET");
            }
        }

        public static string AMAZON {
            get {
                return RC.GetStr("AMAZON");
            }
        }

        public static string APPLIED_DRA {
            get {
                return RC.GetStr("APPLIED_DRA");
            }
        }

        public static string AUDIT_CLAIM_NUMBER {
            get {
                return RC.GetStr("AUDIT_CLAIM_NUMBER");
            }
        }

        public static string AVAILABLE_DEDUCTIBLE_CREDIT {
            get {
                return RC.GetStr("AVAILABLE_DEDUCTIBLE_CREDIT");
            }
        }

        public static string AVAILABLE_DRA {
            get {
                return RC.GetStr("AVAILABLE_DRA");
            }
        }

        public static string CLMDOC_0_2_DAY {
            get {
                return RC.GetStr("CLMDOC_0_2_DAY");
            }
        }

        public static string CLMDOC_1_2_MO {
            get {
                return RC.GetStr("CLMDOC_1_2_MO");
            }
        }

        public static string CLMDOC_2_4_WK {
            get {
                return RC.GetStr("CLMDOC_2_4_WK");
            }
        }

        public static string CLMDOC_3_7_DAY {
            get {
                return RC.GetStr("CLMDOC_3_7_DAY");
            }
        }

        public static string CLMDOC_3_MORE {
            get {
                return RC.GetStr("CLMDOC_3_MORE");
            }
        }

        public static string CLMDOC_AGT_DAILY {
            get {
                return RC.GetStr("CLMDOC_AGT_DAILY");
            }
        }

        public static string CLMDOC_ALLUVIAL {
            get {
                return RC.GetStr("CLMDOC_ALLUVIAL");
            }
        }

        public static string CLMDOC_BMT_BRK {
            get {
                return RC.GetStr("CLMDOC_BMT_BRK");
            }
        }

        public static string CLMDOC_BMT_FIN {
            get {
                return RC.GetStr("CLMDOC_BMT_FIN");
            }
        }

        public static string CLMDOC_BMT_NONE {
            get {
                return RC.GetStr("CLMDOC_BMT_NONE");
            }
        }

        public static string CLMDOC_BMT_UNFIN {
            get {
                return RC.GetStr("CLMDOC_BMT_UNFIN");
            }
        }

        public static string CLMDOC_CONDO_ASSN {
            get {
                return RC.GetStr("CLMDOC_CONDO_ASSN");
            }
        }

        public static string CLMDOC_CONDO_UNIT {
            get {
                return RC.GetStr("CLMDOC_CONDO_UNIT");
            }
        }

        public static string CLMDOC_DWELL {
            get {
                return RC.GetStr("CLMDOC_DWELL");
            }
        }

        public static string CLMDOC_EMERGENCY {
            get {
                return RC.GetStr("CLMDOC_EMERGENCY");
            }
        }

        public static string CLMDOC_EROSION {
            get {
                return RC.GetStr("CLMDOC_EROSION");
            }
        }

        public static string CLMDOC_FAIR {
            get {
                return RC.GetStr("CLMDOC_FAIR");
            }
        }

        public static string CLMDOC_GEN_PROP {
            get {
                return RC.GetStr("CLMDOC_GEN_PROP");
            }
        }

        public static string CLMDOC_GOOD {
            get {
                return RC.GetStr("CLMDOC_GOOD");
            }
        }

        public static string CLMDOC_IMPR_PROG {
            get {
                return RC.GetStr("CLMDOC_IMPR_PROG");
            }
        }

        public static string CLMDOC_INS_POL {
            get {
                return RC.GetStr("CLMDOC_INS_POL");
            }
        }

        public static string CLMDOC_MOBILE {
            get {
                return RC.GetStr("CLMDOC_MOBILE");
            }
        }

        public static string CLMDOC_MORE_2_MO {
            get {
                return RC.GetStr("CLMDOC_MORE_2_MO");
            }
        }

        public static string CLMDOC_MULT_FAM {
            get {
                return RC.GetStr("CLMDOC_MULT_FAM");
            }
        }

        public static string CLMDOC_N {
            get {
                return RC.GetStr("CLMDOC_N");
            }
        }

        public static string CLMDOC_NA {
            get {
                return RC.GetStr("CLMDOC_NA");
            }
        }

        public static string CLMDOC_NEW_BLDG {
            get {
                return RC.GetStr("CLMDOC_NEW_BLDG");
            }
        }

        public static string CLMDOC_NFIP {
            get {
                return RC.GetStr("CLMDOC_NFIP");
            }
        }

        public static string CLMDOC_NO {
            get {
                return RC.GetStr("CLMDOC_NO");
            }
        }

        public static string CLMDOC_NON_RES {
            get {
                return RC.GetStr("CLMDOC_NON_RES");
            }
        }

        public static string CLMDOC_NONE {
            get {
                return RC.GetStr("CLMDOC_NONE");
            }
        }

        public static string CLMDOC_OTHER_RES {
            get {
                return RC.GetStr("CLMDOC_OTHER_RES");
            }
        }

        public static string CLMDOC_OWN {
            get {
                return RC.GetStr("CLMDOC_OWN");
            }
        }

        public static string CLMDOC_PONDING {
            get {
                return RC.GetStr("CLMDOC_PONDING");
            }
        }

        public static string CLMDOC_POOR {
            get {
                return RC.GetStr("CLMDOC_POOR");
            }
        }

        public static string CLMDOC_PRNC {
            get {
                return RC.GetStr("CLMDOC_PRNC");
            }
        }

        public static string CLMDOC_RAINFALL {
            get {
                return RC.GetStr("CLMDOC_RAINFALL");
            }
        }

        public static string CLMDOC_RCBAP {
            get {
                return RC.GetStr("CLMDOC_RCBAP");
            }
        }

        public static string CLMDOC_REG {
            get {
                return RC.GetStr("CLMDOC_REG");
            }
        }

        public static string CLMDOC_SEAS {
            get {
                return RC.GetStr("CLMDOC_SEAS");
            }
        }

        public static string CLMDOC_SNG_FAM {
            get {
                return RC.GetStr("CLMDOC_SNG_FAM");
            }
        }

        public static string CLMDOC_ST_GOV {
            get {
                return RC.GetStr("CLMDOC_ST_GOV");
            }
        }

        public static string CLMDOC_STRM_RIVER {
            get {
                return RC.GetStr("CLMDOC_STRM_RIVER");
            }
        }

        public static string CLMDOC_TENANT {
            get {
                return RC.GetStr("CLMDOC_TENANT");
            }
        }

        public static string CLMDOC_TIDAL_WATER {
            get {
                return RC.GetStr("CLMDOC_TIDAL_WATER");
            }
        }

        public static string CLMDOC_UNOCC {
            get {
                return RC.GetStr("CLMDOC_UNOCC");
            }
        }

        public static string CLMDOC_V_GOOD {
            get {
                return RC.GetStr("CLMDOC_V_GOOD");
            }
        }

        public static string CLMDOC_VELOCITY {
            get {
                return RC.GetStr("CLMDOC_VELOCITY");
            }
        }

        public static string CLMDOC_WAVE {
            get {
                return RC.GetStr("CLMDOC_WAVE");
            }
        }

        public static string CLMDOC_Y {
            get {
                return RC.GetStr("CLMDOC_Y");
            }
        }

        public static string CLMDOC_YES_CAUSE {
            get {
                return RC.GetStr("CLMDOC_YES_CAUSE");
            }
        }

        public static string CODE_UPGRADE_NOTE_NO_ASSOCIATIONS {
            get {
                return RC.GetStr("CODE_UPGRADE_NOTE_NO_ASSOCIATIONS");
            }
        }

        public static string CODE_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS {
            get {
                return RC.GetStr("CODE_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS");
            }
        }

        public static string CODE_UPGRADE_NOTE_PWI_W_ASSOCIATIONS(object arg0) {
            return RC.GetStr("CODE_UPGRADE_NOTE_PWI_W_ASSOCIATIONS", new object[] {arg0});
        }

        public static string CODE_UPGRADE_NOTE_W_ASSOCIATIONS(object arg0) {
            return RC.GetStr("CODE_UPGRADE_NOTE_W_ASSOCIATIONS", new object[] {arg0});
        }

        public static string CONTACT_EXT_ {
            get {
                return RC.GetStr("CONTACT_EXT_");
            }
        }

        public static string COULD_NOT_GET_FROM_TABLE {
            get {
                return RC.GetStr("COULD_NOT_GET_FROM_TABLE");
            }
        }

        public static string COUNTRY_AUSTRALIA {
            get {
                return RC.GetStr("COUNTRY_AUSTRALIA");
            }
        }

        public static string COUNTRY_BELGIUM {
            get {
                return RC.GetStr("COUNTRY_BELGIUM");
            }
        }

        public static string COUNTRY_BRAZIL {
            get {
                return RC.GetStr("COUNTRY_BRAZIL");
            }
        }

        public static string COUNTRY_CANADA {
            get {
                return RC.GetStr("COUNTRY_CANADA");
            }
        }

        public static string COUNTRY_FRANCE {
            get {
                return RC.GetStr("COUNTRY_FRANCE");
            }
        }

        public static string COUNTRY_GERMANY {
            get {
                return RC.GetStr("COUNTRY_GERMANY");
            }
        }

        public static string COUNTRY_IRELAND {
            get {
                return RC.GetStr("COUNTRY_IRELAND");
            }
        }

        public static string COUNTRY_NEDERLAND {
            get {
                return RC.GetStr("COUNTRY_NEDERLAND");
            }
        }

        public static string COUNTRY_NEWZEALAND {
            get {
                return RC.GetStr("COUNTRY_NEWZEALAND");
            }
        }

        public static string COUNTRY_SPAIN {
            get {
                return RC.GetStr("COUNTRY_SPAIN");
            }
        }

        public static string COUNTRY_UK {
            get {
                return RC.GetStr("COUNTRY_UK");
            }
        }

        public static string COUNTRY_UNKNOWN {
            get {
                return RC.GetStr("COUNTRY_UNKNOWN");
            }
        }

        public static string COUNTRY_USA {
            get {
                return RC.GetStr("COUNTRY_USA");
            }
        }

        public static string COV_BASE_CONTENTS {
            get {
                return RC.GetStr("COV_BASE_CONTENTS");
            }
        }

        public static string COV_BASE_OTHER_STRUCTURES {
            get {
                return RC.GetStr("COV_BASE_OTHER_STRUCTURES");
            }
        }

        public static string COV_BASE_STRUCTURAL {
            get {
                return RC.GetStr("COV_BASE_STRUCTURAL");
            }
        }

        public static string DEDUCTIBLE_CREDIT {
            get {
                return RC.GetStr("DEDUCTIBLE_CREDIT");
            }
        }

        public static string DEDUCTIBLE_REDUCTION_AMOUNT {
            get {
                return RC.GetStr("DEDUCTIBLE_REDUCTION_AMOUNT");
            }
        }

        public static string DEDUCTIBLE_REWARD {
            get {
                return RC.GetStr("DEDUCTIBLE_REWARD");
            }
        }

        public static string DEFAULT {
            get {
                return RC.GetStr("DEFAULT");
            }
        }

        public static string DEPREC_CONDITION_ABOVE_AVERAGE {
            get {
                return RC.GetStr("DEPREC_CONDITION_ABOVE_AVERAGE");
            }
        }

        public static string DEPREC_CONDITION_AVERAGE {
            get {
                return RC.GetStr("DEPREC_CONDITION_AVERAGE");
            }
        }

        public static string DEPREC_CONDITION_BELOW_AVERAGE {
            get {
                return RC.GetStr("DEPREC_CONDITION_BELOW_AVERAGE");
            }
        }

        public static string DEPREC_CONDITION_INS_REPLACED {
            get {
                return RC.GetStr("DEPREC_CONDITION_INS_REPLACED");
            }
        }

        public static string DEPREC_CONDITION_NEW {
            get {
                return RC.GetStr("DEPREC_CONDITION_NEW");
            }
        }

        public static string DIM_BAY {
            get {
                return RC.GetStr("DIM_BAY");
            }
        }

        public static string DIM_BOX {
            get {
                return RC.GetStr("DIM_BOX");
            }
        }

        public static string DIM_CIRCLE {
            get {
                return RC.GetStr("DIM_CIRCLE");
            }
        }

        public static string DIM_CLER {
            get {
                return RC.GetStr("DIM_CLER");
            }
        }

        public static string DIM_DORMER {
            get {
                return RC.GetStr("DIM_DORMER");
            }
        }

        public static string DIM_ELEVATION {
            get {
                return RC.GetStr("DIM_ELEVATION");
            }
        }

        public static string DIM_G_ROOF {
            get {
                return RC.GetStr("DIM_G_ROOF");
            }
        }

        public static string DIM_H_ROOF {
            get {
                return RC.GetStr("DIM_H_ROOF");
            }
        }

        public static string DIM_INT_CUBE {
            get {
                return RC.GetStr("DIM_INT_CUBE");
            }
        }

        public static string DIM_L_SHAPED {
            get {
                return RC.GetStr("DIM_L_SHAPED");
            }
        }

        public static string DIM_PEAK {
            get {
                return RC.GetStr("DIM_PEAK");
            }
        }

        public static string DIM_SLOPE {
            get {
                return RC.GetStr("DIM_SLOPE");
            }
        }

        public static string DIM_STAIR {
            get {
                return RC.GetStr("DIM_STAIR");
            }
        }

        public static string DIM_TRAP {
            get {
                return RC.GetStr("DIM_TRAP");
            }
        }

        public static string DIM_TRAY {
            get {
                return RC.GetStr("DIM_TRAY");
            }
        }

        public static string DIM_TRI {
            get {
                return RC.GetStr("DIM_TRI");
            }
        }

        public static string EBAY {
            get {
                return RC.GetStr("EBAY");
            }
        }

        public static string ED2_MISSING_OPERATOR(object arg0, object arg1) {
            return RC.GetStr("ED2_MISSING_OPERATOR", new object[] {arg0, arg1});
        }

        public static string ED2_MISSING_OPERATOR_WHITESPACE(object arg0, object arg1) {
            return RC.GetStr("ED2_MISSING_OPERATOR_WHITESPACE", new object[] {arg0, arg1});
        }

        public static string ED2_SUBROOM {
            get {
                return RC.GetStr("ED2_SUBROOM");
            }
        }

        public static string ED2_USE_OPERATOR(object arg0, object arg1) {
            return RC.GetStr("ED2_USE_OPERATOR", new object[] {arg0, arg1});
        }

        public static string ED2_VAR_WHITESPACE_VAR {
            get {
                return RC.GetStr("ED2_VAR_WHITESPACE_VAR");
            }
        }

        public static string ED2_WC_NOT_W_C {
            get {
                return RC.GetStr("ED2_WC_NOT_W_C");
            }
        }

        public static string ERS_QUOTE {
            get {
                return RC.GetStr("ERS_QUOTE");
            }
        }

        public static string ESTIMATE {
            get {
                return RC.GetStr("ESTIMATE");
            }
        }

        public static string EWD2_CANT_REACH_TEN_MILLION {
            get {
                return RC.GetStr("EWD2_CANT_REACH_TEN_MILLION");
            }
        }

        public static string EXTERNAL_ITEM_SOURCE_SOURCE_VAL {
            get {
                return RC.GetStr("EXTERNAL_ITEM_SOURCE_SOURCE_VAL");
            }
        }

        public static string FIFTH_YEAR {
            get {
                return RC.GetStr("FIFTH_YEAR");
            }
        }

        public static string FIRST_YEAR {
            get {
                return RC.GetStr("FIRST_YEAR");
            }
        }

        public static string FOURTH_YEAR {
            get {
                return RC.GetStr("FOURTH_YEAR");
            }
        }

        public static string GLOBAL_UNKNOWN {
            get {
                return RC.GetStr("GLOBAL_UNKNOWN");
            }
        }

        public static string GOOGLE {
            get {
                return RC.GetStr("GOOGLE");
            }
        }

        public static string GREEN_UPGRADE_NOTE_NO_ASSOCIATIONS {
            get {
                return RC.GetStr("GREEN_UPGRADE_NOTE_NO_ASSOCIATIONS");
            }
        }

        public static string GREEN_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS {
            get {
                return RC.GetStr("GREEN_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS");
            }
        }

        public static string GREEN_UPGRADE_NOTE_PWI_W_ASSOCIATIONS(object arg0) {
            return RC.GetStr("GREEN_UPGRADE_NOTE_PWI_W_ASSOCIATIONS", new object[] {arg0});
        }

        public static string GREEN_UPGRADE_NOTE_W_ASSOCIATIONS(object arg0) {
            return RC.GetStr("GREEN_UPGRADE_NOTE_W_ASSOCIATIONS", new object[] {arg0});
        }

        public static string HUNDRED_YRS_PLUS {
            get {
                return RC.GetStr("HUNDRED_YRS_PLUS");
            }
        }

        public static string LABOR_MINIMUMS_APPLIED {
            get {
                return RC.GetStr("LABOR_MINIMUMS_APPLIED");
            }
        }

        public static string LBR_EFF_NC_PRM_TXT {
            get {
                return RC.GetStr("LBR_EFF_NC_PRM_TXT");
            }
        }

        public static string LBR_EFF_RSR_PRM_TXT {
            get {
                return RC.GetStr("LBR_EFF_RSR_PRM_TXT");
            }
        }

        public static string LESS_THAN_1_YEAR {
            get {
                return RC.GetStr("LESS_THAN_1_YEAR");
            }
        }

        public static string LIFE_EXP(object arg0, object arg1, object arg2) {
            return RC.GetStr("LIFE_EXP", new object[] {arg0, arg1, arg2});
        }

        public static string MOBILE_PROJ_NOT_FOUND {
            get {
                return RC.GetStr("MOBILE_PROJ_NOT_FOUND");
            }
        }

        public static string NO_LIFE_EXP {
            get {
                return RC.GetStr("NO_LIFE_EXP");
            }
        }

        public static string NO_SELECTION {
            get {
                return RC.GetStr("NO_SELECTION");
            }
        }

        public static string NONE {
            get {
                return RC.GetStr("NONE");
            }
        }

        public static string ORIGINAL_DESC(object arg0) {
            return RC.GetStr("ORIGINAL_DESC", new object[] {arg0});
        }

        public static string OTHER {
            get {
                return RC.GetStr("OTHER");
            }
        }

        public static string PERM_ADDED {
            get {
                return RC.GetStr("PERM_ADDED");
            }
        }

        public static string PERM_REMOVED {
            get {
                return RC.GetStr("PERM_REMOVED");
            }
        }

        public static string PERM_REPLACED(object arg0) {
            return RC.GetStr("PERM_REPLACED", new object[] {arg0});
        }

        public static string PERM_REPLACES(object arg0) {
            return RC.GetStr("PERM_REPLACES", new object[] {arg0});
        }

        public static string PR_ST_A_COMP {
            get {
                return RC.GetStr("PR_ST_A_COMP");
            }
        }

        public static string PR_ST_A_DOWN {
            get {
                return RC.GetStr("PR_ST_A_DOWN");
            }
        }

        public static string PR_ST_A_OUT {
            get {
                return RC.GetStr("PR_ST_A_OUT");
            }
        }

        public static string PR_ST_A_PEND {
            get {
                return RC.GetStr("PR_ST_A_PEND");
            }
        }

        public static string PR_ST_A_PROG {
            get {
                return RC.GetStr("PR_ST_A_PROG");
            }
        }

        public static string PR_ST_A_UP {
            get {
                return RC.GetStr("PR_ST_A_UP");
            }
        }

        public static string PR_ST_C_COMP {
            get {
                return RC.GetStr("PR_ST_C_COMP");
            }
        }

        public static string PR_ST_C_DOWN {
            get {
                return RC.GetStr("PR_ST_C_DOWN");
            }
        }

        public static string PR_ST_C_OUT {
            get {
                return RC.GetStr("PR_ST_C_OUT");
            }
        }

        public static string PR_ST_C_PROG {
            get {
                return RC.GetStr("PR_ST_C_PROG");
            }
        }

        public static string PR_ST_C_UP {
            get {
                return RC.GetStr("PR_ST_C_UP");
            }
        }

        public static string PR_ST_CL_OUT {
            get {
                return RC.GetStr("PR_ST_CL_OUT");
            }
        }

        public static string PR_ST_CLOSED {
            get {
                return RC.GetStr("PR_ST_CLOSED");
            }
        }

        public static string PR_ST_COMP {
            get {
                return RC.GetStr("PR_ST_COMP");
            }
        }

        public static string PR_ST_DOWN {
            get {
                return RC.GetStr("PR_ST_DOWN");
            }
        }

        public static string PR_ST_F_COMP {
            get {
                return RC.GetStr("PR_ST_F_COMP");
            }
        }

        public static string PR_ST_F_OUT {
            get {
                return RC.GetStr("PR_ST_F_OUT");
            }
        }

        public static string PR_ST_F_PROG {
            get {
                return RC.GetStr("PR_ST_F_PROG");
            }
        }

        public static string PR_ST_F_UP {
            get {
                return RC.GetStr("PR_ST_F_UP");
            }
        }

        public static string PR_ST_LOCKBROKEN {
            get {
                return RC.GetStr("PR_ST_LOCKBROKEN");
            }
        }

        public static string PR_ST_NEW {
            get {
                return RC.GetStr("PR_ST_NEW");
            }
        }

        public static string PR_ST_NO_STAT {
            get {
                return RC.GetStr("PR_ST_NO_STAT");
            }
        }

        public static string PR_ST_PEND {
            get {
                return RC.GetStr("PR_ST_PEND");
            }
        }

        public static string PR_ST_PROG {
            get {
                return RC.GetStr("PR_ST_PROG");
            }
        }

        public static string PR_ST_QR_COMP {
            get {
                return RC.GetStr("PR_ST_QR_COMP");
            }
        }

        public static string PR_ST_QR_DOWN {
            get {
                return RC.GetStr("PR_ST_QR_DOWN");
            }
        }

        public static string PR_ST_QR_OUT {
            get {
                return RC.GetStr("PR_ST_QR_OUT");
            }
        }

        public static string PR_ST_QR_PROG {
            get {
                return RC.GetStr("PR_ST_QR_PROG");
            }
        }

        public static string PR_ST_QR_REVIEW {
            get {
                return RC.GetStr("PR_ST_QR_REVIEW");
            }
        }

        public static string PR_ST_QR_UP {
            get {
                return RC.GetStr("PR_ST_QR_UP");
            }
        }

        public static string PR_ST_REASGN {
            get {
                return RC.GetStr("PR_ST_REASGN");
            }
        }

        public static string PR_ST_REVIEW {
            get {
                return RC.GetStr("PR_ST_REVIEW");
            }
        }

        public static string PR_ST_UP {
            get {
                return RC.GetStr("PR_ST_UP");
            }
        }

        public static string PR_ST_X_PROG {
            get {
                return RC.GetStr("PR_ST_X_PROG");
            }
        }

        public static string PRICE_LIST_ITEM {
            get {
                return RC.GetStr("PRICE_LIST_ITEM");
            }
        }

        public static string PRICE_RANGE {
            get {
                return RC.GetStr("PRICE_RANGE");
            }
        }

        public static string PWI_NOTE {
            get {
                return RC.GetStr("PWI_NOTE");
            }
        }

        public static string QR_BSC_MODIFICATION {
            get {
                return RC.GetStr("QR_BSC_MODIFICATION");
            }
        }

        public static string QR_EST_CHANGES {
            get {
                return RC.GetStr("QR_EST_CHANGES");
            }
        }

        public static string QR_OVERHEAD_MODIFICATION {
            get {
                return RC.GetStr("QR_OVERHEAD_MODIFICATION");
            }
        }

        public static string QR_PROFIT_MODIFICATION {
            get {
                return RC.GetStr("QR_PROFIT_MODIFICATION");
            }
        }

        public static string QR_SALES_TAX_MODIFICATION {
            get {
                return RC.GetStr("QR_SALES_TAX_MODIFICATION");
            }
        }

        public static string RESTORED_MATERIAL {
            get {
                return RC.GetStr("RESTORED_MATERIAL");
            }
        }

        public static string RESTORED_MATERIAL_CARPET {
            get {
                return RC.GetStr("RESTORED_MATERIAL_CARPET");
            }
        }

        public static string RESTORED_MATERIAL_CERAMIC_TILE {
            get {
                return RC.GetStr("RESTORED_MATERIAL_CERAMIC_TILE");
            }
        }

        public static string RESTORED_MATERIAL_CONCRETE {
            get {
                return RC.GetStr("RESTORED_MATERIAL_CONCRETE");
            }
        }

        public static string RESTORED_MATERIAL_VINYL {
            get {
                return RC.GetStr("RESTORED_MATERIAL_VINYL");
            }
        }

        public static string RESTORED_MATERIAL_WOOD {
            get {
                return RC.GetStr("RESTORED_MATERIAL_WOOD");
            }
        }

        public static string SCEN_ADDED(object arg0) {
            return RC.GetStr("SCEN_ADDED", new object[] {arg0});
        }

        public static string SCEN_REMOVED(object arg0) {
            return RC.GetStr("SCEN_REMOVED", new object[] {arg0});
        }

        public static string SCEN_REPLACES(object arg0, object arg1) {
            return RC.GetStr("SCEN_REPLACES", new object[] {arg0, arg1});
        }

        public static string SECOND_YEAR {
            get {
                return RC.GetStr("SECOND_YEAR");
            }
        }

        public static string SHARED_WITH(object arg0) {
            return RC.GetStr("SHARED_WITH", new object[] {arg0});
        }

        public static string SIXTH_TO_NINTH_YEAR {
            get {
                return RC.GetStr("SIXTH_TO_NINTH_YEAR");
            }
        }

        public static string SKETCH_DOOR {
            get {
                return RC.GetStr("SKETCH_DOOR");
            }
        }

        public static string SKETCH_WINDOW {
            get {
                return RC.GetStr("SKETCH_WINDOW");
            }
        }

        public static string SKT_WOP_STANDARD {
            get {
                return RC.GetStr("SKT_WOP_STANDARD");
            }
        }

        public static string SOL_LESS_DIRECT_REPL {
            get {
                return RC.GetStr("SOL_LESS_DIRECT_REPL");
            }
        }

        public static string SOL_LESS_SETTLEMENT_FACTOR {
            get {
                return RC.GetStr("SOL_LESS_SETTLEMENT_FACTOR");
            }
        }

        public static string SOL_RPS {
            get {
                return RC.GetStr("SOL_RPS");
            }
        }

        public static string SUPPLEMENT_OR_CORRECTION {
            get {
                return RC.GetStr("SUPPLEMENT_OR_CORRECTION");
            }
        }

        public static string TENTH_TO_NINETEENTH_YEAR {
            get {
                return RC.GetStr("TENTH_TO_NINETEENTH_YEAR");
            }
        }

        public static string THIRD_YEAR {
            get {
                return RC.GetStr("THIRD_YEAR");
            }
        }

        public static string TWENTIETH_TO_NINETY_NINTH_YEAR {
            get {
                return RC.GetStr("TWENTIETH_TO_NINETY_NINTH_YEAR");
            }
        }

        public static string UNSPECIFIED {
            get {
                return RC.GetStr("UNSPECIFIED");
            }
        }

        public static string UPGRADE_LT_ORIG_MULT_SINGLE(object arg0, object arg1, object arg2, object arg3) {
            return RC.GetStr("UPGRADE_LT_ORIG_MULT_SINGLE", new object[] {arg0, arg1, arg2, arg3});
        }

        public static string UPGRADE_LT_ORIG_SINGLE_MULT(object arg0, object arg1, object arg2, object arg3) {
            return RC.GetStr("UPGRADE_LT_ORIG_SINGLE_MULT", new object[] {arg0, arg1, arg2, arg3});
        }

        public static string UPGRADE_LT_ORIG_SINGLE_SINGLE(object arg0, object arg1, object arg2, object arg3) {
            return RC.GetStr("UPGRADE_LT_ORIG_SINGLE_SINGLE", new object[] {arg0, arg1, arg2, arg3});
        }

        public static string UPGRADE_NOTE_NO_ASSOCIATIONS {
            get {
                return RC.GetStr("UPGRADE_NOTE_NO_ASSOCIATIONS");
            }
        }

        public static string UPGRADE_NOTE_PWI_NO_ASSOCIATIONS {
            get {
                return RC.GetStr("UPGRADE_NOTE_PWI_NO_ASSOCIATIONS");
            }
        }

        public static string UPGRADE_NOTE_PWI_W_ASSOCIATIONS(object arg0) {
            return RC.GetStr("UPGRADE_NOTE_PWI_W_ASSOCIATIONS", new object[] {arg0});
        }

        public static string UPGRADE_NOTE_W_ASSOCIATIONS(object arg0) {
            return RC.GetStr("UPGRADE_NOTE_W_ASSOCIATIONS", new object[] {arg0});
        }

        public static string XACTCONTENTS_COLLABORATION {
            get {
                return RC.GetStr("XACTCONTENTS_COLLABORATION");
            }
        }

        public static string XACTCONTENTS_DB {
            get {
                return RC.GetStr("XACTCONTENTS_DB");
            }
        }

        public static string XACTCONTENTS_EXCEL_IMPORT {
            get {
                return RC.GetStr("XACTCONTENTS_EXCEL_IMPORT");
            }
        }

        public static string IXRERIO_XFR_DIV_TYPE_MISMATCH {
            get {
                return RC.GetStr("IXRERIO_XFR_DIV_TYPE_MISMATCH");
            }
        }

        public static string IXRERIO_XFR_ERR_CALC_SALES_TAX2(object arg0, object arg1) {
            return RC.GetStr("IXRERIO_XFR_ERR_CALC_SALES_TAX2", new object[] {arg0, arg1});
        }

        public static string IXRERIO_XFR_EXCLUDES(object arg0) {
            return RC.GetStr("IXRERIO_XFR_EXCLUDES", new object[] {arg0});
        }

        public static string IXRERIO_XFR_GREEN(object arg0) {
            return RC.GetStr("IXRERIO_XFR_GREEN", new object[] {arg0});
        }

        public static string IXRERIO_XFR_INLUDES(object arg0) {
            return RC.GetStr("IXRERIO_XFR_INLUDES", new object[] {arg0});
        }

        public static string IXRERIO_XFR_MIL_ITEM {
            get {
                return RC.GetStr("IXRERIO_XFR_MIL_ITEM");
            }
        }

        public static string IXRERIO_XFR_NOTE(object arg0) {
            return RC.GetStr("IXRERIO_XFR_NOTE", new object[] {arg0});
        }

        public static string IXRERIO_XFR_QUALITY(object arg0) {
            return RC.GetStr("IXRERIO_XFR_QUALITY", new object[] {arg0});
        }

        public static string IXRERIO_XFR_REFERENCE(object arg0) {
            return RC.GetStr("IXRERIO_XFR_REFERENCE", new object[] {arg0});
        }

        public static string IXRERIO_XFR_USER_DEF_MISC_ITEM {
            get {
                return RC.GetStr("IXRERIO_XFR_USER_DEF_MISC_ITEM");
            }
        }

        public static string YEARS_PLURAL {
            get {
                return RC.GetStr("YEARS_PLURAL");
            }
        }
    }
}
