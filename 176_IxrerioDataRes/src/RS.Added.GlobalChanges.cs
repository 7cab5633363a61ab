using Core.Sys;

namespace Ixrerio.Data.Res
{
	/// <summary>
	/// Members of RS that Ixrerio.MP.GlobalChanges' models (160: the change-type list and the coverage warning) name and
	/// that no version of RS (nor Core.Data.Res, Shared.Res or the Jalterel resource strings) held; each looks its key
	/// up like the others.
	/// </summary>
	public static partial class RS
	{
		[NotNull]
		public static string COVERAGE_OPTION { get { return RC.GetStr("COVERAGE_OPTION"); } }
		[NotNull]
		public static string CONTENTS_CAT_SEL_OPTION { get { return RC.GetStr("CONTENTS_CAT_SEL_OPTION"); } }
		[NotNull]
		public static string COVERAGE_WARNING_TEXT { get { return RC.GetStr("COVERAGE_WARNING_TEXT"); } }
	}
}
