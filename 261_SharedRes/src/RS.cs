/*
 * Exposes a fixed set of named strings as static members of the partial class RS, each produced by
 * calling RC.GetStr with a string literal spelled exactly like the member's own name. Entries with
 * no runtime values are read-only properties. Entries that need runtime values are static methods
 * that forward their object arguments to RC.GetStr in declared order, after the key. Nothing is
 * cached or stored here, so every property read and every method call reaches RC.GetStr again.
 * Because RS is partial, other files can add members to the same class, and a member name repeated
 * across those parts fails compilation.
 */
using Core.Sys.NoRes;

namespace Shared.Res
{
    public partial class RS
    {
        /// <summary>
        /// NotNull appears on every return value here and on every parameter of the formatting
        /// methods, but it is only an attribute. Nothing in this file checks for null, so a null
        /// argument goes straight through to RC.GetStr. The key is a literal, not nameof, so
        /// renaming a property leaves its key unchanged. If the key must follow the new name, edit
        /// both together.
        /// </summary>
        [NotNull]
        public static string A_MOBILE_LICENSE => RC.GetStr("A_MOBILE_LICENSE");
        /// <summary>
        /// Properties are expression-bodied getters, not initialized fields. A caller that reads
        /// A_PROFILE_IS_REQUIRED twice makes two separate RC.GetStr calls, and only a caller that
        /// keeps the returned string holds a fixed value.
        /// </summary>
        [NotNull]
        public static string A_PROFILE_IS_REQUIRED => RC.GetStr("A_PROFILE_IS_REQUIRED");
        [NotNull]
        public static string A_PROJECT_NAME_IS_REQUIRED => RC.GetStr("A_PROJECT_NAME_IS_REQUIRED");
        [NotNull]
        public static string ACCEPT => RC.GetStr("ACCEPT");
        [NotNull]
        public static string ACCEPT_FAILED => RC.GetStr("ACCEPT_FAILED");
        [NotNull]
        public static string ACCOUNT_CONFIRMATION => RC.GetStr("ACCOUNT_CONFIRMATION");
        [NotNull]
        public static string ACCOUNT_EXPIRED => RC.GetStr("ACCOUNT_EXPIRED");
        /// <summary>
        /// ADD and the ADD_ entries below it are unrelated keys that share a prefix. ADD_FOLDER and
        /// ADD_A_FOLDER, for example, are two distinct lookups, and neither is derived from the
        /// other.
        /// </summary>
        [NotNull]
        public static string ADD => RC.GetStr("ADD");
        [NotNull]
        public static string ADD_A_FOLDER => RC.GetStr("ADD_A_FOLDER");
        [NotNull]
        public static string ADD_A_NEW_TEXT_NOTE => RC.GetStr("ADD_A_NEW_TEXT_NOTE");
        [NotNull]
        public static string ADD_A_NEW_VOICE_NOTE => RC.GetStr("ADD_A_NEW_VOICE_NOTE");
        [NotNull]
        public static string ADD_ADDRESS => RC.GetStr("ADD_ADDRESS");
        [NotNull]
        public static string ADD_ALBUM => RC.GetStr("ADD_ALBUM");
        [NotNull]
        public static string ADD_ANOTHER => RC.GetStr("ADD_ANOTHER");
        [NotNull]
        public static string ADD_COMPANY_HEADER => RC.GetStr("ADD_COMPANY_HEADER");
        [NotNull]
        public static string ADD_CONTACT => RC.GetStr("ADD_CONTACT");
        [NotNull]
        public static string ADD_DATE_ON_IMAGES => RC.GetStr("ADD_DATE_ON_IMAGES");
        [NotNull]
        public static string ADD_EDIT_STMT => RC.GetStr("ADD_EDIT_STMT");
        [NotNull]
        public static string ADD_FOLDER => RC.GetStr("ADD_FOLDER");
        [NotNull]
        public static string ADD_FOUNDATION_SILL => RC.GetStr("ADD_FOUNDATION_SILL");
        [NotNull]
        public static string ADD_ITEM => RC.GetStr("ADD_ITEM");
        [NotNull]
        public static string ADD_ITEMS => RC.GetStr("ADD_ITEMS");
        [NotNull]
        public static string ADD_ITEMS_TO_SELECTED_FOLDERS => RC.GetStr("ADD_ITEMS_TO_SELECTED_FOLDERS");
        [NotNull]
        public static string ADD_LEVEL => RC.GetStr("ADD_LEVEL");
        [NotNull]
        public static string ADD_LEVEL_ROOM_FOLDER => RC.GetStr("ADD_LEVEL_ROOM_FOLDER");
        [NotNull]
        public static string ADD_MODEL_STATEMENT => RC.GetStr("ADD_MODEL_STATEMENT");
        [NotNull]
        public static string ADD_NOTE => RC.GetStr("ADD_NOTE");
        [NotNull]
        public static string ADD_PHONE => RC.GetStr("ADD_PHONE");
        [NotNull]
        public static string ADD_TO_MACRO => RC.GetStr("ADD_TO_MACRO");
        /// <summary>
        /// ADDED is its own key and is not built from ADD plus a suffix. Each key string is passed
        /// whole to RC.GetStr, with no concatenation anywhere in this class.
        /// </summary>
        [NotNull]
        public static string ADDED => RC.GetStr("ADDED");
        [NotNull]
        public static string ADDING_NEW_PROJECT => RC.GetStr("ADDING_NEW_PROJECT");
        [NotNull]
        public static string ADDITIONAL => RC.GetStr("ADDITIONAL");
        [NotNull]
        public static string ADDONS => RC.GetStr("ADDONS");
        [NotNull]
        public static string ADDRESS => RC.GetStr("ADDRESS");
        /// <summary>
        /// The four ADDRESS_TYPE_ properties are independent lookups with a shared prefix. Nothing
        /// here maps an address-type value onto one of them, so any such selection is made by the
        /// caller choosing which property to read.
        /// </summary>
        [NotNull]
        public static string ADDRESS_TYPE_BILLING => RC.GetStr("ADDRESS_TYPE_BILLING");
        [NotNull]
        public static string ADDRESS_TYPE_BUSINESS => RC.GetStr("ADDRESS_TYPE_BUSINESS");
        [NotNull]
        public static string ADDRESS_TYPE_HOME => RC.GetStr("ADDRESS_TYPE_HOME");
        [NotNull]
        public static string ADDRESS_TYPE_PROPERTY => RC.GetStr("ADDRESS_TYPE_PROPERTY");
        [NotNull]
        public static string ADJUSTED_AMOUNT => RC.GetStr("ADJUSTED_AMOUNT");
        [NotNull]
        public static string ADJUSTER_FCN => RC.GetStr("ADJUSTER_FCN");
        [NotNull]
        public static string ADJUSTER_FILE_NUMBER => RC.GetStr("ADJUSTER_FILE_NUMBER");
        [NotNull]
        public static string ADJUSTER_NUMBER => RC.GetStr("ADJUSTER_NUMBER");
        [NotNull]
        public static string ADJUSTING_COMPANY => RC.GetStr("ADJUSTING_COMPANY");
        /// <summary>
        /// The ADM_ group runs from here through ADM_WATER_LOSS_CAT. The prefix is part of each key
        /// literal, so ADM_ADDRESS and the plain ADDRESS property above request different keys from
        /// RC.GetStr.
        /// </summary>
        [NotNull]
        public static string ADM_30_WORKING_DAYS => RC.GetStr("ADM_30_WORKING_DAYS");
        [NotNull]
        public static string ADM_500_PERSON_DAYS => RC.GetStr("ADM_500_PERSON_DAYS");
        [NotNull]
        public static string ADM_ADDRESS => RC.GetStr("ADM_ADDRESS");
        [NotNull]
        public static string ADM_AGENCY => RC.GetStr("ADM_AGENCY");
        [NotNull]
        public static string ADM_CLAIM_REP => RC.GetStr("ADM_CLAIM_REP");
        [NotNull]
        public static string ADM_CONTRACTOR => RC.GetStr("ADM_CONTRACTOR");
        [NotNull]
        public static string ADM_DATE_ASSIGNED => RC.GetStr("ADM_DATE_ASSIGNED");
        [NotNull]
        public static string ADM_DATE_CONTACTED => RC.GetStr("ADM_DATE_CONTACTED");
        [NotNull]
        public static string ADM_DATE_CONTENTS_COMPLETED => RC.GetStr("ADM_DATE_CONTENTS_COMPLETED");
        [NotNull]
        public static string ADM_DATE_ENTERED => RC.GetStr("ADM_DATE_ENTERED");
        [NotNull]
        public static string ADM_DATE_INSPECTED => RC.GetStr("ADM_DATE_INSPECTED");
        [NotNull]
        public static string ADM_DATE_OF_LOSS => RC.GetStr("ADM_DATE_OF_LOSS");
        [NotNull]
        public static string ADM_DATE_PROJECTED_COMPLETE => RC.GetStr("ADM_DATE_PROJECTED_COMPLETE");
        [NotNull]
        public static string ADM_DATE_PROJECTED_START => RC.GetStr("ADM_DATE_PROJECTED_START");
        [NotNull]
        public static string ADM_DATE_RECEIVED => RC.GetStr("ADM_DATE_RECEIVED");
        [NotNull]
        public static string ADM_DENIAL_NOTES => RC.GetStr("ADM_DENIAL_NOTES");
        [NotNull]
        public static string ADM_DENIAL_OPTION => RC.GetStr("ADM_DENIAL_OPTION");
        [NotNull]
        public static string ADM_EMAIL => RC.GetStr("ADM_EMAIL");
        [NotNull]
        public static string ADM_ESTIMATED_ONSITE => RC.GetStr("ADM_ESTIMATED_ONSITE");
        [NotNull]
        public static string ADM_ESTIMATOR => RC.GetStr("ADM_ESTIMATOR");
        [NotNull]
        public static string ADM_FIRST_NAME => RC.GetStr("ADM_FIRST_NAME");
        [NotNull]
        public static string ADM_ONSITE => RC.GetStr("ADM_ONSITE");
        [NotNull]
        public static string ADM_ONSITE_PAYMENT => RC.GetStr("ADM_ONSITE_PAYMENT");
        [NotNull]
        public static string ADM_PHONE => RC.GetStr("ADM_PHONE");
        [NotNull]
        public static string ADM_PRINTED_ONSITE => RC.GetStr("ADM_PRINTED_ONSITE");
        [NotNull]
        public static string ADM_REFERENCE => RC.GetStr("ADM_REFERENCE");
        [NotNull]
        public static string ADM_ROOMS_AFFECTED => RC.GetStr("ADM_ROOMS_AFFECTED");
        [NotNull]
        public static string ADM_WATER_LOSS_CAT => RC.GetStr("ADM_WATER_LOSS_CAT");
        [NotNull]
        public static string ADVANCED => RC.GetStr("ADVANCED");
        /// <summary>
        /// AFTER_TOTAL is a method rather than a property because it carries one runtime value. The
        /// key goes first and arg0 follows, so AFTER_TOTAL(12.5) passes the key "AFTER_TOTAL" and a
        /// boxed double 12.5 to RC.GetStr. Any value-type argument is boxed on the way into the
        /// object parameter.
        /// </summary>
        [NotNull]
        public static string AFTER_TOTAL([NotNull] object arg0) => RC.GetStr("AFTER_TOTAL", arg0);
        [NotNull]
        public static string AGE_IN_YEARS => RC.GetStr("AGE_IN_YEARS");
        [NotNull]
        public static string AGENCY => RC.GetStr("AGENCY");
        [NotNull]
        public static string AGGREGATE => RC.GetStr("AGGREGATE");
        [NotNull]
        public static string AGREEMENT_LINK => RC.GetStr("AGREEMENT_LINK");
        [NotNull]
        public static string AIM_AT_TARGET => RC.GetStr("AIM_AT_TARGET");
        /// <summary>
        /// ALBUM and ALBUM_NAME are separate keys. Adding a suffix to a member name here always
        /// means a different literal passed to RC.GetStr.
        /// </summary>
        [NotNull]
        public static string ALBUM => RC.GetStr("ALBUM");
        [NotNull]
        public static string ALBUM_NAME => RC.GetStr("ALBUM_NAME");
        [NotNull]
        public static string ALL_EXTERIOR => RC.GetStr("ALL_EXTERIOR");
        [NotNull]
        public static string ALL_INTERIOR => RC.GetStr("ALL_INTERIOR");
        [NotNull]
        public static string ALL_PHOTOS => RC.GetStr("ALL_PHOTOS");
        [NotNull]
        public static string ALL_PROJECTS => RC.GetStr("ALL_PROJECTS");
        [NotNull]
        public static string ALL_VIDEOS => RC.GetStr("ALL_VIDEOS");
        [NotNull]
        public static string ALREADY_REGISTERED => RC.GetStr("ALREADY_REGISTERED");
        [NotNull]
        public static string AN_ISSUE_RELATED_TO_YOUR_COMPANYS_SECURITY_SETTINGS => RC.GetStr("AN_ISSUE_RELATED_TO_YOUR_COMPANYS_SECURITY_SETTINGS");
        [NotNull]
        public static string AN_ONLINE_INSTANCE => RC.GetStr("AN_ONLINE_INSTANCE");
        [NotNull]
        public static string AN_FENDANEX_ID => RC.GetStr("AN_FENDANEX_ID");
        [NotNull]
        public static string ANNOTATED_IMAGE_MODIFIED => RC.GetStr("ANNOTATED_IMAGE_MODIFIED");
        [NotNull]
        public static string ANNOTATION => RC.GetStr("ANNOTATION");
        [NotNull]
        public static string ANSWER_CENTER => RC.GetStr("ANSWER_CENTER");
        [NotNull]
        public static string APP_UPDATES => RC.GetStr("APP_UPDATES");
        [NotNull]
        public static string APPLY_ITEM_DETAIL_CHANGE_TO_THIS_ITEM => RC.GetStr("APPLY_ITEM_DETAIL_CHANGE_TO_THIS_ITEM");
        [NotNull]
        public static string APPLY_O_AND_P => RC.GetStr("APPLY_O_AND_P");
        [NotNull]
        public static string APPOINTMENT_COLON => RC.GetStr("APPOINTMENT_COLON");
        /// <summary>
        /// ARCHIVE_VALUATION_FAILED, like ACCEPT_FAILED and AUTO_RENAME_ERROR, is only a string
        /// lookup. None of these members raises or inspects an error themselves.
        /// </summary>
        [NotNull]
        public static string ARCHIVE_VALUATION_FAILED => RC.GetStr("ARCHIVE_VALUATION_FAILED");
        [NotNull]
        public static string AREA => RC.GetStr("AREA");
        [NotNull]
        public static string AREAS_ROOMS => RC.GetStr("AREAS_ROOMS");
        [NotNull]
        public static string ASCENDING => RC.GetStr("ASCENDING");
        [NotNull]
        public static string ASK_A_QUESTION => RC.GetStr("ASK_A_QUESTION");
        [NotNull]
        public static string ASSIGNMENT_NOT_FOUND => RC.GetStr("ASSIGNMENT_NOT_FOUND");
        /// <summary>
        /// ASSIGNMENT_NOT_FOUND2 is not an overload of ASSIGNMENT_NOT_FOUND. The trailing digit is
        /// part of both the member name and the key literal, so removing it from one without the
        /// other makes the two disagree.
        /// </summary>
        [NotNull]
        public static string ASSIGNMENT_NOT_FOUND2 => RC.GetStr("ASSIGNMENT_NOT_FOUND2");
        [NotNull]
        public static string ASSIGNMENTS => RC.GetStr("ASSIGNMENTS");
        [NotNull]
        public static string ATTACH_ESTIMATE_ITEMS => RC.GetStr("ATTACH_ESTIMATE_ITEMS");
        [NotNull]
        public static string ATTACHMENTS => RC.GetStr("ATTACHMENTS");
        /// <summary>
        /// ATTEMPT_NUMBER_SIGN_X takes a single argument, forwarded unchanged after the key. With
        /// ATTEMPT_NUMBER_SIGN_X(3), RC.GetStr receives "ATTEMPT_NUMBER_SIGN_X" and a boxed int 3.
        /// </summary>
        [NotNull]
        public static string ATTEMPT_NUMBER_SIGN_X([NotNull] object arg0) => RC.GetStr("ATTEMPT_NUMBER_SIGN_X", arg0);
        [NotNull]
        public static string ATTRIBUTES => RC.GetStr("ATTRIBUTES");
        [NotNull]
        public static string AUTO_FOUNDATION_SILL => RC.GetStr("AUTO_FOUNDATION_SILL");
        [NotNull]
        public static string AUTO_RENAME_ERROR => RC.GetStr("AUTO_RENAME_ERROR");
        [NotNull]
        public static string AVAILABLE_FORMS => RC.GetStr("AVAILABLE_FORMS");
        [NotNull]
        public static string AVAILABLE_LICENSES_EXCEEDED => RC.GetStr("AVAILABLE_LICENSES_EXCEEDED");
        [NotNull]
        public static string BACK => RC.GetStr("BACK");
        [NotNull]
        public static string BAD_INPUT => RC.GetStr("BAD_INPUT");
        [NotNull]
        public static string BARREL => RC.GetStr("BARREL");
        [NotNull]
        public static string BASE_AMOUNT => RC.GetStr("BASE_AMOUNT");
        [NotNull]
        public static string BAY => RC.GetStr("BAY");
        [NotNull]
        public static string BAY_ROOF => RC.GetStr("BAY_ROOF");
        /// <summary>
        /// BEFORE_TOTAL has the same shape as AFTER_TOTAL: one object argument placed after its own
        /// key. The two differ only in the literal they pass.
        /// </summary>
        [NotNull]
        public static string BEFORE_TOTAL([NotNull] object arg0) => RC.GetStr("BEFORE_TOTAL", arg0);
        [NotNull]
        public static string BETA => RC.GetStr("BETA");
        [NotNull]
        public static string BOTH => RC.GetStr("BOTH");
        [NotNull]
        public static string BOTTOM => RC.GetStr("BOTTOM");
        [NotNull]
        public static string BOW => RC.GetStr("BOW");
        [NotNull]
        public static string BOW_ROOF => RC.GetStr("BOW_ROOF");
        [NotNull]
        public static string BOX => RC.GetStr("BOX");
        [NotNull]
        public static string BOX_ROOF => RC.GetStr("BOX_ROOF");
        /// <summary>
        /// The BREAK_CHECK_OUT_ methods and BREAK_CHECKED_OUT_STATUS_QUESTION are each a separate
        /// key. This one takes a single argument, while two of its neighbours take three.
        /// </summary>
        [NotNull]
        public static string BREAK_CHECK_OUT_STATUS_DIFFERENT_USER_SAME_MACHINE([NotNull] object arg0) => RC.GetStr("BREAK_CHECK_OUT_STATUS_DIFFERENT_USER_SAME_MACHINE", arg0);
        /// <summary>
        /// Arguments reach RC.GetStr positionally as arg0, arg1, arg2. Swapping two values at the
        /// call site swaps them in what RC.GetStr receives, because no names or labels travel with
        /// them. For example, a call with ("a", "b", "c") passes the key followed by "a", "b", "c"
        /// in that order.
        /// </summary>
        [NotNull]
        public static string BREAK_CHECK_OUT_STATUS_ON_DIFFERENT_USER([NotNull] object arg0,[NotNull] object arg1,[NotNull] object arg2) => RC.GetStr("BREAK_CHECK_OUT_STATUS_ON_DIFFERENT_USER", arg0, arg1, arg2);
        [NotNull]
        public static string BREAK_CHECK_OUT_STATUS_ON_SAME_USER([NotNull] object arg0) => RC.GetStr("BREAK_CHECK_OUT_STATUS_ON_SAME_USER", arg0);
        /// <summary>
        /// BREAK_CHECK_OUT_STATUS_YOU_ALREADY_OWN takes one argument, like
        /// BREAK_CHECK_OUT_STATUS_ON_SAME_USER. A call site moving between these variants must
        /// supply the argument count each one declares.
        /// </summary>
        [NotNull]
        public static string BREAK_CHECK_OUT_STATUS_YOU_ALREADY_OWN([NotNull] object arg0) => RC.GetStr("BREAK_CHECK_OUT_STATUS_YOU_ALREADY_OWN", arg0);
        /// <summary>
        /// The key here uses CHECKED where its neighbours use CHECK. The literal matches this
        /// member's own spelling, so it is a distinct key and not a typo-equivalent of the others.
        /// </summary>
        [NotNull]
        public static string BREAK_CHECKED_OUT_STATUS_QUESTION([NotNull] object arg0,[NotNull] object arg1,[NotNull] object arg2) => RC.GetStr("BREAK_CHECKED_OUT_STATUS_QUESTION", arg0, arg1, arg2);
        [NotNull]
        public static string BSC_DO_NOT_APPLY => RC.GetStr("BSC_DO_NOT_APPLY");
        [NotNull]
        public static string BSC_FACTOR_UNIT_COSTS => RC.GetStr("BSC_FACTOR_UNIT_COSTS");
        /// <summary>
        /// The BTN_ properties are plain keys like any other here. BTN_YES and BTN_NO are two
        /// lookups with no pairing enforced by this class.
        /// </summary>
        [NotNull]
        public static string BTN_DONE => RC.GetStr("BTN_DONE");
        [NotNull]
        public static string BTN_NO => RC.GetStr("BTN_NO");
        [NotNull]
        public static string BTN_REQUEST_PRICE_LIST => RC.GetStr("BTN_REQUEST_PRICE_LIST");
        [NotNull]
        public static string BTN_SCOPE_EDIT => RC.GetStr("BTN_SCOPE_EDIT");
        [NotNull]
        public static string BTN_YES => RC.GetStr("BTN_YES");
        /// <summary>
        /// BULK_EDIT_TITLE forwards one argument after its key. Passing an int count such as 4
        /// boxes it, so RC.GetStr receives "BULK_EDIT_TITLE" and the boxed value 4.
        /// </summary>
        [NotNull]
        public static string BULK_EDIT_TITLE([NotNull] object arg0) => RC.GetStr("BULK_EDIT_TITLE", arg0);
        [NotNull]
        public static string CALC => RC.GetStr("CALC");
        [NotNull]
        public static string CALCULATOR_VARIABLES => RC.GetStr("CALCULATOR_VARIABLES");
        [NotNull]
        public static string CALIBRATE => RC.GetStr("CALIBRATE");
        [NotNull]
        public static string CALIBRATION_SUCCESSFUL => RC.GetStr("CALIBRATION_SUCCESSFUL");
        [NotNull]
        public static string CALL => RC.GetStr("CALL");
        [NotNull]
        public static string CALL_INSURED => RC.GetStr("CALL_INSURED");
        [NotNull]
        public static string CAMERA => RC.GetStr("CAMERA");
        [NotNull]
        public static string CAMERA_PERMISSION_MESSAGE => RC.GetStr("CAMERA_PERMISSION_MESSAGE");
        /// <summary>
        /// CANCEL and similar one-word keys follow the same rule as the long ones. The literal must
        /// match exactly, including case, for the member and its key to stay aligned.
        /// </summary>
        [NotNull]
        public static string CANCEL => RC.GetStr("CANCEL");
        [NotNull]
        public static string CANNOT_ADD_CONTENTS_ITEMS_TO_MACROS => RC.GetStr("CANNOT_ADD_CONTENTS_ITEMS_TO_MACROS");
        [NotNull]
        public static string CANT_SYNC_DATA_NOT_LOGGED_IN => RC.GetStr("CANT_SYNC_DATA_NOT_LOGGED_IN");
        /// <summary>
        /// The CATEGORY_ group continues to the end of this part of the class. Each entry is a
        /// separate property, and this file has no list or collection of them, so code that needs
        /// every category has to reference each property itself.
        /// </summary>
        [NotNull]
        public static string CATEGORY_APPLIANCE => RC.GetStr("CATEGORY_APPLIANCE");
        [NotNull]
        public static string CATEGORY_CABINETRY => RC.GetStr("CATEGORY_CABINETRY");
        [NotNull]
        public static string CATEGORY_CARPENTRY => RC.GetStr("CATEGORY_CARPENTRY");
        [NotNull]
        public static string CATEGORY_CLEANING => RC.GetStr("CATEGORY_CLEANING");
        [NotNull]
        public static string CATEGORY_CONCRETE => RC.GetStr("CATEGORY_CONCRETE");
        [NotNull]
        public static string CATEGORY_CONTENTS => RC.GetStr("CATEGORY_CONTENTS");
        [NotNull]
        public static string CATEGORY_DEMOLITION => RC.GetStr("CATEGORY_DEMOLITION");
        [NotNull]
        public static string CATEGORY_DOORS_WINDOWS => RC.GetStr("CATEGORY_DOORS_WINDOWS");
        [NotNull]
        public static string CATEGORY_DRYWALL => RC.GetStr("CATEGORY_DRYWALL");
        [NotNull]
        public static string CATEGORY_ELECTRICAL => RC.GetStr("CATEGORY_ELECTRICAL");
        [NotNull]
        public static string CATEGORY_EQUIPMENT => RC.GetStr("CATEGORY_EQUIPMENT");
        [NotNull]
        public static string CATEGORY_EXTERIOR => RC.GetStr("CATEGORY_EXTERIOR");
        [NotNull]
        public static string CATEGORY_EXTERIOR_ADDONS => RC.GetStr("CATEGORY_EXTERIOR_ADDONS");
        [NotNull]
        public static string CATEGORY_FENCING => RC.GetStr("CATEGORY_FENCING");
        /// <summary>
        /// CATEGORY_FIRE is the last member in this part. New entries can be added here or in
        /// another part of the partial class RS, provided the member name is not already used
        /// anywhere in the class.
        /// </summary>
        [NotNull]
        public static string CATEGORY_FIRE => RC.GetStr("CATEGORY_FIRE");

    }
}
