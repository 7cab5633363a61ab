/*
 * Maps each text key to a static member of RS that passes that key's name as a string literal to
 * RC.GetStr and returns the result. Keys that take values are methods; each one forwards its
 * arguments in the order they are declared. Keys without values are read-only properties with no
 * backing field, so every read makes a new call to RC.GetStr. The class holds no state, and its
 * members can be called in any order.
 */
using Core.Sys;
using System;
using System.Resources;

namespace Core.Data.Res
{
	public static partial class RS
	{
		/// <summary>
		/// A key with one value. arg0 is passed straight through as the second argument to
		/// RC.GetStr. The method does not test it for null first; the NotNull marks are attributes
		/// only and are not checked in this body. The parameter is typed Object, so a number or
		/// other value type passed here is boxed before the call.
		/// </summary>
		[NotNull]
		public static String BLOB_FILE_MAINTENANCE_ENCOUNTERED_X_FAILURES([NotNull] Object arg0) { return RC.GetStr("BLOB_FILE_MAINTENANCE_ENCOUNTERED_X_FAILURES", arg0); }
		/// <summary>
		/// The literal key is the only link between this member and the string it returns. Renaming
		/// the property leaves the key as it is, but editing the literal changes what is passed to
		/// RC.GetStr. Both ways, every caller of this name is affected.
		/// </summary>
		[NotNull]
		public static String BLOB_FILE_MAINTENANCE_IN_PROGRESS { get { return RC.GetStr("BLOB_FILE_MAINTENANCE_IN_PROGRESS"); } }
		[NotNull]
		public static String BOLD { get { return RC.GetStr("BOLD"); } }
		[NotNull]
		public static String BOOKMARKS { get { return RC.GetStr("BOOKMARKS"); } }
		[NotNull]
		public static String BOTH { get { return RC.GetStr("BOTH"); } }
		[NotNull]
		public static String BOTTOM { get { return RC.GetStr("BOTTOM"); } }
		/// <summary>
		/// The Brazil entries follow one pattern: each property passes its own name, prefix
		/// included, as the key. Two members never share a key, so none of these returns a value
		/// meant for another.
		/// </summary>
		[NotNull]
		public static String BRAZIL_ACRE { get { return RC.GetStr("BRAZIL_ACRE"); } }
		[NotNull]
		public static String BRAZIL_ALAGOAS { get { return RC.GetStr("BRAZIL_ALAGOAS"); } }
		[NotNull]
		public static String BRAZIL_AMAPA { get { return RC.GetStr("BRAZIL_AMAPA"); } }
		[NotNull]
		public static String BRAZIL_AMAZONAS { get { return RC.GetStr("BRAZIL_AMAZONAS"); } }
		[NotNull]
		public static String BRAZIL_BAHIA { get { return RC.GetStr("BRAZIL_BAHIA"); } }
		[NotNull]
		public static String BRAZIL_CEARA { get { return RC.GetStr("BRAZIL_CEARA"); } }
		[NotNull]
		public static String BRAZIL_DISTRITO_FEDERAL { get { return RC.GetStr("BRAZIL_DISTRITO_FEDERAL"); } }
		[NotNull]
		public static String BRAZIL_ESPIRITO_SANTO { get { return RC.GetStr("BRAZIL_ESPIRITO_SANTO"); } }
		[NotNull]
		public static String BRAZIL_GOIAS { get { return RC.GetStr("BRAZIL_GOIAS"); } }
		[NotNull]
		public static String BRAZIL_MARANHAO { get { return RC.GetStr("BRAZIL_MARANHAO"); } }
		[NotNull]
		public static String BRAZIL_MATO_GROSSO { get { return RC.GetStr("BRAZIL_MATO_GROSSO"); } }
		[NotNull]
		public static String BRAZIL_MATO_GROSSO_DO_SUL { get { return RC.GetStr("BRAZIL_MATO_GROSSO_DO_SUL"); } }
		[NotNull]
		public static String BRAZIL_MINAS_GERAIS { get { return RC.GetStr("BRAZIL_MINAS_GERAIS"); } }
		[NotNull]
		public static String BRAZIL_PARA { get { return RC.GetStr("BRAZIL_PARA"); } }
		[NotNull]
		public static String BRAZIL_PARAIBA { get { return RC.GetStr("BRAZIL_PARAIBA"); } }
		[NotNull]
		public static String BRAZIL_PARANA { get { return RC.GetStr("BRAZIL_PARANA"); } }
		[NotNull]
		public static String BRAZIL_PERNAMBUCO { get { return RC.GetStr("BRAZIL_PERNAMBUCO"); } }
		[NotNull]
		public static String BRAZIL_PIAUI { get { return RC.GetStr("BRAZIL_PIAUI"); } }
		[NotNull]
		public static String BRAZIL_RIO_DE_JANEIRO { get { return RC.GetStr("BRAZIL_RIO_DE_JANEIRO"); } }
		[NotNull]
		public static String BRAZIL_RIO_GRANDE_DO_NORTE { get { return RC.GetStr("BRAZIL_RIO_GRANDE_DO_NORTE"); } }
		[NotNull]
		public static String BRAZIL_RIO_GRANDE_DO_SUL { get { return RC.GetStr("BRAZIL_RIO_GRANDE_DO_SUL"); } }
		[NotNull]
		public static String BRAZIL_RONDONIA { get { return RC.GetStr("BRAZIL_RONDONIA"); } }
		[NotNull]
		public static String BRAZIL_RORAIMA { get { return RC.GetStr("BRAZIL_RORAIMA"); } }
		[NotNull]
		public static String BRAZIL_SANTA_CATARINA { get { return RC.GetStr("BRAZIL_SANTA_CATARINA"); } }
		[NotNull]
		public static String BRAZIL_SAO_PAULO { get { return RC.GetStr("BRAZIL_SAO_PAULO"); } }
		[NotNull]
		public static String BRAZIL_SERGIPE { get { return RC.GetStr("BRAZIL_SERGIPE"); } }
		[NotNull]
		public static String BRAZIL_TOCANTINS { get { return RC.GetStr("BRAZIL_TOCANTINS"); } }
		/// <summary>
		/// BRISTOL, BRITISH_COLUMBIA, BUCKINGHAMSHIRE, CAITHNESS and the other place names below
		/// are sorted among the other keys. They do not sit in a group of their own, so a new entry
		/// goes in its sorted place by name.
		/// </summary>
		[NotNull]
		public static String BRISTOL { get { return RC.GetStr("BRISTOL"); } }
		[NotNull]
		public static String BRITISH_COLUMBIA { get { return RC.GetStr("BRITISH_COLUMBIA"); } }
		/// <summary>
		/// BRO_WSE, BROWSE and BROWSE1 are three separate keys with three separate literals.
		/// Merging them or reusing one in place of another changes what each caller gets back.
		/// </summary>
		[NotNull]
		public static String BRO_WSE { get { return RC.GetStr("BRO_WSE"); } }
		[NotNull]
		public static String BROWSE { get { return RC.GetStr("BROWSE"); } }
		[NotNull]
		public static String BROWSE1 { get { return RC.GetStr("BROWSE1"); } }
		[NotNull]
		public static String BUCKINGHAMSHIRE { get { return RC.GetStr("BUCKINGHAMSHIRE"); } }
		/// <summary>
		/// Eight values are forwarded as arg0 to arg7, in that order, after the key. A caller must
		/// supply all eight. The compiler rejects a call with fewer, and passing the values in a
		/// different order passes different values at each position.
		/// </summary>
		[NotNull]
		public static String BUILD_STARTED_EMAIL([NotNull] Object arg0, [NotNull] Object arg1, [NotNull] Object arg2, [NotNull] Object arg3, [NotNull] Object arg4, [NotNull] Object arg5, [NotNull] Object arg6, [NotNull] Object arg7) { return RC.GetStr("BUILD_STARTED_EMAIL", arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7); }
		[NotNull]
		public static String BUSY_ADDING { get { return RC.GetStr("BUSY_ADDING"); } }
		[NotNull]
		public static String BUSY_DELETING { get { return RC.GetStr("BUSY_DELETING"); } }
		[NotNull]
		public static String BUSY_GENERATING_REPORT { get { return RC.GetStr("BUSY_GENERATING_REPORT"); } }
		[NotNull]
		public static String BUSY_SAVING { get { return RC.GetStr("BUSY_SAVING"); } }
		[NotNull]
		public static String CAITHNESS { get { return RC.GetStr("CAITHNESS"); } }
		[NotNull]
		public static String CALC_BOX_TT { get { return RC.GetStr("CALC_BOX_TT"); } }
		[NotNull]
		public static String CALC_BOX_TT_SPACE { get { return RC.GetStr("CALC_BOX_TT_SPACE"); } }
		[NotNull]
		public static String CALCULATOR { get { return RC.GetStr("CALCULATOR"); } }
		[NotNull]
		public static String CALIFORNIA { get { return RC.GetStr("CALIFORNIA"); } }
		[NotNull]
		public static String CAMBRIDGESHIRE { get { return RC.GetStr("CAMBRIDGESHIRE"); } }
		[NotNull]
		public static String CANCEL { get { return RC.GetStr("CANCEL"); } }
		[NotNull]
		public static String CANCEL_ANNOTATIONS_PROMPT { get { return RC.GetStr("CANCEL_ANNOTATIONS_PROMPT"); } }
		[NotNull]
		public static String CANCEL_EDIT { get { return RC.GetStr("CANCEL_EDIT"); } }
		[NotNull]
		public static String CANCEL_IMAGES { get { return RC.GetStr("CANCEL_IMAGES"); } }
		[NotNull]
		public static String CANCELLED_DB_CONN_WIZARD { get { return RC.GetStr("CANCELLED_DB_CONN_WIZARD"); } }
		/// <summary>
		/// The two values go to RC.GetStr as the second and third arguments. For example, a call
		/// with 5 and 3 passes the key, then 5, then 3. Which value fills which place in the
		/// returned text depends on what RC.GetStr does with them.
		/// </summary>
		[NotNull]
		public static String CANNOT_ASSIGN_X_LICENSES_ONLY_Y_ALLOWED([NotNull] Object arg0, [NotNull] Object arg1) { return RC.GetStr("CANNOT_ASSIGN_X_LICENSES_ONLY_Y_ALLOWED", arg0, arg1); }
		[NotNull]
		public static String CANNOT_BACKUP_PREVIOUS_DATA([NotNull] Object arg0) { return RC.GetStr("CANNOT_BACKUP_PREVIOUS_DATA", arg0); }
		[NotNull]
		public static String CANNOT_CONFIGURE_HISTORICAL_WITHOUT_CONFIGURED_STANDARD { get { return RC.GetStr("CANNOT_CONFIGURE_HISTORICAL_WITHOUT_CONFIGURED_STANDARD"); } }
		[NotNull]
		public static String CANNOT_CONFIGURE_NEWER_HISTORICAL_VERSION([NotNull] Object arg0, [NotNull] Object arg1) { return RC.GetStr("CANNOT_CONFIGURE_NEWER_HISTORICAL_VERSION", arg0, arg1); }
		[NotNull]
		public static String CANNOT_CONNECT_TO_DATABASE_SERVER([NotNull] Object arg0, [NotNull] Object arg1) { return RC.GetStr("CANNOT_CONNECT_TO_DATABASE_SERVER", arg0, arg1); }
		[NotNull]
		public static String CANNOT_CONNECT_TO_DATABASE_SERVER_WILL_TERMINATE { get { return RC.GetStr("CANNOT_CONNECT_TO_DATABASE_SERVER_WILL_TERMINATE"); } }
		[NotNull]
		public static String CANNOT_CONNECT_TO_SERVER([NotNull] Object arg0) { return RC.GetStr("CANNOT_CONNECT_TO_SERVER", arg0); }
		[NotNull]
		public static String CANNOT_CONVERT_STRING_TO_BLOB_PROBABLE_LOSS_OF_DATA { get { return RC.GetStr("CANNOT_CONVERT_STRING_TO_BLOB_PROBABLE_LOSS_OF_DATA"); } }
		[NotNull]
		public static String CANNOT_COPY_CONFIG([NotNull] Object arg0) { return RC.GetStr("CANNOT_COPY_CONFIG", arg0); }
		[NotNull]
		public static String CANNOT_DELETE_CURRENT_USER { get { return RC.GetStr("CANNOT_DELETE_CURRENT_USER"); } }
		[NotNull]
		public static String CANNOT_DELETE_SUPER_USER { get { return RC.GetStr("CANNOT_DELETE_SUPER_USER"); } }
		[NotNull]
		public static String CANNOT_DELETE_SYSTEM_SECURITY_GROUP([NotNull] Object arg0) { return RC.GetStr("CANNOT_DELETE_SYSTEM_SECURITY_GROUP", arg0); }
		/// <summary>
		/// Unlike the other members, this key literal is not the member name: it ends in the
		/// characters {0}, while the member name ends in _0. The braces are part of the key string
		/// itself. Editing this literal to match the member name would pass a different key.
		/// </summary>
		[NotNull]
		public static String CANNOT_DETERMINE_FOLDER_FOR_VERSION_0([NotNull] Object arg0) { return RC.GetStr("CANNOT_DETERMINE_FOLDER_FOR_VERSION_{0}", arg0); }
		[NotNull]
		public static String CANNOT_LOAD_USER_SECURITY_FILE { get { return RC.GetStr("CANNOT_LOAD_USER_SECURITY_FILE"); } }
		[NotNull]
		public static String CANNOT_LOCATE_FILE([NotNull] Object arg0) { return RC.GetStr("CANNOT_LOCATE_FILE", arg0); }
		[NotNull]
		public static String CANNOT_LOCATE_REGISTRY_VALUE_FOR([NotNull] Object arg0, [NotNull] Object arg1) { return RC.GetStr("CANNOT_LOCATE_REGISTRY_VALUE_FOR", arg0, arg1); }
		[NotNull]
		public static String CANNOT_NAVIGATE_TO_DATA_PATH([NotNull] Object arg0) { return RC.GetStr("CANNOT_NAVIGATE_TO_DATA_PATH", arg0); }
		[NotNull]
		public static String CANNOT_NAVIGATE_TO_DB2_COMMAND_PATH([NotNull] Object arg0) { return RC.GetStr("CANNOT_NAVIGATE_TO_DB2_COMMAND_PATH", arg0); }
		[NotNull]
		public static String CANNOT_NAVIGATE_TO_LOCAL_DATA_PATH([NotNull] Object arg0) { return RC.GetStr("CANNOT_NAVIGATE_TO_LOCAL_DATA_PATH", arg0); }
		[NotNull]
		public static String CANNOT_NAVIGATE_TO_PATH([NotNull] Object arg0) { return RC.GetStr("CANNOT_NAVIGATE_TO_PATH", arg0); }
		[NotNull]
		public static String CANNOT_NAVIGATE_TO_SOFTWARE_PATH([NotNull] Object arg0) { return RC.GetStr("CANNOT_NAVIGATE_TO_SOFTWARE_PATH", arg0); }
		[NotNull]
		public static String CANNOT_NAVIGATE_TO_SPECIFIED_DIRECTORY { get { return RC.GetStr("CANNOT_NAVIGATE_TO_SPECIFIED_DIRECTORY"); } }
		[NotNull]
		public static String CANNOT_RUN_HISTORICAL_WITHOUT_CONFIGURED_STANDARD { get { return RC.GetStr("CANNOT_RUN_HISTORICAL_WITHOUT_CONFIGURED_STANDARD"); } }
		[NotNull]
		public static String CANNOT_RUN_HISTORICAL_WITHOUT_STANDARD { get { return RC.GetStr("CANNOT_RUN_HISTORICAL_WITHOUT_STANDARD"); } }
		[NotNull]
		public static String CANNOT_WRITE_MIL_WITH_BLOBS([NotNull] Object arg0) { return RC.GetStr("CANNOT_WRITE_MIL_WITH_BLOBS", arg0); }
		[NotNull]
		public static String CANT_DELETE_ACTIVE_USER([NotNull] Object arg0) { return RC.GetStr("CANT_DELETE_ACTIVE_USER", arg0); }
		/// <summary>
		/// Three values are forwarded in declared order after the key, with no check or conversion
		/// here. Whatever the caller passes, including objects whose ToString output may vary,
		/// reaches RC.GetStr unchanged.
		/// </summary>
		[NotNull]
		public static String CANT_LOAD_FROM_DATA_SET_COLUMN_COUNT_DIFFERS([NotNull] Object arg0, [NotNull] Object arg1, [NotNull] Object arg2) { return RC.GetStr("CANT_LOAD_FROM_DATA_SET_COLUMN_COUNT_DIFFERS", arg0, arg1, arg2); }
		[NotNull]
		public static String CANT_REGISTER_WRONG_VERSION([NotNull] Object arg0) { return RC.GetStr("CANT_REGISTER_WRONG_VERSION", arg0); }
		/// <summary>
		/// Both arguments are typed Object, so callers may pass types, names or any other object.
		/// This method only forwards them and does nothing with them itself.
		/// </summary>
		[NotNull]
		public static String CANT_SEND_TYPE_TO_XACTNET([NotNull] Object arg0, [NotNull] Object arg1) { return RC.GetStr("CANT_SEND_TYPE_TO_XACTNET", arg0, arg1); }
		[NotNull]
		public static String CANT_USE_ORDER_BY_WITH_FOXPRO_DRIVER { get { return RC.GetStr("CANT_USE_ORDER_BY_WITH_FOXPRO_DRIVER"); } }
		[NotNull]
		public static String CANT_USE_ORDER_BY_WITH_FOXPROFORCODEBASE_DRIVER { get { return RC.GetStr("CANT_USE_ORDER_BY_WITH_FOXPROFORCODEBASE_DRIVER"); } }
		[NotNull]
		public static String CARLOW { get { return RC.GetStr("CARLOW"); } }
		[NotNull]
		public static String CASE_SENSITIVE_SEARCH { get { return RC.GetStr("CASE_SENSITIVE_SEARCH"); } }
		[NotNull]
		public static String CASE_SHOULD_NOT_BE_CALLED { get { return RC.GetStr("CASE_SHOULD_NOT_BE_CALLED"); } }
		[NotNull]
		public static String CATEGORIZE { get { return RC.GetStr("CATEGORIZE"); } }
		[NotNull]
		public static String CAVAN { get { return RC.GetStr("CAVAN"); } }
		/// <summary>
		/// This property follows the same pattern as the rest: its key is its own name, and it is
		/// read through a getter with no arguments.
		/// </summary>
		[NotNull]
		public static String FENSALIX_SECTION { get { return RC.GetStr("FENSALIX_SECTION"); } }
		[NotNull]
		public static String CD_KEY { get { return RC.GetStr("CD_KEY"); } }
		/// <summary>
		/// The CDB_ entries run in sorted order from here to CDB_UPDATE_REC. Those with values are
		/// methods and the rest are properties, so whether a caller writes parentheses depends on
		/// the key.
		/// </summary>
		[NotNull]
		public static String CDB_ADD { get { return RC.GetStr("CDB_ADD"); } }
		[NotNull]
		public static String CDB_ADD_REC { get { return RC.GetStr("CDB_ADD_REC"); } }
		[NotNull]
		public static String CDB_CANT_CLEAR { get { return RC.GetStr("CDB_CANT_CLEAR"); } }
		[NotNull]
		public static String CDB_CANT_CLEAR_CREATE { get { return RC.GetStr("CDB_CANT_CLEAR_CREATE"); } }
		[NotNull]
		public static String CDB_CANT_CLEAR_DROP { get { return RC.GetStr("CDB_CANT_CLEAR_DROP"); } }
		[NotNull]
		public static String CDB_CANT_DEL_PRIOR { get { return RC.GetStr("CDB_CANT_DEL_PRIOR"); } }
		[NotNull]
		public static String CDB_CANT_DO_EMPTY { get { return RC.GetStr("CDB_CANT_DO_EMPTY"); } }
		[NotNull]
		public static String CDB_DEL_REC { get { return RC.GetStr("CDB_DEL_REC"); } }
		[NotNull]
		public static String CDB_DELETE { get { return RC.GetStr("CDB_DELETE"); } }
		[NotNull]
		public static String CDB_DIR_NOT_EXIST([NotNull] Object arg0) { return RC.GetStr("CDB_DIR_NOT_EXIST", arg0); }
		[NotNull]
		public static String CDB_EXPORT { get { return RC.GetStr("CDB_EXPORT"); } }
		[NotNull]
		public static String CDB_EXPORT_FAILED([NotNull] Object arg0, [NotNull] Object arg1) { return RC.GetStr("CDB_EXPORT_FAILED", arg0, arg1); }
		[NotNull]
		public static String CDB_FATAL_RESTORE_ERROR([NotNull] Object arg0) { return RC.GetStr("CDB_FATAL_RESTORE_ERROR", arg0); }
		[NotNull]
		public static String CDB_IMPORT_FAILED([NotNull] Object arg0, [NotNull] Object arg1) { return RC.GetStr("CDB_IMPORT_FAILED", arg0, arg1); }
		[NotNull]
		public static String CDB_IMPORT_ROWS { get { return RC.GetStr("CDB_IMPORT_ROWS"); } }
		[NotNull]
		public static String CDB_MISSING_FILE([NotNull] Object arg0) { return RC.GetStr("CDB_MISSING_FILE", arg0); }
		[NotNull]
		public static String CDB_NO_HIER_NO_STORE { get { return RC.GetStr("CDB_NO_HIER_NO_STORE"); } }
		[NotNull]
		public static String CDB_NO_HIERARCHY_ID { get { return RC.GetStr("CDB_NO_HIERARCHY_ID"); } }
		[NotNull]
		public static String CDB_NO_STORE_ID { get { return RC.GetStr("CDB_NO_STORE_ID"); } }
		[NotNull]
		public static String CDB_NOT_IMP { get { return RC.GetStr("CDB_NOT_IMP"); } }
		[NotNull]
		public static String CDB_RESTORE { get { return RC.GetStr("CDB_RESTORE"); } }
		[NotNull]
		public static String CDB_UI_ABORT { get { return RC.GetStr("CDB_UI_ABORT"); } }
		[NotNull]
		public static String CDB_UI_BAD_NETWORK_SERVER([NotNull] Object arg0) { return RC.GetStr("CDB_UI_BAD_NETWORK_SERVER", arg0); }
		[NotNull]
		public static String CDB_UI_BAD_TABLE([NotNull] Object arg0) { return RC.GetStr("CDB_UI_BAD_TABLE", arg0); }
		[NotNull]
		public static String CDB_UI_CONNECTING { get { return RC.GetStr("CDB_UI_CONNECTING"); } }
		[NotNull]
		public static String CDB_UI_CREATE_FAILED([NotNull] Object arg0) { return RC.GetStr("CDB_UI_CREATE_FAILED", arg0); }
		[NotNull]
		public static String CDB_UI_CREATING_DB { get { return RC.GetStr("CDB_UI_CREATING_DB"); } }
		[NotNull]
		public static String CDB_UI_DB_DELETED { get { return RC.GetStr("CDB_UI_DB_DELETED"); } }
		[NotNull]
		public static String CDB_UI_DIFF_LAYOUT([NotNull] Object arg0) { return RC.GetStr("CDB_UI_DIFF_LAYOUT", arg0); }
		[NotNull]
		public static String CDB_UI_DROP_FAILED([NotNull] Object arg0) { return RC.GetStr("CDB_UI_DROP_FAILED", arg0); }
		[NotNull]
		public static String CDB_UI_ERROR_CREATING { get { return RC.GetStr("CDB_UI_ERROR_CREATING"); } }
		[NotNull]
		public static String CDB_UI_ERROR_DROPPING { get { return RC.GetStr("CDB_UI_ERROR_DROPPING"); } }
		[NotNull]
		public static String CDB_UI_EXPORT { get { return RC.GetStr("CDB_UI_EXPORT"); } }
		[NotNull]
		public static String CDB_UI_MAX_DB_SIZE { get { return RC.GetStr("CDB_UI_MAX_DB_SIZE"); } }
		[NotNull]
		public static String CDB_UI_MUST_USE_EXISTING { get { return RC.GetStr("CDB_UI_MUST_USE_EXISTING"); } }
		[NotNull]
		public static String CDB_UI_NETWORK_MAPPING([NotNull] Object arg0) { return RC.GetStr("CDB_UI_NETWORK_MAPPING", arg0); }
		[NotNull]
		public static String CDB_UI_NO_SERVER_NAME { get { return RC.GetStr("CDB_UI_NO_SERVER_NAME"); } }
		[NotNull]
		public static String CDB_UI_NO_USR_PWD { get { return RC.GetStr("CDB_UI_NO_USR_PWD"); } }
		[NotNull]
		public static String CDB_UI_RESET { get { return RC.GetStr("CDB_UI_RESET"); } }
		[NotNull]
		public static String CDB_UI_SAME_CANT_USE_EXISTING([NotNull] Object arg0) { return RC.GetStr("CDB_UI_SAME_CANT_USE_EXISTING", arg0); }
		[NotNull]
		public static String CDB_UI_SEMICOLON_NOT_ALLOWED { get { return RC.GetStr("CDB_UI_SEMICOLON_NOT_ALLOWED"); } }
		[NotNull]
		public static String CDB_UI_SHARED { get { return RC.GetStr("CDB_UI_SHARED"); } }
		[NotNull]
		public static String CDB_UI_TABLE_CONTAINS_DATA { get { return RC.GetStr("CDB_UI_TABLE_CONTAINS_DATA"); } }
		[NotNull]
		public static String CDB_UPDATE_REC { get { return RC.GetStr("CDB_UPDATE_REC"); } }
		/// <summary>
		/// Layout words such as CENTER, BOLD and BOTTOM follow the same property pattern. Each read
		/// calls RC.GetStr again, so a caller reading one of them in a loop makes one call per
		/// pass.
		/// </summary>
		[NotNull]
		public static String CENTER { get { return RC.GetStr("CENTER"); } }
		[NotNull]
		public static String CHANGE_PASSWORD { get { return RC.GetStr("CHANGE_PASSWORD"); } }
		[NotNull]
		public static String CHARACTERS_NOT_ALLOWED_IN_XACTNET_ADDRESSES { get { return RC.GetStr("CHARACTERS_NOT_ALLOWED_IN_XACTNET_ADDRESSES"); } }
		[NotNull]
		public static String CHECK_FOR_UPDATES_IN_VERSION_FAILED([NotNull] Object arg0) { return RC.GetStr("CHECK_FOR_UPDATES_IN_VERSION_FAILED", arg0); }
		[NotNull]
		public static String CHESHIRE { get { return RC.GetStr("CHESHIRE"); } }
		[NotNull]
		public static String CHOOSE_COLUMNS { get { return RC.GetStr("CHOOSE_COLUMNS"); } }
		/// <summary>
		/// Both CITAB_ keys are plain properties with no values, even though their names describe
		/// error cases. A message that needs details here would need a new method-form member.
		/// </summary>
		[NotNull]
		public static String CITAB_EMPTY_REPORT { get { return RC.GetStr("CITAB_EMPTY_REPORT"); } }
		[NotNull]
		public static String CITAB_INVALID_NAME { get { return RC.GetStr("CITAB_INVALID_NAME"); } }
		[NotNull]
		public static String CITY { get { return RC.GetStr("CITY"); } }
		[NotNull]
		public static String CITY_CNTY_PC { get { return RC.GetStr("CITY_CNTY_PC"); } }
		[NotNull]
		public static String CITY_CODE_LABEL { get { return RC.GetStr("CITY_CODE_LABEL"); } }
		[NotNull]
		public static String CITY_PROV_PC_LABEL { get { return RC.GetStr("CITY_PROV_PC_LABEL"); } }
		/// <summary>
		/// This is the last key in this part of RS. Each key is a separate member, so a new key
		/// needs a new member with its own literal: there is no general lookup by name in this
		/// class.
		/// </summary>
		[NotNull]
		public static String CITY_PROVINCE_LABEL { get { return RC.GetStr("CITY_PROVINCE_LABEL"); } }
	}
}
