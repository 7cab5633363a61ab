/*
 * Gives fixed string keys names as static members of RS. Each property getter passes its key
 * literal to RC.GetStr and returns that result unchanged. Each method builds a new object array
 * from its arguments, in parameter order, and passes it to RC.GetStr along with the key. Nothing
 * is stored or cached, so every read or call goes to RC.GetStr again and no member depends on
 * another having run first. The key text usually equals the member name, but a few keys contain
 * characters that C# identifiers cannot hold, so the name and key differ there.
 */
namespace Ixrerio.Data.Res {
  using Core.Sys;

  ///<summary>String Resources - convenient accessors to localized strings.</summary>
  public static partial class RS {

    /// <summary>
    /// There is no backing field, so the getter runs on every read. Two reads return whatever
    /// RC.GetStr gives at each moment. A caller that needs one stable value should read once and
    /// keep it.
    /// </summary>
    [NotNull]
    public static string ROUGH_RISERS {
      get {
        // Only the key is passed here. The argument-taking members further down pass an object
        // array as a second argument.
        return RC.GetStr("ROUGH_RISERS");
      }
    }

    /// <summary>
    /// [NotNull] is an annotation about the return value. The getter itself checks nothing and
    /// hands back RC.GetStr's result as it is.
    /// </summary>
    [NotNull]
    public static string ROUGH_TREADS {
      get {
        return RC.GetStr("ROUGH_TREADS");
      }
    }

    /// <summary>
    /// The key literal is the only link between a member and its text. Renaming the property while
    /// keeping the literal leaves behaviour unchanged. Editing the literal alone makes the same
    /// property read a different key.
    /// </summary>
    [NotNull]
    public static string RSP_BRAND {
      get {
        return RC.GetStr("RSP_BRAND");
      }
    }

    [NotNull]
    public static string RSP_CLEAR_FILTER {
      get {
        return RC.GetStr("RSP_CLEAR_FILTER");
      }
    }

    [NotNull]
    public static string RSP_COMPARE_SELECTED_ITEMS {
      get {
        return RC.GetStr("RSP_COMPARE_SELECTED_ITEMS");
      }
    }

    [NotNull]
    public static string RSP_FEATURES {
      get {
        return RC.GetStr("RSP_FEATURES");
      }
    }

    [NotNull]
    public static string RSP_ITEM_TYPE {
      get {
        return RC.GetStr("RSP_ITEM_TYPE");
      }
    }

    [NotNull]
    public static string RSP_MATCH_EXACT_BRAND {
      get {
        return RC.GetStr("RSP_MATCH_EXACT_BRAND");
      }
    }

    [NotNull]
    public static string RSP_MATCH_SIMILAR_BRANDS {
      get {
        return RC.GetStr("RSP_MATCH_SIMILAR_BRANDS");
      }
    }

    [NotNull]
    public static string RSP_MODEL_NUMBER {
      get {
        return RC.GetStr("RSP_MODEL_NUMBER");
      }
    }

    [NotNull]
    public static string RSP_MODEL_NUMBER_WATERMARK {
      get {
        return RC.GetStr("RSP_MODEL_NUMBER_WATERMARK");
      }
    }

    [NotNull]
    public static string RSP_MULTIPLE {
      get {
        return RC.GetStr("RSP_MULTIPLE");
      }
    }

    [NotNull]
    public static string RSP_NON_CONTENTS_ITEM {
      get {
        return RC.GetStr("RSP_NON_CONTENTS_ITEM");
      }
    }

    [NotNull]
    public static string RSP_PAREN_SELECT_PAREN {
      get {
        return RC.GetStr("RSP_PAREN_SELECT_PAREN");
      }
    }

    [NotNull]
    public static string RSP_PRICE {
      get {
        return RC.GetStr("RSP_PRICE");
      }
    }

    [NotNull]
    public static string RSP_PRICE_RANGES {
      get {
        return RC.GetStr("RSP_PRICE_RANGES");
      }
    }

    [NotNull]
    public static string RSP_SEARCH_BY_FEATURE_NOT_AVAILABLE {
      get {
        return RC.GetStr("RSP_SEARCH_BY_FEATURE_NOT_AVAILABLE");
      }
    }

    [NotNull]
    public static string RSP_SHOWING_CURRENT_REPLACEMENTS {
      get {
        return RC.GetStr("RSP_SHOWING_CURRENT_REPLACEMENTS");
      }
    }

    [NotNull]
    public static string RSP_TO {
      get {
        return RC.GetStr("RSP_TO");
      }
    }

    [NotNull]
    public static string RSP_VENDOR {
      get {
        return RC.GetStr("RSP_VENDOR");
      }
    }

    /// <summary>
    /// Declaration order has no effect on behaviour, because members are bound by name at compile
    /// time. This one can sit out of alphabetical sequence without changing anything.
    /// </summary>
    [NotNull]
    public static string RSP_SHOW_ONLY_ACTIVE_ITEMS {
      get {
        return RC.GetStr("RSP_SHOW_ONLY_ACTIVE_ITEMS");
      }
    }

    /// <summary>
    /// The key differs from the property name because it holds parentheses and a slash, which
    /// identifiers cannot. The name drops the parentheses and turns the slash into an underscore.
    /// The literal must be kept character for character, including its EDPM letter order, which is
    /// not the EPDM of the next member.
    /// </summary>
    [NotNull]
    public static string RUBBER_ROOFING_EDPM_W_GRAVEL {
      get {
        return RC.GetStr("RUBBER_ROOFING_(EDPM)_W/GRAVEL");
      }
    }

    /// <summary>
    /// The key again keeps parentheses that the name leaves out. Looking up the bare property name
    /// text would not give this key.
    /// </summary>
    [NotNull]
    public static string RUBBER_ROOFING_EPDM {
      get {
        return RC.GetStr("RUBBER_ROOFING_(EPDM)");
      }
    }

    [NotNull]
    public static string RUBY {
      get {
        return RC.GetStr("RUBY");
      }
    }

    [NotNull]
    public static string RUN {
      get {
        return RC.GetStr("RUN");
      }
    }

    [NotNull]
    public static string RUN_AUTOMATICALLY {
      get {
        return RC.GetStr("RUN_AUTOMATICALLY");
      }
    }

    [NotNull]
    public static string RUN_LABEL {
      get {
        return RC.GetStr("RUN_LABEL");
      }
    }

    [NotNull]
    public static string RUN_STAIRS {
      get {
        return RC.GetStr("RUN_STAIRS");
      }
    }

    /// <summary>
    /// Keys that take values are exposed as methods rather than properties. The single argument
    /// becomes element 0 of a new one-element object array passed with the key. A fresh array is
    /// allocated on each call, and the parameter's [NotNull] mark is an annotation only, since the
    /// body performs no check.
    /// </summary>
    [NotNull]
    public static string RUNNING_APPLICATION_RETURNED_ERROR(
      [NotNull]object arg0) {
      return RC.GetStr(
        "RUNNING_APPLICATION_RETURNED_ERROR",
        new object[] {
          arg0}); 
    }

    [NotNull]
    public static string SALES_TAX_INVALID_RESULT_NAME(
      [NotNull]object arg0) {
      return RC.GetStr(
        "SALES_TAX_INVALID_RESULT_NAME",
        new object[] {
          arg0}); 
    }

    /// <summary>
    /// This plain property sits between argument-taking methods with the same prefix. Whether a key
    /// needs values is decided member by member, not by its prefix.
    /// </summary>
    [NotNull]
    public static string SALES_TAX_JOB_TYPE_BOTH {
      get {
        return RC.GetStr("SALES_TAX_JOB_TYPE_BOTH");
      }
    }

    [NotNull]
    public static string SALV_RET_DLG_CURRENTLY(
      [NotNull]object arg0) {
      return RC.GetStr(
        "SALV_RET_DLG_CURRENTLY",
        new object[] {
          arg0}); 
    }

    /// <summary>
    /// Each SALV_TYPE_ member is an independent key, and nothing here groups them into a set or
    /// enumerates them. Code that lists every type must name each member itself.
    /// </summary>
    [NotNull]
    public static string SALV_TYPE_ABANDONED {
      get {
        return RC.GetStr("SALV_TYPE_ABANDONED");
      }
    }

    [NotNull]
    public static string SALV_TYPE_INSURED {
      get {
        return RC.GetStr("SALV_TYPE_INSURED");
      }
    }

    [NotNull]
    public static string SALV_TYPE_NONE {
      get {
        return RC.GetStr("SALV_TYPE_NONE");
      }
    }

    [NotNull]
    public static string SALV_TYPE_NOT_RESTORED {
      get {
        return RC.GetStr("SALV_TYPE_NOT_RESTORED");
      }
    }

    [NotNull]
    public static string SALV_TYPE_RESTORED {
      get {
        return RC.GetStr("SALV_TYPE_RESTORED");
      }
    }

    [NotNull]
    public static string SALV_TYPE_SALVOR {
      get {
        return RC.GetStr("SALV_TYPE_SALVOR");
      }
    }

    [NotNull]
    public static string SALVAGE_AMOUNT {
      get {
        return RC.GetStr("SALVAGE_AMOUNT");
      }
    }

    [NotNull]
    public static string SALVAGE_RETENTION_TITLE {
      get {
        return RC.GetStr("SALVAGE_RETENTION_TITLE");
      }
    }

    [NotNull]
    public static string SALVAGE_TYPE {
      get {
        return RC.GetStr("SALVAGE_TYPE");
      }
    }

    /// <summary>
    /// The literal and the name share the spelling REMANING. Editing only the literal would read a
    /// different key, while editing only the name would break callers but not the lookup.
    /// </summary>
    [NotNull]
    public static string SAME_ANSWER_FOR_ALL_REMANING_ITEMS {
      get {
        return RC.GetStr("SAME_ANSWER_FOR_ALL_REMANING_ITEMS");
      }
    }

    [NotNull]
    public static string SAMPLE_COLOR_IS_BLANK {
      get {
        return RC.GetStr("SAMPLE_COLOR_IS_BLANK");
      }
    }

    [NotNull]
    public static string SAMPLE_ESTIMATE_REPORT {
      get {
        return RC.GetStr("SAMPLE_ESTIMATE_REPORT");
      }
    }

    [NotNull]
    public static string SAMPLE_REQUIREMENTS {
      get {
        return RC.GetStr("SAMPLE_REQUIREMENTS");
      }
    }

    [NotNull]
    public static string SAMPLE_REQUIREMENTS_FLOORING {
      get {
        return RC.GetStr("SAMPLE_REQUIREMENTS_FLOORING");
      }
    }

    /// <summary>
    /// The numbered flooring entries 1 to 4 are four separate keys, not an indexed lookup. No
    /// member here takes an index, so a caller wanting the nth line has to pick the member
    /// directly.
    /// </summary>
    [NotNull]
    public static string SAMPLE_REQUIREMENTS_FLOORING_1 {
      get {
        return RC.GetStr("SAMPLE_REQUIREMENTS_FLOORING_1");
      }
    }

    [NotNull]
    public static string SAMPLE_REQUIREMENTS_FLOORING_2 {
      get {
        return RC.GetStr("SAMPLE_REQUIREMENTS_FLOORING_2");
      }
    }

    [NotNull]
    public static string SAMPLE_REQUIREMENTS_FLOORING_3 {
      get {
        return RC.GetStr("SAMPLE_REQUIREMENTS_FLOORING_3");
      }
    }

    [NotNull]
    public static string SAMPLE_REQUIREMENTS_FLOORING_4 {
      get {
        return RC.GetStr("SAMPLE_REQUIREMENTS_FLOORING_4");
      }
    }

    [NotNull]
    public static string SAMPLE_REQUIREMENTS_SIDING {
      get {
        return RC.GetStr("SAMPLE_REQUIREMENTS_SIDING");
      }
    }

    /// <summary>
    /// The siding series runs 1 to 3 while flooring runs 1 to 4. Adding another line means adding a
    /// new member with its own key literal.
    /// </summary>
    [NotNull]
    public static string SAMPLE_REQUIREMENTS_SIDING_1 {
      get {
        return RC.GetStr("SAMPLE_REQUIREMENTS_SIDING_1");
      }
    }

    [NotNull]
    public static string SAMPLE_REQUIREMENTS_SIDING_2 {
      get {
        return RC.GetStr("SAMPLE_REQUIREMENTS_SIDING_2");
      }
    }

    [NotNull]
    public static string SAMPLE_REQUIREMENTS_SIDING_3 {
      get {
        return RC.GetStr("SAMPLE_REQUIREMENTS_SIDING_3");
      }
    }

    [NotNull]
    public static string SAPPHIRE {
      get {
        return RC.GetStr("SAPPHIRE");
      }
    }

    /// <summary>
    /// The five values go into the array in parameter order. A call SAT_IMAGE_DESCRIPTION_CS(a, b,
    /// c, d, e) passes {a, b, c, d, e}, with a at index 0 and e at index 4. Swapping two arguments
    /// at a call site swaps their array positions, and nothing here detects that.
    /// </summary>
    [NotNull]
    public static string SAT_IMAGE_DESCRIPTION_CS(
      [NotNull]object arg0,
      [NotNull]object arg1,
      [NotNull]object arg2,
      [NotNull]object arg3,
      [NotNull]object arg4) {
      // Every parameter is typed object, so value types such as numbers are boxed when placed in
      // the array. Any type compiles at the call site.
      return RC.GetStr(
        "SAT_IMAGE_DESCRIPTION_CS",
        new object[] {
          arg0,
          arg1,
          arg2,
          arg3,
          arg4}); 
    }

    [NotNull]
    public static string SATURDAY {
      get {
        return RC.GetStr("SATURDAY");
      }
    }

    [NotNull]
    public static string SAVE_AND_CLOSE {
      get {
        return RC.GetStr("SAVE_AND_CLOSE");
      }
    }

    [NotNull]
    public static string SAVE_AND_EXIT {
      get {
        return RC.GetStr("SAVE_AND_EXIT");
      }
    }

    [NotNull]
    public static string SAVE_AND_SEND {
      get {
        return RC.GetStr("SAVE_AND_SEND");
      }
    }

    [NotNull]
    public static string SAVE_AS_ESTIMATE {
      get {
        return RC.GetStr("SAVE_AS_ESTIMATE");
      }
    }

    [NotNull]
    public static string SAVE_AS_TEMPLATE {
      get {
        return RC.GetStr("SAVE_AS_TEMPLATE");
      }
    }

    [NotNull]
    public static string SAVE_CHANGES_QUESTION {
      get {
        return RC.GetStr("SAVE_CHANGES_QUESTION");
      }
    }

    [NotNull]
    public static string SAVE_ERROR_OUT_OF_MEMORY {
      get {
        return RC.GetStr("SAVE_ERROR_OUT_OF_MEMORY");
      }
    }

    [NotNull]
    public static string SAVE_NOT_ALLOWED_DATA_IS_READ_ONLY {
      get {
        return RC.GetStr("SAVE_NOT_ALLOWED_DATA_IS_READ_ONLY");
      }
    }

    [NotNull]
    public static string SAVE_PROJ_FILTER {
      get {
        return RC.GetStr("SAVE_PROJ_FILTER");
      }
    }

    [NotNull]
    public static string SAVE_SNAPSHOT {
      get {
        return RC.GetStr("SAVE_SNAPSHOT");
      }
    }

    [NotNull]
    public static string SAVE_TRANSFER_RESULTS {
      get {
        return RC.GetStr("SAVE_TRANSFER_RESULTS");
      }
    }

    [NotNull]
    public static string SCEN_ADDED(
      [NotNull]object arg0) {
      return RC.GetStr(
        "SCEN_ADDED",
        new object[] {
          arg0}); 
    }

    [NotNull]
    public static string SCEN_REMOVED(
      [NotNull]object arg0) {
      return RC.GetStr(
        "SCEN_REMOVED",
        new object[] {
          arg0}); 
    }

    /// <summary>
    /// The blank line inside the parameter list has no effect. arg0 lands at index 0 and arg1 at
    /// index 1, following the declared order.
    /// </summary>
    [NotNull]
    public static string SCEN_REPLACES(

      [NotNull]object arg0,
      [NotNull]object arg1) {
      return RC.GetStr(
        "SCEN_REPLACES",
        new object[] {
          arg0,
          arg1}); 
    }

    /// <summary>
    /// The SCHED_ members mix properties and one-, two-argument methods under one prefix. Check the
    /// member's shape before swapping one for another at a call site.
    /// </summary>
    [NotNull]
    public static string SCHED_DATABASE_LOCKED {
      get {
        return RC.GetStr("SCHED_DATABASE_LOCKED");
      }
    }

    [NotNull]
    public static string SCHED_EVENT_ABORTED(
      [NotNull]object arg0) {
      return RC.GetStr(
        "SCHED_EVENT_ABORTED",
        new object[] {
          arg0}); 
    }

    [NotNull]
    public static string SCHED_EVENT_ARC_ENDED {
      get {
        return RC.GetStr("SCHED_EVENT_ARC_ENDED");
      }
    }

    [NotNull]
    public static string SCHED_EVENT_ARC_EST_DELETE_FAILED {
      get {
        return RC.GetStr("SCHED_EVENT_ARC_EST_DELETE_FAILED");
      }
    }

    [NotNull]
    public static string SCHED_EVENT_ARC_EST_DELETED(
      [NotNull]object arg0) {
      return RC.GetStr(
        "SCHED_EVENT_ARC_EST_DELETED",
        new object[] {
          arg0}); 
    }

    [NotNull]
    public static string SCHED_EVENT_ARC_STARTED {
      get {
        return RC.GetStr("SCHED_EVENT_ARC_STARTED");
      }
    }

    [NotNull]
    public static string SCHED_EVENT_BEGIN_IN {
      get {
        return RC.GetStr("SCHED_EVENT_BEGIN_IN");
      }
    }

    [NotNull]
    public static string SCHED_EVENT_CONFIGURE {
      get {
        return RC.GetStr("SCHED_EVENT_CONFIGURE");
      }
    }

    [NotNull]
    public static string SCHED_EVENT_CONFLICT {
      get {
        return RC.GetStr("SCHED_EVENT_CONFLICT");
      }
    }

    [NotNull]
    public static string SCHED_EVENT_DEL_ENDED {
      get {
        return RC.GetStr("SCHED_EVENT_DEL_ENDED");
      }
    }

    [NotNull]
    public static string SCHED_EVENT_DEL_STARTED {
      get {
        return RC.GetStr("SCHED_EVENT_DEL_STARTED");
      }
    }

    [NotNull]
    public static string SCHED_EVENT_END_IN {
      get {
        return RC.GetStr("SCHED_EVENT_END_IN");
      }
    }

    [NotNull]
    public static string SCHED_EVENT_EST_ARCHIVED(
      [NotNull]object arg0) {
      return RC.GetStr(
        "SCHED_EVENT_EST_ARCHIVED",
        new object[] {
          arg0}); 
    }

    [NotNull]
    public static string SCHED_EVENT_EST_ARCHIVED_FAILED {
      get {
        return RC.GetStr("SCHED_EVENT_EST_ARCHIVED_FAILED");
      }
    }

    /// <summary>
    /// A count passed here, such as 12, is boxed into the array as an object. The method does no
    /// range or sign check, so zero or a negative number is forwarded as given.
    /// </summary>
    [NotNull]
    public static string SCHED_EVENT_EST_DOWNLOADED_COUNT(
      [NotNull]object arg0) {
      return RC.GetStr(
        "SCHED_EVENT_EST_DOWNLOADED_COUNT",
        new object[] {
          arg0}); 
    }

    [NotNull]
    public static string SCHED_EVENT_LIMITED_TO {
      get {
        return RC.GetStr("SCHED_EVENT_LIMITED_TO");
      }
    }

    [NotNull]
    public static string SCHED_EVENT_PL_BACKUP_ENDED {
      get {
        return RC.GetStr("SCHED_EVENT_PL_BACKUP_ENDED");
      }
    }

    /// <summary>
    /// Two values are forwarded, arg0 at index 0 and arg1 at index 1. Passing them in reverse order
    /// compiles and runs, but hands RC.GetStr the swapped array.
    /// </summary>
    [NotNull]
    public static string SCHED_EVENT_PL_BACKUP_FAILED(

      [NotNull]object arg0,
      [NotNull]object arg1) {
      return RC.GetStr(
        "SCHED_EVENT_PL_BACKUP_FAILED",
        new object[] {
          arg0,
          arg1}); 
    }

    [NotNull]
    public static string SCHED_EVENT_PL_BACKUP_STARTED {
      get {
        return RC.GetStr("SCHED_EVENT_PL_BACKUP_STARTED");
      }
    }

    /// <summary>
    /// The literal and the name share the spelling BACKUPED, so they must be changed together or
    /// not at all.
    /// </summary>
    [NotNull]
    public static string SCHED_EVENT_PL_BACKUPED(
      [NotNull]object arg0) {
      return RC.GetStr(
        "SCHED_EVENT_PL_BACKUPED",
        new object[] {
          arg0}); 
    }

    [NotNull]
    public static string SCHED_EVENT_PL_DOWNLOADED_COUNT(
      [NotNull]object arg0) {
      return RC.GetStr(
        "SCHED_EVENT_PL_DOWNLOADED_COUNT",
        new object[] {
          arg0}); 
    }

    [NotNull]
    public static string SCHED_EVENT_PL_IN_USE(
      [NotNull]object arg0) {
      return RC.GetStr(
        "SCHED_EVENT_PL_IN_USE",
        new object[] {
          arg0}); 
    }

    [NotNull]
    public static string SCHED_EVENT_PROGRAM_LOADED {
      get {
        return RC.GetStr("SCHED_EVENT_PROGRAM_LOADED");
      }
    }

    [NotNull]
    public static string SCHED_EVENT_SKIPPED(
      [NotNull]object arg0) {
      return RC.GetStr(
        "SCHED_EVENT_SKIPPED",
        new object[] {
          arg0}); 
    }

    [NotNull]
    public static string SCHED_EVENT_STOP_PENDING {
      get {
        return RC.GetStr("SCHED_EVENT_STOP_PENDING");
      }
    }

    [NotNull]
    public static string SCHED_EXCEPTION_ITEM(
      [NotNull]object arg0) {
      return RC.GetStr(
        "SCHED_EXCEPTION_ITEM",
        new object[] {
          arg0}); 
    }

    [NotNull]
    public static string SCHED_EXECUTE_CURRENT_EVENT {
      get {
        return RC.GetStr("SCHED_EXECUTE_CURRENT_EVENT");
      }
    }

    [NotNull]
    public static string SCHED_LOG_DETAIL {
      get {
        return RC.GetStr("SCHED_LOG_DETAIL");
      }
    }

    [NotNull]
    public static string SCHED_LOG_PARTIAL {
      get {
        return RC.GetStr("SCHED_LOG_PARTIAL");
      }
    }

    [NotNull]
    public static string SCHED_LOG_SUM {
      get {
        return RC.GetStr("SCHED_LOG_SUM");
      }
    }

    [NotNull]
    public static string SCHED_RUN_FROM_IXRERIO {
      get {
        return RC.GetStr("SCHED_RUN_FROM_IXRERIO");
      }
    }

    [NotNull]
    public static string SCHED_SERVER {
      get {
        return RC.GetStr("SCHED_SERVER");
      }
    }

    [NotNull]
    public static string SCHED_SERVER_EXIT {
      get {
        return RC.GetStr("SCHED_SERVER_EXIT");
      }
    }

    [NotNull]
    public static string SCHED_SERVER_NOT_CONNECTED {
      get {
        return RC.GetStr("SCHED_SERVER_NOT_CONNECTED");
      }
    }

    [NotNull]
    public static string SCHED_TIME_ELAPSED {
      get {
        return RC.GetStr("SCHED_TIME_ELAPSED");
      }
    }

    [NotNull]
    public static string SCHED_WAIT_FOR_NEXT_EVENT {
      get {
        return RC.GetStr("SCHED_WAIT_FOR_NEXT_EVENT");
      }
    }

    [NotNull]
    public static string SCHEDULE_DATA_INVALID {
      get {
        return RC.GetStr("SCHEDULE_DATA_INVALID");
      }
    }

    [NotNull]
    public static string SCHEDULE_DATA_TRANSFER_BACKUP {
      get {
        return RC.GetStr("SCHEDULE_DATA_TRANSFER_BACKUP");
      }
    }

    /// <summary>
    /// Like the other two-argument members, this builds a two-element array in declared order on
    /// every call.
    /// </summary>
    [NotNull]
    public static string SCHEDULE_LIST_PRINT_TITLE(

      [NotNull]object arg0,
      [NotNull]object arg1) {
      return RC.GetStr(
        "SCHEDULE_LIST_PRINT_TITLE",
        new object[] {
          arg0,
          arg1}); 
    }

    [NotNull]
    public static string SCHEDULE_NAME {
      get {
        return RC.GetStr("SCHEDULE_NAME");
      }
    }

    [NotNull]
    public static string SCHEDULE_RESOURCE_IN_USE {
      get {
        return RC.GetStr("SCHEDULE_RESOURCE_IN_USE");
      }
    }

    [NotNull]
    public static string SCHEDULE_RESOURCE_IN_USE_NO_VIEW {
      get {
        return RC.GetStr("SCHEDULE_RESOURCE_IN_USE_NO_VIEW");
      }
    }

    [NotNull]
    public static string SCOPE_MACRO_MSG {
      get {
        return RC.GetStr("SCOPE_MACRO_MSG");
      }
    }

    [NotNull]
    public static string SCOPE_TOILET {
      get {
        return RC.GetStr("SCOPE_TOILET");
      }
    }

    [NotNull]
    public static string SDCP_FORM {
      get {
        return RC.GetStr("SDCP_FORM");
      }
    }

    [NotNull]
    public static string SDCP_NAME {
      get {
        return RC.GetStr("SDCP_NAME");
      }
    }

    /// <summary>
    /// The key literal contains braces, "SEARCH_{0}", which an identifier cannot, so the name uses
    /// a plain 0. The braces belong to the key text itself and are passed unchanged as the first
    /// argument. The trailing 0 in the name is not a parameter count.
    /// </summary>
    [NotNull]
    public static string SEARCH_0(
      [NotNull]object arg0) {
      return RC.GetStr(
        "SEARCH_{0}",
        new object[] {
          arg0}); 
    }

    [NotNull]
    public static string SEARCH_CONNECT_FAILURE {
      get {
        return RC.GetStr("SEARCH_CONNECT_FAILURE");
      }
    }

    [NotNull]
    public static string SEARCH_ERROR {
      get {
        return RC.GetStr("SEARCH_ERROR");
      }
    }

    [NotNull]
    public static string SEARCH_FEEDBACK_EMPTY_TEXT {
      get {
        return RC.GetStr("SEARCH_FEEDBACK_EMPTY_TEXT");
      }
    }

    [NotNull]
    public static string SEARCH_FOR(
      [NotNull]object arg0) {
      return RC.GetStr(
        "SEARCH_FOR",
        new object[] {
          arg0}); 
    }

    [NotNull]
    public static string SEARCH_LOCAL(
      [NotNull]object arg0) {
      return RC.GetStr(
        "SEARCH_LOCAL",
        new object[] {
          arg0}); 
    }

    [NotNull]
    public static string SEARCH_ONLINE {
      get {
        return RC.GetStr("SEARCH_ONLINE");
      }
    }

    [NotNull]
    public static string SEARCH_PAD {
      get {
        return RC.GetStr("SEARCH_PAD");
      }
    }

    [NotNull]
    public static string SEARCH_TIPS {
      get {
        return RC.GetStr("SEARCH_TIPS");
      }
    }

    /// <summary>
    /// Unlike SEARCH_0, this key ends in a plain _0 with no braces and matches the member name
    /// exactly. A numeric suffix on a name therefore says nothing certain about how its key is
    /// written.
    /// </summary>
    [NotNull]
    public static string SEARCH_XACTCONTENTS_0(
      [NotNull]object arg0) {
      return RC.GetStr(
        "SEARCH_XACTCONTENTS_0",
        new object[] {
          arg0}); 
    }

    [NotNull]
    public static string SEARCHING_IS_DISABLED_IN_READONLY_ESTIMATE {
      get {
        return RC.GetStr("SEARCHING_IS_DISABLED_IN_READONLY_ESTIMATE");
      }
    }

    [NotNull]
    public static string SECOND {
      get {
        return RC.GetStr("SECOND");
      }
    }

    [NotNull]
    public static string SECOND_TIE_IN_ROOF_LABEL {
      get {
        return RC.GetStr("SECOND_TIE_IN_ROOF_LABEL");
      }
    }

    [NotNull]
    public static string SECOND_YEAR {
      get {
        return RC.GetStr("SECOND_YEAR");
      }
    }

    [NotNull]
    public static string SECURITY_GROUP_NOT_VALID(
      [NotNull]object arg0) {
      return RC.GetStr(
        "SECURITY_GROUP_NOT_VALID",
        new object[] {
          arg0}); 
    }

    [NotNull]
    public static string SEGMENTS {
      get {
        return RC.GetStr("SEGMENTS");
      }
    }

    [NotNull]
    public static string SEGMENTS_LABEL {
      get {
        return RC.GetStr("SEGMENTS_LABEL");
      }
    }

    [NotNull]
    public static string SEL_COL {
      get {
        return RC.GetStr("SEL_COL");
      }
    }

    [NotNull]
    public static string SELECT_A_GROUPING {
      get {
        return RC.GetStr("SELECT_A_GROUPING");
      }
    }

    [NotNull]
    public static string SELECT_A_PL_AREA_REQUEST {
      get {
        return RC.GetStr("SELECT_A_PL_AREA_REQUEST");
      }
    }

    [NotNull]
    public static string SELECT_AERIAL_SKETCH_ESTIMATE {
      get {
        return RC.GetStr("SELECT_AERIAL_SKETCH_ESTIMATE");
      }
    }

    [NotNull]
    public static string SELECT_CATEGORY {
      get {
        return RC.GetStr("SELECT_CATEGORY");
      }
    }

    [NotNull]
    public static string SELECT_ITEM {
      get {
        return RC.GetStr("SELECT_ITEM");
      }
    }

    [NotNull]
    public static string SELECT_ITEMS {
      get {
        return RC.GetStr("SELECT_ITEMS");
      }
    }

    [NotNull]
    public static string SELECT_PL_CITY {
      get {
        return RC.GetStr("SELECT_PL_CITY");
      }
    }

    [NotNull]
    public static string SELECT_PL_COUNTRY {
      get {
        return RC.GetStr("SELECT_PL_COUNTRY");
      }
    }

    [NotNull]
    public static string SELECT_PL_GROUP {
      get {
        return RC.GetStr("SELECT_PL_GROUP");
      }
    }

    [NotNull]
    public static string SELECT_PL_STATE_PROVINCE {
      get {
        return RC.GetStr("SELECT_PL_STATE_PROVINCE");
      }
    }

    [NotNull]
    public static string SELECT_PL_ZIP_POSTAL_CODE {
      get {
        return RC.GetStr("SELECT_PL_ZIP_POSTAL_CODE");
      }
    }

    /// <summary>
    /// SINGLE and MULT are separate keys and neither member takes a number. Choosing between them
    /// for, say, one project versus three is left to the caller.
    /// </summary>
    [NotNull]
    public static string SELECT_PROJECT_SINGLE {
      get {
        return RC.GetStr("SELECT_PROJECT_SINGLE");
      }
    }

    [NotNull]
    public static string SELECT_PROJECT_MULT {
      get {
        return RC.GetStr("SELECT_PROJECT_MULT");
      }
    }

    [NotNull]
    public static string SELECT_RECEIPT_IMAGE {
      get {
        return RC.GetStr("SELECT_RECEIPT_IMAGE");
      }
    }

    /// <summary>
    /// This key is distinct from SELECT_PL_STATE_PROVINCE above. The right one has to be chosen at
    /// the call site, because neither member falls back to the other.
    /// </summary>
    [NotNull]
    public static string SELECT_STATE {
      get {
        return RC.GetStr("SELECT_STATE");
      }
    }
  }
}
