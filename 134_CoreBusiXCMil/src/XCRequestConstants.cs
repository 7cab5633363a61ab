/*
 * Shared literal values for requests to the xcrequest service: a version string, a service path
 * segment, and the key that names an operation along with every operation value. It also holds the
 * names of request parameters, default result counts and limits for retrying deletes. The class
 * holds no state; it only lets callers spell these values the same way everywhere.
 */
namespace Core.Busi.XCMil
{
    public class XCRequestConstants
    {
        /// <summary>
        /// Version string and service path segment, kept as constants so all callers build the same
        /// path.
        /// </summary>
        public const string VERSION_1 = "1";
        public const string SERVICE_NAME = "/xcrequest/";

        /// <summary>
        /// The query key whose value selects one of the operation names below.
        /// </summary>
        public const string OPERATION = "operation";

        /// <summary>
        /// Operation value for fetching the country list; GET_XCMIL_DEPARTMENT_LIST_OP further down
        /// reuses this same string.
        /// </summary>
        public const string GET_MIL_COUNTRIES_OP = "getmilcountries";

        /// <summary>
        /// Search-related operation names, each a lower-case string sent as the operation value.
        /// </summary>
        public const string SEARCH_OP = "search";
        public const string RETIRED_OP = "retired";
        public const string AMAZON_OP = "amazon";

        /// <summary>
        /// Item, hierarchy, feature and download operations, again given as the values of the
        /// operation key.
        /// </summary>
        public const string AUTOCOMPLETE_OP = "autocomplete";
        public const string DEPR_OP = "deprlist";
        public const string MIL_SEARCH_OP = "milsearch";
        public const string IH_BY_PARENT_OP = "ihbyparent";
        public const string IH_BY_ID_OP = "ihbyid";
        public const string ITEMS_BY_CMP_CODE_OP = "itemsbycmpcode";
        public const string RETIRED_ITEM_BY_ID_OP = "retireditembyid";
        public const string MANUFACTURERS_OP = "manufacturers";
        public const string ITEMS_BY_TYPE_AND_BRAND_OP = "itemsbytypeandbrand";
        public const string ITEMS_BY_ID_OP = "itemsbyid";
        public const string ITEM_ATTRIBUTES_BY_ID_OP = "itemattributesbyid";
        public const string RETIRED_ITEM_ATTRIBUTES_BY_ID_OP = "retireditemattributesbyid";
        public const string MODEL_SEARCH_ID_OP = "modelsearch";
        public const string UPC_SEARCH_OP = "upcsearch";
        public const string ORDER_FULFILMENT_OP = "orderfulfilment";
        public const string GET_XCMIL_ALL_DOWNLOADABLE_DEPARTMENTS_OP = "getxcmilalldownloadabledepartments";
        public const string GET_XCMIL_DOWNLOAD_DEPARTMENTS_OP = "getxcmildownloaddepartments";
        public const string SEARCH_BY_FEATURE_OP = "featuresearch";
        public const string SEARCH_HIGHER_SCORE_OP = "searchhigherscore";
        public const string SEARCH_HIGHER_SCORE_NORMAL_ITEM_OP = "searchhigherscorenormalitem";
        public const string IH_BY_CATSEL_OP = "ihbycatsel";
        public const string GET_REQUIRED_FEATURE_FILE_OP = "requiredfeaturesfile";
        public const string GET_HIERARCHY_FILE_OP = "hierarchyfile";
        public const string GET_FEATURE_DATA_BY_TYPE_OP = "featuredatabytype";
        public const string GET_TYPE_REPLACEMENTS_OP = "typereplacements";
        /// <summary>
        /// Alias of GET_MIL_COUNTRIES_OP, so both names send "getmilcountries" and cannot be told
        /// apart by the receiver.
        /// </summary>
        public const string GET_XCMIL_DEPARTMENT_LIST_OP = GET_MIL_COUNTRIES_OP;
        /// <summary>
        /// Operations for integrated search domains and their map; the first name lacks the _OP
        /// suffix the others carry.
        /// </summary>
        public const string GET_INTEGRATED_SEARCH_DOMAINS = "getintegratedsearchdomains";
        public const string GET_INTEGRATED_SEARCH_MAP_OP = "getintegratedsearchmap";

        /// <summary>
        /// Request parameter names. Their spelling and case must match whatever reads them, for
        /// example "startIndex" and "deptReqType" are mixed case while most others are lower case.
        /// </summary>
        public const string Q_PARAM = "q";
        public const string V_PARAM = "v";
        public const string TYPE_ID_PARAM = "type";
        public const string CAT_PARAM = "cat";
        public const string SEL_PARAM = "sel";
        public const string DEPTS_PARAM = "departments";
        public const string DEPT_REQ_TYPE_PARAM = "deptReqType";
        public const string COUNTRY_PARAM = "country";
        public const string BRAND_PARAM = "brand";
        public const string VENDOR_PARAM = "vendor";
        public const string BEGIN_PRICE_PARAM = "beginprice";
        public const string END_PRICE_PARAM = "endprice";
        public const string ITEM_ID_PARAM = "itemid";
        public const string FEATURE_PARAM = "features";
        public const string MATCH_BY_BRAND_PARAM = "matchbybrand";
        public const string MATCH_BY_BRAND_FAMILY_PARAM = "matchbybrandfamily";
        public const string SHOW_ONLY_ACTIVE_PARAM = "onlyactive";
        public const string START_INDEX_PARAM = "startIndex";
        public const string COUNT_PARAM = "count";
        public const string SORT_PARAM = "sort";
        public const string STATUS_PARAM = "status";
        /// <summary>
        /// The profile parameter uses the single letter p, like the q and v parameters above.
        /// </summary>
        public const string PROFILE_PARAM = "p";
        public const string LANGUAGE_PARAM = "language";
        public const string PREFERRED_CULTURE_PARAM = "preferredCulture";
        public const string ALT_CULTURES_PARAM = "altCultures";
        public const string SITE_NAME_PARAM = "sitename";

        /// <summary>
        /// Default number of results for a search, and a smaller number for autocomplete
        /// suggestions.
        /// </summary>
        public const int DEFAULT_SEARCH_RESULT_COUNT = 100;
        public const int AUTO_COMPLETE_RESULT_COUNT = 6;

        /// <summary>
        /// Retry limit and the delay between delete attempts, for callers that retry a delete; the
        /// unit of the delay is set by the code that uses it.
        /// </summary>
        public const int MAX_DELETE_RETRIES = 20;
        public const int DELETE_RETRY_DELAY = 500;

		
    }
}
