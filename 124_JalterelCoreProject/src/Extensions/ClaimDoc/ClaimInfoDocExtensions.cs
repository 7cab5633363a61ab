using System;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// IClaimInfoDoc extensions.
    /// </summary>
    public static class ClaimInfoDocExtensions
    {
        /// <summary>
        /// Determines if the preliminary report has run based-off of it's report date.
        /// </summary>
        /// <returns><c>true</c> if this instance has preliminary RPT run; otherwise, <c>false</c>.</returns>
        /// <param name="claimInfoDoc">Claim info document.</param>
        public static bool HasPreliminaryRptRun(this IClaimInfoDoc claimInfoDoc)
        {
            // DateTime.MinValue marks a report date that was never set, so any other date, even a
            // very old one, counts as having run.
            return claimInfoDoc.PreliminaryRpt.ReportDate != DateTime.MinValue;
        }

        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this IClaimInfoDoc source, IClaimInfoDoc dest)
        {
            // Plain values are assigned and nested documents are copied into the destination's
            // existing sub-documents, so every sub-document must already exist on both claim files
            // or the copy throws partway through.
            dest.AutoUpdateCM = source.AutoUpdateCM;
            dest.AutoUpdateLossRecap = source.AutoUpdateLossRecap;
            // A throw on any line leaves the destination partly overwritten, with earlier parts
            // copied and later ones untouched.
            source.Activities.CopyTo(dest.Activities);
            source.Daycard.CopyTo(dest.Daycard);
            source.AddlLivingExpenses.CopyTo(dest.AddlLivingExpenses);
            source.AppraisalPlus.CopyTo(dest.AppraisalPlus);
            source.AppraisalRecap.CopyTo(dest.AppraisalRecap);
            source.AssignmentReferral.CopyTo(dest.AssignmentReferral);
            source.BillingSheet.CopyTo(dest.BillingSheet);
            source.BuildingWks.CopyTo(dest.BuildingWks);
            source.CauseOfLoss.CopyTo(dest.CauseOfLoss);
            source.ContentsWks.CopyTo(dest.ContentsWks);
            source.EvvezoACVProofOfLoss.CopyTo(dest.EvvezoACVProofOfLoss);
            dest.CompanyHeader = source.CompanyHeader;
            dest.DateCreated = source.DateCreated;
            dest.DateClaimModified = source.DateClaimModified;
            dest.DateClaimUploaded = source.DateClaimUploaded;
            dest.DateClosed = source.DateClosed;
            dest.DateLastModified = source.DateLastModified;
            dest.FileNotes = source.FileNotes;
            source.FinalRpt.CopyTo(dest.FinalRpt);
            dest.UseNewFloodFormUI = source.UseNewFloodFormUI;
            source.ProofOfLoss.CopyTo(dest.ProofOfLoss);
            source.GenACVProofOfLoss.CopyTo(dest.GenACVProofOfLoss);
            source.GeneralLossRpt.CopyTo(dest.GeneralLossRpt);
            source.LossInfo.CopyTo(dest.LossInfo);
            source.NarrativeRpt.CopyTo(dest.NarrativeRpt);
            dest.Notes = source.Notes;
            source.NoticeOfLoss.CopyTo(dest.NoticeOfLoss);
            source.PreliminaryRpt.CopyTo(dest.PreliminaryRpt);
            source.ProgressRpt.CopyTo(dest.ProgressRpt);
            source.PropertyAdjTrans.CopyTo(dest.PropertyAdjTrans);
            source.ReplacementCostRpt.CopyTo(dest.ReplacementCostRpt);
            source.RCVProofOfLoss.CopyTo(dest.RCVProofOfLoss);
            source.ServiceHistory.CopyTo(dest.ServiceHistory);
            source.StatementOfLoss.CopyTo(dest.StatementOfLoss);
            source.TagRpt.CopyTo(dest.TagRpt);
            dest.UserID = source.UserID;
            source.AdminInfo.CopyTo(dest.AdminInfo);
            source.LossRecap.CopyTo(dest.LossRecap);
            source.ReinspectionPlus.CopyTo(dest.ReinspectionPlus);
            source.StatementOfLossInfo.CopyTo(dest.StatementOfLossInfo);
            source.ContactLetter.CopyTo(dest.ContactLetter);
            dest.HasAdminScreenRun = source.HasAdminScreenRun;
            source.AgreedAppReport.CopyTo(dest.AgreedAppReport);
            source.InsuredCorrespondence.CopyTo(dest.InsuredCorrespondence);
            source.PropertyReport.CopyTo(dest.PropertyReport);
            source.ICCAdjusterReport.CopyTo(dest.ICCAdjusterReport);
            source.MobileHomeWorksheet.CopyTo(dest.MobileHomeWorksheet);
            // PrelimDmgAssessment and PrelimDamageAssessment are separate properties and both are
            // copied; dropping either leaves that one stale on the destination.
            source.PrelimDmgAssessment.CopyTo(dest.PrelimDmgAssessment);
            source.PrelimDamageAssessment.CopyTo(dest.PrelimDamageAssessment);
        }

        /// <summary>
        /// Sets the prelim damage assessment first time. All fields will start populated from the template.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="prelimDamageAssessment">Template Prelim damage assessment.</param>
        public static void SetPrelimDamageAssessmentFirstTime<T>(this IClaimInfoDoc source, T prelimDamageAssessment)
            where T : IPrelimDamageAssessmentDoc
        {
            // The copy into the claim is skipped when the two already compare equal, so a
            // repeat call with an unchanged assessment writes nothing.
            if (!prelimDamageAssessment.IsEqual(source.PrelimDmgAssessment))
            {
                // The copy runs from the passed template into the claim's assessment, so the
                // claim is the object that changes and the template is left as it was.
                prelimDamageAssessment.CopyTo(source.PrelimDmgAssessment);
            }
        }
    }
}
