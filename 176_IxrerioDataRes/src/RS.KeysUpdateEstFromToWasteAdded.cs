using Core.Sys;

namespace Ixrerio.Data.Res {

	/// <summary>
	/// Resource string accessor.
	/// </summary>
	public static partial class RS { // resource strings -- separate static class so we don't pollute the Res namespace with mixed accessors for strings and object

		/// <summary>Estimate has been updated from imported collection tree.</summary>
		[NotNull]
		public static string UPDATE_EST_FROM_COLLECT => RC.GetStr("UPDATE_EST_FROM_COLLECT");

		/// <summary>Estimate has been updated from copy estimate.</summary>
		[NotNull]
		public static string UPDATE_EST_FROM_COPY_ESTIMATE => RC.GetStr("UPDATE_EST_FROM_COPY_ESTIMATE");

		/// <summary>Estimate has been updated from data transfer.</summary>
		[NotNull]
		public static string UPDATE_EST_FROM_DATA_TRANSFER => RC.GetStr("UPDATE_EST_FROM_DATA_TRANSFER");

		/// <summary>Estimate has been updated from saving tree.</summary>
		[NotNull]
		public static string UPDATE_EST_FROM_SAVE => RC.GetStr("UPDATE_EST_FROM_SAVE");

		/// <summary>Estimate has been updated from saving project info.</summary>
		[NotNull]
		public static string UPDATE_EST_FROM_SAVE_PROJ_INFO => RC.GetStr("UPDATE_EST_FROM_SAVE_PROJ_INFO");

		/// <summary>Estimate has been updated from smart object.</summary>
		[NotNull]
		public static string UPDATE_EST_FROM_SMART_OBJECT => RC.GetStr("UPDATE_EST_FROM_SMART_OBJECT");

		/// <summary>File has been updated from smart object.</summary>
		[NotNull]
		public static string UPDATE_FILE_FROM_SMART_OBJECT => RC.GetStr("UPDATE_FILE_FROM_SMART_OBJECT");

		/// <summary>Updates file header information from estimate information.</summary>
		[NotNull]
		public static string UPDATE_INFORMATION => RC.GetStr("UPDATE_INFORMATION");

		/// <summary>Updates selected item button.</summary>
		[NotNull]
		public static string UPDATE_ITEM_BUTTON => RC.GetStr("UPDATE_ITEM_BUTTON");

		/// <summary>Updates limit information.</summary>
		[NotNull]
		public static string UPDATE_LIMIT => RC.GetStr("UPDATE_LIMIT");

		/// <summary>Updates selected item list.</summary>
		[NotNull]
		public static string UPDATE_LIMIT_ITEMS => RC.GetStr("UPDATE_LIMIT_ITEMS");

		/// <summary>Update item list.</summary>
		[NotNull]
		public static string UPDATE_LIST => RC.GetStr("UPDATE_LIST");

		/// <summary>Objects have been copied from smart object.</summary>
		[NotNull]
		public static string UPDATE_OBJECTS_COPIED => RC.GetStr("UPDATE_OBJECTS_COPIED");

		/// <summary>Price list has been updated from category save.</summary>
		[NotNull]
		public static string UPDATE_PL_FROM_CATEGORY_SAVE => RC.GetStr("UPDATE_PL_FROM_CATEGORY_SAVE");

		/// <summary>Price list has been updated from compare/merge.</summary>
		[NotNull]
		public static string UPDATE_PL_FROM_COMPARE_MERGE => RC.GetStr("UPDATE_PL_FROM_COMPARE_MERGE");

		/// <summary>Price list has been updated from modification.</summary>
		[NotNull]
		public static string UPDATE_PL_FROM_EST_MODIFICATION => RC.GetStr("UPDATE_PL_FROM_EST_MODIFICATION");

		/// <summary>Price list has been updated from change factor component prices.</summary>
		[NotNull]
		public static string UPDATE_PL_FROM_FACTOR_COMPONENT_PRICES => RC.GetStr("UPDATE_PL_FROM_FACTOR_COMPONENT_PRICES");

		/// <summary>Price list has been updated from change factor unit prices.</summary>
		[NotNull]
		public static string UPDATE_PL_FROM_FACTOR_UNIT_PRICES => RC.GetStr("UPDATE_PL_FROM_FACTOR_UNIT_PRICES");

		/// <summary>Price list has been updated from import.</summary>
		[NotNull]
		public static string UPDATE_PL_FROM_IMPORT => RC.GetStr("UPDATE_PL_FROM_IMPORT");

		/// <summary>Price list has been updated from save.</summary>
		[NotNull]
		public static string UPDATE_PL_FROM_SAVE => RC.GetStr("UPDATE_PL_FROM_SAVE");

		/// <summary>Price list has been updated from smart object.</summary>
		[NotNull]
		public static string UPDATE_PL_FROM_SMART_OBJECT => RC.GetStr("UPDATE_PL_FROM_SMART_OBJECT");

		/// <summary>Updates task item information.</summary>
		[NotNull]
		public static string UPDATE_SCHEDULE => RC.GetStr("UPDATE_SCHEDULE");

		/// <summary>Coverage amount must be updated manually to equal the limit amount.</summary>
		[NotNull]
		public static string UPDATE_SUBLIMIT_COVERAGE_MESSAGE => RC.GetStr("UPDATE_SUBLIMIT_COVERAGE_MESSAGE");

		/// <summary>A list of pricelist updates that are currently missing.</summary>
		[NotNull]
		public static string UPGRADE_LT_ORIG => RC.GetStr("UPGRADE_LT_ORIG");

		/// <summary>Upgrade lt. orig... in multiple, upgrade lt. orig... in a single estimate will call this method.</summary>
		[NotNull]
		public static string UPGRADE_LT_ORIG_MULT_SINGLE([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3) => RC.GetStr("UPGRADE_LT_ORIG_MULT_SINGLE", arg0, arg1, arg2, arg3);

		/// <summary>Upgrade an estimate's lt. orig... values from this pricelist., upgrade an estimate's lt. orig... values from {0} pricelists will call this method.</summary>
		[NotNull]
		public static string UPGRADE_LT_ORIG_SINGLE_MULT([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3) => RC.GetStr("UPGRADE_LT_ORIG_SINGLE_MULT", arg0, arg1, arg2, arg3);

		/// <summary>Upgrade an estimate's lt. orig... values from {0}., upgrade an estimate's lt. orig... values from {0} will call this method.</summary>
		[NotNull]
		public static string UPGRADE_LT_ORIG_SINGLE_SINGLE([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3) => RC.GetStr("UPGRADE_LT_ORIG_SINGLE_SINGLE", arg0, arg1, arg2, arg3);

		/// <summary>When upgrading a section, notes will initially be blank.</summary>
		[NotNull]
		public static string UPGRADE_NOTE_NO_ASSOCIATIONS => RC.GetStr("UPGRADE_NOTE_NO_ASSOCIATIONS");

		/// <summary>PWI is not an allowed estimate type, &lt;br /&gt; during the upgrade process, notes will initially be blank.</summary>
		[NotNull]
		public static string UPGRADE_NOTE_PWI_NO_ASSOCIATIONS => RC.GetStr("UPGRADE_NOTE_PWI_NO_ASSOCIATIONS");

		/// <summary>PWI is not an allowed estimate type, &lt;br /&gt; during the upgrade process, notes will initially be  {0}.</summary>
		[NotNull]
		public static string UPGRADE_NOTE_PWI_W_ASSOCIATIONS([NotNull] object arg0) => RC.GetStr("UPGRADE_NOTE_PWI_W_ASSOCIATIONS", arg0);

		/// <summary>When upgrading a section, notes chosen were {0}.</summary>
		[NotNull]
		public static string UPGRADE_NOTE_W_ASSOCIATIONS([NotNull] object arg0) => RC.GetStr("UPGRADE_NOTE_W_ASSOCIATIONS", arg0);

		/// <summary>&lt;center&gt;&lt;b&gt;WARNING:&lt;/b&gt;&lt;br&gt;Upgrading price table may result in changes to prices.&lt;br /&gt; Verify prices after upgrading!&lt;/center&gt;.</summary>
		[NotNull]
		public static string UPGRADE_PT_WARNING => RC.GetStr("UPGRADE_PT_WARNING");

		/// <summary>Transmit activity.</summary>
		[NotNull]
		public static string UPLOAD_ACTIVITY_DIARY => RC.GetStr("UPLOAD_ACTIVITY_DIARY");

		/// <summary>Upload interval must be a value equal to or greater than zero that is evenly divisible into 30.</summary>
		[NotNull]
		public static string UPLOAD_INTERVAL_BETWEEN_ZERO_THIRTY => RC.GetStr("UPLOAD_INTERVAL_BETWEEN_ZERO_THIRTY");

		/// <summary>Project&lt;br&gt;Upload.</summary>
		[NotNull]
		public static string UPLOAD_PROJ_MENU => RC.GetStr("UPLOAD_PROJ_MENU");

		/// <summary>Could not load upload grid options from database, defaulting to static values.</summary>
		[NotNull]
		public static string UPLOAD_REPORT_LOAD_FAIL => RC.GetStr("UPLOAD_REPORT_LOAD_FAIL");

		/// <summary>Estimating files found for reports.</summary>
		[NotNull]
		public static string UPLOAD_REPORTS => RC.GetStr("UPLOAD_REPORTS");

		/// <summary>Uploading document, please wait.</summary>
		[NotNull]
		public static string UPLOADING_DOCUMENTS => RC.GetStr("UPLOADING_DOCUMENTS");

		/// <summary>Overall roof length:.</summary>
		[NotNull]
		public static string UPPER_ROOF_LENGTH_LABEL => RC.GetStr("UPPER_ROOF_LENGTH_LABEL");

		/// <summary>Overall roof width:.</summary>
		[NotNull]
		public static string UPPER_ROOF_WIDTH_LABEL => RC.GetStr("UPPER_ROOF_WIDTH_LABEL");

		/// <summary>Upper slope width:.</summary>
		[NotNull]
		public static string UPPER_SLOPE_WIDTH_LABEL => RC.GetStr("UPPER_SLOPE_WIDTH_LABEL");

		/// <summary>United States.</summary>
		[NotNull]
		public static string USA => RC.GetStr("USA");

		/// <summary>Used as the baseline.</summary>
		[NotNull]
		public static string USE_AS_BASELINE => RC.GetStr("USE_AS_BASELINE");

		/// <summary>Item Defaults.</summary>
		[NotNull]
		public static string USE_GROUPING_DEFAULTS => RC.GetStr("USE_GROUPING_DEFAULTS");

		/// <summary>Header.</summary>
		[NotNull]
		public static string USE_HEADER => RC.GetStr("USE_HEADER");

		/// <summary>User cancelled.</summary>
		[NotNull]
		public static string USER_CANCELLED => RC.GetStr("USER_CANCELLED");

		/// <summary>User cancelled data update.</summary>
		[NotNull]
		public static string USER_CANCELLED_DATA_UPDATE => RC.GetStr("USER_CANCELLED_DATA_UPDATE");

		/// <summary>User cancelled program update.</summary>
		[NotNull]
		public static string USER_CANCELLED_PROGRAM_UPDATE => RC.GetStr("USER_CANCELLED_PROGRAM_UPDATE");

		/// <summary>User information already exists.</summary>
		[NotNull]
		public static string USER_INFORMATION_ALTERNATE_LOGIN_ALREADY_EXISTS => RC.GetStr("USER_INFORMATION_ALTERNATE_LOGIN_ALREADY_EXISTS");

		/// <summary>Checking code uniqueness, please wait.</summary>
		[NotNull]
		public static string USER_INFORMATION_BUSY_CHECKING_CODE_AVAILABILITY => RC.GetStr("USER_INFORMATION_BUSY_CHECKING_CODE_AVAILABILITY");

		/// <summary>Saving user information, please wait.</summary>
		[NotNull]
		public static string USER_INFORMATION_BUSY_SAVING => RC.GetStr("USER_INFORMATION_BUSY_SAVING");

		/// <summary>User code already exists.</summary>
		[NotNull]
		public static string USER_INFORMATION_CODE_ALREADY_EXISTS => RC.GetStr("USER_INFORMATION_CODE_ALREADY_EXISTS");

		/// <summary>User does not have a code.</summary>
		[NotNull]
		public static string USER_INFORMATION_CODE_EMPTY => RC.GetStr("USER_INFORMATION_CODE_EMPTY");

		/// <summary>User email already exists.</summary>
		[NotNull]
		public static string USER_INFORMATION_EMAIL_ALREADY_EXISTS => RC.GetStr("USER_INFORMATION_EMAIL_ALREADY_EXISTS");

		/// <summary>User does not have an email address.</summary>
		[NotNull]
		public static string USER_INFORMATION_EMAIL_EMPTY => RC.GetStr("USER_INFORMATION_EMAIL_EMPTY");

		/// <summary>Error during user information save procedure.</summary>
		[NotNull]
		public static string USER_INFORMATION_ERROR => RC.GetStr("USER_INFORMATION_ERROR");

		/// <summary>Selected address groups:.</summary>
		[NotNull]
		public static string USER_INFORMATION_LABEL_ADDRESS_GROUPS => RC.GetStr("USER_INFORMATION_LABEL_ADDRESS_GROUPS");

		/// <summary>Code:.</summary>
		[NotNull]
		public static string USER_INFORMATION_LABEL_CODE => RC.GetStr("USER_INFORMATION_LABEL_CODE");

		/// <summary>Email address:.</summary>
		[NotNull]
		public static string USER_INFORMATION_LABEL_EMAIL => RC.GetStr("USER_INFORMATION_LABEL_EMAIL");

		/// <summary>Name:.</summary>
		[NotNull]
		public static string USER_INFORMATION_LABEL_NAME => RC.GetStr("USER_INFORMATION_LABEL_NAME");

		/// <summary>Selected security groups:.</summary>
		[NotNull]
		public static string USER_INFORMATION_LABEL_SECURITY_GROUPS => RC.GetStr("USER_INFORMATION_LABEL_SECURITY_GROUPS");

		/// <summary>Title:.</summary>
		[NotNull]
		public static string USER_INFORMATION_LABEL_TITLE => RC.GetStr("USER_INFORMATION_LABEL_TITLE");

		/// <summary>XactNet address:.</summary>
		[NotNull]
		public static string USER_INFORMATION_LABEL_XACTNET_ADDRESS => RC.GetStr("USER_INFORMATION_LABEL_XACTNET_ADDRESS");

		/// <summary>User does not have a name.</summary>
		[NotNull]
		public static string USER_INFORMATION_NAME_EMPTY => RC.GetStr("USER_INFORMATION_NAME_EMPTY");

		/// <summary>User Information.</summary>
		[NotNull]
		public static string USER_INFORMATION_WINDOW_TITLE => RC.GetStr("USER_INFORMATION_WINDOW_TITLE");

		/// <summary>Jalterel ID is blank.</summary>
		[NotNull]
		public static string USER_INFORMATION_XID_EMPTY => RC.GetStr("USER_INFORMATION_XID_EMPTY");

		/// <summary>The Jalterel ID provided is not in a valid format/. Please correct this value and retry the save./&lt;br /&gt;When entering an Jalterel ID value, you must follow these rules:/   1. The ID must be no greater than 6 characters&lt;br /&gt;/   2. If more than one IXRERIO user object will have this identifier, append 01,02, and so on to the value, up to a maximum of 09.&lt;br /&gt;.</summary>
		[NotNull]
		public static string USER_INFORMATION_XID_INVALID => RC.GetStr("USER_INFORMATION_XID_INVALID");

		/// <summary>{0} was not found in local database.</summary>
		[NotNull]
		public static string USER_NOT_FOUND_IN_LOCAL_DATABASE([NotNull] object arg0) => RC.GetStr("USER_NOT_FOUND_IN_LOCAL_DATABASE", arg0);

		/// <summary>{0} was not found on remote server.</summary>
		[NotNull]
		public static string USER_NOT_FOUND_ON_REMOTE_SERVER([NotNull] object arg0) => RC.GetStr("USER_NOT_FOUND_ON_REMOTE_SERVER", arg0);

		/// <summary>{0} was reset.</summary>
		[NotNull]
		public static string USER_RESET([NotNull] object arg0) => RC.GetStr("USER_RESET", arg0);

		/// <summary>Code: {0},&lt;br /&gt;Serial Number: {1}.</summary>
		[NotNull]
		public static string USER_SL_LICENSE_DATA([NotNull] object arg0, [NotNull] object arg1) => RC.GetStr("USER_SL_LICENSE_DATA", arg0, arg1);

		/// <summary>V.</summary>
		[NotNull]
		public static string V => RC.GetStr("V");

		/// <summary>V Desc.</summary>
		[NotNull]
		public static string V_DESC => RC.GetStr("V_DESC");

		/// <summary>Vacation Overlap.</summary>
		[NotNull]
		public static string VACATION_OVERLAP => RC.GetStr("VACATION_OVERLAP");

		/// <summary>Valid.</summary>
		[NotNull]
		public static string VALID => RC.GetStr("VALID");

		/// <summary>Valid checkpoint details are not found.</summary>
		[NotNull]
		public static string VALID_CHECKPOINT_PL_NOT_FOUND => RC.GetStr("VALID_CHECKPOINT_PL_NOT_FOUND");

		/// <summary>Agricultural Valuation Report.</summary>
		[NotNull]
		public static string VALUATION_AGRICULTURAL => RC.GetStr("VALUATION_AGRICULTURAL");

		/// <summary>Unable to create new valuation report from “{0}” because the variables for the estimate section have unsaved changes that would get lost.&lt;br /&gt;Close the variables file with the unsaved changes and try again.&lt;br /&gt;&lt;br /&gt;Locked file: “{0}”.</summary>
		[NotNull]
		public static string VALUATION_CANNOT_BE_CREATED([NotNull] object arg0) => RC.GetStr("VALUATION_CANNOT_BE_CREATED", arg0);

		/// <summary>Commercial Valuation Report.</summary>
		[NotNull]
		public static string VALUATION_COMMERCIAL => RC.GetStr("VALUATION_COMMERCIAL");

		/// <summary>Condominium BWI Valuation Report.</summary>
		[NotNull]
		public static string VALUATION_CONDO_BWI => RC.GetStr("VALUATION_CONDO_BWI");

		/// <summary>Valuation ID {0} has been converted to use $ precision from %.</summary>
		[NotNull]
		public static string VALUATION_HAS_BEEN_CONVERTED => RC.GetStr("VALUATION_HAS_BEEN_CONVERTED");

		/// <summary>Manufactured Home Valuation Report.</summary>
		[NotNull]
		public static string VALUATION_MANUFACTURED_HOME => RC.GetStr("VALUATION_MANUFACTURED_HOME");

		/// <summary>Repricing the valuation.</summary>
		[NotNull]
		public static string VALUATION_REPRICE => RC.GetStr("VALUATION_REPRICE");

		/// <summary>Residential Valuation Report.</summary>
		[NotNull]
		public static string VALUATION_RESIDENTIAL => RC.GetStr("VALUATION_RESIDENTIAL");

		/// <summary>VR.</summary>
		[NotNull]
		public static string VALUATION_SHORT => RC.GetStr("VALUATION_SHORT");

		/// <summary>Valuation Status.</summary>
		[NotNull]
		public static string VALUATION_STATUS => RC.GetStr("VALUATION_STATUS");

		/// <summary>Valuations are not supported in {0}.</summary>
		[NotNull]
		public static string VALUATIONS_NOT_SUPPORTED_IN_X([NotNull] object arg0) => RC.GetStr("VALUATIONS_NOT_SUPPORTED_IN_X", arg0);

		/// <summary>Value.</summary>
		[NotNull]
		public static string VALUE => RC.GetStr("VALUE");

		/// <summary>Value exceeded maximum.</summary>
		[NotNull]
		public static string VALUE_EXCEEDED_MAXIMUM => RC.GetStr("VALUE_EXCEEDED_MAXIMUM");

		/// <summary>Value must be between  -</summary>
		[NotNull]
		public static string VALUE_MUST_BE_BETWEEN__ => RC.GetStr("VALUE_MUST_BE_BETWEEN_-");

		/// <summary>Variables.</summary>
		[NotNull]
		public static string VARIABLES => RC.GetStr("VARIABLES");

		/// <summary>Vendor invoice.</summary>
		[NotNull]
		public static string VENDOR_INVOICE => RC.GetStr("VENDOR_INVOICE");

		/// <summary>Applies to required amount:  {0}.</summary>
		[NotNull]
		public static string VENDOR_INVOICE_APPLIES_AMOUNT([NotNull] object arg0) => RC.GetStr("VENDOR_INVOICE_APPLIES_AMOUNT", arg0);

		/// <summary>Base Adjustment Fee: {0}.</summary>
		[NotNull]
		public static string VENDOR_INVOICE_BASE_ADJ_FEE => RC.GetStr("VENDOR_INVOICE_BASE_ADJ_FEE");

		/// <summary>Vendor Total: {0}.</summary>
		[NotNull]
		public static string VENDOR_INVOICE_GRAND_TOTAL([NotNull] object arg0) => RC.GetStr("VENDOR_INVOICE_GRAND_TOTAL", arg0);

		/// <summary>Phone Adjustment Fee: {0}.</summary>
		[NotNull]
		public static string VENDOR_INVOICE_PHONE_ADJ_FEE => RC.GetStr("VENDOR_INVOICE_PHONE_ADJ_FEE");

		/// <summary>Supplement Fee: {0}.</summary>
		[NotNull]
		public static string VENDOR_INVOICE_SUPPLEMENT_FEE => RC.GetStr("VENDOR_INVOICE_SUPPLEMENT_FEE");

		/// <summary>Vendor items.</summary>
		[NotNull]
		public static string VENDOR_ITEMS => RC.GetStr("VENDOR_ITEMS");

		/// <summary>The following email address appears invalid, please check that no spaces appear in the wrong place.&lt;br /&gt;&lt;br /&gt;{0}.</summary>
		[NotNull]
		public static string VENDOR_LINKS_INVALID_ADDR => RC.GetStr("VENDOR_LINKS_INVALID_ADDR");

		/// <summary>Information/Vendor Links: Claim “{0}”.</summary>
		[NotNull]
		public static string VENDOR_LINKS_SUBJECT([NotNull] object arg0) => RC.GetStr("VENDOR_LINKS_SUBJECT", arg0);

		/// <summary>Vendor results.</summary>
		[NotNull]
		public static string VENDOR_RESULTS => RC.GetStr("VENDOR_RESULTS");

		/// <summary>Verify price.</summary>
		[NotNull]
		public static string VERIFY_PRICE => RC.GetStr("VERIFY_PRICE");

		/// <summary>Existing value: {0}.&lt;br /&gt;New value: {1}.&lt;br /&gt;Component value: {2}.&lt;br /&gt;&lt;br /&gt;{3}/{4}.</summary>
		[NotNull]
		public static string VERIFY_PRICE_NOTE([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3, [NotNull] object arg4) => RC.GetStr("VERIFY_PRICE_NOTE", arg0, arg1, arg2, arg3, arg4);

		/// <summary>Existing value: {0}.&lt;br /&gt;New value: {1}.&lt;br /&gt;&lt;br /&gt;{2}/{3}.</summary>
		[NotNull]
		public static string VERIFY_PRICE_NOTE_FOUR_ARG([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3) => RC.GetStr("VERIFY_PRICE_NOTE_FOUR_ARG", arg0, arg1, arg2, arg3);

		/// <summary>Version information doesn’t match.  Please update your estimating program before performing this update.  Click on the &quot;More info...&quot; button for more information..</summary>
		[NotNull]
		public static string VERSION_DONT_MATCH_UPDATE => RC.GetStr("VERSION_DONT_MATCH_UPDATE");

		/// <summary>Would you like to save modifications to the vendor invoice?.</summary>
		[NotNull]
		public static string VI_CLOSE_SAVE_PROMPT => RC.GetStr("VI_CLOSE_SAVE_PROMPT");

		/// <summary>Email Not Sent.</summary>
		[NotNull]
		public static string VI_EMAILNOTSENT => RC.GetStr("VI_EMAILNOTSENT");

		/// <summary>Email Sent.</summary>
		[NotNull]
		public static string VI_EMAILSENT => RC.GetStr("VI_EMAILSENT");

		/// <summary>Fee schedule as of date: {0}.</summary>
		[NotNull]
		public static string VI_FEE_SCHEDULE_DATE([NotNull] object arg0) => RC.GetStr("VI_FEE_SCHEDULE_DATE", arg0);

		/// <summary>First, delete selected supplement lines.</summary>
		[NotNull]
		public static string VI_FIRST_DELETE_SUPPLEMENTS => RC.GetStr("VI_FIRST_DELETE_SUPPLEMENTS");

		/// <summary>Vendor mileage fee: {0}.</summary>
		[NotNull]
		public static string VI_MILEAGE_DESC([NotNull] object arg0) => RC.GetStr("VI_MILEAGE_DESC", arg0);

		/// <summary>Please fill in missing fields.&lt;br&gt;(required fields are highlighted).</summary>
		[NotNull]
		public static string VI_REQUIRED_FIELDS_PROMPT => RC.GetStr("VI_REQUIRED_FIELDS_PROMPT");

		/// <summary>Risk Review.</summary>
		[NotNull]
		public static string VI_RISK_REVIEW => RC.GetStr("VI_RISK_REVIEW");

		/// <summary>Risk review not reviewed.</summary>
		[NotNull]
		public static string VI_RISK_REVIEW_NOT_REVIEWED => RC.GetStr("VI_RISK_REVIEW_NOT_REVIEWED");

		/// <summary>Salvage not reviewed.</summary>
		[NotNull]
		public static string VI_SALVAGE_NOT_REVIEWED => RC.GetStr("VI_SALVAGE_NOT_REVIEWED");

		/// <summary>Subrogation not reviewed.</summary>
		[NotNull]
		public static string VI_SUBROGATION_NOT_REVIEWED => RC.GetStr("VI_SUBROGATION_NOT_REVIEWED");

		/// <summary>Supplement indicates yes, text contains no.</summary>
		[NotNull]
		public static string VI_SUPPLEMENTS_SANITY_FAILURE => RC.GetStr("VI_SUPPLEMENTS_SANITY_FAILURE");

		/// <summary>Attachment has been uploaded successfully.&lt;br&gt;&lt;br&gt;Please open web page if not done yet and, after logging in, go to Estimating.&lt;br&gt;&lt;br&gt;If your estimate has been processed by Estimating already, use Tablet Services to re-import it.  .</summary>
		[NotNull]
		public static string VI_UPLOAD_SUCCEEDED => RC.GetStr("VI_UPLOAD_SUCCEEDED");

		/// <summary>View {0} search results.</summary>
		[NotNull]
		public static string VIEW_0_SEARCH_RESULTS([NotNull] object arg0) => RC.GetStr("VIEW_{0}_SEARCH_RESULTS", arg0);

		/// <summary>View payment amount required for this coverage.</summary>
		[NotNull]
		public static string VIEW_COVERAGE_PAYMENT_INFO => RC.GetStr("VIEW_COVERAGE_PAYMENT_INFO");

		/// <summary>View edit exceptions.</summary>
		[NotNull]
		public static string VIEW_EDIT_EXCEPTIONS => RC.GetStr("VIEW_EDIT_EXCEPTIONS");

		/// <summary>View component.</summary>
		[NotNull]
		public static string VIEW_EQUIPMENT_COMPONENT => RC.GetStr("VIEW_EQUIPMENT_COMPONENT");

		/// <summary>View features for selected items.</summary>
		[NotNull]
		public static string VIEW_FEATURES_FOR_SELECTED_ITEMS => RC.GetStr("VIEW_FEATURES_FOR_SELECTED_ITEMS");

		/// <summary>View associated notepad text.</summary>
		[NotNull]
		public static string VIEW_ITEM_ASSOCIATION_INFO => RC.GetStr("VIEW_ITEM_ASSOCIATION_INFO");

		/// <summary>View component.</summary>
		[NotNull]
		public static string VIEW_MATERIAL_COMPONENT => RC.GetStr("VIEW_MATERIAL_COMPONENT");

		/// <summary>View menu.</summary>
		[NotNull]
		public static string VIEW_MENU => RC.GetStr("VIEW_MENU");

		/// <summary>Vinyl Sheath w/Siding.</summary>
		[NotNull]
		public static string VINYL_SHEATH_SIDING => RC.GetStr("VINYL_SHEATH_SIDING");

		/// <summary>Vinyl Sheathing w/Siding.</summary>
		[NotNull]
		public static string VINYL_SHEATHING_SIDING => RC.GetStr("VINYL_SHEATHING_SIDING");

		/// <summary>Volute.</summary>
		[NotNull]
		public static string VOLUTE => RC.GetStr("VOLUTE");

		/// <summary>W.</summary>
		[NotNull]
		public static string W => RC.GetStr("W");

		/// <summary>W Desc.</summary>
		[NotNull]
		public static string W_DESC => RC.GetStr("W_DESC");

		/// <summary>Wall length:.</summary>
		[NotNull]
		public static string WALL_LENGTH_LABEL => RC.GetStr("WALL_LENGTH_LABEL");

		/// <summary>Concrete block.</summary>
		[NotNull]
		public static string WALLS_BLOCK => RC.GetStr("WALLS_BLOCK");

		/// <summary>Brick.</summary>
		[NotNull]
		public static string WALLS_BRICK => RC.GetStr("WALLS_BRICK");

		/// <summary>Reinforced concrete.</summary>
		[NotNull]
		public static string WALLS_REINF_CONCRETE => RC.GetStr("WALLS_REINF_CONCRETE");

		/// <summary>Reinforced concrete shear.</summary>
		[NotNull]
		public static string WALLS_REINF_CONCRETE_SHEAR => RC.GetStr("WALLS_REINF_CONCRETE_SHEAR");

		/// <summary>treated plywood.</summary>
		[NotNull]
		public static string WALLS_TREATED_PLYWOOD => RC.GetStr("WALLS_TREATED_PLYWOOD");

		/// <summary>Warranty.</summary>
		[NotNull]
		public static string WARRANTY => RC.GetStr("WARRANTY");

		/// <summary>Waste.</summary>
		[NotNull]
		public static string WASTE => RC.GetStr("WASTE");

		/// <summary>Waste to add....</summary>
		[NotNull]
		public static string WASTE_ADD => RC.GetStr("WASTE_ADD");

		/// <summary>{0} has been added to the {1} picklist.</summary>
		[NotNull]
		public static string WASTE_ADDED([NotNull] object arg0, [NotNull] object arg1) => RC.GetStr("WASTE_ADDED", arg0, arg1);
	}
}
