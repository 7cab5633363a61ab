namespace Core.Data.Res
{
    using Core.Sys;
    
    
    /// <summary>
    ///    A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public static partial class RS {

        /// <summary>
        ///   Looks up a localized string similar to TMPLT_TYPE_VAL_CONDO_AB_DESC.
        /// </summary>
        [NotNull]
        public static string TMPLT_TYPE_VAL_CONDO_AB_SD
        {
            get {
                return RC.GetStr("TMPLT_TYPE_VAL_CONDO_AB_SD");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TMPLT_TYPE_VAL_CONDO_BWI.
        /// </summary>
        [NotNull]
        public static string TMPLT_TYPE_VAL_CONDO_BWI
        {
            get {
                return RC.GetStr("TMPLT_TYPE_VAL_CONDO_BWI");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TMPLT_TYPE_VAL_CONDO_BWI_DESC.
        /// </summary>
        [NotNull]
        public static string TMPLT_TYPE_VAL_CONDO_BWI_SD
        {
            get {
                return RC.GetStr("TMPLT_TYPE_VAL_CONDO_BWI_SD");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TMPLT_TYPE_VAL_MAN.
        /// </summary>
        [NotNull]
        public static string TMPLT_TYPE_VAL_MAN
        {
            get {
                return RC.GetStr("TMPLT_TYPE_VAL_MAN");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TMPLT_TYPE_VAL_MAN_SD.
        /// </summary>
        [NotNull]
        public static string TMPLT_TYPE_VAL_MAN_SD
        {
            get {
                return RC.GetStr("TMPLT_TYPE_VAL_MAN_SD");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TMPLT_TYPE_VAL_SD.
        /// </summary>
        [NotNull]
        public static string TMPLT_TYPE_VAL_SD
        {
            get {
                return RC.GetStr("TMPLT_TYPE_VAL_SD");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TMPLT_TYPE_WO.
        /// </summary>
        [NotNull]
        public static string TMPLT_TYPE_WO
        {
            get {
                return RC.GetStr("TMPLT_TYPE_WO");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TMPLT_TYPE_WO_BC.
        /// </summary>
        [NotNull]
        public static string TMPLT_TYPE_WO_BC
        {
            get {
                return RC.GetStr("TMPLT_TYPE_WO_BC");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TMPLT_TYPE_WO_DESC.
        /// </summary>
        [NotNull]
        public static string TMPLT_TYPE_WO_BC_SD
        {
            get {
                return RC.GetStr("TMPLT_TYPE_WO_BC_SD");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TMPLT_TYPE_WO_BLANK.
        /// </summary>
        [NotNull]
        public static string TMPLT_TYPE_WO_BLANK
        {
            get {
                return RC.GetStr("TMPLT_TYPE_WO_BLANK");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TMPLT_TYPE_WO_SD.
        /// </summary>
        [NotNull]
        public static string TMPLT_TYPE_WO_SD
        {
            get {
                return RC.GetStr("TMPLT_TYPE_WO_SD");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TODAY.
        /// </summary>
        [NotNull]
        public static string TODAY
        {
            get {
                return RC.GetStr("TODAY");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOKENS.
        /// </summary>
        [NotNull]
        public static string TOKENS
        {
            get {
                return RC.GetStr("TOKENS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOL_GROUP_COLLAPSE.
        /// </summary>
        [NotNull]
        public static string TOL_GROUP_COLLAPSE
        {
            get {
                return RC.GetStr("TOL_GROUP_COLLAPSE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOL_GROUP_DRAIN_BACKUP.
        /// </summary>
        [NotNull]
        public static string TOL_GROUP_DRAIN_BACKUP
        {
            get {
                return RC.GetStr("TOL_GROUP_DRAIN_BACKUP");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOL_GROUP_EARTHQUAKE.
        /// </summary>
        [NotNull]
        public static string TOL_GROUP_EARTHQUAKE
        {
            get {
                return RC.GetStr("TOL_GROUP_EARTHQUAKE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOL_GROUP_FIRE.
        /// </summary>
        [NotNull]
        public static string TOL_GROUP_FIRE
        {
            get {
                return RC.GetStr("TOL_GROUP_FIRE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOL_GROUP_FLOOD.
        /// </summary>
        [NotNull]
        public static string TOL_GROUP_FLOOD
        {
            get {
                return RC.GetStr("TOL_GROUP_FLOOD");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOL_GROUP_FREEZE.
        /// </summary>
        [NotNull]
        public static string TOL_GROUP_FREEZE
        {
            get {
                return RC.GetStr("TOL_GROUP_FREEZE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOL_GROUP_HAIL.
        /// </summary>
        [NotNull]
        public static string TOL_GROUP_HAIL
        {
            get {
                return RC.GetStr("TOL_GROUP_HAIL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOL_GROUP_HURRICANE.
        /// </summary>
        [NotNull]
        public static string TOL_GROUP_HURRICANE
        {
            get {
                return RC.GetStr("TOL_GROUP_HURRICANE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOL_GROUP_ICE_OR_SNOW.
        /// </summary>
        [NotNull]
        public static string TOL_GROUP_ICE_OR_SNOW
        {
            get {
                return RC.GetStr("TOL_GROUP_ICE_OR_SNOW");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOL_GROUP_LIGHTNING.
        /// </summary>
        [NotNull]
        public static string TOL_GROUP_LIGHTNING
        {
            get {
                return RC.GetStr("TOL_GROUP_LIGHTNING");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOL_GROUP_OTHER.
        /// </summary>
        [NotNull]
        public static string TOL_GROUP_OTHER
        {
            get {
                return RC.GetStr("TOL_GROUP_OTHER");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOL_GROUP_SEWAGE.
        /// </summary>
        [NotNull]
        public static string TOL_GROUP_SEWAGE
        {
            get {
                return RC.GetStr("TOL_GROUP_SEWAGE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOL_GROUP_SMOKE.
        /// </summary>
        [NotNull]
        public static string TOL_GROUP_SMOKE
        {
            get {
                return RC.GetStr("TOL_GROUP_SMOKE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOL_GROUP_THEFT.
        /// </summary>
        [NotNull]
        public static string TOL_GROUP_THEFT
        {
            get {
                return RC.GetStr("TOL_GROUP_THEFT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOL_GROUP_TORNADO.
        /// </summary>
        [NotNull]
        public static string TOL_GROUP_TORNADO
        {
            get {
                return RC.GetStr("TOL_GROUP_TORNADO");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOL_GROUP_VANDALISM.
        /// </summary>
        [NotNull]
        public static string TOL_GROUP_VANDALISM
        {
            get {
                return RC.GetStr("TOL_GROUP_VANDALISM");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOL_GROUP_VEHICLE.
        /// </summary>
        [NotNull]
        public static string TOL_GROUP_VEHICLE
        {
            get {
                return RC.GetStr("TOL_GROUP_VEHICLE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOL_GROUP_WATER.
        /// </summary>
        [NotNull]
        public static string TOL_GROUP_WATER
        {
            get {
                return RC.GetStr("TOL_GROUP_WATER");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOL_GROUP_WIND.
        /// </summary>
        [NotNull]
        public static string TOL_GROUP_WIND
        {
            get {
                return RC.GetStr("TOL_GROUP_WIND");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOOLBAR.
        /// </summary>
        [NotNull]
        public static string TOOLBAR
        {
            get {
                return RC.GetStr("TOOLBAR");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOOLS.
        /// </summary>
        [NotNull]
        public static string TOOLS
        {
            get {
                return RC.GetStr("TOOLS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOP.
        /// </summary>
        [NotNull]
        public static string TOP
        {
            get {
                return RC.GetStr("TOP");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOPIC.
        /// </summary>
        [NotNull]
        public static string TOPIC
        {
            get {
                return RC.GetStr("TOPIC");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOTAL_COLON.
        /// </summary>
        [NotNull]
        public static string TOTAL_COLON
        {
            get {
                return RC.GetStr("TOTAL_COLON");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOTAL_COST.
        /// </summary>
        [NotNull]
        public static string TOTAL_COST
        {
            get {
                return RC.GetStr("TOTAL_COST");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOTAL_DOES_NOT_EQUAL_100PERCENT.
        /// </summary>
        [NotNull]
        public static string TOTAL_DOES_NOT_EQUAL_100PERCENT
        {
            get {
                return RC.GetStr("TOTAL_DOES_NOT_EQUAL_100%");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOTAL_EQUALS_ZERO.
        /// </summary>
        [NotNull]
        public static string TOTAL_EQUALS_ZERO
        {
            get {
                return RC.GetStr("TOTAL_EQUALS_ZERO");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to TOTAL_IS_GREATER_THAN_100PERCENT.
        /// </summary>
        [NotNull]
        public static string TOTAL_IS_GREATER_THAN_100PERCENT
        {
            get {
                return RC.GetStr("TOTAL_IS_GREATER_THAN_100%");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOTAL_IS_LESS_THAN_100PERCENT.
        /// </summary>
        [NotNull]
        public static string TOTAL_IS_LESS_THAN_100PERCENT
        {
            get {
                return RC.GetStr("TOTAL_IS_LESS_THAN_100%");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOTAL_LICENSES_PROMPT.
        /// </summary>
        [NotNull]
        public static string TOTAL_LICENSES_PROMPT
        {
            get {
                return RC.GetStr("TOTAL_LICENSES_PROMPT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TOTAL_MOBILE_LICENSES.
        /// </summary>
        [NotNull]
        public static string TOTAL_MOBILE_LICENSES
        {
            get {
                return RC.GetStr("TOTAL_MOBILE_LICENSES");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TRANSPARENT_BACKGROUND.
        /// </summary>
        [NotNull]
        public static string TRANSPARENT_BACKGROUND
        {
            get {
                return RC.GetStr("TRANSPARENT_BACKGROUND");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TUE.
        /// </summary>
        [NotNull]
        public static string TUE
        {
            get {
                return RC.GetStr("TUE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TYNE_AND_WEAR.
        /// </summary>
        [NotNull]
        public static string TYNE_AND_WEAR
        {
            get {
                return RC.GetStr("TYNE_AND_WEAR");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TYPE.
        /// </summary>
        [NotNull]
        public static string TYPE
        {
            get {
                return RC.GetStr("TYPE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TYRONE.
        /// </summary>
        [NotNull]
        public static string TYRONE
        {
            get {
                return RC.GetStr("TYRONE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UI_PANE_DOCKABLE.
        /// </summary>
        [NotNull]
        public static string UI_PANE_DOCKABLE
        {
            get {
                return RC.GetStr("UI_PANE_DOCKABLE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UI_PANE_FLOATING.
        /// </summary>
        [NotNull]
        public static string UI_PANE_FLOATING
        {
            get {
                return RC.GetStr("UI_PANE_FLOATING");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UI_PANE_TABBED_DOC.
        /// </summary>
        [NotNull]
        public static string UI_PANE_TABBED_DOC
        {
            get {
                return RC.GetStr("UI_PANE_TABBED_DOC");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNABLE_CONNECT_DATABASE_.
        /// </summary>
        [NotNull]
        public static string UNABLE_CONNECT_DATABASE([NotNull] object arg0) {
            return RC.GetStr("UNABLE_CONNECT_DATABASE", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNABLE_CONNECT_DB.
        /// </summary>
        [NotNull]
        public static string UNABLE_CONNECT_DB
        {
            get {
                return RC.GetStr("UNABLE_CONNECT_DB");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNABLE_CONNECT_INTERNET.
        /// </summary>
        [NotNull]
        public static string UNABLE_CONNECT_INTERNET
        {
            get {
                return RC.GetStr("UNABLE_CONNECT_INTERNET");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNABLE_EXTRACT_PROFILE_DATA_.
        /// </summary>
        [NotNull]
        public static string UNABLE_EXTRACT_PROFILE_DATA([NotNull] object arg0) {
            return RC.GetStr("UNABLE_EXTRACT_PROFILE_DATA", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNABLE_FIND_REGISTRY_KEY.
        /// </summary>
        [NotNull]
        public static string UNABLE_FIND_REGISTRY_KEY
        {
            get {
                return RC.GetStr("UNABLE_FIND_REGISTRY_KEY");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNABLE_LOAD_PROFILE_DATA_.
        /// </summary>
        [NotNull]
        public static string UNABLE_LOAD_PROFILE_DATA([NotNull] object arg0) {
            return RC.GetStr("UNABLE_LOAD_PROFILE_DATA", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNABLE_TO_FIND_REGISTRY_KEYS.
        /// </summary>
        [NotNull]
        public static string UNABLE_TO_FIND_REGISTRY_KEYS
        {
            get {
                return RC.GetStr("UNABLE_TO_FIND_REGISTRY_KEYS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNABLE_TO_LOAD_KEYS_._.
        /// </summary>
        [NotNull]
        public static string UNABLE_TO_LOAD_KEYS([NotNull] object arg0, [NotNull] object arg1) {
            return RC.GetStr("UNABLE_TO_LOAD_KEYS", arg0, arg1);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNABLE_TO_RUN_INIT_SETUP.
        /// </summary>
        [NotNull]
        public static string UNABLE_TO_RUN_INIT_SETUP
        {
            get {
                return RC.GetStr("UNABLE_TO_RUN_INIT_SETUP");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNABLE_TO_SET_DATA_REG_KEY.
        /// </summary>
        [NotNull]
        public static string UNABLE_TO_SET_DATA_REG_KEY
        {
            get {
                return RC.GetStr("UNABLE_TO_SET_DATA_REG_KEY");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNABLE_TO_SET_LOCAL_DATA_REG_KEY.
        /// </summary>
        [NotNull]
        public static string UNABLE_TO_SET_LOCAL_DATA_REG_KEY
        {
            get {
                return RC.GetStr("UNABLE_TO_SET_LOCAL_DATA_REG_KEY");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNABLE_TO_SWITCH_INSTANCES.
        /// </summary>
        [NotNull]
        public static string UNABLE_TO_SWITCH_INSTANCES
        {
            get {
                return RC.GetStr("UNABLE_TO_SWITCH_INSTANCES");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNABLE_UNPACKAGE_DATA_FILES_.
        /// </summary>
        [NotNull]
        public static string UNABLE_UNPACKAGE_DATA_FILES([NotNull] object arg0) {
            return RC.GetStr("UNABLE_UNPACKAGE_DATA_FILES", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNABLE_UNPACKAGE_PROFILE_DATA_FILES_.
        /// </summary>
        [NotNull]
        public static string UNABLE_UNPACKAGE_PROFILE_DATA_FILES([NotNull] object arg0) {
            return RC.GetStr("UNABLE_UNPACKAGE_PROFILE_DATA_FILES", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNDERLINE.
        /// </summary>
        [NotNull]
        public static string UNDERLINE
        {
            get {
                return RC.GetStr("UNDERLINE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNDO.
        /// </summary>
        [NotNull]
        public static string UNDO
        {
            get {
                return RC.GetStr("UNDO");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNINSTALL_CLOSE_JALTEREL.
        /// </summary>
        [NotNull]
        public static string UNINSTALL_CLOSE_JALTEREL
        {
            get {
                return RC.GetStr("UNINSTALL_CLOSE_JALTEREL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNINSTALL_PREVIOUS_VERSION.
        /// </summary>
        [NotNull]
        public static string UNINSTALL_PREVIOUS_VERSION
        {
            get {
                return RC.GetStr("UNINSTALL_PREVIOUS_VERSION");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNITS.
        /// </summary>
        [NotNull]
        public static string UNITS
        {
            get {
                return RC.GetStr("UNITS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNKNOWN_DATA_EXISTS_ACTION_SPECIFIED.
        /// </summary>
        [NotNull]
        public static string UNKNOWN_DATA_EXISTS_ACTION_SPECIFIED
        {
            get {
                return RC.GetStr("UNKNOWN_DATA_EXISTS_ACTION_SPECIFIED");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNKNOWN_DATATYPE.
        /// </summary>
        [NotNull]
        public static string UNKNOWN_DATATYPE
        {
            get {
                return RC.GetStr("UNKNOWN_DATATYPE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNKNOWN_DRIVER.
        /// </summary>
        [NotNull]
        public static string UNKNOWN_DRIVER
        {
            get {
                return RC.GetStr("UNKNOWN_DRIVER");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNKNOWN_INSTANCE_TYPE.
        /// </summary>
        [NotNull]
        public static string UNKNOWN_INSTANCE_TYPE
        {
            get {
                return RC.GetStr("UNKNOWN_INSTANCE_TYPE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNLIMITED.
        /// </summary>
        [NotNull]
        public static string UNLIMITED
        {
            get {
                return RC.GetStr("UNLIMITED");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNLIMITED_STR.
        /// </summary>
        [NotNull]
        public static string UNLIMITED_STR
        {
            get {
                return RC.GetStr("UNLIMITED_STR");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNPACKAGE_FILES.
        /// </summary>
        [NotNull]
        public static string UNPACKAGE_FILES
        {
            get {
                return RC.GetStr("UNPACKAGE_FILES");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNPACKING_1_PARAM_.
        /// </summary>
        [NotNull]
        public static string UNPACKING_1_PARAM([NotNull] object arg0) {
            return RC.GetStr("UNPACKING_1_PARAM", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNSUPPORTED_CULTURE_.
        /// </summary>
        [NotNull]
        public static string UNSUPPORTED_CULTURE([NotNull] object arg0) {
            return RC.GetStr("UNSUPPORTED_CULTURE", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNSUPPORTED_DRIVER.
        /// </summary>
        [NotNull]
        public static string UNSUPPORTED_DRIVER
        {
            get {
                return RC.GetStr("UNSUPPORTED_DRIVER");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UP_BUTTON.
        /// </summary>
        [NotNull]
        public static string UP_BUTTON
        {
            get {
                return RC.GetStr("UP_BUTTON");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UPDATE_AVAILABLE.
        /// </summary>
        [NotNull]
        public static string UPDATE_AVAILABLE
        {
            get {
                return RC.GetStr("UPDATE_AVAILABLE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UPDATE_FILE_IN_USE_.
        /// </summary>
        [NotNull]
        public static string UPDATE_FILE_IN_USE([NotNull] object arg0) {
            return RC.GetStr("UPDATE_FILE_IN_USE", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UPDATE_PRINTER_DRIVERS.
        /// </summary>
        [NotNull]
        public static string UPDATE_PRINTER_DRIVERS
        {
            get {
                return RC.GetStr("UPDATE_PRINTER_DRIVERS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UPDATING_MIL_SEARCH_INDEXES.
        /// </summary>
        [NotNull]
        public static string UPDATING_MIL_SEARCH_INDEXES
        {
            get {
                return RC.GetStr("UPDATING_MIL_SEARCH_INDEXES");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UPLOAD.
        /// </summary>
        [NotNull]
        public static string UPLOAD_STR
        {
            get {
                return RC.GetStr("UPLOAD_STR");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to URL_ADDED.
        /// </summary>
        [NotNull]
        public static string URL_ADDED
        {
            get {
                return RC.GetStr("URL_ADDED");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to URL_ALREADY_EXISTS.
        /// </summary>
        [NotNull]
        public static string URL_ALREADY_EXISTS
        {
            get {
                return RC.GetStr("URL_ALREADY_EXISTS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to URL_IS_INVALID.
        /// </summary>
        [NotNull]
        public static string URL_IS_INVALID
        {
            get {
                return RC.GetStr("URL_IS_INVALID");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to URLS.
        /// </summary>
        [NotNull]
        public static string URLS
        {
            get {
                return RC.GetStr("URLS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USE_PDF_PAGE_SIZE.
        /// </summary>
        [NotNull]
        public static string USE_PDF_PAGE_SIZE
        {
            get {
                return RC.GetStr("USE_PDF_PAGE_SIZE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USE_PRINTABLE_AREA.
        /// </summary>
        [NotNull]
        public static string USE_PRINTABLE_AREA
        {
            get {
                return RC.GetStr("USE_PRINTABLE_AREA");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER_ABORTED_OPERATION.
        /// </summary>
        [NotNull]
        public static string USER_ABORTED_OPERATION
        {
            get {
                return RC.GetStr("USER_ABORTED_OPERATION");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER_ALREADY_EXISTS_.
        /// </summary>
        [NotNull]
        public static string USER_ALREADY_EXISTS_([NotNull] object arg0) {
            return RC.GetStr("USER_ALREADY_EXISTS_", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER_ALREADY_LOGGED_IN.
        /// </summary>
        [NotNull]
        public static string USER_ALREADY_LOGGED_IN([NotNull] object arg0) {
            return RC.GetStr("USER_ALREADY_LOGGED_IN", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER_BRACKET_ZERO_BRACKET_HAS_AN_EXCLUSIVE_LOCK_ON_THIS_PROJECT.
        /// </summary>
        [NotNull]
        public static string USER_BRACKET_ZERO_BRACKET_HAS_AN_EXCLUSIVE_LOCK_ON_THIS_PROJECT([NotNull] object arg0) {
            return RC.GetStr("USER_BRACKET_ZERO_BRACKET_HAS_AN_EXCLUSIVE_LOCK_ON_THIS_PROJECT", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER_CANCELLED_OPERATION.
        /// </summary>
        [NotNull]
        public static string USER_CANCELLED_OPERATION
        {
            get {
                return RC.GetStr("USER_CANCELLED_OPERATION");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Code.
        /// </summary>
        [NotNull]
        public static string USER_CODE_COLUMN
        {
            get {
                return RC.GetStr("USER_CODE_COLUMN");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER_COLON.
        /// </summary>
        [NotNull]
        public static string USER_COLON
        {
            get {
                return RC.GetStr("USER_COLON");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER_COULD_NOT_BE_ADDED_.
        /// </summary>
        [NotNull]
        public static string USER_COULD_NOT_BE_ADDED_([NotNull] object arg0) {
            return RC.GetStr("USER_COULD_NOT_BE_ADDED_", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER_DEFINED_ITEMS_NOT_TRANSLATED_TRANSLATING_TO_USR_NOT_TRANSLATED_REVER_TRANSLATED_TO_THE.
        /// </summary>
        [NotNull]
        public static string USER_DEFINED_ITEMS_NOT_TRANSLATED
        {
            get {
                return RC.GetStr("USER_DEFINED_ITEMS_NOT_TRANSLATED");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Description.
        /// </summary>
        [NotNull]
        public static string USER_DESC_COLUMN
        {
            get {
                return RC.GetStr("USER_DESC_COLUMN");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER_DISABLED_FOR_REASONS.
        /// </summary>
        [NotNull]
        public static string USER_DISABLED_FOR_REASONS
        {
            get {
                return RC.GetStr("USER_DISABLED_FOR_REASONS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER_DOESNT_HAVE_LICENSE_.
        /// </summary>
        [NotNull]
        public static string USER_DOESNT_HAVE_LICENSE([NotNull] object arg0) {
            return RC.GetStr("USER_DOESNT_HAVE_LICENSE", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER_ID.
        /// </summary>
        [NotNull]
        public static string USER_ID
        {
            get {
                return RC.GetStr("USER_ID");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER_ID_CANNOT_BE_BLANK.
        /// </summary>
        [NotNull]
        public static string USER_ID_CANNOT_BE_BLANK
        {
            get {
                return RC.GetStr("USER_ID_CANNOT_BE_BLANK");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER_IS_LOGGED_IN_CANT_REMOVE_LICENSE.
        /// </summary>
        [NotNull]
        public static string USER_IS_LOGGED_IN_CANT_REMOVE_LICENSE([NotNull] object arg0) {
            return RC.GetStr("USER_IS_LOGGED_IN_CANT_REMOVE_LICENSE", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER_LICENSES.
        /// </summary>
        [NotNull]
        public static string USER_LICENSES
        {
            get {
                return RC.GetStr("USER_LICENSES");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER_LOGGED_INTO_OTHER_LOCATION_DESCRIPTION.
        /// </summary>
        [NotNull]
        public static string USER_LOGGED_INTO_OTHER_LOCATION_DESCRIPTION
        {
            get {
                return RC.GetStr("USER_LOGGED_INTO_OTHER_LOCATION_DESCRIPTION");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER_LOGGED_INTO_OTHER_LOCATION_TITLE.
        /// </summary>
        [NotNull]
        public static string USER_LOGGED_INTO_OTHER_LOCATION_TITLE
        {
            get {
                return RC.GetStr("USER_LOGGED_INTO_OTHER_LOCATION_TITLE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER_MODIFIED_OUTSIDE_OF_PROGRAM_.
        /// </summary>
        [NotNull]
        public static string USER_MODIFIED_OUTSIDE_OF_PROGRAM_([NotNull] object arg0) {
            return RC.GetStr("USER_MODIFIED_OUTSIDE_OF_PROGRAM_", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Name.
        /// </summary>
        [NotNull]
        public static string USER_NAME
        {
            get {
                return RC.GetStr("USER_NAME");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER_NOT_FOUND_LOGIN_AS_NEW.
        /// </summary>
        [NotNull]
        public static string USER_NOT_FOUND_LOGIN_AS_NEW
        {
            get {
                return RC.GetStr("USER_NOT_FOUND_LOGIN_AS_NEW");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Roles.
        /// </summary>
        [NotNull]
        public static string USER_ROLES_COLUMN
        {
            get {
                return RC.GetStr("USER_ROLES_COLUMN");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Roles.
        /// </summary>
        [NotNull]
        public static string USER_ROLES_LOGIN
        {
            get {
                return RC.GetStr("USER_ROLES_LOGIN");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Skipped Item.
        /// </summary>
        [NotNull]
        public static string USER_SKIPPED_ITEM
        {
            get {
                return RC.GetStr("USER_SKIPPED_ITEM");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER_UNKNOWN.
        /// </summary>
        [NotNull]
        public static string USER_UNKNOWN
        {
            get {
                return RC.GetStr("USER_UNKNOWN");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER_USE_PASSWORD.
        /// </summary>
        [NotNull]
        public static string USER_USE_PASSWORD
        {
            get {
                return RC.GetStr("USER_USE_PASSWORD");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USERNAME_LBL.
        /// </summary>
        [NotNull]
        public static string USERNAME_LBL
        {
            get {
                return RC.GetStr("USERNAME_LBL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USERS_GUIDE.
        /// </summary>
        [NotNull]
        public static string USERS_GUIDE([NotNull] object arg0) {
            return RC.GetStr("USERS_GUIDE", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USERS_XID_EMAIL.
        /// </summary>
        [NotNull]
        public static string USERS_XID_EMAIL
        {
            get {
                return RC.GetStr("USERS_XID_EMAIL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USR_NOT_TRANSLATED.
        /// </summary>
        [NotNull]
        public static string USR_NOT_TRANSLATED
        {
            get {
                return RC.GetStr("USR_NOT_TRANSLATED");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UTAH.
        /// </summary>
        [NotNull]
        public static string UTAH
        {
            get {
                return RC.GetStr("UTAH");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VALID_EXPRESSION.
        /// </summary>
        [NotNull]
        public static string VALID_EXPRESSION
        {
            get {
                return RC.GetStr("VALID_EXPRESSION");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VALLEYS_HELP_0.
        /// </summary>
        [NotNull]
        public static string VALLEYS_HELP_0
        {
            get {
                return RC.GetStr("VALLEYS_HELP_0");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VALLEYS_HELP_1.
        /// </summary>
        [NotNull]
        public static string VALLEYS_HELP_1
        {
            get {
                return RC.GetStr("VALLEYS_HELP_1");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VALLEYS_HELP_2.
        /// </summary>
        [NotNull]
        public static string VALLEYS_HELP_2
        {
            get {
                return RC.GetStr("VALLEYS_HELP_2");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VALLEYS_HELP_3.
        /// </summary>
        [NotNull]
        public static string VALLEYS_HELP_3
        {
            get {
                return RC.GetStr("VALLEYS_HELP_3");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VALLEYS_HELP_4.
        /// </summary>
        [NotNull]
        public static string VALLEYS_HELP_4
        {
            get {
                return RC.GetStr("VALLEYS_HELP_4");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VALLEYS_HELP_5.
        /// </summary>
        [NotNull]
        public static string VALLEYS_HELP_5
        {
            get {
                return RC.GetStr("VALLEYS_HELP_5");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VALUE.
        /// </summary>
        [NotNull]
        public static string VALUE
        {
            get {
                return RC.GetStr("VALUE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VENDOR_ITEM_UPLOAD_ERROR.
        /// </summary>
        [NotNull]
        public static string VENDOR_ITEM_UPLOAD_ERROR
        {
            get {
                return RC.GetStr("VENDOR_ITEM_UPLOAD_ERROR");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VENDOR_ITEMS.
        /// </summary>
        [NotNull]
        public static string VENDOR_ITEMS
        {
            get {
                return RC.GetStr("VENDOR_ITEMS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VERIFY_COMMON_DATA_PATH.
        /// </summary>
        [NotNull]
        public static string VERIFY_COMMON_DATA_PATH
        {
            get {
                return RC.GetStr("VERIFY_COMMON_DATA_PATH");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VERIFYING_ALL_IMAGES_ARE_PRESENT.
        /// </summary>
        [NotNull]
        public static string VERIFYING_ALL_IMAGES_ARE_PRESENT
        {
            get {
                return RC.GetStr("VERIFYING_ALL_IMAGES_ARE_PRESENT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VERIFYING_TABLES.
        /// </summary>
        [NotNull]
        public static string VERIFYING_TABLES
        {
            get {
                return RC.GetStr("VERIFYING_TABLES");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VERMONT.
        /// </summary>
        [NotNull]
        public static string VERMONT
        {
            get {
                return RC.GetStr("VERMONT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VERSION.
        /// </summary>
        [NotNull]
        public static string VERSION
        {
            get {
                return RC.GetStr("VERSION");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VERSION_CANNOT_COPY_CONFIG.
        /// </summary>
        [NotNull]
        public static string VERSION_CANNOT_COPY_CONFIG([NotNull] object arg0, [NotNull] object arg1) {
            return RC.GetStr("VERSION_CANNOT_COPY_CONFIG", arg0, arg1);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VERSION_DETECTED_IN_REGISTRY_HAS_ERROR_.
        /// </summary>
        [NotNull]
        public static string VERSION_DETECTED_IN_REGISTRY_HAS_ERROR([NotNull] object arg0, [NotNull] object arg1) {
            return RC.GetStr("VERSION_DETECTED_IN_REGISTRY_HAS_ERROR", arg0, arg1);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VERSIONS.
        /// </summary>
        [NotNull]
        public static string VERSIONS
        {
            get {
                return RC.GetStr("VERSIONS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VERTICAL_ALIGNMENT.
        /// </summary>
        [NotNull]
        public static string VERTICAL_ALIGNMENT
        {
            get {
                return RC.GetStr("VERTICAL_ALIGNMENT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VIEW.
        /// </summary>
        [NotNull]
        public static string VIEW
        {
            get {
                return RC.GetStr("VIEW");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VIEW_BUTTON.
        /// </summary>
        [NotNull]
        public static string VIEW_BUTTON
        {
            get {
                return RC.GetStr("VIEW_BUTTON");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VIEW_ERROR_LOG.
        /// </summary>
        [NotNull]
        public static string VIEW_ERROR_LOG
        {
            get {
                return RC.GetStr("VIEW_ERROR_LOG");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VIEW_LOG.
        /// </summary>
        [NotNull]
        public static string VIEW_LOG
        {
            get {
                return RC.GetStr("VIEW_LOG");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VIEW_PAGES_SIDE_BY_SIDE.
        /// </summary>
        [NotNull]
        public static string VIEW_PAGES_SIDE_BY_SIDE
        {
            get {
                return RC.GetStr("VIEW_PAGES_SIDE_BY_SIDE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VIEW_RIGHTS.
        /// </summary>
        [NotNull]
        public static string VIEW_RIGHTS
        {
            get {
                return RC.GetStr("VIEW_RIGHTS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VIEW_SINGLE_PAGES.
        /// </summary>
        [NotNull]
        public static string VIEW_SINGLE_PAGES
        {
            get {
                return RC.GetStr("VIEW_SINGLE_PAGES");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VIRGIN_ISLANDS.
        /// </summary>
        [NotNull]
        public static string VIRGIN_ISLANDS
        {
            get {
                return RC.GetStr("VIRGIN_ISLANDS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VIRGINIA.
        /// </summary>
        [NotNull]
        public static string VIRGINIA
        {
            get {
                return RC.GetStr("VIRGINIA");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VISIT.
        /// </summary>
        [NotNull]
        public static string VISIT
        {
            get {
                return RC.GetStr("VISIT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VOICE_PHONE_COLON.
        /// </summary>
        [NotNull]
        public static string VOICE_PHONE_COLON
        {
            get {
                return RC.GetStr("VOICE_PHONE_COLON");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VOICE_PHONE_LBL.
        /// </summary>
        [NotNull]
        public static string VOICE_PHONE_LBL
        {
            get {
                return RC.GetStr("VOICE_PHONE_LBL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WALLBOARD_AND_PLASTER.
        /// </summary>
        [NotNull]
        public static string WALLBOARD_AND_PLASTER
        {
            get {
                return RC.GetStr("WALLBOARD_AND_PLASTER");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WANT_TO_CHANGE_PASSWORD.
        /// </summary>
        [NotNull]
        public static string WANT_TO_CHANGE_PASSWORD
        {
            get {
                return RC.GetStr("WANT_TO_CHANGE_PASSWORD");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WARN_LICENSE_MAY_BE_USED.
        /// </summary>
        [NotNull]
        public static string WARN_LICENSE_MAY_BE_USED
        {
            get {
                return RC.GetStr("WARN_LICENSE_MAY_BE_USED");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WARNING_STR.
        /// </summary>
        [NotNull]
        public static string WARNING_STR
        {
            get {
                return RC.GetStr("WARNING_STR");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WARWICKSHIRE.
        /// </summary>
        [NotNull]
        public static string WARWICKSHIRE
        {
            get {
                return RC.GetStr("WARWICKSHIRE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WASHINGTON.
        /// </summary>
        [NotNull]
        public static string WASHINGTON
        {
            get {
                return RC.GetStr("WASHINGTON");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WATERFORD.
        /// </summary>
        [NotNull]
        public static string WATERFORD
        {
            get {
                return RC.GetStr("WATERFORD");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WE_ARE_LISTENING.
        /// </summary>
        [NotNull]
        public static string WE_ARE_LISTENING
        {
            get {
                return RC.GetStr("WE_ARE_LISTENING");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WED.
        /// </summary>
        [NotNull]
        public static string WED
        {
            get {
                return RC.GetStr("WED");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WELCOME_TO_JALTEREL_ONLINE.
        /// </summary>
        [NotNull]
        public static string WELCOME_TO_JALTEREL_ONLINE
        {
            get {
                return RC.GetStr("WELCOME_TO_JALTEREL_ONLINE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WELCOME_JALTEREL_ADMIN_.
        /// </summary>
        [NotNull]
        public static string WELCOME_JALTEREL_ADMIN([NotNull] object arg0) {
            return RC.GetStr("WELCOME_JALTEREL_ADMIN", arg0);
        }
    }
}
