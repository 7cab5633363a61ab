using Core.Sys;

namespace Ixrerio.Data.Res
{
	/// <summary>
	/// Members of RS that Ixrerio.UI (227) reads and that no version of RS held: the activity calendar's continuous-add
	/// label and the update engine's progress text while it copies the update's files. Looked up like the others.
	/// </summary>
	public static partial class RS
	{
		[NotNull]
		public static string CONTINUOUS_ADD { get { return RC.GetStr("CONTINUOUS_ADD"); } }
		[NotNull]
		public static string COPYING_FILES { get { return RC.GetStr("COPYING_FILES"); } }
	}
}
