/*
 * Exposes a fixed set of lookup keys as static members of RS, so callers write RS.PT_TAB_PAY
 * instead of passing the key text themselves. Every member hands its own name, as a string
 * literal, to RC.GetStr and returns whatever that call returns, with nothing added or changed.
 * Nothing is stored in this class, so each read of a property or each method call makes a fresh
 * call to RC.GetStr. Members that take no values are read-only properties. Members that take
 * values are methods that pass their object arguments on after the key, in the same order. No
 * member uses another member or shared state, so members can be read in any order.
 */
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.Data.Res {
    public static partial class RS {
        /// <summary>
        /// Every property in this class has this shape: the getter is one call whose literal key is
        /// the same text as the property name. The key is a plain literal rather than nameof, so
        /// renaming the property leaves the key text as it was, and callers then reach the same key
        /// under the new member name. The [NotNull] mark on the result is only an annotation, and
        /// this getter makes no check of its own.
        /// </summary>
        [NotNull] public static string PT_ITEM_RECEIPTS { get { return RC.GetStr("PT_ITEM_RECEIPTS"); } }
        [NotNull] public static string PT_LESS_COINS { get { return RC.GetStr("PT_LESS_COINS"); } }
        [NotNull] public static string PT_MENU_MAKE_ADVANCE_PAYMENT { get { return RC.GetStr("PT_MENU_MAKE_ADVANCE_PAYMENT"); } }
        [NotNull] public static string PT_MENU_MAKE_LOSS_OF_USE_PAYMENT { get { return RC.GetStr("PT_MENU_MAKE_LOSS_OF_USE_PAYMENT"); } }
        [NotNull] public static string PT_MENU_PRINT_PAYMENT_SUMMARY { get { return RC.GetStr("PT_MENU_PRINT_PAYMENT_SUMMARY"); } }
        [NotNull] public static string PT_MENU_REISSUE_PAYMENT { get { return RC.GetStr("PT_MENU_REISSUE_PAYMENT"); } }
        [NotNull] public static string PT_MENU_RESET_PAYMENTS { get { return RC.GetStr("PT_MENU_RESET_PAYMENTS"); } }
        [NotNull] public static string PT_MENU_VOID_PAYMENT { get { return RC.GetStr("PT_MENU_VOID_PAYMENT"); } }
        [NotNull] public static string PT_NO_ONSITE_ONLY { get { return RC.GetStr("PT_NO_ONSITE_ONLY"); } }
        [NotNull] public static string PT_NO_REASON { get { return RC.GetStr("PT_NO_REASON"); } }
        [NotNull] public static string PT_PAY_ERROR { get { return RC.GetStr("PT_PAY_ERROR"); } }
        [NotNull] public static string PT_PAYMENT_PREVIEW { get { return RC.GetStr("PT_PAYMENT_PREVIEW"); } }
        [NotNull] public static string PT_REC_DATE { get { return RC.GetStr("PT_REC_DATE"); } }
        [NotNull] public static string PT_REC_NAME { get { return RC.GetStr("PT_REC_NAME"); } }
        [NotNull] public static string PT_REC_PAID { get { return RC.GetStr("PT_REC_PAID"); } }
        [NotNull] public static string PT_REC_TOTAL { get { return RC.GetStr("PT_REC_TOTAL"); } }
        /// <summary>
        /// PT_REC_TOTAL and PT_REC_TOTAL_ZERO are separate keys. Neither getter takes a value to
        /// choose between them, so picking the one ending in _ZERO is left to the caller.
        /// </summary>
        [NotNull] public static string PT_REC_TOTAL_ZERO { get { return RC.GetStr("PT_REC_TOTAL_ZERO"); } }
        [NotNull] public static string PT_RECEIPT_ADD { get { return RC.GetStr("PT_RECEIPT_ADD"); } }

        /// <summary>
        /// This is the first member that takes arguments, which is why it is a method rather than a
        /// property. arg0 goes to RC.GetStr right after the key. Its parameter type is object, so a
        /// value type such as an int is boxed on the call. The [NotNull] mark tells callers not to
        /// pass null, but nothing here tests for it.
        /// </summary>
        [NotNull] public static string PT_RECEIPT_CONFIRM_INVALID([NotNull] object arg0) { return RC.GetStr("PT_RECEIPT_CONFIRM_INVALID", arg0); }

        [NotNull] public static string PT_RECEIPT_EDIT { get { return RC.GetStr("PT_RECEIPT_EDIT"); } }
        [NotNull] public static string PT_RECEIPT_FUTURE_DATE { get { return RC.GetStr("PT_RECEIPT_FUTURE_DATE"); } }

        /// <summary>
        /// Arguments keep their positions, so RS.PT_RECEIPT_MAX_QTY(5, 10) becomes
        /// RC.GetStr("PT_RECEIPT_MAX_QTY", 5, 10). Both parameters are object, so the compiler
        /// cannot catch two values swapped at a call site; the swap silently changes which value
        /// lands in which slot.
        /// </summary>
        [NotNull] public static string PT_RECEIPT_MAX_QTY([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("PT_RECEIPT_MAX_QTY", arg0, arg1); }

        [NotNull] public static string PT_RECEIPT_VIEW { get { return RC.GetStr("PT_RECEIPT_VIEW"); } }
        [NotNull] public static string PT_RESET_PAY { get { return RC.GetStr("PT_RESET_PAY"); } }
        [NotNull] public static string PT_SAVE_CLOSE_BTN_TOOLTIP { get { return RC.GetStr("PT_SAVE_CLOSE_BTN_TOOLTIP"); } }
        [NotNull] public static string PT_SAVE_SEND_BTN_TOOLTIP { get { return RC.GetStr("PT_SAVE_SEND_BTN_TOOLTIP"); } }
        [NotNull] public static string PT_SEARCH_HIST { get { return RC.GetStr("PT_SEARCH_HIST"); } }
        [NotNull] public static string PT_SEARCH_PAY { get { return RC.GetStr("PT_SEARCH_PAY"); } }
        [NotNull] public static string PT_SEARCH_WS { get { return RC.GetStr("PT_SEARCH_WS"); } }

        /// <summary>
        /// The key literal is passed exactly as written, digit included, and the single argument
        /// follows it like the other one-argument members.
        /// </summary>
        [NotNull] public static string PT_SHOW_0_COLUMN([NotNull] object arg0) { return RC.GetStr("PT_SHOW_0_COLUMN", arg0); }

        [NotNull] public static string PT_SHOW_SUBTOTALS { get { return RC.GetStr("PT_SHOW_SUBTOTALS"); } }
        [NotNull] public static string PT_SUBMIT_PAYMENT_TOOLTIP { get { return RC.GetStr("PT_SUBMIT_PAYMENT_TOOLTIP"); } }
        [NotNull] public static string PT_SUMMARY_BTN_TOOLTIP { get { return RC.GetStr("PT_SUMMARY_BTN_TOOLTIP"); } }
        [NotNull] public static string PT_SUPDETAILS_TOOLTIP { get { return RC.GetStr("PT_SUPDETAILS_TOOLTIP"); } }
        /// <summary>
        /// The three PT_TAB_ keys share suffixes with the three PT_SEARCH_ keys above, but nothing
        /// in the code links them. Changing one key's text here leaves the others as they are.
        /// </summary>
        [NotNull] public static string PT_TAB_HIST { get { return RC.GetStr("PT_TAB_HIST"); } }
        [NotNull] public static string PT_TAB_PAY { get { return RC.GetStr("PT_TAB_PAY"); } }
        [NotNull] public static string PT_TAB_WS { get { return RC.GetStr("PT_TAB_WS"); } }
        [NotNull] public static string PT_UNSELECT_ALL { get { return RC.GetStr("PT_UNSELECT_ALL"); } }
        [NotNull] public static string PT_UPLOAD_TOOLTIP { get { return RC.GetStr("PT_UPLOAD_TOOLTIP"); } }
        [NotNull] public static string PT_WIPE_PAY_WARN { get { return RC.GetStr("PT_WIPE_PAY_WARN"); } }

        /// <summary>
        /// PT_ZERO_DED and the PT_ZERO_DED_COMP member below have the same shape: one argument
        /// after their own key. Choosing between the two keys is the caller's decision, since
        /// neither looks at its argument.
        /// </summary>
        [NotNull] public static string PT_ZERO_DED([NotNull] object arg0) { return RC.GetStr("PT_ZERO_DED", arg0); }

        [NotNull] public static string PT_ZERO_DED_COMP([NotNull] object arg0) { return RC.GetStr("PT_ZERO_DED_COMP", arg0); }

        /// <summary>
        /// From here the PTD_ keys follow with the same getter shape. Adding a key means copying
        /// one line and keeping the literal equal to the new member name, because the name itself
        /// is never read at run time.
        /// </summary>
        [NotNull] public static string PTD_ACV { get { return RC.GetStr("PTD_ACV"); } }
        [NotNull] public static string PTD_ACV_BEN { get { return RC.GetStr("PTD_ACV_BEN"); } }
        [NotNull] public static string PTD_ACV_CHG { get { return RC.GetStr("PTD_ACV_CHG"); } }
        [NotNull] public static string PTD_ACV_PAY { get { return RC.GetStr("PTD_ACV_PAY"); } }
        [NotNull] public static string PTD_ACV_PAY_MADE { get { return RC.GetStr("PTD_ACV_PAY_MADE"); } }
        [NotNull] public static string PTD_ACV_PMT { get { return RC.GetStr("PTD_ACV_PMT"); } }
        [NotNull] public static string PTD_ACV_SUB { get { return RC.GetStr("PTD_ACV_SUB"); } }
        [NotNull] public static string PTD_ADD { get { return RC.GetStr("PTD_ADD"); } }
        [NotNull] public static string PTD_ADJ_TOT { get { return RC.GetStr("PTD_ADJ_TOT"); } }
        [NotNull] public static string PTD_ADV_PAY { get { return RC.GetStr("PTD_ADV_PAY"); } }
        [NotNull] public static string PTD_ADV_PAY_MADE { get { return RC.GetStr("PTD_ADV_PAY_MADE"); } }
        [NotNull] public static string PTD_ARC { get { return RC.GetStr("PTD_ARC"); } }
        [NotNull] public static string PTD_ARC_L { get { return RC.GetStr("PTD_ARC_L"); } }
        [NotNull] public static string PTD_BSC { get { return RC.GetStr("PTD_BSC"); } }
        [NotNull] public static string PTD_BSC_S { get { return RC.GetStr("PTD_BSC_S"); } }

        /// <summary>
        /// This is the only member with three arguments. They reach RC.GetStr in the order arg0,
        /// arg1, arg2, so PTD_CHECK_INFO(a, b, c) calls RC.GetStr("PTD_CHECK_INFO", a, b, c). None
        /// of the parameters has a default value, so a call that supplies fewer than three values
        /// does not compile.
        /// </summary>
        [NotNull] public static string PTD_CHECK_INFO([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2) { return RC.GetStr("PTD_CHECK_INFO", arg0, arg1, arg2); }

        [NotNull] public static string PTD_CHG { get { return RC.GetStr("PTD_CHG"); } }

        /// <summary>
        /// Takes one argument like PT_RECEIPT_CONFIRM_INVALID. Because it is typed object, a
        /// number, a string or any other value is accepted and passed through as-is.
        /// </summary>
        [NotNull] public static string PTD_CHK_NUM([NotNull] object arg0) { return RC.GetStr("PTD_CHK_NUM", arg0); }

        [NotNull] public static string PTD_CLM_SUM_PMTS { get { return RC.GetStr("PTD_CLM_SUM_PMTS"); } }
        [NotNull] public static string PTD_CURR { get { return RC.GetStr("PTD_CURR"); } }
        [NotNull] public static string PTD_CURR_PAY { get { return RC.GetStr("PTD_CURR_PAY"); } }
        [NotNull] public static string PTD_D { get { return RC.GetStr("PTD_D"); } }
        [NotNull] public static string PTD_DATE_PAID { get { return RC.GetStr("PTD_DATE_PAID"); } }
        [NotNull] public static string PTD_DED { get { return RC.GetStr("PTD_DED"); } }
        [NotNull] public static string PTD_DEF_PAY { get { return RC.GetStr("PTD_DEF_PAY"); } }
        [NotNull] public static string PTD_DEF_PAY_DEL { get { return RC.GetStr("PTD_DEF_PAY_DEL"); } }
        [NotNull] public static string PTD_DEF_PAY_PEND { get { return RC.GetStr("PTD_DEF_PAY_PEND"); } }
        [NotNull] public static string PTD_DEF_PMT { get { return RC.GetStr("PTD_DEF_PMT"); } }
        [NotNull] public static string PTD_DEL { get { return RC.GetStr("PTD_DEL"); } }
        [NotNull] public static string PTD_DEPRECIATION { get { return RC.GetStr("PTD_DEPRECIATION"); } }
        [NotNull] public static string PTD_DESC { get { return RC.GetStr("PTD_DESC"); } }
        [NotNull] public static string PTD_DIRECT_REPLACEMENT { get { return RC.GetStr("PTD_DIRECT_REPLACEMENT"); } }
        [NotNull] public static string PTD_DWELL_PP { get { return RC.GetStr("PTD_DWELL_PP"); } }
        [NotNull] public static string PTD_EST_AMT { get { return RC.GetStr("PTD_EST_AMT"); } }
        [NotNull] public static string PTD_EST_REM { get { return RC.GetStr("PTD_EST_REM"); } }
        [NotNull] public static string PTD_EST_REM_RC { get { return RC.GetStr("PTD_EST_REM_RC"); } }
        [NotNull] public static string PTD_EST_TOTAL { get { return RC.GetStr("PTD_EST_TOTAL"); } }
        [NotNull] public static string PTD_EST_TOTS { get { return RC.GetStr("PTD_EST_TOTS"); } }
        [NotNull] public static string PTD_EXTRAS { get { return RC.GetStr("PTD_EXTRAS"); } }
        [NotNull] public static string PTD_GR_HEADER { get { return RC.GetStr("PTD_GR_HEADER"); } }
        [NotNull] public static string PTD_GROUPED { get { return RC.GetStr("PTD_GROUPED"); } }
        [NotNull] public static string PTD_LESS_DEF_PAY_PEND { get { return RC.GetStr("PTD_LESS_DEF_PAY_PEND"); } }
        [NotNull] public static string PTD_LESS_NRD { get { return RC.GetStr("PTD_LESS_NRD"); } }
        [NotNull] public static string PTD_LESS_OP { get { return RC.GetStr("PTD_LESS_OP"); } }
        [NotNull] public static string PTD_LESS_RD { get { return RC.GetStr("PTD_LESS_RD"); } }
        [NotNull] public static string PTD_LOU { get { return RC.GetStr("PTD_LOU"); } }
        [NotNull] public static string PTD_LUMP_SAL { get { return RC.GetStr("PTD_LUMP_SAL"); } }
        [NotNull] public static string PTD_NA { get { return RC.GetStr("PTD_NA"); } }
        [NotNull] public static string PTD_NET_CHG { get { return RC.GetStr("PTD_NET_CHG"); } }

        /// <summary>
        /// The four PTD_NET_CHG_SUP members differ by key and by arity. The plain form and the
        /// _ACV_PMT form take one argument each, and the two forms ending in _COV take two. Callers
        /// must match that count, and each key travels separately to RC.GetStr.
        /// </summary>
        [NotNull] public static string PTD_NET_CHG_SUP([NotNull] object arg0) { return RC.GetStr("PTD_NET_CHG_SUP", arg0); }

        [NotNull] public static string PTD_NET_CHG_SUP_ACV_PMT([NotNull] object arg0) { return RC.GetStr("PTD_NET_CHG_SUP_ACV_PMT", arg0); }

        /// <summary>
        /// arg0 and arg1 keep their order. For example, PTD_NET_CHG_SUP_ACV_PMT_COV(x, y) sends the
        /// key, then x, then y.
        /// </summary>
        [NotNull] public static string PTD_NET_CHG_SUP_ACV_PMT_COV([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("PTD_NET_CHG_SUP_ACV_PMT_COV", arg0, arg1); }

        [NotNull] public static string PTD_NET_CHG_SUP_COV([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("PTD_NET_CHG_SUP_COV", arg0, arg1); }

        [NotNull] public static string PTD_NO_CHECK { get { return RC.GetStr("PTD_NO_CHECK"); } }
        [NotNull] public static string PTD_NOTES { get { return RC.GetStr("PTD_NOTES"); } }
        [NotNull] public static string PTD_NRD { get { return RC.GetStr("PTD_NRD"); } }
        [NotNull] public static string PTD_ONP { get { return RC.GetStr("PTD_ONP"); } }
        [NotNull] public static string PTD_OTHER_ACV { get { return RC.GetStr("PTD_OTHER_ACV"); } }
        [NotNull] public static string PTD_OTHER_CHG { get { return RC.GetStr("PTD_OTHER_CHG"); } }
        [NotNull] public static string PTD_OUT_ACV { get { return RC.GetStr("PTD_OUT_ACV"); } }
        [NotNull] public static string PTD_OVER_DEF { get { return RC.GetStr("PTD_OVER_DEF"); } }
        [NotNull] public static string PTD_OVER_DEF_AMTS { get { return RC.GetStr("PTD_OVER_DEF_AMTS"); } }
        [NotNull] public static string PTD_PAY_ADV { get { return RC.GetStr("PTD_PAY_ADV"); } }
        [NotNull] public static string PTD_PAY_AMT { get { return RC.GetStr("PTD_PAY_AMT"); } }
        [NotNull] public static string PTD_PAY_DEFERRED { get { return RC.GetStr("PTD_PAY_DEFERRED"); } }
        [NotNull] public static string PTD_PAY_OTHER { get { return RC.GetStr("PTD_PAY_OTHER"); } }
        [NotNull] public static string PTD_PAY_PEND { get { return RC.GetStr("PTD_PAY_PEND"); } }
        [NotNull] public static string PTD_PAY_REISSUE { get { return RC.GetStr("PTD_PAY_REISSUE"); } }

        /// <summary>
        /// PTD_PAY_TYPE accepts any object, so an enum value and a string both compile. The value
        /// reaches RC.GetStr as passed, boxed if it is a value type. Turning it into text is not
        /// done here.
        /// </summary>
        [NotNull] public static string PTD_PAY_TYPE([NotNull] object arg0) { return RC.GetStr("PTD_PAY_TYPE", arg0); }

        [NotNull] public static string PTD_PD { get { return RC.GetStr("PTD_PD"); } }
        [NotNull] public static string PTD_PENDING_PAY { get { return RC.GetStr("PTD_PENDING_PAY"); } }
        [NotNull] public static string PTD_PERM_FEE { get { return RC.GetStr("PTD_PERM_FEE"); } }
        [NotNull] public static string PTD_PREV { get { return RC.GetStr("PTD_PREV"); } }
        [NotNull] public static string PTD_QTY { get { return RC.GetStr("PTD_QTY"); } }
        [NotNull] public static string PTD_RC { get { return RC.GetStr("PTD_RC"); } }
        [NotNull] public static string PTD_RC_BEN_H { get { return RC.GetStr("PTD_RC_BEN_H"); } }
        [NotNull] public static string PTD_RC_TOTAL { get { return RC.GetStr("PTD_RC_TOTAL"); } }
        /// <summary>
        /// PTD_RCBEN and PTD_RCBEN_OP are separate literals. A caller that wants both reads two
        /// properties, which makes two calls to RC.GetStr.
        /// </summary>
        [NotNull] public static string PTD_RCBEN { get { return RC.GetStr("PTD_RCBEN"); } }
        [NotNull] public static string PTD_RCBEN_OP { get { return RC.GetStr("PTD_RCBEN_OP"); } }
        [NotNull] public static string PTD_RCT { get { return RC.GetStr("PTD_RCT"); } }
        [NotNull] public static string PTD_RCV { get { return RC.GetStr("PTD_RCV"); } }
        [NotNull] public static string PTD_RD { get { return RC.GetStr("PTD_RD"); } }
        [NotNull] public static string PTD_REPLACE_CHANGED { get { return RC.GetStr("PTD_REPLACE_CHANGED"); } }
        [NotNull] public static string PTD_REPLACED_AMOUNT_OVER_LIMITS { get { return RC.GetStr("PTD_REPLACED_AMOUNT_OVER_LIMITS"); } }
        [NotNull] public static string PTD_SALVAGE { get { return RC.GetStr("PTD_SALVAGE"); } }
        [NotNull] public static string PTD_SETTLEMENT_FACTOR { get { return RC.GetStr("PTD_SETTLEMENT_FACTOR"); } }
        [NotNull] public static string PTD_SLVG { get { return RC.GetStr("PTD_SLVG"); } }
        [NotNull] public static string PTD_SUB { get { return RC.GetStr("PTD_SUB"); } }
        [NotNull] public static string PTD_SUB_ADDED { get { return RC.GetStr("PTD_SUB_ADDED"); } }
        [NotNull] public static string PTD_SUB_CHANGED { get { return RC.GetStr("PTD_SUB_CHANGED"); } }
        [NotNull] public static string PTD_SUB_DELETED { get { return RC.GetStr("PTD_SUB_DELETED"); } }
        [NotNull] public static string PTD_SUB_DIRECTREPLACEMENT { get { return RC.GetStr("PTD_SUB_DIRECTREPLACEMENT"); } }
        [NotNull] public static string PTD_SUBS { get { return RC.GetStr("PTD_SUBS"); } }
        [NotNull] public static string PTD_SUM_PAYMENTS { get { return RC.GetStr("PTD_SUM_PAYMENTS"); } }
        [NotNull] public static string PTD_SUM_THIS_PAY { get { return RC.GetStr("PTD_SUM_THIS_PAY"); } }
        [NotNull] public static string PTD_SUP { get { return RC.GetStr("PTD_SUP"); } }
        [NotNull] public static string PTD_SUP_DET { get { return RC.GetStr("PTD_SUP_DET"); } }

        /// <summary>
        /// The two PTD_SUP_DET members with arguments take one value each. The shared prefix links
        /// them to nothing in this class; each sends only its own key.
        /// </summary>
        [NotNull] public static string PTD_SUP_DET_COV([NotNull] object arg0) { return RC.GetStr("PTD_SUP_DET_COV", arg0); }

        [NotNull] public static string PTD_SUP_DET_NUM([NotNull] object arg0) { return RC.GetStr("PTD_SUP_DET_NUM", arg0); }

        [NotNull] public static string PTD_SUP_H { get { return RC.GetStr("PTD_SUP_H"); } }
        [NotNull] public static string PTD_TAX { get { return RC.GetStr("PTD_TAX"); } }
        [NotNull] public static string PTD_TOT { get { return RC.GetStr("PTD_TOT"); } }
        [NotNull] public static string PTD_TOT_DEF_PAY { get { return RC.GetStr("PTD_TOT_DEF_PAY"); } }
        /// <summary>
        /// Like every property here, this getter runs on each read, so a caller that needs the same
        /// text several times in a loop makes that many calls to RC.GetStr unless it keeps the
        /// result itself.
        /// </summary>
        [NotNull] public static string PTD_TOT_ITV { get { return RC.GetStr("PTD_TOT_ITV"); } }
        [NotNull] public static string PTD_TOT_OVERLIMIT { get { return RC.GetStr("PTD_TOT_OVERLIMIT"); } }
        [NotNull] public static string PTD_TOT_PMT { get { return RC.GetStr("PTD_TOT_PMT"); } }
        [NotNull] public static string PTD_TOT_RCBEN { get { return RC.GetStr("PTD_TOT_RCBEN"); } }
        [NotNull] public static string PTD_TOT_SUP_PAY { get { return RC.GetStr("PTD_TOT_SUP_PAY"); } }
        [NotNull] public static string PTD_TOTAL_ADDITIONS { get { return RC.GetStr("PTD_TOTAL_ADDITIONS"); } }
        [NotNull] public static string PTD_TOTAL_DELETIONS { get { return RC.GetStr("PTD_TOTAL_DELETIONS"); } }

        /// <summary>
        /// The two PTD_TOTAL_NET_CHG_SUP members mirror the one-argument PTD_NET_CHG_SUP forms, but
        /// their keys are distinct literals, so they are not interchangeable at a call site.
        /// </summary>
        [NotNull] public static string PTD_TOTAL_NET_CHG_SUP([NotNull] object arg0) { return RC.GetStr("PTD_TOTAL_NET_CHG_SUP", arg0); }

        [NotNull] public static string PTD_TOTAL_NET_CHG_SUP_ACV_PMT([NotNull] object arg0) { return RC.GetStr("PTD_TOTAL_NET_CHG_SUP_ACV_PMT", arg0); }

        [NotNull] public static string PTD_TOTS { get { return RC.GetStr("PTD_TOTS"); } }
        [NotNull] public static string PTD_UNGROUPED { get { return RC.GetStr("PTD_UNGROUPED"); } }
        [NotNull] public static string PTD_UNPAID { get { return RC.GetStr("PTD_UNPAID"); } }
        [NotNull] public static string PTD_UPDATED { get { return RC.GetStr("PTD_UPDATED"); } }
        /// <summary>
        /// Past the PT and PTD groups the members use other prefixes, or none, but the shape is the
        /// same: a getter with a literal key equal to the member name.
        /// </summary>
        [NotNull] public static string PUBLISH { get { return RC.GetStr("PUBLISH"); } }
        [NotNull] public static string PUBLISH_SUCCEEDED { get { return RC.GetStr("PUBLISH_SUCCEEDED"); } }
        [NotNull] public static string PULL_FROM_THE_CLOUD { get { return RC.GetStr("PULL_FROM_THE_CLOUD"); } }
        [NotNull] public static string PV_COVERAGE_TITLE { get { return RC.GetStr("PV_COVERAGE_TITLE"); } }
        [NotNull] public static string PV_DEPRECIATION_TITLE { get { return RC.GetStr("PV_DEPRECIATION_TITLE"); } }
        /// <summary>
        /// All the QR_ members take no values, so each is a plain property.
        /// </summary>
        [NotNull] public static string QR_ASSIGNMENT { get { return RC.GetStr("QR_ASSIGNMENT"); } }
        [NotNull] public static string QR_BSC_MODIFICATION { get { return RC.GetStr("QR_BSC_MODIFICATION"); } }
        [NotNull] public static string QR_EST_CHANGES { get { return RC.GetStr("QR_EST_CHANGES"); } }
        [NotNull] public static string QR_FULL_COMPARISON { get { return RC.GetStr("QR_FULL_COMPARISON"); } }
        [NotNull] public static string QR_OVERHEAD_MODIFICATION { get { return RC.GetStr("QR_OVERHEAD_MODIFICATION"); } }
        [NotNull] public static string QR_PARTIAL_COMPARISON { get { return RC.GetStr("QR_PARTIAL_COMPARISON"); } }
        /// <summary>
        /// This is the last member. Like the others it returns RC.GetStr's result directly, so any
        /// change to the text a caller receives has to be made outside this class; this class only
        /// chooses the key.
        /// </summary>
        [NotNull] public static string QR_PROFIT_MODIFICATION { get { return RC.GetStr("QR_PROFIT_MODIFICATION"); } }
    }
}
