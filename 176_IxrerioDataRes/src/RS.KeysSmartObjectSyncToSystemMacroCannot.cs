/*
 * Exposes a fixed set of strings through static members of RS, each of which makes a single call
 * to RC.GetStr with a key equal to the member's own name. Entries that need no values are
 * getter-only properties. Entries that need values are methods that pass one, two or four object
 * arguments, in order, after the key. RS has no fields and caches nothing, so every property read
 * or method call runs RC.GetStr again, and members can be used in any order.
 */
namespace Ixrerio.Data.Res
{
	using Core.Sys;

	/// <summary>
	///  user messages and other strings used in Data assembly
	/// </summary>
	public static partial class RS
	{
	
		/// <summary>
		/// Every getter-only property in this class has this shape: no backing field, and the
		/// literal passed to RC.GetStr is the property name itself. Renaming the property does not
		/// change the literal, so the two must be edited together to keep the key and the name
		/// matching.
		/// </summary>
		[NotNull]
		public static string SMART_OBJECT_SYNC
		{
			get
			{
				// The result is exactly what RC.GetStr returns for this key. RS adds no
				// formatting, trimming, fallback or caching, so two reads make two separate calls.
				return RC.GetStr("SMART_OBJECT_SYNC");
			} // SMART_OBJECT_SYNC
		}
	
	
		[NotNull]
		public static string SMOBJ_ACCEPT_ABORTED
		{
			get
			{
				return RC.GetStr("SMOBJ_ACCEPT_ABORTED");
			} // SMOBJ_ACCEPT_ABORTED
		}
	
	
		/// <summary>
		/// Entries that take values are methods rather than properties. Here two objects follow the
		/// key in declaration order, so SMOBJ_ACCEPT_WILL_CHANGE_STATUS(x, y) becomes
		/// RC.GetStr("SMOBJ_ACCEPT_WILL_CHANGE_STATUS", x, y). Swapping x and y at a call site
		/// swaps what RC.GetStr receives as its first and second value.
		/// </summary>
		[NotNull]
		public static string SMOBJ_ACCEPT_WILL_CHANGE_STATUS( [NotNull] object arg0,  [NotNull] object arg1)
		{
			// The NotNull markings on the parameters are not checked here. Both values are passed
			// on exactly as received, so what happens with a null is decided inside RC.GetStr, not
			// in RS.
			return RC.GetStr("SMOBJ_ACCEPT_WILL_CHANGE_STATUS", arg0, arg1);
		} // SMOBJ_ACCEPT_WILL_CHANGE_STATUS
	
	
		[NotNull]
		public static string SMOBJ_ADDITIONAL_INFO
		{
			get
			{
				return RC.GetStr("SMOBJ_ADDITIONAL_INFO");
			} // SMOBJ_ADDITIONAL_INFO
		}
	
	
		/// <summary>
		/// Two-argument entry, like SMOBJ_ACCEPT_WILL_CHANGE_STATUS. The parameters are typed
		/// object, so any value, including a boxed number, can be passed without conversion at the
		/// call site.
		/// </summary>
		[NotNull]
		public static string SMOBJ_CANT_ACCEPT_ON_COMPLETED( [NotNull] object arg0,  [NotNull] object arg1)
		{
			return RC.GetStr("SMOBJ_CANT_ACCEPT_ON_COMPLETED", arg0, arg1);
		} // SMOBJ_CANT_ACCEPT_ON_COMPLETED
	
	
		/// <summary>
		/// Single-argument form: only arg0 follows the key, so RC.GetStr receives two arguments in
		/// total.
		/// </summary>
		[NotNull]
		public static string SMOBJ_CONTENTS_SCOPE_IMPORT_ERROR( [NotNull] object arg0)
		{
			return RC.GetStr("SMOBJ_CONTENTS_SCOPE_IMPORT_ERROR", arg0);
		} // SMOBJ_CONTENTS_SCOPE_IMPORT_ERROR
	
	
		/// <summary>
		/// Parameterless sibling of SMOBJ_CONTENTS_SCOPE_IMPORT_ERROR. The two share a prefix but
		/// use separate keys, and nothing in the code links one to the other.
		/// </summary>
		[NotNull]
		public static string SMOBJ_CONTENTS_SCOPE_INVENTORY
		{
			get
			{
				return RC.GetStr("SMOBJ_CONTENTS_SCOPE_INVENTORY");
			} // SMOBJ_CONTENTS_SCOPE_INVENTORY
		}
	
	
		[NotNull]
		public static string SMOBJ_INVENTORY
		{
			get
			{
				return RC.GetStr("SMOBJ_INVENTORY");
			} // SMOBJ_INVENTORY
		}
	
	
		/// <summary>
		/// A caller passes one value. For example, SMOBJ_MGR_FAILED_TO_LOAD_ESTIMATE(name) resolves
		/// to RC.GetStr("SMOBJ_MGR_FAILED_TO_LOAD_ESTIMATE", name).
		/// </summary>
		[NotNull]
		public static string SMOBJ_MGR_FAILED_TO_LOAD_ESTIMATE( [NotNull] object arg0)
		{
			return RC.GetStr("SMOBJ_MGR_FAILED_TO_LOAD_ESTIMATE", arg0);
		} // SMOBJ_MGR_FAILED_TO_LOAD_ESTIMATE
	
	
		/// <summary>
		/// The key literal copies the member name character for character. Editing the spelling of
		/// one without the other makes the method request a different key.
		/// </summary>
		[NotNull]
		public static string SMOBJ_MGR_FILE_ALREDY_EXISTS( [NotNull] object arg0,  [NotNull] object arg1)
		{
			return RC.GetStr("SMOBJ_MGR_FILE_ALREDY_EXISTS", arg0, arg1);
		} // SMOBJ_MGR_FILE_ALREDY_EXISTS
	
	
		/// <summary>
		/// SMOBJ_MGR_OLD_XINFO_FILES and SMOBJ_MGR_RENAME_AS_FOLLOWING are plain properties and are
		/// read without parentheses. The three SMOBJ_MGR_RENAME_..._AS entries after them must be
		/// called with two values.
		/// </summary>
		[NotNull]
		public static string SMOBJ_MGR_OLD_XINFO_FILES
		{
			get
			{
				return RC.GetStr("SMOBJ_MGR_OLD_XINFO_FILES");
			} // SMOBJ_MGR_OLD_XINFO_FILES
		}
	
	
		[NotNull]
		public static string SMOBJ_MGR_RENAME_AS_FOLLOWING
		{
			get
			{
				return RC.GetStr("SMOBJ_MGR_RENAME_AS_FOLLOWING");
			} // SMOBJ_MGR_RENAME_AS_FOLLOWING
		}
	
	
		/// <summary>
		/// The three rename entries differ only in their key. Each takes arg0 then arg1 and passes
		/// them on in that order, so callers supply values in the same order for all three.
		/// </summary>
		[NotNull]
		public static string SMOBJ_MGR_RENAME_ESTIMATE_AS( [NotNull] object arg0,  [NotNull] object arg1)
		{
			return RC.GetStr("SMOBJ_MGR_RENAME_ESTIMATE_AS", arg0, arg1);
		} // SMOBJ_MGR_RENAME_ESTIMATE_AS
	
	
		[NotNull]
		public static string SMOBJ_MGR_RENAME_VALUATION_AS( [NotNull] object arg0,  [NotNull] object arg1)
		{
			return RC.GetStr("SMOBJ_MGR_RENAME_VALUATION_AS", arg0, arg1);
		} // SMOBJ_MGR_RENAME_VALUATION_AS
	
	
		[NotNull]
		public static string SMOBJ_MGR_RENAME_XI_AS( [NotNull] object arg0,  [NotNull] object arg1)
		{
			return RC.GetStr("SMOBJ_MGR_RENAME_XI_AS", arg0, arg1);
		} // SMOBJ_MGR_RENAME_XI_AS
	
	
		/// <summary>
		/// SMOBJ_MGR_TRG_EST_IN_USE and the longer
		/// SMOBJ_MGR_TRG_EST_IN_USE_CLOSE_AND_OPEN_FROM_INBOX below each take a single value and
		/// use distinct keys. Neither calls the other, so the caller chooses which one to use.
		/// </summary>
		[NotNull]
		public static string SMOBJ_MGR_TRG_EST_IN_USE( [NotNull] object arg0)
		{
			return RC.GetStr("SMOBJ_MGR_TRG_EST_IN_USE", arg0);
		} // SMOBJ_MGR_TRG_EST_IN_USE
	
	
		[NotNull]
		public static string SMOBJ_MGR_TRG_EST_IN_USE_CLOSE_AND_OPEN_FROM_INBOX( [NotNull] object arg0)
		{
			return RC.GetStr("SMOBJ_MGR_TRG_EST_IN_USE_CLOSE_AND_OPEN_FROM_INBOX", arg0);
		} // SMOBJ_MGR_TRG_EST_IN_USE_CLOSE_AND_OPEN_FROM_INBOX
	
	
		[NotNull]
		public static string SNAPSHOTS
		{
			get
			{
				return RC.GetStr("SNAPSHOTS");
			} // SNAPSHOTS
		}
	
	
		[NotNull]
		public static string SND_ALTABEX( [NotNull] object arg0)
		{
			return RC.GetStr("SND_ALTABEX", arg0);
		} // SND_ALTABEX
	
	
		/// <summary>
		/// The SOL_ properties from here on are independent getters with one key each. None of them
		/// combines or reuses another, so their order among themselves has no effect at run time.
		/// </summary>
		[NotNull]
		public static string SOL_ACV
		{
			get
			{
				return RC.GetStr("SOL_ACV");
			} // SOL_ACV
		}
	
	
		[NotNull]
		public static string SOL_ACV_LOSS
		{
			get
			{
				return RC.GetStr("SOL_ACV_LOSS");
			} // SOL_ACV_LOSS
		}
	
	
		[NotNull]
		public static string SOL_ADJ_LOSS_AMT
		{
			get
			{
				return RC.GetStr("SOL_ADJ_LOSS_AMT");
			} // SOL_ADJ_LOSS_AMT
		}
	
	
		[NotNull]
		public static string SOL_COMPLIES
		{
			get
			{
				return RC.GetStr("SOL_COMPLIES");
			} // SOL_COMPLIES
		}
	
	
		[NotNull]
		public static string SOL_DOES_NOT_COMPLY
		{
			get
			{
				return RC.GetStr("SOL_DOES_NOT_COMPLY");
			} // SOL_DOES_NOT_COMPLY
		}
	
	
		[NotNull]
		public static string SOL_LESS_COINS
		{
			get
			{
				return RC.GetStr("SOL_LESS_COINS");
			} // SOL_LESS_COINS
		}
	
	
		[NotNull]
		public static string SOL_LESS_DEDUCT_APPLIED
		{
			get
			{
				return RC.GetStr("SOL_LESS_DEDUCT_APPLIED");
			} // SOL_LESS_DEDUCT_APPLIED
		}
	
	
		[NotNull]
		public static string SOL_LESS_DEPREC
		{
			get
			{
				return RC.GetStr("SOL_LESS_DEPREC");
			} // SOL_LESS_DEPREC
		}
	
	
		[NotNull]
		public static string SOL_LESS_DIRECT_REPL
		{
			get
			{
				return RC.GetStr("SOL_LESS_DIRECT_REPL");
			} // SOL_LESS_DIRECT_REPL
		}
	
	
		[NotNull]
		public static string SOL_LESS_NON_REC
		{
			get
			{
				return RC.GetStr("SOL_LESS_NON_REC");
			} // SOL_LESS_NON_REC
		}
	
	
		[NotNull]
		public static string SOL_LESS_PRIOR_PMTS
		{
			get
			{
				return RC.GetStr("SOL_LESS_PRIOR_PMTS");
			} // SOL_LESS_PRIOR_PMTS
		}
	
	
		[NotNull]
		public static string SOL_LESS_SALVAGE
		{
			get
			{
				return RC.GetStr("SOL_LESS_SALVAGE");
			} // SOL_LESS_SALVAGE
		}
	
	
		[NotNull]
		public static string SOL_LESS_SETTLEMENT_FACTOR
		{
			get
			{
				return RC.GetStr("SOL_LESS_SETTLEMENT_FACTOR");
			} // SOL_LESS_SETTLEMENT_FACTOR
		}
	
	
		[NotNull]
		public static string SOL_OVER_LIMITS
		{
			get
			{
				return RC.GetStr("SOL_OVER_LIMITS");
			} // SOL_OVER_LIMITS
		}
	
	
		[NotNull]
		public static string SOL_OWED_FOR_REPLACEMENT
		{
			get
			{
				return RC.GetStr("SOL_OWED_FOR_REPLACEMENT");
			} // SOL_OWED_FOR_REPLACEMENT
		}
	
	
		/// <summary>
		/// Each read calls RC.GetStr again. A caller that uses this text many times, for instance
		/// once per row, can keep the result in a local variable instead of reading the property
		/// each time.
		/// </summary>
		[NotNull]
		public static string SOL_RCV
		{
			get
			{
				return RC.GetStr("SOL_RCV");
			} // SOL_RCV
		}
	
	
		[NotNull]
		public static string SOL_REC_DEPREC
		{
			get
			{
				return RC.GetStr("SOL_REC_DEPREC");
			} // SOL_REC_DEPREC
		}
	
	
		[NotNull]
		public static string SOL_RPS
		{
			get
			{
				return RC.GetStr("SOL_RPS");
			} // SOL_RPS
		}
	
	
		/// <summary>
		/// SOL_SUB_TOTAL and SOL_TOTAL_EST_LOSS are getters like the rest. Nothing in this class
		/// computes a total; it only fetches the text for each key.
		/// </summary>
		[NotNull]
		public static string SOL_SUB_TOTAL
		{
			get
			{
				return RC.GetStr("SOL_SUB_TOTAL");
			} // SOL_SUB_TOTAL
		}
	
	
		[NotNull]
		public static string SOL_TOTAL_EST_LOSS
		{
			get
			{
				return RC.GetStr("SOL_TOTAL_EST_LOSS");
			} // SOL_TOTAL_EST_LOSS
		}
	
	
		/// <summary>
		/// Only one value follows the key. Because the parameter is typed object, a number such as
		/// 3 is boxed before it reaches RC.GetStr.
		/// </summary>
		[NotNull]
		public static string SOME_PROFILES_FOR_OTHER_VERSIONS( [NotNull] object arg0)
		{
			return RC.GetStr("SOME_PROFILES_FOR_OTHER_VERSIONS", arg0);
		} // SOME_PROFILES_FOR_OTHER_VERSIONS
	
	
		[NotNull]
		public static string SORT_BY
		{
			get
			{
				return RC.GetStr("SORT_BY");
			} // SORT_BY
		}
	
	
		[NotNull]
		public static string SPANS_LABEL
		{
			get
			{
				return RC.GetStr("SPANS_LABEL");
			} // SPANS_LABEL
		}
	
	
		[NotNull]
		public static string SPECIFY_AMOUNT
		{
			get
			{
				return RC.GetStr("SPECIFY_AMOUNT");
			} // SPECIFY_AMOUNT
		}
	
	
		[NotNull]
		public static string SPLIT_RR_ITEMS
		{
			get
			{
				return RC.GetStr("SPLIT_RR_ITEMS");
			} // SPLIT_RR_ITEMS
		}
	
	
		[NotNull]
		public static string SPONSOR
		{
			get
			{
				return RC.GetStr("SPONSOR");
			} // SPONSOR
		}
	
	
		[NotNull]
		public static string SPT_LIST
		{
			get
			{
				return RC.GetStr("SPT_LIST");
			} // SPT_LIST
		}
	
	
		[NotNull]
		public static string SQ_FT_ABBREVIATED
		{
			get
			{
				return RC.GetStr("SQ_FT_ABBREVIATED");
			} // SQ_FT_ABBREVIATED
		}
	
	
		[NotNull]
		public static string SQ_YARDS_ABBREVIATED
		{
			get
			{
				return RC.GetStr("SQ_YARDS_ABBREVIATED");
			} // SQ_YARDS_ABBREVIATED
		}
	
	
		[NotNull]
		public static string SQUARE_FEET
		{
			get
			{
				return RC.GetStr("SQUARE_FEET");
			} // SQUARE_FEET
		}
	
	
		/// <summary>
		/// SQUARE_FEET and SQUARE_FEET_LABEL are separate keys. The suffix only makes the key
		/// string different; the code gives it no further meaning.
		/// </summary>
		[NotNull]
		public static string SQUARE_FEET_LABEL
		{
			get
			{
				return RC.GetStr("SQUARE_FEET_LABEL");
			} // SQUARE_FEET_LABEL
		}
	
	
		[NotNull]
		public static string SQUARES_SIDING
		{
			get
			{
				return RC.GetStr("SQUARES_SIDING");
			} // SQUARES_SIDING
		}
	
	
		[NotNull]
		public static string SSO_USERNAME
		{
			get
			{
				return RC.GetStr("SSO_USERNAME");
			} // SSO_USERNAME
		}
	
	
		/// <summary>
		/// The ST_BASE_ group below is six getters that differ only in the key they pass. Adding
		/// another means copying the same getter shape with a new name and a matching literal.
		/// </summary>
		[NotNull]
		public static string ST_BASE_EQU
		{
			get
			{
				return RC.GetStr("ST_BASE_EQU");
			} // ST_BASE_EQU
		}
	
	
		[NotNull]
		public static string ST_BASE_LBR
		{
			get
			{
				return RC.GetStr("ST_BASE_LBR");
			} // ST_BASE_LBR
		}
	
	
		[NotNull]
		public static string ST_BASE_MAT
		{
			get
			{
				return RC.GetStr("ST_BASE_MAT");
			} // ST_BASE_MAT
		}
	
	
		[NotNull]
		public static string ST_BASE_OH
		{
			get
			{
				return RC.GetStr("ST_BASE_OH");
			} // ST_BASE_OH
		}
	
	
		[NotNull]
		public static string ST_BASE_PROF
		{
			get
			{
				return RC.GetStr("ST_BASE_PROF");
			} // ST_BASE_PROF
		}
	
	
		[NotNull]
		public static string ST_BASE_TOTAL
		{
			get
			{
				return RC.GetStr("ST_BASE_TOTAL");
			} // ST_BASE_TOTAL
		}
	
	
		[NotNull]
		public static string ST_EXCESS
		{
			get
			{
				return RC.GetStr("ST_EXCESS");
			} // ST_EXCESS
		}
	
	
		[NotNull]
		public static string ST_FULL
		{
			get
			{
				return RC.GetStr("ST_FULL");
			} // ST_FULL
		}
	
	
		[NotNull]
		public static string ST_FULL_OR_EXCESS
		{
			get
			{
				return RC.GetStr("ST_FULL_OR_EXCESS");
			} // ST_FULL_OR_EXCESS
		}
	
	
		/// <summary>
		/// Like the ST_ group around it, this getter returns text only. No tax or amount is
		/// calculated anywhere in RS.
		/// </summary>
		[NotNull]
		public static string ST_ITMS_TO_TAX
		{
			get
			{
				return RC.GetStr("ST_ITMS_TO_TAX");
			} // ST_ITMS_TO_TAX
		}
	
	
		[NotNull]
		public static string ST_MM_TYPES
		{
			get
			{
				return RC.GetStr("ST_MM_TYPES");
			} // ST_MM_TYPES
		}
	
	
		[NotNull]
		public static string ST_OP_TYPES
		{
			get
			{
				return RC.GetStr("ST_OP_TYPES");
			} // ST_OP_TYPES
		}
	
	
		[NotNull]
		public static string STAIRCASE_REF_WIN_DESCRIPTION
		{
			get
			{
				return RC.GetStr("STAIRCASE_REF_WIN_DESCRIPTION");
			} // STAIRCASE_REF_WIN_DESCRIPTION
		}
	
	
		/// <summary>
		/// STANDARD, STANDARD_GRADE and STANDARD_VIEW are three independent lookups; sharing a
		/// prefix gives them no shared state.
		/// </summary>
		[NotNull]
		public static string STANDARD
		{
			get
			{
				return RC.GetStr("STANDARD");
			} // STANDARD
		}
	
	
		[NotNull]
		public static string STANDARD_GRADE
		{
			get
			{
				return RC.GetStr("STANDARD_GRADE");
			} // STANDARD_GRADE
		}
	
	
		[NotNull]
		public static string STANDARD_VIEW
		{
			get
			{
				return RC.GetStr("STANDARD_VIEW");
			} // STANDARD_VIEW
		}
	
	
		[NotNull]
		public static string START_DATE
		{
			get
			{
				return RC.GetStr("START_DATE");
			} // START_DATE
		}
	
	
		[NotNull]
		public static string STARTING_STEP
		{
			get
			{
				return RC.GetStr("STARTING_STEP");
			} // STARTING_STEP
		}
	
	
		[NotNull]
		public static string SOLVELIO
		{
			get
			{
				return RC.GetStr("SOLVELIO");
			} // SOLVELIO
		}
	
	
		[NotNull]
		public static string SOLVELIO_HELPS
		{
			get
			{
				return RC.GetStr("SOLVELIO_HELPS");
			} // SOLVELIO_HELPS
		}
	
	
		[NotNull]
		public static string STATE_PROV
		{
			get
			{
				return RC.GetStr("STATE_PROV");
			} // STATE_PROV
		}
	
	
		[NotNull]
		public static string STATEMENT
		{
			get
			{
				return RC.GetStr("STATEMENT");
			} // STATEMENT
		}
	
	
		[NotNull]
		public static string STATEMENT_ALREADY_EXIST
		{
			get
			{
				return RC.GetStr("STATEMENT_ALREADY_EXIST");
			} // STATEMENT_ALREADY_EXIST
		}
	
	
		[NotNull]
		public static string STATEMENTS_SYSTEM_USER_STATEMENTS
		{
			get
			{
				return RC.GetStr("STATEMENTS_SYSTEM_USER_STATEMENTS");
			} // STATEMENTS_SYSTEM_USER_STATEMENTS
		}
	
	
		[NotNull]
		public static string STATEMENTS_USER_STATEMENTS
		{
			get
			{
				return RC.GetStr("STATEMENTS_USER_STATEMENTS");
			} // STATEMENTS_USER_STATEMENTS
		}
	
	
		[NotNull]
		public static string STATUS_INDICATOR
		{
			get
			{
				return RC.GetStr("STATUS_INDICATOR");
			} // STATUS_INDICATOR
		}
	
	
		/// <summary>
		/// This is a method because it takes one value, while STATUSBAR_PROFILE just below takes
		/// none. Callers write STATUSBAR_LANGUAGE(x) but read STATUSBAR_PROFILE without
		/// parentheses.
		/// </summary>
		[NotNull]
		public static string STATUSBAR_LANGUAGE( [NotNull] object arg0)
		{
			return RC.GetStr("STATUSBAR_LANGUAGE", arg0);
		} // STATUSBAR_LANGUAGE
	
	
		[NotNull]
		public static string STATUSBAR_PROFILE
		{
			get
			{
				return RC.GetStr("STATUSBAR_PROFILE");
			} // STATUSBAR_PROFILE
		}
	
	
		[NotNull]
		public static string STEEL
		{
			get
			{
				return RC.GetStr("STEEL");
			} // STEEL
		}
	
	
		[NotNull]
		public static string STEEL_AND_GLASS
		{
			get
			{
				return RC.GetStr("STEEL_AND_GLASS");
			} // STEEL_AND_GLASS
		}
	
	
		[NotNull]
		public static string STEP_WIDTH_LABEL
		{
			get
			{
				return RC.GetStr("STEP_WIDTH_LABEL");
			} // STEP_WIDTH_LABEL
		}
	
	
		[NotNull]
		public static string STEP_WIDTH_STAIRS
		{
			get
			{
				return RC.GetStr("STEP_WIDTH_STAIRS");
			} // STEP_WIDTH_STAIRS
		}
	
	
		[NotNull]
		public static string STEPS_LABEL
		{
			get
			{
				return RC.GetStr("STEPS_LABEL");
			} // STEPS_LABEL
		}
	
	
		[NotNull]
		public static string STEPS_STAIRS
		{
			get
			{
				return RC.GetStr("STEPS_STAIRS");
			} // STEPS_STAIRS
		}
	
	
		[NotNull]
		public static string STMT_SL_NONE_ITEM
		{
			get
			{
				return RC.GetStr("STMT_SL_NONE_ITEM");
			} // STMT_SL_NONE_ITEM
		}
	
	
		[NotNull]
		public static string STOCK_HEADER
		{
			get
			{
				return RC.GetStr("STOCK_HEADER");
			} // STOCK_HEADER
		}
	
	
		[NotNull]
		public static string STONE_ADD
		{
			get
			{
				return RC.GetStr("STONE_ADD");
			} // STONE_ADD
		}
	
	
		[NotNull]
		public static string STONE_BRICK_VENEER
		{
			get
			{
				return RC.GetStr("STONE_BRICK_VENEER");
			} // STONE_BRICK_VENEER
		}
	
	
		[NotNull]
		public static string STONE_INFORMATION
		{
			get
			{
				return RC.GetStr("STONE_INFORMATION");
			} // STONE_INFORMATION
		}
	
	
		[NotNull]
		public static string STONE_REMOVE
		{
			get
			{
				return RC.GetStr("STONE_REMOVE");
			} // STONE_REMOVE
		}
	
	
		[NotNull]
		public static string STONE_SETTING
		{
			get
			{
				return RC.GetStr("STONE_SETTING");
			} // STONE_SETTING
		}
	
	
		[NotNull]
		public static string STOP_ALL_SEARCHES_PROMPT
		{
			get
			{
				return RC.GetStr("STOP_ALL_SEARCHES_PROMPT");
			} // STOP_ALL_SEARCHES_PROMPT
		}
	
	
		[NotNull]
		public static string STREET
		{
			get
			{
				return RC.GetStr("STREET");
			} // STREET
		}
	
	
		[NotNull]
		public static string STREET_MSFT
		{
			get
			{
				return RC.GetStr("STREET_MSFT");
			} // STREET_MSFT
		}
	
	
		[NotNull]
		public static string STRINGERS
		{
			get
			{
				return RC.GetStr("STRINGERS");
			} // STRINGERS
		}
	
	
		[NotNull]
		public static string STROKE_COLOR
		{
			get
			{
				return RC.GetStr("STROKE_COLOR");
			} // STROKE_COLOR
		}
	
	
		[NotNull]
		public static string STROKE_COLOR_DESCRIPTION
		{
			get
			{
				return RC.GetStr("STROKE_COLOR_DESCRIPTION");
			} // STROKE_COLOR_DESCRIPTION
		}
	
	
		[NotNull]
		public static string STROKE_THICKNESS
		{
			get
			{
				return RC.GetStr("STROKE_THICKNESS");
			} // STROKE_THICKNESS
		}
	
	
		[NotNull]
		public static string STROKE_THICKNESS_DESCRIPTION
		{
			get
			{
				return RC.GetStr("STROKE_THICKNESS_DESCRIPTION");
			} // STROKE_THICKNESS_DESCRIPTION
		}
	
	
		[NotNull]
		public static string STRUCTURAL
		{
			get
			{
				return RC.GetStr("STRUCTURAL");
			} // STRUCTURAL
		}
	
	
		[NotNull]
		public static string STUCCO
		{
			get
			{
				return RC.GetStr("STUCCO");
			} // STUCCO
		}
	
	
		[NotNull]
		public static string STUD_CENTERS_LABEL
		{
			get
			{
				return RC.GetStr("STUD_CENTERS_LABEL");
			} // STUD_CENTERS_LABEL
		}
	
	
		[NotNull]
		public static string STUD_LENGTH_LABEL
		{
			get
			{
				return RC.GetStr("STUD_LENGTH_LABEL");
			} // STUD_LENGTH_LABEL
		}
	
	
		[NotNull]
		public static string STUD_WIDTH_LABEL
		{
			get
			{
				return RC.GetStr("STUD_WIDTH_LABEL");
			} // STUD_WIDTH_LABEL
		}
	
	
		[NotNull]
		public static string SUBCONTRACTOR
		{
			get
			{
				return RC.GetStr("SUBCONTRACTOR");
			} // SUBCONTRACTOR
		}
	
	
		[NotNull]
		public static string SUBLIMIT
		{
			get
			{
				return RC.GetStr("SUBLIMIT");
			} // SUBLIMIT
		}
	
	
		[NotNull]
		public static string SUBLIMIT_ALREADY_EXISTS
		{
			get
			{
				return RC.GetStr("SUBLIMIT_ALREADY_EXISTS");
			} // SUBLIMIT_ALREADY_EXISTS
		}
	
	
		[NotNull]
		public static string SUBLIMIT_DEL_PT_WARNING
		{
			get
			{
				return RC.GetStr("SUBLIMIT_DEL_PT_WARNING");
			} // SUBLIMIT_DEL_PT_WARNING
		}
	
	
		/// <summary>
		/// The value is passed on unchanged after the key. For example,
		/// SUBLIMIT_DUPLICATE_MACRO_NAME(n) runs RC.GetStr("SUBLIMIT_DUPLICATE_MACRO_NAME", n).
		/// </summary>
		[NotNull]
		public static string SUBLIMIT_DUPLICATE_MACRO_NAME( [NotNull] object arg0)
		{
			return RC.GetStr("SUBLIMIT_DUPLICATE_MACRO_NAME", arg0);
		} // SUBLIMIT_DUPLICATE_MACRO_NAME
	
	
		[NotNull]
		public static string SUBLIMIT_EMPTY_STRING
		{
			get
			{
				return RC.GetStr("SUBLIMIT_EMPTY_STRING");
			} // SUBLIMIT_EMPTY_STRING
		}
	
	
		[NotNull]
		public static string SUBLIMIT_FIRST_LETTER
		{
			get
			{
				return RC.GetStr("SUBLIMIT_FIRST_LETTER");
			} // SUBLIMIT_FIRST_LETTER
		}
	
	
		/// <summary>
		/// SUBLIMIT_EMPTY_STRING and SUBLIMIT_MACRO_EMPTY_NAME both take no values and use
		/// different keys; the code draws no link between them.
		/// </summary>
		[NotNull]
		public static string SUBLIMIT_MACRO_EMPTY_NAME
		{
			get
			{
				return RC.GetStr("SUBLIMIT_MACRO_EMPTY_NAME");
			} // SUBLIMIT_MACRO_EMPTY_NAME
		}
	
	
		[NotNull]
		public static string SUBLIMIT_MACRO_REPLACE_ALL_WARNING
		{
			get
			{
				return RC.GetStr("SUBLIMIT_MACRO_REPLACE_ALL_WARNING");
			} // SUBLIMIT_MACRO_REPLACE_ALL_WARNING
		}
	
	
		[NotNull]
		public static string SUBLIMIT_NO_SELECTED_SUBLIMITS
		{
			get
			{
				return RC.GetStr("SUBLIMIT_NO_SELECTED_SUBLIMITS");
			} // SUBLIMIT_NO_SELECTED_SUBLIMITS
		}
	
	
		/// <summary>
		/// SUBLIMIT_OTHER is a property, and SUBLIMIT_OTHER_STRING further down is a one-argument
		/// method. They pass different keys to RC.GetStr, so reading one never makes the call the
		/// other makes.
		/// </summary>
		[NotNull]
		public static string SUBLIMIT_OTHER
		{
			get
			{
				return RC.GetStr("SUBLIMIT_OTHER");
			} // SUBLIMIT_OTHER
		}
	
	
		[NotNull]
		public static string SUBLIMIT_OTHER_STRING( [NotNull] object arg0)
		{
			return RC.GetStr("SUBLIMIT_OTHER_STRING", arg0);
		} // SUBLIMIT_OTHER_STRING
	
	
		[NotNull]
		public static string SUBLIMIT_SL
		{
			get
			{
				return RC.GetStr("SUBLIMIT_SL");
			} // SUBLIMIT_SL
		}
	
	
		/// <summary>
		/// A single value is passed on after the key SUBLIMIT_SL_ALREADY_USED. Nothing here
		/// compares it with SUBLIMIT_SL or any other member.
		/// </summary>
		[NotNull]
		public static string SUBLIMIT_SL_ALREADY_USED( [NotNull] object arg0)
		{
			return RC.GetStr("SUBLIMIT_SL_ALREADY_USED", arg0);
		} // SUBLIMIT_SL_ALREADY_USED
	
	
		[NotNull]
		public static string SUBLIMITS_ADD
		{
			get
			{
				return RC.GetStr("SUBLIMITS_ADD");
			} // SUBLIMITS_ADD
		}
	
	
		[NotNull]
		public static string SUBLIMITS_EDIT
		{
			get
			{
				return RC.GetStr("SUBLIMITS_EDIT");
			} // SUBLIMITS_EDIT
		}
	
	
		[NotNull]
		public static string SUBMIT_FULFILMENT_ORDER
		{
			get
			{
				return RC.GetStr("SUBMIT_FULFILMENT_ORDER");
			} // SUBMIT_FULFILMENT_ORDER
		}
	
	
		[NotNull]
		public static string SUBMIT_REQUIRED_INFORMATION
		{
			get
			{
				return RC.GetStr("SUBMIT_REQUIRED_INFORMATION");
			} // SUBMIT_REQUIRED_INFORMATION
		}
	
	
		/// <summary>
		/// Two values in order: SUBROOM_NUM_AND_DESC(a, b) calls RC.GetStr("SUBROOM_NUM_AND_DESC",
		/// a, b), so the first argument supplied is always the first one after the key.
		/// </summary>
		[NotNull]
		public static string SUBROOM_NUM_AND_DESC( [NotNull] object arg0,  [NotNull] object arg1)
		{
			return RC.GetStr("SUBROOM_NUM_AND_DESC", arg0, arg1);
		} // SUBROOM_NUM_AND_DESC
	
	
		[NotNull]
		public static string SUBROOM_SL_TITLE
		{
			get
			{
				return RC.GetStr("SUBROOM_SL_TITLE");
			} // SUBROOM_SL_TITLE
		}
	
	
		[NotNull]
		public static string SUGGEST_RESOURCES
		{
			get
			{
				return RC.GetStr("SUGGEST_RESOURCES");
			} // SUGGEST_RESOURCES
		}
	
	
		[NotNull]
		public static string SUGGEST_RESOURCES_NONE_AVAILABLE
		{
			get
			{
				return RC.GetStr("SUGGEST_RESOURCES_NONE_AVAILABLE");
			} // SUGGEST_RESOURCES_NONE_AVAILABLE
		}
	
	
		/// <summary>
		/// SUM_UNDO_INSERT and SUM_UNDO_MODIFY only return text for their keys; no undo action is
		/// performed in RS.
		/// </summary>
		[NotNull]
		public static string SUM_UNDO_INSERT
		{
			get
			{
				return RC.GetStr("SUM_UNDO_INSERT");
			} // SUM_UNDO_INSERT
		}
	
	
		[NotNull]
		public static string SUM_UNDO_MODIFY
		{
			get
			{
				return RC.GetStr("SUM_UNDO_MODIFY");
			} // SUM_UNDO_MODIFY
		}
	
	
		[NotNull]
		public static string SUMMARY_ITEM_ID
		{
			get
			{
				return RC.GetStr("SUMMARY_ITEM_ID");
			} // SUMMARY_ITEM_ID
		}
	
	
		[NotNull]
		public static string SUMMARY_LIST
		{
			get
			{
				return RC.GetStr("SUMMARY_LIST");
			} // SUMMARY_LIST
		}
	
	
		[NotNull]
		public static string SUNDAY
		{
			get
			{
				return RC.GetStr("SUNDAY");
			} // SUNDAY
		}
	
	
		/// <summary>
		/// SW and SW_DESC, like SY and SY_DESC below, are separate getters. Each pair makes two
		/// independent calls with two distinct key strings.
		/// </summary>
		[NotNull]
		public static string SW
		{
			get
			{
				return RC.GetStr("SW");
			} // SW
		}
	
	
		[NotNull]
		public static string SW_DESC
		{
			get
			{
				return RC.GetStr("SW_DESC");
			} // SW_DESC
		}
	
	
		[NotNull]
		public static string SWAP
		{
			get
			{
				return RC.GetStr("SWAP");
			} // SWAP
		}
	
	
		[NotNull]
		public static string SY
		{
			get
			{
				return RC.GetStr("SY");
			} // SY
		}
	
	
		[NotNull]
		public static string SY_DESC
		{
			get
			{
				return RC.GetStr("SY_DESC");
			} // SY_DESC
		}
	
	
		[NotNull]
		public static string SYSINFO_ADD
		{
			get
			{
				return RC.GetStr("SYSINFO_ADD");
			} // SYSINFO_ADD
		}
	
	
		[NotNull]
		public static string SYSINFO_CODE_COLUMN
		{
			get
			{
				return RC.GetStr("SYSINFO_CODE_COLUMN");
			} // SYSINFO_CODE_COLUMN
		}
	
	
		[NotNull]
		public static string SYSINFO_DESC
		{
			get
			{
				return RC.GetStr("SYSINFO_DESC");
			} // SYSINFO_DESC
		}
	
	
		[NotNull]
		public static string SYSINFO_EDIT
		{
			get
			{
				return RC.GetStr("SYSINFO_EDIT");
			} // SYSINFO_EDIT
		}
	
	
		[NotNull]
		public static string SYSINFO_FOR
		{
			get
			{
				return RC.GetStr("SYSINFO_FOR");
			} // SYSINFO_FOR
		}
	
	
		[NotNull]
		public static string SYSINFO_TOE_SL
		{
			get
			{
				return RC.GetStr("SYSINFO_TOE_SL");
			} // SYSINFO_TOE_SL
		}
	
	
		[NotNull]
		public static string SYSINFO_TOL_CLAIM_EMPTY
		{
			get
			{
				return RC.GetStr("SYSINFO_TOL_CLAIM_EMPTY");
			} // SYSINFO_TOL_CLAIM_EMPTY
		}
	
	
		[NotNull]
		public static string SYSINFO_TOL_CLAIM_INCOMPLETE
		{
			get
			{
				return RC.GetStr("SYSINFO_TOL_CLAIM_INCOMPLETE");
			} // SYSINFO_TOL_CLAIM_INCOMPLETE
		}
	
	
		[NotNull]
		public static string SYSINFO_TOL_SL
		{
			get
			{
				return RC.GetStr("SYSINFO_TOL_SL");
			} // SYSINFO_TOL_SL
		}
	
	
		[NotNull]
		public static string SYSINFO_TYPE_OF_EST_COLUMN
		{
			get
			{
				return RC.GetStr("SYSINFO_TYPE_OF_EST_COLUMN");
			} // SYSINFO_TYPE_OF_EST_COLUMN
		}
	
	
		[NotNull]
		public static string SYSINFO_TYPE_OF_EST_INFO
		{
			get
			{
				return RC.GetStr("SYSINFO_TYPE_OF_EST_INFO");
			} // SYSINFO_TYPE_OF_EST_INFO
		}
	
	
		[NotNull]
		public static string SYSINFO_TYPE_OF_EST_LBL
		{
			get
			{
				return RC.GetStr("SYSINFO_TYPE_OF_EST_LBL");
			} // SYSINFO_TYPE_OF_EST_LBL
		}
	
	
		[NotNull]
		public static string SYSINFO_TYPE_OF_LOSS_INFO
		{
			get
			{
				return RC.GetStr("SYSINFO_TYPE_OF_LOSS_INFO");
			} // SYSINFO_TYPE_OF_LOSS_INFO
		}
	
	
		[NotNull]
		public static string SYSINFO_TYPE_OF_LOSS_LBL
		{
			get
			{
				return RC.GetStr("SYSINFO_TYPE_OF_LOSS_LBL");
			} // SYSINFO_TYPE_OF_LOSS_LBL
		}
	
	
		/// <summary>
		/// Property form of SYSTEM_DATETIME_CONFLICT. The _DETAIL and _WARNING entries after it are
		/// methods with their own keys that take four values and one value.
		/// </summary>
		[NotNull]
		public static string SYSTEM_DATETIME_CONFLICT
		{
			get
			{
				return RC.GetStr("SYSTEM_DATETIME_CONFLICT");
			} // SYSTEM_DATETIME_CONFLICT
		}
	
	
		/// <summary>
		/// The only member here with four parameters. The values follow the key in order, so
		/// SYSTEM_DATETIME_CONFLICT_DETAIL(a, b, c, d) calls
		/// RC.GetStr("SYSTEM_DATETIME_CONFLICT_DETAIL", a, b, c, d). Supplying them in another
		/// order changes which value RC.GetStr receives in each position.
		/// </summary>
		[NotNull]
		public static string SYSTEM_DATETIME_CONFLICT_DETAIL( [NotNull] object arg0,  [NotNull] object arg1,  [NotNull] object arg2,  [NotNull] object arg3)
		{
			// As elsewhere, no argument is checked or converted before the call; all four are
			// passed through as object references.
			return RC.GetStr("SYSTEM_DATETIME_CONFLICT_DETAIL", arg0, arg1, arg2, arg3);
		} // SYSTEM_DATETIME_CONFLICT_DETAIL
	
	
		/// <summary>
		/// This entry takes one value, although the _DETAIL entry above takes four. The two keys
		/// are separate, and neither method calls the other.
		/// </summary>
		[NotNull]
		public static string SYSTEM_DATETIME_CONFLICT_WARNING( [NotNull] object arg0)
		{
			return RC.GetStr("SYSTEM_DATETIME_CONFLICT_WARNING", arg0);
		} // SYSTEM_DATETIME_CONFLICT_WARNING
	
	
		[NotNull]
		public static string SYSTEM_LENGTH_LABEL
		{
			get
			{
				return RC.GetStr("SYSTEM_LENGTH_LABEL");
			} // SYSTEM_LENGTH_LABEL
		}
	
	
		/// <summary>
		/// One value follows the key. As with every member above, the literal equals the member
		/// name, so a search for the name finds both the declaration and the key it requests.
		/// </summary>
		[NotNull]
		public static string SYSTEM_MACRO_CANNOT_BE_DELETED( [NotNull] object arg0)
		{
			return RC.GetStr("SYSTEM_MACRO_CANNOT_BE_DELETED", arg0);
		} // SYSTEM_MACRO_CANNOT_BE_DELETED
	
	} // RS
} // Ixrerio.Data.Res
