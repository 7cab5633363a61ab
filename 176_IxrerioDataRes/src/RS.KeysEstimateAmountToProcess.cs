/*
 * Exposes named, read-only static string properties on the partial class RS. Each getter passes
 * RC.GetStr a string key spelled exactly like the property's own name and returns that call's
 * result unchanged. The class has no fields and caches nothing, so each read makes a fresh call
 * and no call order or setup is needed on this side. Callers reach the values as RS.NAME without
 * creating an instance. Because RS is partial, every property name here must be unique across the
 * whole class, or the compiler rejects the duplicate.
 */
namespace Ixrerio.Data.Res {
    public static partial class RS {
        /// <summary>
        /// The key is a hand-written literal, not derived from the property name. Renaming
        /// ESTIMATE_AMOUNT changes only what callers write; the getter still asks RC.GetStr for
        /// "ESTIMATE_AMOUNT" until the literal is edited too. A typo in either spelling compiles
        /// without complaint, so both must be kept matching by hand.
        /// </summary>
        [Core.Sys.NotNull] public static string ESTIMATE_AMOUNT{get{return RC.GetStr("ESTIMATE_AMOUNT");}}
        /// <summary>
        /// The Core.Sys.NotNull attribute sits on the declaration, but the getter itself neither
        /// checks nor replaces what RC.GetStr returns. Whatever comes back from the call is exactly
        /// what the caller receives.
        /// </summary>
        [Core.Sys.NotNull] public static string ESTIMATE_LINK{get{return RC.GetStr("ESTIMATE_LINK");}}
        /// <summary>
        /// The digit suffix is part of the key, so POLICY_TYPE2 asks for "POLICY_TYPE2" and never
        /// "POLICY_TYPE". Nothing in this code falls back from a numbered key to an unnumbered one,
        /// or the reverse.
        /// </summary>
        [Core.Sys.NotNull] public static string POLICY_TYPE2{get{return RC.GetStr("POLICY_TYPE2");}}
        [Core.Sys.NotNull] public static string APPLY_DEDUCTIBLE1{get{return RC.GetStr("APPLY_DEDUCTIBLE1");}}
        [Core.Sys.NotNull] public static string SKETCH1{get{return RC.GetStr("SKETCH1");}}
        [Core.Sys.NotNull] public static string LEVEL{get{return RC.GetStr("LEVEL");}}
        [Core.Sys.NotNull] public static string ADD_TO_SKETCH{get{return RC.GetStr("ADD_TO_SKETCH");}}
        /// <summary>
        /// Since nothing is stored, a loop that reads RS.HOURS 1,000 times makes 1,000 separate
        /// RC.GetStr("HOURS") calls. A caller that needs the value repeatedly can read it once into
        /// a local.
        /// </summary>
        [Core.Sys.NotNull] public static string HOURS{get{return RC.GetStr("HOURS");}}
        [Core.Sys.NotNull] public static string EXPENSE_AMOUNT{get{return RC.GetStr("EXPENSE_AMOUNT");}}
        [Core.Sys.NotNull] public static string MILES{get{return RC.GetStr("MILES");}}
        [Core.Sys.NotNull] public static string PERSONAL_CAR{get{return RC.GetStr("PERSONAL_CAR");}}
        [Core.Sys.NotNull] public static string PAID_BY_EMPLOYEE{get{return RC.GetStr("PAID_BY_EMPLOYEE");}}
        [Core.Sys.NotNull] public static string MILEAGE_NO_CHARGE{get{return RC.GetStr("MILEAGE_NO_CHARGE");}}
        [Core.Sys.NotNull] public static string MILEAGE_PRORATED{get{return RC.GetStr("MILEAGE_PRORATED");}}
        /// <summary>
        /// NONE1 and SELECT_NONE further down are unrelated keys as far as this code goes, and each
        /// makes its own lookup.
        /// </summary>
        [Core.Sys.NotNull] public static string NONE1{get{return RC.GetStr("NONE1");}}
        [Core.Sys.NotNull] public static string WORK_TYPE{get{return RC.GetStr("WORK_TYPE");}}
        [Core.Sys.NotNull] public static string REGISTER_WITH_LORDEVEX{get{return RC.GetStr("REGISTER_WITH_LORDEVEX");}}
        [Core.Sys.NotNull] public static string YOU_HAVE_NOT_YET_REGISTERED{get{return RC.GetStr("YOU_HAVE_NOT_YET_REGISTERED");}}
        /// <summary>
        /// The identifier and the key match character for character, underscores included.
        /// RC.GetStr receives exactly "DON_T_ASK_ME_AGAIN" and nothing else.
        /// </summary>
        [Core.Sys.NotNull] public static string DON_T_ASK_ME_AGAIN{get{return RC.GetStr("DON_T_ASK_ME_AGAIN");}}
        [Core.Sys.NotNull] public static string PROVINCE{get{return RC.GetStr("PROVINCE");}}
        [Core.Sys.NotNull] public static string REDUCTION_RATES{get{return RC.GetStr("REDUCTION_RATES");}}
        [Core.Sys.NotNull] public static string EXCLUDING_SPECIALTY_TRADES{get{return RC.GetStr("EXCLUDING_SPECIALTY_TRADES");}}
        [Core.Sys.NotNull] public static string UNIFORM_REDUCTION{get{return RC.GetStr("UNIFORM_REDUCTION");}}
        [Core.Sys.NotNull] public static string LABOR_RATES{get{return RC.GetStr("LABOR_RATES");}}
        /// <summary>
        /// The trade suffix belongs to the key string itself, so "PLUMBING_PLM" is looked up whole.
        /// No part of the name is split off or treated separately here.
        /// </summary>
        [Core.Sys.NotNull] public static string PLUMBING_PLM{get{return RC.GetStr("PLUMBING_PLM");}}
        [Core.Sys.NotNull] public static string ELECTRICAL_ELE{get{return RC.GetStr("ELECTRICAL_ELE");}}
        [Core.Sys.NotNull] public static string HEAT_VENT_AMP_AIR{get{return RC.GetStr("HEAT_VENT_AMP_AIR");}}
        [Core.Sys.NotNull] public static string ENTER_CLAIM_NUMBER{get{return RC.GetStr("ENTER_CLAIM_NUMBER");}}
        [Core.Sys.NotNull] public static string CLAIMNUMBER{get{return RC.GetStr("CLAIMNUMBER");}}
        [Core.Sys.NotNull] public static string COMPANY_NAME{get{return RC.GetStr("COMPANY_NAME");}}
        [Core.Sys.NotNull] public static string IMAGE{get{return RC.GetStr("IMAGE");}}
        [Core.Sys.NotNull] public static string PRICE_LIST_FILTER_EDITOR{get{return RC.GetStr("PRICE_LIST_FILTER_EDITOR");}}
        [Core.Sys.NotNull] public static string VIEW1{get{return RC.GetStr("VIEW1");}}
        [Core.Sys.NotNull] public static string MAX_DEPRECIATION1{get{return RC.GetStr("MAX_DEPRECIATION1");}}
        [Core.Sys.NotNull] public static string IGNORE_DEPRECIATIONS_UNDER{get{return RC.GetStr("IGNORE_DEPRECIATIONS_UNDER");}}
        /// <summary>
        /// DUPLICATE_PRICE_LIST, DUPLICATE and COPY are three independent keys. Changing the text
        /// behind one of them through RC.GetStr has no effect on the others in this code.
        /// </summary>
        [Core.Sys.NotNull] public static string DUPLICATE_PRICE_LIST{get{return RC.GetStr("DUPLICATE_PRICE_LIST");}}
        [Core.Sys.NotNull] public static string NEW_PRICE_LIST_NAME{get{return RC.GetStr("NEW_PRICE_LIST_NAME");}}
        [Core.Sys.NotNull] public static string ITEMS_TO_COPY{get{return RC.GetStr("ITEMS_TO_COPY");}}
        [Core.Sys.NotNull] public static string SELECT_NONE{get{return RC.GetStr("SELECT_NONE");}}
        [Core.Sys.NotNull] public static string REMOVE_IF_NOT_USED{get{return RC.GetStr("REMOVE_IF_NOT_USED");}}
        [Core.Sys.NotNull] public static string COMPONENTS{get{return RC.GetStr("COMPONENTS");}}
        [Core.Sys.NotNull] public static string SUPPORTING_EVENTS{get{return RC.GetStr("SUPPORTING_EVENTS");}}
        [Core.Sys.NotNull] public static string SKETCH_ITEM_EDITOR{get{return RC.GetStr("SKETCH_ITEM_EDITOR");}}
        [Core.Sys.NotNull] public static string ATTACH_TYPE{get{return RC.GetStr("ATTACH_TYPE");}}
        [Core.Sys.NotNull] public static string DOOR1{get{return RC.GetStr("DOOR1");}}
        /// <summary>
        /// STYLE and STYLE1 are two distinct keys, "STYLE" and "STYLE1". A caller picks one by
        /// choosing the property, and neither getter consults the other.
        /// </summary>
        [Core.Sys.NotNull] public static string STYLE{get{return RC.GetStr("STYLE");}}
        [Core.Sys.NotNull] public static string DOUBLE_DOOR{get{return RC.GetStr("DOUBLE_DOOR");}}
        [Core.Sys.NotNull] public static string WINDOW1{get{return RC.GetStr("WINDOW1");}}
        [Core.Sys.NotNull] public static string STYLE1{get{return RC.GetStr("STYLE1");}}
        [Core.Sys.NotNull] public static string FLOORING{get{return RC.GetStr("FLOORING");}}
        [Core.Sys.NotNull] public static string ROOF{get{return RC.GetStr("ROOF");}}
        [Core.Sys.NotNull] public static string WASTE1{get{return RC.GetStr("WASTE1");}}
        [Core.Sys.NotNull] public static string ROUNDING{get{return RC.GetStr("ROUNDING");}}
        [Core.Sys.NotNull] public static string PLACEMENT{get{return RC.GetStr("PLACEMENT");}}
        [Core.Sys.NotNull] public static string PROJECT_INFORMATION{get{return RC.GetStr("PROJECT_INFORMATION");}}
        /// <summary>
        /// The leading underscore is kept in the key, so this property asks for "_COMPANY". It is a
        /// different lookup from COMPANY_NAME above.
        /// </summary>
        [Core.Sys.NotNull] public static string _COMPANY{get{return RC.GetStr("_COMPANY");}}
        [Core.Sys.NotNull] public static string CREATED1{get{return RC.GetStr("CREATED1");}}
        [Core.Sys.NotNull] public static string LAST_MODIFIED1{get{return RC.GetStr("LAST_MODIFIED1");}}
        [Core.Sys.NotNull] public static string LATITUDE1{get{return RC.GetStr("LATITUDE1");}}
        [Core.Sys.NotNull] public static string LONGITUDE1{get{return RC.GetStr("LONGITUDE1");}}
        [Core.Sys.NotNull] public static string ASSIGNMENT{get{return RC.GetStr("ASSIGNMENT");}}
        /// <summary>
        /// ID2 and STATUS2 follow the same rule as the other numbered properties. The full name,
        /// digit included, is the only key requested.
        /// </summary>
        [Core.Sys.NotNull] public static string ID2{get{return RC.GetStr("ID2");}}
        [Core.Sys.NotNull] public static string STATUS2{get{return RC.GetStr("STATUS2");}}
        [Core.Sys.NotNull] public static string PROJECT_NOTES{get{return RC.GetStr("PROJECT_NOTES");}}
        [Core.Sys.NotNull] public static string TEST1{get{return RC.GetStr("TEST1");}}
        [Core.Sys.NotNull] public static string MOVE_OR_RESIZE_EXISTING{get{return RC.GetStr("MOVE_OR_RESIZE_EXISTING");}}
        [Core.Sys.NotNull] public static string REMOVE_ANNOTATION{get{return RC.GetStr("REMOVE_ANNOTATION");}}
        [Core.Sys.NotNull] public static string CLEAR_ALL_ANNOTATIONS{get{return RC.GetStr("CLEAR_ALL_ANNOTATIONS");}}
        [Core.Sys.NotNull] public static string UNDO_THE_LAST_OPERATION{get{return RC.GetStr("UNDO_THE_LAST_OPERATION");}}
        [Core.Sys.NotNull] public static string REDO_THE_LAST_OPERATION_UNDONE{get{return RC.GetStr("REDO_THE_LAST_OPERATION_UNDONE");}}
        [Core.Sys.NotNull] public static string ADD_A_LINE_TO_THE_IMAGE{get{return RC.GetStr("ADD_A_LINE_TO_THE_IMAGE");}}
        [Core.Sys.NotNull] public static string ADD_A_RECTANGLE_TO_THE_IMAGE{get{return RC.GetStr("ADD_A_RECTANGLE_TO_THE_IMAGE");}}
        [Core.Sys.NotNull] public static string ADD_AN_ELLIPSE_TO_THE_IMAGE{get{return RC.GetStr("ADD_AN_ELLIPSE_TO_THE_IMAGE");}}
        [Core.Sys.NotNull] public static string ADD_TEXT_TO_THE_IMAGE{get{return RC.GetStr("ADD_TEXT_TO_THE_IMAGE");}}
        /// <summary>
        /// AA and ABC work like every other property here: the literal is passed unchanged and the
        /// result is returned without further processing.
        /// </summary>
        [Core.Sys.NotNull] public static string AA{get{return RC.GetStr("AA");}}
        [Core.Sys.NotNull] public static string ABC{get{return RC.GetStr("ABC");}}
        [Core.Sys.NotNull] public static string ADD_LINE{get{return RC.GetStr("ADD_LINE");}}
        [Core.Sys.NotNull] public static string ADD_ARROW{get{return RC.GetStr("ADD_ARROW");}}
        [Core.Sys.NotNull] public static string ADD_ELLIPSE{get{return RC.GetStr("ADD_ELLIPSE");}}
        [Core.Sys.NotNull] public static string ADD_RECTANGLE{get{return RC.GetStr("ADD_RECTANGLE");}}
        [Core.Sys.NotNull] public static string ADD_TEXT{get{return RC.GetStr("ADD_TEXT");}}
        /// <summary>
        /// Like all getters in this class, this one has no side effects of its own. Any cost or
        /// failure comes only from the single RC.GetStr call it makes.
        /// </summary>
        [Core.Sys.NotNull] public static string MULTI_ECS_DOWNLOAD{get{return RC.GetStr("MULTI_ECS_DOWNLOAD");}}
        [Core.Sys.NotNull] public static string NEW_PROJECT{get{return RC.GetStr("NEW_PROJECT");}}
        [Core.Sys.NotNull] public static string PROJECT2{get{return RC.GetStr("PROJECT2");}}
        [Core.Sys.NotNull] public static string LABEL1{get{return RC.GetStr("LABEL1");}}
        [Core.Sys.NotNull] public static string IMPORT_SETTINGS{get{return RC.GetStr("IMPORT_SETTINGS");}}
        [Core.Sys.NotNull] public static string PROFILE_RESTRICTIONS_FOR{get{return RC.GetStr("PROFILE_RESTRICTIONS_FOR");}}
        [Core.Sys.NotNull] public static string NO_RESTRICTIONS{get{return RC.GetStr("NO_RESTRICTIONS");}}
        [Core.Sys.NotNull] public static string RESTRICT_TO_PROFILE{get{return RC.GetStr("RESTRICT_TO_PROFILE");}}
        [Core.Sys.NotNull] public static string ALLOW_TEMPLATE_TO_BE_USED_BY{get{return RC.GetStr("ALLOW_TEMPLATE_TO_BE_USED_BY");}}
        [Core.Sys.NotNull] public static string LOCATION_RESTRICTIONS_FOR{get{return RC.GetStr("LOCATION_RESTRICTIONS_FOR");}}
        [Core.Sys.NotNull] public static string RESTRICT_TO_LOCATION{get{return RC.GetStr("RESTRICT_TO_LOCATION");}}
        [Core.Sys.NotNull] public static string EXPORT_TEMPLATES{get{return RC.GetStr("EXPORT_TEMPLATES");}}
        [Core.Sys.NotNull] public static string EXPORT_REPORT{get{return RC.GetStr("EXPORT_REPORT");}}
        /// <summary>
        /// The key string is whatever the identifier spells, with no lowercasing, trimming or
        /// prefixing applied before the call.
        /// </summary>
        [Core.Sys.NotNull] public static string JALTEREL_TOKENS{get{return RC.GetStr("JALTEREL_TOKENS");}}
        [Core.Sys.NotNull] public static string COPY{get{return RC.GetStr("COPY");}}
        [Core.Sys.NotNull] public static string ESTIMATE1{get{return RC.GetStr("ESTIMATE1");}}
        [Core.Sys.NotNull] public static string PROJECT_SEARCH{get{return RC.GetStr("PROJECT_SEARCH");}}
        [Core.Sys.NotNull] public static string PASSWORD1{get{return RC.GetStr("PASSWORD1");}}
        [Core.Sys.NotNull] public static string MODIFIED1{get{return RC.GetStr("MODIFIED1");}}
        [Core.Sys.NotNull] public static string SALES_TAXES_MODIFIED{get{return RC.GetStr("SALES_TAXES_MODIFIED");}}
        [Core.Sys.NotNull] public static string ARCHIVED{get{return RC.GetStr("ARCHIVED");}}
        [Core.Sys.NotNull] public static string COLLECTED{get{return RC.GetStr("COLLECTED");}}
        [Core.Sys.NotNull] public static string SENT{get{return RC.GetStr("SENT");}}
        [Core.Sys.NotNull] public static string READ_ONLY{get{return RC.GetStr("READ_ONLY");}}
        [Core.Sys.NotNull] public static string PRICE_LIST_FILTERS{get{return RC.GetStr("PRICE_LIST_FILTERS");}}
        /// <summary>
        /// OPEN1 follows the numbered-key rule: RC.GetStr receives "OPEN1", never "OPEN".
        /// </summary>
        [Core.Sys.NotNull] public static string OPEN1{get{return RC.GetStr("OPEN1");}}
        [Core.Sys.NotNull] public static string DUPLICATE{get{return RC.GetStr("DUPLICATE");}}
        [Core.Sys.NotNull] public static string PRICE_LIST_PROTECTION{get{return RC.GetStr("PRICE_LIST_PROTECTION");}}
        [Core.Sys.NotNull] public static string COMPARE_MERGE{get{return RC.GetStr("COMPARE_MERGE");}}
        [Core.Sys.NotNull] public static string PRICE_LIST_AUDIT1{get{return RC.GetStr("PRICE_LIST_AUDIT1");}}
        [Core.Sys.NotNull] public static string FREQUENTLY_USED_ITEMS{get{return RC.GetStr("FREQUENTLY_USED_ITEMS");}}
        [Core.Sys.NotNull] public static string UNIT_PRICES1{get{return RC.GetStr("UNIT_PRICES1");}}
        [Core.Sys.NotNull] public static string COMPONENT_PRICES{get{return RC.GetStr("COMPONENT_PRICES");}}
        [Core.Sys.NotNull] public static string PRINT_PRICE_LIST{get{return RC.GetStr("PRINT_PRICE_LIST");}}
        [Core.Sys.NotNull] public static string PROJECT_FILTER{get{return RC.GetStr("PROJECT_FILTER");}}
        [Core.Sys.NotNull] public static string PROJECT_TYPES{get{return RC.GetStr("PROJECT_TYPES");}}
        [Core.Sys.NotNull] public static string ESTIMATES{get{return RC.GetStr("ESTIMATES");}}
        [Core.Sys.NotNull] public static string ASSIGNMENTS{get{return RC.GetStr("ASSIGNMENTS");}}
        [Core.Sys.NotNull] public static string VALUATIONS{get{return RC.GetStr("VALUATIONS");}}
        /// <summary>
        /// A digit inside the name is legal because it does not lead the identifier. The key passed
        /// on is the full "VALUATIONS_360VALUE".
        /// </summary>
        [Core.Sys.NotNull] public static string VALUATIONS_360VALUE{get{return RC.GetStr("VALUATIONS_360VALUE");}}
        [Core.Sys.NotNull] public static string FEMA_FLOOD{get{return RC.GetStr("FEMA_FLOOD");}}
        [Core.Sys.NotNull] public static string UPLOADED{get{return RC.GetStr("UPLOADED");}}
        [Core.Sys.NotNull] public static string DATE_RANGE{get{return RC.GetStr("DATE_RANGE");}}
        [Core.Sys.NotNull] public static string PAST{get{return RC.GetStr("PAST");}}
        [Core.Sys.NotNull] public static string DAYS{get{return RC.GetStr("DAYS");}}
        /// <summary>
        /// The leading underscore is again part of the key, so "_ALTERNATE" is what RC.GetStr
        /// receives.
        /// </summary>
        [Core.Sys.NotNull] public static string _ALTERNATE{get{return RC.GetStr("_ALTERNATE");}}
        [Core.Sys.NotNull] public static string CLICK_HERE_FOR_MORE_DETAILS{get{return RC.GetStr("CLICK_HERE_FOR_MORE_DETAILS");}}
        [Core.Sys.NotNull] public static string SECURITY_GROUP_SETUP{get{return RC.GetStr("SECURITY_GROUP_SETUP");}}
        [Core.Sys.NotNull] public static string DESELECT_ALL{get{return RC.GetStr("DESELECT_ALL");}}
        [Core.Sys.NotNull] public static string SECURITY_GROUP_SMARTLIST{get{return RC.GetStr("SECURITY_GROUP_SMARTLIST");}}
        /// <summary>
        /// Uppercase NOT is an ordinary identifier in C#, so it needs no @ prefix. Its key is
        /// simply "NOT".
        /// </summary>
        [Core.Sys.NotNull] public static string NOT{get{return RC.GetStr("NOT");}}
        [Core.Sys.NotNull] public static string LINE_ITEM_TAGS{get{return RC.GetStr("LINE_ITEM_TAGS");}}
        [Core.Sys.NotNull] public static string TAG_NAME{get{return RC.GetStr("TAG_NAME");}}
        [Core.Sys.NotNull] public static string TAG_TYPE{get{return RC.GetStr("TAG_TYPE");}}
        [Core.Sys.NotNull] public static string PICK_LIST{get{return RC.GetStr("PICK_LIST");}}
        [Core.Sys.NotNull] public static string FENDANEX_ID1{get{return RC.GetStr("FENDANEX_ID1");}}
        [Core.Sys.NotNull] public static string USER_ROLES_INFORMATION{get{return RC.GetStr("USER_ROLES_INFORMATION");}}
        /// <summary>
        /// The trailing _S is part of the key, the same as in ADD_NOTE_S further down. Dropping it
        /// from either the identifier or the literal would make the two spellings stop matching.
        /// </summary>
        [Core.Sys.NotNull] public static string SECURITY_GROUPS_S{get{return RC.GetStr("SECURITY_GROUPS_S");}}
        [Core.Sys.NotNull] public static string ROLES{get{return RC.GetStr("ROLES");}}
        [Core.Sys.NotNull] public static string CATEGORY1{get{return RC.GetStr("CATEGORY1");}}
        [Core.Sys.NotNull] public static string SELECTOR1{get{return RC.GetStr("SELECTOR1");}}
        [Core.Sys.NotNull] public static string UPDATE_LIFE_EXPECTANCIES{get{return RC.GetStr("UPDATE_LIFE_EXPECTANCIES");}}
        [Core.Sys.NotNull] public static string DEPRECIATE_BY1{get{return RC.GetStr("DEPRECIATE_BY1");}}
        [Core.Sys.NotNull] public static string DO_NOT_CHANGE_AGE{get{return RC.GetStr("DO_NOT_CHANGE_AGE");}}
        [Core.Sys.NotNull] public static string DEPRECIATION_TYPE{get{return RC.GetStr("DEPRECIATION_TYPE");}}
        [Core.Sys.NotNull] public static string ALL_ITEMS{get{return RC.GetStr("ALL_ITEMS");}}
        /// <summary>
        /// ONLY_ITEMS_WITH_NO and ONLY_ITEMS_WITH_DEPRECIATION share a prefix but are separate
        /// keys. Nothing here combines them or builds one from the other.
        /// </summary>
        [Core.Sys.NotNull] public static string ONLY_ITEMS_WITH_NO{get{return RC.GetStr("ONLY_ITEMS_WITH_NO");}}
        [Core.Sys.NotNull] public static string ONLY_ITEMS_WITH_DEPRECIATION{get{return RC.GetStr("ONLY_ITEMS_WITH_DEPRECIATION");}}
        [Core.Sys.NotNull] public static string ACTIVITY_FACTORING{get{return RC.GetStr("ACTIVITY_FACTORING");}}
        [Core.Sys.NotNull] public static string FACTOR_BY{get{return RC.GetStr("FACTOR_BY");}}
        [Core.Sys.NotNull] public static string INCREASE{get{return RC.GetStr("INCREASE");}}
        [Core.Sys.NotNull] public static string DECREASE{get{return RC.GetStr("DECREASE");}}
        [Core.Sys.NotNull] public static string MAKE_CHANGES_TO{get{return RC.GetStr("MAKE_CHANGES_TO");}}
        [Core.Sys.NotNull] public static string SELECT1{get{return RC.GetStr("SELECT1");}}
        [Core.Sys.NotNull] public static string PAUSE_AND_VERIFY_EACH_ITEM{get{return RC.GetStr("PAUSE_AND_VERIFY_EACH_ITEM");}}
        [Core.Sys.NotNull] public static string LABOR_MINIMUM1{get{return RC.GetStr("LABOR_MINIMUM1");}}
        [Core.Sys.NotNull] public static string ROOM1{get{return RC.GetStr("ROOM1");}}
        /// <summary>
        /// Each OLD_/NEW_ property from here on makes its own call. Showing one old value and one
        /// new value side by side costs two RC.GetStr calls, for example "OLD_CATEGORY" and
        /// "NEW_CATEGORY".
        /// </summary>
        [Core.Sys.NotNull] public static string OLD_CATEGORY{get{return RC.GetStr("OLD_CATEGORY");}}
        [Core.Sys.NotNull] public static string NEW_CATEGORY{get{return RC.GetStr("NEW_CATEGORY");}}
        [Core.Sys.NotNull] public static string OLD_SELECTOR{get{return RC.GetStr("OLD_SELECTOR");}}
        [Core.Sys.NotNull] public static string NEW_SELECTOR{get{return RC.GetStr("NEW_SELECTOR");}}
        [Core.Sys.NotNull] public static string OLD_LIFE_EXPECTANCY{get{return RC.GetStr("OLD_LIFE_EXPECTANCY");}}
        [Core.Sys.NotNull] public static string NEW_LIFE_EXPECTANCY{get{return RC.GetStr("NEW_LIFE_EXPECTANCY");}}
        /// <summary>
        /// This key is looked up as one whole string. It is not assembled from DEPRECIATION_TYPE or
        /// PAUSE_AND_VERIFY_EACH_ITEM, even though the names overlap.
        /// </summary>
        [Core.Sys.NotNull] public static string DEPRECIATION_PAUSE_AND_VERIFY{get{return RC.GetStr("DEPRECIATION_PAUSE_AND_VERIFY");}}
        [Core.Sys.NotNull] public static string OLD_DEPRECIATION{get{return RC.GetStr("OLD_DEPRECIATION");}}
        [Core.Sys.NotNull] public static string NEW_DEPRECIATION{get{return RC.GetStr("NEW_DEPRECIATION");}}
        [Core.Sys.NotNull] public static string OLD_DEPRECIATION_TYPE{get{return RC.GetStr("OLD_DEPRECIATION_TYPE");}}
        [Core.Sys.NotNull] public static string NEW_DEPRECIATION_TYPE{get{return RC.GetStr("NEW_DEPRECIATION_TYPE");}}
        [Core.Sys.NotNull] public static string IGNORE_ITEM_DEPRECIATION{get{return RC.GetStr("IGNORE_ITEM_DEPRECIATION");}}
        [Core.Sys.NotNull] public static string ACTIVITY_TO_FACTOR{get{return RC.GetStr("ACTIVITY_TO_FACTOR");}}
        [Core.Sys.NotNull] public static string TAX_JOB_TYPE{get{return RC.GetStr("TAX_JOB_TYPE");}}
        [Core.Sys.NotNull] public static string OLD_JOB_TYPE{get{return RC.GetStr("OLD_JOB_TYPE");}}
        [Core.Sys.NotNull] public static string NEW_JOB_TYPE{get{return RC.GetStr("NEW_JOB_TYPE");}}
        [Core.Sys.NotNull] public static string ADD_NOTE_S{get{return RC.GetStr("ADD_NOTE_S");}}
        [Core.Sys.NotNull] public static string OLD_ATTRIBUTES{get{return RC.GetStr("OLD_ATTRIBUTES");}}
        [Core.Sys.NotNull] public static string NEW_ATTRIBUTES{get{return RC.GetStr("NEW_ATTRIBUTES");}}
        /// <summary>
        /// OLD_ATTRIBUTE and OLD_ATTRIBUTES are different keys, as are NEW_ATTRIBUTE and
        /// NEW_ATTRIBUTES. The trailing S selects a separate lookup rather than a plural form of
        /// the same one.
        /// </summary>
        [Core.Sys.NotNull] public static string OLD_ATTRIBUTE{get{return RC.GetStr("OLD_ATTRIBUTE");}}
        [Core.Sys.NotNull] public static string NEW_ATTRIBUTE{get{return RC.GetStr("NEW_ATTRIBUTE");}}
        [Core.Sys.NotNull] public static string RUNNING_GLOBAL_CHANGES{get{return RC.GetStr("RUNNING_GLOBAL_CHANGES");}}
        [Core.Sys.NotNull] public static string ADD_TAGS{get{return RC.GetStr("ADD_TAGS");}}
        [Core.Sys.NotNull] public static string REMOVE_TAGS{get{return RC.GetStr("REMOVE_TAGS");}}
        [Core.Sys.NotNull] public static string MODIFY_TAGS{get{return RC.GetStr("MODIFY_TAGS");}}
        [Core.Sys.NotNull] public static string OTHER_GLOBAL_CHANGES{get{return RC.GetStr("OTHER_GLOBAL_CHANGES");}}
        /// <summary>
        /// DO_NOT_CHANGE and DO_NOT_CHANGE_AGE are independent keys, and neither getter reads the
        /// other's result.
        /// </summary>
        [Core.Sys.NotNull] public static string DO_NOT_CHANGE{get{return RC.GetStr("DO_NOT_CHANGE");}}
        [Core.Sys.NotNull] public static string SET_PAID_WHEN_INCURRED{get{return RC.GetStr("SET_PAID_WHEN_INCURRED");}}
        [Core.Sys.NotNull] public static string UNSET_PAID_WHEN_INCURRED{get{return RC.GetStr("UNSET_PAID_WHEN_INCURRED");}}
        [Core.Sys.NotNull] public static string ACTIVITY_IMPORT{get{return RC.GetStr("ACTIVITY_IMPORT");}}
        [Core.Sys.NotNull] public static string ACTIVITIES{get{return RC.GetStr("ACTIVITIES");}}
        /// <summary>
        /// Like every other property in the class, this one returns RC.GetStr("PROCESS1") directly.
        /// Adding a property means writing a new getter whose literal matches its name exactly.
        /// </summary>
        [Core.Sys.NotNull] public static string PROCESS1{get{return RC.GetStr("PROCESS1");}}
    }
}
