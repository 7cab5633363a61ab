namespace Sketch.Data.Res
{
    public static partial class RS {
        
        public static string CNCBB175A_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCBB175A_DESC");
            }
        }
        
        public static string CNCBB175N_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCBB175N_DESC");
            }
        }
        
        public static string CNCBB175ND_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCBB175ND_DESC");
            }
        }
        
        public static string CNCBB175W_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCBB175W_DESC");
            }
        }
        
        public static string CNCBB175WD_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCBB175WD_DESC");
            }
        }
        
        public static string CNCBB225A_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCBB225A_DESC");
            }
        }
        
        public static string CNCBB225N_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCBB225N_DESC");
            }
        }
        
        public static string CNCBB225ND_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCBB225ND_DESC");
            }
        }
        
        public static string CNCBB225W_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCBB225W_DESC");
            }
        }
        
        public static string CNCBB225WD_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCBB225WD_DESC");
            }
        }
        
        public static string CNCBRP150N_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCBRP150N_DESC");
            }
        }
        
        public static string CNCBRP150W_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCBRP150W_DESC");
            }
        }
        
        public static string CNCBRP175N_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCBRP175N_DESC");
            }
        }
        
        public static string CNCBRP175W_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCBRP175W_DESC");
            }
        }
        
        public static string CNCS100_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCS100_DESC");
            }
        }
        
        public static string CNCS150_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCS150_DESC");
            }
        }
        
        public static string CNCS200_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCS200_DESC");
            }
        }
        
        public static string CNCS300_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCS300_DESC");
            }
        }
        
        public static string CNCS50_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCS50_DESC");
            }
        }
        
        public static string CNCSRG12_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCSRG12_DESC");
            }
        }
        
        public static string CNCSRG12L_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCSRG12L_DESC");
            }
        }
        
        public static string CNCSRG8_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCSRG8_DESC");
            }
        }
        
        public static string CNCSRG8L_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCSRG8L_DESC");
            }
        }
        
        public static string CNCSRM142_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCSRM142_DESC");
            }
        }
        
        public static string CNCSRM193_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCSRM193_DESC");
            }
        }
        
        public static string CNCSRM252_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCSRM252_DESC");
            }
        }
        
        public static string CNCSRM98_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("CNCSRM98_DESC");
            }
        }

        public static string CODE_COLON {
            get {
                return Sketch.Data.Res.RC.GetStr("CODE_COLON");
            }
        }

        public static string COLLAR_TIE_TYPE_UI_NAMES_1 {
            get {
                return Sketch.Data.Res.RC.GetStr("COLLAR_TIE_TYPE_UI_NAMES_1");
            }
        }

        public static string COLLAR_TIE_TYPE_UI_NAMES_2 {
            get {
                return Sketch.Data.Res.RC.GetStr("COLLAR_TIE_TYPE_UI_NAMES_2");
            }
        }

        public static string COLLAR_TIE_TYPE_UI_NAMES_3 {
            get {
                return Sketch.Data.Res.RC.GetStr("COLLAR_TIE_TYPE_UI_NAMES_3");
            }
        }

        public static string COLLAR_TIE_TYPE_UI_NAMES_4 {
            get {
                return Sketch.Data.Res.RC.GetStr("COLLAR_TIE_TYPE_UI_NAMES_4");
            }
        }

        public static string COLLAR_TIES {
            get {
                return Sketch.Data.Res.RC.GetStr("COLLAR_TIES");
            }
        }

        public static string COMIC_SANS_MS {
            get {
                return Sketch.Data.Res.RC.GetStr("COMIC_SANS_MS");
            }
        }

        public static string COMMON_JACK_RAFTERS {
            get {
                return Sketch.Data.Res.RC.GetStr("COMMON_JACK_RAFTERS");
            }
        }

        public static string COMPASS_ROTATION {
            get {
                return Sketch.Data.Res.RC.GetStr("COMPASS_ROTATION");
            }
        }

        public static string COMPOUND_FORMAT(object arg0, object arg1) {
            return Sketch.Data.Res.RC.GetStr("COMPOUND_FORMAT", new object[] {
                arg0,
                arg1});
        }

        public static string COMPOUND_SAME_FORMAT(object arg0, object arg1) {
            return Sketch.Data.Res.RC.GetStr("COMPOUND_SAME_FORMAT", new object[] {
                arg0,
                arg1});
        }

        public static string CONCRETE {
            get {
                return Sketch.Data.Res.RC.GetStr("CONCRETE");
            }
        }

        public static string CONCRETE_5_HALF_BAG_MIX {
            get {
                return Sketch.Data.Res.RC.GetStr("CONCRETE_5_HALF_BAG_MIX");
            }
        }

        public static string CONCRETE_FLOOR {
            get {
                return Sketch.Data.Res.RC.GetStr("CONCRETE_FLOOR");
            }
        }

        public static string CONCRETE_INCLUDE_CONCRETE {
            get {
                return Sketch.Data.Res.RC.GetStr("CONCRETE_INCLUDE_CONCRETE");
            }
        }

        public static string CONCRETE_INCLUDE_FLOOR_SLAB {
            get {
                return Sketch.Data.Res.RC.GetStr("CONCRETE_INCLUDE_FLOOR_SLAB");
            }
        }

        public static string CONCRETE_WALL {
            get {
                return Sketch.Data.Res.RC.GetStr("CONCRETE_WALL");
            }
        }

        public static string CONCRETE_WALL_DEFAULTS {
            get {
                return Sketch.Data.Res.RC.GetStr("CONCRETE_WALL_DEFAULTS");
            }
        }

        public static string CONFIRM_CUT_MULT_ROOMS_NONSTD_CEILING(object arg0) {
            return Sketch.Data.Res.RC.GetStr("CONFIRM_CUT_MULT_ROOMS_NONSTD_CEILING", new object[] {
                arg0});
        }

        public static string CONFIRM_CUT_ROOM_NONSTD_CEILING {
            get {
                return Sketch.Data.Res.RC.GetStr("CONFIRM_CUT_ROOM_NONSTD_CEILING");
            }
        }

        public static string CONFIRM_DELETE_CLIENT_DIM {
            get {
                return Sketch.Data.Res.RC.GetStr("CONFIRM_DELETE_CLIENT_DIM");
            }
        }

        public static string CONFIRM_DELETE_DIMENSIONED_ROOMS {
            get {
                return Sketch.Data.Res.RC.GetStr("CONFIRM_DELETE_DIMENSIONED_ROOMS");
            }
        }

        public static string CONFIRM_DELETE_DOCUMENT {
            get {
                return Sketch.Data.Res.RC.GetStr("CONFIRM_DELETE_DOCUMENT");
            }
        }

        public static string CONFIRM_DELETE_LEVEL {
            get {
                return Sketch.Data.Res.RC.GetStr("CONFIRM_DELETE_LEVEL");
            }
        }

        public static string CONFIRM_DELETE_MATERIALS {
            get {
                return Sketch.Data.Res.RC.GetStr("CONFIRM_DELETE_MATERIALS");
            }
        }

        public static string CONFIRM_DELETE_MULT_LEVELS(object arg0) {
            return Sketch.Data.Res.RC.GetStr("CONFIRM_DELETE_MULT_LEVELS", new object[] {
                arg0});
        }

        public static string CONFIRM_DELETE_MULT_TEMPLATES(object arg0) {
            return Sketch.Data.Res.RC.GetStr("CONFIRM_DELETE_MULT_TEMPLATES", new object[] {
                arg0});
        }

        public static string CONFIRM_DELETE_MULT_VIEWS(object arg0) {
            return Sketch.Data.Res.RC.GetStr("CONFIRM_DELETE_MULT_VIEWS", new object[] {
                arg0});
        }

        public static string CONFIRM_DELETE_SELECTED_ITEM {
            get {
                return Sketch.Data.Res.RC.GetStr("CONFIRM_DELETE_SELECTED_ITEM");
            }
        }

        public static string CONFIRM_DELETE_SKETCH_DOC {
            get {
                return Sketch.Data.Res.RC.GetStr("CONFIRM_DELETE_SKETCH_DOC");
            }
        }

        public static string CONFIRM_DELETE_TEMPLATE {
            get {
                return Sketch.Data.Res.RC.GetStr("CONFIRM_DELETE_TEMPLATE");
            }
        }

        public static string CONFIRM_DELETE_VIEW {
            get {
                return Sketch.Data.Res.RC.GetStr("CONFIRM_DELETE_VIEW");
            }
        }

        public static string CONFIRM_NONEMPTY_SUBROOFS {
            get {
                return Sketch.Data.Res.RC.GetStr("CONFIRM_NONEMPTY_SUBROOFS");
            }
        }

        public static string CONFIRM_NONEMPTY_SUBROOM {
            get {
                return Sketch.Data.Res.RC.GetStr("CONFIRM_NONEMPTY_SUBROOM");
            }
        }

        public static string CONFIRM_NONEMPTY_SUBROOMS {
            get {
                return Sketch.Data.Res.RC.GetStr("CONFIRM_NONEMPTY_SUBROOMS");
            }
        }

        public static string CONFIRM_REPLACE_TEMPLATE {
            get {
                return Sketch.Data.Res.RC.GetStr("CONFIRM_REPLACE_TEMPLATE");
            }
        }

        public static string CONFIRM_REPLACE_VIEW {
            get {
                return Sketch.Data.Res.RC.GetStr("CONFIRM_REPLACE_VIEW");
            }
        }

        public static string CONSTRUCTED {
            get {
                return Sketch.Data.Res.RC.GetStr("CONSTRUCTED");
            }
        }

        public static string CONSTRUCTION {
            get {
                return Sketch.Data.Res.RC.GetStr("CONSTRUCTION");
            }
        }

        public static string CONSTRUCTION_DECK_DEFAULTS {
            get {
                return Sketch.Data.Res.RC.GetStr("CONSTRUCTION_DECK_DEFAULTS");
            }
        }

        public static string CONSTRUCTION_FLOOR_DEFAULTS {
            get {
                return Sketch.Data.Res.RC.GetStr("CONSTRUCTION_FLOOR_DEFAULTS");
            }
        }

        public static string CONSTRUCTION_FOOTING_DEFAULTS {
            get {
                return Sketch.Data.Res.RC.GetStr("CONSTRUCTION_FOOTING_DEFAULTS");
            }
        }

        public static string CONSTRUCTION_ROOF_DEFAULTS {
            get {
                return Sketch.Data.Res.RC.GetStr("CONSTRUCTION_ROOF_DEFAULTS");
            }
        }

        public static string CONSTRUCTION_ROOF_WALL_DEFAULTS {
            get {
                return Sketch.Data.Res.RC.GetStr("CONSTRUCTION_ROOF_WALL_DEFAULTS");
            }
        }

        public static string CONSTRUCTION_STAIRCASE_DEFAULTS {
            get {
                return Sketch.Data.Res.RC.GetStr("CONSTRUCTION_STAIRCASE_DEFAULTS");
            }
        }

        public static string CONSTRUCTION_WALL_DEFAULTS {
            get {
                return Sketch.Data.Res.RC.GetStr("CONSTRUCTION_WALL_DEFAULTS");
            }
        }

        public static string COOLING_UNIT {
            get {
                return Sketch.Data.Res.RC.GetStr("COOLING_UNIT");
            }
        }

        public static string COPY_ELLIPSIS {
            get {
                return Sketch.Data.Res.RC.GetStr("COPY_ELLIPSIS");
            }
        }

        public static string COPY_EXISTING_TO_PROPOSED {
            get {
                return Sketch.Data.Res.RC.GetStr("COPY_EXISTING_TO_PROPOSED");
            }
        }

        public static string COPY_EXISTING_TO_PROPOSED1 {
            get {
                return Sketch.Data.Res.RC.GetStr("COPY_EXISTING_TO_PROPOSED1");
            }
        }

        public static string COPY_TEMPLATE {
            get {
                return Sketch.Data.Res.RC.GetStr("COPY_TEMPLATE");
            }
        }

        public static string COPY_VIEW {
            get {
                return Sketch.Data.Res.RC.GetStr("COPY_VIEW");
            }
        }

        public static string COUNTING_METHOD {
            get {
                return Sketch.Data.Res.RC.GetStr("COUNTING_METHOD");
            }
        }

        public static string COURIER_NEW {
            get {
                return Sketch.Data.Res.RC.GetStr("COURIER_NEW");
            }
        }

        public static string COVERING {
            get {
                return Sketch.Data.Res.RC.GetStr("COVERING");
            }
        }

        public static string CUBIC {
            get {
                return Sketch.Data.Res.RC.GetStr("CUBIC");
            }
        }

        public static string CUSTOM_REPORT_GROUP {
            get {
                return Sketch.Data.Res.RC.GetStr("CUSTOM_REPORT_GROUP");
            }
        }

        public static string CUSTOM_REPORT_GROUPS {
            get {
                return Sketch.Data.Res.RC.GetStr("CUSTOM_REPORT_GROUPS");
            }
        }

        public static string CUSTOM_ROOF_EDIT {
            get {
                return Sketch.Data.Res.RC.GetStr("CUSTOM_ROOF_EDIT");
            }
        }

        public static string CUSTOM_SHAPE {
            get {
                return Sketch.Data.Res.RC.GetStr("CUSTOM_SHAPE");
            }
        }

        public static string CUSTOM_SHAPES {
            get {
                return Sketch.Data.Res.RC.GetStr("CUSTOM_SHAPES");
            }
        }

        public static string CUSTOM_STAIRCASE_PLACEMENT {
            get {
                return Sketch.Data.Res.RC.GetStr("CUSTOM_STAIRCASE_PLACEMENT");
            }
        }

        public static string CUTS {
            get {
                return Sketch.Data.Res.RC.GetStr("CUTS");
            }
        }

        public static string CUTS_ARE_INVALID {
            get {
                return Sketch.Data.Res.RC.GetStr("CUTS_ARE_INVALID");
            }
        }

        public static string CY {
            get {
                return Sketch.Data.Res.RC.GetStr("CY");
            }
        }

        public static string D_OPPOSITE_WIDEST {
            get {
                return Sketch.Data.Res.RC.GetStr("D_OPPOSITE_WIDEST");
            }
        }

        public static string DAMAGED_AREA_SHAPE {
            get {
                return Sketch.Data.Res.RC.GetStr("DAMAGED_AREA_SHAPE");
            }
        }

        public static string DAMAGED_AREA_SHAPES {
            get {
                return Sketch.Data.Res.RC.GetStr("DAMAGED_AREA_SHAPES");
            }
        }

        public static string DEBUG_BTN_ATTACHED {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_ATTACHED");
            }
        }

        public static string DEBUG_BTN_CHECK_PRICELIST {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_CHECK_PRICELIST");
            }
        }

        public static string DEBUG_BTN_CORRUPTION_CHECK {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_CORRUPTION_CHECK");
            }
        }

        public static string DEBUG_BTN_CULL_BACK_FACE {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_CULL_BACK_FACE");
            }
        }

        public static string DEBUG_BTN_DUMP_SYMBOLS {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_DUMP_SYMBOLS");
            }
        }

        public static string DEBUG_BTN_FIND_OBJECT {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_FIND_OBJECT");
            }
        }

        public static string DEBUG_BTN_GROUPING_TREE {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_GROUPING_TREE");
            }
        }

        public static string DEBUG_BTN_IDS {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_IDS");
            }
        }

        public static string DEBUG_BTN_LINE_ITEMS {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_LINE_ITEMS");
            }
        }

        public static string DEBUG_BTN_NORMALS {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_NORMALS");
            }
        }

        public static string DEBUG_BTN_POLYGONS {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_POLYGONS");
            }
        }

        public static string DEBUG_BTN_QUADTREE {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_QUADTREE");
            }
        }

        public static string DEBUG_BTN_RECORD_EVENTS {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_RECORD_EVENTS");
            }
        }

        public static string DEBUG_BTN_SNAP_POINTS_LINES {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_SNAP_POINTS_LINES");
            }
        }

        public static string DEBUG_BTN_VERTEXT_POINTS {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_VERTEXT_POINTS");
            }
        }

        public static string DEBUG_BTN_WALL_ISSUES {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_WALL_ISSUES");
            }
        }

        public static string DEBUG_BTN_WALL_ISSUES_ALL {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_WALL_ISSUES_ALL");
            }
        }

        public static string DEBUG_BTN_WALL_ISSUES_FREEWALLS {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_WALL_ISSUES_FREEWALLS");
            }
        }

        public static string DEBUG_BTN_WALL_ISSUES_GETADJWALL {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_WALL_ISSUES_GETADJWALL");
            }
        }

        public static string DEBUG_BTN_WALL_ISSUES_MOVEVERTEX {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_WALL_ISSUES_MOVEVERTEX");
            }
        }

        public static string DEBUG_BTN_WALL_ISSUES_NONE {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_WALL_ISSUES_NONE");
            }
        }

        public static string DEBUG_BTN_WALL_ISSUES_REVERTTOGOODIDS {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_WALL_ISSUES_REVERTTOGOODIDS");
            }
        }

        public static string DEBUG_BTN_WALL_ISSUES_SNAPBREAKTOOL {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_WALL_ISSUES_SNAPBREAKTOOL");
            }
        }

        public static string DEBUG_BTN_WALL_ISSUES_SNAPWALLMOVE {
            get {
                return Sketch.Data.Res.RC.GetStr("DEBUG_BTN_WALL_ISSUES_SNAPWALLMOVE");
            }
        }

        public static string DECK {
            get {
                return Sketch.Data.Res.RC.GetStr("DECK");
            }
        }

        public static string DECK_BEAM_IN_JOISTS {
            get {
                return Sketch.Data.Res.RC.GetStr("DECK_BEAM_IN_JOISTS");
            }
        }

        public static string DECK_BEAM_UNDER_JOISTS {
            get {
                return Sketch.Data.Res.RC.GetStr("DECK_BEAM_UNDER_JOISTS");
            }
        }

        public static string DECK_BEAM_UNDER_JOISTS_WITH_BLOCKING {
            get {
                return Sketch.Data.Res.RC.GetStr("DECK_BEAM_UNDER_JOISTS_WITH_BLOCKING");
            }
        }

        public static string DECK_CONSTRUCTION {
            get {
                return Sketch.Data.Res.RC.GetStr("DECK_CONSTRUCTION");
            }
        }

        public static string DECK_END_BOARD_BEAM {
            get {
                return Sketch.Data.Res.RC.GetStr("DECK_END_BOARD_BEAM");
            }
        }

        public static string DECK_END_BOARD_LEDGER {
            get {
                return Sketch.Data.Res.RC.GetStr("DECK_END_BOARD_LEDGER");
            }
        }

        public static string DECK_END_BOARD_RIM {
            get {
                return Sketch.Data.Res.RC.GetStr("DECK_END_BOARD_RIM");
            }
        }

        public static string DECK_FOOTING {
            get {
                return Sketch.Data.Res.RC.GetStr("DECK_FOOTING");
            }
        }

        public static string DECK_FOOTING_CONSTRUCTION {
            get {
                return Sketch.Data.Res.RC.GetStr("DECK_FOOTING_CONSTRUCTION");
            }
        }

        public static string DECK_HOLE_FRAMING_CROSS_BEAMS {
            get {
                return Sketch.Data.Res.RC.GetStr("DECK_HOLE_FRAMING_CROSS_BEAMS");
            }
        }

        public static string DECK_HOLE_FRAMING_FACE_BOARD_ONLY {
            get {
                return Sketch.Data.Res.RC.GetStr("DECK_HOLE_FRAMING_FACE_BOARD_ONLY");
            }
        }

        public static string DECK_HOLE_FRAMING_POST_AND_BEAM {
            get {
                return Sketch.Data.Res.RC.GetStr("DECK_HOLE_FRAMING_POST_AND_BEAM");
            }
        }

        public static string DECK_ITEMS {
            get {
                return Sketch.Data.Res.RC.GetStr("DECK_ITEMS");
            }
        }

        public static string DECKS {
            get {
                return Sketch.Data.Res.RC.GetStr("DECKS");
            }
        }

        public static string DEDUCT_DOORS_FROM_WALL {
            get {
                return Sketch.Data.Res.RC.GetStr("DEDUCT_DOORS_FROM_WALL");
            }
        }

        public static string DEDUCT_DOORS_IF_AREA {
            get {
                return Sketch.Data.Res.RC.GetStr("DEDUCT_DOORS_IF_AREA");
            }
        }

        public static string DEDUCT_DOORS_IF_AREA_GT {
            get {
                return Sketch.Data.Res.RC.GetStr("DEDUCT_DOORS_IF_AREA_GT");
            }
        }

        public static string DEDUCT_MISSING_WALL_IF_AREA {
            get {
                return Sketch.Data.Res.RC.GetStr("DEDUCT_MISSING_WALL_IF_AREA");
            }
        }

        public static string DEDUCT_MISSING_WALLS_FROM {
            get {
                return Sketch.Data.Res.RC.GetStr("DEDUCT_MISSING_WALLS_FROM");
            }
        }

        public static string DEDUCT_WINDOWS_FROM_WALL {
            get {
                return Sketch.Data.Res.RC.GetStr("DEDUCT_WINDOWS_FROM_WALL");
            }
        }

        public static string DEDUCT_WINDOWS_IF_AREA {
            get {
                return Sketch.Data.Res.RC.GetStr("DEDUCT_WINDOWS_IF_AREA");
            }
        }

        public static string DEDUCT_WINDOWS_IF_AREA_GT {
            get {
                return Sketch.Data.Res.RC.GetStr("DEDUCT_WINDOWS_IF_AREA_GT");
            }
        }

        public static string DEFAULT {
            get {
                return Sketch.Data.Res.RC.GetStr("DEFAULT");
            }
        }

        public static string DEFAULT_BASE_HEIGHT_OF {
            get {
                return Sketch.Data.Res.RC.GetStr("DEFAULT_BASE_HEIGHT_OF");
            }
        }

        public static string DEFAULT_CEILING_TYPE {
            get {
                return Sketch.Data.Res.RC.GetStr("DEFAULT_CEILING_TYPE");
            }
        }

        public static string DEFAULT_LEVEL_NAME {
            get {
                return Sketch.Data.Res.RC.GetStr("DEFAULT_LEVEL_NAME");
            }
        }

        public static string DEFAULT_WALL_TYPE {
            get {
                return Sketch.Data.Res.RC.GetStr("DEFAULT_WALL_TYPE");
            }
        }

        public static string DEFAULT_WIDTH_BETWEEN_OUTLETS {
            get {
                return Sketch.Data.Res.RC.GetStr("DEFAULT_WIDTH_BETWEEN_OUTLETS");
            }
        }

        public static string DEFUALT_START_GROUP_CODE {
            get {
                return Sketch.Data.Res.RC.GetStr("DEFUALT_START_GROUP_CODE");
            }
        }

        public static string DELETE {
            get {
                return Sketch.Data.Res.RC.GetStr("DELETE");
            }
        }

        public static string DELETE_ACTIVITIES(object arg0) {
            return Sketch.Data.Res.RC.GetStr("DELETE_ACTIVITIES", new object[] {
                arg0});
        }

        public static string DELETE_ACTIVITY(object arg0) {
            return Sketch.Data.Res.RC.GetStr("DELETE_ACTIVITY", new object[] {
                arg0});
        }

        public static string DELETE_CODE_DESC(object arg0, object arg1) {
            return Sketch.Data.Res.RC.GetStr("DELETE_CODE_DESC", new object[] {
                arg0,
                arg1});
        }

        public static string DELETE_FROM(object arg0, object arg1) {
            return Sketch.Data.Res.RC.GetStr("DELETE_FROM", new object[] {
                arg0,
                arg1});
        }

        public static string DEMOLITION {
            get {
                return Sketch.Data.Res.RC.GetStr("DEMOLITION");
            }
        }

        public static string DESC_ABBREV {
            get {
                return Sketch.Data.Res.RC.GetStr("DESC_ABBREV");
            }
        }

        public static string DESCRIPTION {
            get {
                return Sketch.Data.Res.RC.GetStr("DESCRIPTION");
            }
        }

        public static string DESCRIPTION_COLON {
            get {
                return Sketch.Data.Res.RC.GetStr("DESCRIPTION_COLON");
            }
        }

        public static string DESIRED_RISER_HEIGHT {
            get {
                return Sketch.Data.Res.RC.GetStr("DESIRED_RISER_HEIGHT");
            }
        }

        public static string DESIRED_TREAD_DEPTH {
            get {
                return Sketch.Data.Res.RC.GetStr("DESIRED_TREAD_DEPTH");
            }
        }

        public static string DETAIL_LEVEL_COLON {
            get {
                return Sketch.Data.Res.RC.GetStr("DETAIL_LEVEL_COLON");
            }
        }

        public static string DETAIL_NORMAL {
            get {
                return Sketch.Data.Res.RC.GetStr("DETAIL_NORMAL");
            }
        }

        public static string DETAIL_OUTLINE {
            get {
                return Sketch.Data.Res.RC.GetStr("DETAIL_OUTLINE");
            }
        }

        public static string DETAIL_SUPER {
            get {
                return Sketch.Data.Res.RC.GetStr("DETAIL_SUPER");
            }
        }

        public static string DETAILS {
            get {
                return Sketch.Data.Res.RC.GetStr("DETAILS");
            }
        }

        public static string DIMENSION {
            get {
                return Sketch.Data.Res.RC.GetStr("DIMENSION");
            }
        }

        public static string DIMENSION_LINES {
            get {
                return Sketch.Data.Res.RC.GetStr("DIMENSION_LINES");
            }
        }

        public static string DIMENSION_ROOMS {
            get {
                return Sketch.Data.Res.RC.GetStr("DIMENSION_ROOMS");
            }
        }

        public static string DIMENSIONED {
            get {
                return Sketch.Data.Res.RC.GetStr("DIMENSIONED");
            }
        }

        public static string DIMENSIONED_ROOM {
            get {
                return Sketch.Data.Res.RC.GetStr("DIMENSIONED_ROOM");
            }
        }

        public static string DIMENSIONED_STAIRS {
            get {
                return Sketch.Data.Res.RC.GetStr("DIMENSIONED_STAIRS");
            }
        }

        public static string DIMENSIONS {
            get {
                return Sketch.Data.Res.RC.GetStr("DIMENSIONS");
            }
        }

        public static string DISPLAY_GRID {
            get {
                return Sketch.Data.Res.RC.GetStr("DISPLAY_GRID");
            }
        }

        public static string DISPLAY_GRID1 {
            get {
                return Sketch.Data.Res.RC.GetStr("DISPLAY_GRID1");
            }
        }

        public static string DISPLAY_PROPERTIES_BY_GROUP {
            get {
                return Sketch.Data.Res.RC.GetStr("DISPLAY_PROPERTIES_BY_GROUP");
            }
        }

        public static string DISPLAY_PROPERTIES_SORTED {
            get {
                return Sketch.Data.Res.RC.GetStr("DISPLAY_PROPERTIES_SORTED");
            }
        }

        public static string DISPLAY_TIP_BOX {
            get {
                return Sketch.Data.Res.RC.GetStr("DISPLAY_TIP_BOX");
            }
        }

        public static string DISPLAY_VALIDATION {
            get {
                return Sketch.Data.Res.RC.GetStr("DISPLAY_VALIDATION");
            }
        }

        public static string DISPOSAL {
            get {
                return Sketch.Data.Res.RC.GetStr("DISPOSAL");
            }
        }

        public static string DIST_FROM_FLOOR {
            get {
                return Sketch.Data.Res.RC.GetStr("DIST_FROM_FLOOR");
            }
        }

        public static string DIST_TO_RIDGE {
            get {
                return Sketch.Data.Res.RC.GetStr("DIST_TO_RIDGE");
            }
        }

        public static string DISTANCE_FROM_FLOOR {
            get {
                return Sketch.Data.Res.RC.GetStr("DISTANCE_FROM_FLOOR");
            }
        }

        public static string DISTANCE_INVALID {
            get {
                return Sketch.Data.Res.RC.GetStr("DISTANCE_INVALID");
            }
        }

        public static string DISTANCE_TO_PEAK {
            get {
                return Sketch.Data.Res.RC.GetStr("DISTANCE_TO_PEAK");
            }
        }

        public static string DISTO_LASER_DISTANCE_METER {
            get {
                return Sketch.Data.Res.RC.GetStr("DISTO_LASER_DISTANCE_METER");
            }
        }

        public static string DLG_LEFT_EAVE_HEIGHT {
            get {
                return Sketch.Data.Res.RC.GetStr("DLG_LEFT_EAVE_HEIGHT");
            }
        }
    }
}
