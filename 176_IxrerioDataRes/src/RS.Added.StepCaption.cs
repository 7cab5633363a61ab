using Core.Sys;

namespace Ixrerio.Data.Res
{
	/// <summary>
	/// Members of RS that Ixrerio.UI.DataTransfer (089) reads and that no version of RS held: the step caption of the
	/// price-list and tax-jurisdiction selection pages. Looked up like the others taking arguments.
	/// </summary>
	public static partial class RS
	{
		[NotNull]
		public static string STEP_X_OF_Y([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("STEP_X_OF_Y", arg0, arg1); }
	}
}
