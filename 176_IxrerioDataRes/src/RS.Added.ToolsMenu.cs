using Core.Sys;

namespace Ixrerio.Data.Res
{
	/// <summary>
	/// Members of RS that Ixrerio.MP.EW's tools menu and backstage (197) name and that no version of RS (nor
	/// Core.Data.Res, Shared.Res or the Jalterel resource strings) held; each looks its key up like the others.
	/// </summary>
	public static partial class RS
	{
		[NotNull]
		public static string COPY_FROM_PROJ { get { return RC.GetStr("COPY_FROM_PROJ"); } }
		[NotNull]
		public static string GRAND_TOTAL_ADJUSTMENT { get { return RC.GetStr("GRAND_TOTAL_ADJUSTMENT"); } }
		[NotNull]
		public static string VENDOR_EXCHANGE { get { return RC.GetStr("VENDOR_EXCHANGE"); } }
		[NotNull]
		public static string VIDEO_COLLABORATION { get { return RC.GetStr("VIDEO_COLLABORATION"); } }
	}
}
