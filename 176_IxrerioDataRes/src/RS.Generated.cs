/*
 * Gives each string key a named static member of RS, so callers write RS.ADD instead of a raw
 * literal. Entries without arguments are read-only properties. Each getter hands its fixed key to
 * RC.GetStr on every read, and RS keeps no value between reads. Entries that take arguments are
 * methods: they put the key in a local R, pack the arguments into a local object array A in
 * parameter order, and pass both to RC.GetStr. The members share no state and need no call order,
 * and each summary quotes the exact key its member passes. Member names follow the key with
 * unusable characters replaced; for example "19.2INCH" becomes _19DOT2INCH, "3/4INCH_T_&_G"
 * becomes _3_4INCH_T_AND_G, a comma becomes an underscore, and a leading digit gets an underscore
 * prefix.
 */
namespace Ixrerio.Data.Res
{
	using Core.Sys;

	///<summary>So named to (1) be unique and (2) be terse.</summary>
	public static partial class RS
	{
		/// <summary>":_COMPLETE"</summary>
		[NotNull]
		public static string COLON_COMPLETE { get { return RC.GetStr(":_COMPLETE"); } }

		/// <summary>"{0}_IN_{1}"</summary>
		[NotNull]
		public static string _0_IN_1([NotNull]object arg0, [NotNull]object arg1)
		{
			// R holds the same literal that the summary quotes; if one is edited without the
			// other, the summary no longer names the key actually sent. This key carries two
			// numbered brace markers, and the member name _0_IN_1 keeps their digits while
			// dropping the braces.
			string R = "{0}_IN_{1}";
			// The initializer sets the element order: arg0 lands at index 0 and arg1 at index 1,
			// the same indices written as {0} and {1} in R. For example, _0_IN_1(3, "Kitchen")
			// builds A = {3, "Kitchen"}, with the int 3 boxed to object. Swapping the two
			// initializers would swap which value sits under which index.
			object[] A = { arg0, arg1 };
			// The key goes first and the argument array second, in a single call. RS hands the
			// result back untouched, so whether the returned string is really non-null as
			// [NotNull] promises rests on RC.GetStr, not on anything done here.
			return RC.GetStr(R, A);
		}

		/// <summary>"{0}_MATCHING_ITEMS"</summary>
		[NotNull]
		public static string _0_MATCHING_ITEMS([NotNull]object arg0)
		{
			// This key has one marker, {0}, at its start, which is why the member name begins with
			// _0; C# identifiers cannot start with a digit, so the leading underscore is required.
			string R = "{0}_MATCHING_ITEMS";
			// A has exactly one element because the method has one parameter. For example,
			// _0_MATCHING_ITEMS(12) yields A = {12}. The [NotNull] on arg0 is only an attribute:
			// the body checks nothing, so a null argument becomes a null element of A.
			object[] A = { arg0 };
			// A new array is created on every call and is not kept by RS. Two threads calling this
			// at once therefore never share an A; they share only the interned key literal.
			return RC.GetStr(R, A);
		}

		/// <summary>"1/2INCH"</summary>
		[NotNull]
		public static string _1_2INCH { get { return RC.GetStr("1/2INCH"); } }

		/// <summary>"1/2INCH_BC_PLYWOOD"</summary>
		[NotNull]
		public static string _1_2INCH_BC_PLYWOOD { get { return RC.GetStr("1/2INCH_BC_PLYWOOD"); } }

		/// <summary>"1/2INCH_CDX_PLYWOOD"</summary>
		[NotNull]
		public static string _1_2INCH_CDX_PLYWOOD { get { return RC.GetStr("1/2INCH_CDX_PLYWOOD"); } }

		/// <summary>"1/2INCH_PARTICLE_BOARD"</summary>
		[NotNull]
		public static string _1_2INCH_PARTICLE_BOARD { get { return RC.GetStr("1/2INCH_PARTICLE_BOARD"); } }

		/// <summary>"1/2INCH_TREATED_PLYWOOD"</summary>
		[NotNull]
		public static string _1_2INCH_TREATED_PLYWOOD { get { return RC.GetStr("1/2INCH_TREATED_PLYWOOD"); } }

		/// <summary>"1/2INCH_WAFERBOARD"</summary>
		[NotNull]
		public static string _1_2INCH_WAFERBOARD { get { return RC.GetStr("1/2INCH_WAFERBOARD"); } }

		/// <summary>"1/4INCH_5_PLY"</summary>
		[NotNull]
		public static string _1_4INCH_5_PLY { get { return RC.GetStr("1/4INCH_5_PLY"); } }

		/// <summary>"1/4INCH_BC_PLYWOOD"</summary>
		[NotNull]
		public static string _1_4INCH_BC_PLYWOOD { get { return RC.GetStr("1/4INCH_BC_PLYWOOD"); } }

		/// <summary>"1/4INCH_LAUAN_PLYWOOD"</summary>
		[NotNull]
		public static string _1_4INCH_LAUAN_PLYWOOD { get { return RC.GetStr("1/4INCH_LAUAN_PLYWOOD"); } }

		/// <summary>"1/4INCH_MASONITE"</summary>
		[NotNull]
		public static string _1_4INCH_MASONITE { get { return RC.GetStr("1/4INCH_MASONITE"); } }

		/// <summary>"1/4INCH_W.P._WAFERBOARD"</summary>
		[NotNull]
		public static string _1_4INCH_WDOTPDOT_WAFERBOARD { get { return RC.GetStr("1/4INCH_W.P._WAFERBOARD"); } }

		/// <summary>"1_1/8INCH_T&_G_PLYWOOD"</summary>
		[NotNull]
		public static string _1_1_8INCH_TAND_G_PLYWOOD { get { return RC.GetStr("1_1/8INCH_T&_G_PLYWOOD"); } }

		/// <summary>"1_1/8INCH_T_&_G_PLYWOOD"</summary>
		[NotNull]
		public static string _1_1_8INCH_T_AND_G_PLYWOOD { get { return RC.GetStr("1_1/8INCH_T_&_G_PLYWOOD"); } }

		/// <summary>"1000_TO_2000"</summary>
		[NotNull]
		public static string _1000_TO_2000 { get { return RC.GetStr("1000_TO_2000"); } }

		/// <summary>"10000_TO_20000"</summary>
		[NotNull]
		public static string _10000_TO_20000 { get { return RC.GetStr("10000_TO_20000"); } }

		/// <summary>"10INCH"</summary>
		[NotNull]
		public static string _10INCH { get { return RC.GetStr("10INCH"); } }

		/// <summary>"12INCH"</summary>
		[NotNull]
		public static string _12INCH { get { return RC.GetStr("12INCH"); } }

		/// <summary>"16INCH"</summary>
		[NotNull]
		public static string _16INCH { get { return RC.GetStr("16INCH"); } }

		/// <summary>"19.2INCH"</summary>
		[NotNull]
		public static string _19DOT2INCH { get { return RC.GetStr("19.2INCH"); } }

		/// <summary>"1FOOT0INCH"</summary>
		[NotNull]
		public static string _1FOOT0INCH { get { return RC.GetStr("1FOOT0INCH"); } }

		/// <summary>"20_YEAR,_THREE_TAB_SHINGLES"</summary>
		[NotNull]
		public static string _20_YEAR__THREE_TAB_SHINGLES { get { return RC.GetStr("20_YEAR,_THREE_TAB_SHINGLES"); } }

		/// <summary>"2000_TO_5000"</summary>
		[NotNull]
		public static string _2000_TO_5000 { get { return RC.GetStr("2000_TO_5000"); } }

		/// <summary>"24INCH"</summary>
		[NotNull]
		public static string _24INCH { get { return RC.GetStr("24INCH"); } }

		/// <summary>"25_YEAR,_THREE_TAB_SHINGLES"</summary>
		[NotNull]
		public static string _25_YEAR__THREE_TAB_SHINGLES { get { return RC.GetStr("25_YEAR,_THREE_TAB_SHINGLES"); } }

		/// <summary>"25_YEAR,_T-LOCK_SHINGLES"</summary>
		[NotNull]
		public static string _25_YEAR__T_LOCK_SHINGLES { get { return RC.GetStr("25_YEAR,_T-LOCK_SHINGLES"); } }

		/// <summary>"2INCH_X_10INCH"</summary>
		[NotNull]
		public static string _2INCH_X_10INCH { get { return RC.GetStr("2INCH_X_10INCH"); } }

		/// <summary>"2INCH_X_12INCH"</summary>
		[NotNull]
		public static string _2INCH_X_12INCH { get { return RC.GetStr("2INCH_X_12INCH"); } }

		/// <summary>"2INCH_X_6INCH"</summary>
		[NotNull]
		public static string _2INCH_X_6INCH { get { return RC.GetStr("2INCH_X_6INCH"); } }

		/// <summary>"2INCH_X_8INCH"</summary>
		[NotNull]
		public static string _2INCH_X_8INCH { get { return RC.GetStr("2INCH_X_8INCH"); } }

		/// <summary>"3/4INCH_BC_PLYWOOD"</summary>
		[NotNull]
		public static string _3_4INCH_BC_PLYWOOD { get { return RC.GetStr("3/4INCH_BC_PLYWOOD"); } }

		/// <summary>"3/4INCH_CDX_PLYWOOD"</summary>
		[NotNull]
		public static string _3_4INCH_CDX_PLYWOOD { get { return RC.GetStr("3/4INCH_CDX_PLYWOOD"); } }

		/// <summary>"3/4INCH_PARTICLE_BOARD"</summary>
		[NotNull]
		public static string _3_4INCH_PARTICLE_BOARD { get { return RC.GetStr("3/4INCH_PARTICLE_BOARD"); } }

		/// <summary>"3/4INCH_T_&_G_PLYWOOD"</summary>
		[NotNull]
		public static string _3_4INCH_T_AND_G_PLYWOOD { get { return RC.GetStr("3/4INCH_T_&_G_PLYWOOD"); } }

		/// <summary>"3/4INCH_T_&_G_WAFERBOARD"</summary>
		[NotNull]
		public static string _3_4INCH_T_AND_G_WAFERBOARD { get { return RC.GetStr("3/4INCH_T_&_G_WAFERBOARD"); } }

		/// <summary>"3/4INCH_TREATED_PLYWOOD"</summary>
		[NotNull]
		public static string _3_4INCH_TREATED_PLYWOOD { get { return RC.GetStr("3/4INCH_TREATED_PLYWOOD"); } }

		/// <summary>"3/8INCH_BC_PLYWOOD"</summary>
		[NotNull]
		public static string _3_8INCH_BC_PLYWOOD { get { return RC.GetStr("3/8INCH_BC_PLYWOOD"); } }

		/// <summary>"3/8INCH_PARTICLE_BOARD"</summary>
		[NotNull]
		public static string _3_8INCH_PARTICLE_BOARD { get { return RC.GetStr("3/8INCH_PARTICLE_BOARD"); } }

		/// <summary>"3_PLY_BUILT-UP_2/ALUM_COATING"</summary>
		[NotNull]
		public static string _3_PLY_BUILT_UP_2_ALUM_COATING { get { return RC.GetStr("3_PLY_BUILT-UP_2/ALUM_COATING"); } }

		/// <summary>"3_PLY_BUILT-UP_W/GRAVEL"</summary>
		[NotNull]
		public static string _3_PLY_BUILT_UP_W_GRAVEL { get { return RC.GetStr("3_PLY_BUILT-UP_W/GRAVEL"); } }

		/// <summary>"30_YEAR,_LAMINATED_SHINGLES"</summary>
		[NotNull]
		public static string _30_YEAR__LAMINATED_SHINGLES { get { return RC.GetStr("30_YEAR,_LAMINATED_SHINGLES"); } }

		/// <summary>"4_PLY_BUILT-UP_W/ALUM_COATING"</summary>
		[NotNull]
		public static string _4_PLY_BUILT_UP_W_ALUM_COATING { get { return RC.GetStr("4_PLY_BUILT-UP_W/ALUM_COATING"); } }

		/// <summary>"4_PLY_BUILT-UP_W/GRAVEL"</summary>
		[NotNull]
		public static string _4_PLY_BUILT_UP_W_GRAVEL { get { return RC.GetStr("4_PLY_BUILT-UP_W/GRAVEL"); } }

		/// <summary>"40_YEAR,_LAMINATED_SHINGLES"</summary>
		[NotNull]
		public static string _40_YEAR__LAMINATED_SHINGLES { get { return RC.GetStr("40_YEAR,_LAMINATED_SHINGLES"); } }

		/// <summary>"4INCH"</summary>
		[NotNull]
		public static string _4INCH { get { return RC.GetStr("4INCH"); } }

		/// <summary>"5/8INCH"</summary>
		[NotNull]
		public static string _5_8INCH { get { return RC.GetStr("5/8INCH"); } }

		/// <summary>"5/8INCH_BC_PLYWOOD"</summary>
		[NotNull]
		public static string _5_8INCH_BC_PLYWOOD { get { return RC.GetStr("5/8INCH_BC_PLYWOOD"); } }

		/// <summary>"5/8INCH_CDX_PLYWOOD"</summary>
		[NotNull]
		public static string _5_8INCH_CDX_PLYWOOD { get { return RC.GetStr("5/8INCH_CDX_PLYWOOD"); } }

		/// <summary>"5/8INCH_PLYWOOD"</summary>
		[NotNull]
		public static string _5_8INCH_PLYWOOD { get { return RC.GetStr("5/8INCH_PLYWOOD"); } }

		/// <summary>"5/8INCH_T_&_G_PLYWOOD"</summary>
		[NotNull]
		public static string _5_8INCH_T_AND_G_PLYWOOD { get { return RC.GetStr("5/8INCH_T_&_G_PLYWOOD"); } }

		/// <summary>"5/8INCH_TREATED_PLYWOOD"</summary>
		[NotNull]
		public static string _5_8INCH_TREATED_PLYWOOD { get { return RC.GetStr("5/8INCH_TREATED_PLYWOOD"); } }

		/// <summary>"5/8INCH_WAFERBOARD"</summary>
		[NotNull]
		public static string _5_8INCH_WAFERBOARD { get { return RC.GetStr("5/8INCH_WAFERBOARD"); } }

		/// <summary>"5_PLY_BUILT-UP_W/ALUM_COATING"</summary>
		[NotNull]
		public static string _5_PLY_BUILT_UP_W_ALUM_COATING { get { return RC.GetStr("5_PLY_BUILT-UP_W/ALUM_COATING"); } }

		/// <summary>"5_PLY_BUILT-UP_W/GRAVEL"</summary>
		[NotNull]
		public static string _5_PLY_BUILT_UP_W_GRAVEL { get { return RC.GetStr("5_PLY_BUILT-UP_W/GRAVEL"); } }

		/// <summary>"50_YEAR,_LAMINATED_SHINGLES"</summary>
		[NotNull]
		public static string _50_YEAR__LAMINATED_SHINGLES { get { return RC.GetStr("50_YEAR,_LAMINATED_SHINGLES"); } }

		/// <summary>"5000_TO_10000"</summary>
		[NotNull]
		public static string _5000_TO_10000 { get { return RC.GetStr("5000_TO_10000"); } }

		/// <summary>"6INCH"</summary>
		[NotNull]
		public static string _6INCH { get { return RC.GetStr("6INCH"); } }

		/// <summary>"8INCH"</summary>
		[NotNull]
		public static string _8INCH { get { return RC.GetStr("8INCH"); } }

		/// <summary>"ABORT"</summary>
		[NotNull]
		public static string ABORT { get { return RC.GetStr("ABORT"); } }

		/// <summary>"ACCESSING_PAYMENT_TRACKER_WILL_CHANGE_THE_STATUS_OF_YOUR_COLLABORATION"</summary>
		[NotNull]
		public static string ACCESSING_PAYMENT_TRACKER_WILL_CHANGE_THE_STATUS_OF_YOUR_COLLABORATION { get { return RC.GetStr("ACCESSING_PAYMENT_TRACKER_WILL_CHANGE_THE_STATUS_OF_YOUR_COLLABORATION"); } }

		/// <summary>"ACCOUNT_IN_USE_FORCE_LOGIN"</summary>
		[NotNull]
		public static string ACCOUNT_IN_USE_FORCE_LOGIN { get { return RC.GetStr("ACCOUNT_IN_USE_FORCE_LOGIN"); } }

		/// <summary>"ACT_COL"</summary>
		[NotNull]
		public static string ACT_COL { get { return RC.GetStr("ACT_COL"); } }

		/// <summary>"ACT_DIARY_ACTION"</summary>
		[NotNull]
		public static string ACT_DIARY_ACTION { get { return RC.GetStr("ACT_DIARY_ACTION"); } }

		/// <summary>"ACT_DIARY_ACTIVITY"</summary>
		[NotNull]
		public static string ACT_DIARY_ACTIVITY { get { return RC.GetStr("ACT_DIARY_ACTIVITY"); } }

		/// <summary>"ACT_DIARY_OBJ"</summary>
		[NotNull]
		public static string ACT_DIARY_OBJ { get { return RC.GetStr("ACT_DIARY_OBJ"); } }

		/// <summary>"ACT_DIARY_PROCESS"</summary>
		[NotNull]
		public static string ACT_DIARY_PROCESS { get { return RC.GetStr("ACT_DIARY_PROCESS"); } }

		/// <summary>"ACTION_ITEM_FILE_IN_INBOX"</summary>
		[NotNull]
		public static string ACTION_ITEM_FILE_IN_INBOX([NotNull]object arg0)
		{
			// Unlike _0_IN_1, this key has no brace markers, yet the method still takes an
			// argument. What makes an entry a method rather than a property is that it sends
			// arguments, because a C# property getter cannot take parameters; it is not decided by
			// what the key text looks like.
			string R = "ACTION_ITEM_FILE_IN_INBOX";
			// Because A is declared as object[] and built with an initializer, an arg0 that is
			// itself an array stays one single element of A rather than being spread into several
			// elements.
			object[] A = { arg0 };
			// The pair (R, A) is passed as is. The key text is not combined with arg0 anywhere in
			// RS, so any use of the argument happens inside RC.GetStr.
			return RC.GetStr(R, A);
		}

		/// <summary>"ACTION_ITEM_FILE_NOT_FOUND"</summary>
		[NotNull]
		public static string ACTION_ITEM_FILE_NOT_FOUND { get { return RC.GetStr("ACTION_ITEM_FILE_NOT_FOUND"); } }

		/// <summary>"ACTIVITY_CALENDAR_ACTIVITY"</summary>
		[NotNull]
		public static string ACTIVITY_CALENDAR_ACTIVITY { get { return RC.GetStr("ACTIVITY_CALENDAR_ACTIVITY"); } }

		/// <summary>"ACTIVITY_COMPLETED"</summary>
		[NotNull]
		public static string ACTIVITY_COMPLETED { get { return RC.GetStr("ACTIVITY_COMPLETED"); } }

		/// <summary>"ACTIVITY_DAYCARD"</summary>
		[NotNull]
		public static string ACTIVITY_DAYCARD { get { return RC.GetStr("ACTIVITY_DAYCARD"); } }

		/// <summary>"ACTIVITY_DIARY"</summary>
		[NotNull]
		public static string ACTIVITY_DIARY { get { return RC.GetStr("ACTIVITY_DIARY"); } }

		/// <summary>"ACTIVITY_DIARY_PAID_BY_EMPLOYEE"</summary>
		[NotNull]
		public static string ACTIVITY_DIARY_PAID_BY_EMPLOYEE { get { return RC.GetStr("ACTIVITY_DIARY_PAID_BY_EMPLOYEE"); } }

		/// <summary>"ACTIVITY_DIARY_PERSONAL_CAR"</summary>
		[NotNull]
		public static string ACTIVITY_DIARY_PERSONAL_CAR { get { return RC.GetStr("ACTIVITY_DIARY_PERSONAL_CAR"); } }

		/// <summary>"ACTIVITY_PROCESS"</summary>
		[NotNull]
		public static string ACTIVITY_PROCESS { get { return RC.GetStr("ACTIVITY_PROCESS"); } }

		/// <summary>"ACTIVITY_REPORT"</summary>
		[NotNull]
		public static string ACTIVITY_REPORT { get { return RC.GetStr("ACTIVITY_REPORT"); } }

		/// <summary>"ACTIVITY_WILL_BE_CHANGED_TO_{0}_DO_YOU_WANT_TO_CONTINUE"</summary>
		[NotNull]
		public static string ACTIVITY_WILL_BE_CHANGED_TO_0_DO_YOU_WANT_TO_CONTINUE([NotNull]object arg0)
		{
			// Here the {0} marker sits in the middle of the key, and the member name keeps the
			// digit in that same place (..._TO_0_DO_...), so a reader can map name to key by
			// position.
			string R = "ACTIVITY_WILL_BE_CHANGED_TO_{0}_DO_YOU_WANT_TO_CONTINUE";
			// arg0 is the only value sent with this key, so it is the one that corresponds to the
			// {0} marker; adding a second parameter would need a second initializer element in
			// this list to reach RC.GetStr.
			object[] A = { arg0 };
			// The call returns whatever RC.GetStr produces for this key and array. RS adds no
			// prefix, suffix or trimming, so the caller sees exactly that result.
			return RC.GetStr(R, A);
		}

		/// <summary>"ADD"</summary>
		[NotNull]
		public static string ADD { get { return RC.GetStr("ADD"); } }

		/// <summary>"ADD_ACTIVITY"</summary>
		[NotNull]
		public static string ADD_ACTIVITY { get { return RC.GetStr("ADD_ACTIVITY"); } }

		/// <summary>"ADD_ADDL_COV_NAME"</summary>
		[NotNull]
		public static string ADD_ADDL_COV_NAME { get { return RC.GetStr("ADD_ADDL_COV_NAME"); } }

		/// <summary>"ADD_BALUSTER"</summary>
		[NotNull]
		public static string ADD_BALUSTER { get { return RC.GetStr("ADD_BALUSTER"); } }

		/// <summary>"ADD_COV_INFO"</summary>
		[NotNull]
		public static string ADD_COV_INFO { get { return RC.GetStr("ADD_COV_INFO"); } }

		/// <summary>"ADD_ESTIMATE_TASK"</summary>
		[NotNull]
		public static string ADD_ESTIMATE_TASK { get { return RC.GetStr("ADD_ESTIMATE_TASK"); } }

		/// <summary>"ADD_FITTING"</summary>
		[NotNull]
		public static string ADD_FITTING { get { return RC.GetStr("ADD_FITTING"); } }

		/// <summary>"ADD_GENERAL_NOTE"</summary>
		[NotNull]
		public static string ADD_GENERAL_NOTE { get { return RC.GetStr("ADD_GENERAL_NOTE"); } }

		/// <summary>"ADD_GRP"</summary>
		[NotNull]
		public static string ADD_GRP { get { return RC.GetStr("ADD_GRP"); } }

		/// <summary>"ADD_ITEM_BUTTON"</summary>
		[NotNull]
		public static string ADD_ITEM_BUTTON { get { return RC.GetStr("ADD_ITEM_BUTTON"); } }

		/// <summary>"ADD_ITEM_TO_ESTIMATE"</summary>
		[NotNull]
		public static string ADD_ITEM_TO_ESTIMATE { get { return RC.GetStr("ADD_ITEM_TO_ESTIMATE"); } }

		/// <summary>"ADD_NEW_PROJECT"</summary>
		[NotNull]
		public static string ADD_NEW_PROJECT { get { return RC.GetStr("ADD_NEW_PROJECT"); } }

		/// <summary>"ADD_NOTE"</summary>
		[NotNull]
		public static string ADD_NOTE { get { return RC.GetStr("ADD_NOTE"); } }

		/// <summary>"ADD_PROFILES_MENU_ITEM"</summary>
		[NotNull]
		public static string ADD_PROFILES_MENU_ITEM { get { return RC.GetStr("ADD_PROFILES_MENU_ITEM"); } }

		/// <summary>"ADD_PROJECT_ERROR"</summary>
		[NotNull]
		public static string ADD_PROJECT_ERROR { get { return RC.GetStr("ADD_PROJECT_ERROR"); } }

		/// <summary>"ADD_RESOURCE"</summary>
		[NotNull]
		public static string ADD_RESOURCE { get { return RC.GetStr("ADD_RESOURCE"); } }

		/// <summary>"ADD_RULE"</summary>
		[NotNull]
		public static string ADD_RULE { get { return RC.GetStr("ADD_RULE"); } }

		/// <summary>"ADD_SUB_NAME"</summary>
		[NotNull]
		public static string ADD_SUB_NAME { get { return RC.GetStr("ADD_SUB_NAME"); } }

		/// <summary>"ADD_SUBLIMIT_MACRO"</summary>
		[NotNull]
		public static string ADD_SUBLIMIT_MACRO { get { return RC.GetStr("ADD_SUBLIMIT_MACRO"); } }

		/// <summary>"ADD_TASK_TO_USER"</summary>
		[NotNull]
		public static string ADD_TASK_TO_USER { get { return RC.GetStr("ADD_TASK_TO_USER"); } }

		/// <summary>"ADD_TO_DIMENSIONED_ROOMS"</summary>
		[NotNull]
		public static string ADD_TO_DIMENSIONED_ROOMS { get { return RC.GetStr("ADD_TO_DIMENSIONED_ROOMS"); } }

		/// <summary>"ADD_TO_ESTIMATE"</summary>
		[NotNull]
		public static string ADD_TO_ESTIMATE { get { return RC.GetStr("ADD_TO_ESTIMATE"); } }

		/// <summary>"ADD_TO_GROUP_PAYMENT"</summary>
		[NotNull]
		public static string ADD_TO_GROUP_PAYMENT { get { return RC.GetStr("ADD_TO_GROUP_PAYMENT"); } }

		/// <summary>"ADDITIONAL_AMOUNT_INSURANCE_TEXT"</summary>
		[NotNull]
		public static string ADDITIONAL_AMOUNT_INSURANCE_TEXT { get { return RC.GetStr("ADDITIONAL_AMOUNT_INSURANCE_TEXT"); } }

		/// <summary>"ADDITIONAL_LIVING_EXPENSES"</summary>
		[NotNull]
		public static string ADDITIONAL_LIVING_EXPENSES { get { return RC.GetStr("ADDITIONAL_LIVING_EXPENSES"); } }

		/// <summary>"ADDL_COV_ADDITIONAL"</summary>
		[NotNull]
		public static string ADDL_COV_ADDITIONAL { get { return RC.GetStr("ADDL_COV_ADDITIONAL"); } }

		/// <summary>"ADDL_COV_CODE_UPGRADE"</summary>
		[NotNull]
		public static string ADDL_COV_CODE_UPGRADE { get { return RC.GetStr("ADDL_COV_CODE_UPGRADE"); } }

		/// <summary>"ADDL_COV_EXIST_CONTINUE_QUESTION"</summary>
		[NotNull]
		public static string ADDL_COV_EXIST_CONTINUE_QUESTION { get { return RC.GetStr("ADDL_COV_EXIST_CONTINUE_QUESTION"); } }

		/// <summary>"ADDL_COV_EXIST_REMOVE_QUESTION"</summary>
		[NotNull]
		public static string ADDL_COV_EXIST_REMOVE_QUESTION { get { return RC.GetStr("ADDL_COV_EXIST_REMOVE_QUESTION"); } }

		/// <summary>"ADDL_COV_GREEN_UPGRADE"</summary>
		[NotNull]
		public static string ADDL_COV_GREEN_UPGRADE { get { return RC.GetStr("ADDL_COV_GREEN_UPGRADE"); } }

		/// <summary>"ADDL_COV_SL_ALREADY_USED"</summary>
		[NotNull]
		public static string ADDL_COV_SL_ALREADY_USED([NotNull]object arg0)
		{
			// This body differs from the other one-argument methods only in the literal assigned
			// to R. A new one-argument entry can copy this shape with its own key and a matching
			// summary.
			string R = "ADDL_COV_SL_ALREADY_USED";
			// Parameters typed object accept any value, and value-type arguments such as numbers
			// are boxed when stored in A. The array keeps the boxed copy, not a reference to the
			// caller's variable.
			object[] A = { arg0 };
			// No exception handling surrounds the call, so anything RC.GetStr throws reaches the
			// caller of ADDL_COV_SL_ALREADY_USED unchanged.
			return RC.GetStr(R, A);
		}

		/// <summary>"ADDL_COV_UPGRADE"</summary>
		[NotNull]
		public static string ADDL_COV_UPGRADE { get { return RC.GetStr("ADDL_COV_UPGRADE"); } }

		/// <summary>"ADDL_COVERAGE_COL"</summary>
		[NotNull]
		public static string ADDL_COVERAGE_COL { get { return RC.GetStr("ADDL_COVERAGE_COL"); } }

		/// <summary>"ADDL_COVERAGE_SL"</summary>
		[NotNull]
		public static string ADDL_COVERAGE_SL { get { return RC.GetStr("ADDL_COVERAGE_SL"); } }

		/// <summary>"ADDTNL_CHARGES_TITLE"</summary>
		[NotNull]
		public static string ADDTNL_CHARGES_TITLE { get { return RC.GetStr("ADDTNL_CHARGES_TITLE"); } }

		/// <summary>"ADJ_MISC"</summary>
		[NotNull]
		public static string ADJ_MISC { get { return RC.GetStr("ADJ_MISC"); } }

		/// <summary>"ADJUST_FINISH_DATE"</summary>
		[NotNull]
		public static string ADJUST_FINISH_DATE { get { return RC.GetStr("ADJUST_FINISH_DATE"); } }

		/// <summary>"ADJUSTER_PHONE_NUMBER_IS_BLANK"</summary>
		[NotNull]
		public static string ADJUSTER_PHONE_NUMBER_IS_BLANK { get { return RC.GetStr("ADJUSTER_PHONE_NUMBER_IS_BLANK"); } }

		/// <summary>"ADJUSTMENT"</summary>
		[NotNull]
		public static string ADJUSTMENT { get { return RC.GetStr("ADJUSTMENT"); } }

		/// <summary>"ADMDL_DOWNLOAD_FAILED"</summary>
		[NotNull]
		public static string ADMDL_DOWNLOAD_FAILED([NotNull]object arg0)
		{
			// The key keeps its ADMDL prefix unchanged in the member name, since letters and
			// underscores need no replacement. Only characters such as '/', '.', '&', ',', '-' and
			// ':' are rewritten in the names shown.
			string R = "ADMDL_DOWNLOAD_FAILED";
			// One argument goes with this key, in position 0. A caller that needs more values has
			// to join them into arg0 itself, because this signature accepts just one.
			object[] A = { arg0 };
			// The result is produced fresh on every call. Nothing is memoized in RS, so repeated
			// calls with the same argument each reach RC.GetStr again.
			return RC.GetStr(R, A);
		}

		/// <summary>"ADMDL_ELEVATED_TRUST_ERROR"</summary>
		[NotNull]
		public static string ADMDL_ELEVATED_TRUST_ERROR { get { return RC.GetStr("ADMDL_ELEVATED_TRUST_ERROR"); } }

		/// <summary>"ADMDL_ERROR_DOWNLOADING"</summary>
		[NotNull]
		public static string ADMDL_ERROR_DOWNLOADING { get { return RC.GetStr("ADMDL_ERROR_DOWNLOADING"); } }

		/// <summary>"ADMDL_DOWNLOAD_SUCCEEDED"</summary>
		[NotNull]
		public static string ADMDL_DOWNLOAD_SUCCEEDED { get { return RC.GetStr("ADMDL_DOWNLOAD_SUCCEEDED"); } }

		/// <summary>"ADMDL_ERROR_LOADING_FROM_LOCATION"</summary>
		[NotNull]
		public static string ADMDL_ERROR_LOADING_FROM_LOCATION { get { return RC.GetStr("ADMDL_ERROR_LOADING_FROM_LOCATION"); } }

		/// <summary>"ADMDL_LOADING_PROJECT"</summary>
		[NotNull]
		public static string ADMDL_LOADING_PROJECT { get { return RC.GetStr("ADMDL_LOADING_PROJECT"); } }

		/// <summary>"ADMDL_NO_DOCS_SELECTED"</summary>
		[NotNull]
		public static string ADMDL_NO_DOCS_SELECTED([NotNull]object arg0)
		{
			// R is a local variable rather than a shared constant, but it is assigned from a
			// string literal, and in C# equal literals refer to the same interned instance. No
			// extra string is allocated for the key on each call.
			string R = "ADMDL_NO_DOCS_SELECTED";
			// A single-element array is still built even though there is only one argument. The
			// method always calls the two-parameter RC.GetStr overload, never the one the
			// properties use.
			object[] A = { arg0 };
			// Because both calls use the name RC.GetStr, the number of parameters selects which
			// overload runs: a bare key for the properties, and a key plus array for the methods.
			return RC.GetStr(R, A);
		}

		/// <summary>"ADMDL_NO_ECS_URL"</summary>
		[NotNull]
		public static string ADMDL_NO_ECS_URL { get { return RC.GetStr("ADMDL_NO_ECS_URL"); } }

		/// <summary>"ADMDL_PROJ_DOES_NOT_EXIST"</summary>
		[NotNull]
		public static string ADMDL_PROJ_DOES_NOT_EXIST { get { return RC.GetStr("ADMDL_PROJ_DOES_NOT_EXIST"); } }

		/// <summary>"ADMDL_PROJ_EXISTS"</summary>
		[NotNull]
		public static string ADMDL_PROJ_EXISTS { get { return RC.GetStr("ADMDL_PROJ_EXISTS"); } }

		/// <summary>"ADMDL_TIMED_OUT_XA"</summary>
		[NotNull]
		public static string ADMDL_TIMED_OUT_XA { get { return RC.GetStr("ADMDL_TIMED_OUT_XA"); } }

		/// <summary>"ADMDL_TIMEOUT_WAITING_FOR_CLAIM_NUMBER_FILE"</summary>
		[NotNull]
		public static string ADMDL_TIMEOUT_WAITING_FOR_CLAIM_NUMBER_FILE { get { return RC.GetStr("ADMDL_TIMEOUT_WAITING_FOR_CLAIM_NUMBER_FILE"); } }

		/// <summary>"ADMDL_UNABLE_TO_SAVE_DOC"</summary>
		[NotNull]
		public static string ADMDL_UNABLE_TO_SAVE_DOC([NotNull]object arg0)
		{
			// Member name and key are identical here because the key contains only letters and
			// underscores. In such cases a search for either one finds the other.
			string R = "ADMDL_UNABLE_TO_SAVE_DOC";
			// The array's length is fixed by its initializer at one. Its contents are set before
			// the call, and RS does not read or change the array afterwards.
			object[] A = { arg0 };
			// The return type is string and RS does no conversion, so if RC.GetStr returned null
			// the [NotNull] on this method would not hold; nothing here replaces a null.
			return RC.GetStr(R, A);
		}

		/// <summary>"ADMIN_CLIENT_INFO_ELLIPSE"</summary>
		[NotNull]
		public static string ADMIN_CLIENT_INFO_ELLIPSE { get { return RC.GetStr("ADMIN_CLIENT_INFO_ELLIPSE"); } }

		/// <summary>"ADMIN_DOWNLOAD_CLAIM_NUMBER_NOT_FOUND"</summary>
		[NotNull]
		public static string ADMIN_DOWNLOAD_CLAIM_NUMBER_NOT_FOUND([NotNull]object arg0)
		{
			// This key shares the ADMIN_DOWNLOAD prefix with ADMIN_DOWNLOAD_RESTART and
			// ADMIN_DOWNLOAD_EST_INCORRECT_FORMAT; the key spelling keeps them distinct even
			// though their member bodies look alike.
			string R = "ADMIN_DOWNLOAD_CLAIM_NUMBER_NOT_FOUND";
			// arg0 is taken as object, so any value type or reference type compiles here. The
			// caller decides what is sent; there is no type restriction or conversion at this
			// point.
			object[] A = { arg0 };
			// Key and arguments travel together in one call, so RC.GetStr receives everything it
			// is given from this entry at once; there is no second call for the argument.
			return RC.GetStr(R, A);
		}

		/// <summary>"ADMIN_DOWNLOAD_EST_INCORRECT_FORMAT"</summary>
		[NotNull]
		public static string ADMIN_DOWNLOAD_EST_INCORRECT_FORMAT { get { return RC.GetStr("ADMIN_DOWNLOAD_EST_INCORRECT_FORMAT"); } }

		/// <summary>"ADMIN_DOWNLOAD_RESTART"</summary>
		[NotNull]
		public static string ADMIN_DOWNLOAD_RESTART([NotNull]object arg0)
		{
			// ADMIN_DOWNLOAD_RESTART is a method while its neighbour ADMIN_INFO is a property.
			// Changing a member between the two forms changes call syntax (RS.X versus RS.X(arg)),
			// so every call site must change with it.
			string R = "ADMIN_DOWNLOAD_RESTART";
			// The array holds just the single argument; R itself is not included in A, and it is
			// sent as its own separate parameter.
			object[] A = { arg0 };
			// Each call returns its own result directly. There is no shared field in RS that a
			// later call could overwrite or read back.
			return RC.GetStr(R, A);
		}

		/// <summary>"ADMIN_INFO"</summary>
		[NotNull]
		public static string ADMIN_INFO { get { return RC.GetStr("ADMIN_INFO"); } }

		/// <summary>"ADV_PAYMENTS_BTN"</summary>
		[NotNull]
		public static string ADV_PAYMENTS_BTN { get { return RC.GetStr("ADV_PAYMENTS_BTN"); } }

		/// <summary>"AERIAL_SKETCH"</summary>
		[NotNull]
		public static string AERIAL_SKETCH { get { return RC.GetStr("AERIAL_SKETCH"); } }

		/// <summary>"AGE_LIFE_YEARS"</summary>
		[NotNull]
		public static string AGE_LIFE_YEARS { get { return RC.GetStr("AGE_LIFE_YEARS"); } }

		/// <summary>"AGENCY"</summary>
		[NotNull]
		public static string AGENCY { get { return RC.GetStr("AGENCY"); } }

		/// <summary>"AGG_ADDL_COV_WARN"</summary>
		[NotNull]
		public static string AGG_ADDL_COV_WARN([NotNull]object arg0)
		{
			// Warning keys such as this one and AGG_LIMIT_WARN each take one argument. Keys are
			// case-sensitive strings, so this exact upper-case spelling is what RC.GetStr
			// receives.
			string R = "AGG_ADDL_COV_WARN";
			// A is built in the method body, so a null or mutable arg0 is captured as the
			// reference it held at call time. Later changes to a mutable object are still visible
			// through that reference.
			object[] A = { arg0 };
			// The same method returns without caching, so two calls with different arguments do
			// not affect each other's results inside RS.
			return RC.GetStr(R, A);
		}

		/// <summary>"AGG_LIMIT_WARN"</summary>
		[NotNull]
		public static string AGG_LIMIT_WARN([NotNull]object arg0)
		{
			// This key is shorter than AGGREGATE_GREATER_THAN_POLICY_LIMIT_WARNING but follows the
			// same one-argument pattern; they are separate keys and share nothing in RS.
			string R = "AGG_LIMIT_WARN";
			// The order in A matters only when there are several elements; with one argument,
			// position 0 is the only slot.
			object[] A = { arg0 };
			// The call's result is returned as the method's value with no local copy.
			return RC.GetStr(R, A);
		}

		/// <summary>"AGGREGATE"</summary>
		[NotNull]
		public static string AGGREGATE { get { return RC.GetStr("AGGREGATE"); } }

		/// <summary>"AGGREGATE_GREATER_THAN_POLICY_LIMIT_WARNING"</summary>
		[NotNull]
		public static string AGGREGATE_GREATER_THAN_POLICY_LIMIT_WARNING([NotNull]object arg0)
		{
			// Long keys are kept word for word in the member name, so the identifier length grows
			// with the key; the name is not shortened.
			string R = "AGGREGATE_GREATER_THAN_POLICY_LIMIT_WARNING";
			// arg0 becomes the sole entry of A, at index 0.
			object[] A = { arg0 };
			// This is the last argument-taking member shown. Like the others, it returns whatever
			// the two-parameter RC.GetStr call gives, with RS adding nothing.
			return RC.GetStr(R, A);
		}

		/// <summary>"AGREED_APPRAISAL"</summary>
		[NotNull]
		public static string AGREED_APPRAISAL { get { return RC.GetStr("AGREED_APPRAISAL"); } }

		/// <summary>"ALE_NA"</summary>
		[NotNull]
		public static string ALE_NA { get { return RC.GetStr("ALE_NA"); } }

		/// <summary>"ALL"</summary>
		[NotNull]
		public static string ALL { get { return RC.GetStr("ALL"); } }

		/// <summary>"ALL_DATA_IN_TARGET"</summary>
		[NotNull]
		public static string ALL_DATA_IN_TARGET { get { return RC.GetStr("ALL_DATA_IN_TARGET"); } }

		/// <summary>"ALL_DATABASES"</summary>
		[NotNull]
		public static string ALL_DATABASES { get { return RC.GetStr("ALL_DATABASES"); } }

		/// <summary>"ALL_DAY"</summary>
		[NotNull]
		public static string ALL_DAY { get { return RC.GetStr("ALL_DAY"); } }

		/// <summary>"ALL_DEPARTMENTS"</summary>
		[NotNull]
		public static string ALL_DEPARTMENTS { get { return RC.GetStr("ALL_DEPARTMENTS"); } }

		/// <summary>"ALL_DIRECTORIES"</summary>
		[NotNull]
		public static string ALL_DIRECTORIES { get { return RC.GetStr("ALL_DIRECTORIES"); } }

		/// <summary>"ALL_FOLDERS"</summary>
		[NotNull]
		public static string ALL_FOLDERS { get { return RC.GetStr("ALL_FOLDERS"); } }

		/// <summary>"ALL_GLOBAL_DATA"</summary>
		[NotNull]
		public static string ALL_GLOBAL_DATA { get { return RC.GetStr("ALL_GLOBAL_DATA"); } }

		/// <summary>"ALL_HOLIDAYS"</summary>
		[NotNull]
		public static string ALL_HOLIDAYS { get { return RC.GetStr("ALL_HOLIDAYS"); } }

		/// <summary>"ALL_ITEMS_HAVE_BEEN_IMPORTED_TO_JEWELRY_REFERRAL"</summary>
		[NotNull]
		public static string ALL_ITEMS_HAVE_BEEN_IMPORTED_TO_JEWELRY_REFERRAL { get { return RC.GetStr("ALL_ITEMS_HAVE_BEEN_IMPORTED_TO_JEWELRY_REFERRAL"); } }

		/// <summary>"ALL_ITEMS_ASSIGNED_A_CONTENTS_COVERAGE_HAVE_BEEN_REVIEWED"</summary>
		[NotNull]
		public static string ALL_ITEMS_ASSIGNED_A_CONTENTS_COVERAGE_HAVE_BEEN_REVIEWED { get { return RC.GetStr("ALL_ITEMS_ASSIGNED_A_CONTENTS_COVERAGE_HAVE_BEEN_REVIEWED"); } }
	}
}
