using System;
using Core.Sys;



#pragma warning disable 1591





namespace Ixrerio.Data.Res
{
	

	

	public static partial class RS
	{
		/// <summary> %0_OF_POPULATED_LINE_ITEMS_DO_NOT_HAVE_UNIT_PRICES
		/// 
		/// English (United States) : Warning!  %0 of the populated line items do not have a unit price and will... 
		/// </summary>
		[NotNull] public static string PMT_TRACKER_EXCEL_IMPORT_NO_PRICE([NotNull] object arg0)
		{
			// This key's text counts unpriced line items, and the count supplied below fills the
			// placeholder.
			string s = "PMT_TRACKER_EXCEL_IMPORT_NO_PRICE";
			// The array is sized to the exact number of values the resource text expects. Every
			// one-argument entry here follows the same three-step pattern.
			var a = new object[1];
			// The value in slot 0 maps to the resource's first placeholder.
			a[0] = arg0;
			// The lookup is done at every call, not cached, so the text follows whatever language
			// the resources supply at that moment.
			return RC.GetStr(s, a);
		}


		/// <summary> FIX_OUT_OF_RANGE_QTY_AND_SAVE_EXCEL_IMPORT
		/// 
		/// English (United States) : The following line items contain an out of range quantity: 
		/// 
		/// - The original price list quantity is {0}
		/// - I
		/// </summary>
		[NotNull] public static string PMT_TRACKER_EXCEL_IMPORT_QTY_EXCEEDED([NotNull] object arg0)
		{
			// This key's text lists items whose quantity is out of range, with the original price
			// list quantity shown through {0}.
			string s = "PMT_TRACKER_EXCEL_IMPORT_QTY_EXCEEDED";
			var a = new object[1];
			// Slot 0 is the original price list quantity quoted in the warning.
			a[0] = arg0;
			return RC.GetStr(s, a);
		}


		/// <summary> FOOD
		/// 
		/// English (United States) : Food
		/// </summary>
		[NotNull] public static string PMT_TRACKER_FOOD { get { return RC.GetStr("PMT_TRACKER_FOOD"); } }


		/// <summary> %0_TAB
		/// 
		/// English (United States) : {0} Tab
		/// </summary>
		[NotNull] public static string PMT_TRACKER_FR_TAB([NotNull] object arg0)
		{
			// The key names the tab label, and the supplied value is placed before the word "Tab".
			string s = "PMT_TRACKER_FR_TAB";
			var a = new object[1];
			// Slot 0 is the label placed before "Tab": a value of "Contents" reads "Contents Tab".
			a[0] = arg0;
			return RC.GetStr(s, a);
		}


		/// <summary> PT_GAS_OIL
		/// 
		/// English (United States) : Gas and Oil
		/// </summary>
		[NotNull] public static string PMT_TRACKER_GAS_OIL { get { return RC.GetStr("PMT_TRACKER_GAS_OIL"); } }


		/// <summary> GRID_SUBTOTALS
		/// 
		/// English (United States) : Subtotals
		/// </summary>
		[NotNull] public static string PMT_TRACKER_GRID_SUBTOTALS { get { return RC.GetStr("PMT_TRACKER_GRID_SUBTOTALS"); } }


		/// <summary> GRID_TOTALS
		/// 
		/// English (United States) : Totals
		/// </summary>
		[NotNull] public static string PMT_TRACKER_GRID_TOTALS { get { return RC.GetStr("PMT_TRACKER_GRID_TOTALS"); } }


		/// <summary> HIDE_SUMMARY
		/// 
		/// English (United States) : Hide Summary
		/// </summary>
		[NotNull] public static string PMT_TRACKER_HIDE_SUM { get { return RC.GetStr("PMT_TRACKER_HIDE_SUM"); } }


		/// <summary> HIST_DEF
		/// 
		/// English (United States) : Deficiency
		/// </summary>
		[NotNull] public static string PMT_TRACKER_HIST_DEF { get { return RC.GetStr("PMT_TRACKER_HIST_DEF"); } }


		/// <summary> HIST_REM
		/// 
		/// English (United States) : Remit
		/// </summary>
		[NotNull] public static string PMT_TRACKER_HIST_REM { get { return RC.GetStr("PMT_TRACKER_HIST_REM"); } }


		/// <summary> HIST_REM_PERM_TEMP_BENEFITS
		/// 
		/// English (United States) : These benefits can be applied by selecting the Recoverable Benefits option... 
		/// </summary>
		[NotNull] public static string PMT_TRACKER_HIST_REM_PT_BENEFITS_WITHIN_COVERAGE { get { return RC.GetStr("PMT_TRACKER_HIST_REM_PT_BENEFITS_WITHIN_COVERAGE"); } }


		/// <summary> HIST_SUP
		/// 
		/// English (United States) : Supplement
		/// </summary>
		[NotNull] public static string PMT_TRACKER_HIST_SUP { get { return RC.GetStr("PMT_TRACKER_HIST_SUP"); } }


		/// <summary> LINE_ITEM_{0}_NUMBER_IS_INVALID
		/// 
		/// English (United States) : Line Item {0}  does not begin with a capital letter.
		/// </summary>
		[NotNull] public static string PMT_TRACKER_INVALID_LINE_ITEM_NUMBER([NotNull] object arg0)
		{
			// This message says a line item number does not begin with a capital letter. The value
			// shown is the number the user entered.
			string s = "PMT_TRACKER_INVALID_LINE_ITEM_NUMBER";
			var a = new object[1];
			// Slot 0 is inserted after "Line Item" in the message.
			a[0] = arg0;
			return RC.GetStr(s, a);
		}


		/// <summary> PT_KENNEL
		/// 
		/// English (United States) : Kennel
		/// </summary>
		[NotNull] public static string PMT_TRACKER_KENNEL { get { return RC.GetStr("PMT_TRACKER_KENNEL"); } }


		/// <summary> PT_LAUNDRY
		/// 
		/// English (United States) : Laundry
		/// </summary>
		[NotNull] public static string PMT_TRACKER_LAUNDRY { get { return RC.GetStr("PMT_TRACKER_LAUNDRY"); } }


		/// <summary> FTIS_LIMITS_EXCEEDED
		/// 
		/// English (United States) : Warning!  Some items exceed the available PT limits, but the payment has n... 
		/// </summary>
		[NotNull] public static string PMT_TRACKER_LIMITS_EXCEEDED { get { return RC.GetStr("PMT_TRACKER_LIMITS_EXCEEDED"); } }


		/// <summary> LOSE_CHANGES
		/// 
		/// English (United States) : You will lose all data entered on this form.  Is that OK?
		/// </summary>
		[NotNull] public static string PMT_TRACKER_LOSE_CHANGES { get { return RC.GetStr("PMT_TRACKER_LOSE_CHANGES"); } }


		/// <summary> PT_MAX_DEF_PAY
		/// 
		/// English (United States) : Maximum Deficiency resulting from using the Detached Structures Deficiency... 
		/// </summary>
		[NotNull] public static string PMT_TRACKER_MAX_DEF_PMNT { get { return RC.GetStr("PMT_TRACKER_MAX_DEF_PMNT"); } }


		/// <summary> PT_MIN_DEF_PAY
		/// 
		/// English (United States) : Minimum Deficiency resulting from using the Depreciated Proceeds Deficiency... 
		/// </summary>
		[NotNull] public static string PMT_TRACKER_MIN_DEF_PMNT { get { return RC.GetStr("PMT_TRACKER_MIN_DEF_PMNT"); } }


		/// <summary> MISSING_CHECK_NUMBER
		/// 
		/// English (United States) : The check number for this payment is missing.
		/// </summary>
		[NotNull] public static string PMT_TRACKER_MISSING_CHECK_NUMBER { get { return RC.GetStr("PMT_TRACKER_MISSING_CHECK_NUMBER"); } }


		/// <summary> MISSING_CHECK_NUMBER_TITLE
		/// 
		/// English (United States) : Missing Check Number
		/// </summary>
		[NotNull] public static string PMT_TRACKER_MISSING_CHECK_NUMBER_TITLE { get { return RC.GetStr("PMT_TRACKER_MISSING_CHECK_NUMBER_TITLE"); } }


		/// <summary> PT_MOTEL
		/// 
		/// English (United States) : Motel
		/// </summary>
		[NotNull] public static string PMT_TRACKER_MOTEL { get { return RC.GetStr("PMT_TRACKER_MOTEL"); } }


		/// <summary> NOT_APPLICABLE
		/// 
		/// English (United States) : N/A
		/// </summary>
		[NotNull] public static string PMT_TRACKER_NA { get { return RC.GetStr("PMT_TRACKER_NA"); } }


		/// <summary> NO_LIMIT
		/// 
		/// English (United States) : No Limit
		/// </summary>
		[NotNull] public static string PMT_TRACKER_NO_LIMIT { get { return RC.GetStr("PMT_TRACKER_NO_LIMIT"); } }


		/// <summary> PMT_LINE_ITEM_CANT_BE_DELETED
		/// 
		/// English (United States) : This payment line item cannot be deleted.
		/// </summary>
		[NotNull] public static string PMT_TRACKER_NOT_DELETE([NotNull] object arg0)
		{
			// The lookup key is the string here, not the method name.
			string s = "PMT_TRACKER_NOT_DELETE";
			var a = new object[1];
			// The value is placed into slot 0 before the lookup.
			a[0] = arg0;
			return RC.GetStr(s, a);
		}


		/// <summary> OTHER
		/// 
		/// English (United States) : Other
		/// </summary>
		[NotNull] public static string PMT_TRACKER_OTHER { get { return RC.GetStr("PMT_TRACKER_OTHER"); } }


		/// <summary> PT_OVERRIDE_AMNT
		/// 
		/// English (United States) : Warning!  The system company for this item (Line Item {0})was changed and ... 
		/// </summary>
		[NotNull] public static string PMT_TRACKER_OVERRIDE_AMNT([NotNull] object arg0)
		{
			// This warning names the line item whose system company changed.
			string s = "PMT_TRACKER_OVERRIDE_AMNT";
			var a = new object[1];
			// Slot 0 is the line item shown inside the parentheses of the warning.
			a[0] = arg0;
			return RC.GetStr(s, a);
		}


		/// <summary> PT_PARKING
		/// 
		/// English (United States) : Parking
		/// </summary>
		[NotNull] public static string PMT_TRACKER_PARKING { get { return RC.GetStr("PMT_TRACKER_PARKING"); } }


		/// <summary> PER_ESTIMATE
		/// 
		/// English (United States) : per estimate
		/// </summary>
		[NotNull] public static string PMT_TRACKER_PER_ESTIMATE { get { return RC.GetStr("PMT_TRACKER_PER_ESTIMATE"); } }


		/// <summary> PT_PHONE
		/// 
		/// English (United States) : Phone
		/// </summary>
		[NotNull] public static string PMT_TRACKER_PHONE { get { return RC.GetStr("PMT_TRACKER_PHONE"); } }


		/// <summary> PAYMENT_DETAIL_REPORT
		/// 
		/// English (United States) : Payment Detail Report
		/// </summary>
		[NotNull] public static string PMT_TRACKER_PMNT_DETAIL_REPORT { get { return RC.GetStr("PMT_TRACKER_PMNT_DETAIL_REPORT"); } }


		/// <summary> PAYMENT_INFORMATION
		/// 
		/// English (United States) : Payment Information
		/// </summary>
		[NotNull] public static string PMT_TRACKER_PMNT_INFO { get { return RC.GetStr("PMT_TRACKER_PMNT_INFO"); } }


		/// <summary> PMT_TRACKER_EST_{0}
		/// 
		/// English (United States) : Payment Tracker - Estimate {0}
		/// </summary>
		[NotNull] public static string PMT_TRACKER_PMNT_TRACKER_EST([NotNull] object arg0)
		{
			// This is the window title key, filled with the estimate identifier.
			string s = "PMT_TRACKER_PMNT_TRACKER_EST";
			var a = new object[1];
			// Slot 0 follows "Estimate" in the title, for example "Payment Tracker - Estimate 2".
			a[0] = arg0;
			return RC.GetStr(s, a);
		}


		/// <summary> PMT_TRACKER_PREVIEW_ERR
		/// 
		/// English (United States) : This file does not have a contents table, so the Preview option is unavail... 
		/// </summary>
		[NotNull] public static string PMT_TRACKER_PREVIEW_ERR { get { return RC.GetStr("PMT_TRACKER_PREVIEW_ERR"); } }


		/// <summary> PT_PUBLIC_TRANS
		/// 
		/// English (United States) : Public Transportation â€“ Taxi
		/// </summary>
		[NotNull] public static string PMT_TRACKER_PUBLIC_TRANS { get { return RC.GetStr("PMT_TRACKER_PUBLIC_TRANS"); } }


		/// <summary> QTY
		/// 
		/// English (United States) : Qty:
		/// </summary>
		[NotNull] public static string PMT_TRACKER_QTY_BUTTON { get { return RC.GetStr("PMT_TRACKER_QTY_BUTTON"); } }


		/// <summary> PMT_TRACKER_QTY_REPLACED
		/// 
		/// English (United States) : The following Line Item{0} {1} beyond the limits of the available item(s).  ... 
		/// </summary>
		[NotNull] public static string PMT_TRACKER_QTY_REPLACED([NotNull] object arg0, [NotNull] object arg1)
		{
			// Both values are needed because the text places them next to each other: {0} is a
			// plural suffix after "Line Item" and {1} is the verb that follows.
			string s = "PMT_TRACKER_QTY_REPLACED";
			var a = new object[2];
			// Slot 0 follows "Line Item" with no space, so it is expected to be a suffix such as
			// "s" or an empty value.
			a[0] = arg0;
			// Slot 1 completes the phrase before "beyond the limits", so it carries the verb that
			// matches the count given in slot 0.
			a[1] = arg1;
			return RC.GetStr(s, a);
		}


		/// <summary> REC_BENEFITS
		/// 
		/// English (United States) : Rec-Benefits
		/// </summary>
		[NotNull] public static string PMT_TRACKER_RC_BENEFITS { get { return RC.GetStr("PMT_TRACKER_RC_BENEFITS"); } }


		/// <summary> REC_PR_TITLE
		/// 
		/// English (United States) : Enter an created date for %0 ...
		/// </summary>
		[NotNull] public static string PMT_TRACKER_REC_PR_TITLE { get { return RC.GetStr("PMT_TRACKER_REC_PR_TITLE"); } }


		/// <summary> PT_RENT_MORT
		/// 
		/// English (United States) : Rent or Mortgage
		/// </summary>
		[NotNull] public static string PMT_TRACKER_RENT_MORTGAGE { get { return RC.GetStr("PMT_TRACKER_RENT_MORTGAGE"); } }


		/// <summary> FTIS_R_O_EST_{0}
		/// 
		/// English (United States) : P/O Estimate {0}
		/// </summary>
		[NotNull] public static string PMT_TRACKER_RO_EST { get { return RC.GetStr("PMT_TRACKER_RO_EST"); } }


		/// <summary> PT_SELECT_REPORT_FOR_UPLOAD
		/// 
		/// English (United States) : Please double click the .PDF document that you want to upload as a payment...
		/// </summary>
		[NotNull] public static string PMT_TRACKER_SELECT_REPORT_FOR_UPLOAD { get { return RC.GetStr("PMT_TRACKER_SELECT_REPORT_FOR_UPLOAD"); } }


		/// <summary> SHOW_SUMMARY
		/// 
		/// English (United States) : Show Summary
		/// </summary>
		[NotNull] public static string PMT_TRACKER_SHOW_SUM { get { return RC.GetStr("PMT_TRACKER_SHOW_SUM"); } }


		/// <summary> SUP_CHAR
		/// 
		/// English (United States) : Supp
		/// </summary>
		[NotNull] public static string PMT_TRACKER_SUP_CHAR { get { return RC.GetStr("PMT_TRACKER_SUP_CHAR"); } }


		/// <summary> FTIS_SUPP_EST_{0}
		/// 
		/// English (United States) : Supplemental Estimate {0}
		/// </summary>
		[NotNull] public static string PMT_TRACKER_SUPP_EST { get { return RC.GetStr("PMT_TRACKER_SUPP_EST"); } }


		/// <summary> PT_SUPP_EST_WARN
		/// 
		/// English (United States) : This item might be replaced if the estimate is updated in Jalterel after ... 
		/// </summary>
		[NotNull] public static string PMT_TRACKER_SUPP_EST_WARN { get { return RC.GetStr("PMT_TRACKER_SUPP_EST_WARN"); } }


		/// <summary> PMT_TRACKER_PAY_ALL_RB_CONFIRM_PROMPT
		/// 
		/// English (United States) : This will pay recoverable benefits on all remaining line items, while eligi... 
		/// </summary>
		[NotNull] public static string PMT_TRACKER_THIS_WILL_PAY_RECOVERABLE_BENEFITS_ON_ALL_REMAINING_ITEMS_ARE_YOU_SURE_YOU_WANT_TO_PROCEED { get { return RC.GetStr("PMT_TRACKER_THIS_WILL_PAY_RECOVERABLE_BENEFITS_ON_ALL_REMAINING_ITEMS_ARE_YOU_SURE_YOU_WANT_TO_PROCEED"); } }


		/// <summary> UPDATE_PAYMENT
		/// 
		/// English (United States) : Update Previous Payment
		/// </summary>
		[NotNull] public static string PMT_TRACKER_UPDATE_PMT { get { return RC.GetStr("PMT_TRACKER_UPDATE_PMT"); } }


		/// <summary> USED_CHECK_{0}_{1}
		/// 
		/// English (United States) : Check # {0} was used for a different payment on {1}.  Use it anyway?
		/// </summary>
		[NotNull] public static string PMT_TRACKER_USED_CHECK_NUM { get { return RC.GetStr("PMT_TRACKER_USED_CHECK_NUM"); } }


		/// <summary> PT_VIEW_REC
		/// 
		/// English (United States) : View/Save Recoverable Depreciation <*> 
		/// </summary>
		[NotNull] public static string PMT_TRACKER_VIEW_REC { get { return RC.GetStr("PMT_TRACKER_VIEW_REC"); } }


		/// <summary> POLICY_DATE_BEFORE_INITIAL_COVERAGE
		/// 
		/// English (United States) : {0} is prior to initial policy coverage.
		/// </summary>
		[NotNull] public static string POLICY_DATE_BEFORE_INITIAL_COVERAGE { get { return RC.GetStr("POLICY_DATE_BEFORE_INITIAL_COVERAGE"); } }


		/// <summary> POLICY_DATES_OUT_OF_ORDER
		/// 
		/// English (United States) : The policy dates are in the wrong order
		/// </summary>
		[NotNull] public static string POLICY_DATES_OUT_OF_ORDER { get { return RC.GetStr("POLICY_DATES_OUT_OF_ORDER"); } }


		/// <summary> POLICY_LIMIT
		/// 
		/// English (United States) : Policy Limit
		/// </summary>
		[NotNull] public static string POLICY_LIMIT { get { return RC.GetStr("POLICY_LIMIT"); } }


		/// <summary> POLICY_OUT_OF_FORCE
		/// 
		/// English (United States) : Warning! The date of loss is prior to the effective date of the policy.
		/// </summary>
		[NotNull] public static string POLICY_OUT_OF_FORCE { get { return RC.GetStr("POLICY_OUT_OF_FORCE"); } }


		/// <summary> POLICY_TYPE
		/// 
		/// English (United States) : Policy Type
		/// </summary>
		[NotNull] public static string POLICY_TYPE { get { return RC.GetStr("POLICY_TYPE"); } }


		/// <summary> POPULATING_TOKENS
		/// 
		/// English (United States) : Populating Tokens
		/// </summary>
		[NotNull] public static string POPULATING_TOKENS { get { return RC.GetStr("POPULATING_TOKENS"); } }


		/// <summary> FIRST
		/// 
		/// English (United States) : 1st
		/// </summary>
		[NotNull] public static string POSITION_FIRST { get { return RC.GetStr("POSITION_FIRST"); } }


		/// <summary> FOURTH
		/// 
		/// English (United States) : 4th
		/// </summary>
		[NotNull] public static string POSITION_FOURTH { get { return RC.GetStr("POSITION_FOURTH"); } }


		/// <summary> LAST
		/// 
		/// English (United States) : last
		/// </summary>
		[NotNull] public static string POSITION_LAST { get { return RC.GetStr("POSITION_LAST"); } }


		/// <summary> SECOND
		/// 
		/// English (United States) : 2nd
		/// </summary>
		[NotNull] public static string POSITION_SECOND { get { return RC.GetStr("POSITION_SECOND"); } }


		/// <summary> THIRD
		/// 
		/// English (United States) : 3rd
		/// </summary>
		[NotNull] public static string POSITION_THIRD { get { return RC.GetStr("POSITION_THIRD"); } }


		/// <summary> POSSESSIVE_LADIES
		/// 
		/// English (United States) : Ladies'
		/// </summary>
		[NotNull] public static string POSSESSIVE_LADIES { get { return RC.GetStr("POSSESSIVE_LADIES"); } }


		/// <summary> POSSESSIVE_MENS
		/// 
		/// English (United States) : Men's
		/// </summary>
		[NotNull] public static string POSSESSIVE_MENS { get { return RC.GetStr("POSSESSIVE_MENS"); } }


		/// <summary> POSSIBLE_INSPECTION_VIOLATION
		/// 
		/// English (United States) : Warning! The inspection date was prior to the date of loss.
		/// </summary>
		[NotNull] public static string POSSIBLE_INSPECTION_VIOLATION { get { return RC.GetStr("POSSIBLE_INSPECTION_VIOLATION"); } }


		/// <summary> PRVW_APPLY
		/// 
		/// English (United States) : Apply
		/// </summary>
		[NotNull] public static string POWER_VIEW_DATA_APPLY { get { return RC.GetStr("POWER_VIEW_DATA_APPLY"); } }


		/// <summary> PRVW_CMP_DESC_NAME
		/// 
		/// English (United States) : Comparison Description and Name
		/// </summary>
		[NotNull] public static string POWER_VIEW_DATA_CMP_DESC_NAME { get { return RC.GetStr("POWER_VIEW_DATA_CMP_DESC_NAME"); } }


		/// <summary> PRVW_DIRECT_HRS
		/// 
		/// English (United States) : Direct Hours
		/// </summary>
		[NotNull] public static string POWER_VIEW_DATA_DIRECT_HOURS { get { return RC.GetStr("POWER_VIEW_DATA_DIRECT_HOURS"); } }


		/// <summary> PRVW_LS_BSC_HRS
		/// 
		/// English (United States) : LS(BSC) Hours
		/// </summary>
		[NotNull] public static string POWER_VIEW_DATA_LS_BSC_HOURS { get { return RC.GetStr("POWER_VIEW_DATA_LS_BSC_HOURS"); } }


		/// <summary> PRVW_PERCENT
		/// 
		/// English (United States) : Percent
		/// </summary>
		[NotNull] public static string POWER_VIEW_DATA_PERCENT { get { return RC.GetStr("POWER_VIEW_DATA_PERCENT"); } }


		/// <summary> POWE_VIEW_DATA_RATE_COLUMN
		/// 
		/// English (United States) : Rate
		/// </summary>
		[NotNull] public static string POWER_VIEW_DATA_RATE { get { return RC.GetStr("POWER_VIEW_DATA_RATE"); } }


		/// <summary> PRVW_SE_HRS
		/// 
		/// English (United States) : S&E Hours
		/// </summary>
		[NotNull] public static string POWER_VIEW_DATA_SE_HOURS { get { return RC.GetStr("POWER_VIEW_DATA_SE_HOURS"); } }


		/// <summary> PRVW_TOT_COSTS
		/// 
		/// English (United States) : Total Costs
		/// </summary>
		[NotNull] public static string POWER_VIEW_DATA_TOTAL_COSTS { get { return RC.GetStr("POWER_VIEW_DATA_TOTAL_COSTS"); } }


		/// <summary> PRVW_TOT_HRS
		/// 
		/// English (United States) : Total Hours
		/// </summary>
		[NotNull] public static string POWER_VIEW_DATA_TOTAL_HOURS { get { return RC.GetStr("POWER_VIEW_DATA_TOTAL_HOURS"); } }


		/// <summary> PPL_REMOVE
		/// 
		/// English (United States) : Remove
		/// </summary>
		[NotNull] public static string PPL_REMOVE { get { return RC.GetStr("PPL_REMOVE"); } }


		/// <summary> PR_ST_A_COMP
		/// 
		/// English (United States) : In progress complete
		/// </summary>
		[NotNull] public static string PR_ST_A_COMP { get { return RC.GetStr("PR_ST_A_COMP"); } }


		/// <summary> PR_ST_A_DOWN
		/// 
		/// English (United States) : In progress down
		/// </summary>
		[NotNull] public static string PR_ST_A_DOWN { get { return RC.GetStr("PR_ST_A_DOWN"); } }


		/// <summary> PR_ST_A_OUT
		/// 
		/// English (United States) : In progress out
		/// </summary>
		[NotNull] public static string PR_ST_A_OUT { get { return RC.GetStr("PR_ST_A_OUT"); } }


		/// <summary> PR_ST_A_PEND
		/// 
		/// English (United States) : In progress pending
		/// </summary>
		[NotNull] public static string PR_ST_A_PEND { get { return RC.GetStr("PR_ST_A_PEND"); } }


		/// <summary> PR_ST_A_PROG
		/// 
		/// English (United States) : In progress
		/// </summary>
		[NotNull] public static string PR_ST_A_PROG { get { return RC.GetStr("PR_ST_A_PROG"); } }


		/// <summary> PR_ST_A_UP
		/// 
		/// English (United States) : In progress up
		/// </summary>
		[NotNull] public static string PR_ST_A_UP { get { return RC.GetStr("PR_ST_A_UP"); } }


		/// <summary> PR_ST_C_COMP
		/// 
		/// English (United States) : Complete on hold complete
		/// </summary>
		[NotNull] public static string PR_ST_C_COMP { get { return RC.GetStr("PR_ST_C_COMP"); } }


		/// <summary> PR_ST_C_DOWN
		/// 
		/// English (United States) : Complete on hold down
		/// </summary>
		[NotNull] public static string PR_ST_C_DOWN { get { return RC.GetStr("PR_ST_C_DOWN"); } }


		/// <summary> PR_ST_C_OUT
		/// 
		/// English (United States) : Complete on hold out
		/// </summary>
		[NotNull] public static string PR_ST_C_OUT { get { return RC.GetStr("PR_ST_C_OUT"); } }


		/// <summary> PR_ST_C_PROG
		/// 
		/// English (United States) : Complete on hold
		/// </summary>
		[NotNull] public static string PR_ST_C_PROG { get { return RC.GetStr("PR_ST_C_PROG"); } }


		/// <summary> PR_ST_C_UP
		/// 
		/// English (United States) : Complete on hold up
		/// </summary>
		[NotNull] public static string PR_ST_C_UP { get { return RC.GetStr("PR_ST_C_UP"); } }


		/// <summary> PR_ST_CL_OUT
		/// 
		/// English (United States) : Closed out
		/// </summary>
		[NotNull] public static string PR_ST_CL_OUT { get { return RC.GetStr("PR_ST_CL_OUT"); } }


		/// <summary> PR_ST_CLOSED
		/// 
		/// English (United States) : Closed
		/// </summary>
		[NotNull] public static string PR_ST_CLOSED { get { return RC.GetStr("PR_ST_CLOSED"); } }


		/// <summary> PR_ST_COMP
		/// 
		/// English (United States) : Complete
		/// </summary>
		[NotNull] public static string PR_ST_COMP { get { return RC.GetStr("PR_ST_COMP"); } }


		/// <summary> PR_ST_DOWN
		/// 
		/// English (United States) : Estimate Completed
		/// </summary>
		[NotNull] public static string PR_ST_DOWN { get { return RC.GetStr("PR_ST_DOWN"); } }


		/// <summary> PR_ST_F_COMP
		/// 
		/// English (United States) : Full response complete
		/// </summary>
		[NotNull] public static string PR_ST_F_COMP { get { return RC.GetStr("PR_ST_F_COMP"); } }


		/// <summary> PR_ST_F_OUT
		/// 
		/// English (United States) : Full response out
		/// </summary>
		[NotNull] public static string PR_ST_F_OUT { get { return RC.GetStr("PR_ST_F_OUT"); } }


		/// <summary> PR_ST_F_PROG
		/// 
		/// English (United States) : Full response
		/// </summary>
		[NotNull] public static string PR_ST_F_PROG { get { return RC.GetStr("PR_ST_F_PROG"); } }


		/// <summary> PR_ST_F_UP
		/// 
		/// English (United States) : Full response up
		/// </summary>
		[NotNull] public static string PR_ST_F_UP { get { return RC.GetStr("PR_ST_F_UP"); } }


		/// <summary> PR_ST_NEW
		/// 
		/// English (United States) : New
		/// </summary>
		[NotNull] public static string PR_ST_NEW { get { return RC.GetStr("PR_ST_NEW"); } }


		/// <summary> PR_ST_NO_STAT
		/// 
		/// English (United States) : No Status
		/// </summary>
		[NotNull] public static string PR_ST_NO_STAT { get { return RC.GetStr("PR_ST_NO_STAT"); } }


		/// <summary> PR_ST_PEND
		/// 
		/// English (United States) : Pending
		/// </summary>
		[NotNull] public static string PR_ST_PEND { get { return RC.GetStr("PR_ST_PEND"); } }


		/// <summary> PR_ST_PROG
		/// 
		/// English (United States) : In Progress
		/// </summary>
		[NotNull] public static string PR_ST_PROG { get { return RC.GetStr("PR_ST_PROG"); } }


		/// <summary> PR_ST_QR_COMP
		/// 
		/// English (United States) : Quick response complete
		/// </summary>
		[NotNull] public static string PR_ST_QR_COMP { get { return RC.GetStr("PR_ST_QR_COMP"); } }


		/// <summary> PR_ST_QR_DOWN
		/// 
		/// English (United States) : Quick response down
		/// </summary>
		[NotNull] public static string PR_ST_QR_DOWN { get { return RC.GetStr("PR_ST_QR_DOWN"); } }


		/// <summary> PR_ST_QR_OUT
		/// 
		/// English (United States) : Quick response out
		/// </summary>
		[NotNull] public static string PR_ST_QR_OUT { get { return RC.GetStr("PR_ST_QR_OUT"); } }


		/// <summary> PR_ST_QR_PROG
		/// 
		/// English (United States) : Quick response
		/// </summary>
		[NotNull] public static string PR_ST_QR_PROG { get { return RC.GetStr("PR_ST_QR_PROG"); } }


		/// <summary> PR_ST_QR_REVIEW
		/// 
		/// English (United States) : Quick response review
		/// </summary>
		[NotNull] public static string PR_ST_QR_REVIEW { get { return RC.GetStr("PR_ST_QR_REVIEW"); } }


		/// <summary> PR_ST_QR_UP
		/// 
		/// English (United States) : Quick response up
		/// </summary>
		[NotNull] public static string PR_ST_QR_UP { get { return RC.GetStr("PR_ST_QR_UP"); } }


		/// <summary> PR_ST_REASGN
		/// 
		/// English (United States) : Reassigned
		/// </summary>
		[NotNull] public static string PR_ST_REASGN { get { return RC.GetStr("PR_ST_REASGN"); } }


		/// <summary> PR_ST_REVIEW
		/// 
		/// English (United States) : Review
		/// </summary>
		[NotNull] public static string PR_ST_REVIEW { get { return RC.GetStr("PR_ST_REVIEW"); } }


		/// <summary> PR_ST_UP
		/// 
		/// English (United States) : On Hold
		/// </summary>
		[NotNull] public static string PR_ST_UP { get { return RC.GetStr("PR_ST_UP"); } }


		/// <summary> PR_ST_X_PROG
		/// 
		/// English (United States) : Cancelled
		/// </summary>
		[NotNull] public static string PR_ST_X_PROG { get { return RC.GetStr("PR_ST_X_PROG"); } }


		/// <summary> PREMISE_WATER_EMPTY_DATE
		/// 
		/// English (United States) : The water loss date must not be blank
		/// </summary>
		[NotNull] public static string PR_WATER_EMPTY_DATE { get { return RC.GetStr("PR_WATER_EMPTY_DATE"); } }


		/// <summary> PREMISE_WATER_FUTURE_DATE
		/// 
		/// English (United States) : The water loss date cannot be a future date
		/// </summary>
		[NotNull] public static string PR_WATER_FUTURE_DATE { get { return RC.GetStr("PR_WATER_FUTURE_DATE"); } }


		/// <summary> ACT_DAY_RPT_{0}_{1}
		/// 
		/// English (United States) : Report for {0} for {1}
		/// </summary>
		[NotNull] public static string PRAB_ACT_DAY_RPT([NotNull] object arg0, [NotNull] object arg1)
		{
			// This is the report title key, filled with two values in the order given below.
			string s = "PRAB_ACT_DAY_RPT";
			var a = new object[2];
			// The value in slot 0 goes to {0}, the first "for" of "Report for {0} for {1}".
			a[0] = arg0;
			// The value in slot 1 goes to {1}. Argument order, not the wording, decides the
			// placement.
			a[1] = arg1;
			return RC.GetStr(s, a);
		}


		/// <summary> BOX_DIM_{0}
		/// 
		/// English (United States) : Box Dim {0.##}\'
		/// </summary>
		[NotNull] public static string PRAB_BOX_DIM([NotNull] object arg0)
		{
			// The resource formats {0} with "0.##", so a numeric argument shows at most two
			// decimals. A value of 2.5 reads "Box Dim 2.5'" and 3 reads "Box Dim 3'".
			string s = "PRAB_BOX_DIM";
			var a = new object[1];
			// A string argument is not affected by the "0.##" pattern. Pass the number itself if
			// the rounding should apply.
			a[0] = arg0;
			return RC.GetStr(s, a);
		}


		/// <summary> CERT_COMPLETION_{0}
		/// 
		/// English (United States) : Certificate of Completion {0}
		/// </summary>
		[NotNull] public static string PRAB_CERT_COMPLETION([NotNull] object arg0)
		{
			// This is the certificate title key, with one value appended through {0}.
			string s = "PRAB_CERT_COMPLETION";
			var a = new object[1];
			a[0] = arg0;
			return RC.GetStr(s, a);
		}


		/// <summary> USE_ACTUAL_RATE_DETACH_RESET
		/// 
		/// English (United States) : All existing detached areas will be reset to blanks and require that you f... 
		/// </summary>
		[NotNull] public static string PRAB_DETACH_RESET { get { return RC.GetStr("PRAB_DETACH_RESET"); } }


		/// <summary> DIM_FORMULA_{0_ft_{1}_in}
		/// 
		/// English (United States) : Dim Formula {0}' {1}"
		/// </summary>
		[NotNull] public static string PRAB_DIM_FORMULA([NotNull] object arg0, [NotNull] object arg1)
		{
			// The key is passed on its own and the values separately, so the localized text can
			// reorder the placeholders without any change here.
			string s = "PRAB_DIM_FORMULA";
			var a = new object[2];
			// Slot 0 is feet and slot 1 is inches. Passing 12 and 6 gives "Dim Formula 12' 6\"".
			// Swapping the two arguments would silently swap the units.
			a[0] = arg0;
			a[1] = arg1;
			return RC.GetStr(s, a);
		}


		/// <summary> GEN_DMO
		/// 
		/// English (United States) : Generate DMO?
		/// </summary>
		[NotNull] public static string PRAB_GEN_DMO { get { return RC.GetStr("PRAB_GEN_DMO"); } }


		/// <summary> NO
		/// 
		/// English (United States) : No
		/// </summary>
		[NotNull] public static string PRAB_NO { get { return RC.GetStr("PRAB_NO"); } }


		/// <summary> RR
		/// 
		/// English (United States) : RR
		/// </summary>
		[NotNull] public static string PRAB_RR { get { return RC.GetStr("PRAB_RR"); } }


		/// <summary> YES
		/// 
		/// English (United States) : Yes
		/// </summary>
		[NotNull] public static string PRAB_YES { get { return RC.GetStr("PRAB_YES"); } }


		/// <summary> PREFERENCES
		/// 
		/// English (United States) : Preferences
		/// </summary>
		[NotNull] public static string PREFERENCES { get { return RC.GetStr("PREFERENCES"); } }


		/// <summary> SEC_GROUPS_FORM_NAME
		/// 
		/// English (United States) : Security Groups
		/// </summary>
		[NotNull] public static string PREFERENCES_SECURITY_GROUPS { get { return RC.GetStr("PREFERENCES_SECURITY_GROUPS"); } }


		/// <summary> SEC_SEC_TITLE
		/// 
		/// English (United States) : Security Sections
		/// </summary>
		[NotNull] public static string PREFERENCES_SECURITY_SECTION { get { return RC.GetStr("PREFERENCES_SECURITY_SECTION"); } }


		/// <summary> USER_ROLES_FORM_NAME
		/// 
		/// English (United States) : User Roles
		/// </summary>
		[NotNull] public static string PREFERENCES_USER_ROLES { get { return RC.GetStr("PREFERENCES_USER_ROLES"); } }


		/// <summary> USERS_FORM_NAME
		/// 
		/// English (United States) : Users
		/// </summary>
		[NotNull] public static string PREFERENCES_USERS { get { return RC.GetStr("PREFERENCES_USERS"); } }


		/// <summary> PRELIMINARY_DAMAGE_ASSESSMENT
		/// 
		/// English (United States) : Preliminary Damage Assessment
		/// </summary>
		[NotNull] public static string PRELIMINARY_DAMAGE_ASSESSMENT { get { return RC.GetStr("PRELIMINARY_DAMAGE_ASSESSMENT"); } }


		/// <summary> PRELIMINARY_REPORT
		/// 
		/// English (United States) : Preliminary Report
		/// </summary>
		[NotNull] public static string PRELIMINARY_REPORT { get { return RC.GetStr("PRELIMINARY_REPORT"); } }


		/// <summary> PREMIUM_GRADE
		/// 
		/// English (United States) : Premium Grade (87)
		/// </summary>
		[NotNull] public static string PREMIUM_GRADE { get { return RC.GetStr("PREMIUM_GRADE"); } }


		/// <summary> PREESRVATION_REPAIR_CHECKLIST
		/// 
		/// English (United States) : Prererservation Repair Checklist
		/// </summary>
		[NotNull] public static string PRESERVATION_REPAIR_CHECKLIST { get { return RC.GetStr("PRESERVATION_REPAIR_CHECKLIST"); } }


		/// <summary> PREV_LOSS
		/// 
		/// English (United States) : Previous Loss
		/// </summary>
		[NotNull] public static string PREV_LOSS { get { return RC.GetStr("PREV_LOSS"); } }


		/// <summary> ISO_CLAIM_SEARCH
		/// 
		/// English (United States) : ISO Claim Search
		/// </summary>
		[NotNull] public static string PREV_LOSS_ISO_CLAIM_SEARCH { get { return RC.GetStr("PREV_LOSS_ISO_CLAIM_SEARCH"); } }


		/// <summary> PREV_LOSS_IXRERIO
		/// 
		/// English (United States) : IXRERIO Loss Search
		/// </summary>
		[NotNull] public static string PREV_LOSS_IXRERIO { get { return RC.GetStr("PREV_LOSS_IXRERIO"); } }


		/// <summary> PRICE_LIST_TITLE
		/// 
		/// English (United States) : Price List
		/// </summary>
		[NotNull] public static string PRICE_LIST { get { return RC.GetStr("PRICE_LIST"); } }


		/// <summary> PRICE_LIST_AFTER
		/// 
		/// English (United States) : after
		/// </summary>
		[NotNull] public static string PRICE_LIST_AFTER { get { return RC.GetStr("PRICE_LIST_AFTER"); } }


		/// <summary> PRICE_LIST_AUDIT
		/// 
		/// English (United States) : Audit the estimate for these missing line items before entering payment inf... 
		/// </summary>
		[NotNull] public static string PRICE_LIST_AUDIT { get { return RC.GetStr("PRICE_LIST_AUDIT"); } }


		/// <summary> PRICE_LIST_BEFORE
		/// 
		/// English (United States) : before
		/// </summary>
		[NotNull] public static string PRICE_LIST_BEFORE { get { return RC.GetStr("PRICE_LIST_BEFORE"); } }


		/// <summary> PLM_COMP
		/// 
		/// English (United States) : Equipment
		/// </summary>
		[NotNull] public static string PRICE_LIST_CM_EQU_COMPONENT { get { return RC.GetStr("PRICE_LIST_CM_EQU_COMPONENT"); } }


		/// <summary> PLM_ITEM
		/// 
		/// English (United States) : Item
		/// </summary>
		[NotNull] public static string PRICE_LIST_CM_ITEM { get { return RC.GetStr("PRICE_LIST_CM_ITEM"); } }


		/// <summary> PLM_ITEM_DETAIL
		/// 
		/// English (United States) : Item Detail
		/// </summary>
		[NotNull] public static string PRICE_LIST_CM_ITEM_DETAIL { get { return RC.GetStr("PRICE_LIST_CM_ITEM_DETAIL"); } }


		/// <summary> PLM_LAB
		/// 
		/// English (United States) : Labor
		/// </summary>
		[NotNull] public static string PRICE_LIST_CM_LAB_COMPONENT { get { return RC.GetStr("PRICE_LIST_CM_LAB_COMPONENT"); } }


		/// <summary> PLM_MAT
		/// 
		/// English (United States) : Material
		/// </summary>
		[NotNull] public static string PRICE_LIST_CM_MAT_COMPONENT { get { return RC.GetStr("PRICE_LIST_CM_MAT_COMPONENT"); } }


		/// <summary> FLTR_SL_TITLE
		/// 
		/// English (United States) : Filter Selections
		/// </summary>
		[NotNull] public static string PRICE_LIST_FILTER_SL_TITLE { get { return RC.GetStr("PRICE_LIST_FILTER_SL_TITLE"); } }


		/// <summary> PRICE_LIST_ITEM
		/// 
		/// English (United States) : item
		/// </summary>
		[NotNull] public static string PRICE_LIST_ITEM { get { return RC.GetStr("PRICE_LIST_ITEM"); } }


		/// <summary> PRICE_LIST_LOADING
		/// 
		/// English (United States) : Loading price list information, please allow a moment...
		/// </summary>
		[NotNull] public static string PRICE_LIST_LOADING { get { return RC.GetStr("PRICE_LIST_LOADING"); } }


		/// <summary> PRICE_LIST_REQUEST
		/// 
		/// English (United States) : You can request a Price List for %0
		/// </summary>
		[NotNull] public static string PRICE_LIST_REQUEST { get { return RC.GetStr("PRICE_LIST_REQUEST"); } }


		/// <summary> PRICE_LIST_UNAVAILABLE
		/// 
		/// English (United States) : Price List {0} is not currently loaded in IXRERIO.
		/// </summary>
		[NotNull] public static string PRICE_LIST_UNAVAILABLE([NotNull] object arg0)
		{
			// This message is shown when the requested price list is not loaded.
			string s = "PRICE_LIST_UNAVAILABLE";
			var a = new object[1];
			// Slot 0 is the price list name or code quoted in the message.
			a[0] = arg0;
			return RC.GetStr(s, a);
		}


		/// <summary> PRICE_RANGE
		/// 
		/// English (United States) : Price Range:
		/// </summary>
		[NotNull] public static string PRICE_RANGE { get { return RC.GetStr("PRICE_RANGE"); } }


		/// <summary> PRICELIST_UNSUPPORTED_VERSION
		/// 
		/// English (United States) : Warning!  You have referenced a price list that is NOT using the latest com... 
		/// </summary>
		[NotNull] public static string PRICELIST_IS_UNSUPPORTED_VERSION { get { return RC.GetStr("PRICELIST_IS_UNSUPPORTED_VERSION"); } }


		/// <summary> PRICING
		/// 
		/// English (United States) : Pricing
		/// </summary>
		[NotNull] public static string PRICING { get { return RC.GetStr("PRICING"); } }


		/// <summary> PRICING_TASK
		/// 
		/// English (United States) : Pricing Task
		/// </summary>
		[NotNull] public static string PRICING_TASK { get { return RC.GetStr("PRICING_TASK"); } }


		/// <summary> PRICING_TASK_ASSIGNMENT
		/// 
		/// English (United States) : Pricing Task Assignment
		/// </summary>
		[NotNull] public static string PRICING_TASK_ASSIGNMENT { get { return RC.GetStr("PRICING_TASK_ASSIGNMENT"); } }


		/// <summary> PRICING_TASKS
		/// 
		/// English (United States) : Pricing Tasks
		/// </summary>
		[NotNull] public static string PRICING_TASKS { get { return RC.GetStr("PRICING_TASKS"); } }


		/// <summary> PRIMARY
		/// 
		/// English (United States) : Primary
		/// </summary>
		[NotNull] public static string PRIMARY { get { return RC.GetStr("PRIMARY"); } }


		/// <summary> PRINT
		/// 
		/// English (United States) : Print
		/// </summary>
		[NotNull] public static string PRINT { get { return RC.GetStr("PRINT"); } }


		/// <summary> PRINT_BLANK_WO
		/// 
		/// English (United States) : Print Blank WO
		/// </summary>
		[NotNull] public static string PRINT_BLANK_WO { get { return RC.GetStr("PRINT_BLANK_WO"); } }


		/// <summary> PRINT_DETAIL
		/// 
		/// English (United States) : Print Detail
		/// </summary>
		[NotNull] public static string PRINT_DETAIL { get { return RC.GetStr("PRINT_DETAIL"); } }


		/// <summary> PRINT_MACRO_ADDITION_FAILURES
		/// 
		/// English (United States) : WARNING!  THE FOLLOWING {0} FILES WERE NOT ADDED TO THE PAYMENT TRACKING REPORT: 
		/// 
		/// The PDFTK Builder tool does not support these types of PDF files:
		/// 
		/// {1}
		/// 
		/// Please open these files manually and add the desired page numbers to the tracking report generated by this tool.
		/// </summary>
		[NotNull] public static string PRINT_MACRO_ADDITION_FAILURES([NotNull] object arg0, [NotNull] object arg1)
		{
			// The lookup key is this string, not the method name, so the two can drift apart
			// without the build noticing.
			string s = "PRINT_MACRO_ADDITION_FAILURES";
			// The array length must equal the number of placeholders the resource uses. Here that
			// is {0} for the file count and {1} for the file list.
			var a = new object[2];
			// Slot 0 is the count that appears in the heading, for example 3 in "THE FOLLOWING 3
			// FILES".
			a[0] = arg0;
			// Slot 1 is placed on its own paragraph in the message, so a caller can pass a
			// multi-line list of file names here.
			a[1] = arg1;
			return RC.GetStr(s, a);
		}


		/// <summary> PRINT_MACRO_CONVERTING_TO_PDF
		/// 
		/// English (United States) : Converting to PDF: {0}% ...
		/// </summary>
		[NotNull] public static string PRINT_MACRO_CONVERTING_TO_PDF_0([NotNull] object arg0)
		{
			// The key here keeps the literal "{0}" in its text, so it differs from the method
			// name. The lookup uses this exact string, braces included, so renaming or tidying the
			// method must leave it as it is.
			string s = "PRINT_MACRO_CONVERTING_TO_PDF_{0}";
			// One slot fills the single placeholder of the percent message. A value of 45 is meant
			// to read "Converting to PDF: 45% ...".
			var a = new object[1];
			// The percent sign sits in the resource text after the placeholder, so the caller
			// passes the bare number, not a string that already ends in "%".
			a[0] = arg0;
			return RC.GetStr(s, a);
		}
	}
}

#pragma warning restore 1591
