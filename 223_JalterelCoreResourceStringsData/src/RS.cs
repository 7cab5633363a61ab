/*
 * Exposes a fixed set of text entries as static members of RS, each of which hands one string key,
 * plus any inputs, to RC.GetStr and returns that call's result unchanged. Entries without inputs
 * are read-only properties, so callers write RS.NONE; entries with inputs are methods taking
 * object parameters, so callers write RS.SHARED_WITH(x). RS has no fields, constructor or setup
 * step, so no call order is required and any member can be used first. Each property read or
 * method call runs RC.GetStr again. In every member but TOTAL_0_MINUS_INCLUDED_1, the key literal
 * repeats the member name character for character.
 */
namespace Jalterel.Core.ResourceStrings.Data
{
  /// <summary>
  /// This class provides access to strings in the Jalterel.Core.ResourceStrings.Data assembly.
  /// </summary>
  public static class RS
  {
    /// <summary>
    /// Expression-bodied getter with no backing field, so reading RS.ACT_INST_ONLY twice makes two
    /// separate RC.GetStr calls. Code that needs the same text many times, such as inside a loop
    /// over line items, can read it once into a local instead.
    /// </summary>
    public static string ACT_INST_ONLY => RC.GetStr("ACT_INST_ONLY");

    /// <summary>
    /// The key is a plain string literal, so the compiler checks it against nothing. A mistyped key
    /// would still build and would reach RC.GetStr exactly as typed. When adding or editing a
    /// member, copy the key with care.
    /// </summary>
    public static string ACT_MAT_ONLY => RC.GetStr("ACT_MAT_ONLY");

    /// <summary>
    /// Each key is a separate entry as far as RS goes. RS never combines ACT_REMOVE and ACT_REPLACE
    /// to form ACT_REM_REP, so editing the text behind one key does not touch the others.
    /// </summary>
    public static string ACT_REM_REP => RC.GetStr("ACT_REM_REP");

    public static string ACT_REMOVE => RC.GetStr("ACT_REMOVE");

    public static string ACT_REPAIR => RC.GetStr("ACT_REPAIR");

    public static string ACT_REPLACE => RC.GetStr("ACT_REPLACE");

    public static string ACT_RESET => RC.GetStr("ACT_RESET");

    /// <summary>
    /// RS adds no prefix, namespace or culture tag before the call. The short literal "ACV" is the
    /// whole key that RC.GetStr receives.
    /// </summary>
    public static string ACV => RC.GetStr("ACV");

    public static string ADDITIONAL => RC.GetStr("ADDITIONAL");

    public static string ADDL_COV_ADDITIONAL => RC.GetStr("ADDL_COV_ADDITIONAL");

    public static string ADDL_COV_CODE_UPGRADE => RC.GetStr("ADDL_COV_CODE_UPGRADE");

    public static string ADDL_COV_GREEN_UPGRADE => RC.GetStr("ADDL_COV_GREEN_UPGRADE");

    public static string ADDL_COV_UPGRADE => RC.GetStr("ADDL_COV_UPGRADE");

    /// <summary>
    /// This is the first member that takes inputs. It is a method rather than a property because C#
    /// properties cannot take arguments. Both values go after the key, in declared order:
    /// ADVANCE_PAYMENT_REQUEST_TEXT(a, b) becomes RC.GetStr("ADVANCE_PAYMENT_REQUEST_TEXT", a, b).
    /// </summary>
    public static string ADVANCE_PAYMENT_REQUEST_TEXT(object arg0, object arg1) => RC.GetStr("ADVANCE_PAYMENT_REQUEST_TEXT", arg0, arg1);

    /// <summary>
    /// AFTERNOON, EVENING and MORNING are three unrelated keys. RS has no member that picks one
    /// from a time of day, so callers choose which property to read.
    /// </summary>
    public static string AFTERNOON => RC.GetStr("AFTERNOON");

    public static string AGE => RC.GetStr("AGE");

    /// <summary>
    /// AGE_LIFE_YEARS has its own key and is not built from AGE and LIFE. Changing either of those
    /// two entries leaves this one as it is.
    /// </summary>
    public static string AGE_LIFE_YEARS => RC.GetStr("AGE_LIFE_YEARS");

    /// <summary>
    /// The key is passed exactly as written, in upper case. RS does no case conversion, so the text
    /// of the literal alone decides what RC.GetStr is given.
    /// </summary>
    public static string AMAZON => RC.GetStr("AMAZON");

    public static string APPLIED_DRA => RC.GetStr("APPLIED_DRA");

    public static string APPLY_TO_ACV => RC.GetStr("APPLY_TO_ACV");

    public static string APPLY_TO_BOTH => RC.GetStr("APPLY_TO_BOTH");

    public static string APPLY_TO_RC => RC.GetStr("APPLY_TO_RC");

    public static string ATTACHED => RC.GetStr("ATTACHED");

    public static string ATTENTION => RC.GetStr("ATTENTION");

    /// <summary>
    /// The AUDIT_ prefix only groups names in this class. Nothing in RS reads or strips it, so the
    /// full literal, prefix included, is the key.
    /// </summary>
    public static string AUDIT_ACT_DEFAULT => RC.GetStr("AUDIT_ACT_DEFAULT");

    public static string AUDIT_ACT_PL_DEFAULTS => RC.GetStr("AUDIT_ACT_PL_DEFAULTS");

    /// <summary>
    /// The parameter is typed object, so any value compiles. Value types are boxed at the call
    /// site: AUDIT_ADVANCE_PAYMENT_MADE(250.00m) creates a boxed decimal 250.00 before RC.GetStr is
    /// called.
    /// </summary>
    public static string AUDIT_ADVANCE_PAYMENT_MADE(object arg0) => RC.GetStr("AUDIT_ADVANCE_PAYMENT_MADE", arg0);

    /// <summary>
    /// The plural AUDIT_ADVANCE_PAYMENTS_CHANGED takes no inputs and is a separate key from
    /// AUDIT_ADVANCE_PAYMENT_MADE above. Choosing between them is up to the caller.
    /// </summary>
    public static string AUDIT_ADVANCE_PAYMENTS_CHANGED => RC.GetStr("AUDIT_ADVANCE_PAYMENTS_CHANGED");

    public static string AUDIT_CATASTROPHE => RC.GetStr("AUDIT_CATASTROPHE");

    /// <summary>
    /// The three AUDIT_CC_ methods each take exactly one argument, so a caller switching among them
    /// does not need to change its argument list.
    /// </summary>
    public static string AUDIT_CC_ADDL_INFO_RCVD(object arg0) => RC.GetStr("AUDIT_CC_ADDL_INFO_RCVD", arg0);

    public static string AUDIT_CC_INV_SUBMITTED(object arg0) => RC.GetStr("AUDIT_CC_INV_SUBMITTED", arg0);

    public static string AUDIT_CC_RECEIPT_SUBMITTED(object arg0) => RC.GetStr("AUDIT_CC_RECEIPT_SUBMITTED", arg0);

    /// <summary>
    /// There are three inputs, forwarded as arg0, arg1, arg2. Because all three are object,
    /// swapping two at a call site, for example passing (new, old, field) where (field, old, new)
    /// was meant, still compiles and hands RC.GetStr the values in the swapped slots.
    /// </summary>
    public static string AUDIT_CHANGED_FROM(object arg0, object arg1, object arg2) => RC.GetStr("AUDIT_CHANGED_FROM", arg0, arg1, arg2);

    /// <summary>
    /// AUDIT_CHECKPOINT_PL and AUDIT_NO_CHECKPOINT_PL further down are two keys with no shared
    /// logic. RS holds no flag that selects between them.
    /// </summary>
    public static string AUDIT_CHECKPOINT_PL => RC.GetStr("AUDIT_CHECKPOINT_PL");

    public static string AUDIT_CLAIM_NUMBER => RC.GetStr("AUDIT_CLAIM_NUMBER");

    public static string AUDIT_COMPLETED => RC.GetStr("AUDIT_COMPLETED");

    /// <summary>
    /// Each of the three FROM_TO members takes two arguments: this one,
    /// AUDIT_IGNORE_DEPR_LESS_THAN_FROM_TO and AUDIT_MAX_DEPR_CHANGED_FROM_TO. In every case arg0
    /// is placed before arg1 in the call.
    /// </summary>
    public static string AUDIT_COMPONENT_PRICE_CHANGE_FROM_TO(object arg0, object arg1) => RC.GetStr("AUDIT_COMPONENT_PRICE_CHANGE_FROM_TO", arg0, arg1);

    /// <summary>
    /// AUDIT_CONTENTS_EXCEL_IMPORT and AUDIT_CONTENTS_MOBILE_INVENTORY_IMPORT both take one
    /// argument but use different keys. A caller switches between them by the member it calls, not
    /// by an argument.
    /// </summary>
    public static string AUDIT_CONTENTS_EXCEL_IMPORT(object arg0) => RC.GetStr("AUDIT_CONTENTS_EXCEL_IMPORT", arg0);

    public static string AUDIT_CONTENTS_MOBILE_INVENTORY_IMPORT(object arg0) => RC.GetStr("AUDIT_CONTENTS_MOBILE_INVENTORY_IMPORT", arg0);

    /// <summary>
    /// AUDIT_COPIED takes nothing, while AUDIT_COPY_FROM just below takes three values. They are
    /// distinct keys, so one cannot stand in for the other by dropping arguments.
    /// </summary>
    public static string AUDIT_COPIED => RC.GetStr("AUDIT_COPIED");

    public static string AUDIT_COPY_FROM(object arg0, object arg1, object arg2) => RC.GetStr("AUDIT_COPY_FROM", arg0, arg1, arg2);

    /// <summary>
    /// AUDIT_CUM_OP and its _TURNED_OFF and _TURNED_ON variants are three keys. There is no member
    /// that takes a bool, so a caller holding a flag picks the property itself, e.g. flag ?
    /// RS.AUDIT_CUM_OP_TURNED_ON : RS.AUDIT_CUM_OP_TURNED_OFF.
    /// </summary>
    public static string AUDIT_CUM_OP => RC.GetStr("AUDIT_CUM_OP");

    public static string AUDIT_CUM_OP_TURNED_OFF => RC.GetStr("AUDIT_CUM_OP_TURNED_OFF");

    public static string AUDIT_CUM_OP_TURNED_ON => RC.GetStr("AUDIT_CUM_OP_TURNED_ON");

    /// <summary>
    /// AUDIT_DEDUCT_ACROSS and AUDIT_DEDUCT_SPECIFIC are separate properties with no shared input,
    /// and RS keeps no record of which was read last.
    /// </summary>
    public static string AUDIT_DEDUCT_ACROSS => RC.GetStr("AUDIT_DEDUCT_ACROSS");

    public static string AUDIT_DEDUCT_SPECIFIC => RC.GetStr("AUDIT_DEDUCT_SPECIFIC");

    public static string AUDIT_DEDUCTIBLE => RC.GetStr("AUDIT_DEDUCTIBLE");

    /// <summary>
    /// The DEPR and DO_NOT_DEPR entries from here to AUDIT_DO_NOT_DIST_MKT_COND come in positive
    /// and negative pairs by name. Each half is its own literal, so renaming or removing one half
    /// does not affect the other.
    /// </summary>
    public static string AUDIT_DEFAULT_DEPR_NONRECOVERABLE => RC.GetStr("AUDIT_DEFAULT_DEPR_NONRECOVERABLE");

    public static string AUDIT_DEFAULT_DEPR_RECOVERABLE => RC.GetStr("AUDIT_DEFAULT_DEPR_RECOVERABLE");

    public static string AUDIT_DEPR_DEFAULT => RC.GetStr("AUDIT_DEPR_DEFAULT");

    public static string AUDIT_DEPR_MATERIAL => RC.GetStr("AUDIT_DEPR_MATERIAL");

    public static string AUDIT_DEPR_NON_MATERIAL => RC.GetStr("AUDIT_DEPR_NON_MATERIAL");

    public static string AUDIT_DEPR_OP => RC.GetStr("AUDIT_DEPR_OP");

    public static string AUDIT_DEPR_SALES => RC.GetStr("AUDIT_DEPR_SALES");

    public static string AUDIT_DEPRECIATE_REMOVAL => RC.GetStr("AUDIT_DEPRECIATE_REMOVAL");

    public static string AUDIT_DIST_MKT_COND => RC.GetStr("AUDIT_DIST_MKT_COND");

    /// <summary>
    /// AUDIT_DO_NOT_DEPR_MATERIAL pairs by name with AUDIT_DEPR_MATERIAL above. The two literals
    /// share no text through code, and each is passed whole.
    /// </summary>
    public static string AUDIT_DO_NOT_DEPR_MATERIAL => RC.GetStr("AUDIT_DO_NOT_DEPR_MATERIAL");

    public static string AUDIT_DO_NOT_DEPR_NON_MATERIAL => RC.GetStr("AUDIT_DO_NOT_DEPR_NON_MATERIAL");

    public static string AUDIT_DO_NOT_DEPR_OP => RC.GetStr("AUDIT_DO_NOT_DEPR_OP");

    public static string AUDIT_DO_NOT_DEPR_SALES => RC.GetStr("AUDIT_DO_NOT_DEPR_SALES");

    public static string AUDIT_DO_NOT_DEPRECIATE_REMOVAL => RC.GetStr("AUDIT_DO_NOT_DEPRECIATE_REMOVAL");

    public static string AUDIT_DO_NOT_DIST_MKT_COND => RC.GetStr("AUDIT_DO_NOT_DIST_MKT_COND");

    public static string AUDIT_ESTIMATE_MERGED => RC.GetStr("AUDIT_ESTIMATE_MERGED");

    public static string AUDIT_ESTIMATE_TOTAL_CHANGED => RC.GetStr("AUDIT_ESTIMATE_TOTAL_CHANGED");

    /// <summary>
    /// This takes one argument and is a method, unlike AUDIT_EXPORTED_TO_PSARC below, which is a
    /// property. Both names begin AUDIT_EXPORTED_TO, but they are used differently at the call
    /// site.
    /// </summary>
    public static string AUDIT_EXPORTED_TO_JOBVIEW(object arg0) => RC.GetStr("AUDIT_EXPORTED_TO_JOBVIEW", arg0);

    public static string AUDIT_EXPORTED_TO_PSARC => RC.GetStr("AUDIT_EXPORTED_TO_PSARC");

    public static string AUDIT_FACTOR => RC.GetStr("AUDIT_FACTOR");

    /// <summary>
    /// The single argument is passed on as-is. RS does not convert it to a string or check it for
    /// null, so whatever object the caller gives is what RC.GetStr receives.
    /// </summary>
    public static string AUDIT_GLOBAL_CHANGE_AND_OPTION(object arg0) => RC.GetStr("AUDIT_GLOBAL_CHANGE_AND_OPTION", arg0);

    public static string AUDIT_GRAND_TOTAL_ADJUSTMENT(object arg0) => RC.GetStr("AUDIT_GRAND_TOTAL_ADJUSTMENT", arg0);

    public static string AUDIT_IGNORE_DEPR_LESS_THAN_FROM_TO(object arg0, object arg1) => RC.GetStr("AUDIT_IGNORE_DEPR_LESS_THAN_FROM_TO", arg0, arg1);

    public static string AUDIT_INCLUDE_ADV_PAY_OFF => RC.GetStr("AUDIT_INCLUDE_ADV_PAY_OFF");

    public static string AUDIT_INCLUDE_ADV_PAY_ON => RC.GetStr("AUDIT_INCLUDE_ADV_PAY_ON");

    /// <summary>
    /// AUDIT_IS_MARGIN, AUDIT_IS_MARGIN_FALSE and AUDIT_IS_MARGIN_TRUE are three independent keys.
    /// The TRUE and FALSE texts are not derived from a bool inside RS.
    /// </summary>
    public static string AUDIT_IS_MARGIN => RC.GetStr("AUDIT_IS_MARGIN");

    public static string AUDIT_IS_MARGIN_FALSE => RC.GetStr("AUDIT_IS_MARGIN_FALSE");

    public static string AUDIT_IS_MARGIN_TRUE => RC.GetStr("AUDIT_IS_MARGIN_TRUE");

    /// <summary>
    /// This entry sits out of alphabetical order, between AUDIT_IS_MARGIN_TRUE and AUDIT_JURIS. The
    /// order of members in a C# class has no effect on behaviour, and each lookup goes by the key
    /// literal alone.
    /// </summary>
    public static string AUDIT_LANNERA_UPDATE_PROCESSED(object arg0) => RC.GetStr("AUDIT_LANNERA_UPDATE_PROCESSED", arg0);

    public static string AUDIT_JURIS => RC.GetStr("AUDIT_JURIS");

    public static string AUDIT_LAB_EFF => RC.GetStr("AUDIT_LAB_EFF");

    /// <summary>
    /// The AUDIT_LIN_ properties running to AUDIT_LIN_UNIT_PRC all take no inputs. Each is a plain
    /// key forwarded on every read.
    /// </summary>
    public static string AUDIT_LIN_ACT => RC.GetStr("AUDIT_LIN_ACT");

    public static string AUDIT_LIN_CAT => RC.GetStr("AUDIT_LIN_CAT");

    public static string AUDIT_LIN_DEPR => RC.GetStr("AUDIT_LIN_DEPR");

    public static string AUDIT_LIN_DEPR_TYPE => RC.GetStr("AUDIT_LIN_DEPR_TYPE");

    public static string AUDIT_LIN_DESC => RC.GetStr("AUDIT_LIN_DESC");

    public static string AUDIT_LIN_ITEM_TYPE => RC.GetStr("AUDIT_LIN_ITEM_TYPE");

    public static string AUDIT_LIN_OP => RC.GetStr("AUDIT_LIN_OP");

    public static string AUDIT_LIN_PRC_NOTE => RC.GetStr("AUDIT_LIN_PRC_NOTE");

    public static string AUDIT_LIN_QTY => RC.GetStr("AUDIT_LIN_QTY");

    public static string AUDIT_LIN_REPAIRED_BY => RC.GetStr("AUDIT_LIN_REPAIRED_BY");

    public static string AUDIT_LIN_SEL => RC.GetStr("AUDIT_LIN_SEL");

    public static string AUDIT_LIN_TAX_STS => RC.GetStr("AUDIT_LIN_TAX_STS");

    public static string AUDIT_LIN_UNIT => RC.GetStr("AUDIT_LIN_UNIT");

    public static string AUDIT_LIN_UNIT_PRC => RC.GetStr("AUDIT_LIN_UNIT_PRC");

    public static string AUDIT_LINE_ITEM => RC.GetStr("AUDIT_LINE_ITEM");

    /// <summary>
    /// There are two inputs, in the order arg0 then arg1. For AUDIT_MACRO(x, y), RC.GetStr is
    /// called with "AUDIT_MACRO", x, y.
    /// </summary>
    public static string AUDIT_MACRO(object arg0, object arg1) => RC.GetStr("AUDIT_MACRO", arg0, arg1);

    public static string AUDIT_MAKE_SCENARIO_PERMANENT(object arg0) => RC.GetStr("AUDIT_MAKE_SCENARIO_PERMANENT", arg0);

    public static string AUDIT_MARGIN => RC.GetStr("AUDIT_MARGIN");

    public static string AUDIT_MARKUP => RC.GetStr("AUDIT_MARKUP");

    public static string AUDIT_MAX_DEPR_CHANGED_FROM_TO(object arg0, object arg1) => RC.GetStr("AUDIT_MAX_DEPR_CHANGED_FROM_TO", arg0, arg1);

    /// <summary>
    /// There is no link in code between AUDIT_NEW_PROJ_FROM_MERGE and AUDIT_ESTIMATE_MERGED above.
    /// Each is read on its own.
    /// </summary>
    public static string AUDIT_NEW_PROJ_FROM_MERGE => RC.GetStr("AUDIT_NEW_PROJ_FROM_MERGE");

    public static string AUDIT_NO_CHECKPOINT_PL => RC.GetStr("AUDIT_NO_CHECKPOINT_PL");

    public static string AUDIT_NO_PL => RC.GetStr("AUDIT_NO_PL");

    /// <summary>
    /// This takes two inputs, whereas the neighbouring AUDIT_NOT_COMPLETED takes none. Adding a
    /// parameter to an existing property would turn it into a method and change every call site
    /// from RS.X to RS.X(...).
    /// </summary>
    public static string AUDIT_NON_NFCP_ITEM_USED(object arg0, object arg1) => RC.GetStr("AUDIT_NON_NFCP_ITEM_USED", arg0, arg1);

    public static string AUDIT_NOT_COMPLETED => RC.GetStr("AUDIT_NOT_COMPLETED");

    public static string AUDIT_OVERHEAD => RC.GetStr("AUDIT_OVERHEAD");

    public static string AUDIT_OVERHEAD_SF => RC.GetStr("AUDIT_OVERHEAD_SF");

    public static string AUDIT_PASTE => RC.GetStr("AUDIT_PASTE");

    public static string AUDIT_PENDED => RC.GetStr("AUDIT_PENDED");

    public static string AUDIT_PL => RC.GetStr("AUDIT_PL");

    public static string AUDIT_POLICY_NUMBER => RC.GetStr("AUDIT_POLICY_NUMBER");

    public static string AUDIT_PRICING_TASK_COMPLETED => RC.GetStr("AUDIT_PRICING_TASK_COMPLETED");

    public static string AUDIT_PRICING_TASK_CREATED => RC.GetStr("AUDIT_PRICING_TASK_CREATED");

    public static string AUDIT_PRICING_TASK_RECLAIMED => RC.GetStr("AUDIT_PRICING_TASK_RECLAIMED");

    /// <summary>
    /// AUDIT_PRINT and the language-named AUDIT_PRINT_ methods after it each take one argument and
    /// have separate keys. RS does not choose among them by culture, so callers pick the member.
    /// </summary>
    public static string AUDIT_PRINT(object arg0) => RC.GetStr("AUDIT_PRINT", arg0);

    public static string AUDIT_PRINT_DUTCH(object arg0) => RC.GetStr("AUDIT_PRINT_DUTCH", arg0);

    public static string AUDIT_PRINT_FRENCH(object arg0) => RC.GetStr("AUDIT_PRINT_FRENCH", arg0);

    public static string AUDIT_PRINT_SPANISH(object arg0) => RC.GetStr("AUDIT_PRINT_SPANISH", arg0);

    public static string AUDIT_PROFIT => RC.GetStr("AUDIT_PROFIT");

    public static string AUDIT_PROFIT_SF => RC.GetStr("AUDIT_PROFIT_SF");

    public static string AUDIT_REP_BY_DEFAULT => RC.GetStr("AUDIT_REP_BY_DEFAULT");

    /// <summary>
    /// AUDIT_REPRICE has a single object parameter. Passing a number such as 3 boxes the int 3 at
    /// the call site.
    /// </summary>
    public static string AUDIT_REPRICE(object arg0) => RC.GetStr("AUDIT_REPRICE", arg0);

    public static string AUDIT_RESET_PAYMENTS => RC.GetStr("AUDIT_RESET_PAYMENTS");

    public static string AUDIT_RESTORE_FROM_CRASH => RC.GetStr("AUDIT_RESTORE_FROM_CRASH");

    /// <summary>
    /// The two values are forwarded in declared order after the key. RS does no check that the
    /// number of arguments suits the stored entry; that count is fixed only by this signature.
    /// </summary>
    public static string AUDIT_RETRIEVE_SCOPE(object arg0, object arg1) => RC.GetStr("AUDIT_RETRIEVE_SCOPE", arg0, arg1);

    public static string AUDIT_SALES_TAX_CHANGED => RC.GetStr("AUDIT_SALES_TAX_CHANGED");

    public static string AUDIT_SALVAGE_OPT => RC.GetStr("AUDIT_SALVAGE_OPT");

    public static string AUDIT_SALVAGE_RET => RC.GetStr("AUDIT_SALVAGE_RET");

    /// <summary>
    /// AUDIT_SAVE_AND_SEND takes one input, while AUDIT_SAVE_W_CHANGE, AUDIT_SAVE_WO_CHANGE and
    /// AUDIT_SAVEAS take none. These are four separate keys.
    /// </summary>
    public static string AUDIT_SAVE_AND_SEND(object arg0) => RC.GetStr("AUDIT_SAVE_AND_SEND", arg0);

    public static string AUDIT_SAVE_W_CHANGE => RC.GetStr("AUDIT_SAVE_W_CHANGE");

    public static string AUDIT_SAVE_WO_CHANGE => RC.GetStr("AUDIT_SAVE_WO_CHANGE");

    public static string AUDIT_SAVEAS => RC.GetStr("AUDIT_SAVEAS");

    /// <summary>
    /// AUDIT_SET_TO takes two inputs. For AUDIT_SET_TO(name, value), name becomes arg0 and value
    /// becomes arg1 in the RC.GetStr call.
    /// </summary>
    public static string AUDIT_SET_TO(object arg0, object arg1) => RC.GetStr("AUDIT_SET_TO", arg0, arg1);

    /// <summary>
    /// AUDIT_SHOW_OP_AS_PWI has _TURNED_OFF and _TURNED_ON variants, the same three-key pattern as
    /// AUDIT_CUM_OP above. There is likewise no bool-taking member.
    /// </summary>
    public static string AUDIT_SHOW_OP_AS_PWI => RC.GetStr("AUDIT_SHOW_OP_AS_PWI");

    public static string AUDIT_SHOW_OP_AS_PWI_TURNED_OFF => RC.GetStr("AUDIT_SHOW_OP_AS_PWI_TURNED_OFF");

    public static string AUDIT_SHOW_OP_AS_PWI_TURNED_ON => RC.GetStr("AUDIT_SHOW_OP_AS_PWI_TURNED_ON");

    public static string AUDIT_SIGNATURE_CAPTURED(object arg0) => RC.GetStr("AUDIT_SIGNATURE_CAPTURED", arg0);

    /// <summary>
    /// The AUDIT_SKETCH_ wizard entries are plain properties, while AUDIT_SKETCH_TEMPLATE_IMPORT
    /// below takes two arguments. The shared prefix does not imply a shared signature.
    /// </summary>
    public static string AUDIT_SKETCH_ELECTRICAL_WIZ => RC.GetStr("AUDIT_SKETCH_ELECTRICAL_WIZ");

    public static string AUDIT_SKETCH_HVAC_WIZ => RC.GetStr("AUDIT_SKETCH_HVAC_WIZ");

    public static string AUDIT_SKETCH_INSULATION_WIZ => RC.GetStr("AUDIT_SKETCH_INSULATION_WIZ");

    public static string AUDIT_SKETCH_PLUMBING_WIZ => RC.GetStr("AUDIT_SKETCH_PLUMBING_WIZ");

    public static string AUDIT_SKETCH_TEMPLATE_IMPORT(object arg0, object arg1) => RC.GetStr("AUDIT_SKETCH_TEMPLATE_IMPORT", arg0, arg1);

    public static string AUDIT_SKETCH_THIRD_PARTY_ROOF => RC.GetStr("AUDIT_SKETCH_THIRD_PARTY_ROOF");

    /// <summary>
    /// There are two inputs, arg0 then arg1. Compare AUDIT_VOID_PAYMENT further down, which takes
    /// three, so the submit and void texts cannot be swapped by changing only the member name.
    /// </summary>
    public static string AUDIT_SUBMIT_PAYMENT(object arg0, object arg1) => RC.GetStr("AUDIT_SUBMIT_PAYMENT", arg0, arg1);

    public static string AUDIT_SUBMITTED_CHANGED => RC.GetStr("AUDIT_SUBMITTED_CHANGED");

    /// <summary>
    /// This has three inputs, passed in the order arg0, arg1, arg2 after the key.
    /// </summary>
    public static string AUDIT_SUPPORTING_EVENT_PERCENT_CHANGED(object arg0, object arg1, object arg2) => RC.GetStr("AUDIT_SUPPORTING_EVENT_PERCENT_CHANGED", arg0, arg1, arg2);

    public static string AUDIT_TOL => RC.GetStr("AUDIT_TOL");

    public static string AUDIT_TYPE_OF_ESTIMATE => RC.GetStr("AUDIT_TYPE_OF_ESTIMATE");

    public static string AUDIT_UPLOADED => RC.GetStr("AUDIT_UPLOADED");

    /// <summary>
    /// AUDIT_VOID_PAYMENT takes three object arguments. Because value types are boxed, a call with
    /// two decimals and a string allocates two boxes before the call.
    /// </summary>
    public static string AUDIT_VOID_PAYMENT(object arg0, object arg1, object arg2) => RC.GetStr("AUDIT_VOID_PAYMENT", arg0, arg1, arg2);

    public static string AUDIT_VOIDS_CHANGED => RC.GetStr("AUDIT_VOIDS_CHANGED");

    public static string AVAILABLE_DEDUCTIBLE_CREDIT => RC.GetStr("AVAILABLE_DEDUCTIBLE_CREDIT");

    public static string AVAILABLE_DRA => RC.GetStr("AVAILABLE_DRA");

    /// <summary>
    /// The text is read through RC.GetStr like any other entry. Nothing in RS holds or builds it,
    /// so this member contains only the key.
    /// </summary>
    public static string BILLING_PHONE_NUMBER_JALTEREL => RC.GetStr("BILLING_PHONE_NUMBER_JALTEREL");

    public static string BRICK_OR_STONE => RC.GetStr("BRICK_OR_STONE");

    public static string BSC_FACTORED_IN => RC.GetStr("BSC_FACTORED_IN");

    public static string CASH => RC.GetStr("CASH");

    public static string CCTE_DEPRECIATION_AMOUNT => RC.GetStr("CCTE_DEPRECIATION_AMOUNT");

    public static string CHANGES => RC.GetStr("CHANGES");

    /// <summary>
    /// The digits in keys such as CLMDOC_0_2_DAY and CLMDOC_3_7_DAY are literal characters of the
    /// key. RS does no arithmetic with them and has no member that turns a day count into one of
    /// these entries.
    /// </summary>
    public static string CLMDOC_0_2_DAY => RC.GetStr("CLMDOC_0_2_DAY");

    public static string CLMDOC_1_2_MO => RC.GetStr("CLMDOC_1_2_MO");

    public static string CLMDOC_2_4_WK => RC.GetStr("CLMDOC_2_4_WK");

    public static string CLMDOC_3_7_DAY => RC.GetStr("CLMDOC_3_7_DAY");

    public static string CLMDOC_3_MORE => RC.GetStr("CLMDOC_3_MORE");

    public static string CLMDOC_AGT_DAILY => RC.GetStr("CLMDOC_AGT_DAILY");

    public static string CLMDOC_ALLUVIAL => RC.GetStr("CLMDOC_ALLUVIAL");

    public static string CLMDOC_BMT => RC.GetStr("CLMDOC_BMT");

    /// <summary>
    /// CLMDOC_BMT and its _BRK, _FF, _FIN, _NONE and _UNFIN variants are six separate properties
    /// with no shared input.
    /// </summary>
    public static string CLMDOC_BMT_BRK => RC.GetStr("CLMDOC_BMT_BRK");

    public static string CLMDOC_BMT_FF => RC.GetStr("CLMDOC_BMT_FF");

    public static string CLMDOC_BMT_FIN => RC.GetStr("CLMDOC_BMT_FIN");

    public static string CLMDOC_BMT_NONE => RC.GetStr("CLMDOC_BMT_NONE");

    public static string CLMDOC_BMT_UNFIN => RC.GetStr("CLMDOC_BMT_UNFIN");

    public static string CLMDOC_CONDO_ASSN => RC.GetStr("CLMDOC_CONDO_ASSN");

    public static string CLMDOC_CONDO_UNIT => RC.GetStr("CLMDOC_CONDO_UNIT");

    /// <summary>
    /// CLMDOC_DAYS and CLMDOC_MONTHS further down are standalone words. RS does not join them to a
    /// number; any such joining happens in the caller.
    /// </summary>
    public static string CLMDOC_DAYS => RC.GetStr("CLMDOC_DAYS");

    public static string CLMDOC_DWELL => RC.GetStr("CLMDOC_DWELL");

    public static string CLMDOC_EMERGENCY => RC.GetStr("CLMDOC_EMERGENCY");

    public static string CLMDOC_EROSION => RC.GetStr("CLMDOC_EROSION");

    public static string CLMDOC_FAIR => RC.GetStr("CLMDOC_FAIR");

    public static string CLMDOC_FF => RC.GetStr("CLMDOC_FF");

    public static string CLMDOC_FF_UP => RC.GetStr("CLMDOC_FF_UP");

    public static string CLMDOC_GEN_PROP => RC.GetStr("CLMDOC_GEN_PROP");

    public static string CLMDOC_GOOD => RC.GetStr("CLMDOC_GOOD");

    public static string CLMDOC_HHOLD => RC.GetStr("CLMDOC_HHOLD");

    public static string CLMDOC_IMPR_PROG => RC.GetStr("CLMDOC_IMPR_PROG");

    public static string CLMDOC_INS_POL => RC.GetStr("CLMDOC_INS_POL");

    public static string CLMDOC_MOBILE => RC.GetStr("CLMDOC_MOBILE");

    public static string CLMDOC_MONTHS => RC.GetStr("CLMDOC_MONTHS");

    public static string CLMDOC_MORE_2_MO => RC.GetStr("CLMDOC_MORE_2_MO");

    public static string CLMDOC_MUD => RC.GetStr("CLMDOC_MUD");

    public static string CLMDOC_MULT_FAM => RC.GetStr("CLMDOC_MULT_FAM");

    /// <summary>
    /// CLMDOC_N and CLMDOC_Y are different keys from CLMDOC_NO and CLMDOC_YES_CAUSE. A short form
    /// and a long form are not derived from one another.
    /// </summary>
    public static string CLMDOC_N => RC.GetStr("CLMDOC_N");

    public static string CLMDOC_NA => RC.GetStr("CLMDOC_NA");

    public static string CLMDOC_NEW_BLDG => RC.GetStr("CLMDOC_NEW_BLDG");

    public static string CLMDOC_NFIP => RC.GetStr("CLMDOC_NFIP");

    public static string CLMDOC_NO => RC.GetStr("CLMDOC_NO");

    public static string CLMDOC_NON_RES => RC.GetStr("CLMDOC_NON_RES");

    public static string CLMDOC_NONE => RC.GetStr("CLMDOC_NONE");

    public static string CLMDOC_NOT_HHOLD => RC.GetStr("CLMDOC_NOT_HHOLD");

    public static string CLMDOC_OTHER_RES => RC.GetStr("CLMDOC_OTHER_RES");

    public static string CLMDOC_OWN => RC.GetStr("CLMDOC_OWN");

    public static string CLMDOC_PONDING => RC.GetStr("CLMDOC_PONDING");

    public static string CLMDOC_POOR => RC.GetStr("CLMDOC_POOR");

    public static string CLMDOC_PRNC => RC.GetStr("CLMDOC_PRNC");

    public static string CLMDOC_RAINFALL => RC.GetStr("CLMDOC_RAINFALL");

    /// <summary>
    /// The CLMDOC_ entries in this block are all plain properties. None of the CLMDOC_ members
    /// takes an argument.
    /// </summary>
    public static string CLMDOC_RCBAP => RC.GetStr("CLMDOC_RCBAP");

    public static string CLMDOC_REG => RC.GetStr("CLMDOC_REG");

    public static string CLMDOC_SEAS => RC.GetStr("CLMDOC_SEAS");

    public static string CLMDOC_SF_UP => RC.GetStr("CLMDOC_SF_UP");

    public static string CLMDOC_SNG_FAM => RC.GetStr("CLMDOC_SNG_FAM");

    public static string CLMDOC_ST_GOV => RC.GetStr("CLMDOC_ST_GOV");

    public static string CLMDOC_STRM_RIVER => RC.GetStr("CLMDOC_STRM_RIVER");

    public static string CLMDOC_TENANT => RC.GetStr("CLMDOC_TENANT");

    public static string CLMDOC_TIDAL_WATER => RC.GetStr("CLMDOC_TIDAL_WATER");

    public static string CLMDOC_UNOCC => RC.GetStr("CLMDOC_UNOCC");

    public static string CLMDOC_V_GOOD => RC.GetStr("CLMDOC_V_GOOD");

    public static string CLMDOC_VELOCITY => RC.GetStr("CLMDOC_VELOCITY");

    public static string CLMDOC_WAVE => RC.GetStr("CLMDOC_WAVE");

    public static string CLMDOC_Y => RC.GetStr("CLMDOC_Y");

    public static string CLMDOC_YES_CAUSE => RC.GetStr("CLMDOC_YES_CAUSE");

    /// <summary>
    /// This takes two inputs, arg0 then arg1. Code showing a tax line calls
    /// CMB_TAX_DESC_AND_PCT(desc, pct) with the values in that order; reversed, it still compiles.
    /// </summary>
    public static string CMB_TAX_DESC_AND_PCT(object arg0, object arg1) => RC.GetStr("CMB_TAX_DESC_AND_PCT", arg0, arg1);

    /// <summary>
    /// The CODE_UPGRADE_NOTE_ group has four members. The two NO_ASSOCIATIONS members take nothing,
    /// and the two W_ASSOCIATIONS members take one argument each. GREEN_UPGRADE_NOTE_ and
    /// UPGRADE_NOTE_ below repeat the same shape.
    /// </summary>
    public static string CODE_UPGRADE_NOTE_NO_ASSOCIATIONS => RC.GetStr("CODE_UPGRADE_NOTE_NO_ASSOCIATIONS");

    public static string CODE_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS => RC.GetStr("CODE_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS");

    /// <summary>
    /// The PWI_W_ASSOCIATIONS form takes one argument, just like the plain W_ASSOCIATIONS form two
    /// lines down. Only the key differs between them.
    /// </summary>
    public static string CODE_UPGRADE_NOTE_PWI_W_ASSOCIATIONS(object arg0) => RC.GetStr("CODE_UPGRADE_NOTE_PWI_W_ASSOCIATIONS", arg0);

    public static string CODE_UPGRADE_NOTE_W_ASSOCIATIONS(object arg0) => RC.GetStr("CODE_UPGRADE_NOTE_W_ASSOCIATIONS", arg0);

    /// <summary>
    /// The COLLABORATION_IMPORT_ properties all take no inputs. Each forwards its own literal.
    /// </summary>
    public static string COLLABORATION_IMPORT_BUSINESS_USE => RC.GetStr("COLLABORATION_IMPORT_BUSINESS_USE");

    public static string COLLABORATION_IMPORT_ORIGINAL_COST => RC.GetStr("COLLABORATION_IMPORT_ORIGINAL_COST");

    public static string COLLABORATION_IMPORT_PURCHASE_METHOD => RC.GetStr("COLLABORATION_IMPORT_PURCHASE_METHOD");

    public static string COLLABORATION_IMPORT_PURCHASED_FROM => RC.GetStr("COLLABORATION_IMPORT_PURCHASED_FROM");

    public static string COLLABORATION_IMPORT_REPLACEMENT_SOURCE => RC.GetStr("COLLABORATION_IMPORT_REPLACEMENT_SOURCE");

    public static string COLLABORATION_IMPORT_VALUE_AT_TIME_OF_LOSS => RC.GetStr("COLLABORATION_IMPORT_VALUE_AT_TIME_OF_LOSS");

    public static string CONCRETE => RC.GetStr("CONCRETE");

    public static string CONCRETE_BLOCK => RC.GetStr("CONCRETE_BLOCK");

    public static string CONCRETE_SLAB => RC.GetStr("CONCRETE_SLAB");

    public static string CONDITION => RC.GetStr("CONDITION");

    /// <summary>
    /// The member name and the key both end in an underscore. Since the key is a separate literal,
    /// trimming the underscore from the name alone would leave the key unchanged, and trimming it
    /// from the key alone would change what RC.GetStr receives.
    /// </summary>
    public static string CONTACT_EXT_ => RC.GetStr("CONTACT_EXT_");

    /// <summary>
    /// COULD_NOT_DETERMINE_MACHINE_ID and COULD_NOT_GET_FROM_TABLE return text only. They throw
    /// nothing and report nothing themselves; what is done with the text is up to the caller.
    /// </summary>
    public static string COULD_NOT_DETERMINE_MACHINE_ID => RC.GetStr("COULD_NOT_DETERMINE_MACHINE_ID");

    public static string COULD_NOT_GET_FROM_TABLE => RC.GetStr("COULD_NOT_GET_FROM_TABLE");

    /// <summary>
    /// The COUNTRY_ properties, COUNTRY_UNKNOWN included, are plain keys. RS has no member that
    /// maps a country code or enum value to one of them, so callers pick the property.
    /// </summary>
    public static string COUNTRY_AUSTRALIA => RC.GetStr("COUNTRY_AUSTRALIA");

    public static string COUNTRY_BELGIUM => RC.GetStr("COUNTRY_BELGIUM");

    public static string COUNTRY_BRAZIL => RC.GetStr("COUNTRY_BRAZIL");

    public static string COUNTRY_CANADA => RC.GetStr("COUNTRY_CANADA");

    public static string COUNTRY_FRANCE => RC.GetStr("COUNTRY_FRANCE");

    public static string COUNTRY_GERMANY => RC.GetStr("COUNTRY_GERMANY");

    public static string COUNTRY_IRELAND => RC.GetStr("COUNTRY_IRELAND");

    public static string COUNTRY_NEDERLAND => RC.GetStr("COUNTRY_NEDERLAND");

    public static string COUNTRY_NEWZEALAND => RC.GetStr("COUNTRY_NEWZEALAND");

    public static string COUNTRY_SPAIN => RC.GetStr("COUNTRY_SPAIN");

    public static string COUNTRY_UK => RC.GetStr("COUNTRY_UK");

    public static string COUNTRY_UNKNOWN => RC.GetStr("COUNTRY_UNKNOWN");

    public static string COUNTRY_USA => RC.GetStr("COUNTRY_USA");

    /// <summary>
    /// COV_BASE_CONTENTS, COV_BASE_OTHER_STRUCTURES and COV_BASE_STRUCTURAL are read individually.
    /// There is no list or enumeration of them in RS.
    /// </summary>
    public static string COV_BASE_CONTENTS => RC.GetStr("COV_BASE_CONTENTS");

    public static string COV_BASE_OTHER_STRUCTURES => RC.GetStr("COV_BASE_OTHER_STRUCTURES");

    public static string COV_BASE_STRUCTURAL => RC.GetStr("COV_BASE_STRUCTURAL");

    public static string COVERAGE => RC.GetStr("COVERAGE");

    public static string CUSTOM_SCHEDULE => RC.GetStr("CUSTOM_SCHEDULE");

    public static string DATA_TRANS_GROUP_CODE => RC.GetStr("DATA_TRANS_GROUP_CODE");

    public static string DEDUCTIBLE_CREDIT => RC.GetStr("DEDUCTIBLE_CREDIT");

    /// <summary>
    /// DEDUCTIBLE_CREDIT_EXPLANATION and its _SINGLE form each take one argument. The choice
    /// between them is made by the caller, not from the argument value.
    /// </summary>
    public static string DEDUCTIBLE_CREDIT_EXPLANATION(object arg0) => RC.GetStr("DEDUCTIBLE_CREDIT_EXPLANATION", arg0);

    public static string DEDUCTIBLE_CREDIT_EXPLANATION_SINGLE(object arg0) => RC.GetStr("DEDUCTIBLE_CREDIT_EXPLANATION_SINGLE", arg0);

    public static string DEDUCTIBLE_REDUCTION_AMOUNT => RC.GetStr("DEDUCTIBLE_REDUCTION_AMOUNT");

    /// <summary>
    /// DEDUCTIBLE_REDUCTION_EXPLANATION takes two inputs, unlike the one-argument credit and reward
    /// explanations around it. Call sites must pass both.
    /// </summary>
    public static string DEDUCTIBLE_REDUCTION_EXPLANATION(object arg0, object arg1) => RC.GetStr("DEDUCTIBLE_REDUCTION_EXPLANATION", arg0, arg1);

    public static string DEDUCTIBLE_REWARD => RC.GetStr("DEDUCTIBLE_REWARD");

    /// <summary>
    /// The DEDUCTIBLE_REWARD_EXPLANATION pair follows the same plain and _SINGLE pattern as the
    /// credit pair above, with one argument each.
    /// </summary>
    public static string DEDUCTIBLE_REWARD_EXPLANATION(object arg0) => RC.GetStr("DEDUCTIBLE_REWARD_EXPLANATION", arg0);

    public static string DEDUCTIBLE_REWARD_EXPLANATION_SINGLE(object arg0) => RC.GetStr("DEDUCTIBLE_REWARD_EXPLANATION_SINGLE", arg0);

    public static string DEF_TYPE_DESC_IMAGE => RC.GetStr("DEF_TYPE_DESC_IMAGE");

    public static string DEF_TYPE_DESC_SKETCH => RC.GetStr("DEF_TYPE_DESC_SKETCH");

    public static string DEFAULT => RC.GetStr("DEFAULT");

    public static string DEFAULT_PHONE_EXT_SEP => RC.GetStr("DEFAULT_PHONE_EXT_SEP");

    public static string DEPR_ADJ_BASIS_ABOVE_AVG => RC.GetStr("DEPR_ADJ_BASIS_ABOVE_AVG");

    public static string DEPR_ADJ_BASIS_AVG => RC.GetStr("DEPR_ADJ_BASIS_AVG");

    public static string DEPR_ADJ_BASIS_BELOW_AVG => RC.GetStr("DEPR_ADJ_BASIS_BELOW_AVG");

    /// <summary>
    /// Each DEPREC_CONDITION_ level has a separate _RPT key. Reading DEPREC_CONDITION_AVERAGE never
    /// reads DEPREC_CONDITION_AVERAGE_RPT, and vice versa.
    /// </summary>
    public static string DEPREC_CONDITION_ABOVE_AVERAGE => RC.GetStr("DEPREC_CONDITION_ABOVE_AVERAGE");

    public static string DEPREC_CONDITION_ABOVE_AVERAGE_RPT => RC.GetStr("DEPREC_CONDITION_ABOVE_AVERAGE_RPT");

    public static string DEPREC_CONDITION_AVERAGE => RC.GetStr("DEPREC_CONDITION_AVERAGE");

    public static string DEPREC_CONDITION_AVERAGE_RPT => RC.GetStr("DEPREC_CONDITION_AVERAGE_RPT");

    public static string DEPREC_CONDITION_BELOW_AVERAGE => RC.GetStr("DEPREC_CONDITION_BELOW_AVERAGE");

    public static string DEPREC_CONDITION_BELOW_AVERAGE_RPT => RC.GetStr("DEPREC_CONDITION_BELOW_AVERAGE_RPT");

    public static string DEPREC_CONDITION_INS_REPLACED => RC.GetStr("DEPREC_CONDITION_INS_REPLACED");

    public static string DEPREC_CONDITION_INS_REPLACED_ABBR => RC.GetStr("DEPREC_CONDITION_INS_REPLACED_ABBR");

    public static string DEPREC_CONDITION_NEW => RC.GetStr("DEPREC_CONDITION_NEW");

    /// <summary>
    /// DEPRECIATE_BY_AGE, DEPRECIATE_BY_AMOUNT_STR and DEPRECIATE_BY_PERCENT are three separate
    /// properties. The _STR ending belongs to both the name and the key literal.
    /// </summary>
    public static string DEPRECIATE_BY_AGE => RC.GetStr("DEPRECIATE_BY_AGE");

    public static string DEPRECIATE_BY_AMOUNT_STR => RC.GetStr("DEPRECIATE_BY_AMOUNT_STR");

    public static string DEPRECIATE_BY_PERCENT => RC.GetStr("DEPRECIATE_BY_PERCENT");

    public static string DEPRECIATE_RECOVERABLE => RC.GetStr("DEPRECIATE_RECOVERABLE");

    public static string DEPRECIATION_PERCENTAGE_APPLIED => RC.GetStr("DEPRECIATION_PERCENTAGE_APPLIED");

    public static string DEPRECIATION_TYPE => RC.GetStr("DEPRECIATION_TYPE");

    /// <summary>
    /// The DIM_ shape entries are plain properties with no size input. Dimension values are not
    /// passed through these members.
    /// </summary>
    public static string DIM_BAY => RC.GetStr("DIM_BAY");

    public static string DIM_BOX => RC.GetStr("DIM_BOX");

    public static string DIM_CIRCLE => RC.GetStr("DIM_CIRCLE");

    public static string DIM_CLER => RC.GetStr("DIM_CLER");

    public static string DIM_DORMER => RC.GetStr("DIM_DORMER");

    public static string DIM_ELEVATION => RC.GetStr("DIM_ELEVATION");

    public static string DIM_G_ROOF => RC.GetStr("DIM_G_ROOF");

    public static string DIM_H_ROOF => RC.GetStr("DIM_H_ROOF");

    public static string DIM_INT_CUBE => RC.GetStr("DIM_INT_CUBE");

    public static string DIM_L_SHAPED => RC.GetStr("DIM_L_SHAPED");

    /// <summary>
    /// The DIM_NAME_ suffixes are used as they appear, such as C, LW and SQ. Each is a literal key
    /// part, and RS builds none of them from parts.
    /// </summary>
    public static string DIM_NAME_C => RC.GetStr("DIM_NAME_C");

    public static string DIM_NAME_F => RC.GetStr("DIM_NAME_F");

    public static string DIM_NAME_HH => RC.GetStr("DIM_NAME_HH");

    public static string DIM_NAME_LL => RC.GetStr("DIM_NAME_LL");

    public static string DIM_NAME_LW => RC.GetStr("DIM_NAME_LW");

    public static string DIM_NAME_P => RC.GetStr("DIM_NAME_P");

    public static string DIM_NAME_PC => RC.GetStr("DIM_NAME_PC");

    public static string DIM_NAME_PF => RC.GetStr("DIM_NAME_PF");

    public static string DIM_NAME_R => RC.GetStr("DIM_NAME_R");

    public static string DIM_NAME_SH => RC.GetStr("DIM_NAME_SH");

    public static string DIM_NAME_SQ => RC.GetStr("DIM_NAME_SQ");

    public static string DIM_NAME_SW => RC.GetStr("DIM_NAME_SW");

    public static string DIM_NAME_SY => RC.GetStr("DIM_NAME_SY");

    public static string DIM_NAME_V => RC.GetStr("DIM_NAME_V");

    public static string DIM_NAME_W => RC.GetStr("DIM_NAME_W");

    public static string DIM_NAME_WC => RC.GetStr("DIM_NAME_WC");

    public static string DIM_NAME_WW => RC.GetStr("DIM_NAME_WW");

    public static string DIM_PEAK => RC.GetStr("DIM_PEAK");

    public static string DIM_SLOPE => RC.GetStr("DIM_SLOPE");

    public static string DIM_STAIR => RC.GetStr("DIM_STAIR");

    public static string DIM_TRAP => RC.GetStr("DIM_TRAP");

    public static string DIM_TRAY => RC.GetStr("DIM_TRAY");

    public static string DIM_TRI => RC.GetStr("DIM_TRI");

    public static string DIY => RC.GetStr("DIY");

    public static string EBAY => RC.GetStr("EBAY");

    /// <summary>
    /// ED2_DESC_VAR takes one argument. ED2_DIM_STR, just after it, takes none.
    /// </summary>
    public static string ED2_DESC_VAR(object arg0) => RC.GetStr("ED2_DESC_VAR", arg0);

    public static string ED2_DIM_STR => RC.GetStr("ED2_DIM_STR");

    /// <summary>
    /// ED2_MISSING_OPERATOR and ED2_MISSING_OPERATOR_WHITESPACE both take two inputs in the same
    /// order. Switching between them changes only the key.
    /// </summary>
    public static string ED2_MISSING_OPERATOR(object arg0, object arg1) => RC.GetStr("ED2_MISSING_OPERATOR", arg0, arg1);

    public static string ED2_MISSING_OPERATOR_WHITESPACE(object arg0, object arg1) => RC.GetStr("ED2_MISSING_OPERATOR_WHITESPACE", arg0, arg1);

    public static string ED2_MORE_THAN(object arg0) => RC.GetStr("ED2_MORE_THAN", arg0);

    public static string ED2_PART_OF(object arg0) => RC.GetStr("ED2_PART_OF", arg0);

    public static string ED2_SUBROOM => RC.GetStr("ED2_SUBROOM");

    public static string ED2_SURFACE_AREA => RC.GetStr("ED2_SURFACE_AREA");

    /// <summary>
    /// ED2_USE_OPERATOR takes two inputs, passed as arg0 then arg1.
    /// </summary>
    public static string ED2_USE_OPERATOR(object arg0, object arg1) => RC.GetStr("ED2_USE_OPERATOR", arg0, arg1);

    public static string ED2_VAR_WHITESPACE_VAR => RC.GetStr("ED2_VAR_WHITESPACE_VAR");

    public static string ED2_WC_NOT_W_C => RC.GetStr("ED2_WC_NOT_W_C");

    /// <summary>
    /// The number words such as EIGHT, ELEVEN and FIVE are separate keys. RS has no method that
    /// takes an int and returns its word, so a caller with the value 8 must select RS.EIGHT itself.
    /// </summary>
    public static string EIGHT => RC.GetStr("EIGHT");

    public static string ELEVEN => RC.GetStr("ELEVEN");

    public static string EQUIPMENT => RC.GetStr("EQUIPMENT");

    public static string ERS_QUOTE => RC.GetStr("ERS_QUOTE");

    public static string ESTIMATE => RC.GetStr("ESTIMATE");

    public static string EVENING => RC.GetStr("EVENING");

    /// <summary>
    /// The EWD2_ entries are plain properties except EWD2_DISCLAIMER, which takes two arguments.
    /// </summary>
    public static string EWD2_ACV => RC.GetStr("EWD2_ACV");

    public static string EWD2_CANT_REACH_TEN_MILLION => RC.GetStr("EWD2_CANT_REACH_TEN_MILLION");

    /// <summary>
    /// The two arguments are forwarded as arg0 then arg1 after the key "EWD2_DISCLAIMER".
    /// </summary>
    public static string EWD2_DISCLAIMER(object arg0, object arg1) => RC.GetStr("EWD2_DISCLAIMER", arg0, arg1);

    public static string EWD2_DONT_APPLY => RC.GetStr("EWD2_DONT_APPLY");

    public static string EWD2_NO => RC.GetStr("EWD2_NO");

    public static string EWD2_NOT_APPLICABLE => RC.GetStr("EWD2_NOT_APPLICABLE");

    public static string EWD2_PWI => RC.GetStr("EWD2_PWI");

    public static string EWD2_QTY => RC.GetStr("EWD2_QTY");

    public static string EWD2_SUPPLEMENT => RC.GetStr("EWD2_SUPPLEMENT");

    public static string EWD2_YES => RC.GetStr("EWD2_YES");

    public static string EXCEL_NOT_INSTALLED_NOTICE => RC.GetStr("EXCEL_NOT_INSTALLED_NOTICE");

    public static string EXCLUDED => RC.GetStr("EXCLUDED");

    public static string EXEMPT => RC.GetStr("EXEMPT");

    public static string EXTERNAL_ITEM_SOURCE_SOURCE_VAL => RC.GetStr("EXTERNAL_ITEM_SOURCE_SOURCE_VAL");

    /// <summary>
    /// The ordinal year entries (FIRST_YEAR through FIFTH_YEAR, SIXTH_TO_NINTH_YEAR,
    /// TENTH_TO_NINETEENTH_YEAR, TWENTIETH_TO_NINETY_NINTH_YEAR) are separate properties. Mapping
    /// an age such as 7 to SIXTH_TO_NINTH_YEAR is left to the caller.
    /// </summary>
    public static string FIFTH_YEAR => RC.GetStr("FIFTH_YEAR");

    public static string FIRST_YEAR => RC.GetStr("FIRST_YEAR");

    public static string FIVE => RC.GetStr("FIVE");

    public static string FOUND => RC.GetStr("FOUND");

    public static string FOUNDATION_BLOCK => RC.GetStr("FOUNDATION_BLOCK");

    public static string FOUNDATION_BRICK => RC.GetStr("FOUNDATION_BRICK");

    public static string FOUR => RC.GetStr("FOUR");

    public static string FOURTH_YEAR => RC.GetStr("FOURTH_YEAR");

    /// <summary>
    /// GC_OVERHEAD_DESC is followed by GC_OVERHEAD_DESC_AND_PCT, which takes one argument.
    /// GC_PROFIT, MARGIN, MARKUP, OVERHEAD and PROFIT below use the same plain and _AND_PCT
    /// pairing.
    /// </summary>
    public static string GC_OVERHEAD_DESC => RC.GetStr("GC_OVERHEAD_DESC");

    /// <summary>
    /// One argument is passed. GC_OVERHEAD_DESC_AND_PCT(10m) boxes the decimal 10 and passes it
    /// after the key.
    /// </summary>
    public static string GC_OVERHEAD_DESC_AND_PCT(object arg0) => RC.GetStr("GC_OVERHEAD_DESC_AND_PCT", arg0);

    public static string GC_PROFIT_DESC => RC.GetStr("GC_PROFIT_DESC");

    public static string GC_PROFIT_DESC_AND_PCT(object arg0) => RC.GetStr("GC_PROFIT_DESC_AND_PCT", arg0);

    public static string GLOBAL_PROJ_NAME => RC.GetStr("GLOBAL_PROJ_NAME");

    public static string GLOBAL_UNKNOWN => RC.GetStr("GLOBAL_UNKNOWN");

    /// <summary>
    /// GOES_CEIL, GOES_FLR, GOES_FLR_CEIL and GOES_NEITHER are four keys. GOES_FLR_CEIL is its own
    /// entry, not a join of the two before it.
    /// </summary>
    public static string GOES_CEIL => RC.GetStr("GOES_CEIL");

    public static string GOES_FLR => RC.GetStr("GOES_FLR");

    public static string GOES_FLR_CEIL => RC.GetStr("GOES_FLR_CEIL");

    public static string GOES_NEITHER => RC.GetStr("GOES_NEITHER");

    public static string GOOGLE => RC.GetStr("GOOGLE");

    public static string GREEN_UPGRADE_NOTE_NO_ASSOCIATIONS => RC.GetStr("GREEN_UPGRADE_NOTE_NO_ASSOCIATIONS");

    public static string GREEN_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS => RC.GetStr("GREEN_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS");

    /// <summary>
    /// The GREEN_UPGRADE_NOTE_ W_ASSOCIATIONS members take one argument, and the NO_ASSOCIATIONS
    /// members take none, the same shape as CODE_UPGRADE_NOTE_.
    /// </summary>
    public static string GREEN_UPGRADE_NOTE_PWI_W_ASSOCIATIONS(object arg0) => RC.GetStr("GREEN_UPGRADE_NOTE_PWI_W_ASSOCIATIONS", arg0);

    public static string GREEN_UPGRADE_NOTE_W_ASSOCIATIONS(object arg0) => RC.GetStr("GREEN_UPGRADE_NOTE_W_ASSOCIATIONS", arg0);

    public static string GROUP_DESCRIPTION => RC.GetStr("GROUP_DESCRIPTION");

    public static string HUNDRED_YRS_PLUS => RC.GetStr("HUNDRED_YRS_PLUS");

    /// <summary>
    /// The trailing 1 in INITIAL1 is part of the key. OTHER1 and RESTORED_MATERIAL1 are distinct
    /// keys from OTHER and RESTORED_MATERIAL in the same way.
    /// </summary>
    public static string INITIAL1 => RC.GetStr("INITIAL1");

    public static string INSPECTION_AND_REPAIR => RC.GetStr("INSPECTION_AND_REPAIR");

    public static string INSPECTION_ONLY => RC.GetStr("INSPECTION_ONLY");

    public static string INVALID_TOKEN => RC.GetStr("INVALID_TOKEN");

    /// <summary>
    /// The LANNERA_ group sits between INVALID_TOKEN and ITEM_AMOUNT. Placement does not matter,
    /// since each member is reached by name and each lookup by its literal.
    /// </summary>
    public static string LANNERA_ADJUSTER => RC.GetStr("LANNERA_ADJUSTER");

    public static string LANNERA_CLAIM_TYPE_CAT => RC.GetStr("LANNERA_CLAIM_TYPE_CAT");

    public static string LANNERA_CLAIM_TYPE_CAT_SERVICES => RC.GetStr("LANNERA_CLAIM_TYPE_CAT_SERVICES");

    public static string LANNERA_CLAIM_TYPE_FIRE => RC.GetStr("LANNERA_CLAIM_TYPE_FIRE");

    public static string LANNERA_CLAIM_TYPE_WATER => RC.GetStr("LANNERA_CLAIM_TYPE_WATER");

    public static string LANNERA_THIRD_PARTY => RC.GetStr("LANNERA_THIRD_PARTY");

    public static string LANNERA_TYPE_CARPET => RC.GetStr("LANNERA_TYPE_CARPET");

    public static string LANNERA_TYPE_CARPET_PAD => RC.GetStr("LANNERA_TYPE_CARPET_PAD");

    public static string LANNERA_TYPE_LAMINATE => RC.GetStr("LANNERA_TYPE_LAMINATE");

    public static string LANNERA_TYPE_SIDING => RC.GetStr("LANNERA_TYPE_SIDING");

    public static string LANNERA_TYPE_TILE => RC.GetStr("LANNERA_TYPE_TILE");

    public static string LANNERA_TYPE_VINYL => RC.GetStr("LANNERA_TYPE_VINYL");

    public static string LANNERA_TYPE_WOOD => RC.GetStr("LANNERA_TYPE_WOOD");

    public static string ITEM_AMOUNT => RC.GetStr("ITEM_AMOUNT");

    /// <summary>
    /// ITEM_AVAILABLE_UPDATED takes two inputs, forwarded as arg0 then arg1.
    /// </summary>
    public static string ITEM_AVAILABLE_UPDATED(object arg0, object arg1) => RC.GetStr("ITEM_AVAILABLE_UPDATED", arg0, arg1);

    public static string LABOR_MINIMUMS_APPLIED => RC.GetStr("LABOR_MINIMUMS_APPLIED");

    /// <summary>
    /// The LANGUAGE_ properties are independent of the AUDIT_PRINT_ variants above. RS does not
    /// connect a language entry to a print entry.
    /// </summary>
    public static string LANGUAGE_DUTCH => RC.GetStr("LANGUAGE_DUTCH");

    public static string LANGUAGE_ENGLISH => RC.GetStr("LANGUAGE_ENGLISH");

    public static string LANGUAGE_FRENCH => RC.GetStr("LANGUAGE_FRENCH");

    public static string LANGUAGE_GERMAN => RC.GetStr("LANGUAGE_GERMAN");

    public static string LANGUAGE_PORTUGUESE => RC.GetStr("LANGUAGE_PORTUGUESE");

    public static string LANGUAGE_SPANISH => RC.GetStr("LANGUAGE_SPANISH");

    public static string LANGUAGE_UNKNOWN => RC.GetStr("LANGUAGE_UNKNOWN");

    /// <summary>
    /// The LBR_ entries come in _COL and _TXT forms for most groupings, each with its own key.
    /// Under the REM_BRK grouping there is also a _COL_REMODEL form.
    /// </summary>
    public static string LBR_CONT => RC.GetStr("LBR_CONT");

    public static string LBR_EFF_NC_COL => RC.GetStr("LBR_EFF_NC_COL");

    public static string LBR_EFF_NC_PRM_COL => RC.GetStr("LBR_EFF_NC_PRM_COL");

    public static string LBR_EFF_NC_PRM_TXT => RC.GetStr("LBR_EFF_NC_PRM_TXT");

    public static string LBR_EFF_NC_TXT => RC.GetStr("LBR_EFF_NC_TXT");

    public static string LBR_EFF_REM_BRK_COL => RC.GetStr("LBR_EFF_REM_BRK_COL");

    public static string LBR_EFF_REM_BRK_COL_REMODEL => RC.GetStr("LBR_EFF_REM_BRK_COL_REMODEL");

    public static string LBR_EFF_REM_BRK_TXT => RC.GetStr("LBR_EFF_REM_BRK_TXT");

    public static string LBR_EFF_REM_FAC_COL => RC.GetStr("LBR_EFF_REM_FAC_COL");

    public static string LBR_EFF_REM_FAC_TXT => RC.GetStr("LBR_EFF_REM_FAC_TXT");

    public static string LBR_EFF_REM_PRM_COL => RC.GetStr("LBR_EFF_REM_PRM_COL");

    public static string LBR_EFF_REM_PRM_TXT => RC.GetStr("LBR_EFF_REM_PRM_TXT");

    /// <summary>
    /// Under RSR_BRK only the _TXT form has a member here. Under RSR_FAC and RSR_PRM, both _COL and
    /// _TXT are present.
    /// </summary>
    public static string LBR_EFF_RSR_BRK_TXT => RC.GetStr("LBR_EFF_RSR_BRK_TXT");

    public static string LBR_EFF_RSR_FAC_COL => RC.GetStr("LBR_EFF_RSR_FAC_COL");

    public static string LBR_EFF_RSR_FAC_TXT => RC.GetStr("LBR_EFF_RSR_FAC_TXT");

    public static string LBR_EFF_RSR_PRM_COL => RC.GetStr("LBR_EFF_RSR_PRM_COL");

    public static string LBR_EFF_RSR_PRM_TXT => RC.GetStr("LBR_EFF_RSR_PRM_TXT");

    public static string LBR_HOMEOWNER => RC.GetStr("LBR_HOMEOWNER");

    public static string LESS_THAN_1_YEAR => RC.GetStr("LESS_THAN_1_YEAR");

    public static string LIFE => RC.GetStr("LIFE");

    /// <summary>
    /// LIFE_EXP takes three inputs in the order arg0, arg1, arg2. NO_LIFE_EXP below is a plain
    /// property with no inputs.
    /// </summary>
    public static string LIFE_EXP(object arg0, object arg1, object arg2) => RC.GetStr("LIFE_EXP", arg0, arg1, arg2);

    /// <summary>
    /// LIN_NUM_SUFFIX_A and LIN_NUM_SUFFIX_B are read as two properties. RS does not add them to
    /// any line number itself.
    /// </summary>
    public static string LIN_NUM_SUFFIX_A => RC.GetStr("LIN_NUM_SUFFIX_A");

    public static string LIN_NUM_SUFFIX_B => RC.GetStr("LIN_NUM_SUFFIX_B");

    public static string MACRO => RC.GetStr("MACRO");

    public static string MARGIN_DESC => RC.GetStr("MARGIN_DESC");

    /// <summary>
    /// MARGIN_DESC_AND_PCT takes a single argument, matching the other _AND_PCT methods in this
    /// class.
    /// </summary>
    public static string MARGIN_DESC_AND_PCT(object arg0) => RC.GetStr("MARGIN_DESC_AND_PCT", arg0);

    public static string MARKUP_DESC => RC.GetStr("MARKUP_DESC");

    public static string MARKUP_DESC_AND_PCT(object arg0) => RC.GetStr("MARKUP_DESC_AND_PCT", arg0);

    public static string MATERIALS => RC.GetStr("MATERIALS");

    /// <summary>
    /// METAL_SHEATH_SIDING and METAL_SHEATHING_SIDING are two different keys, each with its own
    /// literal. VINYL_SHEATH_SIDING and VINYL_SHEATHING_SIDING below follow the same pattern.
    /// </summary>
    public static string METAL_SHEATH_SIDING => RC.GetStr("METAL_SHEATH_SIDING");

    public static string METAL_SHEATHING_SIDING => RC.GetStr("METAL_SHEATHING_SIDING");

    /// <summary>
    /// MISSING_WALL_TYPE takes one argument. It returns text and raises nothing itself.
    /// </summary>
    public static string MISSING_WALL_TYPE(object arg0) => RC.GetStr("MISSING_WALL_TYPE", arg0);

    public static string MORNING => RC.GetStr("MORNING");

    public static string MULT => RC.GetStr("MULT");

    public static string MW_EXTERIOR => RC.GetStr("MW_EXTERIOR");

    public static string NEXTAG => RC.GetStr("NEXTAG");

    /// <summary>
    /// The NFIP_FEE_TYPE_ properties are plain keys. No fee value is passed through them.
    /// </summary>
    public static string NFIP_FEE_TYPE_AMOUNT_OF_ESTIMATE => RC.GetStr("NFIP_FEE_TYPE_AMOUNT_OF_ESTIMATE");

    public static string NFIP_FEE_TYPE_CLOSED_WITHOUT_PAYMENT => RC.GetStr("NFIP_FEE_TYPE_CLOSED_WITHOUT_PAYMENT");

    public static string NFIP_FEE_TYPE_ERRONEOUS_ASSIGNMENT => RC.GetStr("NFIP_FEE_TYPE_ERRONEOUS_ASSIGNMENT");

    public static string NINE => RC.GetStr("NINE");

    public static string NO_ITEMS_TO_PRINT => RC.GetStr("NO_ITEMS_TO_PRINT");

    public static string NO_LIFE_EXP => RC.GetStr("NO_LIFE_EXP");

    public static string NO_SELECTION => RC.GetStr("NO_SELECTION");

    public static string NONE => RC.GetStr("NONE");

    public static string NOT_TAXABLE => RC.GetStr("NOT_TAXABLE");

    public static string NOTE => RC.GetStr("NOTE");

    public static string OCCUPIED_FLOOR_BASEMENT => RC.GetStr("OCCUPIED_FLOOR_BASEMENT");

    public static string OCCUPIED_FLOOR_FIRST => RC.GetStr("OCCUPIED_FLOOR_FIRST");

    public static string OCCUPIED_FLOOR_SECOND_UP => RC.GetStr("OCCUPIED_FLOOR_SECOND_UP");

    /// <summary>
    /// OFFICE_EXCEL_ERROR and OFFICE_WORD_ERROR, and their _PROTECTED forms, each take one
    /// argument. The Excel and Word forms differ only in key.
    /// </summary>
    public static string OFFICE_EXCEL_ERROR(object arg0) => RC.GetStr("OFFICE_EXCEL_ERROR", arg0);

    public static string OFFICE_EXCEL_ERROR_PROTECTED(object arg0) => RC.GetStr("OFFICE_EXCEL_ERROR_PROTECTED", arg0);

    public static string OFFICE_WORD_ERROR(object arg0) => RC.GetStr("OFFICE_WORD_ERROR", arg0);

    public static string OFFICE_WORD_ERROR_PROTECTED(object arg0) => RC.GetStr("OFFICE_WORD_ERROR_PROTECTED", arg0);

    public static string ONE => RC.GetStr("ONE");

    /// <summary>
    /// ORIGINAL_DESC takes one argument, passed after the key.
    /// </summary>
    public static string ORIGINAL_DESC(object arg0) => RC.GetStr("ORIGINAL_DESC", arg0);

    public static string ORIGINAL_VENDOR => RC.GetStr("ORIGINAL_VENDOR");

    public static string OTHER => RC.GetStr("OTHER");

    public static string OTHER1 => RC.GetStr("OTHER1");

    public static string OVERHEAD_DESC => RC.GetStr("OVERHEAD_DESC");

    public static string OVERHEAD_DESC_AND_PCT(object arg0) => RC.GetStr("OVERHEAD_DESC_AND_PCT", arg0);

    public static string OWN_CONTRACTOR => RC.GetStr("OWN_CONTRACTOR");

    public static string OWNER => RC.GetStr("OWNER");

    /// <summary>
    /// PAID_ON_DATE takes an object, so a DateTime is boxed at the call site. RS applies no date
    /// format of its own.
    /// </summary>
    public static string PAID_ON_DATE(object arg0) => RC.GetStr("PAID_ON_DATE", arg0);

    public static string PART_REPUDIATED => RC.GetStr("PART_REPUDIATED");

    /// <summary>
    /// The PAYMENT_TYPE_ properties are plain keys. PTD_PAY_TYPE further down is a separate method
    /// that takes one argument.
    /// </summary>
    public static string PAYMENT_TYPE_ADVANCED => RC.GetStr("PAYMENT_TYPE_ADVANCED");

    public static string PAYMENT_TYPE_LOSSOFUSE => RC.GetStr("PAYMENT_TYPE_LOSSOFUSE");

    public static string PAYMENT_TYPE_RCDEFERRED => RC.GetStr("PAYMENT_TYPE_RCDEFERRED");

    public static string PCF_BEAM => RC.GetStr("PCF_BEAM");

    public static string PCF_BRD_MEM => RC.GetStr("PCF_BRD_MEM");

    public static string PCF_CIRC_ROOF => RC.GetStr("PCF_CIRC_ROOF");

    public static string PCF_COL_FNTG => RC.GetStr("PCF_COL_FNTG");

    public static string PCF_CON_ROOF => RC.GetStr("PCF_CON_ROOF");

    public static string PCF_DECK => RC.GetStr("PCF_DECK");

    public static string PCF_DORMER => RC.GetStr("PCF_DORMER");

    public static string PCF_FTNG => RC.GetStr("PCF_FTNG");

    public static string PCF_GAM_ROOF => RC.GetStr("PCF_GAM_ROOF");

    public static string PCF_GBL_ROOF => RC.GetStr("PCF_GBL_ROOF");

    public static string PCF_HIP_ROOF => RC.GetStr("PCF_HIP_ROOF");

    public static string PCF_JST_SYS => RC.GetStr("PCF_JST_SYS");

    public static string PCF_MAS_WALL => RC.GetStr("PCF_MAS_WALL");

    public static string PCF_ROOF => RC.GetStr("PCF_ROOF");

    public static string PCF_SLAB => RC.GetStr("PCF_SLAB");

    public static string PCF_STAIR => RC.GetStr("PCF_STAIR");

    public static string PCF_TRAY => RC.GetStr("PCF_TRAY");

    public static string PCF_TRS_SYS => RC.GetStr("PCF_TRS_SYS");

    public static string PCF_WALL => RC.GetStr("PCF_WALL");

    public static string PERM_ADDED => RC.GetStr("PERM_ADDED");

    public static string PERM_REMOVED => RC.GetStr("PERM_REMOVED");

    /// <summary>
    /// PERM_REPLACED and PERM_REPLACES each take one argument, while PERM_ADDED and PERM_REMOVED
    /// just above take none.
    /// </summary>
    public static string PERM_REPLACED(object arg0) => RC.GetStr("PERM_REPLACED", arg0);

    public static string PERM_REPLACES(object arg0) => RC.GetStr("PERM_REPLACES", arg0);

    /// <summary>
    /// The number in each PHASE_ key is fixed text, and RS has no method that takes a phase number.
    /// The members are ordered as text, not by value: PHASE_10, then PHASE_101, then PHASE_11. Only
    /// the listed numbers have members; for example there is PHASE_101_DESC and PHASE_103_DESC but
    /// none for 102.
    /// </summary>
    public static string PHASE_10_DESC => RC.GetStr("PHASE_10_DESC");

    public static string PHASE_101_DESC => RC.GetStr("PHASE_101_DESC");

    public static string PHASE_103_DESC => RC.GetStr("PHASE_103_DESC");

    public static string PHASE_104_DESC => RC.GetStr("PHASE_104_DESC");

    public static string PHASE_105_DESC => RC.GetStr("PHASE_105_DESC");

    public static string PHASE_106_DESC => RC.GetStr("PHASE_106_DESC");

    public static string PHASE_107_DESC => RC.GetStr("PHASE_107_DESC");

    public static string PHASE_108_DESC => RC.GetStr("PHASE_108_DESC");

    public static string PHASE_109_DESC => RC.GetStr("PHASE_109_DESC");

    public static string PHASE_11_DESC => RC.GetStr("PHASE_11_DESC");

    public static string PHASE_110_DESC => RC.GetStr("PHASE_110_DESC");

    public static string PHASE_112_DESC => RC.GetStr("PHASE_112_DESC");

    public static string PHASE_20_DESC => RC.GetStr("PHASE_20_DESC");

    public static string PHASE_21_DESC => RC.GetStr("PHASE_21_DESC");

    public static string PHASE_22_DESC => RC.GetStr("PHASE_22_DESC");

    public static string PHASE_23_DESC => RC.GetStr("PHASE_23_DESC");

    public static string PHASE_24_DESC => RC.GetStr("PHASE_24_DESC");

    public static string PHASE_25_DESC => RC.GetStr("PHASE_25_DESC");

    public static string PHASE_27_DESC => RC.GetStr("PHASE_27_DESC");

    public static string PHASE_3_DESC => RC.GetStr("PHASE_3_DESC");

    public static string PHASE_34_DESC => RC.GetStr("PHASE_34_DESC");

    public static string PHASE_36_DESC => RC.GetStr("PHASE_36_DESC");

    public static string PHASE_37_DESC => RC.GetStr("PHASE_37_DESC");

    public static string PHASE_39_DESC => RC.GetStr("PHASE_39_DESC");

    public static string PHASE_40_DESC => RC.GetStr("PHASE_40_DESC");

    public static string PHASE_42_DESC => RC.GetStr("PHASE_42_DESC");

    public static string PHASE_44_DESC => RC.GetStr("PHASE_44_DESC");

    public static string PHASE_47_DESC => RC.GetStr("PHASE_47_DESC");

    public static string PHASE_5_DESC => RC.GetStr("PHASE_5_DESC");

    public static string PHASE_50_DESC => RC.GetStr("PHASE_50_DESC");

    public static string PHASE_51_DESC => RC.GetStr("PHASE_51_DESC");

    public static string PHASE_59_DESC => RC.GetStr("PHASE_59_DESC");

    public static string PHASE_61_DESC => RC.GetStr("PHASE_61_DESC");

    public static string PHASE_64_DESC => RC.GetStr("PHASE_64_DESC");

    public static string PHASE_66_DESC => RC.GetStr("PHASE_66_DESC");

    public static string PHASE_69_DESC => RC.GetStr("PHASE_69_DESC");

    public static string PHASE_70_DESC => RC.GetStr("PHASE_70_DESC");

    public static string PHASE_73_DESC => RC.GetStr("PHASE_73_DESC");

    public static string PHASE_74_DESC => RC.GetStr("PHASE_74_DESC");

    public static string PHASE_76_DESC => RC.GetStr("PHASE_76_DESC");

    public static string PHASE_78_DESC => RC.GetStr("PHASE_78_DESC");

    public static string PHASE_79_DESC => RC.GetStr("PHASE_79_DESC");

    public static string PHASE_81_DESC => RC.GetStr("PHASE_81_DESC");

    public static string PHASE_86_DESC => RC.GetStr("PHASE_86_DESC");

    public static string PHASE_93_DESC => RC.GetStr("PHASE_93_DESC");

    public static string PHASE_95_DESC => RC.GetStr("PHASE_95_DESC");

    public static string PHASE_99_DESC => RC.GetStr("PHASE_99_DESC");

    /// <summary>
    /// The PIERS_, PILES_, WALLS_ and plain material entries, such as REINF_BLOCK and
    /// UNREINF_BLOCK, are separate keys even where their names overlap.
    /// </summary>
    public static string PIERS_BRICK => RC.GetStr("PIERS_BRICK");

    public static string PIERS_REINF_BLOCK => RC.GetStr("PIERS_REINF_BLOCK");

    public static string PIERS_REINF_CONCRETE => RC.GetStr("PIERS_REINF_CONCRETE");

    public static string PIERS_UNREINF_BLOCK => RC.GetStr("PIERS_UNREINF_BLOCK");

    public static string PILES_CONCRETE => RC.GetStr("PILES_CONCRETE");

    public static string PILES_CONCRETE_SLAB => RC.GetStr("PILES_CONCRETE_SLAB");

    public static string PILES_STEEL => RC.GetStr("PILES_STEEL");

    public static string PILES_WOOD => RC.GetStr("PILES_WOOD");

    public static string PILES_WOOD_POST => RC.GetStr("PILES_WOOD_POST");

    public static string PL_COMP_MERGE_DESC => RC.GetStr("PL_COMP_MERGE_DESC");

    public static string PL_UI_FACTOR => RC.GetStr("PL_UI_FACTOR");

    /// <summary>
    /// The PLC_ and PLD_ entries are plain properties. PLD_TAX_OP and PLD_OP_TAX are two distinct
    /// keys whose names differ only in word order.
    /// </summary>
    public static string PLC_CH_UNIT_PRICE => RC.GetStr("PLC_CH_UNIT_PRICE");

    public static string PLD_MM_ON_TAX => RC.GetStr("PLD_MM_ON_TAX");

    public static string PLD_NEITHER => RC.GetStr("PLD_NEITHER");

    public static string PLD_OP_TAX => RC.GetStr("PLD_OP_TAX");

    public static string PLD_TAX_MM => RC.GetStr("PLD_TAX_MM");

    public static string PLD_TAX_OP => RC.GetStr("PLD_TAX_OP");

    public static string PLD_TAXABLE => RC.GetStr("PLD_TAXABLE");

    public static string PMT_TRACKER_PMNT_DETAIL_REPORT => RC.GetStr("PMT_TRACKER_PMNT_DETAIL_REPORT");

    /// <summary>
    /// PMT_TRACKER_QTY_REPLACED takes two inputs, forwarded as arg0 then arg1.
    /// </summary>
    public static string PMT_TRACKER_QTY_REPLACED(object arg0, object arg1) => RC.GetStr("PMT_TRACKER_QTY_REPLACED", arg0, arg1);

    public static string PMT_TRACKER_SUP_CHAR => RC.GetStr("PMT_TRACKER_SUP_CHAR");

    public static string POPULATING_TOKENS => RC.GetStr("POPULATING_TOKENS");

    /// <summary>
    /// The PR_ST_ status entries are plain properties. RS has no member that maps a status value to
    /// one of them, so callers select the property.
    /// </summary>
    public static string PR_ST_A_COMP => RC.GetStr("PR_ST_A_COMP");

    public static string PR_ST_A_DOWN => RC.GetStr("PR_ST_A_DOWN");

    public static string PR_ST_A_OUT => RC.GetStr("PR_ST_A_OUT");

    public static string PR_ST_A_PEND => RC.GetStr("PR_ST_A_PEND");

    public static string PR_ST_A_PROG => RC.GetStr("PR_ST_A_PROG");

    public static string PR_ST_A_UP => RC.GetStr("PR_ST_A_UP");

    public static string PR_ST_C_COMP => RC.GetStr("PR_ST_C_COMP");

    public static string PR_ST_C_DOWN => RC.GetStr("PR_ST_C_DOWN");

    public static string PR_ST_C_OUT => RC.GetStr("PR_ST_C_OUT");

    public static string PR_ST_C_PROG => RC.GetStr("PR_ST_C_PROG");

    public static string PR_ST_C_UP => RC.GetStr("PR_ST_C_UP");

    public static string PR_ST_CL_OUT => RC.GetStr("PR_ST_CL_OUT");

    public static string PR_ST_CLOSED => RC.GetStr("PR_ST_CLOSED");

    public static string PR_ST_COMP => RC.GetStr("PR_ST_COMP");

    public static string PR_ST_DOWN => RC.GetStr("PR_ST_DOWN");

    public static string PR_ST_F_COMP => RC.GetStr("PR_ST_F_COMP");

    public static string PR_ST_F_OUT => RC.GetStr("PR_ST_F_OUT");

    public static string PR_ST_F_PROG => RC.GetStr("PR_ST_F_PROG");

    public static string PR_ST_F_UP => RC.GetStr("PR_ST_F_UP");

    public static string PR_ST_LOCKBROKEN => RC.GetStr("PR_ST_LOCKBROKEN");

    public static string PR_ST_LOCKBROKEN_NOT_FOUND => RC.GetStr("PR_ST_LOCKBROKEN_NOT_FOUND");

    public static string PR_ST_NEW => RC.GetStr("PR_ST_NEW");

    public static string PR_ST_NO_STAT => RC.GetStr("PR_ST_NO_STAT");

    public static string PR_ST_PEND => RC.GetStr("PR_ST_PEND");

    public static string PR_ST_PROG => RC.GetStr("PR_ST_PROG");

    public static string PR_ST_QR_COMP => RC.GetStr("PR_ST_QR_COMP");

    public static string PR_ST_QR_DOWN => RC.GetStr("PR_ST_QR_DOWN");

    public static string PR_ST_QR_OUT => RC.GetStr("PR_ST_QR_OUT");

    public static string PR_ST_QR_PROG => RC.GetStr("PR_ST_QR_PROG");

    public static string PR_ST_QR_REVIEW => RC.GetStr("PR_ST_QR_REVIEW");

    public static string PR_ST_QR_UP => RC.GetStr("PR_ST_QR_UP");

    public static string PR_ST_REASGN => RC.GetStr("PR_ST_REASGN");

    public static string PR_ST_REVIEW => RC.GetStr("PR_ST_REVIEW");

    public static string PR_ST_UP => RC.GetStr("PR_ST_UP");

    public static string PR_ST_X_PROG => RC.GetStr("PR_ST_X_PROG");

    /// <summary>
    /// The PRAB_ entries are mixed. PRAB_ACT_DAY_RPT and PRAB_DIM_FORMULA take two arguments,
    /// PRAB_BOX_DIM and PRAB_CERT_COMPLETION take one, and the rest take none.
    /// </summary>
    public static string PRAB_ACT_DAY_RPT(object arg0, object arg1) => RC.GetStr("PRAB_ACT_DAY_RPT", arg0, arg1);

    public static string PRAB_BOX_DIM(object arg0) => RC.GetStr("PRAB_BOX_DIM", arg0);

    public static string PRAB_CERT_COMPLETION(object arg0) => RC.GetStr("PRAB_CERT_COMPLETION", arg0);

    public static string PRAB_DETACH_RESET => RC.GetStr("PRAB_DETACH_RESET");

    public static string PRAB_DIM_FORMULA(object arg0, object arg1) => RC.GetStr("PRAB_DIM_FORMULA", arg0, arg1);

    public static string PRAB_GEN_DMO => RC.GetStr("PRAB_GEN_DMO");

    public static string PRAB_NO => RC.GetStr("PRAB_NO");

    public static string PRAB_RR => RC.GetStr("PRAB_RR");

    public static string PRAB_YES => RC.GetStr("PRAB_YES");

    /// <summary>
    /// PRICE_INCLUDES_SHIPPING_COST takes two inputs, in the order arg0 then arg1.
    /// </summary>
    public static string PRICE_INCLUDES_SHIPPING_COST(object arg0, object arg1) => RC.GetStr("PRICE_INCLUDES_SHIPPING_COST", arg0, arg1);

    public static string PRICE_LIST_ITEM => RC.GetStr("PRICE_LIST_ITEM");

    public static string PRICE_RANGE => RC.GetStr("PRICE_RANGE");

    public static string PRINT_TOC => RC.GetStr("PRINT_TOC");

    public static string PRINT_UI_DETACH_RESET => RC.GetStr("PRINT_UI_DETACH_RESET");

    public static string PRINT_UI_INSTALL_ONLY => RC.GetStr("PRINT_UI_INSTALL_ONLY");

    public static string PRINT_UI_MAT_ONLY => RC.GetStr("PRINT_UI_MAT_ONLY");

    public static string PRINT_UI_NO_PAGES => RC.GetStr("PRINT_UI_NO_PAGES");

    public static string PRINT_UI_PDF => RC.GetStr("PRINT_UI_PDF");

    public static string PRINT_UI_PRINT_FAILED => RC.GetStr("PRINT_UI_PRINT_FAILED");

    public static string PRINT_UI_REMOVE => RC.GetStr("PRINT_UI_REMOVE");

    public static string PRINT_UI_REPAIR => RC.GetStr("PRINT_UI_REPAIR");

    public static string PRINT_UI_RR => RC.GetStr("PRINT_UI_RR");

    public static string PROFILE_CARRIER => RC.GetStr("PROFILE_CARRIER");

    public static string PROFILE_CONTRACTOR => RC.GetStr("PROFILE_CONTRACTOR");

    public static string PROFIT_DESC => RC.GetStr("PROFIT_DESC");

    public static string PROFIT_DESC_AND_PCT(object arg0) => RC.GetStr("PROFIT_DESC_AND_PCT", arg0);

    /// <summary>
    /// PROJ_CEILING_HEIGHT takes one argument. A numeric height passed here is boxed, and RS does
    /// no unit conversion or formatting.
    /// </summary>
    public static string PROJ_CEILING_HEIGHT(object arg0) => RC.GetStr("PROJ_CEILING_HEIGHT", arg0);

    public static string PROJAB_NOT_APPLICABLE => RC.GetStr("PROJAB_NOT_APPLICABLE");

    public static string PROJAB_PER_UNIT(object arg0) => RC.GetStr("PROJAB_PER_UNIT", arg0);

    /// <summary>
    /// PROJACCUM_MIL_NOT_FOUND takes one argument, while PROJACCUM_PL_NOT_FOUND just below takes
    /// none. Both names end in _NOT_FOUND, but their signatures differ.
    /// </summary>
    public static string PROJACCUM_MIL_NOT_FOUND(object arg0) => RC.GetStr("PROJACCUM_MIL_NOT_FOUND", arg0);

    public static string PROJACCUM_PL_NOT_FOUND => RC.GetStr("PROJACCUM_PL_NOT_FOUND");

    public static string PT_DEF_APPROVED_REP_COST => RC.GetStr("PT_DEF_APPROVED_REP_COST");

    public static string PT_DEF_LESS_PRIOR_PMTS => RC.GetStr("PT_DEF_LESS_PRIOR_PMTS");

    public static string PT_DEF_TOTALS => RC.GetStr("PT_DEF_TOTALS");

    public static string PT_DEF_UNGROUPED => RC.GetStr("PT_DEF_UNGROUPED");

    /// <summary>
    /// PT_DIRECT_REPLACEMENT_ABBREV_POST_APPEND takes one argument. RS appends nothing itself,
    /// whatever the name suggests; it only forwards the key and the value.
    /// </summary>
    public static string PT_DIRECT_REPLACEMENT_ABBREV_POST_APPEND(object arg0) => RC.GetStr("PT_DIRECT_REPLACEMENT_ABBREV_POST_APPEND", arg0);

    public static string PTD_ACV => RC.GetStr("PTD_ACV");

    public static string PTD_ACV_BEN => RC.GetStr("PTD_ACV_BEN");

    public static string PTD_ACV_CHG => RC.GetStr("PTD_ACV_CHG");

    public static string PTD_ACV_PAY => RC.GetStr("PTD_ACV_PAY");

    public static string PTD_ACV_PAY_MADE => RC.GetStr("PTD_ACV_PAY_MADE");

    public static string PTD_ACV_PMT => RC.GetStr("PTD_ACV_PMT");

    public static string PTD_ACV_SUB => RC.GetStr("PTD_ACV_SUB");

    public static string PTD_ADD => RC.GetStr("PTD_ADD");

    public static string PTD_ADJ_TOT => RC.GetStr("PTD_ADJ_TOT");

    public static string PTD_ADV_PAY => RC.GetStr("PTD_ADV_PAY");

    public static string PTD_ADV_PAY_MADE => RC.GetStr("PTD_ADV_PAY_MADE");

    public static string PTD_AGE_COND_LIFE => RC.GetStr("PTD_AGE_COND_LIFE");

    public static string PTD_ARC => RC.GetStr("PTD_ARC");

    public static string PTD_ARC_L => RC.GetStr("PTD_ARC_L");

    public static string PTD_BSC => RC.GetStr("PTD_BSC");

    public static string PTD_BSC_S => RC.GetStr("PTD_BSC_S");

    /// <summary>
    /// PTD_CHECK_INFO takes three inputs, in the order arg0, arg1, arg2. PTD_CHK_NUM below takes
    /// only one.
    /// </summary>
    public static string PTD_CHECK_INFO(object arg0, object arg1, object arg2) => RC.GetStr("PTD_CHECK_INFO", arg0, arg1, arg2);

    public static string PTD_CHG => RC.GetStr("PTD_CHG");

    public static string PTD_CHK_NUM(object arg0) => RC.GetStr("PTD_CHK_NUM", arg0);

    public static string PTD_CLM_SUM_PMTS => RC.GetStr("PTD_CLM_SUM_PMTS");

    public static string PTD_CURR => RC.GetStr("PTD_CURR");

    public static string PTD_CURR_PAY => RC.GetStr("PTD_CURR_PAY");

    public static string PTD_D => RC.GetStr("PTD_D");

    public static string PTD_DATE_PAID => RC.GetStr("PTD_DATE_PAID");

    public static string PTD_DED => RC.GetStr("PTD_DED");

    public static string PTD_DEF_PAY => RC.GetStr("PTD_DEF_PAY");

    public static string PTD_DEF_PAY_DEL => RC.GetStr("PTD_DEF_PAY_DEL");

    public static string PTD_DEF_PAY_PEND => RC.GetStr("PTD_DEF_PAY_PEND");

    public static string PTD_DEF_PMT => RC.GetStr("PTD_DEF_PMT");

    public static string PTD_DEL => RC.GetStr("PTD_DEL");

    public static string PTD_DESC => RC.GetStr("PTD_DESC");

    public static string PTD_DIRECT_REPLACEMENT => RC.GetStr("PTD_DIRECT_REPLACEMENT");

    public static string PTD_DWELL_PP => RC.GetStr("PTD_DWELL_PP");

    public static string PTD_EST_AMT => RC.GetStr("PTD_EST_AMT");

    public static string PTD_EST_REM => RC.GetStr("PTD_EST_REM");

    public static string PTD_EST_REM_RC => RC.GetStr("PTD_EST_REM_RC");

    public static string PTD_EST_TOTAL => RC.GetStr("PTD_EST_TOTAL");

    public static string PTD_EST_TOTS => RC.GetStr("PTD_EST_TOTS");

    public static string PTD_EXTRAS => RC.GetStr("PTD_EXTRAS");

    public static string PTD_GR_HEADER => RC.GetStr("PTD_GR_HEADER");

    public static string PTD_LESS_DEF_PAY_PEND => RC.GetStr("PTD_LESS_DEF_PAY_PEND");

    public static string PTD_LESS_DEPRECIATION => RC.GetStr("PTD_LESS_DEPRECIATION");

    public static string PTD_LESS_NRD => RC.GetStr("PTD_LESS_NRD");

    public static string PTD_LESS_OP => RC.GetStr("PTD_LESS_OP");

    public static string PTD_LESS_RD => RC.GetStr("PTD_LESS_RD");

    public static string PTD_LOU => RC.GetStr("PTD_LOU");

    public static string PTD_LUMP_SAL => RC.GetStr("PTD_LUMP_SAL");

    public static string PTD_NA => RC.GetStr("PTD_NA");

    public static string PTD_NET_CHG => RC.GetStr("PTD_NET_CHG");

    /// <summary>
    /// The PTD_NET_CHG_SUP family scales by name. The plain and _ACV_PMT forms take one argument,
    /// and the _COV forms take one more, two in all.
    /// </summary>
    public static string PTD_NET_CHG_SUP(object arg0) => RC.GetStr("PTD_NET_CHG_SUP", arg0);

    public static string PTD_NET_CHG_SUP_ACV_PMT(object arg0) => RC.GetStr("PTD_NET_CHG_SUP_ACV_PMT", arg0);

    /// <summary>
    /// PTD_NET_CHG_SUP_ACV_PMT_COV takes two inputs. Dropping the coverage value means calling
    /// PTD_NET_CHG_SUP_ACV_PMT instead, which is a different key.
    /// </summary>
    public static string PTD_NET_CHG_SUP_ACV_PMT_COV(object arg0, object arg1) => RC.GetStr("PTD_NET_CHG_SUP_ACV_PMT_COV", arg0, arg1);

    public static string PTD_NET_CHG_SUP_COV(object arg0, object arg1) => RC.GetStr("PTD_NET_CHG_SUP_COV", arg0, arg1);

    public static string PTD_NO_CHECK => RC.GetStr("PTD_NO_CHECK");

    public static string PTD_NOTES => RC.GetStr("PTD_NOTES");

    public static string PTD_NRD => RC.GetStr("PTD_NRD");

    public static string PTD_ONP => RC.GetStr("PTD_ONP");

    public static string PTD_OTHER_ACV => RC.GetStr("PTD_OTHER_ACV");

    public static string PTD_OTHER_CHG => RC.GetStr("PTD_OTHER_CHG");

    public static string PTD_OUT_ACV => RC.GetStr("PTD_OUT_ACV");

    public static string PTD_OVER_DEF => RC.GetStr("PTD_OVER_DEF");

    public static string PTD_OVER_DEF_AMTS => RC.GetStr("PTD_OVER_DEF_AMTS");

    public static string PTD_PAY_ADV => RC.GetStr("PTD_PAY_ADV");

    public static string PTD_PAY_AMT => RC.GetStr("PTD_PAY_AMT");

    public static string PTD_PAY_DEFERRED => RC.GetStr("PTD_PAY_DEFERRED");

    public static string PTD_PAY_OTHER => RC.GetStr("PTD_PAY_OTHER");

    public static string PTD_PAY_PEND => RC.GetStr("PTD_PAY_PEND");

    public static string PTD_PAY_REISSUE => RC.GetStr("PTD_PAY_REISSUE");

    /// <summary>
    /// PTD_PAY_TYPE takes one argument. It is unrelated in code to the PAYMENT_TYPE_ properties.
    /// </summary>
    public static string PTD_PAY_TYPE(object arg0) => RC.GetStr("PTD_PAY_TYPE", arg0);

    public static string PTD_PD => RC.GetStr("PTD_PD");

    public static string PTD_PENDING_PAY => RC.GetStr("PTD_PENDING_PAY");

    public static string PTD_PERM_FEE => RC.GetStr("PTD_PERM_FEE");

    public static string PTD_PREV => RC.GetStr("PTD_PREV");

    public static string PTD_QTY => RC.GetStr("PTD_QTY");

    public static string PTD_RC => RC.GetStr("PTD_RC");

    public static string PTD_RC_BEN_H => RC.GetStr("PTD_RC_BEN_H");

    public static string PTD_RC_TOTAL => RC.GetStr("PTD_RC_TOTAL");

    public static string PTD_RCBEN => RC.GetStr("PTD_RCBEN");

    public static string PTD_RCBEN_OP => RC.GetStr("PTD_RCBEN_OP");

    public static string PTD_RCT => RC.GetStr("PTD_RCT");

    public static string PTD_RCV => RC.GetStr("PTD_RCV");

    public static string PTD_RD => RC.GetStr("PTD_RD");

    public static string PTD_REPLACE_CHANGED => RC.GetStr("PTD_REPLACE_CHANGED");

    public static string PTD_SALVAGE => RC.GetStr("PTD_SALVAGE");

    public static string PTD_SETTLEMENT_FACTOR => RC.GetStr("PTD_SETTLEMENT_FACTOR");

    public static string PTD_SLVG => RC.GetStr("PTD_SLVG");

    public static string PTD_SUB => RC.GetStr("PTD_SUB");

    public static string PTD_SUB_ADDED => RC.GetStr("PTD_SUB_ADDED");

    public static string PTD_SUB_CHANGED => RC.GetStr("PTD_SUB_CHANGED");

    public static string PTD_SUB_DELETED => RC.GetStr("PTD_SUB_DELETED");

    public static string PTD_SUB_DIRECTREPLACEMENT => RC.GetStr("PTD_SUB_DIRECTREPLACEMENT");

    public static string PTD_SUBS => RC.GetStr("PTD_SUBS");

    public static string PTD_SUM_PAYMENTS => RC.GetStr("PTD_SUM_PAYMENTS");

    public static string PTD_SUM_THIS_PAY => RC.GetStr("PTD_SUM_THIS_PAY");

    public static string PTD_SUP => RC.GetStr("PTD_SUP");

    public static string PTD_SUP_DET => RC.GetStr("PTD_SUP_DET");

    /// <summary>
    /// PTD_SUP_DET_COV and PTD_SUP_DET_NUM each take one argument. PTD_SUP_DET above takes none.
    /// </summary>
    public static string PTD_SUP_DET_COV(object arg0) => RC.GetStr("PTD_SUP_DET_COV", arg0);

    public static string PTD_SUP_DET_NUM(object arg0) => RC.GetStr("PTD_SUP_DET_NUM", arg0);

    public static string PTD_SUP_H => RC.GetStr("PTD_SUP_H");

    public static string PTD_TAX => RC.GetStr("PTD_TAX");

    public static string PTD_TOT => RC.GetStr("PTD_TOT");

    public static string PTD_TOT_DEF_PAY => RC.GetStr("PTD_TOT_DEF_PAY");

    public static string PTD_TOT_ITV => RC.GetStr("PTD_TOT_ITV");

    public static string PTD_TOT_OVERLIMIT => RC.GetStr("PTD_TOT_OVERLIMIT");

    public static string PTD_TOT_PMT => RC.GetStr("PTD_TOT_PMT");

    public static string PTD_TOT_RCBEN => RC.GetStr("PTD_TOT_RCBEN");

    public static string PTD_TOT_SUP_PAY => RC.GetStr("PTD_TOT_SUP_PAY");

    /// <summary>
    /// PTD_TOTAL_NET_CHG_SUP and its _ACV_PMT form each take one argument. No _COV form of the
    /// TOTAL variants is declared here.
    /// </summary>
    public static string PTD_TOTAL_NET_CHG_SUP(object arg0) => RC.GetStr("PTD_TOTAL_NET_CHG_SUP", arg0);

    public static string PTD_TOTAL_NET_CHG_SUP_ACV_PMT(object arg0) => RC.GetStr("PTD_TOTAL_NET_CHG_SUP_ACV_PMT", arg0);

    public static string PTD_TOTS => RC.GetStr("PTD_TOTS");

    public static string PTD_UNGROUPED => RC.GetStr("PTD_UNGROUPED");

    public static string PTD_UNPAID => RC.GetStr("PTD_UNPAID");

    public static string PTD_UPDATED => RC.GetStr("PTD_UPDATED");

    public static string PURCHASE_ORDER => RC.GetStr("PURCHASE_ORDER");

    public static string PWI_NOTE => RC.GetStr("PWI_NOTE");

    /// <summary>
    /// The QR_ modification entries are plain properties, each forwarding its own literal.
    /// </summary>
    public static string QR_BSC_MODIFICATION => RC.GetStr("QR_BSC_MODIFICATION");

    public static string QR_EST_CHANGES => RC.GetStr("QR_EST_CHANGES");

    public static string QR_OVERHEAD_MODIFICATION => RC.GetStr("QR_OVERHEAD_MODIFICATION");

    public static string QR_PROFIT_MODIFICATION => RC.GetStr("QR_PROFIT_MODIFICATION");

    public static string QR_SALES_TAX_MODIFICATION => RC.GetStr("QR_SALES_TAX_MODIFICATION");

    public static string QTY => RC.GetStr("QTY");

    public static string QUANTITY_INCLUDED_IN_CURRENT_LABEL => RC.GetStr("QUANTITY_INCLUDED_IN_CURRENT_LABEL");

    public static string QUANTITY_PREVIOUSLY_PAID_LABEL => RC.GetStr("QUANTITY_PREVIOUSLY_PAID_LABEL");

    public static string QUANTITY_REMAINING_LABEL => RC.GetStr("QUANTITY_REMAINING_LABEL");

    public static string RCV => RC.GetStr("RCV");

    public static string REFER => RC.GetStr("REFER");

    public static string REINF_BLOCK => RC.GetStr("REINF_BLOCK");

    public static string REINF_CONCRETE => RC.GetStr("REINF_CONCRETE");

    public static string REINF_CONCRETE_SHEAR => RC.GetStr("REINF_CONCRETE_SHEAR");

    /// <summary>
    /// REMOVED_PAYMENTS_PRIOR_SUPPLEMENT takes two inputs, forwarded in declared order.
    /// </summary>
    public static string REMOVED_PAYMENTS_PRIOR_SUPPLEMENT(object arg0, object arg1) => RC.GetStr("REMOVED_PAYMENTS_PRIOR_SUPPLEMENT", arg0, arg1);

    public static string REP_DATAPARSE_TMPLT_LOAD_ERR => RC.GetStr("REP_DATAPARSE_TMPLT_LOAD_ERR");

    /// <summary>
    /// REP_DATAPARSE_TOK_EVAL_ERR takes two arguments, and REP_DATAPARSE_TOK_LVL_ERR below takes
    /// one. REP_DATAPARSE_TMPLT_LOAD_ERR above takes none.
    /// </summary>
    public static string REP_DATAPARSE_TOK_EVAL_ERR(object arg0, object arg1) => RC.GetStr("REP_DATAPARSE_TOK_EVAL_ERR", arg0, arg1);

    public static string REP_DATAPARSE_TOK_LVL_ERR(object arg0) => RC.GetStr("REP_DATAPARSE_TOK_LVL_ERR", arg0);

    public static string REP_UI_NO_PAGES_TO_PRINT(object arg0) => RC.GetStr("REP_UI_NO_PAGES_TO_PRINT", arg0);

    public static string REP_UI_PROP_RCV => RC.GetStr("REP_UI_PROP_RCV");

    public static string REPLACE => RC.GetStr("REPLACE");

    /// <summary>
    /// REPLACED_BY_ITEMS takes one argument. The _W_ROOM form below adds a second, so moving to it
    /// means passing one more value.
    /// </summary>
    public static string REPLACED_BY_ITEMS(object arg0) => RC.GetStr("REPLACED_BY_ITEMS", arg0);

    public static string REPLACED_BY_ITEMS_W_ROOM(object arg0, object arg1) => RC.GetStr("REPLACED_BY_ITEMS_W_ROOM", arg0, arg1);

    /// <summary>
    /// REPORT_DATAPARSE_PROG_PREFIX takes one argument. The prefix is not stored in RS and is
    /// returned on each call.
    /// </summary>
    public static string REPORT_DATAPARSE_PROG_PREFIX(object arg0) => RC.GetStr("REPORT_DATAPARSE_PROG_PREFIX", arg0);

    public static string REPORTED_COST => RC.GetStr("REPORTED_COST");

    public static string REPORTING_PRINT_RENDERING => RC.GetStr("REPORTING_PRINT_RENDERING");

    public static string REPUDIATED => RC.GetStr("REPUDIATED");

    /// <summary>
    /// RESTORED_MATERIAL and its material-named forms, RESTORED_MATERIAL1 included, are distinct
    /// keys.
    /// </summary>
    public static string RESTORED_MATERIAL => RC.GetStr("RESTORED_MATERIAL");

    public static string RESTORED_MATERIAL_CARPET => RC.GetStr("RESTORED_MATERIAL_CARPET");

    public static string RESTORED_MATERIAL_CERAMIC_TILE => RC.GetStr("RESTORED_MATERIAL_CERAMIC_TILE");

    public static string RESTORED_MATERIAL_CONCRETE => RC.GetStr("RESTORED_MATERIAL_CONCRETE");

    public static string RESTORED_MATERIAL_VINYL => RC.GetStr("RESTORED_MATERIAL_VINYL");

    public static string RESTORED_MATERIAL_WOOD => RC.GetStr("RESTORED_MATERIAL_WOOD");

    public static string RESTORED_MATERIAL1 => RC.GetStr("RESTORED_MATERIAL1");

    /// <summary>
    /// The RISK_CAT_ entries are all plain properties. RS offers no list of them, so code that
    /// needs all of them must name each one.
    /// </summary>
    public static string RISK_CAT_AGGRESSIVE_DOG => RC.GetStr("RISK_CAT_AGGRESSIVE_DOG");

    public static string RISK_CAT_AKITA => RC.GetStr("RISK_CAT_AKITA");

    public static string RISK_CAT_AREAS_OF_DISREPAIR => RC.GetStr("RISK_CAT_AREAS_OF_DISREPAIR");

    public static string RISK_CAT_BROKEN_STEPS_SIDEWALKS => RC.GetStr("RISK_CAT_BROKEN_STEPS_SIDEWALKS");

    public static string RISK_CAT_BUSINESS_ON_PREMISES => RC.GetStr("RISK_CAT_BUSINESS_ON_PREMISES");

    public static string RISK_CAT_CHOW => RC.GetStr("RISK_CAT_CHOW");

    public static string RISK_CAT_CONDITION_OF_OUTBUILDINGS => RC.GetStr("RISK_CAT_CONDITION_OF_OUTBUILDINGS");

    public static string RISK_CAT_DEBRIS_ON_PREMISES => RC.GetStr("RISK_CAT_DEBRIS_ON_PREMISES");

    public static string RISK_CAT_DETERIORATED_CONDITION => RC.GetStr("RISK_CAT_DETERIORATED_CONDITION");

    public static string RISK_CAT_DETERIORATED_SHINGLES => RC.GetStr("RISK_CAT_DETERIORATED_SHINGLES");

    public static string RISK_CAT_DETERIORATED_SIDING => RC.GetStr("RISK_CAT_DETERIORATED_SIDING");

    public static string RISK_CAT_DOG_BITE => RC.GetStr("RISK_CAT_DOG_BITE");

    public static string RISK_CAT_FARM_OUTBUILDING => RC.GetStr("RISK_CAT_FARM_OUTBUILDING");

    public static string RISK_CAT_HIGH_WATER_CLAIM_POTENTIAL => RC.GetStr("RISK_CAT_HIGH_WATER_CLAIM_POTENTIAL");

    public static string RISK_CAT_IMPROPER_SHINGLE_INSTALLATION => RC.GetStr("RISK_CAT_IMPROPER_SHINGLE_INSTALLATION");

    public static string RISK_CAT_IMPROPER_STOVE_INSTALLATION => RC.GetStr("RISK_CAT_IMPROPER_STOVE_INSTALLATION");

    public static string RISK_CAT_IMPROPER_WIRING_INSTALLATION => RC.GetStr("RISK_CAT_IMPROPER_WIRING_INSTALLATION");

    public static string RISK_CAT_IN_GARAGE_OUTBUILDING => RC.GetStr("RISK_CAT_IN_GARAGE_OUTBUILDING");

    public static string RISK_CAT_INELIGIBLE_ANIMALS => RC.GetStr("RISK_CAT_INELIGIBLE_ANIMALS");

    public static string RISK_CAT_INSURED_NOT_ON_PREMISES => RC.GetStr("RISK_CAT_INSURED_NOT_ON_PREMISES");

    public static string RISK_CAT_INSURED_TO_VALUE_ELIGIBILITY => RC.GetStr("RISK_CAT_INSURED_TO_VALUE_ELIGIBILITY");

    public static string RISK_CAT_KNOB_AND_TUBE => RC.GetStr("RISK_CAT_KNOB_AND_TUBE");

    public static string RISK_CAT_LESS_THAN_100_AMP => RC.GetStr("RISK_CAT_LESS_THAN_100_AMP");

    public static string RISK_CAT_LIABILITY_EXPOSURE => RC.GetStr("RISK_CAT_LIABILITY_EXPOSURE");

    public static string RISK_CAT_LOOSE_MORTAR_IN_CHIMNEY => RC.GetStr("RISK_CAT_LOOSE_MORTAR_IN_CHIMNEY");

    public static string RISK_CAT_MISSING_SHINGLES => RC.GetStr("RISK_CAT_MISSING_SHINGLES");

    public static string RISK_CAT_MIXTURE_OF_LISTED_BREEDS => RC.GetStr("RISK_CAT_MIXTURE_OF_LISTED_BREEDS");

    public static string RISK_CAT_NO_HANDRAILS => RC.GetStr("RISK_CAT_NO_HANDRAILS");

    public static string RISK_CAT_OVERINSURED => RC.GetStr("RISK_CAT_OVERINSURED");

    public static string RISK_CAT_PEELING_PAINT => RC.GetStr("RISK_CAT_PEELING_PAINT");

    public static string RISK_CAT_PIT_BULL => RC.GetStr("RISK_CAT_PIT_BULL");

    public static string RISK_CAT_POLICY_TYPE_COVERAGE => RC.GetStr("RISK_CAT_POLICY_TYPE_COVERAGE");

    public static string RISK_CAT_POOL_NO_FENCE => RC.GetStr("RISK_CAT_POOL_NO_FENCE");

    public static string RISK_CAT_PRIMARY_HEAT_SOURCE => RC.GetStr("RISK_CAT_PRIMARY_HEAT_SOURCE");

    public static string RISK_CAT_PROPERTY_MAINTENANCE => RC.GetStr("RISK_CAT_PROPERTY_MAINTENANCE");

    public static string RISK_CAT_REPTILE => RC.GetStr("RISK_CAT_REPTILE");

    public static string RISK_CAT_ROOFING => RC.GetStr("RISK_CAT_ROOFING");

    public static string RISK_CAT_ROT_MOLD => RC.GetStr("RISK_CAT_ROT_MOLD");

    public static string RISK_CAT_ROTTWEILER => RC.GetStr("RISK_CAT_ROTTWEILER");

    public static string RISK_CAT_SOFFIT_CONDITION => RC.GetStr("RISK_CAT_SOFFIT_CONDITION");

    public static string RISK_CAT_STRUCTURAL => RC.GetStr("RISK_CAT_STRUCTURAL");

    public static string RISK_CAT_TOTAL_STRUCTURAL_LOSS => RC.GetStr("RISK_CAT_TOTAL_STRUCTURAL_LOSS");

    public static string RISK_CAT_TRAINED_GUARD_DOG => RC.GetStr("RISK_CAT_TRAINED_GUARD_DOG");

    public static string RISK_CAT_UNDERINSURED => RC.GetStr("RISK_CAT_UNDERINSURED");

    public static string RISK_CAT_UNLISTED_SITUATION => RC.GetStr("RISK_CAT_UNLISTED_SITUATION");

    public static string RISK_CAT_VACANT => RC.GetStr("RISK_CAT_VACANT");

    public static string RISK_CAT_WIRING => RC.GetStr("RISK_CAT_WIRING");

    public static string RISK_CAT_WOLF => RC.GetStr("RISK_CAT_WOLF");

    public static string RISK_CAT_WOOD_BURNER_STOVE => RC.GetStr("RISK_CAT_WOOD_BURNER_STOVE");

    public static string ROK => RC.GetStr("ROK");

    public static string ROOF_ANNOTATIONS_SECTION_DESC => RC.GetStr("ROOF_ANNOTATIONS_SECTION_DESC");

    public static string SALES_PHONE_NUMBER_REMODELER => RC.GetStr("SALES_PHONE_NUMBER_REMODELER");

    public static string SALES_PHONE_NUMBER_JALTEREL => RC.GetStr("SALES_PHONE_NUMBER_JALTEREL");

    public static string SALES_TAX => RC.GetStr("SALES_TAX");

    /// <summary>
    /// SALES_TAX_INVALID_RESULT_NAME takes one argument and returns text. It does not raise an
    /// error itself.
    /// </summary>
    public static string SALES_TAX_INVALID_RESULT_NAME(object arg0) => RC.GetStr("SALES_TAX_INVALID_RESULT_NAME", arg0);

    /// <summary>
    /// SCEN_ADDED and SCEN_REMOVED each take one argument, and SCEN_REPLACES takes two.
    /// </summary>
    public static string SCEN_ADDED(object arg0) => RC.GetStr("SCEN_ADDED", arg0);

    public static string SCEN_REMOVED(object arg0) => RC.GetStr("SCEN_REMOVED", arg0);

    /// <summary>
    /// For SCEN_REPLACES(a, b), a is passed as arg0 and b as arg1. Reversing them still compiles
    /// and reverses the values RC.GetStr receives.
    /// </summary>
    public static string SCEN_REPLACES(object arg0, object arg1) => RC.GetStr("SCEN_REPLACES", arg0, arg1);

    public static string SECOND_YEAR => RC.GetStr("SECOND_YEAR");

    public static string SETUP_PERMITS_FEES_DEFAULTS => RC.GetStr("SETUP_PERMITS_FEES_DEFAULTS");

    public static string SEVEN => RC.GetStr("SEVEN");

    /// <summary>
    /// SHARED_WITH takes one argument, forwarded after the key.
    /// </summary>
    public static string SHARED_WITH(object arg0) => RC.GetStr("SHARED_WITH", arg0);

    public static string SIX => RC.GetStr("SIX");

    public static string SIXTH_TO_NINTH_YEAR => RC.GetStr("SIXTH_TO_NINTH_YEAR");

    public static string SKETCH_DOOR => RC.GetStr("SKETCH_DOOR");

    /// <summary>
    /// SKETCH_SUBROOM_NUM_AND_DESC and SUBROOM_NUM_AND_DESC further down both take two arguments
    /// but have different keys. Switching between them changes only the key.
    /// </summary>
    public static string SKETCH_SUBROOM_NUM_AND_DESC(object arg0, object arg1) => RC.GetStr("SKETCH_SUBROOM_NUM_AND_DESC", arg0, arg1);

    public static string SKETCH_WINDOW => RC.GetStr("SKETCH_WINDOW");

    public static string SKT_WOP_STANDARD => RC.GetStr("SKT_WOP_STANDARD");

    public static string SL3_LAST_KNOWN_PRICE => RC.GetStr("SL3_LAST_KNOWN_PRICE");

    public static string SOL_LESS_DIRECT_REPL => RC.GetStr("SOL_LESS_DIRECT_REPL");

    public static string SOL_LESS_SETTLEMENT_FACTOR => RC.GetStr("SOL_LESS_SETTLEMENT_FACTOR");

    public static string SOL_RPS => RC.GetStr("SOL_RPS");

    /// <summary>
    /// ST_EXCESS and ST_FULL are two separate properties.
    /// </summary>
    public static string ST_EXCESS => RC.GetStr("ST_EXCESS");

    public static string ST_FULL => RC.GetStr("ST_FULL");

    public static string STEEL => RC.GetStr("STEEL");

    public static string STEEL_AND_GLASS => RC.GetStr("STEEL_AND_GLASS");

    public static string STONE_BRICK_VENEER => RC.GetStr("STONE_BRICK_VENEER");

    public static string STUCCO => RC.GetStr("STUCCO");

    public static string SUBLIMIT_FIRST_LETTER => RC.GetStr("SUBLIMIT_FIRST_LETTER");

    public static string SUBROOM_NUM_AND_DESC(object arg0, object arg1) => RC.GetStr("SUBROOM_NUM_AND_DESC", arg0, arg1);

    public static string SUPPLEMENT_OR_CORRECTION => RC.GetStr("SUPPLEMENT_OR_CORRECTION");

    public static string SUPPORT_PHONE_NUMBER => RC.GetStr("SUPPORT_PHONE_NUMBER");

    public static string TAKEOFF_SECTION_DESC => RC.GetStr("TAKEOFF_SECTION_DESC");

    public static string TAX => RC.GetStr("TAX");

    public static string TAXABLE => RC.GetStr("TAXABLE");

    /// <summary>
    /// TAXABLE_ONLY_IF_GREATER_THAN takes two inputs. RS makes no comparison of them; it only
    /// forwards them.
    /// </summary>
    public static string TAXABLE_ONLY_IF_GREATER_THAN(object arg0, object arg1) => RC.GetStr("TAXABLE_ONLY_IF_GREATER_THAN", arg0, arg1);

    public static string TEN => RC.GetStr("TEN");

    public static string TENTH_TO_NINETEENTH_YEAR => RC.GetStr("TENTH_TO_NINETEENTH_YEAR");

    public static string THIRD_YEAR => RC.GetStr("THIRD_YEAR");

    public static string THREE => RC.GetStr("THREE");

    /// <summary>
    /// This is the one member whose key differs from its name. C# identifiers cannot contain
    /// braces, so the name uses 0 and 1 where the key literal has {0} and {1}. Renaming the member
    /// leaves the key "TOTAL_{0}_MINUS_INCLUDED_{1}" unchanged.
    /// </summary>
    public static string TOTAL_0_MINUS_INCLUDED_1(object arg0, object arg1) => RC.GetStr("TOTAL_{0}_MINUS_INCLUDED_{1}", arg0, arg1);

    public static string TOTAL_OVERRIDE_RPT => RC.GetStr("TOTAL_OVERRIDE_RPT");

    public static string TREATED_PLYWOOD => RC.GetStr("TREATED_PLYWOOD");

    /// <summary>
    /// TRUNCATED_NOTES_LIST returns text only. RS does not truncate anything itself.
    /// </summary>
    public static string TRUNCATED_NOTES_LIST => RC.GetStr("TRUNCATED_NOTES_LIST");

    public static string TWELVE => RC.GetStr("TWELVE");

    public static string TWENTIETH_TO_NINETY_NINTH_YEAR => RC.GetStr("TWENTIETH_TO_NINETY_NINTH_YEAR");

    public static string TWO => RC.GetStr("TWO");

    public static string UNDERLAYMENT => RC.GetStr("UNDERLAYMENT");

    public static string UNFINISHED => RC.GetStr("UNFINISHED");

    public static string UNIT_COST => RC.GetStr("UNIT_COST");

    public static string UNREINF_BLOCK => RC.GetStr("UNREINF_BLOCK");

    public static string UNSPECIFIED => RC.GetStr("UNSPECIFIED");

    /// <summary>
    /// The three UPGRADE_LT_ORIG_ methods each take four inputs in the order arg0 to arg3, and
    /// differ only in key. A call can move between them without changing its argument list.
    /// </summary>
    public static string UPGRADE_LT_ORIG_MULT_SINGLE(object arg0, object arg1, object arg2, object arg3) => RC.GetStr("UPGRADE_LT_ORIG_MULT_SINGLE", arg0, arg1, arg2, arg3);

    public static string UPGRADE_LT_ORIG_SINGLE_MULT(object arg0, object arg1, object arg2, object arg3) => RC.GetStr("UPGRADE_LT_ORIG_SINGLE_MULT", arg0, arg1, arg2, arg3);

    public static string UPGRADE_LT_ORIG_SINGLE_SINGLE(object arg0, object arg1, object arg2, object arg3) => RC.GetStr("UPGRADE_LT_ORIG_SINGLE_SINGLE", arg0, arg1, arg2, arg3);

    /// <summary>
    /// The UPGRADE_NOTE_ group has the same shape as CODE_UPGRADE_NOTE_ and GREEN_UPGRADE_NOTE_: no
    /// inputs for the NO_ASSOCIATIONS members and one for the W_ASSOCIATIONS members.
    /// </summary>
    public static string UPGRADE_NOTE_NO_ASSOCIATIONS => RC.GetStr("UPGRADE_NOTE_NO_ASSOCIATIONS");

    public static string UPGRADE_NOTE_PWI_NO_ASSOCIATIONS => RC.GetStr("UPGRADE_NOTE_PWI_NO_ASSOCIATIONS");

    public static string UPGRADE_NOTE_PWI_W_ASSOCIATIONS(object arg0) => RC.GetStr("UPGRADE_NOTE_PWI_W_ASSOCIATIONS", arg0);

    public static string UPGRADE_NOTE_W_ASSOCIATIONS(object arg0) => RC.GetStr("UPGRADE_NOTE_W_ASSOCIATIONS", arg0);

    public static string USED_BOOK_VALUE => RC.GetStr("USED_BOOK_VALUE");

    public static string VALID => RC.GetStr("VALID");

    public static string VINYL_SHEATH_SIDING => RC.GetStr("VINYL_SHEATH_SIDING");

    public static string VINYL_SHEATHING_SIDING => RC.GetStr("VINYL_SHEATHING_SIDING");

    public static string WALLS_BLOCK => RC.GetStr("WALLS_BLOCK");

    public static string WALLS_BRICK => RC.GetStr("WALLS_BRICK");

    public static string WALLS_REINF_CONCRETE => RC.GetStr("WALLS_REINF_CONCRETE");

    public static string WALLS_REINF_CONCRETE_SHEAR => RC.GetStr("WALLS_REINF_CONCRETE_SHEAR");

    public static string WALLS_TREATED_PLYWOOD => RC.GetStr("WALLS_TREATED_PLYWOOD");

    public static string WITHDRAWN => RC.GetStr("WITHDRAWN");

    /// <summary>
    /// WO_BUSI_BID_COMP_ACCUM_BID_COMP_DUMP and WO_BUSI_LUMP_SUM are plain properties.
    /// </summary>
    public static string WO_BUSI_BID_COMP_ACCUM_BID_COMP_DUMP => RC.GetStr("WO_BUSI_BID_COMP_ACCUM_BID_COMP_DUMP");

    public static string WO_BUSI_LUMP_SUM => RC.GetStr("WO_BUSI_LUMP_SUM");

    /// <summary>
    /// WO_BUSI_WOA_CAT_INFO_TOSTRING takes five inputs, arg0 to arg4, forwarded in that order.
    /// Despite the name, RS does not call ToString on them; they are passed as objects.
    /// </summary>
    public static string WO_BUSI_WOA_CAT_INFO_TOSTRING(object arg0, object arg1, object arg2, object arg3, object arg4) => RC.GetStr("WO_BUSI_WOA_CAT_INFO_TOSTRING", arg0, arg1, arg2, arg3, arg4);

    /// <summary>
    /// WO_BUSI_WOA_GI_GID takes one argument. WO_BUSI_WOA_GI_ITEM_TOTAL below takes two.
    /// </summary>
    public static string WO_BUSI_WOA_GI_GID(object arg0) => RC.GetStr("WO_BUSI_WOA_GI_GID", arg0);

    public static string WO_BUSI_WOA_GI_ITEM_TOTAL(object arg0, object arg1) => RC.GetStr("WO_BUSI_WOA_GI_ITEM_TOTAL", arg0, arg1);

    public static string WO_BUSI_WOA_GROUPING => RC.GetStr("WO_BUSI_WOA_GROUPING");

    /// <summary>
    /// WO_BUSI_WOA_ITEM_INFO_TOSTRING takes ten arguments, arg0 to arg9, the most of any member
    /// here. Each is forwarded in position, so with ten object parameters a value placed in the
    /// wrong slot compiles without warning.
    /// </summary>
    public static string WO_BUSI_WOA_ITEM_INFO_TOSTRING(object arg0, object arg1, object arg2, object arg3, object arg4, object arg5, object arg6, object arg7, object arg8, object arg9) => RC.GetStr("WO_BUSI_WOA_ITEM_INFO_TOSTRING", arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);

    /// <summary>
    /// WO_BUSI_WOA_TOTALS takes two inputs, forwarded as arg0 then arg1.
    /// </summary>
    public static string WO_BUSI_WOA_TOTALS(object arg0, object arg1) => RC.GetStr("WO_BUSI_WOA_TOTALS", arg0, arg1);

    public static string WO_BUSI_WOD_GEN_DEM => RC.GetStr("WO_BUSI_WOD_GEN_DEM");

    public static string WOOD_POST => RC.GetStr("WOOD_POST");

    public static string WOOD_SIDING => RC.GetStr("WOOD_SIDING");

    public static string WOOD_STUD => RC.GetStr("WOOD_STUD");

    public static string WORD_NOT_INSTALLED_NOTICE => RC.GetStr("WORD_NOT_INSTALLED_NOTICE");

    /// <summary>
    /// XACTCONTENTS and its _COLLABORATION, _DB and _EXCEL_IMPORT forms are four separate keys.
    /// </summary>
    public static string XACTCONTENTS => RC.GetStr("XACTCONTENTS");

    public static string XACTCONTENTS_COLLABORATION => RC.GetStr("XACTCONTENTS_COLLABORATION");

    public static string XACTCONTENTS_DB => RC.GetStr("XACTCONTENTS_DB");

    public static string XACTCONTENTS_EXCEL_IMPORT => RC.GetStr("XACTCONTENTS_EXCEL_IMPORT");

    /// <summary>
    /// JALTEREL and FENDANEX come after the alphabetical run. Their position has no effect, since
    /// they are reached by name.
    /// </summary>
    public static string JALTEREL => RC.GetStr("JALTEREL");

    public static string FENDANEX => RC.GetStr("FENDANEX");

    /// <summary>
    /// The IXRERIO_ group is also placed after the main run. Its plain entries, IXRERIO_CAT,
    /// IXRERIO_SEL and IXRERIO_WOOD, take no inputs.
    /// </summary>
    public static string IXRERIO_CAT => RC.GetStr("IXRERIO_CAT");

    public static string IXRERIO_SEL => RC.GetStr("IXRERIO_SEL");

    public static string IXRERIO_WOOD => RC.GetStr("IXRERIO_WOOD");

    /// <summary>
    /// IXRERIO_XFR_DIV_TYPE_MISMATCH returns text only. RS makes no type comparison itself.
    /// </summary>
    public static string IXRERIO_XFR_DIV_TYPE_MISMATCH => RC.GetStr("IXRERIO_XFR_DIV_TYPE_MISMATCH");

    /// <summary>
    /// The single argument follows the key "IXRERIO_XFR_ERR_CALC_SALES_TAX". It returns text and
    /// raises nothing itself.
    /// </summary>
    public static string IXRERIO_XFR_ERR_CALC_SALES_TAX(object arg0) => RC.GetStr("IXRERIO_XFR_ERR_CALC_SALES_TAX", arg0);

    /// <summary>
    /// The 2 suffix marks a separate key that takes two values, while IXRERIO_XFR_ERR_CALC_SALES_TAX
    /// above it takes one.
    /// </summary>
    public static string IXRERIO_XFR_ERR_CALC_SALES_TAX2(object arg0, object arg1) => RC.GetStr("IXRERIO_XFR_ERR_CALC_SALES_TAX2", arg0, arg1);

    /// <summary>
    /// IXRERIO_XFR_EXCLUDES and IXRERIO_XFR_GREEN each take one argument, forwarded after their
    /// keys.
    /// </summary>
    public static string IXRERIO_XFR_EXCLUDES(object arg0) => RC.GetStr("IXRERIO_XFR_EXCLUDES", arg0);

    public static string IXRERIO_XFR_GREEN(object arg0) => RC.GetStr("IXRERIO_XFR_GREEN", arg0);

    /// <summary>
    /// The key literal is spelled exactly as the member name, INLUDES. Changing the spelling in
    /// only one of the two places would change either the call sites or the key sent to RC.GetStr,
    /// not both.
    /// </summary>
    public static string IXRERIO_XFR_INLUDES(object arg0) => RC.GetStr("IXRERIO_XFR_INLUDES", arg0);

    /// <summary>
    /// IXRERIO_XFR_MIL_ITEM and IXRERIO_XFR_USER_DEF_MISC_ITEM are plain properties. The
    /// surrounding NOTE, QUALITY and REFERENCE methods each take one argument.
    /// </summary>
    public static string IXRERIO_XFR_MIL_ITEM => RC.GetStr("IXRERIO_XFR_MIL_ITEM");

    public static string IXRERIO_XFR_NOTE(object arg0) => RC.GetStr("IXRERIO_XFR_NOTE", arg0);

    public static string IXRERIO_XFR_QUALITY(object arg0) => RC.GetStr("IXRERIO_XFR_QUALITY", arg0);

    public static string IXRERIO_XFR_REFERENCE(object arg0) => RC.GetStr("IXRERIO_XFR_REFERENCE", arg0);

    public static string IXRERIO_XFR_USER_DEF_MISC_ITEM => RC.GetStr("IXRERIO_XFR_USER_DEF_MISC_ITEM");

    /// <summary>
    /// YEARS_PLURAL is a standalone key. RS does not choose between singular and plural from a
    /// count, so callers decide when to read it.
    /// </summary>
    public static string YEARS_PLURAL => RC.GetStr("YEARS_PLURAL");
  }
}
