/*
 * Exposes resource strings as static members of the partial class RS, and each member passes its
 * own name as the key to RC.GetStr and returns what comes back. Entries with no arguments are
 * properties, and entries that take arguments are methods that forward their objects to RC.GetStr
 * in order after the key. Nothing here caches a result, so every read runs the lookup again.
 * Because each key literal repeats its member name exactly, renaming a member without its literal,
 * or the reverse, detaches it from its entry. The class holds no state and its members need no
 * call order.
 */
using Core.Sys;

namespace Ixrerio.Data.Res
{
	/// <summary>
	/// Members of RS that Ixrerio.MP.Proj's presenters (041: login, instance choice, sync progress, new project,
	/// coverage limits, vendor requests, annotations) name and that no version of RS (nor Core.Data.Res,
	/// Shared.Res or the Jalterel resource strings) held; each looks its key up like the others.
	/// </summary>
	public static partial class RS
	{
		/// <summary>
		/// A getter rather than a field, so the lookup runs on each read and no text is fixed when
		/// the type loads.
		/// </summary>
		[NotNull]
		public static string ACTIVE_SESSION_IN_PROGRESS_CLOSE { get { return RC.GetStr("ACTIVE_SESSION_IN_PROGRESS_CLOSE"); } }
		[NotNull]
		public static string CLOSE_APP { get { return RC.GetStr("CLOSE_APP"); } }
		/// <summary>
		/// Method form because this entry takes one argument, which goes to RC.GetStr right after
		/// the key. [NotNull] only marks that callers should pass a value, and nothing in this
		/// member checks it.
		/// </summary>
		[NotNull]
		public static string COLLAB_INVENTORY_RECEIVED_TITLE([NotNull] object arg0) { return RC.GetStr("COLLAB_INVENTORY_RECEIVED_TITLE", arg0); }
		[NotNull]
		public static string CONNECTING { get { return RC.GetStr("CONNECTING"); } }
		[NotNull]
		public static string CONNECTION_INTERRUPTED { get { return RC.GetStr("CONNECTION_INTERRUPTED"); } }
		/// <summary>
		/// The seven arguments reach RC.GetStr in the order arg0 to arg6, so two values swapped at
		/// a call site arrive swapped. This entry and COVERAGE_LIMIT_NOTE, which takes five, are
		/// separate keys, not overloads of one.
		/// </summary>
		[NotNull]
		public static string COVERAGE_LIMIT_BMI_NOTE([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3, [NotNull] object arg4, [NotNull] object arg5, [NotNull] object arg6) { return RC.GetStr("COVERAGE_LIMIT_BMI_NOTE", arg0, arg1, arg2, arg3, arg4, arg5, arg6); }
		/// <summary>
		/// Takes no arguments, unlike the two coverage notes around it, so it is a property.
		/// </summary>
		[NotNull]
		public static string COVERAGE_LIMIT_EXCEEDED_NOTE { get { return RC.GetStr("COVERAGE_LIMIT_EXCEEDED_NOTE"); } }
		[NotNull]
		public static string COVERAGE_LIMIT_NOTE([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3, [NotNull] object arg4) { return RC.GetStr("COVERAGE_LIMIT_NOTE", arg0, arg1, arg2, arg3, arg4); }
		[NotNull]
		public static string CREATE { get { return RC.GetStr("CREATE"); } }
		[NotNull]
		public static string CREATE_AN_INSTANCE_TIMEOUT { get { return RC.GetStr("CREATE_AN_INSTANCE_TIMEOUT"); } }
		[NotNull]
		public static string CREATING_INSTANCE { get { return RC.GetStr("CREATING_INSTANCE"); } }
		[NotNull]
		public static string CURRENT_INSTANCE_UNAVAILABLE { get { return RC.GetStr("CURRENT_INSTANCE_UNAVAILABLE"); } }
		[NotNull]
		public static string DATA_MIGRATION_TOOL { get { return RC.GetStr("DATA_MIGRATION_TOOL"); } }
		[NotNull]
		public static string DATA_NO_COLON { get { return RC.GetStr("DATA_NO_COLON"); } }
		[NotNull]
		public static string DON_T_SEE_YOUR_PROFILE { get { return RC.GetStr("DON_T_SEE_YOUR_PROFILE"); } }
		[NotNull]
		public static string ESTIMATE_MULTI_ECS_DOWNLOAD { get { return RC.GetStr("ESTIMATE_MULTI_ECS_DOWNLOAD"); } }
		[NotNull]
		public static string FAILED_TO_DOWNLOAD_UPDATE { get { return RC.GetStr("FAILED_TO_DOWNLOAD_UPDATE"); } }
		[NotNull]
		public static string FAILED_TO_SYNC_DATA_WITH_CLOUD { get { return RC.GetStr("FAILED_TO_SYNC_DATA_WITH_CLOUD"); } }
		[NotNull]
		public static string FOR_JALTEREL { get { return RC.GetStr("FOR_JALTEREL"); } }
		[NotNull]
		public static string IMPORT_LATER { get { return RC.GetStr("IMPORT_LATER"); } }
		[NotNull]
		public static string IS_REQUIRED { get { return RC.GetStr("IS_REQUIRED"); } }
		[NotNull]
		public static string JALTEREL_ONLY_CONNECT_TO_BETA { get { return RC.GetStr("JALTEREL_ONLY_CONNECT_TO_BETA"); } }
		[NotNull]
		public static string JALTEREL_VERSION_NOT_ON_PROD { get { return RC.GetStr("JALTEREL_VERSION_NOT_ON_PROD"); } }
		[NotNull]
		public static string LOG_IN_AGAIN_AND_SELECT_INSTANCE { get { return RC.GetStr("LOG_IN_AGAIN_AND_SELECT_INSTANCE"); } }
		[NotNull]
		public static string MIGRATE_YOUR_DATA { get { return RC.GetStr("MIGRATE_YOUR_DATA"); } }
		[NotNull]
		public static string MIGRATION_NOTICE_LOCAL { get { return RC.GetStr("MIGRATION_NOTICE_LOCAL"); } }
		[NotNull]
		public static string MIGRATION_NOTICE_REMOTE { get { return RC.GetStr("MIGRATION_NOTICE_REMOTE"); } }
		[NotNull]
		public static string MULTI_ECS { get { return RC.GetStr("MULTI_ECS"); } }
		[NotNull]
		public static string NO_PROFILES_FOUND { get { return RC.GetStr("NO_PROFILES_FOUND"); } }
		[NotNull]
		public static string PREPARING_LOGIN { get { return RC.GetStr("PREPARING_LOGIN"); } }
		[NotNull]
		public static string PROFILE_ERROR_MESSAGE { get { return RC.GetStr("PROFILE_ERROR_MESSAGE"); } }
		/// <summary>
		/// PROJECTS_ADDED_LOCAL and PROJECT_ADDED_LOCAL are two distinct keys. Nothing here
		/// inspects arg0 to pick between them, so choosing by count falls to the caller.
		/// </summary>
		[NotNull]
		public static string PROJECTS_ADDED_LOCAL([NotNull] object arg0) { return RC.GetStr("PROJECTS_ADDED_LOCAL", arg0); }
		[NotNull]
		public static string PROJECT_ADDED_LOCAL([NotNull] object arg0) { return RC.GetStr("PROJECT_ADDED_LOCAL", arg0); }
		[NotNull]
		public static string PROJECT_BEING_DOWNLOADED { get { return RC.GetStr("PROJECT_BEING_DOWNLOADED"); } }
		[NotNull]
		public static string RECEIVED { get { return RC.GetStr("RECEIVED"); } }
		/// <summary>
		/// Two arguments, forwarded as arg0 then arg1, so a caller must pass them in that order.
		/// </summary>
		[NotNull]
		public static string RETRIEVING_IMAGE_XOFX([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("RETRIEVING_IMAGE_XOFX", arg0, arg1); }
		[NotNull]
		public static string SELECT_AN_INSTANCE { get { return RC.GetStr("SELECT_AN_INSTANCE"); } }
		[NotNull]
		public static string SELECT_PROFILES_TO_SYNC { get { return RC.GetStr("SELECT_PROFILES_TO_SYNC"); } }
		/// <summary>
		/// One-argument method like SYNCING and X_IMAGES_SENT below; a null passed despite
		/// [NotNull] still reaches RC.GetStr unchanged.
		/// </summary>
		[NotNull]
		public static string SOME_DATA_NOT_SYNCED_SAVED([NotNull] object arg0) { return RC.GetStr("SOME_DATA_NOT_SYNCED_SAVED", arg0); }
		[NotNull]
		public static string SSO_FAILURE_SYSTEM_TIME_NEEDS_UPDATING { get { return RC.GetStr("SSO_FAILURE_SYSTEM_TIME_NEEDS_UPDATING"); } }
		[NotNull]
		public static string SYNCING([NotNull] object arg0) { return RC.GetStr("SYNCING", arg0); }
		[NotNull]
		public static string SYNC_INCOMPLETE { get { return RC.GetStr("SYNC_INCOMPLETE"); } }
		[NotNull]
		public static string THE_INSTANCE_YOU_SELECT { get { return RC.GetStr("THE_INSTANCE_YOU_SELECT"); } }
		[NotNull]
		public static string TRYING_TO_REESTABLISH_CONNECTION { get { return RC.GetStr("TRYING_TO_REESTABLISH_CONNECTION"); } }
		[NotNull]
		public static string UNABLE_TO_ESTABLISH_A_CONNECTION { get { return RC.GetStr("UNABLE_TO_ESTABLISH_A_CONNECTION"); } }
		[NotNull]
		public static string UNABLE_TO_WRITE { get { return RC.GetStr("UNABLE_TO_WRITE"); } }
		/// <summary>
		/// The vendor invoice entries are plain keys with no arguments, so any request count or
		/// status detail has to be added by the caller outside this text.
		/// </summary>
		[NotNull]
		public static string VENDOR_INVOICE_MESSAGE_STATUS_CANCEL_SENT { get { return RC.GetStr("VENDOR_INVOICE_MESSAGE_STATUS_CANCEL_SENT"); } }
		[NotNull]
		public static string VENDOR_INVOICE_MESSAGE_STATUS_UNSENT { get { return RC.GetStr("VENDOR_INVOICE_MESSAGE_STATUS_UNSENT"); } }
		[NotNull]
		public static string VENDOR_INVOICE_NO_REQUESTS { get { return RC.GetStr("VENDOR_INVOICE_NO_REQUESTS"); } }
		[NotNull]
		public static string X_IMAGES_SENT([NotNull] object arg0) { return RC.GetStr("X_IMAGES_SENT", arg0); }
		/// <summary>
		/// Names that begin with an underscore keep it in the key as well, so _1PX looks up "_1PX"
		/// and not "1PX".
		/// </summary>
		[NotNull]
		public static string _1PX { get { return RC.GetStr("_1PX"); } }
		[NotNull]
		public static string _3PX { get { return RC.GetStr("_3PX"); } }
		[NotNull]
		public static string _5PX { get { return RC.GetStr("_5PX"); } }
		[NotNull]
		public static string _8PX { get { return RC.GetStr("_8PX"); } }
		/// <summary>
		/// Follows the same pattern as every entry above, with the leading underscore kept in the
		/// key literal, so a new member added here needs only a matching literal.
		/// </summary>
		[NotNull]
		public static string _LAST_INSTANCE_OPENED { get { return RC.GetStr("_LAST_INSTANCE_OPENED"); } }
	}
}
