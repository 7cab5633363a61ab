/*
 * Copies a whole claim summary document into another. It works in two steps: first the four child
 * documents are copied through their own CopyTo into the children the destination already holds,
 * then every scalar field is assigned directly.
 */
using System;
using System.Collections.Generic;

using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.Extensions.SystemDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class VIClaimSummaryDocExtensions
    {
        public static void CopyTo(this IVIClaimSummaryDoc source, IVIClaimSummaryDoc dest)
        {
            // These children are filled in place rather than replaced, so each child of dest must
            // already be non-null. ClaimSummaryDetails is also cleared and rebuilt by its CopyTo.
            source.ClaimSummaryDetails.CopyTo(dest.ClaimSummaryDetails);
            source.Notes.CopyTo(dest.Notes);
            source.RiskReview.CopyTo(dest.RiskReview);
            source.Subrogation.CopyTo(dest.Subrogation);

            // The remaining fields, including the Seen and No flags and LastViewedDate, are plain
            // assignments from source to dest.
            dest.DraftRequest = source.DraftRequest;
            dest.SupplementEstimate = source.SupplementEstimate;
            dest.AdditionalPayee = source.AdditionalPayee;
            dest.LienHolder = source.LienHolder;
            dest.SecondLienHolder = source.SecondLienHolder;
            dest.RiskReviewSeen = source.RiskReviewSeen;
            dest.SubrogationSeen = source.SubrogationSeen;
            dest.SalvageSeen = source.SalvageSeen;
            dest.NoRiskReview = source.NoRiskReview;
            dest.NoSubrogation = source.NoSubrogation;
            dest.NoSalvage = source.NoSalvage;
            dest.FoodLossOnlyClaim = source.FoodLossOnlyClaim;
            dest.LastViewedDate = source.LastViewedDate;
            dest.DetailNotes = source.DetailNotes;
            dest.RiskReviewComments = source.RiskReviewComments;
            dest.AutoUpdate = source.AutoUpdate;
        }
    }
}
