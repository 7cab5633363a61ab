/*
 * Exposes a set of text values as static members of RS, each of which passes a fixed key string to
 * RC.GetStr and returns whatever that call yields. Plain properties pass the key alone. The
 * members that take arguments also build a new object array holding those arguments in parameter
 * order and pass it with the key. Nothing is stored here: every property read or method call goes
 * to RC.GetStr again, so callers get its current result rather than a value captured earlier.
 */
using Core.Sys.NoRes;

namespace Shared.Res
{
    public partial class RS
    {
        #region Public methods

        /// <summary>
        /// Every property below is expression-bodied, so its getter runs on each access and this
        /// type caches nothing; reading RAIL_ORIENT_HORIZ twice makes two RC.GetStr calls. The key
        /// is a literal that matches the property name, but the compiler does not tie the two
        /// together. Renaming the property leaves the key unchanged, and editing the literal
        /// changes which key is requested while callers keep using the same property name. The
        /// [NotNull] annotation describes the return value, and no code here checks it.
        /// </summary>
        [NotNull]
        public static string RAIL_ORIENT_HORIZ => RC.GetStr("RAIL_ORIENT_HORIZ");

        [NotNull]
        public static string RAIL_ORIENT_VERT => RC.GetStr("RAIL_ORIENT_VERT");

        [NotNull]
        public static string RATING_ALERT_MESSAGE_ANDROID => RC.GetStr("RATING_ALERT_MESSAGE_ANDROID");

        [NotNull]
        public static string RCBAP => RC.GetStr("RCBAP");

        [NotNull]
        public static string REASON_TO_REJECT_REQUIRED => RC.GetStr("REASON_TO_REJECT_REQUIRED");

        [NotNull]
        public static string RECENTLY_USED_ITEMS => RC.GetStr("RECENTLY_USED_ITEMS");

        [NotNull]
        public static string RECOMMENDED_FOR_YOU => RC.GetStr("RECOMMENDED_FOR_YOU");

        [NotNull]
        public static string RECOMMENDING_NEW => RC.GetStr("RECOMMENDING_NEW");

        [NotNull]
        public static string RECOVERABLE => RC.GetStr("RECOVERABLE");

        [NotNull]
        public static string REF_SEARCH => RC.GetStr("REF_SEARCH");

        [NotNull]
        public static string REFERENCE => RC.GetStr("REFERENCE");

        [NotNull]
        public static string REFERENCE_SEARCH_TAB => RC.GetStr("REFERENCE_SEARCH_TAB");

        [NotNull]
        public static string REFRESHING_DATA => RC.GetStr("REFRESHING_DATA");

        [NotNull]
        public static string REGION_SELECTION => RC.GetStr("REGION_SELECTION");

        [NotNull]
        public static string REGISTRATION_ERROR => RC.GetStr("REGISTRATION_ERROR");

        [NotNull]
        public static string REGISTRATION_FAILED => RC.GetStr("REGISTRATION_FAILED");

        [NotNull]
        public static string REGISTRATION_WAS_SUCCESSFUL => RC.GetStr("REGISTRATION_WAS_SUCCESSFUL");

        [NotNull]
        public static string REJECT => RC.GetStr("REJECT");

        [NotNull]
        public static string RELATED => RC.GetStr("RELATED");

        /// <summary>
        /// This member is a method rather than a property because it forwards a caller value. arg0
        /// becomes the only element of a fresh one-element object array, and that array goes to
        /// RC.GetStr with the key. Because the parameter type is object, a value-type argument is
        /// boxed: RELATED_TO(5) passes an array whose element 0 is a boxed int 5. [NotNull] on arg0
        /// is only an annotation, and the method passes on whatever it is given without a null
        /// check.
        /// </summary>
        [NotNull]
        public static string RELATED_TO([NotNull] object arg0)
        {
            return RC.GetStr("RELATED_TO", new object[] { arg0 });
        }

        /// <summary>
        /// The two arguments are packed in declaration order, so arg0 lands at index 0 and arg1 at
        /// index 1. RELATED_TO_AND("A", "B") sends { "A", "B" }, and swapping the arguments at the
        /// call site swaps their positions in what RC.GetStr receives. A new array is allocated on
        /// every call, so callers never share an array.
        /// </summary>
        [NotNull]
        public static string RELATED_TO_AND([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("RELATED_TO_AND", new object[] { arg0, arg1 });
        }

        [NotNull]
        public static string RENAME_MACRO => RC.GetStr("RENAME_MACRO");

        /// <summary>
        /// This method has the same single-argument shape as RELATED_TO but uses the RENAMED_MSG
        /// key. The argument is forwarded as an object with no conversion to string here, so any
        /// formatting of it is left to RC.GetStr.
        /// </summary>
        [NotNull]
        public static string RENAMED_MSG([NotNull] object arg0)
        {
            return RC.GetStr("RENAMED_MSG", new object[] { arg0 });
        }

        [NotNull]
        public static string REPORT_UPLOADED => RC.GetStr("REPORT_UPLOADED");

        [NotNull]
        public static string REPRICE_ITEMS => RC.GetStr("REPRICE_ITEMS");

        [NotNull]
        public static string REPRICING => RC.GetStr("REPRICING");

        [NotNull]
        public static string REQ_ROOF_INSIGHT => RC.GetStr("REQ_ROOF_INSIGHT");

        [NotNull]
        public static string REQ_ROOF_INSIGHT_SUBMIT => RC.GetStr("REQ_ROOF_INSIGHT_SUBMIT");

        /// <summary>
        /// REQ_WATER_CLASS takes its one argument as object, so callers may pass numbers or strings
        /// alike. REQ_WATER_CLASS(3) sends an array holding a boxed int 3, while
        /// REQ_WATER_CLASS("3") sends the string, so the two calls reach RC.GetStr with different
        /// element types.
        /// </summary>
        [NotNull]
        public static string REQ_WATER_CLASS([NotNull] object arg0)
        {
            return RC.GetStr("REQ_WATER_CLASS", new object[] { arg0 });
        }

        [NotNull]
        public static string REQUEST_PRICE_LIST => RC.GetStr("REQUEST_PRICE_LIST");

        [NotNull]
        public static string REQUEST_TIMED_OUT => RC.GetStr("REQUEST_TIMED_OUT");

        [NotNull]
        public static string REQUIRED => RC.GetStr("REQUIRED");

        [NotNull]
        public static string REQUIRED_FIELD_DEFAULT => RC.GetStr("REQUIRED_FIELD_DEFAULT");

        [NotNull]
        public static string RESEQUENCE_LINE_ITEMS => RC.GetStr("RESEQUENCE_LINE_ITEMS");

        [NotNull]
        public static string RESEQUENCE_LINE_ITEMS_PROMPT => RC.GetStr("RESEQUENCE_LINE_ITEMS_PROMPT");

        [NotNull]
        public static string RESET => RC.GetStr("RESET");

        [NotNull]
        public static string RETRIEVAL_FAILED => RC.GetStr("RETRIEVAL_FAILED");

        [NotNull]
        public static string RETRIEVE_DATA_ERROR => RC.GetStr("RETRIEVE_DATA_ERROR");

        [NotNull]
        public static string RETRIEVING => RC.GetStr("RETRIEVING");

        [NotNull]
        public static string RETRY => RC.GetStr("RETRY");

        [NotNull]
        public static string RIDGE => RC.GetStr("RIDGE");

        [NotNull]
        public static string ROK_REFERENCE_REQUIRED => RC.GetStr("ROK_REFERENCE_REQUIRED");

        [NotNull]
        public static string ROOF => RC.GetStr("ROOF");

        [NotNull]
        public static string ROOF_DAMAGE => RC.GetStr("ROOF_DAMAGE");

        [NotNull]
        public static string ROOF_INSIGHT_PRICING_TEXT => RC.GetStr("ROOF_INSIGHT_PRICING_TEXT");

        [NotNull]
        public static string ROOF_MEASUREMENT_FAIL => RC.GetStr("ROOF_MEASUREMENT_FAIL");

        [NotNull]
        public static string ROOF_REQ_FAILURE => RC.GetStr("ROOF_REQ_FAILURE");

        [NotNull]
        public static string ROOF_REQ_SUCCESS => RC.GetStr("ROOF_REQ_SUCCESS");

        [NotNull]
        public static string ROOF_TYPE => RC.GetStr("ROOF_TYPE");

        [NotNull]
        public static string ROOM => RC.GetStr("ROOM");

        [NotNull]
        public static string ROOM_TYPE => RC.GetStr("ROOM_TYPE");

        [NotNull]
        public static string ROOMS_REQUIRE_DESTINATION => RC.GetStr("ROOMS_REQUIRE_DESTINATION");

        [NotNull]
        public static string ROTATE => RC.GetStr("ROTATE");

        [NotNull]
        public static string SAME_AS => RC.GetStr("SAME_AS");

        [NotNull]
        public static string SATELLITE => RC.GetStr("SATELLITE");

        [NotNull]
        public static string SATELLITE_WITH_STREETS => RC.GetStr("SATELLITE_WITH_STREETS");

        [NotNull]
        public static string SAVE => RC.GetStr("SAVE");

        [NotNull]
        public static string SAVE_CHANGES => RC.GetStr("SAVE_CHANGES");

        [NotNull]
        public static string SAVE_PROJECT_ERROR => RC.GetStr("SAVE_PROJECT_ERROR");

        [NotNull]
        public static string SAVING => RC.GetStr("SAVING");

        [NotNull]
        public static string SEARCH_FOR_AND_ADD_EM => RC.GetStr("SEARCH_FOR_AND_ADD_EM");

        [NotNull]
        public static string SEARCH_GENERAL_QUOTE => RC.GetStr("SEARCH_GENERAL_QUOTE");

        [NotNull]
        public static string SEARCH_MACROS => RC.GetStr("SEARCH_MACROS");

        [NotNull]
        public static string SEARCH_NO_DOTS => RC.GetStr("SEARCH_NO_DOTS");

        [NotNull]
        public static string SEARCH_ONLINE => RC.GetStr("SEARCH_ONLINE");

        /// <summary>
        /// SECOND_CORNER follows the single-argument pattern. A property cannot take parameters, so
        /// giving one of the parameterless members an input means turning it into a method of this
        /// shape and updating every place that reads it.
        /// </summary>
        [NotNull]
        public static string SECOND_CORNER([NotNull] object arg0)
        {
            return RC.GetStr("SECOND_CORNER", new object[] { arg0 });
        }

        [NotNull]
        public static string SELECT => RC.GetStr("SELECT");

        [NotNull]
        public static string SELECT_ALL => RC.GetStr("SELECT_ALL");

        [NotNull]
        public static string SELECT_FOLDER_BEFORE_ADDING_ITEM => RC.GetStr("SELECT_FOLDER_BEFORE_ADDING_ITEM");

        [NotNull]
        public static string SELECT_INSTANCE => RC.GetStr("SELECT_INSTANCE");

        [NotNull]
        public static string SELECT_LEVEL_ROOM_FOLDER => RC.GetStr("SELECT_LEVEL_ROOM_FOLDER");

        [NotNull]
        public static string SELECT_MULTIPLE => RC.GetStr("SELECT_MULTIPLE");

        [NotNull]
        public static string SELECT_MULTIPLE_FOLDERS => RC.GetStr("SELECT_MULTIPLE_FOLDERS");

        [NotNull]
        public static string SELECT_PRICELIST_NOW => RC.GetStr("SELECT_PRICELIST_NOW");

        [NotNull]
        public static string SELECT_PROFILE_FOR => RC.GetStr("SELECT_PROFILE_FOR");

        [NotNull]
        public static string SELECT_STATE => RC.GetStr("SELECT_STATE");

        [NotNull]
        public static string SEND_EMAIL => RC.GetStr("SEND_EMAIL");

        [NotNull]
        public static string SEND_THIS_TO_XA => RC.GetStr("SEND_THIS_TO_XA");

        /// <summary>
        /// The SERVER_COMMUNICATION_ERROR members share one key prefix. Only SERVER_ERROR and
        /// UNKNOWN_ERROR_CODE in this family take an argument, and the rest are plain properties,
        /// so a caller that needs to pass a value must use one of those two methods.
        /// </summary>
        [NotNull]
        public static string SERVER_COMMUNICATION_ERROR_LOGGED_OUT => RC.GetStr("SERVER_COMMUNICATION_ERROR_LOGGED_OUT");

        [NotNull]
        public static string SERVER_COMMUNICATION_ERROR_NO_INTERNET => RC.GetStr("SERVER_COMMUNICATION_ERROR_NO_INTERNET");

        /// <summary>
        /// This method forwards its single argument under the
        /// SERVER_COMMUNICATION_ERROR_SERVER_ERROR key. The call is independent of the other
        /// parameterized member in this family, which requests a different key for its argument.
        /// </summary>
        [NotNull]
        public static string SERVER_COMMUNICATION_ERROR_SERVER_ERROR([NotNull] object arg0)
        {
            return RC.GetStr("SERVER_COMMUNICATION_ERROR_SERVER_ERROR", new object[] { arg0 });
        }

        [NotNull]
        public static string SERVER_COMMUNICATION_ERROR_SSL => RC.GetStr("SERVER_COMMUNICATION_ERROR_SSL");

        [NotNull]
        public static string SERVER_COMMUNICATION_ERROR_TASK_CANCELED => RC.GetStr("SERVER_COMMUNICATION_ERROR_TASK_CANCELED");

        [NotNull]
        public static string SERVER_COMMUNICATION_ERROR_TIMEOUT => RC.GetStr("SERVER_COMMUNICATION_ERROR_TIMEOUT");

        [NotNull]
        public static string SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR => RC.GetStr("SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR");

        [NotNull]
        public static string SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_CLOUD_PRINT => RC.GetStr("SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_CLOUD_PRINT");

        /// <summary>
        /// This method shares its prefix with the parameterless
        /// SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR property above, but the two request different
        /// keys. Choosing between them changes which key RC.GetStr receives, not just whether an
        /// argument is sent.
        /// </summary>
        [NotNull]
        public static string SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_CODE([NotNull] object arg0)
        {
            return RC.GetStr("SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_CODE", new object[] { arg0 });
        }

        [NotNull]
        public static string SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_SSO_LOGIN => RC.GetStr("SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_SSO_LOGIN");

        [NotNull]
        public static string SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_SSO_LOGOUT => RC.GetStr("SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_SSO_LOGOUT");

        [NotNull]
        public static string SERVER_COMMUNICATION_ERROR_UNKNOWN_HTTP_PARSE_ERROR => RC.GetStr("SERVER_COMMUNICATION_ERROR_UNKNOWN_HTTP_PARSE_ERROR");

        [NotNull]
        public static string SERVER_COMMUNICATION_ERROR_UNKNOWN_NOTIFICATION_STATUS_IN_QUEUE => RC.GetStr("SERVER_COMMUNICATION_ERROR_UNKNOWN_NOTIFICATION_STATUS_IN_QUEUE");

        [NotNull]
        public static string SERVER_COMMUNICATION_ERROR_UNKNOWN_SUPPLEMENT_CORRECTION_NEEDED => RC.GetStr("SERVER_COMMUNICATION_ERROR_UNKNOWN_SUPPLEMENT_CORRECTION_NEEDED");

        [NotNull]
        public static string SERVER_ITEM_NOT_FOUND => RC.GetStr("SERVER_ITEM_NOT_FOUND");

        [NotNull]
        public static string SERVER_PROJ_LIST => RC.GetStr("SERVER_PROJ_LIST");

        [NotNull]
        public static string SERVICES => RC.GetStr("SERVICES");

        [NotNull]
        public static string SET_ESTIMATE_AND_ROOM_TYPE => RC.GetStr("SET_ESTIMATE_AND_ROOM_TYPE");

        [NotNull]
        public static string SET_LOSS_AND_ROOM_TYPE => RC.GetStr("SET_LOSS_AND_ROOM_TYPE");

        [NotNull]
        public static string SET_TYPE_OF_ESTIMATE => RC.GetStr("SET_TYPE_OF_ESTIMATE");

        [NotNull]
        public static string SET_TYPE_OF_LOSS => RC.GetStr("SET_TYPE_OF_LOSS");

        [NotNull]
        public static string SET_YOUR_ROOM_TYPE_FOR => RC.GetStr("SET_YOUR_ROOM_TYPE_FOR");

        [NotNull]
        public static string SET_YOUR_TYPE_OF_ESIMATE_FOR => RC.GetStr("SET_YOUR_TYPE_OF_ESIMATE_FOR");

        [NotNull]
        public static string SET_YOUR_TYPE_OF_LOSS_FOR => RC.GetStr("SET_YOUR_TYPE_OF_LOSS_FOR");

        [NotNull]
        public static string SETTING_VIEW_SYNC_ON_OFF => RC.GetStr("SETTING_VIEW_SYNC_ON_OFF");

        [NotNull]
        public static string SETTLE_ONSITE_UPLOAD_CLOUD => RC.GetStr("SETTLE_ONSITE_UPLOAD_CLOUD");

        [NotNull]
        public static string SHOW_ANNOTATIONS => RC.GetStr("SHOW_ANNOTATIONS");

        [NotNull]
        public static string SHOW_LESS => RC.GetStr("SHOW_LESS");

        [NotNull]
        public static string SHOW_MORE => RC.GetStr("SHOW_MORE");

        [NotNull]
        public static string SHOW_PRICE_LIST_ITEM_CODES => RC.GetStr("SHOW_PRICE_LIST_ITEM_CODES");

        /// <summary>
        /// SIGN_IN_ACCEPT_CONDITIONS is one of two members in this declaration that take two
        /// arguments; the other is RELATED_TO_AND. Both build a two-element array with arg0 first,
        /// so the argument order at the call site is the order RC.GetStr receives.
        /// </summary>
        [NotNull]
        public static string SIGN_IN_ACCEPT_CONDITIONS([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("SIGN_IN_ACCEPT_CONDITIONS", new object[] { arg0, arg1 });
        }

        [NotNull]
        public static string SIMILAR_ITEMS => RC.GetStr("SIMILAR_ITEMS");

        [NotNull]
        public static string SIMPLY_TAP_ADD_FOLDER => RC.GetStr("SIMPLY_TAP_ADD_FOLDER");

        [NotNull]
        public static string SINGLE => RC.GetStr("SINGLE");

        [NotNull]
        public static string SINGLE_CANNOT_EXCEED_AGGREGATE => RC.GetStr("SINGLE_CANNOT_EXCEED_AGGREGATE");

        [NotNull]
        public static string SKETCH => RC.GetStr("SKETCH");

        [NotNull]
        public static string SKETCH_DEL_SKETCH => RC.GetStr("SKETCH_DEL_SKETCH");

        [NotNull]
        public static string SKETCH_DEL_SKETCH_CONFIRM => RC.GetStr("SKETCH_DEL_SKETCH_CONFIRM");

        /// <summary>
        /// The six SKETCH_DIMENSION_IMAGE_*_SYMBOL properties differ only in the letter A to F
        /// inside the key, and each requests its own key. Code that picks one of them by letter has
        /// to map the letter to the matching property itself, because nothing here selects among
        /// them.
        /// </summary>
        [NotNull]
        public static string SKETCH_DIMENSION_IMAGE_A_SYMBOL => RC.GetStr("SKETCH_DIMENSION_IMAGE_A_SYMBOL");

        [NotNull]
        public static string SKETCH_DIMENSION_IMAGE_B_SYMBOL => RC.GetStr("SKETCH_DIMENSION_IMAGE_B_SYMBOL");

        [NotNull]
        public static string SKETCH_DIMENSION_IMAGE_C_SYMBOL => RC.GetStr("SKETCH_DIMENSION_IMAGE_C_SYMBOL");

        [NotNull]
        public static string SKETCH_DIMENSION_IMAGE_D_SYMBOL => RC.GetStr("SKETCH_DIMENSION_IMAGE_D_SYMBOL");

        [NotNull]
        public static string SKETCH_DIMENSION_IMAGE_E_SYMBOL => RC.GetStr("SKETCH_DIMENSION_IMAGE_E_SYMBOL");

        [NotNull]
        public static string SKETCH_DIMENSION_IMAGE_F_SYMBOL => RC.GetStr("SKETCH_DIMENSION_IMAGE_F_SYMBOL");

        [NotNull]
        public static string SKETCH_EDIT_SKETCH => RC.GetStr("SKETCH_EDIT_SKETCH");

        [NotNull]
        public static string SKETCH_PICKER_INVALID_MEASUREMENT => RC.GetStr("SKETCH_PICKER_INVALID_MEASUREMENT");

        [NotNull]
        public static string SKETCH_PREVIEW => RC.GetStr("SKETCH_PREVIEW");

        [NotNull]
        public static string SKETCH_VIEW => RC.GetStr("SKETCH_VIEW");

        [NotNull]
        public static string SKETCH_VIEW_2D => RC.GetStr("SKETCH_VIEW_2D");

        [NotNull]
        public static string SKETCH_VIEW_3D => RC.GetStr("SKETCH_VIEW_3D");

        [NotNull]
        public static string SKETCH_VIEW_CARPET => RC.GetStr("SKETCH_VIEW_CARPET");

        [NotNull]
        public static string SKETCHCAM => RC.GetStr("SKETCHCAM");

        [NotNull]
        public static string SKETCHES => RC.GetStr("SKETCHES");

        [NotNull]
        public static string SKIP => RC.GetStr("SKIP");

        /// <summary>
        /// SKPROP_ and SKPROPDEF_ are separate key prefixes. SKPROP_FULL and the two
        /// MISSING_ABOVE_STAIRS keys use the shorter one, so a search by the SKPROPDEF_ prefix
        /// alone will not find them.
        /// </summary>
        [NotNull]
        public static string SKPROP_FULL => RC.GetStr("SKPROP_FULL");

        [NotNull]
        public static string SKPROP_MISSING_ABOVE_STAIRS => RC.GetStr("SKPROP_MISSING_ABOVE_STAIRS");

        [NotNull]
        public static string SKPROP_PARTIAL_MISSING_ABOVE_STAIRS => RC.GetStr("SKPROP_PARTIAL_MISSING_ABOVE_STAIRS");

        /// <summary>
        /// SKPROPDEF_ALL_VARS and SKPROPDEF_ALL_VARS_BUTTON_TEXT request distinct keys. The longer
        /// key is not built from the shorter one, so changing either literal leaves the other
        /// untouched.
        /// </summary>
        [NotNull]
        public static string SKPROPDEF_ALL_VARS => RC.GetStr("SKPROPDEF_ALL_VARS");

        [NotNull]
        public static string SKPROPDEF_ALL_VARS_BUTTON_TEXT => RC.GetStr("SKPROPDEF_ALL_VARS_BUTTON_TEXT");

        [NotNull]
        public static string SKPROPDEF_ANGLED_TREADS => RC.GetStr("SKPROPDEF_ANGLED_TREADS");

        [NotNull]
        public static string SKPROPDEF_ARC_HEIGHT => RC.GetStr("SKPROPDEF_ARC_HEIGHT");

        [NotNull]
        public static string SKPROPDEF_ARCED_WALL => RC.GetStr("SKPROPDEF_ARCED_WALL");

        [NotNull]
        public static string SKPROPDEF_AUTO_STRETCH => RC.GetStr("SKPROPDEF_AUTO_STRETCH");

        [NotNull]
        public static string SKPROPDEF_BARREL_HEIGHT => RC.GetStr("SKPROPDEF_BARREL_HEIGHT");

        [NotNull]
        public static string SKPROPDEF_BASE_HEIGHT => RC.GetStr("SKPROPDEF_BASE_HEIGHT");

        /// <summary>
        /// SKPROPDEF_BASE_HEIGHT has EXTERIOR and INTERIOR siblings, and each property passes its
        /// own full literal. The three lookups are therefore independent, and in this code none of
        /// them falls back to another key.
        /// </summary>
        [NotNull]
        public static string SKPROPDEF_BASE_HEIGHT_EXTERIOR => RC.GetStr("SKPROPDEF_BASE_HEIGHT_EXTERIOR");

        [NotNull]
        public static string SKPROPDEF_BASE_HEIGHT_INTERIOR => RC.GetStr("SKPROPDEF_BASE_HEIGHT_INTERIOR");

        [NotNull]
        public static string SKPROPDEF_BEAM_BLOCK => RC.GetStr("SKPROPDEF_BEAM_BLOCK");

        [NotNull]
        public static string SKPROPDEF_BEARING_WALL => RC.GetStr("SKPROPDEF_BEARING_WALL");

        [NotNull]
        public static string SKPROPDEF_CALC_SURFACES_ABOVE => RC.GetStr("SKPROPDEF_CALC_SURFACES_ABOVE");

        [NotNull]
        public static string SKPROPDEF_CEILING_HEIGHT => RC.GetStr("SKPROPDEF_CEILING_HEIGHT");

        [NotNull]
        public static string SKPROPDEF_CEILING_TYPE => RC.GetStr("SKPROPDEF_CEILING_TYPE");

        [NotNull]
        public static string SKPROPDEF_CMU_BLOCK_SIZE => RC.GetStr("SKPROPDEF_CMU_BLOCK_SIZE");

        /// <summary>
        /// Like the others, SKPROPDEF_COLLAR_TIES has no parameters and no caching. A new entry
        /// needs another member of this same shape whose literal key matches its name.
        /// </summary>
        [NotNull]
        public static string SKPROPDEF_COLLAR_TIES => RC.GetStr("SKPROPDEF_COLLAR_TIES");

        #endregion
    }
}
