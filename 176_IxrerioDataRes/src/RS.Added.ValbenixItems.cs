using Core.Sys;

namespace Ixrerio.Data.Res
{
	/// <summary>
	/// Members of RS that Ixrerio.UI.EWD (149) reads and that no version of RS held: the image inspection view's
	/// notice when high-resolution imagery cannot be fetched, the Valbenix items question rows' tooltips and range
	/// label, the Valbenix items tooltip's auto-waste value, and the Valbenix items pane's count of the items it added.
	/// Looked up like the others (those taking arguments in the form of the other members that take them).
	/// </summary>
	public static partial class RS
	{
		[NotNull]
		public static string HIGH_RES_IMAGERY_NOT_AVAILABLE { get { return RC.GetStr("HIGH_RES_IMAGERY_NOT_AVAILABLE"); } }
		[NotNull]
		public static string VALBENIX_ITEMS_MULT_DISABLED_TOOLTIP { get { return RC.GetStr("VALBENIX_ITEMS_MULT_DISABLED_TOOLTIP"); } }
		[NotNull]
		public static string VALBENIX_ITEMS_MULT_TOOLTIP { get { return RC.GetStr("VALBENIX_ITEMS_MULT_TOOLTIP"); } }
		[NotNull]
		public static string VALBENIX_ITEMS_MULT_REDUCE_TOOLTIP { get { return RC.GetStr("VALBENIX_ITEMS_MULT_REDUCE_TOOLTIP"); } }
		[NotNull]
		public static string AUTO_UPPERCASE { get { return RC.GetStr("AUTO_UPPERCASE"); } }
		[NotNull]
		public static string VALBENIX_ITEMS_RANGE([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("VALBENIX_ITEMS_RANGE", arg0, arg1); }
		[NotNull]
		public static string VALBENIX_ITEMS_ITEM_GENERATED { get { return RC.GetStr("VALBENIX_ITEMS_ITEM_GENERATED"); } }
		[NotNull]
		public static string VALBENIX_ITEMS_ITEMS_GENERATED([NotNull] object arg0) { return RC.GetStr("VALBENIX_ITEMS_ITEMS_GENERATED", arg0); }
	}
}
