/*
 * Exposes a set of read-only static string properties on the partial class RS, each returning the
 * result of RC.GetStr called with a key literal spelled exactly like the property's own name. The
 * properties keep no state and do not depend on one another, so they can be read in any order.
 * Each read makes a fresh call, because nothing here stores the returned string. RS is static, so
 * callers read these as RS.NAME without creating an instance.
 */
using Core.Sys;

namespace Ixrerio.Data.Res
{
    public static partial class RS
    {
        /// <summary>
        /// The compiler does not tie the key literal to the property name, so the two must be kept
        /// identical by hand. Renaming only the property leaves the requested key as it was. A typo
        /// in the literal requests a different key with no compile error. Every property below
        /// follows this same one-line pattern.
        /// </summary>
        [NotNull] public static string ROOF_AGE { get { return RC.GetStr("ROOF_AGE"); } }
        [NotNull] public static string FULL_ROOF_REPLACEMENT { get { return RC.GetStr("FULL_ROOF_REPLACEMENT"); } }
        [NotNull] public static string FULL_WOOD_FLOORING_REPLACEMENT { get { return RC.GetStr("FULL_WOOD_FLOORING_REPLACEMENT"); } }
        [NotNull] public static string FULL_HVAC_COMPONENT { get { return RC.GetStr("FULL_HVAC_COMPONENT"); } }
        [NotNull] public static string FULL_FENCING_REPLACEMENT { get { return RC.GetStr("FULL_FENCING_REPLACEMENT"); } }
        [NotNull] public static string FULL_SIDING_REPLACEMENT { get { return RC.GetStr("FULL_SIDING_REPLACEMENT"); } }
        [NotNull] public static string PAID_BILL_ONLY { get { return RC.GetStr("PAID_BILL_ONLY"); } }
        [NotNull] public static string WAIVER { get { return RC.GetStr("WAIVER"); } }
        [NotNull] public static string MACRO_INFORMATION { get { return RC.GetStr("MACRO_INFORMATION"); } }
        [NotNull] public static string DISPLAY_MACRO_IN { get { return RC.GetStr("DISPLAY_MACRO_IN"); } }
        [NotNull] public static string ITEM_TYPE { get { return RC.GetStr("ITEM_TYPE"); } }
        [NotNull] public static string LINE_ITEM { get { return RC.GetStr("LINE_ITEM"); } }
        /// <summary>
        /// The numeric suffix is part of the key, so the whole string "FILTER1" is what gets
        /// passed, not a base name plus a number.
        /// </summary>
        [NotNull] public static string FILTER1 { get { return RC.GetStr("FILTER1"); } }
        [NotNull] public static string USE_DEFAULT_ACTIVITY { get { return RC.GetStr("USE_DEFAULT_ACTIVITY"); } }
        /// <summary>
        /// As with FILTER1, the trailing digit is part of the key, so "CALCULATION1" is requested
        /// as one whole string.
        /// </summary>
        [NotNull] public static string CALCULATION1 { get { return RC.GetStr("CALCULATION1"); } }
        [NotNull] public static string EDIT_TAGS { get { return RC.GetStr("EDIT_TAGS"); } }
        [NotNull] public static string BOLD { get { return RC.GetStr("BOLD"); } }
        [NotNull] public static string UNDERLINE { get { return RC.GetStr("UNDERLINE"); } }
        [NotNull] public static string INTERNAL_NOTE { get { return RC.GetStr("INTERNAL_NOTE"); } }
        [NotNull] public static string SAVE_MACRO_INFORMATION { get { return RC.GetStr("SAVE_MACRO_INFORMATION"); } }
        [NotNull] public static string MAXIMUM_LIMITS { get { return RC.GetStr("MAXIMUM_LIMITS"); } }
        [NotNull] public static string MAXIMUM_COMPONENT { get { return RC.GetStr("MAXIMUM_COMPONENT"); } }
        [NotNull] public static string MAXIMUM { get { return RC.GetStr("MAXIMUM"); } }
        [NotNull] public static string INDICATE_WHY_THE_VIOLATION_IS { get { return RC.GetStr("INDICATE_WHY_THE_VIOLATION_IS"); } }
        [NotNull] public static string ORDER_FULFILMENT { get { return RC.GetStr("ORDER_FULFILMENT"); } }
        [NotNull] public static string RETAILER { get { return RC.GetStr("RETAILER"); } }
        [NotNull] public static string ACCOUNT { get { return RC.GetStr("ACCOUNT"); } }
        [NotNull] public static string ITEMS_TO_FULFIL { get { return RC.GetStr("ITEMS_TO_FULFIL"); } }
        [NotNull] public static string ITEM_TOTAL { get { return RC.GetStr("ITEM_TOTAL"); } }
        [NotNull] public static string TAX1 { get { return RC.GetStr("TAX1"); } }
        [NotNull] public static string GRAND_TOTAL1 { get { return RC.GetStr("GRAND_TOTAL1"); } }
        [NotNull] public static string ORDER_INFORMATION { get { return RC.GetStr("ORDER_INFORMATION"); } }
        /// <summary>
        /// The leading underscore is kept in the key literal. "_PURCHASE_ORDER_NUMBER" and the same
        /// text without the underscore would be two different keys.
        /// </summary>
        [NotNull] public static string _PURCHASE_ORDER_NUMBER { get { return RC.GetStr("_PURCHASE_ORDER_NUMBER"); } }
        [NotNull] public static string _ORDER_CONTACT_NAME { get { return RC.GetStr("_ORDER_CONTACT_NAME"); } }
        [NotNull] public static string _ORDER_CONTACT_PHONE { get { return RC.GetStr("_ORDER_CONTACT_PHONE"); } }
        [NotNull] public static string _ORDER_CONTACT_EMAIL { get { return RC.GetStr("_ORDER_CONTACT_EMAIL"); } }
        [NotNull] public static string ORDER_NOTE { get { return RC.GetStr("ORDER_NOTE"); } }
        /// <summary>
        /// Like the other underscore-prefixed names near it, the key includes the leading
        /// underscore character exactly as written.
        /// </summary>
        [NotNull] public static string _REQUIRED_FOR_COMPLETION { get { return RC.GetStr("_REQUIRED_FOR_COMPLETION"); } }
        [NotNull] public static string _DELIVERY_CONTACT_NAME { get { return RC.GetStr("_DELIVERY_CONTACT_NAME"); } }
        [NotNull] public static string _DELIVERY_CONTACT_ADDRESS { get { return RC.GetStr("_DELIVERY_CONTACT_ADDRESS"); } }
        [NotNull] public static string CNTY_POSTCODE { get { return RC.GetStr("CNTY_POSTCODE"); } }
        [NotNull] public static string DELIVERY_CONTACT_PHONE { get { return RC.GetStr("DELIVERY_CONTACT_PHONE"); } }
        [NotNull] public static string DELIVERY_CONTACT_EMAIL { get { return RC.GetStr("DELIVERY_CONTACT_EMAIL"); } }
        [NotNull] public static string SUBMIT { get { return RC.GetStr("SUBMIT"); } }
        [NotNull] public static string ACTIVITY_DEFAULT { get { return RC.GetStr("ACTIVITY_DEFAULT"); } }
        [NotNull] public static string USE_PRICE_LIST_DEFAULTS { get { return RC.GetStr("USE_PRICE_LIST_DEFAULTS"); } }
        [NotNull] public static string SELECT { get { return RC.GetStr("SELECT"); } }
        [NotNull] public static string SHOW_TAGS { get { return RC.GetStr("SHOW_TAGS"); } }
        [NotNull] public static string DEFAULT_TAGS { get { return RC.GetStr("DEFAULT_TAGS"); } }
        [NotNull] public static string DISTRIBUTE_MARKET_CONDITIONS { get { return RC.GetStr("DISTRIBUTE_MARKET_CONDITIONS"); } }
        [NotNull] public static string INCLUDE_ADVANCE_PAYMENTS { get { return RC.GetStr("INCLUDE_ADVANCE_PAYMENTS"); } }
        [NotNull] public static string DEPRECIATION_OPTIONS { get { return RC.GetStr("DEPRECIATION_OPTIONS"); } }
        [NotNull] public static string DEPRECIATE_MATERIAL { get { return RC.GetStr("DEPRECIATE_MATERIAL"); } }
        [NotNull] public static string DEPRECIATE_NON_MATERIAL { get { return RC.GetStr("DEPRECIATE_NON_MATERIAL"); } }
        [NotNull] public static string DEPRECIATE_REMOVAL { get { return RC.GetStr("DEPRECIATE_REMOVAL"); } }
        [NotNull] public static string DEPRECIATE_OVERHEAD_AND_PROFIT { get { return RC.GetStr("DEPRECIATE_OVERHEAD_AND_PROFIT"); } }
        [NotNull] public static string DEPRECIATE_SALES_TAX { get { return RC.GetStr("DEPRECIATE_SALES_TAX"); } }
        [NotNull] public static string IGNORE_ITEM_DEPRECIATION_UNDER { get { return RC.GetStr("IGNORE_ITEM_DEPRECIATION_UNDER"); } }
        [NotNull] public static string DEPRECIATION_DEFAULT { get { return RC.GetStr("DEPRECIATION_DEFAULT"); } }
        [NotNull] public static string DEPRECIATE_BY { get { return RC.GetStr("DEPRECIATE_BY"); } }
        [NotNull] public static string LABOR_BURDENS { get { return RC.GetStr("LABOR_BURDENS"); } }
        [NotNull] public static string LABOR_BURDEN { get { return RC.GetStr("LABOR_BURDEN"); } }
        /// <summary>
        /// The key here is the short literal "_RATE", underscore included. Changing either the name
        /// or the literal alone breaks the name-equals-key pattern the rest of this class keeps.
        /// </summary>
        [NotNull] public static string _RATE { get { return RC.GetStr("_RATE"); } }
        [NotNull] public static string TRADE_SPECIFIC_BURDEN { get { return RC.GetStr("TRADE_SPECIFIC_BURDEN"); } }
        [NotNull] public static string LIABILITY { get { return RC.GetStr("LIABILITY"); } }
        [NotNull] public static string FRINGE_BENEFITS { get { return RC.GetStr("FRINGE_BENEFITS"); } }
        [NotNull] public static string WORKERS_COMP { get { return RC.GetStr("WORKERS_COMP"); } }
        [NotNull] public static string TYPE_OF_LABOR { get { return RC.GetStr("TYPE_OF_LABOR"); } }
        [NotNull] public static string TOTAL_GLOBAL_AMP_TRADE { get { return RC.GetStr("TOTAL_GLOBAL_AMP_TRADE"); } }
        [NotNull] public static string OVERHEAD_AND_PROFIT { get { return RC.GetStr("OVERHEAD_AND_PROFIT"); } }
        [NotNull] public static string OVERHEAD { get { return RC.GetStr("OVERHEAD"); } }
        [NotNull] public static string PROFIT { get { return RC.GetStr("PROFIT"); } }
        [NotNull] public static string CUMULATIVE_OVERHEAD_AND_PROFIT { get { return RC.GetStr("CUMULATIVE_OVERHEAD_AND_PROFIT"); } }
        [NotNull] public static string CHECKPOINT_PRICE_LIST { get { return RC.GetStr("CHECKPOINT_PRICE_LIST"); } }
        [NotNull] public static string PRICE_LIST1 { get { return RC.GetStr("PRICE_LIST1"); } }
        [NotNull] public static string TAX_JURISDICTION { get { return RC.GetStr("TAX_JURISDICTION"); } }
        [NotNull] public static string PRICE_LIST_FILTER { get { return RC.GetStr("PRICE_LIST_FILTER"); } }
        /// <summary>
        /// JOB_TAX_TYPE and JOB_TAX_TYPE1 further down are separate properties passing separate
        /// keys. Editing one literal has no effect on what the other returns.
        /// </summary>
        [NotNull] public static string JOB_TAX_TYPE { get { return RC.GetStr("JOB_TAX_TYPE"); } }
        [NotNull] public static string TOTAL_GLA_OF_PROPERTY { get { return RC.GetStr("TOTAL_GLA_OF_PROPERTY"); } }
        [NotNull] public static string NEW_CONSTRUCTION { get { return RC.GetStr("NEW_CONSTRUCTION"); } }
        [NotNull] public static string CONTRACTOR { get { return RC.GetStr("CONTRACTOR"); } }
        [NotNull] public static string HOMEOWNER { get { return RC.GetStr("HOMEOWNER"); } }
        [NotNull] public static string COMPANY_HEADER1 { get { return RC.GetStr("COMPANY_HEADER1"); } }
        [NotNull] public static string CLOSING_STATEMENT { get { return RC.GetStr("CLOSING_STATEMENT"); } }
        [NotNull] public static string SALVAGE_RETENTION { get { return RC.GetStr("SALVAGE_RETENTION"); } }
        [NotNull] public static string LUMP_SUM { get { return RC.GetStr("LUMP_SUM"); } }
        [NotNull] public static string LINE_ITEMS_SUM { get { return RC.GetStr("LINE_ITEMS_SUM"); } }
        [NotNull] public static string MODEL { get { return RC.GetStr("MODEL"); } }
        [NotNull] public static string ADD_ONS { get { return RC.GetStr("ADD_ONS"); } }
        [NotNull] public static string REPORT_TEXT { get { return RC.GetStr("REPORT_TEXT"); } }
        /// <summary>
        /// The key literal matches the property name character for character, including the
        /// trailing single-letter segment after the last underscore.
        /// </summary>
        [NotNull] public static string RE_PRICE_ESTIMATE_S { get { return RC.GetStr("RE_PRICE_ESTIMATE_S"); } }
        [NotNull] public static string RE_PRICE_XACTCONTENTS_VENDOR { get { return RC.GetStr("RE_PRICE_XACTCONTENTS_VENDOR"); } }
        [NotNull] public static string RE_PRICE_XACTCONTENTS_GENERAL { get { return RC.GetStr("RE_PRICE_XACTCONTENTS_GENERAL"); } }
        [NotNull] public static string RE_PRICE_PRICE_LIST_ITEMS { get { return RC.GetStr("RE_PRICE_PRICE_LIST_ITEMS"); } }
        [NotNull] public static string JURISDICTION { get { return RC.GetStr("JURISDICTION"); } }
        [NotNull] public static string CATEGORIES { get { return RC.GetStr("CATEGORIES"); } }
        [NotNull] public static string IF_ITEM_PRICE_STRUCTURE { get { return RC.GetStr("IF_ITEM_PRICE_STRUCTURE"); } }
        [NotNull] public static string RE_PRICE { get { return RC.GetStr("RE_PRICE"); } }
        /// <summary>
        /// This property and PAUSE_TO_CONFIRM_MANUALLY_RE1 two lines below differ only by the
        /// suffix digit. Each passes its own full name as the key, so they are looked up
        /// independently.
        /// </summary>
        [NotNull] public static string PAUSE_TO_CONFIRM_MANUALLY_RE { get { return RC.GetStr("PAUSE_TO_CONFIRM_MANUALLY_RE"); } }
        [NotNull] public static string IF_ITEM_DESCRIPTION_DIFFERS { get { return RC.GetStr("IF_ITEM_DESCRIPTION_DIFFERS"); } }
        /// <summary>
        /// Its key differs from the one two lines above only by the final "1". Swapping the two
        /// literals would swap which string each property returns.
        /// </summary>
        [NotNull] public static string PAUSE_TO_CONFIRM_MANUALLY_RE1 { get { return RC.GetStr("PAUSE_TO_CONFIRM_MANUALLY_RE1"); } }
        [NotNull] public static string IF_ITEM_DOES_NOT_EXIST_IN_THE { get { return RC.GetStr("IF_ITEM_DOES_NOT_EXIST_IN_THE"); } }
        [NotNull] public static string DATE1 { get { return RC.GetStr("DATE1"); } }
        [NotNull] public static string CALC1 { get { return RC.GetStr("CALC1"); } }
        [NotNull] public static string ITEM_AMOUNT { get { return RC.GetStr("ITEM_AMOUNT"); } }
        [NotNull] public static string USER1 { get { return RC.GetStr("USER1"); } }
        [NotNull] public static string GREEN { get { return RC.GetStr("GREEN"); } }
        [NotNull] public static string ADD_DOCUMENTS { get { return RC.GetStr("ADD_DOCUMENTS"); } }
        [NotNull] public static string SELECT_ALL { get { return RC.GetStr("SELECT_ALL"); } }
        [NotNull] public static string UNSELECT_ALL { get { return RC.GetStr("UNSELECT_ALL"); } }
        [NotNull] public static string IS_THIS_FORM_COMPLETE { get { return RC.GetStr("IS_THIS_FORM_COMPLETE"); } }
        [NotNull] public static string INCLUDE_NFIP_HEADER { get { return RC.GetStr("INCLUDE_NFIP_HEADER"); } }
        [NotNull] public static string INCLUDE_FORM_NUMBER { get { return RC.GetStr("INCLUDE_FORM_NUMBER"); } }
        [NotNull] public static string EXPORT_PDF_FILE { get { return RC.GetStr("EXPORT_PDF_FILE"); } }
        [NotNull] public static string EMAIL_PDF_FILE { get { return RC.GetStr("EMAIL_PDF_FILE"); } }
        /// <summary>
        /// The key is "_LT_BACK" as written, with its leading underscore. It is a different key
        /// from the one used by BACK further down.
        /// </summary>
        [NotNull] public static string _LT_BACK { get { return RC.GetStr("_LT_BACK"); } }
        /// <summary>
        /// The key is the literal "NEXT_GT", passed unchanged like every other key in this class.
        /// </summary>
        [NotNull] public static string NEXT_GT { get { return RC.GetStr("NEXT_GT"); } }
        [NotNull] public static string DISPLAY_SITUATION { get { return RC.GetStr("DISPLAY_SITUATION"); } }
        [NotNull] public static string USE_PRICELIST_VALUE { get { return RC.GetStr("USE_PRICELIST_VALUE"); } }
        [NotNull] public static string SHOW_ROW_DETAILS { get { return RC.GetStr("SHOW_ROW_DETAILS"); } }
        [NotNull] public static string RE_PRICE_SUMMARY { get { return RC.GetStr("RE_PRICE_SUMMARY"); } }
        [NotNull] public static string ORIGINAL_PRICE_LIST { get { return RC.GetStr("ORIGINAL_PRICE_LIST"); } }
        [NotNull] public static string NEW_PRICE_LIST { get { return RC.GetStr("NEW_PRICE_LIST"); } }
        [NotNull] public static string ORIGINAL_TOTAL { get { return RC.GetStr("ORIGINAL_TOTAL"); } }
        [NotNull] public static string NEW_TOTAL { get { return RC.GetStr("NEW_TOTAL"); } }
        [NotNull] public static string TOTAL_DIFFERENCE { get { return RC.GetStr("TOTAL_DIFFERENCE"); } }
        [NotNull] public static string ROOM_MAPPING_FORM { get { return RC.GetStr("ROOM_MAPPING_FORM"); } }
        [NotNull] public static string ROOM_TO_IMPORT { get { return RC.GetStr("ROOM_TO_IMPORT"); } }
        [NotNull] public static string EXISTING_GROUPING { get { return RC.GetStr("EXISTING_GROUPING"); } }
        [NotNull] public static string ROOM_NAME { get { return RC.GetStr("ROOM_NAME"); } }
        [NotNull] public static string IS_MAPPED { get { return RC.GetStr("IS_MAPPED"); } }
        [NotNull] public static string IMPORT1 { get { return RC.GetStr("IMPORT1"); } }
        [NotNull] public static string MAPPED_TO { get { return RC.GetStr("MAPPED_TO"); } }
        [NotNull] public static string PREVIOUS_MAPPINGS { get { return RC.GetStr("PREVIOUS_MAPPINGS"); } }
        [NotNull] public static string REFINE_RESULTS_BY { get { return RC.GetStr("REFINE_RESULTS_BY"); } }
        [NotNull] public static string PRICE { get { return RC.GetStr("PRICE"); } }
        [NotNull] public static string GO { get { return RC.GetStr("GO"); } }
        [NotNull] public static string BRAND { get { return RC.GetStr("BRAND"); } }
        [NotNull] public static string PRICE_LIST_SEARCHES { get { return RC.GetStr("PRICE_LIST_SEARCHES"); } }
        [NotNull] public static string INTEGRATED_INTERNET_SEARCHES { get { return RC.GetStr("INTEGRATED_INTERNET_SEARCHES"); } }
        [NotNull] public static string COMBINED_SOURCES { get { return RC.GetStr("COMBINED_SOURCES"); } }
        [NotNull] public static string XACTCONTENTS_SEARCHES { get { return RC.GetStr("XACTCONTENTS_SEARCHES"); } }
        [NotNull] public static string SEARCH_PRICE_LIST_BY_DIVISION { get { return RC.GetStr("SEARCH_PRICE_LIST_BY_DIVISION"); } }
        [NotNull] public static string SIMILAR_ITEM_SEARCH { get { return RC.GetStr("SIMILAR_ITEM_SEARCH"); } }
        [NotNull] public static string RELATED_ITEM_SEARCH { get { return RC.GetStr("RELATED_ITEM_SEARCH"); } }
        [NotNull] public static string MISC_ITEM1 { get { return RC.GetStr("MISC_ITEM1"); } }
        [NotNull] public static string REFINED_TOPICS { get { return RC.GetStr("REFINED_TOPICS"); } }
        [NotNull] public static string SEARCH_RESULTS { get { return RC.GetStr("SEARCH_RESULTS"); } }
        [NotNull] public static string SIMILAR { get { return RC.GetStr("SIMILAR"); } }
        [NotNull] public static string RELATED { get { return RC.GetStr("RELATED"); } }
        [NotNull] public static string MATCHING_VENDOR_ITEMS { get { return RC.GetStr("MATCHING_VENDOR_ITEMS"); } }
        [NotNull] public static string ITEMS { get { return RC.GetStr("ITEMS"); } }
        [NotNull] public static string IMAGES { get { return RC.GetStr("IMAGES"); } }
        [NotNull] public static string TAGS { get { return RC.GetStr("TAGS"); } }
        [NotNull] public static string TICK_SHEET { get { return RC.GetStr("TICK_SHEET"); } }
        [NotNull] public static string TAXABLE1 { get { return RC.GetStr("TAXABLE1"); } }
        [NotNull] public static string SUBCONTRACTOR1 { get { return RC.GetStr("SUBCONTRACTOR1"); } }
        [NotNull] public static string CREDIT_ITEM { get { return RC.GetStr("CREDIT_ITEM"); } }
        [NotNull] public static string JOB_TAX_TYPE1 { get { return RC.GetStr("JOB_TAX_TYPE1"); } }
        /// <summary>
        /// The property name is the single letter I, and its key is the one-character string "I",
        /// following the same name-equals-key pattern.
        /// </summary>
        [NotNull] public static string I { get { return RC.GetStr("I"); } }
        [NotNull] public static string TRADE1 { get { return RC.GetStr("TRADE1"); } }
        [NotNull] public static string REMOVE_PRICE1 { get { return RC.GetStr("REMOVE_PRICE1"); } }
        [NotNull] public static string CLEAR_NOTE { get { return RC.GetStr("CLEAR_NOTE"); } }
        [NotNull] public static string MINIMUM_GROUP { get { return RC.GetStr("MINIMUM_GROUP"); } }
        [NotNull] public static string VIEW_FILTERS { get { return RC.GetStr("VIEW_FILTERS"); } }
        [NotNull] public static string SHOW_ITEMS_THAT_MATCH_THE { get { return RC.GetStr("SHOW_ITEMS_THAT_MATCH_THE"); } }
        [NotNull] public static string ANY { get { return RC.GetStr("ANY"); } }
        [NotNull] public static string FILTER_RULES { get { return RC.GetStr("FILTER_RULES"); } }
        [NotNull] public static string INCOMPLETE_FILTERS_PRESENT { get { return RC.GetStr("INCOMPLETE_FILTERS_PRESENT"); } }
        [NotNull] public static string PREVIEW_CONTENTS { get { return RC.GetStr("PREVIEW_CONTENTS"); } }
        /// <summary>
        /// CONTENTS_COLLABORATION and CONTENTS_COLLABORATION1 on the next line pass two distinct
        /// keys. They return whatever RC.GetStr gives for each key separately.
        /// </summary>
        [NotNull] public static string CONTENTS_COLLABORATION { get { return RC.GetStr("CONTENTS_COLLABORATION"); } }
        [NotNull] public static string CONTENTS_COLLABORATION1 { get { return RC.GetStr("CONTENTS_COLLABORATION1"); } }
        [NotNull] public static string REP_COST { get { return RC.GetStr("REP_COST"); } }
        [NotNull] public static string TAXES { get { return RC.GetStr("TAXES"); } }
        [NotNull] public static string DEPR1 { get { return RC.GetStr("DEPR1"); } }
        /// <summary>
        /// BACK passes the key "BACK", which is distinct from "_LT_BACK" used earlier, so the two
        /// properties are independent lookups.
        /// </summary>
        [NotNull] public static string BACK { get { return RC.GetStr("BACK"); } }
        [NotNull] public static string FORWARD { get { return RC.GetStr("FORWARD"); } }
        [NotNull] public static string HOME1 { get { return RC.GetStr("HOME1"); } }
        [NotNull] public static string SEARCH_FOR2 { get { return RC.GetStr("SEARCH_FOR2"); } }
        [NotNull] public static string SEARCH_FEEDBACK { get { return RC.GetStr("SEARCH_FEEDBACK"); } }
        [NotNull] public static string REPLACE1 { get { return RC.GetStr("REPLACE1"); } }
        [NotNull] public static string IMPORT_FROM_EXCEL { get { return RC.GetStr("IMPORT_FROM_EXCEL"); } }
        [NotNull] public static string RESEQUENCE { get { return RC.GetStr("RESEQUENCE"); } }
        [NotNull] public static string SKIP_PRICING { get { return RC.GetStr("SKIP_PRICING"); } }
        [NotNull] public static string STATUS_INDICATORS { get { return RC.GetStr("STATUS_INDICATORS"); } }
        /// <summary>
        /// A new entry should copy this shape: a static read-only property with a literal equal to
        /// its name. Its name must not clash with any other member of RS in any of its partial
        /// declarations, because C# requires member names to be unique across all parts of a
        /// partial class.
        /// </summary>
        [NotNull] public static string AUTO_SUGGEST { get { return RC.GetStr("AUTO_SUGGEST"); } }
    }
}
