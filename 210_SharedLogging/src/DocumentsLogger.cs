/*
 * Logs document and report actions as untimed Feature events. Each adds at most one parameter: the
 * report name, the resequence mode's Value, or the selected culture code.
 */
namespace Shared.Logging
{
    public static class DocumentsLogger
    {
        private const string ReportName = "Report Name";
        private const string ReportLanguage = "Report Language";
        private const string ResequenceModeKey = "Resequence Mode";

        public static void ReportCreated(string reportName)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ReportCreated);
            analyticsEvent.AddParameter(ReportName, reportName);
            analyticsEvent.Log();
        }

        public static void ResequencedLineItems(ResequenceMode mode)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ResequenceLineItem);
            // mode must not be null, since its Value is read before anything is logged.
            analyticsEvent.AddParameter(ResequenceModeKey, mode.Value);
            analyticsEvent.Log();
        }

        public static void CloudPrintUsed()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.CloudPrint).Log();
        }

        public static void LanguageSelected(string cultureCode)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ReportLanguage);
            // The culture code is stored as given, without validation.
            analyticsEvent.AddParameter(ReportLanguage, cultureCode);
            analyticsEvent.Log();
        }
    }
}
