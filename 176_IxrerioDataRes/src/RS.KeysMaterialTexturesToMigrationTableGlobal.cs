/*
 * Exposes a run of text entries as static members of RS. Each member hands a fixed key string to
 * RC.GetStr and returns what that call gives back. Parameterized members also pass the caller's
 * values, one to four of them, in their declared order right after the key. No member stores a
 * result, so every read calls RC.GetStr again, and no member depends on another or on any call
 * order.
 */
using Core.Sys;

namespace Ixrerio.Data.Res
{
	/// <summary>
	/// Contains localized strings.
	/// </summary>
	/// <remarks>
	/// This class contains only static members that return a localized <see cref="string"/> from the <see cref="RC"/>
	/// resource manager. The resource key is the same as the member name. Methods with parameters follow the
	/// <see cref="string.Format(string, object[])"/> syntax.
	/// </remarks>
	public static partial class RS
	{
		/// <summary>
		/// Every getter in this class has this shape: the quoted key is a separate literal from the
		/// property name. Renaming the property therefore leaves the lookup on the old key unless
		/// the string is edited to match.
		/// </summary>
		[NotNull]
		public static string MATERIAL_TEXTURES
		{
			// The getter runs on every read, so a caller that reads MATERIAL_TEXTURES twice makes
			// two RC.GetStr calls; hold the result in a local if it is needed repeatedly.
			get { return RC.GetStr("MATERIAL_TEXTURES"); }
		}

		/// <summary>
		/// MATERIALS and MATERIAL_TEXTURES look up distinct keys, and neither value is built from
		/// the other.
		/// </summary>
		[NotNull]
		public static string MATERIALS
		{
			get { return RC.GetStr("MATERIALS"); }
		}

		[NotNull]
		public static string MAX_GRACE_LOGINS_REACHED
		{
			get { return RC.GetStr("MAX_GRACE_LOGINS_REACHED"); }
		}

		[NotNull]
		public static string MAX_SEARCH_RESULTS
		{
			get { return RC.GetStr("MAX_SEARCH_RESULTS"); }
		}

		[NotNull]
		public static string MAXIMUM_EXCEEDED
		{
			get { return RC.GetStr("MAXIMUM_EXCEEDED"); }
		}

		[NotNull]
		public static string MAXIMUMS_ADD
		{
			get { return RC.GetStr("MAXIMUMS_ADD"); }
		}

		/// <summary>
		/// This is a method rather than a property because its key is sent with one caller value.
		/// MAXIMUMS_ALREADY_EXISTS(x) calls RC.GetStr with "MAXIMUMS_ALREADY_EXISTS" followed by x.
		/// Because arg0 is typed object, a number or other value type passed here is boxed before
		/// it reaches RC.GetStr.
		/// </summary>
		[NotNull]
		public static string MAXIMUMS_ALREADY_EXISTS([NotNull] object arg0)
		{
			return RC.GetStr("MAXIMUMS_ALREADY_EXISTS", arg0);
		}

		/// <summary>
		/// The MAXIMUMS_ entries from here through MAXIMUMS_TITLE each read one key of their own.
		/// Adding another entry to the group means a new property with a matching literal, not a
		/// change to an existing one.
		/// </summary>
		[NotNull]
		public static string MAXIMUMS_CODE
		{
			get { return RC.GetStr("MAXIMUMS_CODE"); }
		}

		[NotNull]
		public static string MAXIMUMS_COST
		{
			get { return RC.GetStr("MAXIMUMS_COST"); }
		}

		[NotNull]
		public static string MAXIMUMS_DESCRIPTION
		{
			get { return RC.GetStr("MAXIMUMS_DESCRIPTION"); }
		}

		[NotNull]
		public static string MAXIMUMS_INDIVIDUAL
		{
			get { return RC.GetStr("MAXIMUMS_INDIVIDUAL"); }
		}

		[NotNull]
		public static string MAXIMUMS_JOB_MAX
		{
			get { return RC.GetStr("MAXIMUMS_JOB_MAX"); }
		}

		[NotNull]
		public static string MAXIMUMS_JOB_TOTAL
		{
			get { return RC.GetStr("MAXIMUMS_JOB_TOTAL"); }
		}

		[NotNull]
		public static string MAXIMUMS_MAX
		{
			get { return RC.GetStr("MAXIMUMS_MAX"); }
		}

		/// <summary>
		/// MAXIMUMS_ADD and MAXIMUMS_REMOVE are separate keys with no argument, so nothing here
		/// ties the two captions together.
		/// </summary>
		[NotNull]
		public static string MAXIMUMS_REMOVE
		{
			get { return RC.GetStr("MAXIMUMS_REMOVE"); }
		}

		[NotNull]
		public static string MAXIMUMS_TITLE
		{
			get { return RC.GetStr("MAXIMUMS_TITLE"); }
		}

		[NotNull]
		public static string MDF
		{
			get { return RC.GetStr("MDF"); }
		}

		/// <summary>
		/// The COLON in this name is part of the key literal only; RS adds no punctuation to what
		/// RC.GetStr returns.
		/// </summary>
		[NotNull]
		public static string MEDIUM_COLON_MALL_OR_INDEPENDENT_JEWELERS
		{
			get { return RC.GetStr("MEDIUM_COLON_MALL_OR_INDEPENDENT_JEWELERS"); }
		}

		[NotNull]
		public static string MEDIUM_SHAKES
		{
			get { return RC.GetStr("MEDIUM_SHAKES"); }
		}

		[NotNull]
		public static string MEMBRANE
		{
			get { return RC.GetStr("MEMBRANE"); }
		}

		/// <summary>
		/// MEMBRANE_CAPS_FIRST reads its own key rather than changing the result of MEMBRANE. Any
		/// difference in letter case between the two comes from RC.GetStr's result for each key,
		/// not from code here.
		/// </summary>
		[NotNull]
		public static string MEMBRANE_CAPS_FIRST
		{
			get { return RC.GetStr("MEMBRANE_CAPS_FIRST"); }
		}

		[NotNull]
		public static string MEMORIALIZE
		{
			get { return RC.GetStr("MEMORIALIZE"); }
		}

		/// <summary>
		/// The MENU_ entries that start here are plain properties unless they take values. The
		/// parameterized ones are the only members whose call sites must supply arguments.
		/// </summary>
		[NotNull]
		public static string MENU_FILE
		{
			get { return RC.GetStr("MENU_FILE"); }
		}

		[NotNull]
		public static string MENU_HELP
		{
			get { return RC.GetStr("MENU_HELP"); }
		}

		[NotNull]
		public static string MENU_ITEM_ACT_CALENDAR
		{
			get { return RC.GetStr("MENU_ITEM_ACT_CALENDAR"); }
		}

		/// <summary>
		/// MENU_ITEM_ADD_LICENSES and MENU_ITEM_ADD_PROFILES take no values. Only the parameterized
		/// license entry below carries an argument, and it reads a different key.
		/// </summary>
		[NotNull]
		public static string MENU_ITEM_ADD_LICENSES
		{
			get { return RC.GetStr("MENU_ITEM_ADD_LICENSES"); }
		}

		[NotNull]
		public static string MENU_ITEM_ADD_PROFILES
		{
			get { return RC.GetStr("MENU_ITEM_ADD_PROFILES"); }
		}

		/// <summary>
		/// This method and MENU_ITEM_RETURN_ALTABEX_LICENSES each pass one value into their own
		/// key. The two keys are separate, so a change to one stored text does not reach the other.
		/// </summary>
		[NotNull]
		public static string MENU_ITEM_ADD_ALTABEX_LICENSES([NotNull] object arg0)
		{
			return RC.GetStr("MENU_ITEM_ADD_ALTABEX_LICENSES", arg0);
		}

		[NotNull]
		public static string MENU_ITEM_ADDR_GROUP
		{
			get { return RC.GetStr("MENU_ITEM_ADDR_GROUP"); }
		}

		[NotNull]
		public static string MENU_ITEM_ARCHIVE_RESTORE
		{
			get { return RC.GetStr("MENU_ITEM_ARCHIVE_RESTORE"); }
		}

		[NotNull]
		public static string MENU_ITEM_BACKUP_RESTORE
		{
			get { return RC.GetStr("MENU_ITEM_BACKUP_RESTORE"); }
		}

		[NotNull]
		public static string MENU_ITEM_CC_EXIT
		{
			get { return RC.GetStr("MENU_ITEM_CC_EXIT"); }
		}

		[NotNull]
		public static string MENU_ITEM_CHANGE_PASSWORD
		{
			get { return RC.GetStr("MENU_ITEM_CHANGE_PASSWORD"); }
		}

		[NotNull]
		public static string MENU_ITEM_CONNECT_TO_XA
		{
			get { return RC.GetStr("MENU_ITEM_CONNECT_TO_XA"); }
		}

		[NotNull]
		public static string MENU_ITEM_CONTACT_MGR
		{
			get { return RC.GetStr("MENU_ITEM_CONTACT_MGR"); }
		}

		[NotNull]
		public static string MENU_ITEM_DATA_TRANSFER_BACKUP
		{
			get { return RC.GetStr("MENU_ITEM_DATA_TRANSFER_BACKUP"); }
		}

		[NotNull]
		public static string MENU_ITEM_E_SERVICE
		{
			get { return RC.GetStr("MENU_ITEM_E_SERVICE"); }
		}

		[NotNull]
		public static string MENU_ITEM_FEEDBACK
		{
			get { return RC.GetStr("MENU_ITEM_FEEDBACK"); }
		}

		[NotNull]
		public static string MENU_ITEM_HOME_PAGE
		{
			get { return RC.GetStr("MENU_ITEM_HOME_PAGE"); }
		}

		[NotNull]
		public static string MENU_ITEM_MODIFY_LI_TAGS
		{
			get { return RC.GetStr("MENU_ITEM_MODIFY_LI_TAGS"); }
		}

		[NotNull]
		public static string MENU_ITEM_NEW_PROJ
		{
			get { return RC.GetStr("MENU_ITEM_NEW_PROJ"); }
		}

		[NotNull]
		public static string MENU_ITEM_ONLINE_SUPPORT
		{
			get { return RC.GetStr("MENU_ITEM_ONLINE_SUPPORT"); }
		}

		[NotNull]
		public static string MENU_ITEM_OPEN_SCHEDULER
		{
			get { return RC.GetStr("MENU_ITEM_OPEN_SCHEDULER"); }
		}

		[NotNull]
		public static string MENU_ITEM_PCA
		{
			get { return RC.GetStr("MENU_ITEM_PCA"); }
		}

		[NotNull]
		public static string MENU_ITEM_PROFILE
		{
			get { return RC.GetStr("MENU_ITEM_PROFILE"); }
		}

		[NotNull]
		public static string MENU_ITEM_PROJ_SL
		{
			get { return RC.GetStr("MENU_ITEM_PROJ_SL"); }
		}

		[NotNull]
		public static string MENU_ITEM_REPORT_EDITOR
		{
			get { return RC.GetStr("MENU_ITEM_REPORT_EDITOR"); }
		}

		[NotNull]
		public static string MENU_ITEM_REQUEST_PL
		{
			get { return RC.GetStr("MENU_ITEM_REQUEST_PL"); }
		}

		[NotNull]
		public static string MENU_ITEM_REQUEST_PL_CUSTOM
		{
			get { return RC.GetStr("MENU_ITEM_REQUEST_PL_CUSTOM"); }
		}

		[NotNull]
		public static string MENU_ITEM_REQUEST_PL_XW
		{
			get { return RC.GetStr("MENU_ITEM_REQUEST_PL_XW"); }
		}

		/// <summary>
		/// The three reset entries, MENU_ITEM_RESET_DASHBOARD_VIEWS, MENU_ITEM_RESET_PROJECTS_VIEWS
		/// and MENU_ITEM_RESET_WINDOWS, are independent keys. Changing one literal affects only
		/// that member.
		/// </summary>
		[NotNull]
		public static string MENU_ITEM_RESET_DASHBOARD_VIEWS
		{
			get { return RC.GetStr("MENU_ITEM_RESET_DASHBOARD_VIEWS"); }
		}

		[NotNull]
		public static string MENU_ITEM_RESET_PROJECTS_VIEWS
		{
			get { return RC.GetStr("MENU_ITEM_RESET_PROJECTS_VIEWS"); }
		}

		[NotNull]
		public static string MENU_ITEM_RESET_WINDOWS
		{
			get { return RC.GetStr("MENU_ITEM_RESET_WINDOWS"); }
		}

		/// <summary>
		/// MENU_ITEM_RETURN_LICENSES is a property with no values. The parameterized return entry
		/// that follows uses a different key, so callers that need a value must call the method
		/// instead.
		/// </summary>
		[NotNull]
		public static string MENU_ITEM_RETURN_LICENSES
		{
			get { return RC.GetStr("MENU_ITEM_RETURN_LICENSES"); }
		}

		/// <summary>
		/// This passes its single value to RC.GetStr as {0}, the same way
		/// MENU_ITEM_ADD_ALTABEX_LICENSES does for its own key.
		/// </summary>
		[NotNull]
		public static string MENU_ITEM_RETURN_ALTABEX_LICENSES([NotNull] object arg0)
		{
			return RC.GetStr("MENU_ITEM_RETURN_ALTABEX_LICENSES", arg0);
		}

		[NotNull]
		public static string MENU_ITEM_RTT_SHOW
		{
			get { return RC.GetStr("MENU_ITEM_RTT_SHOW"); }
		}

		[NotNull]
		public static string MENU_ITEM_SCHEDULER
		{
			get { return RC.GetStr("MENU_ITEM_SCHEDULER"); }
		}

		[NotNull]
		public static string MENU_ITEM_SEC_GRP_SETUP
		{
			get { return RC.GetStr("MENU_ITEM_SEC_GRP_SETUP"); }
		}

		[NotNull]
		public static string MENU_ITEM_SEC_SETUP
		{
			get { return RC.GetStr("MENU_ITEM_SEC_SETUP"); }
		}

		[NotNull]
		public static string MENU_ITEM_SERVER_SCHEDULER
		{
			get { return RC.GetStr("MENU_ITEM_SERVER_SCHEDULER"); }
		}

		[NotNull]
		public static string MENU_ITEM_SKETCH_TEMPLATE_GALLERY
		{
			get { return RC.GetStr("MENU_ITEM_SKETCH_TEMPLATE_GALLERY"); }
		}

		[NotNull]
		public static string MENU_ITEM_STATUS_BAR
		{
			get { return RC.GetStr("MENU_ITEM_STATUS_BAR"); }
		}

		/// <summary>
		/// MENU_ITEM_SUBSCRIBE exists only as a one-argument method, so every caller must pass a
		/// value. There is no property form of this key.
		/// </summary>
		[NotNull]
		public static string MENU_ITEM_SUBSCRIBE([NotNull] object arg0)
		{
			return RC.GetStr("MENU_ITEM_SUBSCRIBE", arg0);
		}

		[NotNull]
		public static string MENU_ITEM_TRANSFER
		{
			get { return RC.GetStr("MENU_ITEM_TRANSFER"); }
		}

		[NotNull]
		public static string MENU_ITEM_UPLOAD_PROJ
		{
			get { return RC.GetStr("MENU_ITEM_UPLOAD_PROJ"); }
		}

		/// <summary>
		/// The trailing 7 belongs to the key literal. MENU_ITEM_UPLOAD_PROJ and
		/// MENU_ITEM_UPLOAD_PROJ7 must keep distinct literals or both would read the same entry.
		/// </summary>
		[NotNull]
		public static string MENU_ITEM_UPLOAD_PROJ7
		{
			get { return RC.GetStr("MENU_ITEM_UPLOAD_PROJ7"); }
		}

		[NotNull]
		public static string MENU_ITEM_USERS
		{
			get { return RC.GetStr("MENU_ITEM_USERS"); }
		}

		[NotNull]
		public static string MENU_ITEM_XACTINFO
		{
			get { return RC.GetStr("MENU_ITEM_XACTINFO"); }
		}

		[NotNull]
		public static string MENU_ITEM_XACTNET_ACTIVATE
		{
			get { return RC.GetStr("MENU_ITEM_XACTNET_ACTIVATE"); }
		}

		[NotNull]
		public static string MENU_ITEM_XACTNET_CONFIGURATION
		{
			get { return RC.GetStr("MENU_ITEM_XACTNET_CONFIGURATION"); }
		}

		[NotNull]
		public static string MENU_ITEM_XACTNET_CONNECT
		{
			get { return RC.GetStr("MENU_ITEM_XACTNET_CONNECT"); }
		}

		[NotNull]
		public static string MENU_ITEM_XACTNET_REGISTER
		{
			get { return RC.GetStr("MENU_ITEM_XACTNET_REGISTER"); }
		}

		[NotNull]
		public static string MENU_ITEM_XACTNET_REQUEST_DATA
		{
			get { return RC.GetStr("MENU_ITEM_XACTNET_REQUEST_DATA"); }
		}

		[NotNull]
		public static string MENU_ITEM_XACTNET_UPDATES
		{
			get { return RC.GetStr("MENU_ITEM_XACTNET_UPDATES"); }
		}

		[NotNull]
		public static string MENU_ITEM_FENDANEX
		{
			get { return RC.GetStr("MENU_ITEM_FENDANEX"); }
		}

		[NotNull]
		public static string MENU_ITEM_XC_DATABASE
		{
			get { return RC.GetStr("MENU_ITEM_XC_DATABASE"); }
		}

		[NotNull]
		public static string MENU_ITEM_XC_DOWNLOAD_LOCAL_DATABASE
		{
			get { return RC.GetStr("MENU_ITEM_XC_DOWNLOAD_LOCAL_DATABASE"); }
		}

		[NotNull]
		public static string MENU_ITEM_XC_DOWNLOAD_NOW
		{
			get { return RC.GetStr("MENU_ITEM_XC_DOWNLOAD_NOW"); }
		}

		[NotNull]
		public static string MENU_ITEM_XC_EXIT_AND_DISABLE
		{
			get { return RC.GetStr("MENU_ITEM_XC_EXIT_AND_DISABLE"); }
		}

		[NotNull]
		public static string MENU_ITEM_XC_IMPORT_NOW
		{
			get { return RC.GetStr("MENU_ITEM_XC_IMPORT_NOW"); }
		}

		/// <summary>
		/// The four values go to RC.GetStr positionally, arg0 first and arg3 last, right after the
		/// key. For example, MENU_ITEM_XC_IN_PROGRESS(a, b, c, d) becomes
		/// RC.GetStr("MENU_ITEM_XC_IN_PROGRESS", a, b, c, d). All four parameters are typed object,
		/// so swapping two at a call site compiles without error and only changes which value lands
		/// in which position.
		/// </summary>
		[NotNull]
		public static string MENU_ITEM_XC_IN_PROGRESS(
			[NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3
		)
		{
			return RC.GetStr("MENU_ITEM_XC_IN_PROGRESS", arg0, arg1, arg2, arg3);
		}

		[NotNull]
		public static string MENU_ITEM_XC_PAUSE
		{
			get { return RC.GetStr("MENU_ITEM_XC_PAUSE"); }
		}

		/// <summary>
		/// No duration value is passed to RC.GetStr for this entry or the next. The 1 and 4 appear
		/// only inside the key literals, so changing an interval means changing what the key
		/// returns, not code here.
		/// </summary>
		[NotNull]
		public static string MENU_ITEM_XC_PAUSE_1_HOUR
		{
			get { return RC.GetStr("MENU_ITEM_XC_PAUSE_1_HOUR"); }
		}

		[NotNull]
		public static string MENU_ITEM_XC_PAUSE_4_HOURS
		{
			get { return RC.GetStr("MENU_ITEM_XC_PAUSE_4_HOURS"); }
		}

		[NotNull]
		public static string MENU_ITEM_XC_PAUSE_UPDATE
		{
			get { return RC.GetStr("MENU_ITEM_XC_PAUSE_UPDATE"); }
		}

		[NotNull]
		public static string MENU_ITEM_XC_REMOVE_DATABASE
		{
			get { return RC.GetStr("MENU_ITEM_XC_REMOVE_DATABASE"); }
		}

		[NotNull]
		public static string MENU_ITEM_XC_RESUME_UPDATE
		{
			get { return RC.GetStr("MENU_ITEM_XC_RESUME_UPDATE"); }
		}

		[NotNull]
		public static string MENU_ITEM_XC_UPDATE_STATUS
		{
			get { return RC.GetStr("MENU_ITEM_XC_UPDATE_STATUS"); }
		}

		/// <summary>
		/// This and MENU_ITEM_IXRERIO_WORD_TEMPLATE share the same shape, one value as {0}, but look up
		/// different keys. Each caption is translated on its own.
		/// </summary>
		[NotNull]
		public static string MENU_ITEM_IXRERIO_EXCEL_TEMPLATE([NotNull] object arg0)
		{
			return RC.GetStr("MENU_ITEM_IXRERIO_EXCEL_TEMPLATE", arg0);
		}

		[NotNull]
		public static string MENU_ITEM_IXRERIO_WORD_TEMPLATE([NotNull] object arg0)
		{
			return RC.GetStr("MENU_ITEM_IXRERIO_WORD_TEMPLATE", arg0);
		}

		[NotNull]
		public static string MENU_ITEM_XML_ASG_IMPORT
		{
			get { return RC.GetStr("MENU_ITEM_XML_ASG_IMPORT"); }
		}

		[NotNull]
		public static string MENU_LANGUAGE
		{
			get { return RC.GetStr("MENU_LANGUAGE"); }
		}

		/// <summary>
		/// Each language entry is its own key read without arguments. Adding a language means
		/// adding a property with its own literal alongside these.
		/// </summary>
		[NotNull]
		public static string MENU_LANGUAGE_ENGLISH
		{
			get { return RC.GetStr("MENU_LANGUAGE_ENGLISH"); }
		}

		[NotNull]
		public static string MENU_LANGUAGE_FRENCH
		{
			get { return RC.GetStr("MENU_LANGUAGE_FRENCH"); }
		}

		[NotNull]
		public static string MENU_LANGUAGE_SPANISH
		{
			get { return RC.GetStr("MENU_LANGUAGE_SPANISH"); }
		}

		[NotNull]
		public static string MENU_MANAGE_PROFILE_VERSIONS
		{
			get { return RC.GetStr("MENU_MANAGE_PROFILE_VERSIONS"); }
		}

		[NotNull]
		public static string MENU_MANAGE_USER_LICENSES
		{
			get { return RC.GetStr("MENU_MANAGE_USER_LICENSES"); }
		}

		[NotNull]
		public static string MENU_MODULES
		{
			get { return RC.GetStr("MENU_MODULES"); }
		}

		[NotNull]
		public static string MENU_SERVICES
		{
			get { return RC.GetStr("MENU_SERVICES"); }
		}

		[NotNull]
		public static string MENU_TOOLS
		{
			get { return RC.GetStr("MENU_TOOLS"); }
		}

		[NotNull]
		public static string MENU_VIEW
		{
			get { return RC.GetStr("MENU_VIEW"); }
		}

		[NotNull]
		public static string MENU_XACTNET
		{
			get { return RC.GetStr("MENU_XACTNET"); }
		}

		/// <summary>
		/// MERGE_ERROR takes no argument, so it cannot carry any detail about a particular merge.
		/// The parameterized merge entries below are the ones that accept a value.
		/// </summary>
		[NotNull]
		public static string MERGE_ERROR
		{
			get { return RC.GetStr("MERGE_ERROR"); }
		}

		/// <summary>
		/// MERGE_ONLY_ESTIMATES(x) passes x as the single value after the key, in the same way as
		/// the other one-argument members.
		/// </summary>
		[NotNull]
		public static string MERGE_ONLY_ESTIMATES([NotNull] object arg0)
		{
			return RC.GetStr("MERGE_ONLY_ESTIMATES", arg0);
		}

		[NotNull]
		public static string MERGE_PROJECT
		{
			get { return RC.GetStr("MERGE_PROJECT"); }
		}

		[NotNull]
		public static string MERGE_PROJECTS
		{
			get { return RC.GetStr("MERGE_PROJECTS"); }
		}

		[NotNull]
		public static string MERGE_RENAME
		{
			get { return RC.GetStr("MERGE_RENAME"); }
		}

		[NotNull]
		public static string MERGE_REPORTS
		{
			get { return RC.GetStr("MERGE_REPORTS"); }
		}

		[NotNull]
		public static string MERGED
		{
			get { return RC.GetStr("MERGED"); }
		}

		[NotNull]
		public static string MERGED_REPORTS
		{
			get { return RC.GetStr("MERGED_REPORTS"); }
		}

		/// <summary>
		/// MERGING_PROJECT(p) hands p as the only argument after the key. A caller reporting
		/// several projects calls it once per value.
		/// </summary>
		[NotNull]
		public static string MERGING_PROJECT([NotNull] object arg0)
		{
			return RC.GetStr("MERGING_PROJECT", arg0);
		}

		/// <summary>
		/// The three MESSAGE_STATUS_ entries are separate keys with no argument. Nothing here maps
		/// a status value onto one of them, so that choice is made by the caller.
		/// </summary>
		[NotNull]
		public static string MESSAGE_STATUS_NEW
		{
			get { return RC.GetStr("MESSAGE_STATUS_NEW"); }
		}

		[NotNull]
		public static string MESSAGE_STATUS_OPENED
		{
			get { return RC.GetStr("MESSAGE_STATUS_OPENED"); }
		}

		[NotNull]
		public static string MESSAGE_STATUS_SENT
		{
			get { return RC.GetStr("MESSAGE_STATUS_SENT"); }
		}

		/// <summary>
		/// METAL_SHEATH_SIDING and METAL_SHEATHING_SIDING differ only in their key literals. Each
		/// is read separately, so editing one entry leaves the other unchanged.
		/// </summary>
		[NotNull]
		public static string METAL_SHEATH_SIDING
		{
			get { return RC.GetStr("METAL_SHEATH_SIDING"); }
		}

		[NotNull]
		public static string METAL_SHEATHING_SIDING
		{
			get { return RC.GetStr("METAL_SHEATHING_SIDING"); }
		}

		[NotNull]
		public static string METAL_STYLE
		{
			get { return RC.GetStr("METAL_STYLE"); }
		}

		[NotNull]
		public static string METAL_TYPE
		{
			get { return RC.GetStr("METAL_TYPE"); }
		}

		/// <summary>
		/// METAL_WEIGHT and the three METAL_WEIGHT_ variants that follow are four unrelated
		/// lookups. The variant names are not built from the base key at run time.
		/// </summary>
		[NotNull]
		public static string METAL_WEIGHT
		{
			get { return RC.GetStr("METAL_WEIGHT"); }
		}

		[NotNull]
		public static string METAL_WEIGHT_HEAVY
		{
			get { return RC.GetStr("METAL_WEIGHT_HEAVY"); }
		}

		[NotNull]
		public static string METAL_WEIGHT_LIGHT
		{
			get { return RC.GetStr("METAL_WEIGHT_LIGHT"); }
		}

		[NotNull]
		public static string METAL_WEIGHT_STANDARD
		{
			get { return RC.GetStr("METAL_WEIGHT_STANDARD"); }
		}

		[NotNull]
		public static string METHOD_OF_SETTLEMENT_REQUIRED
		{
			get { return RC.GetStr("METHOD_OF_SETTLEMENT_REQUIRED"); }
		}

		[NotNull]
		public static string MI_VALUATION
		{
			get { return RC.GetStr("MI_VALUATION"); }
		}

		[NotNull]
		public static string MIGRATING_GROUPS
		{
			get { return RC.GetStr("MIGRATING_GROUPS"); }
		}

		/// <summary>
		/// Two values follow the key in declared order. MIGRATING_PROFILE(a, b) results in
		/// RC.GetStr("MIGRATING_PROFILE", a, b), so a call that swaps its arguments passes them in
		/// swapped positions.
		/// </summary>
		[NotNull]
		public static string MIGRATING_PROFILE([NotNull] object arg0, [NotNull] object arg1)
		{
			return RC.GetStr("MIGRATING_PROFILE", arg0, arg1);
		}

		[NotNull]
		public static string MIGRATING_PROFILES
		{
			get { return RC.GetStr("MIGRATING_PROFILES"); }
		}

		[NotNull]
		public static string MIGRATING_TABLES
		{
			get { return RC.GetStr("MIGRATING_TABLES"); }
		}

		/// <summary>
		/// MIGRATION_FAILED and MIGRATION_SUCCESSFUL take no argument. Any detail about which item
		/// was migrated is not passed through these members.
		/// </summary>
		[NotNull]
		public static string MIGRATION_FAILED
		{
			get { return RC.GetStr("MIGRATION_FAILED"); }
		}

		/// <summary>
		/// The MIGRATION_GROUP_ entries from here through MIGRATION_GROUP_SUPPORTING each read one
		/// fixed key. Their order in the class has no effect on what they return.
		/// </summary>
		[NotNull]
		public static string MIGRATION_GROUP_CLAIM_MANAGER
		{
			get { return RC.GetStr("MIGRATION_GROUP_CLAIM_MANAGER"); }
		}

		[NotNull]
		public static string MIGRATION_GROUP_ESTIMATES
		{
			get { return RC.GetStr("MIGRATION_GROUP_ESTIMATES"); }
		}

		[NotNull]
		public static string MIGRATION_GROUP_LISTS
		{
			get { return RC.GetStr("MIGRATION_GROUP_LISTS"); }
		}

		[NotNull]
		public static string MIGRATION_GROUP_OTHER
		{
			get { return RC.GetStr("MIGRATION_GROUP_OTHER"); }
		}

		[NotNull]
		public static string MIGRATION_GROUP_PRICE_LISTS
		{
			get { return RC.GetStr("MIGRATION_GROUP_PRICE_LISTS"); }
		}

		[NotNull]
		public static string MIGRATION_GROUP_REPORTS
		{
			get { return RC.GetStr("MIGRATION_GROUP_REPORTS"); }
		}

		[NotNull]
		public static string MIGRATION_GROUP_SECURITY
		{
			get { return RC.GetStr("MIGRATION_GROUP_SECURITY"); }
		}

		[NotNull]
		public static string MIGRATION_GROUP_SMART_OBJECTS
		{
			get { return RC.GetStr("MIGRATION_GROUP_SMART_OBJECTS"); }
		}

		[NotNull]
		public static string MIGRATION_GROUP_SUPPORTING
		{
			get { return RC.GetStr("MIGRATION_GROUP_SUPPORTING"); }
		}

		[NotNull]
		public static string MIGRATION_SUCCESSFUL
		{
			get { return RC.GetStr("MIGRATION_SUCCESSFUL"); }
		}

		/// <summary>
		/// Migration table entries come in pairs, a name key and a matching _DESC key. The pairing
		/// exists only in the key literals, so code here neither checks that both exist nor links
		/// one to the other.
		/// </summary>
		[NotNull]
		public static string MIGRATION_TABLE_ARCHIVED_ESTIMATES
		{
			get { return RC.GetStr("MIGRATION_TABLE_ARCHIVED_ESTIMATES"); }
		}

		[NotNull]
		public static string MIGRATION_TABLE_ARCHIVED_ESTIMATES_DESC
		{
			get { return RC.GetStr("MIGRATION_TABLE_ARCHIVED_ESTIMATES_DESC"); }
		}

		[NotNull]
		public static string MIGRATION_TABLE_ARCHIVED_PRICE_LISTS
		{
			get { return RC.GetStr("MIGRATION_TABLE_ARCHIVED_PRICE_LISTS"); }
		}

		[NotNull]
		public static string MIGRATION_TABLE_ARCHIVED_PRICE_LISTS_DESC
		{
			get { return RC.GetStr("MIGRATION_TABLE_ARCHIVED_PRICE_LISTS_DESC"); }
		}

		[NotNull]
		public static string MIGRATION_TABLE_COMPANIES
		{
			get { return RC.GetStr("MIGRATION_TABLE_COMPANIES"); }
		}

		[NotNull]
		public static string MIGRATION_TABLE_COMPANIES_DESC
		{
			get { return RC.GetStr("MIGRATION_TABLE_COMPANIES_DESC"); }
		}

		[NotNull]
		public static string MIGRATION_TABLE_COMPANY_HEADERS
		{
			get { return RC.GetStr("MIGRATION_TABLE_COMPANY_HEADERS"); }
		}

		[NotNull]
		public static string MIGRATION_TABLE_COMPANY_HEADERS_DESC
		{
			get { return RC.GetStr("MIGRATION_TABLE_COMPANY_HEADERS_DESC"); }
		}

		[NotNull]
		public static string MIGRATION_TABLE_CONTACTS
		{
			get { return RC.GetStr("MIGRATION_TABLE_CONTACTS"); }
		}

		[NotNull]
		public static string MIGRATION_TABLE_CONTACTS_DESC
		{
			get { return RC.GetStr("MIGRATION_TABLE_CONTACTS_DESC"); }
		}

		[NotNull]
		public static string MIGRATION_TABLE_EBRCBS
		{
			get { return RC.GetStr("MIGRATION_TABLE_EBRCBS"); }
		}

		[NotNull]
		public static string MIGRATION_TABLE_EBRCBS_DESC
		{
			get { return RC.GetStr("MIGRATION_TABLE_EBRCBS_DESC"); }
		}

		[NotNull]
		public static string MIGRATION_TABLE_ESTIMATES
		{
			get { return RC.GetStr("MIGRATION_TABLE_ESTIMATES"); }
		}

		[NotNull]
		public static string MIGRATION_TABLE_ESTIMATES_DESC
		{
			get { return RC.GetStr("MIGRATION_TABLE_ESTIMATES_DESC"); }
		}

		/// <summary>
		/// MIGRATION_TABLE_GLOBAL_DATA reads one key like the entries above it. RS adds no prefix
		/// or suffix to any key, so the literal must match the stored key exactly.
		/// </summary>
		[NotNull]
		public static string MIGRATION_TABLE_GLOBAL_DATA
		{
			get { return RC.GetStr("MIGRATION_TABLE_GLOBAL_DATA"); }
		}
	}
}
