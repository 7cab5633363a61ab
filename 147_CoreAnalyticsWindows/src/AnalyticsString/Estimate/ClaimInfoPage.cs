/*
 * Page labels for the claim information screens; the two-argument constructor joins any two labels
 * as "first : second", e.g. "Claim Info : Parameters".
 */
namespace Core.Analytics.Windows.AnalyticsString.Estimate
{
    public class ClaimInfoPage : BaseDescription
    {
        public ClaimInfoPage(string page) : base(page)
        {
        }

        public ClaimInfoPage(IDeskAnalyticsString page1, IDeskAnalyticsString page2) : base(page1, page2)
        {
        }

        public static ClaimInfoPage ClaimInfo = new("Claim Info");

        public static ClaimInfoPage InsuredInfo = new("Insured Info");

        public static ClaimInfoPage CoverageLoss = new("Coverage Loss");

        public static ClaimInfoPage Parameters = new("Parameters");
    }
}
