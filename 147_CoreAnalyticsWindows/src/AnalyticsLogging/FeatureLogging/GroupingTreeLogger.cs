/*
 * Logs grouping-tree use under the estimate items page, sending an event whenever the filter
 * button is used.
 */
using Core.Analytics.Windows.AnalyticsString;
using Core.Analytics.Windows.AnalyticsString.Estimate;

namespace Core.Analytics.Windows.AnalyticsLogging.FeatureLogging
{
    public class GroupingTreeLogger : AnalyticsLoggerBase
    {
        protected override IDeskAnalyticsString CurrentPage => EstimateItemsPage.EstimateItems;

        public void LogFilterUse()
        {
            LogEvent(CurrentPage, GroupingTreeDescription.FilterButtonUsed);
        }
    }
}
