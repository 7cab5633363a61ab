using Core.Sys.NoRes;
namespace Shared.Res
{
	public partial class RS
	{
		/// <summary>
		/// Each property here is read-only and calls the lookup again on every read; nothing in
		/// this class keeps the result. Each key is a string literal, so a misspelled key compiles
		/// and only shows up when the text is fetched. This class is partial, so other keys of the
		/// same class live outside this block, and a key name must stay unique across all the
		/// parts.
		/// </summary>
		[NotNullAttribute] public static string SORT_AND_VIEW { get { return RC.GetStr("SORT_AND_VIEW"); } } //Sort & View
		[NotNullAttribute] public static string SORT_BY_FEMA_PROMPT { get { return RC.GetStr("SORT_BY_FEMA_PROMPT"); } } //Sort by FEMA sequence or visually?
		[NotNullAttribute] public static string SORT_PROJECTS_BY { get { return RC.GetStr("SORT_PROJECTS_BY"); } } //Sort Projects By:
		[NotNullAttribute] public static string SORT_VIEW_DATE_CREATED { get { return RC.GetStr("SORT_VIEW_DATE_CREATED"); } } //Date Created
		[NotNullAttribute] public static string SORT_VIEW_DATE_MODIFIED { get { return RC.GetStr("SORT_VIEW_DATE_MODIFIED"); } } //Date Modified
		[NotNullAttribute] public static string SORT_VIEW_GROUP { get { return RC.GetStr("SORT_VIEW_GROUP"); } } //Group:
		[NotNullAttribute] public static string SORT_VIEW_SORT_ORDER { get { return RC.GetStr("SORT_VIEW_SORT_ORDER"); } } //Sort Order:
		[NotNullAttribute] public static string SPACER { get { return RC.GetStr("SPACER"); } } //Spacer
		[NotNullAttribute] public static string SPECIFY_AMOUNT { get { return RC.GetStr("SPECIFY_AMOUNT"); } } //Specify Amount
		[NotNullAttribute] public static string SPEECH_RECOGNITION_NOT_AVAILABLE { get { return RC.GetStr("SPEECH_RECOGNITION_NOT_AVAILABLE"); } } //Speech recognition not supported by this phone
		[NotNullAttribute] public static string STAIRCASE_TYPE { get { return RC.GetStr("STAIRCASE_TYPE"); } } //Staircase Type:
		[NotNullAttribute] public static string STAIRCASES_IN_SKETCH { get { return RC.GetStr("STAIRCASES_IN_SKETCH"); } } //Staircases in sketch:
		[NotNullAttribute] public static string STAIRCASES_IN_SKETCH_DESCRIPTION { get { return RC.GetStr("STAIRCASES_IN_SKETCH_DESCRIPTION"); } } //Staircases in sketch description
		[NotNullAttribute] public static string STAIRS { get { return RC.GetStr("STAIRS"); } } //Stairs
		[NotNullAttribute] public static string STANDARD { get { return RC.GetStr("STANDARD"); } } //Standard
		[NotNullAttribute] public static string STATEMENT { get { return RC.GetStr("STATEMENT"); } } //Statement:
		[NotNullAttribute] public static string STEP_FLASHING { get { return RC.GetStr("STEP_FLASHING"); } } //Step Flashing
		[NotNullAttribute] public static string STICK { get { return RC.GetStr("STICK"); } } //Stick
		[NotNullAttribute] public static string STORAGE_PERMISSION_MESSAGE { get { return RC.GetStr("STORAGE_PERMISSION_MESSAGE"); } } //Jalterel needs your permission to store files in order to save.
		[NotNullAttribute] public static string STREET1 { get { return RC.GetStr("STREET1"); } } //Street1
		[NotNullAttribute] public static string STREET2 { get { return RC.GetStr("STREET2"); } } //Street2
		[NotNullAttribute] public static string STREET3 { get { return RC.GetStr("STREET3"); } } //Street3
		/// <summary>
		/// The single argument lines up with the one {0} placeholder in the sample text. If a
		/// translation gains or loses a placeholder, this signature and its callers must change
		/// with it.
		/// </summary>
		[NotNullAttribute] public static string SUBFOLDERSWITHPRICE([NotNullAttribute] object arg0) { return RC.GetStr("SUBFOLDERSWITHPRICE", arg0);} // SubFolderswith({0}) Price
		[NotNullAttribute] public static string SUBLIMITS { get { return RC.GetStr("SUBLIMITS"); } } //Sublimits
		[NotNullAttribute] public static string SUBURB_TOWN { get { return RC.GetStr("SUBURB_TOWN"); } } //Suburb/Town
		[NotNullAttribute] public static string SUGGESTED_ITEMS_CHECK_CONNECTION { get { return RC.GetStr("SUGGESTED_ITEMS_CHECK_CONNECTION"); } } //Suggested items were not loaded. Check your connection and try again.
		[NotNullAttribute] public static string SUPER_ITEM_ATTRIBUTE_DISCLAIMER { get { return RC.GetStr("SUPER_ITEM_ATTRIBUTE_DISCLAIMER"); } } //Super Item Attribute Disclaimer
		[NotNullAttribute] public static string SUPPLEMENT { get { return RC.GetStr("SUPPLEMENT"); } } //Supplement
		[NotNullAttribute] public static string SUPPLEMENT_OR_CORRECTION { get { return RC.GetStr("SUPPLEMENT_OR_CORRECTION"); } } //Supplement or Correction
		[NotNullAttribute] public static string SUPPORT { get { return RC.GetStr("SUPPORT"); } } //Support
		[NotNullAttribute] public static string SUPPORT_HISTORY { get { return RC.GetStr("SUPPORT_HISTORY"); } } //Support History
		[NotNullAttribute] public static string SYNC { get { return RC.GetStr("SYNC"); } } //Sync
		[NotNullAttribute] public static string SYNC_DATA_IN_PROGRESS { get { return RC.GetStr("SYNC_DATA_IN_PROGRESS"); } } //Sync Data In Progress
		[NotNullAttribute] public static string SYNC_GLOBAL_DATA { get { return RC.GetStr("SYNC_GLOBAL_DATA"); } } //Sync Global Data
		[NotNullAttribute] public static string SYNC_PROJECT { get { return RC.GetStr("SYNC_PROJECT"); } } //Sync Project
		[NotNullAttribute] public static string SYNC_SELECTED { get { return RC.GetStr("SYNC_SELECTED"); } } //Sync Selected
		[NotNullAttribute] public static string SYNCING_AVAILABLE_PROFILES { get { return RC.GetStr("SYNCING_AVAILABLE_PROFILES"); } } //Syncing available profiles...
		[NotNullAttribute] public static string SYNCING_DATA { get { return RC.GetStr("SYNCING_DATA"); } } //Syncing Data...
		[NotNullAttribute] public static string SYNCING_PROFILES { get { return RC.GetStr("SYNCING_PROFILES"); } } //Syncing Profiles...
		[NotNullAttribute] public static string SYSTEM_ERROR_OCCURED { get { return RC.GetStr("SYSTEM_ERROR_OCCURED"); } } //System error occurred.
		[NotNullAttribute] public static string TAKE_OWNERSHIP { get { return RC.GetStr("TAKE_OWNERSHIP"); } } //Take Ownership
		[NotNullAttribute] public static string TAKEN_BY { get { return RC.GetStr("TAKEN_BY"); } } //Taken by:
		[NotNullAttribute] public static string TALL_WALL_HEIGHT { get { return RC.GetStr("TALL_WALL_HEIGHT"); } } //Tall Wall Height
		[NotNullAttribute] public static string TAP_ADD_FOLDER { get { return RC.GetStr("TAP_ADD_FOLDER"); } } //Tap to add folders
		[NotNullAttribute] public static string TAP_FOLDER_SEARCH_ITEMS { get { return RC.GetStr("TAP_FOLDER_SEARCH_ITEMS"); } } //Tap a folder to search items
		[NotNullAttribute] public static string TAP_LINE_ITEM_EDIT { get { return RC.GetStr("TAP_LINE_ITEM_EDIT"); } } //Tap line item to edit
		[NotNullAttribute] public static string TAP_MULTIPLE_LEVELS_OR_ROOMS { get { return RC.GetStr("TAP_MULTIPLE_LEVELS_OR_ROOMS"); } } //Tap here if the building has multiple levels or rooms
		[NotNullAttribute] public static string TAX_ID_NUMBER { get { return RC.GetStr("TAX_ID_NUMBER"); } } //Tax ID Number
		[NotNullAttribute] public static string TAX_JURISDICTION { get { return RC.GetStr("TAX_JURISDICTION"); } } //Tax Jurisdiction
		[NotNullAttribute] public static string TAXABLE { get { return RC.GetStr("TAXABLE"); } } //Taxable
		[NotNullAttribute] public static string TERRAIN { get { return RC.GetStr("TERRAIN"); } } //Terrain
		[NotNullAttribute] public static string TERRITORY { get { return RC.GetStr("TERRITORY"); } } //Territory
		[NotNullAttribute] public static string TEST { get { return RC.GetStr("TEST"); } } //Test
		[NotNullAttribute] public static string TEST_FOR_ASBESTOS_REQUIRED { get { return RC.GetStr("TEST_FOR_ASBESTOS_REQUIRED"); } } //Test for Asbestos Required
		[NotNullAttribute] public static string TEXT_NOTE { get { return RC.GetStr("TEXT_NOTE"); } } //Text note
		[NotNullAttribute] public static string THANK_YOU { get { return RC.GetStr("THANK_YOU"); } } //Thank you
		[NotNullAttribute] public static string THE_COMPANY_NAME_FIELD_CANNOT_BE_BLANK { get { return RC.GetStr("THE_COMPANY_NAME_FIELD_CANNOT_BE_BLANK"); } } //The Company Name field cannot be blank.
		[NotNullAttribute] public static string THE_EMAIL_FIELD_CANNOT_BE_BLANK { get { return RC.GetStr("THE_EMAIL_FIELD_CANNOT_BE_BLANK"); } } //The Email field cannot be blank.
		[NotNullAttribute] public static string THE_ENTERED_NAME_ALREADY_EXISTS { get { return RC.GetStr("THE_ENTERED_NAME_ALREADY_EXISTS"); } } //The entered name already exists.
		[NotNullAttribute] public static string THE_LIST_VIEW_BYPASSES_THE_FLOORPLAN { get { return RC.GetStr("THE_LIST_VIEW_BYPASSES_THE_FLOORPLAN"); } } //The "List View" bypasses the floorplan and is best suited for entering non-room measurements such as garages, decks, or exterior siding.
		[NotNullAttribute] public static string THE_PROVINCE_FIELD_CANNOT_BE_BLANK { get { return RC.GetStr("THE_PROVINCE_FIELD_CANNOT_BE_BLANK"); } } //The Province field cannot be blank.
		[NotNullAttribute] public static string THE_STATE_FIELD_CANNOT_BE_BLANK { get { return RC.GetStr("THE_STATE_FIELD_CANNOT_BE_BLANK"); } } //The State field cannot be blank.
		[NotNullAttribute] public static string THE_TRADITIONAL_SKETCH_VIEW_MAKES_IT_EASY { get { return RC.GetStr("THE_TRADITIONAL_SKETCH_VIEW_MAKES_IT_EASY"); } } //The "Traditional Sketch View" makes it easy to draw out building in detail - the whole building, or each room, and is best suited for complicated floorplans.
		[NotNullAttribute] public static string THE_USER_NAME_FIELD_CANNOT_BE_BLANK { get { return RC.GetStr("THE_USER_NAME_FIELD_CANNOT_BE_BLANK"); } } //The User Name field cannot be blank.
		[NotNullAttribute] public static string THE_XACTNET_ADDRESS_FIELD_CANNOT_BE_BLANK { get { return RC.GetStr("THE_XACTNET_ADDRESS_FIELD_CANNOT_BE_BLANK"); } } //The Xactnet Address field cannot be blank.
		/// <summary>
		/// The key string keeps the dots from the resource key, while the property name spells each
		/// dot as DOT because a C# identifier cannot contain a dot. Renaming the property is safe,
		/// but the quoted key must still match the stored key character for character. The trailing
		/// sample text is about an address being unavailable, not about the reserved addresses the
		/// name lists.
		/// </summary>
		[NotNullAttribute] public static string THE_XACTNET_ADDRESSES_XACTNETDOTHOME_AND_FENDANEXDOTHOME_ARE_RESERVED { get { return RC.GetStr("THE_XACTNET_ADDRESSES_XACTNET.HOME_AND_FENDANEX.HOME_ARE_RESERVED"); } } //The specified Xactnet address is not available. Please enter a different one.
		[NotNullAttribute] public static string THIS_PROJECT_HAS_BEEN_CLOSED { get { return RC.GetStr("THIS_PROJECT_HAS_BEEN_CLOSED"); } } //This project has been closed due to "Other"
		[NotNullAttribute] public static string THREE_QUARTER { get { return RC.GetStr("THREE_QUARTER"); } } //Three Quarter
		[NotNullAttribute] public static string TIPS { get { return RC.GetStr("TIPS"); } } //Tips
		/// <summary>
		/// This key carries no sample text comment, unlike its neighbours.
		/// </summary>
		[NotNullAttribute] public static string TITLE { get { return RC.GetStr("TITLE"); } }
		[NotNullAttribute] public static string TO_LABEL { get { return RC.GetStr("TO_LABEL"); } } //To:
		[NotNullAttribute] public static string TODAY { get { return RC.GetStr("TODAY"); } } //Today
		[NotNullAttribute] public static string TOTAL { get { return RC.GetStr("TOTAL"); } } //Total:
		[NotNullAttribute] public static string TOTAL_HEIGHT { get { return RC.GetStr("TOTAL_HEIGHT"); } } //Total Height
		[NotNullAttribute] public static string TOTAL_HIP_LEN { get { return RC.GetStr("TOTAL_HIP_LEN"); } } //Total Hip Length
		[NotNullAttribute] public static string TOTAL_REMOVE_PRICE { get { return RC.GetStr("TOTAL_REMOVE_PRICE"); } } //Total Remove Price
		[NotNullAttribute] public static string TOTAL_REPLACE_PRICE { get { return RC.GetStr("TOTAL_REPLACE_PRICE"); } } //Total Replace Price
		[NotNullAttribute] public static string TOTAL_RIDGE_LEN { get { return RC.GetStr("TOTAL_RIDGE_LEN"); } } //Total Ridge Length
		[NotNullAttribute] public static string TOTAL_VAL_LEN { get { return RC.GetStr("TOTAL_VAL_LEN"); } } //Total Valley Length
		[NotNullAttribute] public static string TOTALS { get { return RC.GetStr("TOTALS"); } } //Totals
		[NotNullAttribute] public static string TRAFFIC { get { return RC.GetStr("TRAFFIC"); } } //Traffic
		[NotNullAttribute] public static string TRAY { get { return RC.GetStr("TRAY"); } } //Tray
		[NotNullAttribute] public static string TRIPLE { get { return RC.GetStr("TRIPLE"); } } //Triple
		[NotNullAttribute] public static string TRUSS { get { return RC.GetStr("TRUSS"); } } //Truss
		[NotNullAttribute] public static string TTL_MACRO_ERROR { get { return RC.GetStr("TTL_MACRO_ERROR"); } } //Macro Error
		[NotNullAttribute] public static string TTL_PL_DOWNLOAD_ERROR { get { return RC.GetStr("TTL_PL_DOWNLOAD_ERROR"); } } //Price List Download Error
		[NotNullAttribute] public static string TURRET { get { return RC.GetStr("TURRET"); } } //Turret
		[NotNullAttribute] public static string TYPE { get { return RC.GetStr("TYPE"); } } //Type:
		[NotNullAttribute] public static string TYPE_OF_ESTIMATE { get { return RC.GetStr("TYPE_OF_ESTIMATE"); } } //Type of Estimate
		[NotNullAttribute] public static string TYPE_OF_LOSS { get { return RC.GetStr("TYPE_OF_LOSS"); } } //Type of Loss
		[NotNullAttribute] public static string UNABLE_CONNECT_INTERNET { get { return RC.GetStr("UNABLE_CONNECT_INTERNET"); } } //Unable to connect to the internet. Please try again later.
		[NotNullAttribute] public static string UNABLE_TO_OBTAIN_CURRENT_LOCATION { get { return RC.GetStr("UNABLE_TO_OBTAIN_CURRENT_LOCATION"); } } //Unable to obtain current location.
		/// <summary>
		/// arg0 lines up with the {0} after the colon in the sample text. Because the parameter is
		/// object, any value compiles here, so the caller decides what reaches the message.
		/// </summary>
		[NotNullAttribute] public static string UNABLE_TO_RETRIEVE_MACRO([NotNullAttribute] object arg0) { return RC.GetStr("UNABLE_TO_RETRIEVE_MACRO", arg0);} // Unable to retrieve macro: {0}
		[NotNullAttribute] public static string UNABLE_TO_ZIP { get { return RC.GetStr("UNABLE_TO_ZIP"); } } //Unable to zip
		[NotNullAttribute] public static string UNABLE_VIEW_EDIT { get { return RC.GetStr("UNABLE_VIEW_EDIT"); } } //Unable to View or Edit a Project when Not an Owner
		[NotNullAttribute] public static string UNDO { get { return RC.GetStr("UNDO"); } } //Undo
		[NotNullAttribute] public static string UNIT { get { return RC.GetStr("UNIT"); } } //Unit
		[NotNullAttribute] public static string UNIT_PRICE_WITH_TAX { get { return RC.GetStr("UNIT_PRICE_WITH_TAX"); } } //Unit Price w/ Tax
		[NotNullAttribute] public static string UNKNOWN { get { return RC.GetStr("UNKNOWN"); } } //Unknown
		[NotNullAttribute] public static string UNLOCK { get { return RC.GetStr("UNLOCK"); } } //Unlock
		[NotNullAttribute] public static string UNLOCKED { get { return RC.GetStr("UNLOCKED"); } } //Unlocked
		[NotNullAttribute] public static string UPDATE_FORM { get { return RC.GetStr("UPDATE_FORM"); } } //Update Form
		[NotNullAttribute] public static string UPDATE_NOW { get { return RC.GetStr("UPDATE_NOW"); } } //Update Now
		[NotNullAttribute] public static string UPDATE_REQUIRED { get { return RC.GetStr("UPDATE_REQUIRED"); } } //Update Required
		[NotNullAttribute] public static string UPDATING_CLOUD_DATA { get { return RC.GetStr("UPDATING_CLOUD_DATA"); } } //Updating Cloud Data...
		[NotNullAttribute] public static string UPLOAD { get { return RC.GetStr("UPLOAD"); } } //Upload
		[NotNullAttribute] public static string UPLOAD_ATTACHMENT { get { return RC.GetStr("UPLOAD_ATTACHMENT"); } } //Upload Attachment
		/// <summary>
		/// Argument order follows the sample text. arg0 fills {0}, the current attempt, and arg1
		/// fills {1}, the total. For example, 2 and 3 line up with "Upload attempt 2 of 3".
		/// Swapping the arguments at a call site would not be caught by the compiler, since both
		/// are object.
		/// </summary>
		[NotNullAttribute] public static string UPLOAD_ATTEMPT([NotNullAttribute] object arg0,[NotNullAttribute] object arg1) { return RC.GetStr("UPLOAD_ATTEMPT", arg0,arg1);} // Upload attempt {0} of {1}
		/// <summary>
		/// The sample text differs from the key name, "File upload failed" rather than plain upload
		/// failed. Search by key, not by the English wording, when looking for uses.
		/// </summary>
		[NotNullAttribute] public static string UPLOAD_FAILED { get { return RC.GetStr("UPLOAD_FAILED"); } } //File upload failed
		[NotNullAttribute] public static string UPLOAD_FORM_ATTACHMENT { get { return RC.GetStr("UPLOAD_FORM_ATTACHMENT"); } } //Upload Form Attachment
		[NotNullAttribute] public static string UPLOAD_IMAGE { get { return RC.GetStr("UPLOAD_IMAGE"); } } //Upload Image
		/// <summary>
		/// The sample text is the same as UPLOAD above, but this is a separate key, so the two
		/// labels can be translated differently. Do not merge them without checking every
		/// translation.
		/// </summary>
		[NotNullAttribute] public static string UPLOAD_LBL { get { return RC.GetStr("UPLOAD_LBL"); } } //Upload
		[NotNullAttribute] public static string UPLOAD_OR_ATTACH_UNLINKED_PHOTOS { get { return RC.GetStr("UPLOAD_OR_ATTACH_UNLINKED_PHOTOS"); } } //Upload or attach these unlinked photos now?
		[NotNullAttribute] public static string UPLOAD_OR_ATTACH_UNLINKED_VIDEOS { get { return RC.GetStr("UPLOAD_OR_ATTACH_UNLINKED_VIDEOS"); } } //Upload or attach these unlinked videos now?
		[NotNullAttribute] public static string UPLOAD_VIDEO { get { return RC.GetStr("UPLOAD_VIDEO"); } } //Upload Video
		[NotNullAttribute] public static string UPLOAD_VOICE_NOTE { get { return RC.GetStr("UPLOAD_VOICE_NOTE"); } } //Upload Voice Note
		[NotNullAttribute] public static string UPLOADED { get { return RC.GetStr("UPLOADED"); } } //Uploaded
		[NotNullAttribute] public static string UPLOADING { get { return RC.GetStr("UPLOADING"); } } //Uploading...
		[NotNullAttribute] public static string URL_INVALID { get { return RC.GetStr("URL_INVALID"); } } //Invalid URL
		[NotNullAttribute] public static string GARDERA_PROJECT_COUNT_EXCEEDED { get { return RC.GetStr("GARDERA_PROJECT_COUNT_EXCEEDED"); } } //GARDERA Project Limit Exceeded
		[NotNullAttribute] public static string USE_CURRENT_LOCATION { get { return RC.GetStr("USE_CURRENT_LOCATION"); } } //Use Current Location
		[NotNullAttribute] public static string USE_GPS_PRICE_LIST { get { return RC.GetStr("USE_GPS_PRICE_LIST"); } } //Use your GPS smartphone location to a price list
		[NotNullAttribute] public static string USE_TAPE_MEASURE { get { return RC.GetStr("USE_TAPE_MEASURE"); } } //Use Tape Measure
		[NotNullAttribute] public static string USR { get { return RC.GetStr("USR"); } } //Usr
		[NotNullAttribute] public static string VALLEY { get { return RC.GetStr("VALLEY"); } } //Valley
		[NotNullAttribute] public static string VERIFY_IMAGES_UPLOADED_COMPLETELY { get { return RC.GetStr("VERIFY_IMAGES_UPLOADED_COMPLETELY"); } } //Please verify that all files were uploaded completely.
		[NotNullAttribute] public static string VERIFY_MEASUREMENTS { get { return RC.GetStr("VERIFY_MEASUREMENTS"); } } //Verify Measurements
		/// <summary>
		/// The sample text is identical to the images key above. The keys stay separate so each
		/// media type can carry its own translation.
		/// </summary>
		[NotNullAttribute] public static string VERIFY_VIDEOS_UPLOADED_COMPLETELY { get { return RC.GetStr("VERIFY_VIDEOS_UPLOADED_COMPLETELY"); } } //Please verify that all files were uploaded completely.
		[NotNullAttribute] public static string VERTEX { get { return RC.GetStr("VERTEX"); } } //Vertex
		[NotNullAttribute] public static string VIDEO { get { return RC.GetStr("VIDEO"); } } //Video
		[NotNullAttribute] public static string VIDEO_STILL_PROCESSING { get { return RC.GetStr("VIDEO_STILL_PROCESSING"); } } //Your video is still processing . . .
		[NotNullAttribute] public static string VIEW { get { return RC.GetStr("VIEW"); } } //View
		[NotNullAttribute] public static string VIEW_PROJECTS_BY { get { return RC.GetStr("VIEW_PROJECTS_BY"); } } //View Projects By:
		[NotNullAttribute] public static string VIEW_SUMMARY { get { return RC.GetStr("VIEW_SUMMARY"); } } //View Summary
		[NotNullAttribute] public static string VIEWS { get { return RC.GetStr("VIEWS"); } } //Views
		[NotNullAttribute] public static string VIOLATION { get { return RC.GetStr("VIOLATION"); } } //Violation
		/// <summary>
		/// The key says violation, but the sample text says validation. The same holds for the two
		/// keys that follow.
		/// </summary>
		[NotNullAttribute] public static string VIOLATION_IGNORED { get { return RC.GetStr("VIOLATION_IGNORED"); } } //Validation Ignored - Project Can Be Synced With Errors
		[NotNullAttribute] public static string VIOLATION_REQUIRES_ATTENTION { get { return RC.GetStr("VIOLATION_REQUIRES_ATTENTION"); } } //Validation Issue - Project Requires Attention
		[NotNullAttribute] public static string VIOLATIONS { get { return RC.GetStr("VIOLATIONS"); } } //Validation Issues
		[NotNullAttribute] public static string VOICE_PHONE { get { return RC.GetStr("VOICE_PHONE"); } } //Voice Phone
		[NotNullAttribute] public static string VOLUME { get { return RC.GetStr("VOLUME"); } } //Volume
		[NotNullAttribute] public static string WARNING { get { return RC.GetStr("WARNING"); } } //Warning
		[NotNullAttribute] public static string WATER_CATEGORY { get { return RC.GetStr("WATER_CATEGORY"); } } //Water Category
		[NotNullAttribute] public static string WATER_CLASS { get { return RC.GetStr("WATER_CLASS"); } } //Water Class
		[NotNullAttribute] public static string WEATHER { get { return RC.GetStr("WEATHER"); } } //Weather
		[NotNullAttribute] public static string WIDEST_WALL { get { return RC.GetStr("WIDEST_WALL"); } } //Widest Wall
		[NotNullAttribute] public static string WIDTH { get { return RC.GetStr("WIDTH"); } } //Width
		[NotNullAttribute] public static string WIFI_SYNC_ONLY_CHANGE_IN_SETTINGS { get { return RC.GetStr("WIFI_SYNC_ONLY_CHANGE_IN_SETTINGS"); } } //You may change this setting in the settings menu.
		/// <summary>
		/// The sample text ends with a trailing space, which suggests it is shown next to another
		/// text such as the change-in-settings note above. Check any translation for the same
		/// spacing.
		/// </summary>
		[NotNullAttribute] public static string WIFI_SYNC_ONLY_IS_ON_BYPASS_QUESTION { get { return RC.GetStr("WIFI_SYNC_ONLY_IS_ON_BYPASS_QUESTION"); } } //The sync action you are attempting requires a data connection but your Wi-Fi Only option is set to on. 
		[NotNullAttribute] public static string WOP_POS_END_TO_END { get { return RC.GetStr("WOP_POS_END_TO_END"); } } //Treads and risers touch both sides of the wall
		/// <summary>
		/// The sample texts of this key and the next describe where treads and risers meet a wall.
		/// Keep the four positional keys together, since they read as one set of choices.
		/// </summary>
		[NotNullAttribute] public static string WOP_POS_MISSING_ABOVE_STAIR { get { return RC.GetStr("WOP_POS_MISSING_ABOVE_STAIR"); } } //Tread and rise touch only ones side of the wall no risers against wall
		[NotNullAttribute] public static string WOP_POS_MISSING_BELOW_STAIR { get { return RC.GetStr("WOP_POS_MISSING_BELOW_STAIR"); } } //Tread and riser touch one side of the wall only riser along wall
		[NotNullAttribute] public static string WOP_POS_STANDARD { get { return RC.GetStr("WOP_POS_STANDARD"); } } //Treads and risers both have back at wall.
		[NotNullAttribute] public static string WOULD_YOU_LIKE_TO_MAKE_A_COPY_BEFORE_DELETED { get { return RC.GetStr("WOULD_YOU_LIKE_TO_MAKE_A_COPY_BEFORE_DELETED"); } } //Would you like to make a copy of the project before deletion?
		/// <summary>
		/// arg0 lines up with {0} at the start of the sample text. The same one-argument shape is
		/// used by the closed, photo and video counterparts below.
		/// </summary>
		[NotNullAttribute] public static string X_IS_NOW_CANCELLED([NotNullAttribute] object arg0) { return RC.GetStr("X_IS_NOW_CANCELLED", arg0);} // {0} is now Cancelled.
		[NotNullAttribute] public static string X_IS_NOW_CLOSED([NotNullAttribute] object arg0) { return RC.GetStr("X_IS_NOW_CLOSED", arg0);} // {0} is now Closed
		/// <summary>
		/// arg0 lines up with the count in {0}. The sample text uses the plural form for every
		/// value, including 1 and 0.
		/// </summary>
		[NotNullAttribute] public static string X_PHOTOS([NotNullAttribute] object arg0) { return RC.GetStr("X_PHOTOS", arg0);} // {0} Photos
		[NotNullAttribute] public static string X_VIDEOS([NotNullAttribute] object arg0) { return RC.GetStr("X_VIDEOS", arg0);} // {0} Videos
		[NotNullAttribute] public static string XACTCONTENTS { get { return RC.GetStr("XACTCONTENTS"); } } //XactContents
		[NotNullAttribute] public static string JALTEREL_HELP { get { return RC.GetStr("JALTEREL_HELP"); } } //Jalterel Help
		/// <summary>
		/// arg0 lines up with {0}, the character limit shown to the user. The limit is passed in by
		/// the caller rather than fixed in the text, so the message and the check that enforces the
		/// limit stay in step only if the caller passes the same number.
		/// </summary>
		[NotNullAttribute] public static string XACTNET_ADDRESS_CANNOT_BE_LONGER_THAN_X_CHARACTERS([NotNullAttribute] object arg0) { return RC.GetStr("XACTNET_ADDRESS_CANNOT_BE_LONGER_THAN_X_CHARACTERS", arg0);} // Xactnet address cannot be longer than {0} characters.
		[NotNullAttribute] public static string XACTNET_ADDRESSES_MUST_CONTAIN_AT_LEAST_ONE_ALPHABETIC_CHARACTER { get { return RC.GetStr("XACTNET_ADDRESSES_MUST_CONTAIN_AT_LEAST_ONE_ALPHABETIC_CHARACTER"); } } //The specified Xactnet address must contain at least one alphabetic character. Please enter a different one.
		/// <summary>
		/// This key sits outside the alphabetical run that the rest of the block follows. Place new
		/// keys by key name and check here for duplicates.
		/// </summary>
		[NotNullAttribute] public static string FENDANEX_ID { get { return RC.GetStr("FENDANEX_ID"); } } //FendaNex ID
	}
}
