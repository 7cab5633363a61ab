/*
 * Exposes a block of text keys as members of the static class RS, so callers write RS.FIND or
 * RS.FILE_NOT_FOUND_IN_ZIP(name) instead of typing key strings. Each property getter and each
 * method passes a string literal to RC.GetStr and returns whatever that call returns. Nothing is
 * stored here, so every read makes a fresh call. Entries that need no values are properties;
 * entries that take values are methods that forward one or two arguments after the key. The keys
 * here run from FILE_FILENAME_DOESNT_EXIST to IGNORE, and other partial declarations of RS can
 * hold more members.
 */
using Core.Sys;

namespace Core.Data.Res
{
    public static partial class RS
    {
        /// <summary>
        /// The [NotNull] marks on the return value and on the parameters are declarations for
        /// callers and analysis tools. No member here checks its arguments, so a null arg0 is
        /// handed to RC.GetStr as it is.
        /// </summary>
        [NotNull]
        public static string FILE_FILENAME_DOESNT_EXIST([NotNull] object arg0)
        {
            // In this file the key literal always matches the member's name. It is a plain string,
            // not nameof, so renaming the member leaves the key unchanged. Editing the literal
            // alone changes which key RC.GetStr receives while callers keep using the old member
            // name.
            return RC.GetStr("FILE_FILENAME_DOESNT_EXIST", arg0);
        }
        /// <summary>
        /// FILE_NAME has a getter only and no backing field. Reading RS.FILE_NAME twice calls
        /// RC.GetStr twice, so whatever RC.GetStr returns at the moment of each read is what the
        /// caller sees.
        /// </summary>
        [NotNull]
        public static string FILE_NAME { get { return RC.GetStr("FILE_NAME"); } }
        [NotNull]
        public static string FILE_NOT_FOUND { get { return RC.GetStr("FILE_NOT_FOUND"); } }
        /// <summary>
        /// FILE_NOT_FOUND_IN_ZIP is a method rather than a property because the key is sent with a
        /// value. Callers must pass exactly one argument; leaving it out is a compile error, since
        /// there is no parameterless overload.
        /// </summary>
        [NotNull]
        public static string FILE_NOT_FOUND_IN_ZIP([NotNull] object arg0)
        {
            // arg0 is passed right after the key. For example, a caller passing a file name gets
            // back whatever RC.GetStr produces for this key with that value.
            return RC.GetStr("FILE_NOT_FOUND_IN_ZIP", arg0);
        }
        [NotNull]
        public static string FILE_READY_FOR_DOWNLOAD { get { return RC.GetStr("FILE_READY_FOR_DOWNLOAD"); } }
        /// <summary>
        /// FILTER is a key of its own and is separate from every FILTER_* key below. Each of these
        /// getters sends only its own literal.
        /// </summary>
        [NotNull]
        public static string FILTER { get { return RC.GetStr("FILTER"); } }
        [NotNull]
        public static string FILTER_ADD_NEW_ITEM { get { return RC.GetStr("FILTER_ADD_NEW_ITEM"); } }
        [NotNull]
        public static string FILTER_AVAILABLE_INSTANCES { get { return RC.GetStr("FILTER_AVAILABLE_INSTANCES"); } }
        /// <summary>
        /// The FILTER_COMPARISON_* and FILTER_EXT_COMPARISON_* entries are distinct keys even where
        /// the suffix is the same, for example BEGINS_WITH, BETWEEN and CONTAINS appear in both
        /// sets. Nothing in this class maps one set to the other, so code that switches between
        /// them must pick the member from the right set itself.
        /// </summary>
        [NotNull]
        public static string FILTER_COMPARISON_BEGINS_WITH { get { return RC.GetStr("FILTER_COMPARISON_BEGINS_WITH"); } }
        [NotNull]
        public static string FILTER_COMPARISON_BETWEEN { get { return RC.GetStr("FILTER_COMPARISON_BETWEEN"); } }
        [NotNull]
        public static string FILTER_COMPARISON_CONTAINED_IN { get { return RC.GetStr("FILTER_COMPARISON_CONTAINED_IN"); } }
        [NotNull]
        public static string FILTER_COMPARISON_CONTAINS { get { return RC.GetStr("FILTER_COMPARISON_CONTAINS"); } }
        [NotNull]
        public static string FILTER_COMPARISON_DOES_NOT_CONTAIN { get { return RC.GetStr("FILTER_COMPARISON_DOES_NOT_CONTAIN"); } }
        [NotNull]
        public static string FILTER_COMPARISON_ENDS_WITH { get { return RC.GetStr("FILTER_COMPARISON_ENDS_WITH"); } }
        /// <summary>
        /// FILTER_COMPARISON_EQUAL_TO and FILTER_COMPARISON_EQUALS are two separate keys. Choosing
        /// one over the other sends a different literal to RC.GetStr.
        /// </summary>
        [NotNull]
        public static string FILTER_COMPARISON_EQUAL_TO { get { return RC.GetStr("FILTER_COMPARISON_EQUAL_TO"); } }
        [NotNull]
        public static string FILTER_COMPARISON_EQUALS { get { return RC.GetStr("FILTER_COMPARISON_EQUALS"); } }
        [NotNull]
        public static string FILTER_COMPARISON_GREATER_THAN { get { return RC.GetStr("FILTER_COMPARISON_GREATER_THAN"); } }
        [NotNull]
        public static string FILTER_COMPARISON_HEADER { get { return RC.GetStr("FILTER_COMPARISON_HEADER"); } }
        /// <summary>
        /// The IS_* variants next to the plain GREATER_THAN and LESS_THAN entries are their own
        /// keys, not aliases, so each needs its own entry wherever RC.GetStr looks keys up.
        /// </summary>
        [NotNull]
        public static string FILTER_COMPARISON_IS_CONTAINED_NEGATIVE { get { return RC.GetStr("FILTER_COMPARISON_IS_CONTAINED_NEGATIVE"); } }
        [NotNull]
        public static string FILTER_COMPARISON_IS_EQUALS_NEGATIVE { get { return RC.GetStr("FILTER_COMPARISON_IS_EQUALS_NEGATIVE"); } }
        [NotNull]
        public static string FILTER_COMPARISON_IS_GREATER_THAN { get { return RC.GetStr("FILTER_COMPARISON_IS_GREATER_THAN"); } }
        [NotNull]
        public static string FILTER_COMPARISON_IS_GREATER_THAN_EQUAL_TO { get { return RC.GetStr("FILTER_COMPARISON_IS_GREATER_THAN_EQUAL_TO"); } }
        [NotNull]
        public static string FILTER_COMPARISON_IS_LESS_THAN { get { return RC.GetStr("FILTER_COMPARISON_IS_LESS_THAN"); } }
        [NotNull]
        public static string FILTER_COMPARISON_IS_LESS_THAN_EQUAL_TO { get { return RC.GetStr("FILTER_COMPARISON_IS_LESS_THAN_EQUAL_TO"); } }
        [NotNull]
        public static string FILTER_COMPARISON_LESS_THAN { get { return RC.GetStr("FILTER_COMPARISON_LESS_THAN"); } }
        [NotNull]
        public static string FILTER_COMPARISON_MATCH_CASE { get { return RC.GetStr("FILTER_COMPARISON_MATCH_CASE"); } }
        /// <summary>
        /// The EXT set has fewer entries than the FILTER_COMPARISON set; for example, it has no
        /// DOES_NOT_CONTAIN or MATCH_CASE member. Code that maps one set to the other by suffix
        /// must handle a missing counterpart.
        /// </summary>
        [NotNull]
        public static string FILTER_EXT_COMPARISON_BEGINS_WITH { get { return RC.GetStr("FILTER_EXT_COMPARISON_BEGINS_WITH"); } }
        [NotNull]
        public static string FILTER_EXT_COMPARISON_BETWEEN { get { return RC.GetStr("FILTER_EXT_COMPARISON_BETWEEN"); } }
        [NotNull]
        public static string FILTER_EXT_COMPARISON_CONTAINS { get { return RC.GetStr("FILTER_EXT_COMPARISON_CONTAINS"); } }
        [NotNull]
        public static string FILTER_EXT_COMPARISON_ENDS_WITH { get { return RC.GetStr("FILTER_EXT_COMPARISON_ENDS_WITH"); } }
        [NotNull]
        public static string FILTER_EXT_COMPARISON_EQUALS { get { return RC.GetStr("FILTER_EXT_COMPARISON_EQUALS"); } }
        [NotNull]
        public static string FILTER_EXT_COMPARISON_GREATER_THAN { get { return RC.GetStr("FILTER_EXT_COMPARISON_GREATER_THAN"); } }
        [NotNull]
        public static string FILTER_EXT_COMPARISON_LESS_THAN { get { return RC.GetStr("FILTER_EXT_COMPARISON_LESS_THAN"); } }
        /// <summary>
        /// FIND, FIND_NEXT, FIND_WHAT and the FIND_FORM_* entries each pass their own literal, so a
        /// change to one key leaves the others untouched.
        /// </summary>
        [NotNull]
        public static string FIND { get { return RC.GetStr("FIND"); } }
        [NotNull]
        public static string FIND_FORM_TITLE { get { return RC.GetStr("FIND_FORM_TITLE"); } }
        [NotNull]
        public static string FIND_FORM_TITLE_WRAP { get { return RC.GetStr("FIND_FORM_TITLE_WRAP"); } }
        [NotNull]
        public static string FIND_NEXT { get { return RC.GetStr("FIND_NEXT"); } }
        [NotNull]
        public static string FIND_REPLACE_TITLE { get { return RC.GetStr("FIND_REPLACE_TITLE"); } }
        [NotNull]
        public static string FIND_WHAT { get { return RC.GetStr("FIND_WHAT"); } }
        /// <summary>
        /// The digit in FIND1_ELLIPSIS appears in both the member name and the key literal, so it
        /// reaches RC.GetStr unchanged.
        /// </summary>
        [NotNull]
        public static string FIND1_ELLIPSIS { get { return RC.GetStr("FIND1_ELLIPSIS"); } }
        [NotNull]
        public static string FINISH { get { return RC.GetStr("FINISH"); } }
        [NotNull]
        public static string FIRST_LOGIN { get { return RC.GetStr("FIRST_LOGIN"); } }
        [NotNull]
        public static string FIRST_PAGE { get { return RC.GetStr("FIRST_PAGE"); } }
        [NotNull]
        public static string FIRST_TIME_WAITING { get { return RC.GetStr("FIRST_TIME_WAITING"); } }
        [NotNull]
        public static string FLOOR_COVERING_UPPERCASE { get { return RC.GetStr("FLOOR_COVERING_UPPERCASE"); } }
        [NotNull]
        public static string FLOORING { get { return RC.GetStr("FLOORING"); } }
        /// <summary>
        /// Place names such as FLORIDA, GALWAY and HAMPSHIRE are ordinary keys like every other
        /// entry, and their getters do nothing specific to them.
        /// </summary>
        [NotNull]
        public static string FLORIDA { get { return RC.GetStr("FLORIDA"); } }
        [NotNull]
        public static string FONT { get { return RC.GetStr("FONT"); } }
        [NotNull]
        public static string FOR { get { return RC.GetStr("FOR"); } }
        [NotNull]
        public static string FORCE_APPLICATIONS_FAILED { get { return RC.GetStr("FORCE_APPLICATIONS_FAILED"); } }
        [NotNull]
        public static string FORMAT { get { return RC.GetStr("FORMAT"); } }
        [NotNull]
        public static string FORMULA_LIST { get { return RC.GetStr("FORMULA_LIST"); } }
        [NotNull]
        public static string FORMULAS { get { return RC.GetStr("FORMULAS"); } }
        [NotNull]
        public static string FOUND { get { return RC.GetStr("FOUND"); } }
        /// <summary>
        /// FRANÇAIS uses a non-ASCII letter in both the identifier, which C# allows, and the key
        /// literal. The source file's encoding must keep that character intact, or the key passed
        /// to RC.GetStr changes while the code still compiles.
        /// </summary>
        [NotNull]
        public static string FRANÇAIS { get { return RC.GetStr("FRANÇAIS"); } }
        [NotNull]
        public static string FRANCE { get { return RC.GetStr("FRANCE"); } }
        [NotNull]
        public static string FRI { get { return RC.GetStr("FRI"); } }
        [NotNull]
        public static string FUNCTIONS { get { return RC.GetStr("FUNCTIONS"); } }
        [NotNull]
        public static string GALWAY { get { return RC.GetStr("GALWAY"); } }
        [NotNull]
        public static string GATHERING_FILES { get { return RC.GetStr("GATHERING_FILES"); } }
        [NotNull]
        public static string GENERAL { get { return RC.GetStr("GENERAL"); } }
        [NotNull]
        public static string GENERIC_MIL { get { return RC.GetStr("GENERIC_MIL"); } }
        [NotNull]
        public static string GEORGIA { get { return RC.GetStr("GEORGIA"); } }
        [NotNull]
        public static string GLASGOW { get { return RC.GetStr("GLASGOW"); } }
        /// <summary>
        /// GLOBAL_ALL and GLOBAL_NONE are plain properties with no shared logic. Each returns the
        /// result for its own key.
        /// </summary>
        [NotNull]
        public static string GLOBAL_ALL { get { return RC.GetStr("GLOBAL_ALL"); } }
        [NotNull]
        public static string GLOBAL_NONE { get { return RC.GetStr("GLOBAL_NONE"); } }
        [NotNull]
        public static string GLOBAL_SMART_LIST { get { return RC.GetStr("GLOBAL_SMART_LIST"); } }
        [NotNull]
        public static string GLOUCESTERSHIRE { get { return RC.GetStr("GLOUCESTERSHIRE"); } }
        [NotNull]
        public static string GO_BACK { get { return RC.GetStr("GO_BACK"); } }
        /// <summary>
        /// In this two-argument form, arg0 and arg1 are forwarded in that order after the key, so
        /// swapping them at a call site swaps the values RC.GetStr receives. The object parameters
        /// accept any value, and value types such as int are boxed on the way in.
        /// </summary>
        [NotNull]
        public static string GOOGLE_ITEM_AVAILABLE_FROM([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("GOOGLE_ITEM_AVAILABLE_FROM", arg0, arg1);
        }
        /// <summary>
        /// GP_UI_PAGE has the same two-argument shape as GOOGLE_ITEM_AVAILABLE_FROM, and the caller
        /// alone decides which value goes in arg0 and which in arg1.
        /// </summary>
        [NotNull]
        public static string GP_UI_PAGE([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("GP_UI_PAGE", arg0, arg1);
        }
        [NotNull]
        public static string GREATER_MANCHESTER { get { return RC.GetStr("GREATER_MANCHESTER"); } }
        [NotNull]
        public static string GROUP_DESCRIPTION { get { return RC.GetStr("GROUP_DESCRIPTION"); } }
        [NotNull]
        public static string GROUP_MEMBERS { get { return RC.GetStr("GROUP_MEMBERS"); } }
        [NotNull]
        public static string GROUP_PANEL_TEXT { get { return RC.GetStr("GROUP_PANEL_TEXT"); } }
        [NotNull]
        public static string GROUP_PANEL_TOP_TEXT { get { return RC.GetStr("GROUP_PANEL_TOP_TEXT"); } }
        [NotNull]
        public static string GROUP_PANEL_TOP_TEXT_GROUPED { get { return RC.GetStr("GROUP_PANEL_TOP_TEXT_GROUPED"); } }
        /// <summary>
        /// Most GRP_UI_* entries have a GRP_UI_P_* entry with the same suffix, such as GRP_UI_BED
        /// and GRP_UI_P_BED. They are separate keys, and nothing in this class ties them together,
        /// so adding a new suffix to one set does not add it to the other.
        /// </summary>
        [NotNull]
        public static string GRP_UI_ATTACHED_STRUCT { get { return RC.GetStr("GRP_UI_ATTACHED_STRUCT"); } }
        [NotNull]
        public static string GRP_UI_BATH_1_5 { get { return RC.GetStr("GRP_UI_BATH_1_5"); } }
        [NotNull]
        public static string GRP_UI_BATH_3Q { get { return RC.GetStr("GRP_UI_BATH_3Q"); } }
        [NotNull]
        public static string GRP_UI_BATH_FULL { get { return RC.GetStr("GRP_UI_BATH_FULL"); } }
        [NotNull]
        public static string GRP_UI_BATH_HALF { get { return RC.GetStr("GRP_UI_BATH_HALF"); } }
        [NotNull]
        public static string GRP_UI_BED { get { return RC.GetStr("GRP_UI_BED"); } }
        [NotNull]
        public static string GRP_UI_CARPORT { get { return RC.GetStr("GRP_UI_CARPORT"); } }
        [NotNull]
        public static string GRP_UI_DECK { get { return RC.GetStr("GRP_UI_DECK"); } }
        [NotNull]
        public static string GRP_UI_DEN { get { return RC.GetStr("GRP_UI_DEN"); } }
        [NotNull]
        public static string GRP_UI_DINING { get { return RC.GetStr("GRP_UI_DINING"); } }
        [NotNull]
        public static string GRP_UI_ENTRY { get { return RC.GetStr("GRP_UI_ENTRY"); } }
        [NotNull]
        public static string GRP_UI_GARAGE { get { return RC.GetStr("GRP_UI_GARAGE"); } }
        [NotNull]
        public static string GRP_UI_GREENHOUSE { get { return RC.GetStr("GRP_UI_GREENHOUSE"); } }
        [NotNull]
        public static string GRP_UI_HALL { get { return RC.GetStr("GRP_UI_HALL"); } }
        [NotNull]
        public static string GRP_UI_KITCHEN { get { return RC.GetStr("GRP_UI_KITCHEN"); } }
        [NotNull]
        public static string GRP_UI_LAUNDRY { get { return RC.GetStr("GRP_UI_LAUNDRY"); } }
        [NotNull]
        public static string GRP_UI_LIBRARY { get { return RC.GetStr("GRP_UI_LIBRARY"); } }
        [NotNull]
        public static string GRP_UI_LIVING { get { return RC.GetStr("GRP_UI_LIVING"); } }
        [NotNull]
        public static string GRP_UI_NON_ROOM { get { return RC.GetStr("GRP_UI_NON_ROOM"); } }
        [NotNull]
        public static string GRP_UI_NOOK { get { return RC.GetStr("GRP_UI_NOOK"); } }
        [NotNull]
        public static string GRP_UI_OUTDOOR_KITCHEN { get { return RC.GetStr("GRP_UI_OUTDOOR_KITCHEN"); } }
        /// <summary>
        /// The GRP_UI_P_* block sits between GRP_UI_OUTDOOR_KITCHEN and GRP_UI_PANTRY, so the
        /// members are not in strict character-code order. Where a member sits in the class has no
        /// effect on behaviour.
        /// </summary>
        [NotNull]
        public static string GRP_UI_P_ATTACHED_STRUCT { get { return RC.GetStr("GRP_UI_P_ATTACHED_STRUCT"); } }
        [NotNull]
        public static string GRP_UI_P_BATH_1_5 { get { return RC.GetStr("GRP_UI_P_BATH_1_5"); } }
        [NotNull]
        public static string GRP_UI_P_BATH_3Q { get { return RC.GetStr("GRP_UI_P_BATH_3Q"); } }
        [NotNull]
        public static string GRP_UI_P_BATH_FULL { get { return RC.GetStr("GRP_UI_P_BATH_FULL"); } }
        [NotNull]
        public static string GRP_UI_P_BATH_HALF { get { return RC.GetStr("GRP_UI_P_BATH_HALF"); } }
        [NotNull]
        public static string GRP_UI_P_BED { get { return RC.GetStr("GRP_UI_P_BED"); } }
        [NotNull]
        public static string GRP_UI_P_CARPORT { get { return RC.GetStr("GRP_UI_P_CARPORT"); } }
        [NotNull]
        public static string GRP_UI_P_DECK { get { return RC.GetStr("GRP_UI_P_DECK"); } }
        [NotNull]
        public static string GRP_UI_P_DEN { get { return RC.GetStr("GRP_UI_P_DEN"); } }
        [NotNull]
        public static string GRP_UI_P_DINING { get { return RC.GetStr("GRP_UI_P_DINING"); } }
        [NotNull]
        public static string GRP_UI_P_ENTRY { get { return RC.GetStr("GRP_UI_P_ENTRY"); } }
        [NotNull]
        public static string GRP_UI_P_GARAGE { get { return RC.GetStr("GRP_UI_P_GARAGE"); } }
        [NotNull]
        public static string GRP_UI_P_GREENHOUSE { get { return RC.GetStr("GRP_UI_P_GREENHOUSE"); } }
        [NotNull]
        public static string GRP_UI_P_HALL { get { return RC.GetStr("GRP_UI_P_HALL"); } }
        [NotNull]
        public static string GRP_UI_P_KITCHEN { get { return RC.GetStr("GRP_UI_P_KITCHEN"); } }
        [NotNull]
        public static string GRP_UI_P_LAUNDRY { get { return RC.GetStr("GRP_UI_P_LAUNDRY"); } }
        [NotNull]
        public static string GRP_UI_P_LIBRARY { get { return RC.GetStr("GRP_UI_P_LIBRARY"); } }
        [NotNull]
        public static string GRP_UI_P_LIVING { get { return RC.GetStr("GRP_UI_P_LIVING"); } }
        [NotNull]
        public static string GRP_UI_P_NON_ROOM { get { return RC.GetStr("GRP_UI_P_NON_ROOM"); } }
        [NotNull]
        public static string GRP_UI_P_NOOK { get { return RC.GetStr("GRP_UI_P_NOOK"); } }
        [NotNull]
        public static string GRP_UI_P_PANTRY { get { return RC.GetStr("GRP_UI_P_PANTRY"); } }
        [NotNull]
        public static string GRP_UI_P_POOL { get { return RC.GetStr("GRP_UI_P_POOL"); } }
        [NotNull]
        public static string GRP_UI_P_PORCH { get { return RC.GetStr("GRP_UI_P_PORCH"); } }
        [NotNull]
        public static string GRP_UI_P_ROOF { get { return RC.GetStr("GRP_UI_P_ROOF"); } }
        [NotNull]
        public static string GRP_UI_P_SCREENED_LANAI { get { return RC.GetStr("GRP_UI_P_SCREENED_LANAI"); } }
        [NotNull]
        public static string GRP_UI_P_SPORT_COURT { get { return RC.GetStr("GRP_UI_P_SPORT_COURT"); } }
        [NotNull]
        public static string GRP_UI_P_STAIRCASE { get { return RC.GetStr("GRP_UI_P_STAIRCASE"); } }
        [NotNull]
        public static string GRP_UI_P_SUNROOM { get { return RC.GetStr("GRP_UI_P_SUNROOM"); } }
        [NotNull]
        public static string GRP_UI_P_UNFINISHED_ROOM { get { return RC.GetStr("GRP_UI_P_UNFINISHED_ROOM"); } }
        [NotNull]
        public static string GRP_UI_P_UNKNOWN { get { return RC.GetStr("GRP_UI_P_UNKNOWN"); } }
        [NotNull]
        public static string GRP_UI_P_UTIL { get { return RC.GetStr("GRP_UI_P_UTIL"); } }
        [NotNull]
        public static string GRP_UI_P_WALK_IN_CLOSET { get { return RC.GetStr("GRP_UI_P_WALK_IN_CLOSET"); } }
        [NotNull]
        public static string GRP_UI_PANTRY { get { return RC.GetStr("GRP_UI_PANTRY"); } }
        [NotNull]
        public static string GRP_UI_POOL { get { return RC.GetStr("GRP_UI_POOL"); } }
        [NotNull]
        public static string GRP_UI_PORCH { get { return RC.GetStr("GRP_UI_PORCH"); } }
        [NotNull]
        public static string GRP_UI_ROOF { get { return RC.GetStr("GRP_UI_ROOF"); } }
        [NotNull]
        public static string GRP_UI_SCREENED_LANAI { get { return RC.GetStr("GRP_UI_SCREENED_LANAI"); } }
        [NotNull]
        public static string GRP_UI_SPORT_COURT { get { return RC.GetStr("GRP_UI_SPORT_COURT"); } }
        [NotNull]
        public static string GRP_UI_STAIRCASE { get { return RC.GetStr("GRP_UI_STAIRCASE"); } }
        [NotNull]
        public static string GRP_UI_SUNROOM { get { return RC.GetStr("GRP_UI_SUNROOM"); } }
        [NotNull]
        public static string GRP_UI_UNFINISHED_ROOM { get { return RC.GetStr("GRP_UI_UNFINISHED_ROOM"); } }
        [NotNull]
        public static string GRP_UI_UNKNOWN { get { return RC.GetStr("GRP_UI_UNKNOWN"); } }
        [NotNull]
        public static string GRP_UI_UTIL { get { return RC.GetStr("GRP_UI_UTIL"); } }
        [NotNull]
        public static string GRP_UI_WALK_IN_CLOSET { get { return RC.GetStr("GRP_UI_WALK_IN_CLOSET"); } }
        [NotNull]
        public static string GRP_UP_P_OUTDOOR_KITCHENS { get { return RC.GetStr("GRP_UP_P_OUTDOOR_KITCHENS"); } }
        [NotNull]
        public static string GUIDE_ME { get { return RC.GetStr("GUIDE_ME"); } }
        [NotNull]
        public static string GWENT { get { return RC.GetStr("GWENT"); } }
        [NotNull]
        public static string GWYNEDD { get { return RC.GetStr("GWYNEDD"); } }
        [NotNull]
        public static string HAMPSHIRE { get { return RC.GetStr("HAMPSHIRE"); } }
        [NotNull]
        public static string HAND_TOOL { get { return RC.GetStr("HAND_TOOL"); } }
        /// <summary>
        /// HAND_TOOL and HAND_TOOL1 are two different keys. The trailing digit is part of the
        /// literal, so the two properties never return the result for the same key.
        /// </summary>
        [NotNull]
        public static string HAND_TOOL1 { get { return RC.GetStr("HAND_TOOL1"); } }
        [NotNull]
        public static string HAWAII { get { return RC.GetStr("HAWAII"); } }
        [NotNull]
        public static string HELP { get { return RC.GetStr("HELP"); } }
        [NotNull]
        public static string HEREFORDSHIRE { get { return RC.GetStr("HEREFORDSHIRE"); } }
        [NotNull]
        public static string HERTFORDSHIRE { get { return RC.GetStr("HERTFORDSHIRE"); } }
        [NotNull]
        public static string HIDDEN_SEARCH { get { return RC.GetStr("HIDDEN_SEARCH"); } }
        [NotNull]
        public static string HIDE { get { return RC.GetStr("HIDE"); } }
        [NotNull]
        public static string HIDE_ANNOTATIONS { get { return RC.GetStr("HIDE_ANNOTATIONS"); } }
        [NotNull]
        public static string HORIZONTAL_ALIGNMENT { get { return RC.GetStr("HORIZONTAL_ALIGNMENT"); } }
        [NotNull]
        public static string HOURS_INITIAL_CAP { get { return RC.GetStr("HOURS_INITIAL_CAP"); } }
        /// <summary>
        /// HOW_TO_OBTAIN_CD_KEY is a one-argument method like FILE_FILENAME_DOESNT_EXIST, and arg0
        /// follows the key in the call to RC.GetStr.
        /// </summary>
        [NotNull]
        public static string HOW_TO_OBTAIN_CD_KEY([NotNull] object arg0)
        {
            return RC.GetStr("HOW_TO_OBTAIN_CD_KEY", arg0);
        }
        [NotNull]
        public static string HTML_FIELD_MISSING { get { return RC.GetStr("HTML_FIELD_MISSING"); } }
        [NotNull]
        public static string I_ALREADY_HAVE_AN_VELMERO { get { return RC.GetStr("I_ALREADY_HAVE_AN_VELMERO"); } }
        [NotNull]
        public static string I_DON_T_HAVE_AN_VELMERO { get { return RC.GetStr("I_DON_T_HAVE_AN_VELMERO"); } }
        /// <summary>
        /// I_GNORE_ALL is spelled this way in both the member name and the key, and it is separate
        /// from the IGNORE key at the end of this part. Callers of one never get the other's
        /// result.
        /// </summary>
        [NotNull]
        public static string I_GNORE_ALL { get { return RC.GetStr("I_GNORE_ALL"); } }
        [NotNull]
        public static string I_HAVE_READ_AND_UNDERSTAND { get { return RC.GetStr("I_HAVE_READ_AND_UNDERSTAND"); } }
        [NotNull]
        public static string IDAHO { get { return RC.GetStr("IDAHO"); } }
        [NotNull]
        public static string IDS_ADDRESS { get { return RC.GetStr("IDS_ADDRESS"); } }
        [NotNull]
        public static string IDS_COMPANY { get { return RC.GetStr("IDS_COMPANY"); } }
        /// <summary>
        /// The other IDS_* entries are properties, but IDS_COMPANY_LOGO_PLACEHOLDER takes a value,
        /// so it is a method and is called with parentheses and one argument.
        /// </summary>
        [NotNull]
        public static string IDS_COMPANY_LOGO_PLACEHOLDER([NotNull] object arg0)
        {
            return RC.GetStr("IDS_COMPANY_LOGO_PLACEHOLDER", arg0);
        }
        [NotNull]
        public static string IDS_E_DASH_MAIL { get { return RC.GetStr("IDS_E_DASH_MAIL"); } }
        [NotNull]
        public static string IDS_ESTIMATOR { get { return RC.GetStr("IDS_ESTIMATOR"); } }
        [NotNull]
        public static string IDS_PHONE { get { return RC.GetStr("IDS_PHONE"); } }
        [NotNull]
        public static string IDS_POSITION { get { return RC.GetStr("IDS_POSITION"); } }
        [NotNull]
        public static string IF_YOU_DO_NOT_HAVE_A_PRODUCT { get { return RC.GetStr("IF_YOU_DO_NOT_HAVE_A_PRODUCT"); } }
        /// <summary>
        /// Member names must stay unique across all partial declarations of RS, because the
        /// compiler merges them into one class. Declaring a second IGNORE in another part fails to
        /// compile.
        /// </summary>
        [NotNull]
        public static string IGNORE { get { return RC.GetStr("IGNORE"); } }
    }
}
