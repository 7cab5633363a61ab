/*
 * Labels for the control center tools, each exposed as a property that builds a fresh instance on
 * every read. CreateCopyTokenDescription puts a token name after the Copy Token label, giving one
 * label per token.
 */
namespace Core.Analytics.Windows.AnalyticsString.ControlCenter
{
    public class ToolsDescription : BaseDescription
    {
        public ToolsDescription(string value) : base(value)
        {
        }

        /// <summary>
        /// Reads CopyToken.Value so the prefix always matches that label; e.g. tokenName "Claim"
        /// yields "Copy Token - Claim", and a null tokenName leaves the text ending in "Copy Token
        /// - ".
        /// </summary>
        public static ToolsDescription CreateCopyTokenDescription(string tokenName)
        {
            return new ToolsDescription($"{CopyToken.Value} - {tokenName}");
        }

        public static ToolsDescription ActivityCalendar => new ("Activity Calendar");
        public static ToolsDescription DataTransferSelectDataImport => new ("Data Transfer Select Data for Import");
        public static ToolsDescription DataTransferSelectDataExport => new ("Data Transfer Select Data for Export");
        public static ToolsDescription DataTransferImport => new ("Data Transfer Import");
        public static ToolsDescription DataTransferExport => new ("Data Transfer Export");
        public static ToolsDescription SyncAdditionalProfiles => new ("Sync Additional Profiles");
        /// <summary>
        /// Reused as the prefix in CreateCopyTokenDescription, so changing this text also changes
        /// every per-token label.
        /// </summary>
        public static ToolsDescription CopyToken => new ("Copy Token");
        public static ToolsDescription TemplateDocumentsImport => new ("Template Documents Import");
        public static ToolsDescription TemplateDocumentsExport => new ("Template Documents Export");
        public static ToolsDescription TemplateDocumentsExportReport => new ("Template Documents Export Report");
        public static ToolsDescription PriceListEditor => new ("Price List Editor");
        public static ToolsDescription PaymentTracker => new ("Payment Tracker");
        public static ToolsDescription PaymentTrackerPaymentRecorded => new ("Payment Tracker Payment Recorded");
    }
}
