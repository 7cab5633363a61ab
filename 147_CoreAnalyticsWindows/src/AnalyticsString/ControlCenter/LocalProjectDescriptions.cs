/*
 * Labels for project list actions such as creating, searching for and exporting projects, usable
 * as feature descriptions in DesktopAnalytics.LogFeatureUsed.
 */
namespace Core.Analytics.Windows.AnalyticsString.ControlCenter
{
    public class LocalProjectDescriptions : BaseDescription
    {
        public LocalProjectDescriptions(string page) : base(page)
        {
        }

        /// <summary>
        /// These are fields, so each is created once, when the class is first used.
        /// </summary>
        public static LocalProjectDescriptions CreateProjectFromSearch = new("Create project from search");

        public static LocalProjectDescriptions SearchProjectFromSearch = new("Search cloud projects from search");

        public static LocalProjectDescriptions ExportProjectToExcel = new("Export a project to Excel");

        public static LocalProjectDescriptions ExportProjectToDesktop = new("Export a project to Desktop");
    }
}
