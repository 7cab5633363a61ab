using Core.Sys;
////////////////////////////////////////
namespace Ixrerio.Data.Res {
	////////////////////////////////////////
	public static partial class RS {


		   
		///<summary>Gets the resource translation of ENTER_THE_PASSWORD_FOR_THE.</summary>
		[NotNull]
		public static string ENTER_THE_PASSWORD_FOR_THE { get { return RC.GetStr("ENTER_THE_PASSWORD_FOR_THE"); } }
		   
		///<summary>Gets the resource translation of GET_AN_FENDANEX_ID.</summary>
		[NotNull]
		public static string GET_AN_FENDANEX_ID { get { return RC.GetStr("GET_AN_FENDANEX_ID"); } }
		   
		///<summary>Gets the resource translation of EMAIL.</summary>
		[NotNull]
		public static string EMAIL { get { return RC.GetStr("EMAIL"); } }
		   
		///<summary>Gets the resource translation of PASSWORD.</summary>
		[NotNull]
		public static string PASSWORD { get { return RC.GetStr("PASSWORD"); } }
		   
		///<summary>Gets the resource translation of FORGOT_PASSWORD.</summary>
		[NotNull]
		public static string FORGOT_PASSWORD { get { return RC.GetStr("FORGOT_PASSWORD"); } }
		   
		///<summary>Gets the resource translation of I_DO_NOT_KNOW_MY_FENDANEX_ID.</summary>
		[NotNull]
		public static string I_DO_NOT_KNOW_MY_FENDANEX_ID { get { return RC.GetStr("I_DO_NOT_KNOW_MY_FENDANEX_ID"); } }
		   
		///<summary>Gets the resource translation of SEARCH_FOR1.</summary>
		[NotNull]
		public static string SEARCH_FOR1 { get { return RC.GetStr("SEARCH_FOR1"); } }
		   
		///<summary>Gets the resource translation of SEARCH.</summary>
		[NotNull]
		public static string SEARCH { get { return RC.GetStr("SEARCH"); } }
		   
		///<summary>Gets the resource translation of DUE.</summary>
		[NotNull]
		public static string DUE { get { return RC.GetStr("DUE"); } }
		   
		///<summary>Gets the resource translation of COMPLETED.</summary>
		[NotNull]
		public static string COMPLETED { get { return RC.GetStr("COMPLETED"); } }
		   
		///<summary>Gets the resource translation of DESCRIPTION1.</summary>
		[NotNull]
		public static string DESCRIPTION1 { get { return RC.GetStr("DESCRIPTION1"); } }
		   
		///<summary>Gets the resource translation of EXPENSE_LIST.</summary>
		[NotNull]
		public static string EXPENSE_LIST { get { return RC.GetStr("EXPENSE_LIST"); } }
		   
		///<summary>Gets the resource translation of AGREED_APPRAISAL_REPORT.</summary>
		[NotNull]
		public static string AGREED_APPRAISAL_REPORT { get { return RC.GetStr("AGREED_APPRAISAL_REPORT"); } }
		   
		///<summary>Gets the resource translation of INSURED_INFORMATION.</summary>
		[NotNull]
		public static string INSURED_INFORMATION { get { return RC.GetStr("INSURED_INFORMATION"); } }
		   
		///<summary>Gets the resource translation of INSURED.</summary>
		[NotNull]
		public static string INSURED { get { return RC.GetStr("INSURED"); } }
		   
		///<summary>Gets the resource translation of PROPERTY_ADDRESS1.</summary>
		[NotNull]
		public static string PROPERTY_ADDRESS1 { get { return RC.GetStr("PROPERTY_ADDRESS1"); } }
		   
		///<summary>Gets the resource translation of TYPE_OF_LOSS.</summary>
		[NotNull]
		public static string TYPE_OF_LOSS { get { return RC.GetStr("TYPE_OF_LOSS"); } }
		   
		///<summary>Gets the resource translation of POLICY_NUMBER.</summary>
		[NotNull]
		public static string POLICY_NUMBER { get { return RC.GetStr("POLICY_NUMBER"); } }
		   
		///<summary>Gets the resource translation of DATE_OF_LOSS.</summary>
		[NotNull]
		public static string DATE_OF_LOSS { get { return RC.GetStr("DATE_OF_LOSS"); } }
		   
		///<summary>Gets the resource translation of CLAIM_NUMBER1.</summary>
		[NotNull]
		public static string CLAIM_NUMBER1 { get { return RC.GetStr("CLAIM_NUMBER1"); } }
		   
		///<summary>Gets the resource translation of ADDRESS_TO.</summary>
		[NotNull]
		public static string ADDRESS_TO { get { return RC.GetStr("ADDRESS_TO"); } }
		   
		///<summary>Gets the resource translation of TEMPLATES.</summary>
		[NotNull]
		public static string TEMPLATES { get { return RC.GetStr("TEMPLATES"); } }
		   
		///<summary>Gets the resource translation of REPLACEMENT_COST_LOSS.</summary>
		[NotNull]
		public static string REPLACEMENT_COST_LOSS { get { return RC.GetStr("REPLACEMENT_COST_LOSS"); } }
		   
		///<summary>Gets the resource translation of RECOVERABLE_DEPRECIATION.</summary>
		[NotNull]
		public static string RECOVERABLE_DEPRECIATION { get { return RC.GetStr("RECOVERABLE_DEPRECIATION"); } }
		   
		///<summary>Gets the resource translation of NON_RECOVER_DEPRECIATION.</summary>
		[NotNull]
		public static string NON_RECOVER_DEPRECIATION { get { return RC.GetStr("NON_RECOVER_DEPRECIATION"); } }
		   
		///<summary>Gets the resource translation of ACV_LOSS.</summary>
		[NotNull]
		public static string ACV_LOSS { get { return RC.GetStr("ACV_LOSS"); } }
		   
		///<summary>Gets the resource translation of DEDUCTIBLE_APPLIED.</summary>
		[NotNull]
		public static string DEDUCTIBLE_APPLIED { get { return RC.GetStr("DEDUCTIBLE_APPLIED"); } }
		   
		///<summary>Gets the resource translation of INSUR_CARRIED_REQ.</summary>
		[NotNull]
		public static string INSUR_CARRIED_REQ { get { return RC.GetStr("INSUR_CARRIED_REQ"); } }
		   
		///<summary>Gets the resource translation of ACV_CLAIM.</summary>
		[NotNull]
		public static string ACV_CLAIM { get { return RC.GetStr("ACV_CLAIM"); } }
		   
		///<summary>Gets the resource translation of POTENTIAL_SUPP_CLAIM.</summary>
		[NotNull]
		public static string POTENTIAL_SUPP_CLAIM { get { return RC.GetStr("POTENTIAL_SUPP_CLAIM"); } }
		   
		///<summary>Gets the resource translation of RC_CLAIM.</summary>
		[NotNull]
		public static string RC_CLAIM { get { return RC.GetStr("RC_CLAIM"); } }
		   
		///<summary>Gets the resource translation of VALUATION.</summary>
		[NotNull]
		public static string VALUATION { get { return RC.GetStr("VALUATION"); } }
		   
		///<summary>Gets the resource translation of RCV.</summary>
		[NotNull]
		public static string RCV { get { return RC.GetStr("RCV"); } }
		   
		///<summary>Gets the resource translation of ACV.</summary>
		[NotNull]
		public static string ACV { get { return RC.GetStr("ACV"); } }
		   
		///<summary>Gets the resource translation of TOTALS.</summary>
		[NotNull]
		public static string TOTALS { get { return RC.GetStr("TOTALS"); } }
		   
		///<summary>Gets the resource translation of AUTO_UPDATE_FROM_ESTIMATE.</summary>
		[NotNull]
		public static string AUTO_UPDATE_FROM_ESTIMATE { get { return RC.GetStr("AUTO_UPDATE_FROM_ESTIMATE"); } }
		   
		///<summary>Gets the resource translation of VIEW.</summary>
		[NotNull]
		public static string VIEW { get { return RC.GetStr("VIEW"); } }
		   
		///<summary>Gets the resource translation of PRINT1.</summary>
		[NotNull]
		public static string PRINT1 { get { return RC.GetStr("PRINT1"); } }
		   
		///<summary>Gets the resource translation of UPLOAD.</summary>
		[NotNull]
		public static string UPLOAD { get { return RC.GetStr("UPLOAD"); } }
		   
		///<summary>Gets the resource translation of ADD_ENTRY.</summary>
		[NotNull]
		public static string ADD_ENTRY { get { return RC.GetStr("ADD_ENTRY"); } }
		   
		///<summary>Gets the resource translation of ITEM.</summary>
		[NotNull]
		public static string ITEM { get { return RC.GetStr("ITEM"); } }
		   
		///<summary>Gets the resource translation of INSURANCE.</summary>
		[NotNull]
		public static string INSURANCE { get { return RC.GetStr("INSURANCE"); } }
		   
		///<summary>Gets the resource translation of ESTIMATED_LOSS.</summary>
		[NotNull]
		public static string ESTIMATED_LOSS { get { return RC.GetStr("ESTIMATED_LOSS"); } }
		   
		///<summary>Gets the resource translation of NARRATIVE_INFO.</summary>
		[NotNull]
		public static string NARRATIVE_INFO { get { return RC.GetStr("NARRATIVE_INFO"); } }
		   
		///<summary>Gets the resource translation of INSURANCE_INFO.</summary>
		[NotNull]
		public static string INSURANCE_INFO { get { return RC.GetStr("INSURANCE_INFO"); } }
		   
		///<summary>Gets the resource translation of ATTENTION.</summary>
		[NotNull]
		public static string ATTENTION { get { return RC.GetStr("ATTENTION"); } }
		   
		///<summary>Gets the resource translation of INSURANCE_COMPANY.</summary>
		[NotNull]
		public static string INSURANCE_COMPANY { get { return RC.GetStr("INSURANCE_COMPANY"); } }
		   
		///<summary>Gets the resource translation of ADDRESS.</summary>
		[NotNull]
		public static string ADDRESS { get { return RC.GetStr("ADDRESS"); } }
		   
		///<summary>Gets the resource translation of ADJUSTING_COMPANY.</summary>
		[NotNull]
		public static string ADJUSTING_COMPANY { get { return RC.GetStr("ADJUSTING_COMPANY"); } }
		   
		///<summary>Gets the resource translation of OPENING_STATEMENT.</summary>
		[NotNull]
		public static string OPENING_STATEMENT { get { return RC.GetStr("OPENING_STATEMENT"); } }
		   
		///<summary>Gets the resource translation of REPORT_HEADING.</summary>
		[NotNull]
		public static string REPORT_HEADING { get { return RC.GetStr("REPORT_HEADING"); } }
		   
		///<summary>Gets the resource translation of DATE.</summary>
		[NotNull]
		public static string DATE { get { return RC.GetStr("DATE"); } }
		   
		///<summary>Gets the resource translation of OPENING_STATEMENT1.</summary>
		[NotNull]
		public static string OPENING_STATEMENT1 { get { return RC.GetStr("OPENING_STATEMENT1"); } }
		   
		///<summary>Gets the resource translation of ESTIMATED_LOSS1.</summary>
		[NotNull]
		public static string ESTIMATED_LOSS1 { get { return RC.GetStr("ESTIMATED_LOSS1"); } }
		   
		///<summary>Gets the resource translation of ITEM1.</summary>
		[NotNull]
		public static string ITEM1 { get { return RC.GetStr("ITEM1"); } }
		   
		///<summary>Gets the resource translation of INSURANCE1.</summary>
		[NotNull]
		public static string INSURANCE1 { get { return RC.GetStr("INSURANCE1"); } }
		   
		///<summary>Gets the resource translation of ADD1.</summary>
		[NotNull]
		public static string ADD1 { get { return RC.GetStr("ADD1"); } }
		   
		///<summary>Gets the resource translation of EDIT.</summary>
		[NotNull]
		public static string EDIT { get { return RC.GetStr("EDIT"); } }
		   
		///<summary>Gets the resource translation of DELETE.</summary>
		[NotNull]
		public static string DELETE { get { return RC.GetStr("DELETE"); } }
		   
		///<summary>Gets the resource translation of NARRATIVE_SECTIONS.</summary>
		[NotNull]
		public static string NARRATIVE_SECTIONS { get { return RC.GetStr("NARRATIVE_SECTIONS"); } }
		   
		///<summary>Gets the resource translation of _LT_PREVIOUS_SECTION.</summary>
		[NotNull]
		public static string _LT_PREVIOUS_SECTION { get { return RC.GetStr("_LT_PREVIOUS_SECTION"); } }
		   
		///<summary>Gets the resource translation of NEXT_SECTION_GT.</summary>
		[NotNull]
		public static string NEXT_SECTION_GT { get { return RC.GetStr("NEXT_SECTION_GT"); } }
		   
		///<summary>Gets the resource translation of LIST.</summary>
		[NotNull]
		public static string LIST { get { return RC.GetStr("LIST"); } }
		   
		///<summary>Gets the resource translation of ADDITIONAL_INFORMATION.</summary>
		[NotNull]
		public static string ADDITIONAL_INFORMATION { get { return RC.GetStr("ADDITIONAL_INFORMATION"); } }
		   
		///<summary>Gets the resource translation of ADJUSTER_NAME.</summary>
		[NotNull]
		public static string ADJUSTER_NAME { get { return RC.GetStr("ADJUSTER_NAME"); } }
		   
		///<summary>Gets the resource translation of _ANY_CARBON_COPIES_TO_BE.</summary>
		[NotNull]
		public static string _ANY_CARBON_COPIES_TO_BE { get { return RC.GetStr("_ANY_CARBON_COPIES_TO_BE"); } }
		   
		///<summary>Gets the resource translation of CC.</summary>
		[NotNull]
		public static string CC { get { return RC.GetStr("CC"); } }
		   
		///<summary>Gets the resource translation of TITLE.</summary>
		[NotNull]
		public static string TITLE { get { return RC.GetStr("TITLE"); } }
		   
		///<summary>Gets the resource translation of ENCLOSURES.</summary>
		[NotNull]
		public static string ENCLOSURES { get { return RC.GetStr("ENCLOSURES"); } }
		   
		///<summary>Gets the resource translation of SECTION.</summary>
		[NotNull]
		public static string SECTION { get { return RC.GetStr("SECTION"); } }
		   
		///<summary>Gets the resource translation of INSTRUCTIONS1.</summary>
		[NotNull]
		public static string INSTRUCTIONS1 { get { return RC.GetStr("INSTRUCTIONS1"); } }
		   
		///<summary>Gets the resource translation of CODE1.</summary>
		[NotNull]
		public static string CODE1 { get { return RC.GetStr("CODE1"); } }
		   
		///<summary>Gets the resource translation of TEXT1.</summary>
		[NotNull]
		public static string TEXT1 { get { return RC.GetStr("TEXT1"); } }
		   
		///<summary>Gets the resource translation of DELETE_CONTACT.</summary>
		[NotNull]
		public static string DELETE_CONTACT { get { return RC.GetStr("DELETE_CONTACT"); } }
		   
		///<summary>Gets the resource translation of ADD_CUSTOM_TYPE.</summary>
		[NotNull]
		public static string ADD_CUSTOM_TYPE { get { return RC.GetStr("ADD_CUSTOM_TYPE"); } }
		   
		///<summary>Gets the resource translation of TYPE2.</summary>
		[NotNull]
		public static string TYPE2 { get { return RC.GetStr("TYPE2"); } }
		   
		///<summary>Gets the resource translation of PRIMARY_CONTACT.</summary>
		[NotNull]
		public static string PRIMARY_CONTACT { get { return RC.GetStr("PRIMARY_CONTACT"); } }
		   
		///<summary>Gets the resource translation of XACTNET_ADDRESS.</summary>
		[NotNull]
		public static string XACTNET_ADDRESS { get { return RC.GetStr("XACTNET_ADDRESS"); } }
		   
		///<summary>Gets the resource translation of POSITION.</summary>
		[NotNull]
		public static string POSITION { get { return RC.GetStr("POSITION"); } }
		   
		///<summary>Gets the resource translation of NOTES1.</summary>
		[NotNull]
		public static string NOTES1 { get { return RC.GetStr("NOTES1"); } }
		   
		///<summary>Gets the resource translation of INFO.</summary>
		[NotNull]
		public static string INFO { get { return RC.GetStr("INFO"); } }
		   
		///<summary>Gets the resource translation of NAME1.</summary>
		[NotNull]
		public static string NAME1 { get { return RC.GetStr("NAME1"); } }
		   
		///<summary>Gets the resource translation of QUICK_CODE.</summary>
		[NotNull]
		public static string QUICK_CODE { get { return RC.GetStr("QUICK_CODE"); } }
		   
		///<summary>Gets the resource translation of CODE2.</summary>
		[NotNull]
		public static string CODE2 { get { return RC.GetStr("CODE2"); } }
		   
		///<summary>Gets the resource translation of NAME2.</summary>
		[NotNull]
		public static string NAME2 { get { return RC.GetStr("NAME2"); } }
		   
		///<summary>Gets the resource translation of XACTNET_ADDRESS1.</summary>
		[NotNull]
		public static string XACTNET_ADDRESS1 { get { return RC.GetStr("XACTNET_ADDRESS1"); } }
		   
		///<summary>Gets the resource translation of PHONE_NUMBER.</summary>
		[NotNull]
		public static string PHONE_NUMBER { get { return RC.GetStr("PHONE_NUMBER"); } }
		   
		///<summary>Gets the resource translation of STREET1.</summary>
		[NotNull]
		public static string STREET1 { get { return RC.GetStr("STREET1"); } }
		   
		///<summary>Gets the resource translation of CITY.</summary>
		[NotNull]
		public static string CITY { get { return RC.GetStr("CITY"); } }
		   
		///<summary>Gets the resource translation of STATE.</summary>
		[NotNull]
		public static string STATE { get { return RC.GetStr("STATE"); } }
		   
		///<summary>Gets the resource translation of ZIP_POSTAL1.</summary>
		[NotNull]
		public static string ZIP_POSTAL1 { get { return RC.GetStr("ZIP_POSTAL1"); } }
		   
		///<summary>Gets the resource translation of COUNTRY.</summary>
		[NotNull]
		public static string COUNTRY { get { return RC.GetStr("COUNTRY"); } }
		   
		///<summary>Gets the resource translation of EDIT1.</summary>
		[NotNull]
		public static string EDIT1 { get { return RC.GetStr("EDIT1"); } }
		   
		///<summary>Gets the resource translation of CONTACT_DETAILS.</summary>
		[NotNull]
		public static string CONTACT_DETAILS { get { return RC.GetStr("CONTACT_DETAILS"); } }
		   
		///<summary>Gets the resource translation of COMPANY.</summary>
		[NotNull]
		public static string COMPANY { get { return RC.GetStr("COMPANY"); } }
		   
		///<summary>Gets the resource translation of VIEW_SATELLITE_IMAGE.</summary>
		[NotNull]
		public static string VIEW_SATELLITE_IMAGE { get { return RC.GetStr("VIEW_SATELLITE_IMAGE"); } }
		   
		///<summary>Gets the resource translation of SMARTLIST_ENTRY_NOT_FOUND.</summary>
		[NotNull]
		public static string SMARTLIST_ENTRY_NOT_FOUND { get { return RC.GetStr("SMARTLIST_ENTRY_NOT_FOUND"); } }
		   
		///<summary>Gets the resource translation of COMPANY1.</summary>
		[NotNull]
		public static string COMPANY1 { get { return RC.GetStr("COMPANY1"); } }
		   
		///<summary>Gets the resource translation of POSITION1.</summary>
		[NotNull]
		public static string POSITION1 { get { return RC.GetStr("POSITION1"); } }
		   
		///<summary>Gets the resource translation of PHONE.</summary>
		[NotNull]
		public static string PHONE { get { return RC.GetStr("PHONE"); } }
		   
		///<summary>Gets the resource translation of NUMBER.</summary>
		[NotNull]
		public static string NUMBER { get { return RC.GetStr("NUMBER"); } }
		   
		///<summary>Gets the resource translation of PHONE1.</summary>
		[NotNull]
		public static string PHONE1 { get { return RC.GetStr("PHONE1"); } }
		   
		///<summary>Gets the resource translation of NUMBER1.</summary>
		[NotNull]
		public static string NUMBER1 { get { return RC.GetStr("NUMBER1"); } }
		   
		///<summary>Gets the resource translation of ADDITIONAL_COVERAGE.</summary>
		[NotNull]
		public static string ADDITIONAL_COVERAGE { get { return RC.GetStr("ADDITIONAL_COVERAGE"); } }
		   
		///<summary>Gets the resource translation of COVERAGE_CODE.</summary>
		[NotNull]
		public static string COVERAGE_CODE { get { return RC.GetStr("COVERAGE_CODE"); } }
		   
		///<summary>Gets the resource translation of CAUSE_OF_LOSS1.</summary>
		[NotNull]
		public static string CAUSE_OF_LOSS1 { get { return RC.GetStr("CAUSE_OF_LOSS1"); } }
		   
		///<summary>Gets the resource translation of REASON_CODE.</summary>
		[NotNull]
		public static string REASON_CODE { get { return RC.GetStr("REASON_CODE"); } }
		   
		///<summary>Gets the resource translation of COVERAGE_TYPE.</summary>
		[NotNull]
		public static string COVERAGE_TYPE { get { return RC.GetStr("COVERAGE_TYPE"); } }
		   
		///<summary>Gets the resource translation of FORM_NUMBER.</summary>
		[NotNull]
		public static string FORM_NUMBER { get { return RC.GetStr("FORM_NUMBER"); } }
		   
		///<summary>Gets the resource translation of EDITION_DATE.</summary>
		[NotNull]
		public static string EDITION_DATE { get { return RC.GetStr("EDITION_DATE"); } }
		   
		///<summary>Gets the resource translation of COVERAGE1.</summary>
		[NotNull]
		public static string COVERAGE1 { get { return RC.GetStr("COVERAGE1"); } }
		   
		///<summary>Gets the resource translation of SET_ROOFING_FACTOR_DEFAULT.</summary>
		[NotNull]
		public static string SET_ROOFING_FACTOR_DEFAULT { get { return RC.GetStr("SET_ROOFING_FACTOR_DEFAULT"); } }
		   
		///<summary>Gets the resource translation of SAVE_TO_ESTIMATE_ONLY.</summary>
		[NotNull]
		public static string SAVE_TO_ESTIMATE_ONLY { get { return RC.GetStr("SAVE_TO_ESTIMATE_ONLY"); } }
		   
		///<summary>Gets the resource translation of CLASS.</summary>
		[NotNull]
		public static string CLASS { get { return RC.GetStr("CLASS"); } }
		   
		///<summary>Gets the resource translation of CLASS_LIMITS.</summary>
		[NotNull]
		public static string CLASS_LIMITS { get { return RC.GetStr("CLASS_LIMITS"); } }
		   
		///<summary>Gets the resource translation of MACRO1.</summary>
		[NotNull]
		public static string MACRO1 { get { return RC.GetStr("MACRO1"); } }
		   
		///<summary>Gets the resource translation of REMOVE1.</summary>
		[NotNull]
		public static string REMOVE1 { get { return RC.GetStr("REMOVE1"); } }
		   
		///<summary>Gets the resource translation of LIMIT1.</summary>
		[NotNull]
		public static string LIMIT1 { get { return RC.GetStr("LIMIT1"); } }
		   
		///<summary>Gets the resource translation of AMOUNT.</summary>
		[NotNull]
		public static string AMOUNT { get { return RC.GetStr("AMOUNT"); } }
		   
		///<summary>Gets the resource translation of LIMITS.</summary>
		[NotNull]
		public static string LIMITS { get { return RC.GetStr("LIMITS"); } }
		   
		///<summary>Gets the resource translation of SUBLIMIT_MACROS.</summary>
		[NotNull]
		public static string SUBLIMIT_MACROS { get { return RC.GetStr("SUBLIMIT_MACROS"); } }
		   
		///<summary>Gets the resource translation of ADD_SUBLIMIT_NAME.</summary>
		[NotNull]
		public static string ADD_SUBLIMIT_NAME { get { return RC.GetStr("ADD_SUBLIMIT_NAME"); } }
		   
		///<summary>Gets the resource translation of SUBLIMIT1.</summary>
		[NotNull]
		public static string SUBLIMIT1 { get { return RC.GetStr("SUBLIMIT1"); } }
		   
		///<summary>Gets the resource translation of UPDATE_SUBLIMIT_COVERAGE.</summary>
		[NotNull]
		public static string UPDATE_SUBLIMIT_COVERAGE { get { return RC.GetStr("UPDATE_SUBLIMIT_COVERAGE"); } }
		   
		///<summary>Gets the resource translation of BEGINNING_DATE.</summary>
		[NotNull]
		public static string BEGINNING_DATE { get { return RC.GetStr("BEGINNING_DATE"); } }
		   
		///<summary>Gets the resource translation of ENDING_DATE.</summary>
		[NotNull]
		public static string ENDING_DATE { get { return RC.GetStr("ENDING_DATE"); } }
		   
		///<summary>Gets the resource translation of EMPLOYEE_NAME.</summary>
		[NotNull]
		public static string EMPLOYEE_NAME { get { return RC.GetStr("EMPLOYEE_NAME"); } }
		   
		///<summary>Gets the resource translation of EMPLOYEE_NUMBER.</summary>
		[NotNull]
		public static string EMPLOYEE_NUMBER { get { return RC.GetStr("EMPLOYEE_NUMBER"); } }
		   
		///<summary>Gets the resource translation of BRANCH_NUMBER.</summary>
		[NotNull]
		public static string BRANCH_NUMBER { get { return RC.GetStr("BRANCH_NUMBER"); } }
		   
		///<summary>Gets the resource translation of SOURCE.</summary>
		[NotNull]
		public static string SOURCE { get { return RC.GetStr("SOURCE"); } }
		   
		///<summary>Gets the resource translation of DESTINATION.</summary>
		[NotNull]
		public static string DESTINATION { get { return RC.GetStr("DESTINATION"); } }
		   
		///<summary>Gets the resource translation of PROJECT1.</summary>
		[NotNull]
		public static string PROJECT1 { get { return RC.GetStr("PROJECT1"); } }
		   
		///<summary>Gets the resource translation of USE_DASHES.</summary>
		[NotNull]
		public static string USE_DASHES { get { return RC.GetStr("USE_DASHES"); } }
		   
		///<summary>Gets the resource translation of UPLOAD_COMPLETED_ESTIMATES.</summary>
		[NotNull]
		public static string UPLOAD_COMPLETED_ESTIMATES { get { return RC.GetStr("UPLOAD_COMPLETED_ESTIMATES"); } }
		   
		///<summary>Gets the resource translation of NO1.</summary>
		[NotNull]
		public static string NO1 { get { return RC.GetStr("NO1"); } }
		   
		///<summary>Gets the resource translation of YES1.</summary>
		[NotNull]
		public static string YES1 { get { return RC.GetStr("YES1"); } }
		   
		///<summary>Gets the resource translation of CHOOSE_INSTANCE.</summary>
		[NotNull]
		public static string CHOOSE_INSTANCE { get { return RC.GetStr("CHOOSE_INSTANCE"); } }
		   
		///<summary>Gets the resource translation of YOU_HAVE_ACCESS_TO_MORE_THAN.</summary>
		[NotNull]
		public static string YOU_HAVE_ACCESS_TO_MORE_THAN { get { return RC.GetStr("YOU_HAVE_ACCESS_TO_MORE_THAN"); } }
		   
		///<summary>Gets the resource translation of TRANSFER_TYPE.</summary>
		[NotNull]
		public static string TRANSFER_TYPE { get { return RC.GetStr("TRANSFER_TYPE"); } }
		   
		///<summary>Gets the resource translation of ACTION.</summary>
		[NotNull]
		public static string ACTION { get { return RC.GetStr("ACTION"); } }
		   
		///<summary>Gets the resource translation of PROFILE.</summary>
		[NotNull]
		public static string PROFILE { get { return RC.GetStr("PROFILE"); } }
		   
		///<summary>Gets the resource translation of CONNECT_STATUS.</summary>
		[NotNull]
		public static string CONNECT_STATUS { get { return RC.GetStr("CONNECT_STATUS"); } }
		   
		///<summary>Gets the resource translation of DETAIL.</summary>
		[NotNull]
		public static string DETAIL { get { return RC.GetStr("DETAIL"); } }
		   
		///<summary>Gets the resource translation of RENAMED_TO1.</summary>
		[NotNull]
		public static string RENAMED_TO1 { get { return RC.GetStr("RENAMED_TO1"); } }
		   
		///<summary>Gets the resource translation of CONNECTION_RESULTS.</summary>
		[NotNull]
		public static string CONNECTION_RESULTS { get { return RC.GetStr("CONNECTION_RESULTS"); } }
		   
		///<summary>Gets the resource translation of SAVE_LOG.</summary>
		[NotNull]
		public static string SAVE_LOG { get { return RC.GetStr("SAVE_LOG"); } }
		   
		///<summary>Gets the resource translation of DATA_TRANSFER.</summary>
		[NotNull]
		public static string DATA_TRANSFER { get { return RC.GetStr("DATA_TRANSFER"); } }
		   
		///<summary>Gets the resource translation of NO_SELECTION.</summary>
		[NotNull]
		public static string NO_SELECTION { get { return RC.GetStr("NO_SELECTION"); } }
		   
		///<summary>Gets the resource translation of PRICE_LIST_CATALOGS.</summary>
		[NotNull]
		public static string PRICE_LIST_CATALOGS { get { return RC.GetStr("PRICE_LIST_CATALOGS"); } }
		   
		///<summary>Gets the resource translation of REQUEST_DATA_FROM_LORDEVEX.</summary>
		[NotNull]
		public static string REQUEST_DATA_FROM_LORDEVEX { get { return RC.GetStr("REQUEST_DATA_FROM_LORDEVEX"); } }
		   
		///<summary>Gets the resource translation of PROFILE1.</summary>
		[NotNull]
		public static string PROFILE1 { get { return RC.GetStr("PROFILE1"); } }
		   
		///<summary>Gets the resource translation of DATA.</summary>
		[NotNull]
		public static string DATA { get { return RC.GetStr("DATA"); } }
		   
		///<summary>Gets the resource translation of REQUEST.</summary>
		[NotNull]
		public static string REQUEST { get { return RC.GetStr("REQUEST"); } }
		   
		///<summary>Gets the resource translation of LICENSE_INFORMATION.</summary>
		[NotNull]
		public static string LICENSE_INFORMATION { get { return RC.GetStr("LICENSE_INFORMATION"); } }
		   
		///<summary>Gets the resource translation of PRODUCT_KEY_CODE.</summary>
		[NotNull]
		public static string PRODUCT_KEY_CODE { get { return RC.GetStr("PRODUCT_KEY_CODE"); } }
		   
		///<summary>Gets the resource translation of VERSION.</summary>
		[NotNull]
		public static string VERSION { get { return RC.GetStr("VERSION"); } }
		   
		///<summary>Gets the resource translation of CONNECTION_SETTINGS.</summary>
		[NotNull]
		public static string CONNECTION_SETTINGS { get { return RC.GetStr("CONNECTION_SETTINGS"); } }
		   
		///<summary>Gets the resource translation of PLEASE_SELECT_THE_SERVICE.</summary>
		[NotNull]
		public static string PLEASE_SELECT_THE_SERVICE { get { return RC.GetStr("PLEASE_SELECT_THE_SERVICE"); } }
		   
		///<summary>Gets the resource translation of SERVICE_PACKS.</summary>
		[NotNull]
		public static string SERVICE_PACKS { get { return RC.GetStr("SERVICE_PACKS"); } }
		   
		///<summary>Gets the resource translation of ALLOWED_PROFILES.</summary>
		[NotNull]
		public static string ALLOWED_PROFILES { get { return RC.GetStr("ALLOWED_PROFILES"); } }
		   
		///<summary>Gets the resource translation of EXPRESS.</summary>
		[NotNull]
		public static string EXPRESS { get { return RC.GetStr("EXPRESS"); } }
		   
		///<summary>Gets the resource translation of APPLY_ALL_AVAILABLE_UPDATES.</summary>
		[NotNull]
		public static string APPLY_ALL_AVAILABLE_UPDATES { get { return RC.GetStr("APPLY_ALL_AVAILABLE_UPDATES"); } }
		   
		///<summary>Gets the resource translation of ADVANCED.</summary>
		[NotNull]
		public static string ADVANCED { get { return RC.GetStr("ADVANCED"); } }
		   
		///<summary>Gets the resource translation of SELECT_THE_UPDATES_YOU_WISH.</summary>
		[NotNull]
		public static string SELECT_THE_UPDATES_YOU_WISH { get { return RC.GetStr("SELECT_THE_UPDATES_YOU_WISH"); } }
		   
		///<summary>Gets the resource translation of LATER.</summary>
		[NotNull]
		public static string LATER { get { return RC.GetStr("LATER"); } }
		   
		///<summary>Gets the resource translation of APPLY_UPDATES_AT_A_LATER_TIME.</summary>
		[NotNull]
		public static string APPLY_UPDATES_AT_A_LATER_TIME { get { return RC.GetStr("APPLY_UPDATES_AT_A_LATER_TIME"); } }
		   
		///<summary>Gets the resource translation of I_HAVE_READ_THE_ABOVE.</summary>
		[NotNull]
		public static string I_HAVE_READ_THE_ABOVE { get { return RC.GetStr("I_HAVE_READ_THE_ABOVE"); } }
		   
		///<summary>Gets the resource translation of WAITING_TO_UPDATE.</summary>
		[NotNull]
		public static string WAITING_TO_UPDATE { get { return RC.GetStr("WAITING_TO_UPDATE"); } }
		   
		///<summary>Gets the resource translation of THIS_UPDATE_CAN_NOT_RUN_IF.</summary>
		[NotNull]
		public static string THIS_UPDATE_CAN_NOT_RUN_IF { get { return RC.GetStr("THIS_UPDATE_CAN_NOT_RUN_IF"); } }
		   
		///<summary>Gets the resource translation of DATA_TRANSFER_CONFLICT.</summary>
		[NotNull]
		public static string DATA_TRANSFER_CONFLICT { get { return RC.GetStr("DATA_TRANSFER_CONFLICT"); } }
		   
		///<summary>Gets the resource translation of ITEM_ALREADY_EXISTS.</summary>
		[NotNull]
		public static string ITEM_ALREADY_EXISTS { get { return RC.GetStr("ITEM_ALREADY_EXISTS"); } }
		   
		///<summary>Gets the resource translation of TARGET.</summary>
		[NotNull]
		public static string TARGET { get { return RC.GetStr("TARGET"); } }
		   
		///<summary>Gets the resource translation of WHAT_WOULD_YOU_LIKE_TO_DO.</summary>
		[NotNull]
		public static string WHAT_WOULD_YOU_LIKE_TO_DO { get { return RC.GetStr("WHAT_WOULD_YOU_LIKE_TO_DO"); } }
		   
		///<summary>Gets the resource translation of SKIP.</summary>
		[NotNull]
		public static string SKIP { get { return RC.GetStr("SKIP"); } }
		   
		///<summary>Gets the resource translation of SKIP_THIS_ITEM.</summary>
		[NotNull]
		public static string SKIP_THIS_ITEM { get { return RC.GetStr("SKIP_THIS_ITEM"); } }
		   
		///<summary>Gets the resource translation of MERGE_INTO_TARGET_IF_POSSIBLE.</summary>
		[NotNull]
		public static string MERGE_INTO_TARGET_IF_POSSIBLE { get { return RC.GetStr("MERGE_INTO_TARGET_IF_POSSIBLE"); } }
		   
		///<summary>Gets the resource translation of OVERWRITE_ITEM_IN_TARGET.</summary>
		[NotNull]
		public static string OVERWRITE_ITEM_IN_TARGET { get { return RC.GetStr("OVERWRITE_ITEM_IN_TARGET"); } }
		   
		///<summary>Gets the resource translation of APPLIES_TO.</summary>
		[NotNull]
		public static string APPLIES_TO { get { return RC.GetStr("APPLIES_TO"); } }
		   
		///<summary>Gets the resource translation of THIS_ITEM_ONLY.</summary>
		[NotNull]
		public static string THIS_ITEM_ONLY { get { return RC.GetStr("THIS_ITEM_ONLY"); } }
		   
		///<summary>Gets the resource translation of ALL_DATA_IN_ALL_PROFILES.</summary>
		[NotNull]
		public static string ALL_DATA_IN_ALL_PROFILES { get { return RC.GetStr("ALL_DATA_IN_ALL_PROFILES"); } }
		   
		///<summary>Gets the resource translation of PLEASE_SELECT_A_PRICE_LIST.</summary>
		[NotNull]
		public static string PLEASE_SELECT_A_PRICE_LIST { get { return RC.GetStr("PLEASE_SELECT_A_PRICE_LIST"); } }
		   
		///<summary>Gets the resource translation of COUNTRY1.</summary>
		[NotNull]
		public static string COUNTRY1 { get { return RC.GetStr("COUNTRY1"); } }
		   
		///<summary>Gets the resource translation of CITY1.</summary>
		[NotNull]
		public static string CITY1 { get { return RC.GetStr("CITY1"); } }
		   
		///<summary>Gets the resource translation of STATE_PROVINCE.</summary>
		[NotNull]
		public static string STATE_PROVINCE { get { return RC.GetStr("STATE_PROVINCE"); } }
		   
		///<summary>Gets the resource translation of ZIP_POSTAL_CODE.</summary>
		[NotNull]
		public static string ZIP_POSTAL_CODE { get { return RC.GetStr("ZIP_POSTAL_CODE"); } }
		   
		///<summary>Gets the resource translation of SELECT_TARGET_PROFILE.</summary>
		[NotNull]
		public static string SELECT_TARGET_PROFILE { get { return RC.GetStr("SELECT_TARGET_PROFILE"); } }
		   
		///<summary>Gets the resource translation of CURRENT.</summary>
		[NotNull]
		public static string CURRENT { get { return RC.GetStr("CURRENT"); } }
		   
		///<summary>Gets the resource translation of AVAILABLE_PROFILES.</summary>
		[NotNull]
		public static string AVAILABLE_PROFILES { get { return RC.GetStr("AVAILABLE_PROFILES"); } }
		   
		///<summary>Gets the resource translation of APPLY_TO_THIS_ITEM_ONLY.</summary>
		[NotNull]
		public static string APPLY_TO_THIS_ITEM_ONLY { get { return RC.GetStr("APPLY_TO_THIS_ITEM_ONLY"); } }
		   
		///<summary>Gets the resource translation of APPLY_TO_ALL_ITEMS_WITH_THIS.</summary>
		[NotNull]
		public static string APPLY_TO_ALL_ITEMS_WITH_THIS { get { return RC.GetStr("APPLY_TO_ALL_ITEMS_WITH_THIS"); } }
		   
		///<summary>Gets the resource translation of APPLY_TO_ALL_ITEMS.</summary>
		[NotNull]
		public static string APPLY_TO_ALL_ITEMS { get { return RC.GetStr("APPLY_TO_ALL_ITEMS"); } }
		   
		///<summary>Gets the resource translation of NEW_NAME.</summary>
		[NotNull]
		public static string NEW_NAME { get { return RC.GetStr("NEW_NAME"); } }
		   
		///<summary>Gets the resource translation of DESCRIPTION2.</summary>
		[NotNull]
		public static string DESCRIPTION2 { get { return RC.GetStr("DESCRIPTION2"); } }
		   
		///<summary>Gets the resource translation of XACTNET_ADDRESS2.</summary>
		[NotNull]
		public static string XACTNET_ADDRESS2 { get { return RC.GetStr("XACTNET_ADDRESS2"); } }
		   
		///<summary>Gets the resource translation of TEXT2.</summary>
		[NotNull]
		public static string TEXT2 { get { return RC.GetStr("TEXT2"); } }
		   
		///<summary>Gets the resource translation of FILTER_NAME1.</summary>
		[NotNull]
		public static string FILTER_NAME1 { get { return RC.GetStr("FILTER_NAME1"); } }
	}
}
