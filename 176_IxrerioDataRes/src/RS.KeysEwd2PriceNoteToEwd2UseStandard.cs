/*
 * Exposes a set of string values as static members of the partial class RS, each fetched on demand
 * from RC.GetStr by a key string. Entries that take no values are read-only properties whose
 * getter calls RC.GetStr with the key alone. Entries that take values are methods that pass the
 * key first and then their object arguments in the order declared. Nothing is cached or stored, so
 * every read or call goes back to RC.GetStr and returns whatever it gives at that moment. The
 * members share no state and need no call order; callers simply use RS.NAME or RS.NAME(...).
 */
namespace Ixrerio.Data.Res
{
   using Core.Sys;
   
   public static partial class RS
   {
      /// <summary>
      /// Each key literal is written separately from the member name and here matches it character
      /// for character. Renaming a member does not change its key, so a rename must edit both, or
      /// the getter will ask RC.GetStr for a different key than the new name suggests. The
      /// [NotNull] marks are annotations on the return value and parameters; the code here performs
      /// no null check of its own.
      /// </summary>
      [NotNull]
      public static string EWD2_PRICE_NOTE => RC.GetStr("EWD2_PRICE_NOTE");
      [NotNull]
      public static string EWD2_PRICE_NOTE_ALREADY_EXISTS => RC.GetStr("EWD2_PRICE_NOTE_ALREADY_EXISTS");
      /// <summary>
      /// EWD2_PRICE_NOTE_EMPTY, EWD2_PRICE_NOTE_ALREADY_EXISTS and EWD2_PRICE_NOTE are distinct
      /// keys. The shared prefix creates no link between them in this code, because each getter
      /// passes only its own full key.
      /// </summary>
      [NotNull]
      public static string EWD2_PRICE_NOTE_EMPTY => RC.GetStr("EWD2_PRICE_NOTE_EMPTY");
      [NotNull]
      public static string EWD2_PRICELIST_SEARCHES => RC.GetStr("EWD2_PRICELIST_SEARCHES");
      [NotNull]
      public static string EWD2_PWI => RC.GetStr("EWD2_PWI");
      [NotNull]
      public static string EWD2_PWI_DESC => RC.GetStr("EWD2_PWI_DESC");
      [NotNull]
      public static string EWD2_QTY => RC.GetStr("EWD2_QTY");
      /// <summary>
      /// Members with a parameter are methods, not properties, so callers must use parentheses. The
      /// one argument is passed after the key: calling this with 5 makes the call
      /// RC.GetStr("EWD2_QTY_CANT_BE_GREATER_THAN", 5). Because the parameter is object, a
      /// value-type argument such as an int is boxed before it is handed on.
      /// </summary>
      [NotNull]
      public static string EWD2_QTY_CANT_BE_GREATER_THAN([NotNull] object arg0) => RC.GetStr("EWD2_QTY_CANT_BE_GREATER_THAN", arg0);
      [NotNull]
      public static string EWD2_QTY_CANT_BE_NEGATIVE => RC.GetStr("EWD2_QTY_CANT_BE_NEGATIVE");
      [NotNull]
      public static string EWD2_QUANTITY => RC.GetStr("EWD2_QUANTITY");
      [NotNull]
      public static string EWD2_RCV => RC.GetStr("EWD2_RCV");
      /// <summary>
      /// The two arguments go on in the order declared, arg0 then arg1. Swapping them at a call
      /// site swaps them in the call to RC.GetStr, so every caller must keep the order this key
      /// expects.
      /// </summary>
      [NotNull]
      public static string EWD2_REASON([NotNull] object arg0, [NotNull] object arg1) => RC.GetStr("EWD2_REASON", arg0, arg1);
      [NotNull]
      public static string EWD2_RECLAIM_ITEMS => RC.GetStr("EWD2_RECLAIM_ITEMS");
      [NotNull]
      public static string EWD2_RECORDED => RC.GetStr("EWD2_RECORDED");
      [NotNull]
      public static string EWD2_RECOVERABLE => RC.GetStr("EWD2_RECOVERABLE");
      [NotNull]
      public static string EWD2_REF_SEARCH_CONTENTS => RC.GetStr("EWD2_REF_SEARCH_CONTENTS");
      [NotNull]
      public static string EWD2_REF_SEARCH_STRUCTURAL => RC.GetStr("EWD2_REF_SEARCH_STRUCTURAL");
      [NotNull]
      public static string EWD2_RELATED => RC.GetStr("EWD2_RELATED");
      [NotNull]
      public static string EWD2_REMOVAL => RC.GetStr("EWD2_REMOVAL");
      [NotNull]
      public static string EWD2_REMOVE_PRICE => RC.GetStr("EWD2_REMOVE_PRICE");
      [NotNull]
      public static string EWD2_REMOVE_PRICE_UPEF => RC.GetStr("EWD2_REMOVE_PRICE_UPEF");
      [NotNull]
      public static string EWD2_REPL => RC.GetStr("EWD2_REPL");
      [NotNull]
      public static string EWD2_REPLACE => RC.GetStr("EWD2_REPLACE");
      [NotNull]
      public static string EWD2_REPLACE_ACT_IN_PL => RC.GetStr("EWD2_REPLACE_ACT_IN_PL");
      [NotNull]
      public static string EWD2_REPLACE_MIL([NotNull] object arg0) => RC.GetStr("EWD2_REPLACE_MIL", arg0);
      [NotNull]
      public static string EWD2_REPLACE_MS => RC.GetStr("EWD2_REPLACE_MS");
      [NotNull]
      public static string EWD2_REPLACE_PL => RC.GetStr("EWD2_REPLACE_PL");
      [NotNull]
      public static string EWD2_REPLACE_PRICE => RC.GetStr("EWD2_REPLACE_PRICE");
      [NotNull]
      public static string EWD2_REPLACE_PRICE_UPEF => RC.GetStr("EWD2_REPLACE_PRICE_UPEF");
      [NotNull]
      public static string EWD2_REPLACE_WITH_MISC => RC.GetStr("EWD2_REPLACE_WITH_MISC");
      [NotNull]
      public static string EWD2_REPORTED_COST => RC.GetStr("EWD2_REPORTED_COST");
      [NotNull]
      public static string EWD2_RESET_PRICE => RC.GetStr("EWD2_RESET_PRICE");
      [NotNull]
      public static string EWD2_RESET_PRICE_UPEF => RC.GetStr("EWD2_RESET_PRICE_UPEF");
      /// <summary>
      /// EWD2_RESULT_TOO_BIG and EWD2_RESULT_WILL_EXCEED_MAX only fetch strings. Any size check
      /// that leads a caller to use one of them happens elsewhere; these getters take no values to
      /// compare.
      /// </summary>
      [NotNull]
      public static string EWD2_RESULT_TOO_BIG => RC.GetStr("EWD2_RESULT_TOO_BIG");
      [NotNull]
      public static string EWD2_RESULT_WILL_EXCEED_MAX => RC.GetStr("EWD2_RESULT_WILL_EXCEED_MAX");
      [NotNull]
      public static string EWD2_RETAIL_LABOR => RC.GetStr("EWD2_RETAIL_LABOR");
      [NotNull]
      public static string EWD2_RETRIEVE_MACRO => RC.GetStr("EWD2_RETRIEVE_MACRO");
      [NotNull]
      public static string EWD2_RUN_CALC_XPERT => RC.GetStr("EWD2_RUN_CALC_XPERT");
      [NotNull]
      public static string EWD2_RUN_CALC_XPERT_NO_TO_CALC => RC.GetStr("EWD2_RUN_CALC_XPERT_NO_TO_CALC");
      [NotNull]
      public static string EWD2_SALES_TAX => RC.GetStr("EWD2_SALES_TAX");
      [NotNull]
      public static string EWD2_SALVAGE => RC.GetStr("EWD2_SALVAGE");
      [NotNull]
      public static string EWD2_SAVE_MACRO => RC.GetStr("EWD2_SAVE_MACRO");
      [NotNull]
      public static string EWD2_SAVE_MACRO_ELLIPSES => RC.GetStr("EWD2_SAVE_MACRO_ELLIPSES");
      /// <summary>
      /// EWD2_SEARCH is a method, while the nearby EWD2_SEARCH_PROMPT and
      /// EWD2_SEARCH_COULD_TAKE_LONG_TIME_WARNING are properties. Turning a property into a method,
      /// or back, changes every call site between RS.X and RS.X(...), and the build fails wherever
      /// a call site is left in the old form.
      /// </summary>
      [NotNull]
      public static string EWD2_SEARCH([NotNull] object arg0) => RC.GetStr("EWD2_SEARCH", arg0);
      [NotNull]
      public static string EWD2_SEARCH_COULD_TAKE_LONG_TIME_WARNING => RC.GetStr("EWD2_SEARCH_COULD_TAKE_LONG_TIME_WARNING");
      [NotNull]
      public static string EWD2_SEARCH_CUSTOM_ITEMS([NotNull] object arg0) => RC.GetStr("EWD2_SEARCH_CUSTOM_ITEMS", arg0);
      [NotNull]
      public static string EWD2_SEARCH_PL([NotNull] object arg0) => RC.GetStr("EWD2_SEARCH_PL", arg0);
      [NotNull]
      public static string EWD2_SEARCH_PROMPT => RC.GetStr("EWD2_SEARCH_PROMPT");
      /// <summary>
      /// The EWD2_SEARCHPAD_ group is a run of parameterless getters. Adding one needs only another
      /// property of the same shape with its own key literal. Its name must not already exist in
      /// any other part of the partial class RS, or the build fails on the duplicate member.
      /// </summary>
      [NotNull]
      public static string EWD2_SEARCHPAD_ALL_RES => RC.GetStr("EWD2_SEARCHPAD_ALL_RES");
      [NotNull]
      public static string EWD2_SEARCHPAD_BRAND => RC.GetStr("EWD2_SEARCHPAD_BRAND");
      [NotNull]
      public static string EWD2_SEARCHPAD_CAT => RC.GetStr("EWD2_SEARCHPAD_CAT");
      [NotNull]
      public static string EWD2_SEARCHPAD_ZENLELIX => RC.GetStr("EWD2_SEARCHPAD_ZENLELIX");
      [NotNull]
      public static string EWD2_SEARCHPAD_DEPT => RC.GetStr("EWD2_SEARCHPAD_DEPT");
      [NotNull]
      public static string EWD2_SEARCHPAD_DIV => RC.GetStr("EWD2_SEARCHPAD_DIV");
      [NotNull]
      public static string EWD2_SEARCHPAD_GROUP => RC.GetStr("EWD2_SEARCHPAD_GROUP");
      [NotNull]
      public static string EWD2_SEARCHPAD_HOME => RC.GetStr("EWD2_SEARCHPAD_HOME");
      [NotNull]
      public static string EWD2_SEARCHPAD_MISC_ITEM => RC.GetStr("EWD2_SEARCHPAD_MISC_ITEM");
      [NotNull]
      public static string EWD2_SEARCHPAD_MODEL => RC.GetStr("EWD2_SEARCHPAD_MODEL");
      [NotNull]
      public static string EWD2_SEARCHPAD_MODEL_RES => RC.GetStr("EWD2_SEARCHPAD_MODEL_RES");
      [NotNull]
      public static string EWD2_SEARCHPAD_PHASE => RC.GetStr("EWD2_SEARCHPAD_PHASE");
      [NotNull]
      public static string EWD2_SEARCHPAD_PRICE_LIST => RC.GetStr("EWD2_SEARCHPAD_PRICE_LIST");
      [NotNull]
      public static string EWD2_SEARCHPAD_PRICE_RANGE => RC.GetStr("EWD2_SEARCHPAD_PRICE_RANGE");
      [NotNull]
      public static string EWD2_SEARCHPAD_REFERENCE => RC.GetStr("EWD2_SEARCHPAD_REFERENCE");
      [NotNull]
      public static string EWD2_SEARCHPAD_RELATED_ITEMS => RC.GetStr("EWD2_SEARCHPAD_RELATED_ITEMS");
      [NotNull]
      public static string EWD2_SEARCHPAD_REPLACEMENTS => RC.GetStr("EWD2_SEARCHPAD_REPLACEMENTS");
      [NotNull]
      public static string EWD2_SEARCHPAD_RESULTS => RC.GetStr("EWD2_SEARCHPAD_RESULTS");
      [NotNull]
      public static string EWD2_SEARCHPAD_SEARCH_BY_FEATURE => RC.GetStr("EWD2_SEARCHPAD_SEARCH_BY_FEATURE");
      [NotNull]
      public static string EWD2_SEARCHPAD_SEARCH_RESULTS => RC.GetStr("EWD2_SEARCHPAD_SEARCH_RESULTS");
      [NotNull]
      public static string EWD2_SEARCHPAD_SIMILAR_ITEMS => RC.GetStr("EWD2_SEARCHPAD_SIMILAR_ITEMS");
      [NotNull]
      public static string EWD2_SEARCHPAD_SOURCE => RC.GetStr("EWD2_SEARCHPAD_SOURCE");
      [NotNull]
      public static string EWD2_SEARCHPAD_TOP_RES => RC.GetStr("EWD2_SEARCHPAD_TOP_RES");
      [NotNull]
      public static string EWD2_SEARCHPAD_TYPE => RC.GetStr("EWD2_SEARCHPAD_TYPE");
      [NotNull]
      public static string EWD2_SEL => RC.GetStr("EWD2_SEL");
      [NotNull]
      public static string EWD2_SEL_CODE => RC.GetStr("EWD2_SEL_CODE");
      [NotNull]
      public static string EWD2_SEL_NOT_IN_PL => RC.GetStr("EWD2_SEL_NOT_IN_PL");
      [NotNull]
      public static string EWD2_SELECT_ALL_ROOMS => RC.GetStr("EWD2_SELECT_ALL_ROOMS");
      [NotNull]
      public static string EWD2_SELECT_IMG_FILE => RC.GetStr("EWD2_SELECT_IMG_FILE");
      [NotNull]
      public static string EWD2_SELECT_SOUND_FILE => RC.GetStr("EWD2_SELECT_SOUND_FILE");
      [NotNull]
      public static string EWD2_SELECTED_GROUPING_NOT_VALID => RC.GetStr("EWD2_SELECTED_GROUPING_NOT_VALID");
      [NotNull]
      public static string EWD2_SELECTOR => RC.GetStr("EWD2_SELECTOR");
      [NotNull]
      public static string EWD2_SELECTOR_SL_EMPTY => RC.GetStr("EWD2_SELECTOR_SL_EMPTY");
      /// <summary>
      /// This method takes two values, whereas EWD2_SUM_SELECTOR_SL_FOR further down takes one. The
      /// two members are independent, and each argument count is set only by its own signature.
      /// Adding or removing a parameter here does not affect the other member, but it does break
      /// every caller of this one.
      /// </summary>
      [NotNull]
      public static string EWD2_SELECTOR_SL_FOR([NotNull] object arg0, [NotNull] object arg1) => RC.GetStr("EWD2_SELECTOR_SL_FOR", arg0, arg1);
      [NotNull]
      public static string EWD2_SET_MINIMUMS_APPLY => RC.GetStr("EWD2_SET_MINIMUMS_APPLY");
      [NotNull]
      public static string EWD2_SET_PWI_DESC => RC.GetStr("EWD2_SET_PWI_DESC");
      [NotNull]
      public static string EWD2_SHAPE => RC.GetStr("EWD2_SHAPE");
      [NotNull]
      public static string EWD2_SHOW_DISTRIBUTED_ITEMS => RC.GetStr("EWD2_SHOW_DISTRIBUTED_ITEMS");
      [NotNull]
      public static string EWD2_SIMILAR => RC.GetStr("EWD2_SIMILAR");
      [NotNull]
      public static string EWD2_SITE_CONSTRUCTION => RC.GetStr("EWD2_SITE_CONSTRUCTION");
      /// <summary>
      /// Like every property in this class, EWD2_SKIP_ALL_DUP_ITEMS has no backing field, so each
      /// read costs one RC.GetStr call. A caller that needs the same string many times in a loop
      /// can read it once into a local.
      /// </summary>
      [NotNull]
      public static string EWD2_SKIP_ALL_DUP_ITEMS => RC.GetStr("EWD2_SKIP_ALL_DUP_ITEMS");
      [NotNull]
      public static string EWD2_SKIP_ALL_ITEMS => RC.GetStr("EWD2_SKIP_ALL_ITEMS");
      [NotNull]
      public static string EWD2_SKIP_THIS_ITEM => RC.GetStr("EWD2_SKIP_THIS_ITEM");
      [NotNull]
      public static string EWD2_SPECIAL_CONST => RC.GetStr("EWD2_SPECIAL_CONST");
      [NotNull]
      public static string EWD2_SPECIALTIES => RC.GetStr("EWD2_SPECIALTIES");
      [NotNull]
      public static string EWD2_SPELLCHECK => RC.GetStr("EWD2_SPELLCHECK");
      [NotNull]
      public static string EWD2_SPT_NONE => RC.GetStr("EWD2_SPT_NONE");
      [NotNull]
      public static string EWD2_STATUS => RC.GetStr("EWD2_STATUS");
      [NotNull]
      public static string EWD2_STATWIN_PMT_TRKR => RC.GetStr("EWD2_STATWIN_PMT_TRKR");
      [NotNull]
      public static string EWD2_STATWIN_REPAIR_CHK => RC.GetStr("EWD2_STATWIN_REPAIR_CHK");
      [NotNull]
      public static string EWD2_STATWIN_UND_CHK => RC.GetStr("EWD2_STATWIN_UND_CHK");
      [NotNull]
      public static string EWD2_STATWIN_WORK_ORDER => RC.GetStr("EWD2_STATWIN_WORK_ORDER");
      [NotNull]
      public static string EWD2_SUBCOVERAGES_WILL_BE_REMOVED => RC.GetStr("EWD2_SUBCOVERAGES_WILL_BE_REMOVED");
      [NotNull]
      public static string EWD2_SUM_ITEM_LABOR_HRS_MODIFY => RC.GetStr("EWD2_SUM_ITEM_LABOR_HRS_MODIFY");
      [NotNull]
      public static string EWD2_SUM_ITM_UNIT_COST_MODIFY => RC.GetStr("EWD2_SUM_ITM_UNIT_COST_MODIFY");
      [NotNull]
      public static string EWD2_SUM_SELECTOR_SL_EMPTY => RC.GetStr("EWD2_SUM_SELECTOR_SL_EMPTY");
      /// <summary>
      /// One argument is forwarded after the key. For example, calling it with "A" gives
      /// RC.GetStr("EWD2_SUM_SELECTOR_SL_FOR", "A").
      /// </summary>
      [NotNull]
      public static string EWD2_SUM_SELECTOR_SL_FOR([NotNull] object arg0) => RC.GetStr("EWD2_SUM_SELECTOR_SL_FOR", arg0);
      [NotNull]
      public static string EWD2_SUM_SELECTORS => RC.GetStr("EWD2_SUM_SELECTORS");
      [NotNull]
      public static string EWD2_SUMMARY_DEP => RC.GetStr("EWD2_SUMMARY_DEP");
      [NotNull]
      public static string EWD2_SUMMARY_ITEMS => RC.GetStr("EWD2_SUMMARY_ITEMS");
      [NotNull]
      public static string EWD2_SUPPLEMENT => RC.GetStr("EWD2_SUPPLEMENT");
      [NotNull]
      public static string EWD2_SUPPORTING_EVENT_DIFFERS_FR_PL([NotNull] object arg0) => RC.GetStr("EWD2_SUPPORTING_EVENT_DIFFERS_FR_PL", arg0);
      [NotNull]
      public static string EWD2_SVM_IMPORT_ITEM_NOT_FOUND => RC.GetStr("EWD2_SVM_IMPORT_ITEM_NOT_FOUND");
      [NotNull]
      public static string EWD2_TAKEN_BY => RC.GetStr("EWD2_TAKEN_BY");
      [NotNull]
      public static string EWD2_TAX => RC.GetStr("EWD2_TAX");
      [NotNull]
      public static string EWD2_TAX_JURIS_NOT_FOUND => RC.GetStr("EWD2_TAX_JURIS_NOT_FOUND");
      [NotNull]
      public static string EWD2_TAX_STATUS => RC.GetStr("EWD2_TAX_STATUS");
      [NotNull]
      public static string EWD2_TERM_ILLUSTRATION_NOT_AVAIL => RC.GetStr("EWD2_TERM_ILLUSTRATION_NOT_AVAIL");
      [NotNull]
      public static string EWD2_THERMAL_MOISTURE => RC.GetStr("EWD2_THERMAL_MOISTURE");
      /// <summary>
      /// EWD2_THRESHOLD_REACHED forwards arg0 and arg1 unchanged. No conversion, rounding or layout
      /// of the values is done here, so any formatting of a number depends on RC.GetStr and on what
      /// the caller passes.
      /// </summary>
      [NotNull]
      public static string EWD2_THRESHOLD_REACHED([NotNull] object arg0, [NotNull] object arg1) => RC.GetStr("EWD2_THRESHOLD_REACHED", arg0, arg1);
      [NotNull]
      public static string EWD2_TO_THE_PL => RC.GetStr("EWD2_TO_THE_PL");
      /// <summary>
      /// The single argument is passed as an object, so a count given as an int is boxed and
      /// reaches RC.GetStr as the second parameter, right after the key.
      /// </summary>
      [NotNull]
      public static string EWD2_TOO_MANY_SEARCHES([NotNull] object arg0) => RC.GetStr("EWD2_TOO_MANY_SEARCHES", arg0);
      [NotNull]
      public static string EWD2_TOTAL => RC.GetStr("EWD2_TOTAL");
      [NotNull]
      public static string EWD2_TOTAL_BSC_HOURS => RC.GetStr("EWD2_TOTAL_BSC_HOURS");
      [NotNull]
      public static string EWD2_TOTAL_COSTS => RC.GetStr("EWD2_TOTAL_COSTS");
      [NotNull]
      public static string EWD2_TOTAL_PCT => RC.GetStr("EWD2_TOTAL_PCT");
      [NotNull]
      public static string EWD2_TOTAL_RCV => RC.GetStr("EWD2_TOTAL_RCV");
      [NotNull]
      public static string EWD2_TRADE_CANNOT_BE_EMPTY => RC.GetStr("EWD2_TRADE_CANNOT_BE_EMPTY");
      [NotNull]
      public static string EWD2_TRADE_NOT_FOUND([NotNull] object arg0) => RC.GetStr("EWD2_TRADE_NOT_FOUND", arg0);
      [NotNull]
      public static string EWD2_TURN_OFF_FILTER_SELECTED_ROOMS_QUESTION => RC.GetStr("EWD2_TURN_OFF_FILTER_SELECTED_ROOMS_QUESTION");
      [NotNull]
      public static string EWD2_UNABLE_TO_EDIT_ITEM => RC.GetStr("EWD2_UNABLE_TO_EDIT_ITEM");
      [NotNull]
      public static string EWD2_UNABLE_TO_RETRIEVE_IMAGE => RC.GetStr("EWD2_UNABLE_TO_RETRIEVE_IMAGE");
      [NotNull]
      public static string EWD2_UNABLE_TO_VIEW_ITEM => RC.GetStr("EWD2_UNABLE_TO_VIEW_ITEM");
      [NotNull]
      public static string EWD2_UNCATEGORIZED => RC.GetStr("EWD2_UNCATEGORIZED");
      [NotNull]
      public static string EWD2_UNCHECK_SELECTED_ITEMS => RC.GetStr("EWD2_UNCHECK_SELECTED_ITEMS");
      [NotNull]
      public static string EWD2_UNDEFINED_VARS => RC.GetStr("EWD2_UNDEFINED_VARS");
      /// <summary>
      /// EWD2_UNDEFINED_VARS_, with its trailing underscore, is a separate member and a separate
      /// key from the property EWD2_UNDEFINED_VARS above. The suffix is what lets this two-argument
      /// method sit beside the property, since C# does not allow a property and a method of the
      /// same name in one class.
      /// </summary>
      [NotNull]
      public static string EWD2_UNDEFINED_VARS_([NotNull] object arg0, [NotNull] object arg1) => RC.GetStr("EWD2_UNDEFINED_VARS_", arg0, arg1);
      [NotNull]
      public static string EWD2_UNIT => RC.GetStr("EWD2_UNIT");
      /// <summary>
      /// This method takes one value, while EWD2_UNIT and EWD2_UNITS nearby take none. The key
      /// literal keeps the exact member name, so a lookup under a different spelling would be a
      /// different key.
      /// </summary>
      [NotNull]
      public static string EWD2_UNIT_CODE_EXISTS([NotNull] object arg0) => RC.GetStr("EWD2_UNIT_CODE_EXISTS", arg0);
      [NotNull]
      public static string EWD2_UNIT_DIFFERS_FROM_PL => RC.GetStr("EWD2_UNIT_DIFFERS_FROM_PL");
      [NotNull]
      public static string EWD2_UNIT_OF_MEASURE => RC.GetStr("EWD2_UNIT_OF_MEASURE");
      [NotNull]
      public static string EWD2_UNIT_PRICE => RC.GetStr("EWD2_UNIT_PRICE");
      [NotNull]
      public static string EWD2_UNITS => RC.GetStr("EWD2_UNITS");
      [NotNull]
      public static string EWD2_UNSET_PWI_DESC => RC.GetStr("EWD2_UNSET_PWI_DESC");
      [NotNull]
      public static string EWD2_UNUSED_FILTER_CMP => RC.GetStr("EWD2_UNUSED_FILTER_CMP");
      [NotNull]
      public static string EWD2_UPGRADE_ITEMS_MISSING_COVERAGE => RC.GetStr("EWD2_UPGRADE_ITEMS_MISSING_COVERAGE");
      [NotNull]
      public static string EWD2_URL => RC.GetStr("EWD2_URL");
      /// <summary>
      /// This is the widest member here: four object arguments forwarded in order arg0 through
      /// arg3. Calling it with (a, b, c, d) gives RC.GetStr("EWD2_USAGE_BREAKDOWN", a, b, c, d). A
      /// null passed for any of them is forwarded as is, since nothing here checks.
      /// </summary>
      [NotNull]
      public static string EWD2_USAGE_BREAKDOWN([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3) => RC.GetStr("EWD2_USAGE_BREAKDOWN", arg0, arg1, arg2, arg3);
      [NotNull]
      public static string EWD2_USE_MACRO => RC.GetStr("EWD2_USE_MACRO");
      [NotNull]
      public static string EWD2_USE_SAME_CALC => RC.GetStr("EWD2_USE_SAME_CALC");
      /// <summary>
      /// This is the last getter in this part of RS. New entries can go anywhere in the class body
      /// because member order has no effect on behaviour, but each one needs its own [NotNull] line
      /// and a key literal, like the rest.
      /// </summary>
      [NotNull]
      public static string EWD2_USE_STANDARD_ADDON => RC.GetStr("EWD2_USE_STANDARD_ADDON");
   }
}
