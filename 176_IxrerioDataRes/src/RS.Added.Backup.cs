using Core.Sys;

namespace Ixrerio.Data.Res
{
	/// <summary>
	/// Members of RS that the backup program (198: BackupController) names and that no version of RS (nor Core.Data.Res,
	/// Shared.Res or the Jalterel resource strings) held; each looks its key up like the others.
	/// </summary>
	public static partial class RS
	{
		[NotNull] public static string COPYING_FILE { get { return RC.GetStr("COPYING_FILE"); } }
		[NotNull] public static string COULD_NOT_DROP_DATABASE { get { return RC.GetStr("COULD_NOT_DROP_DATABASE"); } }
		[NotNull]
		public static string COULD_NOT_REMOVE_EXISTING_FILE_0_FROM_SPECIFIED_LOCATIONDOT([NotNull] object arg0) { return RC.GetStr("COULD_NOT_REMOVE_EXISTING_FILE_0_FROM_SPECIFIED_LOCATIONDOT", new object[] { arg0 }); }
		[NotNull]
		public static string COULD_NOT_READ_FILE_0_FROM_MEMORY([NotNull] object arg0) { return RC.GetStr("COULD_NOT_READ_FILE_0_FROM_MEMORY", new object[] { arg0 }); }
	}
}
