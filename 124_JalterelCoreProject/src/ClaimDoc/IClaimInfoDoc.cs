/*
 * The root document for one claim. It exposes the claim's reports, worksheets, proofs of loss and
 * admin sections as read-only sub-documents, alongside claim-level dates, notes, a user id and a
 * few flags. Because the sub-documents are get-only, callers change their contents and cannot
 * replace them. Several sections overlap, for example the separate ACV, RCV, general and combined
 * proofs of loss, and the two preliminary damage assessment properties.
 */
using System;
using Jalterel.Core.Project.Contact;

namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IClaimInfoDoc
    {
        /// <summary>
        /// These two flags are plain settable booleans; any updating they control happens outside
        /// this interface.
        /// </summary>
        bool AutoUpdateCM { get; set; }
        bool AutoUpdateLossRecap { get; set; }
        IActivitiesDoc Activities { get; }
        IEvvezoDayCardDoc Daycard { get; }
        IAddlLivingExpDoc AddlLivingExpenses { get; }
        IAppraisalPlusDoc AppraisalPlus { get; }
        IAppraisalRecapDoc AppraisalRecap { get; }
        IAssignmentReferralDoc AssignmentReferral { get; }
        IBillingSheetDoc BillingSheet { get; }
        IBuildingWksDoc BuildingWks { get; }
        ICauseOfLossDoc CauseOfLoss { get; }
        IContentsWksDoc ContentsWks { get; }
        IEvvezoACVProofOfLossDoc EvvezoACVProofOfLoss { get; }
        string CompanyHeader { get; set; }
        DateTime DateCreated { get; set; }
        DateTime DateClaimModified { get; set; }
        DateTime DateClaimUploaded { get; set; }
        DateTime DateClosed { get; set; }
        DateTime DateLastModified { get; set; }
        string FileNotes { get; set; }
        IFinalRptDoc FinalRpt { get; }
        bool UseNewFloodFormUI { get; set; }
        /// <summary>
        /// Returns the combined form, which wraps the ACV, RCV and ICC parts defined in
        /// ICombinedProofOfLoss.
        /// </summary>
        ICombinedProofOfLoss ProofOfLoss { get; }
        IGenACVProofOfLossDoc GenACVProofOfLoss { get; }
        IGeneralLossRptDoc GeneralLossRpt { get; }
        ILossInfoDoc LossInfo { get; }
        INarrativeRptDoc NarrativeRpt { get; }
        string Notes { get; set; }
        INoticeOfLossDoc NoticeOfLoss { get; }
        IPreliminaryRptDoc PreliminaryRpt { get; }
        IProgressRptDoc ProgressRpt { get; }
        IPropertyAdjTransDoc PropertyAdjTrans { get; }
        IReplacementCostRptDoc ReplacementCostRpt { get; }
        IRCVProofOfLossDoc RCVProofOfLoss { get; }
        IServiceHistoryDoc ServiceHistory { get; }
        IStatementOfLossRptDoc StatementOfLoss { get; }
        ITagRptDoc TagRpt { get; }
        string UserID { get; set; }
        IAdminInfoDoc AdminInfo { get; }
        ILossRecapDoc LossRecap { get; }
        IReinspectionPlusDoc ReinspectionPlus { get; }
        IStatementOfLossDoc StatementOfLossInfo { get; }
        IContactLetterDoc ContactLetter { get; }
        bool HasAdminScreenRun { get; set; }
        IAgreedAppReportDoc AgreedAppReport { get; }
        IInsuredCorrespondenceDoc InsuredCorrespondence { get; }
        IPropertyReportDoc PropertyReport { get; }
        IICCAdjusterReportDoc ICCAdjusterReport { get; }
        IMobileHomeWorksheetDoc MobileHomeWorksheet { get; }
        /// <summary>
        /// Marked Obsolete, so any code that reads it gets a build warning; both properties remain
        /// on the interface, so implementers must still supply both.
        /// </summary>
        [Obsolete("PrelimDmgAssessment is no longer used, please use PrelimDamageAssessment.")]
        IPrelimDmgAssessmentDoc PrelimDmgAssessment { get; } // Obsolete
        IPrelimDamageAssessmentDoc PrelimDamageAssessment { get; }
    }
}
