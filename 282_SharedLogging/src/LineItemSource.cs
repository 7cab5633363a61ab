/*
 * Labels where a line item came from, and maps boolean flags onto those labels.
 */
namespace Shared.Logging
{
    public class LineItemSource : IAnalyticsString
    {
        public string Value { get; }

        /// <summary>
        /// Unlike the other analytics string types here, this constructor is public. Any text can
        /// become a source, not just the four named ones.
        /// </summary>
        public LineItemSource(string inputType)
        {
            this.Value = inputType;
        }

        public static LineItemSource Recommended
        {
            get { return new LineItemSource("Recommended"); }
        }

        public static LineItemSource Suggested
        {
            get { return new LineItemSource("Suggested"); }
        }

        public static LineItemSource Other
        {
            get { return new LineItemSource("Other"); }
        }

        public static LineItemSource ObjectRecognition
        {
            get { return new LineItemSource("Object Recognition"); }
        }

        public static LineItemSource FromSuggested(bool isSuggested)
        {
            if (!isSuggested)
            {
                return LineItemSource.Other;
            }

            return LineItemSource.Suggested;
        }

        /// <summary>
        /// Recommended wins over suggested. (true, true) gives Recommended, (true, false) gives
        /// Suggested, and (false, false) gives Other.
        /// </summary>
        public static LineItemSource FromSuggestedRecommended(bool isSuggested, bool isRecommended)
        {
            if (isRecommended)
            {
                return LineItemSource.Recommended;
            }

            if (isSuggested)
            {
                return LineItemSource.Suggested;
            }

            return LineItemSource.Other;
        }

        public static LineItemSource FromObjectRecognition(bool isObjectRecognition)
        {
            if (!isObjectRecognition)
            {
                return LineItemSource.Other;
            }

            return LineItemSource.ObjectRecognition;
        }
    }
}
