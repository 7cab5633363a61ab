using Core.Sys;

namespace Ixrerio.Data.Res
{
	/// <summary>
	/// Members of RS that Ixrerio.App.FieldApp (031: AppDatabase's remote connection) names and that no version of RS
	/// (nor Core.Data.Res, Shared.Res or the Jalterel resource strings) held; each looks its key up like the others.
	/// </summary>
	public static partial class RS
	{
		[NotNull]
		public static string COULD_NOT_CONNECT_TO_REMOTE_SERVER([NotNull] object arg0) { return RC.GetStr("COULD_NOT_CONNECT_TO_REMOTE_SERVER", new object[] { arg0 }); }
	}
}
