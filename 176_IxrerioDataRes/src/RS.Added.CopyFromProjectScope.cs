using Core.Sys;

namespace Ixrerio.Data.Res
{
	/// <summary>
	/// Members of RS that Ixrerio.UI.Proj (100) reads and that no version of RS held: the copy-from-project dialog's
	/// scope check box (its estimate and its contents-online text). Looked up like the others.
	/// </summary>
	public static partial class RS
	{
		[NotNull]
		public static string COPY_FROM_PROJECT_SCOPE { get { return RC.GetStr("COPY_FROM_PROJECT_SCOPE"); } }
		[NotNull]
		public static string COPY_FROM_PROJECT_SCOPE_CONTENTS { get { return RC.GetStr("COPY_FROM_PROJECT_SCOPE_CONTENTS"); } }
	}
}
