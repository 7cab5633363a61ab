/*
 * Exposes a set of named strings as static members of the partial class RS, and each member
 * forwards a fixed key string to RC.GetStr and returns its result unchanged. Members that need no
 * inserted value are read-only properties that pass the key alone. Members that take a value are
 * methods that pass the key plus one object argument. This part of RS keeps no state, so each read
 * calls RC.GetStr again and no call order is required. The key literal inside a member is written
 * separately from the member name, so the two are kept in step by hand.
 */
namespace Ixrerio.Data.Res
{
	using Core.Sys;

	public static partial class RS
	{
		/// <summary>
		/// This shows the pattern for the parameterless members that follow. The getter passes a
		/// literal key, spelled exactly like the property name, to RC.GetStr and returns what comes
		/// back. Renaming the property leaves the literal as it was, so a rename has to change
		/// both, or the property keeps reading the old key under a new name.
		/// </summary>
		[NotNull]
		public static string XCC_CREATE_INSTRUCTIONS
		{
			// This runs on every read rather than once. A caller that stores the returned string
			// keeps the value from the moment it read it, and reading the property again makes a
			// fresh call to RC.GetStr.
			get { return RC.GetStr("XCC_CREATE_INSTRUCTIONS"); }
		}
		/// <summary>
		/// The _BOTH_HIDDEN, _INSURED_HIDDEN and _GARDERA variants are separate keys, not options
		/// passed to the base key. None of these getters takes a parameter, so code that switches
		/// between the variants must pick the member itself.
		/// </summary>
		[NotNull]
		public static string XCC_CREATE_INSTRUCTIONS_BOTH_HIDDEN
		{
			get { return RC.GetStr("XCC_CREATE_INSTRUCTIONS_BOTH_HIDDEN"); }
		}
		[NotNull]
		public static string XCC_CREATE_INSTRUCTIONS_INSURED_HIDDEN
		{
			get { return RC.GetStr("XCC_CREATE_INSTRUCTIONS_INSURED_HIDDEN"); }
		}
		[NotNull]
		public static string XCC_CREATE_INSTRUCTIONS_GARDERA
		{
			get { return RC.GetStr("XCC_CREATE_INSTRUCTIONS_GARDERA"); }
		}
		[NotNull]
		public static string XCC_CREATE_INSURED_EMAIL
		{
			get { return RC.GetStr("XCC_CREATE_INSURED_EMAIL"); }
		}
		[NotNull]
		public static string XCC_CREATE_INSURED_EMAIL_GARDERA
		{
			get { return RC.GetStr("XCC_CREATE_INSURED_EMAIL_GARDERA"); }
		}
		/// <summary>
		/// The key literal is passed as written. It is not built from parts, so searching for the
		/// full quoted text finds the one place this key is used in this class.
		/// </summary>
		[NotNull]
		public static string XCC_CREATE_INVALID_EMAIL
		{
			get { return RC.GetStr("XCC_CREATE_INVALID_EMAIL"); }
		}
		[NotNull]
		public static string XCC_IMPORT_ALL_DISCLAIMER
		{
			get { return RC.GetStr("XCC_IMPORT_ALL_DISCLAIMER"); }
		}
		[NotNull]
		public static string XCC_IMPORT_ALL_ITEMS
		{
			get { return RC.GetStr("XCC_IMPORT_ALL_ITEMS"); }
		}
		[NotNull]
		public static string XCC_PREVIEW
		{
			get { return RC.GetStr("XCC_PREVIEW"); }
		}
		[NotNull]
		public static string XCC_RECEIPT_HEADER
		{
			get { return RC.GetStr("XCC_RECEIPT_HEADER"); }
		}
		[NotNull]
		public static string XCC_RECEIPT_TEXT
		{
			get { return RC.GetStr("XCC_RECEIPT_TEXT"); }
		}
		[NotNull]
		public static string XCC_REQUEST_NOT_SENT
		{
			get { return RC.GetStr("XCC_REQUEST_NOT_SENT"); }
		}
		/// <summary>
		/// The XCD_ members start here and follow the same plain-getter pattern as the XCC_ ones.
		/// RS is partial, so every part shares one set of member names. A member with any of these
		/// names added in another part of RS stops the class from compiling.
		/// </summary>
		[NotNull]
		public static string XCD_APPLY
		{
			get { return RC.GetStr("XCD_APPLY"); }
		}
		/// <summary>
		/// Each country has its own key and its own getter, and the country is not a parameter.
		/// Adding a country therefore means adding a new member here with its own literal, not a
		/// new argument value.
		/// </summary>
		[NotNull]
		public static string XCD_CANADA
		{
			get { return RC.GetStr("XCD_CANADA"); }
		}
		[NotNull]
		public static string XCD_CHANGE_USER_ID
		{
			get { return RC.GetStr("XCD_CHANGE_USER_ID"); }
		}
		[NotNull]
		public static string XCD_COUNTRIES_TO_DOWNLOAD
		{
			get { return RC.GetStr("XCD_COUNTRIES_TO_DOWNLOAD"); }
		}
		[NotNull]
		public static string XCD_DOWNLOAD_XACTCONTENTS_LOCAL_DATABASE
		{
			get { return RC.GetStr("XCD_DOWNLOAD_XACTCONTENTS_LOCAL_DATABASE"); }
		}
		[NotNull]
		public static string XCD_HIDE
		{
			get { return RC.GetStr("XCD_HIDE"); }
		}
		[NotNull]
		public static string XCD_IRELAND
		{
			get { return RC.GetStr("XCD_IRELAND"); }
		}
		[NotNull]
		public static string XCD_NETHERLANDS
		{
			get { return RC.GetStr("XCD_NETHERLANDS"); }
		}
		[NotNull]
		public static string XCD_REVERT
		{
			get { return RC.GetStr("XCD_REVERT"); }
		}
		[NotNull]
		public static string XCD_SYSTEM_SETTINGS
		{
			get { return RC.GetStr("XCD_SYSTEM_SETTINGS"); }
		}
		[NotNull]
		public static string XCD_UNITED_KINGDOM
		{
			get { return RC.GetStr("XCD_UNITED_KINGDOM"); }
		}
		[NotNull]
		public static string XCD_USA
		{
			get { return RC.GetStr("XCD_USA"); }
		}
		[NotNull]
		public static string XCD_USE_LOCAL_DATABASE_EVEN_WHEN_CONNECTED_TO_THE_INTERNET
		{
			get { return RC.GetStr("XCD_USE_LOCAL_DATABASE_EVEN_WHEN_CONNECTED_TO_THE_INTERNET"); }
		}
		[NotNull]
		public static string XCD_USER_ID
		{
			get { return RC.GetStr("XCD_USER_ID"); }
		}
		[NotNull]
		public static string XCD_USER_SETTINGS
		{
			get { return RC.GetStr("XCD_USER_SETTINGS"); }
		}
		[NotNull]
		public static string XCD_XACTCONTENTS_PREFERENCES
		{
			get { return RC.GetStr("XCD_XACTCONTENTS_PREFERENCES"); }
		}
		/// <summary>
		/// This is the first member that takes a value. It is a method rather than a property
		/// because it passes arg0 to RC.GetStr as a second argument next to the key. The parameter
		/// type is object, so a value type is boxed at the call: XCIMPORT_BARCODE(42) passes the
		/// key together with a boxed int 42.
		/// </summary>
		[NotNull]
		public static string XCIMPORT_BARCODE([NotNull] object arg0)
		{
			// arg0 is handed on unchanged with the key. This body does not test it for null,
			// convert it or format it, so whatever happens to the value happens inside RC.GetStr.
			return RC.GetStr("XCIMPORT_BARCODE", arg0);
		}
		[NotNull]
		public static string XCIMPORT_BARCODE_SYMBOLOGY([NotNull] object arg0)
		{
			return RC.GetStr("XCIMPORT_BARCODE_SYMBOLOGY", arg0);
		}
		[NotNull]
		public static string XCIMPORT_COST_SOURCE([NotNull] object arg0)
		{
			return RC.GetStr("XCIMPORT_COST_SOURCE", arg0);
		}
		[NotNull]
		public static string XCIMPORT_COST_TO_REPLACE([NotNull] object arg0)
		{
			return RC.GetStr("XCIMPORT_COST_TO_REPLACE", arg0);
		}
		[NotNull]
		public static string XCIMPORT_DEPRECIATION([NotNull] object arg0)
		{
			return RC.GetStr("XCIMPORT_DEPRECIATION", arg0);
		}
		[NotNull]
		public static string XCIMPORT_ITEM_NUM([NotNull] object arg0)
		{
			return RC.GetStr("XCIMPORT_ITEM_NUM", arg0);
		}
		[NotNull]
		public static string XCIMPORT_LIFE_EXPECTANCY([NotNull] object arg0)
		{
			return RC.GetStr("XCIMPORT_LIFE_EXPECTANCY", arg0);
		}
		/// <summary>
		/// The four XCIMPORT_METHOD_ members are getters with no argument, unlike the XCIMPORT_
		/// methods around them. Each one gives back the result for its own fixed key.
		/// </summary>
		[NotNull]
		public static string XCIMPORT_METHOD_CASH
		{
			get { return RC.GetStr("XCIMPORT_METHOD_CASH"); }
		}
		[NotNull]
		public static string XCIMPORT_METHOD_CHARGE
		{
			get { return RC.GetStr("XCIMPORT_METHOD_CHARGE"); }
		}
		[NotNull]
		public static string XCIMPORT_METHOD_CHECK
		{
			get { return RC.GetStr("XCIMPORT_METHOD_CHECK"); }
		}
		[NotNull]
		public static string XCIMPORT_METHOD_GIFT
		{
			get { return RC.GetStr("XCIMPORT_METHOD_GIFT"); }
		}
		/// <summary>
		/// Like the other one-argument XCIMPORT_ members, this accepts any object, whether a raw
		/// number or text that was already formatted. Nothing here converts the value, so the
		/// caller decides what form it arrives in.
		/// </summary>
		[NotNull]
		public static string XCIMPORT_ORIGINAL_COST([NotNull] object arg0)
		{
			return RC.GetStr("XCIMPORT_ORIGINAL_COST", arg0);
		}
		[NotNull]
		public static string XCIMPORT_ORIGINAL_SOURCE([NotNull] object arg0)
		{
			return RC.GetStr("XCIMPORT_ORIGINAL_SOURCE", arg0);
		}
		[NotNull]
		public static string XCIMPORT_PURCHASE_METHOD([NotNull] object arg0)
		{
			return RC.GetStr("XCIMPORT_PURCHASE_METHOD", arg0);
		}
		[NotNull]
		public static string XCIMPORT_PURCHASED_FROM([NotNull] object arg0)
		{
			return RC.GetStr("XCIMPORT_PURCHASED_FROM", arg0);
		}
		[NotNull]
		public static string XCIMPORT_QTY_LOST([NotNull] object arg0)
		{
			return RC.GetStr("XCIMPORT_QTY_LOST", arg0);
		}
		[NotNull]
		public static string XCIMPORT_REPLACEMENT_SOURCE([NotNull] object arg0)
		{
			return RC.GetStr("XCIMPORT_REPLACEMENT_SOURCE", arg0);
		}
		[NotNull]
		public static string XCIMPORT_VALUE_AT_TIME_OF_LOSS([NotNull] object arg0)
		{
			return RC.GetStr("XCIMPORT_VALUE_AT_TIME_OF_LOSS", arg0);
		}
		[NotNull]
		public static string XCIMPORT_XACTCONTENTS_DEPARTMENT([NotNull] object arg0)
		{
			return RC.GetStr("XCIMPORT_XACTCONTENTS_DEPARTMENT", arg0);
		}
		/// <summary>
		/// The D1, D2 and D3 segments are part of the key text and are passed as written. The
		/// grouping exists only in the names. Members of one group share no code, lookup or state
		/// beyond the same single call.
		/// </summary>
		[NotNull]
		public static string XCMIL_APPLET_D1_CLOSE_JALTEREL
		{
			get { return RC.GetStr("XCMIL_APPLET_D1_CLOSE_JALTEREL"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D1_NO_LOCAL_DATABASE_EXISTS
		{
			get { return RC.GetStr("XCMIL_APPLET_D1_NO_LOCAL_DATABASE_EXISTS"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D1_UPDATE_IN_PROGRESS
		{
			get { return RC.GetStr("XCMIL_APPLET_D1_UPDATE_IN_PROGRESS"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D2_BURST_RATE_THROUGHPUT
		{
			get { return RC.GetStr("XCMIL_APPLET_D2_BURST_RATE_THROUGHPUT"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D2_CLOSE_WHEN_COMPLETE
		{
			get { return RC.GetStr("XCMIL_APPLET_D2_CLOSE_WHEN_COMPLETE"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D2_CURRENT_MIL_DATE
		{
			get { return RC.GetStr("XCMIL_APPLET_D2_CURRENT_MIL_DATE"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D2_DEPARTMENTS_COMPLETED
		{
			get { return RC.GetStr("XCMIL_APPLET_D2_DEPARTMENTS_COMPLETED"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D2_DETAILS
		{
			get { return RC.GetStr("XCMIL_APPLET_D2_DETAILS"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D2_HIDE
		{
			get { return RC.GetStr("XCMIL_APPLET_D2_HIDE"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D2_IN_PROCESS_COUNTRY
		{
			get { return RC.GetStr("XCMIL_APPLET_D2_IN_PROCESS_COUNTRY"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D2_IN_PROCESS_DEPARTMENT
		{
			get { return RC.GetStr("XCMIL_APPLET_D2_IN_PROCESS_DEPARTMENT"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D2_IN_PROCESS_KBYTES_PER_SEC
		{
			get { return RC.GetStr("XCMIL_APPLET_D2_IN_PROCESS_KBYTES_PER_SEC"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D2_IN_PROCESS_MIL_DATE
		{
			get { return RC.GetStr("XCMIL_APPLET_D2_IN_PROCESS_MIL_DATE"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D2_INSTANCE_INFO
		{
			get { return RC.GetStr("XCMIL_APPLET_D2_INSTANCE_INFO"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D2_LAST_UPDATE_CHECK
		{
			get { return RC.GetStr("XCMIL_APPLET_D2_LAST_UPDATE_CHECK"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D2_PROCESSING_OVERLAY
		{
			get { return RC.GetStr("XCMIL_APPLET_D2_PROCESSING_OVERLAY"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D2_THROTTLED_THROUGHPUT
		{
			get { return RC.GetStr("XCMIL_APPLET_D2_THROTTLED_THROUGHPUT"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D2_UPDATA_MONITOR_TITLE
		{
			get { return RC.GetStr("XCMIL_APPLET_D2_UPDATA_MONITOR_TITLE"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D2_UPDATE_PROGRESS
		{
			get { return RC.GetStr("XCMIL_APPLET_D2_UPDATE_PROGRESS"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D3_COL_FILESIZE
		{
			get { return RC.GetStr("XCMIL_APPLET_D3_COL_FILESIZE"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D3_COL_NAME
		{
			get { return RC.GetStr("XCMIL_APPLET_D3_COL_NAME"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D3_COL_UNZIPSIZE
		{
			get { return RC.GetStr("XCMIL_APPLET_D3_COL_UNZIPSIZE"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_D3_HEADER
		{
			get { return RC.GetStr("XCMIL_APPLET_D3_HEADER"); }
		}
		/// <summary>
		/// DATABASE_NOT_REMOVED takes arg0, while DATABASE_REMOVED and
		/// DATABASE_REMOVED_AND_DISABLED below do not. Code that reports these outcomes calls a
		/// method in one case and reads a property in the others.
		/// </summary>
		[NotNull]
		public static string XCMIL_APPLET_DATABASE_NOT_REMOVED([NotNull] object arg0)
		{
			return RC.GetStr("XCMIL_APPLET_DATABASE_NOT_REMOVED", arg0);
		}
		[NotNull]
		public static string XCMIL_APPLET_DATABASE_REMOVED
		{
			get { return RC.GetStr("XCMIL_APPLET_DATABASE_REMOVED"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_DATABASE_REMOVED_AND_DISABLED
		{
			get { return RC.GetStr("XCMIL_APPLET_DATABASE_REMOVED_AND_DISABLED"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_DATABASE_REQUIRED
		{
			get { return RC.GetStr("XCMIL_APPLET_DATABASE_REQUIRED"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_DISK_FULL_DOWNLOADING
		{
			get { return RC.GetStr("XCMIL_APPLET_DISK_FULL_DOWNLOADING"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_DISK_FULL_IMPORTING
		{
			get { return RC.GetStr("XCMIL_APPLET_DISK_FULL_IMPORTING"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_DOWNLOAD_COMM_FAILURE
		{
			get { return RC.GetStr("XCMIL_APPLET_DOWNLOAD_COMM_FAILURE"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_DOWNLOAD_COMPLETED
		{
			get { return RC.GetStr("XCMIL_APPLET_DOWNLOAD_COMPLETED"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_DOWNLOAD_FAILURE([NotNull] object arg0)
		{
			return RC.GetStr("XCMIL_APPLET_DOWNLOAD_FAILURE", arg0);
		}
		[NotNull]
		public static string XCMIL_APPLET_DOWNLOAD_IN_PROGRESS
		{
			get { return RC.GetStr("XCMIL_APPLET_DOWNLOAD_IN_PROGRESS"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_DOWNLOAD_INITIATED
		{
			get { return RC.GetStr("XCMIL_APPLET_DOWNLOAD_INITIATED"); }
		}
		/// <summary>
		/// The download pause, resume and start failure members each take one argument that is
		/// forwarded with the key. The matching "paused", "resumed" and "initiated" members are
		/// properties with no argument.
		/// </summary>
		[NotNull]
		public static string XCMIL_APPLET_DOWNLOAD_PAUSE_FAILED([NotNull] object arg0)
		{
			return RC.GetStr("XCMIL_APPLET_DOWNLOAD_PAUSE_FAILED", arg0);
		}
		[NotNull]
		public static string XCMIL_APPLET_DOWNLOAD_PAUSED
		{
			get { return RC.GetStr("XCMIL_APPLET_DOWNLOAD_PAUSED"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_DOWNLOAD_RESUME_FAILED([NotNull] object arg0)
		{
			return RC.GetStr("XCMIL_APPLET_DOWNLOAD_RESUME_FAILED", arg0);
		}
		[NotNull]
		public static string XCMIL_APPLET_DOWNLOAD_RESUMED
		{
			get { return RC.GetStr("XCMIL_APPLET_DOWNLOAD_RESUMED"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_DOWNLOAD_START_FAILED([NotNull] object arg0)
		{
			return RC.GetStr("XCMIL_APPLET_DOWNLOAD_START_FAILED", arg0);
		}
		[NotNull]
		public static string XCMIL_APPLET_DOWNLOAD_TIMEOUT
		{
			get { return RC.GetStr("XCMIL_APPLET_DOWNLOAD_TIMEOUT"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_ENABLED
		{
			get { return RC.GetStr("XCMIL_APPLET_ENABLED"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_EXIT_INITIATED
		{
			get { return RC.GetStr("XCMIL_APPLET_EXIT_INITIATED"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_EXIT_MESSAGE
		{
			get { return RC.GetStr("XCMIL_APPLET_EXIT_MESSAGE"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_IMPORT_COMPLETED
		{
			get { return RC.GetStr("XCMIL_APPLET_IMPORT_COMPLETED"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_IMPORT_FAILED([NotNull] object arg0)
		{
			return RC.GetStr("XCMIL_APPLET_IMPORT_FAILED", arg0);
		}
		[NotNull]
		public static string XCMIL_APPLET_IMPORT_IN_PROGRESS
		{
			get { return RC.GetStr("XCMIL_APPLET_IMPORT_IN_PROGRESS"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_IMPORT_INITIATED
		{
			get { return RC.GetStr("XCMIL_APPLET_IMPORT_INITIATED"); }
		}
		/// <summary>
		/// IMPORT_PAUSE_FAILED and IMPORT_RESUME_FAILED take no argument, unlike their DOWNLOAD_
		/// counterparts above and IMPORT_START_FAILED below. A call site holding a detail value has
		/// no parameter to pass it through here.
		/// </summary>
		[NotNull]
		public static string XCMIL_APPLET_IMPORT_PAUSE_FAILED
		{
			get { return RC.GetStr("XCMIL_APPLET_IMPORT_PAUSE_FAILED"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_IMPORT_PAUSED
		{
			get { return RC.GetStr("XCMIL_APPLET_IMPORT_PAUSED"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_IMPORT_RESUME_FAILED
		{
			get { return RC.GetStr("XCMIL_APPLET_IMPORT_RESUME_FAILED"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_IMPORT_RESUMED
		{
			get { return RC.GetStr("XCMIL_APPLET_IMPORT_RESUMED"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_IMPORT_START_FAILED([NotNull] object arg0)
		{
			return RC.GetStr("XCMIL_APPLET_IMPORT_START_FAILED", arg0);
		}
		[NotNull]
		public static string XCMIL_APPLET_INITIATE_WAIT_FOR_START
		{
			get { return RC.GetStr("XCMIL_APPLET_INITIATE_WAIT_FOR_START"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_INITIATE_WAIT_FOR_STOP
		{
			get { return RC.GetStr("XCMIL_APPLET_INITIATE_WAIT_FOR_STOP"); }
		}
		/// <summary>
		/// This is a different key from the argument-free XCMIL_APPLET_DOWNLOAD_IN_PROGRESS. The
		/// caller chooses between the two by which member it uses, not by the value it passes as
		/// arg0.
		/// </summary>
		[NotNull]
		public static string XCMIL_APPLET_NETWORK_DOWNLOAD_IN_PROGRESS([NotNull] object arg0)
		{
			return RC.GetStr("XCMIL_APPLET_NETWORK_DOWNLOAD_IN_PROGRESS", arg0);
		}
		[NotNull]
		public static string XCMIL_APPLET_NETWORK_IMPORT_IN_PROGRESS([NotNull] object arg0)
		{
			return RC.GetStr("XCMIL_APPLET_NETWORK_IMPORT_IN_PROGRESS", arg0);
		}
		[NotNull]
		public static string XCMIL_APPLET_OUT_OF_DISK_SPACE
		{
			get { return RC.GetStr("XCMIL_APPLET_OUT_OF_DISK_SPACE"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_REMOVE_LOCAL_XACTCONTENTS_HEADER
		{
			get { return RC.GetStr("XCMIL_APPLET_REMOVE_LOCAL_XACTCONTENTS_HEADER"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_REMOVE_LOCAL_XACTCONTENTS_QUESTION
		{
			get { return RC.GetStr("XCMIL_APPLET_REMOVE_LOCAL_XACTCONTENTS_QUESTION"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_TITLE
		{
			get { return RC.GetStr("XCMIL_APPLET_TITLE"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_UPDATE_ACTION_DOWNLOADING
		{
			get { return RC.GetStr("XCMIL_APPLET_UPDATE_ACTION_DOWNLOADING"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_UPDATE_ACTION_IMPORTING
		{
			get { return RC.GetStr("XCMIL_APPLET_UPDATE_ACTION_IMPORTING"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_UPDATE_ACTION_PROCESSING
		{
			get { return RC.GetStr("XCMIL_APPLET_UPDATE_ACTION_PROCESSING"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_UPDATE_PAUSED_OR_OFFLINE
		{
			get { return RC.GetStr("XCMIL_APPLET_UPDATE_PAUSED_OR_OFFLINE"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_WAITING
		{
			get { return RC.GetStr("XCMIL_APPLET_WAITING"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_XACTCONTENTS_IMPORT_BROWSE_FILTER
		{
			get { return RC.GetStr("XCMIL_APPLET_XACTCONTENTS_IMPORT_BROWSE_FILTER"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_XACTCONTENTS_IMPORT_OPEN_DIALOG_HEADER
		{
			get { return RC.GetStr("XCMIL_APPLET_XACTCONTENTS_IMPORT_OPEN_DIALOG_HEADER"); }
		}
		/// <summary>
		/// This value is read through RC.GetStr like the message texts, so it is not a compile-time
		/// constant. It cannot be used where C# requires a constant, such as a case label, a const
		/// field or an attribute argument.
		/// </summary>
		[NotNull]
		public static string XCMIL_APPLET_JALTEREL_EXE_NAME
		{
			get { return RC.GetStr("XCMIL_APPLET_JALTEREL_EXE_NAME"); }
		}
		/// <summary>
		/// The three XCSERVICE_NOT_ members each forward one argument. The START_ERROR,
		/// START_WARNING, STARTED, STOP_WARNING and STOPPED members after them are properties that
		/// pass the key alone.
		/// </summary>
		[NotNull]
		public static string XCMIL_APPLET_XCSERVICE_NOT_INSTALLED([NotNull] object arg0)
		{
			return RC.GetStr("XCMIL_APPLET_XCSERVICE_NOT_INSTALLED", arg0);
		}
		[NotNull]
		public static string XCMIL_APPLET_XCSERVICE_NOT_RESPONDING([NotNull] object arg0)
		{
			return RC.GetStr("XCMIL_APPLET_XCSERVICE_NOT_RESPONDING", arg0);
		}
		[NotNull]
		public static string XCMIL_APPLET_XCSERVICE_NOT_RUNNING([NotNull] object arg0)
		{
			return RC.GetStr("XCMIL_APPLET_XCSERVICE_NOT_RUNNING", arg0);
		}
		[NotNull]
		public static string XCMIL_APPLET_XCSERVICE_START_ERROR
		{
			get { return RC.GetStr("XCMIL_APPLET_XCSERVICE_START_ERROR"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_XCSERVICE_START_WARNING
		{
			get { return RC.GetStr("XCMIL_APPLET_XCSERVICE_START_WARNING"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_XCSERVICE_STARTED
		{
			get { return RC.GetStr("XCMIL_APPLET_XCSERVICE_STARTED"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_XCSERVICE_STOP_WARNING
		{
			get { return RC.GetStr("XCMIL_APPLET_XCSERVICE_STOP_WARNING"); }
		}
		[NotNull]
		public static string XCMIL_APPLET_XCSERVICE_STOPPED
		{
			get { return RC.GetStr("XCMIL_APPLET_XCSERVICE_STOPPED"); }
		}
		/// <summary>
		/// RS is a static class, so these members are reached as RS.XCMIL_DATABASE_NOT_AVAILABLE or
		/// through a using static directive. No instance ever exists to hold them, and nothing is
		/// cached between reads.
		/// </summary>
		[NotNull]
		public static string XCMIL_DATABASE_NOT_AVAILABLE
		{
			get { return RC.GetStr("XCMIL_DATABASE_NOT_AVAILABLE"); }
		}
		[NotNull]
		public static string XCMIL_DEPARTMENT_COUNTRY_NOT_FOUND
		{
			get { return RC.GetStr("XCMIL_DEPARTMENT_COUNTRY_NOT_FOUND"); }
		}
		[NotNull]
		public static string XCMIL_DOWNLOAD_DEPARTMENT_LIST_FAILURE
		{
			get { return RC.GetStr("XCMIL_DOWNLOAD_DEPARTMENT_LIST_FAILURE"); }
		}
	}
}
