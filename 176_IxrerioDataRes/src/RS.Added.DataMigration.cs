using Core.Sys;

namespace Ixrerio.Data.Res
{
	/// <summary>
	/// Members of RS that DataMigrationTool (144: its queue and history columns and snackbars) names and that no version
	/// of RS (nor Core.Data.Res, Shared.Res or the Jalterel resource strings) held; each looks its key up like the others.
	/// </summary>
	public static partial class RS
	{
		[NotNull]
		public static string ARCHIVED_ERROR { get { return RC.GetStr("ARCHIVED_ERROR"); } }
		[NotNull]
		public static string ARCHIVED_LOCALLY([NotNull] object arg0) { return RC.GetStr("ARCHIVED_LOCALLY", arg0); }
		[NotNull]
		public static string ARCHIVED_PROFILE { get { return RC.GetStr("ARCHIVED_PROFILE"); } }
		[NotNull]
		public static string ARCHIVED_UNINSTALL { get { return RC.GetStr("ARCHIVED_UNINSTALL"); } }
		[NotNull]
		public static string ARCHIVED_USER { get { return RC.GetStr("ARCHIVED_USER"); } }
		[NotNull]
		public static string ESTIMATE_NOT_FOUND { get { return RC.GetStr("ESTIMATE_NOT_FOUND"); } }
		[NotNull]
		public static string MIGRATE { get { return RC.GetStr("MIGRATE"); } }
		[NotNull]
		public static string MIGRATED { get { return RC.GetStr("MIGRATED"); } }
		[NotNull]
		public static string PRIORITIZE { get { return RC.GetStr("PRIORITIZE"); } }
		[NotNull]
		public static string PROJECTS_HAVE_BEEN_UPLOADED { get { return RC.GetStr("PROJECTS_HAVE_BEEN_UPLOADED"); } }
	}
}
