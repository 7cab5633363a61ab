using System.Collections.Generic;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.NetworkingModels;
using iOS_Shared;
using Ixrerio.Interface;

namespace Shared.Util
{
    #region constants

    public static class Constants
    {
        public const string EXTRAS_ASSET_FOLDER = "Extras";
        public const int INDETERMINATE_PROGRESS = -1;
        /// <summary>
        /// Profile codes are two characters long, like ElsalioProfileCode.
        /// </summary>
        public const int PROFILE_CODE_LENGTH = 2;
        public const int INVALID_POSITION = -1;
        /// <summary>
        /// -1 marks an instance ID that was never set, so 0 can stay a valid instance.
        /// </summary>
        public const int INVALID_INSTANCE_ID = -1;
        public const string RefSearchDirUS = "en-USrefSearch";
        public const string RefSearchDirGB = "en-GBrefSearch";
        public const string REF_SEARCH_SQLITE_FILE = "xsdata.sqlite";
        public const string SuperItemsDir = "superitems";

        // List of valid Device Types for this app.
        // See PurchaseSubscriptionViewController.FormatTitleBasedOnDevice for example using it.
        public const string DEVICE_IPAD = "ipad";
        public const string DEVICE_IPHONE = "iphone";

        public const int MAX_IMAGES_ALLOWED = 20;
        public const int MaxLenSolveLioProjName = 14;

        public const string ElsalioProfileCode = "BJ";

        public const double DEFAULT_LATITUDE = 0.0;
        public const double DEFAULT_LONGITUDE = 0.0;

        public const double DEFAULT_CURRENCY_VALUE = 0.0;

        // All items added via supplementation are created with 'Root' as the category.  This means that
        // when searching for their pricelist price, it will match all similar items within Root, skewing pricing.
        // To make the search as accurate as possible, at the time that an item is added, it is given a unique
        // 'SystemID'.  This does not affect items that are pulled from the ToProcess database into the supplement as new items.
        public const string CUSTOM_ITEM_SUFFIX = "_XSCUSTOM";

        /// <summary>
        /// Used with IPreferences.LastLicenseCheck: a check is due once 24 hours have passed since
        /// the last one.
        /// </summary>
        public const int LICENSE_CHECK_DURATION_HOURS = 24;

        public const string ImageExtFileThumbnail = "_TN";

        public const string Mp4Extension = ".mp4";
        public const string MovExtension = ".mov";


        public const string MOBILE_VERSION_1_POINT_2 = "1.2";
        public const string MOBILE_VERSION_1_POINT_3 = "1.3"; // enable damage custom fields with plug-in estimates
        public const string CURRENT_MOBILE_VERSION = "1.4"; // enabling QN measurements
        public const string CURRENT_MOBILE_PROJECT_VERSION = "1";

        /// <summary>
        /// Milliseconds: 3000 is 3 s and 6000 is 6 s; these two are double while FIFTEEN_SECONDS is
        /// int.
        /// </summary>
        public const double THREE_SECONDS = 3000;
        public const double SIX_SECONDS = 6000;
        public const int FIFTEEN_SECONDS = 15000;

        // Help File Names
        public const string LOGIN_IN_HELP_FILE = "LoginHelp.pdf";
        public const string FULL_HELP_FILE = "Help.pdf";
        public const string BREAK_STATUS_HELP_FILE = "BreakStatusHelp.pdf";
        public const string VOICE_ROOMS_HELP_FILE = "VoiceRoomsHelp.pdf";
        public const string VOICE_ITEMS_HELP_FILE = "VoiceItemsHelp.pdf";
        public const string LICENSE_AGREEMENT = "LicenseAgreement.pdf";
        public const string PRIVACY_POLICY = "PrivacyPolicy.pdf";

        // These henders are used to keep track of which pdf timestamps have been updated to be written onto users device
        public const string HELP_FILE_TIMESTAMP = "HELP_FILE_TIMESTAMP";
        public const string LOGIN_HELP_FILE_TIMESTAMP = "LOGIN_HELP_FILE_TIMESTAMP";
        /// <summary>
        /// The stored key has a double underscore; changing it would lose the timestamps already
        /// saved under the old key.
        /// </summary>
        public const string BREAK_STATUS_HELP_FILE_TIMESTAMP = "BREAK_STATUS__HELP_FILE_TIMESTAMP";
        public const string VOICE_ROOMS_HELP_FILE_TIMESTAMP = "VOICE_ROOMS_HELP_FILE_TIMESTAMP";
        public const string VOICE_ITEMS_HELP_FILE_TIMESTAMP = "VOICE_ITEMS_HELP_FILE_TIMESTAMP";
        public const string LICENSE_AGREEMENT_TIMESTAMP = "LICENSE_AGREEMENT_TIMESTAMP";
        public const string PRIVACY_POLICY_TIMESTAMP = "PRIVACY_POLICY_TIMESTAMP";

        /// <summary>
        /// 10485760 bytes is 10 MiB (10 * 1024 * 1024), the size used for the Wi-Fi file check.
        /// </summary>
        public const long WIFI_SIZE_FILE = 10485760;

        // TypeOfLossCodes for damage app
        public const string MAIN_LEVEL_CODE = "MAIN_LEVEL";

        // To identify the offline database values
        public const int LEVEL_DEPTH = 2;

        public const string EstimateUpdateCsvFileName = "estimateUpdate.csv";
        public const string SyncDataCsvFileName = "syncData.csv";
        public const string EstimateCloseCsvFileName = "estimateClose.csv";
        /// <summary>
        /// V1 queue files are JSON, while the V2 queue is a single SQLite file; both names are
        /// needed to find queues from either format.
        /// </summary>
        public const string EstimateQueueV1FileName = "syncQueue.json";
        public const string QueueV2FileName = "queues.sqlite";
        public const string GlobalQueueV1FileName = "globalQueue.json";
        public const string ItemSearchDatabaseFileName = "itemSearch.db";

        /// <summary>
        /// No more than 4 projects may exist for this profile.
        /// </summary>
        public const int MaximumGARDERAProjectsCount = 4;

        public const string UploadedProjectsFolderName = "UploadedProjects";

        // Path with in the data directory where attachments are stored
        public const string PhotosPath = "Attachments";
        public const string VideosPath = "Videos";
        public const string ReportsPath = "Reports";
        public const string CachePath = "Cache";
        public const string VoiceNoteAttachmentPath = "VoiceNotes";

        public const string DirtyEstimatesFileName = "DirtyEstimates.json";

        // Inspection Rules DB Constants
        public const string InspectionRulesDb = "InspectionRules.sqlite";

        public const string ValbenixInsightFeeAgreementUrl = "https://www.vendor.example/solutions/insight-fee-agreement";

        public const bool IsNextGen = false;
    }

    #endregion

    #region Delegates
    public delegate void LoadPropertiesDelegate();

    public delegate void ProgressBeginDelegate(string msg);

    public delegate void ProgressChangeDelegate(int percent, string msg);

    public delegate void ProgressFinishDelegate(bool success, string msg);

    public delegate void AddUpdateCompanyHeaderCompleteDelegate (bool success);

    public delegate void WebServiceResponseDelegate(bool success, string msg);

    #endregion

    #region Notification Event Constants
    public static class UpdateNotification
	{
        // Generic responses
		public const string EVENT_GENERAL_ERROR = "Error";
		public const string EVENT_GENERAL_SUCCESS = "Success";

        // Delete
	    public const string EVENT_DELETE_ESTIMATE_COMPLETE = "DeleteEstimateComplete";
	    public const string EVENT_DELETE_INBOX_ASSIGNMENT_COMPLETE = "DeleteInboxAssignmentComplete";

        // Events updated below in Andorid version fixed and moved here.
        public const string EVENT_ACTION_QUEUED = "ActionQueued";
        public const string EVENT_PROJECT_COUNT_CHANGE = "ProjectCountChange";
        public const string EVENT_REFRESH = "Refresh";
        public const string EVENT_COMPLETE_ESTIMATE_FAILED = "CompleteFailed";
        public const string EVENT_PROCESS_BEGIN = "ProcessBegin";
        public const string EVENT_PROCESS_END = "ProcessEnd";
        public const string EVENT_PROCESS_UPDATE = "ProcessUpdate";
        public const string EVENT_PROJECT_TOO_BIG_FOR_NON_WIFI = "PROJECT_TOO_BIG_FOR_NON_WIFI";
        public const string EVENT_PROJECT_CHECKED_OUT_CONFLICT = "PROJECT_CHECKED_OUT_CONFLICT";
        public const string EVENT_PROJECT_CHECKED_OUT_CONFLICT_AND_NOT_FOUND = "PROJECT_CHECKED_OUT_CONFLICT_AND_NOT_FOUND";
        /// <summary>
        /// The event string is PROJECT_DUPLICATED even though the constant is named RENAMED;
        /// listeners match on the string value.
        /// </summary>
        public const string EVENT_PROJECT_RENAMED = "PROJECT_DUPLICATED";
    }
    #endregion

    public delegate void ProjectUploadCompleteDelegate(string projectCode, string profileCode);
    public delegate void ProjectUploadErrorDelegate(
        string projectCode, string profileCode, string message, Shared.Abstracts.NetworkConnectionStateBase.ConnectionFailure connectionStateFailure);
    public delegate void ProjectDownloadCompleteDelegate(string projectCode, string profileCode, byte[] data);
    public delegate void ProjectDownloadErrorDelegate(string projectCode, string profileCode);
    public delegate void ProjectStatusUpdateCompleteDelegate(string projectCode, string profileCode);
}
