using Core.Sys;

namespace Core.Data.Res {
  /// <summary>
  /// This static class provides centralized access to resource strings
  /// </summary>
  public static partial class RS {
    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    RESTORE {
      // Each read of a property like this one calls the lookup again, and nothing is kept in this
      // class. Every member in this slice follows the same pattern, so a member is only as correct
      // as the literal key it passes.
      get { return RC.GetStr("RESTORE"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    RESTORING_DATABASES {
      // The key keeps the "(S)" that a C# name cannot hold, so the property name and the key
      // differ here. Renaming the property leaves the lookup unchanged. Editing this literal
      // breaks the lookup unless the store's key is renamed as well.
      get { return RC.GetStr("RESTORING_DATABASE(S)"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    RHODE_ISLAND {
      get { return RC.GetStr("RHODE_ISLAND"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    RIGHTS {
      get { return RC.GetStr("RIGHTS"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    ROLE {
      get { return RC.GetStr("ROLE"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    ROOF_REQ_TOOLTIP(
      [NotNull] object arg0) {
      // The one value is handed to the lookup along with the key. The stored text decides where,
      // or whether, it appears. Keep the number of arguments here in step with the inserted values
      // the stored text expects.
      return RC.GetStr("ROOF_REQ_TOOLTIP", arg0);
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    ROOFING {
      get { return RC.GetStr("ROOFING"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    ROOM {
      get { return RC.GetStr("ROOM"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    ROSCOMMON {
      get { return RC.GetStr("ROSCOMMON"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    ROSS_AND_CROMARTY {
      get { return RC.GetStr("ROSS_AND_CROMARTY"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    ROXBURGH_ETTRICK_AND_LAUDERDALE {
      get { return RC.GetStr("ROXBURGH_ETTRICK_AND_LAUDERDALE"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    RPT_DOC_NOT_INIT {
      get { return RC.GetStr("RPT_DOC_NOT_INIT"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    RTF_LOAD_NOTE_TEMPLATE {
      get { return RC.GetStr("RTF_LOAD_NOTE_TEMPLATE"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    RTF_SAVE_NOTE_TEMPLATE {
      get { return RC.GetStr("RTF_SAVE_NOTE_TEMPLATE"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    RTT_DEFINITIONS {
      get { return RC.GetStr("RTT_DEFINITIONS"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    RTT_ENTER_TOPIC_HERE {
      get { return RC.GetStr("RTT_ENTER_TOPIC_HERE"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    RTT_HOW_DO_I {
      get { return RC.GetStr("RTT_HOW_DO_I"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    RTT_MAIN_TOPICS {
      get { return RC.GetStr("RTT_MAIN_TOPICS"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    RTT_RELATED_ITEMS {
      get { return RC.GetStr("RTT_RELATED_ITEMS"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    RTT_SHOW_ME_TOPICS {
      get { return RC.GetStr("RTT_SHOW_ME_TOPICS"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    RUN_APP_DATE_BOUNDS {
      get { return RC.GetStr("RUN_APP_DATE_BOUNDS"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    RUN_APP_TEMP_PATH {
      get { return RC.GetStr("RUN_APP_TEMP_PATH"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    RUTLAND {
      get { return RC.GetStr("RUTLAND"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    S_EARCH {
      // "S_EARCH" is a different key from "SEARCH", so this is a separate entry and not a spelling
      // of the same one.
      get { return RC.GetStr("S_EARCH"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    S_UGGESTIONS {
      get { return RC.GetStr("S_UGGESTIONS"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SALES_EMAIL {
      get { return RC.GetStr("SALES_EMAIL"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SALES_PHONE_NUMBER_REMODELER {
      get { return RC.GetStr("SALES_PHONE_NUMBER_REMODELER"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SALES_PHONE_NUMBER_JALTEREL {
      get { return RC.GetStr("SALES_PHONE_NUMBER_JALTEREL"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SASKATCHEWAN {
      get { return RC.GetStr("SASKATCHEWAN"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SAT {
      get { return RC.GetStr("SAT"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SAVE {
      get { return RC.GetStr("SAVE"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SAVE_AND_EXIT {
      get { return RC.GetStr("SAVE_AND_EXIT"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SAVE_CHANGES {
      // The key ends in "?" while the property name does not. Change the literal only together
      // with the store, because a search for the property name will not find this key.
      get { return RC.GetStr("SAVE_CHANGES?"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SAVE_CHANGES_BTN {
      get { return RC.GetStr("SAVE_CHANGES_BTN"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SAVE_JOB_COST_XML_QUESTION {
      get { return RC.GetStr("SAVE_JOB_COST_XML_QUESTION"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SAVE_NOTE {
      get { return RC.GetStr("SAVE_NOTE"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SAVE_NOTE_TEMPLATES_FAILED {
      get { return RC.GetStr("SAVE_NOTE_TEMPLATES_FAILED"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SAVING {
      get { return RC.GetStr("SAVING"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SCALE_TO_FIT {
      get { return RC.GetStr("SCALE_TO_FIT"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SCANNING_ITEMS {
      get { return RC.GetStr("SCANNING_ITEMS"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SE_ND_LIST_TO {
      // "SE_ND_LIST_TO" and "SEND_LIST_TO" are distinct keys. Merging them would make two
      // different entries resolve to one.
      get { return RC.GetStr("SE_ND_LIST_TO"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SEARCH {
      get { return RC.GetStr("SEARCH"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SEARCH_ACCOUNT_NO {
      get { return RC.GetStr("SEARCH_ACCOUNT_NO"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SEARCH_BACKWARD {
      get { return RC.GetStr("SEARCH_BACKWARD"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SEARCH_CO_ACC_KEY_TYPE {
      get { return RC.GetStr("SEARCH_CO_ACC_KEY_TYPE"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SEARCH_CO_ACC_KEY_TYPE_ID {
      get { return RC.GetStr("SEARCH_CO_ACC_KEY_TYPE_ID"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SEARCH_COMPANY_ACOUNT_KEYCODE {
      // The key is spelled "ACOUNT" here. Correcting it on this line alone would make the lookup
      // miss the stored entry.
      get { return RC.GetStr("SEARCH_COMPANY_ACOUNT_KEYCODE"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SEARCH_FOR {
      get { return RC.GetStr("SEARCH_FOR"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SEARCH_FORWARD {
      get { return RC.GetStr("SEARCH_FORWARD"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SEARCH_INSTANCE_NAME {
      get { return RC.GetStr("SEARCH_INSTANCE_NAME"); }
    }

    /// <summary>
    /// Get the resource string for the specified resource ID
    /// </summary>
    [NotNull]
    public static string
    SEARCH_USER_XID_NAME_EMAIL_ACC_INSTANCE_XNADDR {
      get {
        // The key is written out in full on its own line only for width.
        return RC.GetStr("SEARCH_USER_XID_NAME_EMAIL_ACC_INSTANCE_XNADDR");
      }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SEARCH_USER_XID_NAME_EMAIL_INSTANCE_XNADDR {
      // This key differs from the one above only by the missing "ACC", so the two must not be
      // confused when editing.
      get { return RC.GetStr("SEARCH_USER_XID_NAME_EMAIL_INSTANCE_XNADDR"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SEARCH1 {
      // "SEARCH1" is its own key, separate from "SEARCH" and "S_EARCH". The three are three
      // entries in the store, and changing one leaves the others as they were.
      get { return RC.GetStr("SEARCH1"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SECTION_PREPARING_TO_RENDER {
      get { return RC.GetStr("SECTION_PREPARING_TO_RENDER"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SECURITY_CODE_COLON {
      get { return RC.GetStr("SECURITY_CODE_COLON"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SECURITY_CODE_LBL {
      get { return RC.GetStr("SECURITY_CODE_LBL"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SECURITY_GROUP_ALREADY_EXISTS_(
      [NotNull] object arg0) {
      // The trailing underscore belongs to both the method name and the key, so the two match
      // exactly. Dropping it from the literal points the lookup at a different key.
      return RC.GetStr("SECURITY_GROUP_ALREADY_EXISTS_", arg0);
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SECURITY_GROUP_CODE_CANNOT_BE_BLANK {
      get { return RC.GetStr("SECURITY_GROUP_CODE_CANNOT_BE_BLANK"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SECURITY_GROUP_CODE_COLUMN {
      get { return RC.GetStr("SECURITY_GROUP_CODE_COLUMN"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SECURITY_GROUP_COULD_NOT_BE_ADDED_(
      [NotNull] object arg0) {
      // As with the other group messages ending in an underscore, the key keeps that underscore
      // and takes one inserted value.
      return RC.GetStr("SECURITY_GROUP_COULD_NOT_BE_ADDED_", arg0);
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SECURITY_GROUP_COULD_NOT_BE_DELETED_(
      [NotNull] object arg0) {
      // This takes one inserted value, and its key, with its trailing underscore, matches the
      // method name.
      return RC.GetStr("SECURITY_GROUP_COULD_NOT_BE_DELETED_", arg0);
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SECURITY_GROUP_DESC_COLUMN {
      get { return RC.GetStr("SECURITY_GROUP_DESC_COLUMN"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SECURITY_GROUP_NOT_FOUND_(
      [NotNull] object arg0) {
      // This takes one inserted value, and its key, with its trailing underscore, matches the
      // method name.
      return RC.GetStr("SECURITY_GROUP_NOT_FOUND_", arg0);
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SECURITY_GROUP_PROFILE_COLUMN {
      get { return RC.GetStr("SECURITY_GROUP_PROFILE_COLUMN"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SECURITY_GROUP_PROFILE_NOT_VALID {
      get { return RC.GetStr("SECURITY_GROUP_PROFILE_NOT_VALID"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SECURITY_GROUP_SYSTEM_COLUMN {
      get { return RC.GetStr("SECURITY_GROUP_SYSTEM_COLUMN"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SELECT_A_LL {
      // "SELECT_A_LL", "SELECT_ALL", "SELECT_ALL_MENU" and "SELECT_ALL1_AMPERSAND" are four
      // separate keys. Each may hold different text, so none can stand in for another.
      get { return RC.GetStr("SELECT_A_LL"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SELECT_ALL {
      get { return RC.GetStr("SELECT_ALL"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SELECT_ALL_MENU {
      get { return RC.GetStr("SELECT_ALL_MENU"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SELECT_ALL1_AMPERSAND {
      get { return RC.GetStr("SELECT_ALL1_AMPERSAND"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SELECT_BUTTON {
      get { return RC.GetStr("SELECT_BUTTON"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SELECT_DATA_FOLDER {
      get { return RC.GetStr("SELECT_DATA_FOLDER"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SELECT_INSTANCE_HEADER {
      get { return RC.GetStr("SELECT_INSTANCE_HEADER"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SELECT_KEYCODE {
      get { return RC.GetStr("SELECT_KEYCODE"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SELECT_TARGET_PROFILE_FOR_KNOWN_PROFILE_TYPE_NAME(
      [NotNull] object arg0,
      [NotNull] object arg1,
      [NotNull] object arg2,
      [NotNull] object arg3) {
      // Four values are passed in order, arg0 to arg3. Reordering the parameters changes which
      // value fills which slot in the stored text without any compile error, because all four are
      // typed object.
      return RC.GetStr("SELECT_TARGET_PROFILE_FOR_KNOWN_PROFILE_TYPE_NAME", arg0, 
        arg1, arg2, arg3);
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SELECT_TARGET_PROFILE_FOR_TYPE_NAME(
      [NotNull] object arg0,
      [NotNull] object arg1) {
      // Two values are passed in order. Because both are typed object, swapping them at a call
      // site still compiles.
      return RC.GetStr("SELECT_TARGET_PROFILE_FOR_TYPE_NAME", arg0, arg1);
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SELECT_THE_NUMBER_OF_INSTALLS {
      get { return RC.GetStr("SELECT_THE_NUMBER_OF_INSTALLS"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SEND_ELLIPSIS {
      get { return RC.GetStr("SEND_ELLIPSIS"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SEND_LIST_TO {
      get { return RC.GetStr("SEND_LIST_TO"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SEND_RECEIVE_DETAIL {
      get { return RC.GetStr("SEND_RECEIVE_DETAIL"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SEND_TO_MENU {
      get { return RC.GetStr("SEND_TO_MENU"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SEND_TO_SL {
      get { return RC.GetStr("SEND_TO_SL"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SERIAL_NUMBER {
      get { return RC.GetStr("SERIAL_NUMBER"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SERVER {
      get { return RC.GetStr("SERVER"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SERVER_HAS_NEWER_VERSION {
      get { return RC.GetStr("SERVER_HAS_NEWER_VERSION"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SERVER_HAS_NEWER_VERSION_CONTACT_ADMINISTRATOR {
      get {
        // The string is moved to its own line for width, and the key is unchanged.
        return RC.GetStr("SERVER_HAS_NEWER_VERSION_CONTACT_ADMINISTRATOR");
      }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SERVER_HAS_NEWER_VERSION_MUST_UPDATE_WORKSTATION {
      get {
        // The string is moved to its own line for width, and the key is unchanged.
        return RC.GetStr("SERVER_HAS_NEWER_VERSION_MUST_UPDATE_WORKSTATION");
      }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SERVER_HAS_NEWER_VERSION_MUST_UPDATE_WORKSTATION_DO_NOW {
      get {
        // This key also carries a trailing "?" that the property name cannot. The literal is split
        // onto its own line only for width, and the key is still one unbroken string.
        return RC.GetStr(
          "SERVER_HAS_NEWER_VERSION_MUST_UPDATE_WORKSTATION_DO_NOW?");
      }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SERVER_HAS_OLDER_VERSION {
      get { return RC.GetStr("SERVER_HAS_OLDER_VERSION"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SERVER_HAS_OLDER_VERSION_CONTACT_ADMINISTRATOR {
      get {
        // The string is moved to its own line for width, and the key is unchanged.
        return RC.GetStr("SERVER_HAS_OLDER_VERSION_CONTACT_ADMINISTRATOR");
      }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SERVER_NAME_IS_EMPTY {
      get { return RC.GetStr("SERVER_NAME_IS_EMPTY"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SERVICE_CONFLICTS_EXPLANATION {
      get { return RC.GetStr("SERVICE_CONFLICTS_EXPLANATION"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SERVICE_PACK_DATA {
      get { return RC.GetStr("SERVICE_PACK_DATA"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SERVICE_PACK_INFO(
      [NotNull] object arg0) {
      // This takes one inserted value, passed through with the key.
      return RC.GetStr("SERVICE_PACK_INFO", arg0);
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SERVICE_PACK_MESSAGE(
      [NotNull] object arg0) {
      // This takes one inserted value, passed through with the key.
      return RC.GetStr("SERVICE_PACK_MESSAGE", arg0);
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SERVICE_PACK_PROGRAM {
      get { return RC.GetStr("SERVICE_PACK_PROGRAM"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SERVICE_PACK_SETUP(
      [NotNull] object arg0,
      [NotNull] object arg1) {
      // Two values are passed in order, and both are typed object, so their order is checked only
      // by reading the stored text.
      return RC.GetStr("SERVICE_PACK_SETUP", arg0, arg1);
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SERVICE_PACK_TITLE(
      [NotNull] object arg0) {
      // This takes one inserted value, passed through with the key.
      return RC.GetStr("SERVICE_PACK_TITLE", arg0);
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SERVICE_PACK_X(
      [NotNull] object arg0) {
      // This takes one inserted value, passed through with the key.
      return RC.GetStr("SERVICE_PACK_X", arg0);
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SETTINGS_ALL_USERS {
      get { return RC.GetStr("SETTINGS_ALL_USERS"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SETTINGS_COLON {
      get { return RC.GetStr("SETTINGS_COLON"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SETTINGS_NEW_USERS {
      get { return RC.GetStr("SETTINGS_NEW_USERS"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SETUP_ENVIRONMENT_SETTINGS {
      get { return RC.GetStr("SETUP_ENVIRONMENT_SETTINGS"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SETUP_PROFILE_SPECIFIC_SETTINGS {
      get { return RC.GetStr("SETUP_PROFILE_SPECIFIC_SETTINGS"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SF_LOWERCASE {
      get { return RC.GetStr("SF_LOWERCASE"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SHARED_DATA_PATH_CANNOT_BE_SUBDIR_OF_ANOTHER_INSTALL(
      [NotNull] object arg0) {
      // The call is wrapped only for width, and the single value follows the key as usual.
      return RC.GetStr(
        "SHARED_DATA_PATH_CANNOT_BE_SUBDIR_OF_ANOTHER_INSTALL", arg0);
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SHARED_DATABASE {
      get { return RC.GetStr("SHARED_DATABASE"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SHETLAND {
      get { return RC.GetStr("SHETLAND"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SHOW_ALL_VALUATIONS {
      get { return RC.GetStr("SHOW_ALL_VALUATIONS"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SHOW_ANNOTATIONS {
      get { return RC.GetStr("SHOW_ANNOTATIONS"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SHOW_ESTIMATE_VALUATIONS {
      get { return RC.GetStr("SHOW_ESTIMATE_VALUATIONS"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SHOW_FORMULAS_INSTEAD_OF_CALCULATOR {
      get { return RC.GetStr("SHOW_FORMULAS_INSTEAD_OF_CALCULATOR"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SHROPSHIRE {
      get { return RC.GetStr("SHROPSHIRE"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SIGNATURE {
      get { return RC.GetStr("SIGNATURE"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SIZE {
      get { return RC.GetStr("SIZE"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SIZE_BYTES {
      get { return RC.GetStr("SIZE_BYTES"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SIZE_KILO_BYTES {
      get { return RC.GetStr("SIZE_KILO_BYTES"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SIZE_MEGA_BYTES {
      get { return RC.GetStr("SIZE_MEGA_BYTES"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SK_PROP_ITEM_LIST_DESC {
      get { return RC.GetStr("SK_PROP_ITEM_LIST_DESC"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SK_PROP_ITEM_LIST_ITEM_CODE {
      get { return RC.GetStr("SK_PROP_ITEM_LIST_ITEM_CODE"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SKIP {
      get { return RC.GetStr("SKIP"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SKIP_ITEM {
      get { return RC.GetStr("SKIP_ITEM"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SKIP_SECONDS(
      [NotNull] object arg0) {
      // This takes one inserted value, passed through with the key.
      return RC.GetStr("SKIP_SECONDS", arg0);
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SL_NO_SELECTION {
      get { return RC.GetStr("SL_NO_SELECTION"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SLIGO {
      get { return RC.GetStr("SLIGO"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMART_ED_TT {
      get { return RC.GetStr("SMART_ED_TT"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMART_ED_TT_SPACE {
      // This is a separate key from "SMART_ED_TT", so the two are stored apart.
      get { return RC.GetStr("SMART_ED_TT_SPACE"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMART_OBJECT_MISSING_SLOT_NUMBER {
      get { return RC.GetStr("SMART_OBJECT_MISSING_SLOT_NUMBER"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMARTFIELD_NONE_ITEM {
      get { return RC.GetStr("SMARTFIELD_NONE_ITEM"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_ACT_ITM {
      get { return RC.GetStr("SMOBJ_TYPE_ACT_ITM"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_AER_IMG_UP {
      get { return RC.GetStr("SMOBJ_TYPE_AER_IMG_UP"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_AGENCY_TBL {
      get { return RC.GetStr("SMOBJ_TYPE_AGENCY_TBL"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_ASGN {
      get { return RC.GetStr("SMOBJ_TYPE_ASGN"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_ASGN_DATA_UP {
      get { return RC.GetStr("SMOBJ_TYPE_ASGN_DATA_UP"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_ATTACHED_DOC {
      get { return RC.GetStr("SMOBJ_TYPE_ATTACHED_DOC"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_AUDIT_RULES {
      get { return RC.GetStr("SMOBJ_TYPE_AUDIT_RULES"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_BILLING_DATA {
      get { return RC.GetStr("SMOBJ_TYPE_BILLING_DATA"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_CANCEL_ASGN {
      get { return RC.GetStr("SMOBJ_TYPE_CANCEL_ASGN"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_CH_TBL {
      get { return RC.GetStr("SMOBJ_TYPE_CH_TBL"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_CLM_FILE_XFER {
      get { return RC.GetStr("SMOBJ_TYPE_CLM_FILE_XFER"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_COL_ASG_REQ {
      get { return RC.GetStr("SMOBJ_TYPE_COL_ASG_REQ"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_COMP_EST {
      get { return RC.GetStr("SMOBJ_TYPE_COMP_EST"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_COMP_EST_REQ {
      get { return RC.GetStr("SMOBJ_TYPE_COMP_EST_REQ"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_COMP_VAL {
      get { return RC.GetStr("SMOBJ_TYPE_COMP_VAL"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_COMP_VAL_REQ {
      get { return RC.GetStr("SMOBJ_TYPE_COMP_VAL_REQ"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_COMPANY_TBL {
      get { return RC.GetStr("SMOBJ_TYPE_COMPANY_TBL"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_CONTACT_TBL {
      get { return RC.GetStr("SMOBJ_TYPE_CONTACT_TBL"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_CONTR_ROT_TBL {
      get { return RC.GetStr("SMOBJ_TYPE_CONTR_ROT_TBL"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_CONTR_ROT_TBL_REQ {
      get { return RC.GetStr("SMOBJ_TYPE_CONTR_ROT_TBL_REQ"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_CONTR_TBL {
      get { return RC.GetStr("SMOBJ_TYPE_CONTR_TBL"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_COR_EST {
      get { return RC.GetStr("SMOBJ_TYPE_COR_EST"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_COR_VAL {
      get { return RC.GetStr("SMOBJ_TYPE_COR_VAL"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_COVERAGE_TBL {
      get { return RC.GetStr("SMOBJ_TYPE_COVERAGE_TBL"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_CUST_FILE {
      get { return RC.GetStr("SMOBJ_TYPE_CUST_FILE"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_CUST_ITEM_UPDATE {
      get { return RC.GetStr("SMOBJ_TYPE_CUST_ITEM_UPDATE"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_CUSTOM_DOC {
      get { return RC.GetStr("SMOBJ_TYPE_CUSTOM_DOC"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_DATA_TRANSFER {
      get { return RC.GetStr("SMOBJ_TYPE_DATA_TRANSFER"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_DT_EST_FROM_XC {
      get { return RC.GetStr("SMOBJ_TYPE_DT_EST_FROM_XC"); }
    }

    /// <summary>Get the resource string for the specified resource ID</summary>
    [NotNull]
    public static string
    SMOBJ_TYPE_DT_FILE_FROM_XC {
      get { return RC.GetStr("SMOBJ_TYPE_DT_FILE_FROM_XC"); }
    }
  }
}
