namespace Shared.Res
{
    using Core.Sys.NoRes;

    public static partial class RS
    {
        [NotNull]
        public static string SKPROPDEF_TALL_WALL_HEIGHT => RC.GetStr("SKPROPDEF_TALL_WALL_HEIGHT");

        [NotNull]
        public static string SKPROPDEF_THICKNESS => RC.GetStr("SKPROPDEF_THICKNESS");

        [NotNull]
        public static string SKPROPDEF_TOTAL_RISE => RC.GetStr("SKPROPDEF_TOTAL_RISE");

        [NotNull]
        public static string SKPROPDEF_TRAY_HEIGHT => RC.GetStr("SKPROPDEF_TRAY_HEIGHT");

        [NotNull]
        public static string SKPROPDEF_TREAD_BASE_HEIGHT => RC.GetStr("SKPROPDEF_TREAD_BASE_HEIGHT");

        [NotNull]
        public static string SKPROPDEF_TREAD_DEPTH => RC.GetStr("SKPROPDEF_TREAD_DEPTH");

        [NotNull]
        public static string SKPROPDEF_TREAD_OVERHANG => RC.GetStr("SKPROPDEF_TREAD_OVERHANG");

        [NotNull]
        public static string SKPROPDEF_TREAD_THICKNESS => RC.GetStr("SKPROPDEF_TREAD_THICKNESS");

        [NotNull]
        public static string SKPROPDEF_TURRET_EDGE => RC.GetStr("SKPROPDEF_TURRET_EDGE");

        [NotNull]
        public static string SKPROPDEF_TYPE => RC.GetStr("SKPROPDEF_TYPE");

        [NotNull]
        public static string SKPROPDEF_USE_SCRAP => RC.GetStr("SKPROPDEF_USE_SCRAP");

        [NotNull]
        public static string SKPROPDEF_USER_LAY_DIRECTION => RC.GetStr("SKPROPDEF_USER_LAY_DIRECTION");

        [NotNull]
        public static string SKPROPDEF_WALL_CAV_BLOCK => RC.GetStr("SKPROPDEF_WALL_CAV_BLOCK");

        [NotNull]
        public static string SKPROPDEF_WALL_CAV_FACING => RC.GetStr("SKPROPDEF_WALL_CAV_FACING");

        [NotNull]
        public static string SKPROPDEF_WALL_CAV_INSUL => RC.GetStr("SKPROPDEF_WALL_CAV_INSUL");

        [NotNull]
        public static string SKPROPDEF_WALL_HEADERS => RC.GetStr("SKPROPDEF_WALL_HEADERS");

        [NotNull]
        public static string SKPROPDEF_WALL_HEIGHT => RC.GetStr("SKPROPDEF_WALL_HEIGHT");

        [NotNull]
        public static string SKPROPDEF_WALL_SHEATHING => RC.GetStr("SKPROPDEF_WALL_SHEATHING");

        [NotNull]
        public static string SKPROPDEF_WALL_STUD_CENTERS => RC.GetStr("SKPROPDEF_WALL_STUD_CENTERS");

        [NotNull]
        public static string SKPROPDEF_WALL_STUDS => RC.GetStr("SKPROPDEF_WALL_STUDS");

        [NotNull]
        public static string SKPROPDEF_WALL_THICKNESS => RC.GetStr("SKPROPDEF_WALL_THICKNESS");

        [NotNull]
        public static string SKPROPDEF_WALL_TOP_PLATES => RC.GetStr("SKPROPDEF_WALL_TOP_PLATES");

        [NotNull]
        public static string SKPROPDEF_WALL_TRIMMER_STYLE => RC.GetStr("SKPROPDEF_WALL_TRIMMER_STYLE");

        [NotNull]
        public static string SKPROPDEF_WIDEST_WALL => RC.GetStr("SKPROPDEF_WIDEST_WALL");

        [NotNull]
        public static string SKPROPDEF_WINDOW_GRID => RC.GetStr("SKPROPDEF_WINDOW_GRID");

        [NotNull]
        public static string SKPROPDEF_WINDOW_PEAK_HEIGHT => RC.GetStr("SKPROPDEF_WINDOW_PEAK_HEIGHT");

        [NotNull]
        public static string SKPROPDEF_WINDOW_SIDE_A_HEIGHT => RC.GetStr("SKPROPDEF_WINDOW_SIDE_A_HEIGHT");

        [NotNull]
        public static string SKPROPDEF_WINDOW_SIDE_B_HEIGHT => RC.GetStr("SKPROPDEF_WINDOW_SIDE_B_HEIGHT");

        [NotNull]
        public static string SKPROPDEF_WINDOW_SIDE_HEIGHT => RC.GetStr("SKPROPDEF_WINDOW_SIDE_HEIGHT");

        [NotNull]
        public static string SKPROPDEF_WINDOW_TYPE => RC.GetStr("SKPROPDEF_WINDOW_TYPE");

        [NotNull]
        public static string SKPROPDEF_WIRE_FACE_HEIGHT => RC.GetStr("SKPROPDEF_WIRE_FACE_HEIGHT");

        [NotNull]
        public static string SKT_AREA => RC.GetStr("SKT_AREA");

        [NotNull]
        public static string SKT_BACK => RC.GetStr("SKT_BACK");

        [NotNull]
        public static string SKT_BOW => RC.GetStr("SKT_BOW");

        [NotNull]
        public static string SKT_BOX => RC.GetStr("SKT_BOX");

        [NotNull]
        public static string SKT_DS_FLAT => RC.GetStr("SKT_DS_FLAT");

        [NotNull]
        public static string SKT_DS_FRENCH => RC.GetStr("SKT_DS_FRENCH");

        [NotNull]
        public static string SKT_DS_HALF_LOUVER => RC.GetStr("SKT_DS_HALF_LOUVER");

        [NotNull]
        public static string SKT_DS_LOUVER => RC.GetStr("SKT_DS_LOUVER");

        [NotNull]
        public static string SKT_DS_PANEL => RC.GetStr("SKT_DS_PANEL");

        [NotNull]
        public static string SKT_DT_BIFOLD => RC.GetStr("SKT_DT_BIFOLD");

        [NotNull]
        public static string SKT_DT_DUTCH => RC.GetStr("SKT_DT_DUTCH");

        [NotNull]
        public static string SKT_DT_GATE => RC.GetStr("SKT_DT_GATE");

        [NotNull]
        public static string SKT_DT_OVERHEAD => RC.GetStr("SKT_DT_OVERHEAD");

        [NotNull]
        public static string SKT_DT_POCKET => RC.GetStr("SKT_DT_POCKET");

        [NotNull]
        public static string SKT_DT_SLIDING => RC.GetStr("SKT_DT_SLIDING");

        [NotNull]
        public static string SKT_DUTCH_HIP => RC.GetStr("SKT_DUTCH_HIP");

        [NotNull]
        public static string SKT_RESULT_BAD_WALL_THICKNESS2 => RC.GetStr("SKT_RESULT_BAD_WALL_THICKNESS2");

        [NotNull]
        public static string SKT_SKETCH_ROOM => RC.GetStr("SKT_SKETCH_ROOM");

        [NotNull]
        public static string SKT_SQUARE_BREAK => RC.GetStr("SKT_SQUARE_BREAK");

        [NotNull]
        public static string SKT_VOLUME => RC.GetStr("SKT_VOLUME");

        [NotNull]
        public static string SKT_WALL => RC.GetStr("SKT_WALL");

        [NotNull]
        public static string SKT_WALL_EXT([NotNull] object arg0) => RC.GetStr("SKT_WALL_EXT", arg0);

        [NotNull]
        public static string SKT_WALL_INT([NotNull] object arg0) => RC.GetStr("SKT_WALL_INT", arg0);

        [NotNull]
        public static string SKT_WOP_STANDARD => RC.GetStr("SKT_WOP_STANDARD");

        [NotNull]
        public static string SKT_WSH_CUSTOM => RC.GetStr("SKT_WSH_CUSTOM");

        [NotNull]
        public static string SKT_WSH_FLAT_ARCH => RC.GetStr("SKT_WSH_FLAT_ARCH");

        [NotNull]
        public static string SKT_WSH_OCTAGON => RC.GetStr("SKT_WSH_OCTAGON");

        [NotNull]
        public static string SKT_WSH_RECT => RC.GetStr("SKT_WSH_RECT");

        [NotNull]
        public static string SKT_WSH_ROUND => RC.GetStr("SKT_WSH_ROUND");

        [NotNull]
        public static string SKT_WSH_ROUND_ARCH => RC.GetStr("SKT_WSH_ROUND_ARCH");

        [NotNull]
        public static string SKT_WSH_TRAPEZOID => RC.GetStr("SKT_WSH_TRAPEZOID");

        [NotNull]
        public static string SKT_WSH_TRIANGLE => RC.GetStr("SKT_WSH_TRIANGLE");

        [NotNull]
        public static string SKT_WT_AWNING => RC.GetStr("SKT_WT_AWNING");

        [NotNull]
        public static string SKT_WT_CASEMENT => RC.GetStr("SKT_WT_CASEMENT");

        [NotNull]
        public static string SKT_WT_FIXED => RC.GetStr("SKT_WT_FIXED");

        [NotNull]
        public static string SKT_WT_GARDEN => RC.GetStr("SKT_WT_GARDEN");

        [NotNull]
        public static string SKT_WT_HORIZ_SLIDING => RC.GetStr("SKT_WT_HORIZ_SLIDING");

        [NotNull]
        public static string SKT_WT_HUNG => RC.GetStr("SKT_WT_HUNG");

        [NotNull]
        public static string SKT_WT_HUNG_DOUBLE => RC.GetStr("SKT_WT_HUNG_DOUBLE");

        [NotNull]
        public static string SKT_WT_HUNG_SINGLE => RC.GetStr("SKT_WT_HUNG_SINGLE");

        [NotNull]
        public static string SKWOPEN_LEFT_HAND => RC.GetStr("SKWOPEN_LEFT_HAND");

        [NotNull]
        public static string SKWOPEN_RIGHT_HAND => RC.GetStr("SKWOPEN_RIGHT_HAND");

        [NotNull]
        public static string SLIDING => RC.GetStr("SLIDING");

        [NotNull]
        public static string SLOPED => RC.GetStr("SLOPED");

        [NotNull]
        public static string SMARTOBJECT_CREATE_FAILED => RC.GetStr("SMARTOBJECT_CREATE_FAILED");

        [NotNull]
        public static string SMARTOBJECT_REJECTION_FAILED => RC.GetStr("SMARTOBJECT_REJECTION_FAILED");

        [NotNull]
        public static string SMARTOBJECTS_ALREADY_LOADED => RC.GetStr("SMARTOBJECTS_ALREADY_LOADED");

        [NotNull]
        public static string SOFTWARE_OUT_OF_DATE => RC.GetStr("SOFTWARE_OUT_OF_DATE");

        [NotNull]
        public static string SORT => RC.GetStr("SORT");

        [NotNull]
        public static string SORT_AND_VIEW => RC.GetStr("SORT_AND_VIEW");

        [NotNull]
        public static string SORT_BY_FEMA => RC.GetStr("SORT_BY_FEMA");

        [NotNull]
        public static string SORT_BY_FEMA_PROMPT => RC.GetStr("SORT_BY_FEMA_PROMPT");

        [NotNull]
        public static string SORT_DIRECTION => RC.GetStr("SORT_DIRECTION");

        [NotNull]
        public static string SORT_PROJECTS_BY => RC.GetStr("SORT_PROJECTS_BY");

        [NotNull]
        public static string SORT_VIEW_CLAIM_NUMBER => RC.GetStr("SORT_VIEW_CLAIM_NUMBER");

        [NotNull]
        public static string SORT_VIEW_DATE_ACCEPTED => RC.GetStr("SORT_VIEW_DATE_ACCEPTED");

        [NotNull]
        public static string SORT_VIEW_DATE_CREATED => RC.GetStr("SORT_VIEW_DATE_CREATED");

        [NotNull]
        public static string SORT_VIEW_DATE_MODIFIED => RC.GetStr("SORT_VIEW_DATE_MODIFIED");

        [NotNull]
        public static string SORT_VIEW_GROUP => RC.GetStr("SORT_VIEW_GROUP");

        [NotNull]
        public static string SORT_VIEW_NAME => RC.GetStr("SORT_VIEW_NAME");

        [NotNull]
        public static string SORT_VIEW_NEWEST_TO_OLDEST => RC.GetStr("SORT_VIEW_NEWEST_TO_OLDEST");

        [NotNull]
        public static string SORT_VIEW_OLDEST_TO_NEWEST => RC.GetStr("SORT_VIEW_OLDEST_TO_NEWEST");

        [NotNull]
        public static string SORT_VIEW_SORT_BY => RC.GetStr("SORT_VIEW_SORT_BY");

        [NotNull]
        public static string SORT_VIEW_SORT_ORDER => RC.GetStr("SORT_VIEW_SORT_ORDER");

        [NotNull]
        public static string SORT_VIEW_VIEW => RC.GetStr("SORT_VIEW_VIEW");

        [NotNull]
        public static string SORTING_AND_FILTERING => RC.GetStr("SORTING_AND_FILTERING");

        [NotNull]
        public static string SORTING_VIEW_ASSIGNMENT_SECTION_HEADER => RC.GetStr("SORTING_VIEW_ASSIGNMENT_SECTION_HEADER");

        [NotNull]
        public static string SORTING_VIEW_CREATE_DATE => RC.GetStr("SORTING_VIEW_CREATE_DATE");

        [NotNull]
        public static string SORTING_VIEW_DATE => RC.GetStr("SORTING_VIEW_DATE");

        [NotNull]
        public static string SORTING_VIEW_FIRST_TO_LAST_ORDER => RC.GetStr("SORTING_VIEW_FIRST_TO_LAST_ORDER");

        [NotNull]
        public static string SORTING_VIEW_INSURED_NAME => RC.GetStr("SORTING_VIEW_INSURED_NAME");

        [NotNull]
        public static string SORTING_VIEW_LAST_MODIFIED => RC.GetStr("SORTING_VIEW_LAST_MODIFIED");

        [NotNull]
        public static string SORTING_VIEW_LAST_TO_FIRST_ORDER => RC.GetStr("SORTING_VIEW_LAST_TO_FIRST_ORDER");

        [NotNull]
        public static string SORTING_VIEW_PROFILE => RC.GetStr("SORTING_VIEW_PROFILE");

        [NotNull]
        public static string SORTING_VIEW_PROJECT_NAME => RC.GetStr("SORTING_VIEW_PROJECT_NAME");

        [NotNull]
        public static string SORTING_VIEW_SECTION_HEADER => RC.GetStr("SORTING_VIEW_SECTION_HEADER");

        [NotNull]
        public static string SORTING_VIEW_TITLE => RC.GetStr("SORTING_VIEW_TITLE");

        [NotNull]
        public static string SORTING_VIEW_TYPE => RC.GetStr("SORTING_VIEW_TYPE");

        [NotNull]
        public static string SPACE_MACRO => RC.GetStr("SPACE_MACRO");

        [NotNull]
        public static string SPACE_REPORT => RC.GetStr("SPACE_REPORT");

        [NotNull]
        public static string SPACER => RC.GetStr("SPACER");

        [NotNull]
        public static string SPECIFY_AMOUNT => RC.GetStr("SPECIFY_AMOUNT");

        [NotNull]
        public static string SPEECH_RECOGNITION_NOT_AVAILABLE => RC.GetStr("SPEECH_RECOGNITION_NOT_AVAILABLE");

        [NotNull]
        public static string STACK_TRACE => RC.GetStr("STACK_TRACE");

        [NotNull]
        public static string STAIRCASE => RC.GetStr("STAIRCASE");

        [NotNull]
        public static string STAIRCASE_TYPE => RC.GetStr("STAIRCASE_TYPE");

        [NotNull]
        public static string STAIRCASES_IN_SKETCH => RC.GetStr("STAIRCASES_IN_SKETCH");

        [NotNull]
        public static string STAIRCASES_IN_SKETCH_DESCRIPTION => RC.GetStr("STAIRCASES_IN_SKETCH_DESCRIPTION");

        [NotNull]
        public static string STAIRS => RC.GetStr("STAIRS");

        [NotNull]
        public static string STANDARD => RC.GetStr("STANDARD");

        [NotNull]
        public static string STANDARD_ITEMS => RC.GetStr("STANDARD_ITEMS");

        [NotNull]
        public static string START_ESTIMATE => RC.GetStr("START_ESTIMATE");

        [NotNull]
        public static string START_TIME => RC.GetStr("START_TIME");

        [NotNull]
        public static string STATE_COUNTY => RC.GetStr("STATE_COUNTY");

        [NotNull]
        public static string STATEMENT => RC.GetStr("STATEMENT");

        [NotNull]
        public static string STATEMENT_REQUIRED => RC.GetStr("STATEMENT_REQUIRED");

        [NotNull]
        public static string STATUS => RC.GetStr("STATUS");

        [NotNull]
        public static string STEP_FLASHING => RC.GetStr("STEP_FLASHING");

        [NotNull]
        public static string STICK => RC.GetStr("STICK");

        [NotNull]
        public static string STOP_TIME => RC.GetStr("STOP_TIME");

        [NotNull]
        public static string STORAGE_PERMISSION_MESSAGE => RC.GetStr("STORAGE_PERMISSION_MESSAGE");

        [NotNull]
        public static string STREET1 => RC.GetStr("STREET1");

        [NotNull]
        public static string STREET2 => RC.GetStr("STREET2");

        [NotNull]
        public static string STREET3 => RC.GetStr("STREET3");

        [NotNull]
        public static string STYLE => RC.GetStr("STYLE");

        [NotNull]
        public static string SUBFOLDERSWITHPRICE([NotNull] object arg0) => RC.GetStr("SUBFOLDERSWITHPRICE", arg0);

        [NotNull]
        public static string SUBLIMIT => RC.GetStr("SUBLIMIT");

        [NotNull]
        public static string SUBLIMITS => RC.GetStr("SUBLIMITS");

        [NotNull]
        public static string SUBMIT => RC.GetStr("SUBMIT");

        [NotNull]
        public static string SUBSCRIPTION_AND__SOFTWARE_USAGE_AGREEMENT => RC.GetStr("SUBSCRIPTION_AND__SOFTWARE_USAGE_AGREEMENT");

        [NotNull]
        public static string SUBSCRIPTION_AND_SOFTWARE_USAGE_AGREEMENT => RC.GetStr("SUBSCRIPTION_AND_SOFTWARE_USAGE_AGREEMENT");

        [NotNull]
        public static string SUBURB_TOWN => RC.GetStr("SUBURB_TOWN");

        [NotNull]
        public static string SUGGESTED_ITEMS => RC.GetStr("SUGGESTED_ITEMS");

        [NotNull]
        public static string SUGGESTED_ITEMS_CHECK_CONNECTION => RC.GetStr("SUGGESTED_ITEMS_CHECK_CONNECTION");

        [NotNull]
        public static string SUPER_ITEM_ATTRIBUTE_DISCLAIMER => RC.GetStr("SUPER_ITEM_ATTRIBUTE_DISCLAIMER");

        [NotNull]
        public static string SUPPLEMENT => RC.GetStr("SUPPLEMENT");

        [NotNull]
        public static string SUPPLEMENT_OR_CORRECTION => RC.GetStr("SUPPLEMENT_OR_CORRECTION");

        [NotNull]
        public static string SUPPORT => RC.GetStr("SUPPORT");

        [NotNull]
        public static string SUPPORT_HISTORY => RC.GetStr("SUPPORT_HISTORY");

        [NotNull]
        public static string SWITCH_DEVICE => RC.GetStr("SWITCH_DEVICE");

        [NotNull]
        public static string SWITCH_DEVICE_MSG => RC.GetStr("SWITCH_DEVICE_MSG");

        [NotNull]
        public static string SYMBOLS => RC.GetStr("SYMBOLS");

        [NotNull]
        public static string SYNC_ALL => RC.GetStr("SYNC_ALL");

        [NotNull]
        public static string SYNC_DATA => RC.GetStr("SYNC_DATA");

        [NotNull]
        public static string SYNC_DATA_COMPLETED => RC.GetStr("SYNC_DATA_COMPLETED");

        [NotNull]
        public static string SYNC_DATA_IN_PROGRESS => RC.GetStr("SYNC_DATA_IN_PROGRESS");

        [NotNull]
        public static string SYNC_DATA_PLEASE_WAIT => RC.GetStr("SYNC_DATA_PLEASE_WAIT");

        [NotNull]
        public static string SYNC_PROFILES => RC.GetStr("SYNC_PROFILES");

        [NotNull]
        public static string SYNC_SELECTED => RC.GetStr("SYNC_SELECTED");

        [NotNull]
        public static string SYNCING_AVAILABLE_PROFILES => RC.GetStr("SYNCING_AVAILABLE_PROFILES");
    } 
}
