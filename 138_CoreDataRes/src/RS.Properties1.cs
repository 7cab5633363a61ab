#pragma warning disable 1591

namespace Core.Data.Res {
    
    public static partial class RS {
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN CHANGE OWN SECURITY PREFERENCES.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_CHG_USR_SEC {
            get {
                // Each property fetches the text fresh through RC.GetStr by key, so the result
                // follows whatever localization RC serves at the moment of the call. The key must
                // exactly match the property's resource entry.
                return RC.GetStr("PRIV_CHG_USR_SEC");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN PUBLISH FOR OTHER USERS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_D_PUBLISH {
            get {
                return RC.GetStr("PRIV_D_PUBLISH");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN RECEIVE FOR OTHER USERS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_D_RECEIVE {
            get {
                return RC.GetStr("PRIV_D_RECEIVE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN SEND FOR OTHER USERS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_D_SEND {
            get {
                return RC.GetStr("PRIV_D_SEND");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN EXCHANGE FOR OTHER USERS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_D_XFER {
            get {
                return RC.GetStr("PRIV_D_XFER");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN DELETE CONTACTS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_DEL_CONTACTS {
            get {
                return RC.GetStr("PRIV_DEL_CONTACTS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN DELETE REMINDERS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_DEL_REM {
            get {
                return RC.GetStr("PRIV_DEL_REM");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN DELETE ACTIVITY REPORT ENTRIES.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_DELETE_ACTIVITY_REPORT_ENTRIES {
            get {
                return RC.GetStr("PRIV_DELETE_ACTIVITY_REPORT_ENTRIES");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN DELETE OUTBOX ITEMS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_DELETE_OUTBOX_OBJECTS {
            get {
                return RC.GetStr("PRIV_DELETE_OUTBOX_OBJECTS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN EDIT DEPRECIATION.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_DEPRECIATION {
            get {
                return RC.GetStr("PRIV_DEPRECIATION");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN MODIFY THE USER DEFINED FIELD TABLE.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_EDIT_USR_CODE {
            get {
                return RC.GetStr("PRIV_EDIT_USR_CODE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN GENERATE IMPORT/EXPORT FILES.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_EXPORT {
            get {
                return RC.GetStr("PRIV_EXPORT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN MODIFY SYSTEM FEATURE UNITS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_FEATURE {
            get {
                return RC.GetStr("PRIV_FEATURE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN SEND FEEBACK TO USERGROUP.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_FEEDBACK {
            get {
                return RC.GetStr("PRIV_FEEDBACK");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN INVOKE OLE EDITOR.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_IHEDITOR {
            get {
                return RC.GetStr("PRIV_IHEDITOR");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN VIEW MANAGEMENT REPORTS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_MGT_RPT {
            get {
                return RC.GetStr("PRIV_MGT_RPT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN ADD MODULES FOR OTHER USER.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_MOD_ADD_ALL {
            get {
                return RC.GetStr("PRIV_MOD_ADD_ALL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN ADD MODULES FOR THIS USER.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_MOD_ADD_USR {
            get {
                return RC.GetStr("PRIV_MOD_ADD_USR");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN MODIFY CHANGE ORDERS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_MOD_CH {
            get {
                return RC.GetStr("PRIV_MOD_CH");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN MODIFY CUSTOM STATUS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_MOD_CUSTOM_STATUS {
            get {
                return RC.GetStr("PRIV_MOD_CUSTOM_STATUS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN PERFORM ESTIMATE UPDATE.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_MOD_EST_UP {
            get {
                return RC.GetStr("PRIV_MOD_EST_UP");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN MODIFY MINIMUM ORDER SIZE.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_MOD_MOS {
            get {
                return RC.GetStr("PRIV_MOD_MOS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN MODIFY PICTURE CHANGE ORDERS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_MOD_PCA {
            get {
                return RC.GetStr("PRIV_MOD_PCA");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN MODIFY PRICELIST FILTERS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_MOD_PRICELIST_FILTERS {
            get {
                return RC.GetStr("PRIV_MOD_PRICELIST_FILTERS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN SET PASSWORD FOR ALL USERS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_MOD_PWD_ALL {
            get {
                return RC.GetStr("PRIV_MOD_PWD_ALL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN MODIFY OTHER USERS SECURITY PREFERENCES.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_MOD_SEC {
            get {
                return RC.GetStr("PRIV_MOD_SEC");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN MODIFY SUBLEVEL MARKUP MACROS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_MOD_SUBLIMIT_MACROS {
            get {
                return RC.GetStr("PRIV_MOD_SUBLIMIT_MACROS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN MODIFY THE SYSTEM DIRECTORY.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_MOD_SYS_SETUP {
            get {
                return RC.GetStr("PRIV_MOD_SYS_SETUP");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN MODIFY OTHER USERS PROFILE INFORMATION.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_MOD_USR_ALL {
            get {
                return RC.GetStr("PRIV_MOD_USR_ALL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN MODIFY OWN PROFILE INFORMATION.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_MOD_USR_USR {
            get {
                return RC.GetStr("PRIV_MOD_USR_USR");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN MODIFY THE ACTIVITY REPORT ENTRIES.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_MODIFY_ACTIVITY_REPORT_ENTRIES {
            get {
                return RC.GetStr("PRIV_MODIFY_ACTIVITY_REPORT_ENTRIES");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN MODIFY GLOBAL DEPRECIATION.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_MODIFY_GLOBAL_DEPRECIATION {
            get {
                return RC.GetStr("PRIV_MODIFY_GLOBAL_DEPRECIATION");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN MODIFY TEMPLATES USING 3RD PARTY APPLICATIONS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_OFFICE_TEMPLATE_EDITOR {
            get {
                return RC.GetStr("PRIV_OFFICE_TEMPLATE_EDITOR");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN RECEIVE PRICELIST UPDATE.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PL {
            get {
                return RC.GetStr("PRIV_PL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN CHANGE EXCHANGE SETTINGS IN PROJECT.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PL_CHG_EST {
            get {
                return RC.GetStr("PRIV_PL_CHG_EST");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN MERGE PRICELIST COMPANIES.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PL_COMP_MRG {
            get {
                return RC.GetStr("PRIV_PL_COMP_MRG");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN CREATE NEW PRICELISTS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PL_CREATE {
            get {
                return RC.GetStr("PRIV_PL_CREATE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN DELETE PRICELISTS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PL_DEL {
            get {
                return RC.GetStr("PRIV_PL_DEL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN DUPLICATE PRICELISTS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PL_DUP {
            get {
                return RC.GetStr("PRIV_PL_DUP");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN EDIT PRICELISTS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PL_EDIT {
            get {
                return RC.GetStr("PRIV_PL_EDIT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN CHANGE PRICELIST EXCHANGE SETTINGS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PL_FACTOR {
            get {
                return RC.GetStr("PRIV_PL_FACTOR");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN RENAME PRICELISTS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PL_REN {
            get {
                return RC.GetStr("PRIV_PL_REN");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN VIEW PRICELIST REPORT.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PL_REPORT {
            get {
                return RC.GetStr("PRIV_PL_REPORT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN UPLOAD PRICELISTS TO EXPORT.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PL_UPLD {
            get {
                return RC.GetStr("PRIV_PL_UPLD");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN VIEW PRICELISTS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PL_VIEW {
            get {
                return RC.GetStr("PRIV_PL_VIEW");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER HAVE ACCESS TO OTHER USERS WORK ORDERS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PROJ_ALL {
            get {
                return RC.GetStr("PRIV_PROJ_ALL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN CREATE NEW WORK ORDERS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PROJ_CREATE {
            get {
                return RC.GetStr("PRIV_PROJ_CREATE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN DELETE WORK ORDERS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PROJ_DEL {
            get {
                return RC.GetStr("PRIV_PROJ_DEL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN DUPLICATE ONE OTHER USERS PROJECT.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PROJ_DUP {
            get {
                return RC.GetStr("PRIV_PROJ_DUP");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN EDIT WORK ORDERS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PROJ_EDIT {
            get {
                return RC.GetStr("PRIV_PROJ_EDIT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN PRINT WORK ORDERS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PROJ_PRINT {
            get {
                return RC.GetStr("PRIV_PROJ_PRINT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN REASSIGN WORK ORDERS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PROJ_REASGN {
            get {
                return RC.GetStr("PRIV_PROJ_REASGN");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN RENAME WORK ORDERS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PROJ_REN {
            get {
                return RC.GetStr("PRIV_PROJ_REN");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN REPRICE WORK ORDERS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PROJ_REPRICE {
            get {
                return RC.GetStr("PRIV_PROJ_REPRICE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN UNLOCK WORK ORDERS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PROJ_UNLOCK {
            get {
                return RC.GetStr("PRIV_PROJ_UNLOCK");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER HAS ACCESS TO THEIR PERSONAL WORK ORDERS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_PROJ_USR {
            get {
                return RC.GetStr("PRIV_PROJ_USR");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN REQUEST PRICELIST UPDATE.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_REQ_PL {
            get {
                return RC.GetStr("PRIV_REQ_PL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN RETRIEVE FROM SERVER IN SETUP.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_RET_SERVER {
            get {
                return RC.GetStr("PRIV_RET_SERVER");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN EDIT AND SAVE REPORTS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_RPT_EDIT {
            get {
                return RC.GetStr("PRIV_RPT_EDIT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN EXPORT REPORTS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_RPT_XPT {
            get {
                return RC.GetStr("PRIV_RPT_XPT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SECURITY.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_SEC {
            get {
                // PRIV_SEC, PRIV_SYSTEM and PRIV_UPDATE hold short group headings rather than
                // "USER CAN..." sentences.
                return RC.GetStr("PRIV_SEC");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN MODIFY THE SYSTEM DIRECTORY.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_SYS_SETUP {
            get {
                // This has the same text as PRIV_MOD_SYS_SETUP but uses its own key, so the two
                // can be translated or changed separately.
                return RC.GetStr("PRIV_SYS_SETUP");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SYSTEM.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_SYSTEM {
            get {
                return RC.GetStr("PRIV_SYSTEM");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN MODIFY TAX RATES.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_TAX {
            get {
                return RC.GetStr("PRIV_TAX");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UPDATE.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_UPDATE {
            get {
                return RC.GetStr("PRIV_UPDATE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN MODIFY USER IN LICENSE (FULL CONTROL).
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_USR_ALL {
            get {
                return RC.GetStr("PRIV_USR_ALL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN MODIFY THEIR LICENSE INFORMATION (FULL CONTROL).
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_USR_USR {
            get {
                return RC.GetStr("PRIV_USR_USR");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN MODIFY MONETARY VALUES (UNIT COST, RETAIL VALUES, TOTALS, ETC.).
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_VALUE {
            get {
                return RC.GetStr("PRIV_VALUE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN DISREGARD FOLDER HIERARCHY AND VIEW ALL SMARTLIST RECORDS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_VIEW_ALL_SMARTOBJECTS {
            get {
                return RC.GetStr("PRIV_VIEW_ALL_SMARTOBJECTS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER CAN EXCHANGE ON XACTNET.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_XNET {
            get {
                return RC.GetStr("PRIV_XNET");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER MAY CHANGE USER PASSWORDS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIV_XNET_REG {
            get {
                // The key name and the text describe different things; go by the text when showing
                // it.
                return RC.GetStr("PRIV_XNET_REG");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Privacy Policy.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRIVACY_POLICY {
            get {
                return RC.GetStr("PRIVACY_POLICY");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GO TO {0} TO RENEW NOW.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRM_URL_RENEW([Core.Sys.NotNull] object arg0) {
            // The single argument is placed where the text says to go, so it should be the full
            // renewal address as the user is meant to see it.
            return RC.GetStr("PRM_URL_RENEW", new object[] { arg0 });
        }
        
        /// <summary>
        ///   Looks up a localized string similar to THIS PROCESS WILL TAKE A FEW MINUTES...
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROCESS_TAKES_FEW_MINUTES {
            get {
                return RC.GetStr("PROCESS_TAKES_FEW_MINUTES");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PROCESSING.....
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROCESSING {
            get {
                return RC.GetStr("PROCESSING");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PROCESSING PATHS.....
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROCESSING_PATHS {
            get {
                return RC.GetStr("PROCESSING_PATHS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PRODUCT KEY CODE.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PRODUCT_KEY_CODE {
            get {
                return RC.GetStr("PRODUCT_KEY_CODE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to THE PROFILE &quot;{0}&quot; IS NOT INSTALLED IN VERSION {1} AND MUST BE INSTALLED MANUALLY BEFORE WORK CAN CONTINUE.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROFILE_0_NOT_INSTALLED_IN_VERSION_1([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
            // The key passed here contains the literal characters "{0}" and "{1}" as part of its
            // name, so it has to match the stored entry name character for character; arg0 and
            // arg1 go in as separate format arguments and fill the placeholders of the looked-up
            // text.
            return RC.GetStr("PROFILE_{0}_NOT_INSTALLED_IN_VERSION_{1}", new object[] { arg0, arg1 });
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Carrier Mail Profile.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROFILE_CARRIER {
            get {
                return RC.GetStr("PROFILE_CARRIER");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PROFILE:.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROFILE_COLON {
            get {
                return RC.GetStr("PROFILE_COLON");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contractor Mail Profile.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROFILE_CONTRACTOR {
            get {
                return RC.GetStr("PROFILE_CONTRACTOR");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to THE MAIL PROFILE: {0} APPEARS TO HAVE EXPIRED OR CONTAINS INFORMATION THAT IS NO LONGER VALID.  PLEASE ENTER A NEW PROFILE.\n\nDETAILS: \n {1}.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROFILE_IS_NOT_VALID {
            // This returns the raw template, which holds {0} and {1} placeholders and escaped line
            // breaks, so callers must format it themselves before showing it.
            get {
                return RC.GetStr("PROFILE_IS_NOT_VALID");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to THIS PROFILE IS NOT INSTALLED IN THE SPECIFIED TARGET VERSION AND CAN NOT BE AUTOMATICALLY MIGRATED.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROFILE_NOT_INSTALLED_IN_SPECIFIED_VERSION {
            get {
                return RC.GetStr("PROFILE_NOT_INSTALLED_IN_SPECIFIED_VERSION");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SAVE PROFILES TO A DIFFERENT VERSION.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROFILE_VERSION_MANAGER {
            get {
                return RC.GetStr("PROFILE_VERSION_MANAGER");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to THESE PROFILES WILL BECOME AVAILABLE IN THE VERSION YOU HAVE OPENED THIS SESSION IN.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROFILE_VERSION_SELECTION_MESSAGE {
            get {
                return RC.GetStr("PROFILE_VERSION_SELECTION_MESSAGE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to THIS PROFILE WILL BE AUTOMATICALLY MIGRATED TO VERSION {0} UPON CLICKING &quot;OPEN&quot;.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROFILE_WILL_BE_MIGRATED_TO {
            // This is returned unformatted with its {0} placeholder left in, so the caller
            // supplies the version number when formatting.
            get {
                return RC.GetStr("PROFILE_WILL_BE_MIGRATED_TO");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to THIS PROFILE WILL BECOME AVAILABLE IN VERSION {0} UPON CLICKING &quot;OPEN&quot;.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROFILE_WILL_BECOME_AVAILABLE {
            // Like the migration message, this template comes back with {0} still in it, and the
            // caller fills it in.
            get {
                return RC.GetStr("PROFILE_WILL_BECOME_AVAILABLE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PROFILE &quot;{0}&quot; WILL EXPIRE IN AROUND {1} DAYS. IF YOU NEED TO VIEW YOUR MESSAGES SENT AND RECEIVED USING THIS PROFILE SINCE ITS INSTALLTION DATE, YOU WILL NEED TO SAVE THE ARCHIVE FILE (&quot;{0}.pst&quot;) TO A LOCAL DRIVE. FOR MORE INFORMATION PLEASE CONTACT CUSTOMER SERVICE.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROFILE_WILL_EXPIRE([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
            // arg0 fills both the profile name and the archive file name "{0}.pst", so one value
            // yields both. For example, a profile named "Main" with 30 days produces "...PROFILE
            // "Main" WILL EXPIRE IN AROUND 30 DAYS..." and "Main.pst".
            return RC.GetStr("PROFILE_WILL_EXPIRE", new object[] { arg0, arg1 });
        }
        
        /// <summary>
        ///   Looks up a localized string similar to YOU DO NOT HAVE ANY PROFILES THAT ARE AVAILABLE WITH THIS VERSION. PLEASE CLOSE ALL OTHER VERSIONS AND CREATE A NEW PROFILE.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROFILES_NOT_AVAILABLE {
            get {
                return RC.GetStr("PROFILES_NOT_AVAILABLE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to YOU CAN NO LONGER COMMUNICATE VIA THIS VERSION.  CLICK OK TO CONTINUE TO LAUNCH THIS VERSION.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROFILES_NOT_AVAILABLE_CONTINUE {
            get {
                return RC.GetStr("PROFILES_NOT_AVAILABLE_CONTINUE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to YOU NO LONGER HAVE ANY PROFILES AVAILABLE WITH VERSION {0}.   PLEASE CLOSE ALL OTHER VERSIONS AND CREATE A NEW PROFILE.  ALTERNATIVELY, USE THE PROFILE VERSION MANAGER FROM THE START MENU TO SAVE A PROFILE TO THIS VERSION.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROFILES_NOT_AVAILABLE_VERSION([Core.Sys.NotNull] object arg0) {
            // arg0 is the version the user has no remaining profiles for.
            return RC.GetStr("PROFILES_NOT_AVAILABLE_VERSION", new object[] { arg0 });
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PROCESSING.....
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROG_BAR_PROCESSING {
            get {
                // This matches PROCESSING in text but uses its own key, so a progress bar's label
                // can differ from the general message.
                return RC.GetStr("PROG_BAR_PROCESSING");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to THE VALUE OF THE &quot;{0}&quot; FLAG IN THE CONFIG.INI FILE DOES NOT MATCH THE INTERNAL VALUE OF &quot;{1}&quot;. DO YOU WANT THE STRINGS IN YOUR PRODUCT CONFIGURATION TO BE UPDATED?
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROG_CONFIG_NOT_MATCH_DATA([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
            // arg0 is the config flag name and arg1 is the internal value, in the order they
            // appear in the text. Swapping them would reverse the comparison the user is asked to
            // confirm.
            return RC.GetStr("PROG_CONFIG_NOT_MATCH_DATA", new object[] { arg0, arg1 });
        }
        
        /// <summary>
        ///   Looks up a localized string similar to THE INSTALLED DATA PATHS DO NOT MATCH THE REGISTRY. DO YOU WANT TO UPDATE THE REGISTRY TO POINT TO THESE NEW LOCATIONS? RE-RUN SETUP IF THIS IS NOT DESIRED.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROG_INSTALL_NOT_MATCH_DATA {
            get {
                return RC.GetStr("PROG_INSTALL_NOT_MATCH_DATA");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PROGRESS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROGRESS {
            get {
                return RC.GetStr("PROGRESS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PROPERTIES.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROPERTIES {
            get {
                return RC.GetStr("PROPERTIES");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PROPERTY NAME.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROPERTY_NAME {
            get {
                return RC.GetStr("PROPERTY_NAME");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PROVINCE OF QUEBEC.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROVINCE_OF_QUEBEC {
            get {
                return RC.GetStr("PROVINCE_OF_QUEBEC");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PROXY SERVER AUTHENTICATION.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PROXY_SERVER_AUTHENTICATION {
            get {
                return RC.GetStr("PROXY_SERVER_AUTHENTICATION");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PUERTO RICO.
        /// </summary>
        [Core.Sys.NotNull]
        public static string PUERTO_RICO {
            get {
                return RC.GetStr("PUERTO_RICO");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to INITIATING AUTOMATIC LOGIN....
        /// </summary>
        [Core.Sys.NotNull]
        public static string QB_AUTO_LOGIN {
            get {
                return RC.GetStr("QB_AUTO_LOGIN");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} IS REQUEST AN ACCESS TO YOUR COMPANY FILE &apos;{1}&apos;.
        /// </summary>
        [Core.Sys.NotNull]
        public static string QB_BEGIN_SESSION([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
            // The order of arguments follows the text: arg0 is the requesting party and arg1 is
            // the company file name.
            return RC.GetStr("QB_BEGIN_SESSION", new object[] { arg0, arg1 });
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CLOSE OPEN COMPANY FILES IN QB.
        /// </summary>
        [Core.Sys.NotNull]
        public static string QB_CLOSE_COM_WITH_QB {
            get {
                return RC.GetStr("QB_CLOSE_COM_WITH_QB");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CLOSE THE OPENED QUICKBOOKS COMPANY FILE..
        /// </summary>
        [Core.Sys.NotNull]
        public static string QB_CLOSE_COMP {
            get {
                return RC.GetStr("QB_CLOSE_COMP");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to THE COMPANY FILE PATH IN LORDEVEX/QUICKBOOKS IN-PRODUCT INTEGRATION MODULE DIALOG MATCHES THE PATH YOU HAVE SELECTED IN LORDEVEX INTERFACE..
        /// </summary>
        [Core.Sys.NotNull]
        public static string QB_COMP_MATCH {
            get {
                return RC.GetStr("QB_COMP_MATCH");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WHILE CLOSING CONNECTION DETECTED ERROR. CAN BE A DUE TO MULTIPLE WINDOWS OPEN AND QUICKBOOKS..
        /// </summary>
        [Core.Sys.NotNull]
        public static string QB_ERR_CLOSE_CONN {
            get {
                return RC.GetStr("QB_ERR_CLOSE_CONN");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to COULD NOT CREATE SESSION MANAGER OBJECT.MAKE SURE QUICKBOOKS IS INSTALLED AND TRY AGAIN..
        /// </summary>
        [Core.Sys.NotNull]
        public static string QB_ERR_CONSTRUCTOR {
            get {
                return RC.GetStr("QB_ERR_CONSTRUCTOR");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SESSION MANAGER DETECTED ERROR &quot;{0}&quot; FOR COMPANY FILE &quot;{1}&quot;. CAN BE DUE TO AN ATTEMPT TO OPEN A COMPANY FILE WITH A QUICKBOOKS VERSION LOWER THAT THAT OF THE COMPANY FILE..
        /// </summary>
        [Core.Sys.NotNull]
        public static string QB_ERR_OPEN_CONN([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
            // arg0 is the error reported by the session manager and arg1 is the company file,
            // matching the order of the placeholders.
            return RC.GetStr("QB_ERR_OPEN_CONN", new object[] { arg0, arg1 });
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SESSION MANAGER PROCESS REQUEST DILAOGUE OUT DETECTED ERROR &quot;{0}&quot; PROCESS REQUEST DIALOGUE IN &quot;{1}&quot;.
        /// </summary>
        [Core.Sys.NotNull]
        public static string QB_ERR_PROCESS_REQUEST([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
            // The two arguments fill the outgoing and incoming request dialogue values, in that
            // order.
            return RC.GetStr("QB_ERR_PROCESS_REQUEST", new object[] { arg0, arg1 });
        }
        
        /// <summary>
        ///   Looks up a localized string similar to COULD NOT BUILD REQUEST FOR PROCESSING IN VERSION {0}.
        /// </summary>
        [Core.Sys.NotNull]
        public static string QB_ERR_XML_VERSION([Core.Sys.NotNull] object arg0) {
            // arg0 is the version the request could not be built for.
            return RC.GetStr("QB_ERR_XML_VERSION", new object[] { arg0 });
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CHOOSE &quot;YES, ALWAYS; ALLOW ACCESS EVEN IF QB IS NOT RUNNING&quot; TO GRANT ACCESS..
        /// </summary>
        [Core.Sys.NotNull]
        public static string QB_GIVE_APP_ACCESS {
            get {
                return RC.GetStr("QB_GIVE_APP_ACCESS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CLICK ON &quot;YES&quot; ALWAYS ALLOW ACCESS EVEN IF QUICKBOOKS IS NOT RUNNING..
        /// </summary>
        [Core.Sys.NotNull]
        public static string QB_LOG_AS_ADMIN {
            get {
                return RC.GetStr("QB_LOG_AS_ADMIN");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PLEASE LOGIN AS ADMINISTRATOR NOW..
        /// </summary>
        [Core.Sys.NotNull]
        public static string QB_LOG_AS_ADMIN_NOW {
            get {
                return RC.GetStr("QB_LOG_AS_ADMIN_NOW");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A COMPANY FILE IS NOT SPECIFIED..
        /// </summary>
        [Core.Sys.NotNull]
        public static string QB_NO_COMP_FILE {
            get {
                return RC.GetStr("QB_NO_COMP_FILE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A COMPANY FILE IS NOT SELECTED IN QUICKBOOKS. PLEASE SELECT A COMPANY FILE INTHE &quot;CHANGE QUICKBOOKS COMPANY FILE&quot; MENU OR &quot;SELECT QUICKBOOKS COMPANY FILE&quot; AND TRY AGAIN..
        /// </summary>
        [Core.Sys.NotNull]
        public static string QB_NO_COMP_FILE_SELECTED {
            get {
                return RC.GetStr("QB_NO_COMP_FILE_SELECTED");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OLD SDK VERSION IS DETECTED. TO COMMUNICATE WITH COMPANY FILE, WE REQUIRE TO INTEGRATE WITH LATEST QUICKBOOKS SDK..
        /// </summary>
        [Core.Sys.NotNull]
        public static string QB_OLD_VERSION {
            get {
                return RC.GetStr("QB_OLD_VERSION");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PLEASE TRY AGAIN..
        /// </summary>
        [Core.Sys.NotNull]
        public static string QB_TRY_AGAIN {
            get {
                return RC.GetStr("QB_TRY_AGAIN");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SESSION MANAGER DETECTED ERROR &quot;{0}&quot; FROM ADDRESS &quot;{1}&quot;..
        /// </summary>
        [Core.Sys.NotNull]
        public static string QB_UNKNOWN_ERR([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
            // arg0 is the error and arg1 is where it came from, matching the order of the
            // placeholders.
            return RC.GetStr("QB_UNKNOWN_ERR", new object[] { arg0, arg1 });
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FAILED TO CLOSE QUICKBOOKS COMPANY CONNECTION..
        /// </summary>
        [Core.Sys.NotNull]
        public static string QB_UNKNOWN_ERR_CLOSE {
            get {
                return RC.GetStr("QB_UNKNOWN_ERR_CLOSE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USER DENIED ACCESS..
        /// </summary>
        [Core.Sys.NotNull]
        public static string QB_USR_DENIED_ACCESS {
            get {
                return RC.GetStr("QB_USR_DENIED_ACCESS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to COMPANY FILE IN QUICKBOOKS AND QUICKBOOKS INTEGRATION PLUGIN IN LORDEVEX INTERFACE DO NTO MATCH. PLEASE SELECT THE WORK ORDERING COMPANY WRITTEN BELOW IN QUICKBOOKS AND TRY AGAIN..
        /// </summary>
        [Core.Sys.NotNull]
        public static string QB_WRONG_COMP_FILE {
            get {
                return RC.GetStr("QB_WRONG_COMP_FILE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to QUESTION.
        /// </summary>
        [Core.Sys.NotNull]
        public static string QUESTION {
            get {
                return RC.GetStr("QUESTION");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RATING.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RATING {
            get {
                return RC.GetStr("RATING");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RECEIVE NET UPDATES EVERY X DAY(S).
        /// </summary>
        [Core.Sys.NotNull]
        public static string REC_NET_UPDATES {
            get {
                // The "X" in the text is literal rather than a format placeholder, so nothing is
                // substituted here.
                return RC.GetStr("REC_NET_UPDATES");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TO RECOVER YOUR CUSTOMIZED SERVER ADDRESS, PASTE THIS EVERYWHERE YOU NORMALLY ENTER YOUR ADDRESS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RECOVER_XACTNET_ADDRESS_TEXT {
            get {
                return RC.GetStr("RECOVER_XACTNET_ADDRESS_TEXT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REDO.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REDO {
            get {
                return RC.GetStr("REDO");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DIRECT REFERRAL - THE CUSTOMER CAME BY REFERRAL.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REFERRAL_DIRECT {
            get {
                return RC.GetStr("REFERRAL_DIRECT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REFRESH MENU.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REFRESH_MENU {
            get {
                return RC.GetStr("REFRESH_MENU");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A WELCOME EMAIL HAS BEEN SENT. THIS WILL INCLUDE A LINK YOU CAN USE TO COMPLETE YOUR NEW USER REGISTRATION..
        /// </summary>
        [Core.Sys.NotNull]
        public static string REGISTRATION_EMAIL_SENT {
            get {
                return RC.GetStr("REGISTRATION_EMAIL_SENT");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REGISTRATION WAS SUCCESSFUL. YOU WILL RECEIVE AN EMAIL WITH FURTHER INSTRUCTIONS..
        /// </summary>
        [Core.Sys.NotNull]
        public static string REGISTRATION_WAS_SUCCESSFUL {
            get {
                return RC.GetStr("REGISTRATION_WAS_SUCCESSFUL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RELATED ITEMS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RELATED_ITEMS {
            get {
                return RC.GetStr("RELATED_ITEMS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reload from &lt;i&gt;config.ini&lt;/i&gt;.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RELOAD_FROM_INI {
            get {
                // The stored text carries inline markup, so it is meant for a control that renders
                // it; a plain label would show the tags as written.
                return RC.GetStr("RELOAD_FROM_INI");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to YOU HAVE {0} GRACE LOGINS REMAINING.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REMAINING_GRACE_LOGINS([Core.Sys.NotNull] object arg0) {
            // arg0 is the count of grace logins left and is inserted as given, so a zero count
            // reads "YOU HAVE 0 GRACE LOGINS REMAINING".
            return RC.GetStr("REMAINING_GRACE_LOGINS", new object[] { arg0 });
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REMEMBER ME.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REMEMBER_ME {
            get {
                return RC.GetStr("REMEMBER_ME");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SERVER CONNECTION COULD NOT BE ESTABLISHED BECAUSE THE CLIENT IS TOO OLD. PLEASE USE THE STOP XACTNET FEATURES AND CHECK FOR UPDATES ON THE LORDEVEX START PAGE.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REMOTE_SERVER_INCOMPATIBLE_VERSION {
            get {
                return RC.GetStr("REMOTE_SERVER_INCOMPATIBLE_VERSION");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CUSTOM LAYOUT UPDATE BLOCKED BECAUSE PROJECT WAS NOT FULLY PRICED. CHECK THAT PROJECT WAS REPRICED AND EXCHANGED WITH NO ERRORS OR WARNINGS AND TRY THIS OPERATION AGAIN.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REMOTE_SERVER_LAYOUT_UPDATE_NOT_ALLOWED {
            get {
                return RC.GetStr("REMOTE_SERVER_LAYOUT_UPDATE_NOT_ALLOWED");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REMOVE.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REMOVE {
            get {
                return RC.GetStr("REMOVE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REMOVE ALL.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REMOVE_ALL {
            get {
                return RC.GetStr("REMOVE_ALL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REMOVE BUTTON.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REMOVE_BUTTON {
            get {
                return RC.GetStr("REMOVE_BUTTON");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REMOVE WORKSTATION LICENSES.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REMOVE_LICENSES_DIALOG_TITLE {
            get {
                return RC.GetStr("REMOVE_LICENSES_DIALOG_TITLE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REMOVE.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REMOVE1 {
            get {
                // This has the same text as REMOVE under a separate key, so the two labels can be
                // localized apart; removing either key breaks the callers bound to it.
                return RC.GetStr("REMOVE1");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to THIS ITEM CANNOT BE RENAMED DUE TO CONFLICTS WITH THE EXISTING OBJECT.  PLEASE GO TO LORDEVEX RELEASE NOTES FOR MORE DETAIL.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RENAME_NOT_ALLOWED {
            get {
                return RC.GetStr("RENAME_NOT_ALLOWED");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RENFREWSHIRE.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RENFREWSHIRE {
            get {
                return RC.GetStr("RENFREWSHIRE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TABLE OF CONTENTS.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REP_PRINT_TOC {
            get {
                return RC.GetStr("REP_PRINT_TOC");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} REPORT WITH 3 REPORT STYLES.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REP_PRINT_UI_DEFAULT_DESC([Core.Sys.NotNull] object arg0) {
            // arg0 names the report; the number of styles is fixed in the text and is not an
            // argument.
            return RC.GetStr("REP_PRINT_UI_DEFAULT_DESC", new object[] { arg0 });
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PRINT PREVIEW: {0}.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REP_PRINT_UI_PREVIEW([Core.Sys.NotNull] object arg0) {
            return RC.GetStr("REP_PRINT_UI_PREVIEW", new object[] { arg0 });
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REPLACE ALL.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REPLACE_ALL {
            get {
                return RC.GetStr("REPLACE_ALL");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REPLACE ALL.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REPLACE_ALL1 {
            get {
                // This duplicates REPLACE_ALL under its own key, so it can be translated
                // independently.
                return RC.GetStr("REPLACE_ALL1");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REPLACE IN FIND/REPLACE.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REPLACE_IN_FIND_REPLACE {
            get {
                return RC.GetStr("REPLACE_IN_FIND_REPLACE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REPLACE WITH.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REPLACE_WITH {
            get {
                return RC.GetStr("REPLACE_WITH");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REPLACE WITH.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REPLACE_WITH1 {
            get {
                // This duplicates REPLACE_WITH under its own key, so it can be translated
                // independently.
                return RC.GetStr("REPLACE_WITH1");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REPORT GENERATION FAILURE.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REPORT_GENERATION_FAILED {
            get {
                return RC.GetStr("REPORT_GENERATION_FAILED");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A REPORT WITH THE NAME &quot;{0}&quot; ALREADY EXISTS.  PLEASE CHOOSE ANOTHER NAME.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REPORT_NAME_IS_ALREADY_IN_USE([Core.Sys.NotNull] object arg0) {
            // arg0 is the clashing report name, shown in quotes so that leading or trailing spaces
            // stay visible.
            return RC.GetStr("REPORT_NAME_IS_ALREADY_IN_USE", new object[] { arg0 });
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REPORT OUTLINE.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REPORT_OUTLINE {
            get {
                return RC.GetStr("REPORT_OUTLINE");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to COULD NOT FIND DOCUMENT TYPE &quot;{0}&quot;. THIS TYPE MUST BE DEFINED IN ONE OF THE FOLLOWING FILES: {1}.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REPORT_TEMPLATE_DOC_NOT_FOUND([Core.Sys.NotNull] object arg0) {
            return RC.GetStr("REPORT_TEMPLATE_DOC_NOT_FOUND", new object[] { arg0 });
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RENDERING.....
        /// </summary>
        [Core.Sys.NotNull]
        public static string REPORTING_PRINT_RENDERING {
            get {
                return RC.GetStr("REPORTING_PRINT_RENDERING");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A USER NAMED {0} IS REQUESTING MANAGEMENT APPROVAL TO ASSIGN THIS WORK ORDER TO YOU. IF YOU CONSENT TO WORKING ON THIS WORK ORDER PLEASE CLICK THE CHECKBOX YOU WILL FIND AT THE LAST PAGE OF THIS DOCUMENT.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REQUEST_ASSIGNMENT([Core.Sys.NotNull] object arg0) {
            // arg0 is the name of the user who is requesting the assignment.
            return RC.GetStr("REQUEST_ASSIGNMENT", new object[] { arg0 });
        }
        
        /// <summary>
        ///   Looks up a localized string similar to [REQUEST ASSIGNMENT] MULTIPLE MATCHES.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REQUEST_ASSIGNMENT_MULTIPLE_MATCHES {
            get {
                return RC.GetStr("REQUEST_ASSIGNMENT_MULTIPLE_MATCHES");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to THIS SERVER REQUIRES MICROSOFT SQL SERVER {0}. THE CURRENTLY INSTALLED INSTANCE IS MICROSOFT SQL SERVER {1}. PLEASE UPGRADE THE INSTALLED MICROSOFT SQL SERVER INSTANCE AND RUN THIS SERVER AGAIN. THIS SERVER SHALL NOW TERMINATE.
        /// </summary>
        [Core.Sys.NotNull]
        public static string REQUIRES_MICROSOFT_SQL_SERVER([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1, [Core.Sys.NotNull] object arg2) {
            return RC.GetStr("REQUIRES_MICROSOFT_SQL_SERVER", new object[] { arg0, arg1, arg2 });
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RESET.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RESET {
            get {
                return RC.GetStr("RESET");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RESET BUTTON.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RESET_BUTTON {
            get {
                return RC.GetStr("RESET_BUTTON");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RESET THE {0} GRID TO DEFAULT LAYOUT.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RESET_COLUMNS_GENERIC {
            // This is a plain property, yet the text holds a {0} placeholder for the grid name, so
            // callers must format the result.
            get {
                return RC.GetStr("RESET_COLUMNS_GENERIC");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RESET MENU.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RESET_MENU {
            get {
                return RC.GetStr("RESET_MENU");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RESET TO SMART LIST DEFAULTS?.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RESET_TO_SMART_LIST_DEFAULTS {
            get {
                return RC.GetStr("RESET_TO_SMART_LIST_DEFAULTS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RESET ZOOM.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RESET_ZOOM {
            get {
                return RC.GetStr("RESET_ZOOM");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RESET ZOOM.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RESET_ZOOM1 {
            get {
                // This duplicates RESET_ZOOM under its own key, so it can be translated
                // independently.
                return RC.GetStr("RESET_ZOOM1");
            }
        }
    }
}

#pragma warning restore 1591
