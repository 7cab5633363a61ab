/*
 * RS turns fixed text keys into strings: each member passes one key, spelled exactly like the
 * member's own name, to RC.GetStr and returns whatever comes back. Most members are get-only
 * properties with expression bodies, so RS holds no fields and repeats the call on every read
 * rather than keeping an earlier result. A few members are methods that pass their arguments on
 * after the key, in the order declared. No member catches exceptions or adds fallback text, so
 * anything RC.GetStr returns or throws reaches the caller unchanged.
 */
namespace Shared.Res {
	public static partial class RS {
		/// <summary>
		/// The "=&gt;" body makes this a computed property with no backing field: reading
		/// LOAD_MORE_PROJECTS twice calls RC.GetStr("LOAD_MORE_PROJECTS") twice. The key is an
		/// ordinary string literal that the compiler never compares with the member name. Renaming
		/// the property therefore leaves the requested key unchanged, while editing only the
		/// literal changes the key but keeps the name callers use.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string LOAD_MORE_PROJECTS => RC.GetStr("LOAD_MORE_PROJECTS");

		/// <summary>
		/// A method rather than a property because it takes values: LOAD_PROJECTS_STATUS(20, 100)
		/// becomes RC.GetStr("LOAD_PROJECTS_STATUS", 20, 100), with both ints boxed into object.
		/// Swapping the arguments swaps their positions in the call. No check happens in this body,
		/// so a null argument is passed through unchanged.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string LOAD_PROJECTS_STATUS([Core.Sys.NoRes.NotNull] object arg0, [Core.Sys.NoRes.NotNull] object arg1){
			return RC.GetStr("LOAD_PROJECTS_STATUS", arg0, arg1);
		}

		/// <summary>
		/// Each LOADING_ member spells out its full key. Nothing here builds keys from a shared
		/// "LOADING_" prefix, so adding a member means writing the whole key again.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string LOADING_AVAIL_REPORTS => RC.GetStr("LOADING_AVAIL_REPORTS");

		[Core.Sys.NoRes.NotNull]
		public static string LOADING_DEMO_DB => RC.GetStr("LOADING_DEMO_DB");

		[Core.Sys.NoRes.NotNull]
		public static string LOADING_HELP => RC.GetStr("LOADING_HELP");

		[Core.Sys.NoRes.NotNull]
		public static string LOADING_HELP_ERROR => RC.GetStr("LOADING_HELP_ERROR");

		[Core.Sys.NoRes.NotNull]
		public static string LOADING_LANGUAGE => RC.GetStr("LOADING_LANGUAGE");

		[Core.Sys.NoRes.NotNull]
		public static string LOADING_MINIMUMS => RC.GetStr("LOADING_MINIMUMS");

		[Core.Sys.NoRes.NotNull]
		public static string LOADING_PINS => RC.GetStr("LOADING_PINS");

		[Core.Sys.NoRes.NotNull]
		public static string LOADING_PRICE_LIST => RC.GetStr("LOADING_PRICE_LIST");

		[Core.Sys.NoRes.NotNull]
		public static string LOADING_PROPERTIES => RC.GetStr("LOADING_PROPERTIES");

		[Core.Sys.NoRes.NotNull]
		public static string LOADING_SUGGESTED_ITEMS => RC.GetStr("LOADING_SUGGESTED_ITEMS");

		[Core.Sys.NoRes.NotNull]
		public static string LOADING_TEMPLATES => RC.GetStr("LOADING_TEMPLATES");

		/// <summary>
		/// Members are sorted alphabetically by key, which is why LOAN_NUMBER falls between the
		/// LOADING_ and LOCAL_ entries. The order has no effect on behaviour, because each member
		/// is looked up by name and never by position.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string LOAN_NUMBER => RC.GetStr("LOAN_NUMBER");

		[Core.Sys.NoRes.NotNull]
		public static string LOCAL_PROJ_LIST => RC.GetStr("LOCAL_PROJ_LIST");

		[Core.Sys.NoRes.NotNull]
		public static string LOCATION_PERMISSION_MESSAGE => RC.GetStr("LOCATION_PERMISSION_MESSAGE");

		[Core.Sys.NoRes.NotNull]
		public static string LOCATION_SERVICES_NOT_ACTIVE => RC.GetStr("LOCATION_SERVICES_NOT_ACTIVE");

		[Core.Sys.NoRes.NotNull]
		public static string LOCK => RC.GetStr("LOCK");

		[Core.Sys.NoRes.NotNull]
		public static string LOCKED => RC.GetStr("LOCKED");

		/// <summary>
		/// LOCKED_A, LOCKED_C and LOCKED_QR differ only in their suffixes, and each suffix is
		/// passed on exactly as written. None of these keys is derived from LOCKED.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string LOCKED_A => RC.GetStr("LOCKED_A");

		[Core.Sys.NoRes.NotNull]
		public static string LOCKED_C => RC.GetStr("LOCKED_C");

		[Core.Sys.NoRes.NotNull]
		public static string LOCKED_QR => RC.GetStr("LOCKED_QR");

		[Core.Sys.NoRes.NotNull]
		public static string LOGGING => RC.GetStr("LOGGING");

		[Core.Sys.NoRes.NotNull]
		public static string LOGGING_IN => RC.GetStr("LOGGING_IN");

		[Core.Sys.NoRes.NotNull]
		public static string LOGIN => RC.GetStr("LOGIN");

		[Core.Sys.NoRes.NotNull]
		public static string LOGIN_CLICK_WARNING => RC.GetStr("LOGIN_CLICK_WARNING");

		/// <summary>
		/// LOGIN_FAILED and LOGIN_FAILURE are separate keys with separate members. The caller picks
		/// one, and RS never falls back from one to the other.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string LOGIN_FAILED => RC.GetStr("LOGIN_FAILED");

		[Core.Sys.NoRes.NotNull]
		public static string LOGIN_FAILURE => RC.GetStr("LOGIN_FAILURE");

		[Core.Sys.NoRes.NotNull]
		public static string LOGIN_PROMPT_MESSAGE => RC.GetStr("LOGIN_PROMPT_MESSAGE");

		[Core.Sys.NoRes.NotNull]
		public static string LOGIN_REQUIRED => RC.GetStr("LOGIN_REQUIRED");

		[Core.Sys.NoRes.NotNull]
		public static string LOGIN_REQUIRED_MESSAGE => RC.GetStr("LOGIN_REQUIRED_MESSAGE");

		[Core.Sys.NoRes.NotNull]
		public static string LOGOUT => RC.GetStr("LOGOUT");

		[Core.Sys.NoRes.NotNull]
		public static string LOGOUT_PROMPT_MESSAGE => RC.GetStr("LOGOUT_PROMPT_MESSAGE");

		[Core.Sys.NoRes.NotNull]
		public static string LONG_PRESS_ANGLE => RC.GetStr("LONG_PRESS_ANGLE");

		[Core.Sys.NoRes.NotNull]
		public static string LONG_PRESS_EXPLANATION => RC.GetStr("LONG_PRESS_EXPLANATION");

		/// <summary>
		/// LONG_PRESS_ANGLE and LONG_PRESS_EXPLANATION come before LONGEST_WALL, so the sort places
		/// "_" ahead of letters. Use the same rule when placing new members.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string LONGEST_WALL => RC.GetStr("LONGEST_WALL");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS => RC.GetStr("LOSS");

		/// <summary>
		/// LOSS_INFO is its own key, separate from the LOSS_INFO_ members that follow it. Asking
		/// for the shorter key does not combine or list the longer ones.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string LOSS_INFO => RC.GetStr("LOSS_INFO");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_INFO_AFO => RC.GetStr("LOSS_INFO_AFO");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_INFO_CATASTROPHE => RC.GetStr("LOSS_INFO_CATASTROPHE");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_INFO_CLAIM_NUM => RC.GetStr("LOSS_INFO_CLAIM_NUM");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_INFO_COL => RC.GetStr("LOSS_INFO_COL");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_INFO_FULL_ROOF_REPLACEMENT => RC.GetStr("LOSS_INFO_FULL_ROOF_REPLACEMENT");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_INFO_PAID_BILL_ONLY => RC.GetStr("LOSS_INFO_PAID_BILL_ONLY");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_INFO_POLICY_DATES => RC.GetStr("LOSS_INFO_POLICY_DATES");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_INFO_POLICY_NUM => RC.GetStr("LOSS_INFO_POLICY_NUM");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_INFO_ROOF_AGE => RC.GetStr("LOSS_INFO_ROOF_AGE");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_INFO_ROOF_REPLACEMENT => RC.GetStr("LOSS_INFO_ROOF_REPLACEMENT");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_INFO_ROOF_TYPE => RC.GetStr("LOSS_INFO_ROOF_TYPE");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_INFO_TOL => RC.GetStr("LOSS_INFO_TOL");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_INFO_WAIVER => RC.GetStr("LOSS_INFO_WAIVER");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_PAYEE => RC.GetStr("LOSS_PAYEE");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_PAYEES => RC.GetStr("LOSS_PAYEES");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_PAYEES_NAME => RC.GetStr("LOSS_PAYEES_NAME");

		/// <summary>
		/// LOSS_TYPE starts a run of one property per key. LOSS_TYPE_NONE further down is just
		/// another key, so reading it goes through RC.GetStr like any other member and does not
		/// yield null or an empty string from RS.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE => RC.GetStr("LOSS_TYPE");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_ACCIDENTAL => RC.GetStr("LOSS_TYPE_ACCIDENTAL");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_AERIAL_SATELLITE => RC.GetStr("LOSS_TYPE_AERIAL_SATELLITE");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_BACKUP => RC.GetStr("LOSS_TYPE_BACKUP");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_COLLAPSE => RC.GetStr("LOSS_TYPE_COLLAPSE");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_DRAIN_BACKUP => RC.GetStr("LOSS_TYPE_DRAIN_BACKUP");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_EARTHQUAKE => RC.GetStr("LOSS_TYPE_EARTHQUAKE");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_EXPLANATION => RC.GetStr("LOSS_TYPE_EXPLANATION");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_EXPLOSION => RC.GetStr("LOSS_TYPE_EXPLOSION");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_FIRE => RC.GetStr("LOSS_TYPE_FIRE");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_FLOOD => RC.GetStr("LOSS_TYPE_FLOOD");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_FREEZE => RC.GetStr("LOSS_TYPE_FREEZE");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_GROUND => RC.GetStr("LOSS_TYPE_GROUND");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_HAIL => RC.GetStr("LOSS_TYPE_HAIL");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_HURRICANE => RC.GetStr("LOSS_TYPE_HURRICANE");

		/// <summary>
		/// LOSS_TYPE_ICE_SNOW and the later LOSS_TYPE_SNOW_ICE use the same words in a different
		/// order but are two distinct keys. RS treats them as unrelated, so changing one leaves the
		/// other as it was.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_ICE_SNOW => RC.GetStr("LOSS_TYPE_ICE_SNOW");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_IMPACT => RC.GetStr("LOSS_TYPE_IMPACT");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_LIGHTNING => RC.GetStr("LOSS_TYPE_LIGHTNING");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_MALICIOUS => RC.GetStr("LOSS_TYPE_MALICIOUS");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_NONE => RC.GetStr("LOSS_TYPE_NONE");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_OIL => RC.GetStr("LOSS_TYPE_OIL");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_OTHER => RC.GetStr("LOSS_TYPE_OTHER");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_PLUMBING => RC.GetStr("LOSS_TYPE_PLUMBING");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_SEWAGE => RC.GetStr("LOSS_TYPE_SEWAGE");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_SMOKE => RC.GetStr("LOSS_TYPE_SMOKE");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_SNOW_ICE => RC.GetStr("LOSS_TYPE_SNOW_ICE");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_STORM => RC.GetStr("LOSS_TYPE_STORM");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_SUBSIDENCE => RC.GetStr("LOSS_TYPE_SUBSIDENCE");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_THEFT => RC.GetStr("LOSS_TYPE_THEFT");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_TORNADO => RC.GetStr("LOSS_TYPE_TORNADO");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_TREES => RC.GetStr("LOSS_TYPE_TREES");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_VANDALISM => RC.GetStr("LOSS_TYPE_VANDALISM");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_VEHICLE => RC.GetStr("LOSS_TYPE_VEHICLE");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_WARRANTY => RC.GetStr("LOSS_TYPE_WARRANTY");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_WATER => RC.GetStr("LOSS_TYPE_WATER");

		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_WIND => RC.GetStr("LOSS_TYPE_WIND");

		/// <summary>
		/// LOSS_TYPE_WIND_HAIL is a key of its own. It is not built from LOSS_TYPE_WIND and
		/// LOSS_TYPE_HAIL, and reading it calls RC.GetStr only once.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string LOSS_TYPE_WIND_HAIL => RC.GetStr("LOSS_TYPE_WIND_HAIL");

		[Core.Sys.NoRes.NotNull]
		public static string LOUVERED => RC.GetStr("LOUVERED");

		[Core.Sys.NoRes.NotNull]
		public static string LOWER_CASE_EMAIL => RC.GetStr("LOWER_CASE_EMAIL");

		[Core.Sys.NoRes.NotNull]
		public static string LOWER_CASE_PASSWORD => RC.GetStr("LOWER_CASE_PASSWORD");

		/// <summary>
		/// The MACRO_ members come before MACROS because "_" sorts ahead of "S" in this file's
		/// ordering.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string MACRO_ALREADY_EXISTS => RC.GetStr("MACRO_ALREADY_EXISTS");

		[Core.Sys.NoRes.NotNull]
		public static string MACRO_DESCRIPTION => RC.GetStr("MACRO_DESCRIPTION");

		[Core.Sys.NoRes.NotNull]
		public static string MACRO_NAME => RC.GetStr("MACRO_NAME");

		[Core.Sys.NoRes.NotNull]
		public static string MACROS => RC.GetStr("MACROS");

		[Core.Sys.NoRes.NotNull]
		public static string MAIN_LEVEL => RC.GetStr("MAIN_LEVEL");

		[Core.Sys.NoRes.NotNull]
		public static string MAKE_THIS_MY_DEFAULT_ESTIMATE_VIEW => RC.GetStr("MAKE_THIS_MY_DEFAULT_ESTIMATE_VIEW");

		[Core.Sys.NoRes.NotNull]
		public static string MANAGE_CONTACTS => RC.GetStr("MANAGE_CONTACTS");

		[Core.Sys.NoRes.NotNull]
		public static string MANUAL => RC.GetStr("MANUAL");

		[Core.Sys.NoRes.NotNull]
		public static string MAP => RC.GetStr("MAP");

		[Core.Sys.NoRes.NotNull]
		public static string MAP_ADDRESS => RC.GetStr("MAP_ADDRESS");

		[Core.Sys.NoRes.NotNull]
		public static string MAP_ERROR => RC.GetStr("MAP_ERROR");

		[Core.Sys.NoRes.NotNull]
		public static string MAP_INITIALIZATION_FAILURE => RC.GetStr("MAP_INITIALIZATION_FAILURE");

		[Core.Sys.NoRes.NotNull]
		public static string MAP_SERVICE_FAILED_TO_RETURN_ADDRESS => RC.GetStr("MAP_SERVICE_FAILED_TO_RETURN_ADDRESS");

		[Core.Sys.NoRes.NotNull]
		public static string MAP_WARNING => RC.GetStr("MAP_WARNING");

		/// <summary>
		/// Month names such as MARCH and, further on, MAY are separate plain properties. No member
		/// here maps a month number to one of them, so a caller must choose the property itself.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string MARCH => RC.GetStr("MARCH");

		[Core.Sys.NoRes.NotNull]
		public static string MARK_CORNER => RC.GetStr("MARK_CORNER");

		[Core.Sys.NoRes.NotNull]
		public static string MARKET_CONDITIONS => RC.GetStr("MARKET_CONDITIONS");

		[Core.Sys.NoRes.NotNull]
		public static string MASKS_EDIT_AT_END => RC.GetStr("MASKS_EDIT_AT_END");

		[Core.Sys.NoRes.NotNull]
		public static string MATERIAL_VENDOR_PRICE => RC.GetStr("MATERIAL_VENDOR_PRICE");

		[Core.Sys.NoRes.NotNull]
		public static string MAX_DEPRECIATION => RC.GetStr("MAX_DEPRECIATION");

		/// <summary>
		/// Takes one value: MAX_FORMS_WARNING(5) calls RC.GetStr("MAX_FORMS_WARNING", 5) with the
		/// int boxed. RS does not check the value's type or range.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string MAX_FORMS_WARNING([Core.Sys.NoRes.NotNull] object arg0){
			return RC.GetStr("MAX_FORMS_WARNING", arg0);
		}

		[Core.Sys.NoRes.NotNull]
		public static string MAY => RC.GetStr("MAY");

		[Core.Sys.NoRes.NotNull]
		public static string MB_CONNECTION_FAILURE => RC.GetStr("MB_CONNECTION_FAILURE");

		[Core.Sys.NoRes.NotNull]
		public static string MEASURE_SLOPE => RC.GetStr("MEASURE_SLOPE");

		[Core.Sys.NoRes.NotNull]
		public static string MESSAGE => RC.GetStr("MESSAGE");

		[Core.Sys.NoRes.NotNull]
		public static string MESSAGES => RC.GetStr("MESSAGES");

		[Core.Sys.NoRes.NotNull]
		public static string METERS => RC.GetStr("METERS");

		[Core.Sys.NoRes.NotNull]
		public static string METHOD_OF_SETTLEMENT_REQUIRED => RC.GetStr("METHOD_OF_SETTLEMENT_REQUIRED");

		[Core.Sys.NoRes.NotNull]
		public static string MICROPHONE_PERMISSION_MESSAGE => RC.GetStr("MICROPHONE_PERMISSION_MESSAGE");

		[Core.Sys.NoRes.NotNull]
		public static string MICROPHONE_PERMISSION_MESSAGE_WITH_SETTINGS => RC.GetStr("MICROPHONE_PERMISSION_MESSAGE_WITH_SETTINGS");

		[Core.Sys.NoRes.NotNull]
		public static string MINIMUMS => RC.GetStr("MINIMUMS");

		[Core.Sys.NoRes.NotNull]
		public static string MISC => RC.GetStr("MISC");

		[Core.Sys.NoRes.NotNull]
		public static string MISC_ITEM_ERROR => RC.GetStr("MISC_ITEM_ERROR");

		[Core.Sys.NoRes.NotNull]
		public static string MISSING => RC.GetStr("MISSING");

		[Core.Sys.NoRes.NotNull]
		public static string MISSING_HEADER_FILE => RC.GetStr("MISSING_HEADER_FILE");

		[Core.Sys.NoRes.NotNull]
		public static string MISSING_INFO => RC.GetStr("MISSING_INFO");

		[Core.Sys.NoRes.NotNull]
		public static string MISSING_WALL => RC.GetStr("MISSING_WALL");

		/// <summary>
		/// The four MOBILE_ACTION_*_PENDING keys (DEL, DOWNLOAD, UPDATE, UPLOAD) differ only in the
		/// middle word. Each is listed separately, so a new action needs its own property.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_ACTION_DEL_PENDING => RC.GetStr("MOBILE_ACTION_DEL_PENDING");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_ACTION_DOWNLOAD_PENDING => RC.GetStr("MOBILE_ACTION_DOWNLOAD_PENDING");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_ACTION_UPDATE_PENDING => RC.GetStr("MOBILE_ACTION_UPDATE_PENDING");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_ACTION_UPLOAD_PENDING => RC.GetStr("MOBILE_ACTION_UPLOAD_PENDING");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_BILLING => RC.GetStr("MOBILE_BILLING");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_BUSINESS => RC.GetStr("MOBILE_BUSINESS");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_CITY => RC.GetStr("MOBILE_CITY");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_COMPLETE => RC.GetStr("MOBILE_COMPLETE");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_DEPRECIATION => RC.GetStr("MOBILE_DEPRECIATION");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_DESC => RC.GetStr("MOBILE_DESC");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_DOOR => RC.GetStr("MOBILE_DOOR");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_EMAIL => RC.GetStr("MOBILE_EMAIL");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_FLAT => RC.GetStr("MOBILE_FLAT");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_HIP => RC.GetStr("MOBILE_HIP");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_HOME => RC.GetStr("MOBILE_HOME");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_IN_PROGRESS => RC.GetStr("MOBILE_IN_PROGRESS");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_INSUF_PRIV => RC.GetStr("MOBILE_INSUF_PRIV");

		/// <summary>
		/// Passes three arguments after the key, keeping their order: MOBILE_ITEM_ADDED(a, b, c)
		/// calls RC.GetStr("MOBILE_ITEM_ADDED", a, b, c). Callers must supply all three values, and
		/// reordering them reorders what RC.GetStr receives.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_ITEM_ADDED([Core.Sys.NoRes.NotNull] object arg0, [Core.Sys.NoRes.NotNull] object arg1, [Core.Sys.NoRes.NotNull] object arg2){
			return RC.GetStr("MOBILE_ITEM_ADDED", arg0, arg1, arg2);
		}

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_LICENSE_REQUIRED => RC.GetStr("MOBILE_LICENSE_REQUIRED");

		/// <summary>
		/// This method takes one value and uses a key different from the MOBILE_LICENSE_REQUIRED
		/// property above it. Passing a phone number here does not change what the plain property
		/// returns.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_LICENSE_REQUIRED_WITH_PHONE_NUMBER([Core.Sys.NoRes.NotNull] object arg0){
			return RC.GetStr("MOBILE_LICENSE_REQUIRED_WITH_PHONE_NUMBER", arg0);
		}

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_LICENSE_TO_PROCEED => RC.GetStr("MOBILE_LICENSE_TO_PROCEED");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_LOADING => RC.GetStr("MOBILE_LOADING");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_LOADING_PL_SEARCH_INDEX => RC.GetStr("MOBILE_LOADING_PL_SEARCH_INDEX");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_NEW => RC.GetStr("MOBILE_NEW");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_NEW_COVERAGE => RC.GetStr("MOBILE_NEW_COVERAGE");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_NOT_REGISTERED => RC.GetStr("MOBILE_NOT_REGISTERED");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_OPENING => RC.GetStr("MOBILE_OPENING");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_PROCESSING => RC.GetStr("MOBILE_PROCESSING");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_PROPERTY => RC.GetStr("MOBILE_PROPERTY");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_REGISTRATION_EMAIL_SENT => RC.GetStr("MOBILE_REGISTRATION_EMAIL_SENT");

		/// <summary>
		/// MOBILE_REPRICE and MOBILE_REPRICING are separate keys, each passed as written.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_REPRICE => RC.GetStr("MOBILE_REPRICE");

		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_REPRICING => RC.GetStr("MOBILE_REPRICING");

		/// <summary>
		/// The last member works like the others: it forwards its key and returns the result
		/// directly. Any exception from RC.GetStr propagates from this getter to whichever code
		/// read the property.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string MOBILE_RETRIEVE_ASSIGNMENT_ERROR => RC.GetStr("MOBILE_RETRIEVE_ASSIGNMENT_ERROR");
	}
}
