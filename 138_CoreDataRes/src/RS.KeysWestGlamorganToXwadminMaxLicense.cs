/*
 * Maps fixed text keys to strings fetched from the resource class RC, reached through the alias
 * Res, as static members of the partial class RS. Members that need no values are read-only
 * properties that hand their key alone to Res.GetStr. Members that take values are methods that
 * hand over the key followed by their object parameters in declared order. RS holds no fields or
 * state, so every access goes back to GetStr and returns whatever it yields at that moment. Each
 * key repeats the member name exactly, except the two progress members whose keys contain brace
 * placeholders.
 */
using System;namespace Core.Data.Res{using Res=Core.Data.Res.RC;public static partial class RS{[Sys.NotNull]public static string WEST_GLAMORGAN{get{return Res.GetStr("WEST_GLAMORGAN");}}
/// <summary>
/// No getter caches its result, so reading the same property twice calls GetStr twice. A caller
/// that reads a value in a loop pays for the lookup on every pass.
/// </summary>
[Sys.NotNull]public static string WEST_LOTHIAN{get{return Res.GetStr("WEST_LOTHIAN");}}
[Sys.NotNull]public static string WEST_MIDLANDS{get{return Res.GetStr("WEST_MIDLANDS");}}
[Sys.NotNull]public static string WEST_SUSSEX{get{return Res.GetStr("WEST_SUSSEX");}}
[Sys.NotNull]public static string WEST_VIRGINIA{get{return Res.GetStr("WEST_VIRGINIA");}}
[Sys.NotNull]public static string WEST_YORKSHIRE{get{return Res.GetStr("WEST_YORKSHIRE");}}
[Sys.NotNull]public static string WESTERN_ISLES{get{return Res.GetStr("WESTERN_ISLES");}}
[Sys.NotNull]public static string WESTMEATH{get{return Res.GetStr("WESTMEATH");}}
[Sys.NotNull]public static string WEXFORD{get{return Res.GetStr("WEXFORD");}}
[Sys.NotNull]public static string WHITE_BACKGROUND{get{return Res.GetStr("WHITE_BACKGROUND");}}
[Sys.NotNull]public static string WICKLOW{get{return Res.GetStr("WICKLOW");}}
[Sys.NotNull]public static string WIGTOWN{get{return Res.GetStr("WIGTOWN");}}
[Sys.NotNull]public static string WILTSHIRE{get{return Res.GetStr("WILTSHIRE");}}
/// <summary>
/// The first member here that takes a value. Members built this way pass arg0 to GetStr right after
/// the key, and add no check or conversion of their own.
/// </summary>
[Sys.NotNull]public static string WIN_PRINT_ERROR([Sys.NotNull]object arg0){return Res.GetStr("WIN_PRINT_ERROR",arg0);}
/// <summary>
/// The Sys.NotNull mark on arg0 adds no runtime check in this code. The method body passes arg0 on
/// as given, so any null is handled, or not handled, inside GetStr.
/// </summary>
[Sys.NotNull]public static string WINDOW_CLOSING_COUNTDOWN([Sys.NotNull]object arg0){return Res.GetStr("WINDOW_CLOSING_COUNTDOWN",arg0);}
[Sys.NotNull]public static string WINSOCK_ERROR([Sys.NotNull]object arg0){return Res.GetStr("WINSOCK_ERROR",arg0);}
[Sys.NotNull]public static string WISCONSIN{get{return Res.GetStr("WISCONSIN");}}
/// <summary>
/// A key is given as a string literal, not derived from the member name. Renaming a property
/// therefore leaves its lookup unchanged. Editing the literal changes which resource is read, even
/// when the member name stays the same.
/// </summary>
[Sys.NotNull]public static string WITH_OTHER_PATENTS_PENDING{get{return Res.GetStr("WITH_OTHER_PATENTS_PENDING");}}
[Sys.NotNull]public static string WOOD_CHERRY{get{return Res.GetStr("WOOD_CHERRY");}}
[Sys.NotNull]public static string WOOD_EBONY{get{return Res.GetStr("WOOD_EBONY");}}
[Sys.NotNull]public static string WOOD_MAHOGANY{get{return Res.GetStr("WOOD_MAHOGANY");}}
[Sys.NotNull]public static string WOOD_MAPLE{get{return Res.GetStr("WOOD_MAPLE");}}
[Sys.NotNull]public static string WOOD_NATURAL{get{return Res.GetStr("WOOD_NATURAL");}}
[Sys.NotNull]public static string WOOD_OAK{get{return Res.GetStr("WOOD_OAK");}}
[Sys.NotNull]public static string WOOD_PINE{get{return Res.GetStr("WOOD_PINE");}}
[Sys.NotNull]public static string WOOD_WALNUT{get{return Res.GetStr("WOOD_WALNUT");}}
[Sys.NotNull]public static string WORCESTERSHIRE{get{return Res.GetStr("WORCESTERSHIRE");}}
[Sys.NotNull]public static string WOULD_YOU_LIKE_TO_MODIFY_USER_LICENSES{get{return Res.GetStr("WOULD_YOU_LIKE_TO_MODIFY_USER_LICENSES");}}
/// <summary>
/// Three values are passed in their declared order, arg0, arg1 then arg2. Swapping parameters here
/// changes which value GetStr receives in each position, and callers would see no compile error.
/// </summary>
[Sys.NotNull]public static string WRONG_NUMBER_OF_COLUMNS_FOR_TABLE([Sys.NotNull]object arg0,[Sys.NotNull]object arg1,[Sys.NotNull]object arg2){return Res.GetStr("WRONG_NUMBER_OF_COLUMNS_FOR_TABLE",arg0,arg1,arg2);}
[Sys.NotNull]public static string WYOMING{get{return Res.GetStr("WYOMING");}}
/// <summary>
/// The paired methods on this line and the next take one value each and use different keys. Callers
/// choose the key by calling one method or the other; neither method chooses between them.
/// </summary>
[Sys.NotNull]public static string X_EXPIRATION_DATES_NOT_UPDATED([Sys.NotNull]object arg0){return Res.GetStr("X_EXPIRATION_DATES_NOT_UPDATED",arg0);}
[Sys.NotNull]public static string X_EXPIRATION_DATES_UPDATED([Sys.NotNull]object arg0){return Res.GetStr("X_EXPIRATION_DATES_UPDATED",arg0);}
/// <summary>
/// Two values are passed in order, arg0 then arg1. A caller that needs only one of them must still
/// supply both, since neither parameter has a default.
/// </summary>
[Sys.NotNull]public static string X_INSTALL_NEW_PROFILES_FAILED([Sys.NotNull]object arg0,[Sys.NotNull]object arg1){return Res.GetStr("X_INSTALL_NEW_PROFILES_FAILED",arg0,arg1);}
[Sys.NotNull]public static string X_NEW_PROFILES_INSTALLED([Sys.NotNull]object arg0){return Res.GetStr("X_NEW_PROFILES_INSTALLED",arg0);}
[Sys.NotNull]public static string X_TRANSFER_IN_FAILED([Sys.NotNull]object arg0,[Sys.NotNull]object arg1){return Res.GetStr("X_TRANSFER_IN_FAILED",arg0,arg1);}
[Sys.NotNull]public static string X_TRANSFER_OUT_FAILED([Sys.NotNull]object arg0,[Sys.NotNull]object arg1){return Res.GetStr("X_TRANSFER_OUT_FAILED",arg0,arg1);}
/// <summary>
/// Member order in this class carries no meaning at runtime, because each member stands alone. A
/// new entry can go anywhere in the class body without affecting the others.
/// </summary>
[Sys.NotNull]public static string LORDEVEX{get{return Res.GetStr("LORDEVEX");}}
[Sys.NotNull]public static string LORDEVEX_CONFIGURATION{get{return Res.GetStr("LORDEVEX_CONFIGURATION");}}
[Sys.NotNull]public static string LORDEVEX_CONNECTION{get{return Res.GetStr("LORDEVEX_CONNECTION");}}
[Sys.NotNull]public static string LORDEVEX_IP_ADDRESSES{get{return Res.GetStr("LORDEVEX_IP_ADDRESSES");}}
[Sys.NotNull]public static string XACTCONTENTS{get{return Res.GetStr("XACTCONTENTS");}}
[Sys.NotNull]public static string XACTDOC_NOT_VALID{get{return Res.GetStr("XACTDOC_NOT_VALID");}}
[Sys.NotNull]public static string JALTEREL{get{return Res.GetStr("JALTEREL");}}
[Sys.NotNull]public static string JALTEREL_DATABASE_WIZARD{get{return Res.GetStr("JALTEREL_DATABASE_WIZARD");}}
/// <summary>
/// This is a method, not a property, even though its key differs from its neighbours only by
/// prefix. A value must be supplied for it, where the surrounding entries on this and the next
/// lines are read without arguments.
/// </summary>
[Sys.NotNull]public static string JALTEREL_DEMO([Sys.NotNull]object arg0){return Res.GetStr("JALTEREL_DEMO",arg0);}
[Sys.NotNull]public static string JALTEREL_IS_TRYING_TO_ACCESS{get{return Res.GetStr("JALTEREL_IS_TRYING_TO_ACCESS");}}
[Sys.NotNull]public static string JALTEREL_REQUIRES_PROFILES([Sys.NotNull]object arg0,[Sys.NotNull]object arg1){return Res.GetStr("JALTEREL_REQUIRES_PROFILES",arg0,arg1);}
[Sys.NotNull]public static string JALTEREL_USER_S_GUIDE{get{return Res.GetStr("JALTEREL_USER_S_GUIDE");}}
[Sys.NotNull]public static string XACTNET_ABORT{get{return Res.GetStr("XACTNET_ABORT");}}
/// <summary>
/// A single value is passed after the key. Whatever the caller supplies, such as a number, arrives
/// at GetStr as object, with no formatting done here.
/// </summary>
[Sys.NotNull]public static string XACTNET_ADDRESS_CANNOT_BE_LONGER_THAN_X_CHARACTERS([Sys.NotNull]object arg0){return Res.GetStr("XACTNET_ADDRESS_CANNOT_BE_LONGER_THAN_X_CHARACTERS",arg0);}
[Sys.NotNull]public static string XACTNET_ADDRESS_COLON{get{return Res.GetStr("XACTNET_ADDRESS_COLON");}}
[Sys.NotNull]public static string XACTNET_ADDRESS_INVALID_WANT_TO_REREGISTER([Sys.NotNull]object arg0){return Res.GetStr("XACTNET_ADDRESS_INVALID_WANT_TO_REREGISTER",arg0);}
[Sys.NotNull]public static string XACTNET_ADDRESS_LBL{get{return Res.GetStr("XACTNET_ADDRESS_LBL");}}
[Sys.NotNull]public static string XACTNET_ADDRESS1{get{return Res.GetStr("XACTNET_ADDRESS1");}}
[Sys.NotNull]public static string XACTNET_ADDRESSES_MUST_CONTAIN_AT_LEAST_ONE_ALPHABETIC_CHARACTER{get{return Res.GetStr("XACTNET_ADDRESSES_MUST_CONTAIN_AT_LEAST_ONE_ALPHABETIC_CHARACTER");}}
/// <summary>
/// Like the other one-value methods, this forwards arg0 untouched. The object is boxed if the
/// caller passes a value type, because the parameter type is object.
/// </summary>
[Sys.NotNull]public static string XACTNET_ALREADY_CONNECTED([Sys.NotNull]object arg0){return Res.GetStr("XACTNET_ALREADY_CONNECTED",arg0);}
[Sys.NotNull]public static string XACTNET_CHECKING_INVENTORY{get{return Res.GetStr("XACTNET_CHECKING_INVENTORY");}}
[Sys.NotNull]public static string XACTNET_CONNECTED{get{return Res.GetStr("XACTNET_CONNECTED");}}
[Sys.NotNull]public static string XACTNET_CONNECTING{get{return Res.GetStr("XACTNET_CONNECTING");}}
[Sys.NotNull]public static string XACTNET_DAYS{get{return Res.GetStr("XACTNET_DAYS");}}
[Sys.NotNull]public static string XACTNET_DISCONNECTED{get{return Res.GetStr("XACTNET_DISCONNECTED");}}
[Sys.NotNull]public static string XACTNET_DONE{get{return Res.GetStr("XACTNET_DONE");}}
[Sys.NotNull]public static string XACTNET_HANDSHAKING{get{return Res.GetStr("XACTNET_HANDSHAKING");}}
[Sys.NotNull]public static string XACTNET_HOURS{get{return Res.GetStr("XACTNET_HOURS");}}
[Sys.NotNull]public static string XACTNET_INSTALL{get{return Res.GetStr("XACTNET_INSTALL");}}
[Sys.NotNull]public static string XACTNET_ITEM_IN_USE{get{return Res.GetStr("XACTNET_ITEM_IN_USE");}}
[Sys.NotNull]public static string XACTNET_ITEM_NOT_FOUND{get{return Res.GetStr("XACTNET_ITEM_NOT_FOUND");}}
/// <summary>
/// This method takes four values, the largest number of any member in this class. They reach GetStr
/// as arg0 through arg3 in exactly that order.
/// </summary>
[Sys.NotNull]public static string XACTNET_MIL_UPDATE([Sys.NotNull]object arg0,[Sys.NotNull]object arg1,[Sys.NotNull]object arg2,[Sys.NotNull]object arg3){return Res.GetStr("XACTNET_MIL_UPDATE",arg0,arg1,arg2,arg3);}
[Sys.NotNull]public static string XACTNET_MINUTES{get{return Res.GetStr("XACTNET_MINUTES");}}
[Sys.NotNull]public static string XACTNET_NOT_CONNECTED{get{return Res.GetStr("XACTNET_NOT_CONNECTED");}}
[Sys.NotNull]public static string XACTNET_NOT_CONNECTED_SEND_RECEIVE_COMPLETE{get{return Res.GetStr("XACTNET_NOT_CONNECTED_SEND_RECEIVE_COMPLETE");}}
[Sys.NotNull]public static string XACTNET_RECEIVED{get{return Res.GetStr("XACTNET_RECEIVED");}}
/// <summary>
/// The key literal contains "{0}" and "{1}", while the member name replaces them with 0 and 1.
/// Braces cannot appear in a C# identifier, so the member name cannot mirror the key here. Changing
/// the literal to match the name would look up a different key.
/// </summary>
[Sys.NotNull]public static string XACTNET_RECEIVED_0_OF_1([Sys.NotNull]object arg0,[Sys.NotNull]object arg1){return Res.GetStr("XACTNET_RECEIVED_{0}_OF_{1}",arg0,arg1);}
[Sys.NotNull]public static string XACTNET_REQUESTED{get{return Res.GetStr("XACTNET_REQUESTED");}}
[Sys.NotNull]public static string XACTNET_SECONDS{get{return Res.GetStr("XACTNET_SECONDS");}}
[Sys.NotNull]public static string XACTNET_SENDING{get{return Res.GetStr("XACTNET_SENDING");}}
[Sys.NotNull]public static string XACTNET_SENT{get{return Res.GetStr("XACTNET_SENT");}}
/// <summary>
/// This follows the same pattern as the received-count member above. The key keeps "{0}" and "{1}"
/// in its text, and the method passes arg0 and arg1 after it.
/// </summary>
[Sys.NotNull]public static string XACTNET_SENT_0_OF_1([Sys.NotNull]object arg0,[Sys.NotNull]object arg1){return Res.GetStr("XACTNET_SENT_{0}_OF_{1}",arg0,arg1);}
[Sys.NotNull]public static string XACTNET_UP_FAILED{get{return Res.GetStr("XACTNET_UP_FAILED");}}
[Sys.NotNull]public static string XACTNET_VERIFYING_LICENSES{get{return Res.GetStr("XACTNET_VERIFYING_LICENSES");}}
[Sys.NotNull]public static string XACTNET_VERIFYING_REGISTRATION{get{return Res.GetStr("XACTNET_VERIFYING_REGISTRATION");}}
[Sys.NotNull]public static string XACTNET_VIEW_LOG{get{return Res.GetStr("XACTNET_VIEW_LOG");}}
[Sys.NotNull]public static string XACTUTIL_CANCELLED_UPDATE{get{return Res.GetStr("XACTUTIL_CANCELLED_UPDATE");}}
[Sys.NotNull]public static string XACTUTIL_DATABASE_UTILITIES_IN_USE{get{return Res.GetStr("XACTUTIL_DATABASE_UTILITIES_IN_USE");}}
[Sys.NotNull]public static string XACTUTIL_NO_BACKUP_RESTORE{get{return Res.GetStr("XACTUTIL_NO_BACKUP_RESTORE");}}
[Sys.NotNull]public static string XACTUTIL_NO_REPORT_DESIGNER{get{return Res.GetStr("XACTUTIL_NO_REPORT_DESIGNER");}}
[Sys.NotNull]public static string XACTUTIL_UPDATE_IN_PROGRESS{get{return Res.GetStr("XACTUTIL_UPDATE_IN_PROGRESS");}}
[Sys.NotNull]public static string FENDANEX{get{return Res.GetStr("FENDANEX");}}
[Sys.NotNull]public static string FENDANEX_ADDR{get{return Res.GetStr("FENDANEX_ADDR");}}
[Sys.NotNull]public static string FENDANEX_ID_NOT_FOUND_FOR_THIS_EMAIL{get{return Res.GetStr("FENDANEX_ID_NOT_FOUND_FOR_THIS_EMAIL");}}
/// <summary>
/// One value is passed after the key. Nothing in this method limits or checks what that object may
/// be.
/// </summary>
[Sys.NotNull]public static string FENDANEX_WARNING([Sys.NotNull]object arg0){return Res.GetStr("FENDANEX_WARNING",arg0);}
[Sys.NotNull]public static string XC_FEEDBACK_THANKYOU{get{return Res.GetStr("XC_FEEDBACK_THANKYOU");}}
[Sys.NotNull]public static string XC_TIMERFORM_NOTIFY_ICON_TEXT{get{return Res.GetStr("XC_TIMERFORM_NOTIFY_ICON_TEXT");}}
[Sys.NotNull]public static string XCMIL_DEPARTMENT_COUNTRY_NOT_FOUND{get{return Res.GetStr("XCMIL_DEPARTMENT_COUNTRY_NOT_FOUND");}}
[Sys.NotNull]public static string XCMIL_DISK_FULL_DOWNLOADING{get{return Res.GetStr("XCMIL_DISK_FULL_DOWNLOADING");}}
[Sys.NotNull]public static string XCMIL_DOWNLOAD_DEPARTMENT_LIST_FAILURE{get{return Res.GetStr("XCMIL_DOWNLOAD_DEPARTMENT_LIST_FAILURE");}}
[Sys.NotNull]public static string XCMIL_DOWNLOAD_FAILED{get{return Res.GetStr("XCMIL_DOWNLOAD_FAILED");}}
[Sys.NotNull]public static string XCMIL_DOWNLOAD_IN_PROGRESS{get{return Res.GetStr("XCMIL_DOWNLOAD_IN_PROGRESS");}}
[Sys.NotNull]public static string XCMIL_INTERNAL_LOCK_FAILURE{get{return Res.GetStr("XCMIL_INTERNAL_LOCK_FAILURE");}}
[Sys.NotNull]public static string XCMIL_NO_DOWNLOAD_COUNTRIES_SELECTED{get{return Res.GetStr("XCMIL_NO_DOWNLOAD_COUNTRIES_SELECTED");}}
[Sys.NotNull]public static string XCMIL_OUT_OF_DISK_SPACE{get{return Res.GetStr("XCMIL_OUT_OF_DISK_SPACE");}}
[Sys.NotNull]public static string XCMIL_REDOWNLOAD_FLAG_NOT_SET{get{return Res.GetStr("XCMIL_REDOWNLOAD_FLAG_NOT_SET");}}
[Sys.NotNull]public static string XCMIL_SMART_OBJECT_COUNTRY_MISMATCH{get{return Res.GetStr("XCMIL_SMART_OBJECT_COUNTRY_MISMATCH");}}
[Sys.NotNull]public static string XCMIL_SMART_OBJECT_NOT_FOUND{get{return Res.GetStr("XCMIL_SMART_OBJECT_NOT_FOUND");}}
[Sys.NotNull]public static string XCMIL_UI_DEPARTMENT_LIST_FAILURE{get{return Res.GetStr("XCMIL_UI_DEPARTMENT_LIST_FAILURE");}}
[Sys.NotNull]public static string XCMIL_UPDATE_IN_PROGRESS{get{return Res.GetStr("XCMIL_UPDATE_IN_PROGRESS");}}
/// <summary>
/// This sits beside the parameterless property on the previous line. Both names share a stem, but
/// the two use distinct keys and are independent lookups, so changing one does not affect the
/// other.
/// </summary>
[Sys.NotNull]public static string XCMIL_UPDATE_IN_PROGRESS_BY([Sys.NotNull]object arg0){return Res.GetStr("XCMIL_UPDATE_IN_PROGRESS_BY",arg0);}
[Sys.NotNull]public static string XCMIL_USER_ABORTED_DOWNLOAD{get{return Res.GetStr("XCMIL_USER_ABORTED_DOWNLOAD");}}
[Sys.NotNull]public static string XCMIL_USER_ABORTED_IMPORT{get{return Res.GetStr("XCMIL_USER_ABORTED_IMPORT");}}
[Sys.NotNull]public static string XID_ALREADY_EXISTS{get{return Res.GetStr("XID_ALREADY_EXISTS");}}
[Sys.NotNull]public static string XID_FIELD_CANT_BE_BLANK{get{return Res.GetStr("XID_FIELD_CANT_BE_BLANK");}}
[Sys.NotNull]public static string XID_HELP{get{return Res.GetStr("XID_HELP");}}
[Sys.NotNull]public static string XM_UI_CC_DUAL_LICENSE{get{return Res.GetStr("XM_UI_CC_DUAL_LICENSE");}}
[Sys.NotNull]public static string IXRERIO_CONFIG_RECS{get{return Res.GetStr("IXRERIO_CONFIG_RECS");}}
[Sys.NotNull]public static string IXRERIO_SEARCH_RESET{get{return Res.GetStr("IXRERIO_SEARCH_RESET");}}
/// <summary>
/// A single argument is passed along with the key; the method does no other work on it.
/// </summary>
[Sys.NotNull]public static string IXRERIO_STEP([Sys.NotNull]object arg0){return Res.GetStr("IXRERIO_STEP",arg0);}
/// <summary>
/// The key, with arg0 after it, goes to GetStr unchanged. Whatever text the caller supplies as arg0
/// is handed over exactly as received.
/// </summary>
[Sys.NotNull]public static string XNET_BAD_CD_KEY([Sys.NotNull]object arg0){return Res.GetStr("XNET_BAD_CD_KEY",arg0);}
[Sys.NotNull]public static string XNET_CONN_CLOSED{get{return Res.GetStr("XNET_CONN_CLOSED");}}
[Sys.NotNull]public static string XNET_CONN_ERROR{get{return Res.GetStr("XNET_CONN_ERROR");}}
[Sys.NotNull]public static string XNET_CONN_ESTABLISHED{get{return Res.GetStr("XNET_CONN_ESTABLISHED");}}
[Sys.NotNull]public static string XNET_CONN_TIMEDOUT{get{return Res.GetStr("XNET_CONN_TIMEDOUT");}}
/// <summary>
/// Two values are passed in order, arg0 then arg1. A caller that swaps them gets no compile error,
/// because both parameters are typed object.
/// </summary>
[Sys.NotNull]public static string XNET_LARGE_FILE_WARNING([Sys.NotNull]object arg0,[Sys.NotNull]object arg1){return Res.GetStr("XNET_LARGE_FILE_WARNING",arg0,arg1);}
[Sys.NotNull]public static string XNET_LICENSE_AGREEMENT{get{return Res.GetStr("XNET_LICENSE_AGREEMENT");}}
[Sys.NotNull]public static string XNET_ONLINE_REGISTRATION{get{return Res.GetStr("XNET_ONLINE_REGISTRATION");}}
[Sys.NotNull]public static string XNET_PRE_REGISTRATION{get{return Res.GetStr("XNET_PRE_REGISTRATION");}}
/// <summary>
/// This is a one-value method, in contrast to the neighbouring transfer messages on the following
/// lines, which each take two values.
/// </summary>
[Sys.NotNull]public static string XNET_PROCESSING([Sys.NotNull]object arg0){return Res.GetStr("XNET_PROCESSING",arg0);}
[Sys.NotNull]public static string XNET_PRODUCTS_PROFILES{get{return Res.GetStr("XNET_PRODUCTS_PROFILES");}}
[Sys.NotNull]public static string XNET_REC_BYTES([Sys.NotNull]object arg0){return Res.GetStr("XNET_REC_BYTES",arg0);}
/// <summary>
/// The two-value methods from here to the next block all follow one shape. Each passes arg0 then
/// arg1 after its own key, and they differ only in the key literal.
/// </summary>
[Sys.NotNull]public static string XNET_REC_BYTES_MSG([Sys.NotNull]object arg0,[Sys.NotNull]object arg1){return Res.GetStr("XNET_REC_BYTES_MSG",arg0,arg1);}
[Sys.NotNull]public static string XNET_RECEIVING_BYTES([Sys.NotNull]object arg0,[Sys.NotNull]object arg1){return Res.GetStr("XNET_RECEIVING_BYTES",arg0,arg1);}
[Sys.NotNull]public static string XNET_RECEIVING_FILES([Sys.NotNull]object arg0,[Sys.NotNull]object arg1){return Res.GetStr("XNET_RECEIVING_FILES",arg0,arg1);}
[Sys.NotNull]public static string XNET_REGISTRATION_COMPLETE{get{return Res.GetStr("XNET_REGISTRATION_COMPLETE");}}
[Sys.NotNull]public static string XNET_REQ_CONN([Sys.NotNull]object arg0,[Sys.NotNull]object arg1){return Res.GetStr("XNET_REQ_CONN",arg0,arg1);}
[Sys.NotNull]public static string XNET_SELECT_PRODUCTS_PROFILES{get{return Res.GetStr("XNET_SELECT_PRODUCTS_PROFILES");}}
[Sys.NotNull]public static string XNET_SENDING_BYTES([Sys.NotNull]object arg0,[Sys.NotNull]object arg1){return Res.GetStr("XNET_SENDING_BYTES",arg0,arg1);}
[Sys.NotNull]public static string XNET_SENDING_FILES([Sys.NotNull]object arg0,[Sys.NotNull]object arg1){return Res.GetStr("XNET_SENDING_FILES",arg0,arg1);}
/// <summary>
/// Two values go through in declared order. The method adds nothing before or after the GetStr
/// call.
/// </summary>
[Sys.NotNull]public static string XNET_SENDING_X([Sys.NotNull]object arg0,[Sys.NotNull]object arg1){return Res.GetStr("XNET_SENDING_X",arg0,arg1);}
[Sys.NotNull]public static string XNET_SENT_BYTES([Sys.NotNull]object arg0){return Res.GetStr("XNET_SENT_BYTES",arg0);}
/// <summary>
/// A single value is passed after the key. The method returns GetStr's result directly, without
/// keeping a copy.
/// </summary>
[Sys.NotNull]public static string XNET_USE_OLD_ADDR_MSG([Sys.NotNull]object arg0){return Res.GetStr("XNET_USE_OLD_ADDR_MSG",arg0);}
[Sys.NotNull]public static string XNET_WAITING_DATA{get{return Res.GetStr("XNET_WAITING_DATA");}}
[Sys.NotNull]public static string XPERT_VARS{get{return Res.GetStr("XPERT_VARS");}}
[Sys.NotNull]public static string XWADMIN_ASSOCIATED_USER_EMAIL{get{return Res.GetStr("XWADMIN_ASSOCIATED_USER_EMAIL");}}
[Sys.NotNull]public static string XWADMIN_ASSOCIATED_USER_NO_EMAIL{get{return Res.GetStr("XWADMIN_ASSOCIATED_USER_NO_EMAIL");}}
[Sys.NotNull]public static string XWADMIN_CREATEXID_EMAIL_FAILED{get{return Res.GetStr("XWADMIN_CREATEXID_EMAIL_FAILED");}}
[Sys.NotNull]public static string XWADMIN_CREATEXID_EMAIL_SENT{get{return Res.GetStr("XWADMIN_CREATEXID_EMAIL_SENT");}}
/// <summary>
/// This forwards arg0 with the key. It is one of only two methods in the final group of members
/// that take an argument.
/// </summary>
[Sys.NotNull]public static string XWADMIN_DESC([Sys.NotNull]object arg0){return Res.GetStr("XWADMIN_DESC",arg0);}
[Sys.NotNull]public static string XWADMIN_INVALID_INSTANCE([Sys.NotNull]object arg0){return Res.GetStr("XWADMIN_INVALID_INSTANCE",arg0);}
/// <summary>
/// This is the last member before the closing braces of the class and the namespace. New members
/// belong above those braces. The using alias Res is declared inside the namespace block, so it is
/// visible only within that block.
/// </summary>
[Sys.NotNull]public static string XWADMIN_MAX_LICENSE_REACHED{get{return Res.GetStr("XWADMIN_MAX_LICENSE_REACHED");}}
}}
