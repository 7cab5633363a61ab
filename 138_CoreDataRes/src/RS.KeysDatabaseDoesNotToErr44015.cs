/*
 * Exposes a fixed set of string keys as static members of the partial class RS, and each member
 * hands its key to RC.GetStr and returns the result unchanged. Keys without arguments are
 * read-only properties whose getter calls RC.GetStr with the key alone. Keys that take arguments
 * are methods that also pack those arguments, in parameter order, into a new object array passed
 * as the second argument. RS keeps no state of its own and caches nothing, so every property read
 * or method call makes its own RC.GetStr call. Because RS is partial, its other parts share this
 * class, and a property name used here cannot be declared again in any of them.
 */
using Core.Sys;

namespace Core.Data.Res
{
	public static partial class RS
	{
		/// <summary>
		/// This is a method rather than a property because the key takes one argument. Each call
		/// wraps arg0 as element 0 of a fresh one-element array, and the method itself does no null
		/// check despite the attribute. It is a distinct key from DATABASE_DOESNT_EXIST below,
		/// which takes no argument, so swapping one for the other changes what RC.GetStr receives.
		/// </summary>
		[NotNull] public static string DATABASE_DOES_NOT_EXIST( [NotNull] object arg0 ) { return RC.GetStr( "DATABASE_DOES_NOT_EXIST", new object[] { arg0 } ); }
		/// <summary>
		/// This is the property form used for every argument-free key. The getter repeats the
		/// RC.GetStr call on each read, so a caller holding the returned string keeps whatever that
		/// one call produced.
		/// </summary>
		[NotNull] public static string DATABASE_DOESNT_EXIST { get { return RC.GetStr( "DATABASE_DOESNT_EXIST" ); } }
		[NotNull] public static string DATABASE_DOESNT_EXIST_AND_COULDNT_BE_CREATED { get { return RC.GetStr( "DATABASE_DOESNT_EXIST_AND_COULDNT_BE_CREATED" ); } }
		[NotNull] public static string DATABASE_LOCATION_WIZARD { get { return RC.GetStr( "DATABASE_LOCATION_WIZARD" ); } }
		[NotNull] public static string DATABASE_NAME_MAY_NOT_BE_EMPTY { get { return RC.GetStr( "DATABASE_NAME_MAY_NOT_BE_EMPTY" ); } }
		[NotNull] public static string DATABASE_NOT_CHANGED { get { return RC.GetStr( "DATABASE_NOT_CHANGED" ); } }
		[NotNull] public static string DATABASE_SETUP_STATUS { get { return RC.GetStr( "DATABASE_SETUP_STATUS" ); } }
		[NotNull] public static string DATE { get { return RC.GetStr( "DATE" ); } }
		[NotNull] public static string DATE_IN_FUTURE_OF_EXPECTED { get { return RC.GetStr( "DATE_IN_FUTURE_OF_EXPECTED" ); } }
		[NotNull] public static string DATE_IN_PAST_OF_EXPECTED { get { return RC.GetStr( "DATE_IN_PAST_OF_EXPECTED" ); } }
		[NotNull] public static string DATE_PURCHASED { get { return RC.GetStr( "DATE_PURCHASED" ); } }
		[NotNull] public static string DATE_TAKEN { get { return RC.GetStr( "DATE_TAKEN" ); } }
		[NotNull] public static string DB2_DOESNT_SUPPORT_WHERE_CLAUSES_THAT_USE_PARAMETERS { get { return RC.GetStr( "DB2_DOESNT_SUPPORT_WHERE_CLAUSES_THAT_USE_PARAMETERS" ); } }
		[NotNull] public static string DECREASE { get { return RC.GetStr( "DECREASE" ); } }
		[NotNull] public static string DECREMENT { get { return RC.GetStr( "DECREMENT" ); } }
		/// <summary>
		/// The key literal is written out separately from the member name. Renaming the member
		/// leaves the requested key untouched, while editing the literal changes what is requested
		/// even though the name stays the same.
		/// </summary>
		[NotNull] public static string DEF_TYPE_DESC_BID_COMP { get { return RC.GetStr( "DEF_TYPE_DESC_BID_COMP" ); } }
		[NotNull] public static string DEF_TYPE_DESC_EST_CM { get { return RC.GetStr( "DEF_TYPE_DESC_EST_CM" ); } }
		[NotNull] public static string DEF_TYPE_DESC_ESTIMATE { get { return RC.GetStr( "DEF_TYPE_DESC_ESTIMATE" ); } }
		[NotNull] public static string DEF_TYPE_DESC_IMAGE { get { return RC.GetStr( "DEF_TYPE_DESC_IMAGE" ); } }
		[NotNull] public static string DEF_TYPE_DESC_NONE { get { return RC.GetStr( "DEF_TYPE_DESC_NONE" ); } }
		[NotNull] public static string DEF_TYPE_DESC_PL { get { return RC.GetStr( "DEF_TYPE_DESC_PL" ); } }
		[NotNull] public static string DEF_TYPE_DESC_SKETCH { get { return RC.GetStr( "DEF_TYPE_DESC_SKETCH" ); } }
		[NotNull] public static string DEF_TYPE_DESC_VALUATION { get { return RC.GetStr( "DEF_TYPE_DESC_VALUATION" ); } }
		[NotNull] public static string DEF_TYPE_DESC_WO { get { return RC.GetStr( "DEF_TYPE_DESC_WO" ); } }
		[NotNull] public static string DEFAULT_COLON { get { return RC.GetStr( "DEFAULT_COLON" ); } }
		[NotNull] public static string DEFAULT_PHONE_EXT_SEP { get { return RC.GetStr( "DEFAULT_PHONE_EXT_SEP" ); } }
		[NotNull] public static string DEFAULT_PL_COUNTRY { get { return RC.GetStr( "DEFAULT_PL_COUNTRY" ); } }
		[NotNull] public static string DELAWARE { get { return RC.GetStr( "DELAWARE" ); } }
		[NotNull] public static string DELETE { get { return RC.GetStr( "DELETE" ); } }
		[NotNull] public static string DELETE_BUTTON { get { return RC.GetStr( "DELETE_BUTTON" ); } }
		[NotNull] public static string DELETE_ELLIPSES { get { return RC.GetStr( "DELETE_ELLIPSES" ); } }
		[NotNull] public static string DELETING { get { return RC.GetStr( "DELETING" ); } }
		/// <summary>
		/// Unlike the members around it, this name differs from its key. The literal contains
		/// parentheses, which a C# identifier cannot, so DELETING_DATABASES is the member and
		/// DELETING_DATABASE(S) is what RC.GetStr receives. A text search for the key will not find
		/// the member name.
		/// </summary>
		[NotNull] public static string DELETING_DATABASES { get { return RC.GetStr( "DELETING_DATABASE(S)" ); } }
		[NotNull] public static string DELETING_TABLES { get { return RC.GetStr( "DELETING_TABLES" ); } }
		[NotNull] public static string DEMO_CD_KEY_NOT_ALLOWED { get { return RC.GetStr( "DEMO_CD_KEY_NOT_ALLOWED" ); } }
		[NotNull] public static string DEMO_HAS_EXPIRED { get { return RC.GetStr( "DEMO_HAS_EXPIRED" ); } }
		[NotNull] public static string DEMO_UPPERCASE { get { return RC.GetStr( "DEMO_UPPERCASE" ); } }
		/// <summary>
		/// Arguments are typed object, so a value-type argument such as an int is boxed before it
		/// enters the array. Whatever arg0 holds is passed on as is, with no formatting or
		/// conversion in this method.
		/// </summary>
		[NotNull] public static string DEMO_WILL_EXPIRE( [NotNull] object arg0 ) { return RC.GetStr( "DEMO_WILL_EXPIRE", new object[] { arg0 } ); }
		[NotNull] public static string DERBYSHIRE { get { return RC.GetStr( "DERBYSHIRE" ); } }
		[NotNull] public static string DESCRIPTION { get { return RC.GetStr( "DESCRIPTION" ); } }
		[NotNull] public static string DESCRIPTION_LBL { get { return RC.GetStr( "DESCRIPTION_LBL" ); } }
		[NotNull] public static string DESELECT_ALL { get { return RC.GetStr( "DESELECT_ALL" ); } }
		[NotNull] public static string DEVON { get { return RC.GetStr( "DEVON" ); } }
		[NotNull] public static string DICTIONARY { get { return RC.GetStr( "DICTIONARY" ); } }
		[NotNull] public static string DICTIONARY_COPYRIGHT { get { return RC.GetStr( "DICTIONARY_COPYRIGHT" ); } }
		[NotNull] public static string DIM_NAME_C { get { return RC.GetStr( "DIM_NAME_C" ); } }
		[NotNull] public static string DIM_NAME_F { get { return RC.GetStr( "DIM_NAME_F" ); } }
		[NotNull] public static string DIM_NAME_HH { get { return RC.GetStr( "DIM_NAME_HH" ); } }
		[NotNull] public static string DIM_NAME_LL { get { return RC.GetStr( "DIM_NAME_LL" ); } }
		[NotNull] public static string DIM_NAME_LW { get { return RC.GetStr( "DIM_NAME_LW" ); } }
		[NotNull] public static string DIM_NAME_P { get { return RC.GetStr( "DIM_NAME_P" ); } }
		[NotNull] public static string DIM_NAME_PC { get { return RC.GetStr( "DIM_NAME_PC" ); } }
		[NotNull] public static string DIM_NAME_PF { get { return RC.GetStr( "DIM_NAME_PF" ); } }
		[NotNull] public static string DIM_NAME_R { get { return RC.GetStr( "DIM_NAME_R" ); } }
		[NotNull] public static string DIM_NAME_SH { get { return RC.GetStr( "DIM_NAME_SH" ); } }
		[NotNull] public static string DIM_NAME_SQ { get { return RC.GetStr( "DIM_NAME_SQ" ); } }
		[NotNull] public static string DIM_NAME_SW { get { return RC.GetStr( "DIM_NAME_SW" ); } }
		[NotNull] public static string DIM_NAME_SY { get { return RC.GetStr( "DIM_NAME_SY" ); } }
		[NotNull] public static string DIM_NAME_V { get { return RC.GetStr( "DIM_NAME_V" ); } }
		[NotNull] public static string DIM_NAME_W { get { return RC.GetStr( "DIM_NAME_W" ); } }
		[NotNull] public static string DIM_NAME_WC { get { return RC.GetStr( "DIM_NAME_WC" ); } }
		[NotNull] public static string DIM_NAME_WW { get { return RC.GetStr( "DIM_NAME_WW" ); } }
		[NotNull] public static string DIRECTION { get { return RC.GetStr( "DIRECTION" ); } }
		/// <summary>
		/// As elsewhere, the literal repeats the identifier exactly. Nothing here checks that the
		/// two match, so a typo in either one still compiles.
		/// </summary>
		[NotNull] public static string DIRECTORY_DOES_NOT_EXIST_SPECIFY_ONE_WITH_CURRENTLY_CONFIGURED_DATA( [NotNull] object arg0 ) { return RC.GetStr( "DIRECTORY_DOES_NOT_EXIST_SPECIFY_ONE_WITH_CURRENTLY_CONFIGURED_DATA", new object[] { arg0 } ); }
		[NotNull] public static string DIRECTORY_DOESNT_EXIST { get { return RC.GetStr( "DIRECTORY_DOESNT_EXIST" ); } }
		[NotNull] public static string DIRECTORY_NOT_CREATED_ERROR { get { return RC.GetStr( "DIRECTORY_NOT_CREATED_ERROR" ); } }
		[NotNull] public static string DISABLE_USER_ACCOUNT { get { return RC.GetStr( "DISABLE_USER_ACCOUNT" ); } }
		/// <summary>
		/// The automatic variant takes one argument, while the manual variant on the next line is a
		/// plain property. The two keys are therefore used with different call shapes and are not
		/// interchangeable at a call site.
		/// </summary>
		[NotNull] public static string DISABLED_ADDRESS_AUTO_NEED_TO_CONNECT( [NotNull] object arg0 ) { return RC.GetStr( "DISABLED_ADDRESS_AUTO_NEED_TO_CONNECT", new object[] { arg0 } ); }
		[NotNull] public static string DISABLED_ADDRESS_MANUAL_NEED_TO_CONNECT { get { return RC.GetStr( "DISABLED_ADDRESS_MANUAL_NEED_TO_CONNECT" ); } }
		[NotNull] public static string DISABLED_ADDRESS_TITLE { get { return RC.GetStr( "DISABLED_ADDRESS_TITLE" ); } }
		[NotNull] public static string DISABLED_REASON_ADMIN_DISABLE { get { return RC.GetStr( "DISABLED_REASON_ADMIN_DISABLE" ); } }
		[NotNull] public static string DISABLED_REASON_FAILED_LOGINS { get { return RC.GetStr( "DISABLED_REASON_FAILED_LOGINS" ); } }
		[NotNull] public static string DISABLED_REASON_INACTIVITY { get { return RC.GetStr( "DISABLED_REASON_INACTIVITY" ); } }
		[NotNull] public static string DISPLAY_THE_VIRTUAL_KEYBOARD { get { return RC.GetStr( "DISPLAY_THE_VIRTUAL_KEYBOARD" ); } }
		[NotNull] public static string DISTRICT_OF_COLUMBIA { get { return RC.GetStr( "DISTRICT_OF_COLUMBIA" ); } }
		[NotNull] public static string DO_NOT_REPLY { get { return RC.GetStr( "DO_NOT_REPLY" ); } }
		[NotNull] public static string DO_WN { get { return RC.GetStr( "DO_WN" ); } }
		[NotNull] public static string DO_YOU_WANT_TO_SWITCH_INSTANCES { get { return RC.GetStr( "DO_YOU_WANT_TO_SWITCH_INSTANCES" ); } }
		[NotNull] public static string DOES_NOT_HAVE_A_VALID_FORMAT { get { return RC.GetStr( "DOES_NOT_HAVE_A_VALID_FORMAT" ); } }
		[NotNull] public static string DON_T_SHOW_THIS_AGAIN { get { return RC.GetStr( "DON_T_SHOW_THIS_AGAIN" ); } }
		[NotNull] public static string DONE { get { return RC.GetStr( "DONE" ); } }
		[NotNull] public static string DONEGAL { get { return RC.GetStr( "DONEGAL" ); } }
		[NotNull] public static string DONT_PERFORM_CHECK_AGAIN { get { return RC.GetStr( "DONT_PERFORM_CHECK_AGAIN" ); } }
		[NotNull] public static string DORSET { get { return RC.GetStr( "DORSET" ); } }
		[NotNull] public static string DOT_NET_3_5_REQUIRED { get { return RC.GetStr( "DOT_NET_3_5_REQUIRED" ); } }
		[NotNull] public static string DOUBLE_CLICK_TO_ADD_LICENSES { get { return RC.GetStr( "DOUBLE_CLICK_TO_ADD_LICENSES" ); } }
		[NotNull] public static string DOUBLE_CLICK_TO_REMOVE_LICENSES { get { return RC.GetStr( "DOUBLE_CLICK_TO_REMOVE_LICENSES" ); } }
		[NotNull] public static string DOWN { get { return RC.GetStr( "DOWN" ); } }
		[NotNull] public static string DOWN_BUTTON { get { return RC.GetStr( "DOWN_BUTTON" ); } }
		[NotNull] public static string DOWNLOAD_CSV { get { return RC.GetStr( "DOWNLOAD_CSV" ); } }
		[NotNull] public static string DOWNLOAD_TEMPLATE_UPPER { get { return RC.GetStr( "DOWNLOAD_TEMPLATE_UPPER" ); } }
		[NotNull] public static string DOWNLOAD_USER_CSV { get { return RC.GetStr( "DOWNLOAD_USER_CSV" ); } }
		[NotNull] public static string DOWNLOAD_VERSION( [NotNull] object arg0 ) { return RC.GetStr( "DOWNLOAD_VERSION", new object[] { arg0 } ); }
		[NotNull] public static string DPI_VISTA { get { return RC.GetStr( "DPI_VISTA" ); } }
		/// <summary>
		/// Two arguments are packed as { arg0, arg1 } in that order. For example, DPI_WARNING(x, y)
		/// sends x at index 0 and y at index 1, so swapping the call arguments swaps their
		/// positions in the array.
		/// </summary>
		[NotNull] public static string DPI_WARNING( [NotNull] object arg0, [NotNull] object arg1 ) { return RC.GetStr( "DPI_WARNING", new object[] { arg0, arg1 } ); }
		[NotNull] public static string DPI_XP { get { return RC.GetStr( "DPI_XP" ); } }
		[NotNull] public static string DRIVER { get { return RC.GetStr( "DRIVER" ); } }
		[NotNull] public static string DRIVER_NOT_INSTALLED { get { return RC.GetStr( "DRIVER_NOT_INSTALLED" ); } }
		[NotNull] public static string DRIVER_NOT_SUPPORTED { get { return RC.GetStr( "DRIVER_NOT_SUPPORTED" ); } }
		/// <summary>
		/// DRIVER1 is a separate key from DRIVER above, not an alias. Each property requests only
		/// its own literal.
		/// </summary>
		[NotNull] public static string DRIVER1 { get { return RC.GetStr( "DRIVER1" ); } }
		/// <summary>
		/// The trailing underscore is part of both the identifier and the key literal. The three
		/// DROP_..._ methods with an argument differ only in key, and each wraps its single
		/// argument the same way.
		/// </summary>
		[NotNull] public static string DROP_AFTER_( [NotNull] object arg0 ) { return RC.GetStr( "DROP_AFTER_", new object[] { arg0 } ); }
		[NotNull] public static string DROP_BEFORE_( [NotNull] object arg0 ) { return RC.GetStr( "DROP_BEFORE_", new object[] { arg0 } ); }
		[NotNull] public static string DROP_DATABASE_FAILED( [NotNull] object arg0 ) { return RC.GetStr( "DROP_DATABASE_FAILED", new object[] { arg0 } ); }
		[NotNull] public static string DROP_INSIDE_( [NotNull] object arg0 ) { return RC.GetStr( "DROP_INSIDE_", new object[] { arg0 } ); }
		[NotNull] public static string DROP_NOT_POSSIBLE { get { return RC.GetStr( "DROP_NOT_POSSIBLE" ); } }
		[NotNull] public static string DRYWALL { get { return RC.GetStr( "DRYWALL" ); } }
		[NotNull] public static string DUBLIN { get { return RC.GetStr( "DUBLIN" ); } }
		[NotNull] public static string DUE_LBL { get { return RC.GetStr( "DUE_LBL" ); } }
		[NotNull] public static string DUMFRIES { get { return RC.GetStr( "DUMFRIES" ); } }
		[NotNull] public static string DUNBARTONSHIRE { get { return RC.GetStr( "DUNBARTONSHIRE" ); } }
		[NotNull] public static string DUNDEE { get { return RC.GetStr( "DUNDEE" ); } }
		[NotNull] public static string DUPLICATE_MENU { get { return RC.GetStr( "DUPLICATE_MENU" ); } }
		[NotNull] public static string DURHAM { get { return RC.GetStr( "DURHAM" ); } }
		[NotNull] public static string DYFED { get { return RC.GetStr( "DYFED" ); } }
		/// <summary>
		/// These are three related keys, each with its own property. Choosing between the base
		/// status and its failed or succeeded variant is left to the caller, since nothing here
		/// links them.
		/// </summary>
		[NotNull] public static string DYNAMIC_PROGRESS_STATUS { get { return RC.GetStr( "DYNAMIC_PROGRESS_STATUS" ); } }
		[NotNull] public static string DYNAMIC_PROGRESS_STATUS_FAILED { get { return RC.GetStr( "DYNAMIC_PROGRESS_STATUS_FAILED" ); } }
		[NotNull] public static string DYNAMIC_PROGRESS_STATUS_SUCCEEDED { get { return RC.GetStr( "DYNAMIC_PROGRESS_STATUS_SUCCEEDED" ); } }
		[NotNull] public static string E_MAIL_COLON { get { return RC.GetStr( "E_MAIL_COLON" ); } }
		[NotNull] public static string E_MAIL_OPTIONAL { get { return RC.GetStr( "E_MAIL_OPTIONAL" ); } }
		[NotNull] public static string E_XCEL { get { return RC.GetStr( "E_XCEL" ); } }
		[NotNull] public static string EAST_LOTHIAN { get { return RC.GetStr( "EAST_LOTHIAN" ); } }
		[NotNull] public static string EAST_RIDING_OF_YORKSHIRE { get { return RC.GetStr( "EAST_RIDING_OF_YORKSHIRE" ); } }
		[NotNull] public static string EAST_SUSSEX { get { return RC.GetStr( "EAST_SUSSEX" ); } }
		/// <summary>
		/// This is the second two-argument method. As with DPI_WARNING, the argument order at the
		/// call site fixes the array order, and both values are placed in the array unchecked.
		/// </summary>
		[NotNull] public static string EBAY_ITEM_AVAILABLE_FROM( [NotNull] object arg0, [NotNull] object arg1 ) { return RC.GetStr( "EBAY_ITEM_AVAILABLE_FROM", new object[] { arg0, arg1 } ); }
		[NotNull] public static string EDINBURGH { get { return RC.GetStr( "EDINBURGH" ); } }
		[NotNull] public static string EDIT_ANNOTATION { get { return RC.GetStr( "EDIT_ANNOTATION" ); } }
		[NotNull] public static string EDIT_BUTTON { get { return RC.GetStr( "EDIT_BUTTON" ); } }
		[NotNull] public static string EDIT_ELLIPSIS { get { return RC.GetStr( "EDIT_ELLIPSIS" ); } }
		[NotNull] public static string EDIT1 { get { return RC.GetStr( "EDIT1" ); } }
		[NotNull] public static string ELECTRICAL { get { return RC.GetStr( "ELECTRICAL" ); } }
		[NotNull] public static string ELEVATED_TRUST_ACTIVE { get { return RC.GetStr( "ELEVATED_TRUST_ACTIVE" ); } }
		[NotNull] public static string ELLIPSIS { get { return RC.GetStr( "ELLIPSIS" ); } }
		[NotNull] public static string EMAIL { get { return RC.GetStr( "EMAIL" ); } }
		[NotNull] public static string EMAIL_BUTTON { get { return RC.GetStr( "EMAIL_BUTTON" ); } }
		[NotNull] public static string EMAIL_FIELDS_DONOT_MATCH { get { return RC.GetStr( "EMAIL_FIELDS_DONOT_MATCH" ); } }
		[NotNull] public static string EMAIL_LBL { get { return RC.GetStr( "EMAIL_LBL" ); } }
		[NotNull] public static string EMERGENCY { get { return RC.GetStr( "EMERGENCY" ); } }
		[NotNull] public static string ENABLE { get { return RC.GetStr( "ENABLE" ); } }
		[NotNull] public static string ENGLISH { get { return RC.GetStr( "ENGLISH" ); } }
		[NotNull] public static string ENLARGE_VIEW { get { return RC.GetStr( "ENLARGE_VIEW" ); } }
		[NotNull] public static string ENTER_DATE { get { return RC.GetStr( "ENTER_DATE" ); } }
		[NotNull] public static string ENTER_E_MAIL_ADDRESS { get { return RC.GetStr( "ENTER_E_MAIL_ADDRESS" ); } }
		[NotNull] public static string ENTER_OLD_LOGIN { get { return RC.GetStr( "ENTER_OLD_LOGIN" ); } }
		[NotNull] public static string ENTER_PREV_EMAIL_ADDRESS_TEXT { get { return RC.GetStr( "ENTER_PREV_EMAIL_ADDRESS_TEXT" ); } }
		[NotNull] public static string ENTER_PREV_SECURITY_CODE_ADDRESS_TEXT { get { return RC.GetStr( "ENTER_PREV_SECURITY_CODE_ADDRESS_TEXT" ); } }
		[NotNull] public static string ENTER_PREVIOUSLY_SENT { get { return RC.GetStr( "ENTER_PREVIOUSLY_SENT" ); } }
		[NotNull] public static string ENTER_PRODUCT_KEY_CODE { get { return RC.GetStr( "ENTER_PRODUCT_KEY_CODE" ); } }
		[NotNull] public static string ENTER_ZIPCODE { get { return RC.GetStr( "ENTER_ZIPCODE" ); } }
		[NotNull] public static string EQUIPMENT { get { return RC.GetStr( "EQUIPMENT" ); } }
		/// <summary>
		/// The ERR_ members use the same two shapes. Each signature fixes whether a number takes an
		/// argument, so ERR_23000 is read as a property while ERR_23001 must be called with one
		/// value.
		/// </summary>
		[NotNull] public static string ERR_23000 { get { return RC.GetStr( "ERR_23000" ); } }
		[NotNull] public static string ERR_23001( [NotNull] object arg0 ) { return RC.GetStr( "ERR_23001", new object[] { arg0 } ); }
		[NotNull] public static string ERR_23002 { get { return RC.GetStr( "ERR_23002" ); } }
		[NotNull] public static string ERR_23003 { get { return RC.GetStr( "ERR_23003" ); } }
		[NotNull] public static string ERR_23007 { get { return RC.GetStr( "ERR_23007" ); } }
		[NotNull] public static string ERR_23008 { get { return RC.GetStr( "ERR_23008" ); } }
		[NotNull] public static string ERR_23009 { get { return RC.GetStr( "ERR_23009" ); } }
		[NotNull] public static string ERR_23010 { get { return RC.GetStr( "ERR_23010" ); } }
		[NotNull] public static string ERR_23011 { get { return RC.GetStr( "ERR_23011" ); } }
		[NotNull] public static string ERR_23012 { get { return RC.GetStr( "ERR_23012" ); } }
		[NotNull] public static string ERR_23013 { get { return RC.GetStr( "ERR_23013" ); } }
		/// <summary>
		/// ERR_44000 and the other one-argument ERR_ methods each allocate a new array per call.
		/// Called repeatedly, each message costs one small allocation plus boxing for any
		/// value-type argument.
		/// </summary>
		[NotNull] public static string ERR_44000( [NotNull] object arg0 ) { return RC.GetStr( "ERR_44000", new object[] { arg0 } ); }
		[NotNull] public static string ERR_44001 { get { return RC.GetStr( "ERR_44001" ); } }
		[NotNull] public static string ERR_44002( [NotNull] object arg0 ) { return RC.GetStr( "ERR_44002", new object[] { arg0 } ); }
		[NotNull] public static string ERR_44003( [NotNull] object arg0 ) { return RC.GetStr( "ERR_44003", new object[] { arg0 } ); }
		[NotNull] public static string ERR_44004( [NotNull] object arg0 ) { return RC.GetStr( "ERR_44004", new object[] { arg0 } ); }
		[NotNull] public static string ERR_44005( [NotNull] object arg0 ) { return RC.GetStr( "ERR_44005", new object[] { arg0 } ); }
		[NotNull] public static string ERR_44006 { get { return RC.GetStr( "ERR_44006" ); } }
		[NotNull] public static string ERR_44007( [NotNull] object arg0 ) { return RC.GetStr( "ERR_44007", new object[] { arg0 } ); }
		[NotNull] public static string ERR_44008( [NotNull] object arg0 ) { return RC.GetStr( "ERR_44008", new object[] { arg0 } ); }
		[NotNull] public static string ERR_44009( [NotNull] object arg0 ) { return RC.GetStr( "ERR_44009", new object[] { arg0 } ); }
		[NotNull] public static string ERR_44010 { get { return RC.GetStr( "ERR_44010" ); } }
		[NotNull] public static string ERR_44011 { get { return RC.GetStr( "ERR_44011" ); } }
		[NotNull] public static string ERR_44012 { get { return RC.GetStr( "ERR_44012" ); } }
		[NotNull] public static string ERR_44013 { get { return RC.GetStr( "ERR_44013" ); } }
		[NotNull] public static string ERR_44014( [NotNull] object arg0 ) { return RC.GetStr( "ERR_44014", new object[] { arg0 } ); }
		/// <summary>
		/// Like every argument-free member, this calls RC.GetStr with only the key. That is a
		/// different call from the two-argument form with an array that the methods above make.
		/// </summary>
		[NotNull] public static string ERR_44015 { get { return RC.GetStr( "ERR_44015" ); } }
	}
}
