namespace Ixrerio.Data.Res {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	public static partial class RS {
		/// <summary>
		/// The method takes the text under the key "WASTE_APPLIED" and fills it with arg0. The key
		/// literal, not the method name, decides which catalog entry is read.
		/// </summary>
		[Core.Sys.NotNull]
		public static string WASTE_APPLIED(
				[Core.Sys.NotNull] object arg0) {
			// Every method in this class follows the same pattern. It names a catalog key, packs
			// the caller's values into an object array in placeholder order, and hands both to
			// RC.GetStr.
			string str = "WASTE_APPLIED";
			// The array holds one slot because the catalog text is expected to use only {0}.
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>WPAY_CALC</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WASTE_COL_CALC {
			// No value is cached here. Every read calls RC.GetStr again, so callers always get
			// whatever the catalog currently returns for the key.
			get {
				return RC.GetStr("WASTE_COL_CALC");
			}
		}
		
		/// <summary>
		/// 	<para>WPAY_DESC</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WASTE_COL_DESC {
			get {
				return RC.GetStr("WASTE_COL_DESC");
			}
		}
		
		/// <summary>
		/// 	<para>WPAY_ITEM_ID</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WASTE_COL_ITEM_ID {
			get {
				return RC.GetStr("WASTE_COL_ITEM_ID");
			}
		}
		
		/// <summary>
		/// 	<para>WSTE_QTY</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WASTE_COL_QTY {
			get {
				return RC.GetStr("WASTE_COL_QTY");
			}
		}
		
		/// <summary>
		/// 	<para>WPAY_ROOM</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WASTE_COL_ROOM {
			get {
				return RC.GetStr("WASTE_COL_ROOM");
			}
		}
		
		/// <summary>
		/// 	<para>WSTE_PCT</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WASTE_COL_WASTE {
			get {
				return RC.GetStr("WASTE_COL_WASTE");
			}
		}
		
		/// <summary>
		/// 	<para>Restore default</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WASTE_DEFAULT_FILL {
			get {
				return RC.GetStr("WASTE_DEFAULT_FILL");
			}
		}
		
		/// <summary>
		/// 	<para>***** EXCLUDED</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WASTE_EXCLUDED {
			get {
				return RC.GetStr("WASTE_EXCLUDED");
			}
		}
		
		/// <summary>
		/// 	<para>Please enter a valid waste.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WASTE_XPERT_ENTER_WST {
			get {
				return RC.GetStr("WASTE_XPERT_ENTER_WST");
			}
		}
		
		/// <summary>
		/// 	<para>Note: {0} item(s) were not included in the revision because their costs or prices are
		/// zero, and therefore already reflect the change in scope.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WASTE_XPERT_OLD_ITEMS(
				[Core.Sys.NotNull] object arg0) {
			// arg0 is the count of items left out of the revision, shown in place of {0}.
			string str = "WASTE_XPERT_OLD_ITEMS";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>Waste is not applied to one or more of the selected items.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WASTE_XPERT_WST_NOT_APPLIED {
			get {
				return RC.GetStr("WASTE_XPERT_WST_NOT_APPLIED");
			}
		}
		
		/// <summary>
		/// 	<para>No valid waste markups were found.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WASTE_XPERT_WST_NOT_FOUND {
			get {
				return RC.GetStr("WASTE_XPERT_WST_NOT_FOUND");
			}
		}
		
		/// <summary>
		/// 	<para>WATER, ROCK HUNG, TAPED, READY FOR
		/// TEXTURE.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WATER_ROCK_HUNG__TAPED__READY_FOR_TEXTUREDOT {
			get {
				// The catalog key keeps the commas and the final period, unlike the member name,
				// so renaming this property leaves the lookup untouched, but any edit to the
				// string literal must match the catalog entry exactly.
				return RC.GetStr("WATER_ROCK_HUNG,_TAPED,_READY_FOR_TEXTURE.");
			}
		}
		
		/// <summary>
		/// 	<para>Work Checklist</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WC {
			get {
				return RC.GetStr("WC");
			}
		}
		
		/// <summary>
		/// 	<para>Work Checklist</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WC_DESC {
			get {
				return RC.GetStr("WC_DESC");
			}
		}
		
		/// <summary>
		/// 	<para>WEDNESDAY</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WEDNESDAY {
			get {
				return RC.GetStr("WEDNESDAY");
			}
		}
		
		/// <summary>
		/// 	<para>WEEK VIEW</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WEEK_VIEW {
			get {
				return RC.GetStr("WEEK_VIEW");
			}
		}
		
		/// <summary>
		/// 	<para>;Weekday</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WEEKDAY {
			get {
				return RC.GetStr("WEEKDAY");
			}
		}
		
		/// <summary>
		/// 	<para>;Weekend Day</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WEEKEND_DAY {
			get {
				return RC.GetStr("WEEKEND_DAY");
			}
		}
		
		/// <summary>
		/// 	<para>Width</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WIDTH {
			get {
				return RC.GetStr("WIDTH");
			}
		}
		
		/// <summary>
		/// 	<para>W</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WIDTH_LABEL {
			get {
				return RC.GetStr("WIDTH_LABEL");
			}
		}
		
		/// <summary>
		/// 	<para>WINDOW</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WINDOW {
			get {
				return RC.GetStr("WINDOW");
			}
		}
		
		/// <summary>
		/// 	<para>Withdrawal of Claim</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WITHDRAWAL_OF_CLAIM {
			get {
				return RC.GetStr("WITHDRAWAL_OF_CLAIM");
			}
		}
		
		/// <summary>
		/// 	<para>WITHDRAWN</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WITHDRAWN {
			get {
				return RC.GetStr("WITHDRAWN");
			}
		}
		
		/// <summary>
		/// 	<para> RB showed</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_BUSI_BID_COMP_ACCUM_BID_COMP_DUMP {
			get {
				return RC.GetStr("WO_BUSI_BID_COMP_ACCUM_BID_COMP_DUMP");
			}
		}
		
		/// <summary>
		/// 	<para>**** LUMP SUM ****</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_BUSI_LUMP_SUM {
			get {
				return RC.GetStr("WO_BUSI_LUMP_SUM");
			}
		}
		
		/// <summary>
		/// 	<para>CATEGORY: {0} {1}
		/// CATEGORY TOTAL: {2}
		/// O &amp; P: {3}
		/// O &amp; P TOTAL: {4}</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_BUSI_WOA_CAT_INFO_TOSTRING(
				[Core.Sys.NotNull] object arg0, 
				[Core.Sys.NotNull] object arg1, 
				[Core.Sys.NotNull] object arg2, 
				[Core.Sys.NotNull] object arg3, 
				[Core.Sys.NotNull] object arg4) {
			// Five values fill the category block in order: two for the category line, then
			// category total, O&P, and O&P total. The order of the assignments is the order of the
			// printed lines.
			string str = "WO_BUSI_WOA_CAT_INFO_TOSTRING";
			object[] args = new object[5];
			args[0] = arg0;
			args[1] = arg1;
			args[2] = arg2;
			args[3] = arg3;
			args[4] = arg4;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>Group: {0}</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_BUSI_WOA_GI_GID(
				[Core.Sys.NotNull] object arg0) {
			string str = "WO_BUSI_WOA_GI_GID";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>Total: {0:C}
		/// Count: {1}</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_BUSI_WOA_GI_ITEM_TOTAL(
				[Core.Sys.NotNull] object arg0, 
				[Core.Sys.NotNull] object arg1) {
			// The summary shows {0:C}, a currency format, for arg0. A numeric value such as 12.5
			// would print as a currency amount in the current culture's style. A preformatted
			// string passed here would print as it is, because only formattable values honour the
			// "C" specifier.
			string str = "WO_BUSI_WOA_GI_ITEM_TOTAL";
			// Two slots: arg0 is the total and arg1 is the count, in that order.
			object[] args = new object[2];
			args[0] = arg0;
			args[1] = arg1;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>Grouping</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_BUSI_WOA_GROUPING {
			get {
				return RC.GetStr("WO_BUSI_WOA_GROUPING");
			}
		}
		
		/// <summary>
		/// 	<para>**** ITEM * {0}
		/// DESCRIPTION: {1}
		/// PRICE LIST: {2}
		/// QUANTITY: {3}
		/// UNIT PRICE: {4}
		/// LABOR COST: {5}
		/// LABOR HOURS: {6}
		/// TOTAL: {7}
		/// ID: {8}
		/// VENDOR: {9}</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_BUSI_WOA_ITEM_INFO_TOSTRING(
				[Core.Sys.NotNull] object arg0, 
				[Core.Sys.NotNull] object arg1, 
				[Core.Sys.NotNull] object arg2, 
				[Core.Sys.NotNull] object arg3, 
				[Core.Sys.NotNull] object arg4, 
				[Core.Sys.NotNull] object arg5, 
				[Core.Sys.NotNull] object arg6, 
				[Core.Sys.NotNull] object arg7, 
				[Core.Sys.NotNull] object arg8, 
				[Core.Sys.NotNull] object arg9) {
			// Each argument lands in the slot with the same index: argN fills {N}. The ten slots
			// run from item number through vendor, so swapping two assignments swaps the printed
			// fields without any error.
			string str = "WO_BUSI_WOA_ITEM_INFO_TOSTRING";
			// The array length must cover the highest placeholder index in the catalog text, here
			// {9}. A template that gains an eleventh placeholder needs a wider array and a new
			// parameter.
			object[] args = new object[10];
			args[0] = arg0;
			args[1] = arg1;
			args[2] = arg2;
			args[3] = arg3;
			args[4] = arg4;
			args[5] = arg5;
			args[6] = arg6;
			args[7] = arg7;
			args[8] = arg8;
			args[9] = arg9;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>*** TOTALS ***
		/// 
		/// UNLOCKED MATERIALS: {0}
		/// LABOR: {1}</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_BUSI_WOA_TOTALS(
				[Core.Sys.NotNull] object arg0, 
				[Core.Sys.NotNull] object arg1) {
			// arg0 fills the unlocked-materials line and arg1 fills the labor line. Keep this
			// order to match the template.
			string str = "WO_BUSI_WOA_TOTALS";
			object[] args = new object[2];
			args[0] = arg0;
			args[1] = arg1;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>0.000 W-TOTAL-LIST-AVERAG3 AS NSD</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_BUSI_WOD_GEN_DEM {
			get {
				return RC.GetStr("WO_BUSI_WOD_GEN_DEM");
			}
		}
		
		/// <summary>
		/// 	<para>Prices not updated!</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ACCEPT_BID_NOT_UPDATED_HEADER {
			get {
				return RC.GetStr("WO_UI_ACCEPT_BID_NOT_UPDATED_HEADER");
			}
		}
		
		/// <summary>
		/// 	<para>{0} items had internal errors.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ACCEPT_BID_NOT_UPDATED_INTERNAL_ERROR(
				[Core.Sys.NotNull] object arg0) {
			// arg0 is the number of items that had internal errors. The sibling accept-bid
			// messages that follow each take one count in the same way.
			string str = "WO_UI_ACCEPT_BID_NOT_UPDATED_INTERNAL_ERROR";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>{0} items were lump sum.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ACCEPT_BID_NOT_UPDATED_LUMP_SUM(
				[Core.Sys.NotNull] object arg0) {
			string str = "WO_UI_ACCEPT_BID_NOT_UPDATED_LUMP_SUM";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>{0} items had no match in the bid.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ACCEPT_BID_NOT_UPDATED_NO_MATCH(
				[Core.Sys.NotNull] object arg0) {
			string str = "WO_UI_ACCEPT_BID_NOT_UPDATED_NO_MATCH";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>{0} items had price notes on them.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ACCEPT_BID_NOT_UPDATED_PRICE_NOTE(
				[Core.Sys.NotNull] object arg0) {
			string str = "WO_UI_ACCEPT_BID_NOT_UPDATED_PRICE_NOTE";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>{0} items involved a price that has been changed in the RB.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ACCEPT_BID_NOT_UPDATED_RB_CHANGED(
				[Core.Sys.NotNull] object arg0) {
			string str = "WO_UI_ACCEPT_BID_NOT_UPDATED_RB_CHANGED";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// There is no summary text here, so what this key shows depends only on its catalog entry.
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ACCEPT_BID_PRICES_COMPLETE {
			get {
				return RC.GetStr("WO_UI_ACCEPT_BID_PRICES_COMPLETE");
			}
		}
		
		/// <summary>
		/// 	<para>This will update any line items with valid bid prices in the RB. Items with price notes
		/// will not be updated.
		/// 
		/// Are you sure you want to continue?</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ACCEPT_BID_PRICES_PROMPT {
			get {
				return RC.GetStr("WO_UI_ACCEPT_BID_PRICES_PROMPT");
			}
		}
		
		/// <summary>
		/// 	<para>No market condition will be applied to the items. The markets will use the current values
		/// on the bids.
		/// 
		/// Are you sure you want to continue?</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ACCEPT_BID_PRICES_PROMPT_NO_MRKT_COND {
			get {
				return RC.GetStr("WO_UI_ACCEPT_BID_PRICES_PROMPT_NO_MRKT_COND");
			}
		}
		
		/// <summary>
		/// 	<para>+% M/M</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ADDON_MM {
			get {
				return RC.GetStr("WO_UI_ADDON_MM");
			}
		}
		
		/// <summary>
		/// 	<para>+% O&amp;P</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ADDON_OP {
			get {
				return RC.GetStr("WO_UI_ADDON_OP");
			}
		}
		
		/// <summary>
		/// 	<para>Allow Overwrite</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ALLOW_OVERWRITE {
			get {
				return RC.GetStr("WO_UI_ALLOW_OVERWRITE");
			}
		}
		
		/// <summary>
		/// 	<para>Base S/C</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_BASE_SERVICE_CHARGE {
			get {
				return RC.GetStr("WO_UI_BASE_SERVICE_CHARGE");
			}
		}
		
		/// <summary>
		/// 	<para>BID COMPARISON</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_BID_COMPARISON {
			get {
				return RC.GetStr("WO_UI_BID_COMPARISON");
			}
		}
		
		/// <summary>
		/// 	<para>Edit</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_BTN_TEXT_EDIT {
			get {
				return RC.GetStr("WO_UI_BTN_TEXT_EDIT");
			}
		}
		
		/// <summary>
		/// 	<para>Save</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_BTN_TEXT_SAVE {
			get {
				return RC.GetStr("WO_UI_BTN_TEXT_SAVE");
			}
		}
		
		/// <summary>
		/// 	<para>'{0}' does not exist, do you want to enter it?</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_CAT_NOTE_NOT_FOUND(
				[Core.Sys.NotNull] object arg0) {
			// The summary wraps {0} in single quotes, so callers pass the bare name without
			// quotes.
			string str = "WO_UI_CAT_NOTE_NOT_FOUND";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>% of Estimate</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_CAT_PERCENT_LBL {
			get {
				return RC.GetStr("WO_UI_CAT_PERCENT_LBL");
			}
		}
		
		/// <summary>
		/// 	<para>% of Estimate(excluding blank WO)</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_CAT_PERCENT_LBL_BLANK_WO {
			get {
				return RC.GetStr("WO_UI_CAT_PERCENT_LBL_BLANK_WO");
			}
		}
		
		/// <summary>
		/// 	<para>the sum of your items' percentages exceeds the maximum allowable
		/// percentage</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_CAT_TOTAL_EXCEEDS_MAX {
			get {
				return RC.GetStr("WO_UI_CAT_TOTAL_EXCEEDS_MAX");
			}
		}
		
		/// <summary>
		/// 	<para>This will remove all job notes. Are you sure you want to
		/// continue?</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_CLEAR_JOB_NOTE {
			get {
				return RC.GetStr("WO_UI_CLEAR_JOB_NOTE");
			}
		}
		
		/// <summary>
		/// 	<para>Are you sure you want to clear out
		/// notes?</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_CLEAR_NOTE {
			get {
				return RC.GetStr("WO_UI_CLEAR_NOTE");
			}
		}
		
		/// <summary>
		/// 	<para>The Code field cannot be blank</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_CODE_CANNOT_BE_BLANK {
			get {
				return RC.GetStr("WO_UI_CODE_CANNOT_BE_BLANK");
			}
		}
		
		/// <summary>
		/// This column header has no summary. The key alone decides what text appears.
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_COL_CHECK {
			get {
				return RC.GetStr("WO_UI_COL_CHECK");
			}
		}
		
		/// <summary>
		/// 	<para>Code</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_COL_CODE {
			get {
				return RC.GetStr("WO_UI_COL_CODE");
			}
		}
		
		/// <summary>
		/// 	<para>Description</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_COL_DESC {
			get {
				return RC.GetStr("WO_UI_COL_DESC");
			}
		}
		
		/// <summary>
		/// 	<para>Continue</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_CONTINUE {
			get {
				return RC.GetStr("WO_UI_CONTINUE");
			}
		}
		
		/// <summary>
		/// 	<para>Conversion failed. You may need to run a repair on your estimate in Work Order. Click OK
		/// to open it.
		/// {0}</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_CONVERSION_ERROR(
				[Core.Sys.NotNull] object arg0) {
			// arg0 is appended on its own line after the fixed instructions, so callers can pass
			// detail text of any length.
			string str = "WO_UI_CONVERSION_ERROR";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>The following could result in data loss in
		/// 		Jalterel Mobile:
		/// 
		/// - Assigned items may not be mapped
		/// - Omitted items may not be mapped</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_CONVERSION_WARNING_REMODEL {
			get {
				return RC.GetStr("WO_UI_CONVERSION_WARNING_REMODEL");
			}
		}
		
		/// <summary>
		/// 	<para>The following could result in data loss in
		/// 		Jalterel Mobile:
		/// 
		/// - Unknown items
		/// - Damage Estimator
		/// - Jalterel
		/// - Assigned items may not be mapped
		/// - Omitted items may not be mapped</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_CONVERSION_WARNING_IXRERIO {
			get {
				return RC.GetStr("WO_UI_CONVERSION_WARNING_IXRERIO");
			}
		}
		
		/// <summary>
		/// 	<para>Credit items may not be positive.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_CREDIT_ITEM_NOT_NEG {
			get {
				return RC.GetStr("WO_UI_CREDIT_ITEM_NOT_NEG");
			}
		}
		
		/// <summary>
		/// 	<para>Data Transfer</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_DATA_TRANSFER {
			get {
				return RC.GetStr("WO_UI_DATA_TRANSFER");
			}
		}
		
		/// <summary>
		/// 	<para>The default overhead and profit cannot be saved when a category is selected. Click a blank
		/// area of the screen to clear the selected category.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_DEF_CAT_PERC_FORM_DEF_CAT_NOT_SAVED {
			get {
				return RC.GetStr("WO_UI_DEF_CAT_PERC_FORM_DEF_CAT_NOT_SAVED");
			}
		}
		
		/// <summary>
		/// 	<para>Unable to add note {0}.
		/// Press OK to return to edit notes screen.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_DEF_NOTS_FORM_ERR_ADD_NOTE(
				[Core.Sys.NotNull] object arg0) {
			// arg0 names the note in the message. The load and save variants below take the same
			// single value.
			string str = "WO_UI_DEF_NOTS_FORM_ERR_ADD_NOTE";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>Unable to delete note. Press OK to return to the edit notes screen. </para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_DEF_NOTS_FORM_ERR_DEL_NOTE {
			get {
				return RC.GetStr("WO_UI_DEF_NOTS_FORM_ERR_DEL_NOTE");
			}
		}
		
		/// <summary>
		/// 	<para>Unable to load note {0}.
		/// Press OK to return to edit notes screen.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_DEF_NOTS_FORM_ERR_LOAD_NOTE(
				[Core.Sys.NotNull] object arg0) {
			string str = "WO_UI_DEF_NOTS_FORM_ERR_LOAD_NOTE";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>Unable to save note {0}.
		/// Press OK to return to edit notes screen.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_DEF_NOTS_FORM_ERR_SAVE_NOTE(
				[Core.Sys.NotNull] object arg0) {
			string str = "WO_UI_DEF_NOTS_FORM_ERR_SAVE_NOTE";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>DEF</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_DEFAULT_NOTE_CODE {
			get {
				return RC.GetStr("WO_UI_DEFAULT_NOTE_CODE");
			}
		}
		
		/// <summary>
		/// 	<para>Delete selected items?</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_DELETE_ITEMS_PROMPT {
			get {
				return RC.GetStr("WO_UI_DELETE_ITEMS_PROMPT");
			}
		}
		
		/// <summary>
		/// 	<para>Convert Estimate</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_DO_CONVERSION {
			get {
				return RC.GetStr("WO_UI_DO_CONVERSION");
			}
		}
		
		/// <summary>
		/// 	<para>Error modifying Item</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ERROR_MODIFYING_ITEM {
			get {
				return RC.GetStr("WO_UI_ERROR_MODIFYING_ITEM");
			}
		}
		
		/// <summary>
		/// 	<para> - Attributes View</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_EST_ATTR_PAGE {
			get {
				return RC.GetStr("WO_UI_EST_ATTR_PAGE");
			}
		}
		
		/// <summary>
		/// 	<para>Hide Default Settings</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_HIDE_DEF_SETTINGS {
			get {
				return RC.GetStr("WO_UI_HIDE_DEF_SETTINGS");
			}
		}
		
		/// <summary>
		/// There is no summary. The shown text comes only from the catalog entry for this key.
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_INVALID_CAT_TOTAL {
			get {
				return RC.GetStr("WO_UI_INVALID_CAT_TOTAL");
			}
		}
		
		/// <summary>
		/// There is no summary. The shown text comes only from the catalog entry for this key.
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_INVALID_UNIT_PRICE {
			get {
				return RC.GetStr("WO_UI_INVALID_UNIT_PRICE");
			}
		}
		
		/// <summary>
		/// 	<para> A</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ITEM_GRID_ACT {
			get {
				return RC.GetStr("WO_UI_ITEM_GRID_ACT");
			}
		}
		
		/// <summary>
		/// 	<para>Description</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ITEM_GRID_DESC {
			get {
				return RC.GetStr("WO_UI_ITEM_GRID_DESC");
			}
		}
		
		/// <summary>
		/// 	<para>Labor Hours</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ITEM_GRID_LABOR_HOURS {
			get {
				return RC.GetStr("WO_UI_ITEM_GRID_LABOR_HOURS");
			}
		}
		
		/// <summary>
		/// 	<para>Quantity</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ITEM_GRID_QTY {
			get {
				return RC.GetStr("WO_UI_ITEM_GRID_QTY");
			}
		}
		
		/// <summary>
		/// 	<para>Total</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ITEM_GRID_TOTAL {
			get {
				return RC.GetStr("WO_UI_ITEM_GRID_TOTAL");
			}
		}
		
		/// <summary>
		/// 	<para>Unit Price</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ITEM_GRID_UNIT_PRICE {
			get {
				return RC.GetStr("WO_UI_ITEM_GRID_UNIT_PRICE");
			}
		}
		
		/// <summary>
		/// 	<para>Item List</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ITEM_LIST {
			get {
				return RC.GetStr("WO_UI_ITEM_LIST");
			}
		}
		
		/// <summary>
		/// 	<para>Price List changed to '{0}'.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ITEM_LIST_PG_CHANGE(
				[Core.Sys.NotNull] object arg0) {
			// arg0 is the price list name, which the summary places inside single quotes.
			string str = "WO_UI_ITEM_LIST_PG_CHANGE";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>Could not load Price List '{0}'.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ITEM_LIST_PG_NOT_LOAD_PL(
				[Core.Sys.NotNull] object arg0) {
			string str = "WO_UI_ITEM_LIST_PG_NOT_LOAD_PL";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>Price List '{0}' is no longer in use.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ITEM_LIST_PG_ORIGINAL(
				[Core.Sys.NotNull] object arg0) {
			string str = "WO_UI_ITEM_LIST_PG_ORIGINAL";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>TOTAL ({0})</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ITEM_LIST_PG_TOTAL(
				[Core.Sys.NotNull] object arg0) {
			// arg0 appears inside the parentheses after TOTAL.
			string str = "WO_UI_ITEM_LIST_PG_TOTAL";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>&lt;b&gt;Notes Received:&lt;/b&gt;</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_JOB_NOTE_IMPORT_TITLE {
			get {
				return RC.GetStr("WO_UI_JOB_NOTE_IMPORT_TITLE");
			}
		}
		
		/// <summary>
		/// 	<para>Lump Sum</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_LUMP_SUM {
			get {
				return RC.GetStr("WO_UI_LUMP_SUM");
			}
		}
		
		/// <summary>
		/// 	<para>Margin Items</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_MARGIN_ITEMS {
			get {
				return RC.GetStr("WO_UI_MARGIN_ITEMS");
			}
		}
		
		/// <summary>
		/// 	<para>Markup Items</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_MARKUP_ITEMS {
			get {
				return RC.GetStr("WO_UI_MARKUP_ITEMS");
			}
		}
		
		/// <summary>
		/// 	<para>0000000001</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_MULTI_ROOMS_CODE {
			// The value comes from the catalog like any label. Code that compares against it
			// depends on the catalog entry staying as it is.
			get {
				return RC.GetStr("WO_UI_MULTI_ROOMS_CODE");
			}
		}
		
		/// <summary>
		/// The key literal is spelled exactly as the catalog entry is, so a corrected spelling here
		/// would no longer find it.
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_MUST_INLCUDE_RB {
			get {
				return RC.GetStr("WO_UI_MUST_INLCUDE_RB");
			}
		}
		
		/// <summary>
		/// 	<para>The Default Name field cannot be blank or empty.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_NAME_CANNOT_BE_BLANK {
			get {
				return RC.GetStr("WO_UI_NAME_CANNOT_BE_BLANK");
			}
		}
		
		/// <summary>
		/// 	<para>'{0}' is already in
		/// use.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_NAME_IS_USED(
				[Core.Sys.NotNull] object arg0) {
			// arg0 is the name already in use, shown inside quotes.
			string str = "WO_UI_NAME_IS_USED";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>No Price List was selected.
		/// 
		/// Market Condition not updated.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_NO_MRKT_COND_WARN {
			get {
				return RC.GetStr("WO_UI_NO_MRKT_COND_WARN");
			}
		}
		
		/// <summary>
		/// 	<para>0</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_NO_ROOMS_CODE {
			// This value is also read from the catalog, not fixed in code. Comparisons against it
			// follow whatever the catalog holds.
			get {
				return RC.GetStr("WO_UI_NO_ROOMS_CODE");
			}
		}
		
		/// <summary>
		/// 	<para>Non-O&amp;P</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_NON_O_AND_P {
			get {
				return RC.GetStr("WO_UI_NON_O_AND_P");
			}
		}
		
		/// <summary>
		/// 	<para>'{0}' could not be found.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_NOT_FOUND(
				[Core.Sys.NotNull] object arg0) {
			// arg0 is the missing name, shown inside quotes.
			string str = "WO_UI_NOT_FOUND";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>Code:</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_NOTE_CODE_LBL {
			get {
				return RC.GetStr("WO_UI_NOTE_CODE_LBL");
			}
		}
		
		/// <summary>
		/// There is no summary, but this one takes a single value for {0}, like the other note-load
		/// errors.
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_NOTE_PAGE_ERR_LOAD_NOTE(
				[Core.Sys.NotNull] object arg0) {
			string str = "WO_UI_NOTE_PAGE_ERR_LOAD_NOTE";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>Unable to save default note {0}.
		/// Press OK to return to edit notes screen.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_NOTE_PAGE_ERR_SAVE_DEF_NOTE(
				[Core.Sys.NotNull] object arg0) {
			string str = "WO_UI_NOTE_PAGE_ERR_SAVE_DEF_NOTE";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>Notes</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_NOTES {
			get {
				return RC.GetStr("WO_UI_NOTES");
			}
		}
		
		/// <summary>
		/// 	<para>All selected items are already locked.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_NOTHING_TO_SAVE {
			get {
				return RC.GetStr("WO_UI_NOTHING_TO_SAVE");
			}
		}
		
		/// <summary>
		/// 	<para>O&amp;P</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_O_AND_P {
			get {
				return RC.GetStr("WO_UI_O_AND_P");
			}
		}
		
		/// <summary>
		/// 	<para>NO</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_OP_ABLE_OPTION_NO {
			get {
				return RC.GetStr("WO_UI_OP_ABLE_OPTION_NO");
			}
		}
		
		/// <summary>
		/// 	<para>YES</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_OP_ABLE_OPTION_YES {
			get {
				return RC.GetStr("WO_UI_OP_ABLE_OPTION_YES");
			}
		}
		
		/// <summary>
		/// 	<para>One or more of the selected items already contain {0} default notes.
		/// 
		/// Do you want to overwrite their default notes with the current
		/// selection?
		/// 
		/// (Selecting No will keep the current assignments of the default
		/// notes.)</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_OVERWRITE_DEF_CAT_NOTE(
				[Core.Sys.NotNull] object arg0) {
			// arg0 is inserted where the summary shows {0}, just before "default notes".
			string str = "WO_UI_OVERWRITE_DEF_CAT_NOTE";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>One or more of the selected items already contain a specialized note.
		/// 
		/// Do you want to overwrite their notes with the current
		/// selection?
		/// 
		/// (Selecting No will keep the current assignments of the
		/// notes.)</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_OVERWRITE_NOTE {
			get {
				return RC.GetStr("WO_UI_OVERWRITE_NOTE");
			}
		}
		
		/// <summary>
		/// 	<para>Price Notes</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_PRICE_NOTE_EDIT {
			get {
				return RC.GetStr("WO_UI_PRICE_NOTE_EDIT");
			}
		}
		
		/// <summary>
		/// 	<para>The number entered is not a valid amount.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_PRICE_NOTE_EDIT_AMOUNT_INVALID {
			get {
				return RC.GetStr("WO_UI_PRICE_NOTE_EDIT_AMOUNT_INVALID");
			}
		}
		
		/// <summary>
		/// 	<para>Remove Price Note?</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_PRICE_NOTE_REMOVE {
			get {
				return RC.GetStr("WO_UI_PRICE_NOTE_REMOVE");
			}
		}
		
		/// <summary>
		/// 	<para>Remove Price Notes?</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_PRICE_NOTE_REMOVE_LUMP_SUM {
			get {
				return RC.GetStr("WO_UI_PRICE_NOTE_REMOVE_LUMP_SUM");
			}
		}
		
		/// <summary>
		/// 	<para>PRINT</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_PRINT {
			get {
				return RC.GetStr("WO_UI_PRINT");
			}
		}
		
		/// <summary>
		/// 	<para>+% MM</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_PRINT_MM_ITEMS {
			get {
				return RC.GetStr("WO_UI_PRINT_MM_ITEMS");
			}
		}
		
		/// <summary>
		/// 	<para>+% O&amp;P</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_PRINT_NON_MM_ITEMS {
			get {
				return RC.GetStr("WO_UI_PRINT_NON_MM_ITEMS");
			}
		}
		
		/// <summary>
		/// 	<para>Remove Lump Sum?</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_REMOVE_LUMP_SUM {
			get {
				return RC.GetStr("WO_UI_REMOVE_LUMP_SUM");
			}
		}
		
		/// <summary>
		/// 	<para>This will reset any manual changes made to line item prices and update prices from the
		/// selected price list.
		/// 
		/// Are you sure you want to continue?</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_RESET_PRICES_FROM_PL_PROMPT {
			get {
				return RC.GetStr("WO_UI_RESET_PRICES_FROM_PL_PROMPT");
			}
		}
		
		/// <summary>
		/// 	<para>ROOM NOTES</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_ROOM_NOTES_TITLE {
			get {
				return RC.GetStr("WO_UI_ROOM_NOTES_TITLE");
			}
		}
		
		/// <summary>
		/// 	<para>Assign {0} to selected items?
		/// 
		/// Yes - Assign note code {0} to selected items.
		/// No - Do not assign this note.
		/// Cancel - Do not save this note and do not assign it.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_SAVE_CAT_NOTE(
				[Core.Sys.NotNull] object arg0) {
			// One argument serves every {0} in the summary text, which uses it twice. A single
			// value fills both places.
			string str = "WO_UI_SAVE_CAT_NOTE";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>the currently selected category is not available.
		/// 
		/// Your changes cannot be saved.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_SAVE_CHANGES_TO_DEFAULTS {
			get {
				return RC.GetStr("WO_UI_SAVE_CHANGES_TO_DEFAULTS");
			}
		}
		
		/// <summary>
		/// 	<para>
		/// The note was saved with changes that are not assigned to an INTNET item. It will be necessary
		/// to select the item {0} to assign the note.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_SAVE_CHANGES_TO_NOTE(
				[Core.Sys.NotNull] object arg0) {
			// arg0 identifies the item the user must select to assign the note.
			string str = "WO_UI_SAVE_CHANGES_TO_NOTE";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>Failed to update line item.  {0}
		/// Data will not be saved.
		/// Please contact your system administrator.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_SAVE_ERROR(
				[Core.Sys.NotNull] object arg0) {
			// arg0 is placed after the first sentence, and the fixed lines follow it.
			string str = "WO_UI_SAVE_ERROR";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>Note {0} was not saved as it is not to be assigned to the current room or items.</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_SAVE_ROOM_NOTE(
				[Core.Sys.NotNull] object arg0) {
			// arg0 names the note that was not saved.
			string str = "WO_UI_SAVE_ROOM_NOTE";
			object[] args = new object[1];
			args[0] = arg0;
			return RC.GetStr(str, args);
		}
		
		/// <summary>
		/// 	<para>Estimate Attributes</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_SETUP_PAGE {
			get {
				return RC.GetStr("WO_UI_SETUP_PAGE");
			}
		}
		
		/// <summary>
		/// 	<para>Show Default Settings</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_SHOW_DEF_SETTINGS {
			get {
				return RC.GetStr("WO_UI_SHOW_DEF_SETTINGS");
			}
		}
		
		/// <summary>
		/// 	<para>Insurance Company</para>
		/// </summary>
		[Core.Sys.NotNull]
		public static string WO_UI_SL_COL_COMPANY {
			get {
				return RC.GetStr("WO_UI_SL_COL_COMPANY");
			}
		}
	}
}
