/*
 * Gives the rest of the program named access to string entries by wrapping each key in a static
 * member of RS, so callers write RS.SAVE instead of passing raw key text around. An entry with no
 * values is a read-only property whose getter calls RC.GetStr with a literal equal to the member's
 * own name. An entry that takes values is a method that forwards the same kind of literal followed
 * by its arguments. No field, cache or shared state is kept here, so every read reaches RC.GetStr
 * again and gets whatever that call returns at that moment. The rule every member keeps is that
 * its key literal matches its member name exactly.
 */
using Core.Sys.NoRes;

namespace Shared.Res
{
	public static partial class RS
	{
		/// <summary>
		/// Every property below has this shape, and the getter runs on every access: reading
		/// RS.ROTATION_MATRIX twice makes two RC.GetStr calls, so a loop or long-lived view that
		/// needs one value can read it once into a local. The key literal is a copy of the member
		/// name, and renaming one without the other still compiles but makes the member fetch a
		/// different entry. The [NotNull] mark is only metadata; nothing in the getter checks what
		/// RC.GetStr returns.
		/// </summary>
		[NotNull] public static string ROTATION_MATRIX					{ get { return RC.GetStr("ROTATION_MATRIX"); } }
		[NotNull] public static string ROUND							{ get { return RC.GetStr("ROUND"); } }
		/// <summary>
		/// ROUND and ROUND_ARCH are separate keys, and sharing a prefix gives no fallback or link
		/// between them in this code.
		/// </summary>
		[NotNull] public static string ROUND_ARCH						{ get { return RC.GetStr("ROUND_ARCH"); } }
		[NotNull] public static string SAME_AS							{ get { return RC.GetStr("SAME_AS"); } }
		[NotNull] public static string SATELLITE						{ get { return RC.GetStr("SATELLITE"); } }
		[NotNull] public static string SATELLITE_WITH_STREETS			{ get { return RC.GetStr("SATELLITE_WITH_STREETS"); } }
		/// <summary>
		/// SAVE, SAVE_CHANGES, SAVE_ERROR, SAVE_PROJECT_ERROR and SAVING take no arguments, so
		/// whatever RC.GetStr returns for each reaches the caller with nothing added or changed by
		/// this class.
		/// </summary>
		[NotNull] public static string SAVE								{ get { return RC.GetStr("SAVE"); } }
		[NotNull] public static string SAVE_CHANGES						{ get { return RC.GetStr("SAVE_CHANGES"); } }
		[NotNull] public static string SAVE_ERROR						{ get { return RC.GetStr("SAVE_ERROR"); } }
		[NotNull] public static string SAVE_PROJECT_ERROR				{ get { return RC.GetStr("SAVE_PROJECT_ERROR"); } }
		[NotNull] public static string SAVING							{ get { return RC.GetStr("SAVING"); } }
		[NotNull] public static string SCOPE							{ get { return RC.GetStr("SCOPE"); } }
		[NotNull] public static string SCOPE_CODE						{ get { return RC.GetStr("SCOPE_CODE"); } }
		[NotNull] public static string SEARCH_FOR_AND_ADD_EM			{ get { return RC.GetStr("SEARCH_FOR_AND_ADD_EM"); } }
		[NotNull] public static string SEARCH_GENERAL_QUOTE				{ get { return RC.GetStr("SEARCH_GENERAL_QUOTE"); } }
		[NotNull] public static string SEARCH_MACROS					{ get { return RC.GetStr("SEARCH_MACROS"); } }
		[NotNull] public static string SEARCH_NO_DOTS					{ get { return RC.GetStr("SEARCH_NO_DOTS"); } }
		[NotNull] public static string SEARCH_ONLINE					{ get { return RC.GetStr("SEARCH_ONLINE"); } }
		[NotNull] public static string SEARCH_PRICE_LIST				{ get { return RC.GetStr("SEARCH_PRICE_LIST"); } }
		[NotNull] public static string SEARCH_UNAVAILABLE				{ get { return RC.GetStr("SEARCH_UNAVAILABLE"); } }
		[NotNull] public static string SEARCH_XACTCONTENTS				{ get { return RC.GetStr("SEARCH_XACTCONTENTS"); } }
		/// <summary>
		/// Entries are ordered alphabetically by key with the underscore sorting before letters,
		/// which is why SEARCH_XACTCONTENTS comes before SEARCHING. Following that order keeps a
		/// repeated name easy to spot, and two members with the same name in this class would not
		/// compile.
		/// </summary>
		[NotNull] public static string SEARCHING						{ get { return RC.GetStr("SEARCHING"); } }
		/// <summary>
		/// Unlike the properties, this entry is a method: arg0 is passed straight on to RC.GetStr
		/// after the key, so the caller's value travels with the lookup. Because the parameter is
		/// typed object it accepts any value, and a value type such as an int is boxed on the way
		/// in. The [NotNull] on the parameter is not checked here, so a null would be handed on as
		/// is.
		/// </summary>
		[NotNull] public static string SECOND_CORNER([NotNull] object arg0)			{ return RC.GetStr("SECOND_CORNER", arg0); }
		[NotNull] public static string SECURITY_CODE					{ get { return RC.GetStr("SECURITY_CODE"); } }
		[NotNull] public static string SELECT							{ get { return RC.GetStr("SELECT"); } }
		[NotNull] public static string SELECT_ALL						{ get { return RC.GetStr("SELECT_ALL"); } }
		[NotNull] public static string SELECT_INSTANCE					{ get { return RC.GetStr("SELECT_INSTANCE"); } }
		[NotNull] public static string SELECT_LANGUAGE					{ get { return RC.GetStr("SELECT_LANGUAGE"); } }
		[NotNull] public static string SELECT_LEVEL_ROOM_FOLDER			{ get { return RC.GetStr("SELECT_LEVEL_ROOM_FOLDER"); } }
		[NotNull] public static string SELECT_MULTIPLE					{ get { return RC.GetStr("SELECT_MULTIPLE"); } }
		[NotNull] public static string SELECT_MULTIPLE_FOLDERS			{ get { return RC.GetStr("SELECT_MULTIPLE_FOLDERS"); } }
		[NotNull] public static string SELECT_PHOTOS					{ get { return RC.GetStr("SELECT_PHOTOS"); } }
		[NotNull] public static string SELECT_PL_TITLE					{ get { return RC.GetStr("SELECT_PL_TITLE"); } }
		[NotNull] public static string SELECT_PRICELIST_NOW				{ get { return RC.GetStr("SELECT_PRICELIST_NOW"); } }
		[NotNull] public static string SELECT_PROFILE					{ get { return RC.GetStr("SELECT_PROFILE"); } }
		[NotNull] public static string SELECT_PROFILE_FOR				{ get { return RC.GetStr("SELECT_PROFILE_FOR"); } }
		[NotNull] public static string SELECT_PROFILES					{ get { return RC.GetStr("SELECT_PROFILES"); } }
		[NotNull] public static string SELECT_STATE						{ get { return RC.GetStr("SELECT_STATE"); } }
		[NotNull] public static string SELECTED_ITEMS					{ get { return RC.GetStr("SELECTED_ITEMS"); } }
		/// <summary>
		/// SELECTED_ITEMS_ADDED_TO_MACRO and SELECTED_ITEMS_ADDED_TO_NEW_MACRO have the same
		/// one-argument shape but separate keys. Neither method inspects arg0, so choosing between
		/// them is up to the caller.
		/// </summary>
		[NotNull] public static string SELECTED_ITEMS_ADDED_TO_MACRO([NotNull] object arg0) { return RC.GetStr("SELECTED_ITEMS_ADDED_TO_MACRO", arg0); }
		[NotNull] public static string SELECTED_ITEMS_ADDED_TO_NEW_MACRO([NotNull] object arg0) { return RC.GetStr("SELECTED_ITEMS_ADDED_TO_NEW_MACRO", arg0); }
		[NotNull] public static string SELECTED_LABOR_MINIMUMS_ALREADY_ADDED { get { return RC.GetStr("SELECTED_LABOR_MINIMUMS_ALREADY_ADDED"); } }
		[NotNull] public static string SEND								{ get { return RC.GetStr("SEND"); } }
		[NotNull] public static string SEND_ACTIVITY_LOG_DESCRIPTION	{ get { return RC.GetStr("SEND_ACTIVITY_LOG_DESCRIPTION"); } }
		[NotNull] public static string SEND_EMAIL						{ get { return RC.GetStr("SEND_EMAIL"); } }
		[NotNull] public static string SEND_LOG							{ get { return RC.GetStr("SEND_LOG"); } }
		[NotNull] public static string SEND_THIS_TO_XA					{ get { return RC.GetStr("SEND_THIS_TO_XA"); } }
		[NotNull] public static string SEND_TO_SKETCH					{ get { return RC.GetStr("SEND_TO_SKETCH"); } }
		[NotNull] public static string SENDING_EMAIL					{ get { return RC.GetStr("SENDING_EMAIL"); } }
		/// <summary>
		/// SEPTEMBER sits between SENDING_EMAIL and SERVER only because of key order; nothing here
		/// groups it with related entries.
		/// </summary>
		[NotNull] public static string SEPTEMBER							{ get { return RC.GetStr("SEPTEMBER"); } }
		[NotNull] public static string SERVER							{ get { return RC.GetStr("SERVER"); } }
		[NotNull] public static string SERVER_AUTHENTICATION_ERROR		{ get { return RC.GetStr("SERVER_AUTHENTICATION_ERROR"); } }
		/// <summary>
		/// The SERVER_COMMUNICATION_ERROR_ entries split one family of messages into separate keys
		/// by cause. Most are plain properties, while the SERVER_ERROR and UNKNOWN_ERROR_CODE forms
		/// take one argument. No member here examines an error, so matching a failure to the right
		/// key is left to the caller.
		/// </summary>
		[NotNull] public static string SERVER_COMMUNICATION_ERROR_LOGGED_OUT { get { return RC.GetStr("SERVER_COMMUNICATION_ERROR_LOGGED_OUT"); } }
		[NotNull] public static string SERVER_COMMUNICATION_ERROR_NO_INTERNET { get { return RC.GetStr("SERVER_COMMUNICATION_ERROR_NO_INTERNET"); } }
		/// <summary>
		/// arg0 is forwarded untouched. If the caller passes an object rather than text, any
		/// conversion of it happens beyond this method, not here.
		/// </summary>
		[NotNull] public static string SERVER_COMMUNICATION_ERROR_SERVER_ERROR([NotNull] object arg0) { return RC.GetStr("SERVER_COMMUNICATION_ERROR_SERVER_ERROR", arg0); }
		[NotNull] public static string SERVER_COMMUNICATION_ERROR_SSL	{ get { return RC.GetStr("SERVER_COMMUNICATION_ERROR_SSL"); } }
		[NotNull] public static string SERVER_COMMUNICATION_ERROR_TIMEOUT { get { return RC.GetStr("SERVER_COMMUNICATION_ERROR_TIMEOUT"); } }
		[NotNull] public static string SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR { get { return RC.GetStr("SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR"); } }
		[NotNull] public static string SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_CLOUD_PRINT { get { return RC.GetStr("SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_CLOUD_PRINT"); } }
		/// <summary>
		/// This method shares the UNKNOWN_ERROR prefix with the plain property above but is a
		/// distinct key with its own argument, so only this form can carry a value such as a code.
		/// </summary>
		[NotNull] public static string SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_CODE([NotNull] object arg0) { return RC.GetStr("SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_CODE", arg0); }
		[NotNull] public static string SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_SSO_LOGIN { get { return RC.GetStr("SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_SSO_LOGIN"); } }
		[NotNull] public static string SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_SSO_LOGOUT { get { return RC.GetStr("SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_SSO_LOGOUT"); } }
		[NotNull] public static string SERVER_COMMUNICATION_ERROR_UNKNOWN_HTTP_PARSE_ERROR { get { return RC.GetStr("SERVER_COMMUNICATION_ERROR_UNKNOWN_HTTP_PARSE_ERROR"); } }
		[NotNull] public static string SERVER_COMMUNICATION_ERROR_UNKNOWN_NOTIFICATION_STATUS_IN_QUEUE { get { return RC.GetStr("SERVER_COMMUNICATION_ERROR_UNKNOWN_NOTIFICATION_STATUS_IN_QUEUE"); } }
		[NotNull] public static string SERVER_COMMUNICATION_ERROR_UNKNOWN_SUPPLEMENT_CORRECTION_NEEDED { get { return RC.GetStr("SERVER_COMMUNICATION_ERROR_UNKNOWN_SUPPLEMENT_CORRECTION_NEEDED"); } }
		[NotNull] public static string SERVER_ITEM_NOT_FOUND			{ get { return RC.GetStr("SERVER_ITEM_NOT_FOUND"); } }
		/// <summary>
		/// SERVER_PROJ_DOWNLOAD_SUCCESS and SERVER_RETURNED_A_FAILURE follow the same one-argument
		/// pattern, with arg0 placed after the key in the RC.GetStr call.
		/// </summary>
		[NotNull] public static string SERVER_PROJ_DOWNLOAD_SUCCESS([NotNull] object arg0) { return RC.GetStr("SERVER_PROJ_DOWNLOAD_SUCCESS", arg0); }
		[NotNull] public static string SERVER_PROJ_LIST					{ get { return RC.GetStr("SERVER_PROJ_LIST"); } }
		[NotNull] public static string SERVER_RETURNED_A_FAILURE([NotNull] object arg0) { return RC.GetStr("SERVER_RETURNED_A_FAILURE", arg0); }
		[NotNull] public static string SERVICES							{ get { return RC.GetStr("SERVICES"); } }
		[NotNull] public static string SET_CLAIM_REP					{ get { return RC.GetStr("SET_CLAIM_REP"); } }
		[NotNull] public static string SET_ESTIMATOR					{ get { return RC.GetStr("SET_ESTIMATOR"); } }
		/// <summary>
		/// The SETTING_..._URL entries end in URL, yet each is fetched through the same RC.GetStr
		/// call as any other entry, and nothing here parses or checks the returned text as an
		/// address.
		/// </summary>
		[NotNull] public static string SETTING_CREATE_ID_URL			{ get { return RC.GetStr("SETTING_CREATE_ID_URL"); } }
		[NotNull] public static string SETTING_PLSEARCH_INDEX			{ get { return RC.GetStr("SETTING_PLSEARCH_INDEX"); } }
		[NotNull] public static string SETTING_RESET_ID_URL				{ get { return RC.GetStr("SETTING_RESET_ID_URL"); } }
		[NotNull] public static string SETTING_VIEW_INSERT_URL			{ get { return RC.GetStr("SETTING_VIEW_INSERT_URL"); } }
		/// <summary>
		/// The ON_OFF entries are single keys with no parameter, so no on or off state passes
		/// through this getter; the same text comes back whatever a setting's current state is.
		/// </summary>
		[NotNull] public static string SETTING_VIEW_LOGIN_REQUIRED_ON_OFF { get { return RC.GetStr("SETTING_VIEW_LOGIN_REQUIRED_ON_OFF"); } }
		[NotNull] public static string SETTING_VIEW_SHOW_SKETCH_3D		{ get { return RC.GetStr("SETTING_VIEW_SHOW_SKETCH_3D"); } }
		[NotNull] public static string SETTING_VIEW_SYNC_ON_OFF			{ get { return RC.GetStr("SETTING_VIEW_SYNC_ON_OFF"); } }
		[NotNull] public static string SETTING_VIEW_TITLE				{ get { return RC.GetStr("SETTING_VIEW_TITLE"); } }
		[NotNull] public static string SETTING_VIEW_URL					{ get { return RC.GetStr("SETTING_VIEW_URL"); } }
		[NotNull] public static string SETTING_VIEW_VERSION_NUMBER		{ get { return RC.GetStr("SETTING_VIEW_VERSION_NUMBER"); } }
		[NotNull] public static string SETTLE_ONSITE_UPLOAD_CLOUD		{ get { return RC.GetStr("SETTLE_ONSITE_UPLOAD_CLOUD"); } }
		[NotNull] public static string SETUP_WIZARD						{ get { return RC.GetStr("SETUP_WIZARD"); } }
		[NotNull] public static string SHOW								{ get { return RC.GetStr("SHOW"); } }
		[NotNull] public static string SHOW_ALL							{ get { return RC.GetStr("SHOW_ALL"); } }
		[NotNull] public static string SHOW_ANNOTATIONS					{ get { return RC.GetStr("SHOW_ANNOTATIONS"); } }
		[NotNull] public static string SHOW_CAT_SEL						{ get { return RC.GetStr("SHOW_CAT_SEL"); } }
		[NotNull] public static string SHOW_LESS						{ get { return RC.GetStr("SHOW_LESS"); } }
		[NotNull] public static string SHOW_MORE						{ get { return RC.GetStr("SHOW_MORE"); } }
		[NotNull] public static string SHOW_PRICE_LIST_ITEM_CODES		{ get { return RC.GetStr("SHOW_PRICE_LIST_ITEM_CODES"); } }
		[NotNull] public static string SHOWING_ALL_ITEMS				{ get { return RC.GetStr("SHOWING_ALL_ITEMS"); } }
		/// <summary>
		/// This is the only entry here with two parameters, and arg0 and arg1 go to RC.GetStr in
		/// that order after the key. Because both are typed object, swapping them at a call site
		/// still compiles but changes which value lands in which position.
		/// </summary>
		[NotNull] public static string SIGN_IN_ACCEPT_CONDITIONS([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("SIGN_IN_ACCEPT_CONDITIONS", arg0, arg1); }
		[NotNull] public static string SIMILAR_ITEMS					{ get { return RC.GetStr("SIMILAR_ITEMS"); } }
		[NotNull] public static string SINGLE							{ get { return RC.GetStr("SINGLE"); } }
		/// <summary>
		/// Only text is supplied here, and this class makes no comparison between values, so any
		/// check tied to this entry happens in its callers.
		/// </summary>
		[NotNull] public static string SINGLE_CANNOT_EXCEED_AGGREGATE	{ get { return RC.GetStr("SINGLE_CANNOT_EXCEED_AGGREGATE"); } }
		[NotNull] public static string SKETCH							{ get { return RC.GetStr("SKETCH"); } }
		[NotNull] public static string SKETCH_ADD_SKETCH				{ get { return RC.GetStr("SKETCH_ADD_SKETCH"); } }
		[NotNull] public static string SKETCH_CAM_UNSUPPORTED			{ get { return RC.GetStr("SKETCH_CAM_UNSUPPORTED"); } }
		[NotNull] public static string SKETCH_CAM_VERIFY_MEASUREMENTS	{ get { return RC.GetStr("SKETCH_CAM_VERIFY_MEASUREMENTS"); } }
		[NotNull] public static string SKETCH_COPY						{ get { return RC.GetStr("SKETCH_COPY"); } }
		[NotNull] public static string SKETCH_DEL_SKETCH				{ get { return RC.GetStr("SKETCH_DEL_SKETCH"); } }
		[NotNull] public static string SKETCH_DEL_SKETCH_CONFIRM		{ get { return RC.GetStr("SKETCH_DEL_SKETCH_CONFIRM"); } }
		/// <summary>
		/// The six SKETCH_DIMENSION_IMAGE_ keys differ only in the letters A to F. Each is a
		/// separate lookup, so a caller that needs the whole set reads six properties and triggers
		/// six RC.GetStr calls.
		/// </summary>
		[NotNull] public static string SKETCH_DIMENSION_IMAGE_A_SYMBOL	{ get { return RC.GetStr("SKETCH_DIMENSION_IMAGE_A_SYMBOL"); } }
		[NotNull] public static string SKETCH_DIMENSION_IMAGE_B_SYMBOL	{ get { return RC.GetStr("SKETCH_DIMENSION_IMAGE_B_SYMBOL"); } }
		[NotNull] public static string SKETCH_DIMENSION_IMAGE_C_SYMBOL	{ get { return RC.GetStr("SKETCH_DIMENSION_IMAGE_C_SYMBOL"); } }
		[NotNull] public static string SKETCH_DIMENSION_IMAGE_D_SYMBOL	{ get { return RC.GetStr("SKETCH_DIMENSION_IMAGE_D_SYMBOL"); } }
		[NotNull] public static string SKETCH_DIMENSION_IMAGE_E_SYMBOL	{ get { return RC.GetStr("SKETCH_DIMENSION_IMAGE_E_SYMBOL"); } }
		[NotNull] public static string SKETCH_DIMENSION_IMAGE_F_SYMBOL	{ get { return RC.GetStr("SKETCH_DIMENSION_IMAGE_F_SYMBOL"); } }
		[NotNull] public static string SKETCH_DONE						{ get { return RC.GetStr("SKETCH_DONE"); } }
		[NotNull] public static string SKETCH_DOOR						{ get { return RC.GetStr("SKETCH_DOOR"); } }
		[NotNull] public static string SKETCH_EDIT_LEVELS				{ get { return RC.GetStr("SKETCH_EDIT_LEVELS"); } }
		[NotNull] public static string SKETCH_EDIT_SKETCH				{ get { return RC.GetStr("SKETCH_EDIT_SKETCH"); } }
		[NotNull] public static string SKETCH_FLOORPLAN					{ get { return RC.GetStr("SKETCH_FLOORPLAN"); } }
		[NotNull] public static string SKETCH_PICKER_INVALID_MEASUREMENT { get { return RC.GetStr("SKETCH_PICKER_INVALID_MEASUREMENT"); } }
		[NotNull] public static string SKETCH_PREVIEW					{ get { return RC.GetStr("SKETCH_PREVIEW"); } }
		[NotNull] public static string SKETCH_SELECT_WALL_TO_ADJUST		{ get { return RC.GetStr("SKETCH_SELECT_WALL_TO_ADJUST"); } }
		[NotNull] public static string SKETCH_STAIRS					{ get { return RC.GetStr("SKETCH_STAIRS"); } }
		[NotNull] public static string SKETCH_VIEW						{ get { return RC.GetStr("SKETCH_VIEW"); } }
		[NotNull] public static string SKETCH_VIEW_2D					{ get { return RC.GetStr("SKETCH_VIEW_2D"); } }
		[NotNull] public static string SKETCH_VIEW_3D					{ get { return RC.GetStr("SKETCH_VIEW_3D"); } }
		[NotNull] public static string SKETCH_VIEW_CARPET				{ get { return RC.GetStr("SKETCH_VIEW_CARPET"); } }
		[NotNull] public static string SKETCH_WINDOW					{ get { return RC.GetStr("SKETCH_WINDOW"); } }
		/// <summary>
		/// SKETCHCAM and SKETCH_CAM_UNSUPPORTED look alike but are different keys. The underscore
		/// is part of each key literal, so the two spellings never fetch the same entry.
		/// </summary>
		[NotNull] public static string SKETCHCAM						{ get { return RC.GetStr("SKETCHCAM"); } }
		[NotNull] public static string SKETCHES							{ get { return RC.GetStr("SKETCHES"); } }
		[NotNull] public static string SKIP								{ get { return RC.GetStr("SKIP"); } }
		/// <summary>
		/// SKPROP_ and SKPROPDEF_ keys share their leading letters but are distinct. The SKPROP_
		/// entries come first because the underscore sorts ahead of the D.
		/// </summary>
		[NotNull] public static string SKPROP_FULL						{ get { return RC.GetStr("SKPROP_FULL"); } }
		[NotNull] public static string SKPROP_MISSING_ABOVE_STAIRS		{ get { return RC.GetStr("SKPROP_MISSING_ABOVE_STAIRS"); } }
		[NotNull] public static string SKPROP_PARTIAL_MISSING_ABOVE_STAIRS { get { return RC.GetStr("SKPROP_PARTIAL_MISSING_ABOVE_STAIRS"); } }
		/// <summary>
		/// SKPROPDEF_A, SKPROPDEF_B and SKPROPDEF_C have single-letter suffixes and are interleaved
		/// with longer SKPROPDEF_ names by key order. That is why SKPROPDEF_B follows
		/// SKPROPDEF_AUTO_STRETCH rather than sitting next to SKPROPDEF_A.
		/// </summary>
		[NotNull] public static string SKPROPDEF_A						{ get { return RC.GetStr("SKPROPDEF_A"); } }
		[NotNull] public static string SKPROPDEF_ALGORITHM				{ get { return RC.GetStr("SKPROPDEF_ALGORITHM"); } }
		/// <summary>
		/// SKPROPDEF_ALGORITHM_CALC_ONLY is its own key, not a variant of SKPROPDEF_ALGORITHM;
		/// reading one never falls back to the other.
		/// </summary>
		[NotNull] public static string SKPROPDEF_ALGORITHM_CALC_ONLY	{ get { return RC.GetStr("SKPROPDEF_ALGORITHM_CALC_ONLY"); } }
		[NotNull] public static string SKPROPDEF_ALL_EXTERIOR			{ get { return RC.GetStr("SKPROPDEF_ALL_EXTERIOR"); } }
		[NotNull] public static string SKPROPDEF_ALL_INTERIOR			{ get { return RC.GetStr("SKPROPDEF_ALL_INTERIOR"); } }
		[NotNull] public static string SKPROPDEF_ALL_VARS				{ get { return RC.GetStr("SKPROPDEF_ALL_VARS"); } }
		/// <summary>
		/// SKPROPDEF_ALL_VARS_BUTTON_TEXT and SKPROPDEF_ALL_VARS are looked up independently, so
		/// changing the entry behind one leaves the other as it was.
		/// </summary>
		[NotNull] public static string SKPROPDEF_ALL_VARS_BUTTON_TEXT	{ get { return RC.GetStr("SKPROPDEF_ALL_VARS_BUTTON_TEXT"); } }
		[NotNull] public static string SKPROPDEF_ANGLED_TREADS			{ get { return RC.GetStr("SKPROPDEF_ANGLED_TREADS"); } }
		[NotNull] public static string SKPROPDEF_ARC_HEIGHT				{ get { return RC.GetStr("SKPROPDEF_ARC_HEIGHT"); } }
		[NotNull] public static string SKPROPDEF_ARCED_WALL				{ get { return RC.GetStr("SKPROPDEF_ARCED_WALL"); } }
		[NotNull] public static string SKPROPDEF_ATTACHED_TO			{ get { return RC.GetStr("SKPROPDEF_ATTACHED_TO"); } }
		[NotNull] public static string SKPROPDEF_AUTO_STRETCH			{ get { return RC.GetStr("SKPROPDEF_AUTO_STRETCH"); } }
		[NotNull] public static string SKPROPDEF_B						{ get { return RC.GetStr("SKPROPDEF_B"); } }
		[NotNull] public static string SKPROPDEF_BALUSTER_SPACING		{ get { return RC.GetStr("SKPROPDEF_BALUSTER_SPACING"); } }
		[NotNull] public static string SKPROPDEF_BALUSTERS				{ get { return RC.GetStr("SKPROPDEF_BALUSTERS"); } }
		[NotNull] public static string SKPROPDEF_BARREL_HEIGHT			{ get { return RC.GetStr("SKPROPDEF_BARREL_HEIGHT"); } }
		/// <summary>
		/// The plain SKPROPDEF_BASE_HEIGHT key is not used as a fallback for the _EXTERIOR and
		/// _INTERIOR forms in this code; each of the three is looked up on its own.
		/// </summary>
		[NotNull] public static string SKPROPDEF_BASE_HEIGHT			{ get { return RC.GetStr("SKPROPDEF_BASE_HEIGHT"); } }
		[NotNull] public static string SKPROPDEF_BASE_HEIGHT_EXTERIOR	{ get { return RC.GetStr("SKPROPDEF_BASE_HEIGHT_EXTERIOR"); } }
		[NotNull] public static string SKPROPDEF_BASE_HEIGHT_INTERIOR	{ get { return RC.GetStr("SKPROPDEF_BASE_HEIGHT_INTERIOR"); } }
		[NotNull] public static string SKPROPDEF_BEAM_BLOCK				{ get { return RC.GetStr("SKPROPDEF_BEAM_BLOCK"); } }
		[NotNull] public static string SKPROPDEF_BEARING_WALL			{ get { return RC.GetStr("SKPROPDEF_BEARING_WALL"); } }
		[NotNull] public static string SKPROPDEF_C						{ get { return RC.GetStr("SKPROPDEF_C"); } }
		/// <summary>
		/// A new entry after this one takes the same one-line shape, with a key literal spelled
		/// exactly like the member name and placed by the same ordering. A method form is needed
		/// only when the caller must pass values along with the key.
		/// </summary>
		[NotNull] public static string SKPROPDEF_CALC_SURFACES_ABOVE	{ get { return RC.GetStr("SKPROPDEF_CALC_SURFACES_ABOVE"); } }
	}
}
