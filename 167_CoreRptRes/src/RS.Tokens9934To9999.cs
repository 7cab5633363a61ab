namespace Core.Rpt.Res {
	using Core.Sys;
	public static partial class RS {
		/// <summary>Could not open template file.</summary>
		[NotNull]
		public static string RES_TOK_9934 { get { return RC.GetStr("RES_TOK_9934"); } }
		/// <summary>Template file {0} is in use by another user.</summary>
		[NotNull]
		public static string RES_TOK_9935 { get { return RC.GetStr("RES_TOK_9935"); } }
		/// <summary>Template file is in use by another user.</summary>
		[NotNull]
		public static string RES_TOK_9936 { get { return RC.GetStr("RES_TOK_9936"); } }
		/// <summary>Template Url is empty.</summary>
		[NotNull]
		public static string RES_TOK_9937 { get { return RC.GetStr("RES_TOK_9937"); } }
		/// <summary>No Field data in template.</summary>
		[NotNull]
		public static string RES_TOK_9938 { get { return RC.GetStr("RES_TOK_9938"); } }
		/// <summary>No Header(s) and/or Footer(s) in template.</summary>
		[NotNull]
		public static string RES_TOK_9939 { get { return RC.GetStr("RES_TOK_9939"); } }
		/// <summary>There is no template information in the bundle.</summary>
		[NotNull]
		public static string RES_TOK_994 { get { return RC.GetStr("RES_TOK_994"); } }
		/// <summary>No Section(s) and/or Criterion(s) in template.</summary>
		[NotNull]
		public static string RES_TOK_9940 { get { return RC.GetStr("RES_TOK_9940"); } }
		/// <summary>No compatible data table with arithmetic fields.</summary>
		[NotNull]
		public static string RES_TOK_9941 { get { return RC.GetStr("RES_TOK_9941"); } }
		/// <summary>No compatible data table with arithmetic fields and suitable OLAP target counted.</summary>
		[NotNull]
		public static string RES_TOK_9942 { get { return RC.GetStr("RES_TOK_9942"); } }
		/// <summary>No valid data in column.</summary>
		[NotNull]
		public static string RES_TOK_9943 { get { return RC.GetStr("RES_TOK_9943"); } }
		/// <summary>Picture formuals are not supported in current build</summary>
		[NotNull]
		public static string RES_TOK_9944 { get { return RC.GetStr("RES_TOK_9944"); } }
		/// <summary>Invalid Picture object found</summary>
		[NotNull]
		public static string RES_TOK_9945 { get { return RC.GetStr("RES_TOK_9945"); } }
		/// <summary>Format 208.</summary>
		[NotNull]
		public static string RES_TOK_9946 { get { return RC.GetStr("RES_TOK_9946"); } }
		/// <summary>Format 1064.</summary>
		[NotNull]
		public static string RES_TOK_9947 { get { return RC.GetStr("RES_TOK_9947"); } }
		/// <summary>Format 1064 cursor_buffer.</summary>
		[NotNull]
		public static string RES_TOK_9948 { get { return RC.GetStr("RES_TOK_9948"); } }
		/// <summary>Format Picture.</summary>
		[NotNull]
		public static string RES_TOK_9949 { get { return RC.GetStr("RES_TOK_9949"); } }
		/// <summary>Changing the data does not recalculate cell values</summary>
		[NotNull]
		public static string RES_TOK_995 { get { return RC.GetStr("RES_TOK_995"); } }
		/// <summary>Format Formula.</summary>
		[NotNull]
		public static string RES_TOK_9950 { get { return RC.GetStr("RES_TOK_9950"); } }
		/// <summary>Format Record Selection Formula.</summary>
		[NotNull]
		public static string RES_TOK_9951 { get { return RC.GetStr("RES_TOK_9951"); } }
		/// <summary>Format Group Selection Formula.</summary>
		[NotNull]
		public static string RES_TOK_9952 { get { return RC.GetStr("RES_TOK_9952"); } }
		/// <summary>The other operand is not a simple field reference</summary>
		[NotNull]
		public static string RES_TOK_9953 { get { return RC.GetStr("RES_TOK_9953"); } }
		/// <summary>&quot;Group by&quot; field used by this &quot;group&quot; selection clause is not a table field, but a formula field. Selection criteria cannot be guaranteed.</summary>
		[NotNull]
		public static string RES_TOK_9954 { get { return RC.GetStr("RES_TOK_9954"); } }
		/// <summary>&quot;Group by&quot; field is not valid. Selection criteria cannot be guaranteed.</summary>
		[NotNull]
		public static string RES_TOK_9955 { get { return RC.GetStr("RES_TOK_9955"); } }
		/// <summary>First operand NOT a simple field reference - unsupported</summary>
		[NotNull]
		public static string RES_TOK_9956 { get { return RC.GetStr("RES_TOK_9956"); } }
		/// <summary>Second operand NOT a simple field reference - unsupported</summary>
		[NotNull]
		public static string RES_TOK_9957 { get { return RC.GetStr("RES_TOK_9957"); } }
		/// <summary>Neither operand is a simple field reference - unsupported</summary>
		[NotNull]
		public static string RES_TOK_9958 { get { return RC.GetStr("RES_TOK_9958"); } }
		/// <summary>Active table not found or could not be determined.</summary>
		[NotNull]
		public static string RES_TOK_9959 { get { return RC.GetStr("RES_TOK_9959"); } }
		/// <summary>Unable to obtain a data handle for this table.Invalid Resource String ID specified.</summary>
		[NotNull]
		public static string RES_TOK_996 { get { return RC.GetStr("RES_TOK_996"); } }
		/// <summary>Unable to obtain a parameter handle for field {0}</summary>
		[NotNull]
		public static string RES_TOK_9960 { get { return RC.GetStr("RES_TOK_9960"); } }
		/// <summary>Unable to obtain a selection handle for field ({0})</summary>
		[NotNull]
		public static string RES_TOK_9961 { get { return RC.GetStr("RES_TOK_9961"); } }
		/// <summary>Unhandled parameter field type for ({0})</summary>
		[NotNull]
		public static string RES_TOK_9962 { get { return RC.GetStr("RES_TOK_9962"); } }
		/// <summary>Choose which tables to filter.</summary>
		[NotNull]
		public static string RES_TOK_9963 { get { return RC.GetStr("RES_TOK_9963"); } }
		/// <summary>Unable to obtain a selection handle for the table "{0}"</summary>
		[NotNull]
		public static string RES_TOK_9964 { get { return RC.GetStr("RES_TOK_9964"); } }
		/// <summary>Unable to set the formula information for field "{0}"</summary>
		[NotNull]
		public static string RES_TOK_9965 { get { return RC.GetStr("RES_TOK_9965"); } }
		/// <summary>Unable to set the formula for field "{0}"</summary>
		[NotNull]
		public static string RES_TOK_9966 { get { return RC.GetStr("RES_TOK_9966"); } }
		/// <summary>instance name missing from section field name</summary>
		[NotNull]
		public static string RES_TOK_9967 { get { return RC.GetStr("RES_TOK_9967"); } }
		/// <summary>instance name found in field name - '{0}'</summary>
		[NotNull]
		public static string RES_TOK_9968 { get { return RC.GetStr("RES_TOK_9968"); } }
		/// <summary>instance name found but is empty in field name - '{0}'</summary>
		[NotNull]
		public static string RES_TOK_9969 { get { return RC.GetStr("RES_TOK_9969"); } }
		/// <summary>Class is incorrectly derived from RsDialog.</summary>
		[NotNull]
		public static string RES_TOK_997 { get { return RC.GetStr("RES_TOK_997"); } }
		/// <summary>Unable to change the Name for this field</summary>
		[NotNull]
		public static string RES_TOK_9970 { get { return RC.GetStr("RES_TOK_9970"); } }
		/// <summary>Unable to obtain a sort object handle</summary>
		[NotNull]
		public static string RES_TOK_9971 { get { return RC.GetStr("RES_TOK_9971"); } }
		/// <summary>Invalid "Top/Bottom N" sort specification but will sort anyway.</summary>
		[NotNull]
		public static string RES_TOK_9972 { get { return RC.GetStr("RES_TOK_9972"); } }
		/// <summary>Projection operator error: (incorrect instance type)</summary>
		[NotNull]
		public static string RES_TOK_9973 { get { return RC.GetStr("RES_TOK_9973"); } }
		/// <summary>Unable to obtain a handle on the report formula: {0} in section "{1}"</summary>
		[NotNull]
		public static string RES_TOK_9974 { get { return RC.GetStr("RES_TOK_9974"); } }
		/// <summary>Unable to retrieve the formula "{0}"</summary>
		[NotNull]
		public static string RES_TOK_9975 { get { return RC.GetStr("RES_TOK_9975"); } }
		/// <summary>Not a formula field</summary>
		[NotNull]
		public static string RES_TOK_9976 { get { return RC.GetStr("RES_TOK_9976"); } }
		/// <summary>Unable to set the formula "{0}"</summary>
		[NotNull]
		public static string RES_TOK_9977 { get { return RC.GetStr("RES_TOK_9977"); } }
		/// <summary>Incorrect Aggregate type used withTable/Local/Absolute Difference - function not yet supported</summary>
		[NotNull]
		public static string RES_TOK_9978 { get { return RC.GetStr("RES_TOK_9978"); } }
		/// <summary>Incorrect Aggregate type used withAbsolute Difference with User defined element</summary>
		[NotNull]
		public static string RES_TOK_9979 { get { return RC.GetStr("RES_TOK_9979"); } }
		/// <summary>Class is incorrectly derived from RsRow.</summary>
		[NotNull]
		public static string RES_TOK_998 { get { return RC.GetStr("RES_TOK_998"); } }
		/// <summary>Could not open Report "{0}"</summary>
		[NotNull]
		public static string RES_TOK_9980 { get { return RC.GetStr("RES_TOK_9980"); } }
		/// <summary>Cannot open Report "{0}" because it's in use by another user.</summary>
		[NotNull]
		public static string RES_TOK_9981 { get { return RC.GetStr("RES_TOK_9981"); } }
		/// <summary>Missing OLAPInfo.Report.Opening reports can take longer.</summary>
		[NotNull]
		public static string RES_TOK_9982 { get { return RC.GetStr("RES_TOK_9982"); } }
		/// <summary>MDB save to permanent table has not been implemented (MDB_SAVE)</summary>
		[NotNull]
		public static string RES_TOK_9983 { get { return RC.GetStr("RES_TOK_9983"); } }
		/// <summary>Row data datatype not supported in RecordSetPeek...Tables</summary>
		[NotNull]
		public static string RES_TOK_9984 { get { return RC.GetStr("RES_TOK_9984"); } }
		/// <summary>Report contains no data.</summary>
		[NotNull]
		public static string RES_TOK_9985 { get { return RC.GetStr("RES_TOK_9985"); } }
		/// <summary>Could not open Report use classic viewer. Check log file for more information</summary>
		[NotNull]
		public static string RES_TOK_9986 { get { return RC.GetStr("RES_TOK_9986"); } }
		/// <summary>
		/// The text behind this key is not described here, so check the resource store for its
		/// wording and any {0}-style placeholders before passing it to a formatting call. The
		/// getter runs RC.GetStr on every access rather than caching, so each read reflects
		/// whatever the resource store holds at that moment. The key string must stay identical to
		/// the property name, as with every member of this class; renaming the property alone
		/// leaves the lookup key unchanged. The NotNull attribute tells callers they may use the
		/// result without a null check.
		/// </summary>
		[NotNull]
		public static string RES_TOK_9987 { get { return RC.GetStr("RES_TOK_9987"); } }
		/// <summary>Problem initializing table: {0}</summary>
		[NotNull]
		public static string RES_TOK_9988 { get { return RC.GetStr("RES_TOK_9988"); } }
		/// <summary>No data available for table "{0}".</summary>
		[NotNull]
		public static string RES_TOK_9989 { get { return RC.GetStr("RES_TOK_9989"); } }
		/// <summary>Class is incorrectly derived from RsTable.</summary>
		[NotNull]
		public static string RES_TOK_999 { get { return RC.GetStr("RES_TOK_999"); } }
		/// <summary>No data field values for rows.</summary>
		[NotNull]
		public static string RES_TOK_9990 { get { return RC.GetStr("RES_TOK_9990"); } }
		/// <summary>Unable to get structure for table "{0}"</summary>
		[NotNull]
		public static string RES_TOK_9991 { get { return RC.GetStr("RES_TOK_9991"); } }
		/// <summary>Problem opening table {}</summary>
		[NotNull]
		public static string RES_TOK_9992 { get { return RC.GetStr("RES_TOK_9992"); } }
		/// <summary>Problem enumerating table for column names.</summary>
		[NotNull]
		public static string RES_TOK_9993 { get { return RC.GetStr("RES_TOK_9993"); } }
		/// <summary>Problem converting value to type "{0}"</summary>
		[NotNull]
		public static string RES_TOK_9994 { get { return RC.GetStr("RES_TOK_9994"); } }
		/// <summary>Could not insert value "{0}" into an {1} column.</summary>
		[NotNull]
		public static string RES_TOK_9995 { get { return RC.GetStr("RES_TOK_9995"); } }
		/// <summary>Unable to obtain connection to open database.</summary>
		[NotNull]
		public static string RES_TOK_9996 { get { return RC.GetStr("RES_TOK_9996"); } }
		/// <summary>Unhandled Field Type Found!</summary>
		[NotNull]
		public static string RES_TOK_9997 { get { return RC.GetStr("RES_TOK_9997"); } }
		/// <summary>Problems encountered during insert of data into table</summary>
		[NotNull]
		public static string RES_TOK_9998 { get { return RC.GetStr("RES_TOK_9998"); } }
		/// <summary>Could not convert to valid output mode</summary>
		[NotNull]
		public static string RES_TOK_9999 { get { return RC.GetStr("RES_TOK_9999"); } }
	}
}
