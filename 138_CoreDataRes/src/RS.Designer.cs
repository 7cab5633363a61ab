namespace Core.Data.Res {
    using Core.Sys;
    
    
    /// <summary>
    ///   Provides type-safe, strongly-typed access to string resources.
    /// </summary>
    public static partial class RS {
        
        /// <summary>
        ///   Looks up a localized string similar to Could not delete {0} codes for {1}.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_DELETE_TYPES_CODES([NotNull] object arg0, [NotNull] object arg1) {
            return RC.GetStr("COULD_NOT_DELETE_TYPES_CODES", arg0, arg1);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not determine columns for the {0} index of the {1} table.
        ///Check database schema for existence of the index and object names..
        /// </summary>
        [NotNull]
        public static string COULD_NOT_DETERMINE_COLUMNS_FOR_INDEX([NotNull] object arg0, [NotNull] object arg1) {
            return RC.GetStr("COULD_NOT_DETERMINE_COLUMNS_FOR_INDEX", arg0, arg1);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not determine data path.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_DETERMINE_DATA_PATH {
            get {
                return RC.GetStr("COULD_NOT_DETERMINE_DATA_PATH");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not determine identity from key list.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_DETERMINE_IDENTITY {
            get {
                return RC.GetStr("COULD_NOT_DETERMINE_IDENTITY");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not determine InventoryId.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_DETERMINE_INVENTORY_ID {
            get {
                return RC.GetStr("COULD_NOT_DETERMINE_INVENTORY_ID");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not determine Machine Id..
        /// </summary>
        [NotNull]
        public static string COULD_NOT_DETERMINE_MACHINE_ID {
            get {
                return RC.GetStr("COULD_NOT_DETERMINE_MACHINE_ID");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not determine online version.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_DETERMINE_ONLINE_VERSION {
            get {
                return RC.GetStr("COULD_NOT_DETERMINE_ONLINE_VERSION");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not determine paths from registry for {0}.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_DETERMINE_PATHS_FROM_REGISTRY([NotNull] object arg0) {
            return RC.GetStr("COULD_NOT_DETERMINE_PATHS_FROM_REGISTRY", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not determine previous install&apos;s install path.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_DETERMINE_PREVIOUS_INSTALL_SOFTWARE_PATH {
            get {
                return RC.GetStr("COULD_NOT_DETERMINE_PREVIOUS_INSTALL_SOFTWARE_PATH");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not determine shared data path from data path ({0}).
        /// </summary>
        [NotNull]
        public static string COULD_NOT_DETERMINE_SHARED_DATA_PATH_FROM_DATA_PATH([NotNull] object arg0) {
            return RC.GetStr("COULD_NOT_DETERMINE_SHARED_DATA_PATH_FROM_DATA_PATH", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not determine software path for version {0}.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_DETERMINE_SOFTWARE_PATH_FOR_VERSION_0([NotNull] object arg0) {
            return RC.GetStr("COULD_NOT_DETERMINE_SOFTWARE_PATH_FOR_VERSION_{0}", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not drop index.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_DROP_INDEX {
            get {
                return RC.GetStr("COULD_NOT_DROP_INDEX");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not drop table.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_DROP_TABLE {
            get {
                return RC.GetStr("COULD_NOT_DROP_TABLE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not export from table.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_EXPORT_FROM_TABLE {
            get {
                return RC.GetStr("COULD_NOT_EXPORT_FROM_TABLE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not export the following tables.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_EXPORT_THE_FOLLOWING_TABLES {
            get {
                return RC.GetStr("COULD_NOT_EXPORT_THE_FOLLOWING_TABLES");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not find file {0}.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_FIND_FILE([NotNull] object arg0) {
            return RC.GetStr("COULD_NOT_FIND_FILE", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not find {0} in {1}.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_FIND_X_IN_Y([NotNull] object arg0, [NotNull] object arg1) {
            return RC.GetStr("COULD_NOT_FIND_X_IN_Y", arg0, arg1);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not get from table.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_GET_FROM_TABLE {
            get {
                return RC.GetStr("COULD_NOT_GET_FROM_TABLE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not get license info from table.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_GET_LICENSE_INFO_FROM_TABLE {
            get {
                return RC.GetStr("COULD_NOT_GET_LICENSE_INFO_FROM_TABLE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not get type code from {0} for {1}.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_GET_TYPE_CODE([NotNull] object arg0, [NotNull] object arg1) {
            return RC.GetStr("COULD_NOT_GET_TYPE_CODE", arg0, arg1);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not help for {0} {1} page.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_HELP_FOR_X_Y_PAGE([NotNull] object arg0, [NotNull] object arg1) {
            return RC.GetStr("COULD_NOT_HELP_FOR_X_Y_PAGE", arg0, arg1);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not insert report template link record for {0}.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_INSERT_REPORT_TEMPLATE_LINK_RECORD([NotNull] object arg0) {
            return RC.GetStr("COULD_NOT_INSERT_REPORT_TEMPLATE_LINK_RECORD", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not launch application {0} with arguments {1}.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_LAUNCH_APPLICATION_WITH_ARGUMENTS([NotNull] object arg0, [NotNull] object arg1) {
            return RC.GetStr("COULD_NOT_LAUNCH_APPLICATION_WITH_ARGUMENTS", arg0, arg1);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not load file {0} from {1}.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_LOAD_FILE_FROM_ZIP([NotNull] object arg0, [NotNull] object arg1) {
            return RC.GetStr("COULD_NOT_LOAD_FILE_FROM_ZIP", arg0, arg1);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not load from null bytes.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_LOAD_FROM_NULL_BYTES {
            get {
                return RC.GetStr("COULD_NOT_LOAD_FROM_NULL_BYTES");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not load from null document.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_LOAD_FROM_NULL_DOC {
            get {
                return RC.GetStr("COULD_NOT_LOAD_FROM_NULL_DOC");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not load settings from table {0}.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_LOAD_SETTINGS([NotNull] object arg0) {
            return RC.GetStr("COULD_NOT_LOAD_SETTINGS", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not load the following tables.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_LOAD_THE_FOLLOWING_TABLES {
            get {
                return RC.GetStr("COULD_NOT_LOAD_THE_FOLLOWING_TABLES");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not load xml from file {0}.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_LOAD_XML_FROM_FILE([NotNull] object arg0) {
            return RC.GetStr("COULD_NOT_LOAD_XML_FROM_FILE", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not load xml from table {0}.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_LOAD_XML_FROM_TABLE([NotNull] object arg0) {
            return RC.GetStr("COULD_NOT_LOAD_XML_FROM_TABLE", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not lock {0} for {1}.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_LOCK_TYPES_CODES([NotNull] object arg0, [NotNull] object arg1) {
            return RC.GetStr("COULD_NOT_LOCK_TYPES_CODES", arg0, arg1);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not modify type code from {0} to {1}.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_MODIFY_TYPE_CODE([NotNull] object arg0, [NotNull] object arg1) {
            return RC.GetStr("COULD_NOT_MODIFY_TYPE_CODE", arg0, arg1);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not navigate dir {0}.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_NAV_DIR([NotNull] object arg0) {
            return RC.GetStr("COULD_NOT_NAV_DIR", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not navigate to path {0}.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_NAVIGATE_TO_PATH([NotNull] object arg0) {
            return RC.GetStr("COULD_NOT_NAVIGATE_TO_PATH", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not overwrite item.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_OVERWRITE_ITEM {
            get {
                return RC.GetStr("COULD_NOT_OVERWRITE_ITEM");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not read from file system.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_READ_FROM_FILE_SYSTEM {
            get {
                return RC.GetStr("COULD_NOT_READ_FROM_FILE_SYSTEM");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not read zip file.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_READ_ZIP_FILE {
            get {
                return RC.GetStr("COULD_NOT_READ_ZIP_FILE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not rename item.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_RENAME_ITEM {
            get {
                return RC.GetStr("COULD_NOT_RENAME_ITEM");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not rename project {0}.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_RENAME_PROJECT([NotNull] object arg0) {
            return RC.GetStr("COULD_NOT_RENAME_PROJECT", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not request disk.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_REQUEST_DISK {
            get {
                return RC.GetStr("COULD_NOT_REQUEST_DISK");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not restore the following database(s).
        /// </summary>
        [NotNull]
        public static string COULD_NOT_RESTORE_THE_FOLLOWING_DATABASES {
            get {
                return RC.GetStr("COULD_NOT_RESTORE_THE_FOLLOWING_DATABASE(S)");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not save users document.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_SAVE_USERS_DOC {
            get {
                return RC.GetStr("COULD_NOT_SAVE_USERS_DOC");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not save XML.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_SAVE_XML {
            get {
                return RC.GetStr("COULD_NOT_SAVE_XML");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not save zip.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_SAVE_ZIP {
            get {
                return RC.GetStr("COULD_NOT_SAVE_ZIP");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not set copied records doc name to {0} as there&apos;s no active document..
        /// </summary>
        [NotNull]
        public static string COULD_NOT_SET_COPIED_RECORDS_DOC_NAME([NotNull] object arg0) {
            return RC.GetStr("COULD_NOT_SET_COPIED_RECORDS_DOC_NAME", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not transfer from clipboard.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_TRANSFER_FROM_CLIPBOARD {
            get {
                return RC.GetStr("COULD_NOT_TRANSFER_FROM_CLIPBOARD");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not transfer to clipboard.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_TRANSFER_TO_CLIPBOARD {
            get {
                return RC.GetStr("COULD_NOT_TRANSFER_TO_CLIPBOARD");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not unzip help {0}.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_UNZIP_HELP([NotNull] object arg0) {
            return RC.GetStr("COULD_NOT_UNZIP_HELP", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not update defaults.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_UPDATE_DEFAULTS {
            get {
                return RC.GetStr("COULD_NOT_UPDATE_DEFAULTS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not update file system.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_UPDATE_FILE_SYSTEM {
            get {
                return RC.GetStr("COULD_NOT_UPDATE_FILE_SYSTEM");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not update inventory status.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_UPDATE_INVENTORY_STATUS {
            get {
                return RC.GetStr("COULD_NOT_UPDATE_INVENTORY_STATUS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not update inventory table.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_UPDATE_INVENTORY_TABLE {
            get {
                return RC.GetStr("COULD_NOT_UPDATE_INVENTORY_TABLE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not update report template dialog for {0}.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_UPDATE_REPORT_TEMPLATE_DOC([NotNull] object arg0) {
            return RC.GetStr("COULD_NOT_UPDATE_REPORT_TEMPLATE_DOC", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not update table.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_UPDATE_TABLE {
            get {
                return RC.GetStr("COULD_NOT_UPDATE_TABLE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not write shared data path ({0}) to registry.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_WRITE_SHARED_DATA_PATH([NotNull] object arg0) {
            return RC.GetStr("COULD_NOT_WRITE_SHARED_DATA_PATH", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Couldn&apos;t find specified report {0} to run. If your report is generated by a plugin make sure it&apos;s activated first or check the name of the report definition to make sure it&apos;s correct..
        /// </summary>
        [NotNull]
        public static string COULDNT_FIND_SPECIFIED_REPORT([NotNull] object arg0) {
            return RC.GetStr("COULDNT_FIND_SPECIFIED_REPORT", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Count.
        /// </summary>
        [NotNull]
        public static string COUNT_MENU {
            get {
                return RC.GetStr("COUNT_MENU");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not load XML file to save setting.
        /// </summary>
        [NotNull]
        public static string COUNT_NOT_LOAD_XML_TO_SAVE_SETTING {
            get {
                return RC.GetStr("COUNT_NOT_LOAD_XML_TO_SAVE_SETTING");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Country.
        /// </summary>
        [NotNull]
        public static string COUNTRY {
            get {
                return RC.GetStr("COUNTRY");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Australia.
        /// </summary>
        [NotNull]
        public static string COUNTRY_AUSTRALIA {
            get {
                return RC.GetStr("COUNTRY_AUSTRALIA");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Belgium.
        /// </summary>
        [NotNull]
        public static string COUNTRY_BELGIUM {
            get {
                return RC.GetStr("COUNTRY_BELGIUM");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brazil.
        /// </summary>
        [NotNull]
        public static string COUNTRY_BRAZIL {
            get {
                return RC.GetStr("COUNTRY_BRAZIL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Canada.
        /// </summary>
        [NotNull]
        public static string COUNTRY_CANADA {
            get {
                return RC.GetStr("COUNTRY_CANADA");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to France.
        /// </summary>
        [NotNull]
        public static string COUNTRY_FRANCE {
            get {
                return RC.GetStr("COUNTRY_FRANCE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Germany.
        /// </summary>
        [NotNull]
        public static string COUNTRY_GERMANY {
            get {
                return RC.GetStr("COUNTRY_GERMANY");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ireland.
        /// </summary>
        [NotNull]
        public static string COUNTRY_IRELAND {
            get {
                return RC.GetStr("COUNTRY_IRELAND");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Country.
        /// </summary>
        [NotNull]
        public static string COUNTRY_LBL {
            get {
                return RC.GetStr("COUNTRY_LBL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Netherlands.
        /// </summary>
        [NotNull]
        public static string COUNTRY_NEDERLAND {
            get {
                return RC.GetStr("COUNTRY_NEDERLAND");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Zealand.
        /// </summary>
        [NotNull]
        public static string COUNTRY_NEWZEALAND {
            get {
                return RC.GetStr("COUNTRY_NEWZEALAND");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spain.
        /// </summary>
        [NotNull]
        public static string COUNTRY_SPAIN {
            get {
                return RC.GetStr("COUNTRY_SPAIN");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UK.
        /// </summary>
        [NotNull]
        public static string COUNTRY_UK {
            get {
                return RC.GetStr("COUNTRY_UK");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        [NotNull]
        public static string COUNTRY_UNKNOWN {
            get {
                return RC.GetStr("COUNTRY_UNKNOWN");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USA.
        /// </summary>
        [NotNull]
        public static string COUNTRY_USA {
            get {
                return RC.GetStr("COUNTRY_USA");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Country.
        /// </summary>
        [NotNull]
        public static string COUNTRY1 {
            get {
                return RC.GetStr("COUNTRY1");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to County/Area.
        /// </summary>
        [NotNull]
        public static string COUNTY_EIR_LABEL {
            get {
                return RC.GetStr("COUNTY_EIR_LABEL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to County.
        /// </summary>
        [NotNull]
        public static string COUNTY_PC_LABEL {
            get {
                return RC.GetStr("COUNTY_PC_LABEL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create database failed with {0}.
        /// </summary>
        [NotNull]
        public static string CREATE_DATABASE_FAILED([NotNull] object arg0) {
            return RC.GetStr("CREATE_DATABASE_FAILED", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create instance.
        /// </summary>
        [NotNull]
        public static string CREATE_INSTANCE {
            get {
                return RC.GetStr("CREATE_INSTANCE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create instance started.
        /// </summary>
        [NotNull]
        public static string CREATE_INSTANCE_STARTED {
            get {
                return RC.GetStr("CREATE_INSTANCE_STARTED");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create instance status.
        /// </summary>
        [NotNull]
        public static string CREATE_INSTANCE_STATUS {
            get {
                return RC.GetStr("CREATE_INSTANCE_STATUS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creates a default database on your local instance.
        /// </summary>
        [NotNull]
        public static string CREATES_A_DEFAULT_DATABASE_ON_YOUR_LOCAL_INSTANCE {
            get {
                return RC.GetStr("CREATES_A_DEFAULT_DATABASE_ON_YOUR_LOCAL_INSTANCE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creating table of contents....
        /// </summary>
        [NotNull]
        public static string CREATING_TABLE_OF_CONTENTS {
            get {
                return RC.GetStr("CREATING_TABLE_OF_CONTENTS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creating tables....
        /// </summary>
        [NotNull]
        public static string CREATING_TABLES {
            get {
                return RC.GetStr("CREATING_TABLES");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy.
        /// </summary>
        [NotNull]
        public static string CUI_COPY {
            get {
                return RC.GetStr("CUI_COPY");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut.
        /// </summary>
        [NotNull]
        public static string CUI_CUT {
            get {
                return RC.GetStr("CUI_CUT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        [NotNull]
        public static string CUI_DELETE {
            get {
                return RC.GetStr("CUI_DELETE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Couldn&apos;t open {0}, make sure it&apos;s present on your system..
        /// </summary>
        [NotNull]
        public static string CUI_EXCEL_EROR([NotNull] object arg0) {
            return RC.GetStr("CUI_EXCEL_EROR", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide column.
        /// </summary>
        [NotNull]
        public static string CUI_HIDE_COL {
            get {
                return RC.GetStr("CUI_HIDE_COL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home.
        /// </summary>
        [NotNull]
        public static string CUI_HOME {
            get {
                return RC.GetStr("CUI_HOME");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid input.
        /// </summary>
        [NotNull]
        public static string CUI_INVALID_INPUT {
            get {
                return RC.GetStr("CUI_INVALID_INPUT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid key {0}.
        /// </summary>
        [NotNull]
        public static string CUI_INVALID_KEY([NotNull] object arg0) {
            return RC.GetStr("CUI_INVALID_KEY", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Items {0} of {1}.
        /// </summary>
        [NotNull]
        public static string CUI_ITEMS_INFO([NotNull] object arg0, [NotNull] object arg1) {
            return RC.GetStr("CUI_ITEMS_INFO", arg0, arg1);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        [NotNull]
        public static string CUI_PASTE {
            get {
                return RC.GetStr("CUI_PASTE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item {0} of {1}.
        /// </summary>
        [NotNull]
        public static string CUI_PROGRESS([NotNull] object arg0, [NotNull] object arg1) {
            return RC.GetStr("CUI_PROGRESS", arg0, arg1);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restore column defaults.
        /// </summary>
        [NotNull]
        public static string CUI_RESTORE_COL_DEF {
            get {
                return RC.GetStr("CUI_RESTORE_COL_DEF");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a backup folder.
        /// </summary>
        [NotNull]
        public static string CUI_SEL_BACKUP_DIR {
            get {
                return RC.GetStr("CUI_SEL_BACKUP_DIR");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a data folder.
        /// </summary>
        [NotNull]
        public static string CUI_SEL_DATA_DIR {
            get {
                return RC.GetStr("CUI_SEL_DATA_DIR");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select all.
        /// </summary>
        [NotNull]
        public static string CUI_SELECT_ALL {
            get {
                return RC.GetStr("CUI_SELECT_ALL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show all columns.
        /// </summary>
        [NotNull]
        public static string CUI_SHOW_ALL_COL {
            get {
                return RC.GetStr("CUI_SHOW_ALL_COL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show column {0}.
        /// </summary>
        [NotNull]
        public static string CUI_SHOW_COL([NotNull] object arg0) {
            return RC.GetStr("CUI_SHOW_COL", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting General/Number Grid ({0}/{1}/{2}).
        /// </summary>
        [NotNull]
        public static string CUI_STEPS([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2) {
            return RC.GetStr("CUI_STEPS", arg0, arg1, arg2);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo.
        /// </summary>
        [NotNull]
        public static string CUI_UNDO {
            get {
                return RC.GetStr("CUI_UNDO");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value out of range.
        /// </summary>
        [NotNull]
        public static string CUI_VALUE_OUT_OF_RANGE {
            get {
                return RC.GetStr("CUI_VALUE_OUT_OF_RANGE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cumbria.
        /// </summary>
        [NotNull]
        public static string CUMBRIA {
            get {
                return RC.GetStr("CUMBRIA");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Currency type does not match.
        /// </summary>
        [NotNull]
        public static string CURRENCY_PASTE_MATCH {
            get {
                return RC.GetStr("CURRENCY_PASTE_MATCH");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Currency type does not match.  Original Currency: {0}.  Copied Currency: {1}.
        /// </summary>
        [NotNull]
        public static string CURRENCY_PASTE_MATCH_PARAMS([NotNull] object arg0, [NotNull] object arg1) {
            return RC.GetStr("CURRENCY_PASTE_MATCH_PARAMS", arg0, arg1);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current.
        /// </summary>
        [NotNull]
        public static string CURRENT {
            get {
                return RC.GetStr("CURRENT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current Database:.
        /// </summary>
        [NotNull]
        public static string CURRENT_DATABASE {
            get {
                return RC.GetStr("CURRENT_DATABASE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current Install.
        /// </summary>
        [NotNull]
        public static string CURRENT_INSTALL {
            get {
                return RC.GetStr("CURRENT_INSTALL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current item {0}.
        /// </summary>
        [NotNull]
        public static string CURRENT_ITEM_0([NotNull] object arg0) {
            return RC.GetStr("CURRENT_ITEM_{0}", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current page.
        /// </summary>
        [NotNull]
        public static string CURRENT_PAGE {
            get {
                return RC.GetStr("CURRENT_PAGE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom.
        /// </summary>
        [NotNull]
        public static string CUSTOM {
            get {
                return RC.GetStr("CUSTOM");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom Actions ended unexpectedly with: {0}.
        /// </summary>
        [NotNull]
        public static string CUSTOM_ACTIONS_ENEXPECTED_ERROR([NotNull] object arg0) {
            return RC.GetStr("CUSTOM_ACTIONS_ENEXPECTED_ERROR", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom Actions terminated due to Installation error..
        /// </summary>
        [NotNull]
        public static string CUSTOM_ACTIONS_INSTALLATION_ERROR {
            get {
                return RC.GetStr("CUSTOM_ACTIONS_INSTALLATION_ERROR");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom Actions are asking for a Reboot. Reboot may be required after the installation finishes..
        /// </summary>
        [NotNull]
        public static string CUSTOM_ACTIONS_REBOOT_IS_REQUIRED {
            get {
                return RC.GetStr("CUSTOM_ACTIONS_REBOOT_IS_REQUIRED");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom Color Selection.
        /// </summary>
        [NotNull]
        public static string CUSTOM_COLOR_SELECTION {
            get {
                return RC.GetStr("CUSTOM_COLOR_SELECTION");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom Select.
        /// </summary>
        [NotNull]
        public static string CUSTOM_SELECT {
            get {
                return RC.GetStr("CUSTOM_SELECT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom1.
        /// </summary>
        [NotNull]
        public static string CUSTOM1 {
            get {
                return RC.GetStr("CUSTOM1");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom2.
        /// </summary>
        [NotNull]
        public static string CUSTOM2 {
            get {
                return RC.GetStr("CUSTOM2");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom3.
        /// </summary>
        [NotNull]
        public static string CUSTOM3 {
            get {
                return RC.GetStr("CUSTOM3");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom4.
        /// </summary>
        [NotNull]
        public static string CUSTOM4 {
            get {
                return RC.GetStr("CUSTOM4");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Customer.
        /// </summary>
        [NotNull]
        public static string CUSTOMER {
            get {
                return RC.GetStr("CUSTOMER");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Customer Admin only.
        /// </summary>
        [NotNull]
        public static string CUSTOMER_ADMIN_ONLY {
            get {
                return RC.GetStr("CUSTOMER_ADMIN_ONLY");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut.
        /// </summary>
        [NotNull]
        public static string CUT {
            get {
                return RC.GetStr("CUT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut\n &amp;Ctrl-X.
        /// </summary>
        [NotNull]
        public static string CUT_MENU {
            get {
                return RC.GetStr("CUT_MENU");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Damaged image detected on {0}, removing the image from the dataset. Expected image format: jpg/jpeg..
        /// </summary>
        [NotNull]
        public static string DAMAGED_IMAGE_DETECTED([NotNull] object arg0) {
            return RC.GetStr("DAMAGED_IMAGE_DETECTED", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Configuration.
        /// </summary>
        [NotNull]
        public static string DATA_CONFIGURATION {
            get {
                return RC.GetStr("DATA_CONFIGURATION");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data found in path: {0}, is not from the current multi version install, for multi version install..
        /// </summary>
        [NotNull]
        public static string DATA_FOUND_IN_PATH_IS_NOT_FROM_CURRENT_MULTI_VERSION_INSTALL_FOR_MULTI_VERSION_INSTALL([NotNull] object arg0) {
            return RC.GetStr("DATA_FOUND_IN_PATH_IS_NOT_FROM_CURRENT_MULTI_VERSION_INSTALL_FOR_MULTI_VERSION_INSTALL", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data found in path: {0}, is not from the current multi version install, install multi version first..
        /// </summary>
        [NotNull]
        public static string DATA_FOUND_IN_PATH_IS_NOT_FROM_CURRENT_MULTI_VERSION_INSTALL_INSTALL_MULTI_VERSION_FIRST([NotNull] object arg0) {
            return RC.GetStr("DATA_FOUND_IN_PATH_IS_NOT_FROM_CURRENT_MULTI_VERSION_INSTALL_INSTALL_MULTI_VERSION_FIRST", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data found in path: {0}, is not from the current network install, for network install..
        /// </summary>
        [NotNull]
        public static string DATA_FOUND_IN_PATH_IS_NOT_FROM_CURRENT_NETWORK_INSTALL_FOR_NETWORK_INSTALL([NotNull] object arg0) {
            return RC.GetStr("DATA_FOUND_IN_PATH_IS_NOT_FROM_CURRENT_NETWORK_INSTALL_FOR_NETWORK_INSTALL", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data found in path: {0}, is not from the current network install, install network first..
        /// </summary>
        [NotNull]
        public static string DATA_FOUND_IN_PATH_IS_NOT_FROM_CURRENT_NETWORK_INSTALL_INSTALL_NETWORK_FIRST([NotNull] object arg0) {
            return RC.GetStr("DATA_FOUND_IN_PATH_IS_NOT_FROM_CURRENT_NETWORK_INSTALL_INSTALL_NETWORK_FIRST", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data path ({0}) cannot be a subdirectory of another {1} install..
        /// </summary>
        [NotNull]
        public static string DATA_PATH_CANNOT_BE_SUBDIR_OF_ANOTHER_INSTALL([NotNull] object arg0) {
            return RC.GetStr("DATA_PATH_CANNOT_BE_SUBDIR_OF_ANOTHER_INSTALL", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data path not found. Redirect to location needed..
        /// </summary>
        [NotNull]
        public static string DATA_PATH_NOT_FOUND_REDIRECT_NEEDED {
            get {
                return RC.GetStr("DATA_PATH_NOT_FOUND_REDIRECT_NEEDED");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data resides in a shared data folder..
        /// </summary>
        [NotNull]
        public static string DATA_RESIDES_IN_A_SHARED {
            get {
                return RC.GetStr("DATA_RESIDES_IN_A_SHARED");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data resides on this machine : {0}.
        /// </summary>
        [NotNull]
        public static string DATA_RESIDES_ON_THIS_MACHINE {
            get {
                return RC.GetStr("DATA_RESIDES_ON_THIS_MACHINE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data resides on this machine : {0}..
        /// </summary>
        [NotNull]
        public static string DATA_RESIDES_ON_THIS_MACHINE1 {
            get {
                return RC.GetStr("DATA_RESIDES_ON_THIS_MACHINE1");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data set.
        /// </summary>
        [NotNull]
        public static string DATA_SET {
            get {
                return RC.GetStr("DATA_SET");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data upgraded by version: {0}, please ensure copied data is in 2.3 or later format, and copy again..
        /// </summary>
        [NotNull]
        public static string DATA_UPGRADED_BY_VERSION([NotNull] object arg0) {
            return RC.GetStr("DATA_UPGRADED_BY_VERSION", arg0);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database.
        /// </summary>
        [NotNull]
        public static string DATABASE {
            get {
                return RC.GetStr("DATABASE");
            }
        }
    }
}
