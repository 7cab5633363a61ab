/*
 * String-keyed bag of untyped values and the type of WebServiceResponse.Extras. The constants are
 * the shared key names for query parameters, update objects and queue, report, profile, project,
 * price list and stamp values, the error code and the continue and retry flags.
 */
using System.Collections.Generic;

namespace Shared
{
    public class ExtrasHolder : Dictionary<string, object>
    {
        public const string EXTRA_QUERY_PARAMS_KEY = "QueryParams";
        public const string EXTRA_UPDATE_OBJECTS_KEY = "UpdateObjects";
        public const string EXTRA_UPDATE_QUEUE_KEY = "UpdateQueue";
        public const string EXTRA_REPORT_KEY = "Report";
        public const string EXTRA_PROFILE_CODE_KEY = "ProfileCode";
        public const string EXTRA_PROJECT_CODE_KEY = "ProjectCode";
        public const string EXTRA_ERROR_CODE = "ErrorCode";
        public const string EXTRA_PROJECT_ID_KEY = "ProjectID";
        public const string EXTRA_PL_CODE_KEY = "priceListCode";
        public const string EXTRA_STAMP_KEY = "Stamp";
        public const string EXTRA_CONTINUE_PROCESS = "ContinueProcess";
        public const string EXTRA_RETRY_PROCESS = "RetryProcess";
        public ExtrasHolder()
        {
        }
    }
}
