/*
 * Exposes a block of string values as static members of the partial class RS, one per key from
 * PLD_ITM_ACT_EQU_ASMS through PMT_TRACKER_EXCEL_IMPORT_ITEM_NOT_FOUND. Every member passes its
 * own name, spelled exactly, as the key to RC.GetStr and returns that call's result directly.
 * Nothing is stored, so each read or call makes a fresh RC.GetStr call. Members without parameters
 * are get-only properties, and members with parameters are methods that pass one to three objects,
 * in order, after the key. No member holds state or calls another member, so they can be used in
 * any order.
 */
using Core.Sys;

namespace Ixrerio.Data.Res
{
    public static partial class RS
    {
        /// <summary>
        /// The key literal repeats the property name character for character, and nothing here ties
        /// the two together. Renaming the property without changing the literal, or the reverse,
        /// leaves them out of step with no error from this code.
        /// </summary>
        [NotNull] public static string PLD_ITM_ACT_EQU_ASMS { get {return RC.GetStr("PLD_ITM_ACT_EQU_ASMS");} }
        [NotNull] public static string PLD_ITM_ACT_LAB_ASM { get {return RC.GetStr("PLD_ITM_ACT_LAB_ASM");} }
        [NotNull] public static string PLD_ITM_ACT_LAB_ASMS { get {return RC.GetStr("PLD_ITM_ACT_LAB_ASMS");} }
        [NotNull] public static string PLD_ITM_ACT_MAT_ASM { get {return RC.GetStr("PLD_ITM_ACT_MAT_ASM");} }
        [NotNull] public static string PLD_ITM_ACT_MAT_ASMS { get {return RC.GetStr("PLD_ITM_ACT_MAT_ASMS");} }
        /// <summary>
        /// PLD_ITM_ACTS comes after the PLD_ITM_ACT_ entries above it because this listing ranks
        /// the underscore ahead of letters. A new key belongs at its position under that same rule.
        /// </summary>
        [NotNull] public static string PLD_ITM_ACTS { get {return RC.GetStr("PLD_ITM_ACTS");} }
        [NotNull] public static string PLD_ITM_TAX_ALL { get {return RC.GetStr("PLD_ITM_TAX_ALL");} }
        [NotNull] public static string PLD_ITM_TAX_IN_LIST { get {return RC.GetStr("PLD_ITM_TAX_IN_LIST");} }
        [NotNull] public static string PLD_ITM_TAX_NOT_IN_LIST { get {return RC.GetStr("PLD_ITM_TAX_NOT_IN_LIST");} }
        /// <summary>
        /// PLD_ITMS likewise follows the PLD_ITM_TAX_ keys, since the underscore is placed before S
        /// in this ordering.
        /// </summary>
        [NotNull] public static string PLD_ITMS { get {return RC.GetStr("PLD_ITMS");} }
        [NotNull] public static string PLD_JOB_IN_USE { get {return RC.GetStr("PLD_JOB_IN_USE");} }
        [NotNull] public static string PLD_JURIS { get {return RC.GetStr("PLD_JURIS");} }
        [NotNull] public static string PLD_JURISES { get {return RC.GetStr("PLD_JURISES");} }
        [NotNull] public static string PLD_LAB_CMP { get {return RC.GetStr("PLD_LAB_CMP");} }
        [NotNull] public static string PLD_LAB_CMPS { get {return RC.GetStr("PLD_LAB_CMPS");} }
        [NotNull] public static string PLD_LAB_SPT { get {return RC.GetStr("PLD_LAB_SPT");} }
        [NotNull] public static string PLD_LAB_SPTS { get {return RC.GetStr("PLD_LAB_SPTS");} }
        /// <summary>
        /// Singular and plural forms such as PLD_LBR_MIN_GRP and PLD_LBR_MIN_GRPS are separate keys
        /// with separate getters. Neither takes a count, so the caller has to pick the one it
        /// needs.
        /// </summary>
        [NotNull] public static string PLD_LBR_MIN_GRP { get {return RC.GetStr("PLD_LBR_MIN_GRP");} }
        [NotNull] public static string PLD_LBR_MIN_GRPS { get {return RC.GetStr("PLD_LBR_MIN_GRPS");} }
        [NotNull] public static string PLD_MAT_CMP { get {return RC.GetStr("PLD_MAT_CMP");} }
        [NotNull] public static string PLD_MAT_CMPS { get {return RC.GetStr("PLD_MAT_CMPS");} }
        [NotNull] public static string PLD_MAT_SPT { get {return RC.GetStr("PLD_MAT_SPT");} }
        [NotNull] public static string PLD_MAT_SPTS { get {return RC.GetStr("PLD_MAT_SPTS");} }
        /// <summary>
        /// PLD_MM_ON_TAX and PLD_TAX_MM are distinct keys. Word order matters because each getter
        /// passes its own literal unchanged.
        /// </summary>
        [NotNull] public static string PLD_MM_ON_TAX { get {return RC.GetStr("PLD_MM_ON_TAX");} }
        [NotNull] public static string PLD_MODIFY { get {return RC.GetStr("PLD_MODIFY");} }
        [NotNull] public static string PLD_NEITHER { get {return RC.GetStr("PLD_NEITHER");} }
        [NotNull] public static string PLD_NO_MATCH { get {return RC.GetStr("PLD_NO_MATCH");} }
        [NotNull] public static string PLD_NO_MATCH_ACT { get {return RC.GetStr("PLD_NO_MATCH_ACT");} }
        [NotNull] public static string PLD_NO_RIGHTS_TO_SAVE { get {return RC.GetStr("PLD_NO_RIGHTS_TO_SAVE");} }
        [NotNull] public static string PLD_NON_TAXABLE { get {return RC.GetStr("PLD_NON_TAXABLE");} }
        [NotNull] public static string PLD_OP_TAX { get {return RC.GetStr("PLD_OP_TAX");} }
        /// <summary>
        /// Getters add no trimming, formatting or caching to what RC.GetStr returns for the key. If
        /// that call's result changes between reads, the next read reflects the change.
        /// </summary>
        [NotNull] public static string PLD_PL { get {return RC.GetStr("PLD_PL");} }
        [NotNull] public static string PLD_PL_NAME_IN_USE { get {return RC.GetStr("PLD_PL_NAME_IN_USE");} }
        [NotNull] public static string PLD_PLS { get {return RC.GetStr("PLD_PLS");} }
        [NotNull] public static string PLD_READ { get {return RC.GetStr("PLD_READ");} }
        [NotNull] public static string PLD_RO_PL_NO_SAVE { get {return RC.GetStr("PLD_RO_PL_NO_SAVE");} }
        /// <summary>
        /// PLD_S_TAX, PLD_S_TAX_ITM, PLD_S_TAX_ITMS and PLD_S_TAXES appear in this order. With the
        /// underscore ranked ahead of letters, PLD_S_TAX_ITM lands before PLD_S_TAXES.
        /// </summary>
        [NotNull] public static string PLD_S_TAX { get {return RC.GetStr("PLD_S_TAX");} }
        [NotNull] public static string PLD_S_TAX_ITM { get {return RC.GetStr("PLD_S_TAX_ITM");} }
        [NotNull] public static string PLD_S_TAX_ITMS { get {return RC.GetStr("PLD_S_TAX_ITMS");} }
        [NotNull] public static string PLD_S_TAXES { get {return RC.GetStr("PLD_S_TAXES");} }
        [NotNull] public static string PLD_SHALLOW { get {return RC.GetStr("PLD_SHALLOW");} }
        [NotNull] public static string PLD_TAX_MM { get {return RC.GetStr("PLD_TAX_MM");} }
        [NotNull] public static string PLD_TAX_OP { get {return RC.GetStr("PLD_TAX_OP");} }
        /// <summary>
        /// PLD_TAX1 and PLD_TAX2 follow PLD_TAX_MM and PLD_TAX_OP, so digits rank after the
        /// underscore here. Keep that rule when inserting a key nearby.
        /// </summary>
        [NotNull] public static string PLD_TAX1 { get {return RC.GetStr("PLD_TAX1");} }
        [NotNull] public static string PLD_TAX2 { get {return RC.GetStr("PLD_TAX2");} }
        [NotNull] public static string PLD_TAXABLE { get {return RC.GetStr("PLD_TAXABLE");} }
        /// <summary>
        /// PLD_UNDO_ADD is the first member here with parameters. A call PLD_UNDO_ADD(x, y) becomes
        /// RC.GetStr("PLD_UNDO_ADD", x, y), with arg0 and arg1 kept in that position. Swapping the
        /// arguments at a call site swaps which value RC.GetStr receives first.
        /// </summary>
        [NotNull] public static string PLD_UNDO_ADD([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("PLD_UNDO_ADD", arg0, arg1); }
        /// <summary>
        /// Being a method rather than a property, PLD_UNDO_DEL requires its one argument at every
        /// call site, and that argument goes to RC.GetStr right after the key.
        /// </summary>
        [NotNull] public static string PLD_UNDO_DEL([NotNull] object arg0) { return RC.GetStr("PLD_UNDO_DEL", arg0); }
        [NotNull] public static string PLD_UNDO_MOD([NotNull] object arg0) { return RC.GetStr("PLD_UNDO_MOD", arg0); }
        /// <summary>
        /// PLD_UNKNOWN_ERR_ACT and PLD_UNKNOWN_ERR_ITM_FLTR take no arguments. The values they
        /// return depend only on the key, not on any detail supplied by the caller.
        /// </summary>
        [NotNull] public static string PLD_UNKNOWN_ERR_ACT { get {return RC.GetStr("PLD_UNKNOWN_ERR_ACT");} }
        [NotNull] public static string PLD_UNKNOWN_ERR_ITM_FLTR { get {return RC.GetStr("PLD_UNKNOWN_ERR_ITM_FLTR");} }
        /// <summary>
        /// PLDC_PL_INFO follows every PLD_ entry above because C is placed after the underscore in
        /// this listing.
        /// </summary>
        [NotNull] public static string PLDC_PL_INFO { get {return RC.GetStr("PLDC_PL_INFO");} }
        /// <summary>
        /// Long keys like this one are still passed as a single literal equal to the property name.
        /// Any change to the key must be made in both places with identical spelling.
        /// </summary>
        [NotNull] public static string PLEASE_CLOSE_ESTIMATES_THEN_ACCEPT_PRICE_LIST_FROM_INBOX { get {return RC.GetStr("PLEASE_CLOSE_ESTIMATES_THEN_ACCEPT_PRICE_LIST_FROM_INBOX");} }
        [NotNull] public static string PLEASE_ENTER_AN_OVERRIDE_REASON { get {return RC.GetStr("PLEASE_ENTER_AN_OVERRIDE_REASON");} }
        [NotNull] public static string PLEASE_SELECT_AN_OVERRIDE_REASON { get {return RC.GetStr("PLEASE_SELECT_AN_OVERRIDE_REASON");} }
        /// <summary>
        /// PLS_NOT_DOWNLOADED sits between the PLEASE_ and PLWRITER_ keys because, at the third
        /// character, E comes before S and S comes before W.
        /// </summary>
        [NotNull] public static string PLS_NOT_DOWNLOADED { get {return RC.GetStr("PLS_NOT_DOWNLOADED");} }
        /// <summary>
        /// The PLWRITER_ block mixes properties and methods, and only members declared with
        /// parameters can pass values. Giving a property arguments later means turning it into a
        /// method and changing every call site.
        /// </summary>
        [NotNull] public static string PLWRITER_ALL_ITEMS { get {return RC.GetStr("PLWRITER_ALL_ITEMS");} }
        /// <summary>
        /// PLWRITER_BACK_TO and PLWRITER_FORWARD_TO each take a single object. Any value, including
        /// a number, is accepted and handed to RC.GetStr without conversion here.
        /// </summary>
        [NotNull] public static string PLWRITER_BACK_TO([NotNull] object arg0) { return RC.GetStr("PLWRITER_BACK_TO", arg0); }
        [NotNull] public static string PLWRITER_BAD_CONTROL_TYPE { get {return RC.GetStr("PLWRITER_BAD_CONTROL_TYPE");} }
        [NotNull] public static string PLWRITER_BURD_TAXES { get {return RC.GetStr("PLWRITER_BURD_TAXES");} }
        [NotNull] public static string PLWRITER_CANT_DEL_HEADING { get {return RC.GetStr("PLWRITER_CANT_DEL_HEADING");} }
        [NotNull] public static string PLWRITER_CANT_DEL_ITEM { get {return RC.GetStr("PLWRITER_CANT_DEL_ITEM");} }
        [NotNull] public static string PLWRITER_CANT_DUMP_PL { get {return RC.GetStr("PLWRITER_CANT_DUMP_PL");} }
        /// <summary>
        /// These methods do not check their arguments for null before forwarding them. What happens
        /// with a null depends entirely on RC.GetStr.
        /// </summary>
        [NotNull] public static string PLWRITER_CANT_FIX_CRC([NotNull] object arg0) { return RC.GetStr("PLWRITER_CANT_FIX_CRC", arg0); }
        /// <summary>
        /// Two-argument methods pass arg0 and then arg1. For example, PLWRITER_CANT_LOAD_PL_WHY(x,
        /// y) calls RC.GetStr("PLWRITER_CANT_LOAD_PL_WHY", x, y).
        /// </summary>
        [NotNull] public static string PLWRITER_CANT_LOAD_PL_WHY([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("PLWRITER_CANT_LOAD_PL_WHY", arg0, arg1); }
        [NotNull] public static string PLWRITER_CANT_OPEN_PL([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("PLWRITER_CANT_OPEN_PL", arg0, arg1); }
        [NotNull] public static string PLWRITER_CANT_READ_TIMED_BAK([NotNull] object arg0) { return RC.GetStr("PLWRITER_CANT_READ_TIMED_BAK", arg0); }
        [NotNull] public static string PLWRITER_CANT_SAVE_PL([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("PLWRITER_CANT_SAVE_PL", arg0, arg1); }
        [NotNull] public static string PLWRITER_CATS { get {return RC.GetStr("PLWRITER_CATS");} }
        [NotNull] public static string PLWRITER_COMP { get {return RC.GetStr("PLWRITER_COMP");} }
        [NotNull] public static string PLWRITER_COPYING { get {return RC.GetStr("PLWRITER_COPYING");} }
        /// <summary>
        /// PLWRITER_CRC_FAILED and PLWRITER_CANT_FIX_CRC are separate keys with one argument each.
        /// Neither computes anything itself; each only passes on the object it is given.
        /// </summary>
        [NotNull] public static string PLWRITER_CRC_FAILED([NotNull] object arg0) { return RC.GetStr("PLWRITER_CRC_FAILED", arg0); }
        [NotNull] public static string PLWRITER_CUTTING { get {return RC.GetStr("PLWRITER_CUTTING");} }
        [NotNull] public static string PLWRITER_DUMP_PL([NotNull] object arg0) { return RC.GetStr("PLWRITER_DUMP_PL", arg0); }
        [NotNull] public static string PLWRITER_EQUIP { get {return RC.GetStr("PLWRITER_EQUIP");} }
        /// <summary>
        /// PLWRITER_ERR_SAVE_PL is the only member in this file with three parameters, and they go
        /// to RC.GetStr as arg0, arg1, arg2 in that order. Passing a fourth value would require
        /// changing this signature.
        /// </summary>
        [NotNull] public static string PLWRITER_ERR_SAVE_PL([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2) { return RC.GetStr("PLWRITER_ERR_SAVE_PL", arg0, arg1, arg2); }
        [NotNull] public static string PLWRITER_EXCEPTION_ITEMS { get {return RC.GetStr("PLWRITER_EXCEPTION_ITEMS");} }
        [NotNull] public static string PLWRITER_EXCEPTIONS { get {return RC.GetStr("PLWRITER_EXCEPTIONS");} }
        [NotNull] public static string PLWRITER_FIND { get {return RC.GetStr("PLWRITER_FIND");} }
        [NotNull] public static string PLWRITER_FORWARD_TO([NotNull] object arg0) { return RC.GetStr("PLWRITER_FORWARD_TO", arg0); }
        [NotNull] public static string PLWRITER_LABOR { get {return RC.GetStr("PLWRITER_LABOR");} }
        [NotNull] public static string PLWRITER_LABOR_MINIMUM_GROUPS { get {return RC.GetStr("PLWRITER_LABOR_MINIMUM_GROUPS");} }
        [NotNull] public static string PLWRITER_MAT { get {return RC.GetStr("PLWRITER_MAT");} }
        [NotNull] public static string PLWRITER_NO_USER_OPTIONS { get {return RC.GetStr("PLWRITER_NO_USER_OPTIONS");} }
        [NotNull] public static string PLWRITER_PASTING { get {return RC.GetStr("PLWRITER_PASTING");} }
        /// <summary>
        /// PLWRITER_PL shares its prefix with many keys but is a distinct two-argument entry. The
        /// key it passes is exactly PLWRITER_PL, not any longer name.
        /// </summary>
        [NotNull] public static string PLWRITER_PL([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("PLWRITER_PL", arg0, arg1); }
        [NotNull] public static string PLWRITER_PL_DIDNT_CLOSE([NotNull] object arg0) { return RC.GetStr("PLWRITER_PL_DIDNT_CLOSE", arg0); }
        [NotNull] public static string PLWRITER_PL_EDITOR { get {return RC.GetStr("PLWRITER_PL_EDITOR");} }
        [NotNull] public static string PLWRITER_PL_MODIFIED([NotNull] object arg0) { return RC.GetStr("PLWRITER_PL_MODIFIED", arg0); }
        [NotNull] public static string PLWRITER_PL_MODIFIED_SAVE { get {return RC.GetStr("PLWRITER_PL_MODIFIED_SAVE");} }
        [NotNull] public static string PLWRITER_PL_ON_SYSTEM([NotNull] object arg0) { return RC.GetStr("PLWRITER_PL_ON_SYSTEM", arg0); }
        [NotNull] public static string PLWRITER_REFRESHING { get {return RC.GetStr("PLWRITER_REFRESHING");} }
        [NotNull] public static string PLWRITER_SALES_TAXES { get {return RC.GetStr("PLWRITER_SALES_TAXES");} }
        [NotNull] public static string PLWRITER_SAME_PL_NAME { get {return RC.GetStr("PLWRITER_SAME_PL_NAME");} }
        [NotNull] public static string PLWRITER_SAVE_FIRST { get {return RC.GetStr("PLWRITER_SAVE_FIRST");} }
        [NotNull] public static string PLWRITER_SAVE_PL { get {return RC.GetStr("PLWRITER_SAVE_PL");} }
        [NotNull] public static string PLWRITER_SUP_EV { get {return RC.GetStr("PLWRITER_SUP_EV");} }
        [NotNull] public static string PLWRITER_TAX_LISTS { get {return RC.GetStr("PLWRITER_TAX_LISTS");} }
        [NotNull] public static string PLWRITER_TAXES { get {return RC.GetStr("PLWRITER_TAXES");} }
        /// <summary>
        /// PLWRITER_TIMED_BACKUP and PLWRITER_CANT_READ_TIMED_BAK are independent in this code.
        /// Each passes its own literal and its own argument.
        /// </summary>
        [NotNull] public static string PLWRITER_TIMED_BACKUP([NotNull] object arg0) { return RC.GetStr("PLWRITER_TIMED_BACKUP", arg0); }
        /// <summary>
        /// The PLWRITER2_ keys come after every PLWRITER_ key because this ordering ranks the
        /// underscore ahead of the digit 2.
        /// </summary>
        [NotNull] public static string PLWRITER2_CANT_NAVIGATE { get {return RC.GetStr("PLWRITER2_CANT_NAVIGATE");} }
        /// <summary>
        /// PLWRITER2_JURIS_ERROR(x, y) resolves to RC.GetStr("PLWRITER2_JURIS_ERROR", x, y). The
        /// digit is part of the key, so dropping it would name a different entry.
        /// </summary>
        [NotNull] public static string PLWRITER2_JURIS_ERROR([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("PLWRITER2_JURIS_ERROR", arg0, arg1); }
        [NotNull] public static string PLWRITER2_LABOR_EFF { get {return RC.GetStr("PLWRITER2_LABOR_EFF");} }
        [NotNull] public static string PLWRITER2_PLNAME_BLANK { get {return RC.GetStr("PLWRITER2_PLNAME_BLANK");} }
        [NotNull] public static string PLWRITER2_PLNAME_IN_USE([NotNull] object arg0) { return RC.GetStr("PLWRITER2_PLNAME_IN_USE", arg0); }
        [NotNull] public static string PLWRITER2_SALES_TAX_CHECK { get {return RC.GetStr("PLWRITER2_SALES_TAX_CHECK");} }
        [NotNull] public static string PLWRITER2_SALES_TAX_ERROR { get {return RC.GetStr("PLWRITER2_SALES_TAX_ERROR");} }
        /// <summary>
        /// The PMT_TRACKER_0_ through PMT_TRACKER_3_ keys put a digit straight after the prefix.
        /// That places them ahead of PMT_TRACKER_ACV_EXCEEDED and the other keys that continue with
        /// a letter.
        /// </summary>
        [NotNull] public static string PMT_TRACKER_0_HOUSING { get {return RC.GetStr("PMT_TRACKER_0_HOUSING");} }
        [NotNull] public static string PMT_TRACKER_1_SERVICES { get {return RC.GetStr("PMT_TRACKER_1_SERVICES");} }
        [NotNull] public static string PMT_TRACKER_2_TRANSPORTATION { get {return RC.GetStr("PMT_TRACKER_2_TRANSPORTATION");} }
        [NotNull] public static string PMT_TRACKER_3_MISC { get {return RC.GetStr("PMT_TRACKER_3_MISC");} }
        [NotNull] public static string PMT_TRACKER_ACV_EXCEEDED { get {return RC.GetStr("PMT_TRACKER_ACV_EXCEEDED");} }
        [NotNull] public static string PMT_TRACKER_ADVANCE_PMNT { get {return RC.GetStr("PMT_TRACKER_ADVANCE_PMNT");} }
        /// <summary>
        /// PMT_TRACKER_ALE_TAB, PMT_TRACKER_ARC_OVERRIDE and PMT_TRACKER_CIVIL_AUTH each take one
        /// object and pass it through after the key.
        /// </summary>
        [NotNull] public static string PMT_TRACKER_ALE_TAB([NotNull] object arg0) { return RC.GetStr("PMT_TRACKER_ALE_TAB", arg0); }
        [NotNull] public static string PMT_TRACKER_ARC_OVERRIDE([NotNull] object arg0) { return RC.GetStr("PMT_TRACKER_ARC_OVERRIDE", arg0); }
        [NotNull] public static string PMT_TRACKER_CABLE_INTERNET { get {return RC.GetStr("PMT_TRACKER_CABLE_INTERNET");} }
        [NotNull] public static string PMT_TRACKER_CANT_DISP_RPT { get {return RC.GetStr("PMT_TRACKER_CANT_DISP_RPT");} }
        [NotNull] public static string PMT_TRACKER_CANT_UPLOAD_RPT([NotNull] object arg0) { return RC.GetStr("PMT_TRACKER_CANT_UPLOAD_RPT", arg0); }
        [NotNull] public static string PMT_TRACKER_CIVIL_AUTH([NotNull] object arg0) { return RC.GetStr("PMT_TRACKER_CIVIL_AUTH", arg0); }
        [NotNull] public static string PMT_TRACKER_CLICK_TO_PRINT { get {return RC.GetStr("PMT_TRACKER_CLICK_TO_PRINT");} }
        [NotNull] public static string PMT_TRACKER_CLOSE_PROMPT { get {return RC.GetStr("PMT_TRACKER_CLOSE_PROMPT");} }
        [NotNull] public static string PMT_TRACKER_CORRECTED_EST { get {return RC.GetStr("PMT_TRACKER_CORRECTED_EST");} }
        [NotNull] public static string PMT_TRACKER_CORRECTED_EST_WARN { get {return RC.GetStr("PMT_TRACKER_CORRECTED_EST_WARN");} }
        [NotNull] public static string PMT_TRACKER_DRAWING_ERROR { get {return RC.GetStr("PMT_TRACKER_DRAWING_ERROR");} }
        [NotNull] public static string PMT_TRACKER_EDIT_NOTE_FOR([NotNull] object arg0) { return RC.GetStr("PMT_TRACKER_EDIT_NOTE_FOR", arg0); }
        [NotNull] public static string PMT_TRACKER_EDIT_REC { get {return RC.GetStr("PMT_TRACKER_EDIT_REC");} }
        [NotNull] public static string PMT_TRACKER_ELECTRIC { get {return RC.GetStr("PMT_TRACKER_ELECTRIC");} }
        [NotNull] public static string PMT_TRACKER_EXCEED_AMT_WARN { get {return RC.GetStr("PMT_TRACKER_EXCEED_AMT_WARN");} }
        [NotNull] public static string PMT_TRACKER_EXCEED_SINGLE_AMT_WARN { get {return RC.GetStr("PMT_TRACKER_EXCEED_SINGLE_AMT_WARN");} }
        /// <summary>
        /// The PMT_TRACKER_EXCEL_EXPORT_ keys, including the HDR_ group, are getters without
        /// parameters. Repeated reads give equal results as long as RC.GetStr returns the same
        /// value for that key.
        /// </summary>
        [NotNull] public static string PMT_TRACKER_EXCEL_EXPORT_COMPLETED { get {return RC.GetStr("PMT_TRACKER_EXCEL_EXPORT_COMPLETED");} }
        [NotNull] public static string PMT_TRACKER_EXCEL_EXPORT_FILTER { get {return RC.GetStr("PMT_TRACKER_EXCEL_EXPORT_FILTER");} }
        [NotNull] public static string PMT_TRACKER_EXCEL_EXPORT_HDR_ITEMNUM { get {return RC.GetStr("PMT_TRACKER_EXCEL_EXPORT_HDR_ITEMNUM");} }
        [NotNull] public static string PMT_TRACKER_EXCEL_EXPORT_HDR_PREV_PRICE { get {return RC.GetStr("PMT_TRACKER_EXCEL_EXPORT_HDR_PREV_PRICE");} }
        [NotNull] public static string PMT_TRACKER_EXCEL_EXPORT_HDR_PREV_QTYREPLACED { get {return RC.GetStr("PMT_TRACKER_EXCEL_EXPORT_HDR_PREV_QTYREPLACED");} }
        [NotNull] public static string PMT_TRACKER_EXCEL_EXPORT_HDR_PRICE { get {return RC.GetStr("PMT_TRACKER_EXCEL_EXPORT_HDR_PRICE");} }
        [NotNull] public static string PMT_TRACKER_EXCEL_EXPORT_HDR_QTYREPLACED { get {return RC.GetStr("PMT_TRACKER_EXCEL_EXPORT_HDR_QTYREPLACED");} }
        [NotNull] public static string PMT_TRACKER_EXCEL_EXPORT_NOTEMSG { get {return RC.GetStr("PMT_TRACKER_EXCEL_EXPORT_NOTEMSG");} }
        [NotNull] public static string PMT_TRACKER_EXCEL_EXPORT_NUMMSG { get {return RC.GetStr("PMT_TRACKER_EXCEL_EXPORT_NUMMSG");} }
        [NotNull] public static string PMT_TRACKER_EXCEL_EXPORT_WHOLENUMMSG { get {return RC.GetStr("PMT_TRACKER_EXCEL_EXPORT_WHOLENUMMSG");} }
        /// <summary>
        /// The IMPORT_ keys follow the EXPORT_ keys since E precedes I. Of the IMPORT_ keys here,
        /// only PMT_TRACKER_EXCEL_IMPORT_ITEM_NOT_FOUND takes an argument.
        /// </summary>
        [NotNull] public static string PMT_TRACKER_EXCEL_IMPORT_COMPLETED { get {return RC.GetStr("PMT_TRACKER_EXCEL_IMPORT_COMPLETED");} }
        [NotNull] public static string PMT_TRACKER_EXCEL_IMPORT_COVERAGE_NOT_FOUND { get {return RC.GetStr("PMT_TRACKER_EXCEL_IMPORT_COVERAGE_NOT_FOUND");} }
        [NotNull] public static string PMT_TRACKER_EXCEL_IMPORT_INVALID_FILE { get {return RC.GetStr("PMT_TRACKER_EXCEL_IMPORT_INVALID_FILE");} }
        /// <summary>
        /// PMT_TRACKER_EXCEL_IMPORT_ITEM_NOT_FOUND(x) passes x to RC.GetStr after the key. Because
        /// it is a method, a caller must always supply a value and cannot read it as a property.
        /// </summary>
        [NotNull] public static string PMT_TRACKER_EXCEL_IMPORT_ITEM_NOT_FOUND([NotNull] object arg0) { return RC.GetStr("PMT_TRACKER_EXCEL_IMPORT_ITEM_NOT_FOUND", arg0); }
    }
}
