/*
 * Exposes part of the RS string set: every member passes one fixed key to RC.GetStr and returns
 * that call's result unchanged. Entries that need no values are read through properties. Entries
 * that take values are methods, which forward their object arguments after the key, in the order
 * received. RS stores nothing and needs no set-up, so members can be read in any order, and each
 * read makes a fresh call. The members run mostly in alphabetical order by key, but S_ALL and
 * ALL_COVERAGES sit among the D entries.
 */
namespace Ixrerio.Data.Res
{
	using Core.Sys;

	public static partial class RS
	{
	    		
		/// <summary>
		/// Each read calls RC.GetStr again instead of keeping a copy in RS. A caller gets whatever
		/// that call returns at the moment of the read, and nothing here needs refreshing or an
		/// earlier call to take effect.
		/// </summary>
		[NotNull]
		public static string DATA_XFR_SKIPPED
		{
			get
			{
				// The key literal is written separately from the property name. Renaming the
				// property keeps the old lookup key, while editing the literal changes what is
				// looked up even though the name stays the same.
				return RC.GetStr("DATA_XFR_SKIPPED");
			}
		}
		
		[NotNull]
		public static string DATA_XFR_SL_DETAIL
		{
			get
			{
				return RC.GetStr("DATA_XFR_SL_DETAIL");
			}
		}
		
		[NotNull]
		public static string DATA_XFR_SL_RENAMED
		{
			get
			{
				return RC.GetStr("DATA_XFR_SL_RENAMED");
			}
		}
		
		[NotNull]
		public static string DATA_XFR_SO_TYPE_NOT_AVAIL
		{
			get
			{
				return RC.GetStr("DATA_XFR_SO_TYPE_NOT_AVAIL");
			}
		}

		/// <summary>
		/// Unlike the properties, methods take arguments and hand them to RC.GetStr after the key,
		/// with no conversion or checking. RS does no formatting of its own, so what an odd
		/// argument produces is decided entirely by RC.GetStr.
		/// </summary>
		[NotNull]
		public static string DATA_XFR_SO_TYPE_NOT_USE([NotNull] object arg0)
		{
			return RC.GetStr("DATA_XFR_SO_TYPE_NOT_USE", arg0);
		}
		
		[NotNull]
		public static string DATA_XFR_SUCCEEDED
		{
			get
			{
				return RC.GetStr("DATA_XFR_SUCCEEDED");
			}
		}
		
		[NotNull]
		public static string DATA_XFR_TEMPLATE_DESC
		{
			get
			{
				return RC.GetStr("DATA_XFR_TEMPLATE_DESC");
			}
		}
		
		[NotNull]
		public static string DATA_XFR_TEMPLATE_SL_TITLE
		{
			get
			{
				return RC.GetStr("DATA_XFR_TEMPLATE_SL_TITLE");
			}
		}

		/// <summary>
		/// DATA_XFR_TMP_IN_USE and DATA_XFR_TMP_NO_LOCK have the same one-argument shape but read
		/// distinct keys. Nothing here tests a condition to choose between them; the caller decides
		/// which applies.
		/// </summary>
		[NotNull]
		public static string DATA_XFR_TMP_IN_USE([NotNull] object arg0)
		{
			return RC.GetStr("DATA_XFR_TMP_IN_USE", arg0);
		}

		[NotNull]
		public static string DATA_XFR_TMP_NO_LOCK([NotNull] object arg0)
		{
			return RC.GetStr("DATA_XFR_TMP_NO_LOCK", arg0);
		}
		
		[NotNull]
		public static string DATABASE
		{
			get
			{
				return RC.GetStr("DATABASE");
			}
		}

		/// <summary>
		/// The parameter is typed object, so a number, a string or any other value compiles at the
		/// call site. Turning that value into text happens inside RC.GetStr, not in RS.
		/// </summary>
		[NotNull]
		public static string DATAMGMT_MULTIPLE_USERS([NotNull] object arg0)
		{
			return RC.GetStr("DATAMGMT_MULTIPLE_USERS", arg0);
		}
		
		[NotNull]
		public static string DATAMGMT_MYCOMPUTER
		{
			get
			{
				return RC.GetStr("DATAMGMT_MYCOMPUTER");
			}
		}

		[NotNull]
		public static string DATAMGMT_NO_REASSIGN([NotNull] object arg0)
		{
			return RC.GetStr("DATAMGMT_NO_REASSIGN", arg0);
		}
		
		[NotNull]
		public static string DATAMGMT_PERFORMING_FEEDBACK
		{
			get
			{
				return RC.GetStr("DATAMGMT_PERFORMING_FEEDBACK");
			}
		}
		
		[NotNull]
		public static string DATATRANSFER_ABORT_CURRENT_OPERATION
		{
			get
			{
				return RC.GetStr("DATATRANSFER_ABORT_CURRENT_OPERATION");
			}
		}

		/// <summary>
		/// With two arguments, arg0 is forwarded first and arg1 second, with no remapping. Swapping
		/// them at a call site therefore swaps them in the call to RC.GetStr as well.
		/// </summary>
		[NotNull]
		public static string DATATRANSFER_CANT_COPY_OVER_PL([NotNull] object arg0, [NotNull] object arg1)
		{
			return RC.GetStr("DATATRANSFER_CANT_COPY_OVER_PL", arg0, arg1);
		}

		[NotNull]
		public static string DATATRANSFER_CANT_COPY_PROJECT([NotNull] object arg0, [NotNull] object arg1)
		{
			return RC.GetStr("DATATRANSFER_CANT_COPY_PROJECT", arg0, arg1);
		}

		[NotNull]
		public static string DATATRANSFER_CANT_DELETE_PL([NotNull] object arg0, [NotNull] object arg1)
		{
			return RC.GetStr("DATATRANSFER_CANT_DELETE_PL", arg0, arg1);
		}
		
		[NotNull]
		public static string DATATRANSFER_CANT_FIND_PL_TO_DELETE
		{
			get
			{
				return RC.GetStr("DATATRANSFER_CANT_FIND_PL_TO_DELETE");
			}
		}

		[NotNull]
		public static string DATATRANSFER_CANT_IMPORT_XACTINFO_PROJECT_LOCKED([NotNull] object arg0)
		{
			return RC.GetStr("DATATRANSFER_CANT_IMPORT_XACTINFO_PROJECT_LOCKED", arg0);
		}
		
		[NotNull]
		public static string DATATRANSFER_ERROR_DELETING_PL
		{
			get
			{
				return RC.GetStr("DATATRANSFER_ERROR_DELETING_PL");
			}
		}

		/// <summary>
		/// All four arguments are forwarded as a set in declaration order. For example, a call with
		/// (1, 5, a, b) reaches RC.GetStr as the key followed by 1, 5, a, b.
		/// </summary>
		[NotNull]
		public static string DATATRANSFER_N_OF_M([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3)
		{
			return RC.GetStr("DATATRANSFER_N_OF_M", arg0, arg1, arg2, arg3);
		}
		
		[NotNull]
		public static string DATATRANSFER_NO_TOL
		{
			get
			{
				return RC.GetStr("DATATRANSFER_NO_TOL");
			}
		}
		
		[NotNull]
		public static string DATATRANSFER_NO_TOL_SPECIFIED
		{
			get
			{
				return RC.GetStr("DATATRANSFER_NO_TOL_SPECIFIED");
			}
		}
		
		[NotNull]
		public static string DATATRANSFER_PROJECT
		{
			get
			{
				return RC.GetStr("DATATRANSFER_PROJECT");
			}
		}
		
		/// <summary>
		/// DATATRANSFER_TYPE_OF_ESTIMATE and DATATRANSFER_TYPE_OF_ESTIMATE_PLURAL are two separate
		/// keys read by two properties. No count is taken anywhere here, so choosing between the
		/// singular and plural entry is left to the caller.
		/// </summary>
		[NotNull]
		public static string DATATRANSFER_TYPE_OF_ESTIMATE
		{
			get
			{
				return RC.GetStr("DATATRANSFER_TYPE_OF_ESTIMATE");
			}
		}
		
		[NotNull]
		public static string DATATRANSFER_TYPE_OF_ESTIMATE_PLURAL
		{
			get
			{
				return RC.GetStr("DATATRANSFER_TYPE_OF_ESTIMATE_PLURAL");
			}
		}

		[NotNull]
		public static string DATATRANSFER_UNABLE_TO_LOCK_PL([NotNull] object arg0)
		{
			return RC.GetStr("DATATRANSFER_UNABLE_TO_LOCK_PL", arg0);
		}

		[NotNull]
		public static string DATATRANSFER_UNABLE_TO_LOCK_SYSTEM_TABLE([NotNull] object arg0)
		{
			return RC.GetStr("DATATRANSFER_UNABLE_TO_LOCK_SYSTEM_TABLE", arg0);
		}
		
		[NotNull]
		public static string DATATRANSFER_UPDATING_PROFILES
		{
			get
			{
				return RC.GetStr("DATATRANSFER_UPDATING_PROFILES");
			}
		}
		
		[NotNull]
		public static string DATE_RECORDED
		{
			get
			{
				return RC.GetStr("DATE_RECORDED");
			}
		}
		
		[NotNull]
		public static string DATE_TAKEN
		{
			get
			{
				return RC.GetStr("DATE_TAKEN");
			}
		}

		[NotNull]
		public static string DATES_PARENTHESES([NotNull] object arg0)
		{
			return RC.GetStr("DATES_PARENTHESES", arg0);
		}
		
		[NotNull]
		public static string DAY
		{
			get
			{
				return RC.GetStr("DAY");
			}
		}
		
		[NotNull]
		public static string DAY_VIEW
		{
			get
			{
				return RC.GetStr("DAY_VIEW");
			}
		}
		
		[NotNull]
		public static string DECK
		{
			get
			{
				return RC.GetStr("DECK");
			}
		}
		
		[NotNull]
		public static string DECRYPT_ESTIMATE_MENU
		{
			get
			{
				return RC.GetStr("DECRYPT_ESTIMATE_MENU");
			}
		}
		
		[NotNull]
		public static string DEFAULT
		{
			get
			{
				return RC.GetStr("DEFAULT");
			}
		}
		
		[NotNull]
		public static string DEFAULT_IMPORT_ADDED
		{
			get
			{
				return RC.GetStr("DEFAULT_IMPORT_ADDED");
			}
		}
		
		/// <summary>
		/// The property DEFAULT_OPEN_CLOSE_STATEMENT and the method
		/// DEFAULT_OPEN_CLOSE_STATEMENT_FOR_STATE read different keys. They are not overloads of
		/// one entry, so a call without an argument never reaches the _FOR_STATE text, and the
		/// reverse holds too.
		/// </summary>
		[NotNull]
		public static string DEFAULT_OPEN_CLOSE_STATEMENT
		{
			get
			{
				return RC.GetStr("DEFAULT_OPEN_CLOSE_STATEMENT");
			}
		}

		[NotNull]
		public static string DEFAULT_OPEN_CLOSE_STATEMENT_FOR_STATE([NotNull] object arg0)
		{
			return RC.GetStr("DEFAULT_OPEN_CLOSE_STATEMENT_FOR_STATE", arg0);
		}
		
		[NotNull]
		public static string DEFAULT_OPEN_STATEMENT
		{
			get
			{
				return RC.GetStr("DEFAULT_OPEN_STATEMENT");
			}
		}

		/// <summary>
		/// DEFAULT_OPEN_STATEMENT and DEFAULT_OPEN_STATEMENT_FOR_STATE repeat the same
		/// property-and-method split, again with two independent keys.
		/// </summary>
		[NotNull]
		public static string DEFAULT_OPEN_STATEMENT_FOR_STATE([NotNull] object arg0)
		{
			return RC.GetStr("DEFAULT_OPEN_STATEMENT_FOR_STATE", arg0);
		}
		
		[NotNull]
		public static string DEFAULT_OPTIONS
		{
			get
			{
				return RC.GetStr("DEFAULT_OPTIONS");
			}
		}
		
		[NotNull]
		public static string DEFAULT_START_GROUP_CODE
		{
			get
			{
				return RC.GetStr("DEFAULT_START_GROUP_CODE");
			}
		}
		// Named by Ixrerio.Busi.EstimateData (125), which no version of RS held; looked up like its neighbours.
		[NotNull]
		public static string S_ALL
		{
			get
			{
				return RC.GetStr("S_ALL");
			}
		}

		/// <summary>
		/// ALL_COVERAGES sits outside alphabetical order among the D keys. Where a member appears
		/// in this class has no effect on lookup, because each member names its own key directly.
		/// </summary>
		[NotNull]
		public static string ALL_COVERAGES
		{
			get
			{
				return RC.GetStr("ALL_COVERAGES");
			}
		}
		
		[NotNull]
		public static string DELETE_ARCHIVE
		{
			get
			{
				return RC.GetStr("DELETE_ARCHIVE");
			}
		}

		[NotNull]
		public static string DELETE_ARE_YOU_SURE([NotNull] object arg0)
		{
			return RC.GetStr("DELETE_ARE_YOU_SURE", arg0);
		}
		
		[NotNull]
		public static string DELETE_EST_FROM_ARCHIVE
		{
			get
			{
				return RC.GetStr("DELETE_EST_FROM_ARCHIVE");
			}
		}
		
		[NotNull]
		public static string DELETE_EST_FROM_DATA_TRANSFER
		{
			get
			{
				return RC.GetStr("DELETE_EST_FROM_DATA_TRANSFER");
			}
		}
		
		[NotNull]
		public static string DELETE_EST_FROM_RESTORE
		{
			get
			{
				return RC.GetStr("DELETE_EST_FROM_RESTORE");
			}
		}
		
		[NotNull]
		public static string DELETE_PL_FROM_SMART_OBJECT
		{
			get
			{
				return RC.GetStr("DELETE_PL_FROM_SMART_OBJECT");
			}
		}
		
		[NotNull]
		public static string DELETE_PL_FROM_SMARTLIST
		{
			get
			{
				return RC.GetStr("DELETE_PL_FROM_SMARTLIST");
			}
		}
		
		[NotNull]
		public static string DELETE_ROOM_ITEMS
		{
			get
			{
				return RC.GetStr("DELETE_ROOM_ITEMS");
			}
		}
		
		[NotNull]
		public static string DELETE_ROOMS
		{
			get
			{
				return RC.GetStr("DELETE_ROOMS");
			}
		}
		
		[NotNull]
		public static string DELETE_SELECTED_FILTERED_LIST_ITEMS
		{
			get
			{
				return RC.GetStr("DELETE_SELECTED_FILTERED_LIST_ITEMS");
			}
		}
		
		/// <summary>
		/// DELETE_SELECTED_ITEM_QUESTION and DELETE_SELECTED_ITEMS are independent keys. No code
		/// here chooses between them by how many items are selected.
		/// </summary>
		[NotNull]
		public static string DELETE_SELECTED_ITEM_QUESTION
		{
			get
			{
				return RC.GetStr("DELETE_SELECTED_ITEM_QUESTION");
			}
		}
		
		[NotNull]
		public static string DELETE_SELECTED_ITEMS
		{
			get
			{
				return RC.GetStr("DELETE_SELECTED_ITEMS");
			}
		}

		[NotNull]
		public static string DELETE_UPDATE_SMART_OBJ([NotNull] object arg0)
		{
			return RC.GetStr("DELETE_UPDATE_SMART_OBJ", arg0);
		}
		
		[NotNull]
		public static string DELETING_DIRECTORY
		{
			get
			{
				return RC.GetStr("DELETING_DIRECTORY");
			}
		}
		
		[NotNull]
		public static string DELETING_DOCUMENTS
		{
			get
			{
				return RC.GetStr("DELETING_DOCUMENTS");
			}
		}
		
		[NotNull]
		public static string DELETING_FILE
		{
			get
			{
				return RC.GetStr("DELETING_FILE");
			}
		}

		/// <summary>
		/// DEMO_ACTIVATE_INFO1, DEMO_ACTIVATE_INFO2 and DEMO_ACTIVATE_INFO3 take one, two and no
		/// arguments respectively. Each numbered entry is reached only through its own member
		/// shape, so a caller must use the matching form.
		/// </summary>
		[NotNull]
		public static string DEMO_ACTIVATE_INFO1([NotNull] object arg0)
		{
			return RC.GetStr("DEMO_ACTIVATE_INFO1", arg0);
		}

		[NotNull]
		public static string DEMO_ACTIVATE_INFO2([NotNull] object arg0, [NotNull] object arg1)
		{
			return RC.GetStr("DEMO_ACTIVATE_INFO2", arg0, arg1);
		}
		
		[NotNull]
		public static string DEMO_ACTIVATE_INFO3
		{
			get
			{
				return RC.GetStr("DEMO_ACTIVATE_INFO3");
			}
		}
		
		[NotNull]
		public static string DEPR_ADJ_BASIS_ABOVE_AVG
		{
			get
			{
				return RC.GetStr("DEPR_ADJ_BASIS_ABOVE_AVG");
			}
		}
		
		[NotNull]
		public static string DEPR_ADJ_BASIS_AVG
		{
			get
			{
				return RC.GetStr("DEPR_ADJ_BASIS_AVG");
			}
		}
		
		[NotNull]
		public static string DEPR_ADJ_BASIS_BELOW_AVG
		{
			get
			{
				return RC.GetStr("DEPR_ADJ_BASIS_BELOW_AVG");
			}
		}
		
		/// <summary>
		/// The key here is "DEPR_BY_$", not the property name, because '$' cannot appear in a C#
		/// identifier; the property spells it out as DOLLAR while the literal keeps the symbol. Of
		/// the members in this class, this one and DEPR_BY_PERCENT are the only ones whose key
		/// differs from the member name.
		/// </summary>
		[NotNull]
		public static string DEPR_BY_DOLLAR
		{
			get
			{
				return RC.GetStr("DEPR_BY_$");
			}
		}
		
		/// <summary>
		/// This has the same split as DEPR_BY_DOLLAR, with '%' in the key. Searching stored keys
		/// for "DEPR_BY_PERCENT" would therefore not find the entry this property reads.
		/// </summary>
		[NotNull]
		public static string DEPR_BY_PERCENT
		{
			get
			{
				return RC.GetStr("DEPR_BY_%");
			}
		}
		
		[NotNull]
		public static string DEPR_BY_AGE
		{
			get
			{
				return RC.GetStr("DEPR_BY_AGE");
			}
		}

		/// <summary>
		/// DEPR_EXCEED_MAX_DOLLAR spells DOLLAR in its key as well as its name, unlike
		/// DEPR_BY_DOLLAR. The symbol form therefore cannot be assumed across keys that look
		/// related.
		/// </summary>
		[NotNull]
		public static string DEPR_EXCEED_MAX_DOLLAR([NotNull] object arg0)
		{
			return RC.GetStr("DEPR_EXCEED_MAX_DOLLAR", arg0);
		}

		[NotNull]
		public static string DEPR_EXCEED_MAX_PERCENT([NotNull] object arg0)
		{
			return RC.GetStr("DEPR_EXCEED_MAX_PERCENT", arg0);
		}
		
		[NotNull]
		public static string DEPR_NON_RECOVERABLE
		{
			get
			{
				return RC.GetStr("DEPR_NON_RECOVERABLE");
			}
		}
		
		[NotNull]
		public static string DEPR_PAUSE_EXCESS_AMOUNT
		{
			get
			{
				return RC.GetStr("DEPR_PAUSE_EXCESS_AMOUNT");
			}
		}

		[NotNull]
		public static string DEPR_PAUSE_MOD_ITEMS([NotNull] object arg0)
		{
			return RC.GetStr("DEPR_PAUSE_MOD_ITEMS", arg0);
		}
		
		[NotNull]
		public static string DEPR_PAUSE_NO_ITEMS
		{
			get
			{
				return RC.GetStr("DEPR_PAUSE_NO_ITEMS");
			}
		}
		
		[NotNull]
		public static string DEPR_PAUSE_NO_LIFE_EXPECTANCY
		{
			get
			{
				return RC.GetStr("DEPR_PAUSE_NO_LIFE_EXPECTANCY");
			}
		}
		
		[NotNull]
		public static string DEPR_RECOVERABLE
		{
			get
			{
				return RC.GetStr("DEPR_RECOVERABLE");
			}
		}
		
		[NotNull]
		public static string DEPR_VERIFY_SETTINGS
		{
			get
			{
				return RC.GetStr("DEPR_VERIFY_SETTINGS");
			}
		}
		
		[NotNull]
		public static string DEPR_VERIFY_SETTINGS_DETAILED
		{
			get
			{
				return RC.GetStr("DEPR_VERIFY_SETTINGS_DETAILED");
			}
		}
		
		[NotNull]
		public static string DEPREC_USE_HEAVY
		{
			get
			{
				return RC.GetStr("DEPREC_USE_HEAVY");
			}
		}
		
		[NotNull]
		public static string DEPREC_USE_INS_REPLACED
		{
			get
			{
				return RC.GetStr("DEPREC_USE_INS_REPLACED");
			}
		}
		
		/// <summary>
		/// The _ABBR entry is its own key next to DEPREC_USE_INS_REPLACED. No shortening of the
		/// longer string is done in code.
		/// </summary>
		[NotNull]
		public static string DEPREC_USE_INS_REPLACED_ABBR
		{
			get
			{
				return RC.GetStr("DEPREC_USE_INS_REPLACED_ABBR");
			}
		}
		
		[NotNull]
		public static string DEPREC_USE_LIGHT
		{
			get
			{
				return RC.GetStr("DEPREC_USE_LIGHT");
			}
		}
		
		[NotNull]
		public static string DEPREC_USE_NEW
		{
			get
			{
				return RC.GetStr("DEPREC_USE_NEW");
			}
		}
		
		[NotNull]
		public static string DEPREC_USE_NORMAL
		{
			get
			{
				return RC.GetStr("DEPREC_USE_NORMAL");
			}
		}
		
		/// <summary>
		/// DEPRECIATE_BY_AGE, DEPRECIATE_BY_AMOUNT and DEPRECIATE_BY_PERCENT are keys separate from
		/// DEPR_BY_AGE, "DEPR_BY_$" and "DEPR_BY_%". Nothing here maps one set onto the other, so
		/// editing one entry leaves its counterpart unchanged.
		/// </summary>
		[NotNull]
		public static string DEPRECIATE_BY_AGE
		{
			get
			{
				return RC.GetStr("DEPRECIATE_BY_AGE");
			}
		}
		
		[NotNull]
		public static string DEPRECIATE_BY_AMOUNT
		{
			get
			{
				return RC.GetStr("DEPRECIATE_BY_AMOUNT");
			}
		}
		
		[NotNull]
		public static string DEPRECIATE_BY_PERCENT
		{
			get
			{
				return RC.GetStr("DEPRECIATE_BY_PERCENT");
			}
		}
		
		[NotNull]
		public static string DEPRECIATE_NON_RECOVERABLE
		{
			get
			{
				return RC.GetStr("DEPRECIATE_NON_RECOVERABLE");
			}
		}
		
		[NotNull]
		public static string DEPRECIATE_RECOVERABLE
		{
			get
			{
				return RC.GetStr("DEPRECIATE_RECOVERABLE");
			}
		}

		/// <summary>
		/// The single argument is forwarded as received. RS applies no rounding, unit or currency
		/// handling to it.
		/// </summary>
		[NotNull]
		public static string DEPRECIATION_CHANGED([NotNull] object arg0)
		{
			return RC.GetStr("DEPRECIATION_CHANGED", arg0);
		}
		
		[NotNull]
		public static string DEPRECIATION_MATERIAL
		{
			get
			{
				return RC.GetStr("DEPRECIATION_MATERIAL");
			}
		}
		
		[NotNull]
		public static string DEPRECIATION_NON_MATERIAL
		{
			get
			{
				return RC.GetStr("DEPRECIATION_NON_MATERIAL");
			}
		}
		
		[NotNull]
		public static string DEPRECIATION_OP
		{
			get
			{
				return RC.GetStr("DEPRECIATION_OP");
			}
		}
		
		[NotNull]
		public static string DEPRECIATION_OPTION
		{
			get
			{
				return RC.GetStr("DEPRECIATION_OPTION");
			}
		}
		
		[NotNull]
		public static string DEPRECIATION_REMOVAL
		{
			get
			{
				return RC.GetStr("DEPRECIATION_REMOVAL");
			}
		}
		
		[NotNull]
		public static string DEPRECIATION_SALES_TAX
		{
			get
			{
				return RC.GetStr("DEPRECIATION_SALES_TAX");
			}
		}

		[NotNull]
		public static string DEPRECIATION_STATE_DELETE([NotNull] object arg0)
		{
			return RC.GetStr("DEPRECIATION_STATE_DELETE", arg0);
		}
		
		[NotNull]
		public static string DEPTH_LABEL
		{
			get
			{
				return RC.GetStr("DEPTH_LABEL");
			}
		}
		
		[NotNull]
		public static string DESC_CAN_NOT_BE_EMPTY
		{
			get
			{
				return RC.GetStr("DESC_CAN_NOT_BE_EMPTY");
			}
		}
		
		[NotNull]
		public static string DESCRIPTION
		{
			get
			{
				return RC.GetStr("DESCRIPTION");
			}
		}
		
		[NotNull]
		public static string DESELECT
		{
			get
			{
				return RC.GetStr("DESELECT");
			}
		}

		[NotNull]
		public static string DEST_DIR_NOT_IN_REG([NotNull] object arg0)
		{
			return RC.GetStr("DEST_DIR_NOT_IN_REG", arg0);
		}
		
		[NotNull]
		public static string DETAILS_LABEL
		{
			get
			{
				return RC.GetStr("DETAILS_LABEL");
			}
		}
		
		[NotNull]
		public static string DETECTED_UNFINISHED_SERVICE_PACK
		{
			get
			{
				return RC.GetStr("DETECTED_UNFINISHED_SERVICE_PACK");
			}
		}
		
		[NotNull]
		public static string DIAMETER
		{
			get
			{
				return RC.GetStr("DIAMETER");
			}
		}
		
		/// <summary>
		/// DIAMETER_LABEL and DIAMETER are two keys read by two properties. Neither is derived from
		/// the other in code, so changing one entry's text does not touch the other.
		/// </summary>
		[NotNull]
		public static string DIAMETER_LABEL
		{
			get
			{
				return RC.GetStr("DIAMETER_LABEL");
			}
		}
		
		[NotNull]
		public static string DIAMOND
		{
			get
			{
				return RC.GetStr("DIAMOND");
			}
		}
		
		/// <summary>
		/// Each single-letter entry and each two-letter X_OR_Y entry in the DIAMOND_COLOR run has
		/// its own key. For example, DIAMOND_COLOR_E_OR_F is read directly and is not built by
		/// joining the E and F strings.
		/// </summary>
		[NotNull]
		public static string DIAMOND_COLOR_D
		{
			get
			{
				return RC.GetStr("DIAMOND_COLOR_D");
			}
		}
		
		[NotNull]
		public static string DIAMOND_COLOR_E
		{
			get
			{
				return RC.GetStr("DIAMOND_COLOR_E");
			}
		}
		
		[NotNull]
		public static string DIAMOND_COLOR_E_OR_F
		{
			get
			{
				return RC.GetStr("DIAMOND_COLOR_E_OR_F");
			}
		}
		
		[NotNull]
		public static string DIAMOND_COLOR_F
		{
			get
			{
				return RC.GetStr("DIAMOND_COLOR_F");
			}
		}
		
		[NotNull]
		public static string DIAMOND_COLOR_F_OR_G
		{
			get
			{
				return RC.GetStr("DIAMOND_COLOR_F_OR_G");
			}
		}
		
		[NotNull]
		public static string DIAMOND_COLOR_G
		{
			get
			{
				return RC.GetStr("DIAMOND_COLOR_G");
			}
		}
		
		[NotNull]
		public static string DIAMOND_COLOR_G_OR_H
		{
			get
			{
				return RC.GetStr("DIAMOND_COLOR_G_OR_H");
			}
		}
		
		[NotNull]
		public static string DIAMOND_COLOR_H
		{
			get
			{
				return RC.GetStr("DIAMOND_COLOR_H");
			}
		}
		
		[NotNull]
		public static string DIAMOND_COLOR_H_OR_I
		{
			get
			{
				return RC.GetStr("DIAMOND_COLOR_H_OR_I");
			}
		}
		
		[NotNull]
		public static string DIAMOND_COLOR_I
		{
			get
			{
				return RC.GetStr("DIAMOND_COLOR_I");
			}
		}
		
		[NotNull]
		public static string DIAMOND_COLOR_I_OR_J
		{
			get
			{
				return RC.GetStr("DIAMOND_COLOR_I_OR_J");
			}
		}
		
		[NotNull]
		public static string DIAMOND_COLOR_J
		{
			get
			{
				return RC.GetStr("DIAMOND_COLOR_J");
			}
		}
		
		[NotNull]
		public static string DIAMOND_COLOR_J_OR_K
		{
			get
			{
				return RC.GetStr("DIAMOND_COLOR_J_OR_K");
			}
		}
		
		[NotNull]
		public static string DIAMOND_COLOR_K
		{
			get
			{
				return RC.GetStr("DIAMOND_COLOR_K");
			}
		}
		
		[NotNull]
		public static string DIAMOND_COLOR_K_OR_L
		{
			get
			{
				return RC.GetStr("DIAMOND_COLOR_K_OR_L");
			}
		}
		
		[NotNull]
		public static string DIAMOND_COLOR_L
		{
			get
			{
				return RC.GetStr("DIAMOND_COLOR_L");
			}
		}
		
		[NotNull]
		public static string DIAMOND_COLOR_M
		{
			get
			{
				return RC.GetStr("DIAMOND_COLOR_M");
			}
		}
		
		[NotNull]
		public static string DIAMOND_WEIGHT_ABBREVIATION
		{
			get
			{
				return RC.GetStr("DIAMOND_WEIGHT_ABBREVIATION");
			}
		}

		/// <summary>
		/// The trailing _0 is part of the key literal and is sent as written, with arg0 forwarded
		/// after it.
		/// </summary>
		[NotNull]
		public static string DID_YOU_MEAN_0([NotNull] object arg0)
		{
			return RC.GetStr("DID_YOU_MEAN_0", arg0);
		}
		
		[NotNull]
		public static string DIG_IMAGE
		{
			get
			{
				return RC.GetStr("DIG_IMAGE");
			}
		}
		
		[NotNull]
		public static string DIM_BAY
		{
			get
			{
				return RC.GetStr("DIM_BAY");
			}
		}
		
		[NotNull]
		public static string DIM_BAY_WINDOW
		{
			get
			{
				return RC.GetStr("DIM_BAY_WINDOW");
			}
		}
		
		/// <summary>
		/// DIM_BAY_WINDOW_FORMULA is returned as a plain string like every other member. Nothing
		/// here evaluates or parses it, so callers receive only text.
		/// </summary>
		[NotNull]
		public static string DIM_BAY_WINDOW_FORMULA
		{
			get
			{
				return RC.GetStr("DIM_BAY_WINDOW_FORMULA");
			}
		}
		
		[NotNull]
		public static string DIM_BOX
		{
			get
			{
				return RC.GetStr("DIM_BOX");
			}
		}
		
		[NotNull]
		public static string DIM_BOX_FORMULA
		{
			get
			{
				return RC.GetStr("DIM_BOX_FORMULA");
			}
		}
		
		[NotNull]
		public static string DIM_BOX_SHAPED_ROOM
		{
			get
			{
				return RC.GetStr("DIM_BOX_SHAPED_ROOM");
			}
		}

		/// <summary>
		/// DIM_CALC_FOR_A and DIM_CALC_FOR_AN take the same single argument but read separate keys.
		/// No check of the argument's spelling is made, so the caller must pick the form that fits.
		/// </summary>
		[NotNull]
		public static string DIM_CALC_FOR_A([NotNull] object arg0)
		{
			return RC.GetStr("DIM_CALC_FOR_A", arg0);
		}

		[NotNull]
		public static string DIM_CALC_FOR_AN([NotNull] object arg0)
		{
			return RC.GetStr("DIM_CALC_FOR_AN", arg0);
		}
		
		[NotNull]
		public static string DIM_CIRCLE
		{
			get
			{
				return RC.GetStr("DIM_CIRCLE");
			}
		}
		
		[NotNull]
		public static string DIM_CIRCLE_FORMULA
		{
			get
			{
				return RC.GetStr("DIM_CIRCLE_FORMULA");
			}
		}
		
		[NotNull]
		public static string DIM_CIRCULAR_ROOM
		{
			get
			{
				return RC.GetStr("DIM_CIRCULAR_ROOM");
			}
		}
		
		/// <summary>
		/// DIM_CLER is looked up under exactly that key. It shares no lookup with the
		/// DIM_CLERESTORY_CEILING or DIM_CLERESTORY_FORMULA members that follow.
		/// </summary>
		[NotNull]
		public static string DIM_CLER
		{
			get
			{
				return RC.GetStr("DIM_CLER");
			}
		}
		
		[NotNull]
		public static string DIM_CLERESTORY_CEILING
		{
			get
			{
				return RC.GetStr("DIM_CLERESTORY_CEILING");
			}
		}
		
		[NotNull]
		public static string DIM_CLERESTORY_FORMULA
		{
			get
			{
				return RC.GetStr("DIM_CLERESTORY_FORMULA");
			}
		}
		
		[NotNull]
		public static string DIM_CONTROL
		{
			get
			{
				return RC.GetStr("DIM_CONTROL");
			}
		}
		
		/// <summary>
		/// A member added after this one follows the same pattern: a property when the entry takes
		/// no values, a method forwarding object arguments when it does. The key literal matches
		/// the name unless the key holds characters an identifier cannot.
		/// </summary>
		[NotNull]
		public static string DIM_DESC_C
		{
			get
			{
				return RC.GetStr("DIM_DESC_C");
			}
		}
	}
}
