using Core.Sys;

namespace Ixrerio.Data.Res
{
	/// <summary>
	/// Members of RS that Ixrerio.UI.Proj (100) reads and that no version of RS held: the scope check box caption of the
	/// copy-from-project window, without and with XactContents. Looked up like the others.
	/// </summary>
	public static partial class RS
	{
		[NotNull] public static string COPY_FROM_PROJECT_SCOPE { get { return RC.GetStr("COPY_FROM_PROJECT_SCOPE"); } }
		[NotNull] public static string COPY_FROM_PROJECT_SCOPE_CONTENTS { get { return RC.GetStr("COPY_FROM_PROJECT_SCOPE_CONTENTS"); } }
	}
}
