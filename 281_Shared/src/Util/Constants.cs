namespace Shared.Util
{
    /// <summary>
    /// App-wide constants. Any value written to disk, sent to the service or used as a preference
    /// key must stay stable to keep existing data readable.
    /// </summary>
    public static class Constants
    {
        public const string EXTRAS_ASSET_FOLDER = "Extras";
        public const int INDETERMINATE_PROGRESS = -1;
        /// <summary>
        /// Profile codes are two characters, matching ElsalioProfileCode.
        /// </summary>
        public const int PROFILE_CODE_LENGTH = 2;
        public const int INVALID_POSITION = -1;
        public const int INVALID_INSTANCE_ID = -1;
        public const string RefSearchDirUS = "en-USrefSearch";
        public const string RefSearchDirGB = "en-GBrefSearch";
        public const string REF_SEARCH_SQLITE_FILE = "xsdata.sqlite";
        public const string JsonFormTemplatesDir = "jsonformtemplates";
        public const string SuperItemsDir = "superitems";
        public const string DEVICE_IPAD = "ipad";
        public const string DEVICE_IPHONE = "iphone";
        public const int MAX_IMAGES_ALLOWED = 20;
        public const int MaxLenSolveLioProjName = 14;
        public const string ElsalioProfileCode = "BJ";
        public const double DEFAULT_LATITUDE = 0.00;
        public const double DEFAULT_LONGITUDE = 0.00;
        public const double DEFAULT_CURRENCY_VALUE = 0.00;
        public const int DefaultDecimalPlaces = 2;
        public const string CUSTOM_ITEM_SUFFIX = "_XSCUSTOM";
        public const int LICENSE_CHECK_DURATION_HOURS = 24;
        public const string ImageExtFileThumbnail = "_TN";

        #region Media extensions
        public const string Mp4Extension = ".mp4";
        public const string MovExtension = ".mov";
        #endregion Media extensions

        #region Mobile Versions
        // This is the version we will start sending up with the project as of 1.2.
        // Do not remove from Shared or there will be trouble.
        public const string MOBILE_VERSION_1_POINT_2 = "1.2";
        /// <summary>
        /// CURRENT_MOBILE_VERSION is the value sent with projects; the older versions stay so
        /// earlier projects can still be recognized.
        /// </summary>
        public const string MOBILE_VERSION_1_POINT_3 = "1.3";
        public const string CURRENT_MOBILE_VERSION = "1.4";
        public const string CURRENT_MOBILE_PROJECT_VERSION = "1";
        #endregion Mobile Versions

        #region Timing
        /// <summary>
        /// This is the amount of time it takes to select required items, activate items,
        /// and show mitigation software after inserting.
        /// It is the closest to a 'Save' action of any kind...
        /// </summary>
        public const double THREE_SECONDS = 3000;
        /// <summary>
        /// This is different from 'THREE_SECONDS' in that it represents moments where
        /// the service is being contacted to do alot of stuff at once.
        /// </summary>
        public const double SIX_SECONDS = 3000 * 2;
        /// <summary>
        /// This represents the estmate time for longer operations such as completions and ensuring
        /// the service is ready during open.
        /// </summary>
        public const int FIFTEEN_SECONDS = (int)(3000 * 5);
        #endregion

		#region Screen Help Files
		/// <summary>
		/// Each help file pairs with a *_TIMESTAMP preference key below, which records when that
		/// file was last fetched.
		/// </summary>
		public const string LOGIN_IN_HELP_FILE = "LoginHelp.pdf";
        public const string FULL_HELP_FILE = "Help.pdf";
        public const string BREAK_STATUS_HELP_FILE = "BreakStatusHelp.pdf";
        public const string VOICE_ROOMS_HELP_FILE = "VoiceRoomsHelp.pdf";
        public const string VOICE_ITEMS_HELP_FILE = "VoiceItemsHelp.pdf";
        public const string LICENSE_AGREEMENT = "LicenseAgreement.pdf";
        public const string PRIVACY_POLICY = "PrivacyPolicy.pdf";

        public const string HELP_FILE_TIMESTAMP = "HELP_FILE_TIMESTAMP";
        public const string LOGIN_HELP_FILE_TIMESTAMP = "LOGIN_HELP_FILE_TIMESTAMP";
        /// <summary>
        /// This key has a double underscore; changing it would orphan timestamps already stored
        /// under it.
        /// </summary>
        public const string BREAK_STATUS_HELP_FILE_TIMESTAMP = "BREAK_STATUS__HELP_FILE_TIMESTAMP";
        public const string VOICE_ROOMS_HELP_FILE_TIMESTAMP = "VOICE_ROOMS_HELP_FILE_TIMESTAMP";
        public const string VOICE_ITEMS_HELP_FILE_TIMESTAMP = "VOICE_ITEMS_HELP_FILE_TIMESTAMP";
        public const string LICENSE_AGREEMENT_TIMESTAMP = "LICENSE_AGREEMENT_TIMESTAMP";
        public const string PRIVACY_POLICY_TIMESTAMP = "PRIVACY_POLICY_TIMESTAMP";
        #endregion Screen Help Files

        #region Over-Downloadable File Limits
        /// <summary>
        /// 10 * 1024 * 1024 = 10,485,760 bytes.
        /// </summary>
        public const long WIFI_SIZE_FILE = 10 * 1024 * 1024; //10 Megabytes, 2 ^ (10) KB == 1 MB, Expressed as (10 * 1024 * 1024)
        #endregion Over-Downloadable File Limits

        #region IStructureGroup Constants
        public const string MAIN_LEVEL_CODE = "MAIN_LEVEL";
        /// <summary>
        /// Depth runs from the root (0) through sketch (1) and level (2) to a maximum of 5.
        /// </summary>
        public const int RootGroupId = 1;
        public const int RootGroupDepth = 0;
        public const int SketchGroupDepth = 1;
        public const int LevelGroupDepth = 2;
        public const int MaximumGroupDepth = 5;
        #endregion IStructureGroup constants

        #region Sync queue constants
        /// <summary>
        /// These file names are read back from disk by the sync queues; renaming one hides queued
        /// data already on the device.
        /// </summary>
        public const string EstimateUpdateCsvFileName = "estimateUpdate.csv";
        public const string SyncDataCsvFileName = "syncData.csv";
        public const string EstimateCloseCsvFileName = "estimateClose.csv";
        public const string EstimateQueueV1FileName = "syncQueue.json";
        public const string QueueV2FileName = "queues.sqlite";
        public const string GlobalQueueV1FileName = "globalQueue.json";
        /// <summary>
        /// The database that DatabaseVacuum compacts.
        /// </summary>
        public const string ItemSearchDatabaseFileName = "itemSearch.db";
        #endregion Sync queue constants

        public const int MaximumGARDERAProjectsCount = 4;

		#region Uploaded projects
		public const string UploadedProjectsFolderName = "UploadedProjects";
        #endregion Uploaded projects

		#region Estimate directory structure
        public const string PhotosPath = "Attachments";
        public const string VideosPath = "Videos";
        public const string ReportsPath = "Reports";
        public const string CachePath = "Cache";
        public const string VoiceNoteAttachmentPath = "VoiceNotes";
        public const string DirtyEstimatesFileName = "DirtyEstimates.json";
        public const string InspectionRulesDb = "InspectionRules.sqlite";
        #endregion Estimate directory structure

        #region Insight Fee Agreement URL
        public const string ValbenixInsightFeeAgreementUrl = "https://www.vendor.example/solutions/insight-fee-agreement";
        #endregion

        public const bool IsJalterelOneConst = false;
        /// <summary>
        /// Always returns false because it wraps a const.
        /// </summary>
        public static bool IsJalterelOne()
        {
            return IsJalterelOneConst;
        }

        #region Form Templates
        public const int FormTemplatesRequiredRedownloads = 1;
        #endregion Form Templates
    }
}
