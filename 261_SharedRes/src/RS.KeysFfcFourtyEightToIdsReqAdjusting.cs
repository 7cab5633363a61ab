/*
 * Exposes a set of text entries as static members of RS, each resolved by handing a fixed key
 * string to RC.GetStr. Read-only properties cover keys that take no values, and methods cover keys
 * that take one or two values, which they forward after the key in the order received. No member
 * here stores anything, so every read or call repeats the lookup. The only link between a member
 * and its entry is the string literal inside it, which in each case spells the member's own name.
 */
using Core.Sys.NoRes;
namespace Shared.Res
{
    public partial class RS {
        /// <summary>
        /// Every property below works this way: the getter passes its key literal to RC.GetStr with
        /// no further arguments and returns that result directly. Nothing is cached in a field, so
        /// two reads of FFC_FOURTY_EIGHT make two separate calls. The literal, not the property
        /// name, decides which entry is fetched. Renaming the property with a refactoring tool
        /// leaves the key unchanged, while editing the literal points the property at a different
        /// entry, so the two are kept spelled alike throughout.
        /// </summary>
        [NotNull] public static string FFC_FOURTY_EIGHT { get { return RC.GetStr("FFC_FOURTY_EIGHT"); } }
        [NotNull] public static string FFC_NINETEEN_TWO { get { return RC.GetStr("FFC_NINETEEN_TWO"); } }
        [NotNull] public static string FFC_SIX { get { return RC.GetStr("FFC_SIX"); } }
        [NotNull] public static string FFC_SIXTEEN { get { return RC.GetStr("FFC_SIXTEEN"); } }
        [NotNull] public static string FFC_TEN { get { return RC.GetStr("FFC_TEN"); } }
        [NotNull] public static string FFC_THIRTY_SIX { get { return RC.GetStr("FFC_THIRTY_SIX"); } }
        [NotNull] public static string FFC_TWELVE { get { return RC.GetStr("FFC_TWELVE"); } }
        [NotNull] public static string FFC_TWENTIFOUR { get { return RC.GetStr("FFC_TWENTIFOUR"); } }
        /// <summary>
        /// The key prefixes change here from FFC_ to FILE_ and others, but the mechanism is
        /// identical. RS does no grouping or lookup by prefix; each prefix is simply part of the
        /// literal.
        /// </summary>
        [NotNull] public static string FILE_DOES_NOT_EXIST { get { return RC.GetStr("FILE_DOES_NOT_EXIST"); } }
        [NotNull] public static string FILE_NOT_ASSIGNMENT { get { return RC.GetStr("FILE_NOT_ASSIGNMENT"); } }
        [NotNull] public static string FILE_NUMBER { get { return RC.GetStr("FILE_NUMBER"); } }
        [NotNull] public static string FILTER { get { return RC.GetStr("FILTER"); } }
        [NotNull] public static string FILTER_CLAIM_AMOUNT { get { return RC.GetStr("FILTER_CLAIM_AMOUNT"); } }
        [NotNull] public static string FILTER_VIEW_MAXIMUM { get { return RC.GetStr("FILTER_VIEW_MAXIMUM"); } }
        [NotNull] public static string FILTER_VIEW_MINIMUM { get { return RC.GetStr("FILTER_VIEW_MINIMUM"); } }
        [NotNull] public static string FILTER_VIEW_TITLE { get { return RC.GetStr("FILTER_VIEW_TITLE"); } }
        /// <summary>
        /// This is the first member that takes a value, so it is a method and callers write
        /// RS.FIRST_CORNER(x). The parameter is typed object, so any value fits; passing the int 2,
        /// for instance, boxes it and results in RC.GetStr("FIRST_CORNER", 2). The method body does
        /// no null check of its own, so whatever is passed, null included, reaches RC.GetStr
        /// unchanged.
        /// </summary>
        [NotNull] public static string FIRST_CORNER([NotNull] object arg0) { return RC.GetStr("FIRST_CORNER", arg0); }
        [NotNull] public static string FLASHING { get { return RC.GetStr("FLASHING"); } }
        [NotNull] public static string FLAT_SHED { get { return RC.GetStr("FLAT_SHED"); } }
        [NotNull] public static string FLOOR_LEVEL { get { return RC.GetStr("FLOOR_LEVEL"); } }
        [NotNull] public static string FLOORING_CUTS { get { return RC.GetStr("FLOORING_CUTS"); } }
        [NotNull] public static string FOR_BETTER_SUGGESTIONS { get { return RC.GetStr("FOR_BETTER_SUGGESTIONS"); } }
        [NotNull] public static string FORM_ACTION_COULD_NOT_COMPLETE_POOR_CONNECTION { get { return RC.GetStr("FORM_ACTION_COULD_NOT_COMPLETE_POOR_CONNECTION"); } }
        [NotNull] public static string FORM_INCOMPATIBLE_ERROR { get { return RC.GetStr("FORM_INCOMPATIBLE_ERROR"); } }
        [NotNull] public static string FORM_INCOMPATIBLE_PHOTOS_ERROR { get { return RC.GetStr("FORM_INCOMPATIBLE_PHOTOS_ERROR"); } }
        [NotNull] public static string FORM_PHOTOS { get { return RC.GetStr("FORM_PHOTOS"); } }
        [NotNull] public static string FORM_TITLE { get { return RC.GetStr("FORM_TITLE"); } }
        [NotNull] public static string FORMS { get { return RC.GetStr("FORMS"); } }
        /// <summary>
        /// C# does not allow a property and a method with the same name in one type, so this key
        /// can only be reached through the method. A caller must always supply a value to get its
        /// text.
        /// </summary>
        [NotNull] public static string FOUND_SIMILAR_ITEMS([NotNull] object arg0) { return RC.GetStr("FOUND_SIMILAR_ITEMS", arg0); }
        [NotNull] public static string FROM_LABEL { get { return RC.GetStr("FROM_LABEL"); } }
        [NotNull] public static string GABLE { get { return RC.GetStr("GABLE"); } }
        [NotNull] public static string GAMBREL { get { return RC.GetStr("GAMBREL"); } }
        [NotNull] public static string GENERAL { get { return RC.GetStr("GENERAL"); } }
        [NotNull] public static string GENERAL_FORM_ACTION { get { return RC.GetStr("GENERAL_FORM_ACTION"); } }
        [NotNull] public static string GENERAL_PROPERTY { get { return RC.GetStr("GENERAL_PROPERTY"); } }
        [NotNull] public static string GENERATE_WALLS { get { return RC.GetStr("GENERATE_WALLS"); } }
        [NotNull] public static string GENERATING_WALLS { get { return RC.GetStr("GENERATING_WALLS"); } }
        [NotNull] public static string GET_DIRECTIONS { get { return RC.GetStr("GET_DIRECTIONS"); } }
        [NotNull] public static string GETTING_STARTED { get { return RC.GetStr("GETTING_STARTED"); } }
        /// <summary>
        /// This method has the same one-value shape as FIRST_CORNER, yet its neighbour
        /// GLOBAL_CANT_DEL_PENDING_PROJ shares the GLOBAL_CANT_DEL_ prefix and is a property.
        /// Whether a key takes a value is therefore decided per member, not per prefix, and a
        /// caller has to check each signature.
        /// </summary>
        [NotNull] public static string GLOBAL_CANT_DEL_COMP_ASSIGNMENT([NotNull] object arg0) { return RC.GetStr("GLOBAL_CANT_DEL_COMP_ASSIGNMENT", arg0); }
        [NotNull] public static string GLOBAL_CANT_DEL_PENDING_PROJ { get { return RC.GetStr("GLOBAL_CANT_DEL_PENDING_PROJ"); } }
        [NotNull] public static string GLOBAL_DATA { get { return RC.GetStr("GLOBAL_DATA"); } }
        [NotNull] public static string GLOBAL_SYNC_DESCRIPTION { get { return RC.GetStr("GLOBAL_SYNC_DESCRIPTION"); } }
        [NotNull] public static string GRAND_TOTAL_SUMMARY { get { return RC.GetStr("GRAND_TOTAL_SUMMARY"); } }
        [NotNull] public static string GROUPED_ITEMS { get { return RC.GetStr("GROUPED_ITEMS"); } }
        /// <summary>
        /// The GRP_UI_ properties, running through GRP_UI_WALK_IN_CLOSET, form the longest run of
        /// one prefix here. They are independent members with no collection or index over them.
        /// Code that needs to pick one from a value must map that value to the property itself.
        /// </summary>
        [NotNull] public static string GRP_UI_ATTACHED_STRUCT { get { return RC.GetStr("GRP_UI_ATTACHED_STRUCT"); } }
        /// <summary>
        /// Digits and underscores inside a key, as in 1_5 here, belong to the literal and are
        /// passed as written. This code does not parse or split them.
        /// </summary>
        [NotNull] public static string GRP_UI_BATH_1_5 { get { return RC.GetStr("GRP_UI_BATH_1_5"); } }
        [NotNull] public static string GRP_UI_BATH_3Q { get { return RC.GetStr("GRP_UI_BATH_3Q"); } }
        [NotNull] public static string GRP_UI_BATH_FULL { get { return RC.GetStr("GRP_UI_BATH_FULL"); } }
        [NotNull] public static string GRP_UI_BATH_HALF { get { return RC.GetStr("GRP_UI_BATH_HALF"); } }
        [NotNull] public static string GRP_UI_BED { get { return RC.GetStr("GRP_UI_BED"); } }
        [NotNull] public static string GRP_UI_CARPORT { get { return RC.GetStr("GRP_UI_CARPORT"); } }
        [NotNull] public static string GRP_UI_DECK { get { return RC.GetStr("GRP_UI_DECK"); } }
        [NotNull] public static string GRP_UI_DEN { get { return RC.GetStr("GRP_UI_DEN"); } }
        [NotNull] public static string GRP_UI_DINING { get { return RC.GetStr("GRP_UI_DINING"); } }
        [NotNull] public static string GRP_UI_ENTRY { get { return RC.GetStr("GRP_UI_ENTRY"); } }
        [NotNull] public static string GRP_UI_GARAGE { get { return RC.GetStr("GRP_UI_GARAGE"); } }
        [NotNull] public static string GRP_UI_GREENHOUSE { get { return RC.GetStr("GRP_UI_GREENHOUSE"); } }
        [NotNull] public static string GRP_UI_HALL { get { return RC.GetStr("GRP_UI_HALL"); } }
        [NotNull] public static string GRP_UI_KITCHEN { get { return RC.GetStr("GRP_UI_KITCHEN"); } }
        [NotNull] public static string GRP_UI_LAUNDRY { get { return RC.GetStr("GRP_UI_LAUNDRY"); } }
        [NotNull] public static string GRP_UI_LIBRARY { get { return RC.GetStr("GRP_UI_LIBRARY"); } }
        [NotNull] public static string GRP_UI_LIVING { get { return RC.GetStr("GRP_UI_LIVING"); } }
        [NotNull] public static string GRP_UI_NON_ROOM { get { return RC.GetStr("GRP_UI_NON_ROOM"); } }
        [NotNull] public static string GRP_UI_NOOK { get { return RC.GetStr("GRP_UI_NOOK"); } }
        [NotNull] public static string GRP_UI_OUTDOOR_KITCHEN { get { return RC.GetStr("GRP_UI_OUTDOOR_KITCHEN"); } }
        [NotNull] public static string GRP_UI_PANTRY { get { return RC.GetStr("GRP_UI_PANTRY"); } }
        [NotNull] public static string GRP_UI_POOL { get { return RC.GetStr("GRP_UI_POOL"); } }
        [NotNull] public static string GRP_UI_PORCH { get { return RC.GetStr("GRP_UI_PORCH"); } }
        [NotNull] public static string GRP_UI_ROOF { get { return RC.GetStr("GRP_UI_ROOF"); } }
        [NotNull] public static string GRP_UI_SCREENED_LANAI { get { return RC.GetStr("GRP_UI_SCREENED_LANAI"); } }
        [NotNull] public static string GRP_UI_SPORT_COURT { get { return RC.GetStr("GRP_UI_SPORT_COURT"); } }
        [NotNull] public static string GRP_UI_STAIRCASE { get { return RC.GetStr("GRP_UI_STAIRCASE"); } }
        [NotNull] public static string GRP_UI_SUNROOM { get { return RC.GetStr("GRP_UI_SUNROOM"); } }
        [NotNull] public static string GRP_UI_UNFINISHED_ROOM { get { return RC.GetStr("GRP_UI_UNFINISHED_ROOM"); } }
        [NotNull] public static string GRP_UI_UNKNOWN { get { return RC.GetStr("GRP_UI_UNKNOWN"); } }
        [NotNull] public static string GRP_UI_UTIL { get { return RC.GetStr("GRP_UI_UTIL"); } }
        [NotNull] public static string GRP_UI_WALK_IN_CLOSET { get { return RC.GetStr("GRP_UI_WALK_IN_CLOSET"); } }
        /// <summary>
        /// GTA is both a key of its own and the prefix of the keys that follow, through GTA_TAXES.
        /// Each one is fetched by its full literal, so the bare key is not combined with or derived
        /// from the longer ones.
        /// </summary>
        [NotNull] public static string GTA { get { return RC.GetStr("GTA"); } }
        [NotNull] public static string GTA_ADJUSTMENT { get { return RC.GetStr("GTA_ADJUSTMENT"); } }
        [NotNull] public static string GTA_CALCULATIONS { get { return RC.GetStr("GTA_CALCULATIONS"); } }
        [NotNull] public static string GTA_COMPARABLE_ESTIMATES { get { return RC.GetStr("GTA_COMPARABLE_ESTIMATES"); } }
        [NotNull] public static string GTA_COMPARABLE_ESTIMATES_BEFORE_EXCESS { get { return RC.GetStr("GTA_COMPARABLE_ESTIMATES_BEFORE_EXCESS"); } }
        [NotNull] public static string GTA_EQUIPMENT { get { return RC.GetStr("GTA_EQUIPMENT"); } }
        [NotNull] public static string GTA_GRAND_TOTAL { get { return RC.GetStr("GTA_GRAND_TOTAL"); } }
        [NotNull] public static string GTA_HOUSEHOLD { get { return RC.GetStr("GTA_HOUSEHOLD"); } }
        [NotNull] public static string GTA_LABOR { get { return RC.GetStr("GTA_LABOR"); } }
        [NotNull] public static string GTA_MATERIAL { get { return RC.GetStr("GTA_MATERIAL"); } }
        [NotNull] public static string GTA_PERCENT_ADJUSTED { get { return RC.GetStr("GTA_PERCENT_ADJUSTED"); } }
        [NotNull] public static string GTA_SUBTOTAL { get { return RC.GetStr("GTA_SUBTOTAL"); } }
        [NotNull] public static string GTA_SUBTOTAL_AFTER_TAXES { get { return RC.GetStr("GTA_SUBTOTAL_AFTER_TAXES"); } }
        [NotNull] public static string GTA_TAXES { get { return RC.GetStr("GTA_TAXES"); } }
        [NotNull] public static string GUIDES { get { return RC.GetStr("GUIDES"); } }
        [NotNull] public static string HALF { get { return RC.GetStr("HALF"); } }
        [NotNull] public static string HALF_HIP { get { return RC.GetStr("HALF_HIP"); } }
        [NotNull] public static string HAS_INSPECTION_BEEN_PERFORMED { get { return RC.GetStr("HAS_INSPECTION_BEEN_PERFORMED"); } }
        [NotNull] public static string HEIGHT { get { return RC.GetStr("HEIGHT"); } }
        [NotNull] public static string HELP { get { return RC.GetStr("HELP"); } }
        [NotNull] public static string HELP_AND_FEEDBACK { get { return RC.GetStr("HELP_AND_FEEDBACK"); } }
        [NotNull] public static string HELP_CENTER { get { return RC.GetStr("HELP_CENTER"); } }
        [NotNull] public static string HELP_DOCUMENTATION { get { return RC.GetStr("HELP_DOCUMENTATION"); } }
        [NotNull] public static string HERES_WHAT_YOULL_NEED { get { return RC.GetStr("HERES_WHAT_YOULL_NEED"); } }
        [NotNull] public static string HIDE_FROM_REPORT { get { return RC.GetStr("HIDE_FROM_REPORT"); } }
        [NotNull] public static string HINT_EMAIL { get { return RC.GetStr("HINT_EMAIL"); } }
        [NotNull] public static string HINT_SEARCH_PRICE_LIST { get { return RC.GetStr("HINT_SEARCH_PRICE_LIST"); } }
        [NotNull] public static string HINT_SEARCH_PROJECTS { get { return RC.GetStr("HINT_SEARCH_PROJECTS"); } }
        [NotNull] public static string HINT_SEARCH_XACTCONTENTS { get { return RC.GetStr("HINT_SEARCH_XACTCONTENTS"); } }
        [NotNull] public static string HIP { get { return RC.GetStr("HIP"); } }
        [NotNull] public static string HIP_RIDGE { get { return RC.GetStr("HIP_RIDGE"); } }
        /// <summary>
        /// The three HIP_TYPE_UI_NAMES_ keys differ only in their final digit, 0 to 2. RS offers no
        /// indexer or array over them, so a caller holding a number must branch to the matching
        /// property. A value of 3 or a negative number has no member here.
        /// </summary>
        [NotNull] public static string HIP_TYPE_UI_NAMES_0 { get { return RC.GetStr("HIP_TYPE_UI_NAMES_0"); } }
        [NotNull] public static string HIP_TYPE_UI_NAMES_1 { get { return RC.GetStr("HIP_TYPE_UI_NAMES_1"); } }
        [NotNull] public static string HIP_TYPE_UI_NAMES_2 { get { return RC.GetStr("HIP_TYPE_UI_NAMES_2"); } }
        [NotNull] public static string HOMEOWNER { get { return RC.GetStr("HOMEOWNER"); } }
        [NotNull] public static string HOMEOWNER_ADJUSTMENT { get { return RC.GetStr("HOMEOWNER_ADJUSTMENT"); } }
        [NotNull] public static string HOMEOWNER_PRICE { get { return RC.GetStr("HOMEOWNER_PRICE"); } }
        /// <summary>
        /// The IDS_ADM_DATE_ properties, through IDS_ADM_DATE_RECEIVED, take no values. Any date
        /// shown with their text has to be joined by the caller, because nothing beyond the key is
        /// passed to RC.GetStr.
        /// </summary>
        [NotNull] public static string IDS_ADM_DATE_APPOINTMENT { get { return RC.GetStr("IDS_ADM_DATE_APPOINTMENT"); } }
        [NotNull] public static string IDS_ADM_DATE_CONTACTED { get { return RC.GetStr("IDS_ADM_DATE_CONTACTED"); } }
        [NotNull] public static string IDS_ADM_DATE_CONTENTS_COMPLETED { get { return RC.GetStr("IDS_ADM_DATE_CONTENTS_COMPLETED"); } }
        [NotNull] public static string IDS_ADM_DATE_ENTERED { get { return RC.GetStr("IDS_ADM_DATE_ENTERED"); } }
        [NotNull] public static string IDS_ADM_DATE_EST_ASSIGNED { get { return RC.GetStr("IDS_ADM_DATE_EST_ASSIGNED"); } }
        [NotNull] public static string IDS_ADM_DATE_EST_COMPLETED { get { return RC.GetStr("IDS_ADM_DATE_EST_COMPLETED"); } }
        [NotNull] public static string IDS_ADM_DATE_INSPECTED { get { return RC.GetStr("IDS_ADM_DATE_INSPECTED"); } }
        [NotNull] public static string IDS_ADM_DATE_JOB_BEGAN { get { return RC.GetStr("IDS_ADM_DATE_JOB_BEGAN"); } }
        [NotNull] public static string IDS_ADM_DATE_JOB_COMPLETED { get { return RC.GetStr("IDS_ADM_DATE_JOB_COMPLETED"); } }
        [NotNull] public static string IDS_ADM_DATE_JOB_CONTRACTED { get { return RC.GetStr("IDS_ADM_DATE_JOB_CONTRACTED"); } }
        [NotNull] public static string IDS_ADM_DATE_OF_LOSS { get { return RC.GetStr("IDS_ADM_DATE_OF_LOSS"); } }
        [NotNull] public static string IDS_ADM_DATE_PROJECTED_COMPLETE { get { return RC.GetStr("IDS_ADM_DATE_PROJECTED_COMPLETE"); } }
        [NotNull] public static string IDS_ADM_DATE_PROJECTED_START { get { return RC.GetStr("IDS_ADM_DATE_PROJECTED_START"); } }
        [NotNull] public static string IDS_ADM_DATE_RECEIVED { get { return RC.GetStr("IDS_ADM_DATE_RECEIVED"); } }
        /// <summary>
        /// The IDS_INPUT_STATUS_ properties, through IDS_INPUT_STATUS_UNANSWERED, are plain getters
        /// as well. Because each read calls RC.GetStr afresh, showing one of them in many places
        /// costs one lookup per read. Keeping the returned string in a local avoids repeating that
        /// lookup within a single step.
        /// </summary>
        [NotNull] public static string IDS_INPUT_STATUS_CU_EMPTY { get { return RC.GetStr("IDS_INPUT_STATUS_CU_EMPTY"); } }
        [NotNull] public static string IDS_INPUT_STATUS_DATE_OVER_TEN_YEARS_OLD { get { return RC.GetStr("IDS_INPUT_STATUS_DATE_OVER_TEN_YEARS_OLD"); } }
        [NotNull] public static string IDS_INPUT_STATUS_EMPTY { get { return RC.GetStr("IDS_INPUT_STATUS_EMPTY"); } }
        [NotNull] public static string IDS_INPUT_STATUS_FUTURE_DATE { get { return RC.GetStr("IDS_INPUT_STATUS_FUTURE_DATE"); } }
        [NotNull] public static string IDS_INPUT_STATUS_INCOMPLETE { get { return RC.GetStr("IDS_INPUT_STATUS_INCOMPLETE"); } }
        [NotNull] public static string IDS_INPUT_STATUS_INCOMPLETE_ADDRESS { get { return RC.GetStr("IDS_INPUT_STATUS_INCOMPLETE_ADDRESS"); } }
        [NotNull] public static string IDS_INPUT_STATUS_INVALID { get { return RC.GetStr("IDS_INPUT_STATUS_INVALID"); } }
        [NotNull] public static string IDS_INPUT_STATUS_NOT_FOUND { get { return RC.GetStr("IDS_INPUT_STATUS_NOT_FOUND"); } }
        [NotNull] public static string IDS_INPUT_STATUS_OUT_OF_SEQ { get { return RC.GetStr("IDS_INPUT_STATUS_OUT_OF_SEQ"); } }
        [NotNull] public static string IDS_INPUT_STATUS_SA_EMPTY { get { return RC.GetStr("IDS_INPUT_STATUS_SA_EMPTY"); } }
        [NotNull] public static string IDS_INPUT_STATUS_TIME_EMPTY { get { return RC.GetStr("IDS_INPUT_STATUS_TIME_EMPTY"); } }
        [NotNull] public static string IDS_INPUT_STATUS_UNANSWERED { get { return RC.GetStr("IDS_INPUT_STATUS_UNANSWERED"); } }
        /// <summary>
        /// The single object arg0 is the only value forwarded. If more than one piece of data is to
        /// appear, the caller has to combine them into that one object first, because this method
        /// neither splits nor formats what it receives.
        /// </summary>
        [NotNull] public static string IDS_POLICY_DATES([NotNull] object arg0) { return RC.GetStr("IDS_POLICY_DATES", arg0); }
        /// <summary>
        /// The number appears in the key literal only and is not passed as a value. arg0 is
        /// forwarded unchanged, so IDS_REQ_30_DAYS(45) still sends the key IDS_REQ_30_DAYS with 45
        /// after it. The same holds for IDS_REQ_500_DAYS.
        /// </summary>
        [NotNull] public static string IDS_REQ_30_DAYS([NotNull] object arg0) { return RC.GetStr("IDS_REQ_30_DAYS", arg0); }
        [NotNull] public static string IDS_REQ_500_DAYS([NotNull] object arg0) { return RC.GetStr("IDS_REQ_500_DAYS", arg0); }
        [NotNull] public static string IDS_REQ_ACT_SEL([NotNull] object arg0) { return RC.GetStr("IDS_REQ_ACT_SEL", arg0); }
        /// <summary>
        /// This is the first member with two values. The call forwards arg0 then arg1 in that
        /// order, so IDS_REQ_ADDRESS("a", "b") becomes RC.GetStr("IDS_REQ_ADDRESS", "a", "b"), and
        /// swapping the caller's arguments swaps what RC.GetStr receives. Both parameters are typed
        /// object and neither is checked here.
        /// </summary>
        [NotNull] public static string IDS_REQ_ADDRESS([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("IDS_REQ_ADDRESS", arg0, arg1); }
        [NotNull] public static string IDS_REQ_ADDRESS_CLIENT([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("IDS_REQ_ADDRESS_CLIENT", arg0, arg1); }
        /// <summary>
        /// The _SHORT variants take one value where their longer counterparts above take two. They
        /// are separate keys, and IDS_REQ_ADDRESS has no optional parameters, so the short form
        /// cannot be reached by passing fewer arguments to the longer method.
        /// </summary>
        [NotNull] public static string IDS_REQ_ADDRESS_CLIENT_SHORT([NotNull] object arg0) { return RC.GetStr("IDS_REQ_ADDRESS_CLIENT_SHORT", arg0); }
        [NotNull] public static string IDS_REQ_ADDRESS_SHORT([NotNull] object arg0) { return RC.GetStr("IDS_REQ_ADDRESS_SHORT", arg0); }
        /// <summary>
        /// From IDS_REQ_ADJ_FILE_NO onward, each IDS_REQ_ method takes exactly one value and
        /// forwards it after its own key, with no conversion or check in between.
        /// </summary>
        [NotNull] public static string IDS_REQ_ADJ_FILE_NO([NotNull] object arg0) { return RC.GetStr("IDS_REQ_ADJ_FILE_NO", arg0); }
        [NotNull] public static string IDS_REQ_ADJUSTER_ADDRESS([NotNull] object arg0) { return RC.GetStr("IDS_REQ_ADJUSTER_ADDRESS", arg0); }
        [NotNull] public static string IDS_REQ_ADJUSTER_FCN_NUMBER([NotNull] object arg0) { return RC.GetStr("IDS_REQ_ADJUSTER_FCN_NUMBER", arg0); }
        [NotNull] public static string IDS_REQ_ADJUSTER_PHONE_NUMBER([NotNull] object arg0) { return RC.GetStr("IDS_REQ_ADJUSTER_PHONE_NUMBER", arg0); }
        [NotNull] public static string IDS_REQ_ADJUSTER_SIGNATURE([NotNull] object arg0) { return RC.GetStr("IDS_REQ_ADJUSTER_SIGNATURE", arg0); }
        /// <summary>
        /// This is the last member declared here. It follows the same single-value forwarding as
        /// the other IDS_REQ_ methods and returns whatever RC.GetStr gives for its key with arg0.
        /// </summary>
        [NotNull] public static string IDS_REQ_ADJUSTING_COMPANY([NotNull] object arg0) { return RC.GetStr("IDS_REQ_ADJUSTING_COMPANY", arg0); }
    }
}
