using Core.Sys.NoRes;
namespace Shared.Res {
	public static partial class RS {
		/// <summary>
		/// Edit Line Item
		/// </summary>
		[NotNull] public static string EDIT_LINE_ITEM { get { return RC.GetStr("EDIT_LINE_ITEM"); } }
		/// <summary>
		/// Edit the title of you project
		/// </summary>
		[NotNull] public static string EDIT_TITLE { get { return RC.GetStr("EDIT_TITLE"); } }
		/// <summary>
		/// Effective Date
		/// </summary>
		[NotNull] public static string EFFECTIVE_DATE { get { return RC.GetStr("EFFECTIVE_DATE"); } }
		/// <summary>
		/// Elevation
		/// </summary>
		[NotNull] public static string ELEVATION { get { return RC.GetStr("ELEVATION"); } }
		/// <summary>
		/// %s -%s
		/// </summary>
		[NotNull] public static string EMAIL_AT_EMAIL { get { return RC.GetStr("EMAIL_AT_EMAIL"); } }
		/// <summary>
		/// Email Error
		/// </summary>
		[NotNull] public static string EMAIL_ERROR { get { return RC.GetStr("EMAIL_ERROR"); } }
		/// <summary>
		/// Both the email fields must match
		/// </summary>
		[NotNull] public static string EMAIL_FIELDS_DONOT_MATCH { get { return RC.GetStr("EMAIL_FIELDS_DONOT_MATCH"); } }
		/// <summary>
		/// Please provide your Email
		/// </summary>
		[NotNull] public static string EMAIL_REQUIRED { get { return RC.GetStr("EMAIL_REQUIRED"); } }
		/// <summary>
		/// You must select a level name first
		/// </summary>
		[NotNull] public static string EMPTY_LEVEL_NAME { get { return RC.GetStr("EMPTY_LEVEL_NAME"); } }
		/// <summary>
		/// Camera
		/// </summary>
		[NotNull] public static string ENABLE_CAMERA { get { return RC.GetStr("ENABLE_CAMERA"); } }
		/// <summary>
		/// Enable Certificate Pinning
		/// </summary>
		[NotNull] public static string ENABLE_CERTIFICATE_PINNING { get { return RC.GetStr("ENABLE_CERTIFICATE_PINNING"); } }
		/// <summary>
		/// Location Services
		/// </summary>
		[NotNull] public static string ENABLE_LOCATION_SERVICES { get { return RC.GetStr("ENABLE_LOCATION_SERVICES"); } }
		/// <summary>
		/// Microphone
		/// </summary>
		[NotNull] public static string ENABLE_MICROPHONE { get { return RC.GetStr("ENABLE_MICROPHONE"); } }
		/// <summary>
		/// Please enable the camera and microphone via the
		/// </summary>
		[NotNull] public static string ENABLE_SETTINGS_PERMISSION_MESSAGE { get { return RC.GetStr("ENABLE_SETTINGS_PERMISSION_MESSAGE"); } }
		/// <summary>
		/// Enable Voice
		/// </summary>
		[NotNull] public static string ENABLE_VOICE { get { return RC.GetStr("ENABLE_VOICE"); } }
		/// <summary>
		/// Voice Dictation
		/// </summary>
		[NotNull] public static string ENABLE_VOICE_DICTATION { get { return RC.GetStr("ENABLE_VOICE_DICTATION"); } }
		/// <summary>
		/// Please enable the voice dictation via the
		/// </summary>
		[NotNull] public static string ENABLE_VOICE_DICTATION_IN_SETTINGS { get { return RC.GetStr("ENABLE_VOICE_DICTATION_IN_SETTINGS"); } }
		/// <summary>
		/// Enter Address
		/// </summary>
		[NotNull] public static string ENTER_ADDRESS { get { return RC.GetStr("ENTER_ADDRESS"); } }
		/// <summary>
		/// Enter The Demo Mode
		/// </summary>
		[NotNull] public static string ENTER_DEMO_MODE { get { return RC.GetStr("ENTER_DEMO_MODE"); } }
		/// <summary>
		/// Enter the dimension below.
		/// </summary>
		[NotNull] public static string ENTER_DIMENSION_BELOW { get { return RC.GetStr("ENTER_DIMENSION_BELOW"); } }
		/// <summary>
		/// Enter distance
		/// </summary>
		[NotNull] public static string ENTER_DISTANCE { get { return RC.GetStr("ENTER_DISTANCE"); } }
		/// <summary>
		/// In order to enable bidirectional contact syncing between your phone and Xactnet, please enter the same email address that was originally
		/// associated with your Xactnet account and linked with your device when your company set up your Xactnet account:
		/// </summary>
		[NotNull] public static string ENTER_EMAIL_ASSO_W_PREV_XNADD { get { return RC.GetStr("ENTER_EMAIL_ASSO_W_PREV_XNADD"); } }
		/// <summary>
		/// Enter Explanation
		/// </summary>
		[NotNull] public static string ENTER_EXPLANATION { get { return RC.GetStr("ENTER_EXPLANATION"); } }
		/// <summary>
		/// Enter length of the wall below
		/// </summary>
		[NotNull] public static string ENTER_LENGTH_OF_THE_WALL { get { return RC.GetStr("ENTER_LENGTH_OF_THE_WALL"); } }
		/// <summary>
		/// Enter Level Name
		/// </summary>
		[NotNull] public static string ENTER_LEVEL_NAME { get { return RC.GetStr("ENTER_LEVEL_NAME"); } }
		/// <summary>
		/// Enter Name
		/// </summary>
		[NotNull] public static string ENTER_NAME { get { return RC.GetStr("ENTER_NAME"); } }
		/// <summary>
		/// Enter New Base Amount
		/// </summary>
		[NotNull] public static string ENTER_NEW_BASE_AMOUNT { get { return RC.GetStr("ENTER_NEW_BASE_AMOUNT"); } }
		/// <summary>
		/// Enter Notes Here
		/// </summary>
		[NotNull] public static string ENTER_NOTES_HERE { get { return RC.GetStr("ENTER_NOTES_HERE"); } }
		/// <summary>
		/// Enter Number
		/// </summary>
		[NotNull] public static string ENTER_NUMBER { get { return RC.GetStr("ENTER_NUMBER"); } }
		/// <summary>
		/// Enter Phone
		/// </summary>
		[NotNull] public static string ENTER_PHONE { get { return RC.GetStr("ENTER_PHONE"); } }
		/// <summary>
		/// Enter Previous Security Code
		/// </summary>
		[NotNull] public static string ENTER_PREV_SECURITY_CODE { get { return RC.GetStr("ENTER_PREV_SECURITY_CODE"); } }
		/// <summary>
		/// Enter Street
		/// </summary>
		[NotNull] public static string ENTER_STREET { get { return RC.GetStr("ENTER_STREET"); } }
		/// <summary>
		/// Enter Your Xactnet Id (Xid)
		/// </summary>
		[NotNull] public static string ENTER_XID { get { return RC.GetStr("ENTER_XID"); } }
		/// <summary>
		/// Enter Your Email
		/// </summary>
		[NotNull] public static string ENTER_YOUR_EMAIL { get { return RC.GetStr("ENTER_YOUR_EMAIL"); } }
		/// <summary>
		/// Cannot create/send Property Insight
		/// </summary>
		[NotNull] public static string ERR_CANNOT_CREATE_PROPERTY_INSIGHT { get { return RC.GetStr("ERR_CANNOT_CREATE_PROPERTY_INSIGHT"); } }
		/// <summary>
		/// Cannot create/send Roof Insight
		/// </summary>
		[NotNull] public static string ERR_CANNOT_CREATE_ROOF_INSIGHT { get { return RC.GetStr("ERR_CANNOT_CREATE_ROOF_INSIGHT"); } }
		/// <summary>
		/// This estimate is not associated with an assignment and so cant be sent for Roof Insights, Roof Insights can be sent only for ongoing
		/// assignments.
		/// </summary>
		[NotNull] public static string ERR_ROOF_INSIGHT_PROJ_NOT_ASGN { get { return RC.GetStr("ERR_ROOF_INSIGHT_PROJ_NOT_ASGN"); } }
		/// <summary>
		/// Error
		/// </summary>
		[NotNull] public static string ERROR { get { return RC.GetStr("ERROR"); } }
		/// <summary>
		/// Your account is locked. Please wait {0} minutes before you attempt to login again.
		/// </summary>
		[NotNull] public static string ERROR_ACCOUNT_LOCKED { get { return RC.GetStr("ERROR_ACCOUNT_LOCKED"); } }
		/// <summary>
		/// Error Add
		/// </summary>
		[NotNull] public static string ERROR_ADD { get { return RC.GetStr("ERROR_ADD"); } }
		/// <summary>
		/// You must add the buttons in order
		/// </summary>
		[NotNull] public static string ERROR_ADD_BUTTONS_IN_ORDER { get { return RC.GetStr("ERROR_ADD_BUTTONS_IN_ORDER"); } }
		/// <summary>
		/// Unable to add item {0} to this {1}
		/// </summary>
		[NotNull] public static string ERROR_ADD_ITEM([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("ERROR_ADD_ITEM", new object[]{arg0, arg1}); }
		/// <summary>
		/// Error adding photo
		/// </summary>
		[NotNull] public static string ERROR_ADD_PHOTO { get { return RC.GetStr("ERROR_ADD_PHOTO"); } }
		/// <summary>
		/// Error adding item {0}
		/// </summary>
		[NotNull] public static string ERROR_ADDING_ITEM([NotNull] object arg0) { return RC.GetStr("ERROR_ADDING_ITEM", new object[]{arg0}); }
		/// <summary>
		/// Only %d address types are supported
		/// </summary>
		[NotNull] public static string ERROR_ADDRESS_TYPE_LIMIT([NotNull] object arg0) { return RC.GetStr("ERROR_ADDRESS_TYPE_LIMIT", new object[]{arg0}); }
		/// <summary>
		/// Error annotating photo
		/// </summary>
		[NotNull] public static string ERROR_ANNOTATE_PHOTO { get { return RC.GetStr("ERROR_ANNOTATE_PHOTO"); } }
		/// <summary>
		/// At least one profile must exist at any time
		/// </summary>
		[NotNull] public static string ERROR_AT_LEAST_ONE_PROFILE { get { return RC.GetStr("ERROR_AT_LEAST_ONE_PROFILE"); } }
		/// <summary>
		/// The effective date must be newer than the begin date
		/// </summary>
		[NotNull] public static string ERROR_BEGIN_DATE_NEWER { get { return RC.GetStr("ERROR_BEGIN_DATE_NEWER"); } }
		/// <summary>
		/// Can not modify this type of button
		/// </summary>
		[NotNull] public static string ERROR_CANT_CHANGE_BUTTON_TYPE { get { return RC.GetStr("ERROR_CANT_CHANGE_BUTTON_TYPE"); } }
		/// <summary>
		/// Can not remove the first level
		/// </summary>
		[NotNull] public static string ERROR_CANT_REMOVE_ONLY_LEVEL { get { return RC.GetStr("ERROR_CANT_REMOVE_ONLY_LEVEL"); } }
		/// <summary>
		/// Cannot remove the first sketch
		/// </summary>
		[NotNull] public static string ERROR_CANT_REMOVE_ONLY_SKETCH { get { return RC.GetStr("ERROR_CANT_REMOVE_ONLY_SKETCH"); } }
		/// <summary>
		/// Failed to connect
		/// </summary>
		[NotNull] public static string ERROR_CONNECT_FAILURE { get { return RC.GetStr("ERROR_CONNECT_FAILURE"); } }
		/// <summary>
		/// Error communicating with xnService
		/// </summary>
		[NotNull] public static string ERROR_CONNECT_TO_XNSERVICE { get { return RC.GetStr("ERROR_CONNECT_TO_XNSERVICE"); } }
		/// <summary>
		/// Unable to add item {0} to this {1} {2}
		/// </summary>
		[NotNull] public static string ERROR_COULD_NOT_ADD([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2) { return RC.GetStr("ERROR_COULD_NOT_ADD", new object[]{arg0, arg1, arg2}); }
		/// <summary>
		/// Failed to delete Price List
		/// </summary>
		[NotNull] public static string ERROR_DELETE_PRICE_LIST_FAILED { get { return RC.GetStr("ERROR_DELETE_PRICE_LIST_FAILED"); } }
		/// <summary>
		/// Can not delete selected Estimate/User Estimates/Claims Reports
		/// </summary>
		[NotNull] public static string ERROR_DELETE_REPORT { get { return RC.GetStr("ERROR_DELETE_REPORT"); } }
		/// <summary>
		/// An error occurred while deleting voice note.
		/// </summary>
		[NotNull] public static string ERROR_DELETE_VOICE_NOTE { get { return RC.GetStr("ERROR_DELETE_VOICE_NOTE"); } }
		/// <summary>
		/// Deleting {0} may have failed
		/// </summary>
		[NotNull] public static string ERROR_DELETION_MAY_HAVE_FAILED([NotNull] object arg0) { return RC.GetStr("ERROR_DELETION_MAY_HAVE_FAILED", new object[]{arg0}); }
		/// <summary>
		/// Error downloading full image
		/// </summary>
		[NotNull] public static string ERROR_DOWNLOADING_FULL_IMAGE { get { return RC.GetStr("ERROR_DOWNLOADING_FULL_IMAGE"); } }
		/// <summary>
		/// Error downloading image from iCloud
		/// </summary>
		[NotNull] public static string ERROR_DOWNLOADING_ICLOUD_IMAGE { get { return RC.GetStr("ERROR_DOWNLOADING_ICLOUD_IMAGE"); } }
		/// <summary>
		/// Drawable or Text Symbol Required
		/// </summary>
		[NotNull] public static string ERROR_DRAWABLE_OR_TEXT_REQUIRED { get { return RC.GetStr("ERROR_DRAWABLE_OR_TEXT_REQUIRED"); } }
		/// <summary>
		/// The effective date must be open ended or older than the end date
		/// </summary>
		[NotNull] public static string ERROR_END_DATE_OLDER { get { return RC.GetStr("ERROR_END_DATE_OLDER"); } }
		/// <summary>
		/// Failed To Connect
		/// </summary>
		[NotNull] public static string ERROR_FAILED_TO_CONNECT { get { return RC.GetStr("ERROR_FAILED_TO_CONNECT"); } }
		/// <summary>
		/// File Not Found
		/// </summary>
		[NotNull] public static string ERROR_FILE_NOT_FOUND { get { return RC.GetStr("ERROR_FILE_NOT_FOUND"); } }
		/// <summary>
		/// Help Error
		/// </summary>
		[NotNull] public static string ERROR_HELP { get { return RC.GetStr("ERROR_HELP"); } }
		/// <summary>
		/// SD card not currently mounted
		/// </summary>
		[NotNull] public static string ERROR_HELP_NO_EXTERNAL_STORAGE { get { return RC.GetStr("ERROR_HELP_NO_EXTERNAL_STORAGE"); } }
		/// <summary>
		/// Image selected to large
		/// </summary>
		[NotNull] public static string ERROR_IMAGE_TOO_BIG { get { return RC.GetStr("ERROR_IMAGE_TOO_BIG"); } }
		/// <summary>
		/// An error occurred during calculation.  The result probably will not be what is expected.
		/// </summary>
		[NotNull] public static string ERROR_IN_CALCULATION { get { return RC.GetStr("ERROR_IN_CALCULATION"); } }
		/// <summary>
		/// Init Error
		/// </summary>
		[NotNull] public static string ERROR_INIT { get { return RC.GetStr("ERROR_INIT"); } }
		/// <summary>
		/// Failed to unlock beta access
		/// </summary>
		[NotNull] public static string ERROR_INVALID_BETA_UNLOCK { get { return RC.GetStr("ERROR_INVALID_BETA_UNLOCK"); } }
		/// <summary>
		/// Error
		/// </summary>
		[NotNull] public static string ERROR_IO_TITLE { get { return RC.GetStr("ERROR_IO_TITLE"); } }
		/// <summary>
		/// A problem was encountered while the item was added to the estimate.  Please ensure the estimate looks correct before continuing.  
		/// </summary>
		[NotNull] public static string ERROR_ITEM_IO_MESSAGE { get { return RC.GetStr("ERROR_ITEM_IO_MESSAGE"); } }
		/// <summary>
		/// Error loading estimate
		/// </summary>
		[NotNull] public static string ERROR_LOADING_ESTIMATE { get { return RC.GetStr("ERROR_LOADING_ESTIMATE"); } }
		/// <summary>
		/// Error loading price list
		/// </summary>
		[NotNull] public static string ERROR_LOADING_PRICE_LIST { get { return RC.GetStr("ERROR_LOADING_PRICE_LIST"); } }
		/// <summary>
		/// Error loading local Project List
		/// </summary>
		[NotNull] public static string ERROR_LOCAL_PROJECT_LIST_CLEANUP { get { return RC.GetStr("ERROR_LOCAL_PROJECT_LIST_CLEANUP"); } }
		/// <summary>
		/// Cannot have lower case letters
		/// </summary>
		[NotNull] public static string ERROR_LOWERCASE { get { return RC.GetStr("ERROR_LOWERCASE"); } }
		/// <summary>
		/// The name you entered has already been used. Please provide a new name for your project.
		/// </summary>
		[NotNull] public static string ERROR_NAME_EXISTS { get { return RC.GetStr("ERROR_NAME_EXISTS"); } }
		/// <summary>
		/// Cannot open file of type {0}
		/// </summary>
		[NotNull] public static string ERROR_NO_APP_TO_OPEN_FILE_TYPE([NotNull] object arg0) { return RC.GetStr("ERROR_NO_APP_TO_OPEN_FILE_TYPE", new object[]{arg0}); }
		/// <summary>
		/// No network connection is available
		/// </summary>
		[NotNull] public static string ERROR_NO_NETWORK { get { return RC.GetStr("ERROR_NO_NETWORK"); } }
		/// <summary>
		/// No Network Connection is available. Can't create new User, as it requires internet access
		/// </summary>
		[NotNull] public static string ERROR_NO_NETWORK_NO_NEW_USER { get { return RC.GetStr("ERROR_NO_NETWORK_NO_NEW_USER"); } }
		/// <summary>
		/// Could not find a price list on this device that is valid for the postal code {0}
		/// </summary>
		[NotNull] public static string ERROR_NO_PRICE_LIST_FOR_POSTAL_CODE { get { return RC.GetStr("ERROR_NO_PRICE_LIST_FOR_POSTAL_CODE"); } }
		/// <summary>
		/// No profile code found for project: {0}
		/// </summary>
		[NotNull] public static string ERROR_NO_PROFILE_CODE_FOUND([NotNull] object arg0) { return RC.GetStr("ERROR_NO_PROFILE_CODE_FOUND", new object[]{arg0}); }
		/// <summary>
		/// No zip in zipCodeTable matches price list {0}
		/// </summary>
		[NotNull] public static string ERROR_NO_ZIP_MATCH { get { return RC.GetStr("ERROR_NO_ZIP_MATCH"); } }
		/// <summary>
		/// Account has not been registered for Sync Service
		/// </summary>
		[NotNull] public static string ERROR_NOT_REGISTERED { get { return RC.GetStr("ERROR_NOT_REGISTERED"); } }
		/// <summary>
		/// Nothing Selected
		/// </summary>
		[NotNull] public static string ERROR_NOTHING_SELECTED { get { return RC.GetStr("ERROR_NOTHING_SELECTED"); } }
		/// <summary>
		/// Out of memory
		/// </summary>
		[NotNull] public static string ERROR_OUT_OF_MEMORY { get { return RC.GetStr("ERROR_OUT_OF_MEMORY"); } }
		/// <summary>
		/// Only %d phone types are supported
		/// </summary>
		[NotNull] public static string ERROR_PHONE_TYPE_LIMIT([NotNull] object arg0) { return RC.GetStr("ERROR_PHONE_TYPE_LIMIT", new object[]{arg0}); }
		/// <summary>
		/// Error downloading Price List from Xactsys:  {0}, {1}
		/// </summary>
		[NotNull] public static string ERROR_PL_DOWNLOAD_EXCEPTION([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("ERROR_PL_DOWNLOAD_EXCEPTION", new object[]{arg0, arg1}); }
		/// <summary>
		/// Error downloading Price List from Xactsys:  {0}
		/// </summary>
		[NotNull] public static string ERROR_PL_DOWNLOAD_MSG([NotNull] object arg0) { return RC.GetStr("ERROR_PL_DOWNLOAD_MSG", new object[]{arg0}); }
		/// <summary>
		/// Error putting item into item search Building Scope
		/// </summary>
		[NotNull] public static string ERROR_PL_ITEM_SEARCH_BUILDING { get { return RC.GetStr("ERROR_PL_ITEM_SEARCH_BUILDING"); } }
		/// <summary>
		/// Error putting item into item search Conversion table
		/// </summary>
		[NotNull] public static string ERROR_PL_ITEM_SEARCH_CONVERSION { get { return RC.GetStr("ERROR_PL_ITEM_SEARCH_CONVERSION"); } }
		/// <summary>
		/// Error playing voice note {0}
		/// </summary>
		[NotNull] public static string ERROR_PLAYING_VOICE_NOTE([NotNull] object arg0) { return RC.GetStr("ERROR_PLAYING_VOICE_NOTE", new object[]{arg0}); }
		/// <summary>
		/// Plus sign (+) is not allowed for {0}
		/// </summary>
		[NotNull] public static string ERROR_PLUS_PARAM([NotNull] object arg0) { return RC.GetStr("ERROR_PLUS_PARAM", new object[]{arg0}); }
		/// <summary>
		/// Price list {0} is in use. To delete this price list, please first delete all the reports that are referencing this price list
		/// </summary>
		[NotNull] public static string ERROR_PRICE_LIST_IN_USE { get { return RC.GetStr("ERROR_PRICE_LIST_IN_USE"); } }
		/// <summary>
		/// Price List not found on this device: {0}
		/// </summary>
		[NotNull] public static string ERROR_PRICE_LIST_NOT_FOUND([NotNull] object arg0) { return RC.GetStr("ERROR_PRICE_LIST_NOT_FOUND", new object[]{arg0}); }
		/// <summary>
		/// You can not process additional data on the CLAIMS_P. Please start a new estimate if you wish to process additional data.
		/// </summary>
		[NotNull] public static string ERROR_PROCESSING_DATA { get { return RC.GetStr("ERROR_PROCESSING_DATA"); } }
		/// <summary>
		/// Project Name is empty
		/// </summary>
		[NotNull] public static string ERROR_PROJECT_NAME_EMPTY { get { return RC.GetStr("ERROR_PROJECT_NAME_EMPTY"); } }
		/// <summary>
		/// Recording not properly initialized
		/// </summary>
		[NotNull] public static string ERROR_RECORDING_NOT_INITIALIZED { get { return RC.GetStr("ERROR_RECORDING_NOT_INITIALIZED"); } }
		/// <summary>
		/// Registration failed
		/// {0}
		/// </summary>
		[NotNull] public static string ERROR_REGISTRATION_FAILED([NotNull] object arg0) { return RC.GetStr("ERROR_REGISTRATION_FAILED", new object[]{arg0}); }
		/// <summary>
		/// Password Reset Failure
		/// </summary>
		[NotNull] public static string ERROR_RESET_PASSWORD { get { return RC.GetStr("ERROR_RESET_PASSWORD"); } }
		/// <summary>
		/// Error saving display options the next time the estimate is opened these values will be defaulted
		/// </summary>
		[NotNull] public static string ERROR_SAVE_DISPLAY_OPTIONS { get { return RC.GetStr("ERROR_SAVE_DISPLAY_OPTIONS"); } }
		/// <summary>
		/// Error saving for rename
		/// </summary>
		[NotNull] public static string ERROR_SAVE_FOR_RENAME { get { return RC.GetStr("ERROR_SAVE_FOR_RENAME"); } }
		/// <summary>
		/// An error occurred while storing voice note.
		/// </summary>
		[NotNull] public static string ERROR_SAVING_VOICE_NOTE { get { return RC.GetStr("ERROR_SAVING_VOICE_NOTE"); } }
		/// <summary>
		/// Error downloading Scope {0}!
		/// </summary>
		[NotNull] public static string ERROR_SCOPE_DOWNLOAD([NotNull] object arg0) { return RC.GetStr("ERROR_SCOPE_DOWNLOAD", new object[]{arg0}); }
		/// <summary>
		/// Scope Name is empty
		/// </summary>
		[NotNull] public static string ERROR_SCOPE_NAME_EMPTY { get { return RC.GetStr("ERROR_SCOPE_NAME_EMPTY"); } }
		/// <summary>
		/// Error renaming Scope {0}
		/// </summary>
		[NotNull] public static string ERROR_SCOPE_RENAME([NotNull] object arg0) { return RC.GetStr("ERROR_SCOPE_RENAME", new object[]{arg0}); }
		/// <summary>
		/// Server Response
		/// </summary>
		[NotNull] public static string ERROR_SERVER_RESPONSE { get { return RC.GetStr("ERROR_SERVER_RESPONSE"); } }
		/// <summary>
		/// Camera is not supported on this device
		/// </summary>
		[NotNull] public static string ERROR_SKETCH_CAM_NOT_SUPPORTED { get { return RC.GetStr("ERROR_SKETCH_CAM_NOT_SUPPORTED"); } }
		/// <summary>
		/// Error while syncing available profiles. Check network settings, and try again.
		/// </summary>
		[NotNull] public static string ERROR_SYNC_AVAILABLE_PROFILES { get { return RC.GetStr("ERROR_SYNC_AVAILABLE_PROFILES"); } }
		/// <summary>
		/// The sketch text must be placed on the sketch
		/// </summary>
		[NotNull] public static string ERROR_TEXT_OUT_OF_BOUNDS { get { return RC.GetStr("ERROR_TEXT_OUT_OF_BOUNDS"); } }
		/// <summary>
		/// Unable to import image
		/// </summary>
		[NotNull] public static string ERROR_UNABLE_IMPORT_IMAGE { get { return RC.GetStr("ERROR_UNABLE_IMPORT_IMAGE"); } }
		/// <summary>
		/// Unable to add item
		/// </summary>
		[NotNull] public static string ERROR_UNABLE_TO_ADD_ITEM { get { return RC.GetStr("ERROR_UNABLE_TO_ADD_ITEM"); } }
		/// <summary>
		/// Unable to delete item {0}
		/// </summary>
		[NotNull] public static string ERROR_UNABLE_TO_DELETE_ITEM([NotNull] object arg0) { return RC.GetStr("ERROR_UNABLE_TO_DELETE_ITEM", new object[]{arg0}); }
		/// <summary>
		/// Unable to download a closed or cancelled project from your web company
		/// </summary>
		[NotNull] public static string ERROR_UNABLE_TO_DOWNLOAD_A_CLOSED_OR_CANCELLED_PROJECT { get { return RC.GetStr("ERROR_UNABLE_TO_DOWNLOAD_A_CLOSED_OR_CANCELLED_PROJECT"); } }
		/// <summary>
		/// Unable to download price list
		/// </summary>
		[NotNull] public static string ERROR_UNABLE_TO_DOWNLOAD_PRICE_LIST { get { return RC.GetStr("ERROR_UNABLE_TO_DOWNLOAD_PRICE_LIST"); } }
		/// <summary>
		/// Unable to load the associated price list
		/// </summary>
		[NotNull] public static string ERROR_UNABLE_TO_LOAD_PRICE_LIST { get { return RC.GetStr("ERROR_UNABLE_TO_LOAD_PRICE_LIST"); } }
		/// <summary>
		/// Unable to locate estimate named {0} in scope {1}
		/// </summary>
		[NotNull] public static string ERROR_UNABLE_TO_LOCATE_ESTIMATE([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("ERROR_UNABLE_TO_LOCATE_ESTIMATE", new object[]{arg0, arg1}); }
		/// <summary>
		/// Unable to modify item
		/// </summary>
		[NotNull] public static string ERROR_UNABLE_TO_MODIFY_ITEM { get { return RC.GetStr("ERROR_UNABLE_TO_MODIFY_ITEM"); } }
		/// <summary>
		/// Unable to remove level
		/// </summary>
		[NotNull] public static string ERROR_UNABLE_TO_REMOVE_LEVEL { get { return RC.GetStr("ERROR_UNABLE_TO_REMOVE_LEVEL"); } }
		/// <summary>
		/// Unable to center sketch on level {0}
		/// </summary>
		[NotNull] public static string ERROR_UNABLE_TO_SET_LEVEL([NotNull] object arg0) { return RC.GetStr("ERROR_UNABLE_TO_SET_LEVEL", new object[]{arg0}); }
		/// <summary>
		/// Unable to sync item {0}
		/// </summary>
		[NotNull] public static string ERROR_UNABLE_TO_SYNC_ITEM([NotNull] object arg0) { return RC.GetStr("ERROR_UNABLE_TO_SYNC_ITEM", new object[]{arg0}); }
		/// <summary>
		/// Unable to upload item {0}
		/// </summary>
		[NotNull] public static string ERROR_UNABLE_TO_UPLOAD_ITEM([NotNull] object arg0) { return RC.GetStr("ERROR_UNABLE_TO_UPLOAD_ITEM", new object[]{arg0}); }
		/// <summary>
		/// Error loading {0}
		/// </summary>
		[NotNull] public static string ERROR_UPDATE_TASK { get { return RC.GetStr("ERROR_UPDATE_TASK"); } }
		/// <summary>
		/// Error updating project
		/// </summary>
		[NotNull] public static string ERROR_UPDATING_PROJECT { get { return RC.GetStr("ERROR_UPDATING_PROJECT"); } }
		/// <summary>
		/// You do not have the right to download this project.Please contact your web company to download this project
		/// </summary>
		[NotNull] public static string ERROR_YOU_DO_NOT_HAVE_THE_RIGHTS_TO_DOWNLOAD_THIS_PROJECT { get { return RC.GetStr("ERROR_YOU_DO_NOT_HAVE_THE_RIGHTS_TO_DOWNLOAD_THIS_PROJECT"); } }
		/// <summary>
		/// Estimate
		/// </summary>
		[NotNull] public static string ESTIMATE { get { return RC.GetStr("ESTIMATE"); } }
		/// <summary>
		/// Estimate Data
		/// </summary>
		[NotNull] public static string ESTIMATE_DATA { get { return RC.GetStr("ESTIMATE_DATA"); } }
		/// <summary>
		/// Estimate also involve over 500 person-days
		/// </summary>
		[NotNull] public static string ESTIMATE_INVOLVE_MORE_500_PERSON_DAYS { get { return RC.GetStr("ESTIMATE_INVOLVE_MORE_500_PERSON_DAYS"); } }
		/// <summary>
		/// Estimate will last more than 30 working days
		/// </summary>
		[NotNull] public static string ESTIMATE_LAST_MORE_30_WORKING_DAYS { get { return RC.GetStr("ESTIMATE_LAST_MORE_30_WORKING_DAYS"); } }
		/// <summary>
		/// Estimate Photos
		/// </summary>
		[NotNull] public static string ESTIMATE_PHOTOS { get { return RC.GetStr("ESTIMATE_PHOTOS"); } }
		/// <summary>
		/// Estimate processing error: {0}, property: {1}
		/// </summary>
		[NotNull] public static string ESTIMATE_PROCESSING_ERROR([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("ESTIMATE_PROCESSING_ERROR", new object[]{arg0, arg1}); }
		/// <summary>
		/// Estimate View
		/// </summary>
		[NotNull] public static string ESTIMATE_VIEW { get { return RC.GetStr("ESTIMATE_VIEW"); } }
		/// <summary>
		/// Estimated Onsite
		/// </summary>
		[NotNull] public static string ESTIMATED_ONSITE { get { return RC.GetStr("ESTIMATED_ONSITE"); } }
		/// <summary>
		/// Estimates
		/// </summary>
		[NotNull] public static string ESTIMATES { get { return RC.GetStr("ESTIMATES"); } }
		/// <summary>
		/// Estimator
		/// </summary>
		[NotNull] public static string ESTIMATOR { get { return RC.GetStr("ESTIMATOR"); } }
		/// <summary>
		/// Europe
		/// </summary>
		[NotNull] public static string EUROPE { get { return RC.GetStr("EUROPE"); } }
		/// <summary>
		/// Everything looks great!
		/// </summary>
		[NotNull] public static string EVERYTHING_LOOKS_GREAT { get { return RC.GetStr("EVERYTHING_LOOKS_GREAT"); } }
		/// <summary>
		/// Exceeded Max Attempts
		/// </summary>
		[NotNull] public static string EXCEEDED_MAX_ATTEMPTS { get { return RC.GetStr("EXCEEDED_MAX_ATTEMPTS"); } }
		/// <summary>
		/// Exceeded Max Fingerprint Attempts
		/// </summary>
		[NotNull] public static string EXCEEDED_MAX_FINGERPRINT_ATTEMPTS { get { return RC.GetStr("EXCEEDED_MAX_FINGERPRINT_ATTEMPTS"); } }
	}
}
