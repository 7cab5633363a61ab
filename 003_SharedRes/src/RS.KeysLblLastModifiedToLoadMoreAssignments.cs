using Core.Sys.NoRes;

namespace Shared.Res
{
    /// <summary>
    /// Resources.
    /// </summary>
    public static partial class RS
    {
        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_LAST_MODIFIED
        {
            // Every getter in this class rebuilds its text with a fresh GetStr call on each read.
            // This class caches nothing, so a caller that keeps the returned string holds only the
            // text from the moment it read it. The key passed here equals the member name, a
            // pattern every entry follows. Renaming a member without also changing its key string,
            // or the other way round, breaks that match without any compile error.
            get { return RC.GetStr("LBL_LAST_MODIFIED"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_LOGGED_IN_USER_NONE
        {
            get { return RC.GetStr("LBL_LOGGED_IN_USER_NONE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_LOGIN
        {
            get { return RC.GetStr("LBL_LOGIN"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_LONG_PRESS
        {
            get { return RC.GetStr("LBL_LONG_PRESS"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_LOSS_CAUSE
        {
            get { return RC.GetStr("LBL_LOSS_CAUSE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_LOSS_CLAIM
        {
            get { return RC.GetStr("LBL_LOSS_CLAIM"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_LOSS_CODE
        {
            get { return RC.GetStr("LBL_LOSS_CODE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_LOSS_INFO_TITLE
        {
            get { return RC.GetStr("LBL_LOSS_INFO_TITLE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_LOSS_POLICY
        {
            get { return RC.GetStr("LBL_LOSS_POLICY"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_LOSS_TYPE
        {
            get { return RC.GetStr("LBL_LOSS_TYPE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_MACRO_LIST_ITEMS_EMPTY
        {
            get { return RC.GetStr("LBL_MACRO_LIST_ITEMS_EMPTY"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_MAP
        {
            get { return RC.GetStr("LBL_MAP"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_METRIC
        {
            get { return RC.GetStr("LBL_METRIC"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_MODEL_STATEMENT
        {
            get { return RC.GetStr("LBL_MODEL_STATEMENT"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_MODEL_STATEMENTS
        {
            get { return RC.GetStr("LBL_MODEL_STATEMENTS"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_MODELSTATEMENT_LIST_EMPTY
        {
            get { return RC.GetStr("LBL_MODELSTATEMENT_LIST_EMPTY"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_NEW_CONSTRUCTION
        {
            get { return RC.GetStr("LBL_NEW_CONSTRUCTION"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_NEW_ITEM
        {
            get { return RC.GetStr("LBL_NEW_ITEM"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_NEW_PHOTO
        {
            get { return RC.GetStr("LBL_NEW_PHOTO"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_NEW_PRICE_LIST
        {
            get { return RC.GetStr("LBL_NEW_PRICE_LIST"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_NEW_PROJECT
        {
            get { return RC.GetStr("LBL_NEW_PROJECT"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_NEW_REPORT
        {
            get { return RC.GetStr("LBL_NEW_REPORT"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_NO_LOSS_TYPE_SELECTED
        {
            get { return RC.GetStr("LBL_NO_LOSS_TYPE_SELECTED"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_NO_PRICE_LIST_MSG
        {
            // This key and the two no-price-list entries around it are separate lookups with
            // different names. Keep each key string matched to its own member rather than merging
            // them.
            get { return RC.GetStr("LBL_NO_PRICE_LIST_MSG"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_NO_PRICE_LIST_SELECTED
        {
            get { return RC.GetStr("LBL_NO_PRICE_LIST_SELECTED"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_NO_PRICELIST
        {
            get { return RC.GetStr("LBL_NO_PRICELIST"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_NO_PROFILES_FOR_FILTER
        {
            get { return RC.GetStr("LBL_NO_PROFILES_FOR_FILTER"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_NO_REPORTS_DOWNLOADED
        {
            get { return RC.GetStr("LBL_NO_REPORTS_DOWNLOADED"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_NO_TAX_JURISDICTION_SELECTED
        {
            get { return RC.GetStr("LBL_NO_TAX_JURISDICTION_SELECTED"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_NOTES_TITLE
        {
            get { return RC.GetStr("LBL_NOTES_TITLE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_NOTIFICATIONS
        {
            get { return RC.GetStr("LBL_NOTIFICATIONS"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_NUMBER
        {
            get { return RC.GetStr("LBL_NUMBER"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_OPENING_STATEMENT
        {
            get { return RC.GetStr("LBL_OPENING_STATEMENT"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_OPTIONS
        {
            get { return RC.GetStr("LBL_OPTIONS"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_OTHER
        {
            get { return RC.GetStr("LBL_OTHER"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_OWNER
        {
            get { return RC.GetStr("LBL_OWNER"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PARAMETERS
        {
            get { return RC.GetStr("LBL_PARAMETERS"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PAUSE
        {
            get { return RC.GetStr("LBL_PAUSE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PERCENT
        {
            get { return RC.GetStr("LBL_PERCENT"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PERSONNEL_AGENCY
        {
            get { return RC.GetStr("LBL_PERSONNEL_AGENCY"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PERSONNEL_CLAIMANT
        {
            get { return RC.GetStr("LBL_PERSONNEL_CLAIMANT"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PERSONNEL_CLAIMREP
        {
            get { return RC.GetStr("LBL_PERSONNEL_CLAIMREP"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PERSONNEL_CONTRACTOR
        {
            get { return RC.GetStr("LBL_PERSONNEL_CONTRACTOR"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PERSONNEL_ESTIMATOR
        {
            get { return RC.GetStr("LBL_PERSONNEL_ESTIMATOR"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PERSONNEL_REFERENCE
        {
            get { return RC.GetStr("LBL_PERSONNEL_REFERENCE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PERSONNEL_TITLE
        {
            get { return RC.GetStr("LBL_PERSONNEL_TITLE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PHONE
        {
            get { return RC.GetStr("LBL_PHONE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PHONE_EXT
        {
            get { return RC.GetStr("LBL_PHONE_EXT"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PHONE_NUMBER
        {
            get { return RC.GetStr("LBL_PHONE_NUMBER"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PHONE_TYPE
        {
            get { return RC.GetStr("LBL_PHONE_TYPE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PHOTO_ANNOTATION_TEXT
        {
            get { return RC.GetStr("LBL_PHOTO_ANNOTATION_TEXT"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PHOTO_ANNOTATION_TITLE
        {
            get { return RC.GetStr("LBL_PHOTO_ANNOTATION_TITLE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PHOTO_DATE
        {
            get { return RC.GetStr("LBL_PHOTO_DATE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PHOTO_DESC_TITLE
        {
            get { return RC.GetStr("LBL_PHOTO_DESC_TITLE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PHOTO_DETAILS_TITLE
        {
            get { return RC.GetStr("LBL_PHOTO_DETAILS_TITLE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PHOTO_NAME
        {
            get { return RC.GetStr("LBL_PHOTO_NAME"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PHOTO_SHOW_ANNOTATION
        {
            get { return RC.GetStr("LBL_PHOTO_SHOW_ANNOTATION"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PHOTO_TAKENBY
        {
            get { return RC.GetStr("LBL_PHOTO_TAKENBY"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PHOTOS_EMPTY
        {
            get { return RC.GetStr("LBL_PHOTOS_EMPTY"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PHOTOS_TITLE
        {
            get { return RC.GetStr("LBL_PHOTOS_TITLE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PL_NAME
        {
            get { return RC.GetStr("LBL_PL_NAME"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PLAY
        {
            get { return RC.GetStr("LBL_PLAY"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PRECISE_ANGLE
        {
            get { return RC.GetStr("LBL_PRECISE_ANGLE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PREPARING_REPORT
        {
            get { return RC.GetStr("LBL_PREPARING_REPORT"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PRICE
        {
            get { return RC.GetStr("LBL_PRICE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PRICE_LIST
        {
            get { return RC.GetStr("LBL_PRICE_LIST"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PRICE_LIST_EMPTY
        {
            get { return RC.GetStr("LBL_PRICE_LIST_EMPTY"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PRICE_LIST_ITEMS_EMPTY
        {
            get { return RC.GetStr("LBL_PRICE_LIST_ITEMS_EMPTY"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PRICE_LISTS
        {
            get { return RC.GetStr("LBL_PRICE_LISTS"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PRICING_TITLE
        {
            get { return RC.GetStr("LBL_PRICING_TITLE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PRIMARY
        {
            get { return RC.GetStr("LBL_PRIMARY"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PRINT
        {
            get { return RC.GetStr("LBL_PRINT"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PRINTING
        {
            get { return RC.GetStr("LBL_PRINTING"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PROJECT_LIST
        {
            get { return RC.GetStr("LBL_PROJECT_LIST"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_PROJECT_PREVIEW
        {
            get { return RC.GetStr("LBL_PROJECT_PREVIEW"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_REASONS
        {
            get { return RC.GetStr("LBL_REASONS"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_REFERENCE_NAME
        {
            get { return RC.GetStr("LBL_REFERENCE_NAME"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_REFRESH
        {
            get { return RC.GetStr("LBL_REFRESH"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_REGISTRATION_OPTIONS
        {
            get { return RC.GetStr("LBL_REGISTRATION_OPTIONS"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_REMOVE
        {
            get { return RC.GetStr("LBL_REMOVE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_REMOVE_PRICE
        {
            get { return RC.GetStr("LBL_REMOVE_PRICE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_REPLACE_PRICE
        {
            get { return RC.GetStr("LBL_REPLACE_PRICE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_REPLACE_SCOPE
        {
            get { return RC.GetStr("LBL_REPLACE_SCOPE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_REPORT_TEXT_TITLE
        {
            get { return RC.GetStr("LBL_REPORT_TEXT_TITLE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_REPORTS_LIST_EMPTY
        {
            get { return RC.GetStr("LBL_REPORTS_LIST_EMPTY"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_REPORTS_TITLE
        {
            get { return RC.GetStr("LBL_REPORTS_TITLE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_REQUEST_PL_BY_NAME
        {
            get { return RC.GetStr("LBL_REQUEST_PL_BY_NAME"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_REQUEST_PRICE_LIST
        {
            get { return RC.GetStr("LBL_REQUEST_PRICE_LIST"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_REQUIRED_INFO
        {
            get { return RC.GetStr("LBL_REQUIRED_INFO"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_RESTORE_REMODEL
        {
            get { return RC.GetStr("LBL_RESTORE_REMODEL"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_RETRIEVING_PRINTERS
        {
            get { return RC.GetStr("LBL_RETRIEVING_PRINTERS"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_ROADS
        {
            get { return RC.GetStr("LBL_ROADS"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SAVE
        {
            get { return RC.GetStr("LBL_SAVE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SCOPE
        {
            get { return RC.GetStr("LBL_SCOPE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SCOPE_DOWNLOAD
        {
            // Several entries share the SCOPE stem, among them this one, the formatted method
            // below and the list, type and pending entries. Each has its own key, so editing one
            // of them never affects the others.
            get { return RC.GetStr("LBL_SCOPE_DOWNLOAD"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SCOPE_EXISTS([NotNull] object arg0)
        {
            // Unlike the neighbouring entries, this one is a method, because its text takes one
            // value. The value goes through as the only extra argument to GetStr, after the key.
            // Callers must pass exactly one value, and the attribute on the parameter marks it as
            // not meant to be null.
            return RC.GetStr("LBL_SCOPE_EXISTS", arg0);
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SCOPE_LIST
        {
            get { return RC.GetStr("LBL_SCOPE_LIST"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SCOPE_LIST_EMPTY
        {
            get { return RC.GetStr("LBL_SCOPE_LIST_EMPTY"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SCOPE_TYPE
        {
            get { return RC.GetStr("LBL_SCOPE_TYPE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SCOPE_UPDATE_PENDING
        {
            get { return RC.GetStr("LBL_SCOPE_UPDATE_PENDING"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SEARCH
        {
            get { return RC.GetStr("LBL_SEARCH"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SECURITY_CODE
        {
            get { return RC.GetStr("LBL_SECURITY_CODE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SETTINGS
        {
            get { return RC.GetStr("LBL_SETTINGS"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SETTINGS_CLOUDPRINT
        {
            get { return RC.GetStr("LBL_SETTINGS_CLOUDPRINT"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SETTINGS_GENERAL
        {
            get { return RC.GetStr("LBL_SETTINGS_GENERAL"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SETTINGS_LANGUAGE
        {
            get { return RC.GetStr("LBL_SETTINGS_LANGUAGE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SETTINGS_SELECTED_LANGUAGE
        {
            get { return RC.GetStr("LBL_SETTINGS_SELECTED_LANGUAGE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SETTINGS_VELMERO_ADDRESS
        {
            // The key string is a plain literal, so it must match the resource entry character for
            // character. Take care with spelling when editing it, as with the other long keys.
            get { return RC.GetStr("LBL_SETTINGS_VELMERO_ADDRESS"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SHOW
        {
            get { return RC.GetStr("LBL_SHOW"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SKETCH_TITLE
        {
            get { return RC.GetStr("LBL_SKETCH_TITLE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SORT
        {
            get { return RC.GetStr("LBL_SORT"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SORT_BY_APPOINTMENT_DATE
        {
            get { return RC.GetStr("LBL_SORT_BY_APPOINTMENT_DATE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SORT_BY_CLAIM_NUMBER
        {
            get { return RC.GetStr("LBL_SORT_BY_CLAIM_NUMBER"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SORT_BY_CREATION_DATE
        {
            get { return RC.GetStr("LBL_SORT_BY_CREATION_DATE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SORT_BY_INSURED_LAST_NAME
        {
            get { return RC.GetStr("LBL_SORT_BY_INSURED_LAST_NAME"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SORT_BY_LAST_MODIFIED
        {
            get { return RC.GetStr("LBL_SORT_BY_LAST_MODIFIED"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SORT_BY_PROJECT_NAME
        {
            get { return RC.GetStr("LBL_SORT_BY_PROJECT_NAME"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SORT_OPTIONS
        {
            get { return RC.GetStr("LBL_SORT_OPTIONS"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SORT_ORDER
        {
            get { return RC.GetStr("LBL_SORT_ORDER"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SORT_ORDER_FIRST_TO_LAST
        {
            // The two sort-order labels are independent keys. Keep both in step when one is added
            // or renamed, so that the pair stays complete.
            get { return RC.GetStr("LBL_SORT_ORDER_FIRST_TO_LAST"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SORT_ORDER_LAST_TO_FIRST
        {
            get { return RC.GetStr("LBL_SORT_ORDER_LAST_TO_FIRST"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_SORT_PROJECT_LIST_BY
        {
            get { return RC.GetStr("LBL_SORT_PROJECT_LIST_BY"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_START_RECORDING
        {
            get { return RC.GetStr("LBL_START_RECORDING"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_STOP
        {
            get { return RC.GetStr("LBL_STOP"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_TAX_JURISDICTION
        {
            get { return RC.GetStr("LBL_TAX_JURISDICTION"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_TEMP_ADDRESS
        {
            get { return RC.GetStr("LBL_TEMP_ADDRESS"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_TEXT_NOTE
        {
            get { return RC.GetStr("LBL_TEXT_NOTE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_TOTAL
        {
            get { return RC.GetStr("LBL_TOTAL"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_TOUCH_EDIT
        {
            get { return RC.GetStr("LBL_TOUCH_EDIT"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_TYPE
        {
            get { return RC.GetStr("LBL_TYPE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_TYPE_FILTER
        {
            get { return RC.GetStr("LBL_TYPE_FILTER"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_UPLOAD_PROJECT_TITLE
        {
            get { return RC.GetStr("LBL_UPLOAD_PROJECT_TITLE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_URL
        {
            get { return RC.GetStr("LBL_URL"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_USE
        {
            get { return RC.GetStr("LBL_USE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_USER
        {
            get { return RC.GetStr("LBL_USER"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_VERSION
        {
            get { return RC.GetStr("LBL_VERSION"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_VIDEOS_EMPTY
        {
            get { return RC.GetStr("LBL_VIDEOS_EMPTY"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_VOLUME_DOWN
        {
            get { return RC.GetStr("LBL_VOLUME_DOWN"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_VOLUME_NOT_AVAILABLE
        {
            get { return RC.GetStr("LBL_VOLUME_NOT_AVAILABLE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_VOLUME_UP
        {
            get { return RC.GetStr("LBL_VOLUME_UP"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_LORDEVEX_REGISTRATION
        {
            // The key keeps the exact spelling of the member name. Any change here must be made in
            // the resource data as well, or the lookup will no longer find its entry.
            get { return RC.GetStr("LBL_LORDEVEX_REGISTRATION"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LBL_VELMERO_REREGISTRATION
        {
            // The key matches the member name exactly, just as it does for the other registration
            // entry above. Keep the two in step if either is renamed.
            get { return RC.GetStr("LBL_VELMERO_REREGISTRATION"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LEADING_FIELD_ESTIMATE_TOOL
        {
            // From here on the keys drop the LBL_ prefix. The lookup string must still equal the
            // member name exactly, prefix or not.
            get { return RC.GetStr("LEADING_FIELD_ESTIMATE_TOOL"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LEARN_MORE
        {
            get { return RC.GetStr("LEARN_MORE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LEGAL
        {
            get { return RC.GetStr("LEGAL"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LENGTH
        {
            get { return RC.GetStr("LENGTH"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LESS
        {
            get { return RC.GetStr("LESS"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LESS_LOWER_CASE
        {
            // This is a separate key from LESS, and its text is fetched on its own. Nothing in
            // this class derives one from the other by changing the case.
            get { return RC.GetStr("LESS_LOWER_CASE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LEVEL
        {
            get { return RC.GetStr("LEVEL"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LEVEL_CODE
        {
            get { return RC.GetStr("LEVEL_CODE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LEVEL_INFO
        {
            get { return RC.GetStr("LEVEL_INFO"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LEVEL_NAME
        {
            get { return RC.GetStr("LEVEL_NAME"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LEVEL_PROPERTIES
        {
            get { return RC.GetStr("LEVEL_PROPERTIES"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LEVELS
        {
            get { return RC.GetStr("LEVELS"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LICENSE_AGREEMENT
        {
            get { return RC.GetStr("LICENSE_AGREEMENT"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LIKEABILITY_ALERT_MESSAGE
        {
            get { return RC.GetStr("LIKEABILITY_ALERT_MESSAGE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LINE
        {
            get { return RC.GetStr("LINE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LINKS
        {
            get { return RC.GetStr("LINKS"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LIST_VIEW
        {
            get { return RC.GetStr("LIST_VIEW"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LIST_VIEW_REFERENCE
        {
            get { return RC.GetStr("LIST_VIEW_REFERENCE"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LIVE_CHAT
        {
            get { return RC.GetStr("LIVE_CHAT"); }
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LOAD_ASSIGNMENTS_STATUS([NotNull] object arg0, [NotNull] object arg1)
        {
            // This entry takes two values, passed to GetStr after the key in the order they are
            // given. Swapping arg0 and arg1 at a call site changes which value lands in which
            // place in the text, and the compiler will not catch it since both are typed as
            // object. Both parameters are marked as not meant to be null.
            return RC.GetStr("LOAD_ASSIGNMENTS_STATUS", arg0, arg1);
        }

        /// <summary>
        /// Gets resource.
        /// </summary>
        [NotNull]
        public static string LOAD_MORE_ASSIGNMENTS
        {
            // This entry reads without any values, unlike LOAD_ASSIGNMENTS_STATUS above, so it
            // stays a property rather than a method.
            get { return RC.GetStr("LOAD_MORE_ASSIGNMENTS"); }
        }
    }
}
