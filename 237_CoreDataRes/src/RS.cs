/*
 * Maps a fixed set of string keys to static members of RS. Each member hands its key to RC.GetStr
 * and returns that call's result unchanged. Members with no placeholders are read-only properties
 * whose getter passes only the key. Members that need values are methods that pass the key
 * followed by their object arguments in declared order, one to three of them. RS keeps no fields,
 * cache or other state, so members can be read in any order and each read makes a fresh RC.GetStr
 * call. The quoted literal, not the member name, is what reaches RC.GetStr, so renaming a member
 * leaves lookups unchanged, while editing a literal changes them.
 */
using Core.Sys.NoRes;

namespace Core.Data.Res {
//############################
public class RS {

/// <summary>
/// The key passed is "{0}_MATCHING_ITEMS", not the member name, because a C# identifier cannot
/// contain braces or begin with a digit. Hence the leading underscore and the bare 0 in the name.
/// This is the one member whose key differs from its name, so a tool or search that derives keys
/// from member names will miss it. Calling _0_MATCHING_ITEMS(12) boxes the int to object and makes
/// the call RC.GetStr("{0}_MATCHING_ITEMS", 12).
/// </summary>
[NotNull] public static string _0_MATCHING_ITEMS([NotNull] object arg0) {
  return RC.GetStr("{0}_MATCHING_ITEMS", arg0);
}

/// <summary>
/// A key-only entry is a property rather than a method, so callers write
/// RS.APPLICATION_HAS_NOT_BEEN_ASSIGNED without parentheses. The getter has no backing field.
/// Turning it into a static readonly field would fix whatever RC.GetStr returned at first use and
/// stop later reads from calling RC.GetStr at all.
/// </summary>
[NotNull] public static string APPLICATION_HAS_NOT_BEEN_ASSIGNED {
  get { return RC.GetStr("APPLICATION_HAS_NOT_BEEN_ASSIGNED"); }
}

/// <summary>
/// Two-argument methods forward arg0 and then arg1 after the key. BCP_UTILITY_FAILED_EXIT_CODE(a,
/// b) becomes RC.GetStr("BCP_UTILITY_FAILED_EXIT_CODE", a, b). Swapping the values at a call site
/// swaps the position each one has in that call.
/// </summary>
[NotNull] public static string BCP_UTILITY_FAILED_EXIT_CODE([NotNull] object arg0,
    [NotNull] object arg1) {
  return RC.GetStr("BCP_UTILITY_FAILED_EXIT_CODE", arg0, arg1);
}

/// <summary>
/// Parameters are typed object, so any value compiles here, and ints or enums are boxed by C#
/// before the call. Beyond the NotNull marking, RS itself makes no null or type check before
/// forwarding.
/// </summary>
[NotNull] public static string CANNOT_CONNECT_TO_DATABASE_SERVER([NotNull] object arg0,
    [NotNull] object arg1) {
  return RC.GetStr("CANNOT_CONNECT_TO_DATABASE_SERVER", arg0, arg1);
}

/// <summary>
/// This member shares a leading stretch of its name with the two-argument method above, yet each
/// passes its own full literal. The two never share a lookup, and this one takes no arguments at
/// all.
/// </summary>
[NotNull] public static string CANNOT_CONNECT_TO_DATABASE_SERVER_WILL_TERMINATE {
  get { return RC.GetStr("CANNOT_CONNECT_TO_DATABASE_SERVER_WILL_TERMINATE"); }
}

[NotNull] public static string CANNOT_CONVERT_STRING_TO_BLOB_PROBABLE_LOSS_OF_DATA {
  get { return RC.GetStr("CANNOT_CONVERT_STRING_TO_BLOB_PROBABLE_LOSS_OF_DATA"); }
}

/// <summary>
/// A one-argument method forwards its single value as given. With arg0 = "a.txt", the call made is
/// RC.GetStr("CANNOT_LOCATE_FILE", "a.txt"), and its result is returned as is.
/// </summary>
[NotNull] public static string CANNOT_LOCATE_FILE([NotNull] object arg0) {
  return RC.GetStr("CANNOT_LOCATE_FILE", arg0);
}

[NotNull] public static string CANNOT_NAVIGATE_TO_DATA_PATH([NotNull] object arg0) {
  return RC.GetStr("CANNOT_NAVIGATE_TO_DATA_PATH", arg0);
}

[NotNull] public static string CANNOT_NAVIGATE_TO_DB2_COMMAND_PATH([NotNull] object arg0) {
  return RC.GetStr("CANNOT_NAVIGATE_TO_DB2_COMMAND_PATH", arg0);
}

[NotNull] public static string CANNOT_NAVIGATE_TO_PATH([NotNull] object arg0) {
  return RC.GetStr("CANNOT_NAVIGATE_TO_PATH", arg0);
}

/// <summary>
/// This is the only member taking three arguments, and they are passed in the order arg0, arg1,
/// arg2. Adding or removing a parameter changes how many values reach RC.GetStr, and every call
/// site must change with it.
/// </summary>
[NotNull] public static string CANT_LOAD_FROM_DATA_SET_COLUMN_COUNT_DIFFERS([NotNull] object arg0,
    [NotNull] object arg1, [NotNull] object arg2) {
  return RC.GetStr("CANT_LOAD_FROM_DATA_SET_COLUMN_COUNT_DIFFERS", arg0, arg1, arg2);
}

/// <summary>
/// This entry and the next differ only inside the key. Each getter holds its own literal, so when
/// an entry is copied to make a new one, both the member name and the quoted key must be edited.
/// Otherwise two members end up making the same RC.GetStr call.
/// </summary>
[NotNull] public static string CANT_USE_ORDER_BY_WITH_FOXPRO_DRIVER {
  get { return RC.GetStr("CANT_USE_ORDER_BY_WITH_FOXPRO_DRIVER"); }
}

[NotNull] public static string CANT_USE_ORDER_BY_WITH_FOXPROFORCODEBASE_DRIVER {
  get { return RC.GetStr("CANT_USE_ORDER_BY_WITH_FOXPROFORCODEBASE_DRIVER"); }
}

[NotNull] public static string CASE_SHOULD_NOT_BE_CALLED {
  get { return RC.GetStr("CASE_SHOULD_NOT_BE_CALLED"); }
}

/// <summary>
/// The CDB_ entries that follow mix both forms: getters for keys used alone, and methods such as
/// CDB_UI_CREATE_FAILED for keys sent with one value. Which form a new CDB_ entry takes depends
/// only on whether it must pass arguments.
/// </summary>
[NotNull] public static string CDB_ADD_REC {
  get { return RC.GetStr("CDB_ADD_REC"); }
}

[NotNull] public static string CDB_CANT_CLEAR {
  get { return RC.GetStr("CDB_CANT_CLEAR"); }
}

[NotNull] public static string CDB_CANT_CLEAR_CREATE {
  get { return RC.GetStr("CDB_CANT_CLEAR_CREATE"); }
}

[NotNull] public static string CDB_CANT_CLEAR_DROP {
  get { return RC.GetStr("CDB_CANT_CLEAR_DROP"); }
}

[NotNull] public static string CDB_DEL_REC {
  get { return RC.GetStr("CDB_DEL_REC"); }
}

[NotNull] public static string CDB_IMPORT_ROWS {
  get { return RC.GetStr("CDB_IMPORT_ROWS"); }
}

[NotNull] public static string CDB_UI_CREATE_FAILED([NotNull] object arg0) {
  return RC.GetStr("CDB_UI_CREATE_FAILED", arg0);
}

[NotNull] public static string CDB_UI_DIFF_LAYOUT([NotNull] object arg0) {
  return RC.GetStr("CDB_UI_DIFF_LAYOUT", arg0);
}

[NotNull] public static string CDB_UI_ERROR_CREATING {
  get { return RC.GetStr("CDB_UI_ERROR_CREATING"); }
}

[NotNull] public static string CDB_UI_MAX_DB_SIZE {
  get { return RC.GetStr("CDB_UI_MAX_DB_SIZE"); }
}

[NotNull] public static string CDB_UI_NETWORK_MAPPING([NotNull] object arg0) {
  return RC.GetStr("CDB_UI_NETWORK_MAPPING", arg0);
}

[NotNull] public static string CDB_UPDATE_REC {
  get { return RC.GetStr("CDB_UPDATE_REC"); }
}

/// <summary>
/// Entries in a prefix group such as COLOR_PALETTE_ are independent getters. RS offers no list or
/// enumeration of a group, so code that needs every member of one must name each of them.
/// </summary>
[NotNull] public static string COLOR_PALETTE_BLUE {
  get { return RC.GetStr("COLOR_PALETTE_BLUE"); }
}

[NotNull] public static string COLOR_PALETTE_BROWN {
  get { return RC.GetStr("COLOR_PALETTE_BROWN"); }
}

[NotNull] public static string COLOR_PALETTE_GREEN {
  get { return RC.GetStr("COLOR_PALETTE_GREEN"); }
}

[NotNull] public static string COLOR_PALETTE_NONE {
  get { return RC.GetStr("COLOR_PALETTE_NONE"); }
}

[NotNull] public static string COLOR_PALETTE_PURPLE {
  get { return RC.GetStr("COLOR_PALETTE_PURPLE"); }
}

[NotNull] public static string COLOR_PALETTE_RED {
  get { return RC.GetStr("COLOR_PALETTE_RED"); }
}

[NotNull] public static string COLOR_PALETTE_YELLOW {
  get { return RC.GetStr("COLOR_PALETTE_YELLOW"); }
}

[NotNull] public static string COMPUTERNAME_HAS_NOT_BEEN_ASSIGNED {
  get { return RC.GetStr("COMPUTERNAME_HAS_NOT_BEEN_ASSIGNED"); }
}

[NotNull] public static string CONFIGURE_DATABASE_FAILED([NotNull] object arg0) {
  return RC.GetStr("CONFIGURE_DATABASE_FAILED", arg0);
}

/// <summary>
/// Each CONNECTION_ERROR_ method takes exactly one argument, and the method chosen only selects the
/// key. Two of them given the same argument still make different calls, for example
/// RC.GetStr("CONNECTION_ERROR_NO_ERROR", x) versus
/// RC.GetStr("CONNECTION_ERROR_SETTINGS_NOT_LOADED", x).
/// </summary>
[NotNull] public static string CONNECTION_ERROR_DATABASE_DOESNT_EXIST([NotNull] object arg0) {
  return RC.GetStr("CONNECTION_ERROR_DATABASE_DOESNT_EXIST", arg0);
}

[NotNull] public static string CONNECTION_ERROR_LAYOUT_NOT_UPDATED([NotNull] object arg0) {
  return RC.GetStr("CONNECTION_ERROR_LAYOUT_NOT_UPDATED", arg0);
}

[NotNull] public static string CONNECTION_ERROR_LAYOUT_SCRIPTED([NotNull] object arg0) {
  return RC.GetStr("CONNECTION_ERROR_LAYOUT_SCRIPTED", arg0);
}

[NotNull] public static string CONNECTION_ERROR_NO_ERROR([NotNull] object arg0) {
  return RC.GetStr("CONNECTION_ERROR_NO_ERROR", arg0);
}

[NotNull] public static string CONNECTION_ERROR_SERVER_NOT_CONNECTED([NotNull] object arg0) {
  return RC.GetStr("CONNECTION_ERROR_SERVER_NOT_CONNECTED", arg0);
}

[NotNull] public static string CONNECTION_ERROR_SETTINGS_NOT_LOADED([NotNull] object arg0) {
  return RC.GetStr("CONNECTION_ERROR_SETTINGS_NOT_LOADED", arg0);
}

[NotNull] public static string CONTACT_INVALID_PH_NUM {
  get { return RC.GetStr("CONTACT_INVALID_PH_NUM"); }
}

[NotNull] public static string CORE_DATA_UNSPEC {
  get { return RC.GetStr("CORE_DATA_UNSPEC"); }
}

/// <summary>
/// CORE_USER_DEFINED_ITEMS and USER_DEFINED_ITEMS_NOT_TRANSLATED further down share words but not
/// keys. Each returns its own RC.GetStr result, and RS never maps one to the other.
/// </summary>
[NotNull] public static string CORE_USER_DEFINED_ITEMS {
  get { return RC.GetStr("CORE_USER_DEFINED_ITEMS"); }
}

[NotNull] public static string CORE_USR {
  get { return RC.GetStr("CORE_USR"); }
}

[NotNull] public static string COULD_NOT_ADD_TO_TABLE {
  get { return RC.GetStr("COULD_NOT_ADD_TO_TABLE"); }
}

/// <summary>
/// For COULD_NOT_ADD_TYPE_CODE(x, y), RC.GetStr receives the key, then x, then y. A call written
/// with named arguments, such as (arg1: y, arg0: x), still delivers x first, because C# binds names
/// to declared parameters before forwarding.
/// </summary>
[NotNull] public static string COULD_NOT_ADD_TYPE_CODE([NotNull] object arg0, [NotNull] object arg1) {
  return RC.GetStr("COULD_NOT_ADD_TYPE_CODE", arg0, arg1);
}

[NotNull] public static string COULD_NOT_CREATE_INDEX {
  get { return RC.GetStr("COULD_NOT_CREATE_INDEX"); }
}

[NotNull] public static string COULD_NOT_CREATE_TABLE {
  get { return RC.GetStr("COULD_NOT_CREATE_TABLE"); }
}

[NotNull] public static string COULD_NOT_DELETE_FROM_TABLE {
  get { return RC.GetStr("COULD_NOT_DELETE_FROM_TABLE"); }
}

[NotNull] public static string COULD_NOT_DELETE_THE_FOLLOWING_TABLES {
  get { return RC.GetStr("COULD_NOT_DELETE_THE_FOLLOWING_TABLES"); }
}

[NotNull] public static string COULD_NOT_DELETE_TYPES_CODES([NotNull] object arg0,
    [NotNull] object arg1) {
  return RC.GetStr("COULD_NOT_DELETE_TYPES_CODES", arg0, arg1);
}

[NotNull] public static string COULD_NOT_DETERMINE_COLUMNS_FOR_INDEX([NotNull] object arg0,
    [NotNull] object arg1) {
  return RC.GetStr("COULD_NOT_DETERMINE_COLUMNS_FOR_INDEX", arg0, arg1);
}

[NotNull] public static string COULD_NOT_DETERMINE_IDENTITY {
  get { return RC.GetStr("COULD_NOT_DETERMINE_IDENTITY"); }
}

[NotNull] public static string COULD_NOT_DROP_INDEX {
  get { return RC.GetStr("COULD_NOT_DROP_INDEX"); }
}

[NotNull] public static string COULD_NOT_DROP_TABLE {
  get { return RC.GetStr("COULD_NOT_DROP_TABLE"); }
}

/// <summary>
/// Despite the X and Y in its name, this method takes arg0 and arg1 and forwards them purely by
/// position. Nothing in RS ties arg0 to X, so the caller decides which value fills which place.
/// </summary>
[NotNull] public static string COULD_NOT_FIND_X_IN_Y([NotNull] object arg0, [NotNull] object arg1) {
  return RC.GetStr("COULD_NOT_FIND_X_IN_Y", arg0, arg1);
}

[NotNull] public static string COULD_NOT_GET_TYPE_CODE([NotNull] object arg0, [NotNull] object arg1) {
  return RC.GetStr("COULD_NOT_GET_TYPE_CODE", arg0, arg1);
}

[NotNull] public static string COULD_NOT_LOAD_FILE_FROM_ZIP([NotNull] object arg0,
    [NotNull] object arg1) {
  return RC.GetStr("COULD_NOT_LOAD_FILE_FROM_ZIP", arg0, arg1);
}

[NotNull] public static string COULD_NOT_LOAD_FROM_NULL_BYTES {
  get { return RC.GetStr("COULD_NOT_LOAD_FROM_NULL_BYTES"); }
}

[NotNull] public static string COULD_NOT_LOAD_XML_FROM_FILE([NotNull] object arg0) {
  return RC.GetStr("COULD_NOT_LOAD_XML_FROM_FILE", arg0);
}

[NotNull] public static string COULD_NOT_LOAD_XML_FROM_TABLE([NotNull] object arg0) {
  return RC.GetStr("COULD_NOT_LOAD_XML_FROM_TABLE", arg0);
}

[NotNull] public static string COULD_NOT_MODIFY_TYPE_CODE([NotNull] object arg0,
    [NotNull] object arg1) {
  return RC.GetStr("COULD_NOT_MODIFY_TYPE_CODE", arg0, arg1);
}

[NotNull] public static string COULD_NOT_NAV_DIR([NotNull] object arg0) {
  return RC.GetStr("COULD_NOT_NAV_DIR", arg0);
}

[NotNull] public static string COULD_NOT_NAVIGATE_TO_PATH([NotNull] object arg0) {
  return RC.GetStr("COULD_NOT_NAVIGATE_TO_PATH", arg0);
}

[NotNull] public static string COULD_NOT_SAVE_XML {
  get { return RC.GetStr("COULD_NOT_SAVE_XML"); }
}

[NotNull] public static string COULD_NOT_SAVE_ZIP {
  get { return RC.GetStr("COULD_NOT_SAVE_ZIP"); }
}

[NotNull] public static string COULD_NOT_UPDATE_FILE_SYSTEM {
  get { return RC.GetStr("COULD_NOT_UPDATE_FILE_SYSTEM"); }
}

[NotNull] public static string COULD_NOT_UPDATE_TABLE {
  get { return RC.GetStr("COULD_NOT_UPDATE_TABLE"); }
}

[NotNull] public static string CREATE_DATABASE_FAILED([NotNull] object arg0) {
  return RC.GetStr("CREATE_DATABASE_FAILED", arg0);
}

[NotNull] public static string CREATING_TABLES {
  get { return RC.GetStr("CREATING_TABLES"); }
}

[NotNull] public static string DATA_MODIFIED_OUTSIDE_APPLICATION {
  get { return RC.GetStr("DATA_MODIFIED_OUTSIDE_APPLICATION"); }
}

[NotNull] public static string DB2_DOESNT_SUPPORT_WHERE_CLAUSES_THAT_USE_PARAMETERS {
  get { return RC.GetStr("DB2_DOESNT_SUPPORT_WHERE_CLAUSES_THAT_USE_PARAMETERS"); }
}

/// <summary>
/// DRIVER_NOT_INSTALLED, DRIVER_NOT_SUPPORTED and the UNKNOWN_DRIVER and UNSUPPORTED_DRIVER getters
/// near the end are four separate keys. Choosing one at a call site selects a different lookup, and
/// RS falls back from none to another.
/// </summary>
[NotNull] public static string DRIVER_NOT_INSTALLED {
  get { return RC.GetStr("DRIVER_NOT_INSTALLED"); }
}

[NotNull] public static string DRIVER_NOT_SUPPORTED {
  get { return RC.GetStr("DRIVER_NOT_SUPPORTED"); }
}

[NotNull] public static string DYNAMIC_PROGRESS_STATUS_FAILED {
  get { return RC.GetStr("DYNAMIC_PROGRESS_STATUS_FAILED"); }
}

[NotNull] public static string EMERGENCY {
  get { return RC.GetStr("EMERGENCY"); }
}

/// <summary>
/// This method is laid out across lines differently from its neighbours, but it behaves the same:
/// two object arguments are forwarded after the key in declared order.
/// </summary>
[NotNull] public static string EXPORT_FAILED_REASON(
    [NotNull] object arg0, [NotNull] object arg1
) {
  return RC.GetStr("EXPORT_FAILED_REASON", arg0, arg1);
}

[NotNull] public static string FACE_VARIABLE_PREFIX {
  get { return RC.GetStr("FACE_VARIABLE_PREFIX"); }
}

[NotNull] public static string FAILED_TO_SAVE {
  get { return RC.GetStr("FAILED_TO_SAVE"); }
}

[NotNull] public static string FILE_DOESNT_EXIST([NotNull] object arg0) {
  return RC.GetStr("FILE_DOESNT_EXIST", arg0);
}

[NotNull] public static string FILE_FAILED_TO_IMPORT_REASON([NotNull] object arg0,
    [NotNull] object arg1) {
  return RC.GetStr("FILE_FAILED_TO_IMPORT_REASON", arg0, arg1);
}

[NotNull] public static string FILE_FILENAME_DOESNT_EXIST([NotNull] object arg0) {
  return RC.GetStr("FILE_FILENAME_DOESNT_EXIST", arg0);
}

[NotNull] public static string FILE_NOT_FOUND_IN_ZIP([NotNull] object arg0) {
  return RC.GetStr("FILE_NOT_FOUND_IN_ZIP", arg0);
}

/// <summary>
/// Short keys such as GENERAL, OK, PERSONAL and SHARED are plain literals like the rest. RS does
/// nothing to keep them apart from longer keys, so their distinctness rests only on the literals
/// chosen.
/// </summary>
[NotNull] public static string GENERAL {
  get { return RC.GetStr("GENERAL"); }
}

/// <summary>
/// The whole GRP_UI_ block consists of properties. None of its members forwards arguments, so each
/// read is a key-only RC.GetStr call.
/// </summary>
[NotNull] public static string GRP_UI_ATTACHED_STRUCT {
  get { return RC.GetStr("GRP_UI_ATTACHED_STRUCT"); }
}

/// <summary>
/// Digits and underscores in a name like GRP_UI_BATH_1_5 are copied into the key literal unchanged.
/// The name and the key stay identical even where the name holds numbers.
/// </summary>
[NotNull] public static string GRP_UI_BATH_1_5 {
  get { return RC.GetStr("GRP_UI_BATH_1_5"); }
}

[NotNull] public static string GRP_UI_BATH_3Q {
  get { return RC.GetStr("GRP_UI_BATH_3Q"); }
}

[NotNull] public static string GRP_UI_BATH_FULL {
  get { return RC.GetStr("GRP_UI_BATH_FULL"); }
}

[NotNull] public static string GRP_UI_BATH_HALF {
  get { return RC.GetStr("GRP_UI_BATH_HALF"); }
}

[NotNull] public static string GRP_UI_BED {
  get { return RC.GetStr("GRP_UI_BED"); }
}

[NotNull] public static string GRP_UI_CARPORT {
  get { return RC.GetStr("GRP_UI_CARPORT"); }
}

[NotNull] public static string GRP_UI_DECK {
  get { return RC.GetStr("GRP_UI_DECK"); }
}

[NotNull] public static string GRP_UI_DEN {
  get { return RC.GetStr("GRP_UI_DEN"); }
}

[NotNull] public static string GRP_UI_DINING {
  get { return RC.GetStr("GRP_UI_DINING"); }
}

[NotNull] public static string GRP_UI_ENTRY {
  get { return RC.GetStr("GRP_UI_ENTRY"); }
}

[NotNull] public static string GRP_UI_GARAGE {
  get { return RC.GetStr("GRP_UI_GARAGE"); }
}

[NotNull] public static string GRP_UI_GREENHOUSE {
  get { return RC.GetStr("GRP_UI_GREENHOUSE"); }
}

[NotNull] public static string GRP_UI_HALL {
  get { return RC.GetStr("GRP_UI_HALL"); }
}

[NotNull] public static string GRP_UI_KITCHEN {
  get { return RC.GetStr("GRP_UI_KITCHEN"); }
}

[NotNull] public static string GRP_UI_LAUNDRY {
  get { return RC.GetStr("GRP_UI_LAUNDRY"); }
}

[NotNull] public static string GRP_UI_LIBRARY {
  get { return RC.GetStr("GRP_UI_LIBRARY"); }
}

[NotNull] public static string GRP_UI_LIVING {
  get { return RC.GetStr("GRP_UI_LIVING"); }
}

[NotNull] public static string GRP_UI_NON_ROOM {
  get { return RC.GetStr("GRP_UI_NON_ROOM"); }
}

[NotNull] public static string GRP_UI_NOOK {
  get { return RC.GetStr("GRP_UI_NOOK"); }
}

[NotNull] public static string GRP_UI_OUTDOOR_KITCHEN {
  get { return RC.GetStr("GRP_UI_OUTDOOR_KITCHEN"); }
}

[NotNull] public static string GRP_UI_PANTRY {
  get { return RC.GetStr("GRP_UI_PANTRY"); }
}

[NotNull] public static string GRP_UI_POOL {
  get { return RC.GetStr("GRP_UI_POOL"); }
}

[NotNull] public static string GRP_UI_PORCH {
  get { return RC.GetStr("GRP_UI_PORCH"); }
}

[NotNull] public static string GRP_UI_ROOF {
  get { return RC.GetStr("GRP_UI_ROOF"); }
}

[NotNull] public static string GRP_UI_SCREENED_LANAI {
  get { return RC.GetStr("GRP_UI_SCREENED_LANAI"); }
}

[NotNull] public static string GRP_UI_SPORT_COURT {
  get { return RC.GetStr("GRP_UI_SPORT_COURT"); }
}

[NotNull] public static string GRP_UI_STAIRCASE {
  get { return RC.GetStr("GRP_UI_STAIRCASE"); }
}

[NotNull] public static string GRP_UI_SUNROOM {
  get { return RC.GetStr("GRP_UI_SUNROOM"); }
}

[NotNull] public static string GRP_UI_UNFINISHED_ROOM {
  get { return RC.GetStr("GRP_UI_UNFINISHED_ROOM"); }
}

[NotNull] public static string GRP_UI_UNKNOWN {
  get { return RC.GetStr("GRP_UI_UNKNOWN"); }
}

[NotNull] public static string GRP_UI_UTIL {
  get { return RC.GetStr("GRP_UI_UTIL"); }
}

[NotNull] public static string GRP_UI_WALK_IN_CLOSET {
  get { return RC.GetStr("GRP_UI_WALK_IN_CLOSET"); }
}

[NotNull] public static string IMPORTING_REPORTS {
  get { return RC.GetStr("IMPORTING_REPORTS"); }
}

[NotNull] public static string INVALID_EMAIL_ADDRESS {
  get { return RC.GetStr("INVALID_EMAIL_ADDRESS"); }
}

[NotNull] public static string INVALID_ZIP_FILE {
  get { return RC.GetStr("INVALID_ZIP_FILE"); }
}

[NotNull] public static string JOB_TYPE_CONTENTS {
  get { return RC.GetStr("JOB_TYPE_CONTENTS"); }
}

[NotNull] public static string OK {
  get { return RC.GetStr("OK"); }
}

[NotNull] public static string ONLY_SQL_SERVER_WILL_TEST_INDEX_LAYOUTS {
  get { return RC.GetStr("ONLY_SQL_SERVER_WILL_TEST_INDEX_LAYOUTS"); }
}

[NotNull] public static string PARAMETERIZED_DATA_NOT_SUPPORTED_BY_CODEDBASE_DRIVER {
  get { return RC.GetStr("PARAMETERIZED_DATA_NOT_SUPPORTED_BY_CODEDBASE_DRIVER"); }
}

[NotNull] public static string PERSONAL {
  get { return RC.GetStr("PERSONAL"); }
}

/// <summary>
/// The PRIV_ block is likewise property-only. RS returns nothing for these keys but the RC.GetStr
/// result, and it holds no flag, number or other value alongside them.
/// </summary>
[NotNull] public static string PRIV_ALL_PROJ_DEL {
  get { return RC.GetStr("PRIV_ALL_PROJ_DEL"); }
}

[NotNull] public static string PRIV_ALL_PROJ_DUP {
  get { return RC.GetStr("PRIV_ALL_PROJ_DUP"); }
}

[NotNull] public static string PRIV_ALL_PROJ_EDIT {
  get { return RC.GetStr("PRIV_ALL_PROJ_EDIT"); }
}

[NotNull] public static string PRIV_ALL_PROJ_FACTOR {
  get { return RC.GetStr("PRIV_ALL_PROJ_FACTOR"); }
}

[NotNull] public static string PRIV_ALL_PROJ_REASGN {
  get { return RC.GetStr("PRIV_ALL_PROJ_REASGN"); }
}

[NotNull] public static string PRIV_ALL_PROJ_REN {
  get { return RC.GetStr("PRIV_ALL_PROJ_REN"); }
}

[NotNull] public static string PRIV_ALL_PROJ_REPRICE {
  get { return RC.GetStr("PRIV_ALL_PROJ_REPRICE"); }
}

[NotNull] public static string PRIV_ALL_PROJ_SEE {
  get { return RC.GetStr("PRIV_ALL_PROJ_SEE"); }
}

[NotNull] public static string PRIV_ALL_PROJ_OPEN {
  get { return RC.GetStr("PRIV_ALL_PROJ_OPEN"); }
}

[NotNull] public static string PRIV_ALLOW_MOD_MACROS {
  get { return RC.GetStr("PRIV_ALLOW_MOD_MACROS"); }
}

[NotNull] public static string PRIV_CHG_USR_SEC {
  get { return RC.GetStr("PRIV_CHG_USR_SEC"); }
}

[NotNull] public static string PRIV_D_PUBLISH {
  get { return RC.GetStr("PRIV_D_PUBLISH"); }
}

[NotNull] public static string PRIV_D_RECEIVE {
  get { return RC.GetStr("PRIV_D_RECEIVE"); }
}

[NotNull] public static string PRIV_D_SEND {
  get { return RC.GetStr("PRIV_D_SEND"); }
}

[NotNull] public static string PRIV_DEL_CONTACTS {
  get { return RC.GetStr("PRIV_DEL_CONTACTS"); }
}

[NotNull] public static string PRIV_DELETE_ACTIVITY_REPORT_ENTRIES {
  get { return RC.GetStr("PRIV_DELETE_ACTIVITY_REPORT_ENTRIES"); }
}

[NotNull] public static string PRIV_EDIT_USR_CODE {
  get { return RC.GetStr("PRIV_EDIT_USR_CODE"); }
}

[NotNull] public static string PRIV_FEEDBACK {
  get { return RC.GetStr("PRIV_FEEDBACK"); }
}

[NotNull] public static string PRIV_IHEDITOR {
  get { return RC.GetStr("PRIV_IHEDITOR"); }
}

[NotNull] public static string PRIV_MOD_CH {
  get { return RC.GetStr("PRIV_MOD_CH"); }
}

[NotNull] public static string PRIV_MOD_CUSTOM_STATUS {
  get { return RC.GetStr("PRIV_MOD_CUSTOM_STATUS"); }
}

[NotNull] public static string PRIV_MOD_MOS {
  get { return RC.GetStr("PRIV_MOD_MOS"); }
}

[NotNull] public static string PRIV_MOD_PCA {
  get { return RC.GetStr("PRIV_MOD_PCA"); }
}

[NotNull] public static string PRIV_MOD_PRICELIST_FILTERS {
  get { return RC.GetStr("PRIV_MOD_PRICELIST_FILTERS"); }
}

[NotNull] public static string PRIV_MOD_PWD_ALL {
  get { return RC.GetStr("PRIV_MOD_PWD_ALL"); }
}

[NotNull] public static string PRIV_MOD_SEC {
  get { return RC.GetStr("PRIV_MOD_SEC"); }
}

[NotNull] public static string PRIV_MOD_SUBLIMIT_MACROS {
  get { return RC.GetStr("PRIV_MOD_SUBLIMIT_MACROS"); }
}

[NotNull] public static string PRIV_MOD_SYS_SETUP {
  get { return RC.GetStr("PRIV_MOD_SYS_SETUP"); }
}

[NotNull] public static string PRIV_MOD_USR_ALL {
  get { return RC.GetStr("PRIV_MOD_USR_ALL"); }
}

[NotNull] public static string PRIV_MOD_USR_USR {
  get { return RC.GetStr("PRIV_MOD_USR_USR"); }
}

[NotNull] public static string PRIV_MODIFY_ACTIVITY_REPORT_ENTRIES {
  get { return RC.GetStr("PRIV_MODIFY_ACTIVITY_REPORT_ENTRIES"); }
}

[NotNull] public static string PRIV_MODIFY_GLOBAL_DEPRECIATION {
  get { return RC.GetStr("PRIV_MODIFY_GLOBAL_DEPRECIATION"); }
}

[NotNull] public static string PRIV_MODIFY_SHARED_DATA {
  get { return RC.GetStr("PRIV_MODIFY_SHARED_DATA"); }
}

[NotNull] public static string PRIV_OFFICE_TEMPLATE_EDITOR {
  get { return RC.GetStr("PRIV_OFFICE_TEMPLATE_EDITOR"); }
}

[NotNull] public static string PRIV_PROJ_CREATE {
  get { return RC.GetStr("PRIV_PROJ_CREATE"); }
}

[NotNull] public static string PRIV_PROJ_DEL {
  get { return RC.GetStr("PRIV_PROJ_DEL"); }
}

[NotNull] public static string PRIV_PROJ_DUP {
  get { return RC.GetStr("PRIV_PROJ_DUP"); }
}

[NotNull] public static string PRIV_PROJ_EDIT {
  get { return RC.GetStr("PRIV_PROJ_EDIT"); }
}

[NotNull] public static string PRIV_PROJ_REASGN {
  get { return RC.GetStr("PRIV_PROJ_REASGN"); }
}

[NotNull] public static string PRIV_PROJ_REN {
  get { return RC.GetStr("PRIV_PROJ_REN"); }
}

[NotNull] public static string PRIV_PROJ_REPRICE {
  get { return RC.GetStr("PRIV_PROJ_REPRICE"); }
}

[NotNull] public static string PRIV_PROJ_UNLOCK {
  get { return RC.GetStr("PRIV_PROJ_UNLOCK"); }
}

[NotNull] public static string PRIV_REQ_PL {
  get { return RC.GetStr("PRIV_REQ_PL"); }
}

[NotNull] public static string PRIV_SEC {
  get { return RC.GetStr("PRIV_SEC"); }
}

[NotNull] public static string PRIV_SYS_SETUP {
  get { return RC.GetStr("PRIV_SYS_SETUP"); }
}

[NotNull] public static string PRIV_USR_ALL {
  get { return RC.GetStr("PRIV_USR_ALL"); }
}

[NotNull] public static string PRIV_USR_USR {
  get { return RC.GetStr("PRIV_USR_USR"); }
}

[NotNull] public static string PRIV_VALUE {
  get { return RC.GetStr("PRIV_VALUE"); }
}

[NotNull] public static string PRIV_VIEW_ALL_SMARTOBJECTS {
  get { return RC.GetStr("PRIV_VIEW_ALL_SMARTOBJECTS"); }
}

[NotNull] public static string PRIV_XNET {
  get { return RC.GetStr("PRIV_XNET"); }
}

[NotNull] public static string PRIV_XNET_REG {
  get { return RC.GetStr("PRIV_XNET_REG"); }
}

[NotNull] public static string PROCESSING_PATHS {
  get { return RC.GetStr("PROCESSING_PATHS"); }
}

[NotNull] public static string PROFILE_CARRIER {
  get { return RC.GetStr("PROFILE_CARRIER"); }
}

[NotNull] public static string PROFILE_CONTRACTOR {
  get { return RC.GetStr("PROFILE_CONTRACTOR"); }
}

[NotNull] public static string SERVER_NAME_IS_EMPTY {
  get { return RC.GetStr("SERVER_NAME_IS_EMPTY"); }
}

[NotNull] public static string SHARED {
  get { return RC.GetStr("SHARED"); }
}

[NotNull] public static string SMARTFIELD_NONE_ITEM {
  get { return RC.GetStr("SMARTFIELD_NONE_ITEM"); }
}

/// <summary>
/// This is the last member in RS that takes an argument. Every entry after it is a key-only
/// property.
/// </summary>
[NotNull] public static string TABLE_NOT_IN_DATA_SET([NotNull] object arg0) {
  return RC.GetStr("TABLE_NOT_IN_DATA_SET", arg0);
}

/// <summary>
/// Many TMPLT_TYPE_ entries come in pairs, one with an _SD suffix. Each suffixed member has its own
/// literal and its own RC.GetStr call, so RS derives neither string of a pair from the other.
/// </summary>
[NotNull] public static string TMPLT_TYPE_ADMIN {
  get { return RC.GetStr("TMPLT_TYPE_ADMIN"); }
}

[NotNull] public static string TMPLT_TYPE_ADMIN_SD {
  get { return RC.GetStr("TMPLT_TYPE_ADMIN_SD"); }
}

[NotNull] public static string TMPLT_TYPE_AERIAL_SKETCH {
  get { return RC.GetStr("TMPLT_TYPE_AERIAL_SKETCH"); }
}

[NotNull] public static string TMPLT_TYPE_CM {
  get { return RC.GetStr("TMPLT_TYPE_CM"); }
}

[NotNull] public static string TMPLT_TYPE_CM_SD {
  get { return RC.GetStr("TMPLT_TYPE_CM_SD"); }
}

[NotNull] public static string TMPLT_TYPE_CONTENTS {
  get { return RC.GetStr("TMPLT_TYPE_CONTENTS"); }
}

[NotNull] public static string TMPLT_TYPE_CONTENTS_DEPR {
  get { return RC.GetStr("TMPLT_TYPE_CONTENTS_DEPR"); }
}

[NotNull] public static string TMPLT_TYPE_FORMS {
  get { return RC.GetStr("TMPLT_TYPE_FORMS"); }
}

[NotNull] public static string TMPLT_TYPE_EST {
  get { return RC.GetStr("TMPLT_TYPE_EST"); }
}

[NotNull] public static string TMPLT_TYPE_EST_COMPARISON {
  get { return RC.GetStr("TMPLT_TYPE_EST_COMPARISON"); }
}

[NotNull] public static string TMPLT_TYPE_EST_COMPARISON_REV {
  get { return RC.GetStr("TMPLT_TYPE_EST_COMPARISON_REV"); }
}

[NotNull] public static string TMPLT_TYPE_EST_COMPARISON_SD {
  get { return RC.GetStr("TMPLT_TYPE_EST_COMPARISON_SD"); }
}

[NotNull] public static string TMPLT_TYPE_EST_DEPR {
  get { return RC.GetStr("TMPLT_TYPE_EST_DEPR"); }
}

[NotNull] public static string TMPLT_TYPE_EST_NON_XCO {
  get { return RC.GetStr("TMPLT_TYPE_EST_NON_XCO"); }
}

[NotNull] public static string TMPLT_TYPE_EST_PT {
  get { return RC.GetStr("TMPLT_TYPE_EST_PT"); }
}

[NotNull] public static string TMPLT_TYPE_EST_PT_NO_UPDATE {
  get { return RC.GetStr("TMPLT_TYPE_EST_PT_NO_UPDATE"); }
}

[NotNull] public static string TMPLT_TYPE_EST_SD {
  get { return RC.GetStr("TMPLT_TYPE_EST_SD"); }
}

[NotNull] public static string TMPLT_TYPE_EST_XCO {
  get { return RC.GetStr("TMPLT_TYPE_EST_XCO"); }
}

[NotNull] public static string TMPLT_TYPE_FEMA_FLOOD {
  get { return RC.GetStr("TMPLT_TYPE_FEMA_FLOOD"); }
}

[NotNull] public static string TMPLT_TYPE_IMG {
  get { return RC.GetStr("TMPLT_TYPE_IMG"); }
}

[NotNull] public static string TMPLT_TYPE_IMG_SD {
  get { return RC.GetStr("TMPLT_TYPE_IMG_SD"); }
}

[NotNull] public static string TMPLT_TYPE_MERGED {
  get { return RC.GetStr("TMPLT_TYPE_MERGED"); }
}

[NotNull] public static string TMPLT_TYPE_MERGED_SD {
  get { return RC.GetStr("TMPLT_TYPE_MERGED_SD"); }
}

[NotNull] public static string TMPLT_TYPE_NESTED {
  get { return RC.GetStr("TMPLT_TYPE_NESTED"); }
}

[NotNull] public static string TMPLT_TYPE_NESTED_SD {
  get { return RC.GetStr("TMPLT_TYPE_NESTED_SD"); }
}

[NotNull] public static string TMPLT_TYPE_NON_FEMA_FLOOD {
  get { return RC.GetStr("TMPLT_TYPE_NON_FEMA_FLOOD"); }
}

/// <summary>
/// Long names such as this one are kept whole in the literal; RS builds no key from shorter pieces,
/// so TMPLT_TYPE_NON_FEMA_FLOOD and the entries extending it are unrelated lookups.
/// </summary>
[NotNull] public static string TMPLT_TYPE_NON_FEMA_FLOOD_ESTIMATE_DEPRECIATION {
  get { return RC.GetStr("TMPLT_TYPE_NON_FEMA_FLOOD_ESTIMATE_DEPRECIATION"); }
}

[NotNull] public static string TMPLT_TYPE_NON_FEMA_FLOOD_NON_XCO {
  get { return RC.GetStr("TMPLT_TYPE_NON_FEMA_FLOOD_NON_XCO"); }
}

[NotNull] public static string TMPLT_TYPE_NON_FEMA_FLOOD_ONLY_XCO {
  get { return RC.GetStr("TMPLT_TYPE_NON_FEMA_FLOOD_ONLY_XCO"); }
}

[NotNull] public static string TMPLT_TYPE_PL {
  get { return RC.GetStr("TMPLT_TYPE_PL"); }
}

[NotNull] public static string TMPLT_TYPE_PL_SD {
  get { return RC.GetStr("TMPLT_TYPE_PL_SD"); }
}

[NotNull] public static string TMPLT_TYPE_QR {
  get { return RC.GetStr("TMPLT_TYPE_QR"); }
}

[NotNull] public static string TMPLT_TYPE_QR_SD {
  get { return RC.GetStr("TMPLT_TYPE_QR_SD"); }
}

[NotNull] public static string TMPLT_TYPE_SKETCH {
  get { return RC.GetStr("TMPLT_TYPE_SKETCH"); }
}

[NotNull] public static string TMPLT_TYPE_SKETCH_SD {
  get { return RC.GetStr("TMPLT_TYPE_SKETCH_SD"); }
}

[NotNull] public static string TMPLT_TYPE_T_AND_M {
  get { return RC.GetStr("TMPLT_TYPE_T_AND_M"); }
}

[NotNull] public static string TMPLT_TYPE_VAL {
  get { return RC.GetStr("TMPLT_TYPE_VAL"); }
}

[NotNull] public static string TMPLT_TYPE_VAL_AGR {
  get { return RC.GetStr("TMPLT_TYPE_VAL_AGR"); }
}

[NotNull] public static string TMPLT_TYPE_VAL_AGR_SD {
  get { return RC.GetStr("TMPLT_TYPE_VAL_AGR_SD"); }
}

[NotNull] public static string TMPLT_TYPE_VAL_COM {
  get { return RC.GetStr("TMPLT_TYPE_VAL_COM"); }
}

[NotNull] public static string TMPLT_TYPE_VAL_COM_SD {
  get { return RC.GetStr("TMPLT_TYPE_VAL_COM_SD"); }
}

[NotNull] public static string TMPLT_TYPE_VAL_CONDO_AB {
  get { return RC.GetStr("TMPLT_TYPE_VAL_CONDO_AB"); }
}

[NotNull] public static string TMPLT_TYPE_VAL_CONDO_AB_SD {
  get { return RC.GetStr("TMPLT_TYPE_VAL_CONDO_AB_SD"); }
}

[NotNull] public static string TMPLT_TYPE_VAL_CONDO_BWI {
  get { return RC.GetStr("TMPLT_TYPE_VAL_CONDO_BWI"); }
}

[NotNull] public static string TMPLT_TYPE_VAL_CONDO_BWI_SD {
  get { return RC.GetStr("TMPLT_TYPE_VAL_CONDO_BWI_SD"); }
}

[NotNull] public static string TMPLT_TYPE_VAL_MAN {
  get { return RC.GetStr("TMPLT_TYPE_VAL_MAN"); }
}

[NotNull] public static string TMPLT_TYPE_VAL_MAN_SD {
  get { return RC.GetStr("TMPLT_TYPE_VAL_MAN_SD"); }
}

[NotNull] public static string TMPLT_TYPE_VAL_SD {
  get { return RC.GetStr("TMPLT_TYPE_VAL_SD"); }
}

[NotNull] public static string TMPLT_TYPE_WM {
  get { return RC.GetStr("TMPLT_TYPE_WM"); }
}

[NotNull] public static string TMPLT_TYPE_WM_SD {
  get { return RC.GetStr("TMPLT_TYPE_WM_SD"); }
}

[NotNull] public static string TMPLT_TYPE_WO {
  get { return RC.GetStr("TMPLT_TYPE_WO"); }
}

[NotNull] public static string TMPLT_TYPE_WO_BC {
  get { return RC.GetStr("TMPLT_TYPE_WO_BC"); }
}

[NotNull] public static string TMPLT_TYPE_WO_BC_SD {
  get { return RC.GetStr("TMPLT_TYPE_WO_BC_SD"); }
}

[NotNull] public static string TMPLT_TYPE_WO_BLANK {
  get { return RC.GetStr("TMPLT_TYPE_WO_BLANK"); }
}

[NotNull] public static string TMPLT_TYPE_WO_SD {
  get { return RC.GetStr("TMPLT_TYPE_WO_SD"); }
}

[NotNull] public static string UNKNOWN_DRIVER {
  get { return RC.GetStr("UNKNOWN_DRIVER"); }
}

[NotNull] public static string UNSUPPORTED_DRIVER {
  get { return RC.GetStr("UNSUPPORTED_DRIVER"); }
}

/// <summary>
/// Like every other getter, this one returns the RC.GetStr result directly. RS substitutes no
/// fallback text of its own, so the NotNull marking on the return value rests on what RC.GetStr
/// gives back.
/// </summary>
[NotNull] public static string USER_CANCELLED_OPERATION {
  get { return RC.GetStr("USER_CANCELLED_OPERATION"); }
}

[NotNull] public static string USER_DEFINED_ITEMS_NOT_TRANSLATED {
  get { return RC.GetStr("USER_DEFINED_ITEMS_NOT_TRANSLATED"); }
}

/// <summary>
/// This is the last entry. Member order in a C# class has no effect on which key a member passes,
/// so a new entry can be placed anywhere in RS without changing any existing lookup.
/// </summary>
[NotNull] public static string XWEB_COMPANY_TYPE {
  get { return RC.GetStr("XWEB_COMPANY_TYPE"); }
}

} // END: public class RS {

//############################
} // END: namespace Core.Data.Res {
