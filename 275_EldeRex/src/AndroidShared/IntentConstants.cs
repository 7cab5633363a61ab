/*
 * Holds shared constants for intents and file sharing: extra keys, the PDF MIME type and report
 * file name, the file provider authority, and the keys for property data.
 */
using Android.Content.PM;

namespace EldeRex.AndroidShared
{
    public static class IntentConstants
    {
        public const int CLOUDPRINT_MANAGED_AUTH = 0;
        public const string CLOUDPRINT_MANAGED_ACCT_TYPE = "com.google";
        public const string MIMETYPE_PDF = "application/pdf";
        public const string REPORTS_NAME = "JalterelReport.pdf";
        public const string AUTHORITY = "com.fendanex.jalterel.fileprovider";
        public const string DEFAULT_PROFILE_CODE = "5L";
        public const string PHOTO_POSITION = "ImageId";
        public const string RESULT_CODE = "ResultCode";
        public const string REQUEST_CODE = "RequestCode";

        /// <summary>
        /// All four invalid markers share -1, a value no zero-based list position can take, so
        /// callers compare against these names rather than the literal.
        /// </summary>
        public const int INVALID_POSITION = -1;
        public const int INVALID_VIEW_ID = -1;
        public const int INVALID_LAYOUT_ID = -1;
        public const int INVALID_INSTANCE_ID = -1;

        public const string ADD_HEADER_IMG_KEY = ".AddCompanyHeaderImage";
        public const string FROM_COMPANY_HEADER = ".FromCompanyHeader";

        public const string PropIdTag = "PropID";
        public const string PropValuesTag = "PropValues";
        public const string MeasureWithOptTag = "MeasureWOpt";
    }
}
