namespace Ixrerio.Data.Res
{
    using Core.Sys;

    /// <summary>
    /// RS
    /// </summary>
    public static partial class RS
    {
        /// <summary>
        /// LIFETIME,_LAMINATED_SHINGLES
        /// </summary>
        [NotNull] public static string LIFETIME__LAMINATED_SHINGLES { get { return RC.GetStr("LIFETIME,_LAMINATED_SHINGLES"); } }

        /// <summary>
        /// LIFETIME,_SLATE_LOOK_LAMINATED_SHINGLES
        /// </summary>
        [NotNull] public static string LIFETIME__SLATE_LOOK_LAMINATED_SHINGLES { get { return RC.GetStr("LIFETIME,_SLATE_LOOK_LAMINATED_SHINGLES"); } }

        /// <summary>
        /// LIKELY_TO_EXCEED_DA
        /// </summary>
        [NotNull] public static string LIKELY_TO_EXCEED_DA { get { return RC.GetStr("LIKELY_TO_EXCEED_DA"); } }

        /// <summary>
        /// LIMIT
        /// </summary>
        [NotNull] public static string LIMIT { get { return RC.GetStr("LIMIT"); } }

        /// <summary>
        /// LIMIT_EXCEEDED
        /// </summary>
        [NotNull] public static string LIMIT_EXCEEDED { get { return RC.GetStr("LIMIT_EXCEEDED"); } }

        /// <summary>
        /// LIMIT_LIMIT_EXCEEDED
        /// </summary>
        [NotNull] public static string LIMIT_LIMIT_EXCEEDED { get { return RC.GetStr("LIMIT_LIMIT_EXCEEDED"); } }

        /// <summary>
        /// LIMITS_BTN
        /// </summary>
        [NotNull] public static string LIMITS_BTN { get { return RC.GetStr("LIMITS_BTN"); } }

        /// <summary>
        /// LIN_LIST_APPEND_LINE_ITEM
        /// </summary>
        [NotNull] public static string LIN_LIST_APPEND_LINE_ITEM { get { return RC.GetStr("LIN_LIST_APPEND_LINE_ITEM"); } }

        /// <summary>
        /// LIN_LIST_APPEND_LINE_ITEMS
        /// </summary>
        [NotNull] public static string LIN_LIST_APPEND_LINE_ITEMS { get { return RC.GetStr("LIN_LIST_APPEND_LINE_ITEMS"); } }

        /// <summary>
        /// LIN_LIST_APPEND_NO_TO_PASTE
        /// </summary>
        [NotNull] public static string LIN_LIST_APPEND_NO_TO_PASTE { get { return RC.GetStr("LIN_LIST_APPEND_NO_TO_PASTE"); } }

        /// <summary>
        /// LIN_LIST_CONFIRM_NON_XPERT
        /// </summary>
        [NotNull] public static string LIN_LIST_CONFIRM_NON_XPERT { get { return RC.GetStr("LIN_LIST_CONFIRM_NON_XPERT"); } }

        /// <summary>
        /// LIN_LIST_CONFIRM_NON_XPERT_NO_NOTE
        /// </summary>
        [NotNull] public static string LIN_LIST_CONFIRM_NON_XPERT_NO_NOTE { get { return RC.GetStr("LIN_LIST_CONFIRM_NON_XPERT_NO_NOTE"); } }

        /// <summary>
        /// LIN_LIST_DISLINKED_ITEM
        /// </summary>
        [NotNull] public static string LIN_LIST_DISLINKED_ITEM { get { return RC.GetStr("LIN_LIST_DISLINKED_ITEM"); } }

        /// <summary>
        /// LIN_LIST_DISLINKED_ITEM_CAT
        /// </summary>
        [NotNull] public static string LIN_LIST_DISLINKED_ITEM_CAT { get { return RC.GetStr("LIN_LIST_DISLINKED_ITEM_CAT"); } }

        /// <summary>
        /// LIN_LIST_DISLINKED_ITEM_CMP
        /// </summary>
        [NotNull] public static string LIN_LIST_DISLINKED_ITEM_CMP { get { return RC.GetStr("LIN_LIST_DISLINKED_ITEM_CMP"); } }

        /// <summary>
        /// LIN_LIST_DISLINKED_ITEM_ITEM_ACT
        /// </summary>
        [NotNull] public static string LIN_LIST_DISLINKED_ITEM_ITEM_ACT { get { return RC.GetStr("LIN_LIST_DISLINKED_ITEM_ITEM_ACT"); } }

        /// <summary>
        /// LIN_LIST_DISLINKED_ITEM_OTHER
        /// </summary>
        [NotNull] public static string LIN_LIST_DISLINKED_ITEM_OTHER { get { return RC.GetStr("LIN_LIST_DISLINKED_ITEM_OTHER"); } }

        /// <summary>
        /// LIN_LIST_DISLINKED_ITEM_SPT
        /// </summary>
        [NotNull] public static string LIN_LIST_DISLINKED_ITEM_SPT { get { return RC.GetStr("LIN_LIST_DISLINKED_ITEM_SPT"); } }

        /// <summary>
        /// LIN_LIST_DISLINKED_ITEM_SUM
        /// </summary>
        [NotNull] public static string LIN_LIST_DISLINKED_ITEM_SUM { get { return RC.GetStr("LIN_LIST_DISLINKED_ITEM_SUM"); } }

        /// <summary>
        /// LIN_LIST_DISLINKED_ITEM_PROBABLE_CAUSE
        /// </summary>
        [NotNull] public static string LIN_LIST_DISLINKED_ITEM_PROBABLE_CAUSE { get { return RC.GetStr("LIN_LIST_DISLINKED_ITEM_PROBABLE_CAUSE"); } }

        /// <summary>
        /// LIN_LIST_DUP_MODIFY
        /// </summary>
        [NotNull] public static string LIN_LIST_DUP_MODIFY { get { return RC.GetStr("LIN_LIST_DUP_MODIFY"); } }

        /// <summary>
        /// LIN_LIST_EXCLUDED
        /// </summary>
        [NotNull] public static string LIN_LIST_EXCLUDED { get { return RC.GetStr("LIN_LIST_EXCLUDED"); } }

        /// <summary>
        /// LIN_LIST_MENU_BOLD
        /// </summary>
        [NotNull] public static string LIN_LIST_MENU_BOLD { get { return RC.GetStr("LIN_LIST_MENU_BOLD"); } }

        /// <summary>
        /// LIN_LIST_MENU_MARK_AS_PRICED
        /// </summary>
        [NotNull] public static string LIN_LIST_MENU_MARK_AS_PRICED { get { return RC.GetStr("LIN_LIST_MENU_MARK_AS_PRICED"); } }

        /// <summary>
        /// LIN_LIST_MENU_REMOVE_BOLD
        /// </summary>
        [NotNull] public static string LIN_LIST_MENU_REMOVE_BOLD { get { return RC.GetStr("LIN_LIST_MENU_REMOVE_BOLD"); } }

        /// <summary>
        /// LIN_LIST_MENU_REMOVE_UNDERLINE
        /// </summary>
        [NotNull] public static string LIN_LIST_MENU_REMOVE_UNDERLINE { get { return RC.GetStr("LIN_LIST_MENU_REMOVE_UNDERLINE"); } }

        /// <summary>
        /// LIN_LIST_MENU_SKIP_PRICING
        /// </summary>
        [NotNull] public static string LIN_LIST_MENU_SKIP_PRICING { get { return RC.GetStr("LIN_LIST_MENU_SKIP_PRICING"); } }

        /// <summary>
        /// LIN_LIST_MENU_UNDERLINE
        /// </summary>
        [NotNull] public static string LIN_LIST_MENU_UNDERLINE { get { return RC.GetStr("LIN_LIST_MENU_UNDERLINE"); } }

        /// <summary>
        /// LIN_LIST_PWI
        /// </summary>
        [NotNull] public static string LIN_LIST_PWI { get { return RC.GetStr("LIN_LIST_PWI"); } }

        /// <summary>
        /// LIN_LIST_UNDO_BOLD
        /// </summary>
        [NotNull] public static string LIN_LIST_UNDO_BOLD { get { return RC.GetStr("LIN_LIST_UNDO_BOLD"); } }

        /// <summary>
        /// LIN_LIST_UNDO_CUT
        /// </summary>
        [NotNull] public static string LIN_LIST_UNDO_CUT { get { return RC.GetStr("LIN_LIST_UNDO_CUT"); } }

        /// <summary>
        /// LIN_LIST_UNDO_NON_XPERT
        /// </summary>
        [NotNull] public static string LIN_LIST_UNDO_NON_XPERT { get { return RC.GetStr("LIN_LIST_UNDO_NON_XPERT"); } }

        /// <summary>
        /// LIN_LIST_UNDO_PASTE
        /// </summary>
        [NotNull] public static string LIN_LIST_UNDO_PASTE { get { return RC.GetStr("LIN_LIST_UNDO_PASTE"); } }

        /// <summary>
        /// LIN_LIST_UNDO_REPLACE
        /// </summary>
        [NotNull] public static string LIN_LIST_UNDO_REPLACE { get { return RC.GetStr("LIN_LIST_UNDO_REPLACE"); } }

        /// <summary>
        /// LIN_LIST_UNDO_RETRIEVE_SCOPE
        /// </summary>
        [NotNull] public static string LIN_LIST_UNDO_RETRIEVE_SCOPE { get { return RC.GetStr("LIN_LIST_UNDO_RETRIEVE_SCOPE"); } }

        /// <summary>
        /// LIN_LIST_UNDO_SKIP_PRICING
        /// </summary>
        [NotNull] public static string LIN_LIST_UNDO_SKIP_PRICING { get { return RC.GetStr("LIN_LIST_UNDO_SKIP_PRICING"); } }

        /// <summary>
        /// LIN_LIST_UNDO_UNDERLINE
        /// </summary>
        [NotNull] public static string LIN_LIST_UNDO_UNDERLINE { get { return RC.GetStr("LIN_LIST_UNDO_UNDERLINE"); } }

        /// <summary>
        /// LIN_LIST_UNTO_DELETE
        /// </summary>
        [NotNull] public static string LIN_LIST_UNTO_DELETE { get { return RC.GetStr("LIN_LIST_UNTO_DELETE"); } }

        /// <summary>
        /// LIN_LIST_WARN_INTERNAL_BUFFER
        /// </summary>
        [NotNull] public static string LIN_LIST_WARN_INTERNAL_BUFFER { get { return RC.GetStr("LIN_LIST_WARN_INTERNAL_BUFFER"); } }

        /// <summary>
        /// LIN_LIST_WARN_PASTE_FAILED
        /// </summary>
        [NotNull] public static string LIN_LIST_WARN_PASTE_FAILED { get { return RC.GetStr("LIN_LIST_WARN_PASTE_FAILED"); } }

        /// <summary>
        /// LIN_LIST_WARN_PASTE_NOT_ALL_ITEM_SHOWN
        /// </summary>
        [NotNull] public static string LIN_LIST_WARN_PASTE_NOT_ALL_ITEM_SHOWN { get { return RC.GetStr("LIN_LIST_WARN_PASTE_NOT_ALL_ITEM_SHOWN"); } }

        /// <summary>
        /// LIN_NUM_SUFFIX_A
        /// </summary>
        [NotNull] public static string LIN_NUM_SUFFIX_A { get { return RC.GetStr("LIN_NUM_SUFFIX_A"); } }

        /// <summary>
        /// LIN_NUM_SUFFIX_B
        /// </summary>
        [NotNull] public static string LIN_NUM_SUFFIX_B { get { return RC.GetStr("LIN_NUM_SUFFIX_B"); } }

        /// <summary>
        /// LIN_PAD_IMAGE_WARNING
        /// </summary>
        [NotNull] public static string LIN_PAD_IMAGE_WARNING { get { return RC.GetStr("LIN_PAD_IMAGE_WARNING"); } }

        /// <summary>
        /// LIN_PAD_SOUND_WARNING
        /// </summary>
        [NotNull] public static string LIN_PAD_SOUND_WARNING { get { return RC.GetStr("LIN_PAD_SOUND_WARNING"); } }

        /// <summary>
        /// LIN_UNDO_INSERT
        /// </summary>
        [NotNull] public static string LIN_UNDO_INSERT { get { return RC.GetStr("LIN_UNDO_INSERT"); } }

        /// <summary>
        /// LIN_UNDO_MODIFY
        /// </summary>
        [NotNull] public static string LIN_UNDO_MODIFY { get { return RC.GetStr("LIN_UNDO_MODIFY"); } }

        /// <summary>
        /// LINE_ITEM_TOTAL
        /// </summary>
        [NotNull] public static string LINE_ITEM_TOTAL { get { return RC.GetStr("LINE_ITEM_TOTAL"); } }

        /// <summary>
        /// LINE_ITEMS
        /// </summary>
        [NotNull] public static string LINE_ITEMS { get { return RC.GetStr("LINE_ITEMS"); } }

        /// <summary>
        /// LINE_NUMBER
        /// </summary>
        [NotNull] public static string LINE_NUMBER { get { return RC.GetStr("LINE_NUMBER"); } }

        /// <summary>
        /// LINKS
        /// </summary>
        [NotNull] public static string LINKS { get { return RC.GetStr("LINKS"); } }

        /// <summary>
        /// LIST_VIEW
        /// </summary>
        [NotNull] public static string LIST_VIEW { get { return RC.GetStr("LIST_VIEW"); } }

        /// <summary>
        /// LL
        /// </summary>
        [NotNull] public static string LL { get { return RC.GetStr("LL"); } }

        /// <summary>
        /// LM_ALE
        /// </summary>
        [NotNull] public static string LM_ALE { get { return RC.GetStr("LM_ALE"); } }

        /// <summary>
        /// LM_DED_APPLIED
        /// </summary>
        [NotNull] public static string LM_DED_APPLIED([NotNull] object arg0) { return RC.GetStr("LM_DED_APPLIED", arg0); }

        /// <summary>
        /// LM_FINAL_ANSWERED
        /// </summary>
        [NotNull] public static string LM_FINAL_ANSWERED { get { return RC.GetStr("LM_FINAL_ANSWERED"); } }

        /// <summary>
        /// LM_INVALID_CHECK
        /// </summary>
        [NotNull] public static string LM_INVALID_CHECK { get { return RC.GetStr("LM_INVALID_CHECK"); } }

        /// <summary>
        /// LM_INVALID_MORTGAGEE
        /// </summary>
        [NotNull] public static string LM_INVALID_MORTGAGEE { get { return RC.GetStr("LM_INVALID_MORTGAGEE"); } }

        /// <summary>
        /// LM_INVALID_PAY_COMMENT
        /// </summary>
        [NotNull] public static string LM_INVALID_PAY_COMMENT { get { return RC.GetStr("LM_INVALID_PAY_COMMENT"); } }

        /// <summary>
        /// LM_MANUAL_MAX
        /// </summary>
        [NotNull] public static string LM_MANUAL_MAX([NotNull] object arg0) { return RC.GetStr("LM_MANUAL_MAX", arg0); }

        /// <summary>
        /// LM_ONE_COVERAGE
        /// </summary>
        [NotNull] public static string LM_ONE_COVERAGE { get { return RC.GetStr("LM_ONE_COVERAGE"); } }

        /// <summary>
        /// LM_ONE_PAYEE
        /// </summary>
        [NotNull] public static string LM_ONE_PAYEE { get { return RC.GetStr("LM_ONE_PAYEE"); } }

        /// <summary>
        /// LM_OVERRIDE
        /// </summary>
        [NotNull] public static string LM_OVERRIDE { get { return RC.GetStr("LM_OVERRIDE"); } }

        /// <summary>
        /// LM_PARTIAL_ANSWERED
        /// </summary>
        [NotNull] public static string LM_PARTIAL_ANSWERED { get { return RC.GetStr("LM_PARTIAL_ANSWERED"); } }

        /// <summary>
        /// LM_PAYMENT_ANSWERED
        /// </summary>
        [NotNull] public static string LM_PAYMENT_ANSWERED { get { return RC.GetStr("LM_PAYMENT_ANSWERED"); } }

        /// <summary>
        /// LM_REPLACE_VALUES
        /// </summary>
        [NotNull] public static string LM_REPLACE_VALUES { get { return RC.GetStr("LM_REPLACE_VALUES"); } }

        /// <summary>
        /// LM_RESET
        /// </summary>
        [NotNull] public static string LM_RESET { get { return RC.GetStr("LM_RESET"); } }

        /// <summary>
        /// LM_SAME_COVERAGE
        /// </summary>
        [NotNull] public static string LM_SAME_COVERAGE { get { return RC.GetStr("LM_SAME_COVERAGE"); } }

        /// <summary>
        /// LM_SYSTEM_MAX
        /// </summary>
        [NotNull] public static string LM_SYSTEM_MAX([NotNull] object arg0) { return RC.GetStr("LM_SYSTEM_MAX", arg0); }

        /// <summary>
        /// LOAD_DATABASE_JALTEREL
        /// </summary>
        [NotNull] public static string LOAD_DATABASE_JALTEREL { get { return RC.GetStr("LOAD_DATABASE_JALTEREL"); } }

        /// <summary>
        /// LOAD_IMAGES
        /// </summary>
        [NotNull] public static string LOAD_IMAGES { get { return RC.GetStr("LOAD_IMAGES"); } }

        /// <summary>
        /// LOAD_PROFILE_DATA_JALTEREL
        /// </summary>
        [NotNull] public static string LOAD_PROFILE_DATA_JALTEREL { get { return RC.GetStr("LOAD_PROFILE_DATA_JALTEREL"); } }

        /// <summary>
        /// LOADING_SMARTOBJECTS
        /// </summary>
        [NotNull] public static string LOADING_SMARTOBJECTS { get { return RC.GetStr("LOADING_SMARTOBJECTS"); } }

        /// <summary>
        /// LOCK_STATUS_UPDATED
        /// </summary>
        [NotNull] public static string LOCK_STATUS_UPDATED { get { return RC.GetStr("LOCK_STATUS_UPDATED"); } }

        /// <summary>
        /// LOGIN_IN_USE
        /// </summary>
        [NotNull] public static string LOGIN_IN_USE { get { return RC.GetStr("LOGIN_IN_USE"); } }

        /// <summary>
        /// LONG_REPORT_GENERATION_MSG
        /// </summary>
        [NotNull] public static string LONG_REPORT_GENERATION_MSG { get { return RC.GetStr("LONG_REPORT_GENERATION_MSG"); } }

        /// <summary>
        /// LONGITUDE
        /// </summary>
        [NotNull] public static string LONGITUDE([NotNull] object arg0) { return RC.GetStr("LONGITUDE", arg0); }

        /// <summary>
        /// LOSS_RECAP
        /// </summary>
        [NotNull] public static string LOSS_RECAP { get { return RC.GetStr("LOSS_RECAP"); } }

        /// <summary>
        /// PROP_INSIGHT
        /// </summary>
        [NotNull] public static string PROP_INSIGHT { get { return RC.GetStr("PROP_INSIGHT"); } }

        /// <summary>
        /// PI_VIEW_ABOVE
        /// </summary>
        [NotNull] public static string PI_VIEW_ABOVE { get { return RC.GetStr("PI_VIEW_ABOVE"); } }

        /// <summary>
        /// PI_VIEW_LEFT
        /// </summary>
        [NotNull] public static string PI_VIEW_LEFT { get { return RC.GetStr("PI_VIEW_LEFT"); } }

        /// <summary>
        /// PI_VIEW_RIGHT
        /// </summary>
        [NotNull] public static string PI_VIEW_RIGHT { get { return RC.GetStr("PI_VIEW_RIGHT"); } }

        /// <summary>
        /// PI_VIEW_FRONT
        /// </summary>
        [NotNull] public static string PI_VIEW_FRONT { get { return RC.GetStr("PI_VIEW_FRONT"); } }

        /// <summary>
        /// PI_VIEW_BACK
        /// </summary>
        [NotNull] public static string PI_VIEW_BACK { get { return RC.GetStr("PI_VIEW_BACK"); } }

        /// <summary>
        /// PI_ANIM_START
        /// </summary>
        [NotNull] public static string PI_ANIM_START { get { return RC.GetStr("PI_ANIM_START"); } }

        /// <summary>
        /// PI_ANIM_STOP
        /// </summary>
        [NotNull] public static string PI_ANIM_STOP { get { return RC.GetStr("PI_ANIM_STOP"); } }

        /// <summary>
        /// LOSS_RECAP_COINS_ACV_FORMULA
        /// </summary>
        [NotNull] public static string LOSS_RECAP_COINS_ACV_FORMULA([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3, [NotNull] object arg4) { return RC.GetStr("LOSS_RECAP_COINS_ACV_FORMULA", arg0, arg1, arg2, arg3, arg4); }

        /// <summary>
        /// LOSS_RECAP_COINS_RCV_FORMULA
        /// </summary>
        [NotNull] public static string LOSS_RECAP_COINS_RCV_FORMULA([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3, [NotNull] object arg4) { return RC.GetStr("LOSS_RECAP_COINS_RCV_FORMULA", arg0, arg1, arg2, arg3, arg4); }

        /// <summary>
        /// LOSS_RECAP_UPDATE_WARNING
        /// </summary>
        [NotNull] public static string LOSS_RECAP_UPDATE_WARNING { get { return RC.GetStr("LOSS_RECAP_UPDATE_WARNING"); } }

        /// <summary>
        /// LOW_COLON_DISCOUNT_OR_CHAIN_STORES
        /// </summary>
        [NotNull] public static string LOW_COLON_DISCOUNT_OR_CHAIN_STORES { get { return RC.GetStr("LOW_COLON_DISCOUNT_OR_CHAIN_STORES"); } }

        /// <summary>
        /// LOW_RES_VIEW
        /// </summary>
        [NotNull] public static string LOW_RES_VIEW { get { return RC.GetStr("LOW_RES_VIEW"); } }

        /// <summary>
        /// LOWER_SLOPE_WIDTH_LABEL
        /// </summary>
        [NotNull] public static string LOWER_SLOPE_WIDTH_LABEL { get { return RC.GetStr("LOWER_SLOPE_WIDTH_LABEL"); } }

        /// <summary>
        /// LW
        /// </summary>
        [NotNull] public static string LW { get { return RC.GetStr("LW"); } }

        /// <summary>
        /// LW_DESC
        /// </summary>
        [NotNull] public static string LW_DESC { get { return RC.GetStr("LW_DESC"); } }

        /// <summary>
        /// MACRO
        /// </summary>
        [NotNull] public static string MACRO { get { return RC.GetStr("MACRO"); } }

        /// <summary>
        /// MACRO_CONSTRUCTION
        /// </summary>
        [NotNull] public static string MACRO_CONSTRUCTION([NotNull] object arg0) { return RC.GetStr("MACRO_CONSTRUCTION", arg0); }

        /// <summary>
        /// MACRO_MUST_CHECK_AN_OPTION
        /// </summary>
        [NotNull] public static string MACRO_MUST_CHECK_AN_OPTION { get { return RC.GetStr("MACRO_MUST_CHECK_AN_OPTION"); } }

        /// <summary>
        /// MACRO_MUST_HAVE_NAME
        /// </summary>
        [NotNull] public static string MACRO_MUST_HAVE_NAME { get { return RC.GetStr("MACRO_MUST_HAVE_NAME"); } }

        /// <summary>
        /// MACRO_NAME
        /// </summary>
        [NotNull] public static string MACRO_NAME { get { return RC.GetStr("MACRO_NAME"); } }

        /// <summary>
        /// MACRO_NAME_EXISTS
        /// </summary>
        [NotNull] public static string MACRO_NAME_EXISTS { get { return RC.GetStr("MACRO_NAME_EXISTS"); } }

        /// <summary>
        /// MACRO_NO_ITEMS_ADDED
        /// </summary>
        [NotNull] public static string MACRO_NO_ITEMS_ADDED([NotNull] object arg0) { return RC.GetStr("MACRO_NO_ITEMS_ADDED", arg0); }

        /// <summary>
        /// MACRO_NO_ITEMS_ADDED_SKETCH_MACRO
        /// </summary>
        [NotNull] public static string MACRO_NO_ITEMS_ADDED_SKETCH_MACRO([NotNull] object arg0) { return RC.GetStr("MACRO_NO_ITEMS_ADDED_SKETCH_MACRO", arg0); }

        /// <summary>
        /// MACRO_OPTIONS
        /// </summary>
        [NotNull] public static string MACRO_OPTIONS { get { return RC.GetStr("MACRO_OPTIONS"); } }

        /// <summary>
        /// MAIN
        /// </summary>
        [NotNull] public static string MAIN { get { return RC.GetStr("MAIN"); } }

        /// <summary>
        /// MAIN_INSPECTION_RULES
        /// </summary>
        [NotNull] public static string MAIN_INSPECTION_RULES { get { return RC.GetStr("MAIN_INSPECTION_RULES"); } }

        /// <summary>
        /// MAIN_ROOF_LABEL
        /// </summary>
        [NotNull] public static string MAIN_ROOF_LABEL { get { return RC.GetStr("MAIN_ROOF_LABEL"); } }

        /// <summary>
        /// MAIN_STONE_S
        /// </summary>
        [NotNull] public static string MAIN_STONE_S { get { return RC.GetStr("MAIN_STONE_S"); } }

        /// <summary>
        /// MAINWIN_ALL_WINDOWS_MUST_CLOSE
        /// </summary>
        [NotNull] public static string MAINWIN_ALL_WINDOWS_MUST_CLOSE { get { return RC.GetStr("MAINWIN_ALL_WINDOWS_MUST_CLOSE"); } }

        /// <summary>
        /// MAINWIN_ASGNS_IMPORTED
        /// </summary>
        [NotNull] public static string MAINWIN_ASGNS_IMPORTED([NotNull] object arg0) { return RC.GetStr("MAINWIN_ASGNS_IMPORTED", arg0); }

        /// <summary>
        /// MAINWIN_ASGNS_TO_IMPORT_REGISTER
        /// </summary>
        [NotNull] public static string MAINWIN_ASGNS_TO_IMPORT_REGISTER { get { return RC.GetStr("MAINWIN_ASGNS_TO_IMPORT_REGISTER"); } }

        /// <summary>
        /// MAINWIN_DATA_TRANS_BACKUP_ERROR
        /// </summary>
        [NotNull] public static string MAINWIN_DATA_TRANS_BACKUP_ERROR { get { return RC.GetStr("MAINWIN_DATA_TRANS_BACKUP_ERROR"); } }

        /// <summary>
        /// MAINWIN_ERRORS_DURRING_UPLOAD
        /// </summary>
        [NotNull] public static string MAINWIN_ERRORS_DURRING_UPLOAD { get { return RC.GetStr("MAINWIN_ERRORS_DURRING_UPLOAD"); } }

        /// <summary>
        /// MAINWIN_FEEDBACK_NOT_AVAIL
        /// </summary>
        [NotNull] public static string MAINWIN_FEEDBACK_NOT_AVAIL { get { return RC.GetStr("MAINWIN_FEEDBACK_NOT_AVAIL"); } }

        /// <summary>
        /// MAINWIN_INVALID_PROJ_NAME
        /// </summary>
        [NotNull] public static string MAINWIN_INVALID_PROJ_NAME { get { return RC.GetStr("MAINWIN_INVALID_PROJ_NAME"); } }

        /// <summary>
        /// MAINWIN_NEED_RESTART_IXRERIO
        /// </summary>
        [NotNull] public static string MAINWIN_NEED_RESTART_IXRERIO([NotNull] object arg0) { return RC.GetStr("MAINWIN_NEED_RESTART_IXRERIO", arg0); }

        /// <summary>
        /// MAINWIN_NO_ASGNS_FOUND
        /// </summary>
        [NotNull] public static string MAINWIN_NO_ASGNS_FOUND { get { return RC.GetStr("MAINWIN_NO_ASGNS_FOUND"); } }

        /// <summary>
        /// MAINWIN_NO_ASGNS_FOUND_IN_PATH
        /// </summary>
        [NotNull] public static string MAINWIN_NO_ASGNS_FOUND_IN_PATH([NotNull] object arg0) { return RC.GetStr("MAINWIN_NO_ASGNS_FOUND_IN_PATH", arg0); }

        /// <summary>
        /// MAINWIN_NO_COMPLETED_ESTIMATES
        /// </summary>
        [NotNull] public static string MAINWIN_NO_COMPLETED_ESTIMATES { get { return RC.GetStr("MAINWIN_NO_COMPLETED_ESTIMATES"); } }

        /// <summary>
        /// MAINWIN_REMOTE_SERVER_NOT_FOUND
        /// </summary>
        [NotNull] public static string MAINWIN_REMOTE_SERVER_NOT_FOUND { get { return RC.GetStr("MAINWIN_REMOTE_SERVER_NOT_FOUND"); } }

        /// <summary>
        /// MAINWIN_RESET_SETTINGS_FOR_WINDOWS
        /// </summary>
        [NotNull] public static string MAINWIN_RESET_SETTINGS_FOR_WINDOWS([NotNull] object arg0) { return RC.GetStr("MAINWIN_RESET_SETTINGS_FOR_WINDOWS", arg0); }

        /// <summary>
        /// MAINWIN_RESET_SETTINGS_FOR_WINDOWS_WITH_LOGOUT
        /// </summary>
        [NotNull] public static string MAINWIN_RESET_SETTINGS_FOR_WINDOWS_WITH_LOGOUT([NotNull] object arg0) { return RC.GetStr("MAINWIN_RESET_SETTINGS_FOR_WINDOWS_WITH_LOGOUT", arg0); }

        /// <summary>
        /// MAINWIN_SMALL_UPDATE_AVAILABLE
        /// </summary>
        [NotNull] public static string MAINWIN_SMALL_UPDATE_AVAILABLE([NotNull] object arg0) { return RC.GetStr("MAINWIN_SMALL_UPDATE_AVAILABLE", arg0); }

        /// <summary>
        /// MAINWIN_UNABLE_TO_LOCATE_ESTIMATIC_SETUP
        /// </summary>
        [NotNull] public static string MAINWIN_UNABLE_TO_LOCATE_ESTIMATIC_SETUP { get { return RC.GetStr("MAINWIN_UNABLE_TO_LOCATE_ESTIMATIC_SETUP"); } }

        /// <summary>
        /// MAINWIN_UNABLE_TO_RUN_ESTIMATIC_SETUP
        /// </summary>
        [NotNull] public static string MAINWIN_UNABLE_TO_RUN_ESTIMATIC_SETUP([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("MAINWIN_UNABLE_TO_RUN_ESTIMATIC_SETUP", arg0, arg1); }

        /// <summary>
        /// MAINWIN_UPLOADING
        /// </summary>
        [NotNull] public static string MAINWIN_UPLOADING { get { return RC.GetStr("MAINWIN_UPLOADING"); } }

        /// <summary>
        /// MAKE_ADVANCE_PAYMENT
        /// </summary>
        [NotNull] public static string MAKE_ADVANCE_PAYMENT { get { return RC.GetStr("MAKE_ADVANCE_PAYMENT"); } }

        /// <summary>
        /// MAKE_LOSS_OF_USE_PAYMENT
        /// </summary>
        [NotNull] public static string MAKE_LOSS_OF_USE_PAYMENT { get { return RC.GetStr("MAKE_LOSS_OF_USE_PAYMENT"); } }

        /// <summary>
        /// MAKE_SCEN_PERM
        /// </summary>
        [NotNull] public static string MAKE_SCEN_PERM([NotNull] object arg0) { return RC.GetStr("MAKE_SCEN_PERM", arg0); }

        /// <summary>
        /// MANAGE_PROFILE_VERSIONS_MENU
        /// </summary>
        [NotNull] public static string MANAGE_PROFILE_VERSIONS_MENU { get { return RC.GetStr("MANAGE_PROFILE_VERSIONS_MENU"); } }

        /// <summary>
        /// MANAGE_USER_LICENSES_MENU
        /// </summary>
        [NotNull] public static string MANAGE_USER_LICENSES_MENU { get { return RC.GetStr("MANAGE_USER_LICENSES_MENU"); } }

        /// <summary>
        /// MANAGER_INFO_REVIEW
        /// </summary>
        [NotNull] public static string MANAGER_INFO_REVIEW { get { return RC.GetStr("MANAGER_INFO_REVIEW"); } }

        /// <summary>
        /// MARGIN_DESC
        /// </summary>
        [NotNull] public static string MARGIN_DESC { get { return RC.GetStr("MARGIN_DESC"); } }

        /// <summary>
        /// MARGIN_DESC_AND_PCT
        /// </summary>
        [NotNull] public static string MARGIN_DESC_AND_PCT([NotNull] object arg0) { return RC.GetStr("MARGIN_DESC_AND_PCT", arg0); }

        /// <summary>
        /// MARK_AS_OPENED
        /// </summary>
        [NotNull] public static string MARK_AS_OPENED { get { return RC.GetStr("MARK_AS_OPENED"); } }

        /// <summary>
        /// MARK_AS_UNOPENED
        /// </summary>
        [NotNull] public static string MARK_AS_UNOPENED { get { return RC.GetStr("MARK_AS_UNOPENED"); } }

        /// <summary>
        /// MARK_ROOMS_WITH_ITEMS
        /// </summary>
        [NotNull] public static string MARK_ROOMS_WITH_ITEMS { get { return RC.GetStr("MARK_ROOMS_WITH_ITEMS"); } }

        /// <summary>
        /// MARKUP_AMT_ADJ
        /// </summary>
        [NotNull] public static string MARKUP_AMT_ADJ { get { return RC.GetStr("MARKUP_AMT_ADJ"); } }

        /// <summary>
        /// MARKUP_AMT_EXCESS
        /// </summary>
        [NotNull] public static string MARKUP_AMT_EXCESS { get { return RC.GetStr("MARKUP_AMT_EXCESS"); } }

        /// <summary>
        /// MARKUP_APPLY_CHANGES
        /// </summary>
        [NotNull] public static string MARKUP_APPLY_CHANGES { get { return RC.GetStr("MARKUP_APPLY_CHANGES"); } }

        /// <summary>
        /// MARKUP_CAT
        /// </summary>
        [NotNull] public static string MARKUP_CAT { get { return RC.GetStr("MARKUP_CAT"); } }

        /// <summary>
        /// MARKUP_CURR_TOTAL
        /// </summary>
        [NotNull] public static string MARKUP_CURR_TOTAL { get { return RC.GetStr("MARKUP_CURR_TOTAL"); } }

        /// <summary>
        /// MARKUP_DESC
        /// </summary>
        [NotNull] public static string MARKUP_DESC { get { return RC.GetStr("MARKUP_DESC"); } }

        /// <summary>
        /// MARKUP_DESC_AND_PCT
        /// </summary>
        [NotNull] public static string MARKUP_DESC_AND_PCT([NotNull] object arg0) { return RC.GetStr("MARKUP_DESC_AND_PCT", arg0); }

        /// <summary>
        /// MARKUP_DESIRE_AMT
        /// </summary>
        [NotNull] public static string MARKUP_DESIRE_AMT { get { return RC.GetStr("MARKUP_DESIRE_AMT"); } }

        /// <summary>
        /// MARKUP_DESIRE_PRECENT
        /// </summary>
        [NotNull] public static string MARKUP_DESIRE_PRECENT { get { return RC.GetStr("MARKUP_DESIRE_PRECENT"); } }

        /// <summary>
        /// MARKUP_DIFF
        /// </summary>
        [NotNull] public static string MARKUP_DIFF { get { return RC.GetStr("MARKUP_DIFF"); } }

        /// <summary>
        /// MARKUP_LIST
        /// </summary>
        [NotNull] public static string MARKUP_LIST { get { return RC.GetStr("MARKUP_LIST"); } }

        /// <summary>
        /// MARKUP_PL_TOTAL
        /// </summary>
        [NotNull] public static string MARKUP_PL_TOTAL { get { return RC.GetStr("MARKUP_PL_TOTAL"); } }

        /// <summary>
        /// MAT_EQU
        /// </summary>
        [NotNull] public static string MAT_EQU { get { return RC.GetStr("MAT_EQU"); } }
    }
}
