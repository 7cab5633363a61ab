#pragma warning disable 1591

namespace Ixrerio.Data.Res {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public static partial class RS {

        /// <summary>
        ///   Looks up a localized string similar to Sales Taxes.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SALES_TAXES {
            get {
                return RC.GetStr("PL_CONTROLS_SALES_TAXES");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_ACT {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_ACT");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_ACT_LINK {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_ACT_LINK");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_ADD_ACT {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_ADD_ACT");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_ALL {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_ALL");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ignore all properties.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_ALL_PROP {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_ALL_PROP");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Burdens.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_BURDEN_TAXES {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_BURDEN_TAXES");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cat.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_CAT {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_CAT");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Equipment.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_COMP_EQUIPMENT {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_COMP_EQUIPMENT");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Labor.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_COMP_LABOR {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_COMP_LABOR");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Material.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_COMP_MAT {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_COMP_MAT");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exception Items.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_EXCEPTION_ITEMS {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_EXCEPTION_ITEMS");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exceptions.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_EXCEPTIONS {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_EXCEPTIONS");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Find.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_FIND {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_FIND");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Heading.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_HEADING {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_HEADING");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Heading &amp; Activities.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_HEADING_ACT {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_HEADING_ACT");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_HEADING_ACT_LINK {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_HEADING_ACT_LINK");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Item.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_ITEM {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_ITEM");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Labor Minimum Groups.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_LABOR_MINIMUM_GROUPS {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_LABOR_MINIMUM_GROUPS");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_NONE {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_NONE");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pricing List Information.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_PL_INFO {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_PL_INFO");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sales Tax.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_SALES_TAX_ITEM {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_SALES_TAX_ITEM");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sales Taxes.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_SALES_TAXES {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_SALES_TAXES");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Supp. Equip.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_SUP_EV_EQUIPMENT {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_SUP_EV_EQUIPMENT");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Supp. Labor.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_SUP_EV_LABOR {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_SUP_EV_LABOR");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Supp. Mat.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SCR_SUP_EV_MAT {
            get {
                return RC.GetStr("PL_CONTROLS_SCR_SUP_EV_MAT");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Search results for &apos;&apos;{0}&quot;&quot;.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SEARCH_RESULTS_FOR_([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_CONTROLS_SEARCH_RESULTS_FOR_", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to Sending to Excel.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SENDING_TO_EXCEL {
            get {
                return RC.GetStr("PL_CONTROLS_SENDING_TO_EXCEL");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Setting Item Prices.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SETTING_ITEM_PRICES {
            get {
                return RC.GetStr("PL_CONTROLS_SETTING_ITEM_PRICES");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Simple.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SIMPLE {
            get {
                return RC.GetStr("PL_CONTROLS_SIMPLE");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &lt;skip&gt;.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SKIP {
            get {
                return RC.GetStr("PL_CONTROLS_SKIP");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SPT.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SPT {
            get {
                return RC.GetStr("PL_CONTROLS_SPT");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SUP_DELETE {
            get {
                return RC.GetStr("PL_CONTROLS_SUP_DELETE");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete from {0}.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SUP_EVENT_DELETE([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_CONTROLS_SUP_EVENT_DELETE", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to Price Change: {0}.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SUP_EVENT_PRICE_CHANGE([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_CONTROLS_SUP_EVENT_PRICE_CHANGE", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to Supplements Events.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_SUPP_EVENTS {
            get {
                return RC.GetStr("PL_CONTROLS_SUPP_EVENTS");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tax Lists.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_TAX_LISTS {
            get {
                return RC.GetStr("PL_CONTROLS_TAX_LISTS");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Taxes.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_TAXES {
            get {
                return RC.GetStr("PL_CONTROLS_TAXES");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} of {1} - {2} items.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_TOT_NUM_ITEMS([global::Core.Sys.NotNullAttribute()] object arg0, [global::Core.Sys.NotNullAttribute()] object arg1, [global::Core.Sys.NotNullAttribute()] object arg2) {
            return RC.GetStr("PL_CONTROLS_TOT_NUM_ITEMS", arg0, arg1, arg2);
        }

        /// <summary>
        ///   Looks up a localized string similar to Trade Burden.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_TRADE_BURDEN {
            get {
                return RC.GetStr("PL_CONTROLS_TRADE_BURDEN");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Trade Burdens.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_TRADE_BURDENS {
            get {
                return RC.GetStr("PL_CONTROLS_TRADE_BURDENS");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} code &apos;&apos;{1}&quot;&quot; already exists.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_TYPE_CODE_EXISTS([global::Core.Sys.NotNullAttribute()] object arg0, [global::Core.Sys.NotNullAttribute()] object arg1) {
            return RC.GetStr("PL_CONTROLS_TYPE_CODE_EXISTS", arg0, arg1);
        }

        /// <summary>
        ///   Looks up a localized string similar to Workers&apos; Comp.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_WORKERS_COMP {
            get {
                return RC.GetStr("PL_CONTROLS_WORKERS_COMP");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The &apos;&apos;{0}&quot;&quot; pricing list automatically imports the following standard Xact (88) pricing lists: &apos;&apos;{1}&quot;&quot; and &apos;&apos;{2}&quot;&quot;..
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_CONTROLS_IXRERIO_PL([global::Core.Sys.NotNullAttribute()] object arg0, [global::Core.Sys.NotNullAttribute()] object arg1, [global::Core.Sys.NotNullAttribute()] object arg2) {
            return RC.GetStr("PL_CONTROLS_IXRERIO_PL", arg0, arg1, arg2);
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PL_COPYRIGHT([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_COPYRIGHT", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to NOTE: The cloned file uses the same Name and GUID as the original and must be imported in order to make it distinct.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_DUP_NAME_INFO {
            get {
                return RC.GetStr("PL_DUP_NAME_INFO");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This pricing list is missing its $XA stamp!
        ///Contact BRANEREX Customer Service..
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_HAS_NO_XA_STAMP {
            get {
                return RC.GetStr("PL_HAS_NO_XA_STAMP");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PL_NO_CAT_SEL {
            get {
                return RC.GetStr("PL_NO_CAT_SEL");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No Items To Print.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_PRINT_NO_ITEMS {
            get {
                return RC.GetStr("PL_PRINT_NO_ITEMS");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The current request for {0} Pricing Lists is aborted and will be ignored. This pricing list request is constrained by relationships with profiles already associated to this estimate. Those existing profiles will be utilized instead.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_REQUEST_IGNORED_FOR_PROFILES {
            get {
                return RC.GetStr("PL_REQUEST_IGNORED_FOR_PROFILES");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select by name.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_REQUEST_TYPE_PROFILE_BY_NAME {
            get {
                return RC.GetStr("PL_REQUEST_TYPE_PROFILE_BY_NAME");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PL_REQUEST_TYPE_FENDANEX_BY_NAME {
            get {
                return RC.GetStr("PL_REQUEST_TYPE_FENDANEX_BY_NAME");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select location-based on current date.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_REQUEST_TYPE_FENDANEX_CURRENT {
            get {
                return RC.GetStr("PL_REQUEST_TYPE_FENDANEX_CURRENT");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select location-based on pre-v27 documents.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_REQUEST_TYPE_FENDANEX_OLD {
            get {
                return RC.GetStr("PL_REQUEST_TYPE_FENDANEX_OLD");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Base.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_BASE {
            get {
                return RC.GetStr("PL_UI_BASE");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bsc Hours.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_BSC_HOURS {
            get {
                return RC.GetStr("PL_UI_BSC_HOURS");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Can&apos;t find comp for {0}.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_CANT_FIND_COMPONENT([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_CANT_FIND_COMPONENT", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to No SPT found for {0}.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_CANT_FIND_SPT([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_CANT_FIND_SPT", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to Code.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_CODE {
            get {
                return RC.GetStr("PL_UI_CODE");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Comp Prices.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_COMP_PRICES {
            get {
                return RC.GetStr("PL_UI_COMP_PRICES");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Compare and Merge Changes.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_COMPARE_MERGE {
            get {
                return RC.GetStr("PL_UI_COMPARE_MERGE");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_COMPONENT_SMARTLIST([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_COMPONENT_SMARTLIST", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to Created.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_CREATED {
            get {
                return RC.GetStr("PL_UI_CREATED");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to CS.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_CS {
            get {
                return RC.GetStr("PL_UI_CS");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Custom.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_CUSTOM {
            get {
                return RC.GetStr("PL_UI_CUSTOM");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_DESCRIPTION {
            get {
                return RC.GetStr("PL_UI_DESCRIPTION");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Postal Code (End) cannot precede (Start).
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_END_POSTAL_CANNOT_PRECEED_START {
            get {
                return RC.GetStr("PL_UI_END_POSTAL_CANNOT_PRECEED_START");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Postal Code (End) {0} is inside the range of an existing pricing list ({1}).
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_END_POSTAL_IN_EXISTING_RANGE([global::Core.Sys.NotNullAttribute()] object arg0, [global::Core.Sys.NotNullAttribute()] object arg1) {
            return RC.GetStr("PL_UI_END_POSTAL_IN_EXISTING_RANGE", arg0, arg1);
        }

        /// <summary>
        ///   Looks up a localized string similar to Postal Code (End) has not been completed.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_END_POSTAL_INCOMPLETE {
            get {
                return RC.GetStr("PL_UI_END_POSTAL_INCOMPLETE");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Zip Code (End) cannot precede (Start).
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_END_ZIP_CANNOT_PRECEED_START {
            get {
                return RC.GetStr("PL_UI_END_ZIP_CANNOT_PRECEED_START");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Zip Code (End) {0} is inside the range of an existing pricing list ({1}).
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_END_ZIP_IN_EXISTING_RANGE([global::Core.Sys.NotNullAttribute()] object arg0, [global::Core.Sys.NotNullAttribute()] object arg1) {
            return RC.GetStr("PL_UI_END_ZIP_IN_EXISTING_RANGE", arg0, arg1);
        }

        /// <summary>
        ///   Looks up a localized string similar to Zip Code (End) has not been completed.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_END_ZIP_INCOMPLETE {
            get {
                return RC.GetStr("PL_UI_END_ZIP_INCOMPLETE");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Equipment.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EQUIPMENT {
            get {
                return RC.GetStr("PL_UI_EQUIPMENT");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to All Files.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_ALL {
            get {
                return RC.GetStr("PL_UI_EXT_ALL");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pricing List &apos;&apos;{0}&quot;&quot; already exists..
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_ALREADY_EXISTS([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_EXT_ALREADY_EXISTS", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to Pricing List &apos;&apos;{0}&quot;&quot; already exists.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_ALREADY_EXISTS_([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_EXT_ALREADY_EXISTS_", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to Pricing List &apos;&apos;{0}&quot;&quot; already exists on the system..
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_ALREADY_ON_SYSTEM([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_EXT_ALREADY_ON_SYSTEM", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to The requested action cannot be performed because the pricing list &apos;&apos;{0}&quot;&quot; is already open in read-only mode..
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_ALREADY_READONLY([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_EXT_ALREADY_READONLY", arg0);
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_BLOCK_DELETE {
            get {
                return RC.GetStr("PL_UI_EXT_BLOCK_DELETE");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_BLOCK_DUPLICATE {
            get {
                return RC.GetStr("PL_UI_EXT_BLOCK_DUPLICATE");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_BLOCK_MODIFY {
            get {
                return RC.GetStr("PL_UI_EXT_BLOCK_MODIFY");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pricing list &apos;&apos;{0}&quot;&quot; cannot be added.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_CANT_ADD_PL([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_EXT_CANT_ADD_PL", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to Pricing list &apos;&apos;{0}&quot;&quot; cannot be added..
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_CANT_ADD_PL_([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_EXT_CANT_ADD_PL_", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to Pricing list &apos;&apos;{0}&quot;&quot; cannot be created..
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_CANT_ADD_PL_TO_DB([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_EXT_CANT_ADD_PL_TO_DB", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to Pricing list &apos;&apos;{0}&quot;&quot; could not be deleted..
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_CANT_DEL_PL([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_EXT_CANT_DEL_PL", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to Pricing list &apos;&apos;{0}&quot;&quot; could not be duplicated: {1}..
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_CANT_DUP_PL([global::Core.Sys.NotNullAttribute()] object arg0, [global::Core.Sys.NotNullAttribute()] object arg1) {
            return RC.GetStr("PL_UI_EXT_CANT_DUP_PL", arg0, arg1);
        }

        /// <summary>
        ///   Looks up a localized string similar to Pricing List &apos;&apos;{0}&quot;&quot; could not be exported at {1}, check permissions.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_CANT_EXPORT_PL([global::Core.Sys.NotNullAttribute()] object arg0, [global::Core.Sys.NotNullAttribute()] object arg1) {
            return RC.GetStr("PL_UI_EXT_CANT_EXPORT_PL", arg0, arg1);
        }

        /// <summary>
        ///   Looks up a localized string similar to The &apos;&apos;{0}&quot;&quot; pricing list could not be initialized at load time..
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_CANT_LOAD_PL([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_EXT_CANT_LOAD_PL", arg0);
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_CANT_LOAD_PL_REASON([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_EXT_CANT_LOAD_PL_REASON", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to Pricing list &apos;&apos;{0}&quot;&quot; could not be locked {1}.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_CANT_LOCK_PL([global::Core.Sys.NotNullAttribute()] object arg0, [global::Core.Sys.NotNullAttribute()] object arg1) {
            return RC.GetStr("PL_UI_EXT_CANT_LOCK_PL", arg0, arg1);
        }

        /// <summary>
        ///   Looks up a localized string similar to Pricing List &apos;&apos;{0}&quot;&quot; could not be modified at {1}.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_CANT_MOD_PL([global::Core.Sys.NotNullAttribute()] object arg0, [global::Core.Sys.NotNullAttribute()] object arg1) {
            return RC.GetStr("PL_UI_EXT_CANT_MOD_PL", arg0, arg1);
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot navigate to &apos;&apos;{0}&quot;&quot; at this time..
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_CANT_NAVIGATE([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_EXT_CANT_NAVIGATE", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to Pricing list &apos;&apos;{0}&quot;&quot; could not be opened at {1}.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_CANT_OPEN_PL_EXP([global::Core.Sys.NotNullAttribute()] object arg0, [global::Core.Sys.NotNullAttribute()] object arg1) {
            return RC.GetStr("PL_UI_EXT_CANT_OPEN_PL_EXP", arg0, arg1);
        }

        /// <summary>
        ///   Looks up a localized string similar to Pricing list &apos;&apos;{0}&quot;&quot; could not be opened at {1}.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_CANT_OPEN_PL_REASON([global::Core.Sys.NotNullAttribute()] object arg0, [global::Core.Sys.NotNullAttribute()] object arg1) {
            return RC.GetStr("PL_UI_EXT_CANT_OPEN_PL_REASON", arg0, arg1);
        }

        /// <summary>
        ///   Looks up a localized string similar to None (view only).
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_CANT_OPEN_PL_REASON_VIEW_ONLY {
            get {
                return RC.GetStr("PL_UI_EXT_CANT_OPEN_PL_REASON_VIEW_ONLY");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pricing list &apos;&apos;{0}&quot;&quot; could not be opened for print at {1}.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_CANT_OPEN_PRINT_PL_REASON([global::Core.Sys.NotNullAttribute()] object arg0, [global::Core.Sys.NotNullAttribute()] object arg1) {
            return RC.GetStr("PL_UI_EXT_CANT_OPEN_PRINT_PL_REASON", arg0, arg1);
        }

        /// <summary>
        ///   Looks up a localized string similar to Pricing list &apos;&apos;{0}&quot;&quot; could not be saved: check permissions..
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_CANT_SAVE_PL([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_EXT_CANT_SAVE_PL", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to Comp Prices.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_COMP_PRICES {
            get {
                return RC.GetStr("PL_UI_EXT_COMP_PRICES");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Compare and Merge Changes.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_COMPARE_MERGE {
            get {
                return RC.GetStr("PL_UI_EXT_COMPARE_MERGE");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Created.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_CREATED {
            get {
                return RC.GetStr("PL_UI_EXT_CREATED");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_DESC {
            get {
                return RC.GetStr("PL_UI_EXT_DESC");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Don&apos;t change.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_DONT_CHANGE {
            get {
                return RC.GetStr("PL_UI_EXT_DONT_CHANGE");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Equipment.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_EQUIPMENT {
            get {
                return RC.GetStr("PL_UI_EXT_EQUIPMENT");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exempt.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_EXEMPT {
            get {
                return RC.GetStr("PL_UI_EXT_EXEMPT");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export Location Does Not Exist.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_EXPORT {
            get {
                return RC.GetStr("PL_UI_EXT_EXPORT");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Factor.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_FACTOR {
            get {
                return RC.GetStr("PL_UI_EXT_FACTOR");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Factor must be between 1 and {0}..
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_FACTOR_NOTE([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_EXT_FACTOR_NOTE", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to The file &apos;&apos;{0}&quot;&quot; already exists. Do you want to overwrite it?.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_FILE_EXISTS_OVERWRITE([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_EXT_FILE_EXISTS_OVERWRITE", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to Flags.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_FLAGS {
            get {
                return RC.GetStr("PL_UI_EXT_FLAGS");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Freq/Rem used.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_FR_USED {
            get {
                return RC.GetStr("PL_UI_EXT_FR_USED");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Gathering.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_GATHERING {
            get {
                return RC.GetStr("PL_UI_EXT_GATHERING");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import Location Does Not Exist.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_IMPORT {
            get {
                return RC.GetStr("PL_UI_EXT_IMPORT");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Item Usage.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_ITEM_USAGE {
            get {
                return RC.GetStr("PL_UI_EXT_ITEM_USAGE");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Labor.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_LABOR {
            get {
                return RC.GetStr("PL_UI_EXT_LABOR");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Market Conditions.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_MARKET_COND {
            get {
                return RC.GetStr("PL_UI_EXT_MARKET_COND");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Material.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_MATERIAL {
            get {
                return RC.GetStr("PL_UI_EXT_MATERIAL");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modified.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_MODIFIED {
            get {
                return RC.GetStr("PL_UI_EXT_MODIFIED");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_NAME {
            get {
                return RC.GetStr("PL_UI_EXT_NAME");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_NO {
            get {
                return RC.GetStr("PL_UI_EXT_NO");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Your security identity &apos;&apos;{0}&quot;&quot; does not have permission to compare and merge changes in this pricing list..
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_NO_COMPARE_PRIV([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_EXT_NO_COMPARE_PRIV", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to Your security identity &apos;&apos;{0}&quot;&quot; does not have permission to create a pricing list..
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_NO_CREATE_PRIV([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_EXT_NO_CREATE_PRIV", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to Your security identity &apos;&apos;{0}&quot;&quot; does not have permission to delete a pricing list..
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_NO_DELETE_PRIV([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_EXT_NO_DELETE_PRIV", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to Your security identity &apos;&apos;{0}&quot;&quot; does not have permission to duplicate a pricing list..
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_NO_DUPLICATE_PRIV([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_EXT_NO_DUPLICATE_PRIV", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to IXRERIO does not have an Export location configured!
        ///Contact your administrator for assistance..
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_NO_EXP_PATH {
            get {
                return RC.GetStr("PL_UI_EXT_NO_EXP_PATH");
            }
        }

        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_NO_FACTOR_PRIV([global::Core.Sys.NotNullAttribute()] object arg0) {
            return RC.GetStr("PL_UI_EXT_NO_FACTOR_PRIV", arg0);
        }

        /// <summary>
        ///   Looks up a localized string similar to You do not have enough permission to modify the FrequencyRemove property of this pricing list. Would you still like to modify other properties of this pricing list?.
        /// </summary>
        [global::Core.Sys.NotNullAttribute()]
        public static string PL_UI_EXT_NO_FREQ_PRIV {
            get {
                return RC.GetStr("PL_UI_EXT_NO_FREQ_PRIV");
            }
        }
    }
}

#pragma warning restore 1591
