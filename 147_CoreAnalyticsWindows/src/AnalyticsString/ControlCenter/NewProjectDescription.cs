/*
 * Labels for the kinds of new project or task a user can start, plus a form built from a profile.
 */
using Core.Data;
using Core.Sys;

namespace Core.Analytics.Windows.AnalyticsString.ControlCenter
{
    public class NewProjectDescription : BaseDescription
    {
        #region Public methods

        public NewProjectDescription(string page) : base(page)
        { }
        /// <summary>
        /// Joins name and code with a single space and no separator, e.g. "A" and "B1" give "A B1".
        /// </summary>
        public NewProjectDescription(string profileName, string profileCode) : base($"{profileName} {profileCode}")
        { }
        public static NewProjectDescription Valuation = new("Valuation");

        public static NewProjectDescription Valuation360 = new("Valuation 360");

        public static NewProjectDescription PricingTask = new("Pricing Task");

        public static NewProjectDescription Project = new("Project");

        public static NewProjectDescription Fema = new("Fema");

        public static NewProjectDescription Ecs = new("Ecs");

        public static NewProjectDescription MultiEcs = new("Multi Ecs");

        /// <summary>
        /// Same text as ClaimInfoDescriptions.NotesUsed, so both produce an identical Value when
        /// logged.
        /// </summary>
        public static NewProjectDescription NotesUsed = new("Notes Used");

        #endregion
    }
}
