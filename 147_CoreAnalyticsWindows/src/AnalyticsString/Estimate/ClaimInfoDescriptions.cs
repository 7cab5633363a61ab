/*
 * Feature descriptions for the claim info screens.
 */
namespace Core.Analytics.Windows.AnalyticsString.Estimate
{
    public class ClaimInfoDescriptions : BaseDescription
    {
        public ClaimInfoDescriptions(string page) : base(page)
        {
        }

        public ClaimInfoDescriptions(IDeskAnalyticsString page1, IDeskAnalyticsString page2) : base(page1, page2)
        {
        }

        /// <summary>
        /// Shares its text with NewProjectDescription.NotesUsed, so only the page logged alongside
        /// it tells the two events apart.
        /// </summary>
        public static ClaimInfoDescriptions NotesUsed = new("Notes Used");
    }
}
