/*
 * Each static read-only property on RS passes a fixed string key to RC.GetStr and returns that
 * call's result. Every key in this list is spelled exactly like the property that uses it. RS
 * holds no fields, so members share no state and need no call order, and every read makes a fresh
 * call. Each property carries the Core.Sys NotNull attribute on its return.
 */
namespace Ixrerio.Data.Res {
    public static partial class RS {
        /// <summary>
        /// The pattern for every member below is a getter with no backing field, so nothing is
        /// cached here. Reading TAX_STATUS twice calls RC.GetStr("TAX_STATUS") twice, and a loop
        /// that reads a property repeats the call on each pass. The literal key is written by hand
        /// rather than taken from the property name. Renaming the property without also changing
        /// the string leaves the old key in use, so the name and the key stop matching.
        /// </summary>
        [global::Core.Sys.NotNull] public static string TAX_STATUS { get { return RC.GetStr("TAX_STATUS"); } }
        [global::Core.Sys.NotNull] public static string CONTRACTOR_SUPPLIED { get { return RC.GetStr("CONTRACTOR_SUPPLIED"); } }
        [global::Core.Sys.NotNull] public static string UNIT { get { return RC.GetStr("UNIT"); } }
        [global::Core.Sys.NotNull] public static string UNIT_PRICE { get { return RC.GetStr("UNIT_PRICE"); } }
        /// <summary>
        /// TOTAL is one of several separate keys that share a stem, alongside TOTAL_RCV,
        /// TOTAL_COSTS, TOTAL_HOURS and the two TOTAL_NUMBER_OF_ properties further down. Each
        /// passes its own full string, so changing one of them leaves the others untouched.
        /// </summary>
        [global::Core.Sys.NotNull] public static string TOTAL { get { return RC.GetStr("TOTAL"); } }
        [global::Core.Sys.NotNull] public static string GROUPING { get { return RC.GetStr("GROUPING"); } }
        [global::Core.Sys.NotNull] public static string MACROS { get { return RC.GetStr("MACROS"); } }
        [global::Core.Sys.NotNull] public static string LOSS_TYPE { get { return RC.GetStr("LOSS_TYPE"); } }
        [global::Core.Sys.NotNull] public static string COVERED_LOSS { get { return RC.GetStr("COVERED_LOSS"); } }
        [global::Core.Sys.NotNull] public static string LETTER_REQUIRED { get { return RC.GetStr("LETTER_REQUIRED"); } }
        [global::Core.Sys.NotNull] public static string PARTIAL_DENIAL { get { return RC.GetStr("PARTIAL_DENIAL"); } }
        [global::Core.Sys.NotNull] public static string DENIAL { get { return RC.GetStr("DENIAL"); } }
        [global::Core.Sys.NotNull] public static string NON_DENIAL_LETTER { get { return RC.GetStr("NON_DENIAL_LETTER"); } }
        /// <summary>
        /// The trailing digit is part of both the property name and the key. RECOVERABLE1 looks up
        /// "RECOVERABLE1", and no bare RECOVERABLE key appears in this list. Callers must use the
        /// suffixed name.
        /// </summary>
        [global::Core.Sys.NotNull] public static string RECOVERABLE1 { get { return RC.GetStr("RECOVERABLE1"); } }
        [global::Core.Sys.NotNull] public static string NON_RECOVERABLE { get { return RC.GetStr("NON_RECOVERABLE"); } }
        /// <summary>
        /// BY_AMOUNT and BY, on the next line, are two independent lookups with different keys.
        /// Neither derives from the other, and no string is combined inside RS.
        /// </summary>
        [global::Core.Sys.NotNull] public static string BY_AMOUNT { get { return RC.GetStr("BY_AMOUNT"); } }
        [global::Core.Sys.NotNull] public static string BY { get { return RC.GetStr("BY"); } }
        [global::Core.Sys.NotNull] public static string DEPR { get { return RC.GetStr("DEPR"); } }
        /// <summary>
        /// The leading underscore belongs to both the identifier and the key. The key string is
        /// "_LT_MULT_GT" exactly, and dropping the underscore from either side breaks the match
        /// between name and key.
        /// </summary>
        [global::Core.Sys.NotNull] public static string _LT_MULT_GT { get { return RC.GetStr("_LT_MULT_GT"); } }
        [global::Core.Sys.NotNull] public static string USE1 { get { return RC.GetStr("USE1"); } }
        [global::Core.Sys.NotNull] public static string DIVIDE_CLAIM_EVENLY { get { return RC.GetStr("DIVIDE_CLAIM_EVENLY"); } }
        [global::Core.Sys.NotNull] public static string TOTAL_NUMBER_OF_ROWS { get { return RC.GetStr("TOTAL_NUMBER_OF_ROWS"); } }
        [global::Core.Sys.NotNull] public static string TOTAL_NUMBER_OF_CHECKED_ITEMS { get { return RC.GetStr("TOTAL_NUMBER_OF_CHECKED_ITEMS"); } }
        [global::Core.Sys.NotNull] public static string HIDE_ITEMS_UNDER { get { return RC.GetStr("HIDE_ITEMS_UNDER"); } }
        [global::Core.Sys.NotNull] public static string TOTAL_RCV { get { return RC.GetStr("TOTAL_RCV"); } }
        [global::Core.Sys.NotNull] public static string DATE_RECEIVED { get { return RC.GetStr("DATE_RECEIVED"); } }
        [global::Core.Sys.NotNull] public static string SEND_CHECKED_ITEMS_TO { get { return RC.GetStr("SEND_CHECKED_ITEMS_TO"); } }
        [global::Core.Sys.NotNull] public static string DIVIDE_ONLY_CHECKED_ITEMS { get { return RC.GetStr("DIVIDE_ONLY_CHECKED_ITEMS"); } }
        [global::Core.Sys.NotNull] public static string DIVIDE_ALL_ITEMS_IN_LIST { get { return RC.GetStr("DIVIDE_ALL_ITEMS_IN_LIST"); } }
        [global::Core.Sys.NotNull] public static string EMAIL1 { get { return RC.GetStr("EMAIL1"); } }
        [global::Core.Sys.NotNull] public static string USERNAME { get { return RC.GetStr("USERNAME"); } }
        [global::Core.Sys.NotNull] public static string ORIGINAL1 { get { return RC.GetStr("ORIGINAL1"); } }
        /// <summary>
        /// NEW is a legal identifier because C# keywords are case-sensitive and the keyword is
        /// lowercase new. The key passed is the uppercase "NEW".
        /// </summary>
        [global::Core.Sys.NotNull] public static string NEW { get { return RC.GetStr("NEW"); } }
        [global::Core.Sys.NotNull] public static string OVERAGE1 { get { return RC.GetStr("OVERAGE1"); } }
        [global::Core.Sys.NotNull] public static string ADJUST_POLICY_LIMITS { get { return RC.GetStr("ADJUST_POLICY_LIMITS"); } }
        /// <summary>
        /// ADJUST_POLICY_LIMIT_BY and ADJUST_POLICY_LIMIT_BY1, four lines below, each pass their
        /// own name, so they are separate keys. Choosing between them at a call site selects a
        /// different lookup, not a fallback.
        /// </summary>
        [global::Core.Sys.NotNull] public static string ADJUST_POLICY_LIMIT_BY { get { return RC.GetStr("ADJUST_POLICY_LIMIT_BY"); } }
        [global::Core.Sys.NotNull] public static string POLICY_RENEWAL_INDEX { get { return RC.GetStr("POLICY_RENEWAL_INDEX"); } }
        [global::Core.Sys.NotNull] public static string CURRENT_INDEX { get { return RC.GetStr("CURRENT_INDEX"); } }
        [global::Core.Sys.NotNull] public static string ADJUSTED { get { return RC.GetStr("ADJUSTED"); } }
        /// <summary>
        /// This key differs from ADJUST_POLICY_LIMIT_BY only by the trailing 1.
        /// </summary>
        [global::Core.Sys.NotNull] public static string ADJUST_POLICY_LIMIT_BY1 { get { return RC.GetStr("ADJUST_POLICY_LIMIT_BY1"); } }
        [global::Core.Sys.NotNull] public static string CHANGE_POLICY_LIMIT_TO_NEW { get { return RC.GetStr("CHANGE_POLICY_LIMIT_TO_NEW"); } }
        [global::Core.Sys.NotNull] public static string RESET { get { return RC.GetStr("RESET"); } }
        [global::Core.Sys.NotNull] public static string CALCULATE { get { return RC.GetStr("CALCULATE"); } }
        [global::Core.Sys.NotNull] public static string ADJUST_COVERAGE_OPTIONS { get { return RC.GetStr("ADJUST_COVERAGE_OPTIONS"); } }
        [global::Core.Sys.NotNull] public static string NOTE1 { get { return RC.GetStr("NOTE1"); } }
        [global::Core.Sys.NotNull] public static string EMAIL_VENDOR_ITEM_LINKS { get { return RC.GetStr("EMAIL_VENDOR_ITEM_LINKS"); } }
        /// <summary>
        /// TO and TO1, further down, are distinct keys. Because property names must be unique
        /// within the class and each key equals its name, no two properties here can share a key.
        /// </summary>
        [global::Core.Sys.NotNull] public static string TO { get { return RC.GetStr("TO"); } }
        [global::Core.Sys.NotNull] public static string FROM1 { get { return RC.GetStr("FROM1"); } }
        [global::Core.Sys.NotNull] public static string SUBJECT { get { return RC.GetStr("SUBJECT"); } }
        [global::Core.Sys.NotNull] public static string MESSAGE { get { return RC.GetStr("MESSAGE"); } }
        [global::Core.Sys.NotNull] public static string SEND_COPY_TO_ME { get { return RC.GetStr("SEND_COPY_TO_ME"); } }
        [global::Core.Sys.NotNull] public static string TRADE_CODE { get { return RC.GetStr("TRADE_CODE"); } }
        [global::Core.Sys.NotNull] public static string BSC_HOURS { get { return RC.GetStr("BSC_HOURS"); } }
        [global::Core.Sys.NotNull] public static string RATE { get { return RC.GetStr("RATE"); } }
        [global::Core.Sys.NotNull] public static string TOTAL_COSTS { get { return RC.GetStr("TOTAL_COSTS"); } }
        [global::Core.Sys.NotNull] public static string VIEW_DETAILED_ITEM_INFORMATION { get { return RC.GetStr("VIEW_DETAILED_ITEM_INFORMATION"); } }
        [global::Core.Sys.NotNull] public static string SELECTOR { get { return RC.GetStr("SELECTOR"); } }
        [global::Core.Sys.NotNull] public static string DEFAULT_ACTIVITY { get { return RC.GetStr("DEFAULT_ACTIVITY"); } }
        [global::Core.Sys.NotNull] public static string CALCULATION { get { return RC.GetStr("CALCULATION"); } }
        [global::Core.Sys.NotNull] public static string UNIT_CODE { get { return RC.GetStr("UNIT_CODE"); } }
        [global::Core.Sys.NotNull] public static string PRICE_ATTRIBUTES { get { return RC.GetStr("PRICE_ATTRIBUTES"); } }
        [global::Core.Sys.NotNull] public static string LIFE_EXPECTANCY { get { return RC.GetStr("LIFE_EXPECTANCY"); } }
        [global::Core.Sys.NotNull] public static string MAX_DEPRECIATION { get { return RC.GetStr("MAX_DEPRECIATION"); } }
        [global::Core.Sys.NotNull] public static string INCLUDE_IN_STRAIGHT_LINE { get { return RC.GetStr("INCLUDE_IN_STRAIGHT_LINE"); } }
        [global::Core.Sys.NotNull] public static string DETAILED_ACTIVITY_INFORMATION { get { return RC.GetStr("DETAILED_ACTIVITY_INFORMATION"); } }
        /// <summary>
        /// ACT has a separate partner, ACT1, near the end of the list, and each reads its own key.
        /// CAT1 and SEL1 nearby follow the same suffix form, with no unsuffixed CAT or SEL in this
        /// list.
        /// </summary>
        [global::Core.Sys.NotNull] public static string ACT { get { return RC.GetStr("ACT"); } }
        [global::Core.Sys.NotNull] public static string LABOR1 { get { return RC.GetStr("LABOR1"); } }
        [global::Core.Sys.NotNull] public static string MATERIAL { get { return RC.GetStr("MATERIAL"); } }
        [global::Core.Sys.NotNull] public static string HOMEOWNER_ADJ { get { return RC.GetStr("HOMEOWNER_ADJ"); } }
        [global::Core.Sys.NotNull] public static string LABOR_INFO { get { return RC.GetStr("LABOR_INFO"); } }
        [global::Core.Sys.NotNull] public static string MATERIAL_INFO { get { return RC.GetStr("MATERIAL_INFO"); } }
        [global::Core.Sys.NotNull] public static string ACTIVITY_INFO { get { return RC.GetStr("ACTIVITY_INFO"); } }
        [global::Core.Sys.NotNull] public static string SHOW { get { return RC.GetStr("SHOW"); } }
        [global::Core.Sys.NotNull] public static string ESTIMATE_SAVE { get { return RC.GetStr("ESTIMATE_SAVE"); } }
        [global::Core.Sys.NotNull] public static string SOME_OF_THE_DATE_TIME_FIELDS { get { return RC.GetStr("SOME_OF_THE_DATE_TIME_FIELDS"); } }
        [global::Core.Sys.NotNull] public static string RETURN_TO_THE_ESTIMATE_AND { get { return RC.GetStr("RETURN_TO_THE_ESTIMATE_AND"); } }
        [global::Core.Sys.NotNull] public static string SAVE_WITHOUT_SENDING_UPDATE { get { return RC.GetStr("SAVE_WITHOUT_SENDING_UPDATE"); } }
        [global::Core.Sys.NotNull] public static string PERCENT1 { get { return RC.GetStr("PERCENT1"); } }
        [global::Core.Sys.NotNull] public static string GO_TO_ITEM { get { return RC.GetStr("GO_TO_ITEM"); } }
        /// <summary>
        /// FIND and FIND1 make different lookups. Swapping one for the other at a call site changes
        /// which key is requested.
        /// </summary>
        [global::Core.Sys.NotNull] public static string FIND { get { return RC.GetStr("FIND"); } }
        [global::Core.Sys.NotNull] public static string PREVIOUS { get { return RC.GetStr("PREVIOUS"); } }
        [global::Core.Sys.NotNull] public static string DEDUCTIBLE1 { get { return RC.GetStr("DEDUCTIBLE1"); } }
        [global::Core.Sys.NotNull] public static string CONTINUING_WITHOUT_GCOP { get { return RC.GetStr("CONTINUING_WITHOUT_GCOP"); } }
        [global::Core.Sys.NotNull] public static string ONLY_SHOW_SELECTED_ROOMS { get { return RC.GetStr("ONLY_SHOW_SELECTED_ROOMS"); } }
        [global::Core.Sys.NotNull] public static string SUBTOTAL { get { return RC.GetStr("SUBTOTAL"); } }
        [global::Core.Sys.NotNull] public static string DELETE_OPTIONS { get { return RC.GetStr("DELETE_OPTIONS"); } }
        [global::Core.Sys.NotNull] public static string DELETE1 { get { return RC.GetStr("DELETE1"); } }
        [global::Core.Sys.NotNull] public static string GROUPING_MEMBER_S { get { return RC.GetStr("GROUPING_MEMBER_S"); } }
        [global::Core.Sys.NotNull] public static string LINE_ITEMS_ONLY { get { return RC.GetStr("LINE_ITEMS_ONLY"); } }
        [global::Core.Sys.NotNull] public static string FILTER_OPTIONS1 { get { return RC.GetStr("FILTER_OPTIONS1"); } }
        [global::Core.Sys.NotNull] public static string DIMENSIONS1 { get { return RC.GetStr("DIMENSIONS1"); } }
        [global::Core.Sys.NotNull] public static string PASTE_OPTIONS { get { return RC.GetStr("PASTE_OPTIONS"); } }
        [global::Core.Sys.NotNull] public static string APPEND { get { return RC.GetStr("APPEND"); } }
        [global::Core.Sys.NotNull] public static string INSERT { get { return RC.GetStr("INSERT"); } }
        [global::Core.Sys.NotNull] public static string ATTACH { get { return RC.GetStr("ATTACH"); } }
        [global::Core.Sys.NotNull] public static string ROOM_SELECTION { get { return RC.GetStr("ROOM_SELECTION"); } }
        [global::Core.Sys.NotNull] public static string DO_BACKGROUND_SEARCHES { get { return RC.GetStr("DO_BACKGROUND_SEARCHES"); } }
        [global::Core.Sys.NotNull] public static string HIGHLIGHT_ITEMS_OVER_AMOUNT { get { return RC.GetStr("HIGHLIGHT_ITEMS_OVER_AMOUNT"); } }
        [global::Core.Sys.NotNull] public static string VERIFY_ITEM { get { return RC.GetStr("VERIFY_ITEM"); } }
        /// <summary>
        /// QTY1 has no unsuffixed QTY counterpart in this list, so the digit is the only spelling
        /// available here.
        /// </summary>
        [global::Core.Sys.NotNull] public static string QTY1 { get { return RC.GetStr("QTY1"); } }
        [global::Core.Sys.NotNull] public static string CASH_SETTLEMENT { get { return RC.GetStr("CASH_SETTLEMENT"); } }
        [global::Core.Sys.NotNull] public static string INSURED1 { get { return RC.GetStr("INSURED1"); } }
        [global::Core.Sys.NotNull] public static string OCCUPATION { get { return RC.GetStr("OCCUPATION"); } }
        [global::Core.Sys.NotNull] public static string INSURER { get { return RC.GetStr("INSURER"); } }
        [global::Core.Sys.NotNull] public static string LOSS_INFORMATION { get { return RC.GetStr("LOSS_INFORMATION"); } }
        [global::Core.Sys.NotNull] public static string TYPE_OF_LOSS1 { get { return RC.GetStr("TYPE_OF_LOSS1"); } }
        [global::Core.Sys.NotNull] public static string DATE_OF_LOSS1 { get { return RC.GetStr("DATE_OF_LOSS1"); } }
        /// <summary>
        /// ADJUSTER, ADJUSTER1 and ADJUSTER2 are three unrelated keys that differ only by suffix.
        /// Nothing here makes one fall back to another.
        /// </summary>
        [global::Core.Sys.NotNull] public static string ADJUSTER { get { return RC.GetStr("ADJUSTER"); } }
        [global::Core.Sys.NotNull] public static string POLICY_INFORMATION { get { return RC.GetStr("POLICY_INFORMATION"); } }
        [global::Core.Sys.NotNull] public static string POLICY_NUMBER1 { get { return RC.GetStr("POLICY_NUMBER1"); } }
        /// <summary>
        /// POLICYDATES with no underscore and POLICY_DATES further down are separate keys, because
        /// the underscore is part of the string. A call site that uses the wrong one still compiles
        /// and simply reads the other key.
        /// </summary>
        [global::Core.Sys.NotNull] public static string POLICYDATES { get { return RC.GetStr("POLICYDATES"); } }
        [global::Core.Sys.NotNull] public static string SAVE_AND_CLOSE1 { get { return RC.GetStr("SAVE_AND_CLOSE1"); } }
        [global::Core.Sys.NotNull] public static string INFORMATION { get { return RC.GetStr("INFORMATION"); } }
        [global::Core.Sys.NotNull] public static string CAT_CODE_IF_APPLICABLE { get { return RC.GetStr("CAT_CODE_IF_APPLICABLE"); } }
        [global::Core.Sys.NotNull] public static string TODAY_S_DATE { get { return RC.GetStr("TODAY_S_DATE"); } }
        [global::Core.Sys.NotNull] public static string EXPRESS_SAME_DAY_SERVICE { get { return RC.GetStr("EXPRESS_SAME_DAY_SERVICE"); } }
        [global::Core.Sys.NotNull] public static string INVOICE_TO { get { return RC.GetStr("INVOICE_TO"); } }
        [global::Core.Sys.NotNull] public static string CONTRACTOR_OTHER { get { return RC.GetStr("CONTRACTOR_OTHER"); } }
        [global::Core.Sys.NotNull] public static string RETURN_TO_SERVER { get { return RC.GetStr("RETURN_TO_SERVER"); } }
        /// <summary>
        /// ADJUSTER1 passes "ADJUSTER1", which is distinct from the plain ADJUSTER above and
        /// ADJUSTER2 below.
        /// </summary>
        [global::Core.Sys.NotNull] public static string ADJUSTER1 { get { return RC.GetStr("ADJUSTER1"); } }
        [global::Core.Sys.NotNull] public static string CLAIM_OFFICE { get { return RC.GetStr("CLAIM_OFFICE"); } }
        /// <summary>
        /// The third of the ADJUSTER variants. Its key "ADJUSTER2" is independent of the other two.
        /// </summary>
        [global::Core.Sys.NotNull] public static string ADJUSTER2 { get { return RC.GetStr("ADJUSTER2"); } }
        [global::Core.Sys.NotNull] public static string ADJUSTER_PHONE { get { return RC.GetStr("ADJUSTER_PHONE"); } }
        [global::Core.Sys.NotNull] public static string FAX { get { return RC.GetStr("FAX"); } }
        [global::Core.Sys.NotNull] public static string FORM_COMPLETED_BY { get { return RC.GetStr("FORM_COMPLETED_BY"); } }
        [global::Core.Sys.NotNull] public static string OTHER_LIST { get { return RC.GetStr("OTHER_LIST"); } }
        [global::Core.Sys.NotNull] public static string CLAIM { get { return RC.GetStr("CLAIM"); } }
        [global::Core.Sys.NotNull] public static string INSURED_NAME1 { get { return RC.GetStr("INSURED_NAME1"); } }
        [global::Core.Sys.NotNull] public static string CITY_ST_ZIP_OF_LOSS { get { return RC.GetStr("CITY_ST_ZIP_OF_LOSS"); } }
        [global::Core.Sys.NotNull] public static string CLAIM_TYPE { get { return RC.GetStr("CLAIM_TYPE"); } }
        [global::Core.Sys.NotNull] public static string LOCATION_TYPE { get { return RC.GetStr("LOCATION_TYPE"); } }
        [global::Core.Sys.NotNull] public static string SAMPLES { get { return RC.GetStr("SAMPLES"); } }
        [global::Core.Sys.NotNull] public static string PRINT_PREVIEW { get { return RC.GetStr("PRINT_PREVIEW"); } }
        [global::Core.Sys.NotNull] public static string PRICE_NOTE { get { return RC.GetStr("PRICE_NOTE"); } }
        [global::Core.Sys.NotNull] public static string ITEM_PROPERTY_EDITOR { get { return RC.GetStr("ITEM_PROPERTY_EDITOR"); } }
        [global::Core.Sys.NotNull] public static string LABOR_MINIMUM_ITEMS { get { return RC.GetStr("LABOR_MINIMUM_ITEMS"); } }
        [global::Core.Sys.NotNull] public static string ADD_TO_QUOTE { get { return RC.GetStr("ADD_TO_QUOTE"); } }
        [global::Core.Sys.NotNull] public static string ITEM_DESCRIPTION { get { return RC.GetStr("ITEM_DESCRIPTION"); } }
        [global::Core.Sys.NotNull] public static string ROOM { get { return RC.GetStr("ROOM"); } }
        [global::Core.Sys.NotNull] public static string ADD_ITEM { get { return RC.GetStr("ADD_ITEM"); } }
        [global::Core.Sys.NotNull] public static string ADD_ITEM_TO_GROUPING { get { return RC.GetStr("ADD_ITEM_TO_GROUPING"); } }
        [global::Core.Sys.NotNull] public static string QUOTED_COST { get { return RC.GetStr("QUOTED_COST"); } }
        [global::Core.Sys.NotNull] public static string ESTIMATE_COST { get { return RC.GetStr("ESTIMATE_COST"); } }
        [global::Core.Sys.NotNull] public static string BASE_AMOUNT { get { return RC.GetStr("BASE_AMOUNT"); } }
        [global::Core.Sys.NotNull] public static string ITEM_LABOR { get { return RC.GetStr("ITEM_LABOR"); } }
        [global::Core.Sys.NotNull] public static string ADJUSTED_AMOUNT { get { return RC.GetStr("ADJUSTED_AMOUNT"); } }
        [global::Core.Sys.NotNull] public static string SALES_TAX { get { return RC.GetStr("SALES_TAX"); } }
        /// <summary>
        /// O_AMP_P and O_AMP_P1, two lines down, are separate keys that differ only by the trailing
        /// 1.
        /// </summary>
        [global::Core.Sys.NotNull] public static string O_AMP_P { get { return RC.GetStr("O_AMP_P"); } }
        [global::Core.Sys.NotNull] public static string APPLY1 { get { return RC.GetStr("APPLY1"); } }
        [global::Core.Sys.NotNull] public static string O_AMP_P1 { get { return RC.GetStr("O_AMP_P1"); } }
        [global::Core.Sys.NotNull] public static string PWI { get { return RC.GetStr("PWI"); } }
        /// <summary>
        /// LOCK_AMT and LOCK_AMOUNT, on the next line, are spelled differently and so pass
        /// different keys, even though both names share a stem.
        /// </summary>
        [global::Core.Sys.NotNull] public static string LOCK_AMT { get { return RC.GetStr("LOCK_AMT"); } }
        [global::Core.Sys.NotNull] public static string LOCK_AMOUNT { get { return RC.GetStr("LOCK_AMOUNT"); } }
        [global::Core.Sys.NotNull] public static string DIRECT_HOURS { get { return RC.GetStr("DIRECT_HOURS"); } }
        [global::Core.Sys.NotNull] public static string SE_HOURS { get { return RC.GetStr("SE_HOURS"); } }
        [global::Core.Sys.NotNull] public static string TOTAL_HOURS { get { return RC.GetStr("TOTAL_HOURS"); } }
        [global::Core.Sys.NotNull] public static string MISC_ITEM { get { return RC.GetStr("MISC_ITEM"); } }
        [global::Core.Sys.NotNull] public static string ATTACHMENTS { get { return RC.GetStr("ATTACHMENTS"); } }
        [global::Core.Sys.NotNull] public static string SALVAGE_RESTORED { get { return RC.GetStr("SALVAGE_RESTORED"); } }
        [global::Core.Sys.NotNull] public static string RE_RUN_ASSEMBLY { get { return RC.GetStr("RE_RUN_ASSEMBLY"); } }
        [global::Core.Sys.NotNull] public static string CAT1 { get { return RC.GetStr("CAT1"); } }
        [global::Core.Sys.NotNull] public static string SEL1 { get { return RC.GetStr("SEL1"); } }
        /// <summary>
        /// ACT1 looks up "ACT1", separate from the ACT property earlier in the list.
        /// </summary>
        [global::Core.Sys.NotNull] public static string ACT1 { get { return RC.GetStr("ACT1"); } }
        [global::Core.Sys.NotNull] public static string VARIATIONS { get { return RC.GetStr("VARIATIONS"); } }
        [global::Core.Sys.NotNull] public static string SELECT_VENDOR_ITEM { get { return RC.GetStr("SELECT_VENDOR_ITEM"); } }
        [global::Core.Sys.NotNull] public static string DESC { get { return RC.GetStr("DESC"); } }
        [global::Core.Sys.NotNull] public static string CALC { get { return RC.GetStr("CALC"); } }
        [global::Core.Sys.NotNull] public static string COV { get { return RC.GetStr("COV"); } }
        [global::Core.Sys.NotNull] public static string REPLACEMENT { get { return RC.GetStr("REPLACEMENT"); } }
        [global::Core.Sys.NotNull] public static string PAID_WHEN_INCURRED { get { return RC.GetStr("PAID_WHEN_INCURRED"); } }
        [global::Core.Sys.NotNull] public static string SAVE_MACRO { get { return RC.GetStr("SAVE_MACRO"); } }
        [global::Core.Sys.NotNull] public static string GLOBAL_CHANGES1 { get { return RC.GetStr("GLOBAL_CHANGES1"); } }
        [global::Core.Sys.NotNull] public static string DUPLICATE_MODIFY { get { return RC.GetStr("DUPLICATE_MODIFY"); } }
        [global::Core.Sys.NotNull] public static string RELATED_ITEMS { get { return RC.GetStr("RELATED_ITEMS"); } }
        /// <summary>
        /// FIND1 is the suffixed partner of FIND. Its key "FIND1" is independent of the other.
        /// </summary>
        [global::Core.Sys.NotNull] public static string FIND1 { get { return RC.GetStr("FIND1"); } }
        [global::Core.Sys.NotNull] public static string FIND_WHAT { get { return RC.GetStr("FIND_WHAT"); } }
        [global::Core.Sys.NotNull] public static string SEARCH_FORWARD { get { return RC.GetStr("SEARCH_FORWARD"); } }
        [global::Core.Sys.NotNull] public static string SEARCH_BACKWARD { get { return RC.GetStr("SEARCH_BACKWARD"); } }
        [global::Core.Sys.NotNull] public static string CAT_CODE { get { return RC.GetStr("CAT_CODE"); } }
        [global::Core.Sys.NotNull] public static string AFO { get { return RC.GetStr("AFO"); } }
        /// <summary>
        /// This underscored form is a different key from POLICYDATES earlier in the list.
        /// </summary>
        [global::Core.Sys.NotNull] public static string POLICY_DATES { get { return RC.GetStr("POLICY_DATES"); } }
        /// <summary>
        /// TO1 reads "TO1", not "TO", so the two properties can return different strings.
        /// </summary>
        [global::Core.Sys.NotNull] public static string TO1 { get { return RC.GetStr("TO1"); } }
        [global::Core.Sys.NotNull] public static string INITIAL_COVERAGE { get { return RC.GetStr("INITIAL_COVERAGE"); } }
        [global::Core.Sys.NotNull] public static string FORM_NUMBERS { get { return RC.GetStr("FORM_NUMBERS"); } }
        [global::Core.Sys.NotNull] public static string NO_ROOMS_AFFECTED { get { return RC.GetStr("NO_ROOMS_AFFECTED"); } }
        [global::Core.Sys.NotNull] public static string ADJ_FILE_NUMBER { get { return RC.GetStr("ADJ_FILE_NUMBER"); } }
        [global::Core.Sys.NotNull] public static string ROOF_DAMAGE { get { return RC.GetStr("ROOF_DAMAGE"); } }
        [global::Core.Sys.NotNull] public static string WATER_CATEGORY { get { return RC.GetStr("WATER_CATEGORY"); } }
        [global::Core.Sys.NotNull] public static string WATER_CLASS { get { return RC.GetStr("WATER_CLASS"); } }
        [global::Core.Sys.NotNull] public static string POLICY_TYPE1 { get { return RC.GetStr("POLICY_TYPE1"); } }
        [global::Core.Sys.NotNull] public static string APPLY_DEDUCTIBLE { get { return RC.GetStr("APPLY_DEDUCTIBLE"); } }
        [global::Core.Sys.NotNull] public static string ACROSS_ALL_COVERAGES { get { return RC.GetStr("ACROSS_ALL_COVERAGES"); } }
        [global::Core.Sys.NotNull] public static string COINSURANCE_AFTER_DEDUCTIBLE { get { return RC.GetStr("COINSURANCE_AFTER_DEDUCTIBLE"); } }
        [global::Core.Sys.NotNull] public static string LOSS_REPORTING { get { return RC.GetStr("LOSS_REPORTING"); } }
        /// <summary>
        /// ROOF_TYPE ends the list and follows the same pattern as every member above: a fresh
        /// RC.GetStr call per read, with the property's own name as the key.
        /// </summary>
        [global::Core.Sys.NotNull] public static string ROOF_TYPE { get { return RC.GetStr("ROOF_TYPE"); } }
    }
}
