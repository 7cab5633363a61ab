/*
 * Provides string values looked up by key: each static member of the partial class RS passes a
 * string literal spelled like its own name to RC.GetStr and returns that call's result directly.
 * Members with no inputs are read-only properties, and members with inputs are methods whose
 * parameters arg0 through arg3 follow the key in the same order. Nothing is cached or stored, so
 * each read or call reaches RC.GetStr again. The members share no state and need no calling order.
 */
namespace Core.Data.Res {
	public static partial class RS {

		/// <summary>
		/// The single argument goes to RC.GetStr right after the key "NO_MATCHING". Its static type
		/// is object, so a value type such as an int is boxed on the way in. The body adds no null
		/// check of its own and forwards arg0 exactly as given.
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string NO_MATCHING([global::Core.Sys.NotNull]object arg0) {return RC.GetStr("NO_MATCHING", arg0);}
		/// <summary>
		/// Although its name starts with NO_MATCHING, this member passes its own, longer literal.
		/// It and the member above therefore never hand RC.GetStr the same key.
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string NO_MATCHING_IN_CATEGORY([global::Core.Sys.NotNull]object arg0) {return RC.GetStr("NO_MATCHING_IN_CATEGORY", arg0);}
		/// <summary>
		/// A getter-only property runs its body on every read, so reading NO_METHOD_SELECTED twice
		/// makes two calls to RC.GetStr. A caller that uses the text many times, for example inside
		/// a loop, can hold it in a local instead.
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string NO_METHOD_SELECTED {get {return RC.GetStr("NO_METHOD_SELECTED");}}
		[global::Core.Sys.NotNull]
		public static string NO_NEW_PROFILES_INSTALLED {get {return RC.GetStr("NO_NEW_PROFILES_INSTALLED");}}
		/// <summary>
		/// The key literal is written out in full and matches the member name character for
		/// character. In C# the member name and the literal are independent, so renaming this
		/// property alone leaves the key it passes unchanged.
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string NO_OTHER_VERSION_DETECTED_IN_REGISTRY {get {return RC.GetStr("NO_OTHER_VERSION_DETECTED_IN_REGISTRY");}}
		[global::Core.Sys.NotNull]
		public static string NO_PRINTERS {get {return RC.GetStr("NO_PRINTERS");}}
		[global::Core.Sys.NotNull]
		public static string NO_RANGES {get {return RC.GetStr("NO_RANGES");}}
		[global::Core.Sys.NotNull]
		public static string NO_REMAINING_GRACE_LOGINS {get {return RC.GetStr("NO_REMAINING_GRACE_LOGINS");}}
		[global::Core.Sys.NotNull]
		public static string NO_SECURITY_DATA_FOUND {get {return RC.GetStr("NO_SECURITY_DATA_FOUND");}}
		[global::Core.Sys.NotNull]
		public static string NO_TEXT_HAS_BEEN_ENTERED {get {return RC.GetStr("NO_TEXT_HAS_BEEN_ENTERED");}}
		/// <summary>
		/// Because RS is a partial class, every member here belongs to one class together with the
		/// members of its other declarations. A property name used here cannot be taken by another
		/// member in any other part, and a method name can be reused there only as an overload with
		/// different parameters.
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string NO_TO_ALL {get {return RC.GetStr("NO_TO_ALL");}}
		[global::Core.Sys.NotNull]
		public static string NO_TOPICS_FOUND([global::Core.Sys.NotNull]object arg0) {return RC.GetStr("NO_TOPICS_FOUND", arg0);}
		[global::Core.Sys.NotNull]
		public static string NO_UNASSIGNED_LICENSES {get {return RC.GetStr("NO_UNASSIGNED_LICENSES");}}
		[global::Core.Sys.NotNull]
		public static string NO_VERSION_ACTION {get {return RC.GetStr("NO_VERSION_ACTION");}}
		/// <summary>
		/// The two inputs are forwarded as arg0 then arg1, directly after the key. Nothing here
		/// reorders or names them, so swapping the arguments at a call site swaps their positions
		/// in the RC.GetStr call.
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string NO_JALTEREL_PROFILES_SELECTED([global::Core.Sys.NotNull]object arg0, [global::Core.Sys.NotNull]object arg1) {return RC.GetStr("NO_JALTEREL_PROFILES_SELECTED", arg0, arg1);}
		/// <summary>
		/// Parameterless keys follow one pattern: the attribute, then a property whose getter
		/// returns RC.GetStr with only the key. Giving such a key inputs means turning it into a
		/// method, which changes every call site from RS.NAME to RS.NAME(...).
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string NONE_PREFIX {get {return RC.GetStr("NONE_PREFIX");}}
		[global::Core.Sys.NotNull]
		public static string NORFOLK {get {return RC.GetStr("NORFOLK");}}
		[global::Core.Sys.NotNull]
		public static string NORMAL_VIEW {get {return RC.GetStr("NORMAL_VIEW");}}
		[global::Core.Sys.NotNull]
		public static string NORTH_CAROLINA {get {return RC.GetStr("NORTH_CAROLINA");}}
		[global::Core.Sys.NotNull]
		public static string NORTH_DAKOTA {get {return RC.GetStr("NORTH_DAKOTA");}}
		[global::Core.Sys.NotNull]
		public static string NORTH_YORKSHIRE {get {return RC.GetStr("NORTH_YORKSHIRE");}}
		[global::Core.Sys.NotNull]
		public static string NORTHAMPTONSHIRE {get {return RC.GetStr("NORTHAMPTONSHIRE");}}
		[global::Core.Sys.NotNull]
		public static string NORTHUMBERLAND {get {return RC.GetStr("NORTHUMBERLAND");}}
		[global::Core.Sys.NotNull]
		public static string NORTHWEST_TERRITORIES {get {return RC.GetStr("NORTHWEST_TERRITORIES");}}
		[global::Core.Sys.NotNull]
		public static string NOT_INSTALLED {get {return RC.GetStr("NOT_INSTALLED");}}
		/// <summary>
		/// Even the longest key here is passed verbatim. No member shortens, prefixes or derives
		/// its key, so the literal text is exactly what RC.GetStr receives.
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string NOT_POSSIBLE_TO_CONSTRUCT_NEW_CODE_WITHOUT_EXCEEDING_LENGTH {get {return RC.GetStr("NOT_POSSIBLE_TO_CONSTRUCT_NEW_CODE_WITHOUT_EXCEEDING_LENGTH");}}
		[global::Core.Sys.NotNull]
		public static string NOTE {get {return RC.GetStr("NOTE");}}
		/// <summary>
		/// NOTE_TEMPLATE, NOTE_TEMPLATE_SL and NOTE_TEMPLATES each pass a different literal. A
		/// one-character difference in the name, such as the trailing S, therefore selects a
		/// different key.
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string NOTE_TEMPLATE {get {return RC.GetStr("NOTE_TEMPLATE");}}
		[global::Core.Sys.NotNull]
		public static string NOTE_TEMPLATE_SL {get {return RC.GetStr("NOTE_TEMPLATE_SL");}}
		[global::Core.Sys.NotNull]
		public static string NOTE_TEMPLATES {get {return RC.GetStr("NOTE_TEMPLATES");}}
		/// <summary>
		/// The digit is part of the key: NOTE1 passes "NOTE1", not "NOTE". It and the NOTE property
		/// above are separate lookups.
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string NOTE1 {get {return RC.GetStr("NOTE1");}}
		[global::Core.Sys.NotNull]
		public static string NOTHING_TO_REQUEST {get {return RC.GetStr("NOTHING_TO_REQUEST");}}
		[global::Core.Sys.NotNull]
		public static string NOTIFY_ON_SECOND_ESTIMATE {get {return RC.GetStr("NOTIFY_ON_SECOND_ESTIMATE");}}
		[global::Core.Sys.NotNull]
		public static string NOTTINGHAMSHIRE {get {return RC.GetStr("NOTTINGHAMSHIRE");}}
		[global::Core.Sys.NotNull]
		public static string NOVA_SCOTIA {get {return RC.GetStr("NOVA_SCOTIA");}}
		[global::Core.Sys.NotNull]
		public static string NOW {get {return RC.GetStr("NOW");}}
		[global::Core.Sys.NotNull]
		public static string NULL_VALUE {get {return RC.GetStr("NULL_VALUE");}}
		[global::Core.Sys.NotNull]
		public static string NUNAVUT {get {return RC.GetStr("NUNAVUT");}}
		/// <summary>
		/// OBJECTS_WAITING and the two members after it show all three shapes sharing a name stem:
		/// a property with no inputs, a method with one, and a method with four. Each passes its
		/// own literal.
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string OBJECTS_WAITING {get {return RC.GetStr("OBJECTS_WAITING");}}
		[global::Core.Sys.NotNull]
		public static string OBJECTS_WAITING_PROFILE([global::Core.Sys.NotNull]object arg0) {return RC.GetStr("OBJECTS_WAITING_PROFILE", arg0);}
		/// <summary>
		/// Four inputs is the most any member here takes, and RC.GetStr receives the key followed
		/// by arg0, arg1, arg2 and arg3 in that order. For example, a call with values (a, b, c, d)
		/// becomes RC.GetStr("OBJECTS_WAITING_VERSION", a, b, c, d).
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string OBJECTS_WAITING_VERSION([global::Core.Sys.NotNull]object arg0, [global::Core.Sys.NotNull]object arg1, [global::Core.Sys.NotNull]object arg2, [global::Core.Sys.NotNull]object arg3) {return RC.GetStr("OBJECTS_WAITING_VERSION", arg0, arg1, arg2, arg3);}
		[global::Core.Sys.NotNull]
		public static string OF {get {return RC.GetStr("OF");}}
		[global::Core.Sys.NotNull]
		public static string OFF_WHITE {get {return RC.GetStr("OFF_WHITE");}}
		[global::Core.Sys.NotNull]
		public static string OFFALY {get {return RC.GetStr("OFFALY");}}
		[global::Core.Sys.NotNull]
		public static string OHIO {get {return RC.GetStr("OHIO");}}
		[global::Core.Sys.NotNull]
		public static string OK {get {return RC.GetStr("OK");}}
		/// <summary>
		/// OK, OK_ALL and OK1 are three distinct keys. The suffix after OK is copied into each
		/// literal, so none of them falls back to the plain OK key.
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string OK_ALL {get {return RC.GetStr("OK_ALL");}}
		[global::Core.Sys.NotNull]
		public static string OK1 {get {return RC.GetStr("OK1");}}
		[global::Core.Sys.NotNull]
		public static string OKLAHOMA {get {return RC.GetStr("OKLAHOMA");}}
		[global::Core.Sys.NotNull]
		public static string OLD_PASSWORD_INCORRECT {get {return RC.GetStr("OLD_PASSWORD_INCORRECT");}}
		[global::Core.Sys.NotNull]
		public static string OLD_PASSWORD_NEEDED {get {return RC.GetStr("OLD_PASSWORD_NEEDED");}}
		[global::Core.Sys.NotNull]
		public static string OLD_SUPER_USER_LOGIN {get {return RC.GetStr("OLD_SUPER_USER_LOGIN");}}
		[global::Core.Sys.NotNull]
		public static string OLD_SUPER_USER_PASSWORD {get {return RC.GetStr("OLD_SUPER_USER_PASSWORD");}}
		[global::Core.Sys.NotNull]
		public static string ONLINE_LICENSE_LOCKED {get {return RC.GetStr("ONLINE_LICENSE_LOCKED");}}
		[global::Core.Sys.NotNull]
		public static string ONLINE_REGISTRATION {get {return RC.GetStr("ONLINE_REGISTRATION");}}
		[global::Core.Sys.NotNull]
		public static string ONLINE_TIMED_OUT {get {return RC.GetStr("ONLINE_TIMED_OUT");}}
		/// <summary>
		/// The prefix member takes one input while the suffix member below takes none, so a caller
		/// gets two separate strings from two separate calls. Nothing in this class joins them.
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string ONLINE_TIMEOUT_PREFIX([global::Core.Sys.NotNull]object arg0) {return RC.GetStr("ONLINE_TIMEOUT_PREFIX", arg0);}
		[global::Core.Sys.NotNull]
		public static string ONLINE_TIMEOUT_SUFFIX {get {return RC.GetStr("ONLINE_TIMEOUT_SUFFIX");}}
		/// <summary>
		/// Both inputs travel untouched. If arg0 is 3 and arg1 is 10, the call is
		/// RC.GetStr("ONLY_DELETED_OF_ROWS", 3, 10), with both ints boxed to object.
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string ONLY_DELETED_OF_ROWS([global::Core.Sys.NotNull]object arg0, [global::Core.Sys.NotNull]object arg1) {return RC.GetStr("ONLY_DELETED_OF_ROWS", arg0, arg1);}
		[global::Core.Sys.NotNull]
		public static string ONLY_SQL_SERVER_WILL_TEST_INDEX_LAYOUTS {get {return RC.GetStr("ONLY_SQL_SERVER_WILL_TEST_INDEX_LAYOUTS");}}
		[global::Core.Sys.NotNull]
		public static string ONTARIO {get {return RC.GetStr("ONTARIO");}}
		[global::Core.Sys.NotNull]
		public static string OPEN {get {return RC.GetStr("OPEN");}}
		[global::Core.Sys.NotNull]
		public static string OPENING {get {return RC.GetStr("OPENING");}}
		[global::Core.Sys.NotNull]
		public static string OPERATION_NOT_ON_DEMO {get {return RC.GetStr("OPERATION_NOT_ON_DEMO");}}
		[global::Core.Sys.NotNull]
		public static string OPERATION_SUCCESSFUL {get {return RC.GetStr("OPERATION_SUCCESSFUL");}}
		[global::Core.Sys.NotNull]
		public static string OPTION_EDITOR_PROP_NAME {get {return RC.GetStr("OPTION_EDITOR_PROP_NAME");}}
		[global::Core.Sys.NotNull]
		public static string OPTION_EDITOR_VALUE {get {return RC.GetStr("OPTION_EDITOR_VALUE");}}
		[global::Core.Sys.NotNull]
		public static string OPTIONS {get {return RC.GetStr("OPTIONS");}}
		[global::Core.Sys.NotNull]
		public static string OREGON {get {return RC.GetStr("OREGON");}}
		[global::Core.Sys.NotNull]
		public static string ORKNEY {get {return RC.GetStr("ORKNEY");}}
		[global::Core.Sys.NotNull]
		public static string OTHER_LICENSES {get {return RC.GetStr("OTHER_LICENSES");}}
		[global::Core.Sys.NotNull]
		public static string OTHER_OPTIONS_MENU {get {return RC.GetStr("OTHER_OPTIONS_MENU");}}
		[global::Core.Sys.NotNull]
		public static string OTHER_OPTIONS_SL {get {return RC.GetStr("OTHER_OPTIONS_SL");}}
		[global::Core.Sys.NotNull]
		public static string OWNER {get {return RC.GetStr("OWNER");}}
		[global::Core.Sys.NotNull]
		public static string OXFORDSHIRE {get {return RC.GetStr("OXFORDSHIRE");}}
		/// <summary>
		/// The key here is exactly "P_ASSWORD", a different literal from the "PASSWORD" key passed
		/// by the PASSWORD property further down. The two properties never share a lookup.
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string P_ASSWORD {get {return RC.GetStr("P_ASSWORD");}}
		[global::Core.Sys.NotNull]
		public static string PAGE_HANDLING {get {return RC.GetStr("PAGE_HANDLING");}}
		/// <summary>
		/// PAGE_NUM forwards one value and PAGE_STATUS below forwards two. A page number passed as
		/// an int, say 4, arrives at RC.GetStr boxed, as the second argument after "PAGE_NUM".
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string PAGE_NUM([global::Core.Sys.NotNull]object arg0) {return RC.GetStr("PAGE_NUM", arg0);}
		[global::Core.Sys.NotNull]
		public static string PAGE_STATUS([global::Core.Sys.NotNull]object arg0, [global::Core.Sys.NotNull]object arg1) {return RC.GetStr("PAGE_STATUS", arg0, arg1);}
		[global::Core.Sys.NotNull]
		public static string PAGED_LIST_ELIPSIES {get {return RC.GetStr("PAGED_LIST_ELIPSIES");}}
		[global::Core.Sys.NotNull]
		public static string PAGED_LIST_OF {get {return RC.GetStr("PAGED_LIST_OF");}}
		[global::Core.Sys.NotNull]
		public static string PAGED_LIST_PAGE {get {return RC.GetStr("PAGED_LIST_PAGE");}}
		[global::Core.Sys.NotNull]
		public static string PAGER_ITEM_COUNT_LBL {get {return RC.GetStr("PAGER_ITEM_COUNT_LBL");}}
		[global::Core.Sys.NotNull]
		public static string PAGES {get {return RC.GetStr("PAGES");}}
		[global::Core.Sys.NotNull]
		public static string PAINTING {get {return RC.GetStr("PAINTING");}}
		[global::Core.Sys.NotNull]
		public static string PAINTING_AND_DECORATION {get {return RC.GetStr("PAINTING_AND_DECORATION");}}
		[global::Core.Sys.NotNull]
		public static string PAPER_SIZE {get {return RC.GetStr("PAPER_SIZE");}}
		[global::Core.Sys.NotNull]
		public static string PARAMETERIZED_DATA_NOT_SUPPORTED_BY_CODEDBASE_DRIVER {get {return RC.GetStr("PARAMETERIZED_DATA_NOT_SUPPORTED_BY_CODEDBASE_DRIVER");}}
		[global::Core.Sys.NotNull]
		public static string PAREN_SELECT_ALL_PAREN {get {return RC.GetStr("PAREN_SELECT_ALL_PAREN");}}
		[global::Core.Sys.NotNull]
		public static string PASSWORD {get {return RC.GetStr("PASSWORD");}}
		[global::Core.Sys.NotNull]
		public static string PASSWORD_EXPIRED {get {return RC.GetStr("PASSWORD_EXPIRED");}}
		[global::Core.Sys.NotNull]
		public static string PASSWORD_EXPIRED_CLICK_OK_TO_MANAGE {get {return RC.GetStr("PASSWORD_EXPIRED_CLICK_OK_TO_MANAGE");}}
		[global::Core.Sys.NotNull]
		public static string PASSWORD_EXPIRING_SOON([global::Core.Sys.NotNull]object arg0) {return RC.GetStr("PASSWORD_EXPIRING_SOON", arg0);}
		[global::Core.Sys.NotNull]
		public static string PASSWORD_IS_INCORRECT {get {return RC.GetStr("PASSWORD_IS_INCORRECT");}}
		/// <summary>
		/// The trailing underscore belongs to both the member name and the literal
		/// "PASSWORD_MINIMUM_LENGTH_", so RC.GetStr receives the key with that underscore included.
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string PASSWORD_MINIMUM_LENGTH_([global::Core.Sys.NotNull]object arg0) {return RC.GetStr("PASSWORD_MINIMUM_LENGTH_", arg0);}
		[global::Core.Sys.NotNull]
		public static string PASSWORD_MUST_BE_CHANGED {get {return RC.GetStr("PASSWORD_MUST_BE_CHANGED");}}
		[global::Core.Sys.NotNull]
		public static string PASSWORD_MUST_BE_DIFFERENT {get {return RC.GetStr("PASSWORD_MUST_BE_DIFFERENT");}}
		[global::Core.Sys.NotNull]
		public static string PASSWORD_USED_PREVIOUSLY {get {return RC.GetStr("PASSWORD_USED_PREVIOUSLY");}}
		[global::Core.Sys.NotNull]
		public static string PASSWORD1_COLON {get {return RC.GetStr("PASSWORD1_COLON");}}
		[global::Core.Sys.NotNull]
		public static string PASSWORDS_DONT_MATCH {get {return RC.GetStr("PASSWORDS_DONT_MATCH");}}
		[global::Core.Sys.NotNull]
		public static string PASTE {get {return RC.GetStr("PASTE");}}
		[global::Core.Sys.NotNull]
		public static string PASTE_MENU {get {return RC.GetStr("PASTE_MENU");}}
		[global::Core.Sys.NotNull]
		public static string PATH {get {return RC.GetStr("PATH");}}
		/// <summary>
		/// Each of the four PATH_ methods takes one input and passes it after its own key. The same
		/// path value given to two of them therefore produces two calls with different keys.
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string PATH_ERROR_DRIVE_MAPPING([global::Core.Sys.NotNull]object arg0) {return RC.GetStr("PATH_ERROR_DRIVE_MAPPING", arg0);}
		[global::Core.Sys.NotNull]
		public static string PATH_MAY_NOT_BE_IN_DATA_PATH([global::Core.Sys.NotNull]object arg0) {return RC.GetStr("PATH_MAY_NOT_BE_IN_DATA_PATH", arg0);}
		[global::Core.Sys.NotNull]
		public static string PATH_MAY_NOT_BE_IN_LOCAL_DATA_PATH([global::Core.Sys.NotNull]object arg0) {return RC.GetStr("PATH_MAY_NOT_BE_IN_LOCAL_DATA_PATH", arg0);}
		[global::Core.Sys.NotNull]
		public static string PATH_MAY_NOT_BE_IN_SOFTWARE_PATH([global::Core.Sys.NotNull]object arg0) {return RC.GetStr("PATH_MAY_NOT_BE_IN_SOFTWARE_PATH", arg0);}
		[global::Core.Sys.NotNull]
		public static string PENNSYLVANIA {get {return RC.GetStr("PENNSYLVANIA");}}
		[global::Core.Sys.NotNull]
		public static string PERIODIC_CONNECTION_WARNING_NEED_TO_CONNECT([global::Core.Sys.NotNull]object arg0) {return RC.GetStr("PERIODIC_CONNECTION_WARNING_NEED_TO_CONNECT", arg0);}
		[global::Core.Sys.NotNull]
		public static string PERIODIC_CONNECTION_WARNING_TITLE {get {return RC.GetStr("PERIODIC_CONNECTION_WARNING_TITLE");}}
		[global::Core.Sys.NotNull]
		public static string PERMANENT_DEL_STROKE {get {return RC.GetStr("PERMANENT_DEL_STROKE");}}
		[global::Core.Sys.NotNull]
		public static string PERSONAL {get {return RC.GetStr("PERSONAL");}}
		[global::Core.Sys.NotNull]
		public static string PERTH_AND_KINROSS {get {return RC.GetStr("PERTH_AND_KINROSS");}}
		[global::Core.Sys.NotNull]
		public static string PHOTO {get {return RC.GetStr("PHOTO");}}
		[global::Core.Sys.NotNull]
		public static string PI {get {return RC.GetStr("PI");}}
		[global::Core.Sys.NotNull]
		public static string PICKLIST_REMOVE {get {return RC.GetStr("PICKLIST_REMOVE");}}
		[global::Core.Sys.NotNull]
		public static string PLEASE_ENTER_A_NAME {get {return RC.GetStr("PLEASE_ENTER_A_NAME");}}
		[global::Core.Sys.NotNull]
		public static string PLEASE_ENTER_THE_20_DIGIT {get {return RC.GetStr("PLEASE_ENTER_THE_20_DIGIT");}}
		[global::Core.Sys.NotNull]
		public static string PLEASE_ENTER_THE_PRODUCT_KEY {get {return RC.GetStr("PLEASE_ENTER_THE_PRODUCT_KEY");}}
		[global::Core.Sys.NotNull]
		public static string PLEASE_RATE_THIS_HELP_TOPIC {get {return RC.GetStr("PLEASE_RATE_THIS_HELP_TOPIC");}}
		[global::Core.Sys.NotNull]
		public static string PLEASE_WAIT {get {return RC.GetStr("PLEASE_WAIT");}}
		[global::Core.Sys.NotNull]
		public static string PLEASE_WAIT1 {get {return RC.GetStr("PLEASE_WAIT1");}}
		[global::Core.Sys.NotNull]
		public static string PORT {get {return RC.GetStr("PORT");}}
		[global::Core.Sys.NotNull]
		public static string POSTAL_CODE_INCOMPLETE {get {return RC.GetStr("POSTAL_CODE_INCOMPLETE");}}
		[global::Core.Sys.NotNull]
		public static string POSTCODE_LABEL {get {return RC.GetStr("POSTCODE_LABEL");}}
		[global::Core.Sys.NotNull]
		public static string POTENTIAL_SERVICE_CONFLICTS {get {return RC.GetStr("POTENTIAL_SERVICE_CONFLICTS");}}
		[global::Core.Sys.NotNull]
		public static string POWYS {get {return RC.GetStr("POWYS");}}
		[global::Core.Sys.NotNull]
		public static string PRE_ANSWERED_CONFIGURATION {get {return RC.GetStr("PRE_ANSWERED_CONFIGURATION");}}
		[global::Core.Sys.NotNull]
		public static string PRE_REGISTRATION {get {return RC.GetStr("PRE_REGISTRATION");}}
		[global::Core.Sys.NotNull]
		public static string PREV_VER_DATA_IN_USE([global::Core.Sys.NotNull]object arg0) {return RC.GetStr("PREV_VER_DATA_IN_USE", arg0);}
		[global::Core.Sys.NotNull]
		public static string PREVIEW_NO_MATCHES {get {return RC.GetStr("PREVIEW_NO_MATCHES");}}
		[global::Core.Sys.NotNull]
		public static string PREVIOUS {get {return RC.GetStr("PREVIOUS");}}
		[global::Core.Sys.NotNull]
		public static string PREVIOUS_INSTALL {get {return RC.GetStr("PREVIOUS_INSTALL");}}
		[global::Core.Sys.NotNull]
		public static string PREVIOUS_PAGE {get {return RC.GetStr("PREVIOUS_PAGE");}}
		[global::Core.Sys.NotNull]
		public static string PREVIOUS_PAGE1 {get {return RC.GetStr("PREVIOUS_PAGE1");}}
		[global::Core.Sys.NotNull]
		public static string PRIMARY {get {return RC.GetStr("PRIMARY");}}
		[global::Core.Sys.NotNull]
		public static string PRINCE_EDWARD_ISLAND {get {return RC.GetStr("PRINCE_EDWARD_ISLAND");}}
		[global::Core.Sys.NotNull]
		public static string PRINT {get {return RC.GetStr("PRINT");}}
		[global::Core.Sys.NotNull]
		public static string PRINT_ALL {get {return RC.GetStr("PRINT_ALL");}}
		[global::Core.Sys.NotNull]
		public static string PRINT_DLG_DOC {get {return RC.GetStr("PRINT_DLG_DOC");}}
		/// <summary>
		/// Three inputs follow the key in declared order. PRINT_DLG_PAPER_SIZE below has the same
		/// shape but a different literal, so equal arguments still lead to different lookups.
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string PRINT_DLG_DOC_SIZE([global::Core.Sys.NotNull]object arg0, [global::Core.Sys.NotNull]object arg1, [global::Core.Sys.NotNull]object arg2) {return RC.GetStr("PRINT_DLG_DOC_SIZE", arg0, arg1, arg2);}
		[global::Core.Sys.NotNull]
		public static string PRINT_DLG_INVALID_PG_RANGE {get {return RC.GetStr("PRINT_DLG_INVALID_PG_RANGE");}}
		[global::Core.Sys.NotNull]
		public static string PRINT_DLG_PAPER_SIZE([global::Core.Sys.NotNull]object arg0, [global::Core.Sys.NotNull]object arg1, [global::Core.Sys.NotNull]object arg2) {return RC.GetStr("PRINT_DLG_PAPER_SIZE", arg0, arg1, arg2);}
		[global::Core.Sys.NotNull]
		public static string PRINT_DLG_SCALE([global::Core.Sys.NotNull]object arg0) {return RC.GetStr("PRINT_DLG_SCALE", arg0);}
		[global::Core.Sys.NotNull]
		public static string PRINT_NOTE {get {return RC.GetStr("PRINT_NOTE");}}
		[global::Core.Sys.NotNull]
		public static string PRINT_PDF {get {return RC.GetStr("PRINT_PDF");}}
		/// <summary>
		/// As with every member, the literal "PRINT_PREVIE_WER" is passed character for character.
		/// The PRINT_PREVIEW_MENU property below passes its own, separate literal.
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string PRINT_PREVIE_WER {get {return RC.GetStr("PRINT_PREVIE_WER");}}
		[global::Core.Sys.NotNull]
		public static string PRINT_PREVIEW_MENU {get {return RC.GetStr("PRINT_PREVIEW_MENU");}}
		[global::Core.Sys.NotNull]
		public static string PRINT_SELECTION {get {return RC.GetStr("PRINT_SELECTION");}}
		[global::Core.Sys.NotNull]
		public static string PRINT_SL_MENU {get {return RC.GetStr("PRINT_SL_MENU");}}
		[global::Core.Sys.NotNull]
		public static string PRINT_TOC {get {return RC.GetStr("PRINT_TOC");}}
		[global::Core.Sys.NotNull]
		public static string PRINT1_COLON {get {return RC.GetStr("PRINT1_COLON");}}
		[global::Core.Sys.NotNull]
		public static string PRINT1_ELLIPSIS {get {return RC.GetStr("PRINT1_ELLIPSIS");}}
		[global::Core.Sys.NotNull]
		public static string PRINTER {get {return RC.GetStr("PRINTER");}}
		[global::Core.Sys.NotNull]
		public static string PRINTING {get {return RC.GetStr("PRINTING");}}
		/// <summary>
		/// The PRIV_ properties are plain getters like the rest. Each read calls RC.GetStr with its
		/// key and returns the result without checking or storing it.
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string PRIV_ADMIN {get {return RC.GetStr("PRIV_ADMIN");}}
		[global::Core.Sys.NotNull]
		public static string PRIV_ALL_PROJ_DEL {get {return RC.GetStr("PRIV_ALL_PROJ_DEL");}}
		[global::Core.Sys.NotNull]
		public static string PRIV_ALL_PROJ_DUP {get {return RC.GetStr("PRIV_ALL_PROJ_DUP");}}
		[global::Core.Sys.NotNull]
		public static string PRIV_ALL_PROJ_EDIT {get {return RC.GetStr("PRIV_ALL_PROJ_EDIT");}}
		[global::Core.Sys.NotNull]
		public static string PRIV_ALL_PROJ_FACTOR {get {return RC.GetStr("PRIV_ALL_PROJ_FACTOR");}}
		[global::Core.Sys.NotNull]
		public static string PRIV_ALL_PROJ_PRINT {get {return RC.GetStr("PRIV_ALL_PROJ_PRINT");}}
		[global::Core.Sys.NotNull]
		public static string PRIV_ALL_PROJ_REASGN {get {return RC.GetStr("PRIV_ALL_PROJ_REASGN");}}
		[global::Core.Sys.NotNull]
		public static string PRIV_ALL_PROJ_REN {get {return RC.GetStr("PRIV_ALL_PROJ_REN");}}
		[global::Core.Sys.NotNull]
		public static string PRIV_ALL_PROJ_REPRICE {get {return RC.GetStr("PRIV_ALL_PROJ_REPRICE");}}
		[global::Core.Sys.NotNull]
		public static string PRIV_ALL_PROJ_SEE {get {return RC.GetStr("PRIV_ALL_PROJ_SEE");}}
		/// <summary>
		/// PRIV_ALL_PROJ_OPEN comes after PRIV_ALL_PROJ_SEE rather than in sorted order. Member
		/// order in a C# class has no effect on what any member returns, so placement here is free.
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string PRIV_ALL_PROJ_OPEN {get {return RC.GetStr("PRIV_ALL_PROJ_OPEN");}}
		[global::Core.Sys.NotNull]
		public static string PRIV_ALLOW_MOD_MACROS {get {return RC.GetStr("PRIV_ALLOW_MOD_MACROS");}}
		/// <summary>
		/// The last member follows the same one-line form. A new key added to this part goes in as
		/// another attribute-and-member pair inside the class braces.
		/// </summary>
		[global::Core.Sys.NotNull]
		public static string PRIV_ARC_PL_RESTORE {get {return RC.GetStr("PRIV_ARC_PL_RESTORE");}}
	}
}
