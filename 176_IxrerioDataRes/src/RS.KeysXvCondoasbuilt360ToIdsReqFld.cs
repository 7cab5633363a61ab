/*
 * Exposes a fixed set of string values as static members of RS, each obtained by handing a
 * constant key to RC.GetStr. Members without parameters are read-only properties, and the getter
 * makes the call. Members with one parameter are methods that also pass that argument, wrapped in
 * a single-element object array. RS declares no fields, so nothing is kept between accesses and
 * each access repeats the call. In every member the key literal matches the member's own name
 * exactly.
 */
using Core.Sys;

namespace Ixrerio.Data.Res {
	public static partial class RS {
		/// <summary>
		/// The getter passes only the literal "XV_CONDOASBUILT_360" to RC.GetStr and returns what
		/// comes back. The key is a string literal rather than nameof, so renaming the property
		/// with a refactoring tool leaves the key unchanged. Editing only the literal changes which
		/// entry is requested, and callers still compile. Every member here keeps the name and the
		/// literal identical. The [NotNull] marker describes the result; the getter adds no check
		/// of its own.
		/// </summary>
		[NotNull]
		public static string XV_CONDOASBUILT_360 { get { return RC.GetStr("XV_CONDOASBUILT_360"); } }

		/// <summary>
		/// The XV_..._360 members differ only in the key they pass. Nothing in RS links them, so
		/// another variant needs its own property with its own literal.
		/// </summary>
		[NotNull]
		public static string XV_CONDOBAREWALL_360 { get { return RC.GetStr("XV_CONDOBAREWALL_360"); } }

		[NotNull]
		public static string XV_MANUFACTUREDHOME_360 { get { return RC.GetStr("XV_MANUFACTUREDHOME_360"); } }

		[NotNull]
		public static string XV_RESIDENTIAL_360 { get { return RC.GetStr("XV_RESIDENTIAL_360"); } }

		[NotNull]
		public static string HAS_IMAGE_QUESTION { get { return RC.GetStr("HAS_IMAGE_QUESTION"); } }

		[NotNull]
		public static string XV_INVALID_360_VALUATION { get { return RC.GetStr("XV_INVALID_360_VALUATION"); } }

		[NotNull]
		public static string AGE { get { return RC.GetStr("AGE"); } }

		[NotNull]
		public static string COST_TO_REPLACE { get { return RC.GetStr("COST_TO_REPLACE"); } }

		[NotNull]
		public static string LINE_NUM { get { return RC.GetStr("LINE_NUM"); } }

		[NotNull]
		public static string ORIGINAL { get { return RC.GetStr("ORIGINAL"); } }

		/// <summary>
		/// LINE_BREAK returns whatever RC.GetStr gives for this key. The code does not build a
		/// newline itself, so callers get the entry's value rather than Environment.NewLine.
		/// </summary>
		[NotNull]
		public static string LINE_BREAK { get { return RC.GetStr("LINE_BREAK"); } }

		[NotNull]
		public static string COLLAB_ADDITIONAL_INFO_INFORMATION_TITLE { get { return RC.GetStr("COLLAB_ADDITIONAL_INFO_INFORMATION_TITLE"); } }

		[NotNull]
		public static string COLLAB_RECEIPTS_INFORMATION_TITLE { get { return RC.GetStr("COLLAB_RECEIPTS_INFORMATION_TITLE"); } }

		[NotNull]
		public static string SEARCH_ORIGINAL_DESCRIPTION { get { return RC.GetStr("SEARCH_ORIGINAL_DESCRIPTION"); } }

		[NotNull]
		public static string XCC_RECEIPTS_REQUEST_NOT_SENT_NO_COVERAGE { get { return RC.GetStr("XCC_RECEIPTS_REQUEST_NOT_SENT_NO_COVERAGE"); } }

		[NotNull]
		public static string PRICE_LIST_NEEDED { get { return RC.GetStr("PRICE_LIST_NEEDED"); } }

		[NotNull]
		public static string OFFLINE_SEARCH_MESSAGE { get { return RC.GetStr("OFFLINE_SEARCH_MESSAGE"); } }

		[NotNull]
		public static string XCC_ADJUST_AND_INSURED_EMAILS_REQUIRED { get { return RC.GetStr("XCC_ADJUST_AND_INSURED_EMAILS_REQUIRED"); } }

		[NotNull]
		public static string XCC_ADJUSTER_EMAIL_INVALID { get { return RC.GetStr("XCC_ADJUSTER_EMAIL_INVALID"); } }

		[NotNull]
		public static string XCC_INSURED_EMAIL_INVALID { get { return RC.GetStr("XCC_INSURED_EMAIL_INVALID"); } }

		[NotNull]
		public static string ABOUT_FUTURE_VERSIONS_OF_JALTEREL { get { return RC.GetStr("ABOUT_FUTURE_VERSIONS_OF_JALTEREL"); } }

		[NotNull]
		public static string REPORT_LANGUAGE_SETTINGS_HEADER { get { return RC.GetStr("REPORT_LANGUAGE_SETTINGS_HEADER"); } }

		[NotNull]
		public static string FUTURE_CHANGES_PREAMBLE { get { return RC.GetStr("FUTURE_CHANGES_PREAMBLE"); } }

		[NotNull]
		public static string SELECT_LANG_TXT_BLK_TEXT { get { return RC.GetStr("SELECT_LANG_TXT_BLK_TEXT"); } }

		[NotNull]
		public static string SAVE_AS_TEXT { get { return RC.GetStr("SAVE_AS_TEXT"); } }

		[NotNull]
		public static string USE_ALL_LINK_TEXT { get { return RC.GetStr("USE_ALL_LINK_TEXT"); } }

		/// <summary>
		/// Each read of a property like this runs its getter, so reading it repeatedly inside a
		/// loop calls RC.GetStr every time. Storing the value in a local once keeps it to a single
		/// call.
		/// </summary>
		[NotNull]
		public static string CLAIM_NUMBER { get { return RC.GetStr("CLAIM_NUMBER"); } }

		[NotNull]
		public static string CREATED_XW { get { return RC.GetStr("CREATED_XW"); } }

		[NotNull]
		public static string USER_DEFINED_ITEMS { get { return RC.GetStr("USER_DEFINED_ITEMS"); } }

		/// <summary>
		/// USR and USER further down are separate members with separate keys. The code treats them
		/// as unrelated, so changing one entry has no effect on the other.
		/// </summary>
		[NotNull]
		public static string USR { get { return RC.GetStr("USR"); } }

		[NotNull]
		public static string GRAND_TOTAL_XW { get { return RC.GetStr("GRAND_TOTAL_XW"); } }

		[NotNull]
		public static string HOME_PHONE { get { return RC.GetStr("HOME_PHONE"); } }

		[NotNull]
		public static string INSTANCE_NAME_NUMBER { get { return RC.GetStr("INSTANCE_NAME_NUMBER"); } }

		[NotNull]
		public static string INSURED_NAME { get { return RC.GetStr("INSURED_NAME"); } }

		[NotNull]
		public static string LAST_MODIFIED { get { return RC.GetStr("LAST_MODIFIED"); } }

		[NotNull]
		public static string PROFILE_NAME_NUMBER { get { return RC.GetStr("PROFILE_NAME_NUMBER"); } }

		[NotNull]
		public static string PROJECT_NAME { get { return RC.GetStr("PROJECT_NAME"); } }

		[NotNull]
		public static string STATUS { get { return RC.GetStr("STATUS"); } }

		[NotNull]
		public static string TOTAL_LINE_ITEMS { get { return RC.GetStr("TOTAL_LINE_ITEMS"); } }

		[NotNull]
		public static string TYPE { get { return RC.GetStr("TYPE"); } }

		[NotNull]
		public static string USER { get { return RC.GetStr("USER"); } }

		[NotNull]
		public static string XACTNET_ID { get { return RC.GetStr("XACTNET_ID"); } }

		/// <summary>
		/// Unlike the properties, this is a method. On each call it builds a new one-element object
		/// array around arg0 and passes it along with the key. So PROJECT_COULD_NOT_RESTORE(x)
		/// becomes RC.GetStr("PROJECT_COULD_NOT_RESTORE", new object[] { x }). Because arg0 is
		/// typed object, a value type passed here is boxed. The [NotNull] on the parameter is an
		/// annotation only; the method runs no null test before building the array.
		/// </summary>
		[NotNull]
		public static string PROJECT_COULD_NOT_RESTORE([NotNull] object arg0) { return RC.GetStr("PROJECT_COULD_NOT_RESTORE", new object[] { arg0 }); }

		[NotNull]
		public static string PROJECT_RESTORE_RENAME([NotNull] object arg0) { return RC.GetStr("PROJECT_RESTORE_RENAME", new object[] { arg0 }); }

		[NotNull]
		public static string PROJECT_RESTORE_SUCCESSFUL([NotNull] object arg0) { return RC.GetStr("PROJECT_RESTORE_SUCCESSFUL", new object[] { arg0 }); }

		[NotNull]
		public static string RECOVER_DELETED_PROJECT { get { return RC.GetStr("RECOVER_DELETED_PROJECT"); } }

		[NotNull]
		public static string RECYCLE_BIN { get { return RC.GetStr("RECYCLE_BIN"); } }

		/// <summary>
		/// Every parameterized member in RS takes exactly one argument, arg0, and always puts it at
		/// index 0 of the array. No member here passes two or more values.
		/// </summary>
		[NotNull]
		public static string RECYCLE_PROJECT_IS_ASSIGNMENT([NotNull] object arg0) { return RC.GetStr("RECYCLE_PROJECT_IS_ASSIGNMENT", new object[] { arg0 }); }

		[NotNull]
		public static string RESTORE_PREVIOUS_VERSION { get { return RC.GetStr("RESTORE_PREVIOUS_VERSION"); } }

		[NotNull]
		public static string ENTER_NAME_OF_DELETED { get { return RC.GetStr("ENTER_NAME_OF_DELETED"); } }

		[NotNull]
		public static string TRUNCATED_NOTES_LIST { get { return RC.GetStr("TRUNCATED_NOTES_LIST"); } }

		/// <summary>
		/// IDS_REQ_ADJ_FILE_NO has the same one-argument shape as the IDS_REQ_FLD_ members further
		/// down, but its key has no FLD segment. Keys are passed exactly as written, so the two
		/// prefixes are not interchangeable.
		/// </summary>
		[NotNull]
		public static string IDS_REQ_ADJ_FILE_NO([NotNull] object arg0) { return RC.GetStr("IDS_REQ_ADJ_FILE_NO", new object[] { arg0 }); }

		[NotNull]
		public static string ESTIMATE_DAILY_AVERAGES { get { return RC.GetStr("ESTIMATE_DAILY_AVERAGES"); } }

		[NotNull]
		public static string ESTIMATE_DAILY_TOTALS { get { return RC.GetStr("ESTIMATE_DAILY_TOTALS"); } }

		[NotNull]
		public static string ESTIMATE_MONTHLY_AVERAGES { get { return RC.GetStr("ESTIMATE_MONTHLY_AVERAGES"); } }

		[NotNull]
		public static string ESTIMATE_MONTHLY_TOTALS { get { return RC.GetStr("ESTIMATE_MONTHLY_TOTALS"); } }

		[NotNull]
		public static string ESTIMATE_YEARLY_TOTALS { get { return RC.GetStr("ESTIMATE_YEARLY_TOTALS"); } }

		[NotNull]
		public static string XWADMIN_ESTIMATE_STATISTICS { get { return RC.GetStr("XWADMIN_ESTIMATE_STATISTICS"); } }

		[NotNull]
		public static string XWADMIN_STATISTICS { get { return RC.GetStr("XWADMIN_STATISTICS"); } }

		[NotNull]
		public static string ALL_INSTANCES { get { return RC.GetStr("ALL_INSTANCES"); } }

		[NotNull]
		public static string SURFACE_AREA_OF_ROOF { get { return RC.GetStr("SURFACE_AREA_OF_ROOF"); } }

		[NotNull]
		public static string UNIT_METER { get { return RC.GetStr("UNIT_METER"); } }

		[NotNull]
		public static string GLOBAL_FEMA_FLOOD { get { return RC.GetStr("GLOBAL_FEMA_FLOOD"); } }

		[NotNull]
		public static string NEW_OPTION_DIALOG { get { return RC.GetStr("NEW_OPTION_DIALOG"); } }

		[NotNull]
		public static string TAGS_OPTION_DIALOG { get { return RC.GetStr("TAGS_OPTION_DIALOG"); } }

		[NotNull]
		public static string EDIT_OPTION_DIALOG { get { return RC.GetStr("EDIT_OPTION_DIALOG"); } }

		[NotNull]
		public static string MENU_ITEM_NEW_FEMA_FLOOD { get { return RC.GetStr("MENU_ITEM_NEW_FEMA_FLOOD"); } }

		/// <summary>
		/// Both MERGE_ONLY_ methods wrap their single argument the same way. The caller decides
		/// what arg0 holds, and RS hands that object to RC.GetStr without converting or formatting
		/// it.
		/// </summary>
		[NotNull]
		public static string MERGE_ONLY_ESTIMATES_AND_FEMAFLOODS([NotNull] object arg0) { return RC.GetStr("MERGE_ONLY_ESTIMATES_AND_FEMAFLOODS", new object[] { arg0 }); }

		[NotNull]
		public static string MERGE_ONLY_ON_PROJECTS_SAME_TYPE([NotNull] object arg0) { return RC.GetStr("MERGE_ONLY_ON_PROJECTS_SAME_TYPE", new object[] { arg0 }); }

		[NotNull]
		public static string SHOW_FEMA_FLOOD_TEXT { get { return RC.GetStr("SHOW_FEMA_FLOOD_TEXT"); } }

		[NotNull]
		public static string CM_POL_ACV_HEADER_FEMA { get { return RC.GetStr("CM_POL_ACV_HEADER_FEMA"); } }

		[NotNull]
		public static string CM_POL_ACV_HEADER_GENERIC { get { return RC.GetStr("CM_POL_ACV_HEADER_GENERIC"); } }

		[NotNull]
		public static string CM_POL_ICC_HEADER_FEMA { get { return RC.GetStr("CM_POL_ICC_HEADER_FEMA"); } }

		[NotNull]
		public static string CM_POL_ICC_HEADER_GENERIC { get { return RC.GetStr("CM_POL_ICC_HEADER_GENERIC"); } }

		[NotNull]
		public static string VIEW_FEATURES_FOR_SELECTED_ITEM { get { return RC.GetStr("VIEW_FEATURES_FOR_SELECTED_ITEM"); } }

		/// <summary>
		/// The INS_ADM_ run is a block of plain properties that share a prefix. To the code the
		/// prefix is only part of each literal, and each full key is passed as written.
		/// INS_ADM_ESTIMATOR sits after INS_ADM_REFERENCE, out of alphabetical order, but
		/// declaration order does not affect behaviour.
		/// </summary>
		[NotNull]
		public static string INS_ADM_AGENCY { get { return RC.GetStr("INS_ADM_AGENCY"); } }

		[NotNull]
		public static string INS_ADM_CLAIMANT { get { return RC.GetStr("INS_ADM_CLAIMANT"); } }

		[NotNull]
		public static string INS_ADM_CLAIM_REP { get { return RC.GetStr("INS_ADM_CLAIM_REP"); } }

		[NotNull]
		public static string INS_ADM_CONTRACTOR { get { return RC.GetStr("INS_ADM_CONTRACTOR"); } }

		[NotNull]
		public static string INS_ADM_DATE_CONTACTED { get { return RC.GetStr("INS_ADM_DATE_CONTACTED"); } }

		[NotNull]
		public static string INS_ADM_DATE_CONTENTS_COMPLETED { get { return RC.GetStr("INS_ADM_DATE_CONTENTS_COMPLETED"); } }

		[NotNull]
		public static string INS_ADM_DATE_ENTERED { get { return RC.GetStr("INS_ADM_DATE_ENTERED"); } }

		[NotNull]
		public static string INS_ADM_DATE_EST_ASSIGNED { get { return RC.GetStr("INS_ADM_DATE_EST_ASSIGNED"); } }

		[NotNull]
		public static string INS_ADM_DATE_EST_COMPLETED { get { return RC.GetStr("INS_ADM_DATE_EST_COMPLETED"); } }

		[NotNull]
		public static string INS_ADM_DATE_INSPECTED { get { return RC.GetStr("INS_ADM_DATE_INSPECTED"); } }

		[NotNull]
		public static string INS_ADM_DATE_JOB_BEGAN { get { return RC.GetStr("INS_ADM_DATE_JOB_BEGAN"); } }

		[NotNull]
		public static string INS_ADM_DATE_JOB_COMPLETED { get { return RC.GetStr("INS_ADM_DATE_JOB_COMPLETED"); } }

		[NotNull]
		public static string INS_ADM_DATE_JOB_CONTRACTED { get { return RC.GetStr("INS_ADM_DATE_JOB_CONTRACTED"); } }

		[NotNull]
		public static string INS_ADM_DATE_OF_LOSS { get { return RC.GetStr("INS_ADM_DATE_OF_LOSS"); } }

		[NotNull]
		public static string INS_ADM_DATE_PROJECTED_COMPLETE { get { return RC.GetStr("INS_ADM_DATE_PROJECTED_COMPLETE"); } }

		[NotNull]
		public static string INS_ADM_DATE_PROJECTED_START { get { return RC.GetStr("INS_ADM_DATE_PROJECTED_START"); } }

		[NotNull]
		public static string INS_ADM_DATE_RECEIVED { get { return RC.GetStr("INS_ADM_DATE_RECEIVED"); } }

		[NotNull]
		public static string INS_ADM_INSURER { get { return RC.GetStr("INS_ADM_INSURER"); } }

		[NotNull]
		public static string INS_ADM_REFERENCE { get { return RC.GetStr("INS_ADM_REFERENCE"); } }

		[NotNull]
		public static string INS_ADM_ESTIMATOR { get { return RC.GetStr("INS_ADM_ESTIMATOR"); } }

		[NotNull]
		public static string LESS_COVERAGES { get { return RC.GetStr("LESS_COVERAGES"); } }

		[NotNull]
		public static string MORE_COVERAGES { get { return RC.GetStr("MORE_COVERAGES"); } }

		[NotNull]
		public static string ESTIMATE_FOLDERS { get { return RC.GetStr("ESTIMATE_FOLDERS"); } }

		[NotNull]
		public static string PERSONAL_FOLDERS { get { return RC.GetStr("PERSONAL_FOLDERS"); } }

		[NotNull]
		public static string PRELIMINARY { get { return RC.GetStr("PRELIMINARY"); } }

		[NotNull]
		public static string UNASSIGNED { get { return RC.GetStr("UNASSIGNED"); } }

		[NotNull]
		public static string ATTACH_PDF { get { return RC.GetStr("ATTACH_PDF"); } }

		/// <summary>
		/// The IDS_REQ_FLD_ methods here and further down each take one argument. For example,
		/// IDS_REQ_FLD_INSURANCE_FORM(v) produces RC.GetStr("IDS_REQ_FLD_INSURANCE_FORM", new
		/// object[] { v }). Properties with similar names, such as FORM and PROGRAM, are separate
		/// keys that take no argument. Swapping one for the other at a call site changes what is
		/// requested and how many values go with it.
		/// </summary>
		[NotNull]
		public static string IDS_REQ_FLD_ADM_DATE_CONSTRUCTED([NotNull] object arg0) { return RC.GetStr("IDS_REQ_FLD_ADM_DATE_CONSTRUCTED", new object[] { arg0 }); }

		[NotNull]
		public static string IDS_REQ_FLD_ADM_INSURED_SINCE([NotNull] object arg0) { return RC.GetStr("IDS_REQ_FLD_ADM_INSURED_SINCE", new object[] { arg0 }); }

		[NotNull]
		public static string IMPORT { get { return RC.GetStr("IMPORT"); } }

		[NotNull]
		public static string PL_SET_AS_DEFAULT { get { return RC.GetStr("PL_SET_AS_DEFAULT"); } }

		[NotNull]
		public static string LAST_UPDATED { get { return RC.GetStr("LAST_UPDATED"); } }

		/// <summary>
		/// SAVE and SAVE_AS_TEXT are distinct keys, and nothing in RS derives one from the other.
		/// </summary>
		[NotNull]
		public static string SAVE { get { return RC.GetStr("SAVE"); } }

		[NotNull]
		public static string SIGNATURE_CONFIRMATION_NOTICE { get { return RC.GetStr("SIGNATURE_CONFIRMATION_NOTICE"); } }

		[NotNull]
		public static string SIGNER { get { return RC.GetStr("SIGNER"); } }

		[NotNull]
		public static string USE_SIGNATURE { get { return RC.GetStr("USE_SIGNATURE"); } }

		[NotNull]
		public static string ATTACHMENT_DETAILS { get { return RC.GetStr("ATTACHMENT_DETAILS"); } }

		[NotNull]
		public static string CONFIRM_IMPORT { get { return RC.GetStr("CONFIRM_IMPORT"); } }

		[NotNull]
		public static string CROP { get { return RC.GetStr("CROP"); } }

		[NotNull]
		public static string ESTIMATE_ATTACHMENT_NOTE { get { return RC.GetStr("ESTIMATE_ATTACHMENT_NOTE"); } }

		[NotNull]
		public static string FAILED { get { return RC.GetStr("FAILED"); } }

		[NotNull]
		public static string IMPORT_SIGNATURE { get { return RC.GetStr("IMPORT_SIGNATURE"); } }

		[NotNull]
		public static string LESS_DETAIL { get { return RC.GetStr("LESS_DETAIL"); } }

		[NotNull]
		public static string MODIFY_SIGNATURE { get { return RC.GetStr("MODIFY_SIGNATURE"); } }

		[NotNull]
		public static string OPEN { get { return RC.GetStr("OPEN"); } }

		[NotNull]
		public static string PROCESSING_COLON { get { return RC.GetStr("PROCESSING_COLON"); } }

		[NotNull]
		public static string ROTATE_CLOCKWISE { get { return RC.GetStr("ROTATE_CLOCKWISE"); } }

		[NotNull]
		public static string ROTATE_COUNTER_CLOCKWISE { get { return RC.GetStr("ROTATE_COUNTER_CLOCKWISE"); } }

		[NotNull]
		public static string SUCCESSFUL { get { return RC.GetStr("SUCCESSFUL"); } }

		[NotNull]
		public static string MERGE_DOCUMENTS { get { return RC.GetStr("MERGE_DOCUMENTS"); } }

		[NotNull]
		public static string IMAGE_ERROR_TEXT { get { return RC.GetStr("IMAGE_ERROR_TEXT"); } }

		[NotNull]
		public static string IDS_REQ_FLD_COUNTY_CERTIFICATION([NotNull] object arg0) { return RC.GetStr("IDS_REQ_FLD_COUNTY_CERTIFICATION", new object[] { arg0 }); }

		[NotNull]
		public static string IDS_REQ_FLD_DURATION_BLDG_NOT_HABITABLE([NotNull] object arg0) { return RC.GetStr("IDS_REQ_FLD_DURATION_BLDG_NOT_HABITABLE", new object[] { arg0 }); }

		[NotNull]
		public static string IDS_REQ_FLD_EXCLUDED_DAMAGES([NotNull] object arg0) { return RC.GetStr("IDS_REQ_FLD_EXCLUDED_DAMAGES", new object[] { arg0 }); }

		[NotNull]
		public static string IDS_REQ_FLD_INSURED_QUALIFIES_FOR_RCV([NotNull] object arg0) { return RC.GetStr("IDS_REQ_FLD_INSURED_QUALIFIES_FOR_RCV", new object[] { arg0 }); }

		[NotNull]
		public static string IDS_REQ_FLD_STATE_CERTIFICATION([NotNull] object arg0) { return RC.GetStr("IDS_REQ_FLD_STATE_CERTIFICATION", new object[] { arg0 }); }

		[NotNull]
		public static string COPYRIGHT_FOOTER { get { return RC.GetStr("COPYRIGHT_FOOTER"); } }

		[NotNull]
		public static string LOGOUT_PAGE { get { return RC.GetStr("LOGOUT_PAGE"); } }

		[NotNull]
		public static string LOG_BACK_IN_LINK { get { return RC.GetStr("LOG_BACK_IN_LINK"); } }

		[NotNull]
		public static string YOUVE_BEEN_LOGGED_OUT { get { return RC.GetStr("YOUVE_BEEN_LOGGED_OUT"); } }

		[NotNull]
		public static string PREMISES_HISTORY_HEADER { get { return RC.GetStr("PREMISES_HISTORY_HEADER"); } }

		[NotNull]
		public static string BUILDING_COVERAGE { get { return RC.GetStr("BUILDING_COVERAGE"); } }

		[NotNull]
		public static string CONTENTS_COVERAGE { get { return RC.GetStr("CONTENTS_COVERAGE"); } }

		[NotNull]
		public static string COUNTY_OF { get { return RC.GetStr("COUNTY_OF"); } }

		[NotNull]
		public static string INTERESTS_AND_EXCLUDED_DAMAGES_HEADER { get { return RC.GetStr("INTERESTS_AND_EXCLUDED_DAMAGES_HEADER"); } }

		[NotNull]
		public static string QUALIFIES_FOR_RC_COV { get { return RC.GetStr("QUALIFIES_FOR_RC_COV"); } }

		[NotNull]
		public static string STATE_OF { get { return RC.GetStr("STATE_OF"); } }

		/// <summary>
		/// In this group, as elsewhere, a null arg0 is not rejected. It is stored in the array and
		/// passed on, and what follows depends on RC.GetStr.
		/// </summary>
		[NotNull]
		public static string IDS_REQ_FLD_INSURANCE_ADVANCE_PAYMENT_REQUESTED([NotNull] object arg0) { return RC.GetStr("IDS_REQ_FLD_INSURANCE_ADVANCE_PAYMENT_REQUESTED", new object[] { arg0 }); }

		[NotNull]
		public static string IDS_REQ_FLD_INSURANCE_COVERAGE_VERIFIED_FROM([NotNull] object arg0) { return RC.GetStr("IDS_REQ_FLD_INSURANCE_COVERAGE_VERIFIED_FROM", new object[] { arg0 }); }

		[NotNull]
		public static string IDS_REQ_FLD_INSURANCE_FORM([NotNull] object arg0) { return RC.GetStr("IDS_REQ_FLD_INSURANCE_FORM", new object[] { arg0 }); }

		[NotNull]
		public static string IDS_REQ_FLD_INSURANCE_PROGRAM([NotNull] object arg0) { return RC.GetStr("IDS_REQ_FLD_INSURANCE_PROGRAM", new object[] { arg0 }); }

		/// <summary>
		/// BUILDING, BUILDING_COVERAGE and IDS_REQ_FLD_ORIGIN_DATE_TIME_WATER_ENTERED_BUILDING
		/// share a word but not a key. RS does no prefix or substring matching and passes only
		/// exact literals.
		/// </summary>
		[NotNull]
		public static string BUILDING { get { return RC.GetStr("BUILDING"); } }

		[NotNull]
		public static string CONDITION_OF_FLOODING { get { return RC.GetStr("CONDITION_OF_FLOODING"); } }

		[NotNull]
		public static string COVERAGE_VERIFIED_FROM { get { return RC.GetStr("COVERAGE_VERIFIED_FROM"); } }

		[NotNull]
		public static string DATE_LOSS_ASSIGNED { get { return RC.GetStr("DATE_LOSS_ASSIGNED"); } }

		[NotNull]
		public static string FLOOD_CHARACTERISTICS { get { return RC.GetStr("FLOOD_CHARACTERISTICS"); } }

		[NotNull]
		public static string FORM { get { return RC.GetStr("FORM"); } }

		[NotNull]
		public static string PROGRAM { get { return RC.GetStr("PROGRAM"); } }

		[NotNull]
		public static string REPORT_DATE { get { return RC.GetStr("REPORT_DATE"); } }

		/// <summary>
		/// The last member has the same one-argument method shape. A new entry means a member whose
		/// literal equals its name, with any input wrapped in an object array the same way.
		/// </summary>
		[NotNull]
		public static string IDS_REQ_FLD_ORIGIN_DATE_TIME_WATER_ENTERED_BUILDING([NotNull] object arg0) { return RC.GetStr("IDS_REQ_FLD_ORIGIN_DATE_TIME_WATER_ENTERED_BUILDING", new object[] { arg0 }); }
	}
}
