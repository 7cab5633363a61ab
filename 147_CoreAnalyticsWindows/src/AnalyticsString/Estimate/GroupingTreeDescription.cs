/*
 * Feature label for the grouping tree, with the page name built into the text itself.
 */
namespace Core.Analytics.Windows.AnalyticsString.Estimate
{
    public class GroupingTreeDescription : BaseDescription
    {
        public GroupingTreeDescription(string page) : base(page)
        { }
        public static GroupingTreeDescription FilterButtonUsed = new("Grouping Tree : Filter button used");
    }
}
