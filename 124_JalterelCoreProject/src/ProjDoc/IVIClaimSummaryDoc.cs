/*
 * A claim summary holding get-only children for detail rows, notes, risk review and subrogation.
 * It also has draft and supplement flags, payee and lien holder names, seen and skip flags, a last
 * viewed date, comments and an auto-update flag.
 */
using Jalterel.Core.Project.SystemDoc;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IVIClaimSummaryDoc
    {
        IVIClaimSummaryDetailsDoc ClaimSummaryDetails { get; }
        IVINoteDoc Notes { get; }
        IPropertyRiskCategoriesDoc RiskReview { get; }
        IVISubrogationDoc Subrogation { get; }
        bool DraftRequest { get; set; }
        bool SupplementEstimate { get; set; }
        string AdditionalPayee { get; set; }
        string LienHolder { get; set; }
        string SecondLienHolder { get; set; }
        /// <summary>
        /// Risk review, subrogation and salvage each have a Seen flag and a No flag set separately;
        /// salvage has no child document of its own.
        /// </summary>
        bool RiskReviewSeen { get; set; }
        bool SubrogationSeen { get; set; }
        bool SalvageSeen { get; set; }
        bool NoRiskReview { get; set; }
        bool NoSubrogation { get; set; }
        bool NoSalvage { get; set; }
        bool FoodLossOnlyClaim { get; set; }
        System.DateTime LastViewedDate { get; set; }
        string DetailNotes { get; set; }
        string RiskReviewComments { get; set; }
        bool AutoUpdate { get; set; }
    }
}
