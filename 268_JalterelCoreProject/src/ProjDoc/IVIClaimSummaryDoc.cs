/*
 * Bundles the claim summary details, notes, risk review and subrogation sub-documents as get-only
 * properties, plus a settable last-viewed timestamp.
 */
using System;
using Jalterel.Core.Project.SystemDoc;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IVIClaimSummaryDoc
    {
        IVIClaimSummaryDetailsDoc ClaimSummaryDetails { get; }
        IVINoteDoc Notes { get; }
        IPropertyRiskCategoriesDoc RiskReview { get; }
        IVISubrogationDoc Subrogation { get; }
        DateTime LastViewedDate { get; set; }
    }
}
