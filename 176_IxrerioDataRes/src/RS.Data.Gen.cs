/*
 * Gives the rest of the program a fixed set of strings through static read-only properties of RS.
 * Each getter passes a string literal that matches its own name to RC.GetStr and returns whatever
 * that call gives back. No field or cache exists in RS, so every read is a new call, the class
 * keeps no state, and no property depends on another or on a call order within this code. Many
 * names differ only by a numeric suffix or an underscore, and each such name is a separate key.
 */
using Core.Sys;
using Core;
using Ixrerio.Data;
namespace Ixrerio.Data.Res	{
	public static partial class RS	{

#region  Autogen

        /// <summary>
        /// Every property follows this shape: an expression-bodied getter with a literal key and no
        /// other logic. The literal decides the lookup, not the property name. Renaming the
        /// property with a refactoring tool leaves the string unchanged, because string literals
        /// are not renamed with identifiers. Editing the literal silently points the property at a
        /// different key.
        /// </summary>
        [NotNull] public static string SELECTED_IMAGE_HAS_NO { get { return RC.GetStr("SELECTED_IMAGE_HAS_NO"); } }

        /// <summary>
        /// The getter does not test or change the result before returning it. The NotNull attribute
        /// records a promise to callers, but this code adds no null check of its own to back it.
        /// </summary>
        [NotNull] public static string VARIOUS_VALUES { get { return RC.GetStr("VARIOUS_VALUES"); } }

        /// <summary>
        /// This property and the next share a stem but pass different literals. They read
        /// independent entries, and changing the text for one has no effect on the other.
        /// </summary>
        [NotNull] public static string EXCLUDE_FROM_REPORTS { get { return RC.GetStr("EXCLUDE_FROM_REPORTS"); } }

        /// <summary>
        /// The trailing 1 is part of the key. The lookup uses "EXCLUDE_FROM_REPORTS1", not the
        /// unsuffixed key used just above.
        /// </summary>
        [NotNull] public static string EXCLUDE_FROM_REPORTS1 { get { return RC.GetStr("EXCLUDE_FROM_REPORTS1"); } }

        [NotNull] public static string SHOW_ANNOTATIONS { get { return RC.GetStr("SHOW_ANNOTATIONS"); } }

        [NotNull] public static string EXPORT_WITH_ANNOTATIONS { get { return RC.GetStr("EXPORT_WITH_ANNOTATIONS"); } }

        /// <summary>
        /// A suffix appears here even though this block has no unsuffixed COMMENTS property. The
        /// key must therefore exist under the exact text "COMMENTS1".
        /// </summary>
        [NotNull] public static string COMMENTS1 { get { return RC.GetStr("COMMENTS1"); } }

        [NotNull] public static string LANNERA_CHECK { get { return RC.GetStr("LANNERA_CHECK"); } }

        [NotNull] public static string PHASE { get { return RC.GetStr("PHASE"); } }

        [NotNull] public static string RETAIL_LABOR1 { get { return RC.GetStr("RETAIL_LABOR1"); } }

        [NotNull] public static string MARKET_CONDITIONS { get { return RC.GetStr("MARKET_CONDITIONS"); } }

        [NotNull] public static string REPLACE_PRICE1 { get { return RC.GetStr("REPLACE_PRICE1"); } }

        [NotNull] public static string NON_CONTRACTOR_SUPPLIED { get { return RC.GetStr("NON_CONTRACTOR_SUPPLIED"); } }

        [NotNull] public static string DETAILS { get { return RC.GetStr("DETAILS"); } }

        /// <summary>
        /// DEFINITION and DEFINITION1 further down are two separate keys, even though they are far
        /// apart in this list.
        /// </summary>
        [NotNull] public static string DEFINITION { get { return RC.GetStr("DEFINITION"); } }

        [NotNull] public static string INCLUDES { get { return RC.GetStr("INCLUDES"); } }

        [NotNull] public static string EXCLUDES { get { return RC.GetStr("EXCLUDES"); } }

        [NotNull] public static string QUALITY { get { return RC.GetStr("QUALITY"); } }

        [NotNull] public static string REFERENCE1 { get { return RC.GetStr("REFERENCE1"); } }

        [NotNull] public static string GREEN1 { get { return RC.GetStr("GREEN1"); } }

        [NotNull] public static string ASSEMBLY_INFO { get { return RC.GetStr("ASSEMBLY_INFO"); } }

        [NotNull] public static string COMPONENT_CODE { get { return RC.GetStr("COMPONENT_CODE"); } }

        [NotNull] public static string SUPPORTING_EVENTS1 { get { return RC.GetStr("SUPPORTING_EVENTS1"); } }

        /// <summary>
        /// The suffix here is "_1" with an underscore, unlike the plain digit suffixes elsewhere.
        /// "YIELD_DIRECT_YIELD_1" and "YIELD_DIRECT_YIELD1" would be two different keys.
        /// </summary>
        [NotNull] public static string YIELD_DIRECT_YIELD_1 { get { return RC.GetStr("YIELD_DIRECT_YIELD_1"); } }

        [NotNull] public static string DIRECT_YIELD { get { return RC.GetStr("DIRECT_YIELD"); } }

        [NotNull] public static string COMPONENT_PRICE { get { return RC.GetStr("COMPONENT_PRICE"); } }

        [NotNull] public static string YIELD { get { return RC.GetStr("YIELD"); } }

        /// <summary>
        /// The next property's key begins with this one's key. This does not matter, because the
        /// full literal is passed and one key is never read as part of another.
        /// </summary>
        [NotNull] public static string PRICE_PER_UNIT { get { return RC.GetStr("PRICE_PER_UNIT"); } }

        [NotNull] public static string PRICE_PER_UNIT_COMPONENT { get { return RC.GetStr("PRICE_PER_UNIT_COMPONENT"); } }

        [NotNull] public static string BASE_SERVICE_CHARGE { get { return RC.GetStr("BASE_SERVICE_CHARGE"); } }

        [NotNull] public static string APPORTION_SC { get { return RC.GetStr("APPORTION_SC"); } }

        [NotNull] public static string UPGRADE_ITEM_S { get { return RC.GetStr("UPGRADE_ITEM_S"); } }

        [NotNull] public static string LESS_ASSOCIATED_ITEM_S { get { return RC.GetStr("LESS_ASSOCIATED_ITEM_S"); } }

        /// <summary>
        /// Reads the suffixed entry, not the DEFINITION key passed near the top of the block.
        /// Callers choosing between the two get whatever each key holds.
        /// </summary>
        [NotNull] public static string DEFINITION1 { get { return RC.GetStr("DEFINITION1"); } }

        [NotNull] public static string SUPPORTING_EVENT_PERCENTAGE { get { return RC.GetStr("SUPPORTING_EVENT_PERCENTAGE"); } }

        [NotNull] public static string ITEM_SCENARIO { get { return RC.GetStr("ITEM_SCENARIO"); } }

        [NotNull] public static string STANDARD_ITEM { get { return RC.GetStr("STANDARD_ITEM"); } }

        [NotNull] public static string EXCLUDED_ITEM { get { return RC.GetStr("EXCLUDED_ITEM"); } }

        [NotNull] public static string REPLACES { get { return RC.GetStr("REPLACES"); } }

        [NotNull] public static string CHOOSE_ITEM { get { return RC.GetStr("CHOOSE_ITEM"); } }

        [NotNull] public static string REPLACED_BY { get { return RC.GetStr("REPLACED_BY"); } }

        [NotNull] public static string UPGRADE_ADD_ITEM { get { return RC.GetStr("UPGRADE_ADD_ITEM"); } }

        [NotNull] public static string DOWNGRADE_REMOVE_ITEM { get { return RC.GetStr("DOWNGRADE_REMOVE_ITEM"); } }

        /// <summary>
        /// The name is a phrase cut off after "THE", and the key is cut at the same point. The
        /// lookup uses this shortened text exactly as written, not the full phrase.
        /// </summary>
        [NotNull] public static string HINT_TO_BE_ABLE_TO_USE_THE { get { return RC.GetStr("HINT_TO_BE_ABLE_TO_USE_THE"); } }

        [NotNull] public static string APPLIES_TO1 { get { return RC.GetStr("APPLIES_TO1"); } }

        [NotNull] public static string REPORT_TIME_ONLY { get { return RC.GetStr("REPORT_TIME_ONLY"); } }

        [NotNull] public static string SCENARIO_NAME { get { return RC.GetStr("SCENARIO_NAME"); } }

        [NotNull] public static string PERMANENT_AMP_REPORTS { get { return RC.GetStr("PERMANENT_AMP_REPORTS"); } }

        [NotNull] public static string VIEW_LABOR_COMPONENT { get { return RC.GetStr("VIEW_LABOR_COMPONENT"); } }

        [NotNull] public static string PRICE1 { get { return RC.GetStr("PRICE1"); } }

        [NotNull] public static string UNITS { get { return RC.GetStr("UNITS"); } }

        /// <summary>
        /// The "_S_" stays in the key as written, so the entry must be stored under
        /// "WORKER_S_WAGE1".
        /// </summary>
        [NotNull] public static string WORKER_S_WAGE1 { get { return RC.GetStr("WORKER_S_WAGE1"); } }

        /// <summary>
        /// Suffix 2 is used even though no LABOR_BURDEN or LABOR_BURDEN1 property appears in this
        /// block. The key must match "LABOR_BURDEN2" exactly.
        /// </summary>
        [NotNull] public static string LABOR_BURDEN2 { get { return RC.GetStr("LABOR_BURDEN2"); } }

        [NotNull] public static string LABOR_OVERHEAD1 { get { return RC.GetStr("LABOR_OVERHEAD1"); } }

        [NotNull] public static string CONTRACTOR_SUPPLIED1 { get { return RC.GetStr("CONTRACTOR_SUPPLIED1"); } }

        /// <summary>
        /// This is a separate key from the unsuffixed NON_CONTRACTOR_SUPPLIED near the top, and it
        /// sits beside the suffixed CONTRACTOR_SUPPLIED1 just above.
        /// </summary>
        [NotNull] public static string NON_CONTRACTOR_SUPPLIED1 { get { return RC.GetStr("NON_CONTRACTOR_SUPPLIED1"); } }

        [NotNull] public static string TOTAL_MATERIAL { get { return RC.GetStr("TOTAL_MATERIAL"); } }

        [NotNull] public static string LENGTH1 { get { return RC.GetStr("LENGTH1"); } }

        [NotNull] public static string HEIGHT { get { return RC.GetStr("HEIGHT"); } }

        [NotNull] public static string OPENS_INTO { get { return RC.GetStr("OPENS_INTO"); } }

        [NotNull] public static string MODIFY_SUPPORTING_EVENTS { get { return RC.GetStr("MODIFY_SUPPORTING_EVENTS"); } }

        [NotNull] public static string PERCENT2 { get { return RC.GetStr("PERCENT2"); } }

        [NotNull] public static string SUPPORTING_EVENT_CODE { get { return RC.GetStr("SUPPORTING_EVENT_CODE"); } }

        [NotNull] public static string PRICE_NOTES { get { return RC.GetStr("PRICE_NOTES"); } }

        /// <summary>
        /// This is the shortest key in the block. Like the others, it is passed whole as "N_A",
        /// with the underscore included.
        /// </summary>
        [NotNull] public static string N_A { get { return RC.GetStr("N_A"); } }

        [NotNull] public static string REFERRAL_ASSIGNMENT { get { return RC.GetStr("REFERRAL_ASSIGNMENT"); } }

        [NotNull] public static string RECEIVER { get { return RC.GetStr("RECEIVER"); } }

        [NotNull] public static string REFERRAL_PROGRAM { get { return RC.GetStr("REFERRAL_PROGRAM"); } }

        [NotNull] public static string CONTACTS1 { get { return RC.GetStr("CONTACTS1"); } }

        [NotNull] public static string RETURN_COMPLETED_REFERRAL { get { return RC.GetStr("RETURN_COMPLETED_REFERRAL"); } }

        [NotNull] public static string APPEND_ESTIMATE_NOTES { get { return RC.GetStr("APPEND_ESTIMATE_NOTES"); } }

        [NotNull] public static string NOTES_INSTRUCTIONS_FOR { get { return RC.GetStr("NOTES_INSTRUCTIONS_FOR"); } }

        [NotNull] public static string ORDER { get { return RC.GetStr("ORDER"); } }

        [NotNull] public static string BASE { get { return RC.GetStr("BASE"); } }

        [NotNull] public static string RESULT { get { return RC.GetStr("RESULT"); } }

        [NotNull] public static string TAX_JOB { get { return RC.GetStr("TAX_JOB"); } }

        [NotNull] public static string EXCEPTIONS { get { return RC.GetStr("EXCEPTIONS"); } }

        [NotNull] public static string ITEMS_TO_TAX { get { return RC.GetStr("ITEMS_TO_TAX"); } }

        [NotNull] public static string ITEM_LIST { get { return RC.GetStr("ITEM_LIST"); } }

        [NotNull] public static string ITEM_LIST_CONTENTS { get { return RC.GetStr("ITEM_LIST_CONTENTS"); } }

        [NotNull] public static string SNAPSHOT_NAME { get { return RC.GetStr("SNAPSHOT_NAME"); } }

        /// <summary>
        /// Another name cut off mid-phrase, and its key ends at the same word "THE".
        /// </summary>
        [NotNull] public static string CREATE_A_QUICK_COPY_OF_THE { get { return RC.GetStr("CREATE_A_QUICK_COPY_OF_THE"); } }

        [NotNull] public static string VIEW_SNAPSHOT_LIST { get { return RC.GetStr("VIEW_SNAPSHOT_LIST"); } }

        [NotNull] public static string UNIT1 { get { return RC.GetStr("UNIT1"); } }

        [NotNull] public static string VIEW_SUPPORTING_EVENT { get { return RC.GetStr("VIEW_SUPPORTING_EVENT"); } }

        [NotNull] public static string RATE1 { get { return RC.GetStr("RATE1"); } }

        [NotNull] public static string SALES_TAX_JURISDICTIONS { get { return RC.GetStr("SALES_TAX_JURISDICTIONS"); } }

        [NotNull] public static string PHASE_NAME1 { get { return RC.GetStr("PHASE_NAME1"); } }

        /// <summary>
        /// TAG2 and VALUE2 below both carry suffix 2 with no suffixed-1 siblings here. Each is an
        /// independent key.
        /// </summary>
        [NotNull] public static string TAG2 { get { return RC.GetStr("TAG2"); } }

        [NotNull] public static string VALUE2 { get { return RC.GetStr("VALUE2"); } }

        [NotNull] public static string CREW_SIZE { get { return RC.GetStr("CREW_SIZE"); } }

        [NotNull] public static string VACATIONS { get { return RC.GetStr("VACATIONS"); } }

        [NotNull] public static string SCHEDULED_TASKS { get { return RC.GetStr("SCHEDULED_TASKS"); } }

        [NotNull] public static string TASK { get { return RC.GetStr("TASK"); } }

        [NotNull] public static string SCHEDULE_TEMPLATE { get { return RC.GetStr("SCHEDULE_TEMPLATE"); } }

        [NotNull] public static string TEMPLATE_NAME { get { return RC.GetStr("TEMPLATE_NAME"); } }

        [NotNull] public static string TEMPLATE_DESCRIPTION { get { return RC.GetStr("TEMPLATE_DESCRIPTION"); } }

        [NotNull] public static string ADJUSTMENT1 { get { return RC.GetStr("ADJUSTMENT1"); } }

        [NotNull] public static string MULTI_JOBS_DAY { get { return RC.GetStr("MULTI_JOBS_DAY"); } }

        [NotNull] public static string TASKS_IN_CONFLICT { get { return RC.GetStr("TASKS_IN_CONFLICT"); } }

        [NotNull] public static string SELECT_ALLOW_TO_ACCEPT_OR { get { return RC.GetStr("SELECT_ALLOW_TO_ACCEPT_OR"); } }

        [NotNull] public static string ALLOW_ALL { get { return RC.GetStr("ALLOW_ALL"); } }

        [NotNull] public static string ALLOW { get { return RC.GetStr("ALLOW"); } }

        [NotNull] public static string CONFLICT { get { return RC.GetStr("CONFLICT"); } }

        /// <summary>
        /// This is distinct from PHASE, which is read near the top of the block. A caller picking
        /// one of the two gets that key's entry only.
        /// </summary>
        [NotNull] public static string PHASE1 { get { return RC.GetStr("PHASE1"); } }

        /// <summary>
        /// WORK_HOURS1 here and WORK_HOURS2 further down read two different keys. Neither falls
        /// back to the other.
        /// </summary>
        [NotNull] public static string WORK_HOURS1 { get { return RC.GetStr("WORK_HOURS1"); } }

        [NotNull] public static string RESOURCE { get { return RC.GetStr("RESOURCE"); } }

        [NotNull] public static string DO_NOT_SHOW_CONFLICTS_MARKED { get { return RC.GetStr("DO_NOT_SHOW_CONFLICTS_MARKED"); } }

        [NotNull] public static string DATE_TIME { get { return RC.GetStr("DATE_TIME"); } }

        [NotNull] public static string ESTIMATE_IMPORT { get { return RC.GetStr("ESTIMATE_IMPORT"); } }

        [NotNull] public static string THE_SELECTED_ESTIMATE_WAS { get { return RC.GetStr("THE_SELECTED_ESTIMATE_WAS"); } }

        [NotNull] public static string MERGE_THE_SELECTED_ESTIMATE { get { return RC.GetStr("MERGE_THE_SELECTED_ESTIMATE"); } }

        [NotNull] public static string DO_NOT_IMPORT_THE_SELECTED { get { return RC.GetStr("DO_NOT_IMPORT_THE_SELECTED"); } }

        [NotNull] public static string PRINT_EXPORT { get { return RC.GetStr("PRINT_EXPORT"); } }

        [NotNull] public static string DAYS1 { get { return RC.GetStr("DAYS1"); } }

        [NotNull] public static string WEEKS { get { return RC.GetStr("WEEKS"); } }

        [NotNull] public static string MONTHS { get { return RC.GetStr("MONTHS"); } }

        [NotNull] public static string START_DATE1 { get { return RC.GetStr("START_DATE1"); } }

        [NotNull] public static string END_DATE1 { get { return RC.GetStr("END_DATE1"); } }

        [NotNull] public static string CHOOSE_SCHEDULES { get { return RC.GetStr("CHOOSE_SCHEDULES"); } }

        [NotNull] public static string SCHEDULES { get { return RC.GetStr("SCHEDULES"); } }

        [NotNull] public static string RESOURCES { get { return RC.GetStr("RESOURCES"); } }

        /// <summary>
        /// PREDECESSORS1 later in the block is a separate key. Editing this entry leaves that one
        /// unchanged.
        /// </summary>
        [NotNull] public static string PREDECESSORS { get { return RC.GetStr("PREDECESSORS"); } }

        [NotNull] public static string COMPLETE { get { return RC.GetStr("COMPLETE"); } }

        [NotNull] public static string IGNORE { get { return RC.GetStr("IGNORE"); } }

        [NotNull] public static string SHOW_QUALIFIED_AVAILABLE { get { return RC.GetStr("SHOW_QUALIFIED_AVAILABLE"); } }

        [NotNull] public static string SHOW_ALL { get { return RC.GetStr("SHOW_ALL"); } }

        [NotNull] public static string ADD_THIS_RESOURCE_TO_ALL { get { return RC.GetStr("ADD_THIS_RESOURCE_TO_ALL"); } }

        [NotNull] public static string NON_WORKING_DAYS { get { return RC.GetStr("NON_WORKING_DAYS"); } }

        [NotNull] public static string ON_VACATION { get { return RC.GetStr("ON_VACATION"); } }

        [NotNull] public static string SCHEDULED { get { return RC.GetStr("SCHEDULED"); } }

        [NotNull] public static string PREV_IMPORTED_ESTIMATES { get { return RC.GetStr("PREV_IMPORTED_ESTIMATES"); } }

        [NotNull] public static string DELAY { get { return RC.GetStr("DELAY"); } }

        [NotNull] public static string PROJECT_SCHEDULE { get { return RC.GetStr("PROJECT_SCHEDULE"); } }

        [NotNull] public static string ACTION1 { get { return RC.GetStr("ACTION1"); } }

        [NotNull] public static string IMPORT_TASKS_TO_DEFAULT_PHASE { get { return RC.GetStr("IMPORT_TASKS_TO_DEFAULT_PHASE"); } }

        /// <summary>
        /// PERCENT_COMPLETE1 a few properties below reads its own entry under the suffixed key.
        /// </summary>
        [NotNull] public static string PERCENT_COMPLETE { get { return RC.GetStr("PERCENT_COMPLETE"); } }

        [NotNull] public static string BASELINE_SET { get { return RC.GetStr("BASELINE_SET"); } }

        [NotNull] public static string ADD_TASK { get { return RC.GetStr("ADD_TASK"); } }

        [NotNull] public static string EDIT_TASK { get { return RC.GetStr("EDIT_TASK"); } }

        [NotNull] public static string SCHEDULE { get { return RC.GetStr("SCHEDULE"); } }

        [NotNull] public static string SCHEDULE_TASK_SETTINGS { get { return RC.GetStr("SCHEDULE_TASK_SETTINGS"); } }

        [NotNull] public static string TASK_DETAILS { get { return RC.GetStr("TASK_DETAILS"); } }

        /// <summary>
        /// The leading underscore belongs to the key. The entry must be stored as "_EXAMPLE_2_1",
        /// with the underscore included.
        /// </summary>
        [NotNull] public static string _EXAMPLE_2_1 { get { return RC.GetStr("_EXAMPLE_2_1"); } }

        [NotNull] public static string DATE_AND_TIMES { get { return RC.GetStr("DATE_AND_TIMES"); } }

        [NotNull] public static string PERCENT_COMPLETE1 { get { return RC.GetStr("PERCENT_COMPLETE1"); } }

        [NotNull] public static string BASELINE_HOURS { get { return RC.GetStr("BASELINE_HOURS"); } }

        [NotNull] public static string DURATION_OF_DELAY { get { return RC.GetStr("DURATION_OF_DELAY"); } }

        [NotNull] public static string WORK_HOURS2 { get { return RC.GetStr("WORK_HOURS2"); } }

        [NotNull] public static string RESOURCES_SETTINGS { get { return RC.GetStr("RESOURCES_SETTINGS"); } }

        [NotNull] public static string EMAIL_TASK { get { return RC.GetStr("EMAIL_TASK"); } }

        [NotNull] public static string INCLUDE_ALL_ACTIVE_TASKS { get { return RC.GetStr("INCLUDE_ALL_ACTIVE_TASKS"); } }

        [NotNull] public static string TASKS { get { return RC.GetStr("TASKS"); } }

        [NotNull] public static string TEMPLATE_SMARTLIST { get { return RC.GetStr("TEMPLATE_SMARTLIST"); } }

        [NotNull] public static string HOURS1 { get { return RC.GetStr("HOURS1"); } }

        [NotNull] public static string APPLY_TO_DESCENDANTS { get { return RC.GetStr("APPLY_TO_DESCENDANTS"); } }

        [NotNull] public static string APPLY_TO_ALL_TASKS { get { return RC.GetStr("APPLY_TO_ALL_TASKS"); } }

        [NotNull] public static string SCHEDULE_DISPLAY { get { return RC.GetStr("SCHEDULE_DISPLAY"); } }

        [NotNull] public static string NUMBER_OF_PRIOR_DAYS_TO_SHOW { get { return RC.GetStr("NUMBER_OF_PRIOR_DAYS_TO_SHOW"); } }

        [NotNull] public static string AUTOMATICALLY_CALCULATE { get { return RC.GetStr("AUTOMATICALLY_CALCULATE"); } }

        [NotNull] public static string DEFAULT_IMPORT_PHASE { get { return RC.GetStr("DEFAULT_IMPORT_PHASE"); } }

        [NotNull] public static string SUGGEST_RESOURCES_ON_IMPORT { get { return RC.GetStr("SUGGEST_RESOURCES_ON_IMPORT"); } }

        [NotNull] public static string WORK_WEEK { get { return RC.GetStr("WORK_WEEK"); } }

        [NotNull] public static string WORKING { get { return RC.GetStr("WORKING"); } }

        [NotNull] public static string GANTT_CHART_COLORS { get { return RC.GetStr("GANTT_CHART_COLORS"); } }

        [NotNull] public static string HOLIDAY_SCHEDULE { get { return RC.GetStr("HOLIDAY_SCHEDULE"); } }

        [NotNull] public static string ADD_HOLIDAY { get { return RC.GetStr("ADD_HOLIDAY"); } }

        [NotNull] public static string TASK_INFO { get { return RC.GetStr("TASK_INFO"); } }

        [NotNull] public static string GROUP_PHASE { get { return RC.GetStr("GROUP_PHASE"); } }

        [NotNull] public static string INSERT_AFTER { get { return RC.GetStr("INSERT_AFTER"); } }

        [NotNull] public static string PREDECESSORS1 { get { return RC.GetStr("PREDECESSORS1"); } }

        [NotNull] public static string ASSIGNMENTS1 { get { return RC.GetStr("ASSIGNMENTS1"); } }

        [NotNull] public static string INCLUDE_GANTT_CHART { get { return RC.GetStr("INCLUDE_GANTT_CHART"); } }

        [NotNull] public static string INCLUDE_SCHEDULE_DETAILS { get { return RC.GetStr("INCLUDE_SCHEDULE_DETAILS"); } }

        [NotNull] public static string ADD_TIME_OFF { get { return RC.GetStr("ADD_TIME_OFF"); } }

        [NotNull] public static string HOURS_MINUTES { get { return RC.GetStr("HOURS_MINUTES"); } }

        /// <summary>
        /// As with _EXAMPLE_2_1, the key keeps the leading underscore and passes "_1_DAY_8_HOURS"
        /// whole, digits included.
        /// </summary>
        [NotNull] public static string _1_DAY_8_HOURS { get { return RC.GetStr("_1_DAY_8_HOURS"); } }

        [NotNull] public static string MERGE_WIZARD { get { return RC.GetStr("MERGE_WIZARD"); } }

        [NotNull] public static string THE_PROJECT_MERGE_WIZARD { get { return RC.GetStr("THE_PROJECT_MERGE_WIZARD"); } }

        [NotNull] public static string SELECT_PROJECTS { get { return RC.GetStr("SELECT_PROJECTS"); } }

        [NotNull] public static string SOURCE_PROJECT { get { return RC.GetStr("SOURCE_PROJECT"); } }

        [NotNull] public static string MERGE_INTO { get { return RC.GetStr("MERGE_INTO"); } }

        [NotNull] public static string OPEN_ESTIMATE_WHEN_FINISHED { get { return RC.GetStr("OPEN_ESTIMATE_WHEN_FINISHED"); } }

        [NotNull] public static string MERGING_ORDER { get { return RC.GetStr("MERGING_ORDER"); } }

        [NotNull] public static string MOVE_UP { get { return RC.GetStr("MOVE_UP"); } }

        [NotNull] public static string MOVE_DOWN { get { return RC.GetStr("MOVE_DOWN"); } }

        [NotNull] public static string ADD_PROJECTS { get { return RC.GetStr("ADD_PROJECTS"); } }

        [NotNull] public static string REMOVE_PROJECTS { get { return RC.GetStr("REMOVE_PROJECTS"); } }

        /// <summary>
        /// In every property in this block, the literal passed to RC.GetStr is identical to the
        /// property name. A new property whose literal differed from its name would be the only one
        /// that breaks this pattern.
        /// </summary>
        [NotNull] public static string TAX_DEFAULT { get { return RC.GetStr("TAX_DEFAULT"); } }
#endregion
	}
}
