/*
 * Logs new-project analytics under the new project page, turning optional on/off flags into 1, 0
 * or no value before sending.
 */
using Core.Analytics.Windows.AnalyticsString;
using Core.Analytics.Windows.AnalyticsString.ControlCenter;

namespace Core.Analytics.Windows.AnalyticsLogging.FeatureLogging
{
    public class ProjectCreationAnalyticsLogger : AnalyticsLoggerBase
    {
        public static ProjectCreationAnalyticsLogger Instance { get; } = new ProjectCreationAnalyticsLogger();

        #region Base Overrides
        protected override IDeskAnalyticsString CurrentPage { get; } = DesktopNavigationPage.NewProject;
        #endregion

        #region Logging Methods
        public void LogProfileUse(string profileCode, string profileName)
        {
            // Sent with no value, so the event carries only the profile name and code.
            LogEvent(new NewProjectDescription(profileName, profileCode));
        }

        public void LogEvent(NewProjectDescription desc, bool? isOn = null)
        {
            // A null flag stays null; true becomes 1 and false becomes 0.
            int? intVal = null;
            if (isOn != null)
                intVal = isOn.Value ? 1 : 0;

            base.LogEvent(desc, intVal);
        }

        #endregion
    }
}
