/*
 * Labels for the database maintenance tool.
 */
namespace Core.Analytics.Windows.AnalyticsString.DatabaseMaintenance
{
    public class DatabaseMaintenanceDescription : BaseDescription
    {
        #region Public methods

        public DatabaseMaintenanceDescription(string page) : base(page)
        { }

        public DatabaseMaintenanceDescription(IDeskAnalyticsString page1, IDeskAnalyticsString page2) : base(page1, page2)
        { }

        public DatabaseMaintenanceDescription(IDeskAnalyticsString page1, string page2) : base(page1, page2)
        { }

        public static DatabaseMaintenanceDescription DatabaseMaintenanceRun = new("DatabaseMaintenance tool to fix malformed database has been run");
        /// <summary>
        /// A plain string, not an IDeskAnalyticsString, so it can't be passed directly to the
        /// DesktopAnalytics logging methods; a caller has to wrap it first, for example with the
        /// string constructor.
        /// </summary>
        public static string DatabaseMaintenance = "DatabaseMaintenance";
        #endregion
    }
}
