/*
 * Defines string constants for cache entry keys, each a distinct "XWC" value with a number; no
 * constant has the value "XWC7". Nothing here reads or writes a cache, and the class only holds
 * the names.
 */
using System;
using Core.Data;
using Core.Sys;

namespace Core.Data
{
  public class XwCachedData
  {
    /// <summary>
    /// Values must stay unique across the list, because two names sharing a value would read and
    /// overwrite the same entry wherever they are used as keys.
    /// </summary>
    public const String APP_DATA_USERID = "XWC1";
    public const String APP_DATA_USER_DOC = "XWC2";
    public const String APP_DATA_COMP_NAME = "XWC3";
    public const String APP_DATA_INSTANCE = "XWC4";
    public const String PROFILES_NAME = "XWC5";
    public const String PROFILES_CODE = "XWC6";
    public const String JOINED_PROFILE_RECORD = "XWC8";
    public const String FEATURES_ARRAY = "XWC9";
    public const String FEATURES_CAN_SET = "XWC10";
    public const String GLOBALS_PROJ_DEFAULTS = "XWC11";
    public const String GLOBALS_LAST_USED = "XWC12";
    public const String GLOBALS_LAST_COUNTRY = "XWC13";
    public const String GLOBAL_TABLES_CORE = "XWC14";
    public const String GLOBAL_TABLES_CORE_REMOTE = "XWC15";
    public const String GLOBAL_TABLES_IXRERIO = "XWC16";
    public const String GLOBAL_TABLES_IXRERIO_REMOTE = "XWC17";
    public const String GLOBAL_TABLES_XC = "XWC18";
    public const String GLOBAL_TABLES_XC_REMOTE = "XWC19";
    public const String GLOBAL_TABLES_WEB = "XWC20";
    public const String USER_PROFILE_DATA_CURRENT = "XWC21";
    public const String TABLE_MANAGERS_CORE = "XWC22";
    public const String TABLE_MANAGERS_IXRERIO = "XWC23";
    public const String TABLE_MANAGERS_XC = "XWC24";
    public const String TABLE_MANAGERS_WEB = "XWC25";
    public const String PRIVILEGES_CURRENT = "XWC26";
    public const String PHASE_HASH = "XWC27";
    public const String GLOBAL_LOCK_TABLE_PROCESS_ID = "XWC28";
    public const String PROFILE_VERSIONS = "XWC29";
    public const String SHARED_PROFILES = "XWC30";

    /// <summary>
    /// All members are constants, so an instance carries no state and they are read through the
    /// type name.
    /// </summary>
    public XwCachedData()
    {
    }
  }
}
