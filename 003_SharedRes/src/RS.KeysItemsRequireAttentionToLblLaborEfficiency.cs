using System;

namespace Shared.Res
{
	/// <summary> Shared level strings</summary>
	public static partial class RS
	{		
		/// <summary>Message indicating how many items require attention.</summary>
		public static string ITEMS_REQUIRE_ATTENTION_PLURAL( object arg0 ){ return RC.GetStr( "ITEMS_REQUIRE_ATTENTION_PLURAL", arg0 ); }
		/// <summary>Message indicating how many items require attention.</summary>
		public static string ITEMS_REQUIRE_YOUR_ATTENTION( object arg0 ){ return RC.GetStr( "ITEMS_REQUIRE_YOUR_ATTENTION", arg0 ); }
		
		/// <summary>{ITUNES_STORE_URL}</summary>
		public static string ITUNES_STORE_URL { get { return RC.GetStr( "ITUNES_STORE_URL" ); } }
		
		/// <summary>January</summary>
		public static string JANUARY { get { return RC.GetStr( "JANUARY" ); } }
		/// <summary>Labor Phases</summary>
		public static string JOB_TAX_TYPE { get { return RC.GetStr( "JOB_TAX_TYPE" ); } }
		/// <summary>Residential Estimate</summary>
		public static string JOB_TYPE { get { return RC.GetStr( "JOB_TYPE" ); } }
		/// <summary>July</summary>
		public static string JULY { get { return RC.GetStr( "JULY" ); } }
		/// <summary>June</summary>
		public static string JUNE { get { return RC.GetStr( "JUNE" ); } }
		
		/// <summary>Jurisdiction: {0}</summary>
		public static string JURISDICTION( object arg0 ){ return RC.GetStr( "JURISDICTION", arg0 ); }
		/// <summary>Prices</summary>
		public static string KEEP_PRICES { get { return RC.GetStr( "KEEP_PRICES" ); } }
		/// <summary>Keypad</summary>
		public static string KEYPAD { get { return RC.GetStr( "KEYPAD" ); } }
		/// <summary>L-Shaped</summary>
		public static string L_SHAPED { get { return RC.GetStr( "L_SHAPED" ); } }
		/// <summary>Labor Efficiency</summary>
		public static string LABOR_EFFECIENCY { get { return RC.GetStr( "LABOR_EFFECIENCY" ); } }
		/// <summary>Labor Minimum</summary>
		public static string LABOR_MINIMUM { get { return RC.GetStr( "LABOR_MINIMUM" ); } }
		/// <summary>Labor Minimums</summary>
		public static string LABOR_MINIMUMS { get { return RC.GetStr( "LABOR_MINIMUMS" ); } }
		/// <summary>Min</summary>
		public static string LABOR_MINIMUMS_SHORT { get { return RC.GetStr( "LABOR_MINIMUMS_SHORT" ); } }
		/// <summary>Select Language</summary>
		public static string LANGUAGE_SELECTION { get { return RC.GetStr( "LANGUAGE_SELECTION" ); } }
		/// <summary>Languages</summary>
		public static string LANGUAGES { get { return RC.GetStr( "LANGUAGES" ); } }
		/// <summary>Largest accelerations</summary>
		public static string LARGEST_ACCELERATIONS { get { return RC.GetStr( "LARGEST_ACCELERATIONS" ); } }
		/// <summary>Laser</summary>
		public static string LASER { get { return RC.GetStr( "LASER" ); } }
		/// <summary>Last Modified: {0}</summary>
		public static string LAST_MODIFIED { get { return RC.GetStr( "LAST_MODIFIED" ); } }
		/// <summary>Last Updated: {0}</summary>
		public static string LAST_UPDATED( object arg0 ){ return RC.GetStr( "LAST_UPDATED", arg0 ); }
		
		/// <summary>3D FORCE TOUCH</summary>
		public static string LBL_3D_FORCE_TOUCH { get { return RC.GetStr( "LBL_3D_FORCE_TOUCH" ); } }
		/// <summary>Act</summary>
		public static string LBL_ACT { get { return RC.GetStr( "LBL_ACT" ); } }
		/// <summary>Add Group</summary>
		public static string LBL_ADD_GROUP { get { return RC.GetStr( "LBL_ADD_GROUP" ); } }
		/// <summary>Add Items</summary>
		public static string LBL_ADD_ITEMS_TITLE { get { return RC.GetStr( "LBL_ADD_ITEMS_TITLE" ); } }
		/// <summary>Add Photo</summary>
		public static string LBL_ADD_PHOTO_TITLE { get { return RC.GetStr( "LBL_ADD_PHOTO_TITLE" ); } }
		/// <summary>Add Voice Note</summary>
		public static string LBL_ADD_VOICE_NOTE { get { return RC.GetStr( "LBL_ADD_VOICE_NOTE" ); } }
		/// <summary>Depreciate By (Default)</summary>
		public static string LBL_ADDONS_DEFAULT_DEPRECIATE_BY { get { return RC.GetStr( "LBL_ADDONS_DEFAULT_DEPRECIATE_BY" ); } }
		/// <summary>None</summary>
		public static string LBL_ADDONS_DEFAULT_DEPRECIATION_DEFAULT { get { return RC.GetStr( "LBL_ADDONS_DEFAULT_DEPRECIATION_DEFAULT" ); } }
		/// <summary>Depreciate By</summary>
		public static string LBL_ADDONS_DEFAULT_HEAD { get { return RC.GetStr( "LBL_ADDONS_DEFAULT_HEAD" ); } }
		/// <summary>Cumulative Only</summary>
		public static string LBL_ADDONS_OP_CUMULATIVE_OP { get { return RC.GetStr( "LBL_ADDONS_OP_CUMULATIVE_OP" ); } }
		/// <summary>Overhead & Profit</summary>
		public static string LBL_ADDONS_OP_HEAD { get { return RC.GetStr( "LBL_ADDONS_OP_HEAD" ); } }
		/// <summary>Overhead</summary>
		public static string LBL_ADDONS_OP_OVERHEAD { get { return RC.GetStr( "LBL_ADDONS_OP_OVERHEAD" ); } }
		/// <summary>Profit</summary>
		public static string LBL_ADDONS_OP_PROFIT { get { return RC.GetStr( "LBL_ADDONS_OP_PROFIT" ); } }
		/// <summary>Depreciation Maximums (%)
		///Material:</summary>
		public static string LBL_ADDONS_OPTIONS_DEPRECIATE_MATERIAL { get { return RC.GetStr( "LBL_ADDONS_OPTIONS_DEPRECIATE_MATERIAL" ); } }
		/// <summary>Non-Material</summary>
		public static string LBL_ADDONS_OPTIONS_DEPRECIATE_NONMATERIAL { get { return RC.GetStr( "LBL_ADDONS_OPTIONS_DEPRECIATE_NONMATERIAL" ); } }
		/// <summary>O&P</summary>
		public static string LBL_ADDONS_OPTIONS_DEPRECIATE_OP { get { return RC.GetStr( "LBL_ADDONS_OPTIONS_DEPRECIATE_OP" ); } }
		/// <summary>Material Removal</summary>
		public static string LBL_ADDONS_OPTIONS_DEPRECIATE_REMOVAL { get { return RC.GetStr( "LBL_ADDONS_OPTIONS_DEPRECIATE_REMOVAL" ); } }
		/// <summary>Sales Tax</summary>
		public static string LBL_ADDONS_OPTIONS_DEPRECIATE_SALES_TAX { get { return RC.GetStr( "LBL_ADDONS_OPTIONS_DEPRECIATE_SALES_TAX" ); } }
		/// <summary>Additional Options</summary>
		public static string LBL_ADDONS_OPTIONS_HEAD { get { return RC.GetStr( "LBL_ADDONS_OPTIONS_HEAD" ); } }
		/// <summary>Ignore Depreciation Less Than ($)</summary>
		public static string LBL_ADDONS_OPTIONS_IGNORE_LESS_THAN { get { return RC.GetStr( "LBL_ADDONS_OPTIONS_IGNORE_LESS_THAN" ); } }
		/// <summary>Max. Depreciation (%)</summary>
		public static string LBL_ADDONS_OPTIONS_MAX_DEPRECIATION { get { return RC.GetStr( "LBL_ADDONS_OPTIONS_MAX_DEPRECIATION" ); } }
		/// <summary>Address</summary>
		public static string LBL_ADDR { get { return RC.GetStr( "LBL_ADDR" ); } }
		/// <summary>City</summary>
		public static string LBL_ADDR_CITY { get { return RC.GetStr( "LBL_ADDR_CITY" ); } }
		/// <summary>Country</summary>
		public static string LBL_ADDR_COUNTRY { get { return RC.GetStr( "LBL_ADDR_COUNTRY" ); } }
		/// <summary>Province</summary>
		public static string LBL_ADDR_PROVINCE { get { return RC.GetStr( "LBL_ADDR_PROVINCE" ); } }
		/// <summary>State</summary>
		public static string LBL_ADDR_STATE { get { return RC.GetStr( "LBL_ADDR_STATE" ); } }
		/// <summary>Street</summary>
		public static string LBL_ADDR_STREET { get { return RC.GetStr( "LBL_ADDR_STREET" ); } }
		/// <summary>Other</summary>
		public static string LBL_ADDR_TYPE { get { return RC.GetStr( "LBL_ADDR_TYPE" ); } }
		/// <summary>Zip</summary>
		public static string LBL_ADDR_ZIP { get { return RC.GetStr( "LBL_ADDR_ZIP" ); } }
		/// <summary>Administrate Info</summary>
		public static string LBL_ADMIN_INFO_TITLE { get { return RC.GetStr( "LBL_ADMIN_INFO_TITLE" ); } }
		/// <summary>Age (years)</summary>
		public static string LBL_AGE_FROM_PURCHASE { get { return RC.GetStr( "LBL_AGE_FROM_PURCHASE" ); } }
		/// <summary>All users</summary>
		public static string LBL_ALL_USERS { get { return RC.GetStr( "LBL_ALL_USERS" ); } }
		/// <summary>Assigned Project List</summary>
		public static string LBL_ASSIGNED_PROJECT_LIST { get { return RC.GetStr( "LBL_ASSIGNED_PROJECT_LIST" ); } }
		/// <summary>Assignments</summary>
		public static string LBL_ASSIGNMENTS { get { return RC.GetStr( "LBL_ASSIGNMENTS" ); } }
		/// <summary>Sign In</summary>
		public static string LBL_AUTHENTICATE { get { return RC.GetStr( "LBL_AUTHENTICATE" ); } }
		/// <summary>Checking your login...</summary>
		public static string LBL_AUTHENTICATING { get { return RC.GetStr( "LBL_AUTHENTICATING" ); } }
		/// <summary>Available Projects</summary>
		public static string LBL_AVAIL_PROJ { get { return RC.GetStr( "LBL_AVAIL_PROJ" ); } }
		/// <summary>No projects available. Please try syncing.</summary>
		public static string LBL_AVAIL_PROJ_LIST_EMPTY { get { return RC.GetStr( "LBL_AVAIL_PROJ_LIST_EMPTY" ); } }
		/// <summary>Start Date</summary>
		public static string LBL_BEGIN_DATE { get { return RC.GetStr( "LBL_BEGIN_DATE" ); } }
		/// <summary>Calc</summary>
		public static string LBL_CALC { get { return RC.GetStr( "LBL_CALC" ); } }
		/// <summary>SELECT PRINTER</summary>
		public static string LBL_CHOOSE_PRINTER { get { return RC.GetStr( "LBL_CHOOSE_PRINTER" ); } }
		/// <summary>Claim Number</summary>
		public static string LBL_CLAIM { get { return RC.GetStr( "LBL_CLAIM" ); } }
		/// <summary>Claim Information</summary>
		public static string LBL_CLAIM_INFO { get { return RC.GetStr( "LBL_CLAIM_INFO" ); } }
		/// <summary>Clear Search</summary>
		public static string LBL_CLEAR_SEARCH { get { return RC.GetStr( "LBL_CLEAR_SEARCH" ); } }
		/// <summary>Closing Statement</summary>
		public static string LBL_CLOSING_STATEMENT { get { return RC.GetStr( "LBL_CLOSING_STATEMENT" ); } }
		/// <summary>Cloud Print Setup</summary>
		public static string LBL_CLOUDPRINT_SETUP { get { return RC.GetStr( "LBL_CLOUDPRINT_SETUP" ); } }
		/// <summary>Code</summary>
		public static string LBL_CODE { get { return RC.GetStr( "LBL_CODE" ); } }
		/// <summary>Company Header</summary>
		public static string LBL_COMPANY_HEADER { get { return RC.GetStr( "LBL_COMPANY_HEADER" ); } }
		/// <summary>Company Name</summary>
		public static string LBL_COMPANY_NAME { get { return RC.GetStr( "LBL_COMPANY_NAME" ); } }
		/// <summary>No company headers available. Please try syncing.</summary>
		public static string LBL_COMPANYHEADER_LIST_EMPTY { get { return RC.GetStr( "LBL_COMPANYHEADER_LIST_EMPTY" ); } }
		/// <summary>Claim Report</summary>
		public static string LBL_COMPLETED { get { return RC.GetStr( "LBL_COMPLETED" ); } }
		/// <summary>Coverage</summary>
		public static string LBL_COVERAGE { get { return RC.GetStr( "LBL_COVERAGE" ); } }
		/// <summary>All {0}</summary>
		public static string LBL_COVERAGE_ALL { get { return RC.GetStr( "LBL_COVERAGE_ALL" ); } }
		/// <summary>Apply To Deductible</summary>
		public static string LBL_COVERAGE_APPLY_DEDUCTIBLE { get { return RC.GetStr( "LBL_COVERAGE_APPLY_DEDUCTIBLE" ); } }
		/// <summary>Apply</summary>
		public static string LBL_COVERAGE_APPLY_LIMITS { get { return RC.GetStr( "LBL_COVERAGE_APPLY_LIMITS" ); } }
		/// <summary>Deductible</summary>
		public static string LBL_COVERAGE_DEDUCTIBLE { get { return RC.GetStr( "LBL_COVERAGE_DEDUCTIBLE" ); } }
		/// <summary>Deductible Amount</summary>
		public static string LBL_COVERAGE_DEDUCTIBLE_AMT { get { return RC.GetStr( "LBL_COVERAGE_DEDUCTIBLE_AMT" ); } }
		/// <summary>Limits Off</summary>
		public static string LBL_COVERAGE_LIMITS_OFF { get { return RC.GetStr( "LBL_COVERAGE_LIMITS_OFF" ); } }
		/// <summary>Limits On</summary>
		public static string LBL_COVERAGE_LIMITS_ON { get { return RC.GetStr( "LBL_COVERAGE_LIMITS_ON" ); } }
		/// <summary>Loss</summary>
		public static string LBL_COVERAGE_LOSS { get { return RC.GetStr( "LBL_COVERAGE_LOSS" ); } }
		/// <summary>Name</summary>
		public static string LBL_COVERAGE_NAME { get { return RC.GetStr( "LBL_COVERAGE_NAME" ); } }
		/// <summary>Name contents</summary>
		public static string LBL_COVERAGE_NAME_CONTENTS { get { return RC.GetStr( "LBL_COVERAGE_NAME_CONTENTS" ); } }
		/// <summary>Dwelling</summary>
		public static string LBL_COVERAGE_NAME_DWELLING { get { return RC.GetStr( "LBL_COVERAGE_NAME_DWELLING" ); } }
		/// <summary>Full summary name</summary>
		public static string LBL_COVERAGE_NAME_FULL { get { return RC.GetStr( "LBL_COVERAGE_NAME_FULL" ); } }
		/// <summary>Other</summary>
		public static string LBL_COVERAGE_NAME_OTHER { get { return RC.GetStr( "LBL_COVERAGE_NAME_OTHER" ); } }
		/// <summary>Policy Limit</summary>
		public static string LBL_COVERAGE_POLICY_LIMIT { get { return RC.GetStr( "LBL_COVERAGE_POLICY_LIMIT" ); } }
		/// <summary>Reserve</summary>
		public static string LBL_COVERAGE_RESERVE { get { return RC.GetStr( "LBL_COVERAGE_RESERVE" ); } }
		/// <summary>Specific</summary>
		public static string LBL_COVERAGE_SPECIFIC { get { return RC.GetStr( "LBL_COVERAGE_SPECIFIC" ); } }
		/// <summary>Title</summary>
		public static string LBL_COVERAGE_TITLE { get { return RC.GetStr( "LBL_COVERAGE_TITLE" ); } }
		/// <summary>Type</summary>
		public static string LBL_COVERAGE_TYPE { get { return RC.GetStr( "LBL_COVERAGE_TYPE" ); } }
		/// <summary>Type contents</summary>
		public static string LBL_COVERAGE_TYPE_CONTENTS { get { return RC.GetStr( "LBL_COVERAGE_TYPE_CONTENTS" ); } }
		/// <summary>Other</summary>
		public static string LBL_COVERAGE_TYPE_OTHER { get { return RC.GetStr( "LBL_COVERAGE_TYPE_OTHER" ); } }
		/// <summary>Struct.</summary>
		public static string LBL_COVERAGE_TYPE_STRUCTURAL { get { return RC.GetStr( "LBL_COVERAGE_TYPE_STRUCTURAL" ); } }
		/// <summary>Other Title</summary>
		public static string LBL_COVERAGE_TYPE_TITLE { get { return RC.GetStr( "LBL_COVERAGE_TYPE_TITLE" ); } }
		/// <summary>Coverages</summary>
		public static string LBL_COVERAGES_TITLE { get { return RC.GetStr( "LBL_COVERAGES_TITLE" ); } }
		/// <summary>Create New Scope</summary>
		public static string LBL_CREATE_NEW_SCOPE { get { return RC.GetStr( "LBL_CREATE_NEW_SCOPE" ); } }
		/// <summary>Create Scope</summary>
		public static string LBL_CREATE_SCOPE { get { return RC.GetStr( "LBL_CREATE_SCOPE" ); } }
		/// <summary>Created</summary>
		public static string LBL_CREATED { get { return RC.GetStr( "LBL_CREATED" ); } }
		/// <summary>Current User</summary>
		public static string LBL_CURRENT_USER { get { return RC.GetStr( "LBL_CURRENT_USER" ); } }
		/// <summary>Downloading files...</summary>
		public static string LBL_DATA_DOWNLOAD { get { return RC.GetStr( "LBL_DATA_DOWNLOAD" ); } }
		/// <summary>Updating records...</summary>
		public static string LBL_DATA_INIT { get { return RC.GetStr( "LBL_DATA_INIT" ); } }
		/// <summary>Importing Data...</summary>
		public static string LBL_DATA_PROCESSING { get { return RC.GetStr( "LBL_DATA_PROCESSING" ); } }
		/// <summary>Data Synchronization</summary>
		public static string LBL_DATA_SYNC_TITLE { get { return RC.GetStr( "LBL_DATA_SYNC_TITLE" ); } }
		/// <summary>Synchronizing data, this may take a few minutes</summary>
		public static string LBL_DATA_SYNC_WAIT { get { return RC.GetStr( "LBL_DATA_SYNC_WAIT" ); } }
		/// <summary>None</summary>
		public static string LBL_DATE_NONE { get { return RC.GetStr( "LBL_DATE_NONE" ); } }
		/// <summary>Dates</summary>
		public static string LBL_DATES_TITLE { get { return RC.GetStr( "LBL_DATES_TITLE" ); } }
		/// <summary>Loading database, please wait...</summary>
		public static string LBL_DB_LOADING { get { return RC.GetStr( "LBL_DB_LOADING" ); } }
		/// <summary>Loading report, please wait...</summary>
		public static string LBL_DB_LOADING_REPORTS { get { return RC.GetStr( "LBL_DB_LOADING_REPORTS" ); } }
		/// <summary>Default Profile</summary>
		public static string LBL_DEFAULT_PROFILE { get { return RC.GetStr( "LBL_DEFAULT_PROFILE" ); } }
		/// <summary>Delete Recording</summary>
		public static string LBL_DELETE_RECORDING { get { return RC.GetStr( "LBL_DELETE_RECORDING" ); } }
		/// <summary>Deprec. Amount</summary>
		public static string LBL_DEPRECIATE_AMT { get { return RC.GetStr( "LBL_DEPRECIATE_AMT" ); } }
		/// <summary>Depreciate By</summary>
		public static string LBL_DEPRECIATE_BY { get { return RC.GetStr( "LBL_DEPRECIATE_BY" ); } }
		/// <summary>Depr.</summary>
		public static string LBL_DEPRECIATION { get { return RC.GetStr( "LBL_DEPRECIATION" ); } }
		/// <summary>Description</summary>
		public static string LBL_DESCRIPTION { get { return RC.GetStr( "LBL_DESCRIPTION" ); } }
		/// <summary>Display Options</summary>
		public static string LBL_DISPLAY_OPTIONS { get { return RC.GetStr( "LBL_DISPLAY_OPTIONS" ); } }
		/// <summary>End Date</summary>
		public static string LBL_END_DATE { get { return RC.GetStr( "LBL_END_DATE" ); } }
		/// <summary>No records found, please try syncing.</summary>
		public static string LBL_ERROR_PREPARING_REPORT { get { return RC.GetStr( "LBL_ERROR_PREPARING_REPORT" ); } }
		/// <summary>Existing Xactnet Address</summary>
		public static string LBL_EXISTING_XACTNET_ADDRESS_TITLE { get { return RC.GetStr( "LBL_EXISTING_XACTNET_ADDRESS_TITLE" ); } }
		/// <summary>Extension</summary>
		public static string LBL_EXT { get { return RC.GetStr( "LBL_EXT" ); } }
		/// <summary>Ext.</summary>
		public static string LBL_EXTENSION_ABBREVIATION { get { return RC.GetStr( "LBL_EXTENSION_ABBREVIATION" ); } }
		/// <summary>Account</summary>
		public static string LBL_FIELD_ACCOUNT { get { return RC.GetStr( "LBL_FIELD_ACCOUNT" ); } }
		/// <summary>Account Type</summary>
		public static string LBL_FIELD_ACCOUNT_TYPE { get { return RC.GetStr( "LBL_FIELD_ACCOUNT_TYPE" ); } }
		/// <summary>City</summary>
		public static string LBL_FIELD_CITY { get { return RC.GetStr( "LBL_FIELD_CITY" ); } }
		/// <summary>Confirm Email</summary>
		public static string LBL_FIELD_CONFIRM_EMAIL { get { return RC.GetStr( "LBL_FIELD_CONFIRM_EMAIL" ); } }
		/// <summary>Contact</summary>
		public static string LBL_FIELD_CONTACT { get { return RC.GetStr( "LBL_FIELD_CONTACT" ); } }
		/// <summary>Country</summary>
		public static string LBL_FIELD_COUNTRY { get { return RC.GetStr( "LBL_FIELD_COUNTRY" ); } }
		/// <summary>Document</summary>
		public static string LBL_FIELD_DOCUMENT { get { return RC.GetStr( "LBL_FIELD_DOCUMENT" ); } }
		/// <summary>Email</summary>
		public static string LBL_FIELD_EMAIL { get { return RC.GetStr( "LBL_FIELD_EMAIL" ); } }
		/// <summary>Hint</summary>
		public static string LBL_FIELD_HINT { get { return RC.GetStr( "LBL_FIELD_HINT" ); } }
		/// <summary>Login</summary>
		public static string LBL_FIELD_LOGIN { get { return RC.GetStr( "LBL_FIELD_LOGIN" ); } }
		/// <summary>Name</summary>
		public static string LBL_FIELD_NAME { get { return RC.GetStr( "LBL_FIELD_NAME" ); } }
		/// <summary>Password</summary>
		public static string LBL_FIELD_PASSWORD { get { return RC.GetStr( "LBL_FIELD_PASSWORD" ); } }
		/// <summary>Primary</summary>
		public static string LBL_FIELD_PRIMARY { get { return RC.GetStr( "LBL_FIELD_PRIMARY" ); } }
		/// <summary>Printer</summary>
		public static string LBL_FIELD_PRINTER { get { return RC.GetStr( "LBL_FIELD_PRINTER" ); } }
		/// <summary>State</summary>
		public static string LBL_FIELD_STATE { get { return RC.GetStr( "LBL_FIELD_STATE" ); } }
		/// <summary>Street</summary>
		public static string LBL_FIELD_STREET { get { return RC.GetStr( "LBL_FIELD_STREET" ); } }
		/// <summary>User Name</summary>
		public static string LBL_FIELD_USER_NAME { get { return RC.GetStr( "LBL_FIELD_USER_NAME" ); } }
		/// <summary>Xactnet Address</summary>
		public static string LBL_FIELD_XACTNET_ADDRESS { get { return RC.GetStr( "LBL_FIELD_XACTNET_ADDRESS" ); } }
		/// <summary>Zip</summary>
		public static string LBL_FIELD_ZIP { get { return RC.GetStr( "LBL_FIELD_ZIP" ); } }
		/// <summary>Filter By Date</summary>
		public static string LBL_FILTER_DATES { get { return RC.GetStr( "LBL_FILTER_DATES" ); } }
		/// <summary>Filters: None</summary>
		public static string LBL_FILTER_NONE { get { return RC.GetStr( "LBL_FILTER_NONE" ); } }
		/// <summary>Filter Options</summary>
		public static string LBL_FILTER_OPTIONS { get { return RC.GetStr( "LBL_FILTER_OPTIONS" ); } }
		/// <summary>Filter By Profiles</summary>
		public static string LBL_FILTER_PROFILES { get { return RC.GetStr( "LBL_FILTER_PROFILES" ); } }
		/// <summary>Group Name</summary>
		public static string LBL_GROUP_NAME { get { return RC.GetStr( "LBL_GROUP_NAME" ); } }
		/// <summary>Grouped Items</summary>
		public static string LBL_GROUPED_ITEMS { get { return RC.GetStr( "LBL_GROUPED_ITEMS" ); } }
		/// <summary>Header</summary>
		public static string LBL_HEADER { get { return RC.GetStr( "LBL_HEADER" ); } }
		/// <summary>Home</summary>
		public static string LBL_HOME { get { return RC.GetStr( "LBL_HOME" ); } }
		/// <summary>Image</summary>
		public static string LBL_IMAGE { get { return RC.GetStr( "LBL_IMAGE" ); } }
		/// <summary>In Progress</summary>
		public static string LBL_IN_PROGRESS { get { return RC.GetStr( "LBL_IN_PROGRESS" ); } }
		/// <summary>Info</summary>
		public static string LBL_INFO { get { return RC.GetStr( "LBL_INFO" ); } }
		/// <summary>Info</summary>
		public static string LBL_INFO_NAV { get { return RC.GetStr( "LBL_INFO_NAV" ); } }
		/// <summary>Insured Information</summary>
		public static string LBL_INSURED_INFO { get { return RC.GetStr( "LBL_INSURED_INFO" ); } }
		/// <summary>Nothing added!  Please tap Add Item to add something.</summary>
		public static string LBL_ITEMS_LIST_EMPTY { get { return RC.GetStr( "LBL_ITEMS_LIST_EMPTY" ); } }
		/// <summary>No items found using that criteria.</summary>
		public static string LBL_ITEMS_LIST_EMPTY_FILTER { get { return RC.GetStr( "LBL_ITEMS_LIST_EMPTY_FILTER" ); } }
		/// <summary>Items</summary>
		public static string LBL_ITEMS_LIST_TITLE { get { return RC.GetStr( "LBL_ITEMS_LIST_TITLE" ); } }
		/// <summary>Labor Eff.</summary>
		public static string LBL_LABOR_EFFICIENCY { get { return RC.GetStr( "LBL_LABOR_EFFICIENCY" ); } }
		
    } // class
} // namespace
