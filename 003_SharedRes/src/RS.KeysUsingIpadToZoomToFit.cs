/*
 * Gives each text key a static member of RS that returns what RC.GetStr produces for that key, so
 * callers write RS.WIDTH instead of passing a literal key themselves. Members without parameters
 * are expression-bodied properties, so RS stores nothing and every read makes a new RC.GetStr
 * call. Members that need values are methods: their Object arguments are passed to RC.GetStr after
 * the key, in the order received. Every key literal here repeats its member's name exactly, and RS
 * adds no other logic, so RC.GetStr alone decides what comes back.
 */
using System;
using Core.Sys.NoRes;

namespace Shared.Res
{
	public static partial class RS
	{
		/// <summary>
		/// The [NotNull] mark comes from Core.Sys.NoRes, the only namespace imported besides
		/// System. The key is the string literal, not the member name, so renaming a property alone
		/// leaves it reading the old key.
		/// </summary>
		[NotNull]public static string USING_IPAD => RC.GetStr("USING_IPAD");
		[NotNull]public static string USING_IPHONE => RC.GetStr("USING_IPHONE");
		[NotNull]public static string USR => RC.GetStr("USR");
		[NotNull]public static string VALLEY => RC.GetStr("VALLEY");
		[NotNull]public static string VARIABLES => RC.GetStr("VARIABLES");
		[NotNull]public static string VENDOR_DATA => RC.GetStr("VENDOR_DATA");
		[NotNull]public static string VERIFY_ACCURACY_OF_ADDRESS => RC.GetStr("VERIFY_ACCURACY_OF_ADDRESS");
		[NotNull]public static string VERIFY_ADDRESS => RC.GetStr("VERIFY_ADDRESS");
		[NotNull]public static string VERIFY_MEASUREMENTS => RC.GetStr("VERIFY_MEASUREMENTS");
		[NotNull]public static string VERTEX => RC.GetStr("VERTEX");
		[NotNull]public static string VIDEO => RC.GetStr("VIDEO");
		[NotNull]public static string VIDEO_BETA => RC.GetStr("VIDEO_BETA");
		/// <summary>
		/// These are properties, not fields, so showing the same message twice makes two RC.GetStr
		/// calls. A caller that needs the text repeatedly can keep it in a local.
		/// </summary>
		[NotNull]public static string VIDEO_RECORDING_MAX_LENGTH_REACHED => RC.GetStr("VIDEO_RECORDING_MAX_LENGTH_REACHED");
		[NotNull]public static string VIDEO_RECORDING_STOPPED => RC.GetStr("VIDEO_RECORDING_STOPPED");
		[NotNull]public static string VIDEO_STILL_PROCESSING => RC.GetStr("VIDEO_STILL_PROCESSING");
		[NotNull]public static string VIDEOS => RC.GetStr("VIDEOS");
		[NotNull]public static string VIEW => RC.GetStr("VIEW");
		[NotNull]public static string VIEW_MORE => RC.GetStr("VIEW_MORE");
		[NotNull]public static string VIEW_PROJECT_BY => RC.GetStr("VIEW_PROJECT_BY");
		[NotNull]public static string VIEW_PROJECTS_BY => RC.GetStr("VIEW_PROJECTS_BY");
		[NotNull]public static string VIEW_SUMMARY => RC.GetStr("VIEW_SUMMARY");
		[NotNull]public static string VIEWS => RC.GetStr("VIEWS");
		[NotNull]public static string VIOLATION => RC.GetStr("VIOLATION");
		[NotNull]public static string VIOLATION_IGNORED => RC.GetStr("VIOLATION_IGNORED");
		[NotNull]public static string VIOLATION_REQUIRES_ATTENTION => RC.GetStr("VIOLATION_REQUIRES_ATTENTION");
		[NotNull]public static string VIOLATION_REQUIRES_EXPLANATION => RC.GetStr("VIOLATION_REQUIRES_EXPLANATION");
		[NotNull]public static string VIOLATIONS => RC.GetStr("VIOLATIONS");
		/// <summary>
		/// Each VOICE_ entry is its own key, for example VOICE_CMD_ITEM_EXAMPLE_1 and
		/// VOICE_CMD_ITEM_EXAMPLES are unrelated lookups. Renumbering or pluralizing a name
		/// therefore changes which key is read.
		/// </summary>
		[NotNull]public static string VOICE_ADD_ROOM_ERROR => RC.GetStr("VOICE_ADD_ROOM_ERROR");
		[NotNull]public static string VOICE_ADD_ROOM_SUCCESS => RC.GetStr("VOICE_ADD_ROOM_SUCCESS");
		[NotNull]public static string VOICE_CANCELED => RC.GetStr("VOICE_CANCELED");
		[NotNull]public static string VOICE_CMD_DIMENSION_QUE => RC.GetStr("VOICE_CMD_DIMENSION_QUE");
		[NotNull]public static string VOICE_CMD_HEIGHT_QUE => RC.GetStr("VOICE_CMD_HEIGHT_QUE");
		[NotNull]public static string VOICE_CMD_INSTRUCTIONS => RC.GetStr("VOICE_CMD_INSTRUCTIONS");
		[NotNull]public static string VOICE_CMD_ITEM_ADDED => RC.GetStr("VOICE_CMD_ITEM_ADDED");
		[NotNull]public static string VOICE_CMD_ITEM_EXAMPLE_1 => RC.GetStr("VOICE_CMD_ITEM_EXAMPLE_1");
		[NotNull]public static string VOICE_CMD_ITEM_EXAMPLE_2 => RC.GetStr("VOICE_CMD_ITEM_EXAMPLE_2");
		[NotNull]public static string VOICE_CMD_ITEM_EXAMPLES => RC.GetStr("VOICE_CMD_ITEM_EXAMPLES");
		[NotNull]public static string VOICE_CMD_ITEM_INSTRUCTION_1 => RC.GetStr("VOICE_CMD_ITEM_INSTRUCTION_1");
		[NotNull]public static string VOICE_CMD_ITEM_TITLE => RC.GetStr("VOICE_CMD_ITEM_TITLE");
		[NotNull]public static string VOICE_CMD_LENGTH_QUE => RC.GetStr("VOICE_CMD_LENGTH_QUE");
		[NotNull]public static string VOICE_CMD_NO_MATCH => RC.GetStr("VOICE_CMD_NO_MATCH");
		[NotNull]public static string VOICE_CMD_ROOM_ALL_DIM_EXAMPLE => RC.GetStr("VOICE_CMD_ROOM_ALL_DIM_EXAMPLE");
		[NotNull]public static string VOICE_CMD_ROOM_SINGLE_DIM_EXAMPLE => RC.GetStr("VOICE_CMD_ROOM_SINGLE_DIM_EXAMPLE");
		[NotNull]public static string VOICE_CMD_SORRY => RC.GetStr("VOICE_CMD_SORRY");
		[NotNull]public static string VOICE_CMD_SPEAK_NOW => RC.GetStr("VOICE_CMD_SPEAK_NOW");
		[NotNull]public static string VOICE_CMD_WIDTH_QUE => RC.GetStr("VOICE_CMD_WIDTH_QUE");
		/// <summary>
		/// The example members end in spelled-out numbers, so sorting by name gives FOUR, ONE,
		/// THREE, TWO. Code that wants them in numeric order must pick each one explicitly.
		/// </summary>
		[NotNull]public static string VOICE_COMMAND_EXAMPLE_FOUR => RC.GetStr("VOICE_COMMAND_EXAMPLE_FOUR");
		[NotNull]public static string VOICE_COMMAND_EXAMPLE_ONE => RC.GetStr("VOICE_COMMAND_EXAMPLE_ONE");
		[NotNull]public static string VOICE_COMMAND_EXAMPLE_THREE => RC.GetStr("VOICE_COMMAND_EXAMPLE_THREE");
		[NotNull]public static string VOICE_COMMAND_EXAMPLE_TWO => RC.GetStr("VOICE_COMMAND_EXAMPLE_TWO");
		[NotNull]public static string VOICE_COMMAND_ROOM_TITLE => RC.GetStr("VOICE_COMMAND_ROOM_TITLE");
		[NotNull]public static string VOICE_ESTIMATION_FAIL => RC.GetStr("VOICE_ESTIMATION_FAIL");
		[NotNull]public static string VOICE_ESTIMATION_PRESS_AND_HOLD => RC.GetStr("VOICE_ESTIMATION_PRESS_AND_HOLD");
		[NotNull]public static string VOICE_ESTIMATION_RELEASE_TO_SEARCH => RC.GetStr("VOICE_ESTIMATION_RELEASE_TO_SEARCH");
		[NotNull]public static string VOICE_ESTIMATION_USE => RC.GetStr("VOICE_ESTIMATION_USE");
		[NotNull]public static string VOICE_FEEDBACK_PROMPT => RC.GetStr("VOICE_FEEDBACK_PROMPT");
		[NotNull]public static string VOICE_PHONE => RC.GetStr("VOICE_PHONE");
		[NotNull]public static string VOICE_REQUEST_NOT_AVAILABLE => RC.GetStr("VOICE_REQUEST_NOT_AVAILABLE");
		[NotNull]public static string VOLUME => RC.GetStr("VOLUME");
		/// <summary>
		/// A count of one has its own key with no argument, and the method below takes the count as
		/// a value. RS does not choose between them, so the caller must branch on the count.
		/// </summary>
		[NotNull]public static string WAITING_FOR_1_IMAGE_TO_UPLOAD => RC.GetStr("WAITING_FOR_1_IMAGE_TO_UPLOAD");
		/// <summary>
		/// arg0 is typed Object, so an int count is boxed on the way in. For example
		/// WAITING_FOR_X_IMAGES_TO_UPLOAD(3) passes the key and a boxed 3. The [NotNull] mark asks
		/// for a non-null argument, but RS does not check it.
		/// </summary>
		[NotNull]public static string WAITING_FOR_X_IMAGES_TO_UPLOAD([NotNull] Object arg0) => RC.GetStr("WAITING_FOR_X_IMAGES_TO_UPLOAD", arg0);
		[NotNull]public static string WALL => RC.GetStr("WALL");
		[NotNull]public static string WALL_LENGTH => RC.GetStr("WALL_LENGTH");
		[NotNull]public static string WARNING => RC.GetStr("WARNING");
		[NotNull]public static string WARNINGS => RC.GetStr("WARNINGS");
		[NotNull]public static string WATER_CATEGORY => RC.GetStr("WATER_CATEGORY");
		[NotNull]public static string WATER_CLASS => RC.GetStr("WATER_CLASS");
		[NotNull]public static string WEB_SERVICE_TIMEOUT => RC.GetStr("WEB_SERVICE_TIMEOUT");
		[NotNull]public static string WHAT_HAPPEN_MESSAGE => RC.GetStr("WHAT_HAPPEN_MESSAGE");
		[NotNull]public static string WIDEST_WALL => RC.GetStr("WIDEST_WALL");
		[NotNull]public static string WIDTH => RC.GetStr("WIDTH");
		[NotNull]public static string WIFI_SYNC_ONLY_CHANGE_IN_SETTINGS => RC.GetStr("WIFI_SYNC_ONLY_CHANGE_IN_SETTINGS");
		[NotNull]public static string WIFI_SYNC_ONLY_IS_ON_BYPASS_QUESTION => RC.GetStr("WIFI_SYNC_ONLY_IS_ON_BYPASS_QUESTION");
		[NotNull]public static string WOP_POS_END_TO_END => RC.GetStr("WOP_POS_END_TO_END");
		[NotNull]public static string WOP_POS_MISSING_ABOVE_STAIR => RC.GetStr("WOP_POS_MISSING_ABOVE_STAIR");
		[NotNull]public static string WOP_POS_MISSING_BELOW_STAIR => RC.GetStr("WOP_POS_MISSING_BELOW_STAIR");
		[NotNull]public static string WOP_POS_STANDARD => RC.GetStr("WOP_POS_STANDARD");
		[NotNull]public static string WORK_SEAMLESSLY_TOGETHER => RC.GetStr("WORK_SEAMLESSLY_TOGETHER");
		[NotNull]public static string WOULD_YOU_LIKE_TO_DOWNLOAD_CURRENT_LOCATION => RC.GetStr("WOULD_YOU_LIKE_TO_DOWNLOAD_CURRENT_LOCATION");
		[NotNull]public static string WRITTEN_TO_FILE => RC.GetStr("WRITTEN_TO_FILE");
		/// <summary>
		/// X_PHOTOS and X_VIDEOS follow the same one-argument pattern and have no separate
		/// single-item key here. A count of one reaches RC.GetStr like any other count.
		/// </summary>
		[NotNull]public static string X_PHOTOS([NotNull] Object arg0) => RC.GetStr("X_PHOTOS", arg0);
		[NotNull]public static string X_VIDEOS([NotNull] Object arg0) => RC.GetStr("X_VIDEOS", arg0);
		[NotNull]public static string XACTCONTENTS => RC.GetStr("XACTCONTENTS");
		[NotNull]public static string JALTEREL_HELP => RC.GetStr("JALTEREL_HELP");
		[NotNull]public static string JALTEREL_MOBILE => RC.GetStr("JALTEREL_MOBILE");
		[NotNull]public static string JALTEREL_MOBILE_LOG_FILE => RC.GetStr("JALTEREL_MOBILE_LOG_FILE");
		[NotNull]public static string JALTEREL_MOBILE_LOG_FILE_MESSAGE => RC.GetStr("JALTEREL_MOBILE_LOG_FILE_MESSAGE");
		[NotNull]public static string JALTEREL_ONLINE => RC.GetStr("JALTEREL_ONLINE");
		[NotNull]public static string XACTNET_ADDRESS => RC.GetStr("XACTNET_ADDRESS");
		[NotNull]public static string XACTNET_ADDRESS_ABBREVIATED => RC.GetStr("XACTNET_ADDRESS_ABBREVIATED");
		/// <summary>
		/// The length limit is passed as arg0, not written into the key. A different limit
		/// therefore needs only a different argument, not a new key.
		/// </summary>
		[NotNull]public static string XACTNET_ADDRESS_CANNOT_BE_LONGER_THAN_X_CHARACTERS([NotNull] Object arg0) => RC.GetStr("XACTNET_ADDRESS_CANNOT_BE_LONGER_THAN_X_CHARACTERS", arg0);
		[NotNull]public static string XACTNET_ADDRESSES_MUST_CONTAIN_AT_LEAST_ONE_ALPHABETIC_CHARACTER => RC.GetStr("XACTNET_ADDRESSES_MUST_CONTAIN_AT_LEAST_ONE_ALPHABETIC_CHARACTER");
		[NotNull]public static string XACTNET_NOT_CONNECTED_SEND_RECEIVE_COMPLETE => RC.GetStr("XACTNET_NOT_CONNECTED_SEND_RECEIVE_COMPLETE");
		[NotNull]public static string FENDANEX_ID => RC.GetStr("FENDANEX_ID");
		[NotNull]public static string FENDANEX_ID_NEEDS_EMAIL_VERIFICATION => RC.GetStr("FENDANEX_ID_NEEDS_EMAIL_VERIFICATION");
		[NotNull]public static string FENDANEX_ID_REQUIRED => RC.GetStr("FENDANEX_ID_REQUIRED");
		[NotNull]public static string XC_CM_MULT => RC.GetStr("XC_CM_MULT");
		[NotNull]public static string XID => RC.GetStr("XID");
		[NotNull]public static string XID_ALREADY_EXISTS => RC.GetStr("XID_ALREADY_EXISTS");
		[NotNull]public static string XID_DOES_NOT_HAVE_USER => RC.GetStr("XID_DOES_NOT_HAVE_USER");
		[NotNull]public static string XID_IS_ZERO => RC.GetStr("XID_IS_ZERO");
		[NotNull]public static string XID_NOT_EXIST => RC.GetStr("XID_NOT_EXIST");
		[NotNull]public static string XID_RESPONSE_ERROR => RC.GetStr("XID_RESPONSE_ERROR");
		[NotNull]public static string XID_SERVER_NOT_FUNCTIONING => RC.GetStr("XID_SERVER_NOT_FUNCTIONING");
		[NotNull]public static string XID_SERVICE_FAILURE => RC.GetStr("XID_SERVICE_FAILURE");
		[NotNull]public static string IXRERIO_SURFACE_AREA => RC.GetStr("IXRERIO_SURFACE_AREA");
		[NotNull]public static string IXRERIO_TOTAL_PERIM_LEN => RC.GetStr("IXRERIO_TOTAL_PERIM_LEN");
		[NotNull]public static string XN_REG_WITH_SECURITY_CODE_FAIL => RC.GetStr("XN_REG_WITH_SECURITY_CODE_FAIL");
		[NotNull]public static string XN_REGISTRATION => RC.GetStr("XN_REGISTRATION");
		[NotNull]public static string XN_REGISTRATION_FAIL => RC.GetStr("XN_REGISTRATION_FAIL");
		[NotNull]public static string XN_SEND_EMAIL_FAIL => RC.GetStr("XN_SEND_EMAIL_FAIL");
		/// <summary>
		/// A mistyped key literal still compiles, since the key is only a string. Keeping each
		/// literal equal to its property name, as every line here does, is the only guard RS has
		/// against reading the wrong key.
		/// </summary>
		[NotNull]public static string XNET_CONNECTION_LOST => RC.GetStr("XNET_CONNECTION_LOST");
		[NotNull]public static string XNET_MFN_ERROR => RC.GetStr("XNET_MFN_ERROR");
		[NotNull]public static string XNET_NOT_REGISTERED => RC.GetStr("XNET_NOT_REGISTERED");
		[NotNull]public static string XNET_REGISTRATION_COMPLETE => RC.GetStr("XNET_REGISTRATION_COMPLETE");
		/// <summary>
		/// Both arguments are passed on in declared order, arg0 then arg1, so callers must supply
		/// them in that order. RS neither checks nor reorders them.
		/// </summary>
		[NotNull]public static string XS_DELETE_FAILED([NotNull] Object arg0, [NotNull] Object arg1) => RC.GetStr("XS_DELETE_FAILED", arg0, arg1);
		[NotNull]public static string XSS_CRED_NOT_FOUND => RC.GetStr("XSS_CRED_NOT_FOUND");
		[NotNull]public static string XSS_UPLOAD_FAILED => RC.GetStr("XSS_UPLOAD_FAILED");
		[NotNull]public static string YAW => RC.GetStr("YAW");
		[NotNull]public static string YEARS => RC.GetStr("YEARS");
		[NotNull]public static string YES => RC.GetStr("YES");
		/// <summary>
		/// The YES_ members are keys distinct from YES. Reading YES_CONCRETE never falls back to
		/// YES within RS.
		/// </summary>
		[NotNull]public static string YES_CASTBEAM => RC.GetStr("YES_CASTBEAM");
		[NotNull]public static string YES_CAVITY => RC.GetStr("YES_CAVITY");
		[NotNull]public static string YES_CHAINLINK => RC.GetStr("YES_CHAINLINK");
		[NotNull]public static string YES_CMU => RC.GetStr("YES_CMU");
		[NotNull]public static string YES_CONCRETE => RC.GetStr("YES_CONCRETE");
		[NotNull]public static string YES_CONSTRUCTED => RC.GetStr("YES_CONSTRUCTED");
		[NotNull]public static string YES_FRAMED => RC.GetStr("YES_FRAMED");
		[NotNull]public static string YESTERDAY => RC.GetStr("YESTERDAY");
		[NotNull]public static string YOU_MUST_HAVE_FENDANEX_ID => RC.GetStr("YOU_MUST_HAVE_FENDANEX_ID");
		[NotNull]public static string YOUR_ACCOUNT_WILL_BE_CHARGED_GOING_FORWARD => RC.GetStr("YOUR_ACCOUNT_WILL_BE_CHARGED_GOING_FORWARD");
		[NotNull]public static string YOUR_LOCATION => RC.GetStr("YOUR_LOCATION");
		[NotNull]public static string ZIP_POSTAL => RC.GetStr("ZIP_POSTAL");
		[NotNull]public static string ZOOM_EXT => RC.GetStr("ZOOM_EXT");
		[NotNull]public static string ZOOM_IN => RC.GetStr("ZOOM_IN");
		[NotNull]public static string ZOOM_OUT => RC.GetStr("ZOOM_OUT");
		[NotNull]public static string ZOOM_SEL => RC.GetStr("ZOOM_SEL");
		/// <summary>
		/// The members run in mostly alphabetical order by key. Placing a new key in that order
		/// keeps entries easy to find and makes a duplicate name easy to spot.
		/// </summary>
		[NotNull]public static string ZOOM_TO_FIT_PINS => RC.GetStr("ZOOM_TO_FIT_PINS");
	}
}
