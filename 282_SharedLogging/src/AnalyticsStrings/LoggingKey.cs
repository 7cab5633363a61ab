/*
 * Holds the fixed parameter key texts for log records as read-only static properties, each
 * returning one string literal. Because they are properties and not const fields, they cannot
 * appear in switch case labels, attribute arguments or default parameter values. Renaming a
 * property leaves the output unchanged, but editing its text changes every key built from it.
 */
namespace Shared.Logging.AnalyticsStrings
{
    public static class LoggingKey
    {
        public static string ConnectionState => "Connection State";

        public static string Context => "Context";

        public static string DeleteFromLocal => "Delete From Local";

        public static string DeleteReason => "Delete Reason";

        public static string DestinationByteSize => "Destination Byte Size";

        public static string EstimateChangeDocFilePath => "Estimate Change Doc Filepath";

        public static string EstimateKey => "Estimate Key";

        public static string FilePath => "File Path";

        public static string FormIDs => "Form IDs";

        public static string ItemDesc => "Item Desc";

        public static string ItemID => "Item ID";

        public static string ItemType => "Item Type";

        public static string ItemURI => "Item URI";

        public static string JSONFilename => "JSON Filename";

        /// <summary>
        /// The three Labor Min keys share that prefix in their text. Each is returned exactly as
        /// written, including the hyphen and the lower-case "translatedDesc".
        /// </summary>
        public static string LaborMinExisting => "Labor Min Code - Existing";

        public static string LaborMinInteresting => "Labor Min Code - Inserting";

        public static string LaborMinTranslated => "Labor Min translatedDesc";

        /// <summary>
        /// The key text differs from the property name and reads "Total Memory In Use".
        /// </summary>
        public static string MemoryUsage => "Total Memory In Use";

        public static string ManuallyAdjustedCalc => "Manually Adjusted Calc";

        public static string Metadata => "Metadata";

        public static string NewByteCount => "New Byte Count";

        public static string NumberBytes => "Number Of Bytes";

        public static string OriginalByteCount => "Original Byte Count";

        public static string ParentID => "Parent ID";

        public static string ProfileCode => "Profile Code";

        public static string SelectedGroup => "Selected Group";

        public static string Snackbar => "Snackbar";

        public static string SnackbarParent => "Snackbar Parent";

        public static string SourceImagePath => "Source Image Path";

        public static string SuperItemID => "Super Item ID";

        public static string TempFilePath => "Temp File Path";

        public static string Template => "Template";

        public static string TemplateID => "Template ID";

        public static string TemplateLoader => "Template Loader";

        /// <summary>
        /// These two keys use sentence case, unlike the title-case keys above, and any code that
        /// matches on them must use the same case.
        /// </summary>
        public static string TimedOut => "Timed out";

        public static string VersionID => "Version ID";

        public static string WebCallSucceeded => "Web call succeeded";
    }
}
