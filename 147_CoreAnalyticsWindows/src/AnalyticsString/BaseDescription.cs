/*
 * Holds one analytics label string, which every description and page type derives from and exposes
 * through Value.
 */
namespace Core.Analytics.Windows.AnalyticsString
{
    public class BaseDescription : IDeskAnalyticsString
    {
        #region Public methods
        
        public virtual string Value { get; private set; }

        public BaseDescription(string page)
        {
            Value = page;
        }

        /// <summary>
        /// Joins two labels with " : ", e.g. Preferences and Pricing give "Preferences : Pricing".
        /// </summary>
        public BaseDescription(IDeskAnalyticsString page1, IDeskAnalyticsString page2)
        {
            Value = $"{page1.Value} : {page2.Value}";
        }

        public BaseDescription(IDeskAnalyticsString page1, string desc)
        {
            Value = $"{page1.Value} : {desc}";
        }

        #endregion
    }
}
