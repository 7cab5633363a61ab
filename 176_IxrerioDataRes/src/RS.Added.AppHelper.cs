using Core.Sys;

namespace Ixrerio.Data.Res
{
	/// <summary>
	/// Members of RS that Ixrerio.App.Helper (107) reads and that no version of RS held: the Control Center tab's caption,
	/// the uninstall's and the version update's error texts, the first-time setup's copy-from-previous-install question,
	/// the XactNet communication error and the regional settings' price-list-required message. Looked up like the others.
	/// </summary>
	public static partial class RS
	{
		[NotNull]
		public static string CONTROL_CENTER { get { return RC.GetStr("CONTROL_CENTER"); } }
		[NotNull]
		public static string COPY_DATA_FROM_PREVIOUS_INSTALL { get { return RC.GetStr("COPY_DATA_FROM_PREVIOUS_INSTALL"); } }
		[NotNull]
		public static string COULD_NOT_DROP_DATABASE_UNINSTALL { get { return RC.GetStr("COULD_NOT_DROP_DATABASE_UNINSTALL"); } }
		[NotNull]
		public static string ERROR_COMMUNICATING_WITH_XACTNET { get { return RC.GetStr("ERROR_COMMUNICATING_WITH_XACTNET"); } }
		[NotNull]
		public static string PRICE_LIST_REQUIRED_TO_ACCESS { get { return RC.GetStr("PRICE_LIST_REQUIRED_TO_ACCESS"); } }

		[NotNull]
		public static string CONTINUE_TO_UNINSTALL_DATA_LEFT_INTACT( [NotNull] object arg0 )
		{
			const string msg = @"CONTINUE_TO_UNINSTALL_DATA_LEFT_INTACT";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string COULD_NOT_INIT_UNINSTALL( [NotNull] object arg0 )
		{
			const string msg = @"COULD_NOT_INIT_UNINSTALL";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string COULD_NOT_UPDATE_VERSION_IN_TABLE( [NotNull] object arg0 )
		{
			const string msg = @"COULD_NOT_UPDATE_VERSION_IN_TABLE";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}
	}
}
