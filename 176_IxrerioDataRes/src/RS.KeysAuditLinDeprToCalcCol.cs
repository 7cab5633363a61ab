#pragma warning disable 1591

namespace Ixrerio.Data.Res
{
	using Core.Sys;
	
	public static partial class RS
	{
		/// <summary>
		/// Properties like this one pass a key that matches their own name exactly. The getter
		/// calls RC.GetStr on every access, so reading it twice makes two calls rather than reusing
		/// an earlier result.
		/// </summary>
		[NotNull] public static string AUDIT_LIN_DEPR_TYPE { get { return RC.GetStr("AUDIT_LIN_DEPR_TYPE"); } }
	
		[NotNull] public static string AUDIT_LIN_DESC { get { return RC.GetStr("AUDIT_LIN_DESC"); } }
	
		[NotNull] public static string AUDIT_LIN_ITEM_TYPE { get { return RC.GetStr("AUDIT_LIN_ITEM_TYPE"); } }
	
		[NotNull] public static string AUDIT_LIN_OP { get { return RC.GetStr("AUDIT_LIN_OP"); } }
	
		[NotNull] public static string AUDIT_LIN_PRC_NOTE { get { return RC.GetStr("AUDIT_LIN_PRC_NOTE"); } }
	
		[NotNull] public static string AUDIT_LIN_QTY { get { return RC.GetStr("AUDIT_LIN_QTY"); } }
	
		[NotNull] public static string AUDIT_LIN_REPAIRED_BY { get { return RC.GetStr("AUDIT_LIN_REPAIRED_BY"); } }
	
		[NotNull] public static string AUDIT_LIN_SEL { get { return RC.GetStr("AUDIT_LIN_SEL"); } }
	
		[NotNull] public static string AUDIT_LIN_TAX_STS { get { return RC.GetStr("AUDIT_LIN_TAX_STS"); } }
	
		[NotNull] public static string AUDIT_LIN_UNIT { get { return RC.GetStr("AUDIT_LIN_UNIT"); } }
	
		[NotNull] public static string AUDIT_LIN_UNIT_PRC { get { return RC.GetStr("AUDIT_LIN_UNIT_PRC"); } }
	
		[NotNull] public static string AUDIT_LINE_ITEM { get { return RC.GetStr("AUDIT_LINE_ITEM"); } }
	
		/// <summary>
		/// Methods differ from the properties only by forwarding their arguments. arg0 reaches
		/// RC.GetStr right after the key, with no check, conversion or formatting done in this
		/// class.
		/// </summary>
		[NotNull] public static string AUDIT_MACRO(
			[NotNull]object arg0
		)
		{
			return RC.GetStr("AUDIT_MACRO", arg0);
		}
	
		[NotNull] public static string AUDIT_MAKE_SCENARIO_PERMANENT(
			[NotNull]object arg0
		)
		{
			return RC.GetStr("AUDIT_MAKE_SCENARIO_PERMANENT", arg0);
		}
	
		[NotNull] public static string AUDIT_MARGIN { get { return RC.GetStr("AUDIT_MARGIN"); } }
	
		[NotNull] public static string AUDIT_MARKUP { get { return RC.GetStr("AUDIT_MARKUP"); } }
	
		/// <summary>
		/// Both values are typed object and passed in declaration order. A call site that swaps
		/// them changes what RC.GetStr receives, and nothing here would notice.
		/// </summary>
		[NotNull] public static string AUDIT_MAX_DEPR_CHANGED_FROM_TO(
			[NotNull]object arg0, [NotNull]object arg1
		)
		{
			return RC.GetStr("AUDIT_MAX_DEPR_CHANGED_FROM_TO", arg0, arg1);
		}
	
		[NotNull] public static string AUDIT_NEW_PROJ_FROM_MERGE { get { return RC.GetStr("AUDIT_NEW_PROJ_FROM_MERGE"); } }
	
		[NotNull] public static string AUDIT_NO_CHECKPOINT_PL { get { return RC.GetStr("AUDIT_NO_CHECKPOINT_PL"); } }
	
		[NotNull] public static string AUDIT_NO_PL { get { return RC.GetStr("AUDIT_NO_PL"); } }
	
		[NotNull] public static string AUDIT_NO_STATUS { get { return RC.GetStr("AUDIT_NO_STATUS"); } }
	
		[NotNull] public static string AUDIT_NOT_COMPLETED { get { return RC.GetStr("AUDIT_NOT_COMPLETED"); } }
	
		[NotNull] public static string AUDIT_OVERHEAD { get { return RC.GetStr("AUDIT_OVERHEAD"); } }
	
		[NotNull] public static string AUDIT_OVERHEAD_SF { get { return RC.GetStr("AUDIT_OVERHEAD_SF"); } }
	
		[NotNull] public static string AUDIT_PASTE { get { return RC.GetStr("AUDIT_PASTE"); } }
	
		[NotNull] public static string AUDIT_PASTE_GROUPINGS(
			[NotNull]object arg0, [NotNull]object arg1
		)
		{
			return RC.GetStr("AUDIT_PASTE_GROUPINGS", arg0, arg1);
		}
	
		/// <summary>
		/// This is the three-argument form: arg0, arg1 and arg2 are handed to RC.GetStr in that
		/// order after the key.
		/// </summary>
		[NotNull] public static string AUDIT_PASTE_ITEMS(
			[NotNull]object arg0, [NotNull]object arg1, [NotNull]object arg2
		)
		{
			return RC.GetStr("AUDIT_PASTE_ITEMS", arg0, arg1, arg2);
		}
	
		[NotNull] public static string AUDIT_PASTE_SPECIFIC(
			[NotNull]object arg0
		)
		{
			return RC.GetStr("AUDIT_PASTE_SPECIFIC", arg0);
		}
	
		[NotNull] public static string AUDIT_PENDED { get { return RC.GetStr("AUDIT_PENDED"); } }
	
		[NotNull] public static string AUDIT_PERMIT_AMT { get { return RC.GetStr("AUDIT_PERMIT_AMT"); } }
	
		[NotNull] public static string AUDIT_PL { get { return RC.GetStr("AUDIT_PL"); } }
	
		[NotNull] public static string AUDIT_POLICY_NUMBER { get { return RC.GetStr("AUDIT_POLICY_NUMBER"); } }
	
		/// <summary>
		/// This method takes one argument and uses the key ending in COMPLETE. The property two
		/// members below uses COMPLETED and takes none. The two keys differ by one letter, so
		/// picking the wrong member silently sends a different key.
		/// </summary>
		[NotNull] public static string AUDIT_PRICING_TASK_COMPLETE(
			[NotNull]object arg0
		)
		{
			return RC.GetStr("AUDIT_PRICING_TASK_COMPLETE", arg0);
		}
	
		[NotNull] public static string AUDIT_PRICING_TASK_COMPLETED { get { return RC.GetStr("AUDIT_PRICING_TASK_COMPLETED"); } }
	
		[NotNull] public static string AUDIT_PRICING_TASK_CREATED { get { return RC.GetStr("AUDIT_PRICING_TASK_CREATED"); } }
	
		[NotNull] public static string AUDIT_PRICING_TASK_ITEMS_ADDED_BY(
			[NotNull]object arg0, [NotNull]object arg1
		)
		{
			return RC.GetStr("AUDIT_PRICING_TASK_ITEMS_ADDED_BY", arg0, arg1);
		}
	
		[NotNull] public static string AUDIT_PRICING_TASK_ITEMS_ASSIGNED_TO(
			[NotNull]object arg0, [NotNull]object arg1
		)
		{
			return RC.GetStr("AUDIT_PRICING_TASK_ITEMS_ASSIGNED_TO", arg0, arg1);
		}
	
		[NotNull] public static string AUDIT_PRICING_TASK_ITEMS_PRICED_BY(
			[NotNull]object arg0, [NotNull]object arg1
		)
		{
			return RC.GetStr("AUDIT_PRICING_TASK_ITEMS_PRICED_BY", arg0, arg1);
		}
	
		[NotNull] public static string AUDIT_PRICING_TASK_ITEMS_RECLAIMED_FROM(
			[NotNull]object arg0, [NotNull]object arg1
		)
		{
			return RC.GetStr("AUDIT_PRICING_TASK_ITEMS_RECLAIMED_FROM", arg0, arg1);
		}
	
		[NotNull] public static string AUDIT_PRICING_TASK_RECLAIMED { get { return RC.GetStr("AUDIT_PRICING_TASK_RECLAIMED"); } }
	
		/// <summary>
		/// This method and the three after it each take one argument but pass different literals.
		/// RC.GetStr therefore receives a distinct key from each, even though their shape is
		/// identical.
		/// </summary>
		[NotNull] public static string AUDIT_PRINT(
			[NotNull]object arg0
		)
		{
			return RC.GetStr("AUDIT_PRINT", arg0);
		}
	
		[NotNull] public static string AUDIT_PRINT_DUTCH(
			[NotNull]object arg0
		)
		{
			return RC.GetStr("AUDIT_PRINT_DUTCH", arg0);
		}
	
		[NotNull] public static string AUDIT_PRINT_FRENCH(
			[NotNull]object arg0
		)
		{
			return RC.GetStr("AUDIT_PRINT_FRENCH", arg0);
		}
	
		[NotNull] public static string AUDIT_PRINT_SPANISH(
			[NotNull]object arg0
		)
		{
			return RC.GetStr("AUDIT_PRINT_SPANISH", arg0);
		}
	
		[NotNull] public static string AUDIT_PROFIT { get { return RC.GetStr("AUDIT_PROFIT"); } }
	
		[NotNull] public static string AUDIT_PROFIT_SF { get { return RC.GetStr("AUDIT_PROFIT_SF"); } }
	
		[NotNull] public static string AUDIT_REASSIGNED { get { return RC.GetStr("AUDIT_REASSIGNED"); } }
	
		[NotNull] public static string AUDIT_REP_BY_DEFAULT { get { return RC.GetStr("AUDIT_REP_BY_DEFAULT"); } }
	
		[NotNull] public static string AUDIT_REPRICE(
			[NotNull]object arg0
		)
		{
			return RC.GetStr("AUDIT_REPRICE", arg0);
		}
	
		[NotNull] public static string AUDIT_RESET_PAYMENTS { get { return RC.GetStr("AUDIT_RESET_PAYMENTS"); } }
	
		[NotNull] public static string AUDIT_RESTORE_FROM_CRASH { get { return RC.GetStr("AUDIT_RESTORE_FROM_CRASH"); } }
	
		[NotNull] public static string AUDIT_RETRIEVE_SCOPE(
			[NotNull]object arg0, [NotNull]object arg1
		)
		{
			return RC.GetStr("AUDIT_RETRIEVE_SCOPE", arg0, arg1);
		}
	
		[NotNull] public static string AUDIT_SALES_TAX_CHANGED { get { return RC.GetStr("AUDIT_SALES_TAX_CHANGED"); } }
	
		[NotNull] public static string AUDIT_SALVAGE_OPT { get { return RC.GetStr("AUDIT_SALVAGE_OPT"); } }
	
		[NotNull] public static string AUDIT_SALVAGE_RET { get { return RC.GetStr("AUDIT_SALVAGE_RET"); } }
	
		[NotNull] public static string AUDIT_SAVE_AND_SEND(
			[NotNull]object arg0
		)
		{
			return RC.GetStr("AUDIT_SAVE_AND_SEND", arg0);
		}
	
		/// <summary>
		/// The two save keys differ only in W versus WO. Both are plain properties, so nothing in
		/// their signatures distinguishes them at a call site.
		/// </summary>
		[NotNull] public static string AUDIT_SAVE_W_CHANGE { get { return RC.GetStr("AUDIT_SAVE_W_CHANGE"); } }
	
		[NotNull] public static string AUDIT_SAVE_WO_CHANGE { get { return RC.GetStr("AUDIT_SAVE_WO_CHANGE"); } }
	
		[NotNull] public static string AUDIT_SAVEAS { get { return RC.GetStr("AUDIT_SAVEAS"); } }
	
		[NotNull] public static string AUDIT_SET_TO(
			[NotNull]object arg0, [NotNull]object arg1
		)
		{
			return RC.GetStr("AUDIT_SET_TO", arg0, arg1);
		}
	
		[NotNull] public static string AUDIT_SIGNATURE_CAPTURED(
			[NotNull]object arg0
		)
		{
			return RC.GetStr("AUDIT_SIGNATURE_CAPTURED", arg0);
		}
	
		[NotNull] public static string AUDIT_SKETCH_ELECTRICAL_WIZ { get { return RC.GetStr("AUDIT_SKETCH_ELECTRICAL_WIZ"); } }
	
		[NotNull] public static string AUDIT_SKETCH_FRAMING { get { return RC.GetStr("AUDIT_SKETCH_FRAMING"); } }
	
		[NotNull] public static string AUDIT_SKETCH_HVAC_WIZ { get { return RC.GetStr("AUDIT_SKETCH_HVAC_WIZ"); } }
	
		[NotNull] public static string AUDIT_SKETCH_INSULATION_WIZ { get { return RC.GetStr("AUDIT_SKETCH_INSULATION_WIZ"); } }
	
		[NotNull] public static string AUDIT_SKETCH_PLUMBING_WIZ { get { return RC.GetStr("AUDIT_SKETCH_PLUMBING_WIZ"); } }
	
		[NotNull] public static string AUDIT_SKETCH_TEMPLATE_IMPORT { get { return RC.GetStr("AUDIT_SKETCH_TEMPLATE_IMPORT"); } }
	
		[NotNull] public static string AUDIT_SKETCH_THIRD_PARTY_ROOF { get { return RC.GetStr("AUDIT_SKETCH_THIRD_PARTY_ROOF"); } }
	
		[NotNull] public static string AUDIT_SUBMIT_PAYMENT(
			[NotNull]object arg0, [NotNull]object arg1
		)
		{
			return RC.GetStr("AUDIT_SUBMIT_PAYMENT", arg0, arg1);
		}
	
		[NotNull] public static string AUDIT_SUBMITTED_CHANGED { get { return RC.GetStr("AUDIT_SUBMITTED_CHANGED"); } }
	
		/// <summary>
		/// Three objects are forwarded here as well, and their order is the only thing tying each
		/// one to its place in the key's text.
		/// </summary>
		[NotNull] public static string AUDIT_SUPPORTING_EVENT_PERCENT_CHANGED(
			[NotNull]object arg0, [NotNull]object arg1, [NotNull]object arg2
		)
		{
			return RC.GetStr("AUDIT_SUPPORTING_EVENT_PERCENT_CHANGED", arg0, arg1, arg2);
		}
	
		[NotNull] public static string AUDIT_TOL { get { return RC.GetStr("AUDIT_TOL"); } }
	
		[NotNull] public static string AUDIT_TYPE_OF_ESTIMATE { get { return RC.GetStr("AUDIT_TYPE_OF_ESTIMATE"); } }
	
		[NotNull] public static string AUDIT_UPLOADED { get { return RC.GetStr("AUDIT_UPLOADED"); } }
	
		/// <summary>
		/// This is another three-argument key. The order arg0, arg1, arg2 at the call site is
		/// exactly the order RC.GetStr sees.
		/// </summary>
		[NotNull] public static string AUDIT_VOID_PAYMENT(
			[NotNull]object arg0, [NotNull]object arg1, [NotNull]object arg2
		)
		{
			return RC.GetStr("AUDIT_VOID_PAYMENT", arg0, arg1, arg2);
		}
	
		[NotNull] public static string AUDIT_VOIDS_CHANGED { get { return RC.GetStr("AUDIT_VOIDS_CHANGED"); } }
	
		[NotNull] public static string AUTO_LOADING_COMBINED_ITEMS { get { return RC.GetStr("AUTO_LOADING_COMBINED_ITEMS"); } }
	
		[NotNull] public static string AUTO_LOADING_ITEMS { get { return RC.GetStr("AUTO_LOADING_ITEMS"); } }
	
		[NotNull] public static string AUTO_LOADING_VENDOR_ITEMS { get { return RC.GetStr("AUTO_LOADING_VENDOR_ITEMS"); } }
	
		[NotNull] public static string AUTO_UPLOAD_REMOTE_PATH_INVALID { get { return RC.GetStr("AUTO_UPLOAD_REMOTE_PATH_INVALID"); } }
	
		[NotNull] public static string AUTOMATIC_UPLOAD { get { return RC.GetStr("AUTOMATIC_UPLOAD"); } }
	
		[NotNull] public static string AVAILABLE_LICENSES_EXCEEDED { get { return RC.GetStr("AVAILABLE_LICENSES_EXCEEDED"); } }
	
		[NotNull] public static string AVAILABLE_SERVICE_PACK_UPDATES { get { return RC.GetStr("AVAILABLE_SERVICE_PACK_UPDATES"); } }
	
		[NotNull] public static string AVAILABLE_UPDATE { get { return RC.GetStr("AVAILABLE_UPDATE"); } }
	
		[NotNull] public static string AVAILABLE_UPDATES { get { return RC.GetStr("AVAILABLE_UPDATES"); } }
	
		[NotNull] public static string AVERAGE_GRADE { get { return RC.GetStr("AVERAGE_GRADE"); } }
	
		/// <summary>
		/// From here on, some member names differ from their keys. The name drops the quotes and
		/// braces around a placeholder and spells '.' as DOT, so the key
		/// BACKUP_'{0}'_ALREADY_EXISTS_IN_SPECIFIED_LOCATION. yields this name. A search for a key
		/// by member name can miss, and renaming the method leaves the key unchanged.
		/// </summary>
		[NotNull] public static string BACKUP_0_ALREADY_EXISTS_IN_SPECIFIED_LOCATIONDOT(
			[NotNull]object arg0
		)
		{
			// The literal, not the method name, is what RC.GetStr receives. It contains one
			// placeholder, {0}, which matches the single argument.
			return RC.GetStr("BACKUP_'{0}'_ALREADY_EXISTS_IN_SPECIFIED_LOCATION.", arg0);
		}
	
		[NotNull] public static string BACKUP_DATA { get { return RC.GetStr("BACKUP_DATA"); } }
	
		[NotNull] public static string BACKUP_DATABASE { get { return RC.GetStr("BACKUP_DATABASE"); } }
	
		/// <summary>
		/// In the name, COLON stands for ':' and the trailing 01 for the adjacent placeholders
		/// {0}{1} in the key. That is why two arguments are taken.
		/// </summary>
		[NotNull] public static string BACKUP_FAILEDCOLON01(
			[NotNull]object arg0, [NotNull]object arg1
		)
		{
			return RC.GetStr("BACKUP_FAILED:{0}{1}", arg0, arg1);
		}
	
		/// <summary>
		/// Traced against its key, this name drops the quotes and braces, so '{0}' becomes 0. The
		/// sequence LOCATION.{1}YOU becomes LOCATIONDOT1YOU. The comma in IT,_OR becomes an
		/// underscore, giving IT__OR. {1}{1} becomes 11, and the closing '?' is dropped.
		/// </summary>
		[NotNull] public static string BACKUP_FILE_0_ALREADY_EXISTS_IN_SPECIFIED_LOCATIONDOT1YOU_MAY_OVERWRITE_IT__OR_CHOOSE_A_NEW_LOCATIONDOT11WOULD_YOU_LIKE_TO_OVERWRITE_IT(
			[NotNull]object arg0, [NotNull]object arg1
		)
		{
			// The key text has four placeholders, with {0} once and {1} three times. The method
			// still takes only two arguments, arg0 for {0} and arg1 for every {1}.
			return RC.GetStr("BACKUP_FILE_'{0}'_ALREADY_EXISTS_IN_SPECIFIED_LOCATION.{1}YOU_MAY_OVERWRITE_IT,_OR_CHOOSE_A_NEW_LOCATION.{1}{1}WOULD_YOU_LIKE_TO_OVERWRITE_IT?", arg0, arg1);
		}
	
		/// <summary>
		/// The same spelling rules apply: quotes and braces around {0} are dropped, and the final
		/// '.' appears as DOT. One placeholder means one argument.
		/// </summary>
		[NotNull] public static string BACKUP_FILE_0_NOT_FOUND_IN_SPECIFIED_LOCATIONDOT(
			[NotNull]object arg0
		)
		{
			return RC.GetStr("BACKUP_FILE_'{0}'_NOT_FOUND_IN_SPECIFIED_LOCATION.", arg0);
		}
	
		[NotNull] public static string BACKUP_FOUND { get { return RC.GetStr("BACKUP_FOUND"); } }
	
		[NotNull] public static string BACKUP_PATH_HAS_NOT_BEEN_SPECIFIED { get { return RC.GetStr("BACKUP_PATH_HAS_NOT_BEEN_SPECIFIED"); } }
	
		[NotNull] public static string BACKUP_PRICELIST { get { return RC.GetStr("BACKUP_PRICELIST"); } }
	
		[NotNull] public static string BACKUP_REGISTRY { get { return RC.GetStr("BACKUP_REGISTRY"); } }
	
		[NotNull] public static string BACKUP_SUCCESSFUL { get { return RC.GetStr("BACKUP_SUCCESSFUL"); } }
	
		/// <summary>
		/// Both placeholders sit inside quotes in the key, and the name keeps only their digits.
		/// arg0 is passed first, matching {0}, and arg1 second, matching {1}.
		/// </summary>
		[NotNull] public static string BACKUP_VERSION_0_DOES_NOT_MATCH_APPLICATION_VERSION_1(
			[NotNull]object arg0, [NotNull]object arg1
		)
		{
			return RC.GetStr("BACKUP_VERSION_'{0}'_DOES_NOT_MATCH_APPLICATION_VERSION_'{1}'", arg0, arg1);
		}
	
		[NotNull] public static string BACKUP_VERSION_INFO { get { return RC.GetStr("BACKUP_VERSION_INFO"); } }
	
		/// <summary>
		/// The name spells the key's ':' as COLON and keeps the underscore after it, so
		/// BACKUP_VERSION_INFO:_COMPLETE becomes INFOCOLON_COMPLETE. BACKUP_VERSION_INFO just above
		/// is a separate key with its own literal.
		/// </summary>
		[NotNull] public static string BACKUP_VERSION_INFOCOLON_COMPLETE { get { return RC.GetStr("BACKUP_VERSION_INFO:_COMPLETE"); } }
	
		/// <summary>
		/// This key takes two objects, forwarded as arg0 then arg1, and its literal is identical to
		/// the member name.
		/// </summary>
		[NotNull] public static string BAD_ITEM_OBJ_NAME(
			[NotNull]object arg0, [NotNull]object arg1
		)
		{
			return RC.GetStr("BAD_ITEM_OBJ_NAME", arg0, arg1);
		}
	
		[NotNull] public static string BAD_ITEM_SELECTED { get { return RC.GetStr("BAD_ITEM_SELECTED"); } }
	
		[NotNull] public static string BALUSTER { get { return RC.GetStr("BALUSTER"); } }
	
		[NotNull] public static string BALUSTER_SPACING { get { return RC.GetStr("BALUSTER_SPACING"); } }
	
		[NotNull] public static string BALUSTERS { get { return RC.GetStr("BALUSTERS"); } }
	
		[NotNull] public static string BASE_GRID_CONTROL_ITEM_ACTIVITY_COLUMN_HEADER { get { return RC.GetStr("BASE_GRID_CONTROL_ITEM_ACTIVITY_COLUMN_HEADER"); } }
	
		[NotNull] public static string BASEMENT { get { return RC.GetStr("BASEMENT"); } }
	
		[NotNull] public static string BASEMENT_LEAKAGE { get { return RC.GetStr("BASEMENT_LEAKAGE"); } }
	
		[NotNull] public static string BASIC_SCENARIO { get { return RC.GetStr("BASIC_SCENARIO"); } }
	
		[NotNull] public static string BEARING { get { return RC.GetStr("BEARING"); } }
	
		[NotNull] public static string BEST_PRACTICES_ESTIMATE { get { return RC.GetStr("BEST_PRACTICES_ESTIMATE"); } }
	
		[NotNull] public static string BILLING { get { return RC.GetStr("BILLING"); } }
	
		[NotNull] public static string BILLING_SHEET { get { return RC.GetStr("BILLING_SHEET"); } }
	
		[NotNull] public static string BLACKBERRY { get { return RC.GetStr("BLACKBERRY"); } }
	
		[NotNull] public static string BLANK_WO { get { return RC.GetStr("BLANK_WO"); } }
	
		[NotNull] public static string BOTTOM { get { return RC.GetStr("BOTTOM"); } }
	
		[NotNull] public static string BREAK_CHECKED_OUT_STATUS { get { return RC.GetStr("BREAK_CHECKED_OUT_STATUS"); } }
	
		/// <summary>
		/// Three objects are forwarded, while BREAK_CHECKED_OUT_STATUS just above is a separate,
		/// argument-free key.
		/// </summary>
		[NotNull] public static string BREAK_CHECKED_OUT_STATUS_QUESTION(
			[NotNull]object arg0, [NotNull]object arg1, [NotNull]object arg2
		)
		{
			return RC.GetStr("BREAK_CHECKED_OUT_STATUS_QUESTION", arg0, arg1, arg2);
		}
	
		[NotNull] public static string BRICK_OR_STONE { get { return RC.GetStr("BRICK_OR_STONE"); } }
	
		[NotNull] public static string BSC_FACTORED_IN { get { return RC.GetStr("BSC_FACTORED_IN"); } }
	
		[NotNull] public static string BSC_LIST { get { return RC.GetStr("BSC_LIST"); } }
	
		[NotNull] public static string BUILDING_HEADER { get { return RC.GetStr("BUILDING_HEADER"); } }
	
		[NotNull] public static string BUILDING_WORKSHEET { get { return RC.GetStr("BUILDING_WORKSHEET"); } }
	
		[NotNull] public static string BUNDLES_PER_SQUARE_LABEL { get { return RC.GetStr("BUNDLES_PER_SQUARE_LABEL"); } }
	
		[NotNull] public static string BUSI_AGENT { get { return RC.GetStr("BUSI_AGENT"); } }
	
		[NotNull] public static string BUSI_CLAIM_REP { get { return RC.GetStr("BUSI_CLAIM_REP"); } }
	
		[NotNull] public static string BUSI_CLAIMANT { get { return RC.GetStr("BUSI_CLAIMANT"); } }
	
		[NotNull] public static string BUSI_CONTRACTOR { get { return RC.GetStr("BUSI_CONTRACTOR"); } }
	
		[NotNull] public static string BUSI_ESTIMATOR { get { return RC.GetStr("BUSI_ESTIMATOR"); } }
	
		[NotNull] public static string BUSI_INSURER { get { return RC.GetStr("BUSI_INSURER"); } }
	
		[NotNull] public static string BUSI_REFERENCE { get { return RC.GetStr("BUSI_REFERENCE"); } }
	
		[NotNull] public static string BUSINESS { get { return RC.GetStr("BUSINESS"); } }
	
		/// <summary>
		/// The key is passed exactly as the name spells it, together with its two arguments in
		/// order.
		/// </summary>
		[NotNull] public static string BXACT_PL_USED_RO(
			[NotNull]object arg0, [NotNull]object arg1
		)
		{
			return RC.GetStr("BXACT_PL_USED_RO", arg0, arg1);
		}
	
		/// <summary>
		/// This key is a single letter, and the literal matches the member name. C_DESC below is
		/// its own literal passed to RC.GetStr, unrelated to this one as far as this code shows.
		/// </summary>
		[NotNull] public static string C { get { return RC.GetStr("C"); } }
	
		[NotNull] public static string C_DESC { get { return RC.GetStr("C_DESC"); } }
	
		/// <summary>
		/// This is the last member in this part of RS. Like every member above it, it returns the
		/// result of RC.GetStr for its literal and keeps nothing between calls.
		/// </summary>
		[NotNull] public static string CALC_COL { get { return RC.GetStr("CALC_COL"); } }
	
	}
	
}
#pragma warning restore 1591
