using Core.Sys;

namespace Ixrerio.Data.Res
{
	/// <summary>
	/// Members of RS that Ixrerio.MP.ClaimManager (062: the sketch photos' unlinked mark, the contents worksheet's header
	/// and the appraisal-plus construction types) names and that no version of RS (nor Core.Data.Res or Core.Rpt.Res)
	/// held; each looks its key up like the others.
	/// </summary>
	public static partial class RS
	{
		[NotNull]
		public static string DISLINKED { get { return RC.GetStr("DISLINKED"); } }
		[NotNull]
		public static string CONTENTS_WORKSHEET { get { return RC.GetStr("CONTENTS_WORKSHEET"); } }
		[NotNull]
		public static string EVVEZO_CONST_BRICK { get { return RC.GetStr("EVVEZO_CONST_BRICK"); } }
		[NotNull]
		public static string EVVEZO_CONST_CONCRETE { get { return RC.GetStr("EVVEZO_CONST_CONCRETE"); } }
		[NotNull]
		public static string EVVEZO_CONST_CONC_AND_STEEL { get { return RC.GetStr("EVVEZO_CONST_CONC_AND_STEEL"); } }
		[NotNull]
		public static string EVVEZO_CONST_MOBILE_HOME { get { return RC.GetStr("EVVEZO_CONST_MOBILE_HOME"); } }
		[NotNull]
		public static string EVVEZO_CONST_MOD_HOME { get { return RC.GetStr("EVVEZO_CONST_MOD_HOME"); } }
		[NotNull]
		public static string EVVEZO_CONST_MASONRY { get { return RC.GetStr("EVVEZO_CONST_MASONRY"); } }
		[NotNull]
		public static string EVVEZO_CONST_STEEL { get { return RC.GetStr("EVVEZO_CONST_STEEL"); } }
		[NotNull]
		public static string EVVEZO_CONST_WOOD { get { return RC.GetStr("EVVEZO_CONST_WOOD"); } }
	}
}
