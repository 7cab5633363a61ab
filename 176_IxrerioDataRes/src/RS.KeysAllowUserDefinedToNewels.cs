/*
 * Exposes a set of string keys as read-only static properties: each getter passes one fixed
 * literal, spelled the same as the property name, to RC.GetStr and returns that call's result. RS
 * holds no fields and keeps no state, and nothing here caches a result, so every read makes a new
 * call and the order in which properties are read does not matter. Callers use a property rather
 * than the raw key, so each literal is written once and a mistyped property name fails to compile
 * where a mistyped bare string would not.
 */
using Core.Sys;

namespace Ixrerio.Data.Res
{
    public static partial class RS
    {
        /// <summary>
        /// [NotNull] tells callers and analysis tools to treat the result as non-null; the getter
        /// returns RC.GetStr's result unchanged and adds no check of its own.
        /// </summary>
        [NotNull]
        public static string ALLOW_USER_DEFINED_OVERALL
        {
            // The literal, not the property name, is what reaches RC.GetStr. Renaming this
            // property with a refactoring tool leaves "ALLOW_USER_DEFINED_OVERALL" as it is, while
            // editing only the literal changes which entry is fetched and every caller still
            // compiles.
            get { return RC.GetStr("ALLOW_USER_DEFINED_OVERALL"); }
        }

        [NotNull]
        public static string ALLOW_NEGATIVE_USER_DEFINED1
        {
            // The trailing 1 is part of the key, so "ALLOW_NEGATIVE_USER_DEFINED1" is requested as
            // its own entry; dropping the digit from the literal would request a different key.
            get { return RC.GetStr("ALLOW_NEGATIVE_USER_DEFINED1"); }
        }

        [NotNull]
        public static string INCLUDE_FOUNDATION_VALUE
        {
            get { return RC.GetStr("INCLUDE_FOUNDATION_VALUE"); }
        }

        [NotNull]
        public static string INCLUDE_FOOTINGS_VALUE
        {
            get { return RC.GetStr("INCLUDE_FOOTINGS_VALUE"); }
        }

        [NotNull]
        public static string INCLUDE_DEBRIS_REMOVAL_VALUE
        {
            get { return RC.GetStr("INCLUDE_DEBRIS_REMOVAL_VALUE"); }
        }

        [NotNull]
        public static string RESIDENTIAL_INTERVIEW_OPTIONS
        {
            get { return RC.GetStr("RESIDENTIAL_INTERVIEW_OPTIONS"); }
        }

        [NotNull]
        public static string HIDE_MULTIPLEX_ALERT
        {
            get { return RC.GetStr("HIDE_MULTIPLEX_ALERT"); }
        }

        [NotNull]
        public static string RESIDENTIAL_ACV_OPTIONS
        {
            get { return RC.GetStr("RESIDENTIAL_ACV_OPTIONS"); }
        }

        [NotNull]
        public static string SELECT_STATEMENTS
        {
            get { return RC.GetStr("SELECT_STATEMENTS"); }
        }

        [NotNull]
        public static string PLEASE_SELECT_STATEMENTS_FOR
        {
            // No formatting happens in this getter, so any joining of the returned text with other
            // values is left to the call site.
            get { return RC.GetStr("PLEASE_SELECT_STATEMENTS_FOR"); }
        }

        [NotNull]
        public static string CLOSING_STATEMENT1
        {
            // As with every property here, the suffix digit belongs to the key string itself, and
            // the property name and literal must carry it identically to stay aligned.
            get { return RC.GetStr("CLOSING_STATEMENT1"); }
        }

        [NotNull]
        public static string PROFILE_DEFINED
        {
            // PROFILE_DEFINED and PROFILE_DEFINED_STATEMENTS share a prefix but are separate
            // literals; nothing here falls back from one to the other.
            get { return RC.GetStr("PROFILE_DEFINED"); }
        }

        [NotNull]
        public static string INDIVIDUAL_USERS_ARE_NOT
        {
            // INDIVIDUAL_USERS_ARE_NOT and INDIVIDUAL_USERS_ARE_NOT1 are two distinct keys, so
            // whichever property a caller picks decides which entry RC.GetStr is asked for.
            get { return RC.GetStr("INDIVIDUAL_USERS_ARE_NOT"); }
        }

        [NotNull]
        public static string CONSTRUCTION_DEFAULTS_ARE
        {
            get { return RC.GetStr("CONSTRUCTION_DEFAULTS_ARE"); }
        }

        [NotNull]
        public static string USER_DEFINED
        {
            // USER_DEFINED and USER_DEFINED_STATEMENTS are looked up independently; reading one
            // never triggers a lookup of the other.
            get { return RC.GetStr("USER_DEFINED"); }
        }

        [NotNull]
        public static string INDIVIDUAL_USERS_ARE_ALLOWED
        {
            // Paired with INDIVIDUAL_USERS_ARE_ALLOWED1 further down, which uses its own suffixed
            // key; the two are not interchangeable.
            get { return RC.GetStr("INDIVIDUAL_USERS_ARE_ALLOWED"); }
        }

        [NotNull]
        public static string REGIONS
        {
            get { return RC.GetStr("REGIONS"); }
        }

        [NotNull]
        public static string STATEMENTS
        {
            get { return RC.GetStr("STATEMENTS"); }
        }

        [NotNull]
        public static string PROFILE_DEFINED_STATEMENTS
        {
            get { return RC.GetStr("PROFILE_DEFINED_STATEMENTS"); }
        }

        [NotNull]
        public static string INDIVIDUAL_USERS_ARE_NOT1
        {
            get { return RC.GetStr("INDIVIDUAL_USERS_ARE_NOT1"); }
        }

        [NotNull]
        public static string USER_DEFINED_STATEMENTS
        {
            get { return RC.GetStr("USER_DEFINED_STATEMENTS"); }
        }

        [NotNull]
        public static string INDIVIDUAL_USERS_ARE_ALLOWED1
        {
            get { return RC.GetStr("INDIVIDUAL_USERS_ARE_ALLOWED1"); }
        }

        [NotNull]
        public static string THE_FOLLOWING_DEFAULTS_ARE
        {
            get { return RC.GetStr("THE_FOLLOWING_DEFAULTS_ARE"); }
        }

        [NotNull]
        public static string SYSTEM_CONFIGURATION
        {
            get { return RC.GetStr("SYSTEM_CONFIGURATION"); }
        }

        [NotNull]
        public static string PATHS
        {
            get { return RC.GetStr("PATHS"); }
        }

        [NotNull]
        public static string SUITE_DATA_PATH
        {
            // Only the string stored under the key is returned; this getter does no file-system
            // work and checks no path.
            get { return RC.GetStr("SUITE_DATA_PATH"); }
        }

        [NotNull]
        public static string ALTERNATE_HELP_PATH
        {
            get { return RC.GetStr("ALTERNATE_HELP_PATH"); }
        }

        [NotNull]
        public static string PROFILES
        {
            get { return RC.GetStr("PROFILES"); }
        }

        [NotNull]
        public static string EXPIRATION_DATE
        {
            // The result is a string, not a date value; nothing here parses or formats dates.
            get { return RC.GetStr("EXPIRATION_DATE"); }
        }

        [NotNull]
        public static string EXTEND_MY_SUBSCRIPTION_ONLINE
        {
            get { return RC.GetStr("EXTEND_MY_SUBSCRIPTION_ONLINE"); }
        }

        [NotNull]
        public static string APPLICATION
        {
            get { return RC.GetStr("APPLICATION"); }
        }

        [NotNull]
        public static string PROFILE_FEATURES
        {
            get { return RC.GetStr("PROFILE_FEATURES"); }
        }

        [NotNull]
        public static string APPLICATION_FEATURES
        {
            get { return RC.GetStr("APPLICATION_FEATURES"); }
        }

        [NotNull]
        public static string FEATURES
        {
            get { return RC.GetStr("FEATURES"); }
        }

        [NotNull]
        public static string PROJECT_RECYCLE_BIN
        {
            get { return RC.GetStr("PROJECT_RECYCLE_BIN"); }
        }

        [NotNull]
        public static string NUMBER_OF_DAYS_TO_KEEP
        {
            // Returns text under the key, not a number; any day count is read and converted
            // elsewhere, not in this getter.
            get { return RC.GetStr("NUMBER_OF_DAYS_TO_KEEP"); }
        }

        [NotNull]
        public static string LOCATION
        {
            get { return RC.GetStr("LOCATION"); }
        }

        [NotNull]
        public static string SYSTEM_INFORMATION
        {
            get { return RC.GetStr("SYSTEM_INFORMATION"); }
        }

        [NotNull]
        public static string GENERAL_SYSTEM_SETTINGS
        {
            get { return RC.GetStr("GENERAL_SYSTEM_SETTINGS"); }
        }

        [NotNull]
        public static string QUALITY_ASSURANCE_AGENT
        {
            get { return RC.GetStr("QUALITY_ASSURANCE_AGENT"); }
        }

        [NotNull]
        public static string REQUEST_SERVICE_PACKS_WHEN
        {
            get { return RC.GetStr("REQUEST_SERVICE_PACKS_WHEN"); }
        }

        [NotNull]
        public static string WEB_SERVICES_CONFIGURATION
        {
            get { return RC.GetStr("WEB_SERVICES_CONFIGURATION"); }
        }

        [NotNull]
        public static string XID_SERVICES_CONFIGURATION
        {
            get { return RC.GetStr("XID_SERVICES_CONFIGURATION"); }
        }

        [NotNull]
        public static string ECS_SETTING
        {
            // Odd names such as ECS_SETTING are used as they stand; the literal must match the
            // name character for character to keep the pattern intact.
            get { return RC.GetStr("ECS_SETTING"); }
        }

        [NotNull]
        public static string ECS_URL
        {
            // Returns a string only; no URL check or network call happens here.
            get { return RC.GetStr("ECS_URL"); }
        }

        [NotNull]
        public static string OFFICE_DOCUMENT_SETTINGS
        {
            get { return RC.GetStr("OFFICE_DOCUMENT_SETTINGS"); }
        }

        [NotNull]
        public static string DEFAULT_DOCUMENT_FOLDER
        {
            get { return RC.GetStr("DEFAULT_DOCUMENT_FOLDER"); }
        }

        [NotNull]
        public static string SUPPORT
        {
            get { return RC.GetStr("SUPPORT"); }
        }

        [NotNull]
        public static string SUPPORT_TEXT
        {
            get { return RC.GetStr("SUPPORT_TEXT"); }
        }

        [NotNull]
        public static string RESEQUENCING_PREFERENCES
        {
            get { return RC.GetStr("RESEQUENCING_PREFERENCES"); }
        }

        [NotNull]
        public static string RESEQUENCE_LINE_NUMBER_PROMPT
        {
            // RESEQUENCE_LINE_NUMBER_PROMPT and RESEQUENCE_LINE_NUMBER_PROMPT1 request different
            // keys even though their names differ only by the final digit.
            get { return RC.GetStr("RESEQUENCE_LINE_NUMBER_PROMPT"); }
        }

        [NotNull]
        public static string RESEQUENCE_LINE_NUMBER_PROMPT1
        {
            get { return RC.GetStr("RESEQUENCE_LINE_NUMBER_PROMPT1"); }
        }

        [NotNull]
        public static string SECURITY_GROUPS
        {
            get { return RC.GetStr("SECURITY_GROUPS"); }
        }

        [NotNull]
        public static string SECURITY_SETUP
        {
            get { return RC.GetStr("SECURITY_SETUP"); }
        }

        [NotNull]
        public static string ALLOW_NEW_USER_LOGIN
        {
            get { return RC.GetStr("ALLOW_NEW_USER_LOGIN"); }
        }

        [NotNull]
        public static string REQUIRE_PASSWORD_ON_EACH
        {
            get { return RC.GetStr("REQUIRE_PASSWORD_ON_EACH"); }
        }

        [NotNull]
        public static string DEFAULT_SECURITY_GROUP_S
        {
            get { return RC.GetStr("DEFAULT_SECURITY_GROUP_S"); }
        }

        [NotNull]
        public static string USER_ROLES
        {
            get { return RC.GetStr("USER_ROLES"); }
        }

        [NotNull]
        public static string USERS
        {
            get { return RC.GetStr("USERS"); }
        }

        [NotNull]
        public static string _3RD_PARTY_SETUP
        {
            // A C# identifier cannot begin with a digit, so the property name starts with an
            // underscore; the literal carries the same underscore, so "_3RD_PARTY_SETUP",
            // underscore included, is the key passed on.
            get { return RC.GetStr("_3RD_PARTY_SETUP"); }
        }

        [NotNull]
        public static string QUICKBOOKS_COMPANY_TO_USE
        {
            get { return RC.GetStr("QUICKBOOKS_COMPANY_TO_USE"); }
        }

        [NotNull]
        public static string MS_PROJECT_PATH
        {
            get { return RC.GetStr("MS_PROJECT_PATH"); }
        }

        [NotNull]
        public static string DEFAULT_CREW_SIZE
        {
            get { return RC.GetStr("DEFAULT_CREW_SIZE"); }
        }

        [NotNull]
        public static string PSA_EXPORT_FOLDER_PATH
        {
            // PSA_EXPORT_FOLDER_PATH is used as named; like the other path entries, the getter
            // returns text and does not touch any folder.
            get { return RC.GetStr("PSA_EXPORT_FOLDER_PATH"); }
        }

        [NotNull]
        public static string SKETCH_EXPORT_FOLDER_PATH
        {
            get { return RC.GetStr("SKETCH_EXPORT_FOLDER_PATH"); }
        }

        [NotNull]
        public static string FIRST_PROVIDER
        {
            get { return RC.GetStr("FIRST_PROVIDER"); }
        }

        [NotNull]
        public static string SYSTEM_SETTINGS
        {
            get { return RC.GetStr("SYSTEM_SETTINGS"); }
        }

        [NotNull]
        public static string XACTCONTENTS_WEB_SERVICES
        {
            get { return RC.GetStr("XACTCONTENTS_WEB_SERVICES"); }
        }

        [NotNull]
        public static string LOCAL_DATABASE_DOWNLOAD
        {
            get { return RC.GetStr("LOCAL_DATABASE_DOWNLOAD"); }
        }

        [NotNull]
        public static string DOWNLOAD_XACTCONTENTS
        {
            get { return RC.GetStr("DOWNLOAD_XACTCONTENTS"); }
        }

        [NotNull]
        public static string ALLOW_DOWNLOAD_DURING_WORK
        {
            get { return RC.GetStr("ALLOW_DOWNLOAD_DURING_WORK"); }
        }

        [NotNull]
        public static string DOWNLOAD_THROTTLE
        {
            get { return RC.GetStr("DOWNLOAD_THROTTLE"); }
        }

        [NotNull]
        public static string LOCALLY_DOWNLOADED_COUNTRY
        {
            get { return RC.GetStr("LOCALLY_DOWNLOADED_COUNTRY"); }
        }

        [NotNull]
        public static string UNITED_KINGDOM
        {
            // Each country entry is a separate key with no shared lookup; adding another country
            // means adding another property in this same form.
            get { return RC.GetStr("UNITED_KINGDOM"); }
        }

        [NotNull]
        public static string IRELAND
        {
            get { return RC.GetStr("IRELAND"); }
        }

        [NotNull]
        public static string NETHERLANDS
        {
            get { return RC.GetStr("NETHERLANDS"); }
        }

        [NotNull]
        public static string _LARGE_VERY_LARGE_EXTENDS
        {
            // Here the leading underscore is not needed by the language, since L is a letter, yet
            // it is part of the literal; removing it from the string would request a different
            // key.
            get { return RC.GetStr("_LARGE_VERY_LARGE_EXTENDS"); }
        }

        [NotNull]
        public static string TOTAL_DOWNLOAD_SIZE
        {
            get { return RC.GetStr("TOTAL_DOWNLOAD_SIZE"); }
        }

        [NotNull]
        public static string CLEAR_ALL
        {
            get { return RC.GetStr("CLEAR_ALL"); }
        }

        [NotNull]
        public static string USER_SETTINGS
        {
            get { return RC.GetStr("USER_SETTINGS"); }
        }

        [NotNull]
        public static string SEARCH_COUNTRY
        {
            get { return RC.GetStr("SEARCH_COUNTRY"); }
        }

        [NotNull]
        public static string ONLINE_SEARCH
        {
            get { return RC.GetStr("ONLINE_SEARCH"); }
        }

        [NotNull]
        public static string USE_LOCAL_XACTCONTENTS
        {
            get { return RC.GetStr("USE_LOCAL_XACTCONTENTS"); }
        }

        [NotNull]
        public static string RESET_DEFAULTS
        {
            get { return RC.GetStr("RESET_DEFAULTS"); }
        }

        [NotNull]
        public static string BEGINNING_DOLLAR_AMOUNT
        {
            // Returns text only; no currency symbol or number formatting is applied here.
            get { return RC.GetStr("BEGINNING_DOLLAR_AMOUNT"); }
        }

        [NotNull]
        public static string ENDING_DOLLAR_AMOUNT
        {
            get { return RC.GetStr("ENDING_DOLLAR_AMOUNT"); }
        }

        [NotNull]
        public static string PERCENTAGE_RATE
        {
            get { return RC.GetStr("PERCENTAGE_RATE"); }
        }

        [NotNull]
        public static string UPDATE
        {
            get { return RC.GetStr("UPDATE"); }
        }

        [NotNull]
        public static string LOCATION_OF_THE_DISK_S
        {
            get { return RC.GetStr("LOCATION_OF_THE_DISK_S"); }
        }

        [NotNull]
        public static string CLAIM_SUMMARY_SHEET
        {
            // CLAIM_SUMMARY_SHEET and CLAIM_SUMMARY_SHEET1 are separate keys; the suffixed one is
            // defined further down.
            get { return RC.GetStr("CLAIM_SUMMARY_SHEET"); }
        }

        [NotNull]
        public static string CLAIM_SUMMARY
        {
            get { return RC.GetStr("CLAIM_SUMMARY"); }
        }

        [NotNull]
        public static string NO_RISK_REVIEW
        {
            get { return RC.GetStr("NO_RISK_REVIEW"); }
        }

        [NotNull]
        public static string NO_SUBROGATION
        {
            get { return RC.GetStr("NO_SUBROGATION"); }
        }

        [NotNull]
        public static string NO_SALVAGE
        {
            get { return RC.GetStr("NO_SALVAGE"); }
        }

        [NotNull]
        public static string DRAFT_REQUEST
        {
            get { return RC.GetStr("DRAFT_REQUEST"); }
        }

        [NotNull]
        public static string ADDITIONAL_PAYEE
        {
            get { return RC.GetStr("ADDITIONAL_PAYEE"); }
        }

        [NotNull]
        public static string RISK_REVIEW
        {
            get { return RC.GetStr("RISK_REVIEW"); }
        }

        [NotNull]
        public static string SUBROGATION
        {
            get { return RC.GetStr("SUBROGATION"); }
        }

        [NotNull]
        public static string SUPPLEMENT_ESTIMATE1
        {
            get { return RC.GetStr("SUPPLEMENT_ESTIMATE1"); }
        }

        [NotNull]
        public static string LIEN_HOLDER
        {
            // LIEN_HOLDER, ADDITIONAL_LIEN_HOLDER and LIEN_HOLDER1 are three independent literals,
            // each fetched only when its own property is read.
            get { return RC.GetStr("LIEN_HOLDER"); }
        }

        [NotNull]
        public static string ADDITIONAL_LIEN_HOLDER
        {
            get { return RC.GetStr("ADDITIONAL_LIEN_HOLDER"); }
        }

        [NotNull]
        public static string PERIL_CODE
        {
            get { return RC.GetStr("PERIL_CODE"); }
        }

        [NotNull]
        public static string R_C
        {
            // R_C is used exactly as named; its key is the same three characters, underscore
            // included.
            get { return RC.GetStr("R_C"); }
        }

        [NotNull]
        public static string DEFERRED
        {
            get { return RC.GetStr("DEFERRED"); }
        }

        [NotNull]
        public static string PAY_TO
        {
            get { return RC.GetStr("PAY_TO"); }
        }

        [NotNull]
        public static string LIEN_HOLDER1
        {
            get { return RC.GetStr("LIEN_HOLDER1"); }
        }

        [NotNull]
        public static string DRAFT
        {
            get { return RC.GetStr("DRAFT"); }
        }

        [NotNull]
        public static string HOLD
        {
            get { return RC.GetStr("HOLD"); }
        }

        [NotNull]
        public static string RELEASED
        {
            get { return RC.GetStr("RELEASED"); }
        }

        [NotNull]
        public static string FOOD_LOSS_ONLY_CLAIM
        {
            get { return RC.GetStr("FOOD_LOSS_ONLY_CLAIM"); }
        }

        [NotNull]
        public static string AUTO_UPDATE_FROM_ESTIMATE1
        {
            get { return RC.GetStr("AUTO_UPDATE_FROM_ESTIMATE1"); }
        }

        [NotNull]
        public static string TYPE_OF_LETTER
        {
            get { return RC.GetStr("TYPE_OF_LETTER"); }
        }

        [NotNull]
        public static string DAMAGE_EVALUATION_AND
        {
            get { return RC.GetStr("DAMAGE_EVALUATION_AND"); }
        }

        [NotNull]
        public static string ADD_ADDITIONAL_ROOF
        {
            get { return RC.GetStr("ADD_ADDITIONAL_ROOF"); }
        }

        [NotNull]
        public static string REMOVE_THIS_ROOF
        {
            get { return RC.GetStr("REMOVE_THIS_ROOF"); }
        }

        [NotNull]
        public static string COMMENT
        {
            get { return RC.GetStr("COMMENT"); }
        }

        [NotNull]
        public static string _PHOTO_REQUIRED
        {
            // _PHOTO_REQUIRED and _PHOTOS_REQUIRED_FOR_ADD_ON differ in spelling, so they request
            // different keys.
            get { return RC.GetStr("_PHOTO_REQUIRED"); }
        }

        [NotNull]
        public static string TOTAL_SQUARE_FOOTAGE
        {
            get { return RC.GetStr("TOTAL_SQUARE_FOOTAGE"); }
        }

        [NotNull]
        public static string SLOPE_FACING
        {
            get { return RC.GetStr("SLOPE_FACING"); }
        }

        [NotNull]
        public static string HAIL_HITS
        {
            get { return RC.GetStr("HAIL_HITS"); }
        }

        [NotNull]
        public static string FOOT_FALL
        {
            get { return RC.GetStr("FOOT_FALL"); }
        }

        [NotNull]
        public static string TOTAL_COUNT
        {
            get { return RC.GetStr("TOTAL_COUNT"); }
        }

        [NotNull]
        public static string REPLACEMENT_THRESHOLD
        {
            get { return RC.GetStr("REPLACEMENT_THRESHOLD"); }
        }

        [NotNull]
        public static string SF_PER_SLOPE
        {
            get { return RC.GetStr("SF_PER_SLOPE"); }
        }

        [NotNull]
        public static string _OF_TOTAL_ROOF_IF_REPLACING
        {
            // The leading underscore is part of the key here as well, not just a naming device.
            get { return RC.GetStr("_OF_TOTAL_ROOF_IF_REPLACING"); }
        }

        [NotNull]
        public static string ADD_SLOPE_FACE
        {
            get { return RC.GetStr("ADD_SLOPE_FACE"); }
        }

        [NotNull]
        public static string ROOF_NAME
        {
            get { return RC.GetStr("ROOF_NAME"); }
        }

        [NotNull]
        public static string SHINGLE_TYPE
        {
            get { return RC.GetStr("SHINGLE_TYPE"); }
        }

        [NotNull]
        public static string LAYERS
        {
            get { return RC.GetStr("LAYERS"); }
        }

        [NotNull]
        public static string PITCH
        {
            get { return RC.GetStr("PITCH"); }
        }

        [NotNull]
        public static string FELT
        {
            get { return RC.GetStr("FELT"); }
        }

        [NotNull]
        public static string SPACED_DECKING
        {
            get { return RC.GetStr("SPACED_DECKING"); }
        }

        [NotNull]
        public static string DRIP_EDGE
        {
            get { return RC.GetStr("DRIP_EDGE"); }
        }

        [NotNull]
        public static string HEIGHT_ALLOWANCE
        {
            get { return RC.GetStr("HEIGHT_ALLOWANCE"); }
        }

        [NotNull]
        public static string BASIS_FOR_DEPRECIATION
        {
            get { return RC.GetStr("BASIS_FOR_DEPRECIATION"); }
        }

        [NotNull]
        public static string FINAL_DEPRECIATION
        {
            get { return RC.GetStr("FINAL_DEPRECIATION"); }
        }

        [NotNull]
        public static string RDF
        {
            // RDF is used as named; the getter passes "RDF" through unchanged.
            get { return RC.GetStr("RDF"); }
        }

        [NotNull]
        public static string ROOF_CALCULATION_FOR_HAIL
        {
            get { return RC.GetStr("ROOF_CALCULATION_FOR_HAIL"); }
        }

        [NotNull]
        public static string INCLUDE_FEE
        {
            get { return RC.GetStr("INCLUDE_FEE"); }
        }

        [NotNull]
        public static string INSURED_RETAINED
        {
            get { return RC.GetStr("INSURED_RETAINED"); }
        }

        [NotNull]
        public static string EXPLAIN
        {
            get { return RC.GetStr("EXPLAIN"); }
        }

        [NotNull]
        public static string VENDOR_INFORMATION
        {
            get { return RC.GetStr("VENDOR_INFORMATION"); }
        }

        [NotNull]
        public static string VENDOR_COMPANY
        {
            get { return RC.GetStr("VENDOR_COMPANY"); }
        }

        [NotNull]
        public static string SUPPLEMENT_OF
        {
            get { return RC.GetStr("SUPPLEMENT_OF"); }
        }

        [NotNull]
        public static string INVOICE_DATE
        {
            get { return RC.GetStr("INVOICE_DATE"); }
        }

        [NotNull]
        public static string VENDOR_STORM_NUMBER
        {
            get { return RC.GetStr("VENDOR_STORM_NUMBER"); }
        }

        [NotNull]
        public static string GROSS_LOSS
        {
            get { return RC.GetStr("GROSS_LOSS"); }
        }

        [NotNull]
        public static string UPDATE_FROM_EST
        {
            get { return RC.GetStr("UPDATE_FROM_EST"); }
        }

        [NotNull]
        public static string ADJUSTER_ID
        {
            get { return RC.GetStr("ADJUSTER_ID"); }
        }

        [NotNull]
        public static string ADJUSTMENT_FEE
        {
            get { return RC.GetStr("ADJUSTMENT_FEE"); }
        }

        [NotNull]
        public static string CLAIM_SUMMARY_SHEET1
        {
            // The suffixed twin of CLAIM_SUMMARY_SHEET; reading one never fetches the other.
            get { return RC.GetStr("CLAIM_SUMMARY_SHEET1"); }
        }

        [NotNull]
        public static string DAMAGE_EVALUATION
        {
            get { return RC.GetStr("DAMAGE_EVALUATION"); }
        }

        [NotNull]
        public static string ADD_ONS1
        {
            get { return RC.GetStr("ADD_ONS1"); }
        }

        [NotNull]
        public static string _PHOTOS_REQUIRED_FOR_ADD_ON
        {
            get { return RC.GetStr("_PHOTOS_REQUIRED_FOR_ADD_ON"); }
        }

        [NotNull]
        public static string VIEW_ADD_ON_DEFINITIONS
        {
            get { return RC.GetStr("VIEW_ADD_ON_DEFINITIONS"); }
        }

        [NotNull]
        public static string SUB_TOTAL
        {
            get { return RC.GetStr("SUB_TOTAL"); }
        }

        [NotNull]
        public static string ADJUSTER_SERVICE_FEES
        {
            get { return RC.GetStr("ADJUSTER_SERVICE_FEES"); }
        }

        [NotNull]
        public static string VIEW_FEE_INFORMATION
        {
            get { return RC.GetStr("VIEW_FEE_INFORMATION"); }
        }

        [NotNull]
        public static string VENDOR_SERVICE_FEES
        {
            get { return RC.GetStr("VENDOR_SERVICE_FEES"); }
        }

        [NotNull]
        public static string PREVIOUS_SERVICE_FEES_CHARGED
        {
            get { return RC.GetStr("PREVIOUS_SERVICE_FEES_CHARGED"); }
        }

        [NotNull]
        public static string STAIRCASE_FRAMING
        {
            get { return RC.GetStr("STAIRCASE_FRAMING"); }
        }

        [NotNull]
        public static string RAILING_CONSTRUCTION
        {
            get { return RC.GetStr("RAILING_CONSTRUCTION"); }
        }

        [NotNull]
        public static string STAIRCASE_CONSTRUCTION
        {
            get { return RC.GetStr("STAIRCASE_CONSTRUCTION"); }
        }

        [NotNull]
        public static string FRAMED
        {
            get { return RC.GetStr("FRAMED"); }
        }

        [NotNull]
        public static string STAIRCASE_ITEMS
        {
            get { return RC.GetStr("STAIRCASE_ITEMS"); }
        }

        [NotNull]
        public static string STRINGERS1
        {
            // STRINGERS1 and NO_OF_STRINGERS name different keys, so a caller choosing between
            // them decides which entry is fetched.
            get { return RC.GetStr("STRINGERS1"); }
        }

        [NotNull]
        public static string NO_OF_STRINGERS
        {
            get { return RC.GetStr("NO_OF_STRINGERS"); }
        }

        [NotNull]
        public static string RISERS
        {
            get { return RC.GetStr("RISERS"); }
        }

        [NotNull]
        public static string ROUGH_TREADS1
        {
            get { return RC.GetStr("ROUGH_TREADS1"); }
        }

        [NotNull]
        public static string FINISHED_TREADS1
        {
            get { return RC.GetStr("FINISHED_TREADS1"); }
        }

        [NotNull]
        public static string STARTING_STEP1
        {
            get { return RC.GetStr("STARTING_STEP1"); }
        }

        [NotNull]
        public static string SKIRT_APRON_WALL_SIDE1
        {
            get { return RC.GetStr("SKIRT_APRON_WALL_SIDE1"); }
        }

        [NotNull]
        public static string SKIRT_APRON_OPEN_SIDE1
        {
            get { return RC.GetStr("SKIRT_APRON_OPEN_SIDE1"); }
        }

        [NotNull]
        public static string RAILING_CONSTRUCTION_DEFAULTS
        {
            // RAILING_CONSTRUCTION_DEFAULTS is a separate key from RAILING_CONSTRUCTION above;
            // their shared prefix links nothing.
            get { return RC.GetStr("RAILING_CONSTRUCTION_DEFAULTS"); }
        }

        [NotNull]
        public static string RAILING_ITEMS
        {
            get { return RC.GetStr("RAILING_ITEMS"); }
        }

        [NotNull]
        public static string HANDRAIL1
        {
            get { return RC.GetStr("HANDRAIL1"); }
        }

        [NotNull]
        public static string HANDRAIL_HEIGHT1
        {
            get { return RC.GetStr("HANDRAIL_HEIGHT1"); }
        }

        [NotNull]
        public static string NEWELS1
        {
            // A new entry follows the same form: a static get-only property marked [NotNull], with
            // its name and its literal spelled identically, passing the literal to RC.GetStr.
            get { return RC.GetStr("NEWELS1"); }
        }
    }
}
