#pragma warning disable 1591

namespace Core.Data.Res
{
    public static partial class RS
    {
        /// <summary>
        /// The key literal matches the property name character for character, and most members here
        /// follow that pattern. Renaming the property alone changes only the C# name. Editing the
        /// string changes which key RC.GetStr receives, so callers keep compiling but get a
        /// different lookup.
        /// </summary>
        [Core.Sys.NotNull]
        public static string LOAD_NOTE {
            // The getter has no field behind it, so two reads of this property are two separate
            // RC.GetStr calls. A caller that needs one stable value across a long operation should
            // keep the returned string in a local rather than read the property again.
            get {
                return RC.GetStr("LOAD_NOTE");
            }
        }
        [Core.Sys.NotNull]
        public static string LOADING_ELLIPSIS {
            get {
                return RC.GetStr("LOADING_ELLIPSIS");
            }
        }
        [Core.Sys.NotNull]
        public static string LOADING_TABLES {
            get {
                return RC.GetStr("LOADING_TABLES");
            }
        }
        [Core.Sys.NotNull]
        public static string LOCAL_DEFAULTS {
            get {
                return RC.GetStr("LOCAL_DEFAULTS");
            }
        }
        /// <summary>
        /// The key is used exactly as written, including the VELMERO part of the name.
        /// </summary>
        [Core.Sys.NotNull]
        public static string LOCAL_VS_VELMERO_TIME_MISMATCH {
            get {
                return RC.GetStr("LOCAL_VS_VELMERO_TIME_MISMATCH");
            }
        }
        /// <summary>
        /// This key and the next two differ only in the middle word, CONFIG, INSTALL or UNINSTALL.
        /// Each has its own getter and literal, so a further case would need a new property rather
        /// than a parameter.
        /// </summary>
        [Core.Sys.NotNull]
        public static string LOCKED_FILES_CONFIG_DETECTED {
            get {
                return RC.GetStr("LOCKED_FILES_CONFIG_DETECTED");
            }
        }
        [Core.Sys.NotNull]
        public static string LOCKED_FILES_INSTALL_DETECTED {
            get {
                return RC.GetStr("LOCKED_FILES_INSTALL_DETECTED");
            }
        }
        [Core.Sys.NotNull]
        public static string LOCKED_FILES_UNINSTALL_DETECTED {
            get {
                return RC.GetStr("LOCKED_FILES_UNINSTALL_DETECTED");
            }
        }
        /// <summary>
        /// LOGGED_IN, LOGIN and LOGIN_AS are separate literals with similar spellings. Picking the
        /// wrong member at a call site still compiles and simply returns a different key's result.
        /// </summary>
        [Core.Sys.NotNull]
        public static string LOGGED_IN {
            get {
                return RC.GetStr("LOGGED_IN");
            }
        }
        [Core.Sys.NotNull]
        public static string LOGIN {
            get {
                return RC.GetStr("LOGIN");
            }
        }
        /// <summary>
        /// LOGIN_AS is a plain property that takes no values. It is unrelated in code to the method
        /// below whose name starts the same way.
        /// </summary>
        [Core.Sys.NotNull]
        public static string LOGIN_AS {
            get {
                return RC.GetStr("LOGIN_AS");
            }
        }
        /// <summary>
        /// This is a method rather than a property because its key carries a {0} placeholder.
        /// Braces cannot appear in an identifier, so the method name spells it as a bare 0. Here
        /// the name and the key deliberately differ and must not be brought into line by a rename.
        /// </summary>
        [Core.Sys.NotNull]
        public static string LOGIN_AS_USER_WITH_THE_0_PRIVILEGE_TO_MAKE_CHANGES([Core.Sys.NotNull] object arg0) {
            // A new one-element array is built on every call, with arg0 at index 0 to match the
            // {0} in the key text. For example, passing the value 5 yields the array {5}. The
            // parameter type is object, so a value type such as that 5 is boxed on the way in.
            return RC.GetStr("LOGIN_AS_USER_WITH_THE_{0}_PRIVILEGE_TO_MAKE_CHANGES", new object[] { arg0 });
        }
        [Core.Sys.NotNull]
        public static string LOGIN_CAPS_ON {
            get {
                return RC.GetStr("LOGIN_CAPS_ON");
            }
        }
        [Core.Sys.NotNull]
        public static string LOGIN_DIALOG {
            get {
                return RC.GetStr("LOGIN_DIALOG");
            }
        }
        [Core.Sys.NotNull]
        public static string LOGIN_FAILURE_STR {
            get {
                return RC.GetStr("LOGIN_FAILURE_STR");
            }
        }
        [Core.Sys.NotNull]
        public static string LOGIN_REQUIRES_COOKIES {
            get {
                return RC.GetStr("LOGIN_REQUIRES_COOKIES");
            }
        }
        /// <summary>
        /// Keys such as this one sit among unrelated entries because the members are ordered
        /// alphabetically by key. Each is an independent property, so reading one never touches
        /// another, and moving a member within the class has no effect at runtime.
        /// </summary>
        [Core.Sys.NotNull]
        public static string LONDON {
            get {
                return RC.GetStr("LONDON");
            }
        }
        [Core.Sys.NotNull]
        public static string LONDONDERRY {
            get {
                return RC.GetStr("LONDONDERRY");
            }
        }
        [Core.Sys.NotNull]
        public static string LONGFORD {
            get {
                return RC.GetStr("LONGFORD");
            }
        }
        [Core.Sys.NotNull]
        public static string LONGITUDE {
            get {
                return RC.GetStr("LONGITUDE");
            }
        }
        [Core.Sys.NotNull]
        public static string LOUISIANA {
            get {
                return RC.GetStr("LOUISIANA");
            }
        }
        [Core.Sys.NotNull]
        public static string LOUTH {
            get {
                return RC.GetStr("LOUTH");
            }
        }
        /// <summary>
        /// Four LV_ keys follow as separate properties. Nothing ties them together in code, so a
        /// caller that offers all four must read each one itself.
        /// </summary>
        [Core.Sys.NotNull]
        public static string LV_DETAILS {
            get {
                return RC.GetStr("LV_DETAILS");
            }
        }
        [Core.Sys.NotNull]
        public static string LV_LARGE_ICONS {
            get {
                return RC.GetStr("LV_LARGE_ICONS");
            }
        }
        [Core.Sys.NotNull]
        public static string LV_LIST {
            get {
                return RC.GetStr("LV_LIST");
            }
        }
        [Core.Sys.NotNull]
        public static string LV_SMALL_ICONS {
            get {
                return RC.GetStr("LV_SMALL_ICONS");
            }
        }
        [Core.Sys.NotNull]
        public static string MAINE {
            get {
                return RC.GetStr("MAINE");
            }
        }
        [Core.Sys.NotNull]
        public static string MANAGE_USER_LICENSES {
            get {
                return RC.GetStr("MANAGE_USER_LICENSES");
            }
        }
        [Core.Sys.NotNull]
        public static string MANAGE_YOUR_EMAIL_PREFERENCES {
            get {
                return RC.GetStr("MANAGE_YOUR_EMAIL_PREFERENCES");
            }
        }
        [Core.Sys.NotNull]
        public static string MANITOBA {
            get {
                return RC.GetStr("MANITOBA");
            }
        }
        [Core.Sys.NotNull]
        public static string MAPPING_LOG {
            get {
                return RC.GetStr("MAPPING_LOG");
            }
        }
        [Core.Sys.NotNull]
        public static string MARYLAND {
            get {
                return RC.GetStr("MARYLAND");
            }
        }
        [Core.Sys.NotNull]
        public static string MASONRY {
            get {
                return RC.GetStr("MASONRY");
            }
        }
        [Core.Sys.NotNull]
        public static string MASSACHUSETTS {
            get {
                return RC.GetStr("MASSACHUSETTS");
            }
        }
        [Core.Sys.NotNull]
        public static string MATCH_CASE {
            get {
                return RC.GetStr("MATCH_CASE");
            }
        }
        [Core.Sys.NotNull]
        public static string MATCH_WHOLE_WORD_ONLY {
            get {
                return RC.GetStr("MATCH_WHOLE_WORD_ONLY");
            }
        }
        /// <summary>
        /// The COLON here is part of the key literal only. The getter appends no punctuation of its
        /// own, so anything after the word comes from the returned string.
        /// </summary>
        [Core.Sys.NotNull]
        public static string MAXIMUM_COLON {
            get {
                return RC.GetStr("MAXIMUM_COLON");
            }
        }
        /// <summary>
        /// Despite COUNT in the name, this member returns a string like every other property here,
        /// not a number. A caller that needs a numeric value has to obtain it some other way.
        /// </summary>
        [Core.Sys.NotNull]
        public static string MAXIMUM_SUGGESTION_COUNT {
            get {
                return RC.GetStr("MAXIMUM_SUGGESTION_COUNT");
            }
        }
        /// <summary>
        /// This key has no brace placeholder, unlike the earlier method, yet it still takes an
        /// argument. arg0 is passed as the only array element, index 0, exactly as in the other
        /// one-argument methods.
        /// </summary>
        [Core.Sys.NotNull]
        public static string MAY_NOT_RETURN_MORE_THAN_X_LICENSES([Core.Sys.NotNull] object arg0) {
            return RC.GetStr("MAY_NOT_RETURN_MORE_THAN_X_LICENSES", new object[] { arg0 });
        }
        [Core.Sys.NotNull]
        public static string MAYO {
            get {
                return RC.GetStr("MAYO");
            }
        }
        /// <summary>
        /// The MB_ entries from here through MB_USR_CANCEL form a block of sibling keys. Each is
        /// its own getter with no shared state, so they can be read in any order and none needs
        /// another to have been read first.
        /// </summary>
        [Core.Sys.NotNull]
        public static string MB_ALREADY_INIT {
            get {
                return RC.GetStr("MB_ALREADY_INIT");
            }
        }
        [Core.Sys.NotNull]
        public static string MB_CANT_REINIT {
            get {
                return RC.GetStr("MB_CANT_REINIT");
            }
        }
        [Core.Sys.NotNull]
        public static string MB_CONN_NA {
            get {
                return RC.GetStr("MB_CONN_NA");
            }
        }
        [Core.Sys.NotNull]
        public static string MB_CONNECTION_FAILURE {
            get {
                return RC.GetStr("MB_CONNECTION_FAILURE");
            }
        }
        [Core.Sys.NotNull]
        public static string MB_DOLLAR_SIGN_CHAR {
            get {
                return RC.GetStr("MB_DOLLAR_SIGN_CHAR");
            }
        }
        [Core.Sys.NotNull]
        public static string MB_ERR_MSG_ERR {
            get {
                return RC.GetStr("MB_ERR_MSG_ERR");
            }
        }
        [Core.Sys.NotNull]
        public static string MB_ERR_NUM {
            get {
                return RC.GetStr("MB_ERR_NUM");
            }
        }
        [Core.Sys.NotNull]
        public static string MB_GEN_ERROR {
            get {
                return RC.GetStr("MB_GEN_ERROR");
            }
        }
        [Core.Sys.NotNull]
        public static string MB_NO_COMP_NAME {
            get {
                return RC.GetStr("MB_NO_COMP_NAME");
            }
        }
        [Core.Sys.NotNull]
        public static string MB_NO_ERR {
            get {
                return RC.GetStr("MB_NO_ERR");
            }
        }
        [Core.Sys.NotNull]
        public static string MB_NO_PWD {
            get {
                return RC.GetStr("MB_NO_PWD");
            }
        }
        [Core.Sys.NotNull]
        public static string MB_NO_USR_NAME {
            get {
                return RC.GetStr("MB_NO_USR_NAME");
            }
        }
        [Core.Sys.NotNull]
        public static string MB_NOT_STARTED {
            get {
                return RC.GetStr("MB_NOT_STARTED");
            }
        }
        [Core.Sys.NotNull]
        public static string MB_UNKNOWN_ERROR {
            get {
                return RC.GetStr("MB_UNKNOWN_ERROR");
            }
        }
        [Core.Sys.NotNull]
        public static string MB_USR_CANCEL {
            get {
                return RC.GetStr("MB_USR_CANCEL");
            }
        }
        [Core.Sys.NotNull]
        public static string MEATH {
            get {
                return RC.GetStr("MEATH");
            }
        }
        [Core.Sys.NotNull]
        public static string MERGE {
            get {
                return RC.GetStr("MERGE");
            }
        }
        [Core.Sys.NotNull]
        public static string MERGE_BUTTON {
            get {
                return RC.GetStr("MERGE_BUTTON");
            }
        }
        [Core.Sys.NotNull]
        public static string MERGE_NOT_SUPPORTED {
            get {
                return RC.GetStr("MERGE_NOT_SUPPORTED");
            }
        }
        [Core.Sys.NotNull]
        public static string MERSEYSIDE {
            get {
                return RC.GetStr("MERSEYSIDE");
            }
        }
        /// <summary>
        /// Five MESSAGE_BOX_ keys follow in alphabetical key order, so ABORT, IGNORE, NO, RETRY and
        /// YES appear in that sequence. The order of members in the class has no bearing on how any
        /// caller arranges the returned strings.
        /// </summary>
        [Core.Sys.NotNull]
        public static string MESSAGE_BOX_ABORT {
            get {
                return RC.GetStr("MESSAGE_BOX_ABORT");
            }
        }
        [Core.Sys.NotNull]
        public static string MESSAGE_BOX_IGNORE {
            get {
                return RC.GetStr("MESSAGE_BOX_IGNORE");
            }
        }
        [Core.Sys.NotNull]
        public static string MESSAGE_BOX_NO {
            get {
                return RC.GetStr("MESSAGE_BOX_NO");
            }
        }
        [Core.Sys.NotNull]
        public static string MESSAGE_BOX_RETRY {
            get {
                return RC.GetStr("MESSAGE_BOX_RETRY");
            }
        }
        [Core.Sys.NotNull]
        public static string MESSAGE_BOX_YES {
            get {
                return RC.GetStr("MESSAGE_BOX_YES");
            }
        }
        [Core.Sys.NotNull]
        public static string METAL_ALUMINUM {
            get {
                return RC.GetStr("METAL_ALUMINUM");
            }
        }
        [Core.Sys.NotNull]
        public static string METAL_BRASS {
            get {
                return RC.GetStr("METAL_BRASS");
            }
        }
        [Core.Sys.NotNull]
        public static string METAL_BRONZE {
            get {
                return RC.GetStr("METAL_BRONZE");
            }
        }
        [Core.Sys.NotNull]
        public static string METAL_COPPER {
            get {
                return RC.GetStr("METAL_COPPER");
            }
        }
        [Core.Sys.NotNull]
        public static string METAL_STEEL {
            get {
                return RC.GetStr("METAL_STEEL");
            }
        }
        [Core.Sys.NotNull]
        public static string METHOD {
            get {
                return RC.GetStr("METHOD");
            }
        }
        [Core.Sys.NotNull]
        public static string MICHIGAN {
            get {
                return RC.GetStr("MICHIGAN");
            }
        }
        [Core.Sys.NotNull]
        public static string MICROSOFT_S_SITE {
            get {
                return RC.GetStr("MICROSOFT_S_SITE");
            }
        }
        [Core.Sys.NotNull]
        public static string MID_GLAMORGAN {
            get {
                return RC.GetStr("MID_GLAMORGAN");
            }
        }
        [Core.Sys.NotNull]
        public static string MIDDLESEX {
            get {
                return RC.GetStr("MIDDLESEX");
            }
        }
        [Core.Sys.NotNull]
        public static string MIDLOTHIAN {
            get {
                return RC.GetStr("MIDLOTHIAN");
            }
        }
        [Core.Sys.NotNull]
        public static string MIL_DATA_CONTAINS_INVALID_CHARACTER {
            get {
                return RC.GetStr("MIL_DATA_CONTAINS_INVALID_CHARACTER");
            }
        }
        [Core.Sys.NotNull]
        public static string MILLIMETER_ABBREV {
            get {
                return RC.GetStr("MILLIMETER_ABBREV");
            }
        }
        /// <summary>
        /// There is no MINIMUM_COLON entry to match MAXIMUM_COLON above, so the two keys are not
        /// symmetric. A caller pairing them gets text built from different key shapes.
        /// </summary>
        [Core.Sys.NotNull]
        public static string MINIMUM {
            get {
                return RC.GetStr("MINIMUM");
            }
        }
        [Core.Sys.NotNull]
        public static string MINNESOTA {
            get {
                return RC.GetStr("MINNESOTA");
            }
        }
        [Core.Sys.NotNull]
        public static string MISSING_DICTIONARY {
            get {
                return RC.GetStr("MISSING_DICTIONARY");
            }
        }
        [Core.Sys.NotNull]
        public static string MISSISSIPPI {
            get {
                return RC.GetStr("MISSISSIPPI");
            }
        }
        [Core.Sys.NotNull]
        public static string MISSOURI {
            get {
                return RC.GetStr("MISSOURI");
            }
        }
        [Core.Sys.NotNull]
        public static string MOBILE {
            get {
                return RC.GetStr("MOBILE");
            }
        }
        /// <summary>
        /// AVAIL and USED are separate keys, and neither getter takes an argument. Any count shown
        /// beside this text is not passed through these members.
        /// </summary>
        [Core.Sys.NotNull]
        public static string MOBILE_LICENSES_AVAIL {
            get {
                return RC.GetStr("MOBILE_LICENSES_AVAIL");
            }
        }
        [Core.Sys.NotNull]
        public static string MOBILE_LICENSES_USED {
            get {
                return RC.GetStr("MOBILE_LICENSES_USED");
            }
        }
        [Core.Sys.NotNull]
        public static string MODULE {
            get {
                return RC.GetStr("MODULE");
            }
        }
        /// <summary>
        /// MON is its own key and is unrelated in code to the MONTH_ entries below, despite the
        /// shared prefix.
        /// </summary>
        [Core.Sys.NotNull]
        public static string MON {
            get {
                return RC.GetStr("MON");
            }
        }
        [Core.Sys.NotNull]
        public static string MONAGHAN {
            get {
                return RC.GetStr("MONAGHAN");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTANA {
            get {
                return RC.GetStr("MONTANA");
            }
        }
        /// <summary>
        /// Each month has a full-name key and an _ABBREV key as adjacent, independent properties,
        /// so a caller wanting both makes two calls. The pairs are sorted by key text, so APRIL
        /// comes before AUGUST and JANUARY comes after DECEMBER.
        /// </summary>
        [Core.Sys.NotNull]
        public static string MONTH_APRIL {
            get {
                return RC.GetStr("MONTH_APRIL");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_APRIL_ABBREV {
            get {
                return RC.GetStr("MONTH_APRIL_ABBREV");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_AUGUST {
            get {
                return RC.GetStr("MONTH_AUGUST");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_AUGUST_ABBREV {
            get {
                return RC.GetStr("MONTH_AUGUST_ABBREV");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_DECEMBER {
            get {
                return RC.GetStr("MONTH_DECEMBER");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_DECEMBER_ABBREV {
            get {
                return RC.GetStr("MONTH_DECEMBER_ABBREV");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_FEBRUARY {
            get {
                return RC.GetStr("MONTH_FEBRUARY");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_FEBRUARY_ABBREV {
            get {
                return RC.GetStr("MONTH_FEBRUARY_ABBREV");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_JANUARY {
            get {
                return RC.GetStr("MONTH_JANUARY");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_JANUARY_ABBREV {
            get {
                return RC.GetStr("MONTH_JANUARY_ABBREV");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_JULY {
            get {
                return RC.GetStr("MONTH_JULY");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_JULY_ABBREV {
            get {
                return RC.GetStr("MONTH_JULY_ABBREV");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_JUNE {
            get {
                return RC.GetStr("MONTH_JUNE");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_JUNE_ABBREV {
            get {
                return RC.GetStr("MONTH_JUNE_ABBREV");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_MARCH {
            get {
                return RC.GetStr("MONTH_MARCH");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_MARCH_ABBREV {
            get {
                return RC.GetStr("MONTH_MARCH_ABBREV");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_MAY {
            get {
                return RC.GetStr("MONTH_MAY");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_MAY_ABBREV {
            get {
                return RC.GetStr("MONTH_MAY_ABBREV");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_NOVEMBER {
            get {
                return RC.GetStr("MONTH_NOVEMBER");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_NOVEMBER_ABBREV {
            get {
                return RC.GetStr("MONTH_NOVEMBER_ABBREV");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_OCTOBER {
            get {
                return RC.GetStr("MONTH_OCTOBER");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_OCTOBER_ABBREV {
            get {
                return RC.GetStr("MONTH_OCTOBER_ABBREV");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_SEPTEMBER {
            get {
                return RC.GetStr("MONTH_SEPTEMBER");
            }
        }
        [Core.Sys.NotNull]
        public static string MONTH_SEPTEMBER_ABBREV {
            get {
                return RC.GetStr("MONTH_SEPTEMBER_ABBREV");
            }
        }
        [Core.Sys.NotNull]
        public static string MORAY {
            get {
                return RC.GetStr("MORAY");
            }
        }
        [Core.Sys.NotNull]
        public static string MORE {
            get {
                return RC.GetStr("MORE");
            }
        }
        [Core.Sys.NotNull]
        public static string MORE_INFO {
            get {
                return RC.GetStr("MORE_INFO");
            }
        }
        [Core.Sys.NotNull]
        public static string MOVE_ACTION {
            get {
                return RC.GetStr("MOVE_ACTION");
            }
        }
        [Core.Sys.NotNull]
        public static string MSG_GALLERY_LIKE_TO_REGISTER {
            get {
                return RC.GetStr("MSG_GALLERY_LIKE_TO_REGISTER");
            }
        }
        [Core.Sys.NotNull]
        public static string MSG_GALLERY_UNABLE_TO_REGISTER {
            get {
                return RC.GetStr("MSG_GALLERY_UNABLE_TO_REGISTER");
            }
        }
        [Core.Sys.NotNull]
        public static string MSP_CONN_FAILED {
            get {
                return RC.GetStr("MSP_CONN_FAILED");
            }
        }
        [Core.Sys.NotNull]
        public static string MULTIPLE_VERSION_INSTALL {
            get {
                return RC.GetStr("MULTIPLE_VERSION_INSTALL");
            }
        }
        [Core.Sys.NotNull]
        public static string MUST_CHANGE_PASSWORD {
            get {
                return RC.GetStr("MUST_CHANGE_PASSWORD");
            }
        }
        [Core.Sys.NotNull]
        public static string MUST_HAVE_XNET_ADDRESS_TO_USE {
            get {
                return RC.GetStr("MUST_HAVE_XNET_ADDRESS_TO_USE");
            }
        }
        [Core.Sys.NotNull]
        public static string MUST_SELECT_A_VALID_WINDOW_CONTENT {
            get {
                return RC.GetStr("MUST_SELECT_A_VALID_WINDOW_CONTENT");
            }
        }
        [Core.Sys.NotNull]
        public static string MUST_SPECIFY_USER_WITH_DATABASE_CREATE_RIGHTS {
            get {
                return RC.GetStr("MUST_SPECIFY_USER_WITH_DATABASE_CREATE_RIGHTS");
            }
        }
        [Core.Sys.NotNull]
        public static string NAIRN {
            get {
                return RC.GetStr("NAIRN");
            }
        }
        [Core.Sys.NotNull]
        public static string NAME {
            get {
                return RC.GetStr("NAME");
            }
        }
        [Core.Sys.NotNull]
        public static string NEBRASKA {
            get {
                return RC.GetStr("NEBRASKA");
            }
        }
        [Core.Sys.NotNull]
        public static string NEDERLANDS {
            get {
                return RC.GetStr("NEDERLANDS");
            }
        }
        [Core.Sys.NotNull]
        public static string NEED_NEW_VELMERO_ADDRESS_TEXT {
            get {
                return RC.GetStr("NEED_NEW_VELMERO_ADDRESS_TEXT");
            }
        }
        [Core.Sys.NotNull]
        public static string NEED_SETUP_CONNECTION_REMOTE_SERVER {
            get {
                return RC.GetStr("NEED_SETUP_CONNECTION_REMOTE_SERVER");
            }
        }
        /// <summary>
        /// The key literal repeats this very long identifier exactly. It and the next entry differ
        /// only by FOREIGNKEY versus PRIMARYKEY, so a copy-and-edit must change both the property
        /// name and the string.
        /// </summary>
        [Core.Sys.NotNull]
        public static string NEED_TO_IMPLEMENT_FOREIGNKEYCREATECLAUSE_FOR_THIS_DRIVER_TYPE_OR_DONT_USE_THIS_DRIVER_TYPE {
            get {
                return RC.GetStr("NEED_TO_IMPLEMENT_FOREIGNKEYCREATECLAUSE_FOR_THIS_DRIVER_TYPE_OR_DONT_USE_THIS_DRIVER_TYPE");
            }
        }
        [Core.Sys.NotNull]
        public static string NEED_TO_IMPLEMENT_PRIMARYKEYCREATECLAUSE_FOR_THIS_DRIVER_TYPE_OR_DONT_USE_THIS_DRIVER_TYPE {
            get {
                return RC.GetStr("NEED_TO_IMPLEMENT_PRIMARYKEYCREATECLAUSE_FOR_THIS_DRIVER_TYPE_OR_DONT_USE_THIS_DRIVER_TYPE");
            }
        }
        [Core.Sys.NotNull]
        public static string NETHERLANDS {
            get {
                return RC.GetStr("NETHERLANDS");
            }
        }
        [Core.Sys.NotNull]
        public static string NETSPELL_COPYRIGHT {
            get {
                return RC.GetStr("NETSPELL_COPYRIGHT");
            }
        }
        [Core.Sys.NotNull]
        public static string NETSPELL_DESCRIPTION {
            get {
                return RC.GetStr("NETSPELL_DESCRIPTION");
            }
        }
        /// <summary>
        /// A one-argument entry whose key shows no brace placeholder. The key text alone does not
        /// reveal where the value is used; the method only places arg0 at index 0 of a fresh array.
        /// </summary>
        [Core.Sys.NotNull]
        public static string NETSPELL_INDEX([Core.Sys.NotNull] object arg0) {
            return RC.GetStr("NETSPELL_INDEX", new object[] { arg0 });
        }
        [Core.Sys.NotNull]
        public static string NETSPELL_SPL_COMPLETE {
            get {
                return RC.GetStr("NETSPELL_SPL_COMPLETE");
            }
        }
        /// <summary>
        /// The value is wrapped exactly as given. The method does no formatting or conversion, so
        /// any text representation of arg0 is left to RC.GetStr, which receives the array.
        /// </summary>
        [Core.Sys.NotNull]
        public static string NETSPELL_VERSION([Core.Sys.NotNull] object arg0) {
            return RC.GetStr("NETSPELL_VERSION", new object[] { arg0 });
        }
        /// <summary>
        /// Two arguments are packed as {arg0, arg1}, so their order matters: swapping them at a
        /// call site swaps them in the array. For example, calling with "x" and 3 yields the array
        /// {"x", 3}, with 3 boxed because both parameters are typed object.
        /// </summary>
        [Core.Sys.NotNull]
        public static string NETSPELL_WORD([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
            return RC.GetStr("NETSPELL_WORD", new object[] { arg0, arg1 });
        }
        [Core.Sys.NotNull]
        public static string NETWORK_DATA_PATH {
            get {
                return RC.GetStr("NETWORK_DATA_PATH");
            }
        }
        /// <summary>
        /// This entry and the next two share the NETWORK_DATA_PATH prefix with the plain key above.
        /// Each returns text only; none of these getters inspects or validates a path.
        /// </summary>
        [Core.Sys.NotNull]
        public static string NETWORK_DATA_PATH_IS_EXPECTED_TO_BEGIN_WITH_A_DRIVE_LETTER {
            get {
                return RC.GetStr("NETWORK_DATA_PATH_IS_EXPECTED_TO_BEGIN_WITH_A_DRIVE_LETTER");
            }
        }
        [Core.Sys.NotNull]
        public static string NETWORK_DATA_PATH_MAY_NOT_BE_A_ROOT_DIRECTORY {
            get {
                return RC.GetStr("NETWORK_DATA_PATH_MAY_NOT_BE_A_ROOT_DIRECTORY");
            }
        }
        [Core.Sys.NotNull]
        public static string NETWORK_DATA_PATH_MUST_NOT_BE_LEFT_BLANK {
            get {
                return RC.GetStr("NETWORK_DATA_PATH_MUST_NOT_BE_LEFT_BLANK");
            }
        }
        [Core.Sys.NotNull]
        public static string NETWORK_DEFAULTS {
            get {
                return RC.GetStr("NETWORK_DEFAULTS");
            }
        }
        [Core.Sys.NotNull]
        public static string NEVADA {
            get {
                return RC.GetStr("NEVADA");
            }
        }
        [Core.Sys.NotNull]
        public static string NEW_BRUNSWICK {
            get {
                return RC.GetStr("NEW_BRUNSWICK");
            }
        }
        [Core.Sys.NotNull]
        public static string NEW_HAMPSHIRE {
            get {
                return RC.GetStr("NEW_HAMPSHIRE");
            }
        }
        [Core.Sys.NotNull]
        public static string NEW_JERSEY {
            get {
                return RC.GetStr("NEW_JERSEY");
            }
        }
        [Core.Sys.NotNull]
        public static string NEW_MEXICO {
            get {
                return RC.GetStr("NEW_MEXICO");
            }
        }
        [Core.Sys.NotNull]
        public static string NEW_TOPIC {
            get {
                return RC.GetStr("NEW_TOPIC");
            }
        }
        [Core.Sys.NotNull]
        public static string NEW_WINDOW_CONTENT {
            get {
                return RC.GetStr("NEW_WINDOW_CONTENT");
            }
        }
        [Core.Sys.NotNull]
        public static string NEW_YORK {
            get {
                return RC.GetStr("NEW_YORK");
            }
        }
        [Core.Sys.NotNull]
        public static string NEWFOUNDLAND_AND_LABRADOR {
            get {
                return RC.GetStr("NEWFOUNDLAND_AND_LABRADOR");
            }
        }
        [Core.Sys.NotNull]
        public static string NEXT {
            get {
                return RC.GetStr("NEXT");
            }
        }
        [Core.Sys.NotNull]
        public static string NEXT_PAGE {
            get {
                return RC.GetStr("NEXT_PAGE");
            }
        }
        /// <summary>
        /// NEXT_PAGE and NEXT_PAGE1 are distinct keys because the trailing digit is part of the
        /// literal. They pass different strings to RC.GetStr, so one cannot stand in for the other
        /// at a call site.
        /// </summary>
        [Core.Sys.NotNull]
        public static string NEXT_PAGE1 {
            get {
                return RC.GetStr("NEXT_PAGE1");
            }
        }
        [Core.Sys.NotNull]
        public static string NEXTAG {
            get {
                return RC.GetStr("NEXTAG");
            }
        }
        /// <summary>
        /// Built like the two-argument method above: a fresh array holding arg0 then arg1, each
        /// boxed if it is a value type. Passing the same object twice gives an array holding that
        /// one reference in both slots.
        /// </summary>
        [Core.Sys.NotNull]
        public static string NEXTAG_ITEM_AVAILABLE_FROM([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
            return RC.GetStr("NEXTAG_ITEM_AVAILABLE_FROM", new object[] { arg0, arg1 });
        }
        [Core.Sys.NotNull]
        public static string NO {
            get {
                return RC.GetStr("NO");
            }
        }
        /// <summary>
        /// The 001 appears in both the method name and the key literal and is not a placeholder.
        /// The single argument travels separately as element 0 of the array.
        /// </summary>
        [Core.Sys.NotNull]
        public static string NO_001_FILES_FOUND_IN_PATH([Core.Sys.NotNull] object arg0) {
            return RC.GetStr("NO_001_FILES_FOUND_IN_PATH", new object[] { arg0 });
        }
        [Core.Sys.NotNull]
        public static string NO_ACCESS {
            get {
                return RC.GetStr("NO_ACCESS");
            }
        }
        [Core.Sys.NotNull]
        public static string NO_ACCESS_DESC {
            get {
                return RC.GetStr("NO_ACCESS_DESC");
            }
        }
        [Core.Sys.NotNull]
        public static string NO_ANNOTATIONS_DONE {
            get {
                return RC.GetStr("NO_ANNOTATIONS_DONE");
            }
        }
        [Core.Sys.NotNull]
        public static string NO_DATA_FOUND_FOR_XID {
            get {
                return RC.GetStr("NO_DATA_FOUND_FOR_XID");
            }
        }
        [Core.Sys.NotNull]
        public static string NO_DRIVER_SELECTED {
            get {
                return RC.GetStr("NO_DRIVER_SELECTED");
            }
        }
        [Core.Sys.NotNull]
        public static string NO_FILE_SELECTED {
            get {
                return RC.GetStr("NO_FILE_SELECTED");
            }
        }
        [Core.Sys.NotNull]
        public static string NO_FILES_FOUND {
            get {
                return RC.GetStr("NO_FILES_FOUND");
            }
        }
        [Core.Sys.NotNull]
        public static string NO_HELPS_SERVER {
            get {
                return RC.GetStr("NO_HELPS_SERVER");
            }
        }
        [Core.Sys.NotNull]
        public static string NO_INSTANCE_DATA_FOUND {
            get {
                return RC.GetStr("NO_INSTANCE_DATA_FOUND");
            }
        }
        [Core.Sys.NotNull]
        public static string NO_INSTANCES_AVAILABLE {
            get {
                return RC.GetStr("NO_INSTANCES_AVAILABLE");
            }
        }
        [Core.Sys.NotNull]
        public static string NO_ITEMS_FOUND {
            get {
                return RC.GetStr("NO_ITEMS_FOUND");
            }
        }
        /// <summary>
        /// This entry and the two after it share the NO_LICENSES prefix but are read independently,
        /// each with its own literal. Adding a sibling means a new property in this partial class
        /// with its own key string.
        /// </summary>
        [Core.Sys.NotNull]
        public static string NO_LICENSES {
            get {
                return RC.GetStr("NO_LICENSES");
            }
        }
        [Core.Sys.NotNull]
        public static string NO_LICENSES_NEED_TO_CONNECT {
            get {
                return RC.GetStr("NO_LICENSES_NEED_TO_CONNECT");
            }
        }
        [Core.Sys.NotNull]
        public static string NO_LICENSES_TITLE {
            // The last getter follows the same pattern as the rest. Its result is returned
            // directly from RC.GetStr with no conversion, so the NotNull mark on the property
            // rests on what that call returns.
            get {
                return RC.GetStr("NO_LICENSES_TITLE");
            }
        }
    }
}

#pragma warning restore 1591
