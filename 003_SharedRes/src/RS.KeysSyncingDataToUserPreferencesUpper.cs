using System;
using System.Diagnostics;
using Core.Sys.NoRes;

namespace Shared.Res
{
    /// <summary>Shared.Res localized string resources</summary>
    public static partial class RS
    {
        /// <summary>
        /// Text for the button to indicate data is being synced
        /// </summary>
        [NotNull]
        public static string SYNCING_DATA => RC.GetStr("SYNCING_DATA");

        /// <summary>
        /// Text for label that indicates that profile is syncing
        /// </summary>
        [NotNull]
        public static string SYNCING_PROFILE([NotNull] object arg0) => RC.GetStr("SYNCING_PROFILE",arg0);

        /// <summary>
        /// Text for label that indicates that profiles are syncing
        /// </summary>
        [NotNull]
        public static string SYNCING_PROFILES => RC.GetStr("SYNCING_PROFILES");

        /// <summary>
        /// Text for the sync timeout dialog title
        /// </summary>
        [NotNull]
        public static string SYNCING_TOO_LONG => RC.GetStr("SYNCING_TOO_LONG");

        /// <summary>
        /// Error message: "A system error has occurred. Please contact customer support for assistance."
        /// </summary>
        [NotNull]
        public static string SYSTEM_ERROR_OCCURED => RC.GetStr("SYSTEM_ERROR_OCCURED");

        /// <summary>
        /// Button text for macros
        /// </summary>
        [NotNull]
        public static string TAB_MACROS => RC.GetStr("TAB_MACROS");

        /// <summary>
        /// Text on button in Price List menu
        /// </summary>
        [NotNull]
        public static string TAB_PRICE_LIST => RC.GetStr("TAB_PRICE_LIST");

        /// <summary>
        /// Text for the Contents Tab button
        /// </summary>
        [NotNull]
        public static string TAB_ZALDERIX => RC.GetStr("TAB_ZALDERIX");

        /// <summary>
        /// Text for Claim Information field label
        /// </summary>
        [NotNull]
        public static string TAKE_OWNERSHIP => RC.GetStr("TAKE_OWNERSHIP");

        /// <summary>
        /// Text for Claim Information field label
        /// </summary>
        [NotNull]
        public static string TAKEN_BY => RC.GetStr("TAKEN_BY");

        /// <summary>
        /// Label text for room wall height toggle
        /// </summary>
        [NotNull]
        public static string TALL_WALL_HEIGHT => RC.GetStr("TALL_WALL_HEIGHT");

        /// <summary>
        /// Text for hint to tell customer they can grab items from Active Folder and drag them down into subfolders
        /// </summary>
        [NotNull]
        public static string TAP_ADD_FOLDER => RC.GetStr("TAP_ADD_FOLDER");

        /// <summary>
        /// Text for hint to search items in folders tab
        /// </summary>
        [NotNull]
        public static string TAP_FOLDER_SEARCH_ITEMS => RC.GetStr("TAP_FOLDER_SEARCH_ITEMS");

        /// <summary>
        /// Hint asking user to select image to annotate
        /// </summary>
        [NotNull]
        public static string TAP_IMAGE_TO_ANNOTATE => RC.GetStr("TAP_IMAGE_TO_ANNOTATE");

        /// <summary>
        /// Text for tooltip hint to tap to access item info
        /// </summary>
        [NotNull]
        public static string TAP_LINE_ITEM_EDIT => RC.GetStr("TAP_LINE_ITEM_EDIT");

        /// <summary>
        /// Informative text 'Tap + to add multiple'
        /// </summary>
        [NotNull]
        public static string TAP_MULTIPLE_LEVELS_OR_ROOMS => RC.GetStr("TAP_MULTIPLE_LEVELS_OR_ROOMS");

        /// <summary>
        /// Text for Tap button to continue
        /// </summary>
        [NotNull]
        public static string TAP_TO_CONTINUE => RC.GetStr("TAP_TO_CONTINUE");

        /// <summary>
        /// Text for the 'tap here' button
        /// </summary>
        [NotNull]
        public static string TAP_TO_LOGIN => RC.GetStr("TAP_TO_LOGIN");

        /// <summary>
        /// Text for the Start Measure button
        /// </summary>
        [NotNull]
        public static string TAP_TO_MEASURE => RC.GetStr("TAP_TO_MEASURE");

        /// <summary>
        /// Text for the Selecting text button.
        /// </summary>
        [NotNull]
        public static string TAP_TO_SELECT_IMAGE => RC.GetStr("TAP_TO_SELECT_IMAGE");

        /// <summary>
        /// Text for line in to-do item for description of to-do list 
        /// </summary>
        [NotNull]
        public static string TASK_BYLINE([NotNull] object arg0, [NotNull] object arg1) => RC.GetStr("TASK_BYLINE",arg0, arg1);

        /// <summary>
        /// Text for label/button to mark contact initiated
        /// </summary>
        [NotNull]
        public static string TASK_CONTACTED => RC.GetStr("TASK_CONTACTED");

        /// <summary>
        /// Text for to-do subtext for due dates
        /// </summary>
        [NotNull]
        public static string TASK_DUE([NotNull] object arg0, [NotNull] object arg1) => RC.GetStr("TASK_DUE",arg0, arg1);

        /// <summary>
        /// Text for label that indicates fulfillment has been assigned
        /// </summary>
        [NotNull]
        public static string TASK_FULFILLMENT_ASSIGNED => RC.GetStr("TASK_FULFILLMENT_ASSIGNED");

        /// <summary>
        /// Text for label/button to mark inspection as performed
        /// </summary>
        [NotNull]
        public static string TASK_INSPECTION_PERFORMED => RC.GetStr("TASK_INSPECTION_PERFORMED");

        /// <summary>
        /// Text for label/button to mark inspection as scheduled
        /// </summary>
        [NotNull]
        public static string TASK_INSPECTION_SCHEDULED => RC.GetStr("TASK_INSPECTION_SCHEDULED");

        /// <summary>
        /// Text for label/button to mark payment received
        /// </summary>
        [NotNull]
        public static string TASK_PROCESS_PAYMENTS => RC.GetStr("TASK_PROCESS_PAYMENTS");

        /// <summary>
        /// Text for label/button to mark reinspection as performed
        /// </summary>
        [NotNull]
        public static string TASK_REINSPECTION_PERFORMED => RC.GetStr("TASK_REINSPECTION_PERFORMED");

        /// <summary>
        /// Text for label/button to mark reinspection as scheduled
        /// </summary>
        [NotNull]
        public static string TASK_REINSPECTION_SCHEDULED => RC.GetStr("TASK_REINSPECTION_SCHEDULED");

        /// <summary>
        /// Text for label/button to mark work complete
        /// </summary>
        [NotNull]
        public static string TASK_SUBMIT_COMPLETION => RC.GetStr("TASK_SUBMIT_COMPLETION");

        /// <summary>
        /// Text for label/button to mark invoice as submitted
        /// </summary>
        [NotNull]
        public static string TASK_SUBMIT_INVOICE => RC.GetStr("TASK_SUBMIT_INVOICE");

        /// <summary>
        /// To-do label indicating work has been completed
        /// </summary>
        [NotNull]
        public static string TASK_WORK_COMPLETED => RC.GetStr("TASK_WORK_COMPLETED");

        /// <summary>
        /// Text for label/button to mark work as scheduled
        /// </summary>
        [NotNull]
        public static string TASK_WORK_SCHEDULED => RC.GetStr("TASK_WORK_SCHEDULED");

        /// <summary>
        /// Text for label/button to mark work as started
        /// </summary>
        [NotNull]
        public static string TASK_WORK_STARTED => RC.GetStr("TASK_WORK_STARTED");

        /// <summary>
        /// Text for TASKS header
        /// </summary>
        [NotNull]
        public static string TASKS => RC.GetStr("TASKS");

        /// <summary>
        /// Localization string for "TAX"
        /// </summary>
        [NotNull]
        public static string TAX => RC.GetStr("TAX");

        /// <summary>
        /// Label for the tax id number shown on invoices
        /// </summary>
        [NotNull]
        public static string TAX_ID_NUMBER => RC.GetStr("TAX_ID_NUMBER");

        /// <summary>
        /// Text for tax field in settings
        /// </summary>
        [NotNull]
        public static string TAX_JURISDICTION => RC.GetStr("TAX_JURISDICTION");

        /// <summary>
        /// Text for switch to tag an item as taxable
        /// </summary>
        [NotNull]
        public static string TAXABLE => RC.GetStr("TAXABLE");

        /// <summary>
        /// Error message: "Template is Required"
        /// </summary>
        [NotNull]
        public static string TEMPLATE_IS_REQUIRED => RC.GetStr("TEMPLATE_IS_REQUIRED");

        /// <summary>
        /// Placeholder text for the 'Terrain' label on the photo tags list (aka the 'type' of the photo).
        /// </summary>
        [NotNull]
        public static string TERRAIN => RC.GetStr("TERRAIN");

        /// <summary>
        /// Localization string for "TERRITORY"
        /// </summary>
        [NotNull]
        public static string TERRITORY => RC.GetStr("TERRITORY");

        /// <summary>
        /// test
        /// </summary>
        [NotNull]
        public static string TEST => RC.GetStr("TEST");

        /// <summary>
        /// Text for checklist item in to-do list
        /// </summary>
        [NotNull]
        public static string TEST_FOR_ASBESTOS_REQUIRED => RC.GetStr("TEST_FOR_ASBESTOS_REQUIRED");

        /// <summary>
        /// UI Text for Textual Note
        /// </summary>
        [NotNull]
        public static string TEXT_NOTE => RC.GetStr("TEXT_NOTE");

        /// <summary>
        /// Text for to-do header 
        /// </summary>
        [NotNull]
        public static string THANK_YOU => RC.GetStr("THANK_YOU");

        /// <summary>
        /// Text for the validation message.
        /// </summary>
        [NotNull]
        public static string THE_ADDRESS_FIELD_CANNOT_BE_BLANK => RC.GetStr("THE_ADDRESS_FIELD_CANNOT_BE_BLANK");

        /// <summary>
        /// Text for the validation message.
        /// </summary>
        [NotNull]
        public static string THE_CITY_FIELD_CANNOT_BE_BLANK => RC.GetStr("THE_CITY_FIELD_CANNOT_BE_BLANK");

        /// <summary>
        /// Text for the validation message.
        /// </summary>
        [NotNull]
        public static string THE_COMPANY_NAME_FIELD_CANNOT_BE_BLANK => RC.GetStr("THE_COMPANY_NAME_FIELD_CANNOT_BE_BLANK");

        /// <summary>
        /// Text for the validation message.
        /// </summary>
        [NotNull]
        public static string THE_COUNTY_FIELD_CANNOT_BE_BLANK => RC.GetStr("THE_COUNTY_FIELD_CANNOT_BE_BLANK");

        /// <summary>
        /// Error message when the Doc Code used in Line Items is needed to be unique
        /// </summary>
        [NotNull]
        public static string THE_DOC_CODE_NEEDS_TO_BE_UNIQUE => RC.GetStr("THE_DOC_CODE_NEEDS_TO_BE_UNIQUE");

        /// <summary>
        /// Text for the validation message.
        /// </summary>
        [NotNull]
        public static string THE_EMAIL_FIELD_CANNOT_BE_BLANK => RC.GetStr("THE_EMAIL_FIELD_CANNOT_BE_BLANK");

        /// <summary>
        /// Text for the message error when you entered a name that already exists.
        /// </summary>
        [NotNull]
        public static string THE_ENTERED_NAME_ALREADY_EXISTS => RC.GetStr("THE_ENTERED_NAME_ALREADY_EXISTS");

        /// <summary>
        /// Error message when the Level Code used in Line Items is needed to be unique
        /// </summary>
        [NotNull]
        public static string THE_LEVEL_CODE_NEEDS_TO_BE_UNIQUE => RC.GetStr("THE_LEVEL_CODE_NEEDS_TO_BE_UNIQUE");

        /// <summary>
        /// Text for guide line pointing to the list view of conent items
        /// </summary>
        [NotNull]
        public static string THE_LIST_VIEW_BYPASSES_THE_FLOORPLAN => RC.GetStr("THE_LIST_VIEW_BYPASSES_THE_FLOORPLAN");

        /// <summary>
        /// Text for the validation message.
        /// </summary>
        [NotNull]
        public static string THE_PROVINCE_FIELD_CANNOT_BE_BLANK => RC.GetStr("THE_PROVINCE_FIELD_CANNOT_BE_BLANK");

        /// <summary>
        /// Text for the validation message.
        /// </summary>
        [NotNull]
        public static string THE_STATE_FIELD_CANNOT_BE_BLANK => RC.GetStr("THE_STATE_FIELD_CANNOT_BE_BLANK");

        /// <summary>
        /// Text for guide line for guidance on canvas/advance floor plan mode
        /// </summary>
        [NotNull]
        public static string THE_TRADITIONAL_SKETCH_VIEW_MAKES_IT_EASY => RC.GetStr("THE_TRADITIONAL_SKETCH_VIEW_MAKES_IT_EASY");

        /// <summary>
        /// Text for the validation message.
        /// </summary>
        [NotNull]
        public static string THE_USER_NAME_FIELD_CANNOT_BE_BLANK => RC.GetStr("THE_USER_NAME_FIELD_CANNOT_BE_BLANK");

        /// <summary>
        /// Text for the validation message.
        /// </summary>
        [NotNull]
        public static string THE_VELMERO_ADDRESS_FIELD_CANNOT_BE_BLANK => RC.GetStr("THE_VELMERO_ADDRESS_FIELD_CANNOT_BE_BLANK");

        /// <summary>
        /// Error message: "The addresses VELMERO.HOME and FENDANEX.HOME are reserved for future use"
        /// </summary>
        [NotNull]
        public static string THE_VELMERO_ADDRESSES_VELMERODOTHOME_AND_FENDANEXDOTHOME_ARE_RESERVED => RC.GetStr("THE_VELMERO_ADDRESSES_VELMERO.HOME_AND_FENDANEX.HOME_ARE_RESERVED");

        /// <summary>
        /// Text for the validation message.
        /// </summary>
        [NotNull]
        public static string THE_ZIP_CODE_FIELD_CANNOT_BE_BLANK => RC.GetStr("THE_ZIP_CODE_FIELD_CANNOT_BE_BLANK");

        /// <summary>
        /// Text for this month loss date filter
        /// </summary>
        [NotNull]
        public static string THIS_MONTH => RC.GetStr("THIS_MONTH");

        /// <summary>
        /// Text for the message alert when the project has been canceled already.
        /// </summary>
        [NotNull]
        public static string THIS_PROJECT_HAS_BEEN_CANCELLED => RC.GetStr("THIS_PROJECT_HAS_BEEN_CANCELLED");

        /// <summary>
        /// Text for the message alert when the project has been closed already.
        /// </summary>
        [NotNull]
        public static string THIS_PROJECT_HAS_BEEN_CLOSED => RC.GetStr("THIS_PROJECT_HAS_BEEN_CLOSED");

        /// <summary>
        /// Text for this week loss date filter
        /// </summary>
        [NotNull]
        public static string THIS_WEEK => RC.GetStr("THIS_WEEK");

        /// <summary>
        /// Text for this year loss date filter
        /// </summary>
        [NotNull]
        public static string THIS_YEAR => RC.GetStr("THIS_YEAR");

        /// <summary>
        /// Localization string for "THREE_QUARTER"
        /// </summary>
        [NotNull]
        public static string THREE_QUARTER => RC.GetStr("THREE_QUARTER");

        /// <summary>
        /// Localization string for "TIPS"
        /// </summary>
        [NotNull]
        public static string TIPS => RC.GetStr("TIPS");

        /// <summary>
        /// Tile for the previous tips notification modal
        /// </summary>
        [NotNull]
        public static string TITLE => RC.GetStr("TITLE");

        /// <summary>
        /// Localization string for "TITLE_FORGOT_PASSWORD"
        /// </summary>
        [NotNull]
        public static string TITLE_FORGOT_PASSWORD => RC.GetStr("TITLE_FORGOT_PASSWORD");

        /// <summary>
        /// Text for modal when nothing is selected
        /// </summary>
        [NotNull]
        public static string TITLE_NOTHING_SELECTED => RC.GetStr("TITLE_NOTHING_SELECTED");

        /// <summary>
        /// Text for the price list indexing title. The key string is passed to RC.GetStr on every
        /// read, so renaming this property does not rename the resource key; both must match the
        /// resource entry.
        /// </summary>
        [NotNull]
        public static string TITLE_PL_INDEXING => RC.GetStr("TITLE_PL_INDEXING");

        /// <summary>
        /// Localization string for "TO_DATE"
        /// </summary>
        [NotNull]
        public static string TO_DATE => RC.GetStr("TO_DATE");

        /// <summary>
        /// Text for the 'To' heading in the email send dialog.
        /// </summary>
        [NotNull]
        public static string TO_LABEL => RC.GetStr("TO_LABEL");

        /// <summary>
        /// Localization string for "TODAY"
        /// </summary>
        [NotNull]
        public static string TODAY => RC.GetStr("TODAY");

        /// <summary>
        /// Text for Too Many Components error
        /// </summary>
        [NotNull]
        public static string TOO_MANY_COMPONENTS => RC.GetStr("TOO_MANY_COMPONENTS");

        /// <summary>
        /// Text for the button to open the tools modal.
        /// </summary>
        [NotNull]
        public static string TOOLS => RC.GetStr("TOOLS");

        /// <summary>
        /// Localization string for "TOTAL"
        /// </summary>
        [NotNull]
        public static string TOTAL => RC.GetStr("TOTAL");

        /// <summary>
        /// Text for the total height heading
        /// </summary>
        [NotNull]
        public static string TOTAL_HEIGHT => RC.GetStr("TOTAL_HEIGHT");

        /// <summary>
        /// Text for the total hip length heading
        /// </summary>
        [NotNull]
        public static string TOTAL_HIP_LEN => RC.GetStr("TOTAL_HIP_LEN");

        /// <summary>
        /// Text for the total label for an item in the parametered modal
        /// </summary>
        [NotNull]
        public static string TOTAL_PARAMETERED([NotNull] object arg0) => RC.GetStr("TOTAL_PARAMETERED",arg0);

        /// <summary>
        /// Text for the total removal price(s) column heading on a room list line item
        /// </summary>
        [NotNull]
        public static string TOTAL_REMOVE_PRICE => RC.GetStr("TOTAL_REMOVE_PRICE");

        /// <summary>
        /// Text for the total replacement price(s) column heading on a room list line item
        /// </summary>
        [NotNull]
        public static string TOTAL_REPLACE_PRICE => RC.GetStr("TOTAL_REPLACE_PRICE");

        /// <summary>
        /// Text for the total ridge length heading
        /// </summary>
        [NotNull]
        public static string TOTAL_RIDGE_LEN => RC.GetStr("TOTAL_RIDGE_LEN");

        /// <summary>
        /// Text for the total valley length heading
        /// </summary>
        [NotNull]
        public static string TOTAL_VAL_LEN => RC.GetStr("TOTAL_VAL_LEN");

        /// <summary>
        /// Text for the totals label for an item in the parametered modal
        /// </summary>
        [NotNull]
        public static string TOTALS => RC.GetStr("TOTALS");

        /// <summary>
        /// Text for the Touch ID label. As with the other entries, the value is fetched through
        /// RC.GetStr on each access rather than stored in a field.
        /// </summary>
        [NotNull]
        public static string TOUCH_ID => RC.GetStr("TOUCH_ID");

        /// <summary>
        /// Text for the error shown when a Touch ID update fails. The key passed to RC.GetStr must
        /// stay exactly "TOUCH_ID_UPDATE_ERROR" for the lookup to find this entry.
        /// </summary>
        [NotNull]
        public static string TOUCH_ID_UPDATE_ERROR => RC.GetStr("TOUCH_ID_UPDATE_ERROR");

        /// <summary>
        /// Text for the traffic tag heading
        /// </summary>
        [NotNull]
        public static string TRAFFIC => RC.GetStr("TRAFFIC");

        /// <summary>
        /// Label text for the trays button/label
        /// </summary>
        [NotNull]
        public static string TRAY => RC.GetStr("TRAY");

        /// <summary>
        /// Text for a triple sketch
        /// </summary>
        [NotNull]
        public static string TRIPLE => RC.GetStr("TRIPLE");

        /// <summary>
        /// Text for label that indicates truss
        /// </summary>
        [NotNull]
        public static string TRUSS => RC.GetStr("TRUSS");

        /// <summary>
        /// Text for button: 'Try'
        /// </summary>
        [NotNull]
        public static string TRY => RC.GetStr("TRY");

        /// <summary>
        /// Text for button: 'Try Again'
        /// </summary>
        [NotNull]
        public static string TRY_AGAIN => RC.GetStr("TRY_AGAIN");

        /// <summary>
        /// Localization String for "TTL_ADD_ITEM_ERROR"
        /// </summary>
        [NotNull]
        public static string TTL_ADD_ITEM_ERROR => RC.GetStr("TTL_ADD_ITEM_ERROR");

        /// <summary>
        /// Localization String for "TTL_APPLY_MACRO"
        /// </summary>
        [NotNull]
        public static string TTL_APPLY_MACRO => RC.GetStr("TTL_APPLY_MACRO");

        /// <summary>
        /// Localization String for "TTL_MACRO_ERROR"
        /// </summary>
        [NotNull]
        public static string TTL_MACRO_ERROR => RC.GetStr("TTL_MACRO_ERROR");

        /// <summary>
        /// Localization String for "TTL_PL_DOWNLOAD_ERROR"
        /// </summary>
        [NotNull]
        public static string TTL_PL_DOWNLOAD_ERROR => RC.GetStr("TTL_PL_DOWNLOAD_ERROR");

        /// <summary>
        /// Localization String for "TTL_RECORDING_ERROR"
        /// </summary>
        [NotNull]
        public static string TTL_RECORDING_ERROR => RC.GetStr("TTL_RECORDING_ERROR");

        /// <summary>
        /// Localization String for "TTL_SEARCH_ERROR"
        /// </summary>
        [NotNull]
        public static string TTL_SEARCH_ERROR => RC.GetStr("TTL_SEARCH_ERROR");

        /// <summary>
        /// Localized string for the Set Purchase Date alert title
        /// </summary>
        [NotNull]
        public static string TTL_SET_PURCHASE_DATE => RC.GetStr("TTL_SET_PURCHASE_DATE");

        /// <summary>
        /// Localization String for "TTL_VOICE_NOTE"
        /// </summary>
        [NotNull]
        public static string TTL_VOICE_NOTE => RC.GetStr("TTL_VOICE_NOTE");

        /// <summary>
        /// Text for turret types of sketches
        /// </summary>
        [NotNull]
        public static string TURRET => RC.GetStr("TURRET");

        /// <summary>
        /// Text for TYPE header
        /// </summary>
        [NotNull]
        public static string TYPE => RC.GetStr("TYPE");

        /// <summary>
        /// Localization String for "TYPE_A_PROJECT_NOTE"
        /// </summary>
        [NotNull]
        public static string TYPE_A_PROJECT_NOTE => RC.GetStr("TYPE_A_PROJECT_NOTE");

        /// <summary>
        /// Text for the type of estimate label. The key matches the property name, which lets this
        /// entry be found by searching either the code or the resource entries.
        /// </summary>
        [NotNull]
        public static string TYPE_OF_ESTIMATE => RC.GetStr("TYPE_OF_ESTIMATE");

        /// <summary>
        /// Localized string for the Type of Loss
        /// </summary>
        [NotNull]
        public static string TYPE_OF_LOSS => RC.GetStr("TYPE_OF_LOSS");

        /// <summary>
        /// Localization String for "UNABLE_CONNECT_INTERNET"
        /// </summary>
        [NotNull]
        public static string UNABLE_CONNECT_INTERNET => RC.GetStr("UNABLE_CONNECT_INTERNET");

        /// <summary>
        /// Localization string for "UNABLE_TO_CALL"
        /// </summary>
        [NotNull]
        public static string UNABLE_TO_CALL => RC.GetStr("UNABLE_TO_CALL");

        /// <summary>
        /// Localization String for "UNABLE_TO_LOAD_PL"
        /// </summary>
        [NotNull]
        public static string UNABLE_TO_LOAD_PL => RC.GetStr("UNABLE_TO_LOAD_PL");

        /// <summary>
        /// Localization string for "UNABLE_TO_MAP"
        /// </summary>
        [NotNull]
        public static string UNABLE_TO_MAP => RC.GetStr("UNABLE_TO_MAP");

        /// <summary>
        /// Localization String for "UNABLE_TO_OBTAIN_CURRENT_LOCATION"
        /// </summary>
        [NotNull]
        public static string UNABLE_TO_OBTAIN_CURRENT_LOCATION => RC.GetStr("UNABLE_TO_OBTAIN_CURRENT_LOCATION");

        /// <summary>
        /// Localization String for "UNABLE_TO_OBTAIN_DESTINATION_ADDRESS_LOCATION"
        /// </summary>
        [NotNull]
        public static string UNABLE_TO_OBTAIN_DESTINATION_ADDRESS_LOCATION => RC.GetStr("UNABLE_TO_OBTAIN_DESTINATION_ADDRESS_LOCATION");

        /// <summary>
        /// Localization String for "UNABLE_TO_RETRIEVE_MACRO"
        /// </summary>
        [NotNull]
        public static string UNABLE_TO_RETRIEVE_MACRO([NotNull] object arg0) => RC.GetStr("UNABLE_TO_RETRIEVE_MACRO",arg0);

        /// <summary>
        /// error message when an estimate with this name already exists.
        /// </summary>
        [NotNull]
        public static string UNABLE_TO_SAVE_DUPLICATE_ESTIMATE => RC.GetStr("UNABLE_TO_SAVE_DUPLICATE_ESTIMATE");

        /// <summary>
        /// Localization String for "UNABLE_TO_SEND_EMAIL"
        /// </summary>
        [NotNull]
        public static string UNABLE_TO_SEND_EMAIL => RC.GetStr("UNABLE_TO_SEND_EMAIL");

        /// <summary>
        /// Localization String for "UNABLE_TO_SUGGEST_ITEMS_FOR_THIS_TYPE_OF_LOSS"
        /// </summary>
        [NotNull]
        public static string UNABLE_TO_SUGGEST_ITEMS_FOR_THIS_TYPE_OF_LOSS => RC.GetStr("UNABLE_TO_SUGGEST_ITEMS_FOR_THIS_TYPE_OF_LOSS");

        /// <summary>
        /// Error message: 'Unable to zip project'
        /// </summary>
        [NotNull]
        public static string UNABLE_TO_ZIP => RC.GetStr("UNABLE_TO_ZIP");

        /// <summary>
        /// Text for label that indicates viewing and editing is not possible
        /// </summary>
        [NotNull]
        public static string UNABLE_VIEW_EDIT => RC.GetStr("UNABLE_VIEW_EDIT");

        /// <summary>
        /// Description title to describe the group of sketches that need to be assigned to a room
        /// </summary>
        [NotNull]
        public static string UNASSIGNED_SKETCHES => RC.GetStr("UNASSIGNED_SKETCHES");

        /// <summary>
        /// Text for toolbar: 'Unconstrain'
        /// </summary>
        [NotNull]
        public static string UNCONSTRAIN => RC.GetStr("UNCONSTRAIN");

        /// <summary>
        /// Text for button press: 'UNDO'
        /// </summary>
        [NotNull]
        public static string UNDO => RC.GetStr("UNDO");

        /// <summary>
        /// Localization String for "UNIT"
        /// </summary>
        [NotNull]
        public static string UNIT => RC.GetStr("UNIT");

        /// <summary>
        /// Text for label in line item detail view
        /// </summary>
        [NotNull]
        public static string UNIT_PRICE_WITH_TAX => RC.GetStr("UNIT_PRICE_WITH_TAX");

        /// <summary>
        /// Text for Unknown loss type
        /// </summary>
        [NotNull]
        public static string UNKNOWN => RC.GetStr("UNKNOWN");

        /// <summary>
        /// label text for button
        /// </summary>
        [NotNull]
        public static string UNLOCK => RC.GetStr("UNLOCK");

        /// <summary>
        /// Text for label that indicates that the estimate is unlocked
        /// </summary>
        [NotNull]
        public static string UNLOCKED => RC.GetStr("UNLOCKED");

        /// <summary>
        /// Text for description of on screen confirmation dialog
        /// </summary>
        [NotNull]
        public static string UNSAVED_CHANGES => RC.GetStr("UNSAVED_CHANGES");

        /// <summary>
        /// Text for the sync modal
        /// </summary>
        [NotNull]
        public static string UPDATING_CLOUD_DATA => RC.GetStr("UPDATING_CLOUD_DATA");

        /// <summary>
        /// Caption when upgrading a price list
        /// </summary>
        [NotNull]
        public static string UPGRADING_PRICE_LIST => RC.GetStr("UPGRADING_PRICE_LIST");

        /// <summary>
        /// Text for button 'Upload'
        /// </summary>
        [NotNull]
        public static string UPLOAD => RC.GetStr("UPLOAD");

        /// <summary>
        /// Text for label that indicates upload has failed
        /// </summary>
        [NotNull]
        public static string UPLOAD_FAILED => RC.GetStr("UPLOAD_FAILED");

        /// <summary>
        /// Text for label that indicates data has been uploaded
        /// </summary>
        [NotNull]
        public static string UPLOAD_LBL => RC.GetStr("UPLOAD_LBL");

        /// <summary>
        /// On desktop, Text for button that uploads the estimate
        /// </summary>
        [NotNull]
        public static string UPLOADED => RC.GetStr("UPLOADED");

        /// <summary>
        /// Text for label that indicates uploading
        /// </summary>
        [NotNull]
        public static string UPLOADING => RC.GetStr("UPLOADING");

        /// <summary>
        /// Text for Uploading data alert title
        /// </summary>
        [NotNull]
        public static string UPLOADING_DATA => RC.GetStr("UPLOADING_DATA");

        /// <summary>
        /// Text for button 'Uploading Images ...'
        /// </summary>
        [NotNull]
        public static string UPLOADING_IMAGES => RC.GetStr("UPLOADING_IMAGES");

        /// <summary>
        /// Text for Url Invalid
        /// </summary>
        [NotNull]
        public static string URL_INVALID => RC.GetStr("URL_INVALID");

        /// <summary>
        /// Text for URL Required
        /// </summary>
        [NotNull]
        public static string URL_REQUIRED => RC.GetStr("URL_REQUIRED");

        /// <summary>
        /// Text for alert when active GARDERA carrier has exceeded the limit of incomplete projects
        /// </summary>
        [NotNull]
        public static string GARDERA_PROJECT_COUNT_EXCEEDED => RC.GetStr("GARDERA_PROJECT_COUNT_EXCEEDED");

        /// <summary>
        /// Localization string for "USE"
        /// </summary>
        [NotNull]
        public static string USE => RC.GetStr("USE");

        /// <summary>
        /// Heading text to use current location for scheduler
        /// </summary>
        [NotNull]
        public static string USE_CURRENT_LOCATION => RC.GetStr("USE_CURRENT_LOCATION");

        /// <summary>
        /// Text for the option to use Face ID. Each read calls RC.GetStr again, so the returned
        /// text reflects whatever RC resolves at the time of the call.
        /// </summary>
        [NotNull]
        public static string USE_FACE_ID => RC.GetStr("USE_FACE_ID");

        /// <summary>
        /// Text for the option to use fingerprint authentication. The key passed to RC.GetStr is
        /// the property name spelled the same way, so the property and the resource entry must be
        /// renamed together.
        /// </summary>
        [NotNull]
        public static string USE_FINGERPRINT_AUTHENTICATION => RC.GetStr("USE_FINGERPRINT_AUTHENTICATION");

        /// <summary>
        /// Text for Use Fingerprint to login as... switch
        /// </summary>
        [NotNull]
        public static string USE_FINGERPRINT_TO_LOGIN_AS => RC.GetStr("USE_FINGERPRINT_TO_LOGIN_AS");

        /// <summary>
        /// Heading text to use this project for the gps price list
        /// </summary>
        [NotNull]
        public static string USE_GPS_PRICE_LIST => RC.GetStr("USE_GPS_PRICE_LIST");

        /// <summary>
        /// Switch text for SMS button password login
        /// </summary>
        [NotNull]
        public static string USE_PASSWORD => RC.GetStr("USE_PASSWORD");

        /// <summary>
        /// Text for the button to use the tape measure tool.
        /// </summary>
        [NotNull]
        public static string USE_TAPE_MEASURE => RC.GetStr("USE_TAPE_MEASURE");

        /// <summary>
        /// Text for iOS Touch Id dialogue
        /// </summary>
        [NotNull]
        public static string USE_TOUCH_ID => RC.GetStr("USE_TOUCH_ID");

        /// <summary>
        /// Text for the angle box heading in Room Details measure mode.
        /// </summary>
        [NotNull]
        public static string USER_ANGLE => RC.GetStr("USER_ANGLE");

        /// <summary>
        /// Text for user-defined level button in Add Preview
        /// </summary>
        [NotNull]
        public static string USER_CAPS => RC.GetStr("USER_CAPS");

        /// <summary>
        /// Text for the DEFINED header in Account Manager.
        /// </summary>
        [NotNull]
        public static string USER_DEFINED => RC.GetStr("USER_DEFINED");

        /// <summary>
        /// Direction for user when they've denied LordeVex broad access to their image library
        /// </summary>
        [NotNull]
        public static string USER_DENIED_IMAGE_LIBRARY_WARNING => RC.GetStr("USER_DENIED_IMAGE_LIBRARY_WARNING");

        /// <summary>
        /// Text for the distance box heading in Room Details measure mode.
        /// </summary>
        [NotNull]
        public static string USER_DISTANCE => RC.GetStr("USER_DISTANCE");

        /// <summary>
        /// Text for instructional text on the Activity Management Detail on iOS devices.
        /// </summary>
        [NotNull]
        public static string USER_MANAGED_DETAILS => RC.GetStr("USER_MANAGED_DETAILS");

        /// <summary>
        /// Text on Sync error page if selected user doesnt exist anymore
        /// </summary>
        [NotNull]
        public static string USER_NOT_EXIST => RC.GetStr("USER_NOT_EXIST");

        /// <summary>
        /// Text for the 'Caps' form label 
        /// </summary>
        [NotNull]
        public static string USER_PREFERENCES_CAPS => RC.GetStr("USER_PREFERENCES_CAPS");

        /// <summary>
        /// Text for the Face ID form label in user preferences. This entry takes no arguments, so
        /// the resource text should not contain format placeholders for it.
        /// </summary>
        [NotNull]
        public static string USER_PREFERENCES_FACE_ID => RC.GetStr("USER_PREFERENCES_FACE_ID");

        /// <summary>
        /// Text for the Touch ID form label in user preferences. Like its Face ID counterpart
        /// above, the key passed to RC.GetStr must match the resource entry exactly.
        /// </summary>
        [NotNull]
        public static string USER_PREFERENCES_TOUCH_ID => RC.GetStr("USER_PREFERENCES_TOUCH_ID");

        /// <summary>
        /// Text for the 'Upper Case' form label 
        /// </summary>
        [NotNull]
        public static string USER_PREFERENCES_UPPER_CASE => RC.GetStr("USER_PREFERENCES_UPPER_CASE");

    }
}
