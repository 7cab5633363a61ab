using Core.Sys;

namespace Ixrerio.Data.Res
{
	/// <summary>
	/// Members of RS that Ixrerio.UI.EW (136) reads and that no version of RS held: the direct-supplier request's button,
	/// tooltip, prerequisites, waiting, login and failure texts, the help-file download, the filter
	/// toggle, the collaboration import's later prompt and the roof-repair table's headings. Looked up like the others.
	/// </summary>
	public static partial class RS
	{
		[NotNull]
		public static string DIRECT_SUPPLIER { get { return RC.GetStr("DIRECT_SUPPLIER"); } }
		[NotNull]
		public static string DIRECT_SUPPLIER_BAD_REQUEST_FALLBACK { get { return RC.GetStr("DIRECT_SUPPLIER_BAD_REQUEST_FALLBACK"); } }
		[NotNull]
		public static string DIRECT_SUPPLIER_COULD_NOT_PROCESS { get { return RC.GetStr("DIRECT_SUPPLIER_COULD_NOT_PROCESS"); } }
		[NotNull]
		public static string DIRECT_SUPPLIER_PREREQS { get { return RC.GetStr("DIRECT_SUPPLIER_PREREQS"); } }
		[NotNull]
		public static string DIRECT_SUPPLIER_TOLOGIN { get { return RC.GetStr("DIRECT_SUPPLIER_TOLOGIN"); } }
		[NotNull]
		public static string DIRECT_SUPPLIER_TOOLTIP { get { return RC.GetStr("DIRECT_SUPPLIER_TOOLTIP"); } }
		[NotNull]
		public static string DIRECT_SUPPLIER_VALUE_PROP { get { return RC.GetStr("DIRECT_SUPPLIER_VALUE_PROP"); } }
		[NotNull]
		public static string DIRECT_SUPPLIER_WAIT { get { return RC.GetStr("DIRECT_SUPPLIER_WAIT"); } }
		[NotNull]
		public static string DOWNLOAD_HELP_FILE { get { return RC.GetStr("DOWNLOAD_HELP_FILE"); } }
		[NotNull]
		public static string FILTER_TOGGLE { get { return RC.GetStr("FILTER_TOGGLE"); } }
		[NotNull]
		public static string IMPORT_LATER_PROMPT { get { return RC.GetStr("IMPORT_LATER_PROMPT"); } }
		[NotNull]
		public static string ROOF_SLOPE_TOTAL_VS_REPAIR { get { return RC.GetStr("ROOF_SLOPE_TOTAL_VS_REPAIR"); } }
		[NotNull]
		public static string SHINGLES_PRE_SQUARE { get { return RC.GetStr("SHINGLES_PRE_SQUARE"); } }
	}
}
