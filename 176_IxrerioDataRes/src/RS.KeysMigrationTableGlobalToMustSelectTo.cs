/*
 * Exposes a block of text entries as static members of RS, each fetched through RC.GetStr with a
 * string key. Every read-only property calls RC.GetStr with one literal key and returns the
 * result. The seven methods pass their key and then their object arguments, in declared order. RS
 * stores nothing itself, so every property read or method call repeats the RC.GetStr call. Members
 * run in name order with an underscore sorting ahead of any letter. The first is
 * MIGRATION_TABLE_GLOBAL_DATA_DESC and the last is MUST_SELECT_TO_PROCEED.
 */
using Core.Sys;

namespace Ixrerio.Data.Res
{
   public static partial class RS
   {
      /// <summary>
      /// [NotNull] here only declares that the getter's result is non-null, for tools that read the
      /// attribute. The getter does no check of its own, so that promise depends wholly on what
      /// RC.GetStr returns.
      /// </summary>
      [NotNull]
      public static string MIGRATION_TABLE_GLOBAL_DATA_DESC
      {
         // There is no backing field or cache. Each read of this property makes a fresh RC.GetStr
         // call, so a loop that reads the same property many times repeats the call each time. A
         // caller that wants one value for the whole loop can hold it in a local.
         get
         {
            // The literal alone decides which entry is fetched, and it is compared as text.
            // Renaming the property leaves the key as it is, while editing the literal changes the
            // lookup even if the member name stays the same.
            return RC.GetStr("MIGRATION_TABLE_GLOBAL_DATA_DESC");
         }
      }

      /// <summary>
      /// From here the migration-table entries come in pairs: a base key, then the same key with
      /// _DESC appended. A new table entry that follows this shape needs two members placed next to
      /// each other.
      /// </summary>
      [NotNull]
      public static string MIGRATION_TABLE_GROUP_CODES
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_GROUP_CODES");
         }
      }

      /// <summary>
      /// The _DESC member sorts right after its base because the base name is a prefix of it. For
      /// example, MIGRATION_TABLE_GROUP_CODES is followed by MIGRATION_TABLE_GROUP_CODES_DESC.
      /// </summary>
      [NotNull]
      public static string MIGRATION_TABLE_GROUP_CODES_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_GROUP_CODES_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_INSTANCE_DATA
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_INSTANCE_DATA");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_INSTANCE_DATA_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_INSTANCE_DATA_DESC");
         }
      }

      /// <summary>
      /// Properties return a fresh value on each call, not a shared field, so callers can't alter
      /// what other callers get by changing a returned reference. Strings are immutable in .NET in
      /// any case.
      /// </summary>
      [NotNull]
      public static string MIGRATION_TABLE_INVENTORY_ITEMS
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_INVENTORY_ITEMS");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_INVENTORY_ITEMS_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_INVENTORY_ITEMS_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_LISTS
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_LISTS");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_LISTS_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_LISTS_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_MACROS
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_MACROS");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_MACROS_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_MACROS_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_MANUFACTURERS
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_MANUFACTURERS");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_MANUFACTURERS_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_MANUFACTURERS_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_MESSAGE_TEMPLATES
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_MESSAGE_TEMPLATES");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_MESSAGE_TEMPLATES_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_MESSAGE_TEMPLATES_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_MESSAGES
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_MESSAGES");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_MESSAGES_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_MESSAGES_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_MODEL_OPENING_STATEMENTS
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_MODEL_OPENING_STATEMENTS");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_MODEL_OPENING_STATEMENTS_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_MODEL_OPENING_STATEMENTS_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_NARRATIVE_SECTIONS
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_NARRATIVE_SECTIONS");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_NARRATIVE_SECTIONS_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_NARRATIVE_SECTIONS_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_NET_ADDRESS_GROUPS
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_NET_ADDRESS_GROUPS");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_NET_ADDRESS_GROUPS_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_NET_ADDRESS_GROUPS_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_POLICY_FORMS
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_POLICY_FORMS");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_POLICY_FORMS_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_POLICY_FORMS_DESC");
         }
      }

      /// <summary>
      /// PRICE_LIST_FILTERS comes before PRICE_LISTS because this file sorts the underscore before
      /// letters. A plain ordinal comparison would swap them, since 'S' is 0x53 and '_' is 0x5F.
      /// New members belong in the same underscore-first order.
      /// </summary>
      [NotNull]
      public static string MIGRATION_TABLE_PRICE_LIST_FILTERS
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_PRICE_LIST_FILTERS");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_PRICE_LIST_FILTERS_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_PRICE_LIST_FILTERS_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_PRICE_LISTS
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_PRICE_LISTS");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_PRICE_LISTS_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_PRICE_LISTS_DESC");
         }
      }

      /// <summary>
      /// PROCESS_ACTIVITIES precedes PROCESSES under the same underscore-first rule: after
      /// "PROCESS", '_' is placed ahead of 'E'.
      /// </summary>
      [NotNull]
      public static string MIGRATION_TABLE_PROCESS_ACTIVITIES
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_PROCESS_ACTIVITIES");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_PROCESS_ACTIVITIES_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_PROCESS_ACTIVITIES_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_PROCESSES
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_PROCESSES");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_PROCESSES_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_PROCESSES_DESC");
         }
      }

      /// <summary>
      /// PROFILE_DATA and PROFILE_LISTS each form their own base and _DESC pair. USER_PROFILE_DATA
      /// further down is a separate key with its own pair, even though the names overlap.
      /// </summary>
      [NotNull]
      public static string MIGRATION_TABLE_PROFILE_DATA
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_PROFILE_DATA");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_PROFILE_DATA_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_PROFILE_DATA_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_PROFILE_LISTS
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_PROFILE_LISTS");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_PROFILE_LISTS_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_PROFILE_LISTS_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_REGIONS
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_REGIONS");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_REGIONS_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_REGIONS_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_REMINDERS
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_REMINDERS");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_REMINDERS_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_REMINDERS_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_REPORTS
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_REPORTS");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_REPORTS_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_REPORTS_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_ROLES
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_ROLES");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_ROLES_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_ROLES_DESC");
         }
      }

      /// <summary>
      /// Each getter is a single expression with no branching. What a caller sees for a key that
      /// RC.GetStr cannot resolve depends entirely on RC.GetStr.
      /// </summary>
      [NotNull]
      public static string MIGRATION_TABLE_SECURITY_MASTER
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_SECURITY_MASTER");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_SECURITY_MASTER_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_SECURITY_MASTER_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_SKETCH_TEMPLATES
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_SKETCH_TEMPLATES");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_SKETCH_TEMPLATES_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_SKETCH_TEMPLATES_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_SMART_OBJECTS
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_SMART_OBJECTS");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_SMART_OBJECTS_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_SMART_OBJECTS_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_SYSTEM_SETTINGS
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_SYSTEM_SETTINGS");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_SYSTEM_SETTINGS_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_SYSTEM_SETTINGS_DESC");
         }
      }

      /// <summary>
      /// SYSTEM_SETTINGS has a third variant, _PLURAL, beside its base and _DESC members. No other
      /// migration-table entry here has one. It sorts after _DESC because 'D' comes before 'P'.
      /// </summary>
      [NotNull]
      public static string MIGRATION_TABLE_SYSTEM_SETTINGS_PLURAL
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_SYSTEM_SETTINGS_PLURAL");
         }
      }

      /// <summary>
      /// USER_DATA, USER_PROFILE_DATA and USER_ROLES all sort before USERS, because the '_' after
      /// USER is ordered ahead of the 'S'.
      /// </summary>
      [NotNull]
      public static string MIGRATION_TABLE_USER_DATA
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_USER_DATA");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_USER_DATA_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_USER_DATA_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_USER_PROFILE_DATA
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_USER_PROFILE_DATA");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_USER_PROFILE_DATA_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_USER_PROFILE_DATA_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_USER_ROLES
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_USER_ROLES");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_USER_ROLES_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_USER_ROLES_DESC");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_USERS
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_USERS");
         }
      }

      [NotNull]
      public static string MIGRATION_TABLE_USERS_DESC
      {
         get
         {
            return RC.GetStr("MIGRATION_TABLE_USERS_DESC");
         }
      }

      /// <summary>
      /// This is the first method form. Unlike the properties, it takes an argument, so call sites
      /// need parentheses and a value. Because the parameter is typed object, a value-type argument
      /// such as an int is boxed at the call.
      /// </summary>
      [NotNull]
      public static string MIL_FEATURE_COMPARISON(
         [NotNull]
         object                 arg0)
      {
         // The key comes first and arg0 follows it in the RC.GetStr call. The [NotNull] on arg0
         // only declares intent: a null passed by a caller reaches RC.GetStr unchanged.
         return RC.GetStr("MIL_FEATURE_COMPARISON",
            arg0);
      }

      /// <summary>
      /// The shape is the same as MIL_FEATURE_COMPARISON: one object argument forwarded after its
      /// own literal key. The two methods share nothing except the call to RC.GetStr.
      /// </summary>
      [NotNull]
      public static string MIL_UPDATE_ASK_REPRICE(
         [NotNull]
         object                 arg0)
      {
         return RC.GetStr("MIL_UPDATE_ASK_REPRICE",
            arg0);
      }

      /// <summary>
      /// MILESTONE_PERCENT_COMLETE sorts after both MIL_ methods because '_' is ordered ahead of
      /// 'E'. The key literal is spelled exactly like the member name, so renaming one without the
      /// other splits name and lookup.
      /// </summary>
      [NotNull]
      public static string MILESTONE_PERCENT_COMLETE
      {
         get
         {
            return RC.GetStr("MILESTONE_PERCENT_COMLETE");
         }
      }

      [NotNull]
      public static string MILESTONE_WARNINGS_INSTRUCTIONS
      {
         get
         {
            return RC.GetStr("MILESTONE_WARNINGS_INSTRUCTIONS");
         }
      }

      [NotNull]
      public static string MISC
      {
         get
         {
            return RC.GetStr("MISC");
         }
      }

      /// <summary>
      /// Six MISSING_..._MODULE properties differ only in their middle segment. Each is a separate
      /// key, so adding another module message means adding its own property with its own literal.
      /// </summary>
      [NotNull]
      public static string MISSING_AB_MODULE
      {
         get
         {
            return RC.GetStr("MISSING_AB_MODULE");
         }
      }

      [NotNull]
      public static string MISSING_AGR_MODULE
      {
         get
         {
            return RC.GetStr("MISSING_AGR_MODULE");
         }
      }

      [NotNull]
      public static string MISSING_BWI_MODULE
      {
         get
         {
            return RC.GetStr("MISSING_BWI_MODULE");
         }
      }

      [NotNull]
      public static string MISSING_CLAIM_NUMBER
      {
         get
         {
            return RC.GetStr("MISSING_CLAIM_NUMBER");
         }
      }

      [NotNull]
      public static string MISSING_CMC_MODULE
      {
         get
         {
            return RC.GetStr("MISSING_CMC_MODULE");
         }
      }

      [NotNull]
      public static string MISSING_MH_MODULE
      {
         get
         {
            return RC.GetStr("MISSING_MH_MODULE");
         }
      }

      [NotNull]
      public static string MISSING_PROJECT_CODE
      {
         get
         {
            return RC.GetStr("MISSING_PROJECT_CODE");
         }
      }

      [NotNull]
      public static string MISSING_RES_MODULE
      {
         get
         {
            return RC.GetStr("MISSING_RES_MODULE");
         }
      }

      /// <summary>
      /// MISSING_WALL_TYPE is a method, not a property, because it takes an argument. Turning an
      /// entry from one form into the other changes every call site between X and X(value).
      /// </summary>
      [NotNull]
      public static string MISSING_WALL_TYPE(
         [NotNull]
         object                 arg0)
      {
         return RC.GetStr("MISSING_WALL_TYPE",
            arg0);
      }

      /// <summary>
      /// The two MM_TAXES entries share the prefix MM_TAXES_OP_REPAIRED_. The _OPTION member comes
      /// first because 'O' sorts before 'P' in _PWI_OPTION.
      /// </summary>
      [NotNull]
      public static string MM_TAXES_OP_REPAIRED_OPTION
      {
         get
         {
            return RC.GetStr("MM_TAXES_OP_REPAIRED_OPTION");
         }
      }

      [NotNull]
      public static string MM_TAXES_OP_REPAIRED_PWI_OPTION
      {
         get
         {
            return RC.GetStr("MM_TAXES_OP_REPAIRED_PWI_OPTION");
         }
      }

      /// <summary>
      /// The MOBILE_ entries below are plain property lookups, like the rest. Their names suggest
      /// error and status texts, but each getter does nothing beyond passing its literal key to
      /// RC.GetStr.
      /// </summary>
      [NotNull]
      public static string MOBILE_ACCOUNT_IN_USE
      {
         get
         {
            return RC.GetStr("MOBILE_ACCOUNT_IN_USE");
         }
      }

      [NotNull]
      public static string MOBILE_ALREADY_REGISTERED
      {
         get
         {
            return RC.GetStr("MOBILE_ALREADY_REGISTERED");
         }
      }

      [NotNull]
      public static string MOBILE_ASSIGNMENT_NOT_FOUND
      {
         get
         {
            return RC.GetStr("MOBILE_ASSIGNMENT_NOT_FOUND");
         }
      }

      [NotNull]
      public static string MOBILE_COULD_NOT_CONNECT
      {
         get
         {
            return RC.GetStr("MOBILE_COULD_NOT_CONNECT");
         }
      }

      [NotNull]
      public static string MOBILE_EST_DATA_CLONE_ERROR
      {
         get
         {
            return RC.GetStr("MOBILE_EST_DATA_CLONE_ERROR");
         }
      }

      [NotNull]
      public static string MOBILE_FAILED_LOAD_CITY_STATE
      {
         get
         {
            return RC.GetStr("MOBILE_FAILED_LOAD_CITY_STATE");
         }
      }

      [NotNull]
      public static string MOBILE_GLOBAL
      {
         get
         {
            return RC.GetStr("MOBILE_GLOBAL");
         }
      }

      [NotNull]
      public static string MOBILE_HOME_WORKSHEET
      {
         get
         {
            return RC.GetStr("MOBILE_HOME_WORKSHEET");
         }
      }

      /// <summary>
      /// MOBILE_INSTALL_DOES_NOT_EXIST sorts before MOBILE_INSTANCE_LOCKED because, after "INSTA",
      /// 'L' precedes 'N'.
      /// </summary>
      [NotNull]
      public static string MOBILE_INSTALL_DOES_NOT_EXIST
      {
         get
         {
            return RC.GetStr("MOBILE_INSTALL_DOES_NOT_EXIST");
         }
      }

      [NotNull]
      public static string MOBILE_INSTANCE_LOCKED
      {
         get
         {
            return RC.GetStr("MOBILE_INSTANCE_LOCKED");
         }
      }

      [NotNull]
      public static string MOBILE_INTERNAL_LOAD_PROJECT_ERROR
      {
         get
         {
            return RC.GetStr("MOBILE_INTERNAL_LOAD_PROJECT_ERROR");
         }
      }

      [NotNull]
      public static string MOBILE_INVALID_AUTHENTICATION
      {
         get
         {
            return RC.GetStr("MOBILE_INVALID_AUTHENTICATION");
         }
      }

      [NotNull]
      public static string MOBILE_INVALID_USER_OR_PASSWORD
      {
         get
         {
            return RC.GetStr("MOBILE_INVALID_USER_OR_PASSWORD");
         }
      }

      [NotNull]
      public static string MOBILE_KEYCODE_ALREADY_EXISTS
      {
         get
         {
            return RC.GetStr("MOBILE_KEYCODE_ALREADY_EXISTS");
         }
      }

      [NotNull]
      public static string MOBILE_KEYCODE_INVALID
      {
         get
         {
            return RC.GetStr("MOBILE_KEYCODE_INVALID");
         }
      }

      [NotNull]
      public static string MOBILE_LOCKED
      {
         get
         {
            return RC.GetStr("MOBILE_LOCKED");
         }
      }

      /// <summary>
      /// MOBILE_NO_INSTANCE and MOBILE_NO_MOBILE_CONFIGURATION come before MOBILE_NORTH_AMERICA,
      /// because the '_' after "NO" is ordered ahead of 'R'.
      /// </summary>
      [NotNull]
      public static string MOBILE_NO_INSTANCE
      {
         get
         {
            return RC.GetStr("MOBILE_NO_INSTANCE");
         }
      }

      [NotNull]
      public static string MOBILE_NO_MOBILE_CONFIGURATION
      {
         get
         {
            return RC.GetStr("MOBILE_NO_MOBILE_CONFIGURATION");
         }
      }

      [NotNull]
      public static string MOBILE_NORTH_AMERICA
      {
         get
         {
            return RC.GetStr("MOBILE_NORTH_AMERICA");
         }
      }

      [NotNull]
      public static string MOBILE_PLDOC_LOAD_FAILED
      {
         get
         {
            return RC.GetStr("MOBILE_PLDOC_LOAD_FAILED");
         }
      }

      [NotNull]
      public static string MOBILE_PROJ_ALREADY_EXISTS
      {
         get
         {
            return RC.GetStr("MOBILE_PROJ_ALREADY_EXISTS");
         }
      }

      [NotNull]
      public static string MOBILE_PROJ_NOT_FOUND
      {
         get
         {
            return RC.GetStr("MOBILE_PROJ_NOT_FOUND");
         }
      }

      [NotNull]
      public static string MOBILE_RETRIEVE_ASSIGNMENT_ERROR
      {
         get
         {
            return RC.GetStr("MOBILE_RETRIEVE_ASSIGNMENT_ERROR");
         }
      }

      [NotNull]
      public static string MOBILE_RETRIEVE_INSTANCE_ERROR
      {
         get
         {
            return RC.GetStr("MOBILE_RETRIEVE_INSTANCE_ERROR");
         }
      }

      /// <summary>
      /// This method forwards three object arguments in the order arg0, arg1, arg2. Swapping two
      /// values at a call site swaps their positions in the RC.GetStr call, and nothing here checks
      /// them.
      /// </summary>
      [NotNull]
      public static string MOBILE_SUBSCRIPTION_EXPIRED(
         [NotNull]
         object                 arg0,
         [NotNull]
         object                 arg1,
         [NotNull]
         object                 arg2)
      {
         // RC.GetStr receives four values here: the key, then the three arguments. A call with
         // fewer arguments won't compile, because no overload with fewer parameters is declared in
         // this class.
         return RC.GetStr("MOBILE_SUBSCRIPTION_EXPIRED",
            arg0,
            arg1,
            arg2);
      }

      [NotNull]
      public static string MOBILE_SUITE_IDS_ERROR
      {
         get
         {
            return RC.GetStr("MOBILE_SUITE_IDS_ERROR");
         }
      }

      [NotNull]
      public static string MOBILE_USER_ALREADY_EXISTS
      {
         get
         {
            return RC.GetStr("MOBILE_USER_ALREADY_EXISTS");
         }
      }

      [NotNull]
      public static string MOBILE_USER_DOES_NOT_EXIST
      {
         get
         {
            return RC.GetStr("MOBILE_USER_DOES_NOT_EXIST");
         }
      }

      [NotNull]
      public static string MOBILE_XN_CONNECT_FAILED
      {
         get
         {
            return RC.GetStr("MOBILE_XN_CONNECT_FAILED");
         }
      }

      /// <summary>
      /// This is the only member whose key differs from its name. C# identifiers can't contain
      /// braces, so the name uses a bare 0 while the literal below keeps {0}. Searching for the key
      /// text by member name won't find it.
      /// </summary>
      [NotNull]
      public static string MODEL_NUMBER_0_IS_CURRENTLY_UNAVAILABLE_AND_HAS_BEEN_PRICED_WITH_AN_EQUIVALENT_OR_BETTER_ITEM(
         [NotNull]
         object                 arg0)
      {
         // In a regular string literal the braces of {0} need no escaping. Turning this into an
         // interpolated $"..." string would make the compiler treat {0} as an expression and
         // change the key.
         return RC.GetStr("MODEL_NUMBER_{0}_IS_CURRENTLY_UNAVAILABLE_AND_HAS_BEEN_PRICED_WITH_AN_EQUIVALENT_OR_BETTER_ITEM",
            arg0);
      }

      [NotNull]
      public static string MODEL_STATEMENT_SL
      {
         get
         {
            return RC.GetStr("MODEL_STATEMENT_SL");
         }
      }

      /// <summary>
      /// MODIFIED sorts before MODIFIED_BITUMEN because it is a prefix of it. The two are separate
      /// keys, though, and share nothing at run time.
      /// </summary>
      [NotNull]
      public static string MODIFIED
      {
         get
         {
            return RC.GetStr("MODIFIED");
         }
      }

      [NotNull]
      public static string MODIFIED_BITUMEN
      {
         get
         {
            return RC.GetStr("MODIFIED_BITUMEN");
         }
      }

      [NotNull]
      public static string MODIFY_COV_OLD_TOL_MSG
      {
         get
         {
            return RC.GetStr("MODIFY_COV_OLD_TOL_MSG");
         }
      }

      [NotNull]
      public static string MODIFY_LI_TAGS_MENU
      {
         get
         {
            return RC.GetStr("MODIFY_LI_TAGS_MENU");
         }
      }

      [NotNull]
      public static string MODULES_MENU
      {
         get
         {
            return RC.GetStr("MODULES_MENU");
         }
      }

      /// <summary>
      /// MONDAY is a standalone property. Its neighbours MONOLITHIC_SLAB and MONTH_VIEW are
      /// unrelated keys that sort next to it only by name.
      /// </summary>
      [NotNull]
      public static string MONDAY
      {
         get
         {
            return RC.GetStr("MONDAY");
         }
      }

      [NotNull]
      public static string MONOLITHIC_SLAB
      {
         get
         {
            return RC.GetStr("MONOLITHIC_SLAB");
         }
      }

      /// <summary>
      /// The twelve MONTH_ABBREV_ properties are in name order, not calendar order, so APRIL comes
      /// first and SEPTEMBER last. Code that builds a month sequence must name each property in
      /// calendar order rather than rely on declaration order.
      /// </summary>
      [NotNull]
      public static string MONTH_ABBREV_APRIL
      {
         get
         {
            return RC.GetStr("MONTH_ABBREV_APRIL");
         }
      }

      [NotNull]
      public static string MONTH_ABBREV_AUGUST
      {
         get
         {
            return RC.GetStr("MONTH_ABBREV_AUGUST");
         }
      }

      [NotNull]
      public static string MONTH_ABBREV_DECEMBER
      {
         get
         {
            return RC.GetStr("MONTH_ABBREV_DECEMBER");
         }
      }

      [NotNull]
      public static string MONTH_ABBREV_FEBRUARY
      {
         get
         {
            return RC.GetStr("MONTH_ABBREV_FEBRUARY");
         }
      }

      /// <summary>
      /// JANUARY is the fifth of the twelve by name, after APRIL, AUGUST, DECEMBER and FEBRUARY,
      /// which is why it appears here and not at the top of the group.
      /// </summary>
      [NotNull]
      public static string MONTH_ABBREV_JANUARY
      {
         get
         {
            return RC.GetStr("MONTH_ABBREV_JANUARY");
         }
      }

      [NotNull]
      public static string MONTH_ABBREV_JULY
      {
         get
         {
            return RC.GetStr("MONTH_ABBREV_JULY");
         }
      }

      [NotNull]
      public static string MONTH_ABBREV_JUNE
      {
         get
         {
            return RC.GetStr("MONTH_ABBREV_JUNE");
         }
      }

      [NotNull]
      public static string MONTH_ABBREV_MARCH
      {
         get
         {
            return RC.GetStr("MONTH_ABBREV_MARCH");
         }
      }

      [NotNull]
      public static string MONTH_ABBREV_MAY
      {
         get
         {
            return RC.GetStr("MONTH_ABBREV_MAY");
         }
      }

      [NotNull]
      public static string MONTH_ABBREV_NOVEMBER
      {
         get
         {
            return RC.GetStr("MONTH_ABBREV_NOVEMBER");
         }
      }

      [NotNull]
      public static string MONTH_ABBREV_OCTOBER
      {
         get
         {
            return RC.GetStr("MONTH_ABBREV_OCTOBER");
         }
      }

      [NotNull]
      public static string MONTH_ABBREV_SEPTEMBER
      {
         get
         {
            return RC.GetStr("MONTH_ABBREV_SEPTEMBER");
         }
      }

      [NotNull]
      public static string MONTH_VIEW
      {
         get
         {
            return RC.GetStr("MONTH_VIEW");
         }
      }

      /// <summary>
      /// The digits are part of both the member name and the key literal. Changing the number in
      /// the name alone leaves the lookup key unchanged.
      /// </summary>
      [NotNull]
      public static string MORE_THAN_20000
      {
         get
         {
            return RC.GetStr("MORE_THAN_20000");
         }
      }

      /// <summary>
      /// The two MORTGAGEE_ properties are independent keys. LOAN_NUMBER sorts ahead of MORTGAGEE
      /// because 'L' precedes 'M'.
      /// </summary>
      [NotNull]
      public static string MORTGAGEE_LOAN_NUMBER
      {
         get
         {
            return RC.GetStr("MORTGAGEE_LOAN_NUMBER");
         }
      }

      [NotNull]
      public static string MORTGAGEE_MORTGAGEE
      {
         get
         {
            return RC.GetStr("MORTGAGEE_MORTGAGEE");
         }
      }

      [NotNull]
      public static string MOS_SL_NONE_ITEM
      {
         get
         {
            return RC.GetStr("MOS_SL_NONE_ITEM");
         }
      }

      /// <summary>
      /// MSG_EST_RENAMED_AS forwards three arguments in order after its key, like
      /// MOBILE_SUBSCRIPTION_EXPIRED. Callers must supply values in the same positions the key's
      /// text expects.
      /// </summary>
      [NotNull]
      public static string MSG_EST_RENAMED_AS(
         [NotNull]
         object                 arg0,
         [NotNull]
         object                 arg1,
         [NotNull]
         object                 arg2)
      {
         return RC.GetStr("MSG_EST_RENAMED_AS",
            arg0,
            arg1,
            arg2);
      }

      /// <summary>
      /// MULT and every MULT_ entry sort ahead of MULTIPLE_, because the '_' is ordered before the
      /// 'I' in MULTIPLE.
      /// </summary>
      [NotNull]
      public static string MULT
      {
         get
         {
            return RC.GetStr("MULT");
         }
      }

      [NotNull]
      public static string MULT_ADM_DOWNLOAD_BAD_FILE_MSG
      {
         get
         {
            return RC.GetStr("MULT_ADM_DOWNLOAD_BAD_FILE_MSG");
         }
      }

      [NotNull]
      public static string MULT_ADM_DOWNLOAD_BAD_FILE_TYPE_MSG
      {
         get
         {
            return RC.GetStr("MULT_ADM_DOWNLOAD_BAD_FILE_TYPE_MSG");
         }
      }

      [NotNull]
      public static string MULT_ITEMS
      {
         get
         {
            return RC.GetStr("MULT_ITEMS");
         }
      }

      [NotNull]
      public static string MULT_PROFILES
      {
         get
         {
            return RC.GetStr("MULT_PROFILES");
         }
      }

      [NotNull]
      public static string MULT_TO_MULT_UPGRADES
      {
         get
         {
            return RC.GetStr("MULT_TO_MULT_UPGRADES");
         }
      }

      /// <summary>
      /// The _SUM suffix lets this method sit beside the MULT_TO_MULT_UPGRADES property. C# rejects
      /// a property and a method with the same name in one class, so the two names must stay
      /// distinct.
      /// </summary>
      [NotNull]
      public static string MULT_TO_MULT_UPGRADES_SUM(
         [NotNull]
         object                 arg0)
      {
         return RC.GetStr("MULT_TO_MULT_UPGRADES_SUM",
            arg0);
      }

      /// <summary>
      /// The MULTIPLE_ entries are plain properties and sort among themselves by the letter after
      /// MULTIPLE_: CITIES, ITEMS, PROJECTS, REQUESTS.
      /// </summary>
      [NotNull]
      public static string MULTIPLE_CITIES
      {
         get
         {
            return RC.GetStr("MULTIPLE_CITIES");
         }
      }

      [NotNull]
      public static string MULTIPLE_ITEMS
      {
         get
         {
            return RC.GetStr("MULTIPLE_ITEMS");
         }
      }

      [NotNull]
      public static string MULTIPLE_PROJECTS_MATCH
      {
         get
         {
            return RC.GetStr("MULTIPLE_PROJECTS_MATCH");
         }
      }

      [NotNull]
      public static string MULTIPLE_REQUESTS_CREATED
      {
         get
         {
            return RC.GetStr("MULTIPLE_REQUESTS_CREATED");
         }
      }

      /// <summary>
      /// MUST_SELECT_TO_PROCEED is last in name order here, so a new M entry sorting after it would
      /// go below this property.
      /// </summary>
      [NotNull]
      public static string MUST_SELECT_TO_PROCEED
      {
         get
         {
            return RC.GetStr("MUST_SELECT_TO_PROCEED");
         }
      }
   }
}
