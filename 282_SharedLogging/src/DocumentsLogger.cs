namespace Shared.Logging
{
    /// <summary>
    /// Used to log events related to <see cref="AnalyticsEventType.Feature"/> that are triggered by operations in the app related to "Documents".
    /// Documents are named after the Documents Page in the UI, but apply generally across the app, not just to Documents.  This includes Documents
    /// views generated for PDF generation, Printing, etc
    /// </summary>
    public static class DocumentsLogger
    {
		/// <summary>
		/// Report Name Logged Parameter
		/// </summary>
		private const string ReportName = "Report Name";

		/// <summary>
		/// Report Language Logged Parameter
		/// </summary>
		private const string ReportLanguage = "Report Language";

        /// <summary>
        /// Resequence Mode Logged Parameter
        /// </summary>
        private const string ResequenceModeKey = "Resequence Mode";

        /// <summary>
        /// Called when the user adds tapps the "Create Report" button to create a report.
        /// </summary>
        /// <param name="reportName">The representative name of the report the user selected (for instance, "Estimate Pages +", "Estimate Pages", "Line Item Report", etc</param>
        public static void ReportCreated(string reportName)
        {
            // The report name is logged as given, so names must stay untranslated for grouping to
            // work.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ReportCreated);
            analyticsEvent.AddParameter(ReportName, reportName);
            analyticsEvent.Log();
        }

        /// <summary>
        /// Called when the user makes a call to resequence the line items either when the user selects "Carrier", "Catalog", "Contractor" at once
        /// or by long pressing to move the items.
        /// </summary>
        /// <param name="mode">The mode to use when resequencing. Either ResequenceMode.IndividualMove (user long pressing to move), ResequenceMode.MoveToCatalog,
        /// ResequenceMode.MoveToCarrier, or ResequenceMode.MoveToContractor</param>
        public static void ResequencedLineItems(ResequenceMode mode)
        {
            // The mode value string, not the enum type, is what reaches the log.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ResequenceLineItem);
            // A null mode throws here on .Value, before anything is logged.
            analyticsEvent.AddParameter(ResequenceModeKey, mode.Value);
            analyticsEvent.Log();
        }

        /// <summary>
        /// Called when the user makes a call to print an Estimate. This call is somewhat unique in that this is called before the user prints
        /// to the printer of printing of a particular report type indicated by <see cref="DocumentsLogger.ReportCreated(string)"/> but still
        /// describes a printing/document related event so it is captured here.
        /// </summary>
        public static void CloudPrintUsed()
        {
            // No parameters; the report type arrives in a separate ReportCreated event.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.CloudPrint);
            analyticsEvent.Log();
        }

        /// <summary>
        /// Called when the user makes a report language selection after creating a report or from the report language selector from settings.
        /// </summary>
        /// <param name="cultureCode">The culture code of the selected language like en or en-US or es or es-US or es-MX</param>
        public static void LanguageSelected(string cultureCode)
        {
            // The culture code is logged exactly as passed, so "en" and "en-US" count as different
            // values.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ReportLanguage);
            analyticsEvent.AddParameter(ReportLanguage, cultureCode);
            analyticsEvent.Log();
        }
    }
}
