using Core.Sys;

namespace Ixrerio.Data.Res
{
	/// <summary>
	/// The member of RS that Ixrerio.Data.ProjCalcFormula's FormulaTemplatesTranslationHelper reads and that
	/// no file of this part declares; same form as the other *_LABEL members.
	/// </summary>
	public static partial class RS
	{
		[NotNull]
		public static string CORNERS_OPENING_INTERSECTIONS_LABEL
		{
			get
			{
				return RC.GetStr("CORNERS_OPENING_INTERSECTIONS_LABEL");
			}
		}

		// The coverage-base names that Ixrerio.Data's Coverage reads (the same keys as
		// Jalterel.Core.ResourceStrings.Data's RS).
		[NotNull]
		public static string COV_BASE_STRUCTURAL { get { return RC.GetStr("COV_BASE_STRUCTURAL"); } }

		[NotNull]
		public static string COV_BASE_CONTENTS { get { return RC.GetStr("COV_BASE_CONTENTS"); } }

		[NotNull]
		public static string COV_BASE_OTHER_STRUCTURES { get { return RC.GetStr("COV_BASE_OTHER_STRUCTURES"); } }

		// The message that Ixrerio.Data.PLDoc's PLDoc.DocFromBytes gives for a null byte array.
		[NotNull]
		public static string COULD_NOT_LOAD_XML_FROM_EMPTY_BYTES { get { return RC.GetStr("COULD_NOT_LOAD_XML_FROM_EMPTY_BYTES"); } }

		// Named by Ixrerio.Db.Tables (115: ProfileDataPrevious's move of the old profile data and
		// label colours), which no version of RS held; looked up like the others.
		[NotNull]
		public static string COULD_NOT_MOVE_PROFILE_DATA { get { return RC.GetStr("COULD_NOT_MOVE_PROFILE_DATA"); } }
		[NotNull]
		public static string COULD_NOT_MOVE_LABEL_COLOR { get { return RC.GetStr("COULD_NOT_MOVE_LABEL_COLOR"); } }

		// The "display results in" label of a department that Ixrerio.Busi.Search's MILHierarchyRecAdapter
		// shows (same form as the other members taking an argument).
		[NotNull]
		public static string DISPLAY_RESULTS_IN_([NotNull] object arg0) { return RC.GetStr("DISPLAY_RESULTS_IN_", arg0); }
	

		// Named by Ixrerio.Busi (172: Contents Mobile registration, vendor exchange import, direct supplier,
		// roof measurement request, contents scope import), which no version of RS held; looked up like the others (those
		// taking arguments in the form of the other members that take them).
		[NotNull]
		public static string CM_SENDING_EMAIL { get { return RC.GetStr("CM_SENDING_EMAIL"); } }
		[NotNull]
		public static string CM_DEVICE_EMAIL { get { return RC.GetStr("CM_DEVICE_EMAIL"); } }
		[NotNull]
		public static string CM_DEVICE_NAME { get { return RC.GetStr("CM_DEVICE_NAME"); } }
		[NotNull]
		public static string CM_REGISTRATION_DATE { get { return RC.GetStr("CM_REGISTRATION_DATE"); } }
		[NotNull]
		public static string CM_UNREGISTER_DEVICE { get { return RC.GetStr("CM_UNREGISTER_DEVICE"); } }
		[NotNull]
		public static string CM_REGISTER_CONTENTS_MOBILE_APPLICATION { get { return RC.GetStr("CM_REGISTER_CONTENTS_MOBILE_APPLICATION"); } }
		[NotNull]
		public static string CONTENTS_MOBILE { get { return RC.GetStr("CONTENTS_MOBILE"); } }
		[NotNull]
		public static string CM_COMMUNICATION_ERROR { get { return RC.GetStr("CM_COMMUNICATION_ERROR"); } }
		[NotNull]
		public static string DIRECT_SUPPLIER_ADD_ITEMS { get { return RC.GetStr("DIRECT_SUPPLIER_ADD_ITEMS"); } }
		[NotNull]
		public static string CONTENTS_SCOPE { get { return RC.GetStr("CONTENTS_SCOPE"); } }
		[NotNull]
		public static string UNKNOWN_VENDOR { get { return RC.GetStr("UNKNOWN_VENDOR"); } }
		[NotNull]
		public static string AUDIT_VENDOR_EXCHANGE_IMPORT_ITEMS([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2) { return RC.GetStr("AUDIT_VENDOR_EXCHANGE_IMPORT_ITEMS", arg0, arg1, arg2); }
		[NotNull]
		public static string AUDIT_VENDOR_EXCHANGE_IMPORT_ATTACH([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2) { return RC.GetStr("AUDIT_VENDOR_EXCHANGE_IMPORT_ATTACH", arg0, arg1, arg2); }
		[NotNull]
		public static string AUDIT_VENDOR_EXCHANGE_IMPORT_ITEMS_FAILED([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3) { return RC.GetStr("AUDIT_VENDOR_EXCHANGE_IMPORT_ITEMS_FAILED", arg0, arg1, arg2, arg3); }
		[NotNull]
		public static string AUDIT_VENDOR_EXCHANGE_IMPORT_ATTACH_FAILED([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3) { return RC.GetStr("AUDIT_VENDOR_EXCHANGE_IMPORT_ATTACH_FAILED", arg0, arg1, arg2, arg3); }
		[NotNull]
		public static string AUDIT_VENDOR_EXCHANGE_IMPORT_FAILED([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("AUDIT_VENDOR_EXCHANGE_IMPORT_FAILED", arg0, arg1); }
		[NotNull]
		public static string VENDOR_EXCHANGE_PRICELIST_NOT_LOADED { get { return RC.GetStr("VENDOR_EXCHANGE_PRICELIST_NOT_LOADED"); } }
		[NotNull]
		public static string IXRERIO_NOT_AN_ASSIGNMENT { get { return RC.GetStr("IXRERIO_NOT_AN_ASSIGNMENT"); } }
		[NotNull]
		public static string FAILED_TO_SEND_ESTIMATE_FOR_ROOF_MEASUREMENT([NotNull] object arg0) { return RC.GetStr("FAILED_TO_SEND_ESTIMATE_FOR_ROOF_MEASUREMENT", arg0); }
		[NotNull]
		public static string IMPORT_DISCOUNT([NotNull] object arg0) { return RC.GetStr("IMPORT_DISCOUNT", arg0); }

		// The root nodes of the estimate filter's category, user and room trees (Ixrerio.Busi.EstimateFilter,
		// and 190's FilterTreeViewModel that tells them apart by these texts).
		[NotNull]
		public static string ALL_CATEGORIES { get { return RC.GetStr("ALL_CATEGORIES"); } }
		[NotNull]
		public static string ALL_USERS { get { return RC.GetStr("ALL_USERS"); } }
		[NotNull]
		public static string ALL_ROOMS { get { return RC.GetStr("ALL_ROOMS"); } }

		// Named by Ixrerio.MP.CovLoss (114: the coverage and sublimit lists, the "in use" messages), which no
		// version of RS held; looked up like the others.
		[NotNull]
		public static string COVERAGE { get { return RC.GetStr("COVERAGE"); } }
		[NotNull]
		public static string COVERAGE_COL { get { return RC.GetStr("COVERAGE_COL"); } }
		[NotNull]
		public static string COV_DWELLING { get { return RC.GetStr("COV_DWELLING"); } }
		[NotNull]
		public static string COV_SL_ALREADY_USED([NotNull] object arg0) { return RC.GetStr("COV_SL_ALREADY_USED", arg0); }
		[NotNull]
		public static string COV_IN_USE([NotNull] object arg0) { return RC.GetStr("COV_IN_USE", arg0); }

		// Named by Ixrerio.Busi.DataTransfer (078: smart-object handling, ECS import coverage notes, contact lists),
		// which no version of RS held; looked up like the others (those taking arguments in the form of the others).
		[NotNull]
		public static string CONTACT_SL_AGENCIES { get { return RC.GetStr("CONTACT_SL_AGENCIES"); } }
		[NotNull]
		public static string COULD_NOT_ADD_TO_MESSAGE_TABLE { get { return RC.GetStr("COULD_NOT_ADD_TO_MESSAGE_TABLE"); } }
		[NotNull]
		public static string COULD_NOT_CLOSE_PROJECT([NotNull] object arg0) { return RC.GetStr("COULD_NOT_CLOSE_PROJECT", arg0); }
		[NotNull]
		public static string COULD_NOT_FIND_PROJECT_XACTNET([NotNull] object arg0) { return RC.GetStr("COULD_NOT_FIND_PROJECT_XACTNET", arg0); }
		[NotNull]
		public static string COULD_NOT_FIND_PROJECT_XACTNET_OPR([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("COULD_NOT_FIND_PROJECT_XACTNET_OPR", arg0, arg1); }
		[NotNull]
		public static string COULD_NOT_GET_FROM_SMART_OBJECT_TABLE { get { return RC.GetStr("COULD_NOT_GET_FROM_SMART_OBJECT_TABLE"); } }
		[NotNull]
		public static string COULD_NOT_LOCK_COLLABORATE_PROJECT([NotNull] object arg0) { return RC.GetStr("COULD_NOT_LOCK_COLLABORATE_PROJECT", arg0); }
		[NotNull]
		public static string COV_INFO_BEGIN_COVERAGE_INFO { get { return RC.GetStr("COV_INFO_BEGIN_COVERAGE_INFO"); } }
		[NotNull]
		public static string COV_INFO_COVERAGE([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3) { return RC.GetStr("COV_INFO_COVERAGE", arg0, arg1, arg2, arg3); }
		[NotNull]
		public static string COV_INFO_DEDUCTIBLE([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("COV_INFO_DEDUCTIBLE", arg0, arg1); }
		[NotNull]
		public static string COV_INFO_END_COVERAGE_INFO { get { return RC.GetStr("COV_INFO_END_COVERAGE_INFO"); } }
		[NotNull]
		public static string COV_INFO_LIMIT([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("COV_INFO_LIMIT", arg0, arg1); }
		[NotNull]
		public static string ESTIMATE_PROFILE_NOT_INSTALLED([NotNull] object arg0) { return RC.GetStr("ESTIMATE_PROFILE_NOT_INSTALLED", arg0); }
		// The two texts of DatabaseMaintenance's window (219).
		[NotNull]
		public static string DATABASE_MAINTENANCE_ONE_MOMENT_PLEASE { get { return RC.GetStr("DATABASE_MAINTENANCE_ONE_MOMENT_PLEASE"); } }
		[NotNull]
		public static string DATABASE_MAINTENANCE_REPAIR { get { return RC.GetStr("DATABASE_MAINTENANCE_REPAIR"); } }
		// Named by Ixrerio.UI.Low (157: the friendly text for Outlook's "a dialog box is open" error), which no version of
		// RS held; looked up like the others.
		[NotNull]
		public static string CLOSE_OUTLOOK_DIALOG { get { return RC.GetStr("CLOSE_OUTLOOK_DIALOG"); } }

		// Named by Ixrerio.Rpt.DataParse (050: the auto-export of reports), which no version of RS held; looked up
		// like the others taking an argument.
		[NotNull]
		public static string AUTO_EXPORT_REPORTS_ERROR([NotNull] object arg0) { return RC.GetStr("AUTO_EXPORT_REPORTS_ERROR", arg0); }

		// Named by Ixrerio.MP.Global (130: the Contents Mobile device list and the page shown after a single sign-on
		// sign-in or sign-out), which no version of RS held; looked up like the others.
		[NotNull]
		public static string CM_LOADING_DEVICES { get { return RC.GetStr("CM_LOADING_DEVICES"); } }
		[NotNull]
		public static string CM_UNREGISTERING_DEVICE { get { return RC.GetStr("CM_UNREGISTERING_DEVICE"); } }
		[NotNull]
		public static string SSO_COMPLETED { get { return RC.GetStr("SSO_COMPLETED"); } }
		[NotNull]
		public static string SSO_COMPLETED_UNSUCCESSFULLY { get { return RC.GetStr("SSO_COMPLETED_UNSUCCESSFULLY"); } }
		[NotNull]
		public static string SSO_LOGOUT_COMPLETED { get { return RC.GetStr("SSO_LOGOUT_COMPLETED"); } }
		[NotNull]
		public static string SSO_LOGOUT_COMPLETED_UNSUCCESSFULLY { get { return RC.GetStr("SSO_LOGOUT_COMPLETED_UNSUCCESSFULLY"); } }

		// Named by Ixrerio.MP.Global (130: the aerial image downloader when a location has no images, and the tag
		// material editor's refusal of a tag name another editor holds), which no version of RS held; looked up like
		// the others.
		[NotNull]
		public static string PROJ_UI_AERIAL_IMAGES_NOT_AVAILABLE { get { return RC.GetStr("PROJ_UI_AERIAL_IMAGES_NOT_AVAILABLE"); } }
		[NotNull]
		public static string TAG_NAME_ALREADY_IN_USE([NotNull] object arg0) { return RC.GetStr("TAG_NAME_ALREADY_IN_USE", arg0); }

		// Named by Ixrerio.MP.Global (130: the tag material pane's notice after one or more tags are removed), which no
		// version of RS held; looked up like the others taking an argument.
		[NotNull]
		public static string TAG_WAS_REMOVED([NotNull] object arg0) { return RC.GetStr("TAG_WAS_REMOVED", arg0); }
		[NotNull]
		public static string TAGS_WERE_REMOVED([NotNull] object arg0) { return RC.GetStr("TAGS_WERE_REMOVED", arg0); }

		// Named by Ixrerio.MP.Print (199: the print dialog's tabs, report macros, custom forms and template documents),
		// which no version of RS held; looked up like the others.
		[NotNull]
		public static string CONVERT_TO_PDF { get { return RC.GetStr("CONVERT_TO_PDF"); } }
		[NotNull]
		public static string CUSTOM_FORMS { get { return RC.GetStr("CUSTOM_FORMS"); } }
		[NotNull]
		public static string EMAIL_CLAIM_REP { get { return RC.GetStr("EMAIL_CLAIM_REP"); } }
		[NotNull]
		public static string FILE_CANT_BE_IMPORTED { get { return RC.GetStr("FILE_CANT_BE_IMPORTED"); } }
		[NotNull]
		public static string IXRERIO_MACRO_NAME { get { return RC.GetStr("IXRERIO_MACRO_NAME"); } }
		[NotNull]
		public static string NET_ACT { get { return RC.GetStr("NET_ACT"); } }
		[NotNull]
		public static string TEMPLATE_DOC_LOST { get { return RC.GetStr("TEMPLATE_DOC_LOST"); } }
		[NotNull]
		public static string YOU_NEED_TO_SET_UP_A { get { return RC.GetStr("YOU_NEED_TO_SET_UP_A"); } }

		// Named by Ixrerio.MP.Proj (041: its ECS list, uninstall sync, remote-server defaults and grand total adjustment),
		// which no version of RS held; looked up like the others.
		[NotNull]
		public static string IXRERIO_RETRIEVING { get { return RC.GetStr("IXRERIO_RETRIEVING"); } }
		[NotNull]
		public static string SYNCING_DATA_BEFORE_UNINSTALLING { get { return RC.GetStr("SYNCING_DATA_BEFORE_UNINSTALLING"); } }
		[NotNull]
		public static string ADDITIONAL_ECS { get { return RC.GetStr("ADDITIONAL_ECS"); } }
		[NotNull]
		public static string CANCELED { get { return RC.GetStr("CANCELED"); } }
		[NotNull]
		public static string DOWNLOADED_PREVIOUS { get { return RC.GetStr("DOWNLOADED_PREVIOUS"); } }
		[NotNull]
		public static string HOMEOWNER_AND_CONTRACTOR { get { return RC.GetStr("HOMEOWNER_AND_CONTRACTOR"); } }
		[NotNull]
		public static string COULD_NOT_FIND_DIRECTORY([NotNull] object arg0) { return RC.GetStr("COULD_NOT_FIND_DIRECTORY", arg0); }
		[NotNull]
		public static string PRICING_COLON([NotNull] object arg0) { return RC.GetStr("PRICING_COLON", arg0); }

		// Named by Ixrerio.UI.Global (002: the attachment-caching progress window), which no version of RS held;
		// looked up like the others.
		[NotNull]
		public static string XCI_CONFIRM_ABORT_CACHING { get { return RC.GetStr("XCI_CONFIRM_ABORT_CACHING"); } }
		[NotNull]
		public static string XCI_CACHING_MESSAGE { get { return RC.GetStr("XCI_CACHING_MESSAGE"); } }

		// Named by Ixrerio.UI.Print (093: the admin reports' export file filters and the uploaded-documents PDF
		// viewer's open failures), which no version of RS held; looked up like the others.
		[NotNull]
		public static string WORD_FILE_FILTER { get { return RC.GetStr("WORD_FILE_FILTER"); } }
		[NotNull]
		public static string EXCEL_FILE_FILTER { get { return RC.GetStr("EXCEL_FILE_FILTER"); } }
		[NotNull]
		public static string UNABLE_TO_OPEN_CORRUPT_PDF { get { return RC.GetStr("UNABLE_TO_OPEN_CORRUPT_PDF"); } }
		[NotNull]
		public static string UNABLE_TO_OPEN_PDF { get { return RC.GetStr("UNABLE_TO_OPEN_PDF"); } }

		// Named by Ixrerio.MP.EWD (142: the custom forms tabs, the coverage lists and previous-loss views, the sketch
		// Valbenix items dialogs), which no version of RS held; looked up like the others (those taking arguments
		// in the form of the other members that take them).
		[NotNull]
		public static string ADD_VALBENIX_ITEMS { get { return RC.GetStr("ADD_VALBENIX_ITEMS"); } }
		[NotNull]
		public static string ARE_YOU_SURE_YOU_WISH_TO_REMOVE_THIS_FORM { get { return RC.GetStr("ARE_YOU_SURE_YOU_WISH_TO_REMOVE_THIS_FORM"); } }
		[NotNull]
		public static string CONTENTS_HEADER { get { return RC.GetStr("CONTENTS_HEADER"); } }
		[NotNull]
		public static string COVERAGE_ITV { get { return RC.GetStr("COVERAGE_ITV"); } }
		[NotNull]
		public static string COVERAGE_LIMITS { get { return RC.GetStr("COVERAGE_LIMITS"); } }
		[NotNull]
		public static string COVERAGE_SITE_UNIQUE { get { return RC.GetStr("COVERAGE_SITE_UNIQUE"); } }
		[NotNull]
		public static string COVERAGE_SPECIFIC { get { return RC.GetStr("COVERAGE_SPECIFIC"); } }
		[NotNull]
		public static string COVS_IN_USE { get { return RC.GetStr("COVS_IN_USE"); } }
		[NotNull]
		public static string COV_DEL_PT_WARNING { get { return RC.GetStr("COV_DEL_PT_WARNING"); } }
		[NotNull]
		public static string MULTIPLE_ALL_CAPS { get { return RC.GetStr("MULTIPLE_ALL_CAPS"); } }
		[NotNull]
		public static string MULTIPLE_BETWEEN_LESSTHAN_GREATERTHAN { get { return RC.GetStr("MULTIPLE_BETWEEN_LESSTHAN_GREATERTHAN"); } }
		[NotNull]
		public static string VALBENIX_ITEMS { get { return RC.GetStr("VALBENIX_ITEMS"); } }
		[NotNull]
		public static string VALBENIX_ITEMS_ITEM_NOT_FOUND_IN_PL_DIALOG_MSG { get { return RC.GetStr("VALBENIX_ITEMS_ITEM_NOT_FOUND_IN_PL_DIALOG_MSG"); } }
		[NotNull]
		public static string ADD_VALBENIX_ITEMS_ATTENTION([NotNull] object arg0) { return RC.GetStr("ADD_VALBENIX_ITEMS_ATTENTION", arg0); }
		[NotNull]
		public static string VALBENIX_ITEMS_MASS_CHANGE([NotNull] object arg0) { return RC.GetStr("VALBENIX_ITEMS_MASS_CHANGE", arg0); }
		[NotNull]
		public static string COV_SHARED_DEPENDENCY_WARNING([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("COV_SHARED_DEPENDENCY_WARNING", arg0, arg1); }

		// Named by the Android app (275: the loss page's roof replacement choice "no roof damage"), which no
		// version of RS held; looked up like the others.
		[NotNull]
		public static string NO_ROOF_DAMAGE { get { return RC.GetStr("NO_ROOF_DAMAGE"); } }

		// Named by the Android app (275: the deductible calculator's title), which no version of RS held; looked up
		// like the others.
		[NotNull]
		public static string DEDUCTIBLE_CALCULATOR { get { return RC.GetStr("DEDUCTIBLE_CALCULATOR"); } }
	}
}
