/*
 * Exposes a run of text keys, LIST_VIEW_REFERENCE through ONE_VIDEO, as static members of RS, and
 * each member returns the result of passing its own key string to RC.GetStr. Keys that need no
 * values are read-only properties. Keys that take values are methods that forward their object
 * arguments after the key, in the order given. The class holds no fields, so nothing here has to
 * be initialised first or called in a set order, and every access repeats the call. Entries run in
 * key order with an underscore sorting ahead of letters, and every member carries [NotNull] on its
 * return value and on each parameter.
 */
using Core.Sys.NoRes;
using Shared.Res;


namespace Shared.Res
{
    public partial class RS
    {
        /// <summary>
        /// The quoted key is spelled exactly like the property name, but the compiler does not link
        /// the two. Renaming the property keeps the old key, and editing only the literal changes
        /// which entry is fetched while callers keep the same name.
        /// </summary>
        [NotNull] public static string LIST_VIEW_REFERENCE { get { return RC.GetStr("LIST_VIEW_REFERENCE"); } }
        /// <summary>
        /// None of these properties has a backing field, so each read of LIVE_CHAT runs the getter
        /// and calls RC.GetStr again. A caller that needs one value across a loop or a redraw
        /// should read it once into a local.
        /// </summary>
        [NotNull] public static string LIVE_CHAT { get { return RC.GetStr("LIVE_CHAT"); } }
        [NotNull] public static string LOADING_PRICE_LIST { get { return RC.GetStr("LOADING_PRICE_LIST"); } }
        /// <summary>
        /// LOADING_PRICE_LIST and LOAN_NUMBER sit side by side only because of key order. They
        /// share no code, so moving or deleting one does not touch the other.
        /// </summary>
        [NotNull] public static string LOAN_NUMBER { get { return RC.GetStr("LOAN_NUMBER"); } }
        [NotNull] public static string LOCAL_PROJ_LIST { get { return RC.GetStr("LOCAL_PROJ_LIST"); } }
        [NotNull] public static string LOCATION_PERMISSION_MESSAGE { get { return RC.GetStr("LOCATION_PERMISSION_MESSAGE"); } }
        /// <summary>
        /// LOCK, LOCKED, LOCKED_A, LOCKED_C and LOCKED_QR are five separate keys. None is built
        /// from another, so a change to LOCKED does not reach the suffixed variants.
        /// </summary>
        [NotNull] public static string LOCK { get { return RC.GetStr("LOCK"); } }
        [NotNull] public static string LOCKED { get { return RC.GetStr("LOCKED"); } }
        [NotNull] public static string LOCKED_A { get { return RC.GetStr("LOCKED_A"); } }
        [NotNull] public static string LOCKED_C { get { return RC.GetStr("LOCKED_C"); } }
        [NotNull] public static string LOCKED_QR { get { return RC.GetStr("LOCKED_QR"); } }
        [NotNull] public static string LOGIN { get { return RC.GetStr("LOGIN"); } }
        [NotNull] public static string LOGIN_CLICK_WARNING { get { return RC.GetStr("LOGIN_CLICK_WARNING"); } }
        /// <summary>
        /// LOGIN_FAILED and LOGIN_FAILURE are distinct keys rather than aliases. A caller gets only
        /// the text of the one it names.
        /// </summary>
        [NotNull] public static string LOGIN_FAILED { get { return RC.GetStr("LOGIN_FAILED"); } }
        [NotNull] public static string LOGIN_FAILURE { get { return RC.GetStr("LOGIN_FAILURE"); } }
        [NotNull] public static string LOGIN_REQUIRED { get { return RC.GetStr("LOGIN_REQUIRED"); } }
        [NotNull] public static string LOGOUT { get { return RC.GetStr("LOGOUT"); } }
        /// <summary>
        /// The order places LONG_PRESS_ANGLE and LONG_PRESS_EXPLANATION before LONGEST_WALL because
        /// an underscore sorts ahead of a letter here. A new key belongs at the spot this rule
        /// gives it.
        /// </summary>
        [NotNull] public static string LONG_PRESS_ANGLE { get { return RC.GetStr("LONG_PRESS_ANGLE"); } }
        [NotNull] public static string LONG_PRESS_EXPLANATION { get { return RC.GetStr("LONG_PRESS_EXPLANATION"); } }
        [NotNull] public static string LONGEST_WALL { get { return RC.GetStr("LONGEST_WALL"); } }
        /// <summary>
        /// LOSS is a key on its own and also the prefix of the LOSS_ entries that follow. The
        /// getter passes the full literal, and no prefix matching happens in this code.
        /// </summary>
        [NotNull] public static string LOSS { get { return RC.GetStr("LOSS"); } }
        [NotNull] public static string LOSS_AND_ROOM_TYPE { get { return RC.GetStr("LOSS_AND_ROOM_TYPE"); } }
        [NotNull] public static string LOSS_DATE_INDEX { get { return RC.GetStr("LOSS_DATE_INDEX"); } }
        [NotNull] public static string LOSS_INFO { get { return RC.GetStr("LOSS_INFO"); } }
        /// <summary>
        /// Each LOSS_INFO_ suffix from AFO through WAIVER is its own key with its own getter.
        /// Adding a field to this group means adding one property with its literal and keeping the
        /// order.
        /// </summary>
        [NotNull] public static string LOSS_INFO_AFO { get { return RC.GetStr("LOSS_INFO_AFO"); } }
        [NotNull] public static string LOSS_INFO_CATASTROPHE { get { return RC.GetStr("LOSS_INFO_CATASTROPHE"); } }
        [NotNull] public static string LOSS_INFO_CLAIM_NUM { get { return RC.GetStr("LOSS_INFO_CLAIM_NUM"); } }
        [NotNull] public static string LOSS_INFO_COL { get { return RC.GetStr("LOSS_INFO_COL"); } }
        [NotNull] public static string LOSS_INFO_FULL_ROOF_REPLACEMENT { get { return RC.GetStr("LOSS_INFO_FULL_ROOF_REPLACEMENT"); } }
        [NotNull] public static string LOSS_INFO_PAID_BILL_ONLY { get { return RC.GetStr("LOSS_INFO_PAID_BILL_ONLY"); } }
        [NotNull] public static string LOSS_INFO_POLICY_DATES { get { return RC.GetStr("LOSS_INFO_POLICY_DATES"); } }
        [NotNull] public static string LOSS_INFO_POLICY_NUM { get { return RC.GetStr("LOSS_INFO_POLICY_NUM"); } }
        [NotNull] public static string LOSS_INFO_ROOF_AGE { get { return RC.GetStr("LOSS_INFO_ROOF_AGE"); } }
        [NotNull] public static string LOSS_INFO_ROOF_REPLACEMENT { get { return RC.GetStr("LOSS_INFO_ROOF_REPLACEMENT"); } }
        [NotNull] public static string LOSS_INFO_ROOF_TYPE { get { return RC.GetStr("LOSS_INFO_ROOF_TYPE"); } }
        [NotNull] public static string LOSS_INFO_TOL { get { return RC.GetStr("LOSS_INFO_TOL"); } }
        [NotNull] public static string LOSS_INFO_WAIVER { get { return RC.GetStr("LOSS_INFO_WAIVER"); } }
        /// <summary>
        /// LOSS_PAYEE and LOSS_PAYEES, like MORTGAGEE and MORTGAGEES further down, keep the
        /// singular and plural as separate keys. Nothing in this class derives one form from the
        /// other.
        /// </summary>
        [NotNull] public static string LOSS_PAYEE { get { return RC.GetStr("LOSS_PAYEE"); } }
        [NotNull] public static string LOSS_PAYEES { get { return RC.GetStr("LOSS_PAYEES"); } }
        [NotNull] public static string LOSS_TYPE { get { return RC.GetStr("LOSS_TYPE"); } }
        /// <summary>
        /// MACRO_ALREADY_EXISTS takes no value, while NAMED_MACRO_ALREADY_EXISTS further down takes
        /// one. They are two keys, and the caller chooses between them.
        /// </summary>
        [NotNull] public static string MACRO_ALREADY_EXISTS { get { return RC.GetStr("MACRO_ALREADY_EXISTS"); } }
        [NotNull] public static string MACRO_NAME { get { return RC.GetStr("MACRO_NAME"); } }
        [NotNull] public static string MACROS { get { return RC.GetStr("MACROS"); } }
        [NotNull] public static string MAIN_LEVEL { get { return RC.GetStr("MAIN_LEVEL"); } }
        [NotNull] public static string MAKE_THIS_MY_DEFAULT_ESTIMATE_VIEW { get { return RC.GetStr("MAKE_THIS_MY_DEFAULT_ESTIMATE_VIEW"); } }
        [NotNull] public static string MANAGE_CONTACTS { get { return RC.GetStr("MANAGE_CONTACTS"); } }
        [NotNull] public static string MANUAL { get { return RC.GetStr("MANUAL"); } }
        [NotNull] public static string MAP { get { return RC.GetStr("MAP"); } }
        [NotNull] public static string MAP_SERVICE_FAILED_TO_RETURN_ADDRESS { get { return RC.GetStr("MAP_SERVICE_FAILED_TO_RETURN_ADDRESS"); } }
        [NotNull] public static string MARK_CORNER { get { return RC.GetStr("MARK_CORNER"); } }
        [NotNull] public static string MARKET_CONDITIONS { get { return RC.GetStr("MARKET_CONDITIONS"); } }
        [NotNull] public static string MAX_DEPRECIATION { get { return RC.GetStr("MAX_DEPRECIATION"); } }
        /// <summary>
        /// This is a method rather than a property because the key needs a value. Its single
        /// argument goes to RC.GetStr right after the key, so MAX_FORMS_WARNING(5) calls
        /// RC.GetStr("MAX_FORMS_WARNING", 5), with the int boxed into the object parameter.
        /// [NotNull] on arg0 only annotates it, because this method does no check and forwards
        /// whatever it receives.
        /// </summary>
        [NotNull] public static string MAX_FORMS_WARNING([NotNull] object arg0) { return RC.GetStr("MAX_FORMS_WARNING", arg0); }
        [NotNull] public static string MESSAGES { get { return RC.GetStr("MESSAGES"); } }
        [NotNull] public static string METHOD_OF_SETTLEMENT_REQUIRED { get { return RC.GetStr("METHOD_OF_SETTLEMENT_REQUIRED"); } }
        [NotNull] public static string MICROPHONE_PERMISSION_MESSAGE { get { return RC.GetStr("MICROPHONE_PERMISSION_MESSAGE"); } }
        [NotNull] public static string MISC { get { return RC.GetStr("MISC"); } }
        [NotNull] public static string MISSING_HEADER_FILE { get { return RC.GetStr("MISSING_HEADER_FILE"); } }
        [NotNull] public static string MISSING_INFO { get { return RC.GetStr("MISSING_INFO"); } }
        /// <summary>
        /// The four MOBILE_ACTION_*_PENDING keys cover delete, download, update and upload as
        /// separate entries. A fifth action would need its own property here.
        /// </summary>
        [NotNull] public static string MOBILE_ACTION_DEL_PENDING { get { return RC.GetStr("MOBILE_ACTION_DEL_PENDING"); } }
        [NotNull] public static string MOBILE_ACTION_DOWNLOAD_PENDING { get { return RC.GetStr("MOBILE_ACTION_DOWNLOAD_PENDING"); } }
        [NotNull] public static string MOBILE_ACTION_UPDATE_PENDING { get { return RC.GetStr("MOBILE_ACTION_UPDATE_PENDING"); } }
        [NotNull] public static string MOBILE_ACTION_UPLOAD_PENDING { get { return RC.GetStr("MOBILE_ACTION_UPLOAD_PENDING"); } }
        [NotNull] public static string MOBILE_BUSINESS { get { return RC.GetStr("MOBILE_BUSINESS"); } }
        [NotNull] public static string MOBILE_COMPLETE { get { return RC.GetStr("MOBILE_COMPLETE"); } }
        [NotNull] public static string MOBILE_EMAIL { get { return RC.GetStr("MOBILE_EMAIL"); } }
        [NotNull] public static string MOBILE_HIP { get { return RC.GetStr("MOBILE_HIP"); } }
        [NotNull] public static string MOBILE_HOME { get { return RC.GetStr("MOBILE_HOME"); } }
        [NotNull] public static string MOBILE_INSUF_PRIV { get { return RC.GetStr("MOBILE_INSUF_PRIV"); } }
        /// <summary>
        /// The plain MOBILE_LICENSE_REQUIRED property and the one-argument
        /// MOBILE_LICENSE_REQUIRED_WITH_PHONE_NUMBER method below it read different keys. Supplying
        /// a phone number therefore selects a different entry instead of filling a slot in this
        /// one.
        /// </summary>
        [NotNull] public static string MOBILE_LICENSE_REQUIRED { get { return RC.GetStr("MOBILE_LICENSE_REQUIRED"); } }
        [NotNull] public static string MOBILE_LICENSE_REQUIRED_WITH_PHONE_NUMBER([NotNull] object arg0) { return RC.GetStr("MOBILE_LICENSE_REQUIRED_WITH_PHONE_NUMBER", arg0); }
        [NotNull] public static string MOBILE_LICENSE_TO_PROCEED { get { return RC.GetStr("MOBILE_LICENSE_TO_PROCEED"); } }
        [NotNull] public static string MOBILE_LOADING { get { return RC.GetStr("MOBILE_LOADING"); } }
        [NotNull] public static string MOBILE_NEW_COVERAGE { get { return RC.GetStr("MOBILE_NEW_COVERAGE"); } }
        [NotNull] public static string MOBILE_PROCESSING { get { return RC.GetStr("MOBILE_PROCESSING"); } }
        [NotNull] public static string MOBILE_PROPERTY { get { return RC.GetStr("MOBILE_PROPERTY"); } }
        /// <summary>
        /// MOBILE_REPRICE is separate from the MSG_REPRICE_FINISHED method further down. Each reads
        /// only its own key.
        /// </summary>
        [NotNull] public static string MOBILE_REPRICE { get { return RC.GetStr("MOBILE_REPRICE"); } }
        [NotNull] public static string MOBILE_RETRIEVE_ASSIGNMENT_ERROR { get { return RC.GetStr("MOBILE_RETRIEVE_ASSIGNMENT_ERROR"); } }
        [NotNull] public static string MOBILE_SEARCH { get { return RC.GetStr("MOBILE_SEARCH"); } }
        [NotNull] public static string MODIFIED_COLON { get { return RC.GetStr("MODIFIED_COLON"); } }
        [NotNull] public static string MONTH { get { return RC.GetStr("MONTH"); } }
        [NotNull] public static string MORE { get { return RC.GetStr("MORE"); } }
        [NotNull] public static string MORE_INFO { get { return RC.GetStr("MORE_INFO"); } }
        [NotNull] public static string MORTGAGEE { get { return RC.GetStr("MORTGAGEE"); } }
        [NotNull] public static string MORTGAGEES { get { return RC.GetStr("MORTGAGEES"); } }
        [NotNull] public static string MOVE_TO_ALBUM { get { return RC.GetStr("MOVE_TO_ALBUM"); } }
        /// <summary>
        /// The MSG_ entries run from here through MSG_REPRICE_FINISHED. The order rule puts
        /// MSG_ITEM_ADD_FAILURE before MSG_ITEMS_ADD_FAILURE because the underscore ranks ahead of
        /// S.
        /// </summary>
        [NotNull] public static string MSG_ADDED { get { return RC.GetStr("MSG_ADDED"); } }
        [NotNull] public static string MSG_CANT_ADD_SKETCH_MACROS { get { return RC.GetStr("MSG_CANT_ADD_SKETCH_MACROS"); } }
        /// <summary>
        /// The five MSG_CONFIRM_REMOVE_ keys differ only in the object named at the end. Each is a
        /// separate lookup, not one key completed with a value.
        /// </summary>
        [NotNull] public static string MSG_CONFIRM_REMOVE_COMPANY_HEADER { get { return RC.GetStr("MSG_CONFIRM_REMOVE_COMPANY_HEADER"); } }
        [NotNull] public static string MSG_CONFIRM_REMOVE_ITEM { get { return RC.GetStr("MSG_CONFIRM_REMOVE_ITEM"); } }
        [NotNull] public static string MSG_CONFIRM_REMOVE_LABOR_MINIMUM { get { return RC.GetStr("MSG_CONFIRM_REMOVE_LABOR_MINIMUM"); } }
        [NotNull] public static string MSG_CONFIRM_REMOVE_MODEL_STATEMENT { get { return RC.GetStr("MSG_CONFIRM_REMOVE_MODEL_STATEMENT"); } }
        [NotNull] public static string MSG_CONFIRM_REMOVE_PROJECT { get { return RC.GetStr("MSG_CONFIRM_REMOVE_PROJECT"); } }
        [NotNull] public static string MSG_CONFIRM_SWITCH_PRICE_LIST { get { return RC.GetStr("MSG_CONFIRM_SWITCH_PRICE_LIST"); } }
        [NotNull] public static string MSG_CONFIRM_UPLOAD_PROJECT { get { return RC.GetStr("MSG_CONFIRM_UPLOAD_PROJECT"); } }
        [NotNull] public static string MSG_EWD2_UPGRADE_ITEMS_MISSING_COVERAGE { get { return RC.GetStr("MSG_EWD2_UPGRADE_ITEMS_MISSING_COVERAGE"); } }
        /// <summary>
        /// MSG_ITEM_ADD_FAILURE and MSG_ITEMS_ADD_FAILURE each forward one argument under their own
        /// key. This code does not choose singular or plural from a count, so that choice stays
        /// with the caller.
        /// </summary>
        [NotNull] public static string MSG_ITEM_ADD_FAILURE([NotNull] object arg0) { return RC.GetStr("MSG_ITEM_ADD_FAILURE", arg0); }
        [NotNull] public static string MSG_ITEMS_ADD_FAILURE([NotNull] object arg0) { return RC.GetStr("MSG_ITEMS_ADD_FAILURE", arg0); }
        [NotNull] public static string MSG_MUST_SUPPLY_POSTAL_CODE { get { return RC.GetStr("MSG_MUST_SUPPLY_POSTAL_CODE"); } }
        [NotNull] public static string MSG_MUST_SUPPLY_PRICE_LIST_NAME { get { return RC.GetStr("MSG_MUST_SUPPLY_PRICE_LIST_NAME"); } }
        [NotNull] public static string MSG_NO_ACCOUNTS { get { return RC.GetStr("MSG_NO_ACCOUNTS"); } }
        [NotNull] public static string MSG_NO_COMPATIBLE_ACCOUNTS_FOUND { get { return RC.GetStr("MSG_NO_COMPATIBLE_ACCOUNTS_FOUND"); } }
        /// <summary>
        /// MSG_NO_ITEMS_ADDED and its _SKETCH_MACRO variant on the next line both take one value
        /// and read different keys. A caller picks the variant and passes the same kind of argument
        /// to either.
        /// </summary>
        [NotNull] public static string MSG_NO_ITEMS_ADDED([NotNull] object arg0) { return RC.GetStr("MSG_NO_ITEMS_ADDED", arg0); }
        [NotNull] public static string MSG_NO_ITEMS_ADDED_SKETCH_MACRO([NotNull] object arg0) { return RC.GetStr("MSG_NO_ITEMS_ADDED_SKETCH_MACRO", arg0); }
        [NotNull] public static string MSG_NO_PRINTER_SELECTED { get { return RC.GetStr("MSG_NO_PRINTER_SELECTED"); } }
        [NotNull] public static string MSG_PL_CHANGED { get { return RC.GetStr("MSG_PL_CHANGED"); } }
        /// <summary>
        /// This is the only member in this block with two arguments. They go to RC.GetStr in the
        /// order written, so MSG_REPRICE_FINISHED(3, 10) calls RC.GetStr("MSG_REPRICE_FINISHED", 3,
        /// 10), and swapping them at the call site swaps them in the call.
        /// </summary>
        [NotNull] public static string MSG_REPRICE_FINISHED([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("MSG_REPRICE_FINISHED", arg0, arg1); }
        [NotNull] public static string MULTIPLE { get { return RC.GetStr("MULTIPLE"); } }
        [NotNull] public static string MULTIPLE_CONTROLLERS { get { return RC.GetStr("MULTIPLE_CONTROLLERS"); } }
        /// <summary>
        /// MULTIPLE and MULTIPLE_VALUES are separate keys even though one name extends the other.
        /// </summary>
        [NotNull] public static string MULTIPLE_VALUES { get { return RC.GetStr("MULTIPLE_VALUES"); } }
        [NotNull] public static string MY_ACCOUNT { get { return RC.GetStr("MY_ACCOUNT"); } }
        [NotNull] public static string MY_PROJECTS { get { return RC.GetStr("MY_PROJECTS"); } }
        /// <summary>
        /// NAME, NAME_FIELD_REQUIRED and NAME_REQUIRED come before NAMED_MACRO_ALREADY_EXISTS under
        /// the rule that an underscore sorts first. Keeping that order makes duplicates easy to
        /// spot when adding a key.
        /// </summary>
        [NotNull] public static string NAME { get { return RC.GetStr("NAME"); } }
        [NotNull] public static string NAME_FIELD_REQUIRED { get { return RC.GetStr("NAME_FIELD_REQUIRED"); } }
        [NotNull] public static string NAME_REQUIRED { get { return RC.GetStr("NAME_REQUIRED"); } }
        /// <summary>
        /// Like the other methods, this forwards arg0 unchanged after the key. The object type
        /// accepts any value, and the class does no formatting of its own.
        /// </summary>
        [NotNull] public static string NAMED_MACRO_ALREADY_EXISTS([NotNull] object arg0) { return RC.GetStr("NAMED_MACRO_ALREADY_EXISTS", arg0); }
        [NotNull] public static string NEED_HELP_GETTING_STARTED { get { return RC.GetStr("NEED_HELP_GETTING_STARTED"); } }
        [NotNull] public static string NEED_VALIDATE_FENDANEX_ID_EMAIL { get { return RC.GetStr("NEED_VALIDATE_FENDANEX_ID_EMAIL"); } }
        [NotNull] public static string NEITHER { get { return RC.GetStr("NEITHER"); } }
        [NotNull] public static string NETWORK { get { return RC.GetStr("NETWORK"); } }
        [NotNull] public static string NETWORK_COMM_ERROR { get { return RC.GetStr("NETWORK_COMM_ERROR"); } }
        /// <summary>
        /// A long key such as NEW_FOLDERS_UNAVAILABLE_AT_THIS_DEPTH needs no special handling.
        /// Every property, short or long, uses the same single call shape.
        /// </summary>
        [NotNull] public static string NEW_FOLDERS_UNAVAILABLE_AT_THIS_DEPTH { get { return RC.GetStr("NEW_FOLDERS_UNAVAILABLE_AT_THIS_DEPTH"); } }
        [NotNull] public static string NEW_LEVEL { get { return RC.GetStr("NEW_LEVEL"); } }
        [NotNull] public static string NEW_SKETCH { get { return RC.GetStr("NEW_SKETCH"); } }
        [NotNull] public static string NEW_TO_JALTEREL { get { return RC.GetStr("NEW_TO_JALTEREL"); } }
        /// <summary>
        /// NEWER_VERSION and NEWER_VERSION_MSG are two keys, and reading one never triggers a read
        /// of the other.
        /// </summary>
        [NotNull] public static string NEWER_VERSION { get { return RC.GetStr("NEWER_VERSION"); } }
        [NotNull] public static string NEWER_VERSION_MSG { get { return RC.GetStr("NEWER_VERSION_MSG"); } }
        [NotNull] public static string NEXT { get { return RC.GetStr("NEXT"); } }
        /// <summary>
        /// NEXT_MONTH, NEXT_WEEK and NEXT_YEAR are fixed keys. No date value flows through them,
        /// unlike the method members that take arguments.
        /// </summary>
        [NotNull] public static string NEXT_MONTH { get { return RC.GetStr("NEXT_MONTH"); } }
        [NotNull] public static string NEXT_WEEK { get { return RC.GetStr("NEXT_WEEK"); } }
        [NotNull] public static string NEXT_YEAR { get { return RC.GetStr("NEXT_YEAR"); } }
        /// <summary>
        /// NO is a legal static property name in C#. Inside RS it is read like any other member, as
        /// RS.NO.
        /// </summary>
        [NotNull] public static string NO { get { return RC.GetStr("NO"); } }
        [NotNull] public static string NO_ADDRESS { get { return RC.GetStr("NO_ADDRESS"); } }
        [NotNull] public static string NO_CONNECTION { get { return RC.GetStr("NO_CONNECTION"); } }
        [NotNull] public static string NO_DATE { get { return RC.GetStr("NO_DATE"); } }
        [NotNull] public static string NO_DEFAULT { get { return RC.GetStr("NO_DEFAULT"); } }
        [NotNull] public static string NO_FOUNDATION_SILL { get { return RC.GetStr("NO_FOUNDATION_SILL"); } }
        [NotNull] public static string NO_GROUPS_SELECTED { get { return RC.GetStr("NO_GROUPS_SELECTED"); } }
        [NotNull] public static string NO_INSTANCES_AVAILABLE { get { return RC.GetStr("NO_INSTANCES_AVAILABLE"); } }
        [NotNull] public static string NO_OF_ROOMS_AFFECTED { get { return RC.GetStr("NO_OF_ROOMS_AFFECTED"); } }
        [NotNull] public static string NO_PHOTOS_IN_ESTIMATE { get { return RC.GetStr("NO_PHOTOS_IN_ESTIMATE"); } }
        /// <summary>
        /// NO_PRICE_LIST_ASSIGNED and NO_PRICELIST are distinct keys that differ only by an
        /// underscore. Spelling the literal wrong in either would send the call to a different key.
        /// </summary>
        [NotNull] public static string NO_PRICE_LIST_ASSIGNED { get { return RC.GetStr("NO_PRICE_LIST_ASSIGNED"); } }
        [NotNull] public static string NO_PRICELIST { get { return RC.GetStr("NO_PRICELIST"); } }
        [NotNull] public static string NO_REJECT_REASON_FILLED { get { return RC.GetStr("NO_REJECT_REASON_FILLED"); } }
        [NotNull] public static string NO_RELATED_ITEMS_FOUND { get { return RC.GetStr("NO_RELATED_ITEMS_FOUND"); } }
        [NotNull] public static string NO_SELECTION { get { return RC.GetStr("NO_SELECTION"); } }
        [NotNull] public static string NO_TITLE_ADDED { get { return RC.GetStr("NO_TITLE_ADDED"); } }
        /// <summary>
        /// NO_TRANSLATION_DOC is the last method in this block, and like the others it passes its
        /// one argument straight through after the key.
        /// </summary>
        [NotNull] public static string NO_TRANSLATION_DOC([NotNull] object arg0) { return RC.GetStr("NO_TRANSLATION_DOC", arg0); }
        [NotNull] public static string NON_DENIAL_LETTER { get { return RC.GetStr("NON_DENIAL_LETTER"); } }
        [NotNull] public static string NON_RECOVERABLE { get { return RC.GetStr("NON_RECOVERABLE"); } }
        /// <summary>
        /// NONE follows NON_RECOVERABLE because the underscore in NON_ ranks ahead of E.
        /// </summary>
        [NotNull] public static string NONE { get { return RC.GetStr("NONE"); } }
        [NotNull] public static string NORMAL { get { return RC.GetStr("NORMAL"); } }
        [NotNull] public static string NORTH_AMERICA { get { return RC.GetStr("NORTH_AMERICA"); } }
        /// <summary>
        /// NOT_AN_ASSIGNMENT comes before NOTE, which shows the underscore-first order again.
        /// </summary>
        [NotNull] public static string NOT_AN_ASSIGNMENT { get { return RC.GetStr("NOT_AN_ASSIGNMENT"); } }
        [NotNull] public static string NOTE { get { return RC.GetStr("NOTE"); } }
        [NotNull] public static string NOTES { get { return RC.GetStr("NOTES"); } }
        [NotNull] public static string NOTIFICATIONS_EMPTY { get { return RC.GetStr("NOTIFICATIONS_EMPTY"); } }
        [NotNull] public static string NUMBER_OF_SQUARES { get { return RC.GetStr("NUMBER_OF_SQUARES"); } }
        /// <summary>
        /// NUMBER_ONE and NUMBER_TWO are plain keyed lookups. This code forms no number from them.
        /// </summary>
        [NotNull] public static string NUMBER_ONE { get { return RC.GetStr("NUMBER_ONE"); } }
        [NotNull] public static string NUMBER_TWO { get { return RC.GetStr("NUMBER_TWO"); } }
        [NotNull] public static string OBJECT_NOT_FOUND { get { return RC.GetStr("OBJECT_NOT_FOUND"); } }
        [NotNull] public static string OK { get { return RC.GetStr("OK"); } }
        /// <summary>
        /// ONE_VIDEO ends this block. A key that sorts after it should go at the end and follow the
        /// same one-line getter pattern.
        /// </summary>
        [NotNull] public static string ONE_VIDEO { get { return RC.GetStr("ONE_VIDEO"); } }
    }
}
