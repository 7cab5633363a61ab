#region

using Core.Sys;

#endregion

namespace Ixrerio.Data.Res {
    public static partial class RS {
        // ===========================================================================
        // STRINGS

        /// <summary>Membership Stairs uses this for the number of newels</summary>
        [NotNull]
        public static string NUMBER_OF_NEWELS1 { get { return RC.GetStr("NUMBER_OF_NEWELS1"); } }

        /// <summary>Membership Stairs uses this for the newel height</summary>
        [NotNull]
        public static string NEWEL_HEIGHT1 { get { return RC.GetStr("NEWEL_HEIGHT1"); } }

        /// <summary>Membership Stairs uses this to create the false cap tread's</summary>
        [NotNull]
        public static string FALSE_CAP_TREADS1 { get { return RC.GetStr("FALSE_CAP_TREADS1"); } }

        /// <summary>Membership railing uses this for the railing shoe</summary>
        [NotNull]
        public static string RAILING_SHOE1 { get { return RC.GetStr("RAILING_SHOE1"); } }

        /// <summary>Membership railing uses this for the railing wall cap</summary>
        [NotNull]
        public static string RAILING_WALL_CAP1 { get { return RC.GetStr("RAILING_WALL_CAP1"); } }

        // Work order Options
        /// <summary>Label describing the volute turnout condition</summary>
        [NotNull]
        public static string VOLUTE_TURNOUT { get { return RC.GetStr("VOLUTE_TURNOUT"); } }

        /// <summary>Membership staircases uses this for the custom fittings</summary>
        [NotNull]
        public static string FITTINGS1 { get { return RC.GetStr("FITTINGS1"); } }

        /// <summary>Membership stairs uses this for the number of balusters</summary>
        [NotNull]
        public static string BALUSTERS1 { get { return RC.GetStr("BALUSTERS1"); } }

        // Stairs
        /// <summary>Used for the file name of a "blank" work order</summary>
        [NotNull]
        public static string BLANK_WORK_ORDER { get { return RC.GetStr("BLANK_WORK_ORDER"); } }

        /// <summary>Membership for estimates uses this</summary>
        [NotNull]
        public static string ESTIMATE3 { get { return RC.GetStr("ESTIMATE3"); } }

        // Default Option Label
        /// <summary>Include as a separate price</summary>
        [NotNull]
        public static string INCL { get { return RC.GetStr("INCL"); } }

        /// <summary>Tells the user to use the "Default Settings" option</summary>
        [NotNull]
        public static string USE_DEFAULT_SETTINGS { get { return RC.GetStr("USE_DEFAULT_SETTINGS"); } }

        /// <summary>Tells the user to enter a whole number percentage</summary>
        [NotNull]
        public static string ENTER_PERCENTAGE { get { return RC.GetStr("ENTER_PERCENTAGE"); } }

        /// <summary>Option button label that uses new default options on all labor descriptions</summary>
        [NotNull]
        public static string APPLY_TO_ALL { get { return RC.GetStr("APPLY_TO_ALL"); } }

        /// <summary>Option button label that uses new default options on only the selected labor</summary>
        [NotNull]
        public static string APPLY_TO_SELECTED { get { return RC.GetStr("APPLY_TO_SELECTED"); } }

        /// <summary>Option button label that sets default options on all labor descriptions</summary>
        [NotNull]
        public static string DEFAULT_SETTINGS { get { return RC.GetStr("DEFAULT_SETTINGS"); } }

        /// <summary>Indicates that we're displaying all of the estimate line items in the grid</summary>
        [NotNull]
        public static string VIEW_ALL { get { return RC.GetStr("VIEW_ALL"); } }

        /// <summary>Label for area of a room</summary>
        [NotNull]
        public static string ROOM_AREA { get { return RC.GetStr("ROOM_AREA"); } }

        /// <summary>Abbreviation for sqaure</summary>
        [NotNull]
        public static string ROOM_S { get { return RC.GetStr("ROOM_S"); } }

        /// <summary>Label describing need to include contractor items in the work order</summary>
        [NotNull]
        public static string INCLUDE_CONTRACTOR_ITEMS { get { return RC.GetStr("INCLUDE_CONTRACTOR_ITEMS"); } }

        /// <summary>Label for description of whether or not to include homeowner items in the work order</summary>
        [NotNull]
        public static string INCLUDE_HOMEOWNER_ITEMS { get { return RC.GetStr("INCLUDE_HOMEOWNER_ITEMS"); } }

        /// <summary>Formatting for the work order section detailing the division breakdown</summary>
        [NotNull]
        public static string DIVISION_BREAKDOWN { get { return RC.GetStr("DIVISION_BREAKDOWN"); } }

        /// <summary>Membership General Staircase uses this for the wage /hr</summary>
        [NotNull]
        public static string LABOR_WAGE { get { return RC.GetStr("LABOR_WAGE"); } }

        /// <summary>Format for labor hours and factors as applied to each trade or skill for staircase work order</summary>
        [NotNull]
        public static string MARKET_CONDITIONS1 { get { return RC.GetStr("MARKET_CONDITIONS1"); } }

        /// <summary>Creates the file name for a blank work order for this selection</summary>
        [NotNull]
        public static string CREATE_BLANK_WORK_ORDER { get { return RC.GetStr("CREATE_BLANK_WORK_ORDER"); } }

        // Default Option
        /// <summary>Define sections that add value</summary>
        [NotNull]
        public static string DEFAULT_OPTIONS1 { get { return RC.GetStr("DEFAULT_OPTIONS1"); } }

        /// <summary>Header label to describe the quantities and prices</summary>
        [NotNull]
        public static string UPDATE_FROM_ESTIMATE { get { return RC.GetStr("UPDATE_FROM_ESTIMATE"); } }

        /// <summary>Header label to describe the labor hours and costs</summary>
        [NotNull]
        public static string LABOR_HOURS { get { return RC.GetStr("LABOR_HOURS"); } }

        // Work order Options
        /// <summary>Label describing original data</summary>
        [NotNull]
        public static string ORIGINAL2 { get { return RC.GetStr("ORIGINAL2"); } }

        /// <summary>Difference between two actions</summary>
        [NotNull]
        public static string CHANGE { get { return RC.GetStr("CHANGE"); } }

        /// <summary>Defines the need to type the total data</summary>
        [NotNull]
        public static string TOTAL2 { get { return RC.GetStr("TOTAL2"); } }

        /// <summary>Warns the user of changes based upon the price list</summary>
        [NotNull]
        public static string RESET_PRICES_FROM_PRICE_LIST { get { return RC.GetStr("RESET_PRICES_FROM_PRICE_LIST"); } }

        /// <summary>Warns the user that a new price list has been loaded and the prices may have changed</summary>
        [NotNull]
        public static string ACCEPT_BID_PRICES { get { return RC.GetStr("ACCEPT_BID_PRICES"); } }

        // Frm Default Selections
        /// <summary>Sets default options on category notes</summary>
        [NotNull]
        public static string CATEGORY_NOTES { get { return RC.GetStr("CATEGORY_NOTES"); } }

        // Frm Print Options
        /// <summary>Sets the defaults from settings.xml file to check boxes</summary>
        [NotNull]
        public static string LOAD_DEFAULT { get { return RC.GetStr("LOAD_DEFAULT"); } }

        /// <summary>Saves the setting to the settings.xml file for future printings</summary>
        [NotNull]
        public static string SAVE_AS_DEFAULT { get { return RC.GetStr("SAVE_AS_DEFAULT"); } }

        /// <summary>Sets default options on rooms</summary>
        [NotNull]
        public static string ROOM_NOTES { get { return RC.GetStr("ROOM_NOTES"); } }

        // Work order options
        /// <summary>Work order options label</summary>
        [NotNull]
        public static string PRINT_OPTIONS { get { return RC.GetStr("PRINT_OPTIONS"); } }

        /// <summary>Describes the use of multiple options</summary>
        [NotNull]
        public static string PRINT_SELECTIONS { get { return RC.GetStr("PRINT_SELECTIONS"); } }

        /// <summary>Label to choose work order options</summary>
        [NotNull]
        public static string WORK_ORDER_OPTIONS { get { return RC.GetStr("WORK_ORDER_OPTIONS"); } }

        /// <summary>Whether to print category notes</summary>
        [NotNull]
        public static string PRINT_CATEGORY_NOTES { get { return RC.GetStr("PRINT_CATEGORY_NOTES"); } }

        /// <summary>Card label for specifying whether to print or limit the job name</summary>
        [NotNull]
        public static string PRINT_JOB_NAME { get { return RC.GetStr("PRINT_JOB_NAME"); } }

        /// <summary>Whether to print room notes</summary>
        [NotNull]
        public static string PRINT_ROOM_NOTES { get { return RC.GetStr("PRINT_ROOM_NOTES"); } }

        /// <summary>Specifies a category that may be excluded</summary>
        [NotNull]
        public static string EXCLUDE_ITEM_CATEGORY { get { return RC.GetStr("EXCLUDE_ITEM_CATEGORY"); } }

        /// <summary>Specifies paper type option</summary>
        [NotNull]
        public static string PAPER_TYPE { get { return RC.GetStr("PAPER_TYPE"); } }

        /// <summary>Specifies whether paper is to be plain</summary>
        [NotNull]
        public static string PLAIN { get { return RC.GetStr("PLAIN"); } }

        /// <summary>Specifies whether paper is to contain the letterhead</summary>
        [NotNull]
        public static string LETTERHEAD { get { return RC.GetStr("LETTERHEAD") ; } }

        /// <summary>Specifies whether the first page only should contain the letterhead paper</summary>
        [NotNull]
        public static string PAGE_ONE_LETTERHEAD { get { return RC.GetStr("PAGE_ONE_LETTERHEAD"); } }

        // Work Order Report
        /// <summary>Label for the pricing section of the work order</summary>
        [NotNull]
        public static string PRICE_INFO { get { return RC.GetStr("PRICE_INFO"); } }

        /// <summary>Label describing current data</summary>
        [NotNull]
        public static string CURRENT1 { get { return RC.GetStr("CURRENT1"); } }

        /// <summary>Label describing difference in two pieces of data</summary>
        [NotNull]
        public static string CHANGE1 { get { return RC.GetStr("CHANGE1"); } }

        /// <summary>Label for the staircase crew section in the STH work order for Offline Estimating</summary>
        [NotNull]
        public static string SUB_CONTRACTOR_CREW_INFO { get { return RC.GetStr("SUB_CONTRACTOR_CREW_INFO"); } }

        /// <summary>Fixed text for SETUP</summary>
        [NotNull]
        public static string SETUP { get { return RC.GetStr("SETUP"); } }

        /// <summary>Fixed string for Margin</summary>
        [NotNull]
        public static string MARGIN1 { get { return RC.GetStr("MARGIN1"); } }

        /// <summary>Fixed string for Markup</summary>
        [NotNull]
        public static string MARKUP1 { get { return RC.GetStr("MARKUP1"); } }

        /// <summary>Fixed string for O+P</summary>
        [NotNull]
        public static string CUMULATIVE_O_AMP_P1 { get { return RC.GetStr("CUMULATIVE_O_AMP_P1"); } }

        /// <summary>Fixed string indicating total taxes paid</summary>
        [NotNull]
        public static string TOTAL_TAX { get { return RC.GetStr("TOTAL_TAX"); } }

        /// <summary>Startrs and Railings work order page label</summary>
        [NotNull]
        public static string JOB_INFO { get { return RC.GetStr("JOB_INFO"); } }

        /// <summary>Startrs and Railings work order page label</summary>
        [NotNull]
        public static string JOB_INSTRUCTIONS { get { return RC.GetStr("JOB_INSTRUCTIONS"); } }

        // XA Communications
        /// <summary>Offline Estimating options for service registry</summary>
        [NotNull]
        public static string LORDEVEX_COMMUNICATIONS { get { return RC.GetStr("LORDEVEX_COMMUNICATIONS"); } }

        /// <summary>XA Communications uses this string for last connected</summary>
        [NotNull]
        public static string LAST_CONNECTED { get { return RC.GetStr("LAST_CONNECTED"); } }

        /// <summary>XA Communications uses this string for instance</summary>
        [NotNull]
        public static string INSTANCE { get { return RC.GetStr("INSTANCE"); } }

        /// <summary>Offline Estimating frmLogin uses this</summary>
        [NotNull]
        public static string FORGOT_YOUR_FENDANEX_ID_OR { get { return RC.GetStr("FORGOT_YOUR_FENDANEX_ID_OR"); } }

        /// <summary>Offline Estimating frmLogin uses this</summary>
        [NotNull]
        public static string REMEMBER_FENDANEX_ID { get { return RC.GetStr("REMEMBER_FENDANEX_ID"); } }

        /// <summary>Offline Estimating frmLogin uses this</summary>
        [NotNull]
        public static string LOGIN { get { return RC.GetStr("LOGIN"); } }

        /// <summary>Offline Estimating frmLogin uses this</summary>
        [NotNull]
        public static string WELCOME_TO_JALTEREL { get { return RC.GetStr("WELCOME_TO_JALTEREL"); } }

        /// <summary>Offline Estimating frmLogin uses this</summary>
        [NotNull]
        public static string THE_EASIEST_AND_FASTEST_WAY { get { return RC.GetStr("THE_EASIEST_AND_FASTEST_WAY"); } }

        /// <summary>Offline Estimating frmLogin uses this</summary>
        [NotNull]
        public static string LEARN_MORE_ABOUT_JALTEREL { get { return RC.GetStr("LEARN_MORE_ABOUT_JALTEREL"); } }

        /// <summary>Offline Estimating frmLogin uses this</summary>
        [NotNull]
        public static string JALTEREL_ADMIN { get { return RC.GetStr("JALTEREL_ADMIN"); } }

        /// <summary>Offline Estimating frmLogin uses this</summary>
        [NotNull]
        public static string ABOUT_FENDANEX { get { return RC.GetStr("ABOUT_FENDANEX"); } }

        /// <summary>Offline Estimating frmLogin uses this</summary>
        [NotNull]
        public static string WE_RE_LISTENING { get { return RC.GetStr("WE_RE_LISTENING"); } }

        /// <summary>Offline Estimating frmLogin uses this</summary>
        [NotNull]
        public static string CONTACT_US { get { return RC.GetStr("CONTACT_US"); } }

        /// <summary>Offline Estimating frmLogin uses this</summary>
        [NotNull]
        public static string PRIVACY_POLICY { get { return RC.GetStr("PRIVACY_POLICY"); } }

        /// <summary>Offline Estimating frmLogin uses this</summary>
        [NotNull]
        public static string SYSTEM_REQUIREMENTS { get { return RC.GetStr("SYSTEM_REQUIREMENTS"); } }

        /// <summary>Offline Estimating frmLogin uses this</summary>
        [NotNull]
        public static string COPYRIGHT_2005_2013_FENDANEX { get { return RC.GetStr("COPYRIGHT_2005_2013_FENDANEX"); } }

        /// <summary>Offline estimating</summary>
        [NotNull]
        public static string MERGE_TO_ONE_FILE { get { return RC.GetStr("MERGE_TO_ONE_FILE"); } }

        /// <summary>Offline estimating</summary>
        [NotNull]
        public static string INCLUDE_ESTIMATE_REPORT { get { return RC.GetStr("INCLUDE_ESTIMATE_REPORT"); } }

        /// <summary>Offline estimating</summary>
        [NotNull]
        public static string ATTACH_TEMPLATE_DOCUMENTS { get { return RC.GetStr("ATTACH_TEMPLATE_DOCUMENTS"); } }

        /// <summary>Offline estimating</summary>
        [NotNull]
        public static string EBRCB1 { get { return RC.GetStr("EBRCB1"); } }

        /// <summary>offline estimating</summary>
        [NotNull]
        public static string NUMBER_OF_IMAGES_PER_PAGE { get { return RC.GetStr("NUMBER_OF_IMAGES_PER_PAGE"); } }
        /// <summary>offline estimating</summary>
        [NotNull]
        public static string PRINT_IMAGE_DETAIL { get { return RC.GetStr("PRINT_IMAGE_DETAIL"); } }
        /// <summary>offline estimating</summary>
        [NotNull]
        public static string DETAIL_ON_SEPARATE_PAGE { get { return RC.GetStr("DETAIL_ON_SEPARATE_PAGE"); } }
        /// <summary>offline estimating</summary>
        [NotNull]
        public static string PRINT_IMAGE_ANNOTATIONS { get { return RC.GetStr("PRINT_IMAGE_ANNOTATIONS"); } }
        /// <summary>offline estimating</summary>
        [NotNull]
        public static string LAYOUT { get { return RC.GetStr("LAYOUT"); } }
        /// <summary>offline estimating</summary>
        [NotNull]
        public static string PORTRAIT { get { return RC.GetStr("PORTRAIT"); } }
        /// <summary>offline estimating</summary>
        [NotNull]
        public static string LANDSCAPE { get { return RC.GetStr("LANDSCAPE"); } }

        /// <summary>Membership downstair printing offline estimating (StairsOption uses this)</summary>
        [NotNull]
        public static string PREFIXES { get { return RC.GetStr("PREFIXES"); } }

        /// <summary>case for Estimate header for Payment Report on Esimtate Operations panel</summary>
        [NotNull]
        public static string PAYMENT { get { return RC.GetStr("PAYMENT"); } }

        /// <summary>Header label for filter description of no filtering</summary>
        [NotNull]
        public static string NOT_FILTERED { get { return RC.GetStr("NOT_FILTERED"); } }

        /// <summary>Filtered message to be added based on language translation</summary>
        [NotNull]
        public static string FILTERED { get { return RC.GetStr("FILTERED"); } }

        /// <summary>Selecting the screen orientation (portrait or landscape)</summary>
        [NotNull]
        public static string ORIENTATION { get { return RC.GetStr("ORIENTATION"); } }

        /// <summary>Used in Estimate report (EstimateReport.cs)</summary>
        [NotNull]
        public static string BASELINE_ESTIMATE { get { return RC.GetStr("BASELINE_ESTIMATE"); } }

        /// <summary>Used in Estimate report (EstimateReport.cs)</summary>
        [NotNull]
        public static string SNAPSHOT { get { return RC.GetStr("SNAPSHOT"); } }

        /// <summary>Used in Estimate report (EstimateReport.cs)</summary>
        [NotNull]
        public static string COMPARISON_ESTIMATE { get { return RC.GetStr("COMPARISON_ESTIMATE"); } }

        /// <summary>Used in Estimate report (EstimateReport.cs)</summary>
        [NotNull]
        public static string PAGE_1_LETTERHEAD { get { return RC.GetStr("PAGE_1_LETTERHEAD"); } }

        // Print Options Form
        /// <summary>Description of the button to deselect all of the reports or sketches available</summary>
        [NotNull]
        public static string DE_SELECT_ALL { get { return RC.GetStr("DE_SELECT_ALL"); } }

        /// <summary>Label for additional options on label card</summary>
        [NotNull]
        public static string ADDITIONAL_OPTIONS { get { return RC.GetStr("ADDITIONAL_OPTIONS"); } }

        /// <summary>Label for selection of language</summary>
        [NotNull]
        public static string LANGUAGE1 { get { return RC.GetStr("LANGUAGE1"); } }

        /// <summary>Label for check box to include line numbers on estimate</summary>
        [NotNull]
        public static string INCLUDE_LINE_NUMBERS { get { return RC.GetStr("INCLUDE_LINE_NUMBERS"); } }

        /// <summary>Label for check box to include line item notes</summary>
        [NotNull]
        public static string INCLUDE_LINE_ITEM_NOTES { get { return RC.GetStr("INCLUDE_LINE_ITEM_NOTES"); } }

        /// <summary>Label for check box to include system notes</summary>
        [NotNull]
        public static string INCLUDE_SYSTEM_NOTES { get { return RC.GetStr("INCLUDE_SYSTEM_NOTES"); } }

        /// <summary>Label for check box to include internal notes</summary>
        [NotNull]
        public static string INCLUDE_INTERNAL_NOTES { get { return RC.GetStr("INCLUDE_INTERNAL_NOTES"); } }

        // Estimate information Report
        /// <summary>Offline Estimating estimate and preview uses this</summary>
        [NotNull]
        public static string INFO1 { get { return RC.GetStr("INFO1"); } }

        /// <summary>Offline Estimating estimate and preview uses this</summary>
        [NotNull]
        public static string ESTIMATE_INFORMATION { get { return RC.GetStr("ESTIMATE_INFORMATION"); } }

        /// <summary>Offline Estimating estimate and preview uses this</summary>
        [NotNull]
        public static string CLAIM1 { get { return RC.GetStr("CLAIM1"); } }

        /// <summary>Offline Estimating estimate and preview uses this</summary>
        [NotNull]
        public static string CLAIM_UNIT { get { return RC.GetStr("CLAIM_UNIT"); } }

        // Estimate information Report
        /// <summary>Label for the deliver-to address</summary>
        [NotNull]
        public static string DELIVER_TO { get { return RC.GetStr("DELIVER_TO"); } }

        /// <summary>Offline Estimation Queue Deliver to Address Type via estimate and preview / export</summary>
        [NotNull]
        public static string ADDRESS_TYPE { get { return RC.GetStr("ADDRESS_TYPE"); } }

        /// <summary>Offline Estimating estimate and preview uses this</summary>
        [NotNull]
        public static string ZIP { get { return RC.GetStr("ZIP"); } }

        /// <summary>Offline Estimating estimate and preview uses this</summary>
        [NotNull]
        public static string NOTICE { get { return RC.GetStr("NOTICE"); } }

        // Report Options Form
        /// <summary>Label</summary>
        [NotNull]
        public static string WHICH_TYPE_OF_COMPONENTS { get { return RC.GetStr("WHICH_TYPE_OF_COMPONENTS"); } }
        // Take Off Redesign - Print Option
        /// <summary>Offline Estimating estimate and preview uses this</summary>
        [NotNull]
        public static string BOTH { get { return RC.GetStr("BOTH"); } }
        /// <summary>Offline Estimating estimate and preview uses this</summary>
        [NotNull]
        public static string SKU1 { get { return RC.GetStr("SKU1"); } }
        /// <summary>Estimate grid - unit price label</summary>
        [NotNull]
        public static string UNIT_PRICE1 { get { return RC.GetStr("UNIT_PRICE1"); } }
        //Purchasing: Order message vendor label

        /// <summary>
        /// COMMENT1
        /// </summary>
        [NotNull]
        public static string COMMENT1 { get { return RC.GetStr("COMMENT1"); } }
        /// <summary>bug 27418</summary>
        [NotNull]
        public static string PURCHASE_ORDER { get { return RC.GetStr("PURCHASE_ORDER"); } }

        // Printing
        /// <summary>bug 26493</summary>
        [NotNull]
        public static string PRINT_DECK_TAKE_OFF { get { return RC.GetStr("PRINT_DECK_TAKE_OFF"); } }

        /// <summary>bug 26493</summary>
        [NotNull]
        public static string PRINT_FLOOR_FRAMING_TAKE_OFF { get { return RC.GetStr("PRINT_FLOOR_FRAMING_TAKE_OFF"); } }

        /// <summary>bug 26493</summary>
        [NotNull]
        public static string PRINT_FLOORING_TAKE_OFF { get { return RC.GetStr("PRINT_FLOORING_TAKE_OFF"); } }

        /// <summary>bug 26493</summary>
        [NotNull]
        public static string PRINT_FOOTINGS_FOUNDATION { get { return RC.GetStr("PRINT_FOOTINGS_FOUNDATION"); } }

        /// <summary>bug 26493</summary>
        [NotNull]
        public static string PRINT_ROOF_FRAMING_TAKE_OFF { get { return RC.GetStr("PRINT_ROOF_FRAMING_TAKE_OFF"); } }

        /// <summary>bug 26493</summary>
        [NotNull]
        public static string PRINT_STAIRCASE_TAKE_OFF { get { return RC.GetStr("PRINT_STAIRCASE_TAKE_OFF"); } }

        /// <summary>bug 26493</summary>
        [NotNull]
        public static string PRINT_WALL_FRAMING_TAKE_OFF { get { return RC.GetStr("PRINT_WALL_FRAMING_TAKE_OFF"); } }

        /// <summary>bug 26493</summary>
        [NotNull]
        public static string PRINT_WALL_FRAMING_IMAGES { get { return RC.GetStr("PRINT_WALL_FRAMING_IMAGES"); } }

        /// <summary>Offline estimating</summary>
        [NotNull]
        public static string PRINT_FLOORING_CUT_DIAGRAM_S { get { return RC.GetStr("PRINT_FLOORING_CUT_DIAGRAM_S"); } }

        /// <summary>Offline estimating</summary>
        [NotNull]
        public static string PRINT_ROOF_ANNOTATIONS { get { return RC.GetStr("PRINT_ROOF_ANNOTATIONS"); } }

        /// <summary>bug 26493</summary>
        [NotNull]
        public static string PRINT_EXISTING_USING_DEFAULT { get { return RC.GetStr("PRINT_EXISTING_USING_DEFAULT"); } }

        /// <summary>bug 26493</summary>
        [NotNull]
        public static string PRINT_PROPOSED_USING_DEFAULT { get { return RC.GetStr("PRINT_PROPOSED_USING_DEFAULT"); } }

        /// <summary>Edit button label</summary>
        [NotNull]
        public static string EDIT_DEFAULT_VIEW { get { return RC.GetStr("EDIT_DEFAULT_VIEW"); } }

        /// <summary>Offline estimating</summary>
        [NotNull]
        public static string VIEWS { get { return RC.GetStr("VIEWS"); } }

        /// <summary>bug 26543</summary>
        [NotNull]
        public static string PRINT_WITHOUT_DIMENSIONS { get { return RC.GetStr("PRINT_WITHOUT_DIMENSIONS"); } }

        /// <summary>Service Menu</summary>
        [NotNull]
        public static string FILES_DOCUMENTS_SENT_TO { get { return RC.GetStr("FILES_DOCUMENTS_SENT_TO"); } }

        /// <summary>Service Menu</summary>
        [NotNull]
        public static string FILES_DOCUMENTS_RECEIVED_FROM { get { return RC.GetStr("FILES_DOCUMENTS_RECEIVED_FROM"); } }

        /// <summary>BUG 28046</summary>
        [NotNull]
        public static string PURCHASE_ESTIMATE { get { return RC.GetStr("PURCHASE_ESTIMATE"); } }

        /// <summary>Service Menu Company Info CMD Header: Bug 25967</summary>
        [NotNull]
        public static string COMPANY_ACCOUNT_INFO { get { return RC.GetStr("COMPANY_ACCOUNT_INFO"); } }

        /// <summary>Service Menu Xact login screen</summary>
        [NotNull]
        public static string PRODUCT_KEY_CODE1 { get { return RC.GetStr("PRODUCT_KEY_CODE1"); } }

        // Service Menu Service Markets
        /// <summary>
        /// PAY_PER_ESTIMATE
        /// </summary>
        [NotNull]
        public static string PAY_PER_ESTIMATE { get { return RC.GetStr("PAY_PER_ESTIMATE"); } }

        // Service Menu Reorganize Panel
        /// <summary>
        /// EXPRESS_VIEW
        /// </summary>
        [NotNull]
        public static string EXPRESS_VIEW { get { return RC.GetStr("EXPRESS_VIEW"); } }

        /// <summary>
        /// USE_EXPRESS_VIEW
        /// </summary>
        [NotNull]
        public static string USE_EXPRESS_VIEW { get { return RC.GetStr("USE_EXPRESS_VIEW"); } }

        /// <summary>
        /// SETS_THE_FILL_COLOR_BEHIND
        /// </summary>
        [NotNull]
        public static string SETS_THE_FILL_COLOR_BEHIND { get { return RC.GetStr("SETS_THE_FILL_COLOR_BEHIND"); } }

        /// <summary>
        /// SETS_THE_THICKNESS_OF_THE
        /// </summary>
        [NotNull]
        public static string SETS_THE_THICKNESS_OF_THE { get { return RC.GetStr("SETS_THE_THICKNESS_OF_THE"); } }

        /// <summary>
        /// SETS_THE_OPACITY_OF_THE
        /// </summary>
        [NotNull]
        public static string SETS_THE_OPACITY_OF_THE { get { return RC.GetStr("SETS_THE_OPACITY_OF_THE"); } }

        // Graphing
        /// <summary>
        /// XWADMIN_STATISTICS_CHART_DESCRIPTION
        /// </summary>
        [NotNull]
        public static string XWADMIN_STATISTICS_CHART_DESCRIPTION { get { return RC.GetStr("XWADMIN_STATISTICS_CHART_DESCRIPTION"); } }

        /// <summary>
        /// AUTOMATIC
        /// </summary>
        [NotNull]
        public static string AUTOMATIC { get { return RC.GetStr("AUTOMATIC"); } }

        /// <summary>
        /// THEME_COLORS
        /// </summary>
        [NotNull]
        public static string THEME_COLORS { get { return RC.GetStr("THEME_COLORS"); } }

        /// <summary>
        /// STANDARD_COLORS
        /// </summary>
        [NotNull]
        public static string STANDARD_COLORS { get { return RC.GetStr("STANDARD_COLORS"); } }

        /// <summary>
        /// NO_FILL
        /// </summary>
        [NotNull]
        public static string NO_FILL { get { return RC.GetStr("NO_FILL"); } }

        /// <summary>
        /// NEED_CHKPNT_PL_FOR_VARIATION_RPT
        /// </summary>
        [NotNull]
        public static string NEED_CHKPNT_PL_FOR_VARIATION_RPT { get { return RC.GetStr("NEED_CHKPNT_PL_FOR_VARIATION_RPT"); } }

        // XC
        /// <summary>
        /// Vendor grid column name
        /// </summary>
        [NotNull]
        public static string VENDOR { get { return RC.GetStr("VENDOR"); } }

        /// <summary>
        /// XC messages likes, NO ITEMS FOUND USING THE XACTCONTENTS
        /// </summary>
        [NotNull]
        public static string _ITEM_USING_THE_XACTCONTENTS { get { return RC.GetStr("_ITEM_USING_THE_XACTCONTENTS"); } }

        /// <summary>
        /// GENERAL QUOTE in estimate grid.
        /// </summary>
        [NotNull]
        public static string GENERAL_QUOTE { get { return RC.GetStr("GENERAL_QUOTE"); } }

        /// <summary>
        /// XC messages likes, NO ITEMS FOUND USING THE PRICE LIST
        /// </summary>
        [NotNull]
        public static string _ITEM_USING_THE_PRICE_LIST { get { return RC.GetStr("_ITEM_USING_THE_PRICE_LIST"); } }

        /// <summary>
        /// THE PRICE LISTED IN THE
        /// </summary>
        [NotNull]
        public static string THE_PRICE_LISTED_IN { get { return RC.GetStr("THE_PRICE_LISTED_IN"); } }

        /// <summary>
        /// SEARCH BY FEATURE DID NOT
        /// </summary>
        [NotNull]
        public static string SEARCH_BY_FEATURE_DID_NOT { get { return RC.GetStr("SEARCH_BY_FEATURE_DID_NOT"); } }

        /// <summary>
        /// Collecting fedback label from XC Help Drop down.
        /// </summary>
        [NotNull]
        public static string OTHER_COMMENTS { get { return RC.GetStr("OTHER_COMMENTS"); } }

        /// <summary>
        /// Collecting fedback label from XC Help Drop down.
        /// </summary>
        [NotNull]
        public static string SEND_FEEDBACK_ANONYMOUSLY { get { return RC.GetStr("SEND_FEEDBACK_ANONYMOUSLY"); } }

        /// <summary>
        /// Collecting fedback label from XC Help Drop down.
        /// </summary>
        [NotNull]
        public static string XACTCONTENTS_SEARCH_FEEDBACK { get { return RC.GetStr("XACTCONTENTS_SEARCH_FEEDBACK"); } }

        /// <summary>
        /// SYMBOLS
        /// </summary>
        [NotNull]
        public static string SYMBOLS { get { return RC.GetStr("SYMBOLS"); } }

        // Me&M Offline
        [NotNull]
        public static string SELECT_A_SEARCH_PROVIDER_FROM { get { return RC.GetStr("SELECT_A_SEARCH_PROVIDER_FROM"); } }

        /// <summary>
        /// Like every label in this class, the getter calls RC.GetStr again on each read and keeps
        /// nothing between reads, so callers get the text for whatever language the resources hold
        /// at that moment. A form that copies the value once into a control will not pick up a
        /// later language change unless it reads the property again.
        /// </summary>
        [NotNull]
        public static string PROVIDER { get { return RC.GetStr("PROVIDER"); } }

        /// <summary>
        /// The key passed to RC.GetStr is a literal copied from the property name, and nothing ties
        /// the two together. Renaming this property leaves the lookup key "LOCATION1" in place,
        /// while changing only the literal breaks the lookup for every caller, so keep the key and
        /// the resource entry in step. The trailing digit belongs to the key itself and has to
        /// stay.
        /// </summary>
        [NotNull]
        public static string LOCATION1 { get { return RC.GetStr("LOCATION1"); } }

        /// <summary>
        /// The NotNull attribute marks a contract that this getter returns a string and never null,
        /// and callers may use the result without a null check. That rests on RC.GetStr honouring
        /// the same rule, because this body adds no fallback of its own. Any replacement getter
        /// must keep that guarantee, for example by returning an empty string rather than null.
        /// </summary>
        [NotNull]
        public static string LOADING1 { get { return RC.GetStr("LOADING1"); } }

        /// <summary>
        /// Purchasing Screen Label
        /// </summary>
        [NotNull]
        public static string PURCHASES { get { return RC.GetStr("PURCHASES"); } }

        /// <summary>
        /// Purchasing Screen Label
        /// </summary>
        [NotNull]
        public static string SUBTOTAL1 { get { return RC.GetStr("SUBTOTAL1"); } }

        /// <summary>
        /// Purchasing Screen Label
        /// </summary>
        [NotNull]
        public static string TAXES1 { get { return RC.GetStr("TAXES1"); } }

        /// <summary>Purchase Order Label - Bug 27313</summary>
        [NotNull]
        public static string SUBMIT_ORDER { get { return RC.GetStr("SUBMIT_ORDER"); } }

        /// <summary>Purchase Order Label - Bug 27313</summary>
        [NotNull]
        public static string PURCHASE_OPTIONS { get { return RC.GetStr("PURCHASE_OPTIONS"); } }

        /// <summary>Purchase Order Label - Bug 27313</summary>
        [NotNull]
        public static string PAYMENT_INFORMATION { get { return RC.GetStr("PAYMENT_INFORMATION"); } }

        /// <summary>Purchase Order Label - Bug 27313</summary>
        [NotNull]
        public static string PAYMENT_METHOD { get { return RC.GetStr("PAYMENT_METHOD"); } }

        /// <summary>Purchase Order Label - Bug 27313</summary>
        [NotNull]
        public static string CARD_NUMBER { get { return RC.GetStr("CARD_NUMBER"); } }

        /// <summary>Purchase Order Label - Bug 27313</summary>
        [NotNull]
        public static string EXPIRATION_DATE1 { get { return RC.GetStr("EXPIRATION_DATE1"); } }

        /// <summary>Purchase Order Label - Bug 27313</summary>
        [NotNull]
        public static string NAME_AS_IT_APPEARS_ON_CARD { get { return RC.GetStr("NAME_AS_IT_APPEARS_ON_CARD"); } }

        /// <summary>Purchase Order Label - Bug 27313</summary>
        [NotNull]
        public static string BILLING_ADDRESS { get { return RC.GetStr("BILLING_ADDRESS"); } }

        /// <summary>Purchase Order Label - Bug 27313</summary>
        [NotNull]
        public static string ADDRESS1 { get { return RC.GetStr("ADDRESS1"); } }

        /// <summary>Purchase Order Label - Bug 27313</summary>
        [NotNull]
        public static string CITY2 { get { return RC.GetStr("CITY2"); } }

        /// <summary>Purchase Order Label - Bug 27313</summary>
        [NotNull]
        public static string STATE_PROVINCE1 { get { return RC.GetStr("STATE_PROVINCE1"); } }

        /// <summary>Purchase Order Label - Bug 27313</summary>
        [NotNull]
        public static string ZIP_POSTAL2 { get { return RC.GetStr("ZIP_POSTAL2"); } }

        /// <summary>Purchase Order Label - Bug 27313</summary>
        [NotNull]
        public static string PAYMENT_AGREEMENT { get { return RC.GetStr("PAYMENT_AGREEMENT"); } }

        /// <summary>Purchase Order Label - Bug 27313</summary>
        [NotNull]
        public static string _ALL_FIELDS_ARE_REQUIRED { get { return RC.GetStr("_ALL_FIELDS_ARE_REQUIRED"); } }

        /// <summary>Purchase Order Label - Bug 27313</summary>
        [NotNull]
        public static string ACCEPT { get { return RC.GetStr("ACCEPT"); } }

        /// <summary>Purchase Order Label - Bug 27313</summary>
        [NotNull]
        public static string DECLINE { get { return RC.GetStr("DECLINE"); } }
    };
}
