namespace Shared.Logging.AnalyticsStrings
{
    /// <summary>
    /// The home and road symbol categories, so that SketchLogger logs the selection of either through
    /// one path; Value is the category name sent with the event.
    /// </summary>
    public interface ISketchSymbolCategory : IAnalyticsString
    {
    }
}
