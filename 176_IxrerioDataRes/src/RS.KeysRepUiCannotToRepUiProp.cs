/*
 * Maps each of a set of fixed keys to a static member of RS that hands the key to RC.GetStr and
 * returns whatever that call gives back. Each parameterless property passes a literal equal to its
 * own name. Each method holds the same kind of literal in a local constant K and passes its object
 * arguments after it. Nothing is stored between calls, so every read or call reaches RC.GetStr
 * again. Callers name a member instead of writing a raw key, which keeps each key's text in
 * exactly one place in this class.
 */
using Core.Sys;

namespace Ixrerio.Data.Res
{
    public static partial class RS
    {
        /// <summary>
        /// The result is whatever RC.GetStr returns for this key and arg0. The [NotNull] marks are
        /// attributes only, and nothing in this body checks arg0 or the returned value for null.
        /// </summary>
        [NotNull]
        public static string REP_UI_CANNOT_SAVE_FIRST_HEADER_TOO_BIG([NotNull] object arg0)
        {
            // K is a compile-time constant spelled the same as the method name. Renaming the
            // method does not change K, so the name and the literal must be edited together to
            // stay matched.
            const string K = "REP_UI_CANNOT_SAVE_FIRST_HEADER_TOO_BIG";

            // arg0 is typed object, so a value type such as an int is boxed on each call before it
            // is handed to RC.GetStr.
            return RC.GetStr(K, arg0);
        }

        [NotNull]
        public static string REP_UI_CANNOT_SAVE_REPORT_FOOTER_TOO_BIG([NotNull] object arg0)
        {
            // Same shape as the header method above but with its own key; the two calls differ
            // only in the literal passed first.
            const string K = "REP_UI_CANNOT_SAVE_REPORT_FOOTER_TOO_BIG";

            return RC.GetStr(K, arg0);
        }

        [NotNull]
        public static string REP_UI_CANNOT_SAVE_REPORT_HEADER_TOO_BIG([NotNull] object arg0)
        {
            // This key and the footer key differ by one word. Passing the wrong one changes which
            // entry RC.GetStr is asked for, not the argument.
            const string K = "REP_UI_CANNOT_SAVE_REPORT_HEADER_TOO_BIG";

            return RC.GetStr(K, arg0);
        }

        /// <summary>
        /// Properties with no argument call the single-parameter form of RC.GetStr. Nothing is
        /// cached in RS, so each read of the property makes a fresh call.
        /// </summary>
        [NotNull]
        public static string REP_UI_CHANGE_DEF_SETTINGS
        {
            get { return RC.GetStr("REP_UI_CHANGE_DEF_SETTINGS"); }
        }

        [NotNull]
        public static string REP_UI_CHANGES_NOT_SAVED
        {
            // Read through a getter rather than stored in a field, so the value reflects whatever
            // RC.GetStr returns at the moment of each access.
            get { return RC.GetStr("REP_UI_CHANGES_NOT_SAVED"); }
        }

        [NotNull]
        public static string REP_UI_CLEAR_REPORT
        {
            get { return RC.GetStr("REP_UI_CLEAR_REPORT"); }
        }

        /// <summary>
        /// This method and the next take one argument each but pass different keys. A caller picks
        /// one by name and forwards the same arg0 either way.
        /// </summary>
        [NotNull]
        public static string REP_UI_DEF_LST_CANNOT_EXPORT([NotNull] object arg0)
        {
            const string K = "REP_UI_DEF_LST_CANNOT_EXPORT";

            return RC.GetStr(K, arg0);
        }

        [NotNull]
        public static string REP_UI_DEF_LST_CANNOT_EXPORT2([NotNull] object arg0)
        {
            // The trailing 2 is part of the key literal itself. K here and K in the method above
            // are two separate keys.
            const string K = "REP_UI_DEF_LST_CANNOT_EXPORT2";

            return RC.GetStr(K, arg0);
        }

        [NotNull]
        public static string REP_UI_DEF_LST_COULD_NOT_OPEN
        {
            // Like the other properties, this getter passes its own name as the key and adds no
            // arguments.
            get { return RC.GetStr("REP_UI_DEF_LST_COULD_NOT_OPEN"); }
        }

        /// <summary>
        /// The parameter list is wrapped across two lines but is still a single object argument,
        /// forwarded as arg0.
        /// </summary>
        [NotNull]
        public static string REP_UI_DEF_LST_DEF_ALREADY_EXISTS([NotNull] object
                                                                   arg0)
        {
            const string K = "REP_UI_DEF_LST_DEF_ALREADY_EXISTS";

            // For example, REP_UI_DEF_LST_DEF_ALREADY_EXISTS(x) becomes
            // RC.GetStr("REP_UI_DEF_LST_DEF_ALREADY_EXISTS", x).
            return RC.GetStr(K, arg0);
        }

        [NotNull]
        public static string REP_UI_DEF_LST_DONT_CHANGE_NAME
        {
            get { return RC.GetStr("REP_UI_DEF_LST_DONT_CHANGE_NAME"); }
        }

        [NotNull]
        public static string REP_UI_DEF_LST_MI_DATA_TRANSFER
        {
            // The three MI properties here (DATA_TRANSFER, EXPORT, IMPORT) are independent keys;
            // each read makes one call with its own literal.
            get { return RC.GetStr("REP_UI_DEF_LST_MI_DATA_TRANSFER"); }
        }

        [NotNull]
        public static string REP_UI_DEF_LST_MI_EXPORT
        {
            get { return RC.GetStr("REP_UI_DEF_LST_MI_EXPORT"); }
        }

        [NotNull]
        public static string REP_UI_DEF_LST_MI_IMPORT
        {
            get { return RC.GetStr("REP_UI_DEF_LST_MI_IMPORT"); }
        }

        [NotNull]
        public static string REP_UI_DEF_LST_NAME_CHANGE_IGNORED
        {
            // No argument is passed, so RC.GetStr receives only the key string for this entry.
            get { return RC.GetStr("REP_UI_DEF_LST_NAME_CHANGE_IGNORED"); }
        }

        [NotNull]
        public static string REP_UI_DEF_LST_SELECT_EXPORT
        {
            get { return RC.GetStr("REP_UI_DEF_LST_SELECT_EXPORT"); }
        }

        /// <summary>
        /// The literal is the property name letter for letter. It is this exact text, not any
        /// reading of the name, that RC.GetStr receives.
        /// </summary>
        [NotNull]
        public static string REP_UI_DEF_LST_SURE_DELTE_DEF
        {
            get { return RC.GetStr("REP_UI_DEF_LST_SURE_DELTE_DEF"); }
        }

        /// <summary>
        /// The key differs from the previous property's key by one trailing letter. The two are
        /// separate calls with separate keys, and neither derives from the other.
        /// </summary>
        [NotNull]
        public static string REP_UI_DEF_LST_SURE_DELTE_DEFS
        {
            get { return RC.GetStr("REP_UI_DEF_LST_SURE_DELTE_DEFS"); }
        }

        [NotNull]
        public static string REP_UI_DEF_LST_UNABLE_TO_ADD([NotNull] object arg0)
        {
            // One object argument is forwarded after the key, in the same way as the other
            // single-argument methods.
            const string K = "REP_UI_DEF_LST_UNABLE_TO_ADD";

            return RC.GetStr(K, arg0);
        }

        [NotNull]
        public static string REP_UI_DEF_LST_UNABLE_TO_UPDATE
        {
            // Unlike UNABLE_TO_ADD above, this entry takes no argument and is exposed as a
            // property.
            get { return RC.GetStr("REP_UI_DEF_LST_UNABLE_TO_UPDATE"); }
        }

        [NotNull]
        public static string REP_UI_DEF_NOT_NONE
        {
            get { return RC.GetStr("REP_UI_DEF_NOT_NONE"); }
        }

        [NotNull]
        public static string REP_UI_EMPTY
        {
            get { return RC.GetStr("REP_UI_EMPTY"); }
        }

        [NotNull]
        public static string REP_UI_EST_LST_PROJ_IN_USE([NotNull] object arg0)
        {
            // No blank line separates the constant from the return here. The call itself is the
            // same as in the methods above.
            const string K = "REP_UI_EST_LST_PROJ_IN_USE";
            return RC.GetStr(K, arg0);
        }

        /// <summary>
        /// The result is a string, not a bool, so a caller that tests it has to compare text.
        /// </summary>
        [NotNull]
        public static string REP_UI_FALSE
        {
            get { return RC.GetStr("REP_UI_FALSE"); }
        }

        [NotNull]
        public static string REP_UI_FD_SELECT_FONT
        {
            get { return RC.GetStr("REP_UI_FD_SELECT_FONT"); }
        }

        [NotNull]
        public static string REP_UI_FD_SELECT_FONT_STYLE
        {
            get { return RC.GetStr("REP_UI_FD_SELECT_FONT_STYLE"); }
        }

        [NotNull]
        public static string REP_UI_FD_SIZE_MUST_BE_NUMBER
        {
            // A getter with a fixed key and no arguments; the name describes the entry, and this
            // getter does no checking of any size or number.
            get { return RC.GetStr("REP_UI_FD_SIZE_MUST_BE_NUMBER"); }
        }

        [NotNull]
        public static string REP_UI_FOOTER_EDITOR
        {
            get { return RC.GetStr("REP_UI_FOOTER_EDITOR"); }
        }

        [NotNull]
        public static string REP_UI_GC_ADD_SEC_WRAP
        {
            // This property and REP_UI_GC_REM_SEC_WRAP further down use separate keys, so each can
            // be changed without touching the other.
            get { return RC.GetStr("REP_UI_GC_ADD_SEC_WRAP"); }
        }

        [NotNull]
        public static string REP_UI_GC_BREAK_SEC_GROUP_MSG
        {
            get { return RC.GetStr("REP_UI_GC_BREAK_SEC_GROUP_MSG"); }
        }

        [NotNull]
        public static string REP_UI_GC_CB([NotNull] object arg0)
        {
            // The key is a short literal, but it is handled exactly like the longer ones: constant
            // first, then arg0.
            const string K = "REP_UI_GC_CB";
            return RC.GetStr(K, arg0);
        }

        [NotNull]
        public static string REP_UI_GC_DROP_CUSTOM_SEC
        {
            get { return RC.GetStr("REP_UI_GC_DROP_CUSTOM_SEC"); }
        }

        [NotNull]
        public static string REP_UI_GC_DROP_EMPTY_GRID
        {
            // Each GC_DROP property passes its own key. DROP_CUSTOM_SEC, DROP_EMPTY_GRID and
            // DROP_EST_COMP share no state.
            get { return RC.GetStr("REP_UI_GC_DROP_EMPTY_GRID"); }
        }

        [NotNull]
        public static string REP_UI_GC_DROP_EST_COMP
        {
            get { return RC.GetStr("REP_UI_GC_DROP_EST_COMP"); }
        }

        [NotNull]
        public static string REP_UI_GC_GM_ENCOMPASS_LOGICAL
        {
            // The GM properties from here to UNGROUP_SELECTED each make one call with a literal
            // equal to the property name.
            get { return RC.GetStr("REP_UI_GC_GM_ENCOMPASS_LOGICAL"); }
        }

        [NotNull]
        public static string REP_UI_GC_GM_GROUP_SELECTED
        {
            get { return RC.GetStr("REP_UI_GC_GM_GROUP_SELECTED"); }
        }

        [NotNull]
        public static string REP_UI_GC_GM_REMOVE_LOGICAL
        {
            get { return RC.GetStr("REP_UI_GC_GM_REMOVE_LOGICAL"); }
        }

        [NotNull]
        public static string REP_UI_GC_GM_UNGROUP_ALL
        {
            get { return RC.GetStr("REP_UI_GC_GM_UNGROUP_ALL"); }
        }

        [NotNull]
        public static string REP_UI_GC_GM_UNGROUP_SELECTED
        {
            get { return RC.GetStr("REP_UI_GC_GM_UNGROUP_SELECTED"); }
        }

        [NotNull]
        public static string REP_UI_GC_INSERT_BLANK_SPACE
        {
            get { return RC.GetStr("REP_UI_GC_INSERT_BLANK_SPACE"); }
        }

        [NotNull]
        public static string REP_UI_GC_INVALID_IMAGE
        {
            get { return RC.GetStr("REP_UI_GC_INVALID_IMAGE"); }
        }

        [NotNull]
        public static string REP_UI_GC_INVALID_PDF
        {
            get { return RC.GetStr("REP_UI_GC_INVALID_PDF"); }
        }

        [NotNull]
        public static string REP_UI_GC_ITER_NO_MATCH
        {
            // Returns what RC.GetStr gives for this key. No search or iteration happens in this
            // getter.
            get { return RC.GetStr("REP_UI_GC_ITER_NO_MATCH"); }
        }

        [NotNull]
        public static string REP_UI_GC_LOGICAL_SEC
        {
            get { return RC.GetStr("REP_UI_GC_LOGICAL_SEC"); }
        }

        [NotNull]
        public static string REP_UI_GC_LOGICAL_SEC_SPAN_SEC
        {
            get { return RC.GetStr("REP_UI_GC_LOGICAL_SEC_SPAN_SEC"); }
        }

        [NotNull]
        public static string REP_UI_GC_MI_ACC_CREATE_SEC_HEAD
        {
            // The ACC variants and the plain CREATE_SEC_HEAD and EDIT_SEC_HEAD below are four
            // distinct keys, not one key with a flag.
            get { return RC.GetStr("REP_UI_GC_MI_ACC_CREATE_SEC_HEAD"); }
        }

        [NotNull]
        public static string REP_UI_GC_MI_ACC_EDIT_SEC_HEAD
        {
            get { return RC.GetStr("REP_UI_GC_MI_ACC_EDIT_SEC_HEAD"); }
        }

        [NotNull]
        public static string REP_UI_GC_MI_CREATE_SEC_HEAD
        {
            get { return RC.GetStr("REP_UI_GC_MI_CREATE_SEC_HEAD"); }
        }

        [NotNull]
        public static string REP_UI_GC_MI_EDIT_SEC_HEAD
        {
            get { return RC.GetStr("REP_UI_GC_MI_EDIT_SEC_HEAD"); }
        }

        [NotNull]
        public static string REP_UI_GC_MI_MOVE([NotNull] object arg0)
        {
            // One argument, forwarded unchanged as arg0.
            const string K = "REP_UI_GC_MI_MOVE";
            return RC.GetStr(K, arg0);
        }

        [NotNull]
        public static string REP_UI_GC_MI_OPEN_NEW_TEMPLATE
        {
            get { return RC.GetStr("REP_UI_GC_MI_OPEN_NEW_TEMPLATE"); }
        }

        [NotNull]
        public static string REP_UI_GC_MI_REMOVE_LOGICAL_SEC([NotNull] object arg0)
        {
            // Same one-argument pattern; the argument goes after the key exactly as given.
            const string K = "REP_UI_GC_MI_REMOVE_LOGICAL_SEC";
            return RC.GetStr(K, arg0);
        }

        [NotNull]
        public static string REP_UI_GC_MODIFY_CUSTOM_SEC
        {
            get { return RC.GetStr("REP_UI_GC_MODIFY_CUSTOM_SEC"); }
        }

        [NotNull]
        public static string REP_UI_GC_ONE_FP_FOOTER
        {
            // The four ONE_ properties (FP_FOOTER, FP_HEADER, RP_FOOTER, RP_HEADER) differ only in
            // their key literals.
            get { return RC.GetStr("REP_UI_GC_ONE_FP_FOOTER"); }
        }

        [NotNull]
        public static string REP_UI_GC_ONE_FP_HEADER
        {
            get { return RC.GetStr("REP_UI_GC_ONE_FP_HEADER"); }
        }

        [NotNull]
        public static string REP_UI_GC_ONE_RP_FOOTER
        {
            get { return RC.GetStr("REP_UI_GC_ONE_RP_FOOTER"); }
        }

        [NotNull]
        public static string REP_UI_GC_ONE_RP_HEADER
        {
            get { return RC.GetStr("REP_UI_GC_ONE_RP_HEADER"); }
        }

        [NotNull]
        public static string REP_UI_GC_REM_SEC_WRAP
        {
            get { return RC.GetStr("REP_UI_GC_REM_SEC_WRAP"); }
        }

        [NotNull]
        public static string REP_UI_GC_ST_BEGIN
        {
            // ST_BEGIN and ST_END are separate keys, each read through its own getter.
            get { return RC.GetStr("REP_UI_GC_ST_BEGIN"); }
        }

        [NotNull]
        public static string REP_UI_GC_ST_END
        {
            get { return RC.GetStr("REP_UI_GC_ST_END"); }
        }

        [NotNull]
        public static string REP_UI_GC_TOK_SIZE_TOO_SMALL([NotNull]
                                                          object arg0,
                                                          [NotNull] object arg1)
        {
            // Two arguments are forwarded in declaration order, arg0 then arg1. For example,
            // REP_UI_GC_TOK_SIZE_TOO_SMALL(a, b) calls RC.GetStr("REP_UI_GC_TOK_SIZE_TOO_SMALL",
            // a, b), so swapping a and b at a call site swaps their positions in that call.
            const string K = "REP_UI_GC_TOK_SIZE_TOO_SMALL";

            return RC.GetStr(K, arg0, arg1);
        }

        [NotNull]
        public static string REP_UI_GC_TOK_SIZE_TOO_SMALL_UK([NotNull] object arg0,
                                                             [NotNull]
                                                             object arg1)
        {
            // Same two-argument shape as the method above but with a key ending in _UK. Choosing
            // one over the other changes only the key; both arguments pass through in the same
            // order.
            const string K = "REP_UI_GC_TOK_SIZE_TOO_SMALL_UK";

            return RC.GetStr(K, arg0, arg1);
        }

        [NotNull]
        public static string REP_UI_GM_DROP_GID([NotNull] object arg0)
        {
            // The GM methods from here to REPLACE_GID each take one object and pass it after their
            // own constant key.
            const string K = "REP_UI_GM_DROP_GID";
            return RC.GetStr(K, arg0);
        }

        [NotNull]
        public static string REP_UI_GM_MERGE_PARENT([NotNull] object arg0)
        {
            const string K = "REP_UI_GM_MERGE_PARENT";
            return RC.GetStr(K, arg0);
        }

        [NotNull]
        public static string REP_UI_GM_OPTIONS([NotNull] object arg0)
        {
            const string K = "REP_UI_GM_OPTIONS";
            // arg0 is not inspected here; any object, including a boxed number, goes straight on
            // to RC.GetStr.
            return RC.GetStr(K, arg0);
        }

        [NotNull]
        public static string REP_UI_GM_PARENT_GROUP([NotNull] object arg0)
        {
            const string K = "REP_UI_GM_PARENT_GROUP";
            return RC.GetStr(K, arg0);
        }

        [NotNull]
        public static string REP_UI_GM_REPLACE_GID([NotNull] object arg0)
        {
            const string K = "REP_UI_GM_REPLACE_GID";
            return RC.GetStr(K, arg0);
        }

        [NotNull]
        public static string REP_UI_GRID_DOTS
        {
            // GRID_DOTS, GRID_LINES and GRID_NONE are three separate keys. Nothing here ties them
            // into one set or enum.
            get { return RC.GetStr("REP_UI_GRID_DOTS"); }
        }

        [NotNull]
        public static string REP_UI_GRID_LINES
        {
            get { return RC.GetStr("REP_UI_GRID_LINES"); }
        }

        [NotNull]
        public static string REP_UI_GRID_NONE
        {
            get { return RC.GetStr("REP_UI_GRID_NONE"); }
        }

        [NotNull]
        public static string REP_UI_HEADER_EDITOR
        {
            // This is the header counterpart of REP_UI_FOOTER_EDITOR above; each has its own key.
            get { return RC.GetStr("REP_UI_HEADER_EDITOR"); }
        }

        [NotNull]
        public static string REP_UI_LANDSCAPE_VIEW
        {
            get { return RC.GetStr("REP_UI_LANDSCAPE_VIEW"); }
        }

        [NotNull]
        public static string REP_UI_MENU_NEW
        {
            get { return RC.GetStr("REP_UI_MENU_NEW"); }
        }

        [NotNull]
        public static string REP_UI_MORE
        {
            get { return RC.GetStr("REP_UI_MORE"); }
        }

        [NotNull]
        public static string REP_UI_NESTED_TYPE_PREVIEW
        {
            get { return RC.GetStr("REP_UI_NESTED_TYPE_PREVIEW"); }
        }

        [NotNull]
        public static string REP_UI_NO_PAGES_TO_PRINT([NotNull] object arg0)
        {
            // For example, REP_UI_NO_PAGES_TO_PRINT(3) boxes 3 and calls
            // RC.GetStr("REP_UI_NO_PAGES_TO_PRINT", 3).
            const string K = "REP_UI_NO_PAGES_TO_PRINT";
            return RC.GetStr(K, arg0);
        }

        [NotNull]
        public static string REP_UI_NO_UNGROUPED_TOK_FOUND
        {
            get { return RC.GetStr("REP_UI_NO_UNGROUPED_TOK_FOUND"); }
        }

        [NotNull]
        public static string REP_UI_NO_WORK_ORDER
        {
            get { return RC.GetStr("REP_UI_NO_WORK_ORDER"); }
        }

        [NotNull]
        public static string REP_UI_NONE
        {
            // REP_UI_NONE and REP_UI_GRID_NONE are different keys even though their names overlap.
            get { return RC.GetStr("REP_UI_NONE"); }
        }

        [NotNull]
        public static string REP_UI_OP_CURRENT_SEARCH([NotNull] object arg0)
        {
            const string K = "REP_UI_OP_CURRENT_SEARCH";
            // The OP methods from here to DEF_TOKEN each forward one argument after their key.
            return RC.GetStr(K, arg0);
        }

        [NotNull]
        public static string REP_UI_OP_DEF_NOT_FOUND([NotNull] object arg0)
        {
            const string K = "REP_UI_OP_DEF_NOT_FOUND";
            return RC.GetStr(K, arg0);
        }

        [NotNull]
        public static string REP_UI_OP_DEF_TOKEN([NotNull] object arg0)
        {
            const string K = "REP_UI_OP_DEF_TOKEN";
            return RC.GetStr(K, arg0);
        }

        [NotNull]
        public static string REP_UI_OP_FIX_TOK_NAMES
        {
            get { return RC.GetStr("REP_UI_OP_FIX_TOK_NAMES"); }
        }

        [NotNull]
        public static string REP_UI_OP_NO_FOCUS
        {
            // This property and the _TV one after it are two keys; the suffix is part of the
            // literal.
            get { return RC.GetStr("REP_UI_OP_NO_FOCUS"); }
        }

        [NotNull]
        public static string REP_UI_OP_NO_FOCUS_TV
        {
            get { return RC.GetStr("REP_UI_OP_NO_FOCUS_TV"); }
        }

        [NotNull]
        public static string REP_UI_OP_SAVE_NON_DEF
        {
            get { return RC.GetStr("REP_UI_OP_SAVE_NON_DEF"); }
        }

        [NotNull]
        public static string REP_UI_OP_SEARCH_TEXT_NOT_FOUND
        {
            get { return RC.GetStr("REP_UI_OP_SEARCH_TEXT_NOT_FOUND"); }
        }

        /// <summary>
        /// The parameter is wrapped onto its own line but is still the single arg0 forwarded below.
        /// </summary>
        [NotNull]
        public static string REP_UI_OP_TOK_DUPLICATE_NAMES(
            [NotNull] object arg0)
        {
            const string K = "REP_UI_OP_TOK_DUPLICATE_NAMES";
            return RC.GetStr(K, arg0);
        }

        [NotNull]
        public static string REP_UI_OP_TOK_NOT_FOUND
        {
            get { return RC.GetStr("REP_UI_OP_TOK_NOT_FOUND"); }
        }

        [NotNull]
        public static string REP_UI_OPEN_TEMPLATE_TO_PREVIEW
        {
            get { return RC.GetStr("REP_UI_OPEN_TEMPLATE_TO_PREVIEW"); }
        }

        [NotNull]
        public static string REP_UI_OPR_NOT_APPLY_SELECTED_TEMPLATE
        {
            // The OPR prefix belongs to this key's literal and is separate from the OP_ keys above
            // it.
            get { return RC.GetStr("REP_UI_OPR_NOT_APPLY_SELECTED_TEMPLATE"); }
        }

        [NotNull]
        public static string REP_UI_ORPHAN_REMAIN
        {
            get { return RC.GetStr("REP_UI_ORPHAN_REMAIN"); }
        }

        [NotNull]
        public static string REP_UI_PERC_OF_PERC_OF
        {
            // The three PERC_OF properties each pass their own key: PERC_OF, TOK1_EMPTY and
            // TOK2_EMPTY.
            get { return RC.GetStr("REP_UI_PERC_OF_PERC_OF"); }
        }

        [NotNull]
        public static string REP_UI_PERC_OF_TOK1_EMPTY
        {
            get { return RC.GetStr("REP_UI_PERC_OF_TOK1_EMPTY"); }
        }

        [NotNull]
        public static string REP_UI_PERC_OF_TOK2_EMPTY
        {
            get { return RC.GetStr("REP_UI_PERC_OF_TOK2_EMPTY"); }
        }

        [NotNull]
        public static string REP_UI_PERM_REP_TITLE
        {
            get { return RC.GetStr("REP_UI_PERM_REP_TITLE"); }
        }

        [NotNull]
        public static string REP_UI_PROFILE_SETTING_CHANGED
        {
            get { return RC.GetStr("REP_UI_PROFILE_SETTING_CHANGED"); }
        }

        [NotNull]
        public static string REP_UI_PROP_ACCUM_PARAM
        {
            // The PROP properties from here to the end all follow the same pattern: a getter that
            // passes its own name as the key, with no arguments.
            get { return RC.GetStr("REP_UI_PROP_ACCUM_PARAM"); }
        }

        [NotNull]
        public static string REP_UI_PROP_ACT_ACCUM
        {
            get { return RC.GetStr("REP_UI_PROP_ACT_ACCUM"); }
        }

        [NotNull]
        public static string REP_UI_PROP_ADDRESS
        {
            get { return RC.GetStr("REP_UI_PROP_ADDRESS"); }
        }

        [NotNull]
        public static string REP_UI_PROP_ALIGNMENT
        {
            get { return RC.GetStr("REP_UI_PROP_ALIGNMENT"); }
        }

        [NotNull]
        public static string REP_UI_PROP_AUTO_SIZE
        {
            get { return RC.GetStr("REP_UI_PROP_AUTO_SIZE"); }
        }

        [NotNull]
        public static string REP_UI_PROP_BG_COLOR
        {
            get { return RC.GetStr("REP_UI_PROP_BG_COLOR"); }
        }

        [NotNull]
        public static string REP_UI_PROP_BOLD_ONLY_IF
        {
            get { return RC.GetStr("REP_UI_PROP_BOLD_ONLY_IF"); }
        }

        [NotNull]
        public static string REP_UI_PROP_BORDER
        {
            get { return RC.GetStr("REP_UI_PROP_BORDER"); }
        }

        [NotNull]
        public static string REP_UI_PROP_BORDER_COLOR
        {
            get { return RC.GetStr("REP_UI_PROP_BORDER_COLOR"); }
        }

        [NotNull]
        public static string REP_UI_PROP_BORDER_STYLE
        {
            // BORDER_STYLE is a key of its own, apart from the five BORDER_STYLE_ variants that
            // follow.
            get { return RC.GetStr("REP_UI_PROP_BORDER_STYLE"); }
        }

        [NotNull]
        public static string REP_UI_PROP_BORDER_STYLE_DASH
        {
            // DASH, DASHDOT, DASHDOTDOT, DOT and SOLID are five independent keys. The getters do
            // not relate them to any drawing style value.
            get { return RC.GetStr("REP_UI_PROP_BORDER_STYLE_DASH"); }
        }

        [NotNull]
        public static string REP_UI_PROP_BORDER_STYLE_DASHDOT
        {
            get { return RC.GetStr("REP_UI_PROP_BORDER_STYLE_DASHDOT"); }
        }

        [NotNull]
        public static string REP_UI_PROP_BORDER_STYLE_DASHDOTDOT
        {
            get { return RC.GetStr("REP_UI_PROP_BORDER_STYLE_DASHDOTDOT"); }
        }

        [NotNull]
        public static string REP_UI_PROP_BORDER_STYLE_DOT
        {
            get { return RC.GetStr("REP_UI_PROP_BORDER_STYLE_DOT"); }
        }

        [NotNull]
        public static string REP_UI_PROP_BORDER_STYLE_SOLID
        {
            get { return RC.GetStr("REP_UI_PROP_BORDER_STYLE_SOLID"); }
        }

        [NotNull]
        public static string REP_UI_PROP_BORDER_WIDTH
        {
            // BORDER_WIDTH returns a string like every other member, not a number.
            get { return RC.GetStr("REP_UI_PROP_BORDER_WIDTH"); }
        }

        [NotNull]
        public static string REP_UI_PROP_CENTER
        {
            get { return RC.GetStr("REP_UI_PROP_CENTER"); }
        }

        [NotNull]
        public static string REP_UI_PROP_CENTER_IMG
        {
            get { return RC.GetStr("REP_UI_PROP_CENTER_IMG"); }
        }

        [NotNull]
        public static string REP_UI_PROP_CHECK_COLOR
        {
            get { return RC.GetStr("REP_UI_PROP_CHECK_COLOR"); }
        }

        [NotNull]
        public static string REP_UI_PROP_CHECKMARK
        {
            get { return RC.GetStr("REP_UI_PROP_CHECKMARK"); }
        }

        [NotNull]
        public static string REP_UI_PROP_CHOP
        {
            get { return RC.GetStr("REP_UI_PROP_CHOP"); }
        }

        [NotNull]
        public static string REP_UI_PROP_CONTRACTOR
        {
            get { return RC.GetStr("REP_UI_PROP_CONTRACTOR"); }
        }

        [NotNull]
        public static string REP_UI_PROP_CONTRACTOR_SUPPLIED_MAT
        {
            // This key begins with the CONTRACTOR key's text but is a separate entry with its own
            // call.
            get { return RC.GetStr("REP_UI_PROP_CONTRACTOR_SUPPLIED_MAT"); }
        }

        [NotNull]
        public static string REP_UI_PROP_COVERAGE
        {
            get { return RC.GetStr("REP_UI_PROP_COVERAGE"); }
        }

        [NotNull]
        public static string REP_UI_PROP_CURRENCY_SYMBOL
        {
            get { return RC.GetStr("REP_UI_PROP_CURRENCY_SYMBOL"); }
        }

        [NotNull]
        public static string REP_UI_PROP_CUSTOM_SECTION
        {
            get { return RC.GetStr("REP_UI_PROP_CUSTOM_SECTION"); }
        }

        [NotNull]
        public static string REP_UI_PROP_CUSTOMIZABLE
        {
            get { return RC.GetStr("REP_UI_PROP_CUSTOMIZABLE"); }
        }

        [NotNull]
        public static string REP_UI_PROP_DATA_PATH
        {
            get { return RC.GetStr("REP_UI_PROP_DATA_PATH"); }
        }

        [NotNull]
        public static string REP_UI_PROP_DECIMAL_PLACES
        {
            get { return RC.GetStr("REP_UI_PROP_DECIMAL_PLACES"); }
        }

        [NotNull]
        public static string REP_UI_PROP_DEPREC_TYPE
        {
            get { return RC.GetStr("REP_UI_PROP_DEPREC_TYPE"); }
        }

        [NotNull]
        public static string REP_UI_PROP_DESC_ALIGNMENT
        {
            // The DESC properties pair by name with the non-DESC ones above, for example ALIGNMENT
            // and DESC_ALIGNMENT. Each member of a pair has its own key and its own call.
            get { return RC.GetStr("REP_UI_PROP_DESC_ALIGNMENT"); }
        }

        [NotNull]
        public static string REP_UI_PROP_DESC_BOLD_ONLY_IF
        {
            get { return RC.GetStr("REP_UI_PROP_DESC_BOLD_ONLY_IF"); }
        }

        [NotNull]
        public static string REP_UI_PROP_DESC_BORDER_COLOR
        {
            get { return RC.GetStr("REP_UI_PROP_DESC_BORDER_COLOR"); }
        }

        [NotNull]
        public static string REP_UI_PROP_DESC_BORDER_STYLE
        {
            get { return RC.GetStr("REP_UI_PROP_DESC_BORDER_STYLE"); }
        }

        [NotNull]
        public static string REP_UI_PROP_DESC_BORDER_WIDTH
        {
            get { return RC.GetStr("REP_UI_PROP_DESC_BORDER_WIDTH"); }
        }

        [NotNull]
        public static string REP_UI_PROP_DESC_CHECK_COLOR
        {
            get { return RC.GetStr("REP_UI_PROP_DESC_CHECK_COLOR"); }
        }

        [NotNull]
        public static string REP_UI_PROP_DESC_CURRENCY_SYM
        {
            // The key ends in CURRENCY_SYM, while the matching non-DESC property ends in
            // CURRENCY_SYMBOL. A text search for one name will not find the other.
            get { return RC.GetStr("REP_UI_PROP_DESC_CURRENCY_SYM"); }
        }

        [NotNull]
        public static string REP_UI_PROP_DESC_CUSTOMIZABLE
        {
            // Last entry in this declaration; like the rest, it passes its own name as the key and
            // returns RC.GetStr's result.
            get { return RC.GetStr("REP_UI_PROP_DESC_CUSTOMIZABLE"); }
        }
    }
}
