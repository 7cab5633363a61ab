/*
 * Exposes a run of shared string keys, DESCRIPTION through FFC_FOUR, as static members of the
 * partial class RS, and adds no fields or other state to it. Each key without values is a
 * getter-only property. On every read, that getter passes its own key literal to RC.GetStr and
 * returns the result. Seven keys need values; these are methods that pack their arguments, in
 * parameter order, into a new object array and pass it with the key. Because nothing is stored
 * between calls, members can be read in any order and any number of times.
 */
using Core.Sys.NoRes;
using Jalterel.Core.Collections;

namespace Shared.Res  {
	/// <summary>
	/// Accessor for shared Resources.
	/// </summary>
	public partial class RS
	{
		/// <summary>
		/// The [NotNull] annotation states that DESCRIPTION never yields null. Every member in this
		/// class body has the same annotation and a key literal identical to its own name, so a
		/// caller can tell which key is used from the member name alone.
		/// </summary>
		[NotNull]
		public static string DESCRIPTION {
			get {
				// Nothing is cached in RS: every read of DESCRIPTION makes a fresh RC.GetStr call,
				// so if RC.GetStr returns something different for this key between reads, the next
				// read sees it.
				return RC.GetStr ("DESCRIPTION");
			}
		}

		/// <summary>
		/// Like every property here, DESERIALIZATION_ERROR has only a getter, so callers cannot
		/// assign it; the text changes only through what RC.GetStr returns.
		/// </summary>
		[NotNull]
		public static string DESERIALIZATION_ERROR {
			get {
				return RC.GetStr ("DESERIALIZATION_ERROR");
			}
		}

		[NotNull]
		public static string DETAILS {
			get {
				return RC.GetStr ("DETAILS");
			}
		}

		[NotNull]
		public static string DEVICE_INFO {
			get {
				return RC.GetStr ("DEVICE_INFO");
			}
		}

		[NotNull]
		public static string DEVICE_MANAGED {
			get {
				return RC.GetStr ("DEVICE_MANAGED");
			}
		}

		/// <summary>
		/// The DIM_DESC_ members, DIM_DESC_C through DIM_DESC_WW, share one prefix and differ only
		/// by suffix; each suffix is part of the key as it stands, and the getters treat it as
		/// opaque text.
		/// </summary>
		[NotNull]
		public static string DIM_DESC_C {
			get {
				return RC.GetStr ("DIM_DESC_C");
			}
		}

		[NotNull]
		public static string DIM_DESC_EPW {
			get {
				return RC.GetStr ("DIM_DESC_EPW");
			}
		}

		[NotNull]
		public static string DIM_DESC_EW {
			get {
				return RC.GetStr ("DIM_DESC_EW");
			}
		}

		[NotNull]
		public static string DIM_DESC_F {
			get {
				return RC.GetStr ("DIM_DESC_F");
			}
		}

		[NotNull]
		public static string DIM_DESC_FLF {
			get {
				return RC.GetStr ("DIM_DESC_FLF");
			}
		}

		[NotNull]
		public static string DIM_DESC_FLM {
			get {
				return RC.GetStr ("DIM_DESC_FLM");
			}
		}

		[NotNull]
		public static string DIM_DESC_GLA {
			get {
				return RC.GetStr ("DIM_DESC_GLA");
			}
		}

		[NotNull]
		public static string DIM_DESC_HH {
			get {
				return RC.GetStr ("DIM_DESC_HH");
			}
		}

		[NotNull]
		public static string DIM_DESC_IW {
			get {
				return RC.GetStr ("DIM_DESC_IW");
			}
		}

		[NotNull]
		public static string DIM_DESC_LL {
			get {
				return RC.GetStr ("DIM_DESC_LL");
			}
		}

		[NotNull]
		public static string DIM_DESC_LW {
			get {
				return RC.GetStr ("DIM_DESC_LW");
			}
		}

		/// <summary>
		/// The digit in DIM_DESC_M2 belongs to the key string only; no number is computed or passed
		/// here.
		/// </summary>
		[NotNull]
		public static string DIM_DESC_M2 {
			get {
				return RC.GetStr ("DIM_DESC_M2");
			}
		}

		[NotNull]
		public static string DIM_DESC_PC {
			get {
				return RC.GetStr ("DIM_DESC_PC");
			}
		}

		[NotNull]
		public static string DIM_DESC_PF {
			get {
				return RC.GetStr ("DIM_DESC_PF");
			}
		}

		[NotNull]
		public static string DIM_DESC_RSF {
			get {
				return RC.GetStr ("DIM_DESC_RSF");
			}
		}

		[NotNull]
		public static string DIM_DESC_RSM {
			get {
				return RC.GetStr ("DIM_DESC_RSM");
			}
		}

		[NotNull]
		public static string DIM_DESC_RSQ {
			get {
				return RC.GetStr ("DIM_DESC_RSQ");
			}
		}

		[NotNull]
		public static string DIM_DESC_SH {
			get {
				return RC.GetStr ("DIM_DESC_SH");
			}
		}

		[NotNull]
		public static string DIM_DESC_SW {
			get {
				return RC.GetStr ("DIM_DESC_SW");
			}
		}

		[NotNull]
		public static string DIM_DESC_SY {
			get {
				return RC.GetStr ("DIM_DESC_SY");
			}
		}

		[NotNull]
		public static string DIM_DESC_TSF {
			get {
				return RC.GetStr ("DIM_DESC_TSF");
			}
		}

		[NotNull]
		public static string DIM_DESC_TSM {
			get {
				return RC.GetStr ("DIM_DESC_TSM");
			}
		}

		[NotNull]
		public static string DIM_DESC_V {
			get {
				return RC.GetStr ("DIM_DESC_V");
			}
		}

		[NotNull]
		public static string DIM_DESC_W {
			get {
				return RC.GetStr ("DIM_DESC_W");
			}
		}

		[NotNull]
		public static string DIM_DESC_WC {
			get {
				return RC.GetStr ("DIM_DESC_WC");
			}
		}

		[NotNull]
		public static string DIM_DESC_WW {
			get {
				return RC.GetStr ("DIM_DESC_WW");
			}
		}

		/// <summary>
		/// DIMENSION_ROOF and DIMENSION_ROOM differ by one letter in both name and literal, so a
		/// mistyped literal would still compile and quietly return the other key's text rather than
		/// fail.
		/// </summary>
		[NotNull]
		public static string DIMENSION_ROOF {
			get {
				return RC.GetStr ("DIMENSION_ROOF");
			}
		}

		[NotNull]
		public static string DIMENSION_ROOM {
			get {
				return RC.GetStr ("DIMENSION_ROOM");
			}
		}

		[NotNull]
		public static string DIMENSION_STAIRS {
			get {
				return RC.GetStr ("DIMENSION_STAIRS");
			}
		}

		[NotNull]
		public static string DIMENSIONED {
			get {
				return RC.GetStr ("DIMENSIONED");
			}
		}

		[NotNull]
		public static string DISCARD {
			get {
				return RC.GetStr ("DISCARD");
			}
		}

		[NotNull]
		public static string DISCARD_CHANGES {
			get {
				return RC.GetStr ("DISCARD_CHANGES");
			}
		}

		/// <summary>
		/// DISCARD, DISCARD_CHANGES and DISCARD_CHANGES_QUESTION are three separate keys; the
		/// longer ones are not built by joining the shorter ones, each literal is passed whole.
		/// </summary>
		[NotNull]
		public static string DISCARD_CHANGES_QUESTION {
			get {
				return RC.GetStr ("DISCARD_CHANGES_QUESTION");
			}
		}

		[NotNull]
		public static string DISPLAY_QUANTITY_V_PRICE {
			get {
				return RC.GetStr ("DISPLAY_QUANTITY_V_PRICE");
			}
		}

		/// <summary>
		/// The four DISTANCE_TO_ getters return text only; none takes a measurement as input, so
		/// any value shown beside this text has to come from the caller.
		/// </summary>
		[NotNull]
		public static string DISTANCE_TO_CORNER {
			get {
				return RC.GetStr ("DISTANCE_TO_CORNER");
			}
		}

		[NotNull]
		public static string DISTANCE_TO_OPENING {
			get {
				return RC.GetStr ("DISTANCE_TO_OPENING");
			}
		}

		[NotNull]
		public static string DISTANCE_TO_PEAK {
			get {
				return RC.GetStr ("DISTANCE_TO_PEAK");
			}
		}

		[NotNull]
		public static string DISTANCE_TO_RECESS {
			get {
				return RC.GetStr ("DISTANCE_TO_RECESS");
			}
		}

		/// <summary>
		/// DISTANT_FUTURE and DISTANT_PAST return text, not date or time values, so any comparison
		/// with real dates has to happen in the caller.
		/// </summary>
		[NotNull]
		public static string DISTANT_FUTURE {
			get {
				return RC.GetStr ("DISTANT_FUTURE");
			}
		}

		[NotNull]
		public static string DISTANT_PAST {
			get {
				return RC.GetStr ("DISTANT_PAST");
			}
		}

		/// <summary>
		/// DISTO and the DISTO_ members after it are separate keys that share a prefix; each getter
		/// passes only its own literal to RC.GetStr, so none of them depends on another in this
		/// code.
		/// </summary>
		[NotNull]
		public static string DISTO {
			get {
				return RC.GetStr ("DISTO");
			}
		}

		[NotNull]
		public static string DISTO_CONNECTED {
			get {
				return RC.GetStr ("DISTO_CONNECTED");
			}
		}

		[NotNull]
		public static string DISTO_DEVICES_DETECTED {
			get {
				return RC.GetStr ("DISTO_DEVICES_DETECTED");
			}
		}

		[NotNull]
		public static string DISTO_DEVICES_TURN_ON {
			get {
				return RC.GetStr ("DISTO_DEVICES_TURN_ON");
			}
		}

		[NotNull]
		public static string DISTO_DISCONNECTED {
			get {
				return RC.GetStr ("DISTO_DISCONNECTED");
			}
		}

		[NotNull]
		public static string DISTO_FAILED_TO_CONNECT {
			get {
				return RC.GetStr ("DISTO_FAILED_TO_CONNECT");
			}
		}

		[NotNull]
		public static string DISTO_LISTENING {
			get {
				return RC.GetStr ("DISTO_LISTENING");
			}
		}

		[NotNull]
		public static string DISTRIBUTE_MARKET_CONDITIONS {
			get {
				return RC.GetStr ("DISTRIBUTE_MARKET_CONDITIONS");
			}
		}

		[NotNull]
		public static string DISTRIBUTING_MARKET_CONDITIONS {
			get {
				return RC.GetStr ("DISTRIBUTING_MARKET_CONDITIONS");
			}
		}

		[NotNull]
		public static string DOCUMENTS {
			get {
				return RC.GetStr ("DOCUMENTS");
			}
		}

		[NotNull]
		public static string DONE {
			get {
				return RC.GetStr ("DONE");
			}
		}

		[NotNull]
		public static string DONT_SHOW_AGAIN {
			get {
				return RC.GetStr ("DONT_SHOW_AGAIN");
			}
		}

		/// <summary>
		/// DOUBLE is a string property, so it yields text and never a numeric double, even though
		/// its name matches the C# type.
		/// </summary>
		[NotNull]
		public static string DOUBLE {
			get {
				return RC.GetStr ("DOUBLE");
			}
		}

		[NotNull]
		public static string DOWNLOAD {
			get {
				return RC.GetStr ("DOWNLOAD");
			}
		}

		/// <summary>
		/// DOWNLOAD_ATTEMPT needs two values, so it is a method rather than a property, since C#
		/// properties cannot take parameters. Its [NotNull] parameter annotations state an
		/// expectation, but this body does not check either argument.
		/// </summary>
		[NotNull]
		public static string DOWNLOAD_ATTEMPT([NotNull] object arg0, [NotNull] object arg1) {
			// arg0 goes to index 0 and arg1 to index 1 of a new two-element array built on every
			// call, so swapping the arguments at a call site swaps their positions in what
			// RC.GetStr receives.
			return RC.GetStr ("DOWNLOAD_ATTEMPT", new object[] {arg0, arg1});
		}

		[NotNull]
		public static string DOWNLOAD_FAILED {
			get {
				return RC.GetStr ("DOWNLOAD_FAILED");
			}
		}

		[NotNull]
		public static string DOWNLOAD_FORM {
			get {
				return RC.GetStr ("DOWNLOAD_FORM");
			}
		}

		[NotNull]
		public static string DOWNLOAD_FORM_ATTACHMENT {
			get {
				return RC.GetStr ("DOWNLOAD_FORM_ATTACHMENT");
			}
		}

		[NotNull]
		public static string DOWNLOAD_FORM_ATTACHMENT_THUMBNAIL {
			get {
				return RC.GetStr ("DOWNLOAD_FORM_ATTACHMENT_THUMBNAIL");
			}
		}

		/// <summary>
		/// The DUPLICATE members are plain key lookups; their getters take no project or macro as
		/// input.
		/// </summary>
		[NotNull]
		public static string DUPLICATE {
			get {
				return RC.GetStr ("DUPLICATE");
			}
		}

		[NotNull]
		public static string DUPLICATE_MACRO {
			get {
				return RC.GetStr ("DUPLICATE_MACRO");
			}
		}

		[NotNull]
		public static string DUPLICATE_PROJECT {
			get {
				return RC.GetStr ("DUPLICATE_PROJECT");
			}
		}

		[NotNull]
		public static string DUPLICATING_PROJECT {
			get {
				return RC.GetStr ("DUPLICATING_PROJECT");
			}
		}

		[NotNull]
		public static string DUTCH_HIP {
			get {
				return RC.GetStr ("DUTCH_HIP");
			}
		}

		[NotNull]
		public static string E_SERVICE_CENTER {
			get {
				return RC.GetStr ("E_SERVICE_CENTER");
			}
		}

		[NotNull]
		public static string EDGE {
			get {
				return RC.GetStr ("EDGE");
			}
		}

		[NotNull]
		public static string EDIT {
			get {
				return RC.GetStr ("EDIT");
			}
		}

		[NotNull]
		public static string EDIT_CONTACT {
			get {
				return RC.GetStr ("EDIT_CONTACT");
			}
		}

		[NotNull]
		public static string EDIT_FOLDER {
			get {
				return RC.GetStr ("EDIT_FOLDER");
			}
		}

		[NotNull]
		public static string EDIT_LINE_ITEM {
			get {
				return RC.GetStr ("EDIT_LINE_ITEM");
			}
		}

		/// <summary>
		/// EFFECTIVE_DATE yields text, not a date; like EXPIRATION_DATE further down, it takes no
		/// date argument.
		/// </summary>
		[NotNull]
		public static string EFFECTIVE_DATE {
			get {
				return RC.GetStr ("EFFECTIVE_DATE");
			}
		}

		[NotNull]
		public static string ELEVATION {
			get {
				return RC.GetStr ("ELEVATION");
			}
		}

		[NotNull]
		public static string EMAIL_FIELDS_DONOT_MATCH {
			get {
				return RC.GetStr ("EMAIL_FIELDS_DONOT_MATCH");
			}
		}

		[NotNull]
		public static string EMPTY_LEVEL_NAME {
			get {
				return RC.GetStr ("EMPTY_LEVEL_NAME");
			}
		}

		/// <summary>
		/// ENABLE_CERTIFICATE_PINNING is a text property like the rest; its getter only passes its
		/// key to RC.GetStr and sets nothing.
		/// </summary>
		[NotNull]
		public static string ENABLE_CERTIFICATE_PINNING {
			get {
				return RC.GetStr ("ENABLE_CERTIFICATE_PINNING");
			}
		}

		[NotNull]
		public static string ENABLE_LOCATION_SERVICES {
			get {
				return RC.GetStr ("ENABLE_LOCATION_SERVICES");
			}
		}

		[NotNull]
		public static string ENABLE_SETTINGS_PERMISSION_MESSAGE {
			get {
				return RC.GetStr ("ENABLE_SETTINGS_PERMISSION_MESSAGE");
			}
		}

		[NotNull]
		public static string ENABLE_VOICE {
			get {
				return RC.GetStr ("ENABLE_VOICE");
			}
		}

		[NotNull]
		public static string ENTER_ADDRESS {
			get {
				return RC.GetStr ("ENTER_ADDRESS");
			}
		}

		[NotNull]
		public static string ENTER_DIMENSION_BELOW {
			get {
				return RC.GetStr ("ENTER_DIMENSION_BELOW");
			}
		}

		[NotNull]
		public static string ENTER_LEVEL_NAME {
			get {
				return RC.GetStr ("ENTER_LEVEL_NAME");
			}
		}

		[NotNull]
		public static string ENTER_NAME {
			get {
				return RC.GetStr ("ENTER_NAME");
			}
		}

		[NotNull]
		public static string ENTER_PHONE {
			get {
				return RC.GetStr ("ENTER_PHONE");
			}
		}

		[NotNull]
		public static string ENTER_STREET {
			get {
				return RC.GetStr ("ENTER_STREET");
			}
		}

		[NotNull]
		public static string ERR_CANNOT_CREATE_PROPERTY_INSIGHT {
			get {
				return RC.GetStr ("ERR_CANNOT_CREATE_PROPERTY_INSIGHT");
			}
		}

		[NotNull]
		public static string ERR_CANNOT_CREATE_ROOF_INSIGHT {
			get {
				return RC.GetStr ("ERR_CANNOT_CREATE_ROOF_INSIGHT");
			}
		}

		/// <summary>
		/// ERROR yields a text value; the getter has no throw or logging of its own and only
		/// returns RC.GetStr's result for the key.
		/// </summary>
		[NotNull]
		public static string ERROR {
			get {
				return RC.GetStr ("ERROR");
			}
		}

		[NotNull]
		public static string ERROR_ACCOUNT_LOCKED {
			get {
				return RC.GetStr ("ERROR_ACCOUNT_LOCKED");
			}
		}

		[NotNull]
		public static string ERROR_ADD_BUTTONS_IN_ORDER {
			get {
				return RC.GetStr ("ERROR_ADD_BUTTONS_IN_ORDER");
			}
		}

		/// <summary>
		/// ERROR_ADDING_ITEM takes one value, so its array has length one; with no second
		/// parameter, a call cannot supply more values for this key.
		/// </summary>
		[NotNull]
		public static string ERROR_ADDING_ITEM([NotNull] object arg0) {
			return RC.GetStr ("ERROR_ADDING_ITEM", new object[] {arg0});
		}

		[NotNull]
		public static string ERROR_AT_LEAST_ONE_PROFILE {
			get {
				return RC.GetStr ("ERROR_AT_LEAST_ONE_PROFILE");
			}
		}

		[NotNull]
		public static string ERROR_CANT_CHANGE_BUTTON_TYPE {
			get {
				return RC.GetStr ("ERROR_CANT_CHANGE_BUTTON_TYPE");
			}
		}

		[NotNull]
		public static string ERROR_CANT_REMOVE_ONLY_LEVEL {
			get {
				return RC.GetStr ("ERROR_CANT_REMOVE_ONLY_LEVEL");
			}
		}

		[NotNull]
		public static string ERROR_CANT_REMOVE_ONLY_SKETCH {
			get {
				return RC.GetStr ("ERROR_CANT_REMOVE_ONLY_SKETCH");
			}
		}

		[NotNull]
		public static string ERROR_CONTACT_SUPPORT {
			get {
				return RC.GetStr ("ERROR_CONTACT_SUPPORT");
			}
		}

		[NotNull]
		public static string ERROR_DELETE_PRICE_LIST_FAILED {
			get {
				return RC.GetStr ("ERROR_DELETE_PRICE_LIST_FAILED");
			}
		}

		[NotNull]
		public static string ERROR_DOWNLOADING_FULL_IMAGE {
			get {
				return RC.GetStr ("ERROR_DOWNLOADING_FULL_IMAGE");
			}
		}

		[NotNull]
		public static string ERROR_DRAWABLE_OR_TEXT_REQUIRED {
			get {
				return RC.GetStr ("ERROR_DRAWABLE_OR_TEXT_REQUIRED");
			}
		}

		[NotNull]
		public static string ERROR_FILE_NOT_FOUND {
			get {
				return RC.GetStr ("ERROR_FILE_NOT_FOUND");
			}
		}

		[NotNull]
		public static string ERROR_FORM_TEMPLATES_NEED_AN_UPDATE {
			get {
				return RC.GetStr ("ERROR_FORM_TEMPLATES_NEED_AN_UPDATE");
			}
		}

		[NotNull]
		public static string ERROR_HELP {
			get {
				return RC.GetStr ("ERROR_HELP");
			}
		}

		[NotNull]
		public static string ERROR_LOADING_ESTIMATE {
			get {
				return RC.GetStr ("ERROR_LOADING_ESTIMATE");
			}
		}

		[NotNull]
		public static string ERROR_LOADING_PRICE_LIST {
			get {
				return RC.GetStr ("ERROR_LOADING_PRICE_LIST");
			}
		}

		[NotNull]
		public static string ERROR_NAME_EXISTS {
			get {
				return RC.GetStr ("ERROR_NAME_EXISTS");
			}
		}

		[NotNull]
		public static string ERROR_NO_NETWORK {
			get {
				return RC.GetStr ("ERROR_NO_NETWORK");
			}
		}

		[NotNull]
		public static string ERROR_NO_NETWORK_NO_NEW_USER {
			get {
				return RC.GetStr ("ERROR_NO_NETWORK_NO_NEW_USER");
			}
		}

		/// <summary>
		/// ERROR_NO_PROFILE_CODE_FOUND uses the same one-argument form; because arg0 is typed
		/// object, a value of any type can be passed, and value types are boxed on the way in.
		/// </summary>
		[NotNull]
		public static string ERROR_NO_PROFILE_CODE_FOUND([NotNull] object arg0) {
			return RC.GetStr ("ERROR_NO_PROFILE_CODE_FOUND", new object[] {arg0});
		}

		[NotNull]
		public static string ERROR_NO_ZIP_MATCH {
			get {
				return RC.GetStr ("ERROR_NO_ZIP_MATCH");
			}
		}

		[NotNull]
		public static string ERROR_OUT_OF_MEMORY {
			get {
				return RC.GetStr ("ERROR_OUT_OF_MEMORY");
			}
		}

		[NotNull]
		public static string ERROR_PL_ITEM_SEARCH_BUILDING {
			get {
				return RC.GetStr ("ERROR_PL_ITEM_SEARCH_BUILDING");
			}
		}

		[NotNull]
		public static string ERROR_PL_ITEM_SEARCH_CONVERSION {
			get {
				return RC.GetStr ("ERROR_PL_ITEM_SEARCH_CONVERSION");
			}
		}

		/// <summary>
		/// ERROR_PLUS_PARAM is one of the seven members here that take arguments. Those seven are
		/// methods, so callers must use parentheses, while every other member is read without them.
		/// </summary>
		[NotNull]
		public static string ERROR_PLUS_PARAM([NotNull] object arg0) {
			return RC.GetStr ("ERROR_PLUS_PARAM", new object[] {arg0});
		}

		[NotNull]
		public static string ERROR_PRICE_LIST_NOT_FOUND([NotNull] object arg0) {
			return RC.GetStr ("ERROR_PRICE_LIST_NOT_FOUND", new object[] {arg0});
		}

		[NotNull]
		public static string ERROR_PROCESSING_DATA {
			get {
				return RC.GetStr ("ERROR_PROCESSING_DATA");
			}
		}

		[NotNull]
		public static string ERROR_PROJECT_NAME_EMPTY {
			get {
				return RC.GetStr ("ERROR_PROJECT_NAME_EMPTY");
			}
		}

		/// <summary>
		/// Each call builds its own array, so two calls running at once share no argument storage
		/// in this code.
		/// </summary>
		[NotNull]
		public static string ERROR_SCOPE_DOWNLOAD([NotNull] object arg0) {
			return RC.GetStr ("ERROR_SCOPE_DOWNLOAD", new object[] {arg0});
		}

		[NotNull]
		public static string ERROR_SERVER_RESPONSE {
			get {
				return RC.GetStr ("ERROR_SERVER_RESPONSE");
			}
		}

		[NotNull]
		public static string ERROR_SKETCH_CAM_NOT_SUPPORTED {
			get {
				return RC.GetStr ("ERROR_SKETCH_CAM_NOT_SUPPORTED");
			}
		}

		/// <summary>
		/// ERROR_UNABLE_TO_ADD_ITEM is a property, while ERROR_UNABLE_TO_DELETE_ITEM below is a
		/// method. Changing either to the other shape changes how callers must use it, so every
		/// call site would need updating or it fails to compile.
		/// </summary>
		[NotNull]
		public static string ERROR_UNABLE_TO_ADD_ITEM {
			get {
				return RC.GetStr ("ERROR_UNABLE_TO_ADD_ITEM");
			}
		}

		[NotNull]
		public static string ERROR_UNABLE_TO_DELETE_ITEM([NotNull] object arg0) {
			return RC.GetStr ("ERROR_UNABLE_TO_DELETE_ITEM", new object[] {arg0});
		}

		[NotNull]
		public static string ERROR_UNABLE_TO_LOAD_PRICE_LIST {
			get {
				return RC.GetStr ("ERROR_UNABLE_TO_LOAD_PRICE_LIST");
			}
		}

		[NotNull]
		public static string ERROR_UNABLE_TO_MODIFY_ITEM {
			get {
				return RC.GetStr ("ERROR_UNABLE_TO_MODIFY_ITEM");
			}
		}

		[NotNull]
		public static string ERROR_UNABLE_TO_REMOVE_LEVEL {
			get {
				return RC.GetStr ("ERROR_UNABLE_TO_REMOVE_LEVEL");
			}
		}

		[NotNull]
		public static string ESTIMATE {
			get {
				return RC.GetStr ("ESTIMATE");
			}
		}

		[NotNull]
		public static string ESTIMATE_AND_ROOM_TYPE {
			get {
				return RC.GetStr ("ESTIMATE_AND_ROOM_TYPE");
			}
		}

		/// <summary>
		/// The numbers in ESTIMATE_INVOLVE_MORE_500_PERSON_DAYS and
		/// ESTIMATE_LAST_MORE_30_WORKING_DAYS belong only to the key strings; neither getter reads
		/// or compares an estimate.
		/// </summary>
		[NotNull]
		public static string ESTIMATE_INVOLVE_MORE_500_PERSON_DAYS {
			get {
				return RC.GetStr ("ESTIMATE_INVOLVE_MORE_500_PERSON_DAYS");
			}
		}

		[NotNull]
		public static string ESTIMATE_LAST_MORE_30_WORKING_DAYS {
			get {
				return RC.GetStr ("ESTIMATE_LAST_MORE_30_WORKING_DAYS");
			}
		}

		[NotNull]
		public static string ESTIMATE_PHOTOS {
			get {
				return RC.GetStr ("ESTIMATE_PHOTOS");
			}
		}

		[NotNull]
		public static string ESTIMATE_VIEW {
			get {
				return RC.GetStr ("ESTIMATE_VIEW");
			}
		}

		[NotNull]
		public static string ESTIMATED_ONSITE {
			get {
				return RC.GetStr ("ESTIMATED_ONSITE");
			}
		}

		[NotNull]
		public static string ESTIMATOR {
			get {
				return RC.GetStr ("ESTIMATOR");
			}
		}

		[NotNull]
		public static string EUROPE {
			get {
				return RC.GetStr ("EUROPE");
			}
		}

		/// <summary>
		/// No attempt counter is kept here; the getter returns only the key's text, so any counting
		/// must happen in the caller.
		/// </summary>
		[NotNull]
		public static string EXCEEDED_MAX_LOGIN_ATTEMPTS {
			get {
				return RC.GetStr ("EXCEEDED_MAX_LOGIN_ATTEMPTS");
			}
		}

		[NotNull]
		public static string EXIT_PROJECT {
			get {
				return RC.GetStr ("EXIT_PROJECT");
			}
		}

		[NotNull]
		public static string EXPIRATION_DATE {
			get {
				return RC.GetStr ("EXPIRATION_DATE");
			}
		}

		[NotNull]
		public static string EXPLANATION {
			get {
				return RC.GetStr ("EXPLANATION");
			}
		}

		[NotNull]
		public static string FAILED_SEND_EMAIL {
			get {
				return RC.GetStr ("FAILED_SEND_EMAIL");
			}
		}

		[NotNull]
		public static string FAILED_TO_GET_XID_LOCK {
			get {
				return RC.GetStr ("FAILED_TO_GET_XID_LOCK");
			}
		}

		[NotNull]
		public static string FAILED_TO_LOAD_ESTIMATE_DATA_FROM_BYTES {
			get {
				return RC.GetStr ("FAILED_TO_LOAD_ESTIMATE_DATA_FROM_BYTES");
			}
		}

		/// <summary>
		/// Key literal and property name match letter for letter, spelling included. Renaming only
		/// the property keeps the old key, while editing only the literal changes which key is
		/// passed.
		/// </summary>
		[NotNull]
		public static string FAILED_TO_RETREIVE_PL_ITEMS {
			get {
				return RC.GetStr ("FAILED_TO_RETREIVE_PL_ITEMS");
			}
		}

		[NotNull]
		public static string FAX_NUMBER {
			get {
				return RC.GetStr ("FAX_NUMBER");
			}
		}

		/// <summary>
		/// The FBC_ members spell their numbers as words in both name and key; each returns text
		/// only, and none of these getters produces a number.
		/// </summary>
		[NotNull]
		public static string FBC_EIGHT {
			get {
				return RC.GetStr ("FBC_EIGHT");
			}
		}

		[NotNull]
		public static string FBC_EIGHTEEN {
			get {
				return RC.GetStr ("FBC_EIGHTEEN");
			}
		}

		[NotNull]
		public static string FBC_FOURTEEN {
			get {
				return RC.GetStr ("FBC_FOURTEEN");
			}
		}

		[NotNull]
		public static string FBC_SIXTEEN {
			get {
				return RC.GetStr ("FBC_SIXTEEN");
			}
		}

		[NotNull]
		public static string FBC_TEN {
			get {
				return RC.GetStr ("FBC_TEN");
			}
		}

		[NotNull]
		public static string FBC_TWELVE {
			get {
				return RC.GetStr ("FBC_TWELVE");
			}
		}

		[NotNull]
		public static string FBC_TWENTY {
			get {
				return RC.GetStr ("FBC_TWENTY");
			}
		}

		[NotNull]
		public static string FEEDBACK {
			get {
				return RC.GetStr ("FEEDBACK");
			}
		}

		[NotNull]
		public static string FEEDBACK_HEADER {
			get {
				return RC.GetStr ("FEEDBACK_HEADER");
			}
		}

		[NotNull]
		public static string FEEDBACK_RECORDED {
			get {
				return RC.GetStr ("FEEDBACK_RECORDED");
			}
		}

		[NotNull]
		public static string FEEDBACK_REQUIRED {
			get {
				return RC.GetStr ("FEEDBACK_REQUIRED");
			}
		}

		[NotNull]
		public static string FEMA_FIELDS {
			get {
				return RC.GetStr ("FEMA_FIELDS");
			}
		}

		[NotNull]
		public static string FENCE {
			get {
				return RC.GetStr ("FENCE");
			}
		}

		/// <summary>
		/// FFC_CUSTOM, FFC_EIGHT and FFC_FOUR are the only FFC_ keys defined in this class body;
		/// each is a separate getter with its own literal.
		/// </summary>
		[NotNull]
		public static string FFC_CUSTOM {
			get {
				return RC.GetStr ("FFC_CUSTOM");
			}
		}

		[NotNull]
		public static string FFC_EIGHT {
			get {
				return RC.GetStr ("FFC_EIGHT");
			}
		}

		/// <summary>
		/// FFC_FOUR is the last member before the class closes. A new key added here should keep
		/// the same shape: [NotNull], a getter-only static string property, and a literal equal to
		/// its name.
		/// </summary>
		[NotNull]
		public static string FFC_FOUR {
			get {
				return RC.GetStr ("FFC_FOUR");
			}
		}
	}
}
