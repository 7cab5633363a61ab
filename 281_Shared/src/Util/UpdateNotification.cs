/*
 * String names for update notification events; all fifteen values are distinct. Because these are
 * const fields, each value is copied into calling assemblies at compile time, so a change needs
 * those assemblies to be recompiled.
 */
namespace Shared.Util
{
    public static class UpdateNotification
    {
        public const string EVENT_GENERAL_ERROR = "Error";
        public const string EVENT_GENERAL_SUCCESS = "Success";
        public const string EVENT_DELETE_ESTIMATE_COMPLETE = "DeleteEstimateComplete";
        public const string EVENT_DELETE_INBOX_ASSIGNMENT_COMPLETE = "DeleteInboxAssignmentComplete";
        public const string EVENT_ACTION_QUEUED = "ActionQueued";
        public const string EVENT_PROJECT_COUNT_CHANGE = "ProjectCountChange";
        public const string EVENT_REFRESH = "Refresh";
        /// <summary>
        /// The value "CompleteFailed" differs from the constant name, so search for the value when
        /// tracing this event.
        /// </summary>
        public const string EVENT_COMPLETE_ESTIMATE_FAILED = "CompleteFailed";
        public const string EVENT_PROCESS_BEGIN = "ProcessBegin";
        public const string EVENT_PROCESS_END = "ProcessEnd";
        public const string EVENT_PROCESS_UPDATE = "ProcessUpdate";
        /// <summary>
        /// This and the next values use upper-case underscore style, unlike the values above.
        /// </summary>
        public const string EVENT_PROJECT_TOO_BIG_FOR_NON_WIFI = "PROJECT_TOO_BIG_FOR_NON_WIFI";
        public const string EVENT_PROJECT_CHECKED_OUT_CONFLICT = "PROJECT_CHECKED_OUT_CONFLICT";
        public const string EVENT_PROJECT_CHECKED_OUT_CONFLICT_AND_NOT_FOUND = "PROJECT_CHECKED_OUT_CONFLICT_AND_NOT_FOUND";
        public const string EVENT_PROJECT_RENAMED = "PROJECT_DUPLICATED";
    }
}
