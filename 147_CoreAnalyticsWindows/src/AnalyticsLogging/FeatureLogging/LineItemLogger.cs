/*
 * Counts line-item category use in memory and later sends one event per category, then starts
 * over. Every event is logged under the estimate items page through the base class.
 */
using System;
using System.Collections.Concurrent;
using Core.Analytics.Windows.AnalyticsString;

namespace Core.Analytics.Windows.AnalyticsLogging.FeatureLogging
{
    public class LineItemLogger : AnalyticsLoggerBase
    {
        private readonly ConcurrentDictionary<String, Int32> _itemDictionary = new ConcurrentDictionary<String, Int32>();


        public static LineItemLogger Instance { get; } = new LineItemLogger();

        #region Base Overrides
        protected override IDeskAnalyticsString CurrentPage { get; } = DesktopNavigationPage.EstimateItems;
        #endregion

        #region Logging Methods
        /// <summary>
        /// Empty or null categories are ignored; repeated calls add up, so ("Walls") then ("Walls",
        /// 3) leaves Walls at 4.
        /// </summary>
        public void LogCategoryUse(String category, int count = 1)
        {
            if (String.IsNullOrEmpty(category))
                return;

            if (_itemDictionary.ContainsKey(category))
                _itemDictionary[category] += count;
            else
                _itemDictionary.TryAdd(category, count);
        }

        /// <summary>
        /// Each category goes out as its own event carrying its total, and the counts are cleared
        /// so the next send starts from zero; with nothing counted, nothing is sent.
        /// </summary>
        public void SendCategoryStats()
        {
            if (_itemDictionary.Count == 0)
                return;

            foreach (var item in _itemDictionary)
                LogEvent(new LineItemDescription(item.Key), item.Value);

            _itemDictionary.Clear();
        }
        #endregion
    }
}
