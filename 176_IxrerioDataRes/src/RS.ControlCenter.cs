/*
 * Exposes the dashboard's user-facing texts as members of the partial class RS, each fetching its
 * entry from RC.GetStr under a key string spelled the same as the member's name. Properties return
 * fixed text and take no values, while methods forward their arguments, in order, for the stored
 * text to fill in. Every access calls RC.GetStr afresh, so nothing here caches a result or depends
 * on call order. Renaming a member leaves its key string unchanged, and a mistyped key still
 * compiles.
 */
using Core.Sys;

namespace Ixrerio.Data.Res
{
	/// <summary>
	/// Members of RS that Ixrerio.MP.ControlCenter (103: the dashboard, its project lists, notifications, tools and
	/// preferences) reads and that no version of RS held; looked up like the others.
	/// </summary>
	public static partial class RS
	{
		/// <summary>
		/// ADDL_PROFILES_SYNCED and ADDL_PROFILE_SYNCED are separate keys for plural and singular
		/// wording, and nothing in this class picks one by count, so the caller must choose. The
		/// same split holds for the BACKUPS/BACKUP pair and for the PROJECTS/PROJECT delete,
		/// checkout and export pairs below.
		/// </summary>
		[NotNull]
		public static string ADDL_PROFILES_SYNCED([NotNull] object arg0) { return RC.GetStr("ADDL_PROFILES_SYNCED", arg0); }
		[NotNull]
		public static string ADDL_PROFILE_SYNCED([NotNull] object arg0) { return RC.GetStr("ADDL_PROFILE_SYNCED", arg0); }
		/// <summary>
		/// Unlike the methods, a property getter passes only the key, and reading it twice calls
		/// RC.GetStr twice.
		/// </summary>
		[NotNull]
		public static string ADDL_PROFILE_SYNC_ALREADY_IN_PROGRESS { get { return RC.GetStr("ADDL_PROFILE_SYNC_ALREADY_IN_PROGRESS"); } }
		[NotNull]
		public static string ADDL_PROFILE_SYNC_FAILED { get { return RC.GetStr("ADDL_PROFILE_SYNC_FAILED"); } }
		/// <summary>
		/// The _ABBREV keys are looked up on their own and are not shortened from a full text here.
		/// COLLABORATION and COLLABORATION_ABBREV, for instance, are two distinct entries.
		/// </summary>
		[NotNull]
		public static string ALTABEX_ABBREV { get { return RC.GetStr("ALTABEX_ABBREV"); } }
		[NotNull]
		public static string ASSIGNMENT_ABBREV { get { return RC.GetStr("ASSIGNMENT_ABBREV"); } }
		[NotNull]
		public static string BACKUPS_FAILED_CONFIRM_DELETE([NotNull] object arg0) { return RC.GetStr("BACKUPS_FAILED_CONFIRM_DELETE", arg0); }
		[NotNull]
		public static string BACKUP_FAILED_CONFIRM_DELETE([NotNull] object arg0) { return RC.GetStr("BACKUP_FAILED_CONFIRM_DELETE", arg0); }
		[NotNull]
		public static string CANT_OPEN_PROJECT_PROFILE_UNSYNCED([NotNull] object arg0) { return RC.GetStr("CANT_OPEN_PROJECT_PROFILE_UNSYNCED", arg0); }
		[NotNull]
		public static string CHECKOUT_FAILED_WAITING_ON_XACTNET { get { return RC.GetStr("CHECKOUT_FAILED_WAITING_ON_XACTNET"); } }
		[NotNull]
		public static string COLLABORATION { get { return RC.GetStr("COLLABORATION"); } }
		[NotNull]
		public static string COLLABORATION_ABBREV { get { return RC.GetStr("COLLABORATION_ABBREV"); } }
		/// <summary>
		/// The argument is handed to RC.GetStr as it is. This method neither formats nor checks it,
		/// so where and how it shows is up to the stored text.
		/// </summary>
		[NotNull]
		public static string COPIED_TO_CLIPBOARD([NotNull] object arg0) { return RC.GetStr("COPIED_TO_CLIPBOARD", arg0); }
		[NotNull]
		public static string DATA_MIGRATION_IS_COMPLETE { get { return RC.GetStr("DATA_MIGRATION_IS_COMPLETE"); } }
		[NotNull]
		public static string DELETING_PROJECTS_LOCALLY_WARNING { get { return RC.GetStr("DELETING_PROJECTS_LOCALLY_WARNING"); } }
		[NotNull]
		public static string DOWNLOAD_HELP_FILE_FAILED { get { return RC.GetStr("DOWNLOAD_HELP_FILE_FAILED"); } }
		[NotNull]
		public static string ECS_DOWNLOAD_CANT_DELETE_PROJ([NotNull] object arg0) { return RC.GetStr("ECS_DOWNLOAD_CANT_DELETE_PROJ", arg0); }
		[NotNull]
		public static string ECS_DOWNLOAD_CANT_OPEN_PROJ([NotNull] object arg0) { return RC.GetStr("ECS_DOWNLOAD_CANT_OPEN_PROJ", arg0); }
		[NotNull]
		public static string FIELD_ASSIGNMENT_ABBREV { get { return RC.GetStr("FIELD_ASSIGNMENT_ABBREV"); } }
		[NotNull]
		public static string HISTORY { get { return RC.GetStr("HISTORY"); } }
		[NotNull]
		public static string INSTALL { get { return RC.GetStr("INSTALL"); } }
		[NotNull]
		public static string INSUFFICIENT_PRIVILEGES_CHECKOUT_PROJECT([NotNull] object arg0) { return RC.GetStr("INSUFFICIENT_PRIVILEGES_CHECKOUT_PROJECT", arg0); }
		[NotNull]
		public static string INSURED_NAME_ONLY { get { return RC.GetStr("INSURED_NAME_ONLY"); } }
		[NotNull]
		public static string IN_PROGRESS_DOWNLOADED { get { return RC.GetStr("IN_PROGRESS_DOWNLOADED"); } }
		[NotNull]
		public static string JALTEREL_DATA_MIGRATION { get { return RC.GetStr("JALTEREL_DATA_MIGRATION"); } }
		/// <summary>
		/// LAST_DAYS passes its one value unchanged. Nothing here checks that it is a number or
		/// above zero, so 0 or a negative count reaches the text as given.
		/// </summary>
		[NotNull]
		public static string LAST_DAYS([NotNull] object arg0) { return RC.GetStr("LAST_DAYS", arg0); }
		[NotNull]
		public static string MEDIUM { get { return RC.GetStr("MEDIUM"); } }
		[NotNull]
		public static string MULTIPLE_COMPLETED_SELECTED { get { return RC.GetStr("MULTIPLE_COMPLETED_SELECTED"); } }
		[NotNull]
		public static string MULTIPLE_PROJECTS_SELECTED { get { return RC.GetStr("MULTIPLE_PROJECTS_SELECTED"); } }
		[NotNull]
		public static string NEW_MESSAGES([NotNull] object arg0) { return RC.GetStr("NEW_MESSAGES", arg0); }
		[NotNull]
		public static string NEW_NOTIFICATIONS { get { return RC.GetStr("NEW_NOTIFICATIONS"); } }
		[NotNull]
		public static string NOTIFICATION_PROGRAM_UPDATE_MESSAGE { get { return RC.GetStr("NOTIFICATION_PROGRAM_UPDATE_MESSAGE"); } }
		[NotNull]
		public static string NOTIFICATION_PROGRAM_UPDATE_TITLE { get { return RC.GetStr("NOTIFICATION_PROGRAM_UPDATE_TITLE"); } }
		[NotNull]
		public static string NO_INTERNET_DOWNLOAD_WHEN_CONNECTED { get { return RC.GetStr("NO_INTERNET_DOWNLOAD_WHEN_CONNECTED"); } }
		[NotNull]
		public static string ONLY_ONE_COMPLETED_PROJECT_AT_A_TIME { get { return RC.GetStr("ONLY_ONE_COMPLETED_PROJECT_AT_A_TIME"); } }
		[NotNull]
		public static string PLEASE_ALLOW_JALTEREL_TO_FINISH { get { return RC.GetStr("PLEASE_ALLOW_JALTEREL_TO_FINISH"); } }
		/// <summary>
		/// The filter names are plain labels. The matching descriptions that take a value are the
		/// separate PREBUILT_FILTER_SMALL_CLAIMS_DESC and PREBUILT_FILTER_LARGE_CLAIMS_DESC methods
		/// of RS.
		/// </summary>
		[NotNull]
		public static string PREBUILT_FILTER_LARGE_CLAIMS { get { return RC.GetStr("PREBUILT_FILTER_LARGE_CLAIMS"); } }
		[NotNull]
		public static string PREBUILT_FILTER_SMALL_CLAIMS { get { return RC.GetStr("PREBUILT_FILTER_SMALL_CLAIMS"); } }
		[NotNull]
		public static string PROJECTS_CLOUD_DELETE_FAILED([NotNull] object arg0) { return RC.GetStr("PROJECTS_CLOUD_DELETE_FAILED", arg0); }
		[NotNull]
		public static string PROJECTS_COULD_NOT_BE_CHECKED_OUT([NotNull] object arg0) { return RC.GetStr("PROJECTS_COULD_NOT_BE_CHECKED_OUT", arg0); }
		[NotNull]
		public static string PROJECTS_DELETED([NotNull] object arg0) { return RC.GetStr("PROJECTS_DELETED", arg0); }
		[NotNull]
		public static string PROJECTS_LOCKED([NotNull] object arg0) { return RC.GetStr("PROJECTS_LOCKED", arg0); }
		[NotNull]
		public static string PROJECT_CLOUD_DELETE_FAILED([NotNull] object arg0) { return RC.GetStr("PROJECT_CLOUD_DELETE_FAILED", arg0); }
		[NotNull]
		public static string PROJECT_COULD_NOT_BE_CHECKED_OUT([NotNull] object arg0) { return RC.GetStr("PROJECT_COULD_NOT_BE_CHECKED_OUT", arg0); }
		[NotNull]
		public static string PROJECT_DELETED([NotNull] object arg0) { return RC.GetStr("PROJECT_DELETED", arg0); }
		/// <summary>
		/// PROJECT_NAME_AND_INSURED_NAME, PROJECT_NAME_ONLY and INSURED_NAME_ONLY are three fixed
		/// keys, and none of them is built by combining the others.
		/// </summary>
		[NotNull]
		public static string PROJECT_NAME_AND_INSURED_NAME { get { return RC.GetStr("PROJECT_NAME_AND_INSURED_NAME"); } }
		[NotNull]
		public static string PROJECT_NAME_ONLY { get { return RC.GetStr("PROJECT_NAME_ONLY"); } }
		[NotNull]
		public static string PROJECT_STATUS_SUPPLEMENTAL_INFO_NEEDED { get { return RC.GetStr("PROJECT_STATUS_SUPPLEMENTAL_INFO_NEEDED"); } }
		[NotNull]
		public static string PROPERTY_DATA_REQUEST_TITLE { get { return RC.GetStr("PROPERTY_DATA_REQUEST_TITLE"); } }
		[NotNull]
		public static string QUEUED_PROJECTS { get { return RC.GetStr("QUEUED_PROJECTS"); } }
		[NotNull]
		public static string REPLACE_EXISTING_TEMPLATE_DOC_QUESTION([NotNull] object arg0) { return RC.GetStr("REPLACE_EXISTING_TEMPLATE_DOC_QUESTION", arg0); }
		[NotNull]
		public static string SEARCH_CLOUD { get { return RC.GetStr("SEARCH_CLOUD"); } }
		[NotNull]
		public static string SEND_TO_CLOUD { get { return RC.GetStr("SEND_TO_CLOUD"); } }
		[NotNull]
		public static string SMOBJ_TYPE_TEMPLATE_DOC { get { return RC.GetStr("SMOBJ_TYPE_TEMPLATE_DOC"); } }
		[NotNull]
		public static string SOME_ADDL_PROFILES_FAILED { get { return RC.GetStr("SOME_ADDL_PROFILES_FAILED"); } }
		[NotNull]
		public static string SOME_INFO_MAY_NOT_DISPLAY { get { return RC.GetStr("SOME_INFO_MAY_NOT_DISPLAY"); } }
		[NotNull]
		public static string SYNC_PROJECT_WITH_CLOUD_BEFORE_DOWNLOAD([NotNull] object arg0) { return RC.GetStr("SYNC_PROJECT_WITH_CLOUD_BEFORE_DOWNLOAD", arg0); }
		[NotNull]
		public static string VERIFY_CONNECTION { get { return RC.GetStr("VERIFY_CONNECTION"); } }
		[NotNull]
		public static string XACTNET_ADDRESS_NOW_REGISTERED([NotNull] object arg0) { return RC.GetStr("XACTNET_ADDRESS_NOW_REGISTERED", arg0); }
		/// <summary>
		/// The member name starts with an underscore because a C# identifier cannot begin with a
		/// digit, and the key keeps the same spelling. It is the only member in this file that
		/// takes two values. A call such as _0_OF_1_PROJECTS(3, 10) passes 3 as the first and 10 as
		/// the second, and the stored text decides where each lands.
		/// </summary>
		[NotNull]
		public static string _0_OF_1_PROJECTS([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("_0_OF_1_PROJECTS", arg0, arg1); }
		[NotNull]
		public static string CANT_FIND_PROJECT_MATCHING_SEARCH { get { return RC.GetStr("CANT_FIND_PROJECT_MATCHING_SEARCH"); } }
		[NotNull]
		public static string PREEXISTING_ESTIMATES_DESC([NotNull] object arg0) { return RC.GetStr("PREEXISTING_ESTIMATES_DESC", arg0); }
		[NotNull]
		public static string USE_DEFAULT { get { return RC.GetStr("USE_DEFAULT"); } }
		/// <summary>
		/// FILTER_DELETED and FILTER_SAVED take no value, unlike PROJECT_EXPORTED and
		/// PROJECTS_EXPORTED below, which each take one.
		/// </summary>
		[NotNull]
		public static string FILTER_DELETED { get { return RC.GetStr("FILTER_DELETED"); } }
		[NotNull]
		public static string FILTER_SAVED { get { return RC.GetStr("FILTER_SAVED"); } }
		/// <summary>
		/// The singular and plural export keys take one value each. Passing a count greater than
		/// one to the singular method does not switch it to the plural text.
		/// </summary>
		[NotNull]
		public static string PROJECT_EXPORTED([NotNull] object arg0) { return RC.GetStr("PROJECT_EXPORTED", arg0); }
		[NotNull]
		public static string PROJECTS_EXPORTED([NotNull] object arg0) { return RC.GetStr("PROJECTS_EXPORTED", arg0); }
	}
}
