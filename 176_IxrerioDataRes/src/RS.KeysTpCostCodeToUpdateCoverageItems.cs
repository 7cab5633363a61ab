/*
 * Looks up localized text by fixed key, and each member hands its key to RC.GetStr and returns
 * that call's result unchanged. Members come in two shapes. Read-only properties pass only the
 * key. Methods taking one to four object arguments pack them into a new array in parameter order
 * and pass key and array together. Nothing is cached or stored, so each read or call runs a fresh
 * lookup, and the key text matches the member name everywhere except TYPE_IN_1.
 */
using Core.Sys;

namespace Ixrerio.Data.Res
{
	public static partial class RS
	{
		/// <summary>
		/// The [NotNull] marks on the return and on each parameter only state a contract. None of
		/// the bodies here tests an argument or the returned string for null.
		/// </summary>
		[NotNull]
		public static string TP_COST_CODE_NOT_ASSIGNED( [NotNull] object arg0 )
		{
			// The key is this literal, not the method name, so renaming the method leaves the
			// lookup unchanged, while editing the literal changes which entry RC.GetStr is asked
			// for.
			const string msg = @"TP_COST_CODE_NOT_ASSIGNED";
			// The array is allocated on every call, and slot order follows parameter order. With
			// one argument, arg0 sits at index 0 and is the only element passed.
			var args = new object[] { arg0 };
			// Methods use the two-argument form of RC.GetStr, and properties use the key-only
			// form. Switching a member between the two changes which call it makes, not just its
			// signature.
			return RC.GetStr( msg, args );
		}

		/// <summary>
		/// Same single-argument pattern as TP_COST_CODE_NOT_ASSIGNED, with its own key. A caller's
		/// value is passed through as a plain object, with no conversion here.
		/// </summary>
		[NotNull]
		public static string TP_CUSTOMER( [NotNull] object arg0 )
		{
			const string msg = @"TP_CUSTOMER";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		/// <summary>
		/// TP_CUSTOMER_JOB and TP_CUSTOMER are separate keys, so each one's text is fetched on its
		/// own rather than one being built from the other.
		/// </summary>
		[NotNull]
		public static string TP_CUSTOMER_JOB( [NotNull] object arg0 )
		{
			const string msg = @"TP_CUSTOMER_JOB";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		/// <summary>
		/// A property with no arguments. The getter runs RC.GetStr each time it is read, so two
		/// reads make two lookups and nothing is remembered between them.
		/// </summary>
		[NotNull]
		public static string TP_DIV
		{
			get
			{
				return RC.GetStr( @"TP_DIV" );
			}
		}

		[NotNull]
		public static string TP_END_BSC
		{
			get
			{
				return RC.GetStr( @"TP_END_BSC" );
			}
		}

		[NotNull]
		public static string TP_ENTER_PHASE
		{
			get
			{
				return RC.GetStr( @"TP_ENTER_PHASE" );
			}
		}

		/// <summary>
		/// Its single argument goes into slot 0 unaltered. Any value type passed here is boxed into
		/// the object parameter before the array is built.
		/// </summary>
		[NotNull]
		public static string TP_ERROR_ADDED( [NotNull] object arg0 )
		{
			const string msg = @"TP_ERROR_ADDED";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TP_EST_FOR_CUSTOMER( [NotNull] object arg0 )
		{
			const string msg = @"TP_EST_FOR_CUSTOMER";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		/// <summary>
		/// TP_FEE_PERM, TP_PERM_FEE and the method TP_PERM_FEE_COST_CODE are three distinct keys.
		/// Swapping one for another changes the text looked up.
		/// </summary>
		[NotNull]
		public static string TP_FEE_PERM
		{
			get
			{
				return RC.GetStr( @"TP_FEE_PERM" );
			}
		}

		[NotNull]
		public static string TP_GATHER_EST_DATA
		{
			get
			{
				return RC.GetStr( @"TP_GATHER_EST_DATA" );
			}
		}

		[NotNull]
		public static string TP_GATHER_INFO
		{
			get
			{
				return RC.GetStr( @"TP_GATHER_INFO" );
			}
		}

		/// <summary>
		/// Three arguments go into slots 0, 1 and 2 in the order written. Reordering the
		/// parameters, or the array initializer, moves which value lands in which slot.
		/// </summary>
		[NotNull]
		public static string TP_HOME_OWN_ITM( [NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2 )
		{
			const string msg = @"TP_HOME_OWN_ITM";
			var args = new object[] { arg0, arg1, arg2 };
			return RC.GetStr( msg, args );
		}

		/// <summary>
		/// The key TP_HOMEOWN_NO_TAKEOFF is spelled without the underscore that TP_HOME_OWN_ITM
		/// has. Each member keeps its own spelling, so lookups depend on the exact text.
		/// </summary>
		[NotNull]
		public static string TP_HOMEOWN_NO_TAKEOFF( [NotNull] object arg0 )
		{
			const string msg = @"TP_HOMEOWN_NO_TAKEOFF";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TP_INV_ITM( [NotNull] object arg0 )
		{
			const string msg = @"TP_INV_ITM";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		/// <summary>
		/// Four arguments is the most any member here takes. TP_ITM_FMT, TP_ITM_NOT_TRANSFERRED and
		/// TP_NO_PHASE share this shape.
		/// </summary>
		[NotNull]
		public static string TP_ITM_FMT( [NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3 )
		{
			const string msg = @"TP_ITM_FMT";
			// The four elements keep parameter order, for example arg0 at index 0 and arg3 at
			// index 3. The array length is fixed at four for every call.
			var args = new object[] { arg0, arg1, arg2, arg3 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TP_ITM_NOT_TRANSFERRED( [NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3 )
		{
			const string msg = @"TP_ITM_NOT_TRANSFERRED";
			var args = new object[] { arg0, arg1, arg2, arg3 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TP_ITM_TOTAL( [NotNull] object arg0 )
		{
			const string msg = @"TP_ITM_TOTAL";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		/// <summary>
		/// Three-argument form, built the same way as TP_HOME_OWN_ITM but with its own key.
		/// </summary>
		[NotNull]
		public static string TP_ITM_TRANSFER_SEPARATE( [NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2 )
		{
			const string msg = @"TP_ITM_TRANSFER_SEPARATE";
			var args = new object[] { arg0, arg1, arg2 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TP_MB_ADDR( [NotNull] object arg0 )
		{
			const string msg = @"TP_MB_ADDR";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TP_MB_CITY( [NotNull] object arg0 )
		{
			const string msg = @"TP_MB_CITY";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		/// <summary>
		/// Two arguments fill a two-element array, arg0 first. TP_MB_TITLE, TP_MC_ADJ_ACT,
		/// TP_NON_MATCH_UNIT and TP_PRICE use the same shape.
		/// </summary>
		[NotNull]
		public static string TP_MB_CLIENT( [NotNull] object arg0, [NotNull] object arg1 )
		{
			const string msg = @"TP_MB_CLIENT";
			var args = new object[] { arg0, arg1 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TP_MB_TITLE( [NotNull] object arg0, [NotNull] object arg1 )
		{
			const string msg = @"TP_MB_TITLE";
			var args = new object[] { arg0, arg1 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TP_MC_ADJ_ACT( [NotNull] object arg0, [NotNull] object arg1 )
		{
			const string msg = @"TP_MC_ADJ_ACT";
			var args = new object[] { arg0, arg1 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TP_MISC_LINE( [NotNull] object arg0 )
		{
			const string msg = @"TP_MISC_LINE";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TP_NO_COST_CODES_FOUND( [NotNull] object arg0 )
		{
			const string msg = @"TP_NO_COST_CODES_FOUND";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		/// <summary>
		/// The getter passes only the key, so no caller values are involved, and each read returns
		/// whatever RC.GetStr yields at that moment.
		/// </summary>
		[NotNull]
		public static string TP_NO_DESC
		{
			get
			{
				return RC.GetStr( @"TP_NO_DESC" );
			}
		}

		/// <summary>
		/// Four arguments with the same slot order as TP_ITM_FMT. Passing them in a different order
		/// changes the array contents, not the key.
		/// </summary>
		[NotNull]
		public static string TP_NO_PHASE( [NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3 )
		{
			const string msg = @"TP_NO_PHASE";
			var args = new object[] { arg0, arg1, arg2, arg3 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TP_NON_MATCH_UNIT( [NotNull] object arg0, [NotNull] object arg1 )
		{
			const string msg = @"TP_NON_MATCH_UNIT";
			var args = new object[] { arg0, arg1 };
			return RC.GetStr( msg, args );
		}

		/// <summary>
		/// TP_NOT_TRANSFERRED, TP_NOT_TRANSFERRED_COST_CODE and TP_NOT_TRANSFERRED_MISC_PHASE each
		/// take one argument. Each sends its own key, and none calls another.
		/// </summary>
		[NotNull]
		public static string TP_NOT_TRANSFERRED( [NotNull] object arg0 )
		{
			const string msg = @"TP_NOT_TRANSFERRED";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TP_NOT_TRANSFERRED_COST_CODE( [NotNull] object arg0 )
		{
			const string msg = @"TP_NOT_TRANSFERRED_COST_CODE";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TP_NOT_TRANSFERRED_MISC_PHASE( [NotNull] object arg0 )
		{
			const string msg = @"TP_NOT_TRANSFERRED_MISC_PHASE";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TP_OP_TAKEOFFS( [NotNull] object arg0 )
		{
			const string msg = @"TP_OP_TAKEOFFS";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		/// <summary>
		/// Another three-argument member. Its array is built fresh per call, like every
		/// parameterized member here.
		/// </summary>
		[NotNull]
		public static string TP_OP_TOTAL( [NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2 )
		{
			const string msg = @"TP_OP_TOTAL";
			var args = new object[] { arg0, arg1, arg2 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TP_PERM_CODE
		{
			get
			{
				return RC.GetStr( @"TP_PERM_CODE" );
			}
		}

		[NotNull]
		public static string TP_PERM_DESC
		{
			get
			{
				return RC.GetStr( @"TP_PERM_DESC" );
			}
		}

		[NotNull]
		public static string TP_PERM_FEE
		{
			get
			{
				return RC.GetStr( @"TP_PERM_FEE" );
			}
		}

		[NotNull]
		public static string TP_PERM_FEE_COST_CODE( [NotNull] object arg0 )
		{
			const string msg = @"TP_PERM_FEE_COST_CODE";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TP_PHASE( [NotNull] object arg0 )
		{
			const string msg = @"TP_PHASE";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TP_PHASE_SPC
		{
			get
			{
				return RC.GetStr( @"TP_PHASE_SPC" );
			}
		}

		[NotNull]
		public static string TP_PREPARING( [NotNull] object arg0 )
		{
			const string msg = @"TP_PREPARING";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		/// <summary>
		/// The two values go into slots 0 and 1 unchanged. Any rounding or number formatting has to
		/// happen in the caller or inside RC.GetStr, because none happens in this method.
		/// </summary>
		[NotNull]
		public static string TP_PRICE( [NotNull] object arg0, [NotNull] object arg1 )
		{
			const string msg = @"TP_PRICE";
			var args = new object[] { arg0, arg1 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TP_QB_ERR_MSG( [NotNull] object arg0 )
		{
			const string msg = @"TP_QB_ERR_MSG";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TP_QTY_CALC( [NotNull] object arg0 )
		{
			const string msg = @"TP_QTY_CALC";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TP_QTY_COLUMN( [NotNull] object arg0 )
		{
			const string msg = @"TP_QTY_COLUMN";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		/// <summary>
		/// Plain key-only lookup like the other TP_ properties. It takes no caller data.
		/// </summary>
		[NotNull]
		public static string TP_SEC_COST_CODE
		{
			get
			{
				return RC.GetStr( @"TP_SEC_COST_CODE" );
			}
		}

		[NotNull]
		public static string TP_SEND_TO_MS_PROJ
		{
			get
			{
				return RC.GetStr( @"TP_SEND_TO_MS_PROJ" );
			}
		}

		[NotNull]
		public static string TP_ST_EMPTY
		{
			get
			{
				return RC.GetStr( @"TP_ST_EMPTY" );
			}
		}

		[NotNull]
		public static string TP_TAX_RETRIEVAL_ERROR
		{
			get
			{
				return RC.GetStr( @"TP_TAX_RETRIEVAL_ERROR" );
			}
		}

		[NotNull]
		public static string TP_TAX_TOTAL( [NotNull] object arg0 )
		{
			const string msg = @"TP_TAX_TOTAL";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TP_TRANSFER_TO_MB( [NotNull] object arg0 )
		{
			const string msg = @"TP_TRANSFER_TO_MB";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		/// <summary>
		/// The property TP_TRANSFER_TO_QB and the method TP_TRANSFERRED_TO_QB differ both in key
		/// and in shape. The method passes one argument, and the property passes none.
		/// </summary>
		[NotNull]
		public static string TP_TRANSFER_TO_QB
		{
			get
			{
				return RC.GetStr( @"TP_TRANSFER_TO_QB" );
			}
		}

		[NotNull]
		public static string TP_TRANSFERRED_TO_QB( [NotNull] object arg0 )
		{
			const string msg = @"TP_TRANSFERRED_TO_QB";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		/// <summary>
		/// Takes one argument and forwards it untouched in slot 0 with the key.
		/// </summary>
		[NotNull]
		public static string TP_UNKNOWN_ERROR( [NotNull] object arg0 )
		{
			const string msg = @"TP_UNKNOWN_ERROR";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TRACE_AND_ACCESS_REQUIRED
		{
			get
			{
				return RC.GetStr( @"TRACE_AND_ACCESS_REQUIRED" );
			}
		}

		[NotNull]
		public static string TRADE
		{
			get
			{
				return RC.GetStr( @"TRADE" );
			}
		}

		[NotNull]
		public static string TRAPEZOIDAL
		{
			get
			{
				return RC.GetStr( @"TRAPEZOIDAL" );
			}
		}

		[NotNull]
		public static string TREATED_LUMBER
		{
			get
			{
				return RC.GetStr( @"TREATED_LUMBER" );
			}
		}

		[NotNull]
		public static string TREATED_PLYWOOD
		{
			get
			{
				return RC.GetStr( @"TREATED_PLYWOOD" );
			}
		}

		[NotNull]
		public static string TREE_DOWN_NO_DAMAGE
		{
			get
			{
				return RC.GetStr( @"TREE_DOWN_NO_DAMAGE" );
			}
		}

		[NotNull]
		public static string TREE_VIEW
		{
			get
			{
				return RC.GetStr( @"TREE_VIEW" );
			}
		}

		[NotNull]
		public static string TRIANGULAR
		{
			get
			{
				return RC.GetStr( @"TRIANGULAR" );
			}
		}

		[NotNull]
		public static string TRIPLE
		{
			get
			{
				return RC.GetStr( @"TRIPLE" );
			}
		}

		[NotNull]
		public static string TRUSS_CENTERS
		{
			get
			{
				return RC.GetStr( @"TRUSS_CENTERS" );
			}
		}

		[NotNull]
		public static string TRUSS_CENTERS_LABEL
		{
			get
			{
				return RC.GetStr( @"TRUSS_CENTERS_LABEL" );
			}
		}

		[NotNull]
		public static string TUESDAY
		{
			get
			{
				return RC.GetStr( @"TUESDAY" );
			}
		}

		/// <summary>
		/// TURN_FILTER_OFF and TURN_FILTER_ON are separate keys, as are TURN_SEARCH_OFF and
		/// TURN_SEARCH_ON. A caller picks one by the state it wants to show, and no member here
		/// chooses between them.
		/// </summary>
		[NotNull]
		public static string TURN_FILTER_OFF
		{
			get
			{
				return RC.GetStr( @"TURN_FILTER_OFF" );
			}
		}

		[NotNull]
		public static string TURN_FILTER_ON
		{
			get
			{
				return RC.GetStr( @"TURN_FILTER_ON" );
			}
		}

		[NotNull]
		public static string TURN_SEARCH_OFF
		{
			get
			{
				return RC.GetStr( @"TURN_SEARCH_OFF" );
			}
		}

		[NotNull]
		public static string TURN_SEARCH_ON
		{
			get
			{
				return RC.GetStr( @"TURN_SEARCH_ON" );
			}
		}

		[NotNull]
		public static string TWELVE
		{
			get
			{
				return RC.GetStr( @"TWELVE" );
			}
		}

		[NotNull]
		public static string TWENTIETH_TO_NINETY_NINTH_YEAR
		{
			get
			{
				return RC.GetStr( @"TWENTIETH_TO_NINETY_NINTH_YEAR" );
			}
		}

		[NotNull]
		public static string TWO
		{
			get
			{
				return RC.GetStr( @"TWO" );
			}
		}

		/// <summary>
		/// This method is the one member whose name differs from its key. The name ends in _1,
		/// while the key below carries the text {1}, so searching by member name will not find the
		/// key.
		/// </summary>
		[NotNull]
		public static string TYPE_IN_1( [NotNull] object arg0, [NotNull] object arg1 )
		{
			// The key literal includes the braces and the 1 as written, and RC.GetStr receives
			// exactly that text. Two arguments are still passed, arg0 in slot 0 and arg1 in slot
			// 1.
			const string msg = @"TYPE_IN_{1}";
			var args = new object[] { arg0, arg1 };
			return RC.GetStr( msg, args );
		}

		/// <summary>
		/// Single-argument form with a key that matches its name, unlike TYPE_IN_1 above.
		/// </summary>
		[NotNull]
		public static string TYPE_IN_TARGET( [NotNull] object arg0 )
		{
			const string msg = @"TYPE_IN_TARGET";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string TYPE_OF_LOSS_CODES_LABEL
		{
			get
			{
				return RC.GetStr( @"TYPE_OF_LOSS_CODES_LABEL" );
			}
		}

		/// <summary>
		/// The TZ_ properties are all key-only lookups, fetched one at a time. No list or ordering
		/// of them is built here.
		/// </summary>
		[NotNull]
		public static string TZ_ALASKA
		{
			get
			{
				return RC.GetStr( @"TZ_ALASKA" );
			}
		}

		[NotNull]
		public static string TZ_ARIZONA
		{
			get
			{
				return RC.GetStr( @"TZ_ARIZONA" );
			}
		}

		[NotNull]
		public static string TZ_ATLANTIC
		{
			get
			{
				return RC.GetStr( @"TZ_ATLANTIC" );
			}
		}

		[NotNull]
		public static string TZ_AUSTRALIAN
		{
			get
			{
				return RC.GetStr( @"TZ_AUSTRALIAN" );
			}
		}

		[NotNull]
		public static string TZ_BRASILIA
		{
			get
			{
				return RC.GetStr( @"TZ_BRASILIA" );
			}
		}

		[NotNull]
		public static string TZ_CENTRAL
		{
			get
			{
				return RC.GetStr( @"TZ_CENTRAL" );
			}
		}

		[NotNull]
		public static string TZ_CENTRAL_EUROPEAN
		{
			get
			{
				return RC.GetStr( @"TZ_CENTRAL_EUROPEAN" );
			}
		}

		[NotNull]
		public static string TZ_EASTERN
		{
			get
			{
				return RC.GetStr( @"TZ_EASTERN" );
			}
		}

		[NotNull]
		public static string TZ_GMT
		{
			get
			{
				return RC.GetStr( @"TZ_GMT" );
			}
		}

		[NotNull]
		public static string TZ_HAWAII
		{
			get
			{
				return RC.GetStr( @"TZ_HAWAII" );
			}
		}

		[NotNull]
		public static string TZ_MOUNTAIN
		{
			get
			{
				return RC.GetStr( @"TZ_MOUNTAIN" );
			}
		}

		[NotNull]
		public static string TZ_NEW_ZEALAND
		{
			get
			{
				return RC.GetStr( @"TZ_NEW_ZEALAND" );
			}
		}

		[NotNull]
		public static string TZ_NEWFOUNDLAND
		{
			get
			{
				return RC.GetStr( @"TZ_NEWFOUNDLAND" );
			}
		}

		[NotNull]
		public static string TZ_PACIFIC
		{
			get
			{
				return RC.GetStr( @"TZ_PACIFIC" );
			}
		}

		/// <summary>
		/// Key-only property. The ENTERED and EXCLUDED variants below are separate keys.
		/// </summary>
		[NotNull]
		public static string UI_3RDPARTY_MB_DUP_COST_CODE_ENTERED
		{
			get
			{
				return RC.GetStr( @"UI_3RDPARTY_MB_DUP_COST_CODE_ENTERED" );
			}
		}

		[NotNull]
		public static string UI_3RDPARTY_MB_DUP_COST_CODES_EXCLUDED
		{
			get
			{
				return RC.GetStr( @"UI_3RDPARTY_MB_DUP_COST_CODES_EXCLUDED" );
			}
		}

		[NotNull]
		public static string UI_UI_CLOSE
		{
			get
			{
				return RC.GetStr( @"UI_UI_CLOSE" );
			}
		}

		/// <summary>
		/// UI_XO_STATUS_BAR_PROFILE and UI_XO_STATUS_BAR_STATUS each take one argument and send
		/// different keys. One cannot stand in for the other.
		/// </summary>
		[NotNull]
		public static string UI_XO_STATUS_BAR_PROFILE( [NotNull] object arg0 )
		{
			const string msg = @"UI_XO_STATUS_BAR_PROFILE";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string UI_XO_STATUS_BAR_STATUS( [NotNull] object arg0 )
		{
			const string msg = @"UI_XO_STATUS_BAR_STATUS";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string UNABLE_TO_CHECK_FOR_LORDEVEX_UPDATES
		{
			get
			{
				return RC.GetStr( @"UNABLE_TO_CHECK_FOR_LORDEVEX_UPDATES" );
			}
		}

		/// <summary>
		/// UNABLE_TO_COLLECT_ADDRESS_ESTIMATE and its plural UNABLE_TO_COLLECT_ADDRESS_ESTIMATES
		/// are separate keys. Choosing between singular and plural is left to the caller.
		/// </summary>
		[NotNull]
		public static string UNABLE_TO_COLLECT_ADDRESS_ESTIMATE
		{
			get
			{
				return RC.GetStr( @"UNABLE_TO_COLLECT_ADDRESS_ESTIMATE" );
			}
		}

		[NotNull]
		public static string UNABLE_TO_COLLECT_ADDRESS_ESTIMATES
		{
			get
			{
				return RC.GetStr( @"UNABLE_TO_COLLECT_ADDRESS_ESTIMATES" );
			}
		}

		[NotNull]
		public static string UNABLE_TO_CONFIGURE_NEW_PROFILES
		{
			get
			{
				return RC.GetStr( @"UNABLE_TO_CONFIGURE_NEW_PROFILES" );
			}
		}

		/// <summary>
		/// The one-argument version of the database connection text. The variant below takes a
		/// second value and uses its own key, rather than adding to this one.
		/// </summary>
		[NotNull]
		public static string UNABLE_TO_CONNECT_TO_DATABASE( [NotNull] object arg0 )
		{
			const string msg = @"UNABLE_TO_CONNECT_TO_DATABASE";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		/// <summary>
		/// Two-argument form: arg0 lands in slot 0 and arg1 in slot 1. Callers wanting the plain
		/// form without a second value use UNABLE_TO_CONNECT_TO_DATABASE instead.
		/// </summary>
		[NotNull]
		public static string UNABLE_TO_CONNECT_TO_DATABASE_WITH_REASON( [NotNull] object arg0, [NotNull] object arg1 )
		{
			const string msg = @"UNABLE_TO_CONNECT_TO_DATABASE_WITH_REASON";
			var args = new object[] { arg0, arg1 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string UNABLE_TO_CONNECT_TO_LORDEVEX
		{
			get
			{
				return RC.GetStr( @"UNABLE_TO_CONNECT_TO_LORDEVEX" );
			}
		}

		[NotNull]
		public static string UNABLE_TO_DETERMINE_NEW_PROFILES
		{
			get
			{
				return RC.GetStr( @"UNABLE_TO_DETERMINE_NEW_PROFILES" );
			}
		}

		[NotNull]
		public static string UNABLE_TO_EXPORT_PROJECT
		{
			get
			{
				return RC.GetStr( @"UNABLE_TO_EXPORT_PROJECT" );
			}
		}

		[NotNull]
		public static string UNABLE_TO_INSTALL_NEW_PROFILES
		{
			get
			{
				return RC.GetStr( @"UNABLE_TO_INSTALL_NEW_PROFILES" );
			}
		}

		[NotNull]
		public static string UNABLE_TO_INSTALL_PROFILE_DATA
		{
			get
			{
				return RC.GetStr( @"UNABLE_TO_INSTALL_PROFILE_DATA" );
			}
		}

		[NotNull]
		public static string UNABLE_TO_MAKE_A_DECISION
		{
			get
			{
				return RC.GetStr( @"UNABLE_TO_MAKE_A_DECISION" );
			}
		}

		[NotNull]
		public static string UNABLE_TO_OPEN_PROJECT
		{
			get
			{
				return RC.GetStr( @"UNABLE_TO_OPEN_PROJECT" );
			}
		}

		[NotNull]
		public static string UNABLE_TO_PROCESS
		{
			get
			{
				return RC.GetStr( @"UNABLE_TO_PROCESS" );
			}
		}

		/// <summary>
		/// One argument goes into slot 0. Like every method here, it sends no other data.
		/// </summary>
		[NotNull]
		public static string UNABLE_TO_PROCESS_XACTCENTRAL_INBOX( [NotNull] object arg0 )
		{
			const string msg = @"UNABLE_TO_PROCESS_XACTCENTRAL_INBOX";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string UNABLE_TO_REGISTER_WITH_LORDEVEX
		{
			get
			{
				return RC.GetStr( @"UNABLE_TO_REGISTER_WITH_LORDEVEX" );
			}
		}

		[NotNull]
		public static string UNABLE_TO_RETRIEVE_NEW_PROFILES
		{
			get
			{
				return RC.GetStr( @"UNABLE_TO_RETRIEVE_NEW_PROFILES" );
			}
		}

		[NotNull]
		public static string UNABLE_TO_RETRIEVE_PROJECT
		{
			get
			{
				return RC.GetStr( @"UNABLE_TO_RETRIEVE_PROJECT" );
			}
		}

		[NotNull]
		public static string UNABLE_TO_RETURN_LICENCES_UNINSTALL
		{
			get
			{
				return RC.GetStr( @"UNABLE_TO_RETURN_LICENCES_UNINSTALL" );
			}
		}

		/// <summary>
		/// Single-argument form. The value passed is not checked or converted before it is placed
		/// in the array.
		/// </summary>
		[NotNull]
		public static string UNABLE_TO_SETUP_DATA_FOR_PROFILE( [NotNull] object arg0 )
		{
			const string msg = @"UNABLE_TO_SETUP_DATA_FOR_PROFILE";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string UNABLE_TO_UNPACKAGE_PROFILE_SPECIFIC_FILES
		{
			get
			{
				return RC.GetStr( @"UNABLE_TO_UNPACKAGE_PROFILE_SPECIFIC_FILES" );
			}
		}

		[NotNull]
		public static string UNABLE_TO_UPDATE_REFERRAL
		{
			get
			{
				return RC.GetStr( @"UNABLE_TO_UPDATE_REFERRAL" );
			}
		}

		[NotNull]
		public static string UNDER
		{
			get
			{
				return RC.GetStr( @"UNDER" );
			}
		}

		[NotNull]
		public static string UNDERLAYMENT
		{
			get
			{
				return RC.GetStr( @"UNDERLAYMENT" );
			}
		}

		[NotNull]
		public static string UNDO_LABOR_MINIMUM_DELETE
		{
			get
			{
				return RC.GetStr( @"UNDO_LABOR_MINIMUM_DELETE" );
			}
		}

		[NotNull]
		public static string UNFINISHED
		{
			get
			{
				return RC.GetStr( @"UNFINISHED" );
			}
		}

		/// <summary>
		/// Builds a one-element array from arg0 and passes it with the key, the same steps as every
		/// one-argument member here.
		/// </summary>
		[NotNull]
		public static string UNINSTALL_DATA_IN_USE( [NotNull] object arg0 )
		{
			const string msg = @"UNINSTALL_DATA_IN_USE";
			var args = new object[] { arg0 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string UNIT_FOOT
		{
			get
			{
				return RC.GetStr( @"UNIT_FOOT" );
			}
		}

		[NotNull]
		public static string UNIT_PRICES
		{
			get
			{
				return RC.GetStr( @"UNIT_PRICES" );
			}
		}

		[NotNull]
		public static string UNIT_SQUARE
		{
			get
			{
				return RC.GetStr( @"UNIT_SQUARE" );
			}
		}

		[NotNull]
		public static string UNLIKELY_TO_EXCEED_DA
		{
			get
			{
				return RC.GetStr( @"UNLIKELY_TO_EXCEED_DA" );
			}
		}

		[NotNull]
		public static string UNRECOGNIZED_PROVIDER
		{
			get
			{
				return RC.GetStr( @"UNRECOGNIZED_PROVIDER" );
			}
		}

		[NotNull]
		public static string UNREINF_BLOCK
		{
			get
			{
				return RC.GetStr( @"UNREINF_BLOCK" );
			}
		}

		[NotNull]
		public static string UNSPECIFIED
		{
			get
			{
				return RC.GetStr( @"UNSPECIFIED" );
			}
		}

		[NotNull]
		public static string UNSUPPORTED_FILE_FORMAT
		{
			get
			{
				return RC.GetStr( @"UNSUPPORTED_FILE_FORMAT" );
			}
		}

		/// <summary>
		/// Two arguments in parameter order, so arg0 goes to slot 0 and arg1 to slot 1. Swapping
		/// them at the call site swaps their slots.
		/// </summary>
		[NotNull]
		public static string UNZIP_FAILED( [NotNull] object arg0, [NotNull] object arg1 )
		{
			const string msg = @"UNZIP_FAILED";
			var args = new object[] { arg0, arg1 };
			return RC.GetStr( msg, args );
		}

		[NotNull]
		public static string UPDATE_BASELINE
		{
			get
			{
				return RC.GetStr( @"UPDATE_BASELINE" );
			}
		}

		/// <summary>
		/// UPDATE_COVERAGE and UPDATE_COVERAGE_ITEMS are different keys. Each getter fetches only
		/// its own.
		/// </summary>
		[NotNull]
		public static string UPDATE_COVERAGE
		{
			get
			{
				return RC.GetStr( @"UPDATE_COVERAGE" );
			}
		}

		[NotNull]
		public static string UPDATE_COVERAGE_ITEMS
		{
			get
			{
				return RC.GetStr( @"UPDATE_COVERAGE_ITEMS" );
			}
		}
	}
}
